// Stand-in for Visual Studio (devenv.exe): loads a solution and serves its DTE over .NET Remoting,
// on an IpcServerChannel whose port name is the progID, at object URI "DTE".
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;

namespace VisualStudio
{
    public class DevEnv
    {
        private IpcServerChannel channel;
        private DteImpl dte;

        public EnvDTE.DTE Dte { get { return dte; } }

        // devenv.exe <solution.sln> [progID] [file...]
        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: devenv.exe <solution.sln> [progID] [file...]");
                Environment.Exit(2);
            }
            string progId = args.Length > 1 ? args[1] : "VisualStudio.DTE.8.0";
            string[] files = new string[args.Length > 2 ? args.Length - 2 : 0];
            Array.Copy(args, args.Length - files.Length, files, 0, files.Length);
            DevEnv devEnv = Start(args[0], progId, files);
            Console.WriteLine("devenv: serving " + devEnv.Dte.Solution.FullName + " as ipc://" + progId + "/DTE");
            Thread.Sleep(Timeout.Infinite);
        }

        public static DevEnv Start(string solutionPath, string progId, params string[] filesToOpen)
        {
            DevEnv devEnv = new DevEnv();
            devEnv.dte = new DteImpl(solutionPath, progId);
            foreach (string file in filesToOpen)
            {
                devEnv.dte.OpenDocument(file);
            }
            // Visual Studio itself publishes its DTE as a COM object in the Running Object Table.
            // This stub registers nothing with COM, so only a remoting client that connects to
            // this channel reaches it.
            devEnv.channel = new IpcServerChannel(progId, progId);
            ChannelServices.RegisterChannel(devEnv.channel, false);
            RemotingServices.Marshal(devEnv.dte, "DTE");
            return devEnv;
        }

        public void Stop()
        {
            RemotingServices.Disconnect(dte);
            channel.StopListening(null);
            ChannelServices.UnregisterChannel(channel);
            if (DteImpl.Current == dte)
            {
                DteImpl.Current = null;
            }
        }
    }

    // Every object handed out lives as long as the stand-in does.
    public abstract class Served : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }

    // Enumerators handed out over remoting: a snapshot of the collection.
    internal class ListEnumerator : Served, IEnumerator
    {
        private readonly ArrayList items;
        private int index = -1;

        public ListEnumerator(ICollection items)
        {
            this.items = new ArrayList(items);
        }

        public object Current { get { return items[index]; } }

        public bool MoveNext()
        {
            return ++index < items.Count;
        }

        public void Reset()
        {
            index = -1;
        }
    }

    // VS reports paths in Windows form (\ separators); the stand-in takes either form.
    internal static class VsPath
    {
        public static string ToWindows(string path)
        {
            return path == null ? null : path.Replace('/', '\\');
        }

        public static string ToReal(string path)
        {
            if (path == null || Path.DirectorySeparatorChar == '\\')
            {
                return path;
            }
            return path.Replace('\\', '/');
        }

        public static string Full(string baseDir, string relative)
        {
            return Path.GetFullPath(Path.Combine(baseDir, ToReal(relative)));
        }

        public static bool Same(string a, string b)
        {
            return string.Equals(Path.GetFullPath(ToReal(a)), Path.GetFullPath(ToReal(b)), StringComparison.Ordinal);
        }
    }
}
