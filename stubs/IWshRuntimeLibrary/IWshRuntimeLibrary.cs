// Stand-in for IWshRuntimeLibrary, the COM interop of Windows Script Host (made from Windows'
// type library; COM does not run here). Only what RalveRo calls: WshShell.CreateShortcut, and
// IWshShortcut's TargetPath and Save. A shortcut file holds its target path as plain text.
using System.IO;

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// The shell object; it only opens shortcuts.
    /// </summary>
    public class WshShell
    {
        /// <summary>
        /// Opens the shortcut at path: an existing file gives its target back, a new one an empty
        /// target. Nothing is written until Save.
        /// </summary>
        public object CreateShortcut(string path)
        {
            return new WshShortcut(path);
        }
    }

    /// <summary>
    /// A shortcut and its target.
    /// </summary>
    public interface IWshShortcut
    {
        string TargetPath { get; set; }

        void Save();
    }

    class WshShortcut : IWshShortcut
    {
        private readonly string path;

        public string TargetPath { get; set; }

        /// <summary>
        /// "\" is read as the separator, as on Windows.
        /// </summary>
        public WshShortcut(string path)
        {
            this.path = path.Replace('\\', Path.DirectorySeparatorChar);
            TargetPath = File.Exists(this.path) ? File.ReadAllText(this.path) : string.Empty;
        }

        public void Save()
        {
            File.WriteAllText(path, TargetPath);
        }
    }
}
