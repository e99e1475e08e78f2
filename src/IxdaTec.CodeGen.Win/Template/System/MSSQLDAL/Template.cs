/*
 * Template for each table's SQL Server data class. Queries use the table name in brackets and the
 * "id" column. Markers such as {$InsertFields$} and {$Get$} stand where per-column statements go.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace {$namespace$}.MSSQLDAL
{
    /// <summary>
    /// 数据表 {$TableName$} 的数据操作类
    /// </summary>
    public class {$TableName$} : DALBase, IDAL.I{$TableName$}
    {
        public Model.{$TableName$} Get(int id)
        {
            this.AddSqlParameter("@id", SqlDbType.Int, id);
            DataTable table = ExecuteDataTable("SELECT * FROM [{$TableName$}] WHERE [id]=@id");
            // Returns null when no row has that id.
            return table.Rows.Count > 0 ? Fill(table.Rows[0]) : null;
        }

        public List<Model.{$TableName$}> GetList()
        {
            List<Model.{$TableName$}> list = new List<Model.{$TableName$}>();
            foreach (DataRow dr in ExecuteDataTable("SELECT * FROM [{$TableName$}]").Rows)
            {
                list.Add(Fill(dr));
            }
            return list;
        }

        public int Insert(Model.{$TableName$} info)
        {
{$InsertParametersValue$}
            return ExecuteNonQuery("INSERT INTO [{$TableName$}]({$InsertFields$}) VALUES({$InsertFieldsParameters$})");
        }

        public int Update(Model.{$TableName$} info)
        {
{$UpdateParametersValue$}
            // @id is queued after the column parameters. A null info.id becomes DBNull.
            this.AddSqlParameter("@id", SqlDbType.Int, info.id);
            return ExecuteNonQuery("UPDATE [{$TableName$}] SET {$UpdateFields$} WHERE [id]=@id");
        }

        public int Delete(int id)
        {
            this.AddSqlParameter("@id", SqlDbType.Int, id);
            return ExecuteNonQuery("DELETE FROM [{$TableName$}] WHERE [id]=@id");
        }

        private static Model.{$TableName$} Fill(DataRow dr)
        {
            // {$Get$} marks where column values are copied from dr into info.
            Model.{$TableName$} info = new Model.{$TableName$}();
{$Get$}
            return info;
        }
    }
}
