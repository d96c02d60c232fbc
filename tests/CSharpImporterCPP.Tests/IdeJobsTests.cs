using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;
using static JavaHost.Program;

// The jobs that run through the IDE (without the code model), against the stand-in serving data/Solution:
// ProjA (A.cs, Sub\B.cs, Sub\C.cs, and the files of the tagging and import tests) and, in the solution folder Libs, ProjB (references System, System.Xml,
// an unresolved HintPath and the project ProjA).
public class IdeJobsTests
{
    private static readonly string Framework = Path.GetDirectoryName(typeof(object).Assembly.Location);

    [Fact]
    public void GetActiveSolutionAnswersTheSolutionAndIsVSIDEActiveIsOne()
    {
        using (TestIde ide = new TestIde())
        {
            // Answers about files come in VS's Windows form, hence VsPath; ide.Path is only used
            // to read files on disk.
            Assert.Equal(ide.VsPath("Tests.sln"), Call("getActiveSolution"));
            Assert.Equal("1", Call("isVSIDEActive"));
        }
    }

    [Fact]
    public void ProjectsInSolutionFoldersAreListedToo()
    {
        using (TestIde ide = new TestIde())
        {
            // Every entry, the last one too, ends with "\n". ProjB is listed even though it sits
            // in the solution folder Libs.
            Assert.Equal(ide.VsPath("ProjA/ProjA.csproj") + "\n" + ide.VsPath("ProjB/ProjB.csproj") + "\n", Call("getProjectsAsString"));
            Assert.Equal("ProjA\nProjB\n", Call("getProjectNamesAsString"));
        }
    }

    [Fact]
    public void RestoreVSIDEPutsTheMainWindowBackToNormal()
    {
        using (TestIde ide = new TestIde())
        {
            Assert.Null(Call("restoreVSIDE"));
            Assert.Equal(EnvDTE.vsWindowState.vsWindowStateNormal, ide.Dte.MainWindow.WindowState);
        }
    }

    [Fact]
    public void CloseOpenedFilesInVSClosesOnlyTheOpenOnesNamed()
    {
        using (TestIde ide = new TestIde("ProjA/A.cs", "ProjA/Sub/B.cs"))
        {
            // Only open files are closed and answered, each followed by ';'. D.cs was never
            // opened, so it is left out.
            Assert.Equal(ide.VsPath("ProjA/Sub/B.cs") + ";", Call("closeOpenedFilesInVS", "ProjA", ide.VsPath("ProjA/Sub/B.cs") + ";" + ide.VsPath("ProjB/D.cs")));
            Assert.Equal(new[] { ide.VsPath("ProjA/A.cs") }, ide.Dte.Documents.Cast<EnvDTE.Document>().Select(d => d.FullName).ToArray());
            // the project is not needed to close a file
            Assert.Equal(ide.VsPath("ProjA/A.cs") + ";", Call("closeOpenedFilesInVS", "NoSuchProject", ide.VsPath("ProjA/A.cs")));
        }
    }

    [Fact]
    public void DeleteProjectFilesTakesAFileInAProjectFolderOutOfTheProjectFile()
    {
        using (TestIde ide = new TestIde())
        {
            // Only the project file changes: B.cs's entry goes, its sibling C.cs stays, and B.cs
            // stays on disk.
            Call("deleteProjectFiles", "ProjA", ide.VsPath("ProjA/Sub/B.cs"));
            string project = File.ReadAllText(ide.Path("ProjA/ProjA.csproj"));
            Assert.DoesNotContain("Sub\\B.cs", project);
            Assert.Contains("Sub\\C.cs", project);
            Assert.True(File.Exists(ide.Path("ProjA/Sub/B.cs")));
        }
    }

    [Fact]
    public void GetReferencesListsTheResolvedReferencesAndNullForAProjectNotInTheSolution()
    {
        using (TestIde ide = new TestIde())
        {
            // "0" means no recursion. The unresolved HintPath gives no entry. ProjA.dll is listed
            // by its output path although it is never built.
            Assert.Equal(Path.Combine(Framework, "System.dll") + ";" + Path.Combine(Framework, "System.Xml.dll") + ";" + ide.Path("ProjA/bin/Debug/ProjA.dll") + ";",
                Call("getReferences", "ProjB", "0"));
            // An unknown project gives null, not an empty string.
            Assert.Null(Call("getReferences", "NoSuchProject", "0"));
        }
    }

    // each call makes a worker domain; the library's assembly resolver stays subscribed once, also after a load it
    // could not resolve
    [Fact]
    public void GetReferencesLeavesOneResolveHandlerThatOutlivesAFailedLoad()
    {
        using (TestIde ide = new TestIde())
        {
            Call("getReferences", "ProjB", "0");
            Call("getReferences", "ProjB", "0");
            Assert.Equal(1, ResolveHandlers());
            // The failed load runs the handlers; the library's handler must neither unsubscribe
            // itself nor add another.
            Assert.Throws<FileNotFoundException>(() => Assembly.Load("NoSuchAssembly"));
            Assert.Equal(1, ResolveHandlers());
        }
    }

    // Mono keeps the AppDomain.AssemblyResolve handlers in a field of that name
    private static int ResolveHandlers()
    {
        Delegate handlers = (Delegate)typeof(AppDomain).GetField("AssemblyResolve", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppDomain.CurrentDomain);
        // Only the library's handler is counted, so handlers added by the test runner don't change
        // the number.
        return handlers == null ? 0 : handlers.GetInvocationList().Count(d => d.Method.Name == "ASMResolveEventHandler");
    }

    [Fact]
    public void GetReferencesWithRecurseListsWhatTheReferencesReference()
    {
        using (TestIde ide = new TestIde())
        {
            // "1" adds what the referenced assemblies reference in turn.
            string[] refs = Call("getReferences", "ProjB", "1").Split(';');
            // System.Configuration: referenced by System.Xml, not by the project; ProjA.dll isn't built: kept as it is
            Assert.Contains(refs, r => r.EndsWith("\\System.Configuration.dll"));
            Assert.Contains(ide.Path("ProjA/bin/Debug/ProjA.dll"), refs);
        }
    }

    [Fact]
    public void ReferenceHelperWalksIntoReferencedProjects()
    {
        // The map has one line "name=path" per reference, with no newline after the last. The
        // expected order is the whole lines sorted ordinally, so System.Xml= comes before System=
        // because '.' sorts before '='. Helper, the unresolved HintPath, has an empty path.
        using (TestIde ide = new TestIde())
        {
            // System.Data is ProjA's
            Assert.Equal("Helper=\nProjA=" + ide.Path("ProjA/bin/Debug/ProjA.dll") + "\nSystem.Data=" + Path.Combine(Framework, "System.Data.dll")
                + "\nSystem.Xml=" + Path.Combine(Framework, "System.Xml.dll") + "\nSystem=" + Path.Combine(Framework, "System.dll"),
                Call("getProjectRefMap", "2005", "ProjB"));
            // a seed not in the solution: every project's references (System.Xml is ProjB's, the second project's)
            Assert.Contains("System.Xml=", Call("getProjectRefMap", "2005", "NoSuchProject"));
            // The answer is the name of the project that ProjB references.
            Assert.Equal("ProjA", Call("getProjectReference", "ProjB"));
            // The answer is the loaded assembly's full name.
            Assert.StartsWith("System.Xml, Version=", Call("loadInProjectRefDomain", "ProjB", "System.Xml"));
            Assert.Null(Call("loadInProjectRefDomain", "NoSuchProject", "System.Xml"));
        }
    }
}
