// Stand-in for Visual Studio: the DTE, root of the automation model the library drives.
// Only the members the library calls do work; every other member throws NotImplementedException.
#pragma warning disable 618 // the interfaces still hold the obsolete AddIns
using System;
using System.Collections.Generic;
using System.IO;

namespace VisualStudio
{
    internal class DteImpl : Served, EnvDTE._DTE, ITextHost
    {
        // the DTE this process serves (the code model finds its text host and project items through it)
        internal static DteImpl Current;

        private readonly SolutionImpl solution;
        private readonly DocumentsImpl documents;
        private readonly WindowImpl mainWindow = new WindowImpl();
        private readonly string version;

        /// <summary>
        /// Visual Studio's DTE is obtained through COM by its ProgID rather than constructed; this
        /// stub takes a solution path up front, maps it through VsPath.ToReal to a full path, and
        /// sets Current to itself, so the last DteImpl constructed is the one the code model finds.
        /// </summary>
        public DteImpl(string solutionPath, string progId)
        {
            solution = new SolutionImpl(this, Path.GetFullPath(VsPath.ToReal(solutionPath)));
            documents = new DocumentsImpl(this);
            // VisualStudio.DTE.8.0 is Visual Studio 2005, version 8.0
            version = progId.StartsWith("VisualStudio.DTE.") ? progId.Substring("VisualStudio.DTE.".Length) : "8.0";
            Current = this;
        }

        internal SolutionImpl SolutionImpl { get { return solution; } }

        internal DocumentImpl OpenDocument(string path)
        {
            return documents.Open(Path.GetFullPath(VsPath.ToReal(path)));
        }

        // the project item of a file in any project of the solution; null if none
        internal EnvDTE.ProjectItem FindProjectItem(string path)
        {
            string real = Path.GetFullPath(VsPath.ToReal(path));
            foreach (ProjectImpl project in solution.AllProjects())
            {
                ProjectItemImpl item = project.Items.Find(real);
                if (item != null)
                {
                    return item;
                }
            }
            return null;
        }

        public string ReadText(string path)
        {
            DocumentImpl doc = documents.Find(Path.GetFullPath(VsPath.ToReal(path)));
            return doc != null ? doc.Text : File.ReadAllText(VsPath.ToReal(path));
        }

        public void WriteText(string path, string text)
        {
            DocumentImpl doc = OpenDocument(path);
            doc.Text = text;
            doc.IsSaved = false;
        }

        EnvDTE.Solution EnvDTE.DTE.Solution { get { return solution; } }
        EnvDTE.Documents EnvDTE.DTE.Documents { get { return documents; } }
        EnvDTE.Window EnvDTE.DTE.MainWindow { get { return mainWindow; } }
        /// <summary>
        /// In Visual Studio, DTE.Version reports the version of the running instance. This stub
        /// instead returns whatever text follows "VisualStudio.DTE." in the ProgID it was built
        /// with, without checking that it is a version, and "8.0" for any other ProgID.
        /// </summary>
        string EnvDTE.DTE.Version { get { return version; } }

        void EnvDTE.DTE.Quit() { throw new NotImplementedException(); }
        object EnvDTE.DTE.GetObject(string Name) { throw new NotImplementedException(); }
        EnvDTE.Properties EnvDTE.DTE.get_Properties(string Category, string Page) { throw new NotImplementedException(); }
        EnvDTE.Window EnvDTE.DTE.OpenFile(string ViewKind, string FileName) { throw new NotImplementedException(); }
        bool EnvDTE.DTE.get_IsOpenFile(string ViewKind, string FileName) { throw new NotImplementedException(); }
        void EnvDTE.DTE.ExecuteCommand(string CommandName, string CommandArgs) { throw new NotImplementedException(); }
        EnvDTE.wizardResult EnvDTE.DTE.LaunchWizard(string VSZFile, ref object[] ContextParams) { throw new NotImplementedException(); }
        string EnvDTE.DTE.SatelliteDllPath(string Path, string Name) { throw new NotImplementedException(); }
        string EnvDTE.DTE.Name { get { throw new NotImplementedException(); } }
        string EnvDTE.DTE.FileName { get { throw new NotImplementedException(); } }
        object EnvDTE.DTE.CommandBars { get { throw new NotImplementedException(); } }
        EnvDTE.Windows EnvDTE.DTE.Windows { get { throw new NotImplementedException(); } }
        EnvDTE.Events EnvDTE.DTE.Events { get { throw new NotImplementedException(); } }
        EnvDTE.AddIns EnvDTE.DTE.AddIns { get { throw new NotImplementedException(); } }
        EnvDTE.Window EnvDTE.DTE.ActiveWindow { get { throw new NotImplementedException(); } }
        EnvDTE.vsDisplay EnvDTE.DTE.DisplayMode { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Commands EnvDTE.DTE.Commands { get { throw new NotImplementedException(); } }
        EnvDTE.SelectedItems EnvDTE.DTE.SelectedItems { get { throw new NotImplementedException(); } }
        string EnvDTE.DTE.CommandLineArguments { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.DTE.DTE { get { throw new NotImplementedException(); } }
        int EnvDTE.DTE.LocaleID { get { throw new NotImplementedException(); } }
        EnvDTE.WindowConfigurations EnvDTE.DTE.WindowConfigurations { get { throw new NotImplementedException(); } }
        EnvDTE.Document EnvDTE.DTE.ActiveDocument { get { throw new NotImplementedException(); } }
        EnvDTE.Globals EnvDTE.DTE.Globals { get { throw new NotImplementedException(); } }
        EnvDTE.StatusBar EnvDTE.DTE.StatusBar { get { throw new NotImplementedException(); } }
        string EnvDTE.DTE.FullName { get { throw new NotImplementedException(); } }
        bool EnvDTE.DTE.UserControl { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.ObjectExtenders EnvDTE.DTE.ObjectExtenders { get { throw new NotImplementedException(); } }
        EnvDTE.Find EnvDTE.DTE.Find { get { throw new NotImplementedException(); } }
        EnvDTE.vsIDEMode EnvDTE.DTE.Mode { get { throw new NotImplementedException(); } }
        EnvDTE.ItemOperations EnvDTE.DTE.ItemOperations { get { throw new NotImplementedException(); } }
        EnvDTE.UndoContext EnvDTE.DTE.UndoContext { get { throw new NotImplementedException(); } }
        EnvDTE.Macros EnvDTE.DTE.Macros { get { throw new NotImplementedException(); } }
        object EnvDTE.DTE.ActiveSolutionProjects { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.DTE.MacrosIDE { get { throw new NotImplementedException(); } }
        string EnvDTE.DTE.RegistryRoot { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.DTE.Application { get { throw new NotImplementedException(); } }
        EnvDTE.ContextAttributes EnvDTE.DTE.ContextAttributes { get { throw new NotImplementedException(); } }
        EnvDTE.SourceControl EnvDTE.DTE.SourceControl { get { throw new NotImplementedException(); } }
        bool EnvDTE.DTE.SuppressUI { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Debugger EnvDTE.DTE.Debugger { get { throw new NotImplementedException(); } }
        string EnvDTE.DTE.Edition { get { throw new NotImplementedException(); } }
    }
}
