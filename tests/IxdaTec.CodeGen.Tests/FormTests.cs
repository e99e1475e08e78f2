/*
 * Drives the WinForms windows in-process as a user would, reaching private designer controls by
 * reflection and clicking them with PerformClick. Connect fills the start form's connection box
 * and takes the new view as the last form the start form owns. Code generation runs in a child
 * process that enters this assembly through Main and reports "done" or "unfinished" on stdout. The
 * parent test then builds the written solution with xbuild. Parallel runs are off because open
 * forms belong to the whole process.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using IxdaTec.CodeGen.Win;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IxdaTec.CodeGen.Tests
{
    /// <summary>
    /// 像用户一样通过窗体运行程序的工作（在 Xvfb 下）。
    /// </summary>
    public class FormTests
    {
        private static T Field<T>(object form, string name)
        {
            // Looks up a non-public instance field by its exact name, so a renamed designer
            // control makes GetField return null and the GetValue call throw.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static frmViewTableInfo Connect(frmMain main)
        {
            Field<TextBox>(main, "txtConnectionString").Text = StandIn.ConnectionString;
            Field<Button>(main, "btnConnect").PerformClick();
            // Each click adds one owned form, so the last entry is the view just opened.
            return (frmViewTableInfo)main.OwnedForms[main.OwnedForms.Length - 1];
        }

        [Fact]
        public void BrowseListsEachTableWithItsFiveNodesAndShowsTheChosenNode()
        {
            frmMain main = new frmMain();
            main.Show();
            frmViewTableInfo view = Connect(main);
            Assert.False(main.Visible);
            TreeView tree = Field<TreeView>(view, "treeView1");
            DataGridView grid = Field<DataGridView>(view, "dataGridView1");
            Assert.Equal(new string[] { "Customers", "Orders", "AuditLog" }, Array.ConvertAll(new TreeNode[] { tree.Nodes[0], tree.Nodes[1], tree.Nodes[2] }, delegate(TreeNode n) { return n.Text; }));
            string[] nodes = new string[5];
            for (int i = 0; i < 5; i++) nodes[i] = tree.Nodes[1].Nodes[i].Text;
            Assert.Equal(new string[] { "表扩展信息", "列信息", "关系", "自动增长列", "索引" }, nodes);

            // Setting SelectedNode raises AfterSelect at once, so the grid is expected to show the
            // chosen child table right away. Choosing a table node afterwards leaves that
            // DataSource in place.
            tree.SelectedNode = tree.Nodes[1].Nodes[1];
            DataTable shown = (DataTable)grid.DataSource;
            Assert.Equal("列信息", shown.TableName);
            Assert.Equal("Orders", shown.Rows[0]["表名"]);
            tree.SelectedNode = tree.Nodes[2];
            Assert.Same(shown, grid.DataSource);
            view.Close();
            main.Close();
        }

        /// <summary>
        /// 基本代码生成在子进程中运行：窗体从 Application.StartupPath 读模板，测试宿主进程的启动路径下没有模板。
        /// </summary>
        public static int Main()
        {
            frmMain main = new frmMain();
            main.Show();
            frmViewTableInfo view = Connect(main);
            Field<ToolStripMenuItem>(view, "tsddmItemGenCode").PerformClick();
            // 同一窗口中再次生成，覆盖上一次的输出。
            Field<ToolStripMenuItem>(view, "tsddmItemGenCode").PerformClick();
            Console.Write(Field<ToolStripStatusLabel>(view, "toolStripStatusLabel1").Text == "生成完成……" ? "done" : "unfinished");
            view.Close();
            main.Close();
            return 0;
        }

        private static string Run(string program, string arguments, string folder)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments);
            start.WorkingDirectory = folder;
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            Process process = Process.Start(start);
            // Standard output is read to the end before WaitForExit so that a full pipe cannot
            // stall the child. A non-zero exit fails the test with that output as the message.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.True(process.ExitCode == 0, output);
            return output;
        }

        [Fact]
        public void BasicCodeGenerationWritesASolutionThatBuilds()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string output = Path.Combine(folder, "UserCode");
            foreach (string path in new string[] { output + "\\", output })
            {
                // Both names are cleared because Directory.Move below throws if the target folder
                // already exists.
                if (Directory.Exists(path)) Directory.Delete(path, true);
            }
            Assert.Equal("done", Run("mono", "IxdaTec.CodeGen.Tests.exe", folder));
            // 在 Linux 上窗体的 "UserCode\\" 是名为 UserCode\ 的文件夹，xbuild 会把路径中的 \ 当作分隔符。
            Directory.Move(output + "\\", output);
            // Splitting on EndProject and subtracting one counts the projects, and six are
            // expected.
            Assert.Equal(6, File.ReadAllText(Path.Combine(output, "测试系统.sln")).Split(new string[] { "EndProject" }, StringSplitOptions.None).Length - 1);
            Run("xbuild", "测试系统.sln", output);
            Assert.True(File.Exists(Path.Combine(output, "ConsoleUI/bin/Debug/IxdaTec.Test.ConsoleUI.exe")));
        }

        [Fact]
        public void ClosingTheViewShowsTheStartFormAgainAndExitEndsTheProgram()
        {
            frmMain main = new frmMain();
            main.Show();
            Connect(main).Close();
            Assert.True(main.Visible);
            // Lets queued window messages from the closed view run before connecting a second
            // time.
            Application.DoEvents();
            Field<ToolStripMenuItem>(Connect(main), "退出ToolStripMenuItem2").PerformClick();
            Assert.Empty(Application.OpenForms);
        }
    }
}
