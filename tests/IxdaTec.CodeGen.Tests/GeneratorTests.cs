/*
 * Runs the per-layer generator helpers against the Shop catalogue the way the form does. The
 * constructor reads GetTables and one GetTableInfo DataSet per table. Each test passes these to a
 * helper with fixed names, the namespace Ns and its own temp folder, which Dispose deletes.
 * Templates are tiny strings of {$...$} placeholders, so each assertion checks one substitution in
 * the written files. The project test then adds the project files to SlnFileHelper and follows the
 * GUIDs that link the solution, the project files and their references.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using IxdaTec.CodeGen.Common;
using IxdaTec.CodeGen.MSSQL2005;
using Xunit;

namespace IxdaTec.CodeGen.Tests
{
    /// <summary>
    /// 生成器的规则：以示例库的目录为输入，像窗体那样调用各层的代码生成类。
    /// </summary>
    public class GeneratorTests : IDisposable
    {
        private DataAccess da = new DataAccess(StandIn.ConnectionString);
        /// <summary>
        /// Keyed by table name, so Add throws if GetTables ever returns a name twice.
        /// </summary>
        private Dictionary<string, DataSet> tableList = new Dictionary<string, DataSet>();
        private DataTable tables;
        private string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public GeneratorTests()
        {
            tables = da.GetTables();
            foreach (DataRow row in tables.Rows)
            {
                tableList.Add(row["name"].ToString(), da.GetTableInfo(row["name"].ToString()));
            }
        }

        public void Dispose()
        {
            if (Directory.Exists(path)) Directory.Delete(path, true);
        }

        [Fact]
        public void MSSQLDALHelperExcludesFieldsAndGuardsNullableDefaultAndMaxColumns()
        {
            MSSQLDALHelper dalFh = new MSSQLDALHelper(tables, tableList, da, "测试系统", "Ns", path);
            dalFh.ExcludeInsertFieldsWithAllTable.Add("id");
            dalFh.ExcludeUpdateFieldsWithAllTable.Add("id");
            // The key is lower case, yet CreatedAt still drops out of the update list, so
            // exclusions match ignoring case. The insert list keeps it.
            dalFh.ExcludeUpdateFields["Customers"].Add("createdat");
            string template = "{$InsertFields$}|{$InsertFieldsParameters$}|{$UpdateFields$}\r\n{$InsertParametersValue$}{$UpdateParametersValue$}{$Get$}";
            dalFh.GenCode(ref template, null);

            string customers = File.ReadAllText(Path.Combine(path, "MSSQLDAL/Customers.cs"));
            Assert.Contains("\r\n[Balance],[CreatedAt],[Email],[Name],[Notes]|@Balance,@CreatedAt,@Email,@Name,@Notes|"
                + "[Balance]=@Balance,[Email]=@Email,[Name]=@Name,[Notes]=@Notes\r\n", customers);
            // Balance is not nullable but has a default, so it is still guarded, and its size 9 is
            // the sixth column-info field.
            Assert.Contains("\r\n            if(info.Balance != null) this.AddSqlParameter(\"@Balance\", SqlDbType.Decimal, 9, \"Balance\", info.Balance);", customers);
            // Name has neither null nor a default, so it is set unguarded with size 50, the second
            // length field rather than 100.
            Assert.Contains("\r\n            this.AddSqlParameter(\"@Name\", SqlDbType.NVarChar, 50, \"Name\", info.Name);", customers);
            // Notes reports length -1, so its parameter carries no size.
            Assert.Contains("\r\n            if(info.Notes != null) this.AddSqlParameter(\"@Notes\", SqlDbType.NVarChar, info.Notes);", customers);
            Assert.Contains("\r\n            if(!DBNull.Value.Equals(dr[\"Email\"])) info.Email = (string)dr[\"Email\"];", customers);
            Assert.Contains("\r\n            info.Name = (string)dr[\"Name\"];", customers);
            // id is still read back, although it is excluded from insert and update, which is why
            // no "@id" parameter appears.
            Assert.Contains("\r\n            info.id = (int)dr[\"id\"];", customers);
            Assert.DoesNotContain("\"@id\"", customers);

            string orders = File.ReadAllText(Path.Combine(path, "MSSQLDAL/Orders.cs"));
            Assert.Contains("\r\n[Amount],[Code],[CustomerId],[Paid]|@Amount,@Code,@CustomerId,@Paid|", orders);
            Assert.DoesNotContain("\"@id\"", orders);
        }

        [Fact]
        public void ProjectsAreWrittenPerLayerAndReferenceEachOtherByGuid()
        {
            SlnFileHelper sfh = new SlnFileHelper();
            ModelHelper modelFh = new ModelHelper(tables, tableList, da, "测试系统", "Ns", path);
            // Removes id from every model, so no _id field is written.
            modelFh.ExcludeFieldsWithAllTable.Add("id");
            string model = "{$Properties$}";
            Dictionary<string, string> modelBase = new Dictionary<string, string>();
            // Each extra template entry becomes its own file, here ModelBase.cs, which is compiled
            // ahead of the table files.
            modelBase.Add("ModelBase", "namespace {$namespace$}.Model {}");
            modelFh.GenCode(ref model, modelBase);
            SlnChildProjectInfo modelInfo = sfh.AddChildProject(modelFh.GenProjectFile());

            ConsoleUIHelper consoleUIFh = new ConsoleUIHelper(tables, tableList, da, "测试系统", "Ns", path);
            // Ends up as the connectionString in ConsoleUI's App.config, and only that project
            // lists App.config.
            consoleUIFh.ConnectionString = "server=here";
            string consoleUI = "{$TableName$}";
            consoleUIFh.GenCode(ref consoleUI, new Dictionary<string, string>());
            // The format is "folder\name.csproj,guid,name". Although it is added after GenCode, it
            // is added before GenProjectFile, so it still lands in the project file as a
            // ProjectReference with that GUID.
            consoleUIFh.cfh.ReferenceProjectList.Add(string.Format(@"{0}\{0}.csproj,{1},{0}", "Model", modelInfo.Guid));
            consoleUIFh.cfh.ReferenceList.Add("System.configuration");
            SlnChildProjectInfo consoleUIInfo = sfh.AddChildProject(consoleUIFh.GenProjectFile());

            string sln = sfh.GetFileContent();
            Assert.Contains("\"Model\", \"Model\\Model.csproj\", \"" + modelInfo.Guid + "\"", sln);
            Assert.Contains("\"ConsoleUI\", \"ConsoleUI\\ConsoleUI.csproj\", \"" + consoleUIInfo.Guid + "\"", sln);

            string modelProject = File.ReadAllText(Path.Combine(path, "Model/Model.csproj"));
            Assert.Contains("<ProjectGuid>" + modelInfo.Guid + "</ProjectGuid>", modelProject);
            Assert.Contains("<AssemblyName>Ns.Model</AssemblyName>", modelProject);
            Assert.Contains("<Compile Include=\"ModelBase.cs\" />\r\n    <Compile Include=\"Customers.cs\" />", modelProject);
            string customers = File.ReadAllText(Path.Combine(path, "Model/Customers.cs"));
            Assert.Contains("public string Name", customers);
            Assert.DoesNotContain("_id;", customers);

            string consoleUIProject = File.ReadAllText(Path.Combine(path, "ConsoleUI/ConsoleUI.csproj"));
            Assert.Contains("<OutputType>Exe</OutputType>", consoleUIProject);
            Assert.Contains("<Reference Include=\"System.configuration\" />", consoleUIProject);
            Assert.Contains("<None Include=\"App.config\" />", consoleUIProject);
            Assert.Contains("<ProjectReference Include=\"..\\Model\\Model.csproj\">\r\n      <Project>" + modelInfo.Guid + "</Project>", consoleUIProject);
            Assert.DoesNotContain("App.config", modelProject);
            Assert.Contains("connectionString=\"server=here\"", File.ReadAllText(Path.Combine(path, "ConsoleUI/App.config")));
        }
    }
}
