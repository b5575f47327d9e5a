/*
 * Runs one archiving task. Files under the task's source folder that IsFileToArchive selects are
 * moved to the destination, with an optional shortcut left behind, or copied when they sit in a
 * system folder. Shortcuts found in the source that point into the destination are used to restore
 * files or are deleted as orphans. Start resets the counters and log, checks both folders, loads
 * the inclusion and exclusion rules, calls doArchive, and then writes the final log and optionally
 * emails it. doArchive runs four preparation tasks in parallel, signals _preparing, then handles
 * files in Parallel.ForEach, updating the shared fileCounts and logging each outcome; moves,
 * copies, restores and deletions run while holding mutexIO, so workers do them one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Security.AccessControl;
using System.Collections.Concurrent;
using System.Threading;
using System.Reflection;
using Serilog;

namespace RalveRo
{
    /// <summary>
    /// Moves selected source files into the task's destination and brings back files whose
    /// shortcuts are found in the source; Start runs a whole pass.
    /// </summary>
    class Archive : ArchiveBase
    {
        public Archive(TaskClass task) : base(task)
        {

        }

        /// <summary>
        /// Does the work for Start once both folders exist and the rules are loaded; because
        /// Parallel.ForEach blocks, it returns only after every started iteration has ended.
        /// </summary>
        private void doArchive()
        {
            Log.Verbose("Début de l'archivage");

            // step records the current phase: 1 during preparation, then
            // AppConfig.ProgressStep.Processing once the loop starts.
            step = 1;
            // The Select wraps the listing in a deferred query, so each preparation task and the
            // later Count enumerate it separately instead of sharing one pass.
            var allfiles = File32Manager.Directory.GetFileListInfo(task.PathFrom, "*.*", true, false).Select(file => file);
            // Written by areFilesToBeRestoreThread and read by the loop only after WaitAll, so the
            // loop sees the task's final value.
            bool filestorestore = false;

            // The four tasks read the same listing at the same time; none of their results is used
            // before the WaitAll below.
            Task totalNumberThread = Task.Factory.StartNew(() => {
                fileCounts.total = allfiles.Count();
                Log.Verbose("Thread totalNumberThread terminé");
            });

            Task totalVolumeThread = Task.Factory.StartNew(() => {
                fileCounts.totalVolume = allfiles.Select(file => file.Length).Sum();
                Log.Verbose("Thread totalVolumeThread terminé");
            });

            // Restores are only considered when shortcuts are in use; the destination scan skips
            // files lying directly in the destination root and in the history folder, and Any
            // stops at the first match.
            Task areFilesToBeRestoreThread = Task.Factory.StartNew(() =>
            {
                if (task.CreateShortcut)
                {
                    var filesToRestore = File32Manager.Directory.GetFileListInfo(task.PathTo, "*.*", true, false).Where(file => IsFileToBeRestored(file)).Where(file => file.DirectoryName != task.PathTo).Where(file => file.DirectoryName != File32Manager.Path.Combine(task.PathTo, AppConfig.HistoryFolderName));

                    filestorestore = filesToRestore.Any();
                }
                Log.Verbose("Thread areFilesToBeRestoreThread terminé");

            });

            // Replaced by the filestoanalyse task with a deferred filter over allfiles, so the
            // filters run again each time it is enumerated, in the Count below and in
            // Parallel.ForEach.
            IEnumerable<File32Manager.FileInfo> listtoanalyse = Enumerable.Empty<File32Manager.FileInfo>();
            Task filestoanalyse = Task.Factory.StartNew(() =>
            {
                // Shortcuts stay in the list only when the task creates shortcuts or deletes
                // orphans, because only then does the loop act on them; otherwise they are dropped
                // here along with excluded files.
                if (task.CreateShortcut || task.DeleteOrphan)
                {
                    listtoanalyse = allfiles.Where(file => !IsFileExcluded(file));
                }
                else
                {
                    listtoanalyse = allfiles.Where(file => !IsFileExcluded(file)).Where(file => !File32Manager.File.isShortcut(file));
                }
                Log.Verbose("Thread filestoanalyse terminé");
            });

            Task.WaitAll(totalNumberThread, totalVolumeThread, areFilesToBeRestoreThread, filestoanalyse);
            // Everything filtered out before the loop counts as ignored; for example, 500 listed
            // files with 460 left to analyse gives 40 ignored.
            fileCounts.ignored = fileCounts.total - listtoanalyse.Count();
            // Signals the end of preparation, so the totals are set for anything waiting on
            // _preparing.
            _preparing.Set();
            Log.Verbose("Threads de préparation terminés.");

            step = AppConfig.ProgressStep.Processing;
            // A cancellation during preparation skips the loop entirely, and the counters then
            // hold only the preparation totals.
            if (!_cancelToken.IsCancellationRequested)
            {
                // Counters on fileCounts are updated from many worker threads at once, through
                // Interlocked so that no update is lost.
                Parallel.ForEach(listtoanalyse, (file, state) =>
                {
                    if (_cancelToken.IsCancellationRequested)
                    {
                        // Break only stops new iterations from starting, so each cancellation
                        // check also returns from the current iteration before its disk work.
                        state.Break();
                        return;
                    }

                    // In the unpaid version, processing stops once democount reaches
                    // AppConfig.NbDemoFiles. Every file not already archived, restored or kept in
                    // the destination is then reported as kept in the source, and done is set to
                    // total; for example, total 100 with 10 archived, 2 restored and 3 kept in the
                    // destination gives keptInSource 85.
                    if (!Program.paidVersion && fileCounts.democount >= AppConfig.NbDemoFiles)
                    {
                        fileCounts.keptInSource = fileCounts.total - (fileCounts.archived + fileCounts.restored + fileCounts.keptInDestination);
                        fileCounts.done = fileCounts.total;
                        state.Break();
                    }

                    try
                    {

                        if (!IsFileExcluded(file))
                        {
                            // Records the file this worker is handling; with several workers
                            // running, it holds whichever path was written last.
                            current_file = file.FullName;

                            if (!File32Manager.File.isShortcut(file))
                            {
                                if (_cancelToken.IsCancellationRequested)
                                {
                                    state.Break();
                                    return;
                                }

                                // IsFileToArchive returns a pair: Key says whether the file
                                // qualifies, and Value is the reason text written to the log
                                // entry.
                                var resultat = IsFileToArchive(file);

                                if (resultat.Key)
                                {
                                    // Files outside system directories, or in a system directory
                                    // listed in AuthorizedSystemFolders, are moved; other
                                    // system-directory files are copied by the next branch, so the
                                    // source file stays in place.
                                    if (!File32Manager.FileHelpers.IsSystemDirectory(file.DirectoryName) || AuthorizedSystemFolders.Contains(file.DirectoryName))
                                    {
                                        if (_cancelToken.IsCancellationRequested)
                                        {
                                            state.Break();
                                            return;
                                        }

                                        // The mutex lets only one worker run MoveFile at a time;
                                        // if MoveFile throws before the release, the release in
                                        // finally frees the mutex.
                                        mutexIO.WaitOne();
                                        var move = MoveFile(file.FullName);
                                        mutexIO.ReleaseMutex();
                                        // MoveFile returns false when the folder is missing and
                                        // cannot be created, when the destination already exists,
                                        // when the move fails or when the shortcut fails; each of
                                        // these counts as an error here.
                                        if (move)
                                        {
                                            //liste des fichiers archivés.
                                            fileCounts.listarchived.Add(new { file = file.FullName, size = file.Length, lastwritetime = file.LastWriteTime, result = Program.stringsCatalog.GetString("archived") });

                                            Interlocked.Increment(ref fileCounts.archived);
                                            fileCounts.democount++;
                                            // When a shortcut replaced the file, the freed volume
                                            // is the file size minus the size of the .lnk next to
                                            // the source path; for example, a 10,000-byte file
                                            // leaving a 1,200-byte shortcut frees 8,800 bytes.
                                            if (task.CreateShortcut && File32Manager.File.Exists(file.FullName + ".lnk"))
                                            {
                                                File32Manager.FileInfo info = new File32Manager.FileInfo(file.FullName + ".lnk");
                                                Interlocked.Add(ref fileCounts.archivedVolume, file.Length - info.Length);
                                            }
                                            else
                                            {
                                                Interlocked.Add(ref fileCounts.archivedVolume, file.Length);
                                            }
                                            
                                            
                                            logmanager.AddLine(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("File archived"), file.FullName, resultat.Value } });
                                        }
                                        else
                                        {
                                            Interlocked.Increment(ref fileCounts.inerror);
                                            fileCounts.listarchived.Add(new { file = file.FullName, size = file.Length, lastwritetime = file.LastWriteTime, result = Program.stringsCatalog.GetString("error") });
                                        }
                                    }
                                    else if (File32Manager.FileHelpers.IsSystemDirectory(file.DirectoryName))
                                    {
                                        mutexIO.WaitOne();
                                        // Copying keeps the source file in the system folder, and
                                        // the full file size is still added to the archived
                                        // volume.
                                        var copy = this.CopyFile(file.FullName);
                                        mutexIO.ReleaseMutex();
                                        if (copy)
                                        {
                                            //liste des fichiers archivés.
                                            fileCounts.listarchived.Add(new { file = file.FullName, size = file.Length, lastwritetime = file.LastWriteTime, result = Program.stringsCatalog.GetString("archived") });
                                            Interlocked.Increment(ref fileCounts.archived);
                                            fileCounts.democount++;
                                            Interlocked.Add(ref fileCounts.archivedVolume, file.Length);
                                            logmanager.AddLine(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("File copied"), file.FullName, resultat.Value + " (" + Program.stringsCatalog.GetString("File could not be moved due to its original location") + ")" } });
                                        }
                                        else
                                        {
                                            Interlocked.Increment(ref fileCounts.inerror);
                                            fileCounts.listarchived.Add(new { file = file.FullName, size = file.Length, lastwritetime = file.LastWriteTime, result = Program.stringsCatalog.GetString("error") });
                                        }
                                    }
                                    else
                                    {
                                        Interlocked.Increment(ref fileCounts.keptInSource);
                                        logmanager.AddLine(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("File not archived"), file.FullName, Program.stringsCatalog.GetString("Date") + " : " + file.LastWriteTime.ToShortDateString() } });
                                    }
                                }
                                else
                                {
                                    // Files that IsFileToArchive rejects stay in the source and
                                    // are logged with their last write date.
                                    Interlocked.Increment(ref fileCounts.keptInSource);
                                    logmanager.AddLine(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("File not archived"), file.FullName, Program.stringsCatalog.GetString("Date") + " : " + file.LastWriteTime.ToShortDateString() } });
                                }
                            }
                            else if ((task.CreateShortcut || task.DeleteOrphan) && File32Manager.File.isShortcut(file))
                            {
                                if (_cancelToken.IsCancellationRequested)
                                {
                                    state.Break();
                                    return;
                                }

                                //parmi les raccourcis trouvés on vérifie si la cible est dan le répertoire de destination.
                                if (filestorestore || task.DeleteOrphan)
                                {
                                    //soit un raccourci pointe vers un fichier dans la zone d'archive et dans ce cas le fichier est restauré
                                    // soit il s'agit d'un raccourci orphelin qui est supprimé s'il y a l'option correspondante.
                                    var target = GetTargetFileShortcut(file.FullName);
                                    // Kept under a second name so the restore code below can pass
                                    // the shortcut's path and size alongside the target's.
                                    var shortcut = file;

                                    // A target is treated as archived when it lies under the
                                    // destination, or, for a shared destination, under its network
                                    // path.
                                    if (target.StartsWith(task.PathTo.TrimEnd('\\') + @"\") || (File32Manager.FileHelpers.isShared(task.PathTo) && target.StartsWith(File32Manager.FileHelpers.getSharedFolderName(task.PathTo) + @"\")))
                                    {
                                        // A missing target may still be in the history, which
                                        // lists restored files by their source path; restoring it
                                        // from there puts the file back in the source.
                                        if (!File32Manager.File.Exists(target) && Program.settings.UseHistory)
                                        {
                                            // The history lookup and restore run under mutexIO
                                            // like the other disk changes; a false result is not
                                            // logged, and the target check below still runs.
                                            mutexIO.WaitOne();
                                            if (History.IsInHistoryAndRestore(GetSourcePathFromDestination(target), task.PathTo))
                                            {
                                                logmanager.AddLine(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Orphan shortcut"), file.FullName, Program.stringsCatalog.GetString("file was an orphan shortcut and has been restored from history") + "." } });
                                            }
                                            mutexIO.ReleaseMutex();
                                        }

                                        // Tested again rather than reusing the earlier check,
                                        // because the history step in between may have changed the
                                        // disk.
                                        if (File32Manager.File.Exists(target))
                                        {
                                            File32Manager.FileInfo newfile = new File32Manager.FileInfo(target);
                                            // When IsFileToBeRestored says no, the shortcut stays
                                            // and the file is counted as kept in the destination.
                                            if (IsFileToBeRestored(newfile))
                                            {
                                                // Both paths are taken before RestoreFile moves the
                                                // file: dirFrom is the archive folder that may be
                                                // left empty, and pathfrom is the source path passed
                                                // to the history.
                                                var dirFrom = File32Manager.Path.GetDirectoryName(newfile.FullName);
                                                var pathfrom = GetSourcePathFromDestination(newfile.FullName);
                                                
                                                mutexIO.WaitOne();
                                                // RestoreFile moves the file back to its source path
                                                // and deletes this shortcut; it returns false
                                                // without moving anything when the source path is
                                                // already taken.
                                                var restore = this.RestoreFile(newfile.FullName, shortcut.FullName);
                                                mutexIO.ReleaseMutex();

                                                if (restore)
                                                {
                                                    if (Program.settings.UseHistory)
                                                    {
                                                        // The restored source path is recorded in the
                                                        // history for this destination only after the move
                                                        // has succeeded.
                                                        History.Historize(pathfrom,task.PathTo);
                                                    }

                                                    Interlocked.Increment(ref fileCounts.restored);
                                                    fileCounts.listarchived.Add(new { file = newfile.FullName, size = newfile.Length, lastwritetime = newfile.LastWriteTime, result = Program.stringsCatalog.GetString("restored") });
                                                    // Adds the shortcut size minus the restored file
                                                    // size, so a 1,200-byte shortcut replaced by a
                                                    // 10,000-byte file adds -8,800 bytes.
                                                    Interlocked.Add(ref fileCounts.restoredVolume, (shortcut.Length - newfile.Length));
                                                    logmanager.AddLine(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("File restored"), newfile.FullName } });
                                                    // on supprime le répertoire si vide
                                                    try
                                                    {
                                                        // These are built only to compare full paths; the
                                                        // archive folder is removed only when it is neither
                                                        // the source root nor the destination root and
                                                        // ListFilesAndDirs finds nothing in it.
                                                        var dirFromInfo = new File32Manager.DirectoryInfo(task.PathFrom);
                                                        var dirToInfo = new File32Manager.DirectoryInfo(task.PathTo);
                                                        var dirFromSrc = new File32Manager.DirectoryInfo(dirFrom);
                                                        // The comparison is case-insensitive through
                                                        // ToLower, so D:\Arch and d:\arch count as the same
                                                        // root.
                                                        if (dirFromSrc.FullName.ToLower() != dirFromInfo.FullName.ToLower() && dirFromSrc.FullName.ToLower() != dirToInfo.FullName.ToLower() && File32Manager.FileHelpers.ListFilesAndDirs(dirFrom, true, true, false).Count() == 0)
                                                        {
                                                            // A failed deletion is logged by the inner catch,
                                                            // and the mutex is still released after it; any
                                                            // other failure in this block is swallowed by the
                                                            // outer catch.
                                                            mutexIO.WaitOne();
                                                            try
                                                            {
                                                                DeleteFolder(dirFrom);
                                                                logmanager.AddLine(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Empty folder deleted"), dirFrom } });
                                                            }
                                                            catch (Exception)
                                                            {
                                                                logmanager.AddLine(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Empty folder could not be deleted"), dirFrom } });
                                                            }
                                                            mutexIO.ReleaseMutex();
                                                        }
                                                    }
                                                    catch
                                                    { }
                                                }
                                                else
                                                {
                                                    // A failed restore leaves the file in the archive,
                                                    // so it counts as kept in the destination;
                                                    // RestoreFile has already logged the reason.
                                                    Interlocked.Increment(ref fileCounts.keptInDestination);
                                                }
                                            }
                                            else
                                            {
                                                Interlocked.Increment(ref fileCounts.keptInDestination);
                                                // Shortcuts that are kept also count towards the
                                                // demo limit checked at the top of the loop.
                                                fileCounts.democount++;
                                                logmanager.AddLine(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Shortcut kept"), file.FullName, Program.stringsCatalog.GetString("target still archived") } });
                                            }
                                        }
                                        else if (task.DeleteOrphan)
                                        {
                                            // Reached only when the target is missing and
                                            // DeleteOrphan is set; the deletion is serialised with
                                            // the other disk changes.
                                            mutexIO.WaitOne();
                                            var delete = File32Manager.File.Delete(file.FullName);
                                            mutexIO.ReleaseMutex();
                                            if (delete)
                                            {
                                                Interlocked.Increment(ref fileCounts.deleted);
                                                logmanager.AddLine(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Orphan shortcut"), file.FullName, Program.stringsCatalog.GetString("orphan shortcut deleted") + "." } });
                                            }
                                            else
                                            {
                                                // A shortcut that could not be deleted stays in the
                                                // source and is logged as an error rather than a
                                                // plain entry.
                                                Interlocked.Increment(ref fileCounts.keptInSource);
                                                logmanager.AddError(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Orphan shortcut error"), file.FullName, Program.stringsCatalog.GetString("orphan shortcut could not be deleted") + "." } });
                                            }
                                        }
                                        else
                                        {
                                            // Without DeleteOrphan, an orphan shortcut is left
                                            // alone and counted as kept in the source.
                                            Interlocked.Increment(ref fileCounts.keptInSource);
                                            logmanager.AddLine(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Orphan shortcut"), file.FullName, Program.stringsCatalog.GetString("file is an orphan shortcut, not archived") + "." } });
                                        }

                                    }
                                    else
                                    {
                                        // Shortcuts whose target lies outside the destination, by
                                        // both path and share name, are left alone.
                                        Interlocked.Increment(ref fileCounts.keptInSource);
                                        logmanager.AddLine(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Ignored shortcut"), file.FullName, Program.stringsCatalog.GetString("shortcut is not targetting destination folder, ignored") + "." } });
                                    }
                                }
                                else
                                {
                                    // Reached when neither restoring nor orphan deletion applies;
                                    // the shortcut stays in the source without a log entry.
                                    Interlocked.Increment(ref fileCounts.keptInSource);
                                }
                            }
                            else
                            {
                                if (_cancelToken.IsCancellationRequested)
                                {
                                    state.Break();
                                    return;
                                }

                                //fichier est un raccourci on ne fait rien
                                logmanager.AddLine(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("File not archived"), file.FullName, Program.stringsCatalog.GetString("Date") + " : " + file.LastWriteTime.ToShortDateString() } });
                                // Counted as ignored, like the files filtered out before the loop.
                                Interlocked.Increment(ref fileCounts.ignored);
                            }

                        }
                        else
                        {
                            if (_cancelToken.IsCancellationRequested)
                            {
                                state.Break();
                                return;
                            }
                            logmanager.AddLine(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("File not archived"), file.FullName, Program.stringsCatalog.GetString("Date") + " : " + file.LastWriteTime.ToShortDateString() } }); ;
                            Interlocked.Increment(ref fileCounts.ignored);
                        }
                    }
                    catch (Exception e)
                    {
                        // An exception while handling one file is contained here, so the other
                        // iterations go on; the file is counted and listed as an error.
                        Log.Verbose("Erreur lors de l'analyse ou l'archivage d'un fichier : " + e.Message + " (" + file.FullName + ")");
                        Interlocked.Increment(ref fileCounts.inerror);
                        //liste des fichiers archivés.
                        fileCounts.listarchived.Add(new { file = file.FullName, size = file.Length, lastwritetime = file.LastWriteTime, result = Program.stringsCatalog.GetString("error") });
                        logmanager.AddError(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("File error"), file.FullName, e.Message } });
                    }
                    finally
                    {
                        // Releases mutexIO in case an exception left it held between WaitOne and
                        // ReleaseMutex; when this worker does not own it, ReleaseMutex throws and
                        // the empty catch absorbs that.
                        try
                        {
                            mutexIO.ReleaseMutex();
                        }
                        catch
                        {
                        }

                        // Runs for every iteration, including the returns on cancellation, so done
                        // also counts files skipped that way.
                        Interlocked.Increment(ref fileCounts.done);
                    }
                });
            }

        }

        /// <summary>
        /// Runs one full archiving pass and its reporting; any exception sets error, and the
        /// finally block still sets both events and writes the log.
        /// </summary>
        public void Start()
        {
            try
            {

                // New counters for each run, so a repeated Start carries no totals over;
                // listarchived is a ConcurrentBag because the workers add to it in parallel.
                fileCounts = new FileCounters();

                error = false;
                startDate = DateTime.Now;
                fileCounts.listarchived = new ConcurrentBag<object>();

                // The log instance is created on the first run and reused by later runs.
                if (logmanager == null)
                {
                    SetLogInstance();
                }
                // The title and header lines identify the task, the Windows account running it,
                // and whether it runs in console or application mode.
                logmanager.AddLine(new { Type = "Title", Message = new string[] { Program.stringsCatalog.GetString("Archiving task") + " : " + task.Name } });
                logmanager.AddLine(new { Type = "Header", Message = new string[] { Program.stringsCatalog.GetString("User"), System.Security.Principal.WindowsIdentity.GetCurrent().Name } });
                logmanager.AddLine(new { Type = "Header", Message = new string[] { Program.stringsCatalog.GetString("Mode"), (Program.consoleMode) ? Program.stringsCatalog.GetString("Console") : Program.stringsCatalog.GetString("Application") } });
                logmanager.AddLine(new { Type = "Header", Task = task });

                if (startDate != default(DateTime))
                {
                    // The date is written as day/month/year and the time on a 24-hour clock with
                    // no leading zero on the hour.
                    logmanager.AddLine(new { Type = "Resume", Message = new string[] { Program.stringsCatalog.GetString("Start of archiving"), startDate.ToString("dd/MM/yyyy") } });
                    logmanager.AddLine(new { Type = "Resume", Message = new string[] { Program.stringsCatalog.GetString("Start time"), startDate.ToString("H:mm:ss") } });
                }

                // Nothing is done unless both folders exist; the inclusion and exclusion rules are
                // loaded before doArchive starts checking files.
                if (File32Manager.Directory.Exists(task.PathFrom) && File32Manager.Directory.Exists(task.PathTo))
                {
                    SetInclusionsAndExclusions();
                    doArchive();
                }
                else
                {
                    // A missing folder marks the run as failed and logs each missing path; no file
                    // is touched.
                    error = true;

                    if (!File32Manager.Directory.Exists(task.PathFrom))
                    {
                        logmanager.AddError(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Folder doesn't exist"), task.PathFrom } });
                    }

                    if (!File32Manager.Directory.Exists(task.PathTo))
                    {
                        logmanager.AddError(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Folder doesn't exist"), task.PathTo } });
                    }
                }

                // The result line depends only on error, so per-file failures counted in inerror
                // still end with Success.
                if (error)
                {
                    logmanager.AddError(new { Type = "Result", Message = new string[] { Program.stringsCatalog.GetString("Error") } });
                }
                else
                {
                    logmanager.AddLine(new { Type = "Result", Message = new string[] { Program.stringsCatalog.GetString("Success") } });
                }

                var treated = fileCounts.archived + fileCounts.keptInSource + fileCounts.restored + fileCounts.keptInDestination;
                var filesNumber = fileCounts.total;

                endDate = DateTime.Now;
                logmanager.AddLine(new { Type = "Resume", Message = new string[] { Program.stringsCatalog.GetString("End of archiving"), endDate.ToString("dd/MM/yyyy") } });
                logmanager.AddLine(new { Type = "Resume", Message = new string[] { Program.stringsCatalog.GetString("End time"), endDate.ToString("H:mm:ss") } });
                // The counters are passed whole to the log manager for the summary; the final log
                // file is written before any email, so it exists when attached.
                logmanager.AddLine(new { Type = "Resume", FileCounts = fileCounts });
                logmanager.AddLine(new { Type = "Resume", Message = new string[] { Program.stringsCatalog.GetString("Archiving finished") + "." } });
                logmanager.WritetoFinalLogFile();

                if (task.SendEmail)
                {
                    // Email needs an SMTP host, a sender and a recipient; if any of them is empty,
                    // an error is logged instead.
                    if (Program.settings.SmtpHost != string.Empty && Program.settings.EmailFrom != string.Empty && task.EmailTo != string.Empty)
                    {
                        try
                        {
                            Templates.Mail mail = new Templates.Mail();
                            // The stored SMTP password is decrypted only to build the sender.
                            SendMail mailer = new SendMail(Program.settings.SmtpHost, Program.settings.SmtpPort, Program.settings.EmailFrom, Program.settings.UserSmtp, EncryptedString.ToInsecureString(EncryptedString.DecryptString(Program.settings.PasswordSmtp)));
                            mailer.SetSubject(AppConfig.ProductName + " : " + Program.stringsCatalog.GetString("Archiving completed"));
                            // mail.content receives, in order, the task name, source, destination,
                            // user, start, end, total file count, archived count and mode as
                            // placeholders {0} to {8}.
                            string body = String.Format(mail.content, task.Name, task.PathFrom, task.PathTo, System.Security.Principal.WindowsIdentity.GetCurrent().Name, startDate, endDate, filesNumber, fileCounts.archived, (Program.consoleMode) ? Program.stringsCatalog.GetString("Console") : Program.stringsCatalog.GetString("Application"));
                            mailer.SetBody(body);
                            // The log file at logPath is attached, and the ZipAttachedFile setting
                            // is passed along; on false, GetLastError supplies the logged message.
                            if(mailer.SendWithAttachment(task.EmailTo, logmanager.logPath, Program.settings.ZipAttachedFile))
                            {
                                if (Program.consoleMode)
                                {
                                    System.Console.WriteLine(Program.stringsCatalog.GetString("Email with log file sent to " + task.EmailTo));
                                }
                            }
                            else
                            {
                                logmanager.AddError(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Error while sending email"),mailer.GetLastError() } });
                            }
                            
                        }
                        catch (Exception e)
                        {
                            logmanager.AddError(new { Type = "Resume", Message = new string[] { Program.stringsCatalog.GetString("Error while sending email"), e.Message } });
                        }
                    }
                    else
                    {
                        logmanager.AddError(new { Type = "Resume", Message = new string[] { Program.stringsCatalog.GetString("Error while sending email"), Program.stringsCatalog.GetString("Parameters are incorrect") + "." } });
                    }
                }
            }
            catch (Exception e)
            {
                // Any unexpected failure marks the run as failed and is wrapped in NiException
                // together with the task and this method.
                error = true;
                new NiException(Program.stringsCatalog.GetString("Unknown error while archiving"), e, new Object[] { this.task, MethodBase.GetCurrentMethod() });
            }
            finally
            {
                // Both events are set on every exit, so anything waiting on preparation or
                // processing is released even after an early failure.
                _preparing.Set();
                _processing.Set();
                // If the pass failed before the log was written, the final log file is written
                // here.
                if (!File32Manager.File.Exists(logmanager.logPath))
                {
                    logmanager.WritetoFinalLogFile();
                }
            }
        }

        /// <summary>
        /// Moves an archived file back to the source path mapped from it, optionally deleting its
        /// shortcut; it returns true only when the move succeeded and logs the reason for each
        /// false.
        /// </summary>
        private bool RestoreFile(string file, string shortcut = "")
        {
            string sourcePath = GetSourcePathFromDestination(file);
            try
            {

                if (File32Manager.File.Exists(file))
                {
                    // A missing source folder is created first, with the archive folder passed to
                    // CreateFolder alongside it.
                    if (!File32Manager.Directory.Exists(File32Manager.Path.GetDirectoryName(sourcePath)))
                    {
                        CreateFolder(File32Manager.Path.GetDirectoryName(sourcePath), File32Manager.Path.GetDirectoryName(file));
                    }
                    // An existing file at the source path is never overwritten; the archived file
                    // stays where it is and the call fails.
                    if (!File32Manager.File.Exists(sourcePath))
                    {
                        if (File32Manager.FileHelpers.Move(file, sourcePath))
                        {
                            // The shortcut is removed only when a path was given and the task uses
                            // shortcuts; the outcome of the deletion does not change the return
                            // value.
                            if (shortcut != string.Empty && task.CreateShortcut)
                            {
                                File32Manager.File.Delete(shortcut);
                            }
                            return true;
                        }
                        else
                        {
                            logmanager.AddError(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Error"), sourcePath, Program.stringsCatalog.GetString("File could not be moved back") } });
                            return false;
                        }
                    }
                    else
                    {
                        logmanager.AddError(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Error"), sourcePath, Program.stringsCatalog.GetString("File already exists") } });
                        return false;
                    }
                }
                else
                {
                    logmanager.AddError(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Error"), file, Program.stringsCatalog.GetString("File doesn't exist") } });
                    return false;
                }

            }
            catch (Exception e)
            {
                // Exceptions become a false result, with the error logged against the source path.
                logmanager.AddError(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Error"), sourcePath, e.Message } });
                return false;
            }
        }

        /// <summary>
        /// Moves one source file to its mapped path in the destination, creating the folder and,
        /// when CreateShortcut is set, a shortcut in the source folder; any failure returns false
        /// with a logged error.
        /// </summary>
        private bool MoveFile(string file)
        {
            string destinationPath = this.GetDestinationPathFromSource(file);
            bool isok = false;

            if (!File32Manager.Directory.Exists(File32Manager.Path.GetDirectoryName(destinationPath)))
            {
                // isok records whether the destination folder exists or was created, with the
                // source folder passed to CreateFolder alongside it.
                isok = CreateFolder(File32Manager.Path.GetDirectoryName(destinationPath), File32Manager.Path.GetDirectoryName(file));
            }
            else
            {
                isok = true;
            }

            if (isok)
            {
                // An existing destination file is never overwritten; the source file stays in
                // place.
                if (!File32Manager.File.Exists(destinationPath))
                {
                    //il faut vérifier que le fichier n'a pas été écrasé entre temps
                    if (File32Manager.FileHelpers.Move(file, destinationPath))
                    {
                        if (task.CreateShortcut)
                        {
                            // With shortcuts on, the result is that of the shortcut creation: the
                            // file has already moved when this returns false, and doArchive then
                            // counts it as an error.
                            return CreateShortCut(destinationPath, File32Manager.Path.GetDirectoryName(file));
                        }
                        return true;
                    }
                    else
                    {
                        logmanager.AddError(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Error"), file, Program.stringsCatalog.GetString("File couldn't be moved") } });
                        return false;
                    }
                }
                else
                {
                    logmanager.AddError(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Error"), file, Program.stringsCatalog.GetString("File already exists") } });
                    return false;
                }
            }
            else
            {
                logmanager.AddError(new { Type = "Entry", Message = new string[] { Program.stringsCatalog.GetString("Error"), file, Program.stringsCatalog.GetString("Folder doesn't exist and couldn't be created") } });
                return false;
            }
        }
    }
}
