/*
 * Moves archived files from the task's PathTo folder back to their computed places under PathFrom,
 * reversing an archive run. Start resets the counters, error flag and log, checks that both roots
 * exist, counts the files to handle and passes PathTo to RestoreFolder. RestoreFolder restores
 * files in parallel through RestoreFile, then deletes empty folders. Each per-file outcome updates
 * the fileCounts fields and the log, which Start then summarises, writes to the final log file and
 * can send by email. The _preparing event is set after counting, and _processing is set when
 * folder processing ends and when Start ends, including on failure.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using RalveRo.Templates;
using RalveRo.File32Manager;

namespace RalveRo
{
  /// <summary>
  /// Restoration run for one task; task, logmanager, fileCounts, error, step, the events and the
  /// path helpers come from ArchiveBase.
  /// </summary>
  internal class Restoration : ArchiveBase
  {
    public Restoration(TaskClass task) : base(task)
    {
    }

    /// <summary>
    /// Returns true only when the archived file is actually moved back to the path that
    /// GetSourcePathFromDestination gives. A missing archived file or an occupied target is logged
    /// and returns false, so nothing is overwritten. Any exception inside the try is logged against
    /// the target path and also becomes false.
    /// </summary>
    private bool RestoreFile(string file, string shortcut = "")
    {
      // This is computed outside the try, so an exception here reaches the caller instead of the
      // catch below; RestoreFolder's per-file handler logs it.
      var sourcePath = GetSourcePathFromDestination(file);

      try
      {
        // The target's parent folder is created before the move when it is absent, and the
        // archived file's folder is passed to CreateFolder with it.
        if (File32Manager.File.Exists(file))
        {
          // Backup destination folder doesn't exist
          if (!File32Manager.Directory.Exists(File32Manager.Path.GetDirectoryName(sourcePath)))
            CreateFolder(File32Manager.Path.GetDirectoryName(sourcePath), File32Manager.Path.GetDirectoryName(file));

          // Check if file doesn't exists in source directory
          if (!File32Manager.File.Exists(sourcePath))
          {
            // Move (back) file in source directory
            var res = File32Manager.FileHelpers.Move(file, sourcePath);

            // Move operation successful
            if (res)
            {
              // Delete shortcut file if exists
              if (shortcut != string.Empty && task.CreateShortcut)
                File32Manager.File.Delete(shortcut);

              // File moved
              return true;
            }
            else
            {
              // File not moved
              logmanager.AddError(new LogLine("Entry", Program.stringsCatalog.GetString("Error"), sourcePath, Program.stringsCatalog.GetString("File could not be moved back")));
              // The shortcut is only deleted after a successful move, when a non-empty path was
              // given and the task creates shortcuts; a failed move leaves it in place.
              return false;
            }
          }
          else
          {
            // Destination file already exists
            logmanager.AddError(new LogLine("Entry", Program.stringsCatalog.GetString("Error"), sourcePath, Program.stringsCatalog.GetString("File already exists")));
            // An existing file at the target wins, and the archived copy stays where it is.
            return false;
          }
        }
        else
        {
          // Source file doesn't exists
          logmanager.AddError(new LogLine("Entry", Program.stringsCatalog.GetString("Error"), file, Program.stringsCatalog.GetString("File doesn't exist")));
          return false;
        }
      }
      catch (Exception ex)
      {
        logmanager.AddError(new LogLine("Entry", Program.stringsCatalog.GetString("Error"), sourcePath, ex.Message));
        return false;
      }
    }

    /// <summary>
    /// Runs one whole restoration without throwing. Any exception sets error and is recorded
    /// through NiException, and the finally block still sets _processing and makes sure a log file
    /// exists.
    /// </summary>
    public void Start()
    {
      try
      {
        // The error flag, counters and start time are reset on each call, so a reused instance
        // starts from zero.
        error = false;

        fileCounts = new FileCounters();

        startDate = DateTime.Now;

        // The log instance is created on first use and kept if it already exists.
        if (logmanager == null)
          SetLogInstance();

        logmanager.AddLine(new LogLine("Title", Program.stringsCatalog.GetString("Restoring task") + " : " + task.Name + " (" + Program.stringsCatalog.GetString("Move all back") + ")"));
        // The labels show the reversed direction: restoration reads from PathTo and writes back
        // into PathFrom.
        logmanager.AddLine(new LogLine("Header", Program.stringsCatalog.GetString("Source folder") + " : " + task.PathTo));
        logmanager.AddLine(new LogLine("Header", Program.stringsCatalog.GetString("Destination folder") + " : " + task.PathFrom));
        logmanager.AddLine(new LogLine("Header", Program.stringsCatalog.GetString("User") + " : " + WindowsIdentity.GetCurrent().Name));
        logmanager.AddLine(new LogLine("Header", Program.stringsCatalog.GetString("Mode") + " : " + (Program.consoleMode ? Program.stringsCatalog.GetString("Console") : Program.stringsCatalog.GetString("Application"))));

        if (startDate != default(DateTime))
        {
          logmanager.AddLine(new LogLine("Resume", Program.stringsCatalog.GetString("Start date") + " : " + startDate.ToString("dd/MM/yyyy")));
          logmanager.AddLine(new LogLine("Resume", Program.stringsCatalog.GetString("Start time") + " : " + startDate.ToString("H:mm:ss")));
        }

        // Check if source folder and destination folder exists
        if (File32Manager.Directory.Exists(task.PathFrom) && File32Manager.Directory.Exists(task.PathTo))

        {
          // Get History folder absolute path
          var historyPath = File32Manager.Path.Combine(task.PathTo, AppConfig.HistoryFolderName);

          // Count files in directory to move
          var files = File32Manager.Directory.GetFileList(task.PathTo, "*.*", true, false).Where(file =>
              // Don't count History folder content
              !file.Contains(historyPath.Replace(@"\\", @"\")));

          // Files that IsFileExcluded later skips are still included in total, so done can finish
          // below total. The Contains test drops any path that holds the history path text, with
          // doubled backslashes collapsed.
          fileCounts.total = files.Count();

          // Counting is finished here, before any file is processed.
          _preparing.Set();

          // Only the PathTo root is handed over, and RestoreFolder lists the files itself.
          step = AppConfig.ProgressStep.Processing;

          // Restore folder
          RestoreFolder(new File32Manager.DirectoryInfo(task.PathTo));
        }
        else
        {
          // A missing root fails the whole run without touching any file, and each missing root
          // gets its own error line; the summary below is still written.
          error = true;

          if (!File32Manager.Directory.Exists(task.PathFrom))
            logmanager.AddError(new LogLine("Entry", Program.stringsCatalog.GetString("Folder doesn't exist"), task.PathFrom));

          if (!File32Manager.Directory.Exists(task.PathTo))
            logmanager.AddError(new LogLine("Entry", Program.stringsCatalog.GetString("Folder doesn't exist"), task.PathTo));
        }

        // This reflects error as set here and by RestoreFolder, so per-file failures that only
        // raise inerror still report success.
        logmanager.AddLine(new LogLine("Result", error ? Program.stringsCatalog.GetString("Error") : Program.stringsCatalog.GetString("Success")));
        endDate = DateTime.Now;
        logmanager.AddLine(new LogLine("Resume", Program.stringsCatalog.GetString("End date") + " : " + endDate.ToString("dd/MM/yyyy")));
        logmanager.AddLine(new LogLine("Resume", Program.stringsCatalog.GetString("End time") + " : " + endDate.ToString("H:mm:ss")));
        logmanager.AddLine(new LogLine("Resume", Program.stringsCatalog.GetString("Total files") + " :  " + fileCounts.total));
        logmanager.AddLine(new LogLine("Resume", Program.stringsCatalog.GetString("Archived files") + " : " + fileCounts.archived));
        logmanager.AddLine(new LogLine("Resume", Program.stringsCatalog.GetString("Kept files in destination") + " : " + fileCounts.keptInDestination));
        logmanager.AddLine(new LogLine("Resume", Program.stringsCatalog.GetString("Error files") + " : " + fileCounts.inerror));
        logmanager.AddLine(new LogLine("Resume", Program.stringsCatalog.GetString("Finished") + "."));
        // Written before the email, so the log can be attached.
        logmanager.WritetoFinalLogFile();

        // Send email with log file
        if (task.SendEmail)
          if (Program.settings.SmtpHost != string.Empty && Program.settings.EmailFrom != string.Empty && task.EmailTo != string.Empty)
            try
            {
              // Reached only when SendEmail is set and the SMTP host, sender and recipient are all
              // non-empty; otherwise a "Parameters are incorrect" error is logged instead. The
              // SMTP password is held encrypted in settings and is decrypted only to build the
              // mail client.
              var mail = new SendMail(Program.settings.SmtpHost, Program.settings.SmtpPort, Program.settings.EmailFrom, Program.settings.UserSmtp, EncryptedString.ToInsecureString(EncryptedString.DecryptString(Program.settings.PasswordSmtp)));
              mail.SetSubject(AppConfig.ProductName + " : " + Program.stringsCatalog.GetString("Restoration completed"));
              var emailTemplate = new Mail();
              // Keys must match the template placeholders literally, including the format suffix
              // on {4} and {5}; the values are already formatted strings.
              var variables = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>()
              {
                new System.Collections.Generic.KeyValuePair<string, string>("{0}", task.Name),
                new System.Collections.Generic.KeyValuePair<string, string>("{1}", task.PathFrom),
                new System.Collections.Generic.KeyValuePair<string, string>("{2}", task.PathTo),
                new System.Collections.Generic.KeyValuePair<string, string>("{3}", WindowsIdentity.GetCurrent().Name),
                new System.Collections.Generic.KeyValuePair<string, string>("{4:dd/MM/yyyy H:mm:ss}", startDate.ToString("dd/MM/yyyy H:mm:ss")),
                new System.Collections.Generic.KeyValuePair<string, string>("{5:dd/MM/yyyy H:mm:ss}", endDate.ToString("dd/MM/yyyy H:mm:ss")),
                new System.Collections.Generic.KeyValuePair<string, string>("{6}", fileCounts.total.ToString()),
                new System.Collections.Generic.KeyValuePair<string, string>("{7}", fileCounts.archived.ToString()),
                new System.Collections.Generic.KeyValuePair<string, string>("{8}", Program.consoleMode ? Program.stringsCatalog.GetString("Console") : Program.stringsCatalog.GetString("Application"))
              };
              emailTemplate.ReplaceVariables(variables);
              mail.SetBody(emailTemplate.content);

              // The log file written above is attached and zipped when ZipAttachedFile is set. A
              // false return is logged with the mail's last error.
              if (!mail.SendWithAttachment(task.EmailTo, logmanager.logPath, Program.settings.ZipAttachedFile))
                logmanager.AddError(new LogLine("Entry", Program.stringsCatalog.GetString("Error while sending email"), mail.GetLastError()));
              else if (Program.consoleMode) System.Console.WriteLine(Program.stringsCatalog.GetString("Email with log file sent to " + task.EmailTo));
            }
            catch (Exception ex)
            {
              logmanager.AddError(new LogLine("Resume", Program.stringsCatalog.GetString("Error while sending email") + " : " + ex.Message));
            }
          else
            logmanager.AddError(new LogLine("Resume", Program.stringsCatalog.GetString("Error while sending email") + " : " + (Program.stringsCatalog.GetString("Parameters are incorrect") + ".")));
      }
      catch (Exception ex)
      {
        error = true;
        // The NiException is created but not thrown, so Start returns normally after it.
        new NiException(Program.stringsCatalog.GetString("Unknown error while restoring"), ex, task, MethodBase.GetCurrentMethod());
      }
      finally
      {
        // This is set again after RestoreFolder's own Set, so the event ends up set on every path
        // out of Start.
        _processing.Set();
        // Ensures a log file exists when an exception happened before the write above.
        if (!File32Manager.File.Exists(logmanager.logPath))
          logmanager.WritetoFinalLogFile();
      }
    }

    /// <summary>
    /// Restores every listed file under path in parallel, except history and excluded files, and
    /// updates the counters per file. When not cancelled, it then tries to delete path itself if
    /// empty, and it sweeps empty folders under PathTo. The history folder itself is skipped,
    /// whether its path is written with doubled or single backslashes, and a missing parent folder
    /// sets error.
    /// </summary>
    private void RestoreFolder(File32Manager.DirectoryInfo path)
    {
      try
      {
        // Get history path
        var historyPath = File32Manager.Path.Combine(task.PathTo, AppConfig.HistoryFolderName);

        // Don't archive History folder content
        if (path.FullName != historyPath && path.FullName != historyPath.Replace(@"\\", @"\"))
          // Directory exists
          if (File32Manager.Directory.Exists(File32Manager.Path.GetDirectoryName(path.FullName)))
            try
            {
              // Get all files in directory
              var files = File32Manager.Directory.GetFileListInfo(path.FullName, "*.*", true, false)

              // Don't import History folder content
              .Where(file => !file.FullName.Contains(historyPath.Replace(@"\\", @"\")))

              // Don't take excluded files
              .Where(file => !IsFileExcluded(file))
              ;

              // Files are restored concurrently, so current_file and the fileCounts fields are
              // updated from several threads at once; the counters through Interlocked.
              Parallel.ForEach(files, (file, state) =>
              {
                try
                {
                  // current_file is shared by all iterations, so it holds whichever file some
                  // thread took last.
                  current_file = file.FullName;

                  // Break stops new iterations from starting, and this iteration returns before
                  // restoring its file.
                  if (_cancelToken.IsCancellationRequested) { state.Break(); return; }


                  // String.Replace swaps every case-sensitive occurrence. For example, with PathTo
                  // D:\Arc and PathFrom C:\Data, D:\Arc\a\b.txt gives C:\Data\a\b.txt.lnk.
                  var shortcutDestinationPath = file.FullName.Replace(task.PathTo, task.PathFrom) + ".lnk";
                  if (task.CreateShortcut && File32Manager.File.Exists(shortcutDestinationPath))
                  {
                    // The shortcut is deleted with the restore only if it points at this archived
                    // file by its local path or its shared path; otherwise it is left alone.
                    var shortcutTargetPath = GetTargetFileShortcut(shortcutDestinationPath);
                    // Shortcut doesn't target source file, don't restore it
                    if (shortcutTargetPath != file.FullName && shortcutTargetPath != File32Manager.FileHelpers.getFileSharedPath(file.FullName))
                      shortcutDestinationPath = string.Empty;
                  }
                  // Doesn't creates shortcut, don't restore it
                  else shortcutDestinationPath = string.Empty;

                  // This is taken before the move because History.Historize needs it once the file
                  // is back.
                  var sourcePath = GetSourcePathFromDestination(file.FullName);
                  var res = RestoreFile(file.FullName, shortcutDestinationPath);

                  // File moved successfully
                  if (res)
                  {
                    // Save in history
                    if (Program.settings.UseHistory)
                      History.Historize(sourcePath, task.PathTo);

                    fileCounts.listarchived.Add(new { file = file.FullName, size = file.Length, lastwritetime = file.LastWriteTime, result = Program.stringsCatalog.GetString("restored") });

                    // A restored file leaves the archived tally. For example, a 4096-byte file
                    // raises restored by 1, lowers archived by 1 and lowers archivedVolume by
                    // 4096.
                    Interlocked.Increment(ref fileCounts.restored);
                    Interlocked.Decrement(ref fileCounts.archived);
                    Interlocked.Add(ref fileCounts.archivedVolume, -file.Length);
                    logmanager.AddLine(new LogLine("Entry", Program.stringsCatalog.GetString("File restored"), file.FullName));
                  }

                  // Move operation unsuccessful
                  else
                  {
                    // A refused or failed move counts both as an error and as kept in destination,
                    // while an exception below counts only as kept.
                    Interlocked.Increment(ref fileCounts.inerror);
                    fileCounts.listarchived.Add(new { file = file.FullName, size = file.Length, lastwritetime = file.LastWriteTime, result = Program.stringsCatalog.GetString("error") });

                    Interlocked.Increment(ref fileCounts.keptInDestination);
                    logmanager.AddError(new LogLine("Entry", Program.stringsCatalog.GetString("Error"), file.FullName));
                  }
                }
                catch (Exception ex)
                {
                  Interlocked.Increment(ref fileCounts.keptInDestination);
                  logmanager.AddError(new LogLine("Entry", Program.stringsCatalog.GetString("Error"), file.FullName, ex.Message));
                  fileCounts.listarchived.Add(new { file = file.FullName, size = file.Length, lastwritetime = file.LastWriteTime, result = Program.stringsCatalog.GetString("error") });
                }

                // A cancelled iteration returned before reaching this line, so done counts only
                // files that were attempted.
                Interlocked.Increment(ref fileCounts.done);
              });

              // The folder itself is deleted only when it is neither root (compared
              // case-insensitively), holds no files or folders and is not a system directory. The
              // delete is non-recursive, so a non-empty folder is never removed.
              if (!_cancelToken.IsCancellationRequested)

                try
                {
                  var sourceDir = new File32Manager.DirectoryInfo(task.PathFrom);
                  var destinationDir = new File32Manager.DirectoryInfo(task.PathTo);

                  // Delete destination folder if not a system folder, root destination folder, root origin folder and is empty
                  if (path.FullName.ToLower() != sourceDir.FullName.ToLower() && path.FullName.ToLower() != destinationDir.FullName.ToLower() &&
                    File32Manager.FileHelpers.ListFilesAndDirs(path.FullName, true, true, false).Count() == 0 &&
                    !File32Manager.FileHelpers.IsSystemDirectory(path.FullName))
                    File32Manager.Directory.Delete(path.FullName, false);
                }
                catch (Exception ex)
                {
                  logmanager.AddError(new LogLine("Entry", Program.stringsCatalog.GetString("Error") + " " + Program.stringsCatalog.GetString("while deleting folder"), path.FullName, ex.Message));
                }

              // Delete destination empty folders
              var foldersdest = File32Manager.FileHelpers.ListFilesAndDirs(task.PathTo, false, true, true).OrderByDescending(s => new File32Manager.DirectoryInfo(s).FullName);

              // Descending name order puts D:\Arc\a\b before D:\Arc\a, so a child is deleted first
              // and can leave its parent empty for the same pass. This sweep also runs after a
              // cancellation.
              if (foldersdest.Count() > 0)
                foreach (var folder in foldersdest)
                  if (!File32Manager.FileHelpers.IsSystemDirectory(folder) && folder != task.PathTo && File32Manager.FileHelpers.ListFilesAndDirs(folder, true, true, false).Count() == 0)
                  {
                    // Each folder is checked for emptiness just before its own delete, and the
                    // delete is non-recursive.
                    File32Manager.Directory.Delete(folder, false);
                    logmanager.AddLine(new LogLine("Entry", Program.stringsCatalog.GetString("Empty folder deleted"), folder));
                  }

              // Process has been cancelled
              if (_cancelToken.IsCancellationRequested)
              {
                // Cancellation is reported only after the empty-folder sweep, and the method then
                // returns without further work.
                logmanager.AddLine(new LogLine("Resume", Program.stringsCatalog.GetString("Restoration cancelled")));
                return;
              }
            }
            catch (UnauthorizedAccessException)
            {
              // An access failure while listing or restoring is logged for this folder but does
              // not set error.
              logmanager.AddError(new LogLine("Entry", Program.stringsCatalog.GetString("Error") + " " + Program.stringsCatalog.GetString("Unauthorized folder"), path.FullName));
            }
          else
          {
            // This runs when the folder's parent does not exist, so no file is touched and the run
            // is marked failed.
            logmanager.AddError(new LogLine("Entry", Program.stringsCatalog.GetString("Error"), path.FullName, Program.stringsCatalog.GetString("Folder unknown")));
            error = true;
          }
      }
      catch (Exception ex)
      {
        // Any other exception sets error and is recorded through NiException without being
        // rethrown to Start.
        error = true;
        new NiException(string.Format(Program.stringsCatalog.GetString("Error while restoring folder") + " {0}", path), ex, task, MethodBase.GetCurrentMethod());
      }
      finally
      {
        // The event is set on every exit from this method, including the cancelled return.
        _processing.Set();
      }
    }
  }
}
