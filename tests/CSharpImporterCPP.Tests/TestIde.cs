using System;
using System.IO;

// The Visual Studio stand-in, started in this process on a fresh copy of data/Solution, serving the library's
// default progID; Dispose stops it and deletes the copy.
public sealed class TestIde : IDisposable
{
    private readonly VisualStudio.DevEnv devEnv;

    // files (relative to Root) are opened as documents, as devenv opens files named on its command line
    public TestIde(params string[] open)
    {
        // A fresh directory per instance, so tests never see each other's edits.
        Root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "TestIde" + Guid.NewGuid().ToString("N"));
        // The data is read from beside the test assembly.
        Copy(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(TestIde).Assembly.Location), "data", "Solution"), Root);
        Solution = Path("Tests.sln");
        // Files to open are passed as full paths.
        devEnv = VisualStudio.DevEnv.Start(Solution, "VisualStudio.DTE.8.0", Array.ConvertAll(open, Path));
    }

    public string Root { get; }
    public string Solution { get; }
    public EnvDTE.DTE Dte { get { return devEnv.Dte; } }

    public string Path(string relative)
    {
        // Backslashes become '/' before combining, and GetFullPath normalises the result.
        return System.IO.Path.GetFullPath(System.IO.Path.Combine(Root, relative.Replace('\\', '/')));
    }

    // a path as VS reports it and the jobs take it (Windows form)
    public string VsPath(string relative)
    {
        return Path(relative).Replace('/', '\\');
    }

    public void Dispose()
    {
        devEnv.Stop();
        Directory.Delete(Root, true);
    }

    private static void Copy(string from, string to)
    {
        Directory.CreateDirectory(to);
        // The target is always new, so File.Copy never meets an existing file.
        foreach (string file in Directory.GetFiles(from))
        {
            File.Copy(file, System.IO.Path.Combine(to, System.IO.Path.GetFileName(file)));
        }
        foreach (string dir in Directory.GetDirectories(from))
        {
            Copy(dir, System.IO.Path.Combine(to, System.IO.Path.GetFileName(dir)));
        }
    }
}
