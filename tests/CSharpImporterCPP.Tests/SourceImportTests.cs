/*
 * Runs importSourceFile on files of the test solution and reads the XMI it writes with LINQ to
 * XML. Import builds the call and returns the parsed output, or null when no file was written.
 * Named finds an element by its name attribute, and Of reads an attribute, mapping "type" to
 * xsi:type. The tests first check the declarations of Shapes.cs in detail and then how each flag
 * changes the output. They then check the answer: "1" for Shapes.cs, which holds a partial class,
 * and "0" for A.cs and for a file outside the project. Last comes how keywords and comments in
 * A.cs are read.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using static JavaHost.Program;

// importSourceFile through the JNI function, against the stand-in serving data/Solution: ProjA/Import/Shapes.cs
// holds a declaration of each kind (a partial class among them), ProjA/A.cs no partial type; ProjB/D.cs is not in ProjA.
public class SourceImportTests
{
    /// <summary>
    /// xsi:type carries each element's model class, as in "model:Field".
    /// </summary>
    private static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

    // flags: populateMethodBody, populateAllCompositeTypeMembers, retainNamespaceStructure, as "0"/"1"
    private static XDocument Import(TestIde ide, string file, string flags, out string answer)
    {
        // A GUID name in the solution folder gives each import its own output, so a test that
        // imports several times reads only its latest result.
        string output = ide.Path(Guid.NewGuid().ToString("N") + ".xmi");
        // The project is always ProjA, and each character of flags is passed as its own argument
        // in the order listed above.
        answer = Call("importSourceFile", "ProjA", ide.VsPath(file), output, flags.Substring(0, 1), flags.Substring(1, 1), flags.Substring(2, 1));
        // No file means the importer wrote nothing, as for a file outside the project.
        return File.Exists(output) ? XDocument.Load(output) : null;
    }

    private static XElement Named(XContainer root, string name)
    {
        // First takes the earliest match in document order and throws when there is none, so a
        // missing element fails the test at once.
        return root.Descendants().First(e => (string)e.Attribute("name") == name);
    }

    private static string Of(XElement e, string attribute)
    {
        // Only "type" is namespaced; any other attribute is read without a namespace, and a
        // missing one gives null.
        return attribute == "type" ? (string)e.Attribute(Xsi + "type") : (string)e.Attribute(attribute);
    }

    [Fact]
    public void ImportsEachDeclarationKindWithItsNameKindModifiersAndTypes()
    {
        using (TestIde ide = new TestIde())
        {
            string answer;
            XDocument doc = Import(ide, "ProjA/Import/Shapes.cs", "111", out answer);
            Assert.Equal("1", answer);
            XElement unit = doc.Root;
            Assert.Equal("Shapes.cs", Of(unit, "name"));
            // lastTimestamp is the source file's last write time in UTC as Unix milliseconds.
            Assert.Equal(new DateTimeOffset(File.GetLastWriteTimeUtc(ide.Path("ProjA/Import/Shapes.cs"))).ToUnixTimeMilliseconds().ToString(), Of(unit, "lastTimestamp"));
            // The last using directive is the one that carries the alias.
            Assert.Equal("Coll", Of(unit.Elements("usingDirectives").Last(), "alias"));
            Assert.Contains("[assembly: CLSCompliant(true)]", unit.Element("globalAttributeSections").Value);
            XElement ns = unit.Element("compilationUnitMembers");
            Assert.Equal("ProjA.Import", Of(ns, "fullyQualifiedName"));
            // name, xsi:type, modifiers (Modifiers: PUBLIC 512, PROTECTED 2048, PRIVATE 1024, INTERNAL 4096,
            // STATIC 64, VIRTUAL 128, READONLY 16, ABSTRACT 1)
            string[] rows =
            {
                "Kind EnumDeclaration 512", "Changed DelegateDeclaration 512", "Shape CompositeTypeDeclaration 513",
                "Sides Field 512", "grid Field 2064", "OnChanged Event 512", "Moved Event 512", "Size Property 512",
                "this Indexer 512", "Make Method 513", "CompareTo Method 640", "Point CompositeTypeDeclaration 4096",
                "IDrawable CompositeTypeDeclaration 1024",
            };
            // Each row splits on spaces into name, model class and modifier sum. The sum adds the
            // flags listed above, for example Shape 513 = PUBLIC 512 + ABSTRACT 1, grid 2064 =
            // PROTECTED 2048 + READONLY 16, and CompareTo 640 = PUBLIC 512 + VIRTUAL 128.
            foreach (string row in rows)
            {
                string[] v = row.Split(' ');
                XElement e = Named(ns, v[0]);
                // Both values are joined into one string so that a failure shows them together.
                Assert.Equal("model:" + v[1] + " " + v[2], Of(e, "type") + " " + Of(e, "modifiers"));
            }
            XElement shape = Named(ns, "Shape");
            // Kind, partial flag, fully qualified name and startLine are checked as one string.
            Assert.Equal("CLASS true ProjA.Import.Shape 13", Of(shape, "kind") + " " + Of(shape, "partial") + " " + Of(shape, "fullyQualifiedName") + " " + Of(shape, "startLine"));
            Assert.Contains("Base of shapes.", shape.Element("documentation").Value);
            Assert.Contains("a kind of shape", Named(ns, "Kind").Element("documentation").Value);
            Assert.Equal("STRUCT INTERFACE", Of(Named(ns, "Point"), "kind") + " " + Of(Named(ns, "IDrawable"), "kind"));
            // Literal values stay as source text: Round's is 1, and Square's is the expression
            // Round << 1, unevaluated. The enum's base type appears as basicDataType BYTE.
            Assert.Equal("BYTE|1|Round << 1", Of(Named(ns, "Kind").Element("baseType"), "basicDataType") + "|" + Of(Named(ns, "Round"), "value") + "|" + Of(Named(ns, "Square"), "value"));
            XElement t = shape.Element("typeParameters");
            // T carries both a new() constraint and a class primary constraint.
            Assert.Equal("T true true", Of(t, "name") + " " + Of(t, "constructorConstraint") + " " + Of(t.Element("primaryConstraint"), "class"));
            // user types: resolved in the project (kind, file) or not
            XElement baseClass = shape.Element("inheritance").Element("baseClass");
            // A base class found in the project is fully resolved and points at its file in VS
            // path form.
            Assert.Equal("CLASS false " + ide.VsPath("ProjA/A.cs"), Of(baseClass, "kind") + " " + Of(baseClass, "notFullyResolved") + " " + Of(baseClass, "filePath"));
            XElement grid = Named(ns, "grid").Element("type").Element("componentType");
            // The namespaces attribute holds ProjA and Sub separated by a space, and the type name
            // itself is the single segment B.
            Assert.Equal("ProjA Sub|B", Of(grid.Element("name"), "namespaces") + "|" + Of(grid.Descendants("typeNameSegments").Single(), "identifier"));
            // B is in the project folder Sub
            Assert.Equal("false " + ide.VsPath("ProjA/Sub/B.cs"), Of(grid, "notFullyResolved") + " " + Of(grid, "filePath"));
            XElement cells = Named(ns, "cells").Element("type");
            // cells is a two-dimensional array of int.
            Assert.Equal("model:ArrayType 2 INT", Of(cells, "type") + " " + Of(cells, "numberOfDimensions") + " " + Of(cells.Element("componentType"), "basicDataType"));
            XElement make = Named(ns, "Make");
            // Make's return type refers to the type parameter T by its xmi:id instead of naming
            // it.
            Assert.Equal(Of(t, "{http://www.omg.org/XMI}id"), Of(make.Element("returnType"), "typeParameter"));
            // thing is an out parameter whose type could not be fully resolved, and rest is a
            // params array.
            Assert.Equal("OUT true PARAMS", Of(Named(make, "thing"), "paramModifier") + " " + Of(Named(make, "thing").Element("type"), "notFullyResolved") + " " + Of(Named(make, "rest"), "paramModifier"));
            Assert.Equal("REF INT", Of(Named(ns, "count"), "paramModifier") + " " + Of(Named(ns, "count").Element("type"), "basicDataType"));
            // members
            Assert.Equal("true 4", Of(Named(ns, "Sides"), "constant") + " " + Named(ns, "Sides").Element("initializer").Value);
            // OnChanged has no accessors written out, while Moved does.
            Assert.Equal("false true", Of(Named(ns, "OnChanged"), "hasAccessor") + " " + Of(Named(ns, "Moved"), "hasAccessor"));
            // Size is an auto property whose setter is private.
            Assert.Equal("true PRIVATE", Of(Named(ns, "Size"), "auto") + " " + Of(Named(ns, "Size").Element("setAccessor"), "visibility"));
            // Single fails unless Shape has exactly one constructor; its base() initializer is
            // kept as text.
            Assert.Equal("base()", shape.Elements("typeMembers").Single(e => Of(e, "type") == "model:Constructor").Element("initializer").Value);
            Assert.Single(shape.Elements("typeMembers"), e => Of(e, "type") == "model:Destructor");
            // The operators are compared after sorting, so declaration order does not matter: one
            // is an explicit conversion, and the other is a unary operator.
            Assert.Equal(new[] { "false false true", "true true false" }, shape.Elements("typeMembers").Where(e => Of(e, "type") == "model:Operator")
                .Select(e => Of(e, "conversion") + " " + Of(e, "explicit") + " " + Of(e, "unary")).OrderBy(s => s));
            // With populateMethodBody on, the body keeps its statements as text.
            Assert.Contains("return Size - 1;", Named(ns, "CompareTo").Element("body").Value);
        }
    }

    [Fact]
    public void EachFlagChangesTheOutputAsSaid()
    {
        using (TestIde ide = new TestIde())
        {
            string answer;
            // With bodies off, methods are still imported, but no body or codeBlock element
            // appears anywhere.
            XDocument noBodies = Import(ide, "ProjA/Import/Shapes.cs", "011", out answer);
            Assert.NotNull(Named(noBodies.Root, "CompareTo"));
            Assert.Empty(noBodies.Descendants().Where(e => e.Name == "body" || e.Name == "codeBlock"));

            // With all members off, the unit is marked incomplete and Shape keeps only its nested
            // types.
            XDocument typesOnly = Import(ide, "ProjA/Import/Shapes.cs", "101", out answer);
            Assert.Equal("false", Of(typesOnly.Root, "complete"));
            Assert.Equal(new[] { "IDrawable", "Point" }, Named(typesOnly.Root, "Shape").Elements("typeMembers").Select(e => Of(e, "name")).OrderBy(s => s));

            // With namespace structure off, no namespace element is written, and the top-level
            // types sit directly under the root with full names, in declaration order.
            XDocument flat = Import(ide, "ProjA/Import/Shapes.cs", "110", out answer);
            Assert.Empty(flat.Descendants().Where(e => Of(e, "type") == "model:NamespaceDeclaration"));
            Assert.Equal(new[] { "ProjA.Import.Kind", "ProjA.Import.Changed", "ProjA.Import.Shape" }, flat.Root.Elements("compilationUnitMembers").Select(e => Of(e, "fullyQualifiedName")));
        }
    }

    [Fact]
    public void AnswersZeroForAFileWithoutPartialTypeAndWritesNothingForAFileOutsideTheProject()
    {
        using (TestIde ide = new TestIde())
        {
            string answer;
            // A.cs holds no partial type, so the answer is 0 even though the import is written.
            XDocument doc = Import(ide, "ProjA/A.cs", "111", out answer);
            Assert.Equal("0", answer);
            Assert.Equal("false", Of(Named(doc.Root, "A"), "partial"));
            // D.cs is not in ProjA, so no output file is written and the answer is 0.
            Assert.Null(Import(ide, "ProjB/D.cs", "111", out answer));
            Assert.Equal("0", answer);
        }
    }

    // ProjA/A.cs: a return type and a property body that hold a keyword, a property named This, a comment that
    // begins with "//" once its delimiter is gone, and a commented enum literal
    [Fact]
    public void KeywordsCountAsWholeWordsAndEachCommentReachesTheDocumentation()
    {
        using (TestIde ide = new TestIde())
        {
            string answer;
            XDocument doc = Import(ide, "ProjA/A.cs", "111", out answer);
            // A value of 512 alone (PUBLIC) shows that neither a keyword inside Next's return type
            // or body nor the name This was counted as a modifier.
            Assert.Equal("512 512", Of(Named(doc.Root, "Next"), "modifiers") + " " + Of(Named(doc.Root, "This"), "modifiers"));
            Assert.Contains("the first class", Named(doc.Root, "A").Element("documentation").Value);
            // The ?. turns a missing documentation element into null, which fails Contains instead
            // of throwing.
            Assert.Contains("the lowest", Named(doc.Root, "Low").Element("documentation")?.Value);
        }
    }
}
