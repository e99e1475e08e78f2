/*
 * Generates SQL Server data-access classes, one per table, from a template. For each column in the
 * table's metadata it builds code that reads the value from a data row, the INSERT column list and
 * parameter list with the code that adds parameters, and the UPDATE SET list with its own
 * parameter code. It then puts these into the template's placeholders. Exclusion lists, one per
 * table and one for every table, keep columns out of INSERT or UPDATE. Callers fill these lists
 * through the properties before GenCode. The base GenCode runs first to write the helper classes.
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
    /// SQLSERVER数据操作层代码生成类
    /// </summary>
    public class MSSQLDALHelper : HelperBase
    {
        /// <summary>
        /// Keys are table names from TablesNameInfo. Matching uses the lower-cased column name, so
        /// entries must be lower case: "createtime" excludes column CreateTime, but "CreateTime"
        /// does not.
        /// </summary>
        private Dictionary<string, List<string>> _excludeUpdateFields = new Dictionary<string, List<string>>();
        private Dictionary<string, List<string>> _excludeInsertFields = new Dictionary<string, List<string>>();

        /// <summary>
        /// These apply to every table and follow the same lower-case rule. ResetExcludeFields does
        /// not clear them.
        /// </summary>
        private List<string> _excludeUpdateFieldsWithAllTable = new List<string>();
        private List<string> _excludeInsertFieldsWithAllTable = new List<string>();

        /// <summary>
        /// SQLSERVER数据操作层代码生成类
        /// </summary>
        /// <param name="tablesNameInfo">数据库中数据表信息</param>
        /// <param name="tableList">数据表设计的详细信息</param>
        /// <param name="da">数据库操作对象</param>
        /// <param name="projectName">项目名称</param>
        /// <param name="nameSpace">项目命名空间</param>
        /// <param name="fileSavePath">代码文件保存路径</param>
        public MSSQLDALHelper(DataTable tablesNameInfo, Dictionary<string, DataSet> tableList, DataAccess da,
            string projectName, string nameSpace, string fileSavePath)
            : base(tablesNameInfo, tableList, da, projectName, nameSpace, fileSavePath)
        {
            FileSavePath = fileSavePath;
            // Every table must have an entry here, because GenCode looks up
            // _excludeInsertFields[tName] directly and would throw KeyNotFoundException for a
            // missing one.
            ResetExcludeFields();
        }

        /// <summary>
        /// 清空自动生成的数据库中数据表的INSERT和UPDATE操作对应的字段
        /// </summary>
        public void ResetExcludeFields()
        {
            // The lists are rebuilt empty. A table name that appears twice in TablesNameInfo makes
            // Add throw ArgumentException.
            _excludeUpdateFields.Clear();
            _excludeInsertFields.Clear();
            foreach (DataRow dr in this.TablesNameInfo.Rows)
            {
                _excludeUpdateFields.Add(dr["name"].ToString(), new List<string>());
                _excludeInsertFields.Add(dr["name"].ToString(), new List<string>());
            }
        }

        /// <summary>
        /// UPDATE操作中被忽略不生成的字段
        /// </summary>
        public Dictionary<string, List<string>> ExcludeUpdateFields
        {
            // Returns the live dictionary, so a caller's changes take effect in the next GenCode.
            get { return _excludeUpdateFields; }
        }

        /// <summary>
        /// INSERT操作中被忽略不生成的字段
        /// </summary>
        public Dictionary<string, List<string>> ExcludeInsertFields
        {
            get { return _excludeInsertFields; }
        }

        /// <summary>
        /// UPDATE操作中被忽略不生成的字段
        /// </summary>
        public List<string> ExcludeUpdateFieldsWithAllTable
        {
            get { return _excludeUpdateFieldsWithAllTable; }
        }

        /// <summary>
        /// INSERT操作中被忽略不生成的字段
        /// </summary>
        public List<string> ExcludeInsertFieldsWithAllTable
        {
            get { return _excludeInsertFieldsWithAllTable; }
        }

        /// <summary>
        /// 代码生成
        /// </summary>
        /// <param name="codeTemplate">用来生成代码的代码模板</param>
        /// <param name="baseTemplate">如果需要生成除模型层操作之外的常用辅助类，请以 类名及类的代码</param>
        public override void GenCode(ref string codeTemplate, Dictionary<string, string> baseTemplate)
        {
            //调用基类的实现，生成辅助类的代码文件
            base.GenCode(ref codeTemplate, baseTemplate);

            foreach (DataRow drTable in this.TablesNameInfo.Rows)
            {
                // Runs once per table, before any of this table's columns are added to FieldsList
                // at the end of the column loop.
                ResetFielsList();
                string tName = drTable["name"].ToString();
                StringBuilder code = new StringBuilder(codeTemplate);
                code.Replace("{$namespace$}", NameSpace);
                code.Replace("{$TableName$}", tName);

                StringBuilder getFieldsValue = new StringBuilder();
                StringBuilder insertFields = new StringBuilder();
                StringBuilder insertFieldsParameters = new StringBuilder();
                StringBuilder insertFieldsValue = new StringBuilder();
                StringBuilder updateFields = new StringBuilder();
                StringBuilder updataFieldsValue = new StringBuilder();

                // Tables[1] holds one row per column, with metadata columns for column name, data
                // type, allow-null ("1" means nullable), default value, actual length and type id.
                DataTable dtThisTable = this.TableList[tName].Tables[1];
                foreach (DataRow field in dtThisTable.Rows)
                {
                    string dataType = field["数据类型"].ToString();
                    string type = this.DataAccess.ChangeToCSharpType(dataType, field["允许空值"].ToString());
                    string fName = field["列名"].ToString();
                    //是否允许空
                    bool isNullable = field["允许空值"].ToString().Equals("1");
                    //是否有默认值
                    bool isDefaultValue = !string.IsNullOrEmpty(field["默认值"].ToString());
                    //如果字段允许NULL或者字段有默认值才生成各种判断语句。
                    //如果字段具有默认值，当插入时如果不指定该项，转到实体类是NULL值，不加判断会报错。所以加上这个判断
                    string assertCode = (isNullable || isDefaultValue) ? @"if(info.{0} != null) " : "";
                    // Only nullable columns get a DBNull check when read back. With type "int?"
                    // and column Age this produces: if(!DBNull.Value.Equals(dr["Age"])) info.Age =
                    // (int)dr["Age"];
                    string getDataAssertCode = (isNullable) ? @"if(!DBNull.Value.Equals(dr[""{0}""])) " : "";

                    getFieldsValue.AppendFormat("            " + getDataAssertCode + @"info.{0} = ({1})dr[""{0}""];" + "\r\n",
                        fName, type.Replace("?", ""));

                    // Exact, case-sensitive match of the lower-cased name against both the
                    // per-table and the all-table INSERT exclusions.
                    bool isExcluded = _excludeInsertFields[tName].IndexOf(fName.ToLower()) != -1 ||
                        ExcludeInsertFieldsWithAllTable.IndexOf(fName.ToLower()) != -1;

                    if (!isExcluded)
                    {
                        insertFields.AppendFormat("[{0}],", fName);
                        {
                            //如果字段是变长字段
                            if (!field["实际长度"].ToString().Equals("-1"))
                            {
                                // assertCode adds "if(info.X != null)" for nullable or defaulted
                                // columns. A length other than "-1" selects the overload that
                                // takes a size and a source column name.
                                insertFieldsValue.AppendFormat("            " + assertCode + @"this.AddSqlParameter(""@{0}"", {1}, {2}, ""{0}"", info.{0});" + "\r\n",
                                    fName, "SqlDbType." + DataAccess.GetSqlType(Convert.ToByte(field["数据类型标识"])), field["实际长度"].ToString());
                            }
                            else
                            {
                                // A length of "-1" produces the shorter call with only name, type
                                // and value.
                                insertFieldsValue.AppendFormat("            " + assertCode + @"this.AddSqlParameter(""@{0}"", {1}, info.{0});" + "\r\n",
                                    fName, "SqlDbType." + DataAccess.GetSqlType(Convert.ToByte(field["数据类型标识"])), field["实际长度"].ToString());
                            }
                        }
                    }

                    // The UPDATE exclusions are checked separately, so a column can stay in INSERT
                    // and be left out of UPDATE, or the other way round.
                    isExcluded = _excludeUpdateFields[tName].IndexOf(fName.ToLower()) != -1 ||
                        ExcludeUpdateFieldsWithAllTable.IndexOf(fName.ToLower()) != -1;

                    if (!isExcluded)
                    {
                        updateFields.AppendFormat("[{0}]=@{0},", fName);
                        if (!field["实际长度"].ToString().Equals("-1"))
                        {
                            // In UPDATE, every parameter is guarded by a null check, whatever the
                            // column's nullability, unlike INSERT.
                            updataFieldsValue.AppendFormat(@"            if(info.{0} != null) this.AddSqlParameter(""@{0}"", {1}, {2}, ""{0}"", info.{0});" + "\r\n",
                                fName, "SqlDbType." + DataAccess.GetSqlType(Convert.ToByte(field["数据类型标识"])), field["实际长度"].ToString());
                        }
                        else
                        {
                            updataFieldsValue.AppendFormat(@"            if(info.{0} != null) this.AddSqlParameter(""@{0}"", {1}, info.{0});" + "\r\n",
                                fName, "SqlDbType." + DataAccess.GetSqlType(Convert.ToByte(field["数据类型标识"])), field["实际长度"].ToString());
                        }
                    }

                    // Records the column name under its C# type string.
                    FieldsList[type].Add(fName);
                }
                // Drops the trailing comma. If every column is excluded, Length is 0 and
                // Remove(-1, 1) throws ArgumentOutOfRangeException.
                insertFields.Remove(insertFields.Length - 1, 1);
                // Traced: "[Id],[Name]" becomes "@[Id],[Name]", then "@Id,Name", then "@Id,@Name".
                insertFieldsParameters = new StringBuilder("@" + insertFields.ToString()).Replace("[", "").Replace("]", "").Replace(",", ",@");

                // The same trailing-comma removal, which throws in the same way when all columns
                // are excluded from UPDATE.
                updateFields.Remove(updateFields.Length - 1, 1);
                code.Replace("{$Get$}", getFieldsValue.ToString());
                code.Replace("{$InsertFields$}", insertFields.ToString());
                code.Replace("{$InsertFieldsParameters$}", insertFieldsParameters.ToString());
                code.Replace("{$InsertParametersValue$}", insertFieldsValue.ToString());
                code.Replace("{$UpdateFields$}", updateFields.ToString());
                code.Replace("{$UpdateParametersValue$}", updataFieldsValue.ToString());

                // Writes or overwrites "<table>.cs" in FileSavePath.
                File.WriteAllText(Path.Combine(FileSavePath, tName + ".cs"), code.ToString(), Encoding.UTF8);
            }

        }

        /// <summary>
        /// 生成解决方案文件夹中的项目文件
        /// </summary>
        /// <returns>项目及项目保存路径</returns>
        public override SlnChildProjectInfo GenProjectFile()
        {
            // Builds the project file through the base overload as a "Library" named MSSQLDAL.
            return GenProjectFile("MSSQLDAL", "SQLSERVER数据库操作层", "Library", string.Empty, string.Empty);
        }
    }
}
