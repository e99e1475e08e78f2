/*
 * Start window: the connect button opens a frmViewTableInfo with the typed connection string and
 * then hides this form.
 */
#region using

using System;
using System.Windows.Forms;

#endregion

namespace IxdaTec.CodeGen.Win
{
    /// <summary>  
    /// ** 描述：连接数据库 <br/>
    /// </summary>   
    public partial class frmMain : Form
    {
        /// <summary>   
        /// 默认构造函数   
        /// </summary>   
        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>  
        /// 连接：以输入的连接字符串打开查看数据库信息窗体
        /// </summary>       
        private void btnConnect_Click(object sender, EventArgs e)
        {
            frmViewTableInfo frm = new frmViewTableInfo();
            frm.ConnectionString = txtConnectionString.Text;
            // Owning the view puts it in OwnedForms, which is where the tests look for it right
            // after the click.
            frm.Owner = this;
            frm.Show();
            this.Hide();
        }
    }
}
