/*
 * Models the projects of a generated solution and writes the .sln text. Each SlnChildProjectInfo
 * gets a fresh GUID that the layer's .csproj also uses. SlnFileHelper collects projects in the
 * order added and emits a Project block for each, plus a single Debug|Any CPU configuration.
 */
namespace IxdaTec.CodeGen
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// 解决方案中的一个项目
    /// </summary>
    public class SlnChildProjectInfo
    {
        private string _name;
        private string _path;
        /// <summary>
        /// The "B" format wraps the GUID in braces, and it is uppercased. It is created once per
        /// instance, so the .csproj and .sln written from the same instance agree.
        /// </summary>
        private string _guid = System.Guid.NewGuid().ToString("B").ToUpper();

        /// <summary>
        /// 解决方案中的一个项目，GUID 新生成
        /// </summary>
        /// <param name="name">项目名称</param>
        /// <param name="path">项目文件相对于解决方案的路径</param>
        public SlnChildProjectInfo(string name, string path)
        {
            _name = name;
            _path = path;
        }

        /// <summary>
        /// 项目名称
        /// </summary>
        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// 项目文件相对于解决方案的路径
        /// </summary>
        public string Path
        {
            get { return _path; }
        }

        /// <summary>
        /// 项目GUID，形如 {XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX}
        /// </summary>
        public string Guid
        {
            get { return _guid; }
        }
    }

    /// <summary>
    /// 解决方案文件（.sln）辅助类
    /// </summary>
    public class SlnFileHelper
    {
        private List<SlnChildProjectInfo> _projects = new List<SlnChildProjectInfo>();

        /// <summary>
        /// 向解决方案添加项目
        /// </summary>
        /// <param name="info">项目</param>
        /// <returns>添加的项目</returns>
        public SlnChildProjectInfo AddChildProject(SlnChildProjectInfo info)
        {
            // Order of addition is kept in the output, and no duplicate check is made.
            _projects.Add(info);
            return info;
        }

        /// <summary>
        /// 取得解决方案文件的内容
        /// </summary>
        public string GetFileContent()
        {
            // The file begins with a blank line before the format header line.
            StringBuilder sln = new StringBuilder("\r\nMicrosoft Visual Studio Solution File, Format Version 10.00\r\n# Visual Studio 2008\r\n");
            foreach (SlnChildProjectInfo project in _projects)
            {
                // Doubled braces emit the literal C# project type GUID. Each project is listed by
                // name, relative path and its own GUID.
                sln.AppendFormat("Project(\"{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}\") = \"{0}\", \"{1}\", \"{2}\"\r\nEndProject\r\n",
                    project.Name, project.Path, project.Guid);
            }
            // Only the Debug|Any CPU configuration is declared.
            sln.Append("Global\r\n\tGlobalSection(SolutionConfigurationPlatforms) = preSolution\r\n\t\tDebug|Any CPU = Debug|Any CPU\r\n"
                + "\tEndGlobalSection\r\n\tGlobalSection(ProjectConfigurationPlatforms) = postSolution\r\n");
            foreach (SlnChildProjectInfo project in _projects)
            {
                // Each project gets both ActiveCfg and Build.0 lines, so it is built in that
                // configuration.
                sln.AppendFormat("\t\t{0}.Debug|Any CPU.ActiveCfg = Debug|Any CPU\r\n\t\t{0}.Debug|Any CPU.Build.0 = Debug|Any CPU\r\n", project.Guid);
            }
            sln.Append("\tEndGlobalSection\r\nEndGlobal\r\n");
            return sln.ToString();
        }
    }
}
