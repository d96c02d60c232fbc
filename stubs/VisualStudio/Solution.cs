// Stand-in for Visual Studio: the open solution, read from its .sln (C# projects, solution folders and what
// they nest). Only the members the library calls do work; every other member throws NotImplementedException.
#pragma warning disable 618 // the interfaces still hold the obsolete AddIns
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace VisualStudio
{
    internal class SolutionImpl : Served, EnvDTE.Solution
    {
        private const string SolutionFolderTypeGuid = "{2150E333-8FDC-42A3-9474-1A3956D46DE8}";

        private readonly string fullName;
        private readonly ProjectsImpl projects;
        private readonly List<ProjectImpl> all = new List<ProjectImpl>();

        public SolutionImpl(DteImpl dte, string path)
        {
            fullName = path;
            string dir = Path.GetDirectoryName(path);
            Regex projectLine = new Regex("^Project\\(\"(\\{[^}]+\\})\"\\)\\s*=\\s*\"([^\"]*)\",\\s*\"([^\"]*)\",\\s*\"(\\{[^}]+\\})\"");
            Regex nestedLine = new Regex("^\\s*(\\{[^}]+\\})\\s*=\\s*(\\{[^}]+\\})\\s*$");
            Dictionary<string, ProjectImpl> byGuid = new Dictionary<string, ProjectImpl>(StringComparer.OrdinalIgnoreCase);
            List<ProjectImpl> top = new List<ProjectImpl>();
            bool inNested = false;
            foreach (string line in File.ReadAllLines(path))
            {
                Match m = projectLine.Match(line);
                if (m.Success)
                {
                    ProjectImpl project = null;
                    if (string.Equals(m.Groups[1].Value, SolutionFolderTypeGuid, StringComparison.OrdinalIgnoreCase))
                    {
                        project = new ProjectImpl(dte, m.Groups[2].Value);
                    }
                    else if (m.Groups[3].Value.EndsWith(".csproj", StringComparison.OrdinalIgnoreCase))
                    {
                        project = new ProjectImpl(dte, m.Groups[2].Value, VsPath.Full(dir, m.Groups[3].Value));
                        all.Add(project);
                    }
                    // A project whose file is not a .csproj, such as a Visual Basic or C++
                    // project, is left out entirely. Visual Studio lists every project of the
                    // solution in Projects.
                    if (project != null)
                    {
                        byGuid[m.Groups[4].Value] = project;
                        top.Add(project);
                    }
                    continue;
                }
                // Lines of a ProjectSection(SolutionItems) block are not read, so a solution
                // folder holds only the projects nested in it. Visual Studio also lists the files
                // placed in the folder as its items.
                if (line.Trim().StartsWith("GlobalSection(NestedProjects)"))
                {
                    inNested = true;
                }
                else if (line.Trim() == "EndGlobalSection")
                {
                    inNested = false;
                }
                else if (inNested)
                {
                    Match n = nestedLine.Match(line);
                    ProjectImpl child;
                    ProjectImpl parent;
                    if (n.Success && byGuid.TryGetValue(n.Groups[1].Value, out child) && byGuid.TryGetValue(n.Groups[2].Value, out parent))
                    {
                        parent.AddSubProject(child);
                        top.Remove(child);
                    }
                }
            }
            projects = new ProjectsImpl(top);
        }

        // every C# project, those in solution folders too
        internal List<ProjectImpl> AllProjects()
        {
            return all;
        }

        internal ProjectImpl FindByFile(string realPath)
        {
            foreach (ProjectImpl project in all)
            {
                if (VsPath.Same(project.RealFile, realPath))
                {
                    return project;
                }
            }
            return null;
        }

        IEnumerator IEnumerable.GetEnumerator() { throw new NotImplementedException(); }
        /// <summary>
        /// The path is given back as it was passed in, only with \ separators, so a relative path
        /// stays relative. Visual Studio reports the solution file's full path.
        /// </summary>
        string EnvDTE._Solution.FullName { get { return VsPath.ToWindows(fullName); } }
        EnvDTE.Projects EnvDTE._Solution.Projects { get { return projects; } }

        EnvDTE.Project EnvDTE._Solution.Item(object index) { throw new NotImplementedException(); }
        System.Collections.IEnumerator EnvDTE._Solution.GetEnumerator() { throw new NotImplementedException(); }
        void EnvDTE._Solution.SaveAs(string FileName) { throw new NotImplementedException(); }
        EnvDTE.Project EnvDTE._Solution.AddFromTemplate(string FileName, string Destination, string ProjectName, bool Exclusive) { throw new NotImplementedException(); }
        EnvDTE.Project EnvDTE._Solution.AddFromFile(string FileName, bool Exclusive) { throw new NotImplementedException(); }
        void EnvDTE._Solution.Open(string FileName) { throw new NotImplementedException(); }
        void EnvDTE._Solution.Close(bool SaveFirst) { throw new NotImplementedException(); }
        void EnvDTE._Solution.Remove(EnvDTE.Project proj) { throw new NotImplementedException(); }
        string EnvDTE._Solution.get_TemplatePath(string ProjectType) { throw new NotImplementedException(); }
        object EnvDTE._Solution.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        void EnvDTE._Solution.Create(string Destination, string Name) { throw new NotImplementedException(); }
        EnvDTE.ProjectItem EnvDTE._Solution.FindProjectItem(string FileName) { throw new NotImplementedException(); }
        string EnvDTE._Solution.ProjectItemsTemplatePath(string ProjectKind) { throw new NotImplementedException(); }
        EnvDTE.DTE EnvDTE._Solution.DTE { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE._Solution.Parent { get { throw new NotImplementedException(); } }
        int EnvDTE._Solution.Count { get { throw new NotImplementedException(); } }
        string EnvDTE._Solution.FileName { get { throw new NotImplementedException(); } }
        EnvDTE.Properties EnvDTE._Solution.Properties { get { throw new NotImplementedException(); } }
        bool EnvDTE._Solution.IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        bool EnvDTE._Solution.Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Globals EnvDTE._Solution.Globals { get { throw new NotImplementedException(); } }
        EnvDTE.AddIns EnvDTE._Solution.AddIns { get { throw new NotImplementedException(); } }
        object EnvDTE._Solution.ExtenderNames { get { throw new NotImplementedException(); } }
        string EnvDTE._Solution.ExtenderCATID { get { throw new NotImplementedException(); } }
        bool EnvDTE._Solution.IsOpen { get { throw new NotImplementedException(); } }
        EnvDTE.SolutionBuild EnvDTE._Solution.SolutionBuild { get { throw new NotImplementedException(); } }
    }

    // the solution's top-level projects (solution folders included, as VS has them)
    internal class ProjectsImpl : Served, EnvDTE.Projects
    {
        private readonly List<ProjectImpl> list;

        public ProjectsImpl(List<ProjectImpl> list)
        {
            this.list = list;
        }

        IEnumerator EnvDTE.Projects.GetEnumerator()
        {
            return new ListEnumerator(list);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return new ListEnumerator(list);
        }

        int EnvDTE.Projects.Count { get { return list.Count; } }

        // 1-based index, or the project's name
        EnvDTE.Project EnvDTE.Projects.Item(object index)
        {
            if (index is int)
            {
                return list[(int)index - 1];
            }
            foreach (ProjectImpl p in list)
            {
                if (p.ProjectName == (string)index)
                {
                    return p;
                }
            }
            throw new ArgumentException("no project " + index);
        }

        EnvDTE.DTE EnvDTE.Projects.Parent { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.Projects.DTE { get { throw new NotImplementedException(); } }
        EnvDTE.Properties EnvDTE.Projects.Properties { get { throw new NotImplementedException(); } }
        string EnvDTE.Projects.Kind { get { throw new NotImplementedException(); } }
    }
}
