// Stand-in for Visual Studio: the IDE's main window. It has nothing to show; it keeps its state and prints
// each change of it on the console. Every other member throws NotImplementedException.
using System;

namespace VisualStudio
{
    internal class WindowImpl : Served, EnvDTE.Window
    {
        // the stand-in shows no window: it starts minimized
        private EnvDTE.vsWindowState state = EnvDTE.vsWindowState.vsWindowStateMinimize;

        EnvDTE.vsWindowState EnvDTE.Window.WindowState
        {
            get { return state; }
            set
            {
                Console.WriteLine("devenv: MainWindow.WindowState " + state + " -> " + value);
                state = value;
            }
        }

        void EnvDTE.Window.SetFocus() { throw new NotImplementedException(); }
        void EnvDTE.Window.SetKind(EnvDTE.vsWindowType eKind) { throw new NotImplementedException(); }
        void EnvDTE.Window.Detach() { throw new NotImplementedException(); }
        void EnvDTE.Window.Attach(System.IntPtr lWindowHandle) { throw new NotImplementedException(); }
        object EnvDTE.Window.get_DocumentData(string bstrWhichData) { throw new NotImplementedException(); }
        void EnvDTE.Window.Activate() { throw new NotImplementedException(); }
        void EnvDTE.Window.Close(EnvDTE.vsSaveChanges SaveChanges) { throw new NotImplementedException(); }
        void EnvDTE.Window.SetSelectionContainer(ref object[] Objects) { throw new NotImplementedException(); }
        void EnvDTE.Window.SetTabPicture(object Picture) { throw new NotImplementedException(); }
        EnvDTE.Windows EnvDTE.Window.Collection { get { throw new NotImplementedException(); } }
        bool EnvDTE.Window.Visible { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        int EnvDTE.Window.Left { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        int EnvDTE.Window.Top { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        int EnvDTE.Window.Width { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        int EnvDTE.Window.Height { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.vsWindowType EnvDTE.Window.Type { get { throw new NotImplementedException(); } }
        EnvDTE.LinkedWindows EnvDTE.Window.LinkedWindows { get { throw new NotImplementedException(); } }
        EnvDTE.Window EnvDTE.Window.LinkedWindowFrame { get { throw new NotImplementedException(); } }
        System.IntPtr EnvDTE.Window.HWnd { get { throw new NotImplementedException(); } }
        string EnvDTE.Window.Kind { get { throw new NotImplementedException(); } }
        string EnvDTE.Window.ObjectKind { get { throw new NotImplementedException(); } }
        object EnvDTE.Window.Object { get { throw new NotImplementedException(); } }
        EnvDTE.ProjectItem EnvDTE.Window.ProjectItem { get { throw new NotImplementedException(); } }
        EnvDTE.Project EnvDTE.Window.Project { get { throw new NotImplementedException(); } }
        EnvDTE.DTE EnvDTE.Window.DTE { get { throw new NotImplementedException(); } }
        EnvDTE.Document EnvDTE.Window.Document { get { throw new NotImplementedException(); } }
        object EnvDTE.Window.Selection { get { throw new NotImplementedException(); } }
        bool EnvDTE.Window.Linkable { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        string EnvDTE.Window.Caption { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        bool EnvDTE.Window.IsFloating { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        bool EnvDTE.Window.AutoHides { get { throw new NotImplementedException(); } set { throw new NotImplementedException(); } }
        EnvDTE.ContextAttributes EnvDTE.Window.ContextAttributes { get { throw new NotImplementedException(); } }
    }
}
