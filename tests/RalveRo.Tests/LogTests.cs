/*
 * Runs whole jobs (archive, restoration, relocation and estimation) on temporary trees that
 * Prepare builds, then checks file counts, where the files ended up, and the text of the logs.
 * Every test rewrites the static state in Program and its settings through Prepare, so the class
 * joins the "Program" collection, which xUnit runs one test at a time. Later tests chain several
 * runs on one task to cover shortcuts, orphan handling, history, many files, and a history log
 * that cannot be written. The temporary roots are not removed afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using NGettext;
using Xunit;

namespace RalveRo.Tests
{
    /// <summary>
    /// Test classes in one xUnit collection do not run in parallel, which keeps these tests from
    /// overwriting each other's Program settings mid-run.
    /// </summary>
    [Collection("Program")]
    public class LogTests
    {
        /// <summary>
        /// Program state for a run, and a task whose source holds a\b\f.txt, two folders deep, with
        /// no date rule and no shortcut. Console mode, so an error is logged, never shown in a box.
        /// </summary>
        internal static TaskClass Prepare(string logFormat = "txt")
        {
            AppConfig.setAppConfig();
            // A new uniquely named root per call keeps each test's src and dst apart from any
            // other test's.
            string root = Path.Combine(Path.GetTempPath(), "ralvero-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "src", "a", "b"));
            Directory.CreateDirectory(Path.Combine(root, "dst"));
            File.WriteAllText(Path.Combine(root, "src", "a", "b", "f.txt"), "data");
            Program.stringsCatalog = new Catalog();
            Program.consoleMode = true;
            // Logs and task files go into the same temporary root, and the caller picks the log
            // format.
            Program.settings = new UserSettings { Language = "en", LogPath = root, TaskPath = root, LogFormat = logFormat };
            return new TaskClass { Name = "Docs", PathFrom = Path.Combine(root, "src"), PathTo = Path.Combine(root, "dst"), StartDate = null, EndDate = null, CreateShortcut = false };
        }

        [Theory]
        [InlineData("txt")]
        [InlineData("html")]
        public void ArchiveLogRendersHeaderSummaryAndEntries(string format)
        {
            TaskClass task = Prepare(format);
            var archive = new Archive(task);
            archive.Start();

            // The log file's extension follows LogFormat, "txt" or "html".
            Assert.EndsWith("." + format, archive.logmanager.logPath);
            string log = File.ReadAllText(archive.logmanager.logPath);
            Assert.Contains("Archiving task : Docs", log);
            // The header names the read-only option even when it is off.
            Assert.Contains("Only readonly files", log);
            Assert.Contains(task.PathTo, log);
            Assert.Contains("Archived files", log);
            Assert.Contains("Archiving finished.", log);
            Assert.Contains("File archived", log);
        }

        [Fact]
        public void FileTwoFoldersDeepIsArchivedThenRestored()
        {
            TaskClass task = Prepare();
            string source = Path.Combine(task.PathFrom, "a", "b", "f.txt");
            var archive = new Archive(task);
            archive.Start();
            Assert.Equal(1, archive.fileCounts.archived);
            Assert.Equal(0, archive.fileCounts.inerror);
            Assert.False(File.Exists(source));
            // The file keeps its relative place a\b under the destination.
            Assert.True(File.Exists(Path.Combine(task.PathTo, "a", "b", "f.txt")));

            var restoration = new Restoration(task);
            restoration.Start();
            Assert.False(restoration.error);
            Assert.Equal(1, restoration.fileCounts.restored);
            Assert.Equal(0, restoration.fileCounts.inerror);
            Assert.True(File.Exists(source));
            // After the restore no folders are left in the destination, so the emptied a\b chain
            // is expected to be removed too.
            Assert.Empty(Directory.GetDirectories(task.PathTo));
            string log = File.ReadAllText(restoration.logmanager.logPath);
            Assert.Contains("Restoring task : Docs", log);
            Assert.Contains("Source folder : " + task.PathTo, log);
            Assert.Contains("Finished.", log);
            Assert.Contains("File restored : ", log);
        }

        [Fact]
        public void RelocateLogRendersItsLines()
        {
            TaskClass task = Prepare("html");
            new Archive(task).Start();
            // The new folder sits beside src and dst inside the same root.
            string newFolder = Path.Combine(Path.GetDirectoryName(task.PathTo), "new");
            Directory.CreateDirectory(newFolder);

            // Relocate takes its arguments as one object array: the task, the new destination,
            // then two flags.
            var relocate = new Relocate(new object[] { task, newFolder, true, false });
            relocate.Start();
            Assert.True(File.Exists(Path.Combine(newFolder, "a", "b", "f.txt")));
            string log = File.ReadAllText(relocate.logmanager.logPath);
            // The HTML log writes each label and value as a row with fixed cell widths of 250 and
            // 450.
            Assert.Contains("<td width='250'>New destination folder</td><td width='450'>" + newFolder + "</td>", log);
            Assert.Contains("<td>File moved</td>", log);
        }

        [Fact]
        public void WithOnlyReadOnlyFilesASecondRunRestoresNothingThatStillMatches()
        {
            TaskClass task = Prepare();
            task.CreateShortcut = true;
            task.OnlyReadOnly = true;
            task.StartDate = DateTime.Now.AddDays(-1);
            // The one-day window on each side of now contains the file just written.
            task.EndDate = DateTime.Now.AddDays(1);
            var first = new Archive(task);
            first.Start();
            Assert.Equal(1, first.fileCounts.archived);

            var second = new Archive(task);
            second.Start();
            // The second run must not restore the file it archived, which still meets the same
            // rules.
            Assert.Equal(0, second.fileCounts.restored);
            Assert.True(File.Exists(Path.Combine(task.PathTo, "a", "b", "f.txt")));
        }

        [Fact]
        public void OrphanShortcutIsRestoredFromHistory()
        {
            TaskClass task = Prepare();
            task.CreateShortcut = task.DeleteOrphan = true;
            Program.settings.UseHistory = true;
            string archived = Path.Combine(task.PathTo, "a", "b", "f.txt");
            new Archive(task).Start();
            new Restoration(task).Start();
            // Four runs: archive with a shortcut, restore, archive again with history on, then,
            // once the archived file is deleted, a final archive that finds the shortcut orphaned.
            new Archive(task).Start();
            File.Delete(archived);

            var archive = new Archive(task);
            archive.Start();
            Assert.Contains("has been restored from history", File.ReadAllText(archive.logmanager.logPath));
            // Either place is accepted, since the restore from history may leave the file in the
            // source or in the archive.
            Assert.True(File.Exists(Path.Combine(task.PathFrom, "a", "b", "f.txt")) || File.Exists(archived));
        }
            [Fact]
        public void ParallelRunsCountEveryFile()
        {
            // With 3000 extra files, a count that loses even one increment fails the equality
            // checks.
            const int count = 3000;
            TaskClass task = Prepare();
            for (int i = 0; i < count; i++)
                File.WriteAllText(Path.Combine(task.PathFrom, i + ".txt"), "data");
            var estimation = new Estimation(task);
            estimation.Start();
            Assert.Equal(count + 1, estimation.fileCounts.archived);
            Assert.Equal(count + 1, estimation.fileCounts.done);
            // Worked example: 3001 files, the 3000 plus a\b\f.txt, of four bytes each give 12004
            // bytes.
            Assert.Equal(4L * (count + 1), estimation.fileCounts.archivedVolume);

            // An estimation is expected to leave every file in place, so the top-level files are
            // moved by hand to give the restoration something to bring back.
            foreach (string file in Directory.GetFiles(task.PathFrom))
                File.Move(file, Path.Combine(task.PathTo, Path.GetFileName(file)));
            var restoration = new Restoration(task);
            restoration.Start();
            // Only the 3000 moved files are restored; f.txt never left the source, so the count is
            // count and not count + 1.
            Assert.Equal(count, restoration.fileCounts.restored);
            Assert.Equal(count, restoration.fileCounts.done);

            // The restoration put the files back in the source, so they are moved to the archive
            // again before the relocation.
            foreach (string file in Directory.GetFiles(task.PathFrom))
                File.Move(file, Path.Combine(task.PathTo, Path.GetFileName(file)));
            string newFolder = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(task.PathTo), "new")).FullName;
            var relocate = new Relocate(new object[] { task, newFolder, true, false });
            relocate.Start();
            Assert.Equal(count, Directory.GetFiles(newFolder).Length);
            Assert.Equal(count, relocate.fileCounts.done);
        }

        [Fact]
        public void OrphanShortcutIsDeletedWhenNoShortcutIsCreated()
        {
            TaskClass task = Prepare();
            task.DeleteOrphan = true;
            string orphan = Path.Combine(task.PathFrom, "gone.txt.lnk");
            // The shortcut holds its target path as plain text; gone.txt was never created, so the
            // shortcut points at nothing.
            File.WriteAllText(orphan, task.PathTo + @"\gone.txt");

            var archive = new Archive(task);
            archive.Start();
            Assert.False(File.Exists(orphan));
            // The orphan is expected to be deleted and counted once.
            Assert.Equal(1, archive.fileCounts.deleted);
        }

        [Fact]
        public void ShortcutToASiblingOfTheArchiveIsNotItsTarget()
        {
            TaskClass task = Prepare();
            task.CreateShortcut = task.DeleteOrphan = true;
            // An end date in 2000 places the freshly written f.txt outside the date window.
            task.EndDate = new DateTime(2000, 1, 1);
            // Worked example: with PathTo ending in "dst", this gives dst2\keep.txt, whose path
            // text begins with PathTo's although the file lies outside it.
            string sibling = task.PathTo + @"2\keep.txt";
            Directory.CreateDirectory(task.PathTo + "2");
            File.WriteAllText(sibling, "mine");
            string shortcut = Path.Combine(task.PathFrom, "keep.txt.lnk");
            File.WriteAllText(shortcut, sibling);
            Directory.CreateDirectory(Path.Combine(task.PathTo, "x"));
            // A file in the archive with no shortcut beside the sibling shortcut; the estimation
            // is still expected to count no restores.
            File.WriteAllText(Path.Combine(task.PathTo, "x", "new.txt"), "to restore");

            var estimation = new Estimation(task);
            estimation.Start();
            Assert.Equal(0, estimation.fileCounts.restored);
            new Archive(task).Start();
            Assert.True(File.Exists(sibling));
            Assert.True(File.Exists(shortcut));
        }

        [Fact]
        public void HistoryIsFreedForOthersWhenItsLogCannotBeWritten()
        {
            TaskClass task = Prepare();
            string file = Path.Combine(task.PathFrom, "a", "b", "f.txt");
            // A folder made where the history file goes means the history log cannot be written
            // there.
            Directory.CreateDirectory(RalveRo.File32Manager.Path.Combine(task.PathTo, AppConfig.HistoryFolderName, AppConfig.HistoryFileName));

            Assert.ThrowsAny<Exception>(() => History.Historize(file, task.PathTo));
            // A second call from another thread must also end in an exception within 10 seconds;
            // if it hung, Wait would return false and the test would fail.
            Task other = Task.Run(() => Assert.ThrowsAny<Exception>(() => History.Historize(file, task.PathTo)));
            Assert.True(other.Wait(10000));
        }
    }
}
