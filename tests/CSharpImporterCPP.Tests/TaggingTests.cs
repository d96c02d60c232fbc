/*
 * Each test starts a fresh TestIde, drives the jobs through Call, then reads the comments back
 * through the code model with Comments and compares one joined string. Comments and Comment are
 * the only helpers, and each test reads the comments only after its jobs have run.
 */
using System.Collections.Generic;
using EnvDTE;
using Xunit;
using static JavaHost.Program;

// tagSourceFile and getOpenedAndDirtyFiles through the JNI functions, against the stand-in serving
// data/Solution; the comments are read back through the code model. ProjA/Tagged.cs holds an element of each kind.
public class TaggingTests
{
    private const string File = "ProjA/Tagged.cs";
    /// <summary>
    /// Full names are separated by ";", and a method's parameter types are separated by "|". total
    /// is left out, so it stays untagged.
    /// </summary>
    private const string Named = "ProjA.Tags.Host;ProjA.Tags.Host.count;ProjA.Tags.Host.Run(System.String|System.Int32[]);"
        + "ProjA.Tags.Host.Name;ProjA.Tags.Host.this(System.Int32);ProjA.Tags.Host.Done;ProjA.Tags.Host.Inner;"
        + "ProjA.Tags.Host.Mode;ProjA.Tags.Host.Step(System.Int32)";

    // "name=comment" for the class and each of its members, in text order
    private static string Comments(TestIde ide)
    {
        foreach (Project project in ide.Dte.Solution.Projects)
        {
            foreach (ProjectItem item in project.ProjectItems)
            {
                if (item.Name == "Tagged.cs")
                {
                    // The cast assumes the namespace ProjA.Tags holds a class Host. If either is
                    // missing, this line throws rather than returning.
                    CodeClass host = (CodeClass)((CodeNamespace)item.FileCodeModel.CodeElements.Item("ProjA.Tags")).Members.Item("Host");
                    List<string> list = new List<string> { "Host=" + host.Comment };
                    foreach (CodeElement member in host.Members)
                    {
                        // Overloads keep the same Name, so Run appears twice, in text order.
                        list.Add(member.Name + "=" + Comment(member));
                    }
                    return string.Join(";", list);
                }
            }
        }
        // Null here makes the comparing asserts fail instead of throwing.
        return null;
    }

    private static string Comment(CodeElement element)
    {
        switch (element)
        {
            case CodeFunction function: return function.Comment;
            case CodeProperty property: return property.Comment;
            case CodeVariable variable: return variable.Comment;
            case EnvDTE80.CodeEvent codeEvent: return codeEvent.Comment;
            // Any element that is not a function, property, variable or event must be a CodeType,
            // or the cast throws.
            default: return ((CodeType)element).Comment;
        }
    }

    [Fact]
    public void TagSourceFileTagsTheNamedElementsAndLeavesTheFileUnsavedUntilClosed()
    {
        using (TestIde ide = new TestIde())
        {
            Assert.Null(Call("getOpenedAndDirtyFiles", "ProjA"));
            // "1" comes back for a file that belongs to ProjA.
            Assert.Equal("1", Call("tagSourceFile", "ProjA", ide.VsPath(File), "X7", Named));
            // Host's existing comment "kept" gets X7 on a new line. Only the Run overload matching
            // the given signature is tagged.
            Assert.Equal("Host=kept\r\nX7;count=X7;total=;Run=;Run=X7;Name=X7;this=X7;Done=X7;Inner=X7;Mode=X7;Step=X7", Comments(ide));
            Assert.Equal(ide.VsPath(File) + ";", Call("getOpenedAndDirtyFiles", "ProjA"));
            // The edit lives only in the open document, so the file on disk is unchanged.
            Assert.DoesNotContain("X7", System.IO.File.ReadAllText(ide.Path(File)));

            Call("closeOpenedFilesInVS", "ProjA", ide.VsPath(File));
            Assert.Null(Call("getOpenedAndDirtyFiles", "ProjA"));
            // After closing, no X7 is read back, so the edits were not saved.
            Assert.StartsWith("Host=kept;count=;", Comments(ide));
        }
    }

    [Fact]
    public void ASecondTagGoesBesideTheFirstTheSameTagOnceAndAFileOutsideTheProjectAnswersZero()
    {
        using (TestIde ide = new TestIde())
        {
            Call("tagSourceFile", "ProjA", ide.VsPath(File), "X7", "ProjA.Tags.Host");
            Call("tagSourceFile", "ProjA", ide.VsPath(File), "X8", "ProjA.Tags.Host");
            Call("tagSourceFile", "ProjA", ide.VsPath(File), "X8", "ProjA.Tags.Host");
            // X8 goes on its own line after X7, and repeating X8 adds nothing.
            Assert.StartsWith("Host=kept\r\nX7\r\nX8;count=;", Comments(ide));
            Assert.Equal("0", Call("tagSourceFile", "ProjA", ide.VsPath("ProjB/D.cs"), "X9", "ProjB.D"));
        }
    }

    // Step and Run are both named plainly: Run's signature is Run's alone
    [Fact]
    public void ASignatureTagsOnlyTheElementsOfItsOwnName()
    {
        using (TestIde ide = new TestIde())
        {
            Call("tagSourceFile", "ProjA", ide.VsPath(File), "X7", "ProjA.Tags.Host.Step;ProjA.Tags.Host.Run;ProjA.Tags.Host.Run(System.Int32)");
            // The plain names Step and Run tag nothing. Run(System.Int32) picks the first Run.
            Assert.EndsWith(";Run=X7;Run=;Name=;this=;Done=;Inner=;Mode=;Step=", Comments(ide));
        }
    }
}
