/*
 * Builds the serialized model of one C# source file from the Visual Studio code model (EnvDTE) and
 * writes it as a compilation unit. importSourceFile walks the file's top-level elements and splits
 * them three ways: using directives, assembly-level attributes, and namespace or type
 * declarations. Namespaces are either nested or flattened, types recurse into their members, and
 * every type reference goes through importType, importTypeFromName and importUserDefinedType,
 * which resolve names with the shared SourceParserHelper. Each import method returns a serialized
 * fragment for its caller to collect, and level is the nesting depth of that fragment. The
 * per-call options and partialTypeFound live in fields, the helper's import namespaces build up as
 * directives and namespaces are met, and typeParametersMap is cloned per type or method so type
 * parameters stay in scope only inside their declaration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using EnvDTE;
using EnvDTE80;
using CSharpImporterCPP;

/// <summary>
/// Imports a C# source file of a project, read through the Visual Studio code model, as a TIM compilation unit:
/// the source-file twin of assemblyimporter.AssemblyImporter. The instance works across AppDomains.</summary>
[Serializable]
public partial class SourceFileImporter : MarshalByRefObject
{
    /// <summary>
    /// Re-exposes the Serializer's separator as a static on this class.
    /// </summary>
    public static string separator = Serializer.separator;

    /// <summary>
    /// Per-call option set by importSourceFile; when true, method, constructor and accessor bodies
    /// are read from the source text through getBody, otherwise they are left null.
    /// </summary>
    private bool populateMethodBody;

    /// <summary>
    /// Per-call option; when false, composite types keep only their nested type declarations and
    /// their fields, methods, properties and events are skipped.
    /// </summary>
    private bool populateAllCompositeTypeMembers;

    /// <summary>
    /// Per-call option; when true, namespaces become nested namespace declarations, and when false
    /// their members and using directives are lifted into the compilation unit.
    /// </summary>
    private bool retainNamespaceStructure;

    /// <summary>
    /// Reset at the start of each importSourceFile call and set by importTypeDeclaration when any
    /// class, struct or interface in the file, nested ones included, is partial; it becomes the
    /// call's result.
    /// </summary>
    private bool partialTypeFound;

    /// <summary>
    /// Midnight, 1 January 1970; the file's last-write time is measured from it to give the
    /// lastModified value.
    /// </summary>
    private System.DateTime jan_1_1970_00_00;

    /// <summary>
    /// Builds every serialized fragment; the import methods only gather values and pass them here.
    /// </summary>
    private Serializer serializer;

    /// <summary>
    /// Computes the modifier bit flags and parameter modifiers of code elements.
    /// </summary>
    private ModifiersPopulatorImpl modifiersPopulator;

    /// <summary>
    /// Resolves type names to code-model types; it is initialized with the project for each import
    /// and collects the namespaces in which names are looked up.
    /// </summary>
    private SourceParserHelper sourceParserHelper;

    // maps the System types of the primitive kinds, as an assembly names them
    private assemblyimporter.AssemblyImporter assemblyImporter;

    // the System type of each C# primitive-type keyword
    private static readonly Dictionary<string, string> primitiveKeywords = new Dictionary<string, string> {
        { "bool", "System.Boolean" }, { "byte", "System.Byte" }, { "sbyte", "System.SByte" }, { "char", "System.Char" },
        { "short", "System.Int16" }, { "ushort", "System.UInt16" }, { "int", "System.Int32" }, { "uint", "System.UInt32" },
        { "long", "System.Int64" }, { "ulong", "System.UInt64" }, { "decimal", "System.Decimal" },
        { "float", "System.Single" }, { "double", "System.Double" }, { "void", "System.Void" } };

    /// <summary>
    /// Stores the Visual Studio ProgID in the static GlobalObject field and creates the
    /// collaborators that every import call reuses.
    /// </summary>
    public SourceFileImporter(string vsProgId)
    {
        GlobalObject.vsProgID = vsProgId;
        // DateTime.MinValue is 1 January of year 1, so adding 1969 years gives 1 January 1970,
        // 00:00.
        this.jan_1_1970_00_00 = System.DateTime.MinValue.AddYears(1969);
        this.serializer = new Serializer();
        this.modifiersPopulator = new ModifiersPopulatorImpl();
        this.sourceParserHelper = new SourceParserHelper();
        this.assemblyImporter = new assemblyimporter.AssemblyImporter();
    }

    /// <summary>
    /// Writes the TIM compilation unit of the source file into the output file. Answers true when the file holds a
    /// part of a partial type; false otherwise, or when the file is not found in the project (nothing is written).</summary>
    public bool importSourceFile(string projectName, string sourceFileName, string outputFileName, bool populateMethodBody, bool populateAllCompositeTypeMembers, bool retainNamespaceStructure)
    {
        // Missing arguments give false with nothing written, the same answer as a file that is not
        // found.
        if ((projectName == null) || (sourceFileName == null) || (outputFileName == null))
        {
            return false;
        }
        // The normalized path is used only for the lookup; the name, timestamp and source path
        // written out come from sourceFileName as passed.
        FileCodeModel fileCodeModel = Module1.locateSourceFile(projectName, Module1.normalizePathName(sourceFileName));
        if (fileCodeModel == null)
        {
            return false;
        }
        // The options are copied into fields because the nested import methods read them from
        // there rather than taking them as parameters; the partial flag is cleared so the result
        // reflects this file only.
        this.populateMethodBody = populateMethodBody;
        this.populateAllCompositeTypeMembers = populateAllCompositeTypeMembers;
        this.retainNamespaceStructure = retainNamespaceStructure;
        this.partialTypeFound = false;
        try
        {
            // Must run before any type is resolved; the namespaces added later by using directives
            // and namespace declarations are collected on this helper.
            this.sourceParserHelper.initialize(Module1.getProject(projectName));
            // The compilation unit is at depth 0, so its direct children are imported at level 1.
            int nestingDepth = 0;
            // The compilation unit's tag is taken before any type parameter of the file receives
            // one.
            string tag = Module1.getNewTag();
            // At file level no type parameters are in scope; each type, delegate and method clones
            // this map before adding its own.
            Hashtable typeParametersMap = new Hashtable();
            List<string> usingDirectives = new List<string>();
            List<string> members = new List<string>();
            // Remains null when the file has no global attributes; when one exists, string
            // concatenation treats the null as empty, so the first section starts the string.
            string globalAttributeSections = null;
            // Using directives and attributes are handled here; every other element goes to
            // importNamespaceMemberDeclaration, which ignores kinds other than namespaces and
            // types.
            foreach (CodeElement codeElement in fileCodeModel.CodeElements)
            {
                switch (codeElement.Kind)
                {
                    case vsCMElement.vsCMElementImportStmt:
                        usingDirectives.Add(this.importUsingDirective((CodeImport)codeElement, "usingDirectives", (nestingDepth + 1)));
                        break;
                    case vsCMElement.vsCMElementAttribute:
                        CodeAttribute2 attribute = (CodeAttribute2)codeElement;
                        // Each global attribute becomes its own bracketed section with its target,
                        // such as "[assembly: ...]", and the sections are concatenated with no
                        // separator between them.
                        globalAttributeSections = globalAttributeSections + "[" + attribute.Target + ": " + this.serializer.serializeAttribute(attribute.Name, attribute.Value) + "]";
                        break;
                    default:
                        this.importNamespaceMemberDeclaration(codeElement, "compilationUnitMembers", (nestingDepth + 1), members, usingDirectives, typeParametersMap);
                        break;
                }
            }
            // The name is taken from the full path; the timestamp below also uses the path as
            // given, with backslashes turned into the platform's separator so it can be found
            // where that separator is '/'.
            string name = Module1.getFileNameFromFullPath(sourceFileName);
            System.DateTime lastWrite = File.GetLastWriteTimeUtc(sourceFileName.Replace('\\', Path.DirectorySeparatorChar));
            // The UTC last-write time minus the epoch gives the elapsed span, and its millisecond
            // count is written as a decimal string.
            System.TimeSpan difference = lastWrite.Subtract(this.jan_1_1970_00_00);
            long milliSeconds = Module1.getMilliSeconds(difference);
            string lastModified = milliSeconds.ToString();
            // The file is written only once every element has imported successfully, because all
            // fragments are gathered into lists first.
            this.serializer.serializeCompilationUnit(outputFileName, tag, false, false, null, name, lastModified, sourceFileName, this.populateAllCompositeTypeMembers, usingDirectives, globalAttributeSections, members);
        }
        catch (Exception e)
        {
            // Any failure during the import is logged to the console and gives false, even when a
            // partial type was already seen.
            Console.WriteLine("Exception occurred in importSourceFile(): \n" + e);
            return false;
        }
        // True only when some class, struct or interface in the file was partial.
        return this.partialTypeFound;
    }

    /// <summary>
    /// Dispatches one namespace-level element: namespaces are either nested or flattened, the five
    /// type kinds are imported as type declarations, and any other kind adds nothing to members.
    /// </summary>
    protected void importNamespaceMemberDeclaration(CodeElement codeElement, string referenceName, int level, List<string> members, List<string> usingDirectives, Hashtable typeParametersMap)
    {
        switch (codeElement.Kind)
        {
            case vsCMElement.vsCMElementNamespace:
                CodeNamespace codeNamespace = (CodeNamespace)codeElement;
                string enclosingNamespace = codeNamespace.FullName;
                // Registers the namespace and each enclosing one: for "A.B.C" this adds "A.B.C",
                // then "A.B", then "A".
                while (enclosingNamespace.Length > 0)
                {
                    // names resolve in the namespace and in those enclosing it
                    this.sourceParserHelper.addImportNamespace(enclosingNamespace);
                    // When no dot is left, LastIndexOf gives -1, Math.Max turns it into a length
                    // of 0, and the empty string ends the loop.
                    enclosingNamespace = enclosingNamespace.Substring(0, Math.Max(0, enclosingNamespace.LastIndexOf('.')));
                }
                // The namespaces were registered above in both cases, so name resolution is the
                // same whether or not the structure is kept.
                if (this.retainNamespaceStructure)
                {
                    members.Add(this.importNamespaceDeclaration(codeNamespace, referenceName, level, typeParametersMap));
                }
                else
                {
                    // Flattening: using directives inside the namespace join the caller's list,
                    // and members recurse at the same level and reference name, so nested
                    // namespaces flatten into the compilation unit as well.
                    foreach (CodeElement child in codeNamespace.Children)
                    {
                        if (child.Kind == vsCMElement.vsCMElementImportStmt)
                        {
                            usingDirectives.Add(this.importUsingDirective((CodeImport)child, "usingDirectives", level));
                        }
                        else
                        {
                            this.importNamespaceMemberDeclaration(child, referenceName, level, members, usingDirectives, typeParametersMap);
                        }
                    }
                }
                break;
            case vsCMElement.vsCMElementClass:
            case vsCMElement.vsCMElementStruct:
            case vsCMElement.vsCMElementInterface:
            case vsCMElement.vsCMElementEnum:
            case vsCMElement.vsCMElementDelegate:
                // A null tag is passed, and a null result is dropped rather than added to members.
                string typeSF = this.importTypeDeclaration(codeElement, referenceName, level, null, typeParametersMap);
                if (typeSF != null)
                {
                    members.Add(typeSF);
                }
                break;
        }
    }

    /// <summary>
    /// Builds a nested namespace declaration whose children sit one level deeper under
    /// "namespaceMembers"; a namespace inside it comes back here through
    /// importNamespaceMemberDeclaration, which is only used this way when retainNamespaceStructure
    /// is on.
    /// </summary>
    protected string importNamespaceDeclaration(CodeNamespace codeNamespace, string referenceName, int level, Hashtable typeParametersMap)
    {
        List<string> usingDirectives = new List<string>();
        List<string> namespaceMembers = new List<string>();
        foreach (CodeElement child in codeNamespace.Children)
        {
            if (child.Kind == vsCMElement.vsCMElementImportStmt)
            {
                usingDirectives.Add(this.importUsingDirective((CodeImport)child, "usingDirectives", (level + 1)));
            }
            else
            {
                this.importNamespaceMemberDeclaration(child, "namespaceMembers", (level + 1), namespaceMembers, usingDirectives, typeParametersMap);
            }
        }
        // Positions are 1-based line and column values from the code model, or -1 where they are
        // unknown.
        int[] p = this.getPositions((CodeElement)codeNamespace);
        string documentation = this.getDocumentation(codeNamespace.DocComment, codeNamespace.Comment);
        return this.serializer.serializeNamespaceDeclaration(referenceName, level, null, false, false, p[0], p[1], p[2], p[3], null, documentation, codeNamespace.Name, null, codeNamespace.FullName, usingDirectives, namespaceMembers);
    }

    /// <summary>
    /// Serializes one using directive and, unless it is an alias directive, makes its namespace
    /// available for resolving type names later in the file.
    /// </summary>
    protected string importUsingDirective(CodeImport codeImport, string referenceName, int level)
    {
        string namespaceName = codeImport.Namespace;
        string alias = codeImport.Alias;
        // An empty alias is treated like no alias at all.
        if ((alias != null) && (alias.Length == 0))
        {
            alias = null;
        }
        // Only plain using directives take part in name resolution; alias directives are
        // serialized but are not registered with the helper.
        if (alias == null)
        {
            this.sourceParserHelper.addImportNamespace(namespaceName);
        }
        List<string> namespacesSF = new List<string>();
        // The namespace is split into trimmed, non-empty parts, so "System . Collections" gives
        // the parts "System" and "Collections".
        string[] parts = namespaceName.Split(new char[] { '.' });
        int i = 0;
        for (; (i < parts.Length); i = (i + 1))
        {
            if (parts[i].Trim().Length > 0)
            {
                namespacesSF.Add(parts[i].Trim());
            }
        }
        // The name sits one level below the directive and has no source positions, since it is
        // built from text and not from a code element.
        string nameSF = this.serializer.serializeNamespaceOrTypeName("namespaceOrTypeName", (level + 1), null, false, false, -1, -1, -1, -1, null, null, namespacesSF, null);
        int[] p = this.getPositions((CodeElement)codeImport);
        return this.serializer.serializeUsingDirective(referenceName, level, null, false, false, p[0], p[1], p[2], p[3], null, alias, nameSF);
    }

    /// <summary>
    /// Serializes a class, struct, interface, enum or delegate; null input gives null, and enums
    /// and delegates leave early on their own paths.
    /// </summary>
    protected string importTypeDeclaration(CodeElement codeElement, string referenceName, int level, string tag, Hashtable typeParametersMap)
    {
        if (codeElement == null)
        {
            return null;
        }
        if (codeElement.Kind == vsCMElement.vsCMElementEnum)
        {
            return this.importEnumDeclaration((CodeEnum)codeElement, referenceName, level, tag);
        }
        if (codeElement.Kind == vsCMElement.vsCMElementDelegate)
        {
            return this.importDelegateDeclaration((CodeDelegate)codeElement, referenceName, level, tag, typeParametersMap);
        }
        // From here on the element is a class, struct or interface.
        CodeType codeType = (CodeType)codeElement;
        string name = codeType.Name;
        string compositeTypeKind = this.getTypeKind(codeElement);
        int modifiers = this.modifiersPopulator.getModifiers(codeElement);
        bool partial = this.isPartial(codeElement);
        // A partial part marks the file's result, and its access modifiers are adjusted by the
        // modifiers populator before they are serialized.
        if (partial)
        {
            this.partialTypeFound = true;
            this.modifiersPopulator.normalizeAccessModifiersForPartial(codeElement, ref modifiers);
        }
        // The clone keeps this type's parameters, and those of its nested types, out of sibling
        // declarations, while nested types receive this clone so they can still see the outer
        // parameters.
        Hashtable typeParametersMapT = (Hashtable)typeParametersMap.Clone();
        List<string> typeParametersSF = this.importTypeParameterDeclarations(codeElement, name, "typeParameters", (level + 1), typeParametersMapT);
        string baseClass = null;
        List<string> baseInterfaces = new List<string>();
        CodeElements interfaces;
        // An interface's Bases are its base interfaces; an interface has no base class.
        if (codeElement.Kind == vsCMElement.vsCMElementInterface)
        {
            interfaces = codeType.Bases;
        }
        else
        {
            if (codeElement.Kind == vsCMElement.vsCMElementClass)
            {
                // The first base that is not System.Object becomes the base class, and the null
                // check ignores any later ones; it is placed at level+2 because it sits inside the
                // inheritance element at level+1.
                foreach (CodeElement baseElement in codeType.Bases)
                {
                    if ((baseClass == null) && (baseElement.FullName.Equals("System.Object") == false))
                    {
                        baseClass = this.importTypeFromName(baseElement.FullName, "baseClass", (level + 2), typeParametersMapT);
                    }
                }
                interfaces = ((CodeClass)codeElement).ImplementedInterfaces;
            }
            else
            {
                interfaces = ((CodeStruct)codeElement).ImplementedInterfaces;
            }
        }
        // Implemented or base interfaces become baseInterfaces, and any that give null are
        // dropped.
        foreach (CodeElement anInterface in interfaces)
        {
            string baseInterface = this.importTypeFromName(anInterface.FullName, "baseInterfaces", (level + 2), typeParametersMapT);
            if (baseInterface != null)
            {
                baseInterfaces.Add(baseInterface);
            }
        }
        string inheritance = null;
        // The inheritance element is left out completely when there is neither a base class nor an
        // interface.
        if ((baseClass != null) || (baseInterfaces.Count > 0))
        {
            inheritance = this.serializer.serializeInheritance("inheritance", (level + 1), null, false, false, -1, -1, -1, -1, null, baseClass, baseInterfaces);
        }
        // Tells the member importers that the members belong to an interface, which affects their
        // modifiers and rules out auto-properties.
        bool interfaceMember = (codeElement.Kind == vsCMElement.vsCMElementInterface);
        List<string> definition = new List<string>();
        // Nested types are always imported; other members are imported only when
        // populateAllCompositeTypeMembers is set, and members that give null are skipped.
        foreach (CodeElement member in codeType.Members)
        {
            string memberSF = null;
            switch (member.Kind)
            {
                case vsCMElement.vsCMElementClass:
                case vsCMElement.vsCMElementStruct:
                case vsCMElement.vsCMElementInterface:
                case vsCMElement.vsCMElementEnum:
                case vsCMElement.vsCMElementDelegate:
                    // A nested type recurses with the cloned map, so the enclosing type's
                    // parameters resolve inside it.
                    memberSF = this.importTypeDeclaration(member, "typeMembers", (level + 1), null, typeParametersMapT);
                    break;
                default:
                    if (this.populateAllCompositeTypeMembers)
                    {
                        memberSF = this.importTypeMemberDeclaration(member, "typeMembers", (level + 1), typeParametersMapT, interfaceMember);
                    }
                    break;
            }
            if (memberSF != null)
            {
                definition.Add(memberSF);
            }
        }
        int[] p = this.getPositions(codeElement);
        string documentation = this.getDocumentation(codeType.DocComment, codeType.Comment);
        string attributeSections = this.importAttributeSections(codeType.Attributes);
        // Declarations built from code elements carry their positions, documentation and
        // attributes, while inner type references use -1 positions.
        return this.serializer.serializeCompositeTypeDeclaration(referenceName, level, tag, false, false, p[0], p[1], p[2], p[3], null, documentation, name, attributeSections, codeType.FullName, modifiers, compositeTypeKind, partial, inheritance, typeParametersSF, definition);
    }

    /// <summary>
    /// A delegate is serialized as a declaration that wraps its signature, held as a method under
    /// "representingMethod".
    /// </summary>
    protected string importDelegateDeclaration(CodeDelegate codeDelegate, string referenceName, int level, string tag, Hashtable typeParametersMap)
    {
        string name = codeDelegate.Name;
        int modifiers = this.modifiersPopulator.getDelegateModifiers(codeDelegate);
        Hashtable typeParametersMapD = (Hashtable)typeParametersMap.Clone();
        // Type parameters and parameters sit at level+2 because they belong to the representing
        // method at level+1.
        List<string> typeParametersSF = this.importTypeParameterDeclarations((CodeElement)codeDelegate, name, "typeParameters", (level + 2), typeParametersMapD);
        List<string> paramsSF = this.importParameters(codeDelegate.Parameters, (level + 2), typeParametersMapD);
        string returnTypeSF = this.importType(codeDelegate.Type, "returnType", (level + 2), typeParametersMapD);
        // The representing method carries no positions, documentation or attributes of its own;
        // those go on the delegate declaration, and the same modifiers are passed to both.
        string delegateSF = this.serializer.serializeMethodOrDestructor("Method", "representingMethod", (level + 1), null, false, false, -1, -1, -1, -1, null, null, name, null, modifiers, null, typeParametersSF, paramsSF, returnTypeSF, null, null, false, false, false);
        int[] p = this.getPositions((CodeElement)codeDelegate);
        string documentation = this.getDocumentation(codeDelegate.DocComment, codeDelegate.Comment);
        string attributeSections = this.importAttributeSections(codeDelegate.Attributes);
        return this.serializer.serializeDelegateDeclaration(referenceName, level, tag, false, false, p[0], p[1], p[2], p[3], null, documentation, name, attributeSections, codeDelegate.FullName, modifiers, delegateSF);
    }

    /// <summary>
    /// Serializes an enum with its base type and literals; enums import no type parameters, so the
    /// map is not used.
    /// </summary>
    protected string importEnumDeclaration(CodeEnum codeEnum, string referenceName, int level, string tag)
    {
        int modifiers = this.modifiersPopulator.getEnumModifiers(codeEnum);
        // An enum with no explicit base type gets int.
        string baseTypeName = "int";
        string header = Module1.getElementHeaderWithOutAttribs((CodeElement)codeEnum);
        // The base type is the text after the first colon of the header, so "enum Color : byte"
        // gives "byte", which becomes System.Byte through primitiveKeywords.
        if ((header != null) && (header.IndexOf(':') != -1))
        {
            baseTypeName = header.Substring((header.IndexOf(':') + 1)).Trim();
        }
        // A fresh, empty map is used, so the base type is resolved with no type parameters in
        // scope.
        string pType = this.importTypeFromName(baseTypeName, "baseType", (level + 1), new Hashtable());
        List<string> enumLiterals = new List<string>();
        foreach (CodeElement member in codeEnum.Members)
        {
            // Every enum member is treated as a variable, and its value is its initializer, if it
            // has one.
            CodeVariable literal = (CodeVariable)member;
            string value = null;
            if (literal.InitExpression != null)
            {
                // The initializer text is XML-escaped, so "1 << 2" is stored as "1 &lt;&lt; 2".
                value = System.Security.SecurityElement.Escape(literal.InitExpression.ToString());
            }
            int[] lp = this.getPositions(member);
            string literalDocumentation = this.getDocumentation(literal.DocComment, literal.Comment);
            string enumLitSF = this.serializer.serializeEnumLiteral("enumLiterals", (level + 1), null, false, false, lp[0], lp[1], lp[2], lp[3], null, literalDocumentation, literal.Name, this.importAttributeSections(literal.Attributes), value);
            enumLiterals.Add(enumLitSF);
        }
        int[] p = this.getPositions((CodeElement)codeEnum);
        string documentation = this.getDocumentation(codeEnum.DocComment, codeEnum.Comment);
        string attributeSections = this.importAttributeSections(codeEnum.Attributes);
        return this.serializer.serializeEnumDeclaration(referenceName, level, tag, false, false, p[0], p[1], p[2], p[3], null, documentation, codeEnum.Name, attributeSections, codeEnum.FullName, modifiers, pType, enumLiterals);
    }

    /// <summary>
    /// Imports a field, method, property, indexer or event; any other member kind gives null, which
    /// the caller drops.
    /// </summary>
    protected string importTypeMemberDeclaration(CodeElement typeMember, string referenceName, int level, Hashtable typeParametersMap, bool interfaceMember)
    {
        // Positions are read once here and used for every member kind.
        int[] p = this.getPositions(typeMember);
        switch (typeMember.Kind)
        {
            case vsCMElement.vsCMElementFunction:
                return this.importMethodDeclaration((CodeFunction)typeMember, referenceName, level, typeParametersMap, interfaceMember);
            case vsCMElement.vsCMElementVariable:
                CodeVariable field = (CodeVariable)typeMember;
                bool constant = false;
                // The modifiers populator also reports through constant whether the field is
                // declared const.
                int fieldModifiers = this.modifiersPopulator.getVariableModifiers(field, ref constant);
                string fieldTypeSF = this.importType(field.Type, "type", (level + 1), typeParametersMap);
                string initializer = null;
                if (field.InitExpression != null)
                {
                    initializer = field.InitExpression.ToString();
                }
                return this.serializer.serializeField(referenceName, level, null, false, false, p[0], p[1], p[2], p[3], null, this.getDocumentation(field.DocComment, field.Comment), field.Name, this.importAttributeSections(field.Attributes), fieldModifiers, fieldTypeSF, constant, initializer);
            case vsCMElement.vsCMElementProperty:
                CodeProperty property = (CodeProperty)typeMember;
                int propertyModifiers = this.modifiersPopulator.getPropertyModifiers(property, interfaceMember);
                CodeFunction getter = property.Getter;
                CodeFunction setter = property.Setter;
                // A property without a get or set accessor passes null, and importAccessor then
                // returns null for it.
                string getAccessorSF = this.importAccessor(getter, "getAccessor", (level + 1), "get", property.Access);
                string setAccessorSF = this.importAccessor(setter, "setAccessor", (level + 1), "set", property.Access);
                string propertyDocumentation = this.getDocumentation(property.DocComment, property.Comment);
                string propertyAttributeSections = this.importAttributeSections(property.Attributes);
                // An indexer is a property named "this" in the code model.
                if (property.Name.Equals("this"))
                {
                    // Index parameters come from the getter, or from the setter when there is no
                    // getter; with neither, the null collection gives an empty parameter list.
                    CodeElements indexParameters = null;
                    if (getter != null)
                    {
                        indexParameters = getter.Parameters;
                    }
                    else
                    {
                        if (setter != null)
                        {
                            indexParameters = setter.Parameters;
                        }
                    }
                    List<string> indexParamsSF = this.importParameters(indexParameters, (level + 1), typeParametersMap);
                    string indexerTypeSF = this.importType(property.Type, "returnType", (level + 1), typeParametersMap);
                    return this.serializer.serializeIndexer(referenceName, level, null, false, false, p[0], p[1], p[2], p[3], null, propertyDocumentation, "this", propertyAttributeSections, propertyModifiers, null, null, indexParamsSF, indexerTypeSF, null, null, getAccessorSF, setAccessorSF);
                }
                string propertyTypeSF = this.importType(property.Type, "type", (level + 1), typeParametersMap);
                // Only a non-interface property that is neither abstract nor extern can be an
                // auto-property, and the source-text test then decides.
                bool isAuto = ((interfaceMember == false) && ((propertyModifiers & ((int)Modifiers.ABSTRACT | (int)Modifiers.EXTERN)) == 0) && this.isAutoProperty(typeMember));
                return this.serializer.serializeProperty(referenceName, level, null, false, false, p[0], p[1], p[2], p[3], null, propertyDocumentation, property.Name, propertyAttributeSections, propertyModifiers, propertyTypeSF, getAccessorSF, setAccessorSF, null, isAuto);
            case vsCMElement.vsCMElementEvent:
                CodeEvent anEvent = (CodeEvent)typeMember;
                int eventModifiers = this.modifiersPopulator.getEventModifiers(anEvent, interfaceMember);
                string eventTypeSF = this.importType(anEvent.Type, "type", (level + 1), typeParametersMap);
                // Only a property-style event (with add and remove blocks) has accessors; a
                // field-like event passes null for both.
                bool hasAccessor = anEvent.IsPropertyStyleEvent;
                string addAccessorSF = null;
                string removeAccessorSF = null;
                if (hasAccessor)
                {
                    addAccessorSF = this.importAccessor(anEvent.Adder, "addAccessor", (level + 1), "add", anEvent.Access);
                    removeAccessorSF = this.importAccessor(anEvent.Remover, "removeAccessor", (level + 1), "remove", anEvent.Access);
                }
                return this.serializer.serializeEvent(referenceName, level, null, false, false, p[0], p[1], p[2], p[3], null, this.getDocumentation(anEvent.DocComment, anEvent.Comment), anEvent.Name, this.importAttributeSections(anEvent.Attributes), eventModifiers, eventTypeSF, hasAccessor, null, addAccessorSF, removeAccessorSF, null);
        }
        return null;
    }

    /// <summary>
    /// Serializes a constructor, destructor, operator or method; the header text decides the
    /// constructor initializer, conversion operators and partial methods.
    /// </summary>
    protected string importMethodDeclaration(CodeFunction method, string referenceName, int level, Hashtable typeParametersMap, bool interfaceMember)
    {
        CodeElement methodElement = (CodeElement)method;
        string name = method.Name;
        int modifiers = this.modifiersPopulator.getMethodModifiers(method, interfaceMember);
        // The method's own type parameters are added to a clone, so they are visible in its
        // parameters and return type but not outside it.
        Hashtable typeParametersMapM = (Hashtable)typeParametersMap.Clone();
        List<string> typeParametersSF = this.importTypeParameterDeclarations(methodElement, name, "typeParameters", (level + 1), typeParametersMapM);
        List<string> paramsSF = this.importParameters(method.Parameters, (level + 1), typeParametersMapM);
        string body = null;
        if (this.populateMethodBody)
        {
            body = this.getBody(methodElement);
        }
        int[] p = this.getPositions(methodElement);
        string documentation = this.getDocumentation(method.DocComment, method.Comment);
        string attributeSections = this.importAttributeSections(method.Attributes);
        // The header is read from source text because the initializer and the explicit, implicit
        // and partial keywords are taken from it.
        string header = Module1.getElementHeaderWithOutAttribs(methodElement);
        switch (method.FunctionKind)
        {
            case vsCMFunction.vsCMFunctionConstructor:
                // A base(...) or this(...) initializer is kept as raw text in a CDATA element,
                // indented by level+1 spaces.
                string initializer = this.getConstructorInitializer(header);
                string initializerSF = null;
                if (initializer != null)
                {
                    // Any "]]>" in the text is split across two CDATA sections so it cannot end
                    // the section early: "a]]>b" becomes "a]]]]><![CDATA[>b".
                    initializerSF = new string(' ', (level + 1)) + "<initializer><![CDATA[" + initializer.Replace("]]>", "]]]]><![CDATA[>") + "]]></initializer>\n";
                }
                // Constructors and destructors are serialized without type parameters or a return
                // type, which is why they return before the return type is imported.
                return this.serializer.serializeConstructor(referenceName, level, null, false, false, p[0], p[1], p[2], p[3], null, documentation, name, attributeSections, modifiers, body, null, paramsSF, null, null, null, initializerSF);
            case vsCMFunction.vsCMFunctionDestructor:
                return this.serializer.serializeMethodOrDestructor("Destructor", referenceName, level, null, false, false, p[0], p[1], p[2], p[3], null, documentation, name, attributeSections, modifiers, body, null, paramsSF, null, null, null, false, false, false);
        }
        string returnTypeSF = this.importType(method.Type, "returnType", (level + 1), typeParametersMapM);
        if (method.FunctionKind == vsCMFunction.vsCMFunctionOperator)
        {
            // A header containing the word explicit or implicit marks a conversion operator; any
            // other operator with exactly one parameter is unary, so "operator -(V a)" is unary
            // and "operator -(V a, V b)" is not.
            bool isExplicit = this.containsWord(header, "explicit");
            bool conversion = (isExplicit || this.containsWord(header, "implicit"));
            bool unary = ((conversion == false) && (method.Parameters.Count == 1));
            return this.serializer.serializeOperator(referenceName, level, null, false, false, p[0], p[1], p[2], p[3], null, documentation, name, attributeSections, modifiers, body, null, paramsSF, returnTypeSF, null, null, conversion, isExplicit, unary);
        }
        // A partial method has a body when its source text contains '{'; "partial void
        // OnChanged();" gives partial true, hasBody false, and so the declaration-only flag true,
        // while non-partial methods always pass false for both.
        bool partial = this.containsWord(header, "partial");
        bool hasBody = ((partial == true) && (Module1.getSourceText(methodElement).IndexOf('{') != -1));
        return this.serializer.serializeMethodOrDestructor("Method", referenceName, level, null, false, false, p[0], p[1], p[2], p[3], null, documentation, name, attributeSections, modifiers, body, typeParametersSF, paramsSF, returnTypeSF, null, null, partial, (partial && (hasBody == false)), hasBody);
    }

    /// <summary>
    /// Serializes each parameter with its type, parameter modifier and attributes; a null
    /// collection gives an empty list and not null.
    /// </summary>
    protected List<string> importParameters(CodeElements parameters, int level, Hashtable typeParametersMap)
    {
        List<string> paramsSF = new List<string>();
        if (parameters == null)
        {
            return paramsSF;
        }
        foreach (CodeElement element in parameters)
        {
            CodeParameter parameter = (CodeParameter)element;
            string pType = this.importType(parameter.Type, "type", (level + 1), typeParametersMap);
            string paramModifier = this.modifiersPopulator.getParamModifier(parameter);
            int[] p = this.getPositions(element);
            // Parameters use only their doc comment; no plain comment is passed.
            string documentation = this.getDocumentation(parameter.DocComment, null);
            paramsSF.Add(this.serializer.serializeParameter("parameters", level, null, false, false, p[0], p[1], p[2], p[3], null, documentation, parameter.Name, this.importAttributeSections(parameter.Attributes), 0, pType, paramModifier));
        }
        return paramsSF;
    }

    /// <summary>
    /// Serializes a get, set, add or remove accessor, giving it an explicit visibility only when
    /// its access differs from its member's; an absent accessor gives null.
    /// </summary>
    protected string importAccessor(CodeFunction accessor, string referenceName, int level, string name, vsCMAccess memberAccess)
    {
        if (accessor == null)
        {
            return null;
        }
        string codeBlock = null;
        if (this.populateMethodBody)
        {
            codeBlock = this.getBody((CodeElement)accessor);
        }
        int[] p = this.getPositions((CodeElement)accessor);
        return this.serializer.serializeAccessor(referenceName, level, null, false, false, p[0], p[1], p[2], p[3], null, null, name, null, codeBlock, this.visibility(accessor, memberAccess));
    }

    /// <summary>
    /// The type parameters declared in the element's header (name&lt;T, U&gt; ... where T : ...), each with a new tag
    /// added to typeParametersMap; their constraints are read from the header's where clauses.</summary>
    protected List<string> importTypeParameterDeclarations(CodeElement codeElement, string name, string referenceName, int level, Hashtable typeParametersMap)
    {
        // Works on header text: the parameter list follows the element's name and its constraints
        // come from the where clauses after it; null is returned when the header or the name is
        // missing.
        string header = Module1.getElementHeaderWithOutAttribs(codeElement);
        if ((header == null) || (name == null))
        {
            return null;
        }
        // Finds the name as a whole word followed by '<', so for "class Map<K, V> where K :
        // IComparable" it matches "Map<".
        Match match = new Regex(("\\b" + Regex.Escape(name) + "\\s*<")).Match(header);
        if (match.Success == false)
        {
            return null;
        }
        int start = (match.Index + match.Length);
        int depth = 1;
        int i = start;
        // Counts angle brackets to the '<' that closes the list; for "Map<K, V>" the loop ends
        // with i just past the '>', and the substring of length i-start-1 leaves out that '>'.
        for (; ((i < header.Length) && (depth > 0)); i = (i + 1))
        {
            if (header[i] == '<')
            {
                depth = (depth + 1);
            }
            if (header[i] == '>')
            {
                depth = (depth - 1);
            }
        }
        List<string> names = new List<string>();
        foreach (string parameter in CommonHelper.getArgList(header.Substring(start, ((i - start) - 1))))
        {
            // Attributes are removed and the last word is the name, so "in T" gives "T" and the
            // variance keyword is dropped.
            string[] words = Module1.removeAttributes(parameter.Trim()).Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            string parameterName = words[(words.Length - 1)];
            names.Add(parameterName);
            // Each parameter gets a new tag; writing into the cloned map lets an inner parameter
            // shadow an outer one with the same name.
            typeParametersMap[parameterName] = Module1.getNewTag();
        }
        // The text after the list holds the where clauses, plus the parameter list in the case of
        // a method.
        string clausesText = header.Substring(i);
        // An expression body is cut off at "=>" so its text is not read as constraints.
        if (clausesText.IndexOf("=>") != -1)
        {
            clausesText = clausesText.Substring(0, clausesText.IndexOf("=>"));
        }
        // Trailing whitespace and ';' are trimmed, and splitting on the word "where" leaves the
        // text before the first clause in the first element, so the clauses start at index 1; ")
        // where K : IComparable<K>, new()" gives the clause " K : IComparable<K>, new()".
        string[] clauses = Regex.Split(clausesText.TrimEnd(new char[] { ' ', '\t', '\r', '\n', ';' }), "\\bwhere\\b");
        List<string> typeParametersSF = new List<string>();
        foreach (string parameterName in names)
        {
            bool hasDefaultConstructorConstraint = false;
            bool isClassConstrained = false;
            bool isValueTypeConstrained = false;
            string primaryConstraintSF = null;
            List<string> secondaryConstraintsSF = new List<string>();
            int k = 1;
            for (; (k < clauses.Length); k = (k + 1))
            {
                // A clause applies when the text before its colon is exactly this parameter's
                // name; clauses without a colon are skipped.
                int colon = clauses[k].IndexOf(':');
                if ((colon == -1) || (clauses[k].Substring(0, colon).Trim().Equals(parameterName) == false))
                {
                    continue;
                }
                // The class, struct and new() constraints become flags, and every other constraint
                // is a type.
                foreach (string constraintText in CommonHelper.getArgList(clauses[k].Substring((colon + 1))))
                {
                    string constraint = constraintText.Trim();
                    if (Module1.IsReferenceTypeConstraint(constraint))
                    {
                        isClassConstrained = true;
                    }
                    else if (Module1.IsNonNullableValueTypeConstraint(constraint))
                    {
                        isValueTypeConstrained = true;
                    }
                    else if (Module1.IsConstructorConstraint(constraint))
                    {
                        hasDefaultConstructorConstraint = true;
                    }
                    else
                    {
                        string fullName = null;
                        CodeType constraintType = null;
                        // A constraint that names a type parameter in scope is not looked up, so
                        // it can only become a secondary constraint.
                        if (typeParametersMap.ContainsKey(constraint) == false)
                        {
                            constraintType = this.sourceParserHelper.getCodeTypeFromName(constraint, ref fullName);
                        }
                        // A class type becomes the primary constraint only when it comes first in
                        // the clause; interfaces, type parameters, unresolved names and any later
                        // class all become secondary.
                        if ((primaryConstraintSF == null) && (secondaryConstraintsSF.Count == 0) && (constraintType != null) && (constraintType.Kind == vsCMElement.vsCMElementClass))
                        {
                            primaryConstraintSF = this.importTypeFromName(constraint, "classType", (level + 2), typeParametersMap);
                        }
                        else
                        {
                            secondaryConstraintsSF.Add(this.importTypeFromName(constraint, "interfacesAndParameters", (level + 2), typeParametersMap));
                        }
                    }
                }
            }
            string primaryConstraint = null;
            string secondaryConstraint = null;
            // The primary-constraint element is written only for a class or struct constraint or a
            // class type; otherwise it stays null.
            if (isClassConstrained || isValueTypeConstrained || (primaryConstraintSF != null))
            {
                primaryConstraint = this.serializer.serializePrimaryConstraint("primaryConstraint", (level + 1), null, false, false, -1, -1, -1, -1, null, isClassConstrained, isValueTypeConstrained, primaryConstraintSF);
            }
            if (secondaryConstraintsSF.Count > 0)
            {
                secondaryConstraint = this.serializer.serializeSecondaryConstraint("secondaryConstraint", (level + 1), null, false, false, -1, -1, -1, -1, null, secondaryConstraintsSF);
            }
            // The declaration carries the tag from the map, the same tag that
            // serializeTypeParameterRef writes for each use of the parameter.
            typeParametersSF.Add(this.serializer.serializeTypeParameterDeclaration(referenceName, level, ((string)(typeParametersMap[parameterName])), false, false, -1, -1, -1, -1, null, null, parameterName, null, hasDefaultConstructorConstraint, primaryConstraint, secondaryConstraint));
        }
        return typeParametersSF;
    }

    /// <summary>
    /// Arrays, pointers, string and object are taken from the code model's type kind; every other
    /// type is resolved from its name.
    /// </summary>
    protected string importType(CodeTypeRef typeRef, string referenceName, int level, Hashtable typeParametersMap)
    {
        if (typeRef == null)
        {
            return null;
        }
        switch (typeRef.TypeKind)
        {
            case vsCMTypeRef.vsCMTypeRefArray:
                string elementTypeSF = this.importType(typeRef.ElementType, "componentType", (level + 1), typeParametersMap);
                return this.serializer.serializeArrayType(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, typeRef.Rank, elementTypeSF);
            case vsCMTypeRef.vsCMTypeRefPointer:
                string pointsToSF = this.importType(typeRef.ElementType, "componentType", (level + 1), typeParametersMap);
                return this.serializer.serializePointerType(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, pointsToSF);
            case vsCMTypeRef.vsCMTypeRefString:
                return this.serializer.serializeSystemStringType(referenceName, level, null, false, false, -1, -1, -1, -1, null, null);
            case vsCMTypeRef.vsCMTypeRefObject:
                return this.serializer.serializeSystemObjectType(referenceName, level, null, false, false, -1, -1, -1, -1, null, null);
        }
        // The full name is preferred, and the written form is used when the full name is empty.
        string typeName = typeRef.AsFullName;
        if ((typeName == null) || (typeName.Length == 0))
        {
            typeName = typeRef.AsString;
        }
        return this.importTypeFromName(typeName, referenceName, level, typeParametersMap);
    }

    /// <summary>
    /// A type as written in C# (a keyword, a type parameter, a simple or qualified name with type arguments, an array,
    /// a pointer or a nullable type).</summary>
    protected string importTypeFromName(string typeName, string referenceName, int level, Hashtable typeParametersMap)
    {
        if (typeName == null)
        {
            return null;
        }
        string name = typeName.Trim();
        // The last bracket pair sets the rank and the rest is the element type: "int[][,]" gives a
        // rank-2 array whose element type is "int[]", a rank-1 array of int.
        if (name.EndsWith("]"))
        {
            int bracket = name.LastIndexOf('[');
            int rank = name.Substring(bracket).Split(new char[] { ',' }).Length;
            string elementTypeSF = this.importTypeFromName(name.Substring(0, bracket), "componentType", (level + 1), typeParametersMap);
            return this.serializer.serializeArrayType(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, rank, elementTypeSF);
        }
        // Each trailing '*' adds one pointer level, so "int**" is a pointer to a pointer to int.
        if (name.EndsWith("*"))
        {
            string pointsToSF = this.importTypeFromName(name.Substring(0, (name.Length - 1)), "componentType", (level + 1), typeParametersMap);
            return this.serializer.serializePointerType(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, pointsToSF);
        }
        // "int?" is rewritten as "System.Nullable<int>" and then continues down the user-defined
        // path.
        if (name.EndsWith("?"))
        {
            name = "System.Nullable<" + name.Substring(0, (name.Length - 1)) + ">";
        }
        string systemName;
        // A keyword is mapped to its System name first, so "int" is looked up as "System.Int32";
        // names not in the table are passed unchanged, and a non-null answer means a primitive
        // type.
        string primitiveType = this.assemblyImporter.importPrimitiveTypeFromName(primitiveKeywords.TryGetValue(name, out systemName) ? systemName : name, referenceName, level);
        if (primitiveType != null)
        {
            return primitiveType;
        }
        if (name.Equals("string") || name.Equals("System.String"))
        {
            return this.serializer.serializeSystemStringType(referenceName, level, null, false, false, -1, -1, -1, -1, null, null);
        }
        if (name.Equals("object") || name.Equals("System.Object"))
        {
            return this.serializer.serializeSystemObjectType(referenceName, level, null, false, false, -1, -1, -1, -1, null, null);
        }
        // A name in scope as a type parameter becomes a reference to that parameter's tag.
        if (typeParametersMap.ContainsKey(name))
        {
            return this.serializer.serializeTypeParameterRef(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, ((string)(typeParametersMap[name])));
        }
        return this.importUserDefinedType(name, referenceName, level, typeParametersMap);
    }

    /// <summary>
    /// A class, struct, interface, enum or delegate type, resolved in the project and its referenced projects through
    /// the SourceParserHelper; notFullyResolved when it is not found there.</summary>
    protected string importUserDefinedType(string typeName, string referenceName, int level, Hashtable typeParametersMap)
    {
        string fullName = null;
        // When the type is found, fullName is filled in through the ref parameter and replaces the
        // name as written.
        CodeType codeType = this.sourceParserHelper.getCodeTypeFromName(typeName, ref fullName);
        string resolvedName = typeName;
        string filePath = null;
        List<string> segmentKinds = new List<string>();
        if (codeType != null)
        {
            if (fullName != null)
            {
                resolvedName = fullName;
            }
            // The defining file is the project item's FullPath, XML-escaped.
            filePath = System.Security.SecurityElement.Escape(((string)(codeType.ProjectItem.Properties.Item("FullPath").Value)));
            CodeElement container = (CodeElement)codeType;
            // Walks outward from the type while its parents are types, adding each kind at the
            // front, so a class nested in a struct gives STRUCT, CLASS; the walk stops at a
            // namespace or at a parent that is not a code element.
            while ((container != null) && (this.getTypeKind(container) != null))
            {
                segmentKinds.Insert(0, this.getTypeKind(container));
                container = (((CodeType)container).Parent as CodeElement);
            }
        }
        else
        {
            // An unresolved name gets one null kind, so only its last segment is a type and all
            // the segments before it are taken as namespaces.
            segmentKinds.Add(null);
        }
        List<string> segmentNames = new List<string>();
        List<string> segmentTypeArgs = new List<string>();
        List<int> segmentParamCounts = new List<int>();
        // Fills the per-segment names and type-argument text, with null where a segment has no
        // type arguments.
        CommonHelper.populateSegmentDetails(resolvedName, ref segmentNames, ref segmentTypeArgs, ref segmentParamCounts);
        // When the name has fewer segments than there are nesting kinds, the outermost kinds are
        // dropped so the two lists line up from the end.
        while (segmentKinds.Count > segmentNames.Count)
        {
            segmentKinds.RemoveAt(0);
        }
        // The leading segments without a kind are namespaces: "N.Outer.Inner" with STRUCT, CLASS
        // gives N as the namespace, Outer as STRUCT and Inner as CLASS.
        int namespaceCount = (segmentNames.Count - segmentKinds.Count);
        List<string> namespacesSF = new List<string>();
        List<string> segmentsSF = new List<string>();
        bool haveTypeArgs = false;
        int i = 0;
        for (; (i < segmentNames.Count); i = (i + 1))
        {
            if (i < namespaceCount)
            {
                namespacesSF.Add(segmentNames[i].Trim());
                continue;
            }
            List<string> typeArgumentsSF = null;
            if (segmentTypeArgs[i] != null)
            {
                haveTypeArgs = true;
                typeArgumentsSF = new List<string>();
                foreach (string typeArgument in CommonHelper.getArgList(segmentTypeArgs[i]))
                {
                    // Type arguments are imported recursively at level+3, under their segment at
                    // level+2 and the name at level+1.
                    typeArgumentsSF.Add(this.importTypeFromName(typeArgument, "typeArguments", (level + 3), typeParametersMap));
                }
            }
            segmentsSF.Add(this.serializer.serializeTypeNameSegment("typeNameSegments", (level + 2), null, segmentNames[i].Trim(), segmentKinds[(i - namespaceCount)], typeArgumentsSF));
        }
        string typeNameSF = this.serializer.serializeNamespaceOrTypeName("name", (level + 1), null, false, false, -1, -1, -1, -1, null, null, namespacesSF, segmentsSF);
        // The last segment's kind is the kind of the whole type, and a type that was not found is
        // flagged as not fully resolved.
        return this.serializer.serializeUserDefinedType(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, segmentKinds[(segmentKinds.Count - 1)], filePath, haveTypeArgs, (codeType == null), typeNameSF);
    }

    /// <summary>
    /// Serializes each attribute from its name and value text and wraps them in one section; a null
    /// collection gives null, while an empty one is still passed to the serializer.
    /// </summary>
    protected string importAttributeSections(CodeElements attributes)
    {
        if (attributes == null)
        {
            return null;
        }
        List<string> attributesSF = new List<string>();
        foreach (CodeElement element in attributes)
        {
            CodeAttribute attribute = (CodeAttribute)element;
            attributesSF.Add(this.serializer.serializeAttribute(attribute.Name, attribute.Value));
        }
        return this.serializer.serializeAttributeSection(attributesSF);
    }

    /// <summary>
    /// The element's doc comment, else its comment, without comment delimiters and decorators.</summary>
    protected string getDocumentation(string docComment, string comment)
    {
        string documentation = docComment;
        // A doc comment that is empty or only whitespace falls back to the plain comment.
        if ((documentation == null) || (documentation.Trim().Length == 0))
        {
            documentation = comment;
        }
        if ((documentation == null) || (documentation.Trim().Length == 0))
        {
            return null;
        }
        if (documentation.TrimStart().StartsWith("//") || documentation.TrimStart().StartsWith("/*"))
        {
            documentation = Module1.removeCommentDelimiters(documentation);
        }
        return Module1.removeCommentDecorators(documentation);
    }

    /// <summary>
    /// Start line, start column, end line and end column of the element (-1 when unknown).</summary>
    protected int[] getPositions(CodeElement codeElement)
    {
        // Each value stays -1 when its text point is missing.
        int[] positions = new int[] { -1, -1, -1, -1 };
        TextPoint startPoint = codeElement.StartPoint;
        TextPoint endPoint = codeElement.EndPoint;
        if (startPoint != null)
        {
            positions[0] = startPoint.Line;
            positions[1] = startPoint.LineCharOffset;
        }
        if (endPoint != null)
        {
            positions[2] = endPoint.Line;
            positions[3] = endPoint.LineCharOffset;
        }
        return positions;
    }

    protected string getBody(CodeElement codeElement)
    {
        try
        {
            // The body part's start and end points give the text between the braces.
            TextPoint startPoint = codeElement.GetStartPoint(vsCMPart.vsCMPartBody);
            TextPoint endPoint = codeElement.GetEndPoint(vsCMPart.vsCMPartBody);
            return Module1.getSourceText(startPoint, endPoint);
        }
        catch (Exception)
        {
            // no body: abstract, extern, interface or auto-implemented member
            return null;
        }
    }

    /// <summary>
    /// The constructor initializer (base(...) or this(...)) that follows the parameter list in the header.</summary>
    protected string getConstructorInitializer(string header)
    {
        if ((header == null) || (header.IndexOf('(') == -1))
        {
            return null;
        }
        int depth = 0;
        // Scans from the first '(' to its matching ')', so nested parentheses are skipped:
        // "Foo(int a = (1)) : base(a)" leaves ": base(a)", which gives "base(a)".
        int i = header.IndexOf('(');
        for (; (i < header.Length); i = (i + 1))
        {
            if (header[i] == '(')
            {
                depth = (depth + 1);
            }
            // The depth is decremented only on ')', and the loop stops when it returns to zero.
            if ((header[i] == ')') && ((depth = (depth - 1)) == 0))
            {
                break;
            }
        }
        // An unmatched '(' gives null.
        if (i >= header.Length)
        {
            return null;
        }
        string rest = header.Substring((i + 1)).Trim();
        // Text after the parameter list that does not start with ':' means there is no
        // initializer.
        if (rest.StartsWith(":") == false)
        {
            return null;
        }
        return rest.Substring(1).Trim();
    }

    /// <summary>
    /// The return is marshaled as a one-byte boolean for callers outside managed code.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected bool isAutoProperty(CodeElement property)
    {
        // Works on the source text without attributes: a property is automatic when its first '{'
        // is followed by no other '{' and the text contains no "=>". "int X { get; set; }" is
        // automatic, while "int X { get { return x; } }" and "int X => x;" are not.
        string text = Module1.removeAttributes(Module1.getSourceText(property));
        if ((text == null) || (text.IndexOf('{') == -1))
        {
            return false;
        }
        string accessors = text.Substring(text.IndexOf('{'));
        return ((accessors.IndexOf('{', 1) == -1) && (accessors.IndexOf("=>") == -1));
    }

    /// <summary>
    /// Classes are checked through their class kind, and structs and interfaces through their data
    /// type kind; every other kind is not partial.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected bool isPartial(CodeElement codeElement)
    {
        switch (codeElement.Kind)
        {
            case vsCMElement.vsCMElementClass:
                return (((CodeClass2)codeElement).ClassKind == vsCMClassKind.vsCMClassKindPartialClass);
            case vsCMElement.vsCMElementStruct:
                return (((CodeStruct2)codeElement).DataTypeKind == vsCMDataTypeKind.vsCMDataTypeKindPartial);
            case vsCMElement.vsCMElementInterface:
                return (((CodeInterface2)codeElement).DataTypeKind == vsCMDataTypeKind.vsCMDataTypeKindPartial);
        }
        return false;
    }

    /// <summary>
    /// Matches the word with word boundaries, so "partial" is not found inside "partiality"; null
    /// text gives false, and callers pass plain keywords.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
    protected bool containsWord(string text, string word)
    {
        return ((text != null) && Regex.IsMatch(text, ("\\b" + word + "\\b")));
    }

    /// <summary>
    /// Gives the serialized kind name of a type element and null for anything else; a null result
    /// also ends the outward walk in importUserDefinedType.
    /// </summary>
    protected string getTypeKind(CodeElement codeElement)
    {
        switch (codeElement.Kind)
        {
            case vsCMElement.vsCMElementClass:
                return "CLASS";
            case vsCMElement.vsCMElementStruct:
                return "STRUCT";
            case vsCMElement.vsCMElementInterface:
                return "INTERFACE";
            case vsCMElement.vsCMElementEnum:
                return "ENUM";
            case vsCMElement.vsCMElementDelegate:
                return "DELEGATE";
        }
        return null;
    }

    /// <summary>
    /// An accessor whose access equals its member's inherits it; otherwise protected internal,
    /// internal, protected and private are made explicit, so a public property with a private
    /// setter gives PRIVATE, and any other access value falls back to INHERIT.
    /// </summary>
    protected string visibility(CodeFunction accessor, vsCMAccess memberAccess)
    {
        vsCMAccess access = accessor.Access;
        if (access != memberAccess)
        {
            switch (access)
            {
                case vsCMAccess.vsCMAccessProjectOrProtected:
                    return AccessorVisibility.PROTECTED_INTERNAL;
                case vsCMAccess.vsCMAccessProject:
                    return AccessorVisibility.INTERNAL;
                case vsCMAccess.vsCMAccessProtected:
                    return AccessorVisibility.PROTECTED;
                case vsCMAccess.vsCMAccessPrivate:
                    return AccessorVisibility.PRIVATE;
            }
        }
        return AccessorVisibility.INHERIT;
    }
}
