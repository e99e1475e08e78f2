/*
 * Shows the tables of a database and generates a layered code solution from them. On load, a
 * DataAccess built from ConnectionString lists the tables, and each table's info DataSet is cached
 * in tableList and mirrored in a two-level tree. Selecting a child node shows the matching
 * DataTable in the grid. The basic-generation menu runs six layer helpers in a fixed order, each
 * fed the same cached tables, and each loads its templates from a folder under Template, writes
 * code and registers its project in one solution file. Later layers reference earlier ones by the
 * GUIDs stored in project, so the order of the steps matters.
 */
#region using

using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;

using Microsoft.Practices.EnterpriseLibrary.Data.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data;


using IxdaTec.CodeGen.Common;
using IxdaTec.CodeGen.MSSQL2005;
using IxdaTec.CodeGen;

#endregion

namespace IxdaTec.CodeGen.Win
{
    /// <summary>  
    /// ** 描述：查看数据库表信息 <br/>
    /// </summary>   
    public partial class frmViewTableInfo : Form
    {

        #region 属性和字段

        /// <summary>
        /// Cache keyed by table name, holding the DataSet returned by GetTableInfo. Its DataTables
        /// become the child nodes of that table's tree node and the grid's data sources, and every
        /// generation helper receives this same dictionary.
        /// </summary>
        private Dictionary<string, DataSet> tableList = new Dictionary<string, DataSet>();
        /// <summary>
        /// Child projects already added to the current solution, keyed by a lowercase layer name
        /// (model, idal, dalfactory, mssqldal, bll, consoleui). Later layers read the Guid of
        /// earlier entries to build their project references.
        /// </summary>
        private Dictionary<string, SlnChildProjectInfo> project = new Dictionary<string, SlnChildProjectInfo>();
        /// <summary>
        /// Builds the solution file content. It is replaced on every generation run.
        /// </summary>
        private SlnFileHelper sfh = new SlnFileHelper();
        private string _connectionString;

        /// <summary>
        /// Both are set by LoadData and reused by code generation, so generation depends on the
        /// form having loaded first.
        /// </summary>
        private DataAccess da;
        DataTable dtTables;


        /// <summary>   
        /// 获取或设置 数据库连接字符串
        /// </summary>   
        public string ConnectionString
        {
            // Must be assigned before the form loads, because LoadData reads this value to open
            // the database.
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        /// <summary>
        /// Output settings read by the generation handler. The save path is relative, so with the
        /// defaults the solution lands at UserCode\测试系统.sln under the current working directory.
        /// templatePath picks the subfolder of Template that is read, here
        /// Template/System/&lt;layer&gt;/.
        /// </summary>
        public String fileSavePath = "UserCode\\";
        public String projectName = "测试系统";
        public String nameSpace = "IxdaTec.Test";
        public string templatePath = "System";

        #endregion

        #region 构造函数

        /// <summary>   
        /// 默认构造函数   
        /// </summary>   
        public frmViewTableInfo()
        {
            InitializeComponent();

        }

        #endregion

        #region 加载数据

        /// <summary>  
        /// 窗体加载：加载基础数据
        /// </summary>       
        private void frmViewTableInfo_Load(object sender, EventArgs e)
        {

            LoadData();
        }

        /// <summary>  
        /// 加载数据
        /// </summary>       
        private void LoadData()
        {
            // Rebuilds the tree: one root node per table and one child node per DataTable in that
            // table's info set.
            treeView1.Nodes.Clear();

            da = new DataAccess(_connectionString);
            // Each returned row is expected to carry the table name in its name column.
            dtTables = da.GetTables();

            foreach (DataRow row in dtTables.Rows)
            {
                TreeNode tn = new TreeNode();
                tn.Text = row["name"].ToString();

                // Fetches each table's details once and caches them, so the tree and the grid both
                // read from this cache instead of querying again.
                tableList.Add(tn.Text, da.GetTableInfo(tn.Text));

                for (int i = 0; i < tableList[tn.Text].Tables.Count; i++)
                {
                    TreeNode tna = new TreeNode();
                    tna.Text = tableList[tn.Text].Tables[i].TableName;
                    tn.Nodes.Add(tna);
                }
                treeView1.Nodes.Add(tn);
            }

            // The grid only displays cached schema data, so editing is turned off.
            dataGridView1.ReadOnly = true;

        }

        /// <summary>  
        /// TreeView选择事件
        /// </summary>       
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Root nodes stand for tables and have no DataTable of their own, so only child
            // selections change the grid. The child's text is the DataTable name used to look it
            // up in the parent's DataSet.
            if (e.Node.Parent != null)
            {
                dataGridView1.DataSource = tableList[e.Node.Parent.Text].Tables[e.Node.Text];
            }
        }

        #endregion

        #region 菜单事件

        /// <summary>  
        /// 退出
        /// </summary>       
        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Ends the whole application rather than only this form. All three exit menu items
            // share this handler.
            Application.Exit();
        }

        /// <summary>  
        /// 窗体关闭
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            //Mono 的 Application.Exit 先关闭并释放 Owner，此时 Owner 已为 null。
            if (Owner != null) Owner.Show();
            // Owner is shown again before the base handler runs, so the calling window reappears
            // when this one closes.
            base.OnClosing(e);
        }

        /// <summary>  
        /// 基本代码生成
        /// </summary>       
        private void tsddmItemGenCode_Click(object sender, EventArgs e)
        {
            //每次生成都从空的项目列表和解决方案开始
            project.Clear();
            // A fresh helper means the solution file written below lists only the projects of this
            // run.
            sfh = new SlnFileHelper();

            #region Model层

            toolStripStatusLabel1.Text = "生成Model层……";

            // A layer's templates are every *.base.cs in its folder plus one Template.cs. Each key
            // is the file path with the folder prefix and .base.cs stripped, so
            // Template/System/Model/Foo.base.cs becomes Foo. The paths are relative, so the
            // working directory must contain the Template folder.
            String[] modelTemplatePath = Directory.GetFiles("Template/" + templatePath + "/Model/", "*.base.cs");
            String modelModelPath = "Template/" + templatePath + "/Model/Template.cs";
            Dictionary<String, String> modelTemplate = new Dictionary<string, string>();
            foreach (String file in modelTemplatePath)
            {
                modelTemplate.Add(file.Replace("Template/" + templatePath + "/Model/", "").Replace(".base.cs", ""),
                    File.ReadAllText(Path.Combine(Application.StartupPath, file)));
            }

            ModelHelper modelFh = new ModelHelper(dtTables, tableList, da, projectName, nameSpace, fileSavePath);
            // Resets the helper's field lists, then excludes the id column from every table's
            // generated model.
            modelFh.ResetFielsList();
            modelFh.ExcludeFieldsWithAllTable.Add("id");


            String model = File.ReadAllText(modelModelPath);
            // The main template is passed by ref, together with the named sub-templates keyed as
            // above.
            modelFh.GenCode(ref model, modelTemplate);
            // AddChildProject returns the entry whose Guid later layers use for their references,
            // so this entry must exist before any of those layers runs.
            project.Add("model", sfh.AddChildProject(modelFh.GenProjectFile()));

            // The solution is rewritten after each layer. If a later layer fails, the file on disk
            // still lists the projects generated up to that point.
            File.WriteAllText(Path.Combine(fileSavePath, projectName + ".sln"), sfh.GetFileContent(), Encoding.UTF8);

            #endregion

            #region IDAL层

            toolStripStatusLabel1.Text = "生成IDAL层……";

            String[] idalTemplatePath = Directory.GetFiles("Template/" + templatePath + "/IDAL/", "*.base.cs");
            String idalModelPath = "Template/" + templatePath + "/IDAL/Template.cs";
            Dictionary<String, String> idalTemplate = new Dictionary<string, string>();
            foreach (String file in idalTemplatePath)
            {
                idalTemplate.Add(file.Replace("Template/" + templatePath + "/IDAL/", "").Replace(".base.cs", ""),
                    File.ReadAllText(Path.Combine(Application.StartupPath, file)));
            }

            IDALHelper idalFh = new IDALHelper(dtTables, tableList, da, projectName, nameSpace, fileSavePath);

            String idal = File.ReadAllText(idalModelPath);
            idalFh.GenCode(ref idal, idalTemplate);

            // The reference string has the form folder\project.csproj,guid,name. For Model it
            // becomes Model\Model.csproj,<model guid>,Model, with the guid taken from the project
            // added by the Model step.
            idalFh.cfh.ReferenceProjectList.Add(string.Format(@"{0}\{0}.csproj,{1},{0}", "Model", project["model"].Guid));
            idalFh.cfh.ReferenceList.Add("System.configuration");
            project.Add("idal", sfh.AddChildProject(idalFh.GenProjectFile()));

            File.WriteAllText(Path.Combine(fileSavePath, projectName + ".sln"), sfh.GetFileContent(), Encoding.UTF8);

            #endregion

            #region DALFactory层

            toolStripStatusLabel1.Text = "生成DALFactory层……";

            String[] factoryTemplatePath = Directory.GetFiles("Template/" + templatePath + "/DalFactory/", "*.base.cs");
            String factoryModelPath = "Template/" + templatePath + "/DalFactory/Template.cs";
            Dictionary<String, String> factoryTemplate = new Dictionary<string, string>();
            foreach (String file in factoryTemplatePath)
            {
                factoryTemplate.Add(file.Replace("Template/" + templatePath + "/DalFactory/", "").Replace(".base.cs", ""),
                    File.ReadAllText(Path.Combine(Application.StartupPath, file)));
            }

            DALFactoryHelper factoryFh = new DALFactoryHelper(dtTables, tableList, da, projectName, nameSpace, fileSavePath);

            String factory = File.ReadAllText(factoryModelPath);
            factoryFh.GenCode(ref factory, factoryTemplate);
            factoryFh.cfh.ReferenceProjectList.Add(string.Format(@"{0}\{0}.csproj,{1},{0}", "Model", project["model"].Guid));
            // DALFactory references both earlier projects, so the Model and IDAL steps must
            // already have run.
            factoryFh.cfh.ReferenceProjectList.Add(string.Format(@"{0}\{0}.csproj,{1},{0}", "IDAL", project["idal"].Guid));
            factoryFh.cfh.ReferenceList.Add("System.configuration");
            project.Add("dalfactory", sfh.AddChildProject(factoryFh.GenProjectFile()));

            File.WriteAllText(Path.Combine(fileSavePath, projectName + ".sln"), sfh.GetFileContent(), Encoding.UTF8);

            #endregion

            #region MSSQLDAL层
            toolStripStatusLabel1.Text = "生成MSSQLDAL层……";

            String[] dalTemplatePath = Directory.GetFiles("Template/" + templatePath + "/MSSQLDAL/", "*.base.cs");
            String dalModelPath = "Template/" + templatePath + "/MSSQLDAL/Template.cs";
            Dictionary<String, String> dalTemplate = new Dictionary<string, string>();
            foreach (String file in dalTemplatePath)
            {
                dalTemplate.Add(file.Replace("Template/" + templatePath + "/MSSQLDAL/", "").Replace(".base.cs", ""),
                    File.ReadAllText(Path.Combine(Application.StartupPath, file)));
            }

            MSSQLDALHelper dalFh = new MSSQLDALHelper(dtTables, tableList, da, projectName, nameSpace, fileSavePath);
            dalFh.ResetFielsList();
            // The id column is left out of the generated insert and update code for all tables.
            dalFh.ExcludeInsertFieldsWithAllTable.Add("id");
            dalFh.ExcludeUpdateFieldsWithAllTable.Add("id");

            String dal = File.ReadAllText(dalModelPath);
            dalFh.GenCode(ref dal, dalTemplate);
            dalFh.cfh.ReferenceProjectList.Add(string.Format(@"{0}\{0}.csproj,{1},{0}", "Model", project["model"].Guid));
            dalFh.cfh.ReferenceProjectList.Add(string.Format(@"{0}\{0}.csproj,{1},{0}", "IDAL", project["idal"].Guid));
            dalFh.cfh.ReferenceList.Add("System.configuration");
            project.Add("mssqldal", sfh.AddChildProject(dalFh.GenProjectFile()));

            File.WriteAllText(Path.Combine(fileSavePath, projectName + ".sln"), sfh.GetFileContent(), Encoding.UTF8);

            #endregion

            #region BLL层

            toolStripStatusLabel1.Text = "生成BLL层……";

            String[] bllTemplatePath = Directory.GetFiles("Template/" + templatePath + "/BLL/", "*.base.cs");
            String bllModelPath = "Template/" + templatePath + "/BLL/Template.cs";
            Dictionary<String, String> bllTemplate = new Dictionary<string, string>();
            foreach (String file in bllTemplatePath)
            {
                bllTemplate.Add(file.Replace("Template/" + templatePath + "/BLL/", "").Replace(".base.cs", ""),
                    File.ReadAllText(Path.Combine(Application.StartupPath, file)));
            }

            BLLHelper bllFh = new BLLHelper(dtTables, tableList, da, projectName, nameSpace, fileSavePath);

            String bll = File.ReadAllText(bllModelPath);
            bllFh.GenCode(ref bll, bllTemplate);
            bllFh.cfh.ReferenceProjectList.Add(string.Format(@"{0}\{0}.csproj,{1},{0}", "Model", project["model"].Guid));
            // BLL references Model, DALFactory and IDAL, but not the MSSQLDAL project.
            bllFh.cfh.ReferenceProjectList.Add(string.Format(@"{0}\{0}.csproj,{1},{0}", "DALFactory", project["dalfactory"].Guid));
            bllFh.cfh.ReferenceProjectList.Add(string.Format(@"{0}\{0}.csproj,{1},{0}", "IDAL", project["idal"].Guid));
            bllFh.cfh.ReferenceList.Add("System.configuration");
            project.Add("bll", sfh.AddChildProject(bllFh.GenProjectFile()));

            File.WriteAllText(Path.Combine(fileSavePath, projectName + ".sln"), sfh.GetFileContent(), Encoding.UTF8);

            #endregion

            #region ConsoleUI层

            toolStripStatusLabel1.Text = "生成ConsoleUI层……";

            String[] consoleUITemplatePath = Directory.GetFiles("Template/" + templatePath + "/ConsoleUI/", "*.base.cs");
            String consoleUIModelPath = "Template/" + templatePath + "/ConsoleUI/Template.cs";
            Dictionary<String, String> consoleUITemplate = new Dictionary<string, string>();
            foreach (String file in consoleUITemplatePath)
            {
                consoleUITemplate.Add(file.Replace("Template/" + templatePath + "/ConsoleUI/", "").Replace(".base.cs", ""),
                    File.ReadAllText(Path.Combine(Application.StartupPath, file)));
            }

            ConsoleUIHelper consoleUIFh = new ConsoleUIHelper(dtTables, tableList, da, projectName, nameSpace, fileSavePath);
            // Only the console layer receives the connection string, which is passed on from this
            // form.
            consoleUIFh.ConnectionString = this.ConnectionString;

            String consoleUI = File.ReadAllText(consoleUIModelPath);
            consoleUIFh.GenCode(ref consoleUI, consoleUITemplate);

            consoleUIFh.cfh.ReferenceProjectList.Add(string.Format(@"{0}\{0}.csproj,{1},{0}", "Model", project["model"].Guid));
            consoleUIFh.cfh.ReferenceProjectList.Add(string.Format(@"{0}\{0}.csproj,{1},{0}", "IDAL", project["idal"].Guid));
            // The console project references the concrete MSSQLDAL project and BLL as well, so all
            // four earlier entries must exist in project at this point.
            consoleUIFh.cfh.ReferenceProjectList.Add(string.Format(@"{0}\{0}.csproj,{1},{0}", "MSSQLDAL", project["mssqldal"].Guid));
            consoleUIFh.cfh.ReferenceProjectList.Add(string.Format(@"{0}\{0}.csproj,{1},{0}", "BLL", project["bll"].Guid));
            consoleUIFh.cfh.ReferenceList.Add("System.configuration");

            project.Add("consoleui", sfh.AddChildProject(consoleUIFh.GenProjectFile()));

            File.WriteAllText(Path.Combine(fileSavePath, projectName + ".sln"), sfh.GetFileContent(), Encoding.UTF8);

            #endregion

            #region

            // Reached only when every layer finished. An exception in any step stops the handler
            // and leaves the label on that step's message.
            toolStripStatusLabel1.Text = "生成完成……";

            #endregion
        }

        /// <summary>  
        /// 关于菜单
        /// </summary>       
        private void 关于AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBox.Show("版本信息：1.0 Beta" + "\n" + "\n" + "软件制作：示例工作室，王五");
        }

        /// <summary>  
        /// 作者博客
        /// </summary>       
        private void 作者BlogBToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Any failure to start the external program is swallowed by the empty catch, so
                // the menu item then does nothing visible.
                System.Diagnostics.Process.Start("C:\\Program Files\\Internet Explorer\\iexplore.exe", "-nohome http://author-blog.example/");
            }
            catch { }
        }

        #endregion
    }
}
