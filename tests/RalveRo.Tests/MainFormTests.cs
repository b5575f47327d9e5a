/*
 * Drives the main window without showing it. Each test builds a MainForm over fresh task and log
 * folders in a unique temp root, fills the editor controls as a user would, saves, and then checks
 * the tile list, the task XML files and the archive folders. Runs, estimates, restores and
 * relocations go through a background worker. WaitRun must follow each of them before the next one
 * starts or its results are read, because only EndRun fills label_summary and listView_details.
 */
using NGettext;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace RalveRo.Tests
{
    [Collection("Program")]
    public class MainFormTests
    {
        /// <summary>
        /// xUnit makes a new class instance for every test, so each test gets its own GUID-named
        /// root.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "ralvero-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// A main window of the trial on an empty task folder.
        /// </summary>
        private MainForm NewWindow()
        {
            // The catalog, licence flag and settings are all reset before new MainForm(), so the
            // window is built over this test's folders with an unpaid licence.
            AppConfig.setAppConfig();
            Program.stringsCatalog = new Catalog();
            Program.paidVersion = false;
            Program.settings = new UserSettings { Language = "en", TaskPath = NewFolder("jobs"), LogPath = NewFolder("logs"), LogFormat = "txt" };
            return new MainForm();
        }

        private string NewFolder(string name)
        {
            // CreateDirectory returns the existing folder when it is already there, so
            // NewFolder("src") gives the same path each time it is called in one test.
            return Directory.CreateDirectory(Path.Combine(root, name)).FullName;
        }

        /// <summary>
        /// Opens a new task in the editor that archives files of any date, without shortcuts.
        /// </summary>
        private static void FillTask(MainForm form, string name, string source, string archive)
        {
            // NewTask returns false when no further task may be opened; the last test relies on
            // this.
            Assert.True(form.NewTask());
            form.textBox_name.Text = name;
            form.textBox_source.Text = source;
            form.textBox_destination.Text = archive;
            form.combo_daterule.SelectedIndex = 3;
            form.checkBox_shortcut.Checked = false;
        }

        /// <summary>
        /// Lets the worker of the run end, then shows its summary as the timer would.
        /// </summary>
        private static void WaitRun(MainForm form)
        {
            // worker.Wait blocks until the background run ends. EndRun is called directly because
            // no timer ticks without a message loop.
            form.worker.Wait();
            form.EndRun();
        }

        [Fact]
        public void SavedTaskLoadsBackIntoATile()
        {
            using (MainForm form = NewWindow())
            {
                FillTask(form, "Docs", NewFolder("src"), NewFolder("dst"));
                form.textBox_extensions.Text = ".tmp";
                form.combo_extensions.SelectedIndex = 1;
                Assert.True(form.SaveTask());

                // Assert.Single checks that exactly one tile exists and returns it.
                ListTaskTile tile = Assert.Single(form.listView_tasks.Items.Cast<ListTaskTile>());
                Assert.Equal("Docs", tile.Name);
                // NewTask clears the editor first, so the values checked below can only come from
                // EditTask loading the saved task.
                form.NewTask();
                form.EditTask(tile);
                Assert.Equal(Path.Combine(root, "src"), form.textBox_source.Text);
                Assert.Equal(3, form.combo_daterule.SelectedIndex);
                Assert.Equal(1, form.combo_extensions.SelectedIndex);
            }
        }

        [Fact]
        public void EditorRefusesAMissingFolderAndABadRecipient()
        {
            using (MainForm form = NewWindow())
            {
                // A destination of a single space must be refused. Then, with a real destination,
                // a recipient such as "nobody" must be refused too.
                FillTask(form, "Docs", NewFolder("src"), " ");
                Assert.False(form.SaveTask());
                form.textBox_destination.Text = NewFolder("dst");
                form.checkBox_email.Checked = true;
                form.textBox_email.Text = "nobody";
                Assert.False(form.SaveTask());
                // Neither refused save may add a tile.
                Assert.Empty(form.listView_tasks.Items);
            }
        }

        [Fact]
        public void TaskFileFollowsItsName()
        {
            using (MainForm form = NewWindow())
            {
                FillTask(form, "docs", NewFolder("src"), NewFolder("dst"));
                Assert.True(form.SaveTask());
                // The task file is the task name plus ".xml" in TaskPath.
                string docs = Path.Combine(Program.settings.TaskPath, "docs.xml");
                string saved = File.ReadAllText(docs);
                // A second new task with the same name must be refused and must leave the first
                // file unchanged byte for byte.
                FillTask(form, "docs", NewFolder("other"), NewFolder("dst"));
                Assert.False(form.SaveTask());
                Assert.Equal(saved, File.ReadAllText(docs));

                // Renaming a task through the editor writes bak2.xml and removes docs.xml rather
                // than keeping both.
                form.EditTask(form.listView_tasks.Items.Cast<ListTaskTile>().Single());
                form.textBox_name.Text = "bak2";
                Assert.True(form.SaveTask());
                TaskManager renamed = new TaskManager(Path.Combine(Program.settings.TaskPath, "bak2.xml"));
                renamed.LoadTask();
                Assert.Equal("bak2", renamed.Task.Name);
                Assert.False(File.Exists(docs));
            }
        }

        [Fact]
        public void DateRuleCountsTheStartAndEndDaysWhole()
        {
            using (MainForm form = NewWindow())
            {
                string source = NewFolder("src"), archive = NewFolder("dst");
                // The files are dated 2020-01-01 00:00 and 2020-12-31 12:00 and named by month, so
                // they become "1.txt" and "12.txt".
                foreach (DateTime modified in new[] { new DateTime(2020, 1, 1), new DateTime(2020, 12, 31, 12, 0, 0) })
                {
                    string file = Path.Combine(source, modified.Month + ".txt");
                    File.WriteAllText(file, "hello");
                    File.SetLastWriteTime(file, modified);
                }
                FillTask(form, "Docs", source, archive);
                form.combo_daterule.SelectedIndex = 0;
                // Both pickers carry 07:20. A bare time comparison would drop the 00:00 file
                // (before 07:20 on the first day) and the 12:00 file (after 07:20 on the last
                // day), so both are kept only if the start and end days count whole.
                form.datePicker_start.Value = new DateTime(2020, 1, 1, 7, 20, 0);
                form.datePicker_end.Value = new DateTime(2020, 12, 31, 7, 20, 0);
                Assert.True(form.SaveTask());

                form.RunTask();
                WaitRun(form);
                Assert.True(File.Exists(Path.Combine(archive, "1.txt")));
                Assert.True(File.Exists(Path.Combine(archive, "12.txt")));
            }
        }

        [Fact]
        public void RunOnAMissingFolderShowsTheError()
        {
            using (MainForm form = NewWindow())
            {
                // This source folder is never created, so both the estimate and the run fail on
                // it.
                FillTask(form, "Docs", Path.Combine(root, "missing"), NewFolder("dst"));
                Assert.True(form.SaveTask());

                form.EstimateTask();
                WaitRun(form);
                // Both the estimate and the real run must report the failure in the summary label
                // rather than throw.
                Assert.StartsWith("An error occurred", form.label_summary.Text);
                form.RunTask();
                WaitRun(form);
                Assert.StartsWith("An error occurred", form.label_summary.Text);
            }
        }

        [Fact]
        public void RunArchivesTheFileAndRestoreBringsItBack()
        {
            using (MainForm form = NewWindow())
            {
                string source = NewFolder("src"), archive = NewFolder("dst");
                File.WriteAllText(Path.Combine(source, "a.txt"), "hello");
                FillTask(form, "Docs", source, archive);
                Assert.True(form.SaveTask());

                form.RunTask();
                WaitRun(form);
                Assert.True(File.Exists(Path.Combine(archive, "a.txt")));
                // The run moves the file: it is now in the archive and gone from the source. No
                // .lnk is left, because shortcuts are off.
                Assert.False(File.Exists(Path.Combine(source, "a.txt")));
                Assert.Contains("Archived files : 1", form.label_summary.Text);
                Assert.EndsWith("a.txt", form.listView_details.Items[0].Text);

                form.RestoreTask();
                WaitRun(form);
                Assert.True(File.Exists(Path.Combine(source, "a.txt")));
                // Column 3 of the detail row holds the file's state after the restore.
                Assert.Equal("restored", form.listView_details.Items[0].SubItems[3].Text);
            }
        }

        [Fact]
        public void RelocateKeepsTheNewArchiveFolder()
        {
            using (MainForm form = NewWindow())
            {
                string source = NewFolder("src"), archive = NewFolder("dst"), moved = NewFolder("moved");
                FillTask(form, "Docs", source, archive);
                Assert.True(form.SaveTask());

                // The new folder exists, so after the run the tile's destination is that folder.
                form.RelocateTask(moved, true, false);
                WaitRun(form);
                Assert.Equal(moved, form.listView_tasks.Items.Cast<ListTaskTile>().Single().pathDestination);

                // A relocation to a folder that does not exist must leave the destination at the
                // earlier move.
                form.RelocateTask(Path.Combine(root, "missing"), true, false);
                WaitRun(form);
                Assert.Equal(moved, form.listView_tasks.Items.Cast<ListTaskTile>().Single().pathDestination);
            }
        }

        [Fact]
        public void TrialRefusesASixthTask()
        {
            using (MainForm form = NewWindow())
            {
                // Saves exactly AppConfig.NbTasksMax tasks. All of them share one src and one dst
                // folder, but the names differ, so the task files do not clash.
                for (int i = 1; i <= AppConfig.NbTasksMax; i++)
                {
                    FillTask(form, "Task" + i, NewFolder("src"), NewFolder("dst"));
                    Assert.True(form.SaveTask());
                }
                // At the limit, an unpaid licence refuses a new task and a paid one allows it.
                // paidVersion is put back afterwards because it is static.
                Assert.False(form.NewTask());
                Program.paidVersion = true;
                Assert.True(form.NewTask());
                Program.paidVersion = false;
            }
        }
    }
}
