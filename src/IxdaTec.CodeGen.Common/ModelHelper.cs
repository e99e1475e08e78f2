/*
 * Generates the "Model" layer. For each data table it writes an entity class whose properties come
 * from the table's column rows, skipping excluded columns. This override writes the table files
 * itself instead of calling GenTableCode, because it must also fill {$Properties$}.
 */
namespace IxdaTec.CodeGen.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using System.IO;
    using IxdaTec.CodeGen.MSSQL2005;

    /// <summary>
    /// 模型层（实体类）代码生成类
    /// </summary>
    public class ModelHelper : HelperBase
    {
        /// <summary>
        /// Lookups use the lowercased column name, so entries must be lowercase. The entry "id"
        /// excludes columns "id", "Id" and "ID".
        /// </summary>
        private List<string> _excludeFieldsWithAllTable = new List<string>();

        /// <summary>
        /// 模型层（实体类）代码生成类
        /// </summary>
        /// <param name="tablesNameInfo">数据库中数据表信息</param>
        /// <param name="tableList">数据表设计的详细信息</param>
        /// <param name="da">数据库操作对象</param>
        /// <param name="projectName">项目名称</param>
        /// <param name="nameSpace">项目命名空间</param>
        /// <param name="fileSavePath">代码文件保存路径</param>
        public ModelHelper(DataTable tablesNameInfo, Dictionary<string, DataSet> tableList, DataAccess da,
            string projectName, string nameSpace, string fileSavePath)
            : base(tablesNameInfo, tableList, da, projectName, nameSpace, fileSavePath)
        {
            FileSavePath = fileSavePath;
        }

        /// <summary>
        /// 所有实体类中都不生成的字段（小写）
        /// </summary>
        public List<string> ExcludeFieldsWithAllTable
        {
            get { return _excludeFieldsWithAllTable; }
        }

        /// <summary>
        /// 代码生成：每个数据表一个实体类，每个字段一个属性
        /// </summary>
        /// <param name="codeTemplate">用来生成代码的代码模板</param>
        /// <param name="baseTemplate">如果需要生成除模型层操作之外的常用辅助类，请以 类名及类的代码</param>
        public override void GenCode(ref string codeTemplate, Dictionary<string, string> baseTemplate)
        {
            base.GenCode(ref codeTemplate, baseTemplate);

            foreach (DataRow drTable in this.TablesNameInfo.Rows)
            {
                string tName = drTable["name"].ToString();
                StringBuilder properties = new StringBuilder();
                // Each DataSet's second table holds one row per column, read through the 列名, 数据类型,
                // 允许空值 and 字段描述 columns. A table missing from TableList throws
                // KeyNotFoundException.
                foreach (DataRow field in this.TableList[tName].Tables[1].Rows)
                {
                    string fName = field["列名"].ToString();
                    if (ExcludeFieldsWithAllTable.IndexOf(fName.ToLower()) != -1)
                    {
                        continue;
                    }
                    // The C# type string comes from DataAccess, based on the column's data type
                    // and its nullability text.
                    string type = this.DataAccess.ChangeToCSharpType(field["数据类型"].ToString(), field["允许空值"].ToString());
                    string description = field["字段描述"].ToString();
                    // Doubled braces emit literal braces. For column "Name" of type "string" this
                    // writes a field "_Name" and a property "Name" with get and set. The summary
                    // uses the description, or the column name when the description is empty.
                    properties.AppendFormat(@"        private {0} _{1};

        /// <summary>
        /// {2}
        /// </summary>
        public {0} {1}
        {{
            get {{ return _{1}; }}
            set {{ _{1} = value; }}
        }}

", type, fName, description.Length > 0 ? description : fName);
                }
                StringBuilder code = new StringBuilder(codeTemplate);
                code.Replace("{$namespace$}", NameSpace);
                code.Replace("{$TableName$}", tName);
                // TrimEnd drops the trailing blank lines after the last property so the class
                // closes neatly. A table whose columns are all excluded gives an empty body.
                code.Replace("{$Properties$}", properties.ToString().TrimEnd());
                // One file per table, named after it and overwritten if present.
                File.WriteAllText(Path.Combine(FileSavePath, tName + ".cs"), code.ToString(), Encoding.UTF8);
            }
        }

        /// <summary>
        /// 生成解决方案文件夹中的项目文件
        /// </summary>
        /// <returns>项目及项目保存路径</returns>
        public override SlnChildProjectInfo GenProjectFile()
        {
            // "Model" matches the folder derived from ModelHelper, keeping the project path in the
            // solution valid.
            return GenProjectFile("Model", "模型层", "Library", string.Empty, string.Empty);
        }
    }
}
