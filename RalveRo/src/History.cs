using RalveRo.File32Manager;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace RalveRo
{
    /// <summary>
    /// Keeps a hidden copy of each overwritten file under the destination, listed in a text log as
    /// a "[copy name]" line followed by the original path line.
    /// </summary>
    public class History
    {

        /// <summary>
        /// Static, so all tasks in this process share one lock for the history log files.
        /// </summary>
        protected static Mutex mutexIO = new Mutex();

        /// <summary>
        /// Put file in history
        /// </summary>
        /// <param name="file"></param>
        
        public static void Historize(string file, string destinationPath)
        {

            File32Manager.FileInfo f = new File32Manager.FileInfo(file);
            string filename = File32Manager.Path.GetFileName(file);
            string ext = f.Extension;
            // Underscores are removed from the name so the first "_" in the copy name is always
            // the one before the timestamp, which CleanHistory relies on.
            string nameWithoutUnderscores = System.IO.Path.GetFileNameWithoutExtension(filename).Replace("_", string.Empty);

           
            // "H" is the hour without padding, so the timestamp is 16 or 17 characters;
            // CleanHistory reads only the first eight as a date.
            string tmpfilename = nameWithoutUnderscores + "_" + DateTime.Now.ToString("yyyyMMddHmmssfff") + ext;
            string dirhistory = File32Manager.Path.Combine(destinationPath, AppConfig.HistoryFolderName);
            if (!File32Manager.Directory.Exists(dirhistory))
            {
                // Restored files are historized in parallel: another one may have created the
                // folder since the check, which is no error.
                try { File32Manager.Directory.CreateDirectory(dirhistory, false); } catch { }
                // hide directory
                File32Manager.DirectoryInfo historyFolder = new File32Manager.DirectoryInfo(dirhistory);
                historyFolder.Attributes = historyFolder.Attributes | FileAttributes.Hidden;

            }
            // Checked again because creation may have failed.
            if (File32Manager.Directory.Exists(dirhistory))
            {
                File32Manager.File.Copy(file, File32Manager.Path.Combine(dirhistory, tmpfilename), true);

                // add file in history log file

                mutexIO.WaitOne();
                try
                {
                    using (StreamWriter sw = System.IO.File.AppendText(File32Manager.Path.Combine(dirhistory, AppConfig.HistoryFileName)))
                    {
                        // The pair of lines must stay in this order; lookups find the path line and
                        // read the copy name from the line before it.
                        sw.WriteLine("[" + tmpfilename + "]");
                        sw.WriteLine(file);
                    }
                }
                finally
                {
                    mutexIO.ReleaseMutex();
                }

            }

        }

        /// <summary>
        /// Delete file from history
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static bool DeleteFromHistory(string file, string destinationPath)
        {
            string dirhistory = File32Manager.Path.Combine(destinationPath, AppConfig.HistoryFolderName);

            if (File32Manager.Directory.Exists(dirhistory))
            {
                int lineid = -1;
                // The log is read and rewritten under the lock, so no entry added meanwhile is lost.
                mutexIO.WaitOne();
                try
                {
                    // read history log
                    List<string> filelines = System.IO.File.ReadAllLines(File32Manager.Path.Combine(dirhistory, AppConfig.HistoryFileName)).ToList();
                    // find tmpfile name
                    lineid = filelines.IndexOf(file);

                    // Index 0 would mean no name line before it; lineid - 1 then throws and the catch
                    // leaves the history untouched.
                    if (lineid >= 0)
                    {
                        try
                        {
                            // delete tmp file asssociated with history
                            string tmpfilename = filelines[lineid - 1];
                            int posstart = tmpfilename.IndexOf("[") + 1;
                            int lenght = tmpfilename.IndexOf("]") - posstart;
                            string extract = tmpfilename.Substring(posstart, lenght);
                            File32Manager.File.Delete(File32Manager.Path.Combine(dirhistory, extract));

                            // delete lines in file
                            filelines.RemoveAt(lineid);
                            filelines.RemoveAt(lineid - 1);

                            System.IO.File.WriteAllLines(File32Manager.Path.Combine(dirhistory, AppConfig.HistoryFileName), filelines.ToArray());
                        }
                        catch { }
                    }
                }
                finally
                {
                    mutexIO.ReleaseMutex();
                }

            }

            // Always false, whatever happened.
            return false;
        }

        /// <summary>
        /// Is file in history and restore it
        /// </summary>
        /// <param name="filetodestination"></param>
        /// <param name="destinationpath"></param>
        /// <returns></returns>
        public static bool IsInHistoryAndRestore(string filetodestination, string destinationPath)
        {
            string dirhistory = File32Manager.Path.Combine(destinationPath, AppConfig.HistoryFolderName);

            if (File32Manager.Directory.Exists(dirhistory))
            {
                int lineid = -1;
                // The log is read and rewritten under the lock, so no entry added meanwhile is lost.
                mutexIO.WaitOne();
                try
                {
                    // read history log
                    List<string> filelines = System.IO.File.ReadAllLines(File32Manager.Path.Combine(dirhistory, AppConfig.HistoryFileName)).ToList();
                    // did file exist in history file log
                    lineid = filelines.IndexOf(filetodestination);

                    if (lineid >= 0)
                    {
                        try
                        {
                            // restore original copy from history
                            string tmpfilename = filelines[lineid - 1];

                            int posstart = tmpfilename.IndexOf("[") + 1;
                            int lenght = tmpfilename.IndexOf("]") - posstart;
                            string extract = tmpfilename.Substring(posstart, lenght);

                            // Read before the move because the history copy is gone afterwards.
                            DateTime originaldatelastmodif = new File32Manager.FileInfo(File32Manager.Path.Combine(dirhistory, extract)).LastWriteTime;

                            FileHelpers.Move(File32Manager.Path.Combine(dirhistory, extract), filetodestination);

                            // check if file was correctly copied before deleting it from history
                            if (File32Manager.File.Exists(filetodestination))
                            {

                                try
                                {
                                    File32Manager.File.SetLastWriteTime(filetodestination, originaldatelastmodif);
                                }
                                catch { }

                                // delete lines in file
                                filelines.RemoveAt(lineid);
                                // Removes the path line first so index lineid - 1 still points at its
                                // name line.
                                filelines.RemoveAt(lineid - 1);

                                System.IO.File.WriteAllLines(File32Manager.Path.Combine(dirhistory, AppConfig.HistoryFileName), filelines.ToArray());

                                return true;
                            }
                        }
                        catch { }
                    }
                }
                finally
                {
                    mutexIO.ReleaseMutex();
                }
            }


            return false;
        }

        /// <summary>
        /// Clean entries from history
        /// </summary>
        /// <param name="nbdays"></param>
        /// <returns></returns>
        public static void CleanHistory(string destinationPath, int nbdays = 0)
        {
            // Zero or less disables cleanup.
            if (nbdays > 0)
            {
                string dirhistory = File32Manager.Path.Combine(destinationPath, AppConfig.HistoryFolderName);

                if (File32Manager.Directory.Exists(dirhistory))
                {

                    // delete files and entries in log file that are too old
                    DateTime startdate = DateTime.Now.Date.AddDays(nbdays * -1);

                    // The lock is held until the log is rewritten, so no entry added meanwhile is
                    // lost.
                    mutexIO.WaitOne();
                    try
                    {
                        List<string> filelines = System.IO.File.ReadAllLines(File32Manager.Path.Combine(dirhistory, AppConfig.HistoryFileName)).ToList();

                        // Walks backward so removing entries does not shift the lines still to be
                        // visited.
                        for (int i = filelines.Count() - 1; i >= 0; i--)
                        {
                            try
                            {

                                string filename = filelines.ElementAt(i);
                                if (filename.Contains("["))
                                {

                                    // From "report_20240305141530123.pdf" this takes "20240305141530"
                                    // and rebuilds "2024-03-05"; only the date part is compared.
                                    string parsedate = filename.Substring(filename.IndexOf("_") + 1, 14);
                                    parsedate = parsedate.Substring(0, 4) + "-" + parsedate.Substring(4, 2) + "-" + parsedate.Substring(6, 2);
                                    if (DateTime.Parse(parsedate).Date < startdate)
                                    {

                                        int posstart = filename.IndexOf("[") + 1;
                                        int lenght = filename.IndexOf("]") - posstart;
                                        string extract = filename.Substring(posstart, lenght);

                                        File32Manager.File.Delete(File32Manager.Path.Combine(dirhistory, extract));

                                        // The path line follows the name line; it is removed first so
                                        // index i stays valid.
                                        filelines.RemoveAt(i + 1);
                                        filelines.RemoveAt(i);

                                        // The log is rewritten after each removed entry, so an
                                        // interrupted cleanup keeps the entries removed so far.
                                        System.IO.File.WriteAllLines(File32Manager.Path.Combine(dirhistory, AppConfig.HistoryFileName), filelines.ToArray());
                                    }

                                }
                            }
                            catch { }

                        }
                    }
                    finally
                    {
                        mutexIO.ReleaseMutex();
                    }
                }
            }
        }

        /// <summary>
        /// Create a new windows task to clean history
        /// </summary>
        /// <param name="days">nb of days to clen histry</param>

        public static void createWindowsTasks(int days)
        {
            DateTime dt = DateTime.Now.Date;
            dt = DateTime.SpecifyKind(dt, DateTimeKind.Unspecified);
            
            // Daily task starting today that runs the program with "-cleanup"; the task name is
            // translated, so deleting it needs the same language.
            RalveRo.WindowsTaskScheduler.createTask(Program.stringsCatalog.GetString("History cleanup"), dt, true, "d", 1, " -cleanup ", true);
        }

        /// <summary>
        /// Delete windows task to clean history
        /// </summary>
        public static void deleteWindowsTask()
        {          
            RalveRo.WindowsTaskScheduler.deleteTask(Program.stringsCatalog.GetString("History cleanup"));
        }
    }
}
