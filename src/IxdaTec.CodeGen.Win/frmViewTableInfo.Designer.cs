namespace IxdaTec.CodeGen.Win
{
    partial class frmViewTableInfo
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.文件ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.生成MODELToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.生成DALToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.生成BLLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.生成FACTORYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.生成表单ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.代码生成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.生成MODEL层ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.生成DAL层ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.生成DATAACCESS层ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.生成BLL层ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.生成IDAL层ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.生成WEB层ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.文件ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.退出ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.代码生成ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsddmItemGenCode = new System.Windows.Forms.ToolStripMenuItem();
            this.web层ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.winForm层ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.文件ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.退出ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.代码生成ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.生成Model层ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.生成IDAL层ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.生成DataAccess层ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.生成DAL层ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.生成BLL层ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.生成Web层ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.生成Win层ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.帮助HToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关于AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.作者BlogBToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 23;
            this.dataGridView1.Size = new System.Drawing.Size(743, 495);
            this.dataGridView1.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dataGridView1);
            this.splitContainer1.Size = new System.Drawing.Size(939, 495);
            this.splitContainer1.SplitterDistance = 192;
            this.splitContainer1.TabIndex = 1;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(192, 495);
            this.treeView1.TabIndex = 1;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // 文件ToolStripMenuItem
            // 
            this.文件ToolStripMenuItem.Name = "文件ToolStripMenuItem";
            this.文件ToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.文件ToolStripMenuItem.Text = "文件";
            // 
            // 生成MODELToolStripMenuItem
            // 
            this.生成MODELToolStripMenuItem.Name = "生成MODELToolStripMenuItem";
            this.生成MODELToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // 生成DALToolStripMenuItem
            // 
            this.生成DALToolStripMenuItem.Name = "生成DALToolStripMenuItem";
            this.生成DALToolStripMenuItem.Size = new System.Drawing.Size(32, 19);
            // 
            // 生成BLLToolStripMenuItem
            // 
            this.生成BLLToolStripMenuItem.Name = "生成BLLToolStripMenuItem";
            this.生成BLLToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.生成BLLToolStripMenuItem.Text = "生成BLL";
            // 
            // 生成FACTORYToolStripMenuItem
            // 
            this.生成FACTORYToolStripMenuItem.Name = "生成FACTORYToolStripMenuItem";
            this.生成FACTORYToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.生成FACTORYToolStripMenuItem.Text = "生成FACTORY";
            // 
            // 生成表单ToolStripMenuItem
            // 
            this.生成表单ToolStripMenuItem.Name = "生成表单ToolStripMenuItem";
            this.生成表单ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.生成表单ToolStripMenuItem.Text = "生成表单";
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.退出ToolStripMenuItem.Text = "退出";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // 代码生成ToolStripMenuItem
            // 
            this.代码生成ToolStripMenuItem.Name = "代码生成ToolStripMenuItem";
            this.代码生成ToolStripMenuItem.Size = new System.Drawing.Size(68, 21);
            this.代码生成ToolStripMenuItem.Text = "代码生成";
            // 
            // 生成MODEL层ToolStripMenuItem
            // 
            this.生成MODEL层ToolStripMenuItem.Name = "生成MODEL层ToolStripMenuItem";
            this.生成MODEL层ToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.生成MODEL层ToolStripMenuItem.Text = "生成MODEL层";
            // 
            // 生成DAL层ToolStripMenuItem
            // 
            this.生成DAL层ToolStripMenuItem.Name = "生成DAL层ToolStripMenuItem";
            this.生成DAL层ToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.生成DAL层ToolStripMenuItem.Text = "生成DAL层";
            // 
            // 生成DATAACCESS层ToolStripMenuItem
            // 
            this.生成DATAACCESS层ToolStripMenuItem.Name = "生成DATAACCESS层ToolStripMenuItem";
            this.生成DATAACCESS层ToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.生成DATAACCESS层ToolStripMenuItem.Text = "生成DATAACCESS层";
            // 
            // 生成BLL层ToolStripMenuItem
            // 
            this.生成BLL层ToolStripMenuItem.Name = "生成BLL层ToolStripMenuItem";
            this.生成BLL层ToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.生成BLL层ToolStripMenuItem.Text = "生成BLL层";
            // 
            // 生成IDAL层ToolStripMenuItem
            // 
            this.生成IDAL层ToolStripMenuItem.Name = "生成IDAL层ToolStripMenuItem";
            this.生成IDAL层ToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.生成IDAL层ToolStripMenuItem.Text = "生成IDAL层";
            // 
            // 生成WEB层ToolStripMenuItem
            // 
            this.生成WEB层ToolStripMenuItem.Name = "生成WEB层ToolStripMenuItem";
            this.生成WEB层ToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.生成WEB层ToolStripMenuItem.Text = "生成WEB层";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件ToolStripMenuItem2,
            this.代码生成ToolStripMenuItem2,
            this.帮助HToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(939, 25);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 文件ToolStripMenuItem2
            // 
            this.文件ToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.退出ToolStripMenuItem2});
            this.文件ToolStripMenuItem2.Name = "文件ToolStripMenuItem2";
            this.文件ToolStripMenuItem2.Size = new System.Drawing.Size(58, 21);
            this.文件ToolStripMenuItem2.Text = "文件(&F)";
            // 
            // 退出ToolStripMenuItem2
            // 
            this.退出ToolStripMenuItem2.Name = "退出ToolStripMenuItem2";
            this.退出ToolStripMenuItem2.Size = new System.Drawing.Size(152, 22);
            this.退出ToolStripMenuItem2.Text = "退出(&E)";
            this.退出ToolStripMenuItem2.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // 代码生成ToolStripMenuItem2
            // 
            this.代码生成ToolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsddmItemGenCode,
            this.web层ToolStripMenuItem,
            this.winForm层ToolStripMenuItem});
            this.代码生成ToolStripMenuItem2.Name = "代码生成ToolStripMenuItem2";
            this.代码生成ToolStripMenuItem2.Size = new System.Drawing.Size(85, 21);
            this.代码生成ToolStripMenuItem2.Text = "代码生成(&G)";
            // 
            // tsddmItemGenCode
            // 
            this.tsddmItemGenCode.Name = "tsddmItemGenCode";
            this.tsddmItemGenCode.Size = new System.Drawing.Size(164, 22);
            this.tsddmItemGenCode.Text = "基本代码生成(&B)";
            this.tsddmItemGenCode.Click += new System.EventHandler(this.tsddmItemGenCode_Click);
            // 
            // web层ToolStripMenuItem
            // 
            this.web层ToolStripMenuItem.Name = "web层ToolStripMenuItem";
            this.web层ToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.web层ToolStripMenuItem.Text = "WebForm层(制作中)";
            // 
            // winForm层ToolStripMenuItem
            // 
            this.winForm层ToolStripMenuItem.Name = "winForm层ToolStripMenuItem";
            this.winForm层ToolStripMenuItem.Size = new System.Drawing.Size(189, 22);
            this.winForm层ToolStripMenuItem.Text = "WinForm层(制作中)";
            // 
            // 文件ToolStripMenuItem1
            // 
            this.文件ToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.退出ToolStripMenuItem1});
            this.文件ToolStripMenuItem1.Name = "文件ToolStripMenuItem1";
            this.文件ToolStripMenuItem1.Size = new System.Drawing.Size(44, 21);
            this.文件ToolStripMenuItem1.Text = "文件";
            // 
            // 退出ToolStripMenuItem1
            // 
            this.退出ToolStripMenuItem1.Name = "退出ToolStripMenuItem1";
            this.退出ToolStripMenuItem1.Size = new System.Drawing.Size(100, 22);
            this.退出ToolStripMenuItem1.Text = "退出";
            this.退出ToolStripMenuItem1.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // 代码生成ToolStripMenuItem1
            // 
            this.代码生成ToolStripMenuItem1.Name = "代码生成ToolStripMenuItem1";
            this.代码生成ToolStripMenuItem1.Size = new System.Drawing.Size(68, 21);
            this.代码生成ToolStripMenuItem1.Text = "代码生成";
            // 
            // 生成Model层ToolStripMenuItem1
            // 
            this.生成Model层ToolStripMenuItem1.Name = "生成Model层ToolStripMenuItem1";
            this.生成Model层ToolStripMenuItem1.Size = new System.Drawing.Size(178, 22);
            this.生成Model层ToolStripMenuItem1.Text = "生成Model层";
            // 
            // 生成IDAL层ToolStripMenuItem1
            // 
            this.生成IDAL层ToolStripMenuItem1.Name = "生成IDAL层ToolStripMenuItem1";
            this.生成IDAL层ToolStripMenuItem1.Size = new System.Drawing.Size(178, 22);
            this.生成IDAL层ToolStripMenuItem1.Text = "生成IDAL层";
            // 
            // 生成DataAccess层ToolStripMenuItem1
            // 
            this.生成DataAccess层ToolStripMenuItem1.Name = "生成DataAccess层ToolStripMenuItem1";
            this.生成DataAccess层ToolStripMenuItem1.Size = new System.Drawing.Size(178, 22);
            this.生成DataAccess层ToolStripMenuItem1.Text = "生成DataAccess层";
            // 
            // 生成DAL层ToolStripMenuItem1
            // 
            this.生成DAL层ToolStripMenuItem1.Name = "生成DAL层ToolStripMenuItem1";
            this.生成DAL层ToolStripMenuItem1.Size = new System.Drawing.Size(178, 22);
            this.生成DAL层ToolStripMenuItem1.Text = "生成DAL层";
            // 
            // 生成BLL层ToolStripMenuItem1
            // 
            this.生成BLL层ToolStripMenuItem1.Name = "生成BLL层ToolStripMenuItem1";
            this.生成BLL层ToolStripMenuItem1.Size = new System.Drawing.Size(178, 22);
            this.生成BLL层ToolStripMenuItem1.Text = "生成BLL层";
            // 
            // 生成Web层ToolStripMenuItem1
            // 
            this.生成Web层ToolStripMenuItem1.Name = "生成Web层ToolStripMenuItem1";
            this.生成Web层ToolStripMenuItem1.Size = new System.Drawing.Size(178, 22);
            this.生成Web层ToolStripMenuItem1.Text = "生成Web层";
            // 
            // 生成Win层ToolStripMenuItem
            // 
            this.生成Win层ToolStripMenuItem.Name = "生成Win层ToolStripMenuItem";
            this.生成Win层ToolStripMenuItem.Size = new System.Drawing.Size(178, 22);
            this.生成Win层ToolStripMenuItem.Text = "生成Win层";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(27, 21);
            this.toolStripMenuItem1.Text = "1";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 498);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(939, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // 帮助HToolStripMenuItem
            // 
            this.帮助HToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.关于AToolStripMenuItem,
            this.作者BlogBToolStripMenuItem});
            this.帮助HToolStripMenuItem.Name = "帮助HToolStripMenuItem";
            this.帮助HToolStripMenuItem.Size = new System.Drawing.Size(61, 21);
            this.帮助HToolStripMenuItem.Text = "帮助(&H)";
            // 
            // 关于AToolStripMenuItem
            // 
            this.关于AToolStripMenuItem.Name = "关于AToolStripMenuItem";
            this.关于AToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.关于AToolStripMenuItem.Text = "关于(&A)";
            this.关于AToolStripMenuItem.Click += new System.EventHandler(this.关于AToolStripMenuItem_Click);
            // 
            // 作者BlogBToolStripMenuItem
            // 
            this.作者BlogBToolStripMenuItem.Name = "作者BlogBToolStripMenuItem";
            this.作者BlogBToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.作者BlogBToolStripMenuItem.Text = "作者Blog(&B)";
            this.作者BlogBToolStripMenuItem.Click += new System.EventHandler(this.作者BlogBToolStripMenuItem_Click);
            // 
            // frmViewTableInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(939, 520);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmViewTableInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "查看数据库信息";
            this.Load += new System.EventHandler(this.frmViewTableInfo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripMenuItem 文件ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 生成MODELToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 生成DALToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 生成BLLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 生成FACTORYToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 生成表单ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 退出ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 代码生成ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 生成MODEL层ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 生成IDAL层ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 生成DATAACCESS层ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 生成DAL层ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 生成BLL层ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 生成WEB层ToolStripMenuItem;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 文件ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 退出ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 代码生成ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 生成Model层ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 生成IDAL层ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 生成DataAccess层ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 生成DAL层ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 生成BLL层ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 生成Web层ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 生成Win层ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 文件ToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem 退出ToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem 代码生成ToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem tsddmItemGenCode;
        private System.Windows.Forms.ToolStripMenuItem web层ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem winForm层ToolStripMenuItem;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripMenuItem 帮助HToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 关于AToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 作者BlogBToolStripMenuItem;
    }
}
