namespace IxdaTec.CodeGen.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.IO;
    using IxdaTec.CodeGen.MSSQL2005;

    /// <summary>
    /// 控制台应用程序的界面代码生成类
    /// </summary>
    public class ConsoleUIHelper : HelperBase
    {
        /// <summary>
        /// 控制台应用程序的界面代码生成类
        /// </summary>
        /// <param name="tablesNameInfo">数据库中数据表信息</param>
        /// <param name="tableList">数据表设计的详细信息</param>
        /// <param name="da">数据库操作对象</param>
        /// <param name="projectName">项目名称</param>
        /// <param name="nameSpace">项目命名空间</param>
        /// <param name="fileSavePath">代码文件保存路径</param>
        public ConsoleUIHelper(DataTable tablesNameInfo, Dictionary<string, DataSet> tableList, DataAccess da,
            string projectName, string nameSpace, string fileSavePath)
            : base(tablesNameInfo, tableList, da, projectName, nameSpace, fileSavePath)
        {
            FileSavePath = fileSavePath;
        }

        /// <summary>
        /// 生成解决方案文件夹中的项目文件
        /// </summary>
        /// <returns>项目及项目保存路径</returns>
        public override SlnChildProjectInfo GenProjectFile()
        {
            // Builds the project file through the base overload, passing the console project's
            // name, description and the "Exe" value.
            return GenProjectFile("ConsoleUI", "控制台应用程序", "Exe", string.Empty, string.Empty);
        }

        public override void GenCode(ref string codeTemplate, Dictionary<string, string> baseTemplate)
        {
            codeTemplate = CopyRight + codeTemplate;
            // The folder must exist before File.WriteAllText. CreateDirectory does nothing if it
            // already exists.
            Directory.CreateDirectory(FileSavePath);

            if (baseTemplate != null)
            {
                foreach (KeyValuePair<string, string> kv in baseTemplate)
                {
                    baseTemplateFile.Add(kv.Key);
                    StringBuilder code = new StringBuilder(kv.Value);
                    code.Replace("{$namespace$}", NameSpace);
                    // Helper templates get the first table's name. If there are no table rows and
                    // baseTemplate is not null, Rows[0] throws.
                    code.Replace("{$TableName$}", TablesNameInfo.Rows[0]["name"].ToString());
                    File.WriteAllText(Path.Combine(FileSavePath, kv.Key + ".cs"), code.ToString(), Encoding.UTF8);
                }
            }

            foreach (DataRow drTable in this.TablesNameInfo.Rows)
            {
                string tName = drTable["name"].ToString();
                StringBuilder code = new StringBuilder(codeTemplate);
                code.Replace("{$namespace$}", NameSpace);
                code.Replace("{$TableName$}", tName);
                // Each table becomes "<name>.cs", for example table Users becomes Users.cs. A
                // table named like a helper key overwrites that helper's file.
                File.WriteAllText(Path.Combine(FileSavePath, tName + ".cs"), code.ToString(), Encoding.UTF8);
            }
            // The connection string goes into the attribute as it is. For NameSpace "Shop",
            // DalAssembly becomes "Shop.MSSQLDAL".
            string config = @"<?xml version=""1.0"" encoding=""utf-8"" ?>
<configuration>
  <connectionStrings>
    <add
			name=""MSSQLConStr""
			providerName=""System.Data.SqlClient""
			connectionString=""" + ConnectionString + @""" />
  </connectionStrings>
  <appSettings>
    <add key=""DalAssembly"" value=""{$namespace$}.MSSQLDAL"" />
  </appSettings>
</configuration>";
            config = config.Replace("{$namespace$}", NameSpace);
            File.WriteAllText(Path.Combine(FileSavePath, "App.config"), config, Encoding.UTF8);
        }
    }
}
