/*
 * Generates the business logic layer as a "BLL" folder: shared helper classes from the base class,
 * then one file per data table from the template, then a project file listing them. The folder
 * name comes from the class name minus "Helper".
 */
namespace IxdaTec.CodeGen.Common
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using IxdaTec.CodeGen.MSSQL2005;

    /// <summary>
    /// 业务逻辑层代码生成类
    /// </summary>
    public class BLLHelper : HelperBase
    {
        /// <summary>
        /// 业务逻辑层代码生成类
        /// </summary>
        /// <param name="tablesNameInfo">数据库中数据表信息</param>
        /// <param name="tableList">数据表设计的详细信息</param>
        /// <param name="da">数据库操作对象</param>
        /// <param name="projectName">项目名称</param>
        /// <param name="nameSpace">项目命名空间</param>
        /// <param name="fileSavePath">代码文件保存路径</param>
        public BLLHelper(DataTable tablesNameInfo, Dictionary<string, DataSet> tableList, DataAccess da,
            string projectName, string nameSpace, string fileSavePath)
            : base(tablesNameInfo, tableList, da, projectName, nameSpace, fileSavePath)
        {
            // The base constructor already set this from the same argument. Assigning again gives
            // the same folder, because the setter combines the raw argument, not the current
            // value.
            FileSavePath = fileSavePath;
        }

        /// <summary>
        /// 代码生成：辅助类和每个数据表的代码文件
        /// </summary>
        /// <param name="codeTemplate">用来生成代码的代码模板</param>
        /// <param name="baseTemplate">如果需要生成除模型层操作之外的常用辅助类，请以 类名及类的代码</param>
        public override void GenCode(ref string codeTemplate, Dictionary<string, string> baseTemplate)
        {
            base.GenCode(ref codeTemplate, baseTemplate);
            GenTableCode(codeTemplate);
        }

        /// <summary>
        /// 生成解决方案文件夹中的项目文件
        /// </summary>
        /// <returns>项目及项目保存路径</returns>
        public override SlnChildProjectInfo GenProjectFile()
        {
            // The name "BLL" must equal the output folder name so the solution path
            // "BLL\BLL.csproj" resolves. Empty assembly and root namespace both fall back to
            // NameSpace + ".BLL".
            return GenProjectFile("BLL", "业务逻辑层", "Library", string.Empty, string.Empty);
        }
    }
}
