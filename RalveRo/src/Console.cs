/*
 * Runs one saved archive task from the command line and reports its progress on the console. The
 * task file is named by the first argument, and the archiver runs on a background task while this
 * thread prints a percentage. The progress loop starts only after the archiver's preparing handle
 * is signalled. Failures are logged and set a local flag instead of propagating. Unless "-silent"
 * is among the arguments, the method waits for a line of input before returning.
 */
using System;
using Serilog;
using Serilog.Events;
using System.Security.Principal;
using System.Threading;
using Microsoft.Win32.TaskScheduler;
using Newtonsoft.Json;
using RalveRo.File32Manager;

namespace RalveRo
{
    class Console
    {
        public void ConsoleMain(string[] args)
        {
            // Declaration of local variables
            Boolean error = false;
            Boolean silent = false;
            // Task variables
            TaskManager taskmanager;

            // Check if the app is launched in silent mode
            foreach (String parameter in args)
            {
                // The match is exact and case-sensitive and may sit at any position, including the
                // first, where it is also read as the task name.
                if (parameter == "-silent")
                {
                    silent = true;
                }
            }

            // Loading of the task named by the first parameter
            taskmanager = new TaskManager();
            {
                // Task loading
                try
                {
                    // The name gets ".xml" appended under the task folder, so "backup" loads
                    // TaskPath\backup.xml. With no arguments, args[0] throws inside this try, and
                    // the bare catch reports it as a missing task.
                    taskmanager = new TaskManager(Path.Combine(Program.settings.TaskPath, args[0] + ".xml"));
                    taskmanager.LoadTask();
                }
                catch
                {
                    Log.Error(Program.stringsCatalog.GetString("An error occurred") + " : "
                        + Program.stringsCatalog.GetString("Task not found") + " : "
                        + Path.Combine(Program.settings.TaskPath, args[0] + ".xml"));
                    error = true;
                }
            }
            // Task execution
            if (!error)
            {
                try
                {
                    // Verify if the source is set
                    if (taskmanager.Task.PathFrom != null)
                    {
                        Log.Information(Program.stringsCatalog.GetString("Task") + " : " + taskmanager.Task.Name);
                        // Archive variable
                        Archive archiver = new Archive(taskmanager.Task);
                        // If the logfile has not been set already, we do it now
                        if (archiver.logmanager == null)
                        {
                            archiver.SetLogInstance();
                        }

                        // Archival
                        Log.Information(Program.stringsCatalog.GetString("Analysing files") + "...");
                        // Start runs on a thread-pool task so that this thread stays free to poll
                        // the counters below.
                        System.Threading.Tasks.Task archiveTask = System.Threading.Tasks.Task.Factory.StartNew(() =>
                        {
                            archiver.Start();
                        });
                        // Wait until files have been identified
                        archiver._preparing.WaitOne();
                        Log.Information(Program.stringsCatalog.GetString("Archiving in progress"));
                        System.Console.WriteLine(String.Empty);
                        // Wait until the process is completed
                        while (!archiveTask.IsCompleted)
                        {
                            // The cast makes this a floating division: 37 done of 120 total gives
                            // 30.83, shown as 31. A total of zero yields NaN or infinity rather
                            // than an exception.
                            double progvalue = Math.Round((double)archiver.fileCounts.done / archiver.fileCounts.total * 100);
                            // The carriage return moves the cursor back to the start of the line,
                            // so each value overwrites the last one about twice a second.
                            System.Console.Write("\r" + progvalue.ToString() + "%");
                            Thread.Sleep(500);
                        }
                        System.Console.WriteLine(String.Empty);
                        if (archiver.error)
                        {
                            error = true;
                            Log.Error(Program.stringsCatalog.GetString("An error occurred"));
                            // The result entry goes to the task's own log, which was set up
                            // earlier if it was missing.
                            archiver.logmanager.AddLine(new { Type = "Result", Message = new string[] { Program.stringsCatalog.GetString("An error occurred") } });
                        }
                    }
                    else
                    {
                        Log.Error(Program.stringsCatalog.GetString("An error occurred") + " : "
                        + Program.stringsCatalog.GetString("Task not found") + " : "
                        + Path.Combine(Program.settings.TaskPath, args[0] + ".xml"));
                        error = true;
                    }
                }
                catch (Exception e)
                {
                    Log.Error(Program.stringsCatalog.GetString("An error occurred") + " : "
                        + Program.stringsCatalog.GetString(e.Message));
                    error = true;
                }
            }
            if (!silent)
            {
                // This keeps the console window open until Enter is pressed.
                System.Console.ReadLine();
            }
        }
    }
}
