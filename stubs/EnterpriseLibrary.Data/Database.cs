// 桩（stand-in）：Microsoft Enterprise Library 数据访问块的替代品。
// EnterpriseLibrary.Data 在本机的 NuGet 源中没有提供，这里只写出 DataAccess 调用的成员，
// 按调用者的用法自行实现，交给 System.Data.SqlClient 完成实际工作。
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// 数据库访问基类（桩）
    /// </summary>
    public abstract class Database
    {
        private string _connectionString;
        private DbProviderFactory _factory;

        /// <summary>
        /// 构造函数。
        /// </summary>
        protected Database(string connectionString, DbProviderFactory factory)
        {
            _connectionString = connectionString;
            _factory = factory;
        }

        /// <summary>
        /// 创建SQL语句命令。
        /// </summary>
        public DbCommand GetSqlStringCommand(string query)
        {
            DbCommand command = _factory.CreateCommand();
            command.CommandType = CommandType.Text;
            command.CommandText = query;
            return command;
        }

        /// <summary>
        /// 为命令添加输入参数。
        /// </summary>
        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            DbParameter parameter = command.CreateParameter();
            // The name is used exactly as given, whereas Enterprise Library's SqlDatabase puts "@"
            // in front of a parameter name that lacks it.
            parameter.ParameterName = name;
            parameter.DbType = dbType;
            parameter.Value = value;
            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// 执行命令，每个结果集成为 DataSet 中的一个表。
        /// </summary>
        public DataSet ExecuteDataSet(CommandType commandType, string commandText)
        {
            DbCommand command = GetSqlStringCommand(commandText);
            command.CommandType = commandType;
            return ExecuteDataSet(command);
        }

        /// <summary>
        /// 执行命令，每个结果集成为 DataSet 中的一个表。
        /// </summary>
        public DataSet ExecuteDataSet(DbCommand command)
        {
            DataSet data = new DataSet();
            using (DbConnection connection = _factory.CreateConnection())
            {
                connection.ConnectionString = _connectionString;
                command.Connection = connection;
                DbDataAdapter adapter = _factory.CreateDataAdapter();
                adapter.SelectCommand = command;
                adapter.Fill(data);
            }
            return data;
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Data.Sql
{
    /// <summary>
    /// SQL Server 数据库（桩）
    /// </summary>
    public class SqlDatabase : Database
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public SqlDatabase(string connectionString)
            : base(connectionString, SqlClientFactory.Instance)
        {
        }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Data.Configuration
{
    /// <summary>
    /// 数据库配置节（桩）：frmViewTableInfo 引用此命名空间，但不调用其成员。
    /// </summary>
    public class DatabaseSettings
    {
    }
}
