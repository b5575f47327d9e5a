/*
 * Mirrors the archiving rules without any move, copy or delete call, counting what would be
 * archived, restored, deleted or kept and listing predicted files in fileCounts.listarchived.
 * Start resets the counters, checks both folders, loads the inclusion and exclusion rules and runs
 * EstimateFilesToArchive. That method computes the totals in parallel tasks, signals _preparing,
 * then classifies each source file in Parallel.ForEach. Failures only set error; nothing is
 * written to a log here.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Reflection;
using Serilog;

namespace RalveRo
{
    /// <summary>
    /// Estimation pass over one TaskClass that fills the same counters as the archiving pass; Start
    /// is its entry point.
    /// </summary>
    class Estimation : ArchiveBase
    {
        public Estimation(TaskClass task) : base(task)
        {
            
        }

        /// <summary>
        /// Uses the same preparation as the archiving pass but classifies every listed file inside
        /// the loop instead of filtering first, so excluded files are counted as ignored one by
        /// one.
        /// </summary>
        private void EstimateFilesToArchive()
        {
            step = 1;
            // There is no Select wrapper here; the three tasks and the loop each enumerate
            // whatever GetFileListInfo returns.
            var allfilesinsource = File32Manager.Directory.GetFileListInfo(task.PathFrom, "*.*", true, false);
            bool filestorestore = false;

            Task totalNumberThread = Task.Factory.StartNew(() => {
                fileCounts.total = allfilesinsource.Count();
            });

            Task totalVolumeThread = Task.Factory.StartNew(() => {
                fileCounts.totalVolume = allfilesinsource.Select(file => file.Length).Sum();
            });

            Task areFilesToBeRestoreThread = Task.Factory.StartNew(() =>
            {
                if (task.CreateShortcut)
                {
                    // This scan uses ListFilesInfos and skips only the history folder, so files
                    // lying directly in the destination root can also make filestorestore true.
                    var filesToRestore = File32Manager.FileHelpers.ListFilesInfos(task.PathTo, true).Where(file => IsFileToBeRestored(file)).Where(file => file.DirectoryName != File32Manager.Path.Combine(task.PathTo, AppConfig.HistoryFolderName));
                    filestorestore = filesToRestore.Any();
                }
            });

            // Only totals are prepared here; ignored is accumulated inside the loop.
            Task.WaitAll(totalNumberThread, totalVolumeThread, areFilesToBeRestoreThread);
            _preparing.Set();

            step = AppConfig.ProgressStep.Processing;
            if (!_cancelToken.IsCancellationRequested)
            {
                Parallel.ForEach(allfilesinsource, (fi, state) =>
                {
                    if (_cancelToken.IsCancellationRequested)
                    {
                        state.Break();
                    }

                    if (!IsFileExcluded(fi))
                    {
                        string file = fi.FullName;
                        try
                        {
                            current_file = file;

                            if (!File32Manager.File.isShortcut(fi))
                            {

                                // Every file that IsFileToArchive accepts is counted at full size,
                                // without the system-folder split or the shortcut size used by the
                                // archiving pass.
                                if (IsFileToArchive(fi).Key)
                                {
                                    fileCounts.listarchived.Add(new { file = fi.FullName, size = fi.Length, lastwritetime = fi.LastWriteTime, result = Program.stringsCatalog.GetString("to be archived") });

                                    Interlocked.Increment(ref fileCounts.archived);
                                    Interlocked.Add(ref fileCounts.archivedVolume, fi.Length);
                                }
                                else
                                {
                                    Interlocked.Increment(ref fileCounts.keptInSource);
                                }

                            }
                            else if ((task.CreateShortcut || task.DeleteOrphan) && File32Manager.File.isShortcut(fi))
                            {

                                if (filestorestore || task.DeleteOrphan)
                                {


                                    var target = GetTargetFileShortcut(file);

                                    // Only targets under the destination path are checked, so
                                    // shortcuts that reach the archive through a share name are
                                    // reported as kept in source, and history restores are not
                                    // predicted.
                                    if (target.StartsWith(task.PathTo.TrimEnd('\\') + @"\"))
                                    {
                                        File32Manager.FileInfo newfile = new File32Manager.FileInfo(target);
                                        // A restore is predicted only when the target exists,
                                        // IsFileToBeRestored agrees, and some destination file
                                        // needs restoring. restoredVolume grows by the shortcut
                                        // size, and archivedVolume changes by the shortcut size
                                        // minus the target size; for example, a 1,200-byte
                                        // shortcut to a 10,000-byte file subtracts 8,800 bytes.
                                        if (filestorestore && File32Manager.File.Exists(target) && this.IsFileToBeRestored(newfile))
                                        {
                                            fileCounts.listarchived.Add(new { file = fi.FullName, size = fi.Length, lastwritetime = fi.LastWriteTime, result = Program.stringsCatalog.GetString("to be restored") });
                                            Interlocked.Increment(ref fileCounts.restored);
                                            Interlocked.Add(ref fileCounts.restoredVolume, (fi.Length));
                                            Interlocked.Add(ref fileCounts.archivedVolume, (fi.Length - newfile.Length));
                                        }
                                        else if(!File32Manager.File.Exists(target) && task.DeleteOrphan)
                                        {
                                            // A missing target counts as a deletion only with
                                            // DeleteOrphan; without it, the shortcut falls through
                                            // to kept in source.
                                            fileCounts.listarchived.Add(new { file = fi.FullName, size = fi.Length, lastwritetime = fi.LastWriteTime, result = Program.stringsCatalog.GetString("to be deleted") });
                                            Interlocked.Increment(ref fileCounts.deleted);
                                        }
                                        else if (File32Manager.File.Exists(target))
                                        {
                                            // An existing target that will not be restored is
                                            // counted as staying in the destination.
                                            Interlocked.Increment(ref fileCounts.keptInDestination);
                                            
                                        }
                                        else
                                        {
                                            Interlocked.Increment(ref fileCounts.keptInSource);
                                        }
                                    }
                                    else
                                    {
                                        Interlocked.Increment(ref fileCounts.keptInSource);
                                    }
                                }
                                else
                                {
                                    Interlocked.Increment(ref fileCounts.keptInSource);
                                }
                            }
                            else
                            {
                                Interlocked.Increment(ref fileCounts.keptInSource);
                            }
                        }
                        catch
                        {
                            // An exception for one file is counted and listed as an error, and the
                            // loop goes on with the other files.
                            fileCounts.listarchived.Add(new { file = fi.FullName, size = fi.Length, lastwritetime = fi.LastWriteTime, result = Program.stringsCatalog.GetString("error") });
                            Interlocked.Increment(ref fileCounts.inerror);
                        }
                    }
                    else
                    {
                        Interlocked.Increment(ref fileCounts.ignored);
                    }
                    // done counts every listed file, including excluded ones.
                    Interlocked.Increment(ref fileCounts.done);
                });
            }
        }

        /// <summary>
        /// Runs an estimation; unlike the archiving pass it writes no log, and a missing folder
        /// only sets error.
        /// </summary>
        public void Start()
        {
            try
            {

                error = false;
                fileCounts = new FileCounters();
                fileCounts.listarchived = new ConcurrentBag<object>();
                
                startDate = System.DateTime.Now;

                if (File32Manager.Directory.Exists(task.PathFrom) && File32Manager.Directory.Exists(task.PathTo))
                {
                    SetInclusionsAndExclusions();
                    EstimateFilesToArchive();
                }
                else
                {
                    error = true;
                }
            }
            catch (Exception e)
            {
                new NiException(Program.stringsCatalog.GetString("Unknown error while estimating"), e, new Object[] { this.task, MethodBase.GetCurrentMethod() });
                error = true;
            }
            finally
            {
                // endDate and _processing are set on every exit, so waiters see the estimation as
                // finished even after a failure.
                endDate = DateTime.Now;
                _processing.Set();
            }
        }
    }
}
