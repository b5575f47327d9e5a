/*
 * Exercises WindowsTaskScheduler and History against the system Task Scheduler through the
 * TaskScheduler library, under the AppConfig.ProductName folder. Job names carry a fresh GUID so
 * runs do not collide, and each test removes its schedules at the end. The constructor resets
 * AppConfig and the catalog because both are static.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using Xunit;

namespace RalveRo.Tests
{
    /// <summary>
    /// The schedules of a task and the history cleanup, through WindowsTaskScheduler.
    /// </summary>
    public class SchedulerTests
    {
        public SchedulerTests()
        {
            AppConfig.setAppConfig();
            Program.stringsCatalog = new NGettext.Catalog();
        }

        [Fact]
        public void SchedulesFollowTheirTask()
        {
            string job = "sched" + Guid.NewGuid().ToString("N");
            DateTime start = new DateTime(2030, 1, 2, 14, 30, 0);
            // Two schedules for the same job, one with repetition ("d", 1) and one without.
            WindowsTaskScheduler.createTask(job, start, true, "d", 1, job + " -silent", false);
            WindowsTaskScheduler.createTask(job, start, false, "", 1, job + " -silent", false);
            // Another job whose name starts like this one's schedules.
            WindowsTaskScheduler.createTask(job + "_1", start, false, "", 1, job + "_1 -silent", false);

            // The count must be 2, not 3: the job + "_1" schedule shares the prefix but must not
            // be matched.
            Task[] tasks = WindowsTaskScheduler.getTasks(job);
            Assert.Equal(2, tasks.Length);

            // After the edit with "h" and 1, the trigger read back must be a TimeTrigger repeating
            // every hour from the same start.
            WindowsTaskScheduler.editTask(tasks[0].Name, job, start, true, "h", 1, job + " -silent", false);
            // A scheduled task's full path is the folder name, a backslash, then the task name.
            Trigger trigger = TaskService.Instance.GetTask(AppConfig.ProductName + "\\" + tasks[0].Name).Definition.Triggers[0];
            Assert.Equal(TimeSpan.FromHours(1), Assert.IsType<TimeTrigger>(trigger).Repetition.Interval);
            Assert.Equal(start, trigger.StartBoundary);

            // renameTasks must move both schedules to the new job name and rewrite their arguments
            // to "<new name> -silent".
            WindowsTaskScheduler.renameTasks(job, job + "r");
            Assert.Empty(WindowsTaskScheduler.getTasks(job));
            Task[] renamed = WindowsTaskScheduler.getTasks(job + "r");
            Assert.Equal(2, renamed.Length);
            Assert.All(renamed, t => Assert.Equal(job + "r -silent", ((ExecAction)t.Definition.Actions[0]).Arguments));

            WindowsTaskScheduler.deleteTasks(job + "r");
            WindowsTaskScheduler.deleteTasks(job + "_1");
            Assert.Empty(WindowsTaskScheduler.getTasks(job + "r"));
            Assert.Empty(WindowsTaskScheduler.getTasks(job + "_1"));
        }

        [Fact]
        public void HistoryCleanupIsReplaced()
        {
            // After two calls there must be one "History cleanup" task, so the second call
            // replaces the first.
            History.createWindowsTasks(30);
            History.createWindowsTasks(30);
            TaskFolder folder = TaskService.Instance.RootFolder.SubFolders[AppConfig.ProductName];
            Assert.Single(folder.GetTasks(new Regex("^History cleanup")));

            History.deleteWindowsTask();
            Assert.Empty(folder.GetTasks(new Regex("^History cleanup")));
        }

        [Fact]
        public void ScheduleWindowOpensWithItsHeadersAndNoSelection()
        {
            string job = "sched" + Guid.NewGuid().ToString("N");
            WindowsTaskScheduler.createTask(job, new DateTime(2030, 1, 2, 14, 30, 0), true, "d", 1, job + " -silent", false);
            try
            {
                // Show followed by DoEvents lets the window's load handlers run before the grid is
                // read.
                using (TaskForm form = new TaskForm(new TaskClass { Name = job }))
                {
                    form.Show();
                    Application.DoEvents();
                    DataGridView grid = (DataGridView)form.Controls.Find("dataGridListTasks", true)[0];
                    // The ResultCode column must carry the header text "Result", and no row may
                    // start selected.
                    Assert.Equal("Result", grid.Columns["ResultCode"].HeaderText);
                    Assert.Empty(grid.SelectedRows);
                }
            }
            finally
            {
                WindowsTaskScheduler.deleteTasks(job);
            }
        }
    }
}
