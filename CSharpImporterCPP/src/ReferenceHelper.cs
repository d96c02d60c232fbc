/*
 * Collects the file paths of assemblies that a Visual Studio project references. It can read them
 * directly from the project's reference list, or load each referenced assembly and follow its
 * references transitively. The recursive walk records every path it finds in refList, a field
 * shared by all calls on one instance. That field both prevents revisits and is the list returned,
 * so results accumulate across calls.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using VSLangProj;
using EnvDTE;

class ReferenceHelper
{
        /// <summary>
        /// Paths gathered by the recursive walk; it is never cleared, which also keeps reference
        /// cycles from recursing forever.
        /// </summary>
        List<string> refList;

        private string getAssemblyPath(AssemblyName an){
            try
            {
                Assembly assembly = Assembly.Load(an);
                if (assembly != null){
                    return assembly.Location.Replace("file:///", "").Replace("/", @"\");
                }
                return null;
            }
            catch (Exception) { } return null;
        }

        private string getAssemblyPath(Assembly assembly)
        {
            return assembly.Location.Replace("file:///", "").Replace("/", @"\");
        }

        public ReferenceHelper()
        {
            refList = new List<String>();
        }

        //Get References from the VSProject
        public List<string> getReferences(VSProject vsProject, bool recurse)
        {
            List<string> files = new List<string>();
            References references = vsProject.References;
            if (!recurse){
                // EnvDTE collections are 1-based, so i runs from 1 to Count inclusive.
                for(int i=1; i<=references.Count; i++){
                    Reference reference = references.Item(i);
                    files.Add(reference.Path);
                }
            } else {
                Console.WriteLine("Getting recursive References");
                for (int i = 1; i <= references.Count; i++){
                    Reference reference = references.Item(i);
                    // If loading or walking a reference throws, the catch keeps just that
                    // reference's own path.
                    try {   
                        List<String> recReferences = getReferences(AssemblyName.GetAssemblyName(reference.Path));
                        foreach (string file in recReferences){
                            if (!files.Contains(file)){
                                string path = file.Trim();
                                // Blank entries from the walk are dropped.
                                if (!path.Equals(""))
                                {
                                    files.Add(path);
                                }
                            }
                        }
                    } catch (Exception) { files.Add(reference.Path); }
                }
            }
            return files;
        }

        public List<string> getReferences(AssemblyName reference)
        {
            try
            {
                Assembly assembly = Assembly.Load(reference);
                string assemblyPath = getAssemblyPath(reference);
                // The root is recorded before its dependencies, so it appears first on a fresh
                // instance.
                if (!refList.Contains(assemblyPath))
                    refList.Add(assemblyPath);
                if (assembly != null)
                {
                    AssemblyName[] refAssembly = assembly.GetReferencedAssemblies();
                    for (int i = 0; i < refAssembly.Length; i++)
                    {
                        AssemblyName referencedAssembly = refAssembly[i];
                        assemblyPath = getAssemblyPath(referencedAssembly);
                        // Unloadable assemblies (null path) are skipped, and an already-recorded
                        // path is not recursed into again.
                        if (assemblyPath != null && !refList.Contains(assemblyPath))
                        {
                            refList.Add(assemblyPath);
                            foreach (string path in getReferences(referencedAssembly))
                            {
                                if (!refList.Contains(path))
                                {
                                    refList.Add(path);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure here returns null instead of the partially filled list.
                return null;
            }
            return refList;
        }
    
}
