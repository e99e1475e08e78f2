/*
 * Checks DataAccess against the Shop database loaded through StandIn: the table and procedure
 * lists, the database name, the five tables GetTableInfo returns for each table, and the type
 * mappings. Column turns one column into a string array, and Row joins a whole row with pipes.
 * Each assertion therefore fixes the exact order and text that the code generators later read.
 */
using System.Collections.Generic;
using System.Data;
using IxdaTec.CodeGen.MSSQL2005;
using Xunit;

namespace IxdaTec.CodeGen.Tests
{
    public class DataAccessTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own DataAccess, while
        /// all of them share the single server behind StandIn.ConnectionString.
        /// </summary>
        private DataAccess da = new DataAccess(StandIn.ConnectionString);

        internal static string[] Column(DataTable table, string column)
        {
            List<string> values = new List<string>();
            foreach (DataRow row in table.Rows)
            {
                values.Add(row[column].ToString());
            }
            return values.ToArray();
        }

        private static string Row(DataTable table, int index)
        {
            // Convert.ToString turns DBNull into an empty string, so a null field shows as nothing
            // between two pipes, as in the Email row's empty fields.
            return string.Join("|", System.Array.ConvertAll(table.Rows[index].ItemArray, System.Convert.ToString));
        }

        [Fact]
        public void GetTablesListsTheUserTablesInCreationOrder()
        {
            Assert.Equal(new string[] { "Customers", "Orders", "AuditLog" }, Column(da.GetTables(), "name"));
        }

        [Fact]
        public void GetProcedureListsNameAndSchemaOrderedByName()
        {
            DataTable procedures = da.GetProcedure();
            Assert.Equal(new string[] { "AddCustomer", "GetCustomerOrders" }, Column(procedures, "Name"));
            Assert.Equal(new string[] { "dbo", "dbo" }, Column(procedures, "DBSchema"));
        }

        [Fact]
        public void DatabaseNameIsTheDatabaseOfTheConnectionString()
        {
            Assert.Equal("Shop", da.DatabaseName);
        }

        [Fact]
        public void GetTableInfoDescribesColumnsRelationsIdentityAndIndexes()
        {
            DataSet customers = da.GetTableInfo("Customers");
            Assert.Equal(new string[] { "表扩展信息", "列信息", "关系", "自动增长列", "索引" },
                System.Array.ConvertAll(new DataTable[] { customers.Tables[0], customers.Tables[1], customers.Tables[2],
                    customers.Tables[3], customers.Tables[4] }, delegate(DataTable t) { return t.TableName; }));
            Assert.Equal("MS_Description|客户", Row(customers.Tables["表扩展信息"], 0));

            DataTable columns = customers.Tables["列信息"];
            // Columns come back sorted by name ignoring case, which is why id falls between Email
            // and Name.
            Assert.Equal(new string[] { "Balance", "CreatedAt", "Email", "id", "Name", "Notes" }, Column(columns, "列名"));
            Assert.Equal("Customers|Balance|decimal|106|9|9||((0))|0|2|0|0|0|0", Row(columns, 0));
            Assert.Equal("Customers|CreatedAt|datetime|61|8|8||(getdate())|0|3|0|0|0|0", Row(columns, 1));
            Assert.Equal("Customers|Email|varchar|167|100|100|||1|0|0|0|0|0", Row(columns, 2));
            Assert.Equal("Customers|id|int|56|4|4|||0|0|1|1|1|1", Row(columns, 3));
            // Name shows 100 and then 50. GeneratorTests expects the generated parameter size to
            // be 50, and it gives Notes, whose pair is -1, no size at all.
            Assert.Equal("Customers|Name|nvarchar|231|100|50|客户名称||0|0|0|0|0|0", Row(columns, 4));
            Assert.Equal("Customers|Notes|nvarchar|231|-1|-1|||1|0|0|0|0|0", Row(columns, 5));

            Assert.Equal("FK_Orders_Customers|Customers|id|Orders|CustomerId", Row(customers.Tables["关系"], 0));
            Assert.Equal("id|1|1", Row(customers.Tables["自动增长列"], 0));
            Assert.Equal("PK_Customers|clustered, unique, primary key located on PRIMARY|id", Row(customers.Tables["索引"], 0));

            DataSet orders = da.GetTableInfo("Orders");
            // Orders also lists one relation, so the same foreign key can appear under both tables
            // it links.
            Assert.Equal(1, orders.Tables["关系"].Rows.Count);
            Assert.Equal("id|100|5", Row(orders.Tables["自动增长列"], 0));
            // Indexes are ordered by name, IX before PK, and the key text keeps the (-) suffix on
            // CustomerId.
            Assert.Equal("IX_Orders_Code|nonclustered, unique located on PRIMARY|Code, CustomerId(-)", Row(orders.Tables["索引"], 0));
            Assert.Equal("PK_Orders|clustered, unique, primary key located on PRIMARY|id", Row(orders.Tables["索引"], 1));
            Assert.Equal("Orders|Paid|bit|104|1|1||((0))|0|0|0|0|0|0", Row(orders.Tables["列信息"], 4));

            DataSet auditLog = da.GetTableInfo("AuditLog");
            Assert.Equal(0, auditLog.Tables["关系"].Rows.Count);
            // A table without an identity column still gets one row, holding a message and two
            // empty fields, so readers cannot take row 0 as a column.
            Assert.Equal("没有自增长标识列。||", Row(auditLog.Tables["自动增长列"], 0));
            Assert.Equal(0, auditLog.Tables["索引"].Rows.Count);
            Assert.Equal("AuditLog|Message|ntext|99|16|8|||1|0|0|0|0|0", Row(auditLog.Tables["列信息"], 4));
        }

        [Fact]
        public void TypeMappingsFollowTheTypeCodesAndNames()
        {
            Assert.Equal(SqlDbType.Int, da.GetSqlType(56));
            Assert.Equal(SqlDbType.NVarChar, da.GetSqlType(231));
            Assert.Equal(SqlDbType.DateTime, da.GetSqlType(61));
            Assert.Equal(SqlDbType.Decimal, da.GetSqlType(106));
            // Type code 1 has no mapping and falls back to Variant.
            Assert.Equal(SqlDbType.Variant, da.GetSqlType(1));
            // Names match ignoring case, and value types come back nullable whether the second
            // argument is "0" or "1".
            Assert.Equal("int?", da.ChangeToCSharpType("INT", "0"));
            Assert.Equal("string", da.ChangeToCSharpType("nvarchar", "1"));
            Assert.Equal("byte[]", da.ChangeToCSharpType("image", "1"));
            Assert.Equal("decimal?", da.ChangeToCSharpType("money", "0"));
            Assert.Equal("DateTime?", da.ChangeToCSharpType("smalldatetime", "1"));
            Assert.Equal("Guid?", da.ChangeToCSharpType("uniqueidentifier", "1"));
            Assert.Equal("string", da.ChangeToCSharpType("xml", "1"));
        }
    }
}
