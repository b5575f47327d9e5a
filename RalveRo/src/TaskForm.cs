/*
 * Manages the Windows Task Scheduler schedules of one TaskClass, found through the task's Name.
 * loadTaskList fills the grid from WindowsTaskScheduler.getTasks. Selecting a row loads that
 * scheduled task's first trigger into the edit panel through loadWinTaskToForm. Add clears the
 * selection to start a new entry, Save creates or edits a scheduler entry from the pickers and the
 * combo, and Delete removes the selected entry. Each of these actions reloads the grid. Which
 * controls are enabled or visible is driven mostly by the grid's SelectionChanged handler, so any
 * code that changes the selection also changes the panel and button state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using RalveRo.File32Manager;

namespace RalveRo
{
    public partial class TaskForm : NiForm
    {

        /// <summary>
        /// The TaskClass whose schedules are shown; its Name filters the scheduler list and is
        /// passed to create and edit calls.
        /// </summary>
        private TaskClass task;

        public TaskForm(TaskClass taskc = null)
        {
            task = taskc;

            InitializeComponent();

            if (Program.translated) Translate();

            label_task_name.Text = task.Name;

            // Checking this fires Radio_once_CheckedChanged, which disables the interval combo
            // until "Every" is chosen.
            radio_once.Checked = true;


            // Editing stays locked until a grid row is selected or Add is pressed.
            panel_edittask.Enabled = false;

            button_deletewintask.Visible = false;
            button_save_task.Visible = false;

            dataGridListTasks.AutoGenerateColumns = true;

            // Add combobox choose
            combo_typeduree.DisplayMember = "Key";
            // Each item shows a localized unit name and carries a one-letter code;
            // selectComboDureeValue matches on that code, and the save handler passes it to the
            // scheduler.
            combo_typeduree.ValueMember = "Value";
            combo_typeduree.Items.Add(new KeyValuePair<string, string>(Program.stringsCatalog.GetString("Minute"), "i"));
            combo_typeduree.Items.Add(new KeyValuePair<string, string>(Program.stringsCatalog.GetString("Hour"), "h"));
            combo_typeduree.Items.Add(new KeyValuePair<string, string>(Program.stringsCatalog.GetString("Day"), "d"));
            combo_typeduree.Items.Add(new KeyValuePair<string, string>(Program.stringsCatalog.GetString("Week"), "w"));
            combo_typeduree.Items.Add(new KeyValuePair<string, string>(Program.stringsCatalog.GetString("Month"), "m"));
            combo_typeduree.Items.Add(new KeyValuePair<string, string>(Program.stringsCatalog.GetString("Year"), "y"));

        }

        /// <summary>
        /// The grid is filled once the form is loaded: Mono binds it again when the form is shown,
        /// which brings back the property names as headers and selects the first row.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            loadTaskList();
        }

        private void loadTaskList()
        {

            // Only used as a flag for whether a row was selected before the rebind; the row index
            // itself is not restored.
            int selectedrow = -1;
            if (dataGridListTasks.SelectedRows.Count > 0)
            {
                selectedrow = dataGridListTasks.SelectedRows[0].Index;
            }
            var bindingSource = new BindingSource();

            Task[] windowsTasks = WindowsTaskScheduler.getTasks(task.Name);


            // The anonymous type's property names become the column names looked up below, and
            // ResultCode is stored as text so CellFormatting can compare it with strings.
            bindingSource.DataSource = windowsTasks.Select(task => new { Name = task.Name, ResultCode = task.LastTaskResult.ToString(), LastDate = task.LastRunTime
            }).ToList(); 

            dataGridListTasks.DataSource = bindingSource;


            // Headers are set by column name after binding; renaming a projected property without
            // changing these lookups would break this code.
            dataGridListTasks.Columns["Name"].HeaderText = Program.stringsCatalog.GetString("Name");
            dataGridListTasks.Columns["ResultCode"].HeaderText = Program.stringsCatalog.GetString("Result");
            dataGridListTasks.Columns["LastDate"].HeaderText = Program.stringsCatalog.GetString("Last execution date");

            dataGridListTasks.Refresh();

            // Rebinding can select the first row; clearing it fires SelectionChanged, which locks
            // the edit panel again when nothing was chosen before.
            if (selectedrow < 0)
            {
                dataGridListTasks.ClearSelection();
            }
        }

        private void Radio_once_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                // The explicit uncheck and the combo toggle keep the two radios and the interval
                // combo consistent when either radio is set from code.
                radio_every.Checked = false;
                combo_typeduree.Enabled = false;
            }
        }

        private void Radio_every_CheckedChanged(object sender, EventArgs e)
        {
            if ((sender as RadioButton).Checked)
            {
                radio_once.Checked = false;
                combo_typeduree.Enabled = true;
            }
        }


        private void Button_cancel_task_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void Button_save_task_Click(object sender, EventArgs e)
        {

            try
            {

                TaskManager tm = new TaskManager();
                tm.Task = task;
                tm.LoadTask();

                bool isedit = false;

                // The start is the picker's date at midnight plus the time picker's hours and
                // minutes; for example, 14:30 on the time picker gives that date at 14:30, and
                // seconds are dropped. The kind is set to Unspecified, so the value carries no
                // local or UTC marker.
                DateTime startd = date_picker.Value.Date;
                startd = DateTime.SpecifyKind(startd, DateTimeKind.Unspecified);

                startd = startd.AddHours(time_picker.Value.Hour).AddMinutes(time_picker.Value.Minute);


                // A selected row means an edit of an existing scheduler entry; with no selection,
                // as after Add, a new one is created.
                if(dataGridListTasks.SelectedRows.Count > 0)
                {

                    if(MessageBox.Show(Program.stringsCatalog.GetString("If you had previously modified this task directly in the windows scheduler, it will be overwritten."),
                        Program.stringsCatalog.GetString("Caution"), MessageBoxButtons.OK) == DialogResult.OK)
                    {

                        DataGridViewSelectedRowCollection selected = dataGridListTasks.SelectedRows;

                        // The first cell holds the scheduler task name; an empty name is turned
                        // into an exception so the catch below shows the error message.
                        if (selected[0].Cells[0].Value != null && selected[0].Cells[0].Value.ToString() != String.Empty)
                        {
                            isedit = true;
                            // The interval code is the selected combo item's value, or an empty
                            // string when nothing is selected. The program argument is the file
                            // name of tm.path without its extension, followed by " -silent".
                            WindowsTaskScheduler.editTask(selected[0].Cells[0].Value.ToString(), task.Name,
                                startd,
                                radio_every.Checked,
                                combo_typeduree.SelectedItem != null ? ((KeyValuePair<string, string>)combo_typeduree.SelectedItem).Value : "",
                                1,
                                Path.GetFileNameWithoutExtension(tm.path) + " -silent",
                                false);

                        }
                        else
                        {
                            throw new Exception(Program.stringsCatalog.GetString("Windows task schedule could not be created."));
                        }
                    }

                }
                else
                {
                    
                    WindowsTaskScheduler.createTask(task.Name,
                                startd,
                                radio_every.Checked,
                                combo_typeduree.SelectedItem != null ? ((KeyValuePair<string, string>)combo_typeduree.SelectedItem).Value : "",
                                1,
                                Path.GetFileNameWithoutExtension(tm.path) + " -silent",
                                false);
                   
                }
                
                loadTaskList();

                // The offer to open the scheduler is only made after a create, not after an edit.
                if (!isedit && MessageBox.Show(Program.stringsCatalog.GetString("A new windows task has been created. Do you want to open the Windows Task Scheduler now ?"),
                    Program.stringsCatalog.GetString("Windows task created"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    WindowsTaskScheduler.OpenWindowsScheduler();
                }
            }
            catch
            {
                MessageBox.Show(Program.stringsCatalog.GetString("Windows task schedule could not be created. Please check parameters"),
                    Program.stringsCatalog.GetString("Error"), MessageBoxButtons.OK);
            }
        }


        private void dataGridListTasks_SelectionChanged(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection selected = (sender as DataGridView).SelectedRows;
            
            if (selected.Count > 0)
            {
                // A row whose first cell is empty is treated as a new entry: the panel opens for
                // input and Delete is hidden.
                if (selected[0].Cells[0].Value != null && selected[0].Cells[0].Value.ToString() != String.Empty)
                {

                    button_deletewintask.Visible = true;

                    string taskname = selected[0].Cells[0].Value.ToString();

                    TaskService ts = TaskService.Instance;
                    string schfolder = AppConfig.ProductName;
                    Task wintask = null;

                    // Scheduler entries are looked up in a subfolder named after
                    // AppConfig.ProductName; if the folder or the task is missing, editing stays
                    // disabled.
                    if (ts.RootFolder.SubFolders.Exists(schfolder))
                    {
                        wintask = ts.GetTask(schfolder + "\\" + taskname);
                    }

                    if (wintask != null)
                    {
                        loadWinTaskToForm(wintask);

                        panel_edittask.Enabled = true;
                        button_save_task.Visible = true;
                        
                    }
                    else
                    {
                        panel_edittask.Enabled = false;
                    }

                }
                else
                {
                    panel_edittask.Enabled = true;
                    button_deletewintask.Visible = false;
                    button_save_task.Visible = true;
                }
            }
            else
            {
                panel_edittask.Enabled = false;
                button_deletewintask.Visible = false;
                button_save_task.Visible = false;
            }
        }

        /// <summary>
        /// Only the first trigger is read; its StartBoundary fills both the date picker and the
        /// time picker.
        /// </summary>
        private void loadWinTaskToForm(Task wintask)
        {
            Microsoft.Win32.TaskScheduler.Trigger trigger = wintask.Definition.Triggers[0];

            date_picker.Value = trigger.StartBoundary;
            time_picker.Value = trigger.StartBoundary;

            // TimeTrigger is checked first. A repeating interval is mapped to hours when its Hours
            // part is above zero and to minutes otherwise: 2 hours gives "h", and 45 minutes gives
            // "i". A zero interval means the task runs once.
            if (trigger is TimeTrigger)
            {
                radio_every.Checked = true;

                TimeSpan interval = (trigger as TimeTrigger).Repetition.Interval;

                if (interval != TimeSpan.Zero)
                {
                    if (interval.Hours > 0)
                    {
                        selectComboDureeValue("h");
                    }
                    else
                    {
                        selectComboDureeValue("i");
                    }
                }
                else
                {
                    combo_typeduree.SelectedIndex = -1;
                    radio_once.Checked = true;
                }
            }
            else if (trigger is MonthlyTrigger)
            {
                radio_every.Checked = true;
                selectComboDureeValue("m");
            }
            else if (trigger is WeeklyTrigger)
            {
                radio_every.Checked = true;
                selectComboDureeValue("w");
            }
            else if (trigger is DailyTrigger)
            {
                radio_every.Checked = true;
                selectComboDureeValue("d");
            }
            else
            {
                combo_typeduree.SelectedIndex = -1;
                radio_once.Checked = true;
            }

            button_save_task.Visible = true;
            button_deletewintask.Visible = true;

        }

        private void buttonaddwintask_Click(object sender, EventArgs e)
        {
            // ClearSelection fires SelectionChanged, which disables the panel and hides Save, so
            // the lines below that enable them must run after it.
            dataGridListTasks.ClearSelection();
            time_picker.Value = DateTime.Now;
            date_picker.Value = DateTime.Now;
            combo_typeduree.SelectedIndex = -1;
            panel_edittask.Enabled = true;
            button_save_task.Visible = true;
            button_deletewintask.Visible = false;
        }

        private void button_deletewintask_Click(object sender, EventArgs e)
        {
            if(MessageBox.Show(Program.stringsCatalog.GetString("Are you sure you want to delete this schedule?"), "Caution", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                panel_edittask.Enabled = false;
                

                // Deleting needs a selected row; the name is read from the first cell.
                if (dataGridListTasks.SelectedRows.Count > 0)
                {
                    string taskname = dataGridListTasks.SelectedRows[0].Cells[0].Value.ToString();

                    try
                    {
                        // Errors from the delete are ignored, and the grid is reloaded either way,
                        // so the list shows what the scheduler still holds.
                        WindowsTaskScheduler.deleteTask(taskname);
                    }
                    catch
                    { }

                    loadTaskList();
                }
            }
        }

        /// <summary>
        /// Selects the first combo item whose code equals value; if nothing matches, the current
        /// selection is left as it was.
        /// </summary>
        private void selectComboDureeValue(string value)
        {
            foreach(KeyValuePair<string,string> item in combo_typeduree.Items)
            {
                if(item.Value == value)
                {
                    combo_typeduree.SelectedItem = item;
                    break;
                }
            }
        }

        private void Button_sync_tasks_Click(object sender, EventArgs e)
        {
            loadTaskList();
        }

        /// <summary>
        /// Column 1 is ResultCode, the second projected property. Its text is replaced for display:
        /// "0" shows the has-run message, "267011" shows the has-not-run message, and any other
        /// value shows the error message.
        /// </summary>
        private void dataGridListTasks_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == 1 && e.Value != null)
            {
                if (e.Value.ToString() == "0")
                {
                    e.Value = Program.stringsCatalog.GetString("Task has run") + ". " + Program.stringsCatalog.GetString("Please check task log for details.") ;
                }
                else if(e.Value.ToString() == "267011")
                {
                    e.Value = Program.stringsCatalog.GetString("Task has not run") + ". ";
                }
                else
                {
                    e.Value = Program.stringsCatalog.GetString("Task error occured") + ". " + Program.stringsCatalog.GetString("Please check application log for details.");
                }
            }
        }

        private void dataGridListTasks_Click(object sender, EventArgs e)
        {

        }

        private void dataGridListTasks_MouseUp(object sender, MouseEventArgs e)
        {
            var hit = (sender as DataGridView).HitTest(e.X, e.Y);
            // A release over empty grid space clears the selection, which through SelectionChanged
            // locks the edit panel and hides Save and Delete.
            if ((sender as DataGridView).SelectedRows.Count > 0 && hit.Type == DataGridViewHitTestType.None)
            {
                (sender as DataGridView).ClearSelection();
            }
        }
    }
}
