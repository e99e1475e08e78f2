/*
 * Base for the generated SQL Server data classes. Parameters are queued in a list, attached to the
 * next command built by CreateCommand, then cleared. The connection string comes from the
 * MSSQLConStr entry, and a new connection is made per command.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace {$namespace$}.MSSQLDAL
{
    /// <summary>
    /// 数据操作类的基类：连接字符串 MSSQLConStr、命令参数和命令执行
    /// </summary>
    public abstract class DALBase
    {
        /// <summary>
        /// Pending parameters are shared by the instance. Every parameter added is consumed by the
        /// next Execute call, so add them right before executing.
        /// </summary>
        private List<SqlParameter> _parameters = new List<SqlParameter>();

        /// <summary>
        /// 添加定长参数
        /// </summary>
        protected void AddSqlParameter(string name, SqlDbType type, int size, string sourceColumn, object value)
        {
            SqlParameter parameter = new SqlParameter(name, type, size, sourceColumn);
            // Null becomes DBNull.Value, which SQL Server reads as NULL.
            parameter.Value = value ?? DBNull.Value;
            _parameters.Add(parameter);
        }

        /// <summary>
        /// 添加变长参数
        /// </summary>
        protected void AddSqlParameter(string name, SqlDbType type, object value)
        {
            // Size -1, with the source column equal to the name minus its first character: "@id"
            // gives "id".
            AddSqlParameter(name, type, -1, name.Substring(1), value);
        }

        protected DataTable ExecuteDataTable(string sql)
        {
            DataTable table = new DataTable();
            // Fill opens and closes the connection itself when it is closed.
            new SqlDataAdapter(CreateCommand(sql)).Fill(table);
            return table;
        }

        protected int ExecuteNonQuery(string sql)
        {
            SqlCommand command = CreateCommand(sql);
            // Disposing the connection closes it after execution, even if the query throws.
            using (command.Connection)
            {
                command.Connection.Open();
                return command.ExecuteNonQuery();
            }
        }

        private SqlCommand CreateCommand(string sql)
        {
            SqlCommand command = new SqlCommand(sql,
                new SqlConnection(ConfigurationManager.ConnectionStrings["MSSQLConStr"].ConnectionString));
            command.Parameters.AddRange(_parameters.ToArray());
            // Clearing after attaching means the next command starts with no leftover parameters.
            _parameters.Clear();
            return command;
        }
    }
}
