// Stand-in for Visual Studio: how the stand-in's code model reads and changes a file's text.
// The DTE implements it: the open document's text where the file is open, else the file on disk.
namespace VisualStudio
{
    internal interface ITextHost
    {
        // path in either form (real or VS's Windows form)
        string ReadText(string path);
        // opens the file as a document if it is not open, and sets its text unsaved
        void WriteText(string path, string text);
    }
}
