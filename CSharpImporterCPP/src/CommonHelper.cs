/*
 * Splits type-name text only at the top level of its angle brackets, so commas and dots inside
 * type arguments never cut it. getArgList splits an argument list at its outer commas.
 * populateSegmentDetails splits a dotted, possibly generic name into segments and fills up to
 * three parallel lists. Both walk the characters once while tracking bracket depth.
 */
using System.Collections.Generic;
using EnvDTE;

class NamespaceNode {
    private System.Collections.Hashtable namespaces;
    private System.Collections.Generic.List<string> types;
    /// <summary>
    /// Keeps the caller's hashtable and list by reference, so later changes made through either one
    /// show through the getters.
    /// </summary>
    public NamespaceNode(System.Collections.Hashtable arg_namespaces, System.Collections.Generic.List<string> arg_types) {
        namespaces = arg_namespaces;
        types = arg_types;
    }
    public System.Collections.Hashtable getNamespaces() {
        return namespaces;
    }
    public System.Collections.Generic.List<string> getTypes() {
        return types;
    }
}
class CommonHelper {
    /// <summary>
    /// Splits at commas only while depth is zero, and the pieces are not trimmed: "int,
    /// Dictionary&lt;string,int&gt;" gives "int" and " Dictionary&lt;string,int&gt;". An empty
    /// string gives one empty piece.
    /// </summary>
    public static System.Collections.Generic.List<string> getArgList(string argStr) {
        int index, depth, start;
        char c;
        System.Collections.Generic.List<string> args = new System.Collections.Generic.List<string>();
        string arg;
        char[] chars = argStr.ToCharArray();
        depth = 0;
        start = 0;
        index = 0;
        if (0 < argStr.Length)
        {
            do
            {
            c = chars[index];
                if (c == '<')
                {
                    depth = depth + 1;
                }
                else if (c == '>')
                {
                    depth = depth - 1;
                }
                else if (c == ',' && depth == 0)
                {
                    arg = argStr.Substring(start, index - start);
                    args.Add(arg);
                    start = index + 1;
                }
                index = index + 1;
            }
            while (index < argStr.Length);
        }
        // The text after the last depth-zero comma is added after the loop.
        args.Add(argStr.Substring(start));
        return args;
    }
    /// <summary>
    /// Any of the three lists may be null, and that list is then skipped. Lists that are not null
    /// get one entry per segment, appended in place. For "A.B&lt;int,string&gt;.C", the names are
    /// A, B and C, the type arguments are null, "int,string" and null, and the counts are 0, 2 and
    /// 0.
    /// </summary>
    public static void populateSegmentDetails(string fqn, ref System.Collections.Generic.List<string> segmentNameList, ref System.Collections.Generic.List<string> segmentTypeArgList, ref System.Collections.Generic.List<int> segmentParamCountList)
    {
        int typeArgStart, depth, index, paramCount, segmentStart, typeArgEnd;
        char c;
        string lastName, lastTypeArgs;
        string segmentTypeArgs;
        int segmentEnd, length;
        string segmentName;
        char[] chars = fqn.ToCharArray();
        length = fqn.Length;
        index = 0;
        typeArgStart = -1;
        typeArgEnd = -1;
        depth = 0;
        segmentStart = 0;
        paramCount = 0;
        if (0 < length)
        {
            do
            {
            c = chars[index];
                if (c == '<')
                {
                    if (depth == 0)
                    {
                        typeArgStart = index;
                    }
                    depth = depth + 1;
                }
                else if (c == '>')
                {
                    depth = depth - 1;
                    if (depth == 0)
                    {
                        // Closing the outer bracket counts the last parameter, and depth-one
                        // commas count the rest. "X<Dictionary<int,int>>" therefore counts 1.
                        paramCount = paramCount + 1;
                        typeArgEnd = index;
                    }
                }
                else if (c == ',')
                {
                    if (depth == 1)
                    {
                        paramCount = paramCount + 1;
                    }
                }
                else if (c == '.' && depth == 0)
                {
                    // A generic segment's name stops at its '<', so "B<int,string>" is recorded as
                    // "B".
                    if (typeArgStart == -1)
                    {
                        segmentEnd = index;
                    }
                    else
                    {
                        segmentEnd = typeArgStart;
                    }
                    segmentName = fqn.Substring(segmentStart, segmentEnd - segmentStart);
                    segmentTypeArgs = null;
                    if (segmentTypeArgList != null && typeArgStart != -1 && typeArgEnd != -1)
                    {
                        segmentTypeArgs = fqn.Substring(typeArgStart + 1, typeArgEnd - typeArgStart - 1);
                    }
                    if (segmentNameList != null)
                    {
                        segmentNameList.Add(segmentName);
                    }
                    if (segmentParamCountList != null)
                    {
                        segmentParamCountList.Add(paramCount);
                    }
                    if (segmentTypeArgList != null)
                    {
                        segmentTypeArgList.Add(segmentTypeArgs);
                    }
                    paramCount = 0;
                    segmentStart = index + 1;
                    typeArgStart = -1;
                    typeArgEnd = -1;
                }
                index = index + 1;
            }
            while (index < length);
        }
        // The last segment has no dot after it, so it is added here. An empty fqn still gives one
        // entry: name "", count 0 and null type arguments.
        lastTypeArgs = null;
        if (typeArgStart == -1)
        {
            lastName = fqn.Substring(segmentStart);
        }
        else
        {
            lastName = fqn.Substring(segmentStart, typeArgStart - segmentStart);
            // An unclosed '<' leaves typeArgEnd at -1, so the type arguments stay null while the
            // name is still cut at the '<'.
            if (segmentTypeArgList != null && typeArgEnd != -1)
            {
                lastTypeArgs = fqn.Substring(typeArgStart + 1, typeArgEnd - typeArgStart - 1);
            }
        }
        if (segmentNameList != null)
        {
            segmentNameList.Add(lastName);
        }
        if (segmentParamCountList != null)
        {
            segmentParamCountList.Add(paramCount);
        }
        if (segmentTypeArgList != null)
        {
            segmentTypeArgList.Add(lastTypeArgs);
        }
        return;
    }
}
