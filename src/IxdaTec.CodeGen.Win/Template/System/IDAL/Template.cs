/*
 * Per-table data access contract, implemented by the MSSQLDAL class and called by the BLL class.
 */
using System.Collections.Generic;

namespace {$namespace$}.IDAL
{
    /// <summary>
    /// 数据表 {$TableName$} 的数据操作接口
    /// </summary>
    public interface I{$TableName$}
    {
        Model.{$TableName$} Get(int id);

        List<Model.{$TableName$}> GetList();

        int Insert(Model.{$TableName$} info);

        int Update(Model.{$TableName$} info);

        int Delete(int id);
    }
}
