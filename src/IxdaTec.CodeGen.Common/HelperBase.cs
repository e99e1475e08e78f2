namespace IxdaTec.CodeGen.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.IO;
    using IxdaTec.CodeGen.MSSQL2005;

    /// <summary>
    /// 各层代码生成类的基类
    /// </summary>
    public abstract class HelperBase
    {
        private DataTable _tablesNameInfo;
        private Dictionary<string, DataSet> _tableList;
        private DataAccess _dataAccess;
        private string _projectName;
        private string _nameSpace;
        private string _fileSavePath;
        private string _connectionString;
        /// <summary>
        /// Its keys are set by ResetFielsList, which runs in the constructor.
        /// </summary>
        private Dictionary<string, List<string>> _fieldsList = new Dictionary<string, List<string>>();

        /// <summary>
        /// 已生成的辅助类文件名（不含 .cs）
        /// </summary>
        protected List<string> baseTemplateFile = new List<string>();

        /// <summary>
        /// 本层的项目文件辅助类
        /// </summary>
        public CsprojFileHelper cfh = new CsprojFileHelper();

        /// <summary>
        /// 各层代码生成类的基类
        /// </summary>
        /// <param name="tablesNameInfo">数据库中数据表信息</param>
        /// <param name="tableList">数据表设计的详细信息</param>
        /// <param name="da">数据库操作对象</param>
        /// <param name="projectName">项目名称</param>
        /// <param name="nameSpace">项目命名空间</param>
        /// <param name="fileSavePath">代码文件保存路径</param>
        protected HelperBase(DataTable tablesNameInfo, Dictionary<string, DataSet> tableList, DataAccess da,
            string projectName, string nameSpace, string fileSavePath)
        {
            _tablesNameInfo = tablesNameInfo;
            _tableList = tableList;
            _dataAccess = da;
            _projectName = projectName;
            _nameSpace = nameSpace;
            // Goes through the property setter, so the stored path gains the layer folder suffix.
            FileSavePath = fileSavePath;
            ResetFielsList();
        }

        /// <summary>
        /// 数据库中数据表信息
        /// </summary>
        public DataTable TablesNameInfo
        {
            get { return _tablesNameInfo; }
        }

        /// <summary>
        /// 数据表设计的详细信息
        /// </summary>
        public Dictionary<string, DataSet> TableList
        {
            get { return _tableList; }
        }

        /// <summary>
        /// 数据库操作对象
        /// </summary>
        public DataAccess DataAccess
        {
            get { return _dataAccess; }
        }

        /// <summary>
        /// 项目命名空间
        /// </summary>
        public string NameSpace
        {
            get { return _nameSpace; }
        }

        /// <summary>
        /// 代码文件保存路径：设置的路径下以本层命名的文件夹（类名去掉 Helper，如 MSSQLDAL）
        /// </summary>
        public string FileSavePath
        {
            get { return _fileSavePath; }
            // The setter uses the runtime type, so ModelHelper given "out" stores "out\Model".
            // Replace removes every occurrence of "Helper". Always assign the root path, never the
            // current value, or the folder nests twice.
            set { _fileSavePath = Path.Combine(value, GetType().Name.Replace("Helper", "")); }
        }

        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        public string ConnectionString
        {
            get { return _connectionString; }
            set { _connectionString = value; }
        }

        /// <summary>
        /// 每个生成的类前面的版权信息
        /// </summary>
        public string CopyRight
        {
            // Ends in CRLF so the template's own first line stays on a separate line.
            get { return "// 本代码由 IxdaTec CodeGen 为项目“" + _projectName + "”生成。\r\n"; }
        }

        /// <summary>
        /// 按C#数据类型分组的字段名
        /// </summary>
        public Dictionary<string, List<string>> FieldsList
        {
            get { return _fieldsList; }
        }

        /// <summary>
        /// 清空字段列表，为 ChangeToCSharpType 返回的每种类型准备一个空列表
        /// </summary>
        public void ResetFielsList()
        {
            // Clearing first lets this be called again. Otherwise Add would throw on the
            // already-present type keys.
            _fieldsList.Clear();
            foreach (string type in new string[] { "int?", "string", "long?", "byte[]", "bool?", "decimal?", "double?",
                "float?", "short?", "DateTime?", "byte?", "Guid?", "object" })
            {
                _fieldsList.Add(type, new List<string>());
            }
        }

        /// <summary>
        /// 代码生成：生成辅助类的代码文件
        /// </summary>
        /// <param name="codeTemplate">用来生成代码的代码模板</param>
        /// <param name="baseTemplate">如果需要生成除模型层操作之外的常用辅助类，请以 类名及类的代码</param>
        public virtual void GenCode(ref string codeTemplate, Dictionary<string, string> baseTemplate)
        {
            // Because codeTemplate is passed by ref, the caller's string keeps the header. Calling
            // GenCode twice with the same variable prefixes the header twice.
            codeTemplate = CopyRight + codeTemplate;
            // Creates any missing parent folders and does nothing if the folder exists.
            Directory.CreateDirectory(FileSavePath);

            if (baseTemplate != null)
            {
                foreach (KeyValuePair<string, string> kv in baseTemplate)
                {
                    // Recorded so GenProjectFile adds these files ahead of the table files.
                    // Repeated calls append the names again.
                    baseTemplateFile.Add(kv.Key);
                    StringBuilder code = new StringBuilder(kv.Value);
                    code.Replace("{$namespace$}", NameSpace);
                    // Helper classes get the first table's name for {$TableName$}. An empty
                    // TablesNameInfo throws IndexOutOfRangeException here.
                    code.Replace("{$TableName$}", TablesNameInfo.Rows[0]["name"].ToString());
                    // The dictionary key becomes the file name, and an existing file with that
                    // name is overwritten.
                    File.WriteAllText(Path.Combine(FileSavePath, kv.Key + ".cs"), code.ToString(), Encoding.UTF8);
                }
            }
        }

        /// <summary>
        /// 为每个数据表生成一个代码文件
        /// </summary>
        /// <param name="codeTemplate">用来生成代码的代码模板</param>
        protected void GenTableCode(string codeTemplate)
        {
            // Only {$namespace$} and {$TableName$} are replaced. Any other placeholder in the
            // template is written unchanged.
            foreach (DataRow drTable in this.TablesNameInfo.Rows)
            {
                string tName = drTable["name"].ToString();
                StringBuilder code = new StringBuilder(codeTemplate);
                code.Replace("{$namespace$}", NameSpace);
                code.Replace("{$TableName$}", tName);
                // The table name is used as the file name, so two rows with the same name leave
                // only the last file.
                File.WriteAllText(Path.Combine(FileSavePath, tName + ".cs"), code.ToString(), Encoding.UTF8);
            }
        }

        /// <summary>
        /// 生成解决方案文件夹中的项目文件
        /// </summary>
        /// <returns>项目及项目保存路径</returns>
        public abstract SlnChildProjectInfo GenProjectFile();

        /// <summary>
        /// 生成本层的项目文件：各表的代码文件、辅助类、App.config、引用和引用的项目
        /// </summary>
        /// <param name="name">项目名称（层名）</param>
        /// <param name="description">项目说明</param>
        /// <param name="outputType">输出类型：Library 或 Exe</param>
        /// <param name="assemblyName">程序集名称，为空时是 命名空间.项目名称</param>
        /// <param name="rootNamespace">根命名空间，为空时是 命名空间.项目名称</param>
        /// <returns>项目及项目保存路径</returns>
        public SlnChildProjectInfo GenProjectFile(string name, string description, string outputType,
            string assemblyName, string rootNamespace)
        {
            // The path is relative to the solution, e.g. "BLL\BLL.csproj". It resolves only if
            // name equals the folder that FileSavePath ends in.
            SlnChildProjectInfo info = new SlnChildProjectInfo(name, name + "\\" + name + ".csproj");
            // Copies the list so baseTemplateFile is left unchanged. Helper files come first, then
            // one entry per table row.
            List<string> files = new List<string>(baseTemplateFile);
            foreach (DataRow drTable in this.TablesNameInfo.Rows)
            {
                files.Add(drTable["name"].ToString());
            }
            // For example, NameSpace "Shop" with name "BLL" gives "Shop.BLL", used when
            // assemblyName or rootNamespace is null or empty.
            string defaultName = NameSpace + "." + name;
            // info.Guid is used here as well as in the solution, so both files agree on the
            // project identity. App.config is checked on disk at this moment.
            string content = cfh.GetFileContent(info.Guid, description, outputType,
                string.IsNullOrEmpty(assemblyName) ? defaultName : assemblyName,
                string.IsNullOrEmpty(rootNamespace) ? defaultName : rootNamespace,
                files, File.Exists(Path.Combine(FileSavePath, "App.config")));
            // Written inside the layer folder, overwriting any earlier project file.
            File.WriteAllText(Path.Combine(FileSavePath, name + ".csproj"), content, Encoding.UTF8);
            return info;
        }
    }
}
