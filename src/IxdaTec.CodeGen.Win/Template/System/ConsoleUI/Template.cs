/*
 * Template that prints every row of a table to the console by walking the entity's public
 * properties through reflection.
 */
using System;
using System.Reflection;

namespace {$namespace$}.ConsoleUI
{
    /// <summary>
    /// 在控制台列出数据表 {$TableName$} 的各行
    /// </summary>
    public class {$TableName$}
    {
        public static void List()
        {
            foreach (Model.{$TableName$} info in new BLL.{$TableName$}().GetList())
            {
                foreach (PropertyInfo property in info.GetType().GetProperties())
                {
                    // Concatenation turns a null value into an empty string, so an empty column
                    // prints as "Name=".
                    Console.Write(property.Name + "=" + property.GetValue(info, null) + "  ");
                }
                Console.WriteLine();
            }
        }
    }
}
