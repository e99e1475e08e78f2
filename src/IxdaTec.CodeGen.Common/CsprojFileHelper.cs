/*
 * Builds the text of an MSBuild project file for one generated layer. Callers fill ReferenceList
 * and ReferenceProjectList before calling GetFileContent. All references, source files, App.config
 * and project references go into a single ItemGroup, after the fixed System, System.Data and
 * System.Xml references.
 */
namespace IxdaTec.CodeGen
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// 项目文件（.csproj）辅助类
    /// </summary>
    public class CsprojFileHelper
    {
        /// <summary>
        /// Each entry must split on commas into at least three parts: path, GUID, name. An entry
        /// with fewer parts throws IndexOutOfRangeException when the content is built.
        /// </summary>
        private List<string> _referenceProjectList = new List<string>();
        private List<string> _referenceList = new List<string>();

        /// <summary>
        /// 引用的项目，每项为“相对于解决方案的项目文件路径,项目GUID,项目名称”
        /// </summary>
        public List<string> ReferenceProjectList
        {
            get { return _referenceProjectList; }
        }

        /// <summary>
        /// 引用的程序集名称（System、System.Data 和 System.Xml 总是引用）
        /// </summary>
        public List<string> ReferenceList
        {
            get { return _referenceList; }
        }

        /// <summary>
        /// 取得项目文件的内容
        /// </summary>
        /// <param name="guid">项目GUID</param>
        /// <param name="description">项目说明</param>
        /// <param name="outputType">输出类型</param>
        /// <param name="assemblyName">程序集名称</param>
        /// <param name="rootNamespace">根命名空间</param>
        /// <param name="files">代码文件名（不含 .cs）</param>
        /// <param name="hasAppConfig">是否包含 App.config</param>
        public string GetFileContent(string guid, string description, string outputType, string assemblyName,
            string rootNamespace, List<string> files, bool hasAppConfig)
        {
            StringBuilder xml = new StringBuilder();
            // In the format, {0} is the GUID, {1} the description (placed in an XML comment) and
            // {2} to {4} the output type, assembly name and root namespace. No literal braces may
            // appear in this string, or AppendFormat will throw.
            xml.AppendFormat(@"<?xml version=""1.0"" encoding=""utf-8""?>
<!-- {1} -->
<Project ToolsVersion=""3.5"" DefaultTargets=""Build"" xmlns=""http://schemas.microsoft.com/developer/msbuild/2003"">
  <PropertyGroup>
    <Configuration Condition="" '$(Configuration)' == '' "">Debug</Configuration>
    <Platform Condition="" '$(Platform)' == '' "">AnyCPU</Platform>
    <ProjectGuid>{0}</ProjectGuid>
    <OutputType>{2}</OutputType>
    <AssemblyName>{3}</AssemblyName>
    <RootNamespace>{4}</RootNamespace>
    <TargetFrameworkVersion>v2.0</TargetFrameworkVersion>
    <OutputPath>bin\$(Configuration)\</OutputPath>
  </PropertyGroup>
  <ItemGroup>
    <Reference Include=""System"" />
    <Reference Include=""System.Data"" />
    <Reference Include=""System.Xml"" />
", guid, description, outputType, assemblyName, rootNamespace);
            // Extra assemblies follow the three fixed references. Duplicates are not filtered, so
            // adding "System" again produces a second identical Reference element.
            foreach (string reference in ReferenceList)
            {
                xml.AppendFormat("    <Reference Include=\"{0}\" />\r\n", reference);
            }
            foreach (string file in files)
            {
                // Names come without an extension, so "Users" becomes Compile Include="Users.cs".
                xml.AppendFormat("    <Compile Include=\"{0}.cs\" />\r\n", file);
            }
            if (hasAppConfig)
            {
                xml.Append("    <None Include=\"App.config\" />\r\n");
            }
            foreach (string project in ReferenceProjectList)
            {
                string[] parts = project.Split(',');
                // Paths are relative to the solution, and this project file sits one folder below
                // it, so "..\" is prefixed. For example, "Model\Model.csproj,{GUID},Model" gives
                // Include="..\Model\Model.csproj".
                xml.AppendFormat("    <ProjectReference Include=\"..\\{0}\">\r\n      <Project>{1}</Project>\r\n      <Name>{2}</Name>\r\n    </ProjectReference>\r\n",
                    parts[0], parts[1], parts[2]);
            }
            // Closes the one ItemGroup opened in the header and imports the C# build targets,
            // which makes the file buildable.
            xml.Append("  </ItemGroup>\r\n  <Import Project=\"$(MSBuildBinPath)\\Microsoft.CSharp.targets\" />\r\n</Project>\r\n");
            return xml.ToString();
        }
    }
}
