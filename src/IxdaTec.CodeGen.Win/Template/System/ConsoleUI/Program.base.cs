namespace {$namespace$}.ConsoleUI
{
    /// <summary>
    /// 控制台程序入口：列出数据表 {$TableName$} 的各行
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Lists only the table whose name filled the template.
        /// </summary>
        public static void Main()
        {
            {$TableName$}.List();
        }
    }
}
