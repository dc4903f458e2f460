// Stand-in for Windows Script Host's COM library IWshRuntimeLibrary (a Windows host that does not
// exist here): only the members the installer calls. Save writes the shortcut's fields as text to
// the shortcut's path instead of a binary .lnk file.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string IconLocation { get; set; }
        string Description { get; set; }
        void Save();
    }

    public class WshShellClass
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }
    }

    class WshShortcut : IWshShortcut
    {
        readonly string fullName;

        public WshShortcut(string fullName)
        {
            this.fullName = fullName;
        }

        public string TargetPath { get; set; }
        public string IconLocation { get; set; }
        public string Description { get; set; }

        public void Save()
        {
            File.WriteAllLines(fullName, new[] { "TargetPath=" + TargetPath, "IconLocation=" + IconLocation, "Description=" + Description });
        }
    }
}
