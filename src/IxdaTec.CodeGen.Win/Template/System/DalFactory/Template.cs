/*
 * Per-table part of the partial DataAccess factory that returns the data class as its interface.
 */
namespace {$namespace$}.DALFactory
{
    public sealed partial class DataAccess
    {
        /// <summary>
        /// 创建数据表 {$TableName$} 的数据操作类
        /// </summary>
        public static IDAL.I{$TableName$} Create{$TableName$}()
        {
            // The cast throws if the created type does not implement the interface.
            return (IDAL.I{$TableName$})CreateObject("{$TableName$}");
        }
    }
}
