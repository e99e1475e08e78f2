/*
 * Template for each table's business class, with placeholders filled per table. Every call is
 * forwarded to the IDAL implementation obtained from the DALFactory.
 */
using System.Collections.Generic;

namespace {$namespace$}.BLL
{
    /// <summary>
    /// 数据表 {$TableName$} 的业务逻辑类
    /// </summary>
    public class {$TableName$}
    {
        // Static, so it is created once per generated class on first use and shared by every
        // instance.
        private static readonly IDAL.I{$TableName$} dal = DALFactory.DataAccess.Create{$TableName$}();

        public Model.{$TableName$} Get(int id)
        {
            return dal.Get(id);
        }

        public List<Model.{$TableName$}> GetList()
        {
            return dal.GetList();
        }

        public int Insert(Model.{$TableName$} info)
        {
            return dal.Insert(info);
        }

        public int Update(Model.{$TableName$} info)
        {
            return dal.Update(info);
        }

        public int Delete(int id)
        {
            return dal.Delete(id);
        }
    }
}
