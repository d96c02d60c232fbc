/*
 * Bridges a Java caller and a running Visual Studio instance. The methods named for JNI read Java
 * strings through the JNI function table, query the DTE automation model, and return results as
 * ';'- or newline-separated Java strings. Most of them wrap their work in CoInitialize and an OLE
 * message filter, and undo both in a finally block. Helpers find C# projects and source files in
 * the solution, read declaration text and comments from the code model, and test generic
 * constraints and type nesting. Imports and recursive reference scans run in a worker AppDomain
 * that is unloaded afterwards, and GlobalObject.vsProgID, read by getActiveDTE, selects which
 * Visual Studio instance is used.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using EnvDTE;
using VSLangProj;
using ImporterHelper;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Security;
using System.Security.Policy;
using System.Security.Permissions;
using System.Runtime.ConstrainedExecution;

internal partial class Module1
{
    /// <summary>
    /// The entry points call CoInitialize with a null reserved pointer on entry and CoUninitialize
    /// in their finally block, so each call balances its own COM initialization on the calling
    /// thread.
    /// </summary>
    [DllImport("Ole32.dll", EntryPoint = "CoInitialize")]
    public extern static unsafe int CoInitialize(void* p0);

    [DllImport("Ole32.dll", EntryPoint = "CoUninitialize")]
    public extern static void CoUninitialize();

    /// <summary>
    /// CoRegisterMessageFilter installs newFilter for the current thread and returns the previous
    /// filter through the ref argument. The entry points call it with a MessageFilter on entry and
    /// with null on exit, and they print the HRESULT each time.
    /// </summary>
    [DllImport("Ole32.dll", EntryPoint = "CoRegisterMessageFilter")]
    public extern static int CoRegisterMessageFilter(IOleMessageFilter newFilter, ref IOleMessageFilter oldFilter);

    // JNI function table entries (jni.h): NewString, GetStringChars, ReleaseStringChars
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal unsafe delegate _jstring* NewString(JNIEnv_* env, ushort* unicodeChars, int len);

    /// <summary>
    /// isCopy points to a flag byte that JNI may fill. The wrapper below receives a null pointer
    /// when callers pass 0, so no copy flag is requested.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal unsafe delegate ushort* GetStringChars(JNIEnv_* env, _jstring* str, byte* isCopy);

    /// <summary>
    /// Must receive the same Java string and the exact pointer that GetStringChars returned for it.
    /// Every entry point here pairs the two calls per string.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Winapi)]
    internal unsafe delegate void ReleaseStringChars(JNIEnv_* env, _jstring* str, ushort* chars);

    /// <summary>
    /// Fetches the function pointer at the table slot named in the comment above and wraps it in a
    /// new delegate on every call, with no caching. len counts UTF-16 units, not bytes.
    /// </summary>
    internal static unsafe _jstring* newString(JNIEnv_* env, ushort* unicodeChars, int len)
    {
        NewString f = (NewString)Marshal.GetDelegateForFunctionPointer(env->functions[163], typeof(NewString));
        return f(env, unicodeChars, len);
    }

    /// <summary>
    /// The int isCopy is reinterpreted as a pointer, and callers pass 0. The returned chars stay
    /// valid only until releaseStringChars is called for the same string.
    /// </summary>
    internal static unsafe ushort* getStringChars(JNIEnv_* env, _jstring* str, int isCopy)
    {
        GetStringChars f = (GetStringChars)Marshal.GetDelegateForFunctionPointer(env->functions[165], typeof(GetStringChars));
        return f(env, str, (byte*)isCopy);
    }

    /// <summary>
    /// Hands the chars back to the JVM. The pointer must not be read after this call.
    /// </summary>
    internal static unsafe void releaseStringChars(JNIEnv_* env, _jstring* str, ushort* chars)
    {
        ReleaseStringChars f = (ReleaseStringChars)Marshal.GetDelegateForFunctionPointer(env->functions[166], typeof(ReleaseStringChars));
        f(env, str, chars);
    }

    /// <summary>
    /// Finds the code model of a file in the named C# project by comparing full paths
    /// case-insensitively. It checks the project's top-level items first, then searches depth-first
    /// through folders and through files that own child items. It returns null when either argument
    /// is null, Visual Studio is not reachable, the project is not found, nothing matches, or any
    /// exception is thrown.
    /// </summary>
    internal static FileCodeModel locateSourceFile(string projectName, string sourceFileName)
    {
        FileCodeModel f = null;
        try
        {
            if (projectName == null || sourceFileName == null)
            {
                return null;
            }
            DTE dte = Module1.getActiveDTE();
            if (dte == null)
            {
                return null;
            }
            Solution sln = dte.Solution;
            Project prj = Module1.getProject(projectName);
            if (prj == null)
            {
                Console.WriteLine(" p is null");
                return null;
            }
            foreach (ProjectItem top in prj.ProjectItems)
            {
                string kind = top.Kind;

                if (kind.Equals(Constants.vsProjectItemKindPhysicalFile))
                {
                    string fsn = (string)top.Properties.Item("FullPath").Value;
                    // The length check is only a quick reject. Strings that are equal under
                    // OrdinalIgnoreCase already have equal lengths, so the outcome does not depend
                    // on it.
                    if ((fsn.Length == sourceFileName.Length) && fsn.Equals(sourceFileName, StringComparison.OrdinalIgnoreCase))
                    {
                        return top.FileCodeModel;
                    }
                }
                // Physical files are searched again as containers because a file item can own
                // nested project items. A file that matched above has already returned.
                if (kind.Equals(Constants.vsProjectItemKindPhysicalFolder)
                    || kind.Equals(Constants.vsProjectItemKindVirtualFolder)
                    || kind.Equals(Constants.vsProjectItemKindPhysicalFile))
                {

                    f = locateSourceFileWithinFolder(sourceFileName, top);
                    if (f != null)
                    {
                        return f;
                    }
                }
            }

        }
        catch (Exception) { }

        return null;

    }

    /// <summary>
    /// Recursive step of locateSourceFile. When a folder's FullPath is not a case-insensitive
    /// prefix of the wanted path, its whole subtree is skipped. Example: for C:\p\src\a.cs, folder
    /// C:\p\test\ is skipped and C:\p\src\ is entered. File items are never pruned; their children
    /// are compared by full path directly.
    /// </summary>
    internal static FileCodeModel locateSourceFileWithinFolder(string givenFileName, ProjectItem folderItem)
    {
        FileCodeModel f = null;

        string kind = folderItem.Kind;
        if (kind.Equals(Constants.vsProjectItemKindPhysicalFolder) || kind.Equals(Constants.vsProjectItemKindVirtualFolder))
        {
            string folderName = (string)folderItem.Properties.Item("FullPath").Value;

            if (!givenFileName.StartsWith(folderName, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
        }

        // An item with no children is not searched further, and the method ends with null.
        ProjectItems subItems = folderItem.ProjectItems;
        if (subItems != null)
        {
            foreach (ProjectItem item in subItems)
            {
                kind = item.Kind;
                if (kind.Equals(Constants.vsProjectItemKindPhysicalFile))
                {
                    string fsn = (string)item.Properties.Item("FullPath").Value;
                    if ((fsn.Length == givenFileName.Length) && fsn.Equals(givenFileName, StringComparison.OrdinalIgnoreCase))
                    {
                        return item.FileCodeModel;
                    }

                }
                // Uses the same order as the top level: an exact file match first, then descent
                // into the item's own children.
                if (kind.Equals(Constants.vsProjectItemKindPhysicalFolder)
                    || kind.Equals(Constants.vsProjectItemKindVirtualFolder)
                    || kind.Equals(Constants.vsProjectItemKindPhysicalFile))
                {
                    f = locateSourceFileWithinFolder(givenFileName, item);
                    if (f != null)
                    {
                        return f;
                    }
                }
            }
        }

        return null;


    }

    /// <summary>
    /// Strips leading attribute sections, so "[Serializable] [Obsolete] public class A" becomes
    /// "public class A". It acts only when the very first character is '['. Each section ends at
    /// the first ']' found, and the remainder is trimmed so the next '[' is seen. An unclosed '['
    /// stops the loop and leaves the text as it is.
    /// </summary>
    internal static string removeAttributes(string s)
    {
        if (s == null)
        {
            return null;
        }

        if (s.Length > 0 && s[0] == '[')
        {
            do
            {
                int p1 = s.IndexOf(']');
                if (p1 == -1) break;
                s = s.Substring(p1 + 1).Trim();
            }
            while (s.Length > 0 && s[0] == '[');
        }

        return s;
    }

    /// <summary>
    /// Returns the text before the first occurrence of ch, or the whole string when ch is absent.
    /// For example, "class A : B { }" cut at '{' gives "class A : B ". Null gives null.
    /// </summary>
    internal static string truncateAtChar(
        string s,
        [MarshalAs(UnmanagedType.U2)]
        char ch)
    {
        if (s == null)
        {
            return null;
        }

        int p1 = s.IndexOf(ch);
        string retVal = ((p1 == -1) ? s : s.Substring(0, p1));

        return retVal;
    }
    /// <summary>
    /// The getSourceText overloads read the live editor buffer: an edit point created at the start
    /// point returns the text up to the end point. A null element, a null point or a null edit
    /// point yields null.
    /// </summary>
    internal static String getSourceText(CodeElement codeElement)
    {
        if (codeElement != null)
        {
            TextPoint startPoint = codeElement.StartPoint;
            TextPoint endPoint = codeElement.EndPoint;
            if ((startPoint != null) && (endPoint != null))
            {
                EditPoint ep = startPoint.CreateEditPoint();
                if (ep != null)
                {
                    String text = ep.GetText(endPoint);
                    return text;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same reading as the CodeElement overload, for a CodeFunction.
    /// </summary>
    internal static String getSourceText(CodeFunction codeFunction)
    {
        if (codeFunction != null)
        {
            TextPoint startPoint = codeFunction.StartPoint;
            TextPoint endPoint = codeFunction.EndPoint;
            if ((startPoint != null) && (endPoint != null))
            {
                EditPoint ep = startPoint.CreateEditPoint();
                if (ep != null)
                {
                    String text = ep.GetText(endPoint);
                    return text;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Same reading for an explicit pair of points. getElementHeaderWithOutAttribs uses it for the
    /// header part of an element.
    /// </summary>
    internal static String getSourceText(TextPoint startPoint, TextPoint endPoint)
    {
        if ((startPoint != null) && (endPoint != null))
        {
            EditPoint ep = startPoint.CreateEditPoint();
            if (ep != null)
            {
                String text = ep.GetText(endPoint);
                return text;
            }
        }

        return null;
    }

    internal static String getSourceText(String[] fileContents, int countLines, TextPoint startPoint, TextPoint endPoint)
    {
        if ((startPoint != null) && (endPoint != null))
        {
            int i=0;
            int startLine = startPoint.Line;
            int startOffset = startPoint.LineCharOffset;
            int endLine = endPoint.Line;
            int endOffset = endPoint.LineCharOffset;
            if(endLine <= countLines)
            {
                String sBuf, s;
                sBuf = "";
                for (i = startLine; i <= endLine; ++i)
                {
                    if (i == startLine && i == endLine)
                    {
                        // For a single-line span, start offset 5 and end offset 9 give
                        // Substring(4, 4), which is columns 5 through 8.
                        s = fileContents[i-1].Substring(startOffset-1, endOffset-startOffset);
                    }
                    else if (i == startLine)
                    {
                        s = fileContents[i-1].Substring(startOffset-1);
                    }
                    else if (i == endLine)
                    {
                        s = "\n" + fileContents[i-1].Substring(0,endOffset-1);
                    }
                    else
                    {
                        s = "\n" + fileContents[i-1];
                    }
                    if(s != null)
                    {
                        sBuf += s;
                    }
                }
                return sBuf;
            }
        }
        return null;
    }
    /// <summary>
    /// Returns the element's text up to, but not including, the first character found in
    /// delimiters. If none occurs, the whole element text is returned.
    /// </summary>
    internal static String getSourceTextDelimitedBy(CodeElement codeElement, char[] delimiters)
    {
        if ((codeElement != null) && (delimiters != null))
        {
            TextPoint startPoint = codeElement.StartPoint;
            TextPoint endPoint = codeElement.EndPoint;

            return getSourceTextDelimitedBy(startPoint, endPoint, delimiters);
        }

        return null;
    }

    /// <summary>
    /// Steps one character at a time with an edit point, counting from start and stopping at most
    /// at the distance between the two absolute offsets. At the first delimiter it rereads the
    /// counted prefix from a fresh edit point. Example: "class A : B { }" with delimiters { '{' }
    /// gives "class A : B ". With no delimiter the whole span is returned.
    /// </summary>
    internal static String getSourceTextDelimitedBy(TextPoint startPoint, TextPoint endPoint, char[] delimiters)
    {
        if ((startPoint != null) && (endPoint != null) && (delimiters != null))
        {
            int nCount = 0;
            int nChars = (endPoint.AbsoluteCharOffset - startPoint.AbsoluteCharOffset);
            EditPoint ep = startPoint.CreateEditPoint();
            if (ep != null)
            {
                while (nCount < nChars)
                {
                    String s = ep.GetText(1);
                    if (s != null)
                    {
                        char ch = s.ToCharArray()[0];
                        int j;
                        int len = delimiters.Length;
                        for (j = 0; j < len; ++j)
                        {
                            if (ch == delimiters[j])
                            {
                                return startPoint.CreateEditPoint().GetText(nCount);
                            }
                        }
                        ++nCount;
                        ep.CharRight(1);
                    }
                }
                return startPoint.CreateEditPoint().GetText(nChars);
            }
        }

        return null;
    }

    /// <summary>
    /// Returns all document text from the first character up to textPoint. One edit point is moved
    /// to the start of the document, and the second stays at the point to mark the end.
    /// </summary>
    internal static String getSourceTextUptoPoint(TextPoint textPoint)
    {
        if (textPoint != null)
        {
            EditPoint ep = textPoint.CreateEditPoint();
            EditPoint ep2 = textPoint.CreateEditPoint();
            ep.StartOfDocument();
            return ep.GetText(ep2);
        }
        return null;

    }

    /// <summary>
    /// Rewrites every '/' as '\' and copies every other character unchanged, one output character
    /// per input character. "src/a.cs" becomes "src\a.cs". Null gives null.
    /// </summary>
    internal static String normalizePathName(String path)
    {
        if (path == null)
        {
            return null;
        }

        char[] str = path.ToCharArray();
        int nIn = path.Length;
        char[] str2 = new char[nIn << 1];

        int nOut = 0;
        for (int i = 0; i < nIn; ++i)
        {
            char ch = str[i];
            if (ch == '/')
            {
                str2[nOut++] = '\\';
            }
            else
            {
                str2[nOut++] = ch;
            }
        }

        return new String(str2, 0, nOut);
    }

    /// <summary>
    /// Returns the text after the last separator, and a backslash takes precedence. The last '/' is
    /// used only when the path has no backslash at all. "dir/sub/a.cs" gives "a.cs", a path with no
    /// separator is returned whole, and a trailing separator gives "".
    /// </summary>
    internal static String getFileNameFromFullPath(String path)
    {
        if(path == null)
        {
            return null;
        }
        String fileName;
        int j;
        int i = path.LastIndexOf('\\');
        j = path.LastIndexOf('/');
        if (i == -1)
        {
            if(j == -1)
            {
                fileName = path;
            }
            else
            {
                fileName = path.Substring(j + 1);
            }
            
        }
        else
        {
             fileName = path.Substring(i + 1);
        }
        
        return fileName;


    }
    /// <summary>
    /// Increments the shared CGlobalUtil.s_tagCounter before formatting, so a counter at 4 yields
    /// "X5". Successive calls in one domain therefore get increasing numbers.
    /// </summary>
    internal static String getNewTag()
    {
        ++CGlobalUtil.s_tagCounter;
        return "X" + Convert.ToString(CGlobalUtil.s_tagCounter);
    }
    internal static String removeNonAsciiChars(String s)
    {
        if (s == null)
        {
            return null;
        }

        int i;
        int nIn = s.Length;
        int nOut = 0;
        char[] str = new char[nIn];
        for (i = 0; i < nIn; ++i)
        {
            char ch = s[i];
            if (ch <= 126)
            {
                str[nOut++] = ch;
            }
        }

        return new String(str, 0, nOut);

    }
    internal static String removeCommentDelimiters(string input)
    {
        if (input == null)
        {
            return null;
        }

        string comment;
        string useful = "";
        string retBuf = null;

        List<String> lstComments = extractComments(input, ref retBuf);
        if(lstComments != null)
        {
            bool fFirstTime = true;
            foreach(String s in lstComments)
            {
                if(s!=null && s.Length > 0)
                {
                    if(fFirstTime == true)
                    {
                        comment = s;
                    }
                    else
                    {
                        comment = "\n" + s;
                    }
                    useful += comment;
                }
                fFirstTime = false;
            }

         }
      
        return useful;
    }
    /// <summary>
    /// Convenience overload that discards the non-comment text.
    /// </summary>
    internal static List<String> extractComments(string input)
    {
        string retBuf = null;
        return extractComments(input, ref retBuf);
    }

    internal static List<String> extractComments(string input, ref string nonCommentText)
    {
        if (input == null)
        {
            nonCommentText = null;
            return null;
        }
        int i, j, k;
        int len = input.Length;
        List<String> lstComments = new List<String>();
        nonCommentText = "";


        
        for (i = 0; i < len; /* increments are peforms inside loop!*/)
        {
            j = input.IndexOf('/', i);

            // When there is no further slash, or the slash is the last character, the rest is
            // plain text and the scan ends.
            if (j == -1 || j == len - 1)
            {
                nonCommentText += " " + input.Substring(i);
                break;
            }
            char ch = input[j + 1];
            if (ch == '/')
            {
                k = input.IndexOf('\n', j + 2);
                if (k == -1)
                {
                    k = len;    // the comment runs to the end of the text
                }
                string comment = input.Substring(j + 2, k - j - 2);
                lstComments.Add(comment);
                nonCommentText += " " + input.Substring(i, j-i);
                // i moves past the newline, so that newline appears in neither output. When k was
                // len, i passes the end and the loop stops.
                i = k + 1;
            }
            else if (ch == '*')
            {
                k = input.IndexOf("*/", j + 2);
                if (k == -1)
                {
                    nonCommentText += " " + input.Substring(i);
                    break;
                }
                string comment = input.Substring(j + 2, k - j - 2);
                lstComments.Add(comment);
                nonCommentText += " " + input.Substring(i, j - i);
                i = k + 2;
            }
            else
            {
                // A slash that starts no comment, as in "a/b", copies through the slash and the
                // character after it. Scanning then resumes after that character.
                nonCommentText += " " + input.Substring(i, j-i+2);
                i = j + 2;
            }
        }

        return lstComments;
    }

    /// <summary>
    /// Strips the decorative '*' that begins lines of a block comment. On each line, if the first
    /// '*' has only whitespace before it, everything up to and including that '*' is dropped;
    /// otherwise the line is kept whole. Newlines are kept. Example: " * text\n*x\n a*b" becomes "
    /// text\nx\n a*b". Only one '*' is removed per line, so "** x" becomes "* x".
    /// </summary>
    internal static String removeCommentDecorators(String input)
    {
        if (input == null)
        {
            return null;
        }

        int i = 0;
        int len = input.Length;
        int j;
        int k;
        int p;
        string output;
        string oBuf = "";

        while (i < len)
        {
            j = input.IndexOf('\n', i);
            if (j == -1)
            {
                k = input.IndexOf('*', i);
            }
            else
            {
                // The search for '*' stops at the current line's newline, so a '*' on a later line
                // is never taken as this line's decorator.
                k = input.IndexOf('*', i, j - i);
            }

            if (k != -1)
            {
                if (k == i || input.Substring(i, k-i).Trim().Length == 0)
                {
                    p = k + 1;
                }
                else
                {
                    p = i;
                }
            }
            else
            {
                p = i;                  // no '*' found, take all
            }

            if (j == -1)
            {
                output = input.Substring(p);
            }
            else
            {
                output = input.Substring(p, j - p + 1);
            }

            if (output != null && output.Length > 0)
            {
                oBuf += output;
            }

            if (j == -1)
            {
                // end of comment text; potentially there's no "\n" in last substring, but
                // that doesn't matter.
                break;
            }

            i = j + 1;   // skip over newline character.
        }

        return (oBuf);
    }


    /// <summary>
    /// Converts ticks to whole milliseconds by integer division, truncating. With 10,000 ticks per
    /// millisecond, 15,999 ticks give 1.
    /// </summary>
    internal static long getMilliSeconds(TimeSpan timeSpan)
    {
        return timeSpan.Ticks / TimeSpan.TicksPerMillisecond;
    }

    /// <summary>
    /// Renames the project item when its name differs from the file name of actualFileName, using a
    /// case-sensitive comparison, so a difference in case alone also renames. It then saves the
    /// containing project to containingProjectFile. A null item does nothing.
    /// </summary>
    internal static void fixProjectItemNameMismatch(ProjectItem item, string actualFileName, String containingProjectFile)
    {
        if (item != null)
        {
            String fn = Path.GetFileName(actualFileName);
            String name = item.Name;
            if (!fn.Equals(name))
            {
                item.Name = fn;
                if (item.ContainingProject != null)
                {
                    item.ContainingProject.Save(containingProjectFile);
                }
            }
        }
    }

    /// <summary>
    /// Returns a declaration header without attributes. The code model's header part is tried
    /// first. If that part is not implemented for the element, the full text is used instead, with
    /// leading attribute sections stripped and the text cut before the first '{'. Any other
    /// exception is printed and null is returned.
    /// </summary>
    internal static String getElementHeaderWithOutAttribs(CodeElement codeElement)
    {
        try
        {
            TextPoint start = codeElement.GetStartPoint(vsCMPart.vsCMPartHeader);
            TextPoint end = codeElement.GetEndPoint(vsCMPart.vsCMPartHeader);
            String text = getSourceText(start, end);
            return text;
        }
        catch (System.NotImplementedException)
        {
            String s = getSourceText(codeElement);
            s = removeAttributes(s);
            s = truncateAtChar(s, '{');
            return s;
        }
        catch (System.Exception e)
        {
            System.Console.WriteLine(e);
        }
        return null;
    }
    /// <summary>
    /// The constraint tests compare the literal constraint text with no trimming, so " class" does
    /// not match. A null constraint throws. Results are marshaled as one-byte booleans.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsReferenceTypeConstraint(string constraint)
    {
        return constraint.CompareTo("class") == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNonNullableValueTypeConstraint(string constraint)
    {
        return constraint.CompareTo("struct") == 0;
    }

    /// <summary>
    /// The regex is unanchored, so any text that contains "new()", with optional whitespace as in
    /// "new ( )", matches. A new Regex is built on every call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsConstructorConstraint(string constraint)
    {
        System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex(@"\s*new\s*\(\s*\)\s*");
        return rgx.Match(constraint).Success;
    }


    /// <summary>
    /// True when container encloses nested at any depth, found by walking the DeclaringType chain
    /// outward. A type is not contained in itself, and a type that is not nested gives false.
    /// Example: for A.B.C, container A or A.B gives true, while C gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isContainedIn(Type nested, Type container)
    {
        if (nested.IsNested)
        {
            do
            {
                if (nested.DeclaringType.Equals(container))
                {
                    return true;
                }
                nested = nested.DeclaringType;
            }
            while (nested.IsNested);
        }
        return false;
    }

    /// <summary>
    /// Compares the types that declare the two generic parameters. The result is true only when the
    /// nested parameter's declaring type lies strictly inside the container parameter's declaring
    /// type. Two parameters declared by the same type give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isTypeParameterDeclaredInContainer(Type containerTypeParameter, Type nestedTypeParameter)
    {
        Type container = containerTypeParameter.DeclaringType;
        return Module1.isContainedIn(nestedTypeParameter.DeclaringType, container);

    }
    /// <summary>
    /// AssemblyResolve handler. It first returns an assembly already loaded in this domain whose
    /// full name equals the requested name. Otherwise it loads the assembly by name. A load failure
    /// prints the message and returns null, leaving the bind failure to the runtime.
    /// </summary>
    internal static Assembly ASMResolveEventHandler(object sender, ResolveEventArgs args)
    {
        // Check the currently loaded assemblies first!.

        Assembly[] currentAssemblies = AppDomain.CurrentDomain.GetAssemblies();
        for (int i = 0; i < currentAssemblies.Length; ++i)
        {
            Assembly a = currentAssemblies[i];
            // Full names must match exactly, so a request that differs only in version or culture
            // falls through to Assembly.Load.
            if (a.FullName.Equals(args.Name))
            {
                return a;
            }
        }

        // The unexpected has happened! Try to load the referenced assembly.
        Assembly assembly = null;
        try
        {
            // The handler unsubscribes itself around Assembly.Load so that a failed load raising
            // AssemblyResolve again cannot re-enter it. The finally block resubscribes it on every
            // path.
            AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(Module1.ASMResolveEventHandler);

            assembly = Assembly.Load(args.Name);
        }
        catch (Exception e)
        {
            assembly = null;
            System.Console.WriteLine(e.Message);
        }
        finally
        {
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(Module1.ASMResolveEventHandler);
        }

        return assembly;
    }

    /// <summary>
    /// Creates a new AppDomain on every call. Its application base is this assembly's directory and
    /// its private bin path is the current domain's base directory. Callers unload the domain in
    /// their finally blocks.
    /// </summary>
    internal static AppDomain createWorkerAppDomain()
    {
        // subscribed once, however many worker domains are made
        AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(Module1.ASMResolveEventHandler);
        AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(Module1.ASMResolveEventHandler);

        String applicationName = "com.ibm.xtools.dotnet.common.importer.domain";
        AppDomainSetup domaininfo = new AppDomainSetup();
        domaininfo.ApplicationBase = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        domaininfo.PrivateBinPath = AppDomain.CurrentDomain.BaseDirectory;
        domaininfo.ApplicationName = applicationName;
        AppDomain importDomain = AppDomain.CreateDomain(applicationName, null, domaininfo);
        return importDomain;
    }

    /// <summary>
    /// Imports one source file and returns 1 when the importer reports true, or 0 otherwise or on
    /// any exception. After COM and the message filter are set up, a SourceFileImporter is created
    /// in a worker domain and run. On every path the finally block releases the Java chars, unloads
    /// the worker domain, revokes the filter and uninitializes COM, in that order.
    /// </summary>
    internal static unsafe byte Java_com_ibm_xtools_viz_dotnet_common_manager_CSharpImporter_importSourceFile(
         JNIEnv_* env, _jobject* _jobject, _jstring* projectNameJ, _jstring* sourceFileNameJ, _jstring* outputFileNameJ,
         byte populateMethodBodyJ, byte populateAllCompositeTypeMembersJ,
         byte retainNamespaceStructureJ)
    {
        // This entry point uses MessageFilter.Register and Revoke, while the others call
        // CoRegisterMessageFilter directly.
        CoInitialize(null);
        MessageFilter.Register();
        AppDomain workerAppDomain = null;
        ushort* sourceFileName;
        ushort* projectName;
        ushort* outputFileName;


        sourceFileName = getStringChars(env, sourceFileNameJ, 0);
        projectName = getStringChars(env, projectNameJ, 0);
        outputFileName = getStringChars(env, outputFileNameJ, 0);

        try
        {
            bool populateMethodBody = (populateMethodBodyJ != 0);
            bool populateAllCompositeTypeMembers = (populateAllCompositeTypeMembersJ != 0);
            bool retainNamespaceStructure = (retainNamespaceStructureJ != 0);
            string project = new String((char*)projectName);
            string sourceFile = new String((char*)sourceFileName);
            string outputFile = new String((char*)outputFileName);
            workerAppDomain = createWorkerAppDomain();
            String cName = Assembly.GetExecutingAssembly().FullName;
            bool partFile = false;
            if (workerAppDomain != null)
            {
                object[] objs = new Object[1];
                // The ProgID is passed as the constructor argument because static fields such as
                // GlobalObject.vsProgID belong to each AppDomain. The worker domain does not see
                // the value set in this one.
                objs[0] = getVSProgID();
                // The importer is created in the worker domain by assembly and type name with the
                // default binding flags. The domain is unloaded once the import returns.
                SourceFileImporter importer = (SourceFileImporter)workerAppDomain.CreateInstanceAndUnwrap(cName, typeof(SourceFileImporter).FullName, false, BindingFlags.Default, null, objs, null, null, null);
                if (importer != null)
                {
                    partFile = importer.importSourceFile(project, sourceFile, outputFile, populateMethodBody, populateAllCompositeTypeMembers, retainNamespaceStructure);
                }
            }
            return (byte)(partFile ? 1 : 0);
        }
        catch (Exception)
        {
            return 0;
        }
        finally
        {
            releaseStringChars(env, projectNameJ, projectName);
            releaseStringChars(env, sourceFileNameJ, sourceFileName);
            releaseStringChars(env, outputFileNameJ, outputFileName);
            if (workerAppDomain != null)
            {
                AppDomain.Unload(workerAppDomain);
            }
            MessageFilter.Revoke();
            CoUninitialize();
        }


    }


    /// <summary>
    /// Tags a source file and returns 1 only when SourceFileTagger reports success; an exception
    /// leaves the result at 0. fullNamesJ holds ';'-separated names. Empty entries from adjacent or
    /// trailing ';' stay in the list passed on.
    /// </summary>
    internal static unsafe byte Java_com_ibm_xtools_viz_dotnet_common_util_CSharpFileTaggerUtil_tagSourceFile(JNIEnv_* env, _jobject* _jobject, _jstring* projectNameJ, _jstring* sourceFileNameJ,
     _jstring* tagJ, _jstring* fullNamesJ)
    {
        CoInitialize(null);
        MessageFilter filter = new MessageFilter();
        IOleMessageFilter oldFilter = null;
        // The HRESULT of registering the filter here, and of unregistering it in finally, is
        // written to the console.
        int retVal = CoRegisterMessageFilter(filter, ref oldFilter);

        System.Console.WriteLine(retVal);
        bool success = false;
        try
        {
            ushort* projectName;
            ushort*  sourceFileName;
            ushort* tag;
        
            projectName = getStringChars(env, projectNameJ,0);
            sourceFileName = getStringChars(env, sourceFileNameJ, 0);
            tag = getStringChars(env, tagJ,0);
            ushort* fullNamesChars = getStringChars(env, fullNamesJ,0);
            string fullNames = new String((char*)fullNamesChars);
            string[] comp = fullNames.Split(new char[] { ';' });
            List<String> lstNames = new List<String>();
            foreach(string s in comp)
            {
                if(s != null)
                {
                    lstNames.Add(s);
                }
            }

            SourceFileTagger fileTagger = new SourceFileTagger();
            string pn = new String((char*)projectName);
            string sf = new String((char*)sourceFileName);
            string t = new String((char*)tag);
            success = fileTagger.tagSourceFile(pn, sf, t, lstNames);
            releaseStringChars(env, projectNameJ, projectName);
            releaseStringChars(env, sourceFileNameJ, sourceFileName);
            releaseStringChars(env, tagJ, tag);
            releaseStringChars(env, fullNamesJ, fullNamesChars);

            fileTagger = null;
        }
        catch (Exception)
        {
        }
        finally
        {
            oldFilter = null;
            // Registering null removes the filter that was installed on entry.
            retVal = CoRegisterMessageFilter(null, ref oldFilter);
            System.Console.WriteLine(retVal);
            CoUninitialize();
        }

        return (byte)(success ? 1 : 0);

    }

    //returns the full name of the active solution if any; returns null if no solution is open
    //or if VS is not active!
    internal static unsafe _jstring* Java_com_ibm_xtools_viz_dotnet_common_manager_CSharpImporter_getActiveSolution(JNIEnv_* env, _jobject* _jobject)
    {
        // Returns the open solution's full path as a Java string. It returns null when Visual
        // Studio is not reachable, no solution is open, the name is empty, or an exception is
        // thrown.
        CoInitialize(null);
        MessageFilter filter = new MessageFilter();
        IOleMessageFilter oldFilter = null;
        int retVal = CoRegisterMessageFilter(filter, ref oldFilter);
        System.Console.WriteLine(retVal);
        try
        {
            DTE dte = Module1.getActiveDTE();
            if (dte != null)
            {
                Solution sln = dte.Solution;
                if (sln != null)
                {
                    string s1 = sln.FullName;
                    int sourceLen = s1.Length;
                    if (s1 != null && s1.CompareTo("") != 0)
                    {
                        // NewString copies the characters into a new Java string, so the unmanaged
                        // UTF-16 buffer is freed right away. The length passed is the managed
                        // string's length in UTF-16 units.
                        IntPtr chars = Marshal.StringToHGlobalUni(s1);
                        _jstring* result = newString(env, (ushort*)chars.ToPointer(), sourceLen);
                        Marshal.FreeHGlobal(chars);
                        return result;
                    }
                }
            }
            return null;
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            Console.WriteLine(ex.StackTrace);
            return null;
        }
        finally
        {
            oldFilter = null;
            retVal = CoRegisterMessageFilter(null, ref oldFilter);
            System.Console.WriteLine(retVal);
            CoUninitialize();
        }

    }

    /// <summary>
    /// Appends the C# projects found under a solution folder to the caller's list, descending
    /// depth-first into nested solution folders. Items without a SubProject, and projects of other
    /// kinds, are skipped.
    /// </summary>
    internal static void getProjectsFromSolutionFolder(Project p, ref List<Project> projects)
    {
        foreach (ProjectItem item in p.ProjectItems)
        {
            Project project = item.SubProject;
            if (project != null)
            {
                if (project.Kind == SolutionFolderKind.SOLUTION_FOLDER_KIND)
                {
                    getProjectsFromSolutionFolder(project, ref projects);
                }
                else
                {
                    if (project.Kind == PrjKind.prjKindCSharpProject)
                    {
                        projects.Add(project);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the solution's C# projects in solution order, including those in solution folders at
    /// any depth, each placed where its folder is met. Other project kinds are left out, so every
    /// lookup built on this list sees only C# projects.
    /// </summary>
    internal static List<Project> getProjects(Solution solution)
    {
        List<Project> projects = new List<Project>();
        foreach (Project p in solution.Projects)
        {
            if (p.Kind == SolutionFolderKind.SOLUTION_FOLDER_KIND)
            {
                getProjectsFromSolutionFolder(p, ref projects);
            }
            else if (p.Kind == PrjKind.prjKindCSharpProject)
            {
                projects.Add(p);
            }
        }
        return projects;
    }

    /// <summary>
    /// Returns the first C# project whose Name equals projectName exactly, case included. It
    /// returns null when Visual Studio is not reachable, no project matches, or any exception is
    /// thrown.
    /// </summary>
    internal static Project getProject(string projectName)
    {
        try
        {
            DTE dte = Module1.getActiveDTE();
            if (dte == null)
            {
                System.Console.WriteLine("recieved NULL");
                return null;
            }
            foreach(Project p in Module1.getProjects(dte.Solution))
            {
                if(p.Name.Equals(projectName))
                {
                    return p;
                }
            }
        }
        catch (Exception) { }
        return null;
    }

    /// <summary>
    /// Removes each ';'-separated file from the named project, then saves the project file. Empty
    /// entries are skipped and files that are not found are ignored. A failure on one file is
    /// printed without stopping the others.
    /// </summary>
    internal static unsafe void Java_com_ibm_xtools_viz_dotnet_common_manager_CSharpImporter_deleteProjectFiles(JNIEnv_* env, _jobject* _jobject, _jstring* projectNameJ, _jstring* filesJ)
    {
        CoInitialize(null);
        MessageFilter filter = new MessageFilter();
        IOleMessageFilter oldFilter = null;
        int retVal = CoRegisterMessageFilter(filter, ref oldFilter);
        System.Console.WriteLine(retVal);
        try
        {
            String s;
            ushort* projectName = getStringChars(env, projectNameJ, 0x0);
            ushort* files = getStringChars(env, filesJ, 0x0);
            string p = new String((char*)projectName);
            String filesToBeDeleted = new String((char*)files);
            char[] separator = new char[1];
            separator[0] = ';';
            string[] filesA = filesToBeDeleted.Split(separator);
            for (int i = 0; i < filesA.Length; ++i)
            {
                String fN = filesA[i];
                if (fN != "")
                {
                    try
                    {
                        FileCodeModel fcm = Module1.locateSourceFile(p, fN);
                        if (fcm != null)
                        {
                            // The code model's Parent is the project item for the file. Remove
                            // takes that item out of the project.
                            fcm.Parent.Remove();
                        }
                    }
                    catch (Exception exc)
                    {
                        Console.WriteLine(exc.Message);
                    }
                }
            }
            try
            {
                Project project = Module1.getProject(p);
                // The save path is FullPath with FileName appended directly; no separator is
                // inserted between them.
                s = (string)project.Properties.Item("FullPath").Value;
                s += (string)project.Properties.Item("FileName").Value;
                project.Save(s);
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
            }
            releaseStringChars(env, projectNameJ, projectName);
            releaseStringChars(env, filesJ, files);

        }
        catch (Exception exc)
        {
            Console.WriteLine(exc.Message);
            Console.WriteLine(exc.StackTrace);
        }
        finally
        {
            oldFilter = null;
            retVal = CoRegisterMessageFilter(null, ref oldFilter);
            System.Console.WriteLine(retVal);
            CoUninitialize();
        }
    }

    //returns the closed files separated by ';'; returns null if VS is not active
    internal static unsafe _jstring* Java_com_ibm_xtools_viz_dotnet_common_manager_CSharpImporter_closeOpenedFilesInVS(JNIEnv_* env, _jobject* _jobject, _jstring* projectNameJ, _jstring* changedFilesJ)
    {
        // Closes, without saving, every open document whose full name appears in the ';'-separated
        // changed-files list. It returns the names it closed, each followed by ';'. The result is
        // "" when nothing matches, and null when Visual Studio is not reachable or an exception
        // escapes.
        CoInitialize(null);
        MessageFilter filter = new MessageFilter();
        IOleMessageFilter oldFilter = null;
        int retVal = CoRegisterMessageFilter(filter, ref oldFilter);
        System.Console.WriteLine(retVal);
        try
        {
            DTE dte = Module1.getActiveDTE();
            if (dte == null)
            {
                return null;
            }

            String retBuf = "";
            ushort* projectName = getStringChars(env, projectNameJ, 0x0);
            ushort* changedFiles = getStringChars(env, changedFilesJ, 0x0);
            string p = new String((char*)projectName);
            String changedFilesString = new String((char*)changedFiles);


            Project project = Module1.getProject(p);
            if (project != null)
            {
                string fn = (string)project.Properties.Item("FullPath").Value;
                fn += (string)project.Properties.Item("FileName").Value;
            }
            char[] separator = new char[1];
            separator[0] = ';';
            string[] filesA = changedFilesString.Split(separator);


            // Sorting allows each open document to be found by binary search with the same default
            // comparer. A match needs the exact full name.
            Array.Sort(filesA);

            foreach (Document doc in dte.Documents)
            {
                try
                {
                    string fullName = doc.FullName;
                    if (Array.BinarySearch(filesA, fullName) >= 0)
                    {
                        retBuf += fullName;
                        retBuf += ";";
                        // The name is appended before Close runs, so a document whose close throws
                        // is still listed. Its exception is printed and the loop continues.
                        doc.Close(vsSaveChanges.vsSaveChangesNo);

                    }
                }
                catch (Exception exc)
                {
                    Console.WriteLine(exc.Message);
                }
            }

            releaseStringChars(env, projectNameJ, projectName);
            releaseStringChars(env, changedFilesJ, changedFiles);

            int i = retBuf.Length;
            IntPtr chars = Marshal.StringToHGlobalUni(retBuf);
            _jstring* result = newString(env, (ushort*)chars.ToPointer(), i);
            Marshal.FreeHGlobal(chars);
            return result;
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            Console.WriteLine(e.StackTrace);
            return null;
        }
        finally
        {
            // This entry point removes the filter through MessageFilter.Revoke rather than by
            // registering null.
            MessageFilter.Revoke();
            CoUninitialize();
        }
    }

    /// <summary>
    /// Returns a project's references as one string, with each entry followed by
    /// SourceFileImporter.separator. It returns null when the project is missing, its Object is not
    /// a VSProject, or the helper throws. The worker domain, if one was created, is unloaded in
    /// finally.
    /// </summary>
    internal static unsafe _jstring* Java_com_ibm_xtools_viz_dotnet_common_manager_DotnetProjectUpdater_getReferences(JNIEnv_* env, _jclass* _jclass, _jstring* projectJ, byte recurse)
    {
        CoInitialize(null);
        MessageFilter filter = new MessageFilter();
        IOleMessageFilter oldFilter = null;
        int retVal = CoRegisterMessageFilter(filter, ref oldFilter);
        System.Console.WriteLine(retVal);
        AppDomain workerAppDomain = null;
        object[] objs = null;
        try
        {
            ushort* projName = getStringChars(env, projectJ, 0x0);
            Project project = Module1.getProject(new string((char*)projName));
            ImporterHelper.ReferenceHelper helper = null;
            
            if (project != null)
            {
                
                // If Object is not a VSProject, the cast throws, the outer catch handles it, and
                // null is returned.
                VSProject vsProject = (VSProject)project.Object;

                if (vsProject != null)
                {
                    workerAppDomain = Module1.createWorkerAppDomain();
                    String cName = Assembly.GetExecutingAssembly().FullName;
                    // The helper is created in the worker domain, with the ProgID as its
                    // constructor argument, only when recurse is exactly 1. Any other nonzero
                    // value still asks getReferences to recurse, but the helper runs in this
                    // domain.
                    if(workerAppDomain != null && recurse == 1)
                    {
                        objs = new Object[1];
                        objs[0] = getVSProgID();
                        helper = (ImporterHelper.ReferenceHelper)workerAppDomain.CreateInstanceAndUnwrap(cName, typeof(ImporterHelper.ReferenceHelper).FullName, false, BindingFlags.Default, null, objs, null, null, null);
                    }
                    else
                    {
                        helper = new ImporterHelper.ReferenceHelper();
                    }

                    try
                    {
                        bool rec = (recurse != 0);
                      
                        List<String> refs = helper.getReferences(vsProject, rec);
                        String refFiles = "";
                        foreach (string s in refs)
                        {
                            refFiles += s;
                            refFiles += SourceFileImporter.separator;

                        }
                        int p = refFiles.Length;
                        IntPtr chars = Marshal.StringToHGlobalUni(refFiles);
                        _jstring* result = newString(env, (ushort*)chars.ToPointer(), p);
                        Marshal.FreeHGlobal(chars);
               
                        releaseStringChars(env, projectJ, projName);
                        return result;

                    }
                    catch (Exception)
                    {
                        
                    }
                }
            }
            releaseStringChars(env, projectJ, projName);
            return null;

        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            Console.WriteLine(e.StackTrace);
            return null;
        }
        finally
        {
            if (workerAppDomain != null)
            {
                AppDomain.Unload(workerAppDomain);
            }
            oldFilter = null;
            retVal = CoRegisterMessageFilter(null, ref oldFilter);
            System.Console.WriteLine(retVal);
            CoUninitialize();
        }
    }

    /// <summary>
    /// Precondition: filePath starts with projectPath, though only its length is used.
    /// "C:\p\src\a.cs" with "C:\p\" becomes "src\a.cs". A filePath shorter than projectPath throws.
    /// </summary>
    internal static void processFilePath(ref String filePath, string projectPath)
    {
        filePath = filePath.Substring(projectPath.Length);
    }

    /// <summary>
    /// Returns the full path of every C# project file, built from the FullPath and FileName
    /// properties, each followed by "\n". It returns null when Visual Studio is not reachable, the
    /// solution has no C# projects, or an exception is thrown.
    /// </summary>
    internal static unsafe _jstring* Java_com_ibm_xtools_viz_dotnet_common_parsers_solutionParser_SolutionParserVSSDK_getProjectsAsString(JNIEnv_* env, _jclass* _jclass)
    {
        CoInitialize(null);
        MessageFilter filter = new MessageFilter();
        IOleMessageFilter oldFilter = null;
        int retVal = CoRegisterMessageFilter(filter, ref oldFilter);
        System.Console.WriteLine(retVal);
        try
        {
            String fn;
            DTE dte = Module1.getActiveDTE();
            if (dte == null)
            {
                return null;
            }
            Solution sln = dte.Solution;
            String fBuf = "";
            foreach (Project p in Module1.getProjects(sln))
            {
                fn = (string)p.Properties.Item("FullPath").Value;
                fn += (string)p.Properties.Item("FileName").Value;
                fBuf += fn;
                fBuf += "\n";
            }
            int nChars = fBuf.Length;
            IntPtr chars = Marshal.StringToHGlobalUni(fBuf);
            _jstring* result = newString(env, (ushort*)chars.ToPointer(), nChars);
            Marshal.FreeHGlobal(chars);
            if (nChars == 0)
            {
                return null;
            }
            return result;

        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            Console.WriteLine(e.StackTrace);
            return null;
        }
        finally
        {
            oldFilter = null;
            retVal = CoRegisterMessageFilter(null, ref oldFilter);
            System.Console.WriteLine(retVal);
            CoUninitialize();
        }
    }

    /// <summary>
    /// Same listing as getProjectsAsString, but with project names instead of file paths.
    /// </summary>
    internal static unsafe _jstring* Java_com_ibm_xtools_viz_dotnet_common_parsers_solutionParser_SolutionParserVSSDK_getProjectNamesAsString(JNIEnv_* env, _jclass* _jclass)
    {
        CoInitialize(null);
        MessageFilter filter = new MessageFilter();
        IOleMessageFilter oldFilter = null;
        int retVal = CoRegisterMessageFilter(filter, ref oldFilter);
        System.Console.WriteLine(retVal);
        try
        {
            String fn;
            DTE dte = Module1.getActiveDTE();
            if (dte == null)
            {
                return null;
            }
            Solution sln = dte.Solution;
            String fBuf = "";
            foreach (Project p in Module1.getProjects(sln))
            {
                fn = p.Name;
                fBuf += fn;
                fBuf += "\n";
            }
            int nChars = fBuf.Length;
            IntPtr chars = Marshal.StringToHGlobalUni(fBuf);
            _jstring* result = newString(env, (ushort*)chars.ToPointer(), nChars);
            Marshal.FreeHGlobal(chars);
            if (nChars == 0)
            {
                return null;
            }
            return result;

        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            Console.WriteLine(e.StackTrace);
            return null;
        }
        finally
        {
            oldFilter = null;
            retVal = CoRegisterMessageFilter(null, ref oldFilter);
            System.Console.WriteLine(retVal);
            CoUninitialize();
        }
    }

    /// <summary>
    /// Returns the full names of all open documents with unsaved changes, from any project, each
    /// followed by ';'. It returns null when there are none, Visual Studio is not reachable, or an
    /// exception is thrown.
    /// </summary>
    internal static unsafe _jstring* Java_com_ibm_xtools_viz_dotnet_common_manager_CSharpImporter_getOpenedAndDirtyFiles(JNIEnv_* env, _jobject* _jobject, _jstring* projectName)
    {
        CoInitialize(null);
        MessageFilter filter = new MessageFilter();
        IOleMessageFilter oldFilter = null;
        int retVal = CoRegisterMessageFilter(filter, ref oldFilter);
        System.Console.WriteLine(retVal);
        try
        {
            DTE dte = Module1.getActiveDTE();
            if (dte == null)
            {
                return null;
            }
            Documents docs = dte.Documents;
            String retBuf = "";
            foreach (Document doc in docs)
            {
                // Saved is false for a document that has been edited since it was last saved.
                if (!doc.Saved)
                {
                    retBuf += doc.FullName;
                    retBuf += ";";
                }
            }
            int nChars = retBuf.Length;
            if (nChars == 0)
            {
                return null;
            }
            IntPtr chars = Marshal.StringToHGlobalUni(retBuf);
            _jstring* result = newString(env, (ushort*)chars.ToPointer(), nChars);
            Marshal.FreeHGlobal(chars);
            return result;
        }
        catch (Exception)
        {
        }
        finally
        {
            oldFilter = null;
            retVal = CoRegisterMessageFilter(null, ref oldFilter);
            System.Console.WriteLine(retVal);
            CoUninitialize();
        }
        return null;
    }

    // metod to restore VS IDE if it is minimized
    internal static unsafe void Java_com_ibm_xtools_viz_dotnet_common_manager_CSharpImporter_restoreVSIDE(JNIEnv_* env, _jobject* _jobject)
    {
        CoInitialize(null);
        MessageFilter filter = new MessageFilter();
        IOleMessageFilter oldFilter = null;
        int retVal = CoRegisterMessageFilter(filter, ref oldFilter);
        System.Console.WriteLine(retVal);
        try
        {
            DTE dte = Module1.getActiveDTE();
            if (dte == null)
            {
                return;
            }
            // Setting the state to normal restores a minimized main window. There is no catch, so
            // an exception reaches the caller after the finally block has run.
            dte.MainWindow.WindowState = vsWindowState.vsWindowStateNormal;
        }
        finally
        {
            oldFilter = null;
            retVal = CoRegisterMessageFilter(null, ref oldFilter);
            System.Console.WriteLine(retVal);
            CoUninitialize();
        }
    }


		
    // The following methods return the active DTE for the Visual Studio version being used.

    internal static DTE getActiveDTE()
    {
        DTE dte = null;

        try
        {
            dte = (DTE)Marshal.GetActiveObject(GlobalObject.vsProgID);
        }
        catch (COMException)
        {

        }
        catch (NotImplementedException)
        {
            try
            {
                dte = (DTE)Activator.GetObject(typeof(DTE), "ipc://" + GlobalObject.vsProgID + "/DTE");
                // Activator.GetObject only builds a proxy, so reading Version forces a real call.
                // An unreachable endpoint then throws RemotingException here, and null is
                // returned.
                string version = dte.Version;
            }
            catch (System.Runtime.Remoting.RemotingException)
            {
                dte = null;
            }
        }

        return dte;
    }

    /// <summary>
    /// Selects the ProgID from an IDE label: only the one string compared here gives the 9.0
    /// ProgID, and any other value gives the 8.0 one. A null label throws.
    /// </summary>
    internal static void setProgID(String vsIDE)
    {
        GlobalObject.vsProgID = (vsIDE.CompareTo("2008") == 0) ?
             "VisualStudio.DTE.9.0" : "VisualStudio.DTE.8.0";
    }
    internal static String getVSProgID()
    {
        return GlobalObject.vsProgID;
    }

    /// <summary>
    /// Stores a complete ProgID as given, with no check. getActiveDTE and the worker-domain setups
    /// read it from here.
    /// </summary>
    internal static void setVSProgID(String progID)
    {
        GlobalObject.vsProgID = progID;
    }

    /// <summary>
    /// Returns 1 when a running Visual Studio can be reached with the current ProgID, and 0
    /// otherwise. Unlike the other entry points, it neither calls CoInitialize nor installs a
    /// message filter.
    /// </summary>
    internal static unsafe byte Java_com_ibm_xtools_viz_dotnet_common_parsers_solutionParser_SolutionParserVSSDK_isVSIDEActive(JNIEnv_* env, _jclass* _jclass)
    {

        if (Module1.getActiveDTE() == null)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }

}
