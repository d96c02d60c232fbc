using System;

// PLACEHOLDER (lead): helper C replaces this file with the real importer.
[Serializable]
public partial class SourceFileImporter : MarshalByRefObject
{
    public static string separator = Serializer.seperator;

    public SourceFileImporter(string vsProgId)
    {
        GlobalObject.vsProgID = vsProgId;
    }

    public bool importSourceFile(string projectName, string sourceFileName, string outputFileName, bool populateMethodBody, bool populateAllCompositeTypeMembers, bool retainNamespaceStructure)
    {
        return false;
    }
}
