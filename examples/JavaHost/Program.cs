// Example: plays the Java tool's part. It loads CSharpImporterCPP.dll, finds a Java_* function by name (as a JVM
// resolves a native method), hands it a JNIEnv whose function table holds NewString (163), GetStringChars (165) and
// ReleaseStringChars (166), passes its command-line words as the arguments (a jstring each, or 0/1 for a jboolean)
// and prints what comes back. It makes the library's public .NET calls when they are named.
//   JavaHost.exe <function> [argument...]    e.g.  JavaHost.exe getProjectNamesAsString
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using EnvDTE;
using VSLangProj;

namespace JavaHost
{
    /// <summary>
    /// Every call shares one JNIEnv, built on the first native call and never freed. Every jstring
    /// passed in or returned is freed when its Call ends.
    /// </summary>
    public static unsafe class Program
    {
        /// <summary>
        /// Holds each bridge delegate for the life of the process. The table in Env keeps only a
        /// function pointer made from the delegate, and that pointer stops working once the
        /// delegate is collected.
        /// </summary>
        private static readonly List<Delegate> bridges = new List<Delegate>();
        private static IntPtr env = IntPtr.Zero;

        /// <summary>
        /// The library is found through a public type it contains. Its Module1 type is then looked
        /// up by name, because the native entry points, getProject and the table's delegate types
        /// are all reached by reflection on it.
        /// </summary>
        private static readonly Assembly library = typeof(assemblyimporter.AssemblyImporter).Assembly;
        private static readonly Type module1 = library.GetType("Module1");

        public static int Main(string[] args)
        {
            // With no function named, the host prints usage and exits with 2. Otherwise it exits
            // with 0, even when the result is null.
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: JavaHost.exe <function> [argument...]");
                return 2;
            }
            // Everything after the function name is passed on as its arguments: "JavaHost.exe f a
            // b" calls f with {"a", "b"}.
            string[] rest = new string[args.Length - 1];
            Array.Copy(args, 1, rest, 0, rest.Length);
            string result = Call(args[0], rest);
            // A null jstring and a void function both print as "(null)".
            Console.WriteLine(result ?? "(null)");
            return 0;
        }

        // Calls the function named (the last part of a Java_* name, or a public .NET call) and answers its result as
        // text: a jstring's text (null for a null jstring), a jboolean as "0" or "1", null for void.
        public static string Call(string function, params string[] args)
        {
            switch (function)
            {
                // Two arguments call the overload that returns a string. Three arguments call the
                // one that returns nothing, and the second argument is answered instead. Only the
                // exact word "1" counts as true here, while CallNative also accepts "true".
                case "importAssembly":
                    assemblyimporter.AssemblyImporter importer = new assemblyimporter.AssemblyImporter();
                    if (args.Length == 2)
                    {
                        return importer.importAssembly(args[0], args[1] == "1");
                    }
                    importer.importAssembly(args[0], args[1], args[2] == "1");
                    return args[1];
                case "getProjectRefMap":
                    // Entries are printed as key=value and sorted ordinally, so the output does
                    // not depend on the Hashtable's enumeration order.
                    Hashtable map = new ImporterHelper.ReferenceHelper().getProjectRefMap(args[0], args[1]);
                    List<string> lines = new List<string>();
                    foreach (DictionaryEntry entry in map)
                    {
                        lines.Add(entry.Key + "=" + entry.Value);
                    }
                    lines.Sort(StringComparer.Ordinal);
                    return string.Join("\n", lines);
                case "getProjectReference":
                    List<string> projects = new ImporterHelper.ReferenceHelper().getProjectReference(GetVSProject(args[0]));
                    return projects == null ? null : string.Join("\n", projects);
                case "loadInProjectRefDomain":
                    VSProject vsProject = GetVSProject(args[0]);
                    if (vsProject == null)
                    {
                        return null;
                    }
                    // The reference is matched by exact, case-sensitive Name, and the first match
                    // is used. A missing project or reference gives null.
                    foreach (Reference reference in vsProject.References)
                    {
                        if (reference.Name == args[1])
                        {
                            Assembly assembly = new ImporterHelper.ReferenceHelper().loadInProjectRefDomain(reference);
                            return assembly == null ? null : assembly.FullName;
                        }
                    }
                    return null;
            }
            return CallNative(function, args);
        }

        private static VSProject GetVSProject(string projectName)
        {
            // getProject is found with only the NonPublic and Static binding flags, so it must be
            // a non-public static method of Module1.
            MethodInfo getProject = module1.GetMethod("getProject", BindingFlags.Static | BindingFlags.NonPublic);
            Project project = (Project)getProject.Invoke(null, new object[] { projectName });
            return project == null ? null : (VSProject)project.Object;
        }

        private static string CallNative(string function, string[] args)
        {
            MethodInfo native = null;
            foreach (MethodInfo m in module1.GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
            {
                // The name must start with "Java_" and end with "_" plus the function:
                // "getProjectNamesAsString" matches any Java_..._getProjectNamesAsString. If
                // several methods match, the last one found is used.
                if (m.Name.StartsWith("Java_") && m.Name.EndsWith("_" + function))
                {
                    native = m;
                }
            }
            if (native == null)
            {
                throw new ArgumentException("no Java_* function named " + function);
            }
            ParameterInfo[] parameters = native.GetParameters();
            // The first two parameters of a JNI function are the JNIEnv and the class or object,
            // so the caller supplies the rest. A method with 4 parameters takes 2 words.
            if (args.Length != parameters.Length - 2)
            {
                throw new ArgumentException(function + " takes " + (parameters.Length - 2) + " arguments");
            }
            object[] values = new object[parameters.Length];
            values[0] = Env();
            // The class or object argument is passed as zero.
            values[1] = IntPtr.Zero;
            List<GCHandle> handles = new List<GCHandle>();
            for (int i = 0; i < args.Length; i++)
            {
                Type type = parameters[i + 2].ParameterType;
                // A byte parameter is a jboolean: "1" or "true" gives 1, and any other word gives
                // 0.
                if (type == typeof(byte))
                {
                    values[i + 2] = (byte)(args[i] == "1" || args[i] == "true" ? 1 : 0);
                }
                else
                {
                    // Any other parameter gets a jstring, which is the IntPtr form of a GCHandle
                    // to the .NET string. The table's functions turn it back into the string with
                    // GCHandle.FromIntPtr.
                    GCHandle handle = GCHandle.Alloc(args[i]);
                    handles.Add(handle);
                    values[i + 2] = GCHandle.ToIntPtr(handle);
                }
            }
            try
            {
                object result = native.Invoke(null, values);
                if (result is byte)
                {
                    return ((byte)result).ToString();
                }
                // A pointer-typed return value comes back from MethodInfo.Invoke boxed as
                // System.Reflection.Pointer. It is unboxed to the handle that NewStringImpl made.
                if (result is Pointer)
                {
                    IntPtr jstring = (IntPtr)Pointer.Unbox(result);
                    if (jstring == IntPtr.Zero)
                    {
                        return null;
                    }
                    GCHandle handle = GCHandle.FromIntPtr(jstring);
                    // The returned handle is added to the list, so it is freed in the finally
                    // block after its Target has been read.
                    handles.Add(handle);
                    return (string)handle.Target;
                }
                return null;
            }
            finally
            {
                // Frees the argument handles and the returned string's handle, so no jstring
                // outlives the Call that made it.
                foreach (GCHandle handle in handles)
                {
                    handle.Free();
                }
            }
        }

        // The JNIEnv: a pointer to the function table. A jstring is a GCHandle of a .NET string.
        private static IntPtr Env()
        {
            // The table and the env are allocated once and kept for the rest of the run.
            if (env == IntPtr.Zero)
            {
                // The table has 229 entries, all zero except NewString (163), GetStringChars (165)
                // and ReleaseStringChars (166). A call through any other entry goes to a null
                // pointer.
                IntPtr* table = (IntPtr*)Marshal.AllocHGlobal(229 * IntPtr.Size);
                for (int i = 0; i < 229; i++)
                {
                    table[i] = IntPtr.Zero;
                }
                table[163] = Marshal.GetFunctionPointerForDelegate(Bridge("NewString", "NewStringImpl"));
                table[165] = Marshal.GetFunctionPointerForDelegate(Bridge("GetStringChars", "GetStringCharsImpl"));
                table[166] = Marshal.GetFunctionPointerForDelegate(Bridge("ReleaseStringChars", "ReleaseStringCharsImpl"));
                // As in JNI, a JNIEnv points to a word that holds the table's address, so the
                // native code finds a function at (*env)[index].
                env = Marshal.AllocHGlobal(IntPtr.Size);
                *(IntPtr**)env = table;
            }
            return env;
        }

        // A table entry as a delegate of the library's own type for that entry, calling the implementation here
        // (Mono hands a delegate that it made a function pointer of back as it was, of its own type).
        private static Delegate Bridge(string entry, string implementation)
        {
            // The delegate type is the nested type in Module1 whose name is the entry's name, so
            // its signature is the one the library declares for that entry.
            Type delegateType = module1.GetNestedType(entry, BindingFlags.NonPublic | BindingFlags.Public);
            MethodInfo invoke = delegateType.GetMethod("Invoke");
            ParameterInfo[] parameters = invoke.GetParameters();
            Type[] types = new Type[parameters.Length];
            for (int i = 0; i < types.Length; i++)
            {
                types[i] = parameters[i].ParameterType;
            }
            // The dynamic method takes the delegate's parameter and return types. It is attached
            // to Program's module with visibility checks skipped, so it can call the private Impl
            // methods.
            DynamicMethod method = new DynamicMethod(entry, invoke.ReturnType, types, typeof(Program).Module, true);
            ILGenerator il = method.GetILGenerator();
            for (int i = 0; i < types.Length; i++)
            {
                // Loads each argument in order and passes it straight to the Impl method, whose
                // parameters must therefore match the delegate's types one for one.
                il.Emit(OpCodes.Ldarg, (short)i);
            }
            il.Emit(OpCodes.Call, typeof(Program).GetMethod(implementation, BindingFlags.NonPublic | BindingFlags.Static));
            il.Emit(OpCodes.Ret);
            Delegate bridge = method.CreateDelegate(delegateType);
            bridges.Add(bridge);
            return bridge;
        }

        private static IntPtr NewStringImpl(IntPtr env, char* unicodeChars, int len)
        {
            // Copies len UTF-16 chars into a new string and returns a new GCHandle to it as the
            // jstring.
            return GCHandle.ToIntPtr(GCHandle.Alloc(new string(unicodeChars, 0, len)));
        }

        // As HotSpot does, a NUL-terminated copy
        private static IntPtr GetStringCharsImpl(IntPtr env, IntPtr str, byte* isCopy)
        {
            // isCopy may be null, as JNI allows. When it is given, it is told that the chars are a
            // copy.
            if (isCopy != null)
            {
                *isCopy = 1;
            }
            // StringToHGlobalUni returns an unmanaged UTF-16 copy with a NUL terminator. It must
            // be handed back to ReleaseStringChars, which frees it.
            return Marshal.StringToHGlobalUni((string)GCHandle.FromIntPtr(str).Target);
        }

        private static void ReleaseStringCharsImpl(IntPtr env, IntPtr str, IntPtr chars)
        {
            // Frees only the copy made by GetStringCharsImpl. The jstring's handle is left alone,
            // because CallNative frees the handles.
            Marshal.FreeHGlobal(chars);
        }
    }
}
