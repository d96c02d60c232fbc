using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Xunit;

public class AssemblyImportTests
{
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
        string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xmi");
        try
        {
            JavaHost.Program.Call("importAssembly", LibraryPath, output, "1");
            XmlDocument doc = Load(File.ReadAllText(output));
            Assert.Equal("CSharpImporterCPP", doc.DocumentElement.GetAttribute("name"));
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
        string xml = JavaHost.Program.Call("importAssembly", typeof(System.Xml.Linq.XElement).Assembly.Location, "1");
        XmlDocument doc = Load(xml);
        XmlElement linq = (XmlElement)doc.SelectSingleNode("//*[@fullyQualifiedName='System.Xml.Linq']");
        Assert.Equal("Linq", linq.GetAttribute("name"));
        Assert.Equal("System.Xml", ((XmlElement)linq.ParentNode).GetAttribute("fullyQualifiedName"));
        Assert.NotNull(linq.SelectSingleNode("*[@name='XElement']"));
        HashSet<string> tags = new HashSet<string>();
        foreach (XmlAttribute id in doc.SelectNodes("//@*[local-name()='id']"))
        {
            Assert.True(tags.Add(id.Value), "tag twice: " + id.Value);
        }
    }
}
