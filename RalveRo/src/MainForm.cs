/*
 * Edits task files and runs them from one window. The editor works on one TaskManager in
 * taskManager. Selecting a tile reloads it from disk, and save, rename, duplicate and delete go
 * through it, after which the tile list is rebuilt from the task folder. A run goes through
 * StartRun, which stores the ArchiveBase in run, starts its delegate as the Task in worker and
 * starts timer_progress. Each tick reads the run's counters until worker completes; EndRun then
 * shows the totals, disposes and clears run, and calls runSucceeded only when the run reported no
 * error. Only one run can exist at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using RalveRo.File32Manager;

namespace RalveRo
{
    /// <summary>
    /// Main window: the task list and its toolbar, the editor of the selected task, and its runs
    /// (estimate, archive, restore, relocate), each on a worker thread that a timer follows.
    /// </summary>
    public partial class MainForm : NiForm
    {
        private TaskManager taskManager;                    // task in the editor, path null until saved
        /// <summary>
        /// Editor's working copy of the excluded folders. FillEditor copies it from the task, the
        /// folder dialog replaces it, and SaveTask copies it back, so the task is untouched until a
        /// save.
        /// </summary>
        private List<string> foldersExclude = new List<string>();
        private ArchiveBase run;                            // run in progress, null when none
        internal Task worker;                               // a Task, as in Console, keeps what a run throws
        /// <summary>
        /// Set by StartRun and read by EndRun to pick the byte formatter for the summary.
        /// </summary>
        private bool runIsEstimate;
        private Action runSucceeded;                        // called at the end of a run without error

        public MainForm()
        {
            InitializeComponent();

            if (Program.translated) Translate();

            toolStrip_main.Renderer = new ToolStripProfessionalRenderer(new CustomToolStripColorTable());
            // Mono lays tiles out as large icons: an empty image list of about the tile's size
            // gives each task room for its name and paths.
            listView_tasks.LargeImageList = new ImageList(components) { ImageSize = new Size(256, 40) };

            // The order of these four items is the rule index that FillEditor, SaveTask and
            // combo_daterule_SelectedIndexChanged use: 0 both dates, 1 end date only, 2 days
            // before, 3 no date rule.
            combo_daterule.Items.AddRange(new object[] { Program.stringsCatalog.GetString("Between two dates"), Program.stringsCatalog.GetString("Before a date"), Program.stringsCatalog.GetString("Older than"), Program.stringsCatalog.GetString("Any date") });
            // Index 0 means include and 1 means exclude, which is how SaveTask sets
            // ExtensionInclude and ExtensionExclude.
            combo_extensions.Items.AddRange(new object[] { Program.stringsCatalog.GetString("Include"), Program.stringsCatalog.GetString("Exclude") });
            // Four columns, matching the four strings EndRun adds for each detail entry.
            listView_details.Columns.Add(Program.stringsCatalog.GetString("File"), 300);
            listView_details.Columns.Add(Program.stringsCatalog.GetString("Size"), 90);
            listView_details.Columns.Add(Program.stringsCatalog.GetString("Date"), 150);
            listView_details.Columns.Add(Program.stringsCatalog.GetString("Result"), 90);

            // ClearEditor gives a TaskManager with no path, so no tile matches it in LoadTaskList
            // and the run buttons start disabled.
            ClearEditor();
            LoadTaskList();
        }

        #region Task list

        /// <summary>
        /// Fills the list with one tile per file of the task folder; a file that fails to load is
        /// left out. The task in the editor stays selected.
        /// </summary>
        internal void LoadTaskList()
        {
            // The list is rebuilt from disk every time, so tiles always reflect the files present,
            // not earlier list state.
            listView_tasks.Items.Clear();
            foreach (string file in FileHelpers.FindFiles(Program.settings.TaskPath, "*.*"))
            {
                try
                {
                    listView_tasks.Items.Add(new ListTaskTile(file));
                }
                catch { }
            }
            // The tile is matched by exact path string against the editor's task; an unsaved task
            // has no path and selects nothing.
            foreach (ListTaskTile tile in listView_tasks.Items)
            {
                if (taskManager != null && tile.file == taskManager.path)
                    tile.Selected = true;
            }
        }

        private ListTaskTile SelectedTile()
        {
            // Only the first selected tile counts; null when nothing is selected.
            return listView_tasks.SelectedItems.Count > 0 ? (ListTaskTile)listView_tasks.SelectedItems[0] : null;
        }

        /// <summary>
        /// The trial keeps at most AppConfig.NbTasksMax tasks.
        /// </summary>
        internal bool TrialLimitReached()
        {
            // Counts tiles shown, so a task file that failed to load in LoadTaskList does not use
            // up a place.
            return !Program.paidVersion && listView_tasks.Items.Count >= AppConfig.NbTasksMax;
        }

        /// <summary>
        /// Opens an empty task in the editor; false when the trial refuses another task.
        /// </summary>
        internal bool NewTask()
        {
            if (TrialLimitReached())
                return false;
            // Selection is cleared before the editor is emptied, so no tile stays highlighted for
            // a task that is no longer in the editor.
            listView_tasks.SelectedItems.Clear();
            ClearEditor();
            return true;
        }

        /// <summary>
        /// Copies the selected task as "name_copy"; false when the trial refuses it or the copy
        /// exists.
        /// </summary>
        internal bool DuplicateTask()
        {
            ListTaskTile tile = SelectedTile();
            if (tile == null || TrialLimitReached())
                return false;
            // The copy is made from the selected tile's file, not from the editor's fields, so
            // unsaved edits are not copied.
            TaskManager copy = new TaskManager(tile.file);
            bool copied = copy.CopyTask(tile.Name);
            if (copied)
            {
                taskManager = copy;
                FillEditor();
            }
            // The list is reloaded even when the copy fails, so it matches the folder either way.
            LoadTaskList();
            return copied;
        }

        /// <summary>
        /// Renames the task in the editor (its file, logs and Windows tasks) and saves the new
        /// name in it.
        /// </summary>
        internal bool RenameTask(string newname)
        {
            // The file is renamed before the new name is written into the task; if the rename is
            // refused, nothing is saved.
            if (!taskManager.RenameTask(newname))
                return false;
            taskManager.Task.Name = newname;
            taskManager.SaveTask();
            LoadTaskList();
            return true;
        }

        internal void DeleteTask()
        {
            // After deleting, the editor gets a fresh unsaved task, which disables the run
            // buttons.
            taskManager.DeleteTask();
            ClearEditor();
            LoadTaskList();
        }

        private void toolStripButton_new_Click(object sender, EventArgs e)
        {
            if (!NewTask())
                ShowTrialLimit();
        }

        private void toolStripButton_duplicate_Click(object sender, EventArgs e)
        {
            if (SelectedTile() == null)
                return;
            // The trial limit is checked here first, so a false from DuplicateTask can only be
            // reported as an existing copy.
            if (TrialLimitReached())
                ShowTrialLimit();
            else if (!DuplicateTask())
                MessageBox.Show(Program.stringsCatalog.GetString("A copy of this task already exists."), Program.stringsCatalog.GetString("Caution"), MessageBoxButtons.OK);
        }

        private void toolStripButton_rename_Click(object sender, EventArgs e)
        {
            if (SelectedTile() == null)
                return;
            // The prompt starts with the current name. A closed prompt (null) or an empty name is
            // dropped without a message.
            string newname = AskText(Program.stringsCatalog.GetString("Rename"), taskManager.Task.Name);
            if (newname != null && Validators.NotEmpty(newname) && !RenameTask(newname))
                MessageBox.Show(Program.stringsCatalog.GetString("A task with this name already exists."), Program.stringsCatalog.GetString("Caution"), MessageBoxButtons.OK);
        }

        private void toolStripButton_delete_Click(object sender, EventArgs e)
        {
            // Requiring a selected tile keeps deletion tied to a task that was loaded from a file,
            // since the deletion itself goes through taskManager.
            if (SelectedTile() != null && MessageBox.Show(Program.stringsCatalog.GetString("Do you want to delete the task {0}?", taskManager.Task.Name), Program.stringsCatalog.GetString("Caution"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                DeleteTask();
        }

        private void toolStripButton_refresh_Click(object sender, EventArgs e)
        {
            LoadTaskList();
        }

        private void toolStripButton_schedule_Click(object sender, EventArgs e)
        {
            if (SelectedTile() != null)
                new TaskForm(taskManager.Task).ShowDialog(this);
        }

        private void toolStripButton_parameters_Click(object sender, EventArgs e)
        {
            new ParameterForm().ShowDialog(this);
            // LoadTaskList reads Program.settings.TaskPath again after the dialog closes.
            LoadTaskList();
        }

        private void toolStripButton_licence_Click(object sender, EventArgs e)
        {
            new LicenceForm().ShowDialog(this);
        }

        private void listView_tasks_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the selection also raises this event; the editor then keeps the last task,
            // while rename, delete and schedule still require a selected tile.
            if (SelectedTile() != null)
                EditTask(SelectedTile());
        }

        private void ShowTrialLimit()
        {
            MessageBox.Show(Program.stringsCatalog.GetString("The trial version is limited to {0} tasks.", AppConfig.NbTasksMax), Program.stringsCatalog.GetString("Caution"), MessageBoxButtons.OK);
        }

        /// <summary>
        /// Asks one line of text; null when the window is closed without OK.
        /// </summary>
        private string AskText(string title, string text)
        {
            // The prompt is built in code each time and disposed by the using block.
            using (Form prompt = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(360, 80), MinimizeBox = false, MaximizeBox = false })
            {
                CustomTextBox textBox = new CustomTextBox { Text = text, Location = new Point(12, 12), Size = new Size(336, 22) };
                CustomFlatButton ok = new CustomFlatButton { Text = Program.stringsCatalog.GetString("OK"), DialogResult = DialogResult.OK, Location = new Point(268, 44), Size = new Size(80, 26) };
                prompt.Controls.AddRange(new Control[] { textBox, ok });
                // AcceptButton lets Enter act as OK; closing the window any other way returns
                // something other than OK, hence null.
                prompt.AcceptButton = ok;
                // The text is read before the using block disposes the form and its text box.
                return prompt.ShowDialog(this) == DialogResult.OK ? textBox.Text : null;
            }
        }

        #endregion

        #region Task editor

        /// <summary>
        /// Loads the task of a tile into the editor.
        /// </summary>
        internal void EditTask(ListTaskTile tile)
        {
            // A new TaskManager is made for every selection, so unsaved edits to the previous task
            // are lost.
            taskManager = new TaskManager(tile.file);
            taskManager.LoadTask();
            FillEditor();
        }

        private void ClearEditor()
        {
            taskManager = new TaskManager();
            FillEditor();
        }

        private void FillEditor()
        {
            TaskClass task = taskManager.Task;
            // Removes error marks left by an earlier CheckField on a previous task.
            foreach (Control field in new Control[] { textBox_name, textBox_source, textBox_destination, textBox_email })
                ClearError(field);
            textBox_name.Text = task.Name;
            textBox_source.Text = task.PathFrom;
            textBox_destination.Text = task.PathTo;
            // ArchiveBase.IsFileToArchive reads the rules in this order.
            combo_daterule.SelectedIndex = task.StartDate.HasValue && task.EndDate.HasValue ? 0 : task.EndDate.HasValue ? 1 : task.DaysBefore.HasValue ? 2 : 3;
            // With no date stored, the picker shows the current day; its value only matters once
            // the rule uses it.
            datePicker_start.Value = task.StartDate ?? DateTime.Now;
            datePicker_end.Value = task.EndDate ?? DateTime.Now;
            // A null DaysBefore shows as 0.
            numeric_days.Value = task.DaysBefore ?? 0;
            textBox_extensions.Text = task.Extensions;
            // Only ExtensionExclude decides the combo; ExtensionInclude is not read here.
            combo_extensions.SelectedIndex = task.ExtensionExclude ? 1 : 0;
            foldersExclude = new List<string>(task.FoldersExclude);
            label_foldersexcludelist.Text = string.Join("; ", foldersExclude);
            // Keywords are shown joined by ';', and SaveTask splits them on the same character.
            textBox_keywords.Text = string.Join(";", task.FoldersContains);
            checkBox_readonly.Checked = task.OnlyReadOnly;
            checkBox_shortcut.Checked = task.CreateShortcut;
            checkBox_orphan.Checked = task.DeleteOrphan;
            checkBox_emptyfolders.Checked = task.DeleteEmptyFolders;
            checkBox_email.Checked = task.SendEmail;
            textBox_email.Text = task.EmailTo;
            // Runs work on saved tasks only.
            button_estimate.Enabled = button_run.Enabled = button_restore.Enabled = button_relocate.Enabled = taskManager.path != null;
        }

        /// <summary>
        /// Checks the fields, copies them into the task and saves it; false when a field is wrong.
        /// </summary>
        internal bool SaveTask()
        {
            // & rather than &&, so every wrong field is marked.
            bool valid = CheckField(textBox_name, Validators.NotEmpty(textBox_name.Text), Program.stringsCatalog.GetString("Name is required"))
                & CheckField(textBox_source, Validators.NotEmpty(textBox_source.Text), Program.stringsCatalog.GetString("Source folder is required"))
                & CheckField(textBox_destination, Validators.NotEmpty(textBox_destination.Text), Program.stringsCatalog.GetString("Archive folder is required"))
                & CheckField(textBox_email, !checkBox_email.Checked || Validators.ValidEmail(textBox_email.Text), Program.stringsCatalog.GetString("Email address is not valid"));
            if (!valid)
                return false;

            TaskClass task = taskManager.Task;
            // The file is named after the task: a new task may not take another's file, and a
            // saved one follows its new name as after Rename.
            bool nameFree = taskManager.path == null
                ? !File.Exists(Path.Combine(Program.settings.TaskPath, Path.getSafeName(textBox_name.Text) + ".xml"))
                : textBox_name.Text == task.Name || taskManager.RenameTask(textBox_name.Text);
            if (!CheckField(textBox_name, nameFree, Program.stringsCatalog.GetString("A task with this name already exists.")))
                return false;
            // Each date field is set or cleared by the rule index. For example, rule 2 keeps only
            // DaysBefore and nulls both dates, so FillEditor later finds rule 2 again.
            int rule = combo_daterule.SelectedIndex;
            task.Name = textBox_name.Text;
            task.PathFrom = textBox_source.Text;
            task.PathTo = textBox_destination.Text;
            // The pickers show days: the start day and the end day count whole.
            task.StartDate = rule == 0 ? datePicker_start.Value.Date : (DateTime?)null;
            // Rules 0 and 1 both set the end: the next midnight minus one tick, that is,
            // 23:59:59.9999999 of the chosen day.
            task.EndDate = rule <= 1 ? datePicker_end.Value.Date.AddDays(1).AddTicks(-1) : (DateTime?)null;
            // The decimal value of the numeric box is truncated to an int.
            task.DaysBefore = rule == 2 ? (int)numeric_days.Value : (int?)null;
            task.Extensions = textBox_extensions.Text;
            // Both flags come from the same index, so exactly one of them is true.
            task.ExtensionInclude = combo_extensions.SelectedIndex == 0;
            task.ExtensionExclude = combo_extensions.SelectedIndex == 1;
            task.FoldersExclude = new List<string>(foldersExclude);
            // Empty pieces are dropped, so "a;;b;" gives the two keywords a and b.
            task.FoldersContains = textBox_keywords.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            task.OnlyReadOnly = checkBox_readonly.Checked;
            task.CreateShortcut = checkBox_shortcut.Checked;
            task.DeleteOrphan = checkBox_orphan.Checked;
            task.DeleteEmptyFolders = checkBox_emptyfolders.Checked;
            task.SendEmail = checkBox_email.Checked;
            task.EmailTo = textBox_email.Text;
            // Saving gives the task a path, so the FillEditor call below enables the run buttons;
            // LoadTaskList then selects its tile.
            taskManager.SaveTask();
            FillEditor();
            LoadTaskList();
            return true;
        }

        /// <summary>
        /// Marks the field with the error when the check fails, and clears its mark otherwise.
        /// </summary>
        private bool CheckField(Control field, bool valid, string error)
        {
            // Returns the check unchanged, so callers can chain the checks and still mark every
            // field.
            if (valid)
                ClearError(field);
            else
                SetError(field, error);
            return valid;
        }

        private void button_save_Click(object sender, EventArgs e)
        {
            SaveTask();
        }

        private void combo_daterule_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Enables only the inputs the chosen rule uses, with the same indexes as SaveTask.
            datePicker_start.Enabled = combo_daterule.SelectedIndex == 0;
            datePicker_end.Enabled = combo_daterule.SelectedIndex <= 1;
            numeric_days.Enabled = combo_daterule.SelectedIndex == 2;
        }

        private void button_source_Click(object sender, EventArgs e)
        {
            BrowseFolder(textBox_source);
        }

        private void button_destination_Click(object sender, EventArgs e)
        {
            BrowseFolder(textBox_destination);
        }

        private void BrowseFolder(TextBox field)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = field.Text })
            {
                // The field changes only on OK; cancelling keeps the typed path.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    field.Text = dialog.SelectedPath;
            }
        }

        private void button_foldersexclude_Click(object sender, EventArgs e)
        {
            // The folder tree is built from the source folder, so it must exist; the error mark
            // stays until the next save or FillEditor.
            if (!Directory.Exists(textBox_source.Text))
            {
                SetError(textBox_source, Program.stringsCatalog.GetString("Folder doesn't exist"));
                return;
            }
            using (CustomFolderDialog dialog = new CustomFolderDialog())
            {
                // Read while the tree is built, so excluded folders come unticked.
                dialog.resultFolders = new List<string>(foldersExclude);
                dialog.SetNodeTree(textBox_source.Text);
                dialog.ShowDialog(this);
                // The result replaces the list however the dialog closes, since the dialog result
                // is not checked.
                foldersExclude = dialog.resultFolders;
            }
            label_foldersexcludelist.Text = string.Join("; ", foldersExclude);
        }

        #endregion

        #region Runs

        internal void EstimateTask()
        {
            Estimation estimation = new Estimation(taskManager.Task);
            // true makes EndRun format volumes with the estimate formatter.
            StartRun(estimation, estimation.Start, true);
        }

        internal void RunTask()
        {
            Archive archive = new Archive(taskManager.Task);
            StartRun(archive, archive.Start);
        }

        internal void RestoreTask()
        {
            Restoration restoration = new Restoration(taskManager.Task);
            StartRun(restoration, restoration.Start);
        }

        /// <summary>
        /// Moves the archive to folder; the task keeps the new folder when the run has no error.
        /// </summary>
        internal void RelocateTask(string folder, bool move, bool update)
        {
            // The callback updates the manager the run started with, even if the editor has moved
            // on; the editor is refilled only if it still holds that same object. Reselecting a
            // tile makes a new one, so in that case the editor is not refilled.
            TaskManager relocated = taskManager;
            // Relocate gets its arguments as one object array: task, folder, move flag, update
            // flag.
            Relocate relocate = new Relocate(new object[] { relocated.Task, folder, move, update });
            StartRun(relocate, relocate.Start, false, () =>
            {
                relocated.Task.PathTo = folder;
                relocated.SaveTask();
                if (relocated == taskManager)
                    FillEditor();
                LoadTaskList();
            });
        }

        private void StartRun(ArchiveBase newrun, ThreadStart start, bool estimate = false, Action succeeded = null)
        {
            // A second run is ignored, with no message, while one is still tracked in run.
            if (run != null)
                return;
            run = newrun;
            runIsEstimate = estimate;
            runSucceeded = succeeded;
            // Run buttons stay disabled until EndRun, which is the other guard against overlapping
            // runs.
            button_estimate.Enabled = button_run.Enabled = button_restore.Enabled = button_relocate.Enabled = false;
            button_cancel.Enabled = true;
            label_summary.Text = string.Empty;
            listView_details.Items.Clear();
            // StartNew runs the delegate on the thread pool; whatever it throws stays inside
            // worker.
            worker = Task.Factory.StartNew(() => start());
            timer_progress.Start();
        }

        private void ShowProgress()
        {
            FileCounters counts = run.fileCounts;
            // 100L makes the product long before dividing; for example, 37 done of 200 gives 3700
            // / 200 = 18. Min caps the bar at 100 if done passes total, and a total of 0 shows 0.
            progressBar.Value = counts.total > 0 ? (int)Math.Min(100, 100L * counts.done / counts.total) : 0;
            // The current file path is shortened to half the bar's width in its font.
            progressBar.infotext = TruncateDisplayedPath(run.current_file, progressBar.Width / 2, progressBar.Font);
            progressBar.Invalidate();
        }

        private void timer_progress_Tick(object sender, EventArgs e)
        {
            // Guards against ticks that arrive when no run is tracked.
            if (run == null)
                return;
            ShowProgress();
            // Progress is drawn before the completion check, so a run that ends between ticks
            // still shows its last counts.
            if (worker.IsCompleted)
                EndRun();
        }

        /// <summary>
        /// Called once the worker has ended: shows the summary and the details of the run.
        /// </summary>
        internal void EndRun()
        {
            // The timer is stopped first so no further tick reaches EndRun again.
            timer_progress.Stop();
            ShowProgress();
            FileCounters counts = run.fileCounts;
            // Real runs use the plain byte formatter; estimates use the estimate formatter.
            Func<long, string> volume = ConvertByteToDisplayString;
            if (runIsEstimate)
                volume = ConvertEstimByteToDisplayString;
            label_summary.Text = (run.error ? Program.stringsCatalog.GetString("An error occurred") + Environment.NewLine : string.Empty) + string.Join(Environment.NewLine, new string[] {
                Program.stringsCatalog.GetString("Total files") + " : " + counts.total + " (" + volume(counts.totalVolume) + ")",
                Program.stringsCatalog.GetString("Archived files") + " : " + counts.archived + " (" + volume(counts.archivedVolume) + ")",
                Program.stringsCatalog.GetString("Restored files") + " : " + counts.restored + " (" + volume(counts.restoredVolume) + ")",
                Program.stringsCatalog.GetString("Kept files in source") + " : " + counts.keptInSource + "   " + Program.stringsCatalog.GetString("Kept files in destination") + " : " + counts.keptInDestination,
                Program.stringsCatalog.GetString("Ignored files") + " : " + counts.ignored + "   " + Program.stringsCatalog.GetString("Deleted files") + " : " + counts.deleted + "   " + Program.stringsCatalog.GetString("Error files") + " : " + counts.inerror,
                Program.stringsCatalog.GetString("Time taken") + " : " + ConvertTimeSpanToDisplayString(DateTime.Now - run.startDate) });
            // Archive, Estimation and Restoration all add { file, size, lastwritetime, result }.
            foreach (dynamic entry in counts.listarchived)
                listView_details.Items.Add(new ListViewItem(new string[] { entry.file, ConvertByteToDisplayString((long)entry.size), ((DateTime)entry.lastwritetime).ToString(), entry.result }));

            // error is read before Dispose, because the run object is not used after that.
            bool error = run.error;
            run.Dispose();
            // Clearing run lets StartRun accept the next run.
            run = null;
            button_cancel.Enabled = false;
            // The buttons come back only for a saved task, as in FillEditor.
            button_estimate.Enabled = button_run.Enabled = button_restore.Enabled = button_relocate.Enabled = taskManager.path != null;
            // The callback runs after run is cleared, and is skipped on error; for Relocate this
            // keeps the old folder in the task.
            if (!error && runSucceeded != null)
                runSucceeded();
        }

        private void button_estimate_Click(object sender, EventArgs e)
        {
            EstimateTask();
        }

        private void button_run_Click(object sender, EventArgs e)
        {
            RunTask();
        }

        private void button_restore_Click(object sender, EventArgs e)
        {
            // A restore needs a Yes first, since it moves files back to the source.
            if (MessageBox.Show(Program.stringsCatalog.GetString("Do you want to move all the archived files back to the source folder?"), Program.stringsCatalog.GetString("Caution"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                RestoreTask();
        }

        private void button_relocate_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { Description = Program.stringsCatalog.GetString("New archive folder"), SelectedPath = taskManager.Task.PathTo })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                // The two questions are independent; a No to both still relocates with both flags
                // false.
                bool move = MessageBox.Show(Program.stringsCatalog.GetString("Do you want to move the archived files to the new folder?"), Program.stringsCatalog.GetString("Relocate"), MessageBoxButtons.YesNo) == DialogResult.Yes;
                bool update = MessageBox.Show(Program.stringsCatalog.GetString("Do you want to update the shortcuts to the new folder?"), Program.stringsCatalog.GetString("Relocate"), MessageBoxButtons.YesNo) == DialogResult.Yes;
                RelocateTask(dialog.SelectedPath, move, update);
            }
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            // Cancel only signals the token. The worker has to stop by itself, and the timer then
            // ends the run through EndRun.
            if (run != null)
                run._cancelToken.Cancel();
        }

        private void button_details_Click(object sender, EventArgs e)
        {
            listView_details.Visible = !listView_details.Visible;
            // The icon shows the action the next click performs.
            button_details.Image = listView_details.Visible ? Properties.Resources.icon_hidedetails : Properties.Resources.icon_moredetails;
        }

        #endregion

        #region Update

        /// <summary>
        /// Asks the product site for the newest version; null when it is not newer than this
        /// one. Throws when the site can't be reached or answers no version.
        /// </summary>
        internal static string NewerVersion()
        {
            using (WebClient client = new WebClient())
            {
                // Trim strips the whitespace and line breaks around the answer before it is parsed
                // as a Version.
                string newest = client.DownloadString(AppConfig.CheckVersionUrl).Trim();
                // ProductVersion may end with "+<source revision>".
                return new Version(newest) > new Version(Application.ProductVersion.Split('+')[0]) ? newest : null;
            }
        }

        private void toolStripButton_update_Click(object sender, EventArgs e)
        {
            string newest;
            try
            {
                // Any failure, whether the network or an answer that does not parse, is reported
                // with its message and ends the check.
                newest = NewerVersion();
            }
            catch (Exception ex)
            {
                MessageBox.Show(Program.stringsCatalog.GetString("The update site could not be reached") + " : " + ex.Message, Program.stringsCatalog.GetString("Caution"), MessageBoxButtons.OK);
                return;
            }
            // null means the site's version is not newer, so the user is told the product is up to
            // date.
            if (newest == null)
                MessageBox.Show(Program.stringsCatalog.GetString("{0} is up to date.", AppConfig.ProductName), AppConfig.ProductName, MessageBoxButtons.OK);
            else if (MessageBox.Show(Program.stringsCatalog.GetString("Version {0} is available. Do you want to download it?", newest), AppConfig.ProductName, MessageBoxButtons.YesNo) == DialogResult.Yes)
                new DownloadForm(newest).ShowDialog(this);
        }

        #endregion
    }
}
