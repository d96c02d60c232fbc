/*
 * Tests the assembly importer in two ways: through the JNI entry point JavaHost.Program.Call, and
 * by calling AssemblyImporter directly. Each XMI result is parsed with XmlDocument and checked by
 * XPath. An import is written to a file when an output path is given and is returned as a string
 * when none is. The last test runs both kinds of import on one importer. Inputs are the library's
 * own assembly, System.Xml.Linq, and an assembly compiled on the spot with Roslyn. Files and
 * folders the tests create are removed in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Xunit;

public class AssemblyImportTests
{
    /// <summary>
    /// The importer's own assembly serves as a known input, and its namespaces and members are
    /// checked by name below.
    /// </summary>
    private static readonly string LibraryPath = typeof(assemblyimporter.AssemblyImporter).Assembly.Location;

    private static XmlDocument Load(string xml)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(xml);
        return doc;
    }

    [Fact]
    public void ImportsAnAssemblyToAFile()
    {
        // A fresh GUID name keeps runs from reading each other's output.
        string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xmi");
        try
        {
            JavaHost.Program.Call("importAssembly", LibraryPath, output, "1");
            XmlDocument doc = Load(File.ReadAllText(output));
            Assert.Equal("CSharpImporterCPP", doc.DocumentElement.GetAttribute("name"));
            // The cast gives null when no node matches, so the next assertion reports a missing
            // namespace instead of throwing.
            XmlElement ns = (XmlElement)doc.SelectSingleNode("//*[@fullyQualifiedName='ImporterHelper']");
            Assert.NotNull(ns);
            Assert.NotNull(ns.SelectSingleNode("*[@name='ReferenceHelper']"));
            Assert.NotNull(doc.SelectSingleNode("//*[@name='getProjectRefMap']"));
        }
        finally
        {
            File.Delete(output);
        }
    }

    [Fact]
    public void ImportsAnAssemblyAsAStringWithNestedNamespacesAndUniqueTags()
    {
        // System.Xml.Linq supplies a namespace two levels deep, System.Xml.Linq under System.Xml,
        // to test nesting.
        string xml = JavaHost.Program.Call("importAssembly", typeof(System.Xml.Linq.XElement).Assembly.Location, "1");
        XmlDocument doc = Load(xml);
        XmlElement linq = (XmlElement)doc.SelectSingleNode("//*[@fullyQualifiedName='System.Xml.Linq']");
        Assert.Equal("Linq", linq.GetAttribute("name"));
        Assert.Equal("System.Xml", ((XmlElement)linq.ParentNode).GetAttribute("fullyQualifiedName"));
        Assert.NotNull(linq.SelectSingleNode("*[@name='XElement']"));
        HashSet<string> tags = new HashSet<string>();
        // Every attribute whose local name is id is collected, whatever its prefix; HashSet.Add
        // returns false for a value seen before, which fails the test and names the repeated tag.
        foreach (XmlAttribute id in doc.SelectNodes("//@*[local-name()='id']"))
        {
            Assert.True(tags.Add(id.Value), "tag twice: " + id.Value);
        }
    }

    [Fact]
    public void AnImportToAFileThatFailsThrows()
    {
        // The folder is never created, so both a missing input and an output under it must fail.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        assemblyimporter.AssemblyImporter importer = new assemblyimporter.AssemblyImporter();
        // ThrowsAny also accepts subclasses such as FileNotFoundException and
        // DirectoryNotFoundException.
        Assert.ThrowsAny<IOException>(() => importer.importAssembly(Path.Combine(dir, "None.dll"), Path.Combine(Path.GetTempPath(), "None.xmi"), true));
        Assert.ThrowsAny<IOException>(() => importer.importAssembly(LibraryPath, Path.Combine(dir, "Library.xmi"), true));
    }

    // an assembly compiled here, into a folder whose name holds '&', imported twice by one importer: to a file, then
    // as a string
    [Fact]
    public void OneImporterImportsTwiceAndWritesAPathWithAnAmpersandAndTheArgumentsOfEachNestingType()
    {
        // The '&' must be escaped when written into the XMI and come back unchanged when parsed,
        // or the filePath check below fails.
        string dir = Path.Combine(Path.GetTempPath(), "R&D" + Guid.NewGuid().ToString("N"));
        string dll = Path.Combine(dir, "Nested.dll");
        Directory.CreateDirectory(dir);
        try
        {
            string source = "public class Global { } namespace N { public class Outer<T> { public class Inner<U> { } } public class User { public Outer<int>.Inner<string> Field; } }";
            // The assembly references only the core library, so Emit fails if the source needs
            // more; checking Success stops the test before the import.
            Assert.True(CSharpCompilation.Create("Nested", new[] { CSharpSyntaxTree.ParseText(source) }, new[] { MetadataReference.CreateFromFile(typeof(object).Assembly.Location) },
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary)).Emit(dll).Success);
            assemblyimporter.AssemblyImporter importer = new assemblyimporter.AssemblyImporter();
            importer.importAssembly(dll, Path.Combine(dir, "Nested.xmi"), true);
            // This is the dll's last write time in UTC as Unix milliseconds, compared against both
            // imports.
            string lastTimestamp = new DateTimeOffset(File.GetLastWriteTimeUtc(dll)).ToUnixTimeMilliseconds().ToString();
            foreach (XmlDocument doc in new[] { Load(File.ReadAllText(Path.Combine(dir, "Nested.xmi"))), Load(importer.importAssembly(dll, true)) })
            {
                Assert.Equal(dll, doc.DocumentElement.GetAttribute("filePath"));
                Assert.Equal(lastTimestamp, doc.DocumentElement.GetAttribute("lastTimestamp"));
                // Exactly one node each, in the file and in the string, shows that the second
                // import by the same importer carries nothing over from the first.
                Assert.Equal(1, doc.SelectNodes("//*[@fullyQualifiedName='Global']").Count);
                Assert.Equal(1, doc.SelectNodes("//*[@fullyQualifiedName='N.User']").Count);
                XmlNode field = doc.SelectSingleNode("//*[@name='Field']");
                // The ?. turns a missing node into null, which fails the equality instead of
                // throwing; Outer's argument int shows as a basic type, while Inner's string is
                // named by identifier.
                Assert.Equal("INT", field.SelectSingleNode(".//typeNameSegments[@identifier='Outer']/typeArguments/@basicDataType")?.Value);
                Assert.Equal("String", field.SelectSingleNode(".//typeNameSegments[@identifier='Inner']/typeArguments//@identifier")?.Value);
            }
        }
        finally
        {
            // The recursive delete removes the dll, the xmi and the folder even when an assertion
            // failed.
            Directory.Delete(dir, true);
        }
    }
}
