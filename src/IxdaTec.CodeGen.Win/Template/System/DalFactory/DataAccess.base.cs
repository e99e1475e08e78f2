/*
 * Base part of the factory. It reads the data-layer assembly name from the DalAssembly app setting
 * and creates classes from it by reflection.
 */
using System.Configuration;
using System.Reflection;

namespace {$namespace$}.DALFactory
{
    /// <summary>
    /// 数据操作层的工厂：按配置 DalAssembly 用反射创建数据操作类
    /// </summary>
    public sealed partial class DataAccess
    {
        private static readonly string path = ConfigurationManager.AppSettings["DalAssembly"];

        private static object CreateObject(string className)
        {
            // The class name is qualified with the assembly name, e.g. "Shop.MSSQLDAL" + ".Users".
            // CreateInstance returns null if no such type exists.
            return Assembly.Load(path).CreateInstance(path + "." + className);
        }
    }
}
