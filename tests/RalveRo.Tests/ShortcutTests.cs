/*
 * Checks that an archive run with CreateShortcut moves a file into the archive folder and leaves a
 * ".lnk" in its place, and that a restore brings the file back and deletes the shortcut.
 * ShortcutReader derives from ArchiveBase only to reach GetTargetFileShortcut from a subclass, so
 * the target is read the way the archive code reads it.
 */
using System.IO;
using Xunit;

namespace RalveRo.Tests
{
    /// <summary>
    /// The shortcut an archive leaves where a file was, and its restore.
    /// </summary>
    public class ShortcutTests
    {
        /// <summary>
        /// Gives the archive's own reading of a shortcut's target.
        /// </summary>
        private class ShortcutReader : ArchiveBase
        {
            public ShortcutReader(TaskClass task) : base(task)
            {
            }

            public string Target(string shortcut)
            {
                return GetTargetFileShortcut(shortcut);
            }
        }

        [Fact]
        public void ArchiveLeavesShortcutAndRestoreRemovesIt()
        {
            AppConfig.setAppConfig();
            Program.stringsCatalog = new NGettext.Catalog();
            Program.consoleMode = true;
            string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string src = Directory.CreateDirectory(Path.Combine(root, "src")).FullName;
            string dst = Directory.CreateDirectory(Path.Combine(root, "dst")).FullName;
            // The logs go into the temp root, which is deleted with everything else at the end.
            Program.settings = new UserSettings { Language = "en", LogPath = root, LogFormat = "txt" };
            File.WriteAllText(Path.Combine(src, "a.txt"), "a");
            // Both dates are null, and the file written just before must still be archived.
            TaskClass task = new TaskClass { Name = "shortcut", PathFrom = src, PathTo = dst, StartDate = null, EndDate = null, CreateShortcut = true };

            // The archive is disposed before the restore starts on the same folders.
            using (Archive archive = new Archive(task))
            {
                archive.Start();
            }
            // The shortcut is the file name plus ".lnk", and it must point at the same name in the
            // archive folder.
            string shortcut = Path.Combine(src, "a.txt.lnk");
            Assert.False(File.Exists(Path.Combine(src, "a.txt")));
            Assert.Equal(Path.Combine(dst, "a.txt"), new ShortcutReader(task).Target(shortcut).Replace('\\', '/'));

            using (Restoration restoration = new Restoration(task))
            {
                restoration.Start();
            }
            Assert.True(File.Exists(Path.Combine(src, "a.txt")));
            Assert.False(File.Exists(shortcut));
            Directory.Delete(root, true);
        }
    }
}
