using System;
using System.Collections.Generic;
using System.Resources;

using EnvDTE;
using EnvDTE80;
using VSLangProj;
using VSLangProj2;
using System.Windows.Forms;
using ImporterHelper;


///<summary tool="strip">
/// The instance of this class works accross AppDomains</summary>
[Serializable]
partial class SourceParserHelper : MarshalByRefObject {

    private EnvDTE.Project mProject = null;
    private ReferenceHelper refHelper = null;
    private List<string> mImportedNameSpaceList = null;
    private List<string> mReferenceList = null;

    /// <summary>
    /// The seed project is searched first, recursing through folders, and then every project that
    /// Module1.getProject resolves from a reference name. The first match wins, so a type in the
    /// seed project hides a same-named one in a referenced project.
    /// </summary>
    private CodeType findTypeInProject(List<string> typeSegNameList, List<int> typeSegParamCountList) {
        CodeType ct;
        foreach (ProjectItem projectItem in mProject.ProjectItems) {
            FileCodeModel fcm = projectItem.FileCodeModel;
            if (fcm != null) {
                ct = findType(fcm.CodeElements, typeSegNameList, typeSegParamCountList);
                if (ct != null) return ct;
            }
            ct = findTypeInItems(projectItem.ProjectItems, typeSegNameList, typeSegParamCountList);
            if (ct != null) return ct;
        }
        // A reference that getProject doesn't resolve to a project is skipped.
        foreach (Reference reference in ((VSProject) mProject.Object).References) {
            Project project = Module1.getProject(reference.Name);
            if (project != null) {
                foreach (ProjectItem projectItem in project.ProjectItems) {
                    FileCodeModel fcm = projectItem.FileCodeModel;
                    if (fcm != null) {
                        ct = findType(fcm.CodeElements, typeSegNameList, typeSegParamCountList);
                        if (ct != null) return ct;
                    }
                    ct = findTypeInItems(projectItem.ProjectItems, typeSegNameList, typeSegParamCountList);
                    if (ct != null) return ct;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the type in the files among the given items, and in those of the folders among them.
    /// </summary>
    private CodeType findTypeInItems(ProjectItems projectItems, List<string> typeSegNameList, List<int> typeSegParamCountList) {
        CodeType ct;
        if (projectItems != null) {
            foreach (ProjectItem projectItem in projectItems) {
                FileCodeModel fcm = projectItem.FileCodeModel;
                if (fcm != null) {
                    ct = findType(fcm.CodeElements, typeSegNameList, typeSegParamCountList);
                    if (ct != null) return ct;
                }
                ct = findTypeInItems(projectItem.ProjectItems, typeSegNameList, typeSegParamCountList);
                if (ct != null) return ct;
            }
        }
        return null;
    }

    /// <summary>
    /// Matching starts at the first segment.
    /// </summary>
    private CodeType findType(CodeElements codeElements, List<string> segmentNames, List<int> segmentParamCounts) {
        return findType(codeElements, segmentNames, segmentParamCounts, 0);
    }

    /// <summary>
    /// Finds the type named by the segments from the given index on among the given elements: a namespace takes as
    /// many segments as its name has parts, a type takes one whose name and generic arity it has.
    /// </summary>
    private CodeType findType(CodeElements codeElements, List<string> segmentNames, List<int> segmentParamCounts, int index) {
        CodeType ct;
        // Running out of segments ends the branch, so a namespace that consumes every segment
        // can't itself be the answer.
        if (codeElements == null || index >= segmentNames.Count) {
            return null;
        }
        foreach (CodeElement codeElement in codeElements) {
            vsCMElement kind = codeElement.Kind;
            if (kind == vsCMElement.vsCMElementNamespace) {
                // A namespace element may have a dotted name, so it consumes one segment per name
                // part. Each part must be equal to its segment, and that segment must take no type
                // parameters. For segments [A, B, C], a namespace "A.B" moves the index from 0 to
                // 2, and its members are searched for C.
                string[] parts = codeElement.Name.Split('.');
                int next = index;
                while (next - index < parts.Length && next < segmentNames.Count
                        && parts[next - index].Equals(segmentNames[next]) && segmentParamCounts[next] == 0) {
                    next = next + 1;
                }
                // Only a match of every part descends. On a partial match the index is untouched
                // and the next sibling is tried.
                if (next - index == parts.Length) {
                    ct = findType(((CodeNamespace) codeElement).Members, segmentNames, segmentParamCounts, next);
                    if (ct != null) return ct;
                }
            } else if (kind == vsCMElement.vsCMElementClass || kind == vsCMElement.vsCMElementStruct
                    || kind == vsCMElement.vsCMElementInterface || kind == vsCMElement.vsCMElementEnum
                    || kind == vsCMElement.vsCMElementDelegate) {
                List<string> names = null;
                List<string> typeArgs = null;
                List<int> paramCounts = new List<int>();
                // The arity compared below is the last entry populateSegmentDetails gives for the
                // element's full name, so a generic Foo and a non-generic Foo are told apart.
                CommonHelper.populateSegmentDetails(codeElement.FullName, ref names, ref typeArgs, ref paramCounts);
                if (codeElement.Name.Equals(segmentNames[index]) && paramCounts[paramCounts.Count - 1] == segmentParamCounts[index]) {
                    // If this is the last segment, this element is the type. Otherwise the
                    // remaining segments are looked for among its nested members.
                    if (index == segmentNames.Count - 1) {
                        return codeElement as CodeType;
                    }
                    CodeType outer = codeElement as CodeType;
                    if (outer != null) {
                        ct = findType(outer.Members, segmentNames, segmentParamCounts, index + 1);
                        if (ct != null) return ct;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// The dotted full name of the segments, each with its type arguments.
    /// </summary>
    private String resolveName(List<string> segmentNames, List<string> typeArgs) {
        // Segments [A, List] with type arguments [null, "int"] give "A.List<int>". A missing or
        // null argument adds no angle brackets.
        String fullName = "";
        for (int i = 0; i < segmentNames.Count; i++) {
            if (i > 0) {
                fullName += ".";
            }
            fullName += segmentNames[i];
            if (typeArgs != null && i < typeArgs.Count && typeArgs[i] != null) {
                fullName += "<" + typeArgs[i] + ">";
            }
        }
        return fullName;
    }

    /// <summary>
    /// Maps a C# keyword or a simple CLR name to the simple CLR name, so "int" and "Int32" both
    /// give "Int32". Surrounding whitespace is ignored. Anything else, including "System.Int32",
    /// gives null.
    /// </summary>
    private String expandIfPrimitiveType(String typeName) {
        String ret;
        string s = typeName.Trim();
        if (s.Equals("int") || s.Equals("Int32")) {
            ret = "Int32";
        } else if (s.Equals("uint") || s.Equals("UInt32")) {
            ret = "UInt32";
        } else if (s.Equals("long") || s.Equals("Int64")) {
            ret = "Int64";
        } else if (s.Equals("ulong") || s.Equals("UInt64")) {
            ret = "UInt64";
        } else if (s.Equals("short") || s.Equals("Int16")) {
            ret = "Int16";
        } else if (s.Equals("ushort") || s.Equals("UInt16")) {
            ret = "UInt16";
        } else if (s.Equals("byte") || s.Equals("Byte")) {
            ret = "Byte";
        } else if (s.Equals("sbyte") || s.Equals("SByte")) {
            ret = "SByte";
        } else if (s.Equals("bool") || s.Equals("Boolean")) {
            ret = "Boolean";
        } else if (s.Equals("char") || s.Equals("Char")) {
            ret = "Char";
        } else if (s.Equals("float") || s.Equals("Single")) {
            ret = "Single";
        } else if (s.Equals("double") || s.Equals("Double")) {
            ret = "Double";
        } else if (s.Equals("decimal") || s.Equals("Decimal")) {
            ret = "Decimal";
        } else if (s.Equals("void") || s.Equals("Void")) {
            ret = "Void";
        } else if (s.Equals("string") || s.Equals("String")) {
            ret = "String";
        } else if (s.Equals("object") || s.Equals("Object")) {
            ret = "Object";
        } else {
            ret = null;
        }
        return ret;
    }

    public SourceParserHelper() {
    }

    /// <summary>
    /// Replaces any earlier import list, so namespaces added before this call are dropped. System
    /// is always the first prefix tried.
    /// </summary>
    public void initialize(Project project) {
        mProject = project;
        mImportedNameSpaceList = new List<string>();
        refHelper = new ReferenceHelper();
        addImportNamespace("System");
    }

    /// <summary>
    /// Returns the fully qualified name and the CodeType of the given Type that is included in the arguments.
    /// If the return value is null that means the given type is a primitive or nullable type, or it was not found.
    /// If the Type is of simple name, it searches in the Imported namespaces list aswell.
    /// To find the codetype, it searches in the seed project and any of its referenced projects.
    /// </summary>
    /// <param name="name">the Type name for which the CodeType is needed</param>
    /// <param name="fullName">the fullName of the type</param>
    /// <returns>the CodeType for the Type given by name</returns>
    public CodeType getCodeTypeFromName(String name, ref String fullName) {
        CodeType ct;
        if (mProject == null || name == null) {
            return null;
        }
        string className = name.Trim();
        // Nullable and primitive names are not looked up; both return null with fullName also set
        // to null.
        if (className.EndsWith("?") || expandIfPrimitiveType(className) != null) {
            fullName = null;
            return null;
        }

        List<int> typeParamCountList = new List<int>();
        List<string> typeSegNameList = new List<string>();
        List<string> typeArgList = new List<string>();
        // The name is first tried as written, so a fully qualified name resolves without the
        // imports.
        CommonHelper.populateSegmentDetails(className, ref typeSegNameList, ref typeArgList, ref typeParamCountList);
        ct = findTypeInProject(typeSegNameList, typeParamCountList);
        if (ct != null) {
            fullName = resolveName(typeSegNameList, typeArgList);
            return ct;
        }
        // Imported namespaces are tried in the order they were added. The first prefix that yields
        // a type decides fullName.
        foreach(string ns in mImportedNameSpaceList) {
            if (ns != null) {
                // Cleared so that each attempt starts from empty lists.
                typeSegNameList.Clear();
                typeParamCountList.Clear(); 
                typeArgList.Clear();
                CommonHelper.populateSegmentDetails(ns + "." + className, ref typeSegNameList, ref typeArgList, ref typeParamCountList);
                ct = findTypeInProject(typeSegNameList, typeParamCountList);
                if (ct != null) {
                    fullName = resolveName(typeSegNameList, typeArgList);
                    return ct;
                }
            }
        }
        // When nothing is found, fullName keeps whatever the caller passed in.
        return null;
    }

    /// <summary>
    /// Adds the given name to the imported name space list so that when ever the name has to be resolved, it will look
    /// at the namespaces also. 
    /// </summary>
    public void addImportNamespace(String name) {
        if (mImportedNameSpaceList == null) {
            mImportedNameSpaceList = new List<string>();
        }
        // Duplicates are dropped using a culture-sensitive comparison. A null name is still added;
        // the lookup loop skips null entries.
        foreach (string str in mImportedNameSpaceList) {
            if (str != null && str.CompareTo(name) == 0) {
                return;
            }
        }
        mImportedNameSpaceList.Add(name);
    }
}
