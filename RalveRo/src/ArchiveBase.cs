using System;
using System.IO;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using RalveRo.File32Manager;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using System.Globalization;

namespace RalveRo
{
    /// <summary>
    /// Shared base for archive and restore runs: holds the task, the extension and folder filters
    /// built from it, the pause and cancel signals, counters and the log.
    /// </summary>
    class ArchiveBase : IDisposable
    {
        /// <summary>
        /// Built fresh on every read; these user folders are allowed even though they are special
        /// folders, so files under them can still be archived.
        /// </summary>
        protected List<string> AuthorizedSystemFolders
        {
            get
            {
                // try to avoid access errors

                return new List<string>(){
                    Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments),
                    Environment.GetFolderPath(Environment.SpecialFolder.MyMusic),
                    Environment.GetFolderPath(Environment.SpecialFolder.MyPictures),
                    Environment.GetFolderPath(Environment.SpecialFolder.MyVideos),
                    Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory)
            };
            }
        }

        protected TaskClass task;                       // parameters from task
        public LogManager logmanager;                   // log instance

        protected List<string> exclude = new List<string>(); // exclude extensions
        protected List<string> include = new List<string>(); // unused extensions 
        protected List<string> excludedFolders = new List<string>(); // excluded folders, that cannot be archived
        public bool error = false;                      // global error indicator
        public int step = 1;                            // for progressbar, final step count     

        // internal parameters & counters
        public ManualResetEvent _preparing = new ManualResetEvent(false); // pause or play analysis/deletion thread
        public ManualResetEvent _processing = new ManualResetEvent(false);// pause or play process thread
        public CancellationTokenSource _cancelToken = new CancellationTokenSource();// thread cancellation

        protected Mutex mutexIO = new Mutex();          // mutex for accessing IO resources (file system, plain text logs, database)
        public DateTime startDate;                      // start date/time
        public DateTime endDate;                        // end date/time

        public string current_file = string.Empty;       // file currently being processed (copy/delete)

        public FileCounters fileCounts = new FileCounters();

        protected List<string> excludedKeywords = new List<string> { "$RECYCLE.BIN", "desktop.ini", "thumbs.db" };    // keywords excluded from files   

        /// <summary>
        /// Sets both UI and formatting culture on the constructing thread only, so translated
        /// strings and date formats follow the configured language there.
        /// </summary>
        public ArchiveBase(TaskClass task)
        {
            this.task = task;

            System.Threading.Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(Program.settings.Language);
            System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo(Program.settings.Language);

        }

        /// <summary>
        /// Creates the log only once per instance; a second call keeps the existing log unless its
        /// path is empty.
        /// </summary>
        public void SetLogInstance()
        {
            // set the log instance
            if (logmanager == null || logmanager.logPath == string.Empty)
            {

                string safename = File32Manager.Path.getSafeName(task.Name);
                // When the task name has no safe characters, a random number from 0 to 99 names
                // the log file instead.
                string filename = safename != string.Empty ? safename : new Random().Next(0, 100).ToString();

                // The folder is built from safename even when it is empty, so such tasks log
                // straight into the log root.
                string path = File32Manager.Path.Combine(Program.settings.LogPath, safename) + "\\";

                if (!File32Manager.Directory.Exists(path))
                {
                    File32Manager.Directory.CreateDirectory(path, false);
                }

                // Timestamp to the second, e.g. "Docs_2024-03-05-141530", keeps each run in its
                // own file unless two runs start in the same second.
                logmanager = new LogManager(File32Manager.Path.Combine(path, filename + "_" + DateTime.Now.ToString("yyyy-MM-dd-HHmmss")), Program.settings.LogFormat);

            }

        }

        /// <summary>
        /// Returns true when the file no longer matches the archive rules and so belongs back in
        /// the source; the checks mirror IsFileToArchive in negated form.
        /// </summary>
        protected bool IsFileToBeRestored(File32Manager.FileInfo fileInfo)
        {

            bool toBreturned = false;

            if (exclude.Contains(fileInfo.Name))
                return false;

            DateTime filemodifieddate = File32Manager.File.GetLastWriteTime(fileInfo.FullName);

            if (task.StartDate.HasValue && task.EndDate.HasValue)
            {

                // Both bounds are inclusive: a file dated exactly on StartDate or EndDate counts
                // as matching and is not restored.
                toBreturned = !(filemodifieddate <= task.EndDate.Value && filemodifieddate >= task.StartDate.Value);
            }
            else if (task.EndDate.HasValue)
            {
                toBreturned = !(filemodifieddate <= task.EndDate);
            }
            else if (task.DaysBefore.HasValue)
            {
                // With DaysBefore = 30, run on 5 March, the cut-off is midnight of 4 February;
                // anything written after it is restored.
                DateTime startdate = DateTime.Now.Date.AddDays(-task.DaysBefore.Value);
                toBreturned = !(filemodifieddate <= startdate);
            }
            else if (!task.StartDate.HasValue && !task.EndDate.HasValue && !task.DaysBefore.HasValue)
            {
                // With no date rule every file matches, so nothing is restored on date grounds.
                toBreturned = false;
            }

            // do not archive file if not readonly check
            if (task.OnlyReadOnly)
                toBreturned = toBreturned && !fileInfo.IsReadOnly();

            // do not archive file if folder does not contain one of the keywords
            if (task.FoldersContains.Count > 0)
            {
                // Only the last path segment is compared, and the match is case-sensitive and by
                // prefix or suffix, not by substring.
                foreach (string keyword in task.FoldersContains)
                {
                    string[] splitparent = fileInfo.DirectoryName.Split('\\');
                    string parentfullname = splitparent[splitparent.Length - 1];

                    toBreturned = toBreturned && !(parentfullname.StartsWith(keyword) || parentfullname.EndsWith(keyword));

                    // The first matching keyword ends the loop so a later non-match cannot flip
                    // the result.
                    if (parentfullname.StartsWith(keyword) || parentfullname.EndsWith(keyword))
                        break;
                }

            }

            return toBreturned;



        }

        /// <summary>
        /// Set inclusions and exclusions in task from task parameters
        /// </summary>
        protected void SetInclusionsAndExclusions()
        {
            // get the file extension exclusions or inclusions
            if (task.Extensions != string.Empty)
            {
                // inclusion
                if (task.ExtensionInclude)
                {

                    // Entries are kept as typed, so they match file.Extension only if written with
                    // the leading dot, e.g. ".txt;.log".
                    string[] incext = task.Extensions.Split(';');

                    foreach (string ext in incext)
                    {
                        if (!include.Contains(ext))
                        {
                            include.Add(ext);
                        }
                    }
                }
                // exclusion
                else if (task.ExtensionExclude) // exclusion
                {

                    string[] excext = task.Extensions.Split(';');

                    foreach (string ext in excext)
                    {
                        if (!exclude.Contains(ext))
                        {
                            exclude.Add(ext);
                        }
                    }
                }

            }

            // get the folders exclusions

            // system folders and subfolders
            foreach (Environment.SpecialFolder s in Enum.GetValues(typeof(Environment.SpecialFolder)))
            {

                if (
                    Environment.GetFolderPath(s) != Environment.GetFolderPath(Environment.SpecialFolder.Desktop) &&
                    Environment.GetFolderPath(s) != Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) &&
                    Environment.GetFolderPath(s) != Environment.GetFolderPath(Environment.SpecialFolder.MyMusic) &&
                    Environment.GetFolderPath(s) != Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) &&
                    Environment.GetFolderPath(s) != Environment.GetFolderPath(Environment.SpecialFolder.MyVideos) &&
                    Environment.GetFolderPath(s) != Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) &&
                    Environment.GetFolderPath(s) != string.Empty &&
                    !excludedFolders.Contains(Environment.GetFolderPath(s))

                    )
                {
                    excludedFolders.Add(Environment.GetFolderPath(s));
                }

            }

            // custom folders
            if (task.FoldersExclude.Count > 0)
            {
                foreach (string folder in task.FoldersExclude)
                {
                    File32Manager.DirectoryInfo folderInfo = new File32Manager.DirectoryInfo(folder);
                    // Normalised through DirectoryInfo so the entry compares equal to full paths
                    // seen during the scan.
                    excludedFolders.Add(folderInfo.FullName);
                }
            }

            // exclude destination folder
            if (!excludedFolders.Contains(task.PathTo))
            {
                excludedFolders.Add(task.PathTo);
            }


        }

        /// <summary>
        /// Create folder and subfolders
        /// </summary>
        /// <param name="path"></param>
        /// <param name="frompath">Copy access rights from this path if not null</param>
        /// <returns></returns>
        protected bool CreateFolder(string path, string frompath = null)
        {

            // frompath is read before anything else, so it must not be null; its access rules are
            // read only in the try below.
            System.IO.DirectoryInfo sourceInfo = new System.IO.DirectoryInfo(frompath);

            bool isunc = false;

            if (path.Substring(0, 2) == @"\\")
            {
                isunc = true;
            }
            // Without its UNC prefix, the first segment of a network path is the server name.
            string[] s = (isunc ? path.Substring(2) : path).Split('\\');
            string tmppath = string.Empty;

            for (int i = 0; i < s.Length; i++)
            {
                string value = s[i];

                // Only the first segment is the starting point, whatever the text of the others.
                if (i > 0)
                {
                    tmppath = File32Manager.Path.Combine(tmppath, value);
                    if (!File32Manager.Directory.Exists(tmppath))
                        File32Manager.Directory.CreateDirectory(tmppath, true);

                }
                else
                {
                    if (isunc)
                        tmppath = @"\\" + value;
                    else
                        tmppath += value;
                }
            }

            try
            {

                System.IO.DirectoryInfo destInfo = new System.IO.DirectoryInfo(path);

                // copy all fr sourcepath to path
                AuthorizationRuleCollection rules = sourceInfo.GetAccessControl()
                          .GetAccessRules(true, true, typeof(NTAccount));
                DirectorySecurity security = new DirectorySecurity();
                foreach (FileSystemAccessRule rule in rules)
                {
                    // Only identity, rights and allow or deny are copied; inheritance and
                    // propagation flags of the source rules are not.
                    security.AddAccessRule(new FileSystemAccessRule(rule.IdentityReference, rule.FileSystemRights, rule.AccessControlType));
                }
                destInfo.SetAccessControl(security);
            }
            catch { }

            return true;

        }

        /// <summary>
        /// Delete a folder and parent folders of it, if possible, if they're empty
        /// </summary>
        /// <param name="path">The full path name of the folder</param>
        /// <returns></returns>
        protected bool DeleteFolder(string path)
        {

            string dir = File32Manager.Path.GetDirectoryName(path);
            // The check is on the parent, so the parent of a system folder is never reached.
            if (FileHelpers.IsSystemDirectory(dir))
                return false;

            try
            {
                // delete empty parent folder or folders recursively

                if (File32Manager.Directory.Exists(path))
                    if (File32Manager.FileHelpers.FindFiles(path, "*.*").Length == 0)
                        if (File32Manager.FileHelpers.FindDirectories(path, "*.*").Length == 0)
                            if (path != task.PathTo && path != task.PathFrom)
                            {

                                File32Manager.Directory.Delete(path, false);
                                logmanager.AddLine(new { Type = "Entry", Message = new[] { Program.stringsCatalog.GetString("Folder deleted"), path } });
                                // Recursion depth equals the number of empty folders removed,
                                // bounded by the path depth.
                                DeleteFolder(dir);
                            }

            }
            catch (Exception e)
            {
                return false;
            }

            return true;

        }

        /// <summary>
        /// Is the file to be archived regarding all constraints, if true also return name = processing state
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        protected KeyValuePair<bool, string> IsFileToArchive(File32Manager.FileInfo file)
        {

            string filesstate = string.Empty;

            // do not handle excluded files
            if (exclude.Contains(file.Name))
                return new KeyValuePair<bool, string>(false, Program.stringsCatalog.GetString("File ignored"));

            // do not handle excluded files extensions
            if (exclude.Contains(file.Extension))
                return new KeyValuePair<bool, string>(false, Program.stringsCatalog.GetString("Extension excluded"));


            // do not handle shortcuts
            if (File32Manager.File.isShortcut(file))
                return new KeyValuePair<bool, string>(false, Program.stringsCatalog.GetString("File is a shortcut"));

            // do not handle not in include list for file extensions
            if (include.Count() > 0 && !include.Contains(file.Extension))
                return new KeyValuePair<bool, string>(false, Program.stringsCatalog.GetString("File extension is not in the included list"));

            if (include.Count() > 0 && include.Contains(file.Extension))
            {
                // This text is not passed through the translation catalog, unlike the other
                // reasons.
                filesstate+= "Extension is in included list.";
            }
        

            DateTime filemodifieddate = File32Manager.File.GetLastWriteTime(file.FullName);

            bool toarchive = false;

            if (task.StartDate.HasValue && task.EndDate.HasValue)
            {

                // Inclusive range on last write time; a null bound cannot occur in this branch.
                toarchive = filemodifieddate <= task.EndDate && filemodifieddate >= task.StartDate;
                filesstate += Program.stringsCatalog.GetString("Date") + " : " + filemodifieddate.ToShortDateString();
            }
            else if (task.EndDate.HasValue)
            {
                toarchive = filemodifieddate <= task.EndDate;
                filesstate += Program.stringsCatalog.GetString("Date") + " : " + filemodifieddate.ToShortDateString();
            }
            else if (task.DaysBefore.HasValue)
            {
                DateTime startdate = DateTime.Now.Date.AddDays(-task.DaysBefore.Value);
                toarchive = filemodifieddate <= startdate;
                filesstate += Program.stringsCatalog.GetString("Date") + " : " + filemodifieddate.ToShortDateString();
            }
            else if (!task.StartDate.HasValue && !task.EndDate.HasValue && !task.DaysBefore.HasValue)
            {
                // With no date rule every file qualifies, which makes the read-only and keyword
                // options below have no effect.
                toarchive = true;
            }

            // read only files are archived
            if (task.OnlyReadOnly)
            {
                // Read-only widens the selection: a file is archived if it matches the dates or is
                // read-only.
                toarchive = toarchive || file.IsReadOnly();
                if (file.IsReadOnly())
                    filesstate += Program.stringsCatalog.GetString("File is read only");
            }
            // files in a folder containing one of the keywords are archived
            if (task.FoldersContains.Count > 0)
            {

                foreach (string keyword in task.FoldersContains)
                {

                    string[] splitparent = File32Manager.Path.GetDirectoryName(file.FullName).Split('\\');
                    string parentfullname = splitparent[splitparent.Length - 1];

                    // Keywords also widen the selection, ORed with the date and read-only results.
                    toarchive = toarchive || (parentfullname.StartsWith(keyword) || parentfullname.EndsWith(keyword));

                    if (parentfullname.StartsWith(keyword) || parentfullname.EndsWith(keyword))
                    {
                        filesstate += Program.stringsCatalog.GetString("File is in folder with included keyword");
                        break;
                    }
                   
                }

            }

            return new KeyValuePair<bool, string>(toarchive, filesstate);

        }

        /// <summary>
        /// Create shortcut to folder
        /// </summary>
        /// <param name="filepathto"></param>
        /// <param name="filepathfrom"></param>
        /// <returns></returns>
        protected bool CreateShortCut(string filepathto, string filepathfrom)
        {
            return FileHelpers.CreateShortCut(filepathto, filepathfrom);
        }

        /// <summary>
        /// Copy file from source to destination, create folders if required
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        protected bool CopyFile(string file)
        {
            string destfile = GetDestinationPathFromSource(file);

            if (!File32Manager.Directory.Exists(File32Manager.Path.GetDirectoryName(destfile)))
            {
                // The source folder supplies the access rules for newly created destination
                // folders.
                CreateFolder(File32Manager.Path.GetDirectoryName(destfile), File32Manager.Path.GetDirectoryName(file));
            }

            // An existing destination file is reported and left in place; it is never overwritten.
            if (!File32Manager.File.Exists(destfile)) // is file already existing, make a copy ?
            {

                if (File32Manager.File.Copy(file, destfile, true))
                {
                    // copy access security rights
                    try
                    {
                        System.IO.FileInfo sourceInfo = new System.IO.FileInfo(file);
                        System.IO.FileInfo destInfo = new System.IO.FileInfo(destfile);

                        // copy all fr sourcepath to path
                        AuthorizationRuleCollection rules = sourceInfo.GetAccessControl()
                                  .GetAccessRules(true, true, typeof(NTAccount));
                        FileSecurity security = new FileSecurity();
                        foreach (FileSystemAccessRule rule in rules)
                        {
                            security.AddAccessRule(new FileSystemAccessRule(rule.IdentityReference, rule.FileSystemRights, rule.AccessControlType));
                        }

                        // set security to destination
                        destInfo.SetAccessControl(security);
                    }
                    catch { }

                    // True when no shortcut is wanted or the source is a system folder; otherwise
                    // the result depends on the shortcut being created.
                    return !task.CreateShortcut
                        || File32Manager.FileHelpers.IsSystemDirectory(new File32Manager.FileInfo(file).DirectoryName)
                        || CreateShortCut(destfile, File32Manager.Path.GetDirectoryName(file));
                }
                else
                {
                    logmanager.AddError(new { Type = "Entry", Message = new[] { Program.stringsCatalog.GetString("Error"), file, Program.stringsCatalog.GetString("File couldn't be copied") } });
                    return false;
                }

            }
            else
            {
                logmanager.AddError(new { Type = "Entry", Message = new[] { Program.stringsCatalog.GetString("Error"), file, Program.stringsCatalog.GetString("File already exists") } });
                return false;
            }

        }

        /// <summary>
        /// Get source from destination path
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        protected string GetSourcePathFromDestination(string file)
        {
            // Plain text replace, case-sensitive, and applied wherever PathTo appears inside the
            // string, not just at its start.
            string filepath = string.Empty;

            filepath = file.Replace(task.PathTo, string.Empty);
            filepath = File32Manager.Path.Combine(task.PathFrom, filepath);

            return filepath;
        }

        /// <summary>
        /// Get destination from source path
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        protected string GetDestinationPathFromSource(string file)
        {
            string filepath = string.Empty;

            // Same mapping in the other direction, e.g. "D:\Src\a\b.txt" with PathFrom "D:\Src"
            // and PathTo "E:\Arch" gives "E:\Arch\a\b.txt" through Combine.
            filepath = file.Replace(task.PathFrom, string.Empty);
            filepath = File32Manager.Path.Combine(task.PathTo, filepath);

            return filepath;
        }

        /// <summary>
        /// Get target path fropm windows shortcut file
        /// </summary>
        /// <param name="shortcut"></param>
        /// <returns></returns>
        protected string GetTargetFileShortcut(string shortcut)
        {
            // Create Windows shell object
            var shell = new IWshRuntimeLibrary.WshShell();
            // Create a shortcut object from a specified file
            var sh = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcut);
            // Get target path from shortcut object
            return sh.TargetPath;
        }

        /// <summary>
        /// Check if file is excluded from excluded keywords & folders
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        protected bool IsFileExcluded(File32Manager.FileInfo file)
        {

            // do exclude extensions
            if (exclude.Contains(file.Extension))
                return true;

            // do not include keywords like thumbs.db
            foreach (string keyword in excludedKeywords)
            {
                // Substring match on the full path, so any file under "$RECYCLE.BIN" or whose path
                // contains "thumbs.db" is skipped.
                if (file.Name == keyword || file.FullName.Contains(keyword))
                    return true;
            }

            // do not include folders that does not concern the file, because not authorized
            // files in folder, or in authorized system subfolder are authorized
            string[] folders = file.DirectoryName.Split('\\');
            string tmppath = string.Empty;
            foreach (string s in folders)
            {
                tmppath = File32Manager.Path.Combine(tmppath, s);

                if (excludedFolders.Contains(File32Manager.Path.GetDirectoryName(tmppath)) || excludedFolders.Contains(tmppath))
                    return true;

            }

            return false;

        }

        /// <summary>
        /// Check id folder is excluded from excluded folders list
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        protected bool IsFolderExcluded(File32Manager.DirectoryInfo folder)
        {
            // Case-insensitive: a folder is excluded when it is an excluded path or lies under one.
            return excludedFolders.Any(d => folder.FullName.ToLower() == d.ToLower() || folder.FullName.ToLower().StartsWith(d.ToLower() + @"\"));
        }

        /// <summary>
        /// Start archiving
        /// </summary>
        public void Start()
        {

            // Releases both waiting threads; resetting either event later pauses the matching
            // stage.
            _preparing.Set();
            _processing.Set();

        }

        #region IDisposable Support
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _cancelToken.Dispose();
                    mutexIO.Dispose();
                    if (logmanager != null)
                        logmanager.Dispose();
                    _preparing.Dispose();
                    _processing.Dispose();
                    // The counters object is dropped, so readers must not use fileCounts after
                    // disposal.
                    fileCounts = null;
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion
    }
}
