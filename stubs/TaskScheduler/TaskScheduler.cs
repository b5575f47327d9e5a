// Stand-in for Microsoft.Win32.TaskScheduler, the TaskScheduler package over the Windows Task
// Scheduler, which does not run under Mono. Built where the OS is not Windows, with only the
// members RalveRo calls. A folder is a directory under ApplicationData/TaskScheduler in the
// user's profile, a registered task a file in it holding its first trigger (kind, start,
// repetition interval) and its first action (program, arguments). It runs nothing, so every task
// reports 267011, "has not run"; the days and months a trigger is given are not kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Win32.TaskScheduler
{
    /// <summary>
    /// The scheduler of the current user.
    /// </summary>
    public class TaskService
    {
        public static TaskService Instance { get; } = new TaskService();

        public TaskFolder RootFolder
        {
            get { return new TaskFolder(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TaskScheduler")); }
        }

        /// <summary>
        /// The task at "folder\name", or null when there is none.
        /// </summary>
        public Task GetTask(string taskPath)
        {
            string file = Path.Combine(RootFolder.dir, taskPath.Replace('\\', Path.DirectorySeparatorChar));
            return File.Exists(file) ? new Task(file) : null;
        }

        public TaskDefinition NewTask()
        {
            return new TaskDefinition();
        }
    }

    public class TaskFolder
    {
        internal readonly string dir;

        internal TaskFolder(string dir)
        {
            this.dir = dir;
        }

        public TaskFolderCollection SubFolders
        {
            get { return new TaskFolderCollection(dir); }
        }

        public TaskFolder CreateFolder(string subFolderName)
        {
            Directory.CreateDirectory(Path.Combine(dir, subFolderName));
            return SubFolders[subFolderName];
        }

        /// <summary>
        /// The tasks of this folder whose name matches.
        /// </summary>
        public IEnumerable<Task> GetTasks(Regex filter)
        {
            return Directory.GetFiles(dir).Select(file => new Task(file)).Where(task => filter.IsMatch(task.Name));
        }

        /// <summary>
        /// Writes the task, replacing one of the same name.
        /// </summary>
        public Task RegisterTaskDefinition(string path, TaskDefinition definition)
        {
            Trigger trigger = definition.Triggers[0];
            ExecAction action = definition.Actions[0];
            string file = Path.Combine(dir, path);
            File.WriteAllLines(file, new[] { trigger.GetType().Name, trigger.StartBoundary.ToString("o"), trigger.Repetition.Interval.ToString(), action.Path, action.Arguments });
            return new Task(file);
        }

        /// <summary>
        /// Deleting a missing task does nothing, whatever exceptionOnNotExists says.
        /// </summary>
        public void DeleteTask(string name, bool exceptionOnNotExists)
        {
            File.Delete(Path.Combine(dir, name));
        }
    }

    public class TaskFolderCollection
    {
        private readonly string dir;

        internal TaskFolderCollection(string dir)
        {
            this.dir = dir;
        }

        public bool Exists(string folderName)
        {
            return Directory.Exists(Path.Combine(dir, folderName));
        }

        public TaskFolder this[string folderName]
        {
            get { return new TaskFolder(Path.Combine(dir, folderName)); }
        }
    }

    /// <summary>
    /// A registered task, read from its file.
    /// </summary>
    public class Task
    {
        public string Name { get; }

        public TaskDefinition Definition { get; } = new TaskDefinition();

        /// <summary>
        /// 267011 (SCHED_S_TASK_HAS_NOT_RUN): nothing runs here.
        /// </summary>
        public int LastTaskResult
        {
            get { return 267011; }
        }

        public DateTime LastRunTime
        {
            get { return DateTime.MinValue; }
        }

        internal Task(string file)
        {
            string[] lines = File.ReadAllLines(file);
            Name = Path.GetFileName(file);
            Trigger trigger = lines[0] == "DailyTrigger" ? new DailyTrigger() : lines[0] == "WeeklyTrigger" ? new WeeklyTrigger() : lines[0] == "MonthlyTrigger" ? new MonthlyTrigger() : (Trigger)new TimeTrigger();
            trigger.StartBoundary = DateTime.Parse(lines[1], null, System.Globalization.DateTimeStyles.RoundtripKind);
            trigger.Repetition.Interval = TimeSpan.Parse(lines[2]);
            Definition.Triggers.Add(trigger);
            Definition.Actions.Add(new ExecAction(lines[3], lines[4]));
        }
    }

    public class TaskDefinition
    {
        public TriggerCollection Triggers { get; } = new TriggerCollection();

        public ActionCollection Actions { get; } = new ActionCollection();
    }

    public class TriggerCollection : List<Trigger>
    {
    }

    public class ActionCollection : List<ExecAction>
    {
    }

    /// <summary>
    /// Runs a program with arguments.
    /// </summary>
    public class ExecAction
    {
        public string Path { get; set; }

        public string Arguments { get; set; }

        public ExecAction(string path, string arguments)
        {
            Path = path;
            Arguments = arguments;
        }
    }

    public abstract class Trigger
    {
        public DateTime StartBoundary { get; set; }

        public RepetitionPattern Repetition { get; } = new RepetitionPattern();
    }

    /// <summary>
    /// A zero interval means no repetition.
    /// </summary>
    public class RepetitionPattern
    {
        public TimeSpan Interval { get; set; }
    }

    public class TimeTrigger : Trigger
    {
    }

    public class DailyTrigger : Trigger
    {
        public DailyTrigger(short daysInterval = 1)
        {
        }
    }

    public class WeeklyTrigger : Trigger
    {
        public WeeklyTrigger(DaysOfTheWeek daysOfWeek = 0, short weeksInterval = 1)
        {
        }
    }

    public class MonthlyTrigger : Trigger
    {
        public MonthlyTrigger(int dayOfMonth = 1, MonthsOfTheYear monthsOfYear = 0)
        {
        }
    }

    /// <summary>
    /// Flags, Sunday being 1.
    /// </summary>
    public enum DaysOfTheWeek
    {
    }

    /// <summary>
    /// Flags, January being 1.
    /// </summary>
    public enum MonthsOfTheYear
    {
    }
}
