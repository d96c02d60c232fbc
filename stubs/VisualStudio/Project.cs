// Stand-in for Visual Studio: a C# project read from its .csproj (Compile items in their folders, Reference and
// ProjectReference items), or a solution folder. Only the members the library calls do work; every other member
// throws NotImplementedException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace VisualStudio
{
    internal class ProjectImpl : Served, EnvDTE.Project
    {
        private readonly DteImpl dte;
        private readonly string name;
        private readonly string realFile;     // null for a solution folder
        private readonly ProjectItemsImpl items;
        private readonly VSProjectImpl vsProject;
        private string assemblyName;

        // a solution folder
        public ProjectImpl(DteImpl dte, string name)
        {
            this.dte = dte;
            this.name = name;
            items = new ProjectItemsImpl(this);
        }

        // a C# project
        public ProjectImpl(DteImpl dte, string name, string realFile)
        {
            this.dte = dte;
            this.name = name;
            this.realFile = realFile;
            items = new ProjectItemsImpl(this);
            assemblyName = Path.GetFileNameWithoutExtension(realFile);
            List<ReferenceImpl> references = new List<ReferenceImpl>();
            XmlDocument doc = new XmlDocument();
            doc.Load(realFile);
            // Every element is read as written, and Condition attributes and Import elements are
            // ignored. Visual Studio evaluates the project through MSBuild, so items under a false
            // condition or in an imported file differ from what it would show.
            foreach (XmlElement e in doc.GetElementsByTagName("*"))
            {
                string include = e.GetAttribute("Include");
                if (e.LocalName == "AssemblyName")
                {
                    assemblyName = e.InnerText.Trim();
                }
                else if (e.LocalName == "Compile")
                {
                    AddCompile(include);
                }
                else if (e.LocalName == "Reference")
                {
                    string hintPath = Child(e, "HintPath");
                    references.Add(new ReferenceImpl(dte, include.Split(',')[0].Trim(), hintPath == null ? null : VsPath.Full(Dir, hintPath), null));
                }
                else if (e.LocalName == "ProjectReference")
                {
                    string projectName = Child(e, "Name");
                    string projectFile = VsPath.Full(Dir, include);
                    references.Add(new ReferenceImpl(dte, projectName != null ? projectName : Path.GetFileNameWithoutExtension(projectFile), null, projectFile));
                }
            }
            vsProject = new VSProjectImpl(references);
        }

        internal string ProjectName { get { return name; } }
        internal string RealFile { get { return realFile; } }
        internal string Dir { get { return Path.GetDirectoryName(realFile); } }
        internal ProjectItemsImpl Items { get { return items; } }

        // where a build puts the project's assembly
        internal string OutputPath { get { return Path.Combine(Path.Combine(Path.Combine(Dir, "bin"), "Debug"), assemblyName + ".dll"); } }

        private static string Child(XmlElement e, string localName)
        {
            foreach (XmlNode n in e.ChildNodes)
            {
                if (n.LocalName == localName)
                {
                    return n.InnerText.Trim();
                }
            }
            return null;
        }

        // a Compile item; "*" in its file name stands for the files it matches
        private void AddCompile(string include)
        {
            // Only a wildcard in the file-name part is expanded, and only within that one folder.
            // MSBuild also expands wildcards in folder parts and ** across subfolders, which this
            // stub does not do.
            int slash = include.LastIndexOfAny(new char[] { '\\', '/' });
            string folder = slash < 0 ? "" : include.Substring(0, slash + 1);
            string file = include.Substring(slash + 1);
            if (file.IndexOf('*') < 0)
            {
                AddFile(include);
                return;
            }
            string[] found = Directory.GetFiles(VsPath.Full(Dir, folder == "" ? "." : folder), file);
            Array.Sort(found, StringComparer.Ordinal);
            foreach (string f in found)
            {
                AddFile(folder + Path.GetFileName(f));
            }
        }

        // a file inside the project's folder goes into its folder items; one outside it sits at the top
        private void AddFile(string include)
        {
            // The Link child element of a Compile item is not read, so a file outside the project
            // folder always sits at the top. Visual Studio shows such a file at the path its Link
            // names.
            string real = VsPath.Full(Dir, include);
            ProjectItemsImpl into = items;
            string dirPrefix = Dir + Path.DirectorySeparatorChar;
            if (real.StartsWith(dirPrefix))
            {
                string[] folders = real.Substring(dirPrefix.Length).Split(Path.DirectorySeparatorChar);
                string folderPath = Dir;
                for (int i = 0; i < folders.Length - 1; i++)
                {
                    folderPath = Path.Combine(folderPath, folders[i]);
                    ProjectItemImpl folder = into.FindByName(folders[i]);
                    if (folder == null)
                    {
                        folder = ProjectItemImpl.Folder(this, into, folderPath);
                        into.Add(folder);
                    }
                    into = folder.Children;
                }
            }
            into.Add(ProjectItemImpl.File(dte, this, into, real, include));
        }

        internal void AddSubProject(ProjectImpl sub)
        {
            items.Add(ProjectItemImpl.SolutionItem(this, items, sub));
        }

        /// <summary>
        /// Visual Studio allows renaming a project through this setter; here it throws.
        /// </summary>
        string EnvDTE.Project.Name { get { return name; } set { throw new NotImplementedException(); } }

        string EnvDTE.Project.Kind
        {
            get { return realFile == null ? EnvDTE.Constants.vsProjectKindSolutionItems : VSLangProj.PrjKind.prjKindCSharpProject; }
        }

        EnvDTE.ProjectItems EnvDTE.Project.ProjectItems { get { return items; } }

        // FullPath: the project's folder, ending in \; FileName: the project file's name
        EnvDTE.Properties EnvDTE.Project.Properties
        {
            get
            {
                if (realFile == null)
                {
                    return null;
                }
                // Only FullPath and FileName exist, and any other name throws in PropertiesImpl.
                // Visual Studio's project Properties hold many more.
                return new PropertiesImpl("FullPath", VsPath.ToWindows(Dir) + "\\", "FileName", Path.GetFileName(realFile));
            }
        }

        object EnvDTE.Project.Object { get { return vsProject; } }

        // writes the project file with its Compile items as they now are
        void EnvDTE.Project.Save(string FileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(realFile);
            List<XmlElement> compiles = new List<XmlElement>();
            foreach (XmlElement e in doc.GetElementsByTagName("Compile", doc.DocumentElement.NamespaceURI))
            {
                compiles.Add(e);
            }
            XmlNode group;
            if (compiles.Count > 0)
            {
                group = compiles[0].ParentNode;
            }
            else
            {
                group = doc.DocumentElement.AppendChild(doc.CreateElement("ItemGroup", doc.DocumentElement.NamespaceURI));
            }
            foreach (XmlElement e in compiles)
            {
                // Every Compile element is dropped, child elements included. The new ones carry
                // only Include and all land in the group of the first old one. Visual Studio saves
                // the project's whole state, keeping item metadata such as DependentUpon.
                e.ParentNode.RemoveChild(e);
            }
            foreach (ProjectItemImpl item in items.Files())
            {
                XmlElement compile = doc.CreateElement("Compile", doc.DocumentElement.NamespaceURI);
                compile.SetAttribute("Include", item.Include);
                group.AppendChild(compile);
            }
            doc.Save(string.IsNullOrEmpty(FileName) ? realFile : VsPath.ToReal(FileName));
        }

        void EnvDTE.Project.SaveAs(string NewFileName) { throw new NotImplementedException(); }
        object EnvDTE.Project.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        void EnvDTE.Project.Delete() { throw new NotImplementedException(); }
        string EnvDTE.Project.FileName { get { throw new NotImplementedException(); } }
        bool EnvDTE.Project.IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Projects EnvDTE.Project.Collection { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.Project.DTE { get { throw new NotImplementedException(); } }
        string EnvDTE.Project.UniqueName { get { throw new NotImplementedException(); } }
        object EnvDTE.Project.ExtenderNames { get { throw new NotImplementedException(); } }
        string EnvDTE.Project.ExtenderCATID { get { throw new NotImplementedException(); } }
        string EnvDTE.Project.FullName { get { throw new NotImplementedException(); } }
        bool EnvDTE.Project.Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.ConfigurationManager EnvDTE.Project.ConfigurationManager { get { throw new NotImplementedException(); } }
        EnvDTE.Globals EnvDTE.Project.Globals { get { throw new NotImplementedException(); } }
        EnvDTE.ProjectItem EnvDTE.Project.ParentProjectItem { get { throw new NotImplementedException(); } }
        EnvDTE.CodeModel EnvDTE.Project.CodeModel { get { throw new NotImplementedException(); } }
    }

    internal class ProjectItemsImpl : Served, EnvDTE.ProjectItems
    {
        private readonly ProjectImpl project;
        private readonly List<ProjectItemImpl> list = new List<ProjectItemImpl>();

        public ProjectItemsImpl(ProjectImpl project)
        {
            this.project = project;
        }

        internal void Add(ProjectItemImpl item)
        {
            list.Add(item);
        }

        internal void Remove(ProjectItemImpl item)
        {
            list.Remove(item);
        }

        internal ProjectItemImpl FindByName(string name)
        {
            foreach (ProjectItemImpl item in list)
            {
                if (item.ItemName == name)
                {
                    return item;
                }
            }
            return null;
        }

        // the file item of that real path, in these items or their folders
        internal ProjectItemImpl Find(string realPath)
        {
            foreach (ProjectItemImpl item in list)
            {
                if (item.IsFile && item.RealPath == realPath)
                {
                    return item;
                }
                ProjectItemImpl found = item.Children == null ? null : item.Children.Find(realPath);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // the file items, folders walked in order
        internal List<ProjectItemImpl> Files()
        {
            List<ProjectItemImpl> files = new List<ProjectItemImpl>();
            foreach (ProjectItemImpl item in list)
            {
                if (item.IsFile)
                {
                    files.Add(item);
                }
                else if (item.Children != null)
                {
                    files.AddRange(item.Children.Files());
                }
            }
            return files;
        }

        System.Collections.IEnumerator EnvDTE.ProjectItems.GetEnumerator()
        {
            return new ListEnumerator(list);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new ListEnumerator(list);
        }

        int EnvDTE.ProjectItems.Count { get { return list.Count; } }

        // 1-based index, or the item's name
        EnvDTE.ProjectItem EnvDTE.ProjectItems.Item(object index)
        {
            if (index is int)
            {
                return list[(int)index - 1];
            }
            ProjectItemImpl item = FindByName((string)index);
            if (item == null)
            {
                throw new ArgumentException("no item " + index);
            }
            return item;
        }

        EnvDTE.Project EnvDTE.ProjectItems.ContainingProject { get { return project; } }

        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFromFile(string FileName) { throw new NotImplementedException(); }
        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFromTemplate(string FileName, string Name) { throw new NotImplementedException(); }
        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFromDirectory(string Directory) { throw new NotImplementedException(); }
        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFolder(string Name, string Kind) { throw new NotImplementedException(); }
        EnvDTE.ProjectItem EnvDTE.ProjectItems.AddFromFileCopy(string FilePath) { throw new NotImplementedException(); }
        object EnvDTE.ProjectItems.Parent { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.ProjectItems.DTE { get { throw new NotImplementedException(); } }
        string EnvDTE.ProjectItems.Kind { get { throw new NotImplementedException(); } }
    }

    // a file or folder of a C# project, or an item of a solution folder (its SubProject is what it nests)
    internal class ProjectItemImpl : Served, EnvDTE.ProjectItem
    {
        private DteImpl dte;
        private ProjectImpl project;
        private ProjectItemsImpl collection;
        private string kind;
        private string realPath;
        private string include;
        private ProjectItemsImpl children;
        private ProjectImpl subProject;
        private EnvDTE.FileCodeModel fileCodeModel;

        private ProjectItemImpl()
        {
        }

        internal static ProjectItemImpl File(DteImpl dte, ProjectImpl project, ProjectItemsImpl collection, string realPath, string include)
        {
            ProjectItemImpl item = new ProjectItemImpl();
            item.dte = dte;
            item.project = project;
            item.collection = collection;
            item.kind = EnvDTE.Constants.vsProjectItemKindPhysicalFile;
            item.realPath = realPath;
            item.include = include;
            item.children = new ProjectItemsImpl(project);
            return item;
        }

        internal static ProjectItemImpl Folder(ProjectImpl project, ProjectItemsImpl collection, string realPath)
        {
            ProjectItemImpl item = new ProjectItemImpl();
            item.project = project;
            item.collection = collection;
            item.kind = EnvDTE.Constants.vsProjectItemKindPhysicalFolder;
            item.realPath = realPath;
            item.children = new ProjectItemsImpl(project);
            return item;
        }

        internal static ProjectItemImpl SolutionItem(ProjectImpl folder, ProjectItemsImpl collection, ProjectImpl subProject)
        {
            ProjectItemImpl item = new ProjectItemImpl();
            item.project = folder;
            item.collection = collection;
            item.kind = EnvDTE.Constants.vsProjectItemKindSolutionItems;
            item.subProject = subProject;
            return item;
        }

        internal bool IsFile { get { return kind == EnvDTE.Constants.vsProjectItemKindPhysicalFile; } }
        internal string RealPath { get { return realPath; } }
        internal string Include { get { return include; } }
        internal ProjectItemsImpl Children { get { return children; } }
        internal string ItemName { get { return subProject != null ? subProject.ProjectName : Path.GetFileName(realPath); } }

        string EnvDTE.ProjectItem.Kind { get { return kind; } }

        // setting it renames the file, on disk too
        string EnvDTE.ProjectItem.Name
        {
            get { return ItemName; }
            set
            {
                // Only a file is moved on disk. A folder item takes the new path without its
                // directory being renamed, and when the new name already exists the move is
                // skipped with no error while the item still points at the new path. Visual Studio
                // renames folders on disk and reports a name clash as an error.
                string renamed = Path.Combine(Path.GetDirectoryName(realPath), value);
                if (System.IO.File.Exists(realPath) && !System.IO.File.Exists(renamed))
                {
                    System.IO.File.Move(realPath, renamed);
                }
                if (include != null)
                {
                    include = include.Substring(0, include.Length - Path.GetFileName(realPath).Length) + value;
                }
                realPath = renamed;
            }
        }

        // FullPath: the file, or the folder ending in \
        EnvDTE.Properties EnvDTE.ProjectItem.Properties
        {
            get
            {
                if (realPath == null)
                {
                    return null;
                }
                // Only FullPath exists here; any other property name Visual Studio offers on an
                // item throws in PropertiesImpl.
                return new PropertiesImpl("FullPath", VsPath.ToWindows(realPath) + (IsFile ? "" : "\\"));
            }
        }

        EnvDTE.ProjectItems EnvDTE.ProjectItem.ProjectItems { get { return children; } }
        EnvDTE.Project EnvDTE.ProjectItem.SubProject { get { return subProject; } }
        EnvDTE.Project EnvDTE.ProjectItem.ContainingProject { get { return project; } }

        // the C# code model of a .cs file; null for anything else
        EnvDTE.FileCodeModel EnvDTE.ProjectItem.FileCodeModel
        {
            get
            {
                if (fileCodeModel == null && IsFile && realPath.EndsWith(".cs", StringComparison.OrdinalIgnoreCase))
                {
                    fileCodeModel = new CodeModelFileCodeModel(dte, this, realPath);
                }
                return fileCodeModel;
            }
        }

        // out of the project, not off the disk
        void EnvDTE.ProjectItem.Remove()
        {
            collection.Remove(this);
        }

        string EnvDTE.ProjectItem.get_FileNames(short index) { throw new NotImplementedException(); }
        bool EnvDTE.ProjectItem.SaveAs(string NewFileName) { throw new NotImplementedException(); }
        bool EnvDTE.ProjectItem.get_IsOpen(string ViewKind) { throw new NotImplementedException(); }
        EnvDTE.Window EnvDTE.ProjectItem.Open(string ViewKind) { throw new NotImplementedException(); }
        void EnvDTE.ProjectItem.ExpandView() { throw new NotImplementedException(); }
        object EnvDTE.ProjectItem.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        void EnvDTE.ProjectItem.Save(string FileName) { throw new NotImplementedException(); }
        void EnvDTE.ProjectItem.Delete() { throw new NotImplementedException(); }
        bool EnvDTE.ProjectItem.IsDirty { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        short EnvDTE.ProjectItem.FileCount { get { throw new NotImplementedException(); } }
        EnvDTE.ProjectItems EnvDTE.ProjectItem.Collection { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.ProjectItem.DTE { get { throw new NotImplementedException(); } }
        object EnvDTE.ProjectItem.Object { get { throw new NotImplementedException(); } }
        object EnvDTE.ProjectItem.ExtenderNames { get { throw new NotImplementedException(); } }
        string EnvDTE.ProjectItem.ExtenderCATID { get { throw new NotImplementedException(); } }
        bool EnvDTE.ProjectItem.Saved { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.ConfigurationManager EnvDTE.ProjectItem.ConfigurationManager { get { throw new NotImplementedException(); } }
        EnvDTE.Document EnvDTE.ProjectItem.Document { get { throw new NotImplementedException(); } }
    }
}
