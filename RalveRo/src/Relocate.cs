/*
 * Moves every file of a task's destination folder into a new folder, keeping the relative layout.
 * It then rewrites .lnk shortcuts under the task's source folder whose targets pointed into the
 * old folder. Start runs in steps: it logs headers, counts the work and signals _preparing. Next
 * it moves files in parallel, recreating folders with their attributes and access rules, prunes
 * emptied folders, then updates shortcuts in parallel. fileCounts and current_file are updated
 * from worker threads, _cancelToken is checked before each item, and both events are set in
 * finally, so waiters are released even when the run fails.
 */
using IWshRuntimeLibrary;
using RalveRo.File32Manager;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RalveRo
{
    class Relocate : ArchiveBase
    {
        private object[] options = new object[] { };

        /// <summary>
        /// Expects newoptions laid out as task, new folder path, move-files flag and
        /// update-shortcuts flag; index 0 goes to the base class and the rest are cast in Start.
        /// </summary>
        public Relocate(object[] newoptions) : base((TaskClass)newoptions[0])
        {
            if (newoptions != null)
                options = newoptions;
        }

        public void Start()
        {
            try
            {
                // Resets the error flag and the counters at the start of each run.
                error = false;
                fileCounts = new FileCounters();

                string newfolder = (string)options[1];
                bool moveFiles = (bool)options[2];
                bool updateShortcuts = (bool)options[3];
                startDate = DateTime.Now;

                if (logmanager == null)
                    SetLogInstance();

                logmanager.AddLine(new LogLine("Title", Program.stringsCatalog.GetString("Task") + " : " + task.Name));
                logmanager.AddLine(new LogLine("Header", new string[] { Program.stringsCatalog.GetString("Source folder"), task.PathFrom }));
                logmanager.AddLine(new LogLine("Header", new string[] { Program.stringsCatalog.GetString("Old destination folder"), task.PathTo }));
                logmanager.AddLine(new LogLine("Header", new string[] { Program.stringsCatalog.GetString("New destination folder"), newfolder }));
                logmanager.AddLine(new LogLine("Header", new string[] { Program.stringsCatalog.GetString("Move files"), moveFiles ? Program.stringsCatalog.GetString("Yes") : Program.stringsCatalog.GetString("No") }));
                logmanager.AddLine(new LogLine("Header", new string[] { Program.stringsCatalog.GetString("Update shortcuts"), updateShortcuts ? Program.stringsCatalog.GetString("Yes") : Program.stringsCatalog.GetString("No") }));
                if (startDate != default(DateTime))
                {
                    logmanager.AddLine(new LogLine("Resume", new string[] { Program.stringsCatalog.GetString("Start of relocating"), startDate.ToString("dd/MM/yyyy") }));
                    logmanager.AddLine(new LogLine("Resume", new string[] { Program.stringsCatalog.GetString("Start time"), startDate.ToString("H:mm:ss") }));
                }

                // When the new folder is missing, all work is skipped and the run only flags and
                // logs the error.
                if (Directory.Exists(newfolder))
                {
                    step = 1;

                    System.Collections.Generic.IEnumerable<FileInfo> newShortcuts = Enumerable.Empty<FileInfo>();
                    System.Collections.Generic.IEnumerable<FileInfo> newSource = Enumerable.Empty<FileInfo>();
                    // Shortcuts are listed only when moving files, so with moveFiles false both
                    // lists stay empty, the total is 0 and the later stages do nothing.
                    if (moveFiles)
                    {
                        // Files under the old destination, grouped by folder, leaving out any
                        // whose name or folder path equals an excluded keyword exactly.
                        newSource = Directory.GetFileListInfo(task.PathTo, "*.*", true, false).OrderBy(s => s.DirectoryName).Where(file => !excludedKeywords.Contains(file.Name) && !excludedKeywords.Contains(file.DirectoryName));

                        if (updateShortcuts)
                            newShortcuts = Directory.GetFileListInfo(task.PathFrom, "*.lnk", true, false).Where(file => !excludedKeywords.Any(file.FullName.Contains));
                    }
                    // The progress total covers both stages, since both loops increment
                    // fileCounts.done.
                    fileCounts.total = newShortcuts.Count() + newSource.Count();

                    // Signals that counting is over; the same event is set again in finally in
                    // case this point is never reached.
                    _preparing.Set();

                    if (!_cancelToken.IsCancellationRequested)
                    {
                        step = AppConfig.ProgressStep.Processing;
                        if (moveFiles)
                        {
                            if (Directory.Exists(task.PathTo))
                            {
                                string oldHistoryPath = File32Manager.Path.Combine(task.PathTo, AppConfig.HistoryFolderName);
                                string newHistoryPath = File32Manager.Path.Combine(newfolder, AppConfig.HistoryFolderName);
                                // The history folder is moved as a whole only when the new folder
                                // has none yet, so any history already there is kept.
                                if (Directory.Exists(oldHistoryPath) && !Directory.Exists(newHistoryPath))
                                {
                                    FileHelpers.Move(oldHistoryPath, newHistoryPath);
                                    logmanager.AddLine(new LogLine("Entry", new string[] { Program.stringsCatalog.GetString("History folder moved"), oldHistoryPath, " to " + newHistoryPath }));
                                }

                                // Files are moved in parallel: current_file shows one of them,
                                // and the counters are updated through Interlocked.
                                Parallel.ForEach(newSource, (file, state) =>
                                {
                                    // Break stops new iterations from starting; the running one
                                    // returns before the move.
                                    if (_cancelToken.IsCancellationRequested) { state.Break(); return; }

                                    try
                                    {
                                        // Stricter than the listing filter: this also skips a file
                                        // whose full path contains a keyword anywhere.
                                        if (excludedKeywords.Where(keyword => file.Name == keyword || file.FullName.Contains(keyword)).Any())
                                        {
                                            return;
                                        }

                                        current_file = file.FullName;

                                        DateTime lastWriteTime = file.LastWriteTime;
                                        // The relative part comes from removing the old root from
                                        // the path, e.g. C:\data\a\b.txt with root C:\data gives
                                        // \a\b.txt, which is then joined to newfolder. Replace
                                        // removes every occurrence of the root text, not only the
                                        // prefix.
                                        var newfile = file.FullName.Replace(task.PathTo, string.Empty);
                                        newfile = File32Manager.Path.Combine(newfolder, newfile);
                                        var newdir = file.DirectoryName.Replace(task.PathTo, string.Empty);
                                        newdir = File32Manager.Path.Combine(newfolder, newdir);

                                        if (updateShortcuts)
                                        {
                                            var shortcut = file.FullName.Replace(task.PathTo, string.Empty);
                                            // The matching shortcut is expected at the same
                                            // relative path under the source folder with .lnk
                                            // appended; a missing one is only logged and the move
                                            // still happens.
                                            shortcut = File32Manager.Path.Combine(task.PathFrom, shortcut) + ".lnk";
                                            if (!File32Manager.File.Exists(shortcut))
                                                logmanager.AddLine(new LogLine("Entry", new string[] { Program.stringsCatalog.GetString("File doesn't have a shortcut"), file.FullName }));
                                        }

                                        // The first file of a folder creates that folder and
                                        // copies the old folder's attributes, times and access
                                        // rules onto it; failures while copying these are ignored
                                        // and the move goes on.
                                        if (!Directory.Exists(newdir))
                                        {
                                            Directory.CreateDirectory(newdir, true);

                                            //copy attributes
                                            DirectoryInfo newdirinfo = new DirectoryInfo(newdir);
                                            DirectoryInfo olddirinfo = new DirectoryInfo(file.DirectoryName);
                                            try
                                            {
                                                newdirinfo.Attributes = olddirinfo.Attributes;
                                                newdirinfo.CreationTime = olddirinfo.CreationTime;
                                                newdirinfo.LastWriteTime = olddirinfo.LastWriteTime;

                                                try
                                                {
                                                    // The old folder's rules are copied onto the new one.
                                                    System.IO.DirectoryInfo sInfo = new System.IO.DirectoryInfo(file.DirectoryName);
                                                    System.IO.DirectoryInfo dInfo = new System.IO.DirectoryInfo(newdir);

                                                    // Explicit and inherited rules are both read, with
                                                    // identities given as NT account names.
                                                    System.Security.AccessControl.AuthorizationRuleCollection dACLs = sInfo.GetAccessControl()
                                                            .GetAccessRules(true, true,
                                                            typeof(System.Security.Principal.NTAccount));
                                                    System.Security.AccessControl.DirectorySecurity dSecurity = new System.Security.AccessControl.DirectorySecurity();

                                                    foreach (System.Security.AccessControl.FileSystemAccessRule dACL in dACLs)
                                                    {
                                                        // Only identity, rights and the allow or deny type
                                                        // are carried over; the new rules get no inheritance
                                                        // or propagation flags.
                                                        dSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(dACL.IdentityReference, dACL.FileSystemRights, dACL.AccessControlType));
                                                    }
                                                    dInfo.SetAccessControl(dSecurity);
                                                }
                                                catch { }
                                            }
                                            catch { }

                                            logmanager.AddLine(new LogLine("Entry", new string[] { Program.stringsCatalog.GetString("Folder created"), newdir }));
                                        }

                                        // let's do da move !
                                        FileHelpers.Move(file.FullName, newfile);
                                        logmanager.AddLine(new LogLine("Entry", new string[] { Program.stringsCatalog.GetString("File moved"), file.FullName }));
                                        // Restores the write time captured before the move; a
                                        // failure here still leaves the file moved.
                                        try { File32Manager.File.SetLastWriteTime(newfile, lastWriteTime); } catch { }

                                        // check if there are no more files in the folder
                                        if (!FileHelpers.IsSystemDirectory(file.DirectoryName) && file.DirectoryName.ToLower() != task.PathTo.ToLower() && FileHelpers.ListFilesAndDirs(file.DirectoryName, true, true, false).Count() == 0)
                                        {
                                            Directory.Delete(file.DirectoryName, false);
                                            logmanager.AddLine(new LogLine("Entry", new string[] { Program.stringsCatalog.GetString("Empty folder deleted"), file.DirectoryName }));
                                        }
                                    }
                                    catch
                                    {
                                        // A failure on one file is counted, and the loop goes on
                                        // with the others.
                                        Interlocked.Increment(ref fileCounts.inerror);
                                    }
                                    finally
                                    {
                                        // Runs for every item that got past the cancel check,
                                        // including excluded files that returned early.
                                        Interlocked.Increment(ref fileCounts.done);
                                    }
                                });

                                //clear source folder (remove empty folders)
                                if (!_cancelToken.IsCancellationRequested)
                                {
                                    // Sorting paths in descending order puts a subfolder before
                                    // its parent, e.g. C:\data\a\b before C:\data\a, so a parent
                                    // emptied by removing its child is removed in the same pass.
                                    var dirs = FileHelpers.ListFilesAndDirs(task.PathTo, false, true, true).OrderByDescending(s => new DirectoryInfo(s).FullName);
                                    if (dirs.Count() > 0)
                                    {
                                        foreach (var item in dirs)
                                        {
                                            // Unlike the check during the move, this comparison
                                            // with the root is case-sensitive.
                                            if (!FileHelpers.IsSystemDirectory(item) && item != task.PathTo && FileHelpers.ListFilesAndDirs(item, true, true, false).Count() == 0)
                                            {
                                                Directory.Delete(item, false);
                                                logmanager.AddLine(new LogLine("Entry", new string[] { Program.stringsCatalog.GetString("Empty folder deleted"), item }));
                                            }
                                        }
                                    }
                                }

                            }
                        }

                        // Step 3 updates shortcuts; it is skipped if the run was cancelled during
                        // the move.
                        if (!_cancelToken.IsCancellationRequested)
                        {
                            step = 3;
                            Parallel.ForEach(newShortcuts, (file, state) =>
                            {
                                try
                                {
                                    // This check sits inside the try, so a cancelled item still
                                    // increments done in finally.
                                    if (_cancelToken.IsCancellationRequested) { state.Break(); return; }

                                    current_file = file.FullName;

                                    DateTime lastWriteTime = file.LastWriteTime;
                                    WshShell shell = new WshShell();
                                    IWshShortcut mylink = (IWshShortcut)shell.CreateShortcut(file.FullName);
                                    string target = mylink.TargetPath;

                                    // The backslash appended to the old root keeps a sibling such
                                    // as C:\data2 from matching C:\data.
                                    if (target.Contains(new DirectoryInfo(task.PathTo).FullName + @"\"))
                                    {
                                        target = target.Replace(task.PathTo, string.Empty);
                                        target = File32Manager.Path.Combine(newfolder, target);
                                        // A target that is missing after the move is logged, and
                                        // that shortcut is left unchanged.
                                        if (updateShortcuts && !File32Manager.File.Exists(target))
                                            logmanager.AddLine(new LogLine("Entry", new string[] { Program.stringsCatalog.GetString("Shortcut not updated"), file.FullName, "File target does not exist" }));
                                        else
                                        {
                                            // The new target goes through ResolveNetworkPath
                                            // before the link is saved, and then the shortcut's
                                            // own write time is restored.
                                            mylink.TargetPath = FileHelpers.ResolveNetworkPath(target);
                                            mylink.Save();
                                            try { File32Manager.File.SetLastWriteTime(file.FullName, lastWriteTime); } catch { }
                                            logmanager.AddLine(new LogLine("Entry", new string[] { Program.stringsCatalog.GetString("Shortcut updated"), file.FullName }));
                                        }
                                    }
                                }
                                catch
                                {
                                    Interlocked.Increment(ref fileCounts.inerror);
                                }
                                finally
                                {
                                    Interlocked.Increment(ref fileCounts.done);
                                }
                            });
                        }
                    }
                }
                else
                {
                    error = true;
                    logmanager.AddError(new LogLine("Entry", new string[] { Program.stringsCatalog.GetString("Folder doesn't exist"), newfolder }));
                }

                // Writes the accumulated log once all stages have ended.
                logmanager.WritetoFinalLogFile();
            }
            catch (Exception exc)
            {
                // Any unexpected exception ends the run with error set; the events are still
                // released below.
                new NiException(Program.stringsCatalog.GetString("Unknown error while relocating"), exc, task, System.Reflection.MethodBase.GetCurrentMethod());
                error = true;
            }
            finally
            {
                // Setting both events here wakes waiters on every exit path, including
                // cancellation and errors.
                _preparing.Set();
                _processing.Set();
                // Ensures a log file exists when an exception happened before the write above.
                if (!File32Manager.File.Exists(logmanager.logPath))
                    logmanager.WritetoFinalLogFile();
            }

        }
    }
}
