using System;
using System.Collections.Generic;
using System.Collections;
using System.Resources;
using System.Runtime.InteropServices;

using EnvDTE;
using EnvDTE80;
using VSLangProj;
using VSLangProj2;
using System.Windows.Forms;
using System.Reflection;

namespace ImporterHelper {
/// <summary>
/// This class retrieves all required assemblies and its path
/// </summary>
[Serializable]
public class ReferenceHelper : MarshalByRefObject
{
    /// <summary>
    /// Accumulates paths across all calls to getReferences(AssemblyName) on this instance. Only the
    /// constructors assign it, and that method returns this same list object, so results grow from
    /// call to call.
    /// </summary>
    private List<string> refList;

    /// <summary>
    /// Loads the assembly into the current AppDomain only to learn its location. Any load failure
    /// gives null instead of an exception.
    /// </summary>
    private string getAssemblyPath(System.Reflection.AssemblyName an) {
        try
        {
            System.Reflection.Assembly assembly = AppDomain.CurrentDomain.Load(an);
            if (assembly != null)
            {
                string path = assembly.Location.Replace("file:///", "").Replace("/", "\\");
                return path;
            }
            else
            {
                return null;
            }
        }
        catch (Exception e)
        {
            return null;
        }
    }

    private string getAssemblyPath(System.Reflection.Assembly assembly) {
        string path = assembly.Location.Replace("file:///", "").Replace("/", "\\");
        return path;
    }

    public ReferenceHelper(string vsProgId)
    {
        GlobalObject.vsProgID = vsProgId;
        refList = new List<string>();
    }

    public ReferenceHelper()
    {
        refList = new List<string>();
    }

    /// <summary>
    /// Adds all external references to the list and returns if recurse is false. 
    /// If it is true, it will be called recursivly and will add all the references used, till the CLR namespaces.
    /// </summary>
    public List<string> getReferences(VSProject vsProject, [MarshalAs(UnmanagedType.U1)] bool recurse)
    {
        List<string> list = new List<string>();
        References refs = vsProject.References;
        if (recurse)
        {

            Console.WriteLine("Getting recursive References");
            for (int i = 1; i <= refs.Count; i++)
            {
                Reference r = refs.Item(i);
                try
                {
                    List<string> list2 = getReferences(System.Reflection.AssemblyName.GetAssemblyName(r.Path));
                    foreach (string s in list2)
                    {
                        if (!list.Contains(s))
                        {
                            string sr = s.Trim();
                            if (!sr.Equals(""))
                            {
                                list.Add(sr);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    if (r.Path.Trim().Length > 0)
                        list.Add(r.Path);
                }
            }
            return list;
        }
        // Paths that are empty or whitespace are skipped; the others are added untrimmed.
        for (int i = 1; i <= refs.Count; i++)
        {
            Reference r = refs.Item(i);
            string a = r.Path;
            a = a.Trim();
            if (a.Length > 0)
            {
                list.Add(r.Path);
            }
        }
        return list;
    }

    /// <summary>
    /// Given an assembly name, retrieves all references used , and recursivly refereces used by these references, till we 
    /// reach external libraries like DotNet framework, or COM libraries.
    /// </summary>
    public List<string> getReferences(System.Reflection.AssemblyName reference)
    {
        try
        {
            System.Reflection.Assembly assembly = AppDomain.CurrentDomain.Load(reference);

            string path = getAssemblyPath(reference);
            if (path != null)
            {
                path = path.Trim();
                if (path.Length > 0 && !refList.Contains(path))
                    refList.Add(path);
            }

            if (assembly != null)
            {
                System.Reflection.AssemblyName[] list = assembly.GetReferencedAssemblies();
                for (int i = 0; i < list.Length; i++)
                {
                    System.Reflection.AssemblyName a = list[i];
                    path = getAssemblyPath(a);
                    if (path != null)
                    {
                        path = path.Trim();
                        if (path.Length > 0 && !refList.Contains(path))
                        {
                            // The path is recorded before recursing into it, which marks it
                            // visited and stops reference cycles from looping forever.
                            refList.Add(path);
                            List<string> l = getReferences(a);
                            foreach (string str in l)
                            {
                                string str1 = str.Trim();
                                if (str1.Length > 0 && !refList.Contains(str1))
                                    refList.Add(str1);
                            }
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            return null;
        }

        return refList;
    }

    /// <summary>
    /// Given a reference of a project, this method loads the reference assemblies in the App domain so that they will 
    /// be accessible later.
    /// </summary>
    public Assembly loadInProjectRefDomain(Reference reference)
    {
        Assembly assem = null;
        try
        {
            AssemblyName an = AssemblyName.GetAssemblyName(reference.Path);
            assem = AppDomain.CurrentDomain.Load(an);
        }
        catch (Exception e)
        {
            Console.WriteLine(e);
        }
        return assem;
    }

    /// <summary>
    /// Given the seed project this method returns all references used by the seed project and all its referenced project
    /// Since we are not interested in the referenced of our referenced project, we do not recurse.
    /// </summary>
    public Hashtable getProjectRefMap(string vsIDE, string seedProjectName)
    {
        Hashtable ht = new Hashtable();
        List<string> projectsNames = new List<string>();
        Module1.setProgID(vsIDE);

        if (Module1.getProject(seedProjectName) == null)
        {
            try
            {
                DTE dte = Module1.getActiveDTE();
                if (dte != null)
                {
                    foreach (Project project in Module1.getProjects(dte.Solution))
                    {
                        projectsNames.Add(project.Name);
                    }
                }
            }
            catch (Exception e)
            {
            }
        }
        else
        {
            projectsNames.Add(seedProjectName);
        }
        int i = 0, length = projectsNames.Count;
        while (i < length)
        {

            Project p = (Module1.getProject(projectsNames[i]));
            if (p != null)
            {
                foreach (Reference reference in ((VSProject)p.Object).References)
                {
                    if (!ht.ContainsKey(reference.Name))
                        ht.Add(reference.Name, reference.Path);
                    // References that are themselves projects in the solution are appended to the
                    // work list, so their references are collected too; the Contains check stops
                    // each project from being visited twice.
                    if (Module1.getProject(reference.Name) != null)
                    {
                        if (!projectsNames.Contains(reference.Name))
                        {
                            projectsNames.Add(reference.Name);
                            // length is kept equal to the list count so that projects appended
                            // during the walk are also visited.
                            ++length;
                        }
                    }
                }
            }
            ++i;
        }
        return ht;
    }

    /// <summary>
    /// This method gets all references used by the given project and returns. This includes DotNet framework and any
    /// other projects in the current solution
    /// </summary>
    public List<string> getProjectReference(VSProject vsProject)
    {
        try
        {
            DTE dte = Module1.getActiveDTE();
            if (dte == null)
            {
                Console.WriteLine("recieved NULL");
                return null;
            }
            List<Project> projects = Module1.getProjects(dte.Solution);
            List<string> projectNames = new List<string>();
            foreach (Project project in projects)
            {
                projectNames.Add(project.Name);
            }
            List<string> projList = new List<string>();
            foreach (Reference reference in vsProject.References)
            {
                if (reference.Name.Trim().Length > 0 && projectNames.Contains(reference.Name) == true)
                {
                    projList.Add(reference.Name.Trim());
                }
            }
            return projList;
        }
        catch (Exception e)
        {
        }
        return null;
    }
}

}
