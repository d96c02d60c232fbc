/*
 * Converts the public types of a compiled .NET assembly, read through reflection, into serialized
 * declaration strings and hands them to Serializer.serializeCompilationUnit, either with an output
 * file name or to get the unit back as a string. An importAssembly overload loads the assembly and
 * feeds each top-level type to importTypeDeclaration, which recurses into nested types, members,
 * type parameters and base types. Each import method returns a string built by the shared
 * Serializer. Top-level results are filed by namespace into the tree in namespacesMap, or into
 * outerTypesSF when the type has no namespace, and serializeNamespaces turns that tree into
 * namespace declarations once every type is done. One Hashtable of type-parameter tags is passed
 * through the whole walk so that references to a type parameter carry the tag of its declaration,
 * and the level argument grows by one or two at each nesting step of the output.
 */
using CSharpImporterCPP;

namespace assemblyimporter
{
    
    
    public partial class AssemblyImporter
    {
        
        /// <summary>
        /// Copied from the caller's argument on each importAssembly call; when false, classes,
        /// structs and interfaces are written with their nested types only, without constructors,
        /// fields, methods, properties or events.
        /// </summary>
        private bool populateAllCompositeTypeMembers;
        
        /// <summary>
        /// Set by the constructor to 1 January 1970 at midnight (DateTime.MinValue is year 1, plus
        /// 1969 years); the assembly file's UTC last-write time is measured from it to build the
        /// lastModified value.
        /// </summary>
        private System.DateTime jan_1_1970_00_00;
        
        /// <summary>
        /// Builds every output string; all import methods call into this one instance.
        /// </summary>
        private Serializer serializer;
        
        /// <summary>
        /// Namespace tree for the current import: keys are single namespace segments and values are
        /// NamespaceNode objects holding that namespace's serialized types and a child Hashtable of
        /// the same shape. getTypeList fills it during the type loop and serializeNamespaces reads
        /// it afterwards.
        /// </summary>
        private System.Collections.Hashtable namespacesMap;
        
        /// <summary>
        /// Serialized top-level types that have no namespace; getTypeList returns this list when a
        /// full name has no dot. It is replaced at the start of each importAssembly call and set to
        /// null at its end.
        /// </summary>
        private System.Collections.Generic.List<string> outerTypesSF;
        
        public AssemblyImporter()
        {
            this.jan_1_1970_00_00 = System.DateTime.MinValue.AddYears(1969);
            this.serializer = new Serializer();
            this.namespacesMap = new System.Collections.Hashtable();
            this.outerTypesSF = new System.Collections.Generic.List<string>();
        }
        
        /// <summary>
        /// Imports the assembly at assemblyName and passes the result to the serializer together
        /// with outputFileName. Nothing happens when either name is null, and load or serialization
        /// errors propagate to the caller. The flag is stored before any type is read because
        /// importTypeDeclaration consults it for every composite type.
        /// </summary>
        public void importAssembly(string assemblyName, string outputFileName, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool arg_populateAllCompositeTypeMembers)
        {
            if ((((assemblyName == null) 
                        == false) 
                        && ((outputFileName == null) 
                        == false))) {
                this.populateAllCompositeTypeMembers = arg_populateAllCompositeTypeMembers;
                // A fresh namespace tree and global list per call keep types from an earlier
                // import on the same instance out of this one; the end of this method sets
                // outerTypesSF to null, so this reset is required before it is used again.
                this.namespacesMap = new System.Collections.Hashtable();
                this.outerTypesSF = new System.Collections.Generic.List<string>();
                System.Reflection.Assembly assembly = null;
                try {
                    assembly = System.Reflection.Assembly.LoadFrom(assemblyName);
                }
                catch (System.Exception) {
                    throw;
                }
                if ((assembly != null)) {
                    try {
                        int nestingDepth = 0;
                        // A new tag for the compilation unit itself; each namespace declaration
                        // gets its own tag in serializeNamespaces.
                        string tag = Module1.getNewTag();
                        System.Type[] assemblyTypes = null;
                        try {
                            // GetExportedTypes can throw when some types cannot be loaded; the
                            // fallback enumerates whatever types can be read and keeps the public
                            // ones.
                            assemblyTypes = assembly.GetExportedTypes();
                        }
                        catch (System.Exception) {
                            assemblyTypes = this.getPublicTypesInAssembly(assembly);
                        }
                        // One map for the whole assembly, so a type parameter declared in one type
                        // and referenced from another place shares a single tag.
                        System.Collections.Hashtable parametersMap = new System.Collections.Hashtable();
                        int i = 0;
                        System.Type assemblyType = default(System.Type);
                        for (
                        ; (i < assemblyTypes.Length); 
                        i = (i + 1)) {
                            assemblyType = assemblyTypes[i];
                            // Nested types are skipped here because importTypeDeclaration reaches
                            // them through GetNestedTypes of their declaring type; importing them
                            // here as well would write them twice.
                            if (!assemblyType.IsNested) {
                                // Level starts at 1 and importTypeDeclaration adds the namespace
                                // depth, so a type A.B.C lands at level 3 under namespace A at
                                // level 1 and namespace B at level 2. The returned string is not
                                // needed because the type is also filed into the namespace tree.
                                this.importTypeDeclaration(assemblyType, false, "compilationUnitMembers", (nestingDepth + 1), null, parametersMap);
                            }
                        }
                        string name = assembly.GetName().Name;
                        // UTC last-write time of the file minus 1970-01-01, passed through
                        // Module1.getMilliSeconds and written as a decimal string.
                        System.DateTime lastWrite = System.IO.File.GetLastWriteTimeUtc(assemblyName);
                        System.TimeSpan difference = lastWrite.Subtract(this.jan_1_1970_00_00);
                        long milliSeconds = Module1.getMilliSeconds(difference);
                        string lastModified = milliSeconds.ToString();
                        // Namespace declarations are built only after the loop, because
                        // getTypeList keeps adding types to the tree while the loop runs.
                        System.Collections.Generic.List<string> types = this.serializeNamespaces(this.namespacesMap, "compilationUnitMembers", (nestingDepth + 1), null);
                        // When global-namespace types exist, the namespace declarations are
                        // appended after them and the combined list becomes the unit's members;
                        // otherwise the namespace list alone is passed.
                        if (((this.outerTypesSF != null) 
                                    && (this.outerTypesSF.Count != 0))) {
                            if (((types != null) 
                                        && (types.Count > 0))) {
                                outerTypesSF.AddRange(types);
                            }
                            this.serializer.serializeCompilationUnit(outputFileName, tag, false, false, null, name, lastModified, assemblyName, this.populateAllCompositeTypeMembers, null, null, this.outerTypesSF);
                        }
                        else {
                            this.serializer.serializeCompilationUnit(outputFileName, tag, false, false, null, name, lastModified, assemblyName, this.populateAllCompositeTypeMembers, null, null, types);
                        }
                        types = null;
                        this.outerTypesSF = null;
                    }
                    catch (System.Exception) {
                        throw;
                    }
                }
            }
        }
        
        /// <summary>
        /// Same import as the file overload, but returns the serialized compilation unit as a
        /// string instead of writing to an output file name. Returns null when assemblyName is null
        /// or the assembly fails to load; errors raised after loading still propagate. The two
        /// branches at the end call different serializeCompilationUnit overloads depending on
        /// whether global-namespace types exist.
        /// </summary>
        public string importAssembly(string assemblyName, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool arg_populateAllCompositeTypeMembers)
        {
            if ((assemblyName == null)) {
                return null;
            }
            this.populateAllCompositeTypeMembers = arg_populateAllCompositeTypeMembers;
            this.namespacesMap = new System.Collections.Hashtable();
            this.outerTypesSF = new System.Collections.Generic.List<string>();
            string sources = null;
            System.Reflection.Assembly assembly = null;
            try {
                assembly = System.Reflection.Assembly.LoadFrom(assemblyName);
            }
            catch (System.Exception) {
                // Unlike the file overload, a load failure is swallowed here and reported as a
                // null result.
                return null;
            }
            if ((assembly != null)) {
                int nestingDepth = 0;
                string tag = Module1.getNewTag();
                System.Type[] assemblyTypes = null;
                try {
                    assemblyTypes = assembly.GetExportedTypes();
                }
                catch (System.Exception) {
                    assemblyTypes = this.getPublicTypesInAssembly(assembly);
                }
                System.Collections.Hashtable parametersMap = new System.Collections.Hashtable();
                int j = 0;
                if ((0 
                            < assemblyTypes.Length)) {
                    // Same top-level type loop as the file overload, written as a do-while guarded
                    // by the length check so an empty type array skips it.
                    do {
                        System.Type assemblyType = assemblyTypes[j];
                        if (!assemblyType.IsNested) {
                            this.importTypeDeclaration(assemblyType, false, "compilationUnitMembers", (nestingDepth + 1), null, parametersMap);
                        }
                        j = (j + 1);
                    }
                    while ((j < assemblyTypes.Length));
                }
                string name = assembly.GetName().Name;
                System.DateTime lastWrite = System.IO.File.GetLastWriteTimeUtc(assemblyName);
                // Same millisecond value as in the file overload, computed in one expression.
                string lastModified = Module1.getMilliSeconds(lastWrite.Subtract(this.jan_1_1970_00_00)).ToString();
                System.Collections.Generic.List<string> types = this.serializeNamespaces(this.namespacesMap, "compilationUnitMembers", (nestingDepth + 1), null);
                // Global-namespace types first, then namespace declarations, exactly as in the
                // file overload.
                if (((this.outerTypesSF != null) 
                            && (this.outerTypesSF.Count != 0))) {
                    if (((types != null) 
                                && (types.Count > 0))) {
                        outerTypesSF.AddRange(types);
                    }
                    sources = this.serializer.serializeCompilationUnit(tag, false, false, null, name, lastModified, assemblyName, this.populateAllCompositeTypeMembers, null, null, this.outerTypesSF);
                }
                else {
                    sources = this.serializer.serializeCompilationUnit(true, null, 0, tag, false, false, null, name, lastModified, assemblyName, this.populateAllCompositeTypeMembers, null, null, types);
                }
                this.outerTypesSF = null;
            }
            return sources;
        }
        
        /// <summary>
        /// Serializes one type declaration and returns it. For a top-level type (nested false) the
        /// result is also added to the list from getTypeList, and level and referenceName are
        /// adjusted to the namespace depth; a nested type is only returned, and its caller places
        /// it in its own definition. Enums and delegate classes leave early through their own
        /// import methods, while every other type becomes a composite declaration with a kind,
        /// inheritance, type parameters, nested types and, when populateAllCompositeTypeMembers is
        /// set, members.
        /// </summary>
        protected string importTypeDeclaration(System.Type assemblyType, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool nested, string referenceName, int level, string tag, System.Collections.Hashtable typeParametersMap)
        {
            if ((assemblyType == null)) {
                return null;
            }
            // Simple name with the generic arity suffix removed, so List`1 becomes List.
            string name = this.normalizeTypeName(assemblyType.Name, false);
            string fullyQualifiedName = assemblyType.FullName;
            bool isEnum = false;
            // isEnum is set only for a type whose full name is System.Enum and that reports none
            // of class, interface, enum or value type; a true value sends the type into the class
            // branch below instead of the interface, enum and struct checks.
            if (((((((fullyQualifiedName != null) 
                        && fullyQualifiedName.Equals("System.Enum")) 
                        && (assemblyType.IsClass == false)) 
                        && (assemblyType.IsInterface == false)) 
                        && (assemblyType.IsEnum == false)) 
                        && (assemblyType.IsValueType == false))) {
                isEnum = true;
            }
            bool isDelegate = false;
            // The MulticastDelegate type itself is flagged so the class branch writes it as a
            // class; otherwise its base System.Delegate would route it to
            // importDelegateDeclaration.
            if (((fullyQualifiedName != null) 
                        && fullyQualifiedName.Equals("System.MulticastDelegate"))) {
                isDelegate = true;
            }
            System.Collections.Generic.List<string> namespaceTypesSF = null;
            // getTypeList also reports how many dots the full name has: A.B.C gives 2, so level
            // rises by 2 and referenceName becomes namespaceMembers. A name with no dot keeps
            // compilationUnitMembers and receives outerTypesSF as its list.
            if ((nested == false)) {
                int outerNestingDepth = 0;
                namespaceTypesSF = this.getTypeList(fullyQualifiedName, ref outerNestingDepth);
                if ((outerNestingDepth > 0)) {
                    referenceName = "namespaceMembers";
                }
                level = (outerNestingDepth + level);
            }
            string compositeTypeKind = null;
            // Full name with arity suffixes stripped and the nested-type separator '+' replaced by
            // '.', so A.Outer+Inner becomes A.Outer.Inner.
            string normalizedFullName = this.normalizeTypeName(fullyQualifiedName, true);
            int modifiers = this.getTypeDeclarationModifiers(assemblyType);
            // Only the type's own parameters: templateParameters drops those inherited from the
            // declaring type. It always returns a list, so typeParametersSF is a list here,
            // possibly empty.
            System.Collections.Generic.List<System.Type> templateParameters = this.templateParameters(assemblyType);
            System.Collections.Generic.List<string> typeParametersSF = null;
            if ((templateParameters != null)) {
                typeParametersSF = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<System.Type>.Enumerator templateParameterEnumerator = templateParameters.GetEnumerator();
                if (templateParameterEnumerator.MoveNext()) {
                    System.Type type;
                    // Type parameters sit one level below the declaration;
                    // importTypeParameterDeclaration registers each in typeParametersMap so later
                    // references reuse its tag.
                    int typeRefLevel = (level + 1);
                    do {
                        type = templateParameterEnumerator.Current;
                        string parameterTypeSF = this.importTypeParameterDeclaration(type, "typeParameters", typeRefLevel, typeParametersMap);
                        if ((parameterTypeSF != null)) {
                            typeParametersSF.Add(parameterTypeSF);
                        }
                    }
                    while (templateParameterEnumerator.MoveNext());
                }
            }
            System.Type[] nestedTypes = null;
            System.Type baseType = null;
            System.Type[] anInterfaces = null;
            System.Reflection.MemberInfo[] members = null;
            // Non-class types other than the isEnum case: interfaces and structs collect nested
            // types, all implemented interfaces and optionally members, while enums return at
            // once. A type that is none of these leaves compositeTypeKind null and collects no
            // nested types, interfaces or members.
            if (((assemblyType.IsClass == false) 
                        && (isEnum == false))) {
                if (assemblyType.IsInterface) {
                    compositeTypeKind = "INTERFACE";
                    nestedTypes = assemblyType.GetNestedTypes();
                    anInterfaces = assemblyType.GetInterfaces();
                    if (this.populateAllCompositeTypeMembers) {
                        // DeclaredOnly with Instance, Static and Public selects public members
                        // declared by this type itself, not inherited ones; getTypeMembers also
                        // removes the methods that serve as property accessors.
                        members = this.getTypeMembers(assemblyType, ((((System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance) 
                                        | System.Reflection.BindingFlags.Static) 
                                        | System.Reflection.BindingFlags.Public)));
                    }
                }
                else {
                    if (assemblyType.IsEnum) {
                        // Enums go through importEnumDeclaration using the name, full name and
                        // modifiers already computed; their type parameters and nested types are
                        // not used.
                        string enumSF = this.importEnumDeclaration(assemblyType, referenceName, level, tag, name, normalizedFullName, modifiers);
                        if ((nested == false)) {
                            namespaceTypesSF.Add(enumSF);
                        }
                        return enumSF;
                    }
                    else {
                        if (assemblyType.IsValueType) {
                            compositeTypeKind = "STRUCT";
                            nestedTypes = assemblyType.GetNestedTypes();
                            anInterfaces = assemblyType.GetInterfaces();
                            if (this.populateAllCompositeTypeMembers) {
                                members = this.getTypeMembers(assemblyType, ((((System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance) 
                                                | System.Reflection.BindingFlags.Static) 
                                                | System.Reflection.BindingFlags.Public)));
                            }
                        }
                    }
                }
            }
            else {
                // Class path. A class whose base is System.Delegate or System.MulticastDelegate is
                // a delegate type and is written by importDelegateDeclaration with the type
                // parameters already serialized.
                System.Type assemblyBaseType = assemblyType.BaseType;
                if (((isDelegate == false) 
                            && (assemblyBaseType != null))) {
                    string baseFullName = assemblyBaseType.FullName;
                    if ((baseFullName != null)) {
                        if (((baseFullName.Equals("System.Delegate") == true) 
                                    || (baseFullName.Equals("System.MulticastDelegate") == true))) {
                            string delegateSF = this.importDelegateDeclaration(assemblyType, referenceName, level, tag, name, normalizedFullName, modifiers, typeParametersSF, typeParametersMap);
                            if ((nested == false)) {
                                namespaceTypesSF.Add(delegateSF);
                            }
                            return delegateSF;
                        }
                    }
                }
                // Only this branch keeps a base type, so interfaces and structs never get a
                // baseClass entry.
                compositeTypeKind = "CLASS";
                nestedTypes = assemblyType.GetNestedTypes();
                baseType = assemblyBaseType;
                anInterfaces = assemblyType.GetInterfaces();
                if (this.populateAllCompositeTypeMembers) {
                    members = this.getTypeMembers(assemblyType, ((((System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance) 
                                    | System.Reflection.BindingFlags.Static) 
                                    | System.Reflection.BindingFlags.Public)));
                }
            }
            System.Collections.Generic.List<string> definition = null;
            // Members are serialized one level deeper than the type; a member that
            // importTypeMemberDeclaration returns null for, such as a nested type, is skipped.
            if (((this.populateAllCompositeTypeMembers == true) 
                        && (members != null))) {
                definition = new System.Collections.Generic.List<string>();
                int j = 0;
                if ((0 
                            < members.Length)) {
                    int memberRefLevel = (level + 1);
                    do {
                        System.Reflection.MemberInfo member = members[j];
                        string memberSF = this.importTypeMemberDeclaration(member, "typeMembers", memberRefLevel, typeParametersMap);
                        if ((memberSF != null)) {
                            definition.Add(memberSF);
                        }
                        j = (j + 1);
                    }
                    while ((j < members.Length));
                }
            }
            // Nested types are imported with nested set to true, so they are returned rather than
            // filed into a namespace. They are appended after the members in the same definition
            // list, or become the whole list when members were not collected.
            if ((nestedTypes != null)) {
                System.Collections.Generic.List<string> nestedTypesSF = new System.Collections.Generic.List<string>();
                int k = 0;
                if ((0 
                            < nestedTypes.Length)) {
                    int nestedTypeRefLevel = (level + 1);
                    do {
                        System.Type nestedType = nestedTypes[k];
                        string nestedSF = this.importTypeDeclaration(nestedType, true, "typeMembers", nestedTypeRefLevel, null, typeParametersMap);
                        if ((nestedSF != null)) {
                            nestedTypesSF.Add(nestedSF);
                        }
                        k = (k + 1);
                    }
                    while ((k < nestedTypes.Length));
                }
                if ((definition == null)) {
                    definition = nestedTypesSF;
                }
                else {
                    definition.AddRange(nestedTypesSF);
                }
            }
            string baseClass;
            // The base class and the interfaces sit two levels below the type because they belong
            // to the inheritance element, which is one level below.
            if ((baseType == null)) {
                baseClass = null;
            }
            else {
                baseClass = this.importUserDefinedType(baseType, "baseClass", (level + 2), typeParametersMap);
            }
            System.Collections.Generic.List<string> baseInterfaces = null;
            // GetInterfaces returns every interface the type implements, including those gained
            // through base types or base interfaces, so all of them are listed, not only the
            // directly declared ones.
            if ((anInterfaces != null)) {
                baseInterfaces = new System.Collections.Generic.List<string>();
                int p = 0;
                if ((0 
                            < anInterfaces.Length)) {
                    int baseInterfaceRefLevel = (level + 2);
                    do {
                        System.Type anInterface = anInterfaces[p];
                        string baseInterface = this.importUserDefinedType(anInterface, "baseInterfaces", baseInterfaceRefLevel, typeParametersMap);
                        if ((baseInterface != null)) {
                            baseInterfaces.Add(baseInterface);
                        }
                        p = (p + 1);
                    }
                    while ((p < anInterfaces.Length));
                }
            }
            string inheritance = null;
            // An inheritance element is made only when there is a base class or at least one
            // interface; otherwise null is passed.
            if (((baseClass != null) 
                        || ((baseInterfaces != null) 
                        && (baseInterfaces.Count > 0)))) {
                inheritance = this.serializer.serializeInheritance("inheritance", (level + 1), null, false, false, -1, -1, -1, -1, null, baseClass, baseInterfaces);
            }
            // definition is null only on the path that set no compositeTypeKind, since every other
            // path has a nested-type array and so at least an empty list.
            string compositeSF = this.serializer.serializeCompositeTypeDeclaration(referenceName, level, tag, false, false, -1, -1, -1, -1, null, null, name, null, normalizedFullName, modifiers, compositeTypeKind, false, inheritance, typeParametersSF, definition);
            if ((nested == false)) {
                namespaceTypesSF.Add(compositeSF);
            }
            return compositeSF;
        }
        
        /// <summary>
        /// Serializes a delegate type as a delegate declaration wrapping one representing method
        /// built from the delegate's Invoke method: its parameters and return type, plus the
        /// delegate's name, modifiers and type parameters. When Invoke is not found the
        /// representing method is null and the declaration is still produced.
        /// </summary>
        protected string importDelegateDeclaration(System.Type delegateType, string referenceName, int level, string tag, string name, string fullyQualifiedName, int modifiers, System.Collections.Generic.List<string> typeParametersSF, System.Collections.Hashtable typeParametersMap)
        {
            if ((delegateType == null)) {
                return null;
            }
            string delegateSF = null;
            System.Reflection.MethodInfo method = delegateType.GetMethod("Invoke");
            if ((method != null)) {
                System.Collections.Generic.List<string> typeParametersSFM = null;
                // Each serialized type parameter is copied with a space inserted before every
                // opening <typeParameters and closing </typeParameters> tag, and these copies, not
                // the originals, go to the representing method. A null or empty input leaves
                // typeParametersSFM null.
                if ((((typeParametersSF == null) 
                            == false) 
                            && (typeParametersSF.Count > 0))) {
                    typeParametersSFM = new System.Collections.Generic.List<string>();
                    System.Collections.Generic.List<string>.Enumerator tp = typeParametersSF.GetEnumerator();
                    if (tp.MoveNext()) {
                        string typeParmSF;
                        do {
                            typeParmSF = tp.Current;
                            if ((typeParmSF != null)) {
                                typeParmSF = typeParmSF.Replace("<typeParameters", " <typeParameters");
                                if ((typeParmSF != null)) {
                                    typeParmSF = typeParmSF.Replace("</typeParameters>", " </typeParameters>");
                                    typeParametersSFM.Add(typeParmSF);
                                }
                            }
                        }
                        while (tp.MoveNext());
                    }
                }
                System.Reflection.ParameterInfo[] parameters = method.GetParameters();
                System.Collections.Generic.List<string> paramsSF = null;
                if ((parameters != null)) {
                    paramsSF = new System.Collections.Generic.List<string>();
                    int i = 0;
                    if ((0 
                                < parameters.Length)) {
                        // The representing method is at level+1, so its parameters and return type
                        // sit at level+2.
                        int paramLevel = (level + 2);
                        do {
                            System.Reflection.ParameterInfo param = parameters[i];
                            string paramSF = this.importParameter(param, "parameters", paramLevel, typeParametersMap);
                            if ((paramSF != null)) {
                                paramsSF.Add(paramSF);
                            }
                            i = (i + 1);
                        }
                        while ((i < parameters.Length));
                    }
                }
                System.Type returnType = method.ReturnType;
                string returnTypeSF = this.importType(returnType, "returnType", (level + 2), typeParametersMap);
                delegateSF = this.serializer.serializeMethodOrDestructor("Method", "representingMethod", (level + 1), null, false, false, -1, -1, -1, -1, null, null, name, null, modifiers, null, typeParametersSFM, paramsSF, returnTypeSF, null, null, false, false, false);
            }
            return this.serializer.serializeDelegateDeclaration(referenceName, level, tag, false, false, -1, -1, -1, -1, null, null, name, null, fullyQualifiedName, modifiers, delegateSF);
        }
        
        /// <summary>
        /// Serializes an enum with its underlying primitive type and one literal per value, and
        /// returns null for a null or non-enum type. Type.GetTypeCode reports an enum's underlying
        /// type code, so an int-backed enum yields TypeCode.Int32, the name System.Int32 and the
        /// primitive kind INT.
        /// </summary>
        protected string importEnumDeclaration(System.Type enumType, string referenceName, int level, string tag, string name, string fullyQualifiedName, int modifiers)
        {
            if (((enumType != null) 
                        && (enumType.IsEnum == true))) {
                System.TypeCode typeCode = System.Type.GetTypeCode(enumType);
                string typeName = ("System." 
                            + typeCode.ToString());
                string pType = this.importPrimitiveTypeFromName(typeName, "baseType", (level + 1));
                System.Collections.Generic.List<string> enumLiterals = new System.Collections.Generic.List<string>();
                // Each value gives a literal whose name is the value's ToString text and whose
                // initializer is its decimal form from Enum.Format with "d"; a member Red = 1
                // gives name Red and initializer 1. Literals sit one level below the enum.
                System.Array values = System.Enum.GetValues(enumType);
                int i = 0;
                if ((0 
                            < values.Length)) {
                    do {
                        object value = values.GetValue(i);
                        string enumLitName = value.ToString();
                        string enumLitInitialization = System.Enum.Format(enumType, value, "d");
                        string enumLitSF = this.serializer.serializeEnumLiteral("enumLiterals", (level + 1), null, false, false, -1, -1, -1, -1, null, null, enumLitName, null, enumLitInitialization);
                        if ((enumLitSF != null)) {
                            enumLiterals.Add(enumLitSF);
                        }
                        i = (i + 1);
                    }
                    while ((i < values.Length));
                }
                return this.serializer.serializeEnumDeclaration(referenceName, level, tag, false, false, -1, -1, -1, -1, null, null, name, null, fullyQualifiedName, modifiers, pType, enumLiterals);
            }
            return null;
        }
        
        /// <summary>
        /// Serializes one reflected member by its MemberType as a constructor, event, field,
        /// method, indexer or property; nested types and any other kind return null so the caller
        /// skips them. typeMember must be non-null because its Name is read first. Modifiers come
        /// from getTypeMemberDeclarationModifiers, and the parts of each member sit one level below
        /// it.
        /// </summary>
        protected string importTypeMemberDeclaration(System.Reflection.MemberInfo typeMember, string referenceName, int level, System.Collections.Hashtable typeParametersMap)
        {
            string memberDeclSF = null;
            string memberName = this.normalizeTypeName(typeMember.Name, false);
            int memberModifiers = this.getTypeMemberDeclarationModifiers(typeMember);
            memberDeclSF = null;
            switch (typeMember.MemberType) {
                case System.Reflection.MemberTypes.Constructor:
                    // Constructors are named after their declaring type rather than .ctor, so a
                    // constructor of List`1 is named List.
                    memberName = this.normalizeTypeName(typeMember.DeclaringType.Name, false);
                    System.Reflection.ConstructorInfo constructor = ((System.Reflection.ConstructorInfo)(typeMember));
                    System.Reflection.ParameterInfo[] parameters = constructor.GetParameters();
                    System.Collections.Generic.List<string> paramsSF = null;
                    if ((parameters != null)) {
                        paramsSF = new System.Collections.Generic.List<string>();
                        int j = 0;
                        if ((0 
                                    < parameters.Length)) {
                            int paramRefLevel = (level + 1);
                            do {
                                System.Reflection.ParameterInfo parameter = parameters[j];
                                string paramSF = this.importParameter(parameter, "parameters", paramRefLevel, typeParametersMap);
                                if ((paramSF != null)) {
                                    paramsSF.Add(paramSF);
                                }
                                j = (j + 1);
                            }
                            while ((j < parameters.Length));
                        }
                    }
                    memberDeclSF = this.serializer.serializeConstructor(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, memberName, null, memberModifiers, null, null, paramsSF, null, null, null, null);
                    break;
                case System.Reflection.MemberTypes.Event:
                    System.Reflection.EventInfo anEvent = ((System.Reflection.EventInfo)(typeMember));
                    // An event is written with its handler type and its add and remove accessors.
                    // GetAddMethod and GetRemoveMethod without arguments return only public
                    // accessors, so a non-public one is null and importAccessor returns null for
                    // it.
                    System.Type anEventHandlerType = anEvent.EventHandlerType;
                    string typeSF = this.importType(anEventHandlerType, "type", (level + 1), typeParametersMap);
                    System.Reflection.MethodInfo addAccessor = anEvent.GetAddMethod();
                    System.Reflection.MethodInfo removeAccessor = anEvent.GetRemoveMethod();
                    string addAccessorSF = this.importAccessor(addAccessor, "addAccessor", (level + 1), "add");
                    string removeAccessorSF = this.importAccessor(removeAccessor, "removeAccessor", (level + 1), "remove");
                    memberDeclSF = this.serializer.serializeEvent(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, memberName, null, memberModifiers, typeSF, false, null, addAccessorSF, removeAccessorSF, null);
                    break;
                case System.Reflection.MemberTypes.Field:
                    System.Reflection.FieldInfo field = ((System.Reflection.FieldInfo)(typeMember));
                    System.Type fieldType = field.FieldType;
                    string fieldTypeSF = this.importType(fieldType, "type", (level + 1), typeParametersMap);
                    // IsLiteral is true for a compile-time constant (C# const) and is passed so
                    // the serializer can tell it from an ordinary field.
                    bool isLiteral = field.IsLiteral;
                    memberDeclSF = this.serializer.serializeField(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, memberName, null, memberModifiers, fieldTypeSF, isLiteral, null);
                    break;
                case System.Reflection.MemberTypes.Method:
                    System.Reflection.MethodInfo method = ((System.Reflection.MethodInfo)(typeMember));
                    // A non-generic method has an empty argument array, so typeParametersSF is
                    // then an empty list rather than null; method type parameters are registered
                    // in typeParametersMap just like type-level ones.
                    System.Type[] typeParams = method.GetGenericArguments();
                    System.Collections.Generic.List<string> typeParametersSF = null;
                    if ((typeParams != null)) {
                        typeParametersSF = new System.Collections.Generic.List<string>();
                        int j = 0;
                        if ((0 
                                    < typeParams.Length)) {
                            int typeRefLevel = (level + 1);
                            do {
                                System.Type typeParam = typeParams[j];
                                string paramTypeSF = this.importTypeParameterDeclaration(typeParam, "typeParameters", typeRefLevel, typeParametersMap);
                                if ((paramTypeSF != null)) {
                                    typeParametersSF.Add(paramTypeSF);
                                }
                                j = (j + 1);
                            }
                            while ((j < typeParams.Length));
                        }
                    }
                    parameters = method.GetParameters();
                    paramsSF = null;
                    if ((parameters != null)) {
                        paramsSF = new System.Collections.Generic.List<string>();
                        int j = 0;
                        if ((0 
                                    < parameters.Length)) {
                            int paramRefLevel = (level + 1);
                            do {
                                System.Reflection.ParameterInfo parameter = parameters[j];
                                string paramSF = this.importParameter(parameter, "parameters", paramRefLevel, typeParametersMap);
                                if ((paramSF != null)) {
                                    paramsSF.Add(paramSF);
                                }
                                j = (j + 1);
                            }
                            while ((j < parameters.Length));
                        }
                    }
                    System.Type methodType = method.ReturnType;
                    string methodTypeSF = this.importType(methodType, "returnType", (level + 1), typeParametersMap);
                    memberDeclSF = this.serializer.serializeMethodOrDestructor("Method", referenceName, level, null, false, false, -1, -1, -1, -1, null, null, memberName, null, memberModifiers, null, typeParametersSF, paramsSF, methodTypeSF, null, null, false, false, false);
                    break;
                case System.Reflection.MemberTypes.NestedType:
                    // GetMembers also returns nested types, but importTypeDeclaration imports them
                    // separately, so they yield null here.
                    break;
                case System.Reflection.MemberTypes.Property:
                    System.Reflection.PropertyInfo property = ((System.Reflection.PropertyInfo)(typeMember));
                    System.Type propertyType = property.PropertyType;
                    // These calls return only public accessors; a missing or non-public accessor
                    // gives null and therefore no accessor element.
                    System.Reflection.MethodInfo getAccessor = property.GetGetMethod();
                    System.Reflection.MethodInfo setAccessor = property.GetSetMethod();
                    string getAccessorSF = this.importAccessor(getAccessor, "getAccessor", (level + 1), "get");
                    string setAccessorSF = this.importAccessor(setAccessor, "setAccessor", (level + 1), "set");
                    parameters = property.GetIndexParameters();
                    // A property named Item with index parameters is taken as an indexer: it is
                    // serialized under the name this, with its index parameters and the property
                    // type as returnType. Any other property, including an indexed one with
                    // another name, is written as a plain property with an auto-property flag.
                    if (((memberName.Equals("Item") == true) 
                                && ((parameters != null) 
                                && (parameters.Length > 0)))) {
                        paramsSF = new System.Collections.Generic.List<string>();
                        int j = 0;
                        if ((0 
                                    < parameters.Length)) {
                            do {
                                System.Reflection.ParameterInfo indexer = parameters[j];
                                if ((indexer != null)) {
                                    string paramSF = this.importParameter(indexer, "parameters", (level + 1), typeParametersMap);
                                    if ((paramSF != null)) {
                                        paramsSF.Add(paramSF);
                                    }
                                }
                                j = (j + 1);
                            }
                            while ((j < parameters.Length));
                        }
                        string propertyTypeSF = this.importType(propertyType, "returnType", (level + 1), typeParametersMap);
                        memberDeclSF = this.serializer.serializeIndexer(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, "this", null, memberModifiers, null, null, paramsSF, propertyTypeSF, null, null, getAccessorSF, setAccessorSF);
                    }
                    else {
                        string propertyTypeSF = this.importType(propertyType, "type", (level + 1), typeParametersMap);
                        memberDeclSF = this.serializer.serializeProperty(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, memberName, null, memberModifiers, propertyTypeSF, getAccessorSF, setAccessorSF, null, this.isAutoProperty(property));
                    }
                    break;
            }
            return memberDeclSF;
        }
        
        /// <summary>
        /// Serializes one generic parameter with its tag, default-constructor flag and primary and
        /// secondary constraints. The tag comes from typeParametersMap when the parameter was seen
        /// before, for example through an earlier reference in importType; otherwise a new tag is
        /// made and stored, so a declaration and its references share one tag.
        /// </summary>
        protected string importTypeParameterDeclaration(System.Type typeParameter, string referenceName, int level, System.Collections.Hashtable typeParametersMap)
        {
            if ((typeParameter == null)) {
                return null;
            }
            string tag;
            if (typeParametersMap.Contains(typeParameter)) {
                tag = ((string)(typeParametersMap[typeParameter]));
            }
            else {
                tag = Module1.getNewTag();
                typeParametersMap.Add(typeParameter, tag);
            }
            bool hasDefaultConstructorConstraint = false;
            bool isClassConstrained = false;
            bool isValueTypeConstrained = false;
            System.Reflection.GenericParameterAttributes flags = typeParameter.GenericParameterAttributes;
            // Flags come from GenericParameterAttributes. A struct constraint also sets
            // DefaultConstructorConstraint in reflection, so hasDefaultConstructorConstraint is
            // true for struct-constrained parameters as well as for new().
            if (((flags & System.Reflection.GenericParameterAttributes.DefaultConstructorConstraint) 
                        != 0)) {
                hasDefaultConstructorConstraint = true;
            }
            // The class and struct constraints are exclusive, so the struct flag is checked only
            // when the class flag is absent.
            if (((flags & System.Reflection.GenericParameterAttributes.ReferenceTypeConstraint) 
                        != 0)) {
                isClassConstrained = true;
            }
            else {
                if (((flags & System.Reflection.GenericParameterAttributes.NotNullableValueTypeConstraint) 
                            != 0)) {
                    isValueTypeConstrained = true;
                }
            }
            // Type constraints are split: a class type other than System.ValueType becomes the
            // primary constraint, while interfaces and other type parameters go to the secondary
            // list. System.ValueType is left out because reflection lists it for
            // struct-constrained parameters, which the flag above already covers; a later class
            // constraint would replace an earlier one.
            System.Type[] constraints = typeParameter.GetGenericParameterConstraints();
            string primaryConstraintSF = null;
            System.Collections.Generic.List<string> secondaryConstraintsSF = new System.Collections.Generic.List<string>();
            int i = 0;
            if ((0 
                        < constraints.Length)) {
                do {
                    System.Type constraint = constraints[i];
                    if (((constraint.IsGenericParameter == false) 
                                && (constraint.IsInterface == false))) {
                        if (((constraint.IsClass == true) 
                                    && ((constraint.FullName == null) 
                                    || (constraint.FullName.Equals("System.ValueType") == false)))) {
                            primaryConstraintSF = this.importUserDefinedType(constraint, "classType", (level + 2), typeParametersMap);
                        }
                    }
                    else {
                        string constrSF = this.importType(constraint, "interfacesAndParameters", (level + 2), typeParametersMap);
                        if ((constrSF != null)) {
                            secondaryConstraintsSF.Add(constrSF);
                        }
                    }
                    i = (i + 1);
                }
                while ((i < constraints.Length));
            }
            string primaryConstraint = null;
            string secondaryConstraint = null;
            // A primary constraint element is produced for the class flag, the struct flag or a
            // class type; both constraint elements sit one level below the parameter and their
            // contents two levels below.
            if ((isClassConstrained 
                        || (isValueTypeConstrained 
                        || (primaryConstraintSF != null)))) {
                primaryConstraint = this.serializer.serializePrimaryConstraint("primaryConstraint", (level + 1), null, false, false, -1, -1, -1, -1, null, isClassConstrained, isValueTypeConstrained, primaryConstraintSF);
            }
            if (((secondaryConstraintsSF != null) 
                        && (secondaryConstraintsSF.Count > 0))) {
                secondaryConstraint = this.serializer.serializeSecondaryConstraint("secondaryConstraint", (level + 1), null, false, false, -1, -1, -1, -1, null, secondaryConstraintsSF);
            }
            return this.serializer.serializeTypeParameterDeclaration(referenceName, level, tag, false, false, -1, -1, -1, -1, null, null, typeParameter.Name, null, hasDefaultConstructorConstraint, primaryConstraint, secondaryConstraint);
        }
        
        /// <summary>
        /// Serializes a reference to any type and returns null for null. ref and out types are
        /// unwrapped to their element type first, so a ref int parameter is written as int while
        /// importParameter records the passing kind. Then, in order: known System primitives,
        /// generic parameters by tag, arrays with rank and element type, pointers with their
        /// target, and everything else through importUserDefinedType.
        /// </summary>
        protected string importType(System.Type assemblyType, string referenceName, int level, System.Collections.Hashtable typeParametersMap)
        {
            while (((assemblyType != null) 
                        && (assemblyType.IsByRef == true))) {
                assemblyType = assemblyType.GetElementType();
            }
            if ((assemblyType == null)) {
                return null;
            }
            string fullyQualifiedName = this.normalizeTypeName(assemblyType.FullName, true);
            // Only System.* names can be primitive. Names outside importPrimitiveTypeFromName's
            // list, such as System.String or System.Int32[] whose array suffix stays in the full
            // name, return null and fall through; a generic parameter has a null FullName and
            // skips this test.
            if (((fullyQualifiedName != null) 
                        && fullyQualifiedName.StartsWith("System."))) {
                string primitiveType = this.importPrimitiveTypeFromName(fullyQualifiedName, referenceName, level);
                if ((primitiveType != null)) {
                    return primitiveType;
                }
            }
            // A generic parameter is resolved to a tag: first directly from the map, where
            // Hashtable returns null for a missing key, then by name within the containing type
            // through findTypeParameterFromContainer, and finally a new tag stored so later
            // references match. The reference carries only the tag, not the name.
            if (assemblyType.IsGenericParameter) {
                string typeParameterTag = ((string)(typeParametersMap[assemblyType]));
                if ((typeParameterTag == null)) {
                    typeParameterTag = this.findTypeParameterFromContainer(assemblyType, typeParametersMap);
                }
                if ((typeParameterTag == null)) {
                    typeParameterTag = Module1.getNewTag();
                    typeParametersMap.Add(assemblyType, typeParameterTag);
                }
                return this.serializer.serializeTypeParameterRef(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, typeParameterTag);
            }
            else {
                // An int[,] gives rank 2 and an element reference one level below; arrays of
                // arrays recurse through importType.
                if (assemblyType.IsArray) {
                    System.Type arrayElementType = assemblyType.GetElementType();
                    int rank = assemblyType.GetArrayRank();
                    string elementTypeSF = this.importType(arrayElementType, "componentType", (level + 1), typeParametersMap);
                    return this.serializer.serializeArrayType(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, rank, elementTypeSF);
                }
                else {
                    if (assemblyType.IsPointer) {
                        System.Type pointsTo = assemblyType.GetElementType();
                        string pointsToSF = this.importType(pointsTo, "componentType", (level + 1), typeParametersMap);
                        return this.serializer.serializePointerType(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, pointsToSF);
                    }
                }
            }
            return this.importUserDefinedType(assemblyType, referenceName, level, typeParametersMap);
        }
        
        /// <summary>
        /// Serializes a named type reference as a list of namespace parts plus a list of type-name
        /// segments. The loop walks outward through DeclaringType and inserts each segment at index
        /// 0, so segments end up outermost first: A.Outer+Inner gives namespaces [A] and segments
        /// [Outer, Inner]. The kind recorded for the whole reference is that of the innermost type,
        /// and haveTypeArgs is true if any segment has type arguments.
        /// </summary>
        protected string importUserDefinedType(System.Type assemblyType, string referenceName, int level, System.Collections.Hashtable typeParametersMap)
        {
            string typeKind = null;
            System.Type type = assemblyType;
            string tKind = null;
            bool first = true;
            System.Collections.Generic.List<string> segmentsSF = new System.Collections.Generic.List<string>();
            bool haveTypeArgs = false;
            if ((assemblyType != null)) {
                int nameRefLevel = (level + 2);
                do {
                    string name = this.normalizeTypeName(type.Name, false);
                    tKind = null;
                    // Kind per segment: classes deriving directly from Delegate or
                    // MulticastDelegate are DELEGATE, other classes CLASS, then INTERFACE, ENUM or
                    // STRUCT; IsEnum is tested before IsValueType because enums are value types
                    // too, and anything else gets a null kind.
                    if (type.IsClass) {
                        tKind = "CLASS";
                        System.Type baseType = type.BaseType;
                        if ((baseType != null)) {
                            string baseFullName = baseType.FullName;
                            if ((baseFullName != null)) {
                                if (((baseFullName.Equals("System.Delegate") == true) 
                                            || (baseFullName.Equals("System.MulticastDelegate") == true))) {
                                    tKind = "DELEGATE";
                                }
                            }
                        }
                    }
                    else {
                        if (type.IsInterface) {
                            tKind = "INTERFACE";
                        }
                        else {
                            if (type.IsEnum) {
                                tKind = "ENUM";
                            }
                            else {
                                if (type.IsValueType) {
                                    tKind = "STRUCT";
                                }
                            }
                        }
                    }
                    if (first) {
                        typeKind = tKind;
                        first = false;
                    }
                    System.Collections.Generic.List<string> typeArgumentsSF = null;
                    // Only the segment's own parameters are taken. For the innermost type these
                    // are its actual arguments; for an outer segment reached through DeclaringType
                    // they are open parameters, so each is replaced by the argument at the same
                    // position in the innermost type's list. For Outer<int>.Inner<string>, the
                    // innermost list is [int, string], and the Outer segment's T at position 0
                    // maps to int.
                    System.Collections.Generic.List<System.Type> templParamsNames = this.templateParameters(type);
                    if (((templParamsNames != null) 
                                && (templParamsNames.Count > 0))) {
                        haveTypeArgs = true;
                        typeArgumentsSF = new System.Collections.Generic.List<string>();
                        System.Collections.Generic.List<System.Type>.Enumerator typeArg = templParamsNames.GetEnumerator();
                        if (typeArg.MoveNext()) {
                            System.Type argType;
                            int typeArgsLevel = (level + 3);
                            do {
                                argType = typeArg.Current;
                                if ((type != assemblyType)) {
                                    argType = assemblyType.GetGenericArguments()[argType.GenericParameterPosition];
                                }
                                string typeArgSF = this.importType(argType, "typeArguments", typeArgsLevel, typeParametersMap);
                                if ((typeArgSF != null)) {
                                    typeArgumentsSF.Add(typeArgSF);
                                }
                            }
                            while (typeArg.MoveNext());
                        }
                    }
                    string typeNameSegment = this.serializer.serializeTypeNameSegment("typeNameSegments", nameRefLevel, null, name, tKind, typeArgumentsSF);
                    if ((typeNameSegment != null)) {
                        segmentsSF.Insert(0, typeNameSegment);
                    }
                    type = type.DeclaringType;
                }
                while ((type != null));
            }
            // The namespace is split on dots with empty pieces dropped, so
            // System.Collections.Generic gives [System, Collections, Generic]; a type with no
            // namespace gets a null list.
            System.Collections.Generic.List<string> namespacesSF = null;
            string namespaceName = assemblyType.Namespace;
            if ((namespaceName != null)) {
                char[] dot = new char[1];
                dot[0] = '.';
                string[] parts = namespaceName.Split(dot);
                if (((parts != null) 
                            && (parts.Length > 0))) {
                    namespacesSF = new System.Collections.Generic.List<string>();
                    int i = 0;
                    if ((0 
                                < parts.Length)) {
                        string part;
                        do {
                            part = parts[i];
                            if ((part.Equals("") == false)) {
                                namespacesSF.Add(part);
                            }
                            i = (i + 1);
                        }
                        while ((i < parts.Length));
                    }
                }
            }
            // The name element is one level below the reference and the segments two levels below,
            // matching nameRefLevel.
            string typeNameSF = this.serializer.serializeNamespaceOrTypeName("name", (level + 1), null, false, false, -1, -1, -1, -1, null, null, namespacesSF, segmentsSF);
            return this.serializer.serializeUserDefinedType(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, typeKind, null, haveTypeArgs, false, typeNameSF);
        }
        
        /// <summary>
        /// Serializes a get, set, add or remove accessor with its visibility; returns null when the
        /// accessor does not exist and uses the method's own name when no name is given.
        /// </summary>
        protected string importAccessor(System.Reflection.MethodInfo accessor, string referenceName, int level, string name)
        {
            if ((accessor == null)) {
                return null;
            }
            if ((name == null)) {
                name = accessor.Name;
            }
            return this.serializer.serializeAccessor(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, name, null, null, this.visibility(accessor));
        }
        
        /// <summary>
        /// Serializes a parameter's name, type and passing kind. IsIn is checked first, then IsOut,
        /// and only then ByRef, because in and out parameters are also ByRef in reflection; a ByRef
        /// parameter with neither flag is REF, and a by-value parameter gets a null kind.
        /// </summary>
        protected string importParameter(System.Reflection.ParameterInfo parameter, string referenceName, int level, System.Collections.Hashtable typeParametersMap)
        {
            if ((parameter == null)) {
                return null;
            }
            string name = parameter.Name;
            System.Type parameterType = parameter.ParameterType;
            string pType = this.importType(parameterType, "type", (level + 1), typeParametersMap);
            string parameterKind = null;
            if (parameter.IsIn) {
                parameterKind = "IN";
            }
            else {
                if (parameter.IsOut) {
                    parameterKind = "OUT";
                }
                else {
                    if (((parameterType != null) 
                                && (parameterType.IsByRef == true))) {
                        parameterKind = "REF";
                    }
                }
            }
            return this.serializer.serializeParameter(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, name, null, 0, pType, parameterKind);
        }
        
        /// <summary>
        /// Maps the full names of 14 built-in types, Boolean through Double plus Void, to the
        /// serializer's primitive kinds (System.Int16 to SHORT, System.Single to FLOAT) and
        /// serializes that kind. Any other name, including System.String and System.Object, returns
        /// null so callers treat the type as user-defined. importEnumDeclaration also calls it with
        /// a name built from a TypeCode.
        /// </summary>
        internal string importPrimitiveTypeFromName(string fullName, string referenceName, int level)
        {
            if ((fullName == null)) {
                return null;
            }
            if ((fullName.StartsWith("System.") == true)) {
                string primitiveKind = null;
                if ((fullName.Equals("System.Boolean") == true)) {
                    primitiveKind = "BOOL";
                }
                else {
                    if ((fullName.Equals("System.Byte") == true)) {
                        primitiveKind = "BYTE";
                    }
                    else {
                        if ((fullName.Equals("System.SByte") == true)) {
                            primitiveKind = "SBYTE";
                        }
                        else {
                            if ((fullName.Equals("System.Char") == true)) {
                                primitiveKind = "CHAR";
                            }
                            else {
                                if ((fullName.Equals("System.Int16") == true)) {
                                    primitiveKind = "SHORT";
                                }
                                else {
                                    if ((fullName.Equals("System.UInt16") == true)) {
                                        primitiveKind = "USHORT";
                                    }
                                    else {
                                        if ((fullName.Equals("System.Int32") == true)) {
                                            primitiveKind = "INT";
                                        }
                                        else {
                                            if ((fullName.Equals("System.UInt32") == true)) {
                                                primitiveKind = "UINT";
                                            }
                                            else {
                                                if ((fullName.Equals("System.Int64") == true)) {
                                                    primitiveKind = "LONG";
                                                }
                                                else {
                                                    if ((fullName.Equals("System.UInt64") == true)) {
                                                        primitiveKind = "ULONG";
                                                    }
                                                    else {
                                                        if ((fullName.Equals("System.Decimal") == true)) {
                                                            primitiveKind = "DECIMAL";
                                                        }
                                                        else {
                                                            if ((fullName.Equals("System.Single") == true)) {
                                                                primitiveKind = "FLOAT";
                                                            }
                                                            else {
                                                                if ((fullName.Equals("System.Double") == true)) {
                                                                    primitiveKind = "DOUBLE";
                                                                }
                                                                else {
                                                                    if ((fullName.Equals("System.Void") == true)) {
                                                                        primitiveKind = "VOID";
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if ((primitiveKind != null)) {
                    return this.serializer.serializePrimitiveType(referenceName, level, null, false, false, -1, -1, -1, -1, null, null, primitiveKind);
                }
            }
            return null;
        }
        
        /// <summary>
        /// Adds up Modifiers values for public (top-level or nested), abstract, sealed and
        /// nested-private types. Reflection reports interfaces as abstract, structs and enums as
        /// sealed, and a static class as both abstract and sealed, so those values are added too;
        /// internal or protected access adds nothing.
        /// </summary>
        protected int getTypeDeclarationModifiers(System.Type assemblyType)
        {
            int modifiers = 0;
            if ((assemblyType != null)) {
                if (((assemblyType.IsPublic == true) 
                            || (assemblyType.IsNestedPublic == true))) {
                    modifiers = (int)Modifiers.PUBLIC;
                }
                if ((assemblyType.IsAbstract == true)) {
                    modifiers = (modifiers + (int)Modifiers.ABSTRACT);
                }
                if ((assemblyType.IsSealed == true)) {
                    modifiers = (modifiers + (int)Modifiers.SEALED);
                }
                if ((assemblyType.IsNestedPrivate == true)) {
                    modifiers = (modifiers + (int)Modifiers.PRIVATE);
                }
            }
            return modifiers;
        }
        
        /// <summary>
        /// Computes a modifier sum per member kind: fields get public or private plus static;
        /// constructors and methods get abstract, public or private, sealed when final, virtual and
        /// static; properties get only READONLY when they have no set accessor; events and nested
        /// types get 0. An abstract method is also virtual in reflection, so it receives both
        /// values.
        /// </summary>
        protected int getTypeMemberDeclarationModifiers(System.Reflection.MemberInfo member)
        {
            int modifiers = 0;
            if ((member != null)) {
                switch (member.MemberType) {
                    case System.Reflection.MemberTypes.Event:
                        break;
                    case System.Reflection.MemberTypes.Field:
                        System.Reflection.FieldInfo field = ((System.Reflection.FieldInfo)(member));
                        if ((field.IsPublic == true)) {
                            modifiers = (int)Modifiers.PUBLIC;
                        }
                        else {
                            if ((field.IsPrivate == true)) {
                                modifiers = (int)Modifiers.PRIVATE;
                            }
                        }
                        if ((field.IsStatic == true)) {
                            modifiers = (modifiers + (int)Modifiers.STATIC);
                        }
                        break;
                    case System.Reflection.MemberTypes.Constructor:
                    case System.Reflection.MemberTypes.Method:
                        System.Reflection.MethodBase method = ((System.Reflection.MethodBase)(member));
                        if ((method.IsAbstract == true)) {
                            modifiers = (int)Modifiers.ABSTRACT;
                        }
                        if ((method.IsPublic == true)) {
                            modifiers = (modifiers + (int)Modifiers.PUBLIC);
                        }
                        else {
                            if ((method.IsPrivate == true)) {
                                modifiers = (modifiers + (int)Modifiers.PRIVATE);
                            }
                        }
                        if ((method.IsFinal == true)) {
                            modifiers = (modifiers + (int)Modifiers.SEALED);
                        }
                        if ((method.IsVirtual == true)) {
                            modifiers = (modifiers + (int)Modifiers.VIRTUAL);
                        }
                        if ((method.IsStatic == true)) {
                            modifiers = (modifiers + (int)Modifiers.STATIC);
                        }
                        break;
                    case System.Reflection.MemberTypes.NestedType:
                        break;
                    case System.Reflection.MemberTypes.Property:
                        System.Reflection.PropertyInfo property = ((System.Reflection.PropertyInfo)(member));
                        if ((property.CanWrite == false)) {
                            modifiers = (int)Modifiers.READONLY;
                        }
                        break;
                }
            }
            return modifiers;
        }
        
        /// <summary>
        /// Strips generic arity markers and a trailing &amp; or ?, and optionally turns '+' into
        /// '.'. Each backtick run up to the next '+' is removed, and after the last backtick
        /// everything is cut: Outer`1+Inner`2 becomes Outer+Inner, or Outer.Inner with replacePlus,
        /// and System.Collections.Generic.List`1[[...]] becomes System.Collections.Generic.List.
        /// Returns null for null.
        /// </summary>
        protected string normalizeTypeName(string name, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool replacePlus)
        {
            if ((name == null)) {
                return null;
            }
            string simpleName = name;
            int i = name.IndexOf('`');
            if ((i 
                        != -1)) {
                while ((i != -1)) {
                    int j = simpleName.IndexOf('+', i);
                    if ((j == -1)) {
                        break;
                    }
                    else {
                        simpleName = simpleName.Remove(i, (j - i));
                        i = simpleName.IndexOf('`', i);
                    }
                }
                if ((i != -1)) {
                    simpleName = simpleName.Remove(i);
                }
            }
            if ((replacePlus == true)) {
                simpleName = simpleName.Replace('+', '.');
            }
            // The last character is checked for & (by-reference) or ? and dropped, so Int32&
            // becomes Int32.
            int k = (simpleName.Length - 1);
            char symbol = simpleName[k];
            switch (symbol) {
                case '&':
                    return simpleName.Remove(k);
                case '?':
                    return simpleName.Remove(k);
            }
            return simpleName;
        }
        
        /// <summary>
        /// Recursively turns a namespace Hashtable into namespace declarations. Each entry's
        /// members are its serialized types followed by its child namespaces, serialized one level
        /// deeper with reference name namespaceMembers and a dotted full name built from the parent
        /// (A, then A.B). Each declaration gets a fresh tag, and the output follows Hashtable
        /// order, which is not sorted.
        /// </summary>
        protected System.Collections.Generic.List<string> serializeNamespaces(System.Collections.Hashtable namespaces, string referenceName, int level, string parentFullName)
        {
            System.Collections.Generic.List<string> namespacesSF = new System.Collections.Generic.List<string>();
            foreach (System.Collections.DictionaryEntry entry in namespaces) {
                string name = ((string)(entry.Key));
                NamespaceNode node = ((NamespaceNode)(entry.Value));
                string fullName = name;
                if ((parentFullName != null)) {
                    fullName = (parentFullName + "." + name);
                }
                System.Collections.Generic.List<string> members = new System.Collections.Generic.List<string>(node.getTypes());
                members.AddRange(this.serializeNamespaces(node.getNamespaces(), "namespaceMembers", (level + 1), fullName));
                namespacesSF.Add(this.serializer.serializeNamespaceDeclaration(referenceName, level, Module1.getNewTag(), false, false, -1, -1, -1, -1, null, null, name, null, fullName, null, members));
            }
            return namespacesSF;
        }
        
        /// <summary>
        /// Returns the list a top-level type's serialization goes into and reports the namespace
        /// depth through nestingDepth. All dotted parts but the last are walked through
        /// namespacesMap, creating NamespaceNode entries as needed: A.B.C sets nestingDepth 2,
        /// ensures nodes A and A.B, and returns B's type list. A name with no dot sets 0 and
        /// returns outerTypesSF; a null name returns null and leaves nestingDepth as it was.
        /// </summary>
        protected System.Collections.Generic.List<string> getTypeList(string fullName, ref int nestingDepth)
        {
            if ((fullName == null)) {
                return null;
            }
            char[] dot = new char[1];
            dot[0] = '.';
            string[] qualifiedNameParts = fullName.Split(dot);
            nestingDepth = (qualifiedNameParts.Length - 1);
            if ((nestingDepth == 0)) {
                return this.outerTypesSF;
            }
            System.Collections.Hashtable nextLevelMap = this.namespacesMap;
            System.Collections.Generic.List<string> typesList = null;
            int i = 0;
            if ((0 
                        < nestingDepth)) {
                do {
                    string part = qualifiedNameParts[i];
                    NamespaceNode node = ((NamespaceNode)(nextLevelMap[part]));
                    if ((node == null)) {
                        System.Collections.Hashtable htable = new System.Collections.Hashtable();
                        typesList = new System.Collections.Generic.List<string>();
                        node = new NamespaceNode(htable, typesList);
                        nextLevelMap.Add(part, node);
                    }
                    typesList = node.getTypes();
                    nextLevelMap = node.getNamespaces();
                    i = (i + 1);
                }
                while ((i < nestingDepth));
            }
            return typesList;
        }
        
        /// <summary>
        /// Tells whether two methods agree on name, return type, modifier sum and parameters;
        /// getTypeMembers uses it to recognise property accessors among a type's methods. When both
        /// have the same non-zero parameter count, the parameters are compared pairwise by name and
        /// type, stopping at the first difference.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected bool compareMethods(System.Reflection.MethodInfo lMethod, System.Reflection.MethodInfo rMethod)
        {
            bool ncmp = false;
            if (((lMethod.Name != null) 
                        && (rMethod.Name != null))) {
                ncmp = (lMethod.Name.CompareTo(rMethod.Name) == 0);
            }
            bool rcmp = false;
            if (((lMethod.ReturnType != null) 
                        && (rMethod.ReturnType != null))) {
                rcmp = lMethod.ReturnType.Equals(rMethod.ReturnType);
            }
            bool mcmp = (this.getTypeMemberDeclarationModifiers(lMethod) == this.getTypeMemberDeclarationModifiers(rMethod));
            System.Reflection.ParameterInfo[] lParams = lMethod.GetParameters();
            System.Reflection.ParameterInfo[] rParams = rMethod.GetParameters();
            bool pcmp = true;
            if (((lParams != null) 
                        && (rParams != null))) {
                int paramNum = rParams.Length;
                if (((lParams.Length == paramNum) 
                            && (paramNum > 0))) {
                    bool paramsEqual = true;
                    int j = paramNum;
                    int i = 0;
                    if ((0 
                                < j)) {
                        do {
                            System.Reflection.ParameterInfo lParam = ((System.Reflection.ParameterInfo)(lParams.GetValue(i)));
                            System.Reflection.ParameterInfo rParam = ((System.Reflection.ParameterInfo)(rParams.GetValue(i)));
                            if ((((lParam.Name != null) 
                                        && (rParam.Name != null)) 
                                        && (lParam.Name.CompareTo(rParam.Name) != 0))) {
                                paramsEqual = false;
                            }
                            if ((((lParam.ParameterType != null) 
                                        && (lParam.ParameterType != null)) 
                                        && (lParam.ParameterType.Equals(rParam.ParameterType) == false))) {
                                paramsEqual = false;
                            }
                            i = (i + 1);
                        }
                        while (((paramsEqual == true) 
                                    && (i < j)));
                    }
                    pcmp = paramsEqual;
                }
            }
            int match;
            if (((((ncmp && rcmp) 
                        && mcmp) 
                        && pcmp) 
                        == true)) {
                match = 1;
            }
            else {
                match = 0;
            }
            return (match != 0);
        }
        
        /// <summary>
        /// Returns the members GetMembers finds for the given flags, minus every method that
        /// compareMethods matches to a public get or set accessor of a property found with the same
        /// flags, so accessors appear only inside their property. The property scan for a method
        /// stops at its first match.
        /// </summary>
        protected System.Reflection.MemberInfo[] getTypeMembers(System.Type assemblyType, System.Reflection.BindingFlags flag)
        {
            System.Collections.Generic.List<System.Reflection.MemberInfo> members = null;
            if ((assemblyType != null)) {
                System.Reflection.MemberInfo[] allMembers = assemblyType.GetMembers(flag);
                System.Reflection.PropertyInfo[] props = assemblyType.GetProperties(flag);
                if ((allMembers != null)) {
                    members = new System.Collections.Generic.List<System.Reflection.MemberInfo>();
                    int i = 0;
                    if ((0 
                                < allMembers.Length)) {
                        do {
                            System.Reflection.MemberInfo member = allMembers[i];
                            if (((props != null) 
                                        && (member.MemberType == System.Reflection.MemberTypes.Method))) {
                                System.Reflection.MethodInfo memberMethod = ((System.Reflection.MethodInfo)(member));
                                bool isAccessor = false;
                                int j = 0;
                                if ((0 
                                            < props.Length)) {
                                    do {
                                        System.Reflection.PropertyInfo property = props[j];
                                        System.Reflection.MethodInfo getter = property.GetGetMethod();
                                        System.Reflection.MethodInfo setter = property.GetSetMethod();
                                        if ((((getter != null) 
                                                    && (this.compareMethods(memberMethod, getter) == true)) 
                                                    || ((setter != null) 
                                                    && (this.compareMethods(memberMethod, setter) == true)))) {
                                            isAccessor = true;
                                        }
                                        j = (j + 1);
                                    }
                                    while (((isAccessor == false) 
                                                && (j < props.Length)));
                                }
                                if ((isAccessor == false)) {
                                    members.Add(member);
                                }
                            }
                            else {
                                members.Add(member);
                            }
                            i = (i + 1);
                        }
                        while ((i < allMembers.Length));
                    }
                }
            }
            return members.ToArray();
        }
        
        /// <summary>
        /// Maps a method's access to an AccessorVisibility value. protected internal is tested
        /// first because it would otherwise be missed by the separate internal and protected tests;
        /// public and any other case give INHERIT.
        /// </summary>
        protected string visibility(System.Reflection.MethodInfo accessor)
        {
            if ((accessor.IsFamilyOrAssembly == true)) {
                return AccessorVisibility.PROTECTED_INTERNAL;
            }
            if ((accessor.IsAssembly == true)) {
                return AccessorVisibility.INTERNAL;
            }
            if ((accessor.IsFamily == true)) {
                return AccessorVisibility.PROTECTED;
            }
            if ((accessor.IsPrivate == true)) {
                return AccessorVisibility.PRIVATE;
            }
            return AccessorVisibility.INHERIT;
        }
        
        /// <summary>
        /// True only when both the getter and the setter exist, are public as GetGetMethod and
        /// GetSetMethod require, and each carries exactly one CompilerGeneratedAttribute declared
        /// on the method itself; a get-only property therefore gives false.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected bool isAutoProperty(System.Reflection.PropertyInfo aProperty)
        {
            System.Reflection.MethodInfo getter = aProperty.GetGetMethod();
            System.Reflection.MethodInfo setter = aProperty.GetSetMethod();
            int match;
            if ((((this.isCompilerGenerated(getter) == true) 
                        && (this.isCompilerGenerated(setter) == true)) 
                        == true)) {
                match = 1;
            }
            else {
                match = 0;
            }
            return (match != 0);
        }
        
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected bool isCompilerGenerated(System.Reflection.MethodInfo method)
        {
            if ((method == null)) {
                return false;
            }
            object[] mattrs = method.GetCustomAttributes(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false);
            int match;
            if (((mattrs != null) 
                        && (mattrs.Length == 1))) {
                match = 1;
            }
            else {
                match = 0;
            }
            return (match != 0);
        }
        
        /// <summary>
        /// Looks for an already tagged type parameter with the same name whose declaring type
        /// contains the sought parameter's declaring type, as decided by Module1.isContainedIn, and
        /// returns its tag, or null when none fits. The first match in Hashtable order wins.
        /// </summary>
        protected string findTypeParameterFromContainer(System.Type toFind, System.Collections.Hashtable typeParametersMap)
        {
            System.Collections.IEnumerator keys = typeParametersMap.Keys.GetEnumerator();
            while (keys.MoveNext()) {
                System.Type keyType = ((System.Type)(keys.Current));
                if (keyType.Name.Equals(toFind.Name)) {
                    System.Type container = keyType.DeclaringType;
                    if (Module1.isContainedIn(toFind.DeclaringType, container)) {
                        return ((string)(typeParametersMap[keyType]));
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Fallback list of public and nested-public types. When GetTypes throws
        /// ReflectionTypeLoadException, its Types array holds the types that loaded and null
        /// entries for those that failed; the null entries are skipped.
        /// </summary>
        protected System.Type[] getPublicTypesInAssembly(System.Reflection.Assembly assembly)
        {
            System.Type[] publicTypes = null;
            System.Type[] tmp;
            if ((assembly != null)) {
                try {
                    tmp = assembly.GetTypes();
                }
                catch (System.Reflection.ReflectionTypeLoadException exc) {
                    tmp = exc.Types;
                }
                publicTypes = tmp;
            }
            System.Collections.Generic.List<System.Type> list = null;
            if ((publicTypes != null)) {
                list = new System.Collections.Generic.List<System.Type>();
                int i = 0;
                if ((0 
                            < publicTypes.Length)) {
                    do {
                        System.Type type = publicTypes[i];
                        if (((type != null) 
                                    && ((type.IsPublic == true) 
                                    || (type.IsNestedPublic == true)))) {
                            list.Add(type);
                        }
                        i = (i + 1);
                    }
                    while ((i < publicTypes.Length));
                }
            }
            return list.ToArray();
        }
        
        /// <summary>
        /// Returns the generic parameters or arguments a type declares itself. Reflection gives a
        /// nested type its declaring type's parameters first, so that many leading entries are
        /// removed: Outer&lt;T&gt;.Inner&lt;U&gt; reports [T, U] and this returns [U]. A
        /// non-generic type gives an empty list.
        /// </summary>
        protected System.Collections.Generic.List<System.Type> templateParameters(System.Type type)
        {
            System.Collections.Generic.List<System.Type> localTypeParams = new System.Collections.Generic.List<System.Type>();
            System.Type[] typeParams = type.GetGenericArguments();
            int i = 0;
            if ((0 
                        < typeParams.Length)) {
                do {
                    localTypeParams.Add(typeParams[i]);
                    i = (i + 1);
                }
                while ((i < typeParams.Length));
            }
            int offset = 0;
            if (type.IsNested) {
                if (((type.IsClass || type.IsInterface) 
                            || type.IsValueType)) {
                    offset = type.DeclaringType.GetGenericArguments().Length;
                }
            }
            // For a top-level type the offset is 0 and RemoveRange leaves the list unchanged.
            localTypeParams.RemoveRange(0, offset);
            return localTypeParams;
        }
    }
}
