// Stand-in for Visual Studio: the open documents (files named on the command line, and those the code model
// changes). A document holds the file's text until it is saved or closed. Only the members the library calls
// do work; every other member throws NotImplementedException.
using System;
using System.Collections.Generic;
using System.IO;

namespace VisualStudio
{
    internal class DocumentsImpl : Served, EnvDTE.Documents
    {
        private readonly DteImpl dte;
        private readonly List<DocumentImpl> list = new List<DocumentImpl>();

        public DocumentsImpl(DteImpl dte)
        {
            this.dte = dte;
        }

        internal DocumentImpl Find(string realPath)
        {
            foreach (DocumentImpl doc in list)
            {
                if (doc.RealPath == realPath)
                {
                    return doc;
                }
            }
            return null;
        }

        // the open document of that file, opened now if it is not
        internal DocumentImpl Open(string realPath)
        {
            DocumentImpl doc = Find(realPath);
            if (doc == null)
            {
                doc = new DocumentImpl(this, realPath);
                list.Add(doc);
            }
            return doc;
        }

        internal void Remove(DocumentImpl doc)
        {
            list.Remove(doc);
        }

        System.Collections.IEnumerator EnvDTE.Documents.GetEnumerator()
        {
            return new ListEnumerator(list);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new ListEnumerator(list);
        }

        int EnvDTE.Documents.Count { get { return list.Count; } }

        EnvDTE.Document EnvDTE.Documents.Item(object index) { throw new NotImplementedException(); }
        EnvDTE.Document EnvDTE.Documents.Add(string Kind) { throw new NotImplementedException(); }
        void EnvDTE.Documents.CloseAll(EnvDTE.vsSaveChanges Save) { throw new NotImplementedException(); }
        void EnvDTE.Documents.SaveAll() { throw new NotImplementedException(); }
        EnvDTE.Document EnvDTE.Documents.Open(string PathName, string Kind, bool ReadOnly) { throw new NotImplementedException(); }
        EnvDTE.DTE EnvDTE.Documents.DTE { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.Documents.Parent { get { throw new NotImplementedException(); } }
    }

    internal class DocumentImpl : Served, EnvDTE.Document
    {
        private readonly DocumentsImpl documents;
        private readonly string realPath;

        public DocumentImpl(DocumentsImpl documents, string realPath)
        {
            this.documents = documents;
            this.realPath = realPath;
            Text = File.Exists(realPath) ? File.ReadAllText(realPath) : "";
            IsSaved = true;
        }

        internal string RealPath { get { return realPath; } }
        internal string Text;
        internal bool IsSaved;

        string EnvDTE.Document.FullName { get { return VsPath.ToWindows(realPath); } }
        bool EnvDTE.Document.Saved { get { return IsSaved; } set { IsSaved = value; } }

        // writes the text to the file (or to FileName)
        EnvDTE.vsSaveStatus EnvDTE.Document.Save(string FileName)
        {
            File.WriteAllText(string.IsNullOrEmpty(FileName) ? realPath : VsPath.ToReal(FileName), Text);
            IsSaved = true;
            return EnvDTE.vsSaveStatus.vsSaveSucceeded;
        }

        // drops the text (saved first if asked) and leaves DTE.Documents
        void EnvDTE.Document.Close(EnvDTE.vsSaveChanges Save)
        {
            // Visual Studio asks the user whether to save when given vsSaveChangesPrompt, but this
            // stub does not. Any value other than vsSaveChangesYes drops the text without writing
            // it, so vsSaveChangesPrompt acts like vsSaveChangesNo.
            if (Save == EnvDTE.vsSaveChanges.vsSaveChangesYes)
            {
                ((EnvDTE.Document)this).Save("");
            }
            Text = null;
            documents.Remove(this);
        }

        void EnvDTE.Document.Activate() { throw new NotImplementedException(); }
        EnvDTE.Window EnvDTE.Document.NewWindow() { throw new NotImplementedException(); }
        bool EnvDTE.Document.Redo() { throw new NotImplementedException(); }
        bool EnvDTE.Document.Undo() { throw new NotImplementedException(); }
        object EnvDTE.Document.Object(string ModelKind) { throw new NotImplementedException(); }
        object EnvDTE.Document.get_Extender(string ExtenderName) { throw new NotImplementedException(); }
        void EnvDTE.Document.PrintOut() { throw new NotImplementedException(); }
        void EnvDTE.Document.ClearBookmarks() { throw new NotImplementedException(); }
        bool EnvDTE.Document.MarkText(string Pattern, int Flags) { throw new NotImplementedException(); }
        bool EnvDTE.Document.ReplaceText(string FindText, string ReplaceText, int Flags) { throw new NotImplementedException(); }
        EnvDTE.DTE EnvDTE.Document.DTE { get { throw new NotImplementedException(); } }
        string EnvDTE.Document.Kind { get { throw new NotImplementedException(); } }
        EnvDTE.Documents EnvDTE.Document.Collection { get { throw new NotImplementedException(); } }
        EnvDTE.Window EnvDTE.Document.ActiveWindow { get { throw new NotImplementedException(); } }
        string EnvDTE.Document.Name { get { throw new NotImplementedException(); } }
        string EnvDTE.Document.Path { get { throw new NotImplementedException(); } }
        bool EnvDTE.Document.ReadOnly { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.Windows EnvDTE.Document.Windows { get { throw new NotImplementedException(); } }
        EnvDTE.ProjectItem EnvDTE.Document.ProjectItem { get { throw new NotImplementedException(); } }
        object EnvDTE.Document.Selection { get { throw new NotImplementedException(); } }
        object EnvDTE.Document.ExtenderNames { get { throw new NotImplementedException(); } }
        string EnvDTE.Document.ExtenderCATID { get { throw new NotImplementedException(); } }
        int EnvDTE.Document.IndentSize { get { throw new NotImplementedException(); } }
        string EnvDTE.Document.Language { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        int EnvDTE.Document.TabSize { get { throw new NotImplementedException(); } }
        string EnvDTE.Document.Type { get { throw new NotImplementedException(); } }
    }
}
