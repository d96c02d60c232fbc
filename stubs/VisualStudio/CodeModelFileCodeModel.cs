// Stand-in for Visual Studio's C# code model: the FileCodeModel of one C# file, built with Roslyn. It always answers
// for the file's current text (ITextHost: the open document's, else the disk's); its elements find their syntax node
// again by a path of kind:name and ordinal from the root. Only the members the library calls do work; every other
// member throws NotImplementedException.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using EnvDTE;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace VisualStudio
{
    public class CodeModelFileCodeModel : Served, FileCodeModel
    {
        internal const string CSharpLanguage = "{B5E9BD34-6D3E-4B5D-925E-8A43B79820B4}";

        private readonly ITextHost host;
        private readonly ProjectItem item;
        private readonly string realPath;
        private string parsedText;
        private SyntaxTree tree;
        private CodeModelText lines;
        private int version;
        private SyntaxTree compiledTree;
        private CSharpCompilation compilation;
        private Dictionary<SyntaxTree, ProjectItem> otherFiles;

        internal CodeModelFileCodeModel(ITextHost host, ProjectItem item, string realPath)
        {
            this.host = host;
            this.item = item;
            this.realPath = realPath;
        }

        public ProjectItem Parent { get { return item; } }
        public string Language { get { return CSharpLanguage; } }
        public CodeElements CodeElements { get { return Elements(this, null, Root, new string[0], new int[0], ElementFilter.All); } }

        public DTE DTE { get { throw new NotImplementedException(); } }
        public CodeElement CodeElementFromPoint(TextPoint Point, vsCMElement Scope) { throw new NotImplementedException(); }
        public CodeNamespace AddNamespace(string Name, object Position) { throw new NotImplementedException(); }
        public CodeClass AddClass(string Name, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeInterface AddInterface(string Name, object Position, object Bases, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeFunction AddFunction(string Name, vsCMFunction Kind, object Type, object Position, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeVariable AddVariable(string Name, object Type, object Position, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeAttribute AddAttribute(string Name, string Value, object Position) { throw new NotImplementedException(); }
        public CodeStruct AddStruct(string Name, object Position, object Bases, object ImplementedInterfaces, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeEnum AddEnum(string Name, object Position, object Bases, vsCMAccess Access) { throw new NotImplementedException(); }
        public CodeDelegate AddDelegate(string Name, object Type, object Position, vsCMAccess Access) { throw new NotImplementedException(); }
        public void Remove(object Element) { throw new NotImplementedException(); }

        // ---- the current text and its syntax ----

        // reparses when the text differs from the one parsed
        internal int Version
        {
            get
            {
                string text = host.ReadText(realPath);
                lock (this)
                {
                    if (tree == null || !string.Equals(text, parsedText, StringComparison.Ordinal))
                    {
                        parsedText = text;
                        // The text is parsed with default options, so the project's conditional
                        // compilation symbols and language version are not applied and code under
                        // #if takes the inactive branch; the Visual Studio code model parses with
                        // the project's own options.
                        tree = CSharpSyntaxTree.ParseText(text, CSharpParseOptions.Default, realPath);
                        lines = new CodeModelText(text);
                        version++;
                    }
                    return version;
                }
            }
        }

        internal CompilationUnitSyntax Root
        {
            get
            {
                int v = Version;
                return (CompilationUnitSyntax) tree.GetRoot();
            }
        }

        internal CodeModelText Lines
        {
            get
            {
                int v = Version;
                return lines;
            }
        }

        // the node at the end of the path; null when the text no longer has it
        internal SyntaxNode Resolve(string[] keys, int[] ordinals)
        {
            SyntaxNode node = Root;
            for (int i = 0; i < keys.Length && node != null; i++)
            {
                SyntaxNode found = null;
                int n = 0;
                foreach (SyntaxNode child in CodeModelSyntax.ElementNodes(node))
                {
                    if (CodeModelSyntax.Key(child) == keys[i])
                    {
                        if (n == ordinals[i])
                        {
                            found = child;
                            break;
                        }
                        n++;
                    }
                }
                node = found;
            }
            return node;
        }

        // the elements under a node (parentElement null: the file's top level), filtered
        internal CodeModelElements Elements(object parent, CodeModelElement parentElement, SyntaxNode node, string[] keys, int[] ordinals, ElementFilter filter)
        {
            List<CodeElement> list = new List<CodeElement>();
            Dictionary<string, int> counts = new Dictionary<string, int>();
            foreach (SyntaxNode child in CodeModelSyntax.ElementNodes(node))
            {
                string key = CodeModelSyntax.Key(child);
                int n;
                counts.TryGetValue(key, out n);
                counts[key] = n + 1;
                if (CodeModelSyntax.Passes(child, filter))
                {
                    list.Add(CodeModelElement.Create(this, parentElement == null ? parent : parentElement, child, Append(keys, key), Append(ordinals, n)));
                }
            }
            return new CodeModelElements(parent, list);
        }

        // the element of a node of this file's text (or of another parse of the same text)
        internal CodeModelElement ElementFor(SyntaxNode node)
        {
            List<SyntaxNode> chain = new List<SyntaxNode>();
            for (SyntaxNode x = node; !(x is CompilationUnitSyntax); x = CodeModelSyntax.ElementParent(x))
            {
                chain.Insert(0, x);
            }
            SyntaxNode parentNode = node.SyntaxTree.GetRoot();
            CodeModelElement element = null;
            string[] keys = new string[0];
            int[] ordinals = new int[0];
            foreach (SyntaxNode x in chain)
            {
                string key = CodeModelSyntax.Key(x);
                int n = 0;
                foreach (SyntaxNode child in CodeModelSyntax.ElementNodes(parentNode))
                {
                    if (child == x)
                    {
                        break;
                    }
                    if (CodeModelSyntax.Key(child) == key)
                    {
                        n++;
                    }
                }
                keys = Append(keys, key);
                ordinals = Append(ordinals, n);
                element = CodeModelElement.Create(this, element == null ? (object) this : element, x, keys, ordinals);
                parentNode = x;
            }
            return element;
        }

        private static T[] Append<T>(T[] array, T value)
        {
            T[] result = new T[array.Length + 1];
            Array.Copy(array, result, array.Length);
            result[array.Length] = value;
            return result;
        }

        // ---- semantics: the file compiled with the project's other C# files ----

        internal SemanticModel Model
        {
            get
            {
                CompilationUnitSyntax root = Root;
                lock (this)
                {
                    if (compiledTree != tree)
                    {
                        Compile();
                    }
                    return compilation.GetSemanticModel(tree);
                }
            }
        }

        private void Compile()
        {
            List<SyntaxTree> trees = new List<SyntaxTree>();
            trees.Add(tree);
            otherFiles = new Dictionary<SyntaxTree, ProjectItem>();
            List<MetadataReference> references = new List<MetadataReference>();
            List<string> referenced = new List<string>();
            // These core references are the assemblies of the running process, not those of the
            // project's target framework as in Visual Studio, so framework types are resolved
            // against the host's runtime.
            AddReference(references, referenced, typeof(object).Assembly.Location);
            AddReference(references, referenced, typeof(Uri).Assembly.Location);
            AddReference(references, referenced, typeof(System.Linq.Enumerable).Assembly.Location);
            try
            {
                Project project = item.ContainingProject;
                AddProjectFiles(project.ProjectItems, trees);
                VSLangProj.VSProject vsProject = project.Object as VSLangProj.VSProject;
                if (vsProject != null)
                {
                    foreach (VSLangProj.Reference reference in vsProject.References)
                    {
                        AddReference(references, referenced, reference.Path);
                    }
                }
            }
            catch (Exception)
            {
                // the file alone then
            }
            compilation = CSharpCompilation.Create("CodeModel", trees, references,
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, allowUnsafe: true));
            compiledTree = tree;
        }

        private void AddProjectFiles(ProjectItems items, List<SyntaxTree> trees)
        {
            if (items == null)
            {
                return;
            }
            foreach (ProjectItem projectItem in items)
            {
                if (projectItem.Kind == Constants.vsProjectItemKindPhysicalFile)
                {
                    string path = (string) projectItem.Properties.Item("FullPath").Value;
                    if (path.EndsWith(".cs", StringComparison.OrdinalIgnoreCase) && !VsPath.Same(path, realPath))
                    {
                        // The project's other files are read through the same host and parsed with
                        // default options too, so their #if regions are also read without the
                        // project's symbols.
                        SyntaxTree other = CSharpSyntaxTree.ParseText(host.ReadText(path), CSharpParseOptions.Default, path);
                        trees.Add(other);
                        otherFiles[other] = projectItem;
                    }
                }
                AddProjectFiles(projectItem.ProjectItems, trees);
            }
        }

        private static void AddReference(List<MetadataReference> references, List<string> referenced, string path)
        {
            string name = System.IO.Path.GetFileName(path ?? "").ToLowerInvariant();
            if (name.Length > 0 && !referenced.Contains(name) && System.IO.File.Exists(path))
            {
                referenced.Add(name);
                references.Add(MetadataReference.CreateFromFile(path));
            }
        }

        // the element declaring a type of the project (this file or another); an external type otherwise
        internal CodeType CodeTypeFor(ITypeSymbol symbol)
        {
            INamedTypeSymbol named = symbol as INamedTypeSymbol;
            if (named == null)
            {
                return null;
            }
            foreach (SyntaxReference reference in named.OriginalDefinition.DeclaringSyntaxReferences)
            {
                CodeType found = ElementForDeclaration(reference.GetSyntax()) as CodeType;
                if (found != null)
                {
                    return found;
                }
            }
            return new CodeModelExternalType(named);
        }

        internal CodeElement ElementForDeclaration(SyntaxNode node)
        {
            if (node.SyntaxTree == tree)
            {
                return ElementFor(node);
            }
            ProjectItem other;
            if (otherFiles != null && otherFiles.TryGetValue(node.SyntaxTree, out other))
            {
                CodeModelFileCodeModel model = other.FileCodeModel as CodeModelFileCodeModel;
                if (model != null)
                {
                    return model.ElementFor(node);
                }
            }
            return null;
        }

        // ---- comments: the // and /// lines just above an element ----

        // the first line of the comment block above the node's line, and whether the node begins its line
        private int BlockStart(SyntaxNode anchor, out int line, out bool atLineStart)
        {
            CodeModelText text = Lines;
            int start = anchor.SpanStart;
            line = text.LineOf(start);
            atLineStart = text.Text.Substring(text.LineStart(line), start - text.LineStart(line)).Trim().Length == 0;
            int first = line;
            while (first > 0 && text.LineString(first - 1).TrimStart().StartsWith("//"))
            {
                first--;
            }
            return first;
        }

        private static bool IsDocLine(string line)
        {
            string t = line.TrimStart();
            return t.StartsWith("///") && !t.StartsWith("////");
        }

        internal string GetComment(SyntaxNode anchor, bool doc)
        {
            int line;
            bool atLineStart;
            int first = BlockStart(anchor, out line, out atLineStart);
            if (!atLineStart)
            {
                return "";
            }
            List<string> found = new List<string>();
            for (int i = first; i < line; i++)
            {
                string s = Lines.LineString(i);
                if (IsDocLine(s) == doc)
                {
                    s = s.TrimStart().Substring(doc ? 3 : 2);
                    found.Add((s.StartsWith(" ") ? s.Substring(1) : s).TrimEnd());
                }
            }
            if (found.Count == 0)
            {
                return "";
            }
            string joined = string.Join("\r\n", found.ToArray());
            return doc ? "<doc>\r\n" + joined + "\r\n</doc>" : joined;
        }

        // rewrites the comment (or doc comment) lines above the node, as VS does: the document changes, unsaved
        internal void SetComment(SyntaxNode anchor, bool doc, string value)
        {
            List<string> newLines = CommentLines(value, doc);
            CodeModelText text = Lines;
            int line;
            bool atLineStart;
            int first = BlockStart(anchor, out line, out atLineStart);
            string lineText = text.LineString(line);
            string indent = lineText.Substring(0, lineText.Length - lineText.TrimStart().Length);
            string nl = text.NewLine;
            StringBuilder block = new StringBuilder();
            string result;
            if (!atLineStart)
            {
                // the element shares its line: it moves to a line of its own below the comment
                foreach (string s in newLines)
                {
                    block.Append(indent).Append(Prefixed(s, doc)).Append(nl);
                }
                result = text.Text.Substring(0, anchor.SpanStart) + nl + block + indent + text.Text.Substring(anchor.SpanStart);
            }
            else
            {
                List<string> kept = new List<string>();
                int insertAt = -1;
                for (int i = first; i < line; i++)
                {
                    string s = text.LineString(i);
                    if (IsDocLine(s) == doc)
                    {
                        if (insertAt == -1)
                        {
                            insertAt = kept.Count;
                        }
                    }
                    else
                    {
                        kept.Add(s);
                    }
                }
                if (insertAt == -1)
                {
                    insertAt = doc ? kept.Count : 0;
                }
                List<string> all = new List<string>(kept);
                List<string> added = new List<string>();
                foreach (string s in newLines)
                {
                    added.Add(indent + Prefixed(s, doc));
                }
                all.InsertRange(insertAt, added);
                foreach (string s in all)
                {
                    block.Append(s).Append(nl);
                }
                result = text.Text.Substring(0, text.LineStart(first)) + block + text.Text.Substring(text.LineStart(line));
            }
            host.WriteText(realPath, result);
        }

        private static string Prefixed(string s, bool doc)
        {
            string prefix = doc ? "///" : "//";
            return s.Length == 0 ? prefix : prefix + " " + s;
        }

        // the value's lines, without the <doc> wrapper and without empty lines at either end
        private static List<string> CommentLines(string value, bool doc)
        {
            string v = (value ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Trim('\n');
            if (doc && v.Trim().StartsWith("<doc>") && v.Trim().EndsWith("</doc>"))
            {
                v = v.Trim();
                v = v.Substring(5, v.Length - 11).Trim('\n');
            }
            List<string> result = new List<string>();
            if (v.Trim().Length > 0)
            {
                foreach (string s in v.Split('\n'))
                {
                    result.Add(s.TrimEnd());
                }
            }
            return result;
        }

        // a parameter's doc comment: its <param> entry in the doc comment of its member
        internal string GetParamDoc(SyntaxNode member, string name)
        {
            Match match = ParamEntry(name).Match(DocContent(member));
            return match.Success ? match.Groups[1].Value.Replace("\r\n", "\n").Trim('\n', ' ').Replace("\n", "\r\n") : "";
        }

        internal void SetParamDoc(SyntaxNode member, string name, string value)
        {
            string content = DocContent(member);
            string entry = "<param name=\"" + name + "\">" + (value ?? "").Replace("\r\n", "\n").Trim('\n', ' ') + "</param>";
            Match match = ParamEntry(name).Match(content);
            if (match.Success)
            {
                content = content.Substring(0, match.Index) + entry + content.Substring(match.Index + match.Length);
            }
            else
            {
                content = content.Length == 0 ? entry : content + "\n" + entry;
            }
            SetComment(member, true, content);
        }

        private string DocContent(SyntaxNode member)
        {
            string doc = GetComment(member, true);
            return doc.Length == 0 ? "" : doc.Substring(7, doc.Length - 15);
        }

        private static Regex ParamEntry(string name)
        {
            return new Regex("<param\\s+name\\s*=\\s*\"" + Regex.Escape(name) + "\"\\s*>(.*?)</param>", RegexOptions.Singleline);
        }
    }

    // a text split in lines: a line break is \r\n, \n or \r, and counts as one character in VS's offsets
    internal class CodeModelText
    {
        internal readonly string Text;
        private readonly List<int> starts = new List<int>();
        private readonly List<int> crlfBefore = new List<int>();

        internal CodeModelText(string text)
        {
            Text = text;
            int crlf = 0;
            starts.Add(0);
            crlfBefore.Add(0);
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                {
                    i++;
                    crlf++;
                }
                if (text[i] == '\n' || text[i] == '\r')
                {
                    starts.Add(i + 1);
                    crlfBefore.Add(crlf);
                }
            }
        }

        internal string NewLine
        {
            get
            {
                int i = Text.IndexOf('\n');
                return i > 0 && Text[i - 1] == '\r' ? "\r\n" : i >= 0 ? "\n" : "\r\n";
            }
        }

        internal int LineStart(int line)
        {
            return starts[line];
        }

        // 0-based line of a position
        internal int LineOf(int pos)
        {
            int i = starts.BinarySearch(pos);
            return i >= 0 ? i : ~i - 1;
        }

        // the line's text without its line break
        internal string LineString(int line)
        {
            int end = line + 1 < starts.Count ? starts[line + 1] : Text.Length;
            while (end > starts[line] && (Text[end - 1] == '\n' || Text[end - 1] == '\r'))
            {
                end--;
            }
            return Text.Substring(starts[line], end - starts[line]);
        }

        // moves a position by count characters, a line break being one
        internal int Move(int pos, int count)
        {
            for (; count > 0 && pos < Text.Length; count--)
            {
                pos += Text[pos] == '\r' && pos + 1 < Text.Length && Text[pos + 1] == '\n' ? 2 : 1;
            }
            for (; count < 0 && pos > 0; count++)
            {
                pos -= Text[pos - 1] == '\n' && pos > 1 && Text[pos - 2] == '\r' ? 2 : 1;
            }
            return pos;
        }

        // 1-based offset from the start, a line break being one character
        internal int AbsoluteOffset(int pos)
        {
            return pos - crlfBefore[LineOf(pos)] + 1;
        }
    }
}
