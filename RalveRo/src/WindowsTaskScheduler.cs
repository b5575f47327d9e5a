using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;

namespace RalveRo
{
    /// <summary>
    /// The program's tasks in the Windows Task Scheduler, in a folder named after the product: the
    /// schedules of a job, named "[job safe name]_[n]", and the history cleanup. Each task runs
    /// this program with its arguments.
    /// </summary>
    public static class WindowsTaskScheduler
    {
        /// <summary>
        /// The product's scheduler folder, created when missing.
        /// </summary>
        private static TaskFolder getFolder()
        {
            TaskFolder root = TaskService.Instance.RootFolder;
            return root.SubFolders.Exists(AppConfig.ProductName) ? root.SubFolders[AppConfig.ProductName] : root.CreateFolder(AppConfig.ProductName);
        }

        /// <summary>
        /// Matches the names of a job's schedules only, not those of a job named "job_1".
        /// </summary>
        private static Regex jobTasks(string jobName)
        {
            return new Regex("^" + Regex.Escape(File32Manager.Path.getSafeName(jobName)) + "_[0-9]+$");
        }

        /// <summary>
        /// The schedules of a job.
        /// </summary>
        public static Task[] getTasks(string jobName)
        {
            return getFolder().GetTasks(jobTasks(jobName)).ToArray();
        }

        /// <summary>
        /// Registers a task that runs this program with the arguments from start: once, or every
        /// interval units ("i" minutes, "h" hours, "d" days, "w" weeks; "m" monthly and "y" yearly
        /// on the start day). With replace the task is named name and replaces one of that name;
        /// otherwise it is a new schedule of the job named name, with the first free number.
        /// </summary>
        public static void createTask(string name, DateTime start, bool repeat, string unit, int interval, string arguments, bool replace)
        {
            string taskname = name;
            if (!replace)
            {
                int n = 1;
                while (TaskService.Instance.GetTask(AppConfig.ProductName + "\\" + File32Manager.Path.getSafeName(name) + "_" + n) != null)
                {
                    n++;
                }
                taskname = File32Manager.Path.getSafeName(name) + "_" + n;
            }

            Trigger trigger;
            // Without repeat, or with no unit, the task runs once.
            switch (repeat ? unit : string.Empty)
            {
                case "i":
                    trigger = new TimeTrigger();
                    trigger.Repetition.Interval = TimeSpan.FromMinutes(interval);
                    break;
                case "h":
                    trigger = new TimeTrigger();
                    trigger.Repetition.Interval = TimeSpan.FromHours(interval);
                    break;
                case "d":
                    trigger = new DailyTrigger((short)interval);
                    break;
                case "w":
                    trigger = new WeeklyTrigger((DaysOfTheWeek)(1 << (int)start.DayOfWeek), (short)interval);
                    break;
                case "m":
                    trigger = new MonthlyTrigger(start.Day);
                    break;
                case "y":
                    trigger = new MonthlyTrigger(start.Day, (MonthsOfTheYear)(1 << (start.Month - 1)));
                    break;
                default:
                    trigger = new TimeTrigger();
                    break;
            }
            trigger.StartBoundary = start;

            TaskDefinition definition = TaskService.Instance.NewTask();
            definition.Triggers.Add(trigger);
            definition.Actions.Add(new ExecAction(Application.ExecutablePath, arguments));
            getFolder().RegisterTaskDefinition(taskname, definition);
        }

        /// <summary>
        /// Replaces the schedule scheduledName with the new settings; it keeps its name.
        /// </summary>
        public static void editTask(string scheduledName, string jobName, DateTime start, bool repeat, string unit, int interval, string arguments, bool replace)
        {
            createTask(scheduledName, start, repeat, unit, interval, arguments, true);
        }

        /// <summary>
        /// Deleting a missing task does nothing.
        /// </summary>
        public static void deleteTask(string name)
        {
            getFolder().DeleteTask(name, false);
        }

        public static void deleteTasks(string jobName)
        {
            foreach (Task task in getTasks(jobName))
            {
                deleteTask(task.Name);
            }
        }

        /// <summary>
        /// Carries a job's schedules to its new name: each keeps its number and runs the renamed job
        /// file, whose name starts its arguments. Both names are safe names.
        /// </summary>
        public static void renameTasks(string oldName, string newName)
        {
            foreach (Task task in getTasks(oldName))
            {
                ExecAction action = (ExecAction)task.Definition.Actions[0];
                action.Arguments = newName + action.Arguments.Substring(oldName.Length);
                getFolder().RegisterTaskDefinition(newName + task.Name.Substring(oldName.Length), task.Definition);
                deleteTask(task.Name);
            }
        }

        /// <summary>
        /// Opens the Task Scheduler console. Without Windows there is none, and nothing opens.
        /// </summary>
        public static void OpenWindowsScheduler()
        {
            try
            {
                Process.Start("taskschd.msc");
            }
            catch (Win32Exception)
            { }
        }
    }
}
