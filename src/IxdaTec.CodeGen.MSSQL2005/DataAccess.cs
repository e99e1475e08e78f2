/*
 * Reads schema metadata from a SQL Server database and turns column type codes and names into
 * types for code generation. The constructor keeps the connection string and builds one
 * SqlDatabase that every query method reuses, while DatabaseName parses the same string. GetTables
 * and GetProcedure each return one list from the system catalogs. GetTableInfo runs a single
 * multi-statement batch and returns a DataSet of five named tables. GetSqlType and
 * ChangeToCSharpType map a type code or a type name, such as those in GetTableInfo's column table,
 * to SqlDbType or to a C# type name.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;

namespace IxdaTec.CodeGen.MSSQL2005
{
    /// <summary>
    /// MSSQL数据访问类
    /// </summary>
    public class DataAccess
    {
        /// <summary>
        /// Created once in the constructor and used by every query method.
        /// </summary>
        private SqlDatabase _db;
        /// <summary>
        /// Kept as given so DatabaseName can parse it and ConnectionString can return it unchanged.
        /// </summary>
        private string _connectionString;

        /// <summary>
        /// 获取当前数据库名。
        /// </summary>
        public string DatabaseName
        {
            get 
            {
                // Takes the text after the first lowercase "database=" up to the next semicolon.
                // For example, "server=.;database=Shop;integrated security=true" splits into
                // "server=.;" and "Shop;integrated security=true", and the second split yields
                // "Shop". If the key is missing or starts the string, the first split gives only
                // one piece, so index [1] throws IndexOutOfRangeException.
                return _connectionString.Split(new string[] { "database=" }, StringSplitOptions.RemoveEmptyEntries)[1].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries)[0];
            }
        }
        /// <summary>
        /// 获取数据库连接字符串。
        /// </summary>
        public string ConnectionString
        {
            get
            {
                return _connectionString;
            }
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="connectionString">该数据库连接字符串。</param>
        public DataAccess(string connectionString)
        {
            _connectionString = connectionString;
            // Every query in this class runs through this instance, so it is bound to this one
            // connection string for the object's lifetime.
            _db = new SqlDatabase(_connectionString);
        }

        /// <summary>
        /// 取得当前数据库中所有的用户表。
        /// </summary>
        /// <returns>表名和表类型。</returns>
        public System.Data.DataTable GetTables()
        {
            // Selects user tables (xtype 'U') and leaves out sysdiagrams. It returns every
            // sysobjects column, so callers read the name and other fields from the rows.
            const string sql = @"select * from sysobjects where xtype = 'U' and name <> 'sysdiagrams'";
            return _db.ExecuteDataSet(System.Data.CommandType.Text, sql).Tables[0];
        }

        /// <summary>
        /// 取得当前数据库中所有存储过程。
        /// </summary>
        /// <returns>数据库中所有存储过程</returns>
        public DataTable GetProcedure()
        {
            // The LEFT JOIN keeps a procedure even when no INFORMATION_SCHEMA.ROUTINES row matches
            // its object id, and DBSchema is then null. Rows are sorted by schema first, then by
            // name.
            const string commandText
                = @"
select
	SS.Name,ISR.SPECIFIC_SCHEMA AS DBSchema
from
	sysobjects SS
LEFT JOIN
	INFORMATION_SCHEMA.ROUTINES ISR
ON
	OBJECT_ID(ISR.SPECIFIC_SCHEMA + '.' + ISR.SPECIFIC_NAME) = SS.ID
where
	xtype='p'
order by
	DBSchema,name";
            return _db.ExecuteDataSet(CommandType.Text, commandText).Tables[0];
        }
        /// <summary>
        /// 取得一个数据表的详细信息。
        /// </summary>
        /// <param name="tableName">取得信息数据表的表名。</param>
        /// <returns>包含数据表信息的列表。</returns>
        public System.Data.DataSet GetTableInfo(string tableName)
        {
            // The batch yields result sets in this order: extended properties, columns, foreign
            // keys, identity column and indexes. In the column query, nvarchar, nchar and ntext
            // store byte lengths, so the length is halved. For example, nvarchar(50) has length
            // 100 and reports 50, while a stored -1 gives 0 after halving and reports -1. Seed and
            // increment are filled only for identity columns and are 0 for all other columns.
            const string commandText
                = @"
declare @table_name as varchar(max);
set @table_name = @tableName;

--获取当前表所有扩展属性。
SELECT
	[name] as 属性,[value] as 值
FROM
	sys.extended_properties
WHERE
	major_id = OBJECT_ID(@table_name)
	AND minor_id = 0;

--获取当前表的列信息。
SELECT
	Sysobjects.name AS [表名],
	syscolumns.name AS [列名],
	systypes.name AS [数据类型],
	systypes.xtype AS [数据类型标识],
	syscolumns.length AS [字段长度],
	CASE 
		WHEN systypes.name 
		IN ('nvarchar','nchar','ntext') 
		THEN
			CASE WHEN syscolumns.length / 2 > 0
			THEN syscolumns.length / 2
			ELSE -1
			END
		ELSE syscolumns.length 
	END AS [实际长度],
	sys.extended_properties.[value] AS [字段描述],
	syscomments.text AS [默认值],
	syscolumns.isnullable AS [允许空值],
	ISNULL(COLUMNPROPERTY(syscolumns.id, syscolumns.name, 'Scale'), 0) AS [小数位数],
	COLUMNPROPERTY(syscolumns.id, syscolumns.name, 'IsIdentity') AS [自增标识] ,

	CASE WHEN COLUMNPROPERTY(syscolumns.id, syscolumns.name, 'IsIdentity') = 1 
	THEN
		ident_seed(Sysobjects.name)
	ELSE
		0
	END AS 种子,

	CASE WHEN COLUMNPROPERTY(syscolumns.id, syscolumns.name, 'IsIdentity') = 1 
	THEN
		ident_incr(Sysobjects.name)
	ELSE
		0
	END AS 增量,

	CASE WHEN EXISTS
	(
		SELECT 1
		FROM sysobjects
		WHERE xtype = 'PK' AND name IN
			(
				SELECT name
				FROM sysindexes
				WHERE indid IN
				(
					SELECT indid
					FROM sysindexkeys
					WHERE id = syscolumns.id AND colid = syscolumns.colid
				)
			)
	) THEN 1 ELSE 0 END AS [主键]
	FROM syscolumns
	INNER JOIN systypes
	ON syscolumns.xtype = systypes.xtype
	LEFT JOIN sysobjects ON syscolumns.id = sysobjects.id
	LEFT OUTER JOIN sys.extended_properties ON
	( 
		sys.extended_properties.minor_id = syscolumns.colid
		AND sys.extended_properties.name='MS_Description'
		AND sys.extended_properties.major_id = syscolumns.id
	)
	LEFT OUTER JOIN syscomments ON syscolumns.cdefault = syscomments.id
WHERE (systypes.name <> 'sysname')
	AND syscolumns.id IN (SELECT id FROM SYSOBJECTS WHERE xtype = 'U' and name=@table_name)	--where可通过name读取单表
ORDER BY [表名],[列名];
	            
--获取当前表所有的主外键约束。
SELECT
	OBJECT_NAME(F.constid) as 名字,
	(O2.name) AS 主键表,	--IST2.TABLE_SCHEMA + '.' + 省略
	C2.name AS 主键列,
	(O.name) AS 外键表,
	C.name AS 外键列
FROM
	sysforeignkeys F 
	JOIN sysobjects O ON O.id=fkeyid 
	JOIN sysobjects O2 ON O2.id=f.rkeyid 
	JOIN syscolumns C ON C.id=F.fkeyid AND C.colid=F.fkey 
	JOIN syscolumns C2 ON C2.id=F.rkeyid AND C2.colid=F.rkey 
	LEFT JOIN INFORMATION_SCHEMA.TABLES IST ON OBJECT_ID(IST.TABLE_SCHEMA + '.' + IST.TABLE_NAME) = O.ID 
	LEFT JOIN INFORMATION_SCHEMA.TABLES IST2 ON OBJECT_ID(IST2.TABLE_SCHEMA + '.' + IST2.TABLE_NAME) = O2.ID
WHERE
	F.rkeyid=object_id(@table_name) OR F.fkeyid=object_id(@table_name);

--获取当前表的自增列。
DECLARE @colname sysname;
SELECT
	@colname=name
FROM
	syscolumns
WHERE
	id = OBJECT_ID(@table_name)
AND
	colstat & 1 = 1;
	
SELECT
	'列名' = ISNULL(@colname,'没有自增长标识列。'),
	'种子' = ident_seed(@table_name),
	'增量' = ident_incr(@table_name);

--获取当前表的索引。
EXECUTE sp_helpindex @table_name;
";
            //获得所有数据表信息。
            DbCommand command = _db.GetSqlStringCommand(commandText);
            // A null name is sent as an empty string. AnsiString binds the value as varchar, and
            // the batch copies it into @table_name before every lookup.
            _db.AddInParameter(command, "@tableName", DbType.AnsiString, tableName ?? string.Empty);
            DataSet data = _db.ExecuteDataSet(command);
            // These indexes rely on the statement order in the batch, so reordering the SQL means
            // renaming these tables too.
            data.Tables[0].TableName = "表扩展信息";
            data.Tables[1].TableName = "列信息";
            data.Tables[2].TableName = "关系";
            data.Tables[3].TableName = "自动增长列";
            // When sp_helpindex returns no result set, only four tables come back. An empty table
            // is added so that index 4 and the "索引" name always exist for callers.
            if (data.Tables.Count < 5)
            {
                data.Tables.Add(new DataTable());
            }
            data.Tables[4].TableName = "索引";
            return data;
        }

        /// <summary>
        /// 根据数据库类型代码获取SqlDbType枚举类型的值。
        /// </summary>
        /// <param name="byType">数据库类型的代码。</param>
        /// <returns>类型信息。</returns>
        public SqlDbType GetSqlType(byte byType)
        {
            // Any code that no case below matches falls back to Variant.
            SqlDbType type = SqlDbType.Variant;
            // Codes 55, 106 and 108 all map to Decimal. Only the codes listed here have a specific
            // type.
            switch (byType)
            {
                case 34:
                    type = SqlDbType.Image;
                    break;
                case 35:
                    type = SqlDbType.Text;
                    break;
                case 36:
                    type = SqlDbType.UniqueIdentifier;
                    break;
                case 48:
                    type = SqlDbType.TinyInt;
                    break;
                case 52:
                    type = SqlDbType.SmallInt;
                    break;
                case 55:
                    type = SqlDbType.Decimal;
                    break;
                case 56:
                    type = SqlDbType.Int;
                    break;
                case 58:
                    type = SqlDbType.SmallDateTime;
                    break;
                case 59:
                    type = SqlDbType.Real;
                    break;
                case 60:
                    type = SqlDbType.Money;
                    break;
                case 61:
                    type = SqlDbType.DateTime;
                    break;
                case 62:
                    type = SqlDbType.Float;
                    break;
                case 98:
                    type = SqlDbType.Variant;
                    break;
                case 99:
                    type = SqlDbType.NText;
                    break;
                case 104:
                    type = SqlDbType.Bit;
                    break;
                case 106:
                    type = SqlDbType.Decimal;
                    break;
                case 108:
                    type = SqlDbType.Decimal;
                    break;
                case 122:
                    type = SqlDbType.SmallMoney;
                    break;
                case 127:
                    type = SqlDbType.BigInt;
                    break;
                case 165:
                    type = SqlDbType.VarBinary;
                    break;
                case 167:
                    type = SqlDbType.VarChar;
                    break;
                case 173:
                    type = SqlDbType.Binary;
                    break;
                case 175:
                    type = SqlDbType.Char;
                    break;
                case 189:
                    type = SqlDbType.Timestamp;
                    break;
                case 231:
                    type = SqlDbType.NVarChar;
                    break;
                case 239:
                    type = SqlDbType.NChar;
                    break;
            }
            return type;
        }

        /// <summary>
        /// 将数据库类型转换成C#数据类型。
        /// </summary>
        /// <param name="type">数据库类型。</param>
        /// <param name="isNullable">是否可以为null</param>
        /// <returns>C#数据类型。</returns>
        public string ChangeToCSharpType(string type, string isNullable)
        {
            // Any type name that no case below matches, including null-free unknown names, yields
            // "string".
            string result = "string";
            // Appended only to value types, so "bigint" gives "long?". String, byte[] and object
            // results get no suffix.
            string flag = "?";
            // Matching ignores case, so "BigInt" and "bigint" give the same result. A null type
            // throws here, when ToLower is called.
            switch (type.ToLower())
            {
                case "int":
                    result = "int" + flag;
                    break;
                case "text":
                case "varchar":
                case "char":
                case "nchar":
                case "ntext":
                case "nvarchar":
                    result = "string";
                    break;
                case "bigint":
                    result = "long" + flag;
                    break;
                case "binary":
                case "image":
                case "varbinary":
                    result = "byte[]";
                    break;
                case "bit":
                    result = "bool" + flag;
                    break;
                case "decimal":
                case "money":
                case "smallmoney":
                case "numeric":
                    result = "decimal" + flag;
                    break;
                case "float":
                    result = "double" + flag;
                    break;
                case "real":
                    result = "float" + flag;
                    break;
                case "smallint":
                    result = "short" + flag;
                    break;
                case "datetime":
                case "timestamp":
                case "smalldatetime":
                    result = "DateTime" + flag;
                    break;
                case "tinyint":
                    result = "byte" + flag;
                    break;
                case "uniqueidentifier":
                    result = "Guid" + flag;
                    break;
                // The name "variant" becomes object. The SQL name sql_variant is not matched by
                // this case and falls to the "string" default.
                case "variant":
                    result = "object";
                    break;
            }
            return result;
        }
    }
}
