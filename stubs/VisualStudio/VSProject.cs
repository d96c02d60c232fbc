// Stand-in for Visual Studio: a C# project's VSProject (Project.Object) and its References. A reference's Path is
// the real path of its assembly: a HintPath relative to the project, a framework assembly in Mono's framework
// folder, a project's output (bin\Debug\<AssemblyName>.dll); "" when it can't be resolved, as in VS.
// Only the members the library calls do work; every other member throws NotImplementedException.
using System;
using System.Collections.Generic;
using System.IO;

namespace VisualStudio
{
    internal class VSProjectImpl : Served, VSLangProj.VSProject
    {
        private readonly ReferencesImpl references;

        public VSProjectImpl(List<ReferenceImpl> references)
        {
            this.references = new ReferencesImpl(references);
        }

        VSLangProj.References VSLangProj.VSProject.References { get { return references; } }

        EnvDTE.ProjectItem VSLangProj.VSProject.CreateWebReferencesFolder() { throw new NotImplementedException(); }
        EnvDTE.ProjectItem VSLangProj.VSProject.AddWebReference(string bstrUrl) { throw new NotImplementedException(); }
        void VSLangProj.VSProject.Refresh() { throw new NotImplementedException(); }
        void VSLangProj.VSProject.CopyProject(string bstrDestFolder, string bstrDestUNCPath, VSLangProj.prjCopyProjectOption copyProjectOption, string bstrUsername, string bstrPassword) { throw new NotImplementedException(); }
        void VSLangProj.VSProject.Exec(VSLangProj.prjExecCommand command, int bSuppressUI, object varIn, out object pVarOut) { throw new NotImplementedException(); }
        void VSLangProj.VSProject.GenerateKeyPairFiles(string strPublicPrivateFile, string strPublicOnlyFile) { throw new NotImplementedException(); }
        string VSLangProj.VSProject.GetUniqueFilename(object pDispatch, string bstrRoot, string bstrDesiredExt) { throw new NotImplementedException(); }
        VSLangProj.BuildManager VSLangProj.VSProject.BuildManager { get { throw new NotImplementedException(); } }
        EnvDTE.DTE VSLangProj.VSProject.DTE { get { throw new NotImplementedException(); } }
        EnvDTE.Project VSLangProj.VSProject.Project { get { throw new NotImplementedException(); } }
        EnvDTE.ProjectItem VSLangProj.VSProject.WebReferencesFolder { get { throw new NotImplementedException(); } }
        string VSLangProj.VSProject.TemplatePath { get { throw new NotImplementedException(); } }
        bool VSLangProj.VSProject.WorkOffline { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        VSLangProj.Imports VSLangProj.VSProject.Imports { get { throw new NotImplementedException(); } }
        VSLangProj.VSProjectEvents VSLangProj.VSProject.Events { get { throw new NotImplementedException(); } }
    }

    internal class ReferencesImpl : Served, VSLangProj.References
    {
        private readonly List<ReferenceImpl> list;

        public ReferencesImpl(List<ReferenceImpl> list)
        {
            this.list = list;
        }

        int VSLangProj.References.Count { get { return list.Count; } }

        // 1-based
        VSLangProj.Reference VSLangProj.References.Item(object index)
        {
            return list[(int)index - 1];
        }

        System.Collections.IEnumerator VSLangProj.References.GetEnumerator()
        {
            return new ListEnumerator(list);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new ListEnumerator(list);
        }

        VSLangProj.Reference VSLangProj.References.Find(string bstrIdentity) { throw new NotImplementedException(); }
        VSLangProj.Reference VSLangProj.References.Add(string bstrPath) { throw new NotImplementedException(); }
        VSLangProj.Reference VSLangProj.References.AddActiveX(string bstrTypeLibGuid, int lMajorVer, int lMinorVer, int lLocaleId, string bstrWrapperTool) { throw new NotImplementedException(); }
        VSLangProj.Reference VSLangProj.References.AddProject(EnvDTE.Project pProject) { throw new NotImplementedException(); }
        EnvDTE.DTE VSLangProj.References.DTE { get { throw new NotImplementedException(); } }
        object VSLangProj.References.Parent { get { throw new NotImplementedException(); } }
        EnvDTE.Project VSLangProj.References.ContainingProject { get { throw new NotImplementedException(); } }
    }

    internal class ReferenceImpl : Served, VSLangProj.Reference
    {
        private readonly DteImpl dte;
        private readonly string name;
        private readonly string hintPath;      // real, or null
        private readonly string projectFile;   // real, for a project reference

        public ReferenceImpl(DteImpl dte, string name, string hintPath, string projectFile)
        {
            this.dte = dte;
            this.name = name;
            this.hintPath = hintPath;
            this.projectFile = projectFile;
        }

        // a project reference names the project as the solution does
        string VSLangProj.Reference.Name
        {
            get
            {
                ProjectImpl project = projectFile == null ? null : dte.SolutionImpl.FindByFile(projectFile);
                return project != null ? project.ProjectName : name;
            }
        }

        string VSLangProj.Reference.Path
        {
            get
            {
                if (projectFile != null)
                {
                    ProjectImpl project = dte.SolutionImpl.FindByFile(projectFile);
                    return project != null ? project.OutputPath : "";
                }
                if (hintPath != null && File.Exists(hintPath))
                {
                    return hintPath;
                }
                string framework = Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), name + ".dll");
                return File.Exists(framework) ? framework : "";
            }
        }

        void VSLangProj.Reference.Remove() { throw new NotImplementedException(); }
        object VSLangProj.Reference.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        EnvDTE.DTE VSLangProj.Reference.DTE { get { throw new NotImplementedException(); } }
        VSLangProj.References VSLangProj.Reference.Collection { get { throw new NotImplementedException(); } }
        EnvDTE.Project VSLangProj.Reference.ContainingProject { get { throw new NotImplementedException(); } }
        VSLangProj.prjReferenceType VSLangProj.Reference.Type { get { throw new NotImplementedException(); } }
        string VSLangProj.Reference.Identity { get { throw new NotImplementedException(); } }
        string VSLangProj.Reference.Description { get { throw new NotImplementedException(); } }
        string VSLangProj.Reference.Culture { get { throw new NotImplementedException(); } }
        int VSLangProj.Reference.MajorVersion { get { throw new NotImplementedException(); } }
        int VSLangProj.Reference.MinorVersion { get { throw new NotImplementedException(); } }
        int VSLangProj.Reference.RevisionNumber { get { throw new NotImplementedException(); } }
        int VSLangProj.Reference.BuildNumber { get { throw new NotImplementedException(); } }
        bool VSLangProj.Reference.StrongName { get { throw new NotImplementedException(); } }
        EnvDTE.Project VSLangProj.Reference.SourceProject { get { throw new NotImplementedException(); } }
        bool VSLangProj.Reference.CopyLocal { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        object VSLangProj.Reference.ExtenderNames { get { throw new NotImplementedException(); } }
        string VSLangProj.Reference.ExtenderCATID { get { throw new NotImplementedException(); } }
        string VSLangProj.Reference.PublicKeyToken { get { throw new NotImplementedException(); } }
        string VSLangProj.Reference.Version { get { throw new NotImplementedException(); } }
    }
}
