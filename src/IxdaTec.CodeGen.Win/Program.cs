/*
 * Windows Forms entry point that enables visual styles and runs frmMain as the main window.
 */
using System;
using System.Windows.Forms;

namespace IxdaTec.CodeGen.Win
{
    /// <summary>
    /// 程序入口
    /// </summary>
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
