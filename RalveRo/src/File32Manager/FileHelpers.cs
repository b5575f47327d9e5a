/*
 * Wraps Win32 file calls so that long paths work: most operations convert a path to the \\?\ form
 * with GetWin32Path before the native call and convert results back with GetNormalPath, so callers
 * keep using ordinary drive or \\server\share paths. The List methods walk a folder with
 * FindFirstFile and recurse on request, while the Find methods share one FindFirstFileW loop that
 * filters entries into FileDirectoryInfo values. Failed calls become exceptions through
 * GetLastErrorAndThrowIfFailed, which reads the last Win32 error and so must follow the failing
 * call directly. Further methods map local folders to WMI shares, create shortcuts and tell local
 * paths from network paths.
 */
#region Includes

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using RalveRo.Archiver;

using Microsoft.Win32.SafeHandles;

#endregion

namespace RalveRo.File32Manager
{
    public class FileHelpers
    {
        #region Convert Full Path

        /// <summary>
        /// Returns the \\?\ form of a path, which lets the wide-character file functions go past
        /// the usual length limit. Input that already starts with \\?\ comes back unchanged, so
        /// applying it twice gives the same result.
        /// </summary>
        public static string GetWin32Path(string dir)
        {
            ResolveNetworkPath(dir);

            if(dir.Contains(@"\\?\") && dir.IndexOf(@"\\?\") == 0)
            {
                return dir;
            }

            // A network path gains the UNC form: "\\srv\share\a" has its doubled separator
            // collapsed to "\srv\share\a" and becomes "\\?\UNC\srv\share\a".
            if(dir.Length > 2 && dir.Substring(0, 2) == @"\\")
            {
                return @"\\?\UNC" + dir.Replace(@"\\", @"\");
            }

            // Other input, such as "C:\a", becomes "\\?\C:\a"; a relative path is prefixed as it
            // stands and is not made absolute.
            return @"\\?\" + dir;
        }

        /// <summary>
        /// Replaces the drive letter of a mapped network drive with the remote name it is connected
        /// to, keeping the rest of the path. Example: with Z: mapped to "\\srv\share",
        /// "Z:\docs\a.txt" gives "\\srv\share\docs\a.txt". Other input, including a local drive, a
        /// bare "Z:" of length 2 and a \\?\ path, comes back unchanged.
        /// </summary>
        public static string ResolveNetworkPath(string dir)
        {
            // WNetGetConnection writes the remote name into this 512-character buffer and receives
            // the buffer size through bufferSize.
            var builder = new System.Text.StringBuilder(512);

            int bufferSize = builder.Capacity;

            if(dir.Length > 2 && dir[1] == ':')
            {
                char driveLetter = dir[0];

                if(!((driveLetter >= 'A' && driveLetter <= 'Z')
                     || (driveLetter >= 'a' && driveLetter <= 'z')))
                {
                    return dir;
                }

                // A nonzero result means the letter is not a connected network drive or the lookup
                // failed, and the path is kept as given.
                if(NativeMethods.WNetGetConnection(dir.Substring(0, 2), builder, ref bufferSize) != 0)
                {
                    return dir;
                }

                string resultpath = builder.ToString().TrimEnd();
                // For "Z:\docs\a.txt" the root is "Z:\", so the remainder is "docs\a.txt", which
                // Combine then appends to the remote name.
                string restpath   = Path.GetFullPath(dir).Substring(Path.GetPathRoot(dir).Length);

                return Path.Combine(resultpath, restpath);
            }
            else
            {
                if(dir.Contains(@"\\?\") && dir.IndexOf(@"\\?\") == 0)
                {
                    return dir;
                }
            }

            return dir;
        }

        /// <summary>
        /// Reverses GetWin32Path: "\\?\UNC\srv\share" becomes "\\srv\share" and "\\?\C:\a" becomes
        /// "C:\a"; any other input, and any exception, returns the input as given.
        /// </summary>
        public static string GetNormalPath(string dir)
        {
            try
            {
                //UNC path \\?\UNC\MYSERVER

                if(dir.Contains(@"\\?\UNC\") && dir.IndexOf(@"\\?\UNC\") == 0)
                {
                    // The UNC test must come first, because "\\?\UNC\" also starts with "\\?\" and
                    // the shorter strip would leave "UNC\srv\share". The eight characters removed
                    // here are "\\?\UNC\", and two backslashes are put back in front.
                    return @"\\"
                         + dir.Substring(8, dir.Length - 8);
                }

                if(dir.Contains(@"\\?\") && dir.IndexOf(@"\\?\") == 0)
                {
                    // Drops the four characters "\\?\".
                    return dir.Substring(4, dir.Length - 4);
                }
            }
            catch { }

            return dir;
        }

        #endregion

        #region List Files

        /// <summary>
        /// Lists the entries of a folder without the .NET path length checks. includeFiles and
        /// includeDir apply to the subfolders of a recursive listing too.
        /// </summary>
        public static List<string> ListFilesAndDirs(string dirName, bool includeFiles = true, bool includeDir = true,
                                                    bool recursive = false)
        {
            var files = new List<string>();

            NativeMethods.WIN32_FIND_DATA findData;
            // The folder is joined with "\*" so the search returns every entry in it, hidden ones
            // included; unlike the Find methods, no \\?\ prefix is added here.
            IntPtr findHandle = NativeMethods.FindFirstFile(dirName + @"\*", out findData);

            if(findHandle != NativeMethods.INVALID_HANDLE_VALUE)
            {
                bool found;

                do
                {
                    string currentFileName = findData.cFileName;

                    // A set directory attribute marks a folder; the "." and ".." entries, which
                    // stand for the folder itself and its parent, are skipped so that the
                    // recursion cannot loop.
                    if(((int) findData.dwFileAttributes & NativeMethods.FILE_ATTRIBUTE_DIRECTORY) != 0)
                    {
                        if(currentFileName != "." && currentFileName != "..")
                        {
                            if(recursive)
                            {
                                // Recursion runs before the folder itself is added, so a folder's
                                // contents come before it in the list. Example: with "C:\a"
                                // holding folder "b" that holds file "f", the list reads
                                // "C:\a\b\f", then "C:\a\b".
                                List<string> listInDirectories =
                                    ListFilesAndDirs(Path.Combine(dirName, currentFileName),includeFiles,
                                         includeDir, recursive);
                                files.AddRange(listInDirectories);
                            }

                            if(includeDir == true)
                            {
                                files.Add(Path.Combine(dirName, currentFileName));
                            }
                        }
                    }
                    else if(includeFiles)
                    {
                        files.Add(Path.Combine(dirName, currentFileName));
                    }

                    // FindNextFile overwrites findData with the next entry and returns false once
                    // none remain, which ends the loop.
                    found = NativeMethods.FindNextFile(findHandle, out findData);
                }
                while(found);
            }

            // close the find handle
            NativeMethods.FindClose(findHandle);

            return files;
        }

        /// <summary>
        /// Collects a FileInfo for each file and never for folders; with recursive set, the files
        /// of a subfolder are inserted at the point where that subfolder is met, depth first.
        /// </summary>
        public static List<FileInfo> ListFilesInfos(string dirName, bool recursive = false)
        {
            var files = new List<FileInfo>();

            NativeMethods.WIN32_FIND_DATA findData;
            IntPtr findHandle = NativeMethods.FindFirstFile(dirName + @"\*", out findData);

            if(findHandle != NativeMethods.INVALID_HANDLE_VALUE)
            {
                bool found;

                do
                {
                    string currentFileName = findData.cFileName;

                    if(((int) findData.dwFileAttributes & NativeMethods.FILE_ATTRIBUTE_DIRECTORY) != 0)
                    {
                        if(currentFileName != "." && currentFileName != "..")
                        {
                            if(recursive)
                            {
                                List<FileInfo> listInDirectories =
                                    ListFilesInfos(Path.Combine(dirName, currentFileName),recursive);
                                files.AddRange(listInDirectories);
                            }
                        }
                    }
                    else
                    {
                        files.Add(new FileInfo(Path.Combine(dirName, currentFileName)));
                    }

                    found = NativeMethods.FindNextFile(findHandle, out findData);
                }
                while(found);
            }

            // close the find handle
            NativeMethods.FindClose(findHandle);

            return files;
        }

        /// <summary>
        /// Collects a DirectoryInfo for each subfolder. Unlike ListFilesAndDirs, a folder is added
        /// before its own subfolders, so parents precede children: "C:\a\b" comes before
        /// "C:\a\b\c".
        /// </summary>
        public static List<DirectoryInfo> ListDirectoriesInfos(string dirName, bool recursive = false)
        {
            var files = new List<DirectoryInfo>();

            NativeMethods.WIN32_FIND_DATA findData;
            IntPtr findHandle = NativeMethods.FindFirstFile(dirName + @"\*", out findData);

            if(findHandle != NativeMethods.INVALID_HANDLE_VALUE)
            {
                bool found;

                do
                {
                    string currentFileName = findData.cFileName;

                    if(((int) findData.dwFileAttributes & NativeMethods.FILE_ATTRIBUTE_DIRECTORY) != 0)
                    {
                        if(currentFileName != "." && currentFileName != "..")
                        {
                            files.Add(new DirectoryInfo(Path.Combine(dirName, currentFileName)));

                            if(recursive)
                            {
                                List<DirectoryInfo> listInDirectories =
                                    ListDirectoriesInfos(Path.Combine(dirName, currentFileName),recursive);
                                files.AddRange(listInDirectories);
                            }
                        }
                    }

                    found = NativeMethods.FindNextFile(findHandle, out findData);
                }
                while(found);
            }

            // close the find handle
            NativeMethods.FindClose(findHandle);

            return files;
        }

        /// <summary>
        /// Runs the folder-only FindFirstFileW search and builds each DirectoryInfo from the path
        /// and the find data already read. A null result, meaning nothing matched, becomes an empty
        /// array.
        /// </summary>
        public static DirectoryInfo[] FindDirectoriesInfos(string source, string searchPattern = "*")
        {
            FileDirectoryInfo[] dirs = FindFilesOrDirectories(source, searchPattern, false, true);

            if(dirs == null || dirs.Length == 0)
            {
                return new DirectoryInfo[0];
            }

            var Dirs = new DirectoryInfo[dirs.Length];

            int i = 0;

            foreach(FileDirectoryInfo Dir in dirs)
            {
                Dirs[i] = new DirectoryInfo(Dir.Path, Dir.FindData);
                i++;
            }

            return Dirs;
        }

        /// <summary>
        /// Returns the normal-form paths of the folders in source that match searchPattern, without
        /// recursion, or an empty array when none match.
        /// </summary>
        public static string[] FindDirectories(string source, string searchPattern = "*.*")
        {
            FileDirectoryInfo[] dirs = FindFilesOrDirectories(source, searchPattern, false, true);

            if(dirs == null || dirs.Length == 0)
            {
                return new string[0];
            }

            var Dirs = new string[dirs.Length];

            int i = 0;

            foreach(FileDirectoryInfo Dir in dirs)
            {
                Dirs[i] = Dir.Path;
                i++;
            }

            return Dirs;
        }

        /// <summary>
        /// Same as FindDirectories but for files only; folders are never included.
        /// </summary>
        public static string[] FindFiles(string source, string searchPattern = "*.*")
        {
            FileDirectoryInfo[] files = FindFilesOrDirectories(source, searchPattern, true, false);
            if(files == null || files.Length == 0)
            {
                return new string[0];
            }

            var Files = new string[files.Length];
            int i = 0;

            foreach(FileDirectoryInfo file in files)
            {
                Files[i] = file.Path;
                i++;
            }

            return Files;
        }

        /// <summary>
        /// Search loop shared by the Find methods. bfiles selects files; only when it is false does
        /// bfolders select folders, and with both false nothing qualifies. Returns null, not an
        /// empty array, when no entry qualifies or the pattern matches nothing.
        /// </summary>
        private static FileDirectoryInfo[] FindFilesOrDirectories(string source, string searchPattern, bool bfiles,
                                                                  bool bfolders)
        {
            var filesdir = new List<FileDirectoryInfo>();

            // The search runs on the \\?\ form so that long folder paths work;
            // ProcessDirectoryOrFile strips the prefix from each result again.
            source = GetWin32Path(source);

            string path = Path.Combine(source, searchPattern);

            FileSystemInfo.WIN32_FIND_DATAW structFindData;

            IntPtr hFile = NativeMethods.FindFirstFileW(path, out structFindData);

            // An invalid handle has the value -1, read as a 64-bit or a 32-bit value depending on
            // Program.x64version.
            bool notInvalidHandle = Program.x64version ? hFile.ToInt64() != -1 : hFile.ToInt32() != -1;

            if(!notInvalidHandle)
            {
                // Error 2, file not found, only means that nothing matched the pattern and gives
                // null. Any other error throws, and the message names the searched path in normal
                // form.
                if(Marshal.GetLastWin32Error() != 2)
                {
                    FileHelpers.GetLastErrorAndThrowIfFailed(GetNormalPath(path));
                }

                return null;
            }

            // The first entry arrives with the FindFirstFileW call itself, so it is processed
            // before the FindNextFileW loop. A result with a null Path marks a skipped entry.
            FileDirectoryInfo fileDirectory = ProcessDirectoryOrFile(source, structFindData,bfiles,bfolders);
            if(fileDirectory.Path != null)
            {
                filesdir.Add(fileDirectory);
            }

            while(NativeMethods.FindNextFileW(hFile, out structFindData))
            {
                fileDirectory = ProcessDirectoryOrFile(source, structFindData, bfiles, bfolders);
                if(fileDirectory.Path != null)
                {
                    filesdir.Add(fileDirectory);
                }
            }

            // The find handle is closed here, after the loop has read every entry.
            NativeMethods.FindClose(hFile);

            if(filesdir.Count > 0)
            {
                var Filelist = new FileDirectoryInfo[filesdir.Count];
                int i = 0;

                foreach(FileDirectoryInfo file in filesdir)
                {
                    Filelist[i].Path     = file.Path;
                    Filelist[i].FindData = file.FindData;
                    i++;
                }

                return Filelist;
            }

            return null;
        }

        /// <summary>
        /// Turns one find record into a FileDirectoryInfo, or into a default value with a null Path
        /// when the entry is "." or "..", or is not of the kind asked for. Files take precedence:
        /// with bfiles set, folders are never returned, even when bfolders is also set. Example:
        /// source "\\?\C:\d" with entry "a.txt" gives Path "C:\d\a.txt".
        /// </summary>
        private static FileDirectoryInfo ProcessDirectoryOrFile(string source,
                                                                FileSystemInfo.WIN32_FIND_DATAW structFindData,
                                                                bool bfiles,
                                                                bool bfolders)
        {
            string name;

            if(structFindData.cFileName.Equals(".") || structFindData.cFileName.Equals(".."))
            {
                return new FileDirectoryInfo();
            }

            if(bfiles)
            {
                name = Path.Combine(source, structFindData.cFileName);

                // The directory attribute bit alone decides the kind; any entry without it counts
                // as a file.
                if((structFindData.dwFileAttributes & (uint) FileAttributes.Directory) != (uint) FileAttributes.Directory)
                {
                    return new FileDirectoryInfo
                           {
                               Path = GetNormalPath(name), FindData = structFindData, IsFile = true, IsFolder = false
                           };
                }

                return new FileDirectoryInfo();
            }

            if(!bfolders)
            {
                return new FileDirectoryInfo();
            }

            string folder = Path.Combine(source, structFindData.cFileName);

            if((structFindData.dwFileAttributes & (uint) FileAttributes.Directory) == (uint) FileAttributes.Directory)
            {
                return new FileDirectoryInfo
                       {
                           Path = GetNormalPath(folder), FindData = structFindData, IsFile = false, IsFolder = true
                       };
            }

            return new FileDirectoryInfo();
        }
        #endregion

        #region Check File and directory
        /// <summary>
        /// Looks up the path itself, not its contents, with FindFirstFileW; any failure, whatever
        /// its cause, gives false rather than an exception.
        /// </summary>
        public static bool PathExists(string path)
        {
            FileSystemInfo.WIN32_FIND_DATAW structFindData;

            IntPtr hFile = NativeMethods.FindFirstFileW(GetWin32Path(path), out structFindData);

            bool notInvalidHandle = Program.x64version ? hFile.ToInt64() != -1 : hFile.ToInt32() != -1;

            if(!notInvalidHandle)
            {
                return false;
            }

            NativeMethods.FindClose(hFile);

            return true;
        }

        /// <summary>
        /// Returns the find record of the entry at path. No exception is raised when nothing is
        /// found, and the handle is closed only when the search succeeded.
        /// </summary>
        public static FileSystemInfo.WIN32_FIND_DATAW GetFileInformation(string path)
        {
            FileSystemInfo.WIN32_FIND_DATAW structFindData;

            IntPtr hFile = NativeMethods.FindFirstFileW(GetWin32Path(path), out structFindData);

            bool notInvalidHandle = Program.x64version ? hFile.ToInt64() != -1 : hFile.ToInt32() != -1;

            if(!notInvalidHandle)
            {
                return structFindData;
            }

            NativeMethods.FindClose(hFile);

            return structFindData;
        }

        #endregion

        #region Check extension

        /// <summary>
        /// Joins the high and low 32-bit halves of a 64-bit value, such as a size split across two
        /// fields. Example: high 1 with low -1 gives 4294967296 + 4294967295 = 8589934591.
        /// </summary>
        public static long ConvertToLongFromHighLow(long high, long low)
        {
            long num;

            if(low < 0)
            {
                // A low half given signed is read as its unsigned 32 bits.
                num = (high << 32) + (low & 0xFFFFFFFFL);
            }
            else
            {
                num = (high << 32) + low;
            }

            return num;
        }

        /// <summary>
        /// Always throws. Access denied and a zero error code raise UnauthorizedAccessException, a
        /// missing path DirectoryNotFoundException, and every other code raises Exception. The
        /// message is the system error text followed by extra.
        /// </summary>
        public static void GetLastErrorAndThrowIfFailed(string extra)
        {
            // The code read here is the one left by the latest native call that recorded its last
            // error, so this method must be called straight after the call that failed.
            switch(Marshal.GetLastWin32Error())
            {
                case NativeMethods.ERROR_SUCCESS:
                case NativeMethods.ERROR_ACCESS_DENIED:
                    throw new UnauthorizedAccessException(new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error()).Message + " : " + extra);

                case NativeMethods.ERROR_PATH_NOT_FOUND:
                    throw new DirectoryNotFoundException(new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error()).Message + " : " + extra);

                default:
                    throw new Exception(new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error()).Message + " : " + extra);
            }
        }

        #endregion

        #region Directory and File Operations

        /// <summary>
        /// With recursive set, each level of the path is created in turn, starting from the root.
        /// Example: "C:\a\b" checks "C:", then "C:\a", then "C:\a\b". A network path starts from
        /// its share: "\\srv\share\a" checks "\\srv\share", then "\\srv\share\a".
        /// </summary>
        public static void CreateDirectory(string directory, bool recursive = false)
        {
            if(recursive)
            {
                bool unc = directory.StartsWith(@"\\");
                // Splitting after dropping the leading "\\" of a network path makes tree[0] the
                // server and tree[1] the share.
                List<string> tree = (unc ? directory.Substring(2) : directory).Split('\\').ToList();

                // The server and its share are one level, which cannot be created.
                int first = unc ? 1 : 0;
                string parent = unc ? @"\\" + tree[0] + @"\" + tree[1] : tree[0];

                for(int level = first; level < tree.Count; level++)
                {
                    if(level > first)
                    {
                        parent = parent + @"\" + tree[level];
                    }

                    // Levels that already exist are skipped, so running this again on a partly
                    // built path only creates the missing levels.
                    if(!Directory.Exists(parent))
                    {
                        bool success = NativeMethods.CreateDirectory(GetWin32Path(parent), IntPtr.Zero);
                        if(!success)
                        {
                            FileHelpers.GetLastErrorAndThrowIfFailed(FileHelpers.GetNormalPath(parent));
                        }
                    }
                }
            }
            else
            {
                // Without recursive, the parent must already exist and the folder must not: the
                // native call fails in either case, and the failure is thrown, as
                // DirectoryNotFoundException when the parent is missing.
                bool success = NativeMethods.CreateDirectory(GetWin32Path(directory), IntPtr.Zero);

                if(!success)
                {
                    FileHelpers.GetLastErrorAndThrowIfFailed(FileHelpers.GetNormalPath(directory));
                }
            }
        }

        /// <summary>
        /// Copies one file. With failonexist set, an existing destination makes the copy fail, and
        /// any failure throws with the source path in the message instead of returning false.
        /// </summary>
        public static bool Copy(string source, string destination, bool failonexist)
        {
            bool copy = NativeMethods.CopyFile(GetWin32Path(source), GetWin32Path(destination), failonexist);
            if(!copy)
            {
                FileHelpers.GetLastErrorAndThrowIfFailed(FileHelpers.GetNormalPath(source));
            }

            return copy;
        }

        /// <summary>
        /// Moves or renames through MoveFile; a failure throws with the destination, not the
        /// source, named in the message.
        /// </summary>
        public static bool Move(string source, string destination)
        {
            string winsource      = GetWin32Path(source);
            string windestination = GetWin32Path(destination);

            bool move = NativeMethods.MoveFile(winsource, windestination);

            if(!move)
            {
                FileHelpers.GetLastErrorAndThrowIfFailed(FileHelpers.GetNormalPath(destination));
            }

            return move;
        }

        /// <summary>
        /// Sets the raw Win32 attribute bits on path, for example FileAttributes values cast to
        /// uint; a failure throws.
        /// </summary>
        public static bool SetFileAttributes(string path, uint attributes)
        {
            bool pathset = NativeMethods.SetFileAttributes(GetWin32Path(path), attributes);

            if(!pathset)
            {
                FileHelpers.GetLastErrorAndThrowIfFailed(FileHelpers.GetNormalPath(path));
            }

            return pathset;
        }

        /// <summary>
        /// Deletes one file through its \\?\ form; a failure throws.
        /// </summary>
        public static bool DeleteFile(string path)
        {
            bool delete = NativeMethods.DeleteFile(GetWin32Path(path));

            if(!delete)
            {
                FileHelpers.GetLastErrorAndThrowIfFailed(FileHelpers.GetNormalPath(path));
            }

            return delete;
        }

        /// <summary>
        /// Without recursive, RemoveDirectory succeeds only on an empty folder, and a failure
        /// returns false instead of throwing. With recursive, subfolders are emptied and removed
        /// depth first, then the files, then the folder itself.
        /// </summary>
        public static bool DeleteDirectory(string path, bool recursive)
        {
            if(!recursive)
            {
                return NativeMethods.RemoveDirectory(GetWin32Path(path));
            }

            string[] dirs = null;
            // A listing that throws, for instance on access denied, leaves the array null, so the
            // entries at that level are skipped and the final RemoveDirectory returns false if
            // anything remains.
            try
            {
                dirs = FindDirectories(path, "*.*");
            }
            catch(Exception ex) { }

            if(dirs != null)
            {
                for(int i = 0; i < dirs.Length; i++)
                {
                    // The results of the nested calls are not checked; a subfolder that stays
                    // behind shows up only as a false result from the final RemoveDirectory.
                    DeleteDirectory(dirs[i], recursive);
                }
            }

            string[] files = null;

            try
            {
                files = FindFiles(path, "*.*");
            }
            catch(Exception ex) { }

            if(files != null)
            {
                for(int i = 0; i < files.Length; i++)
                {
                    // File paths come back in normal form and are prefixed again, and DeleteFile
                    // leaves the prefixed path as it is. Since DeleteFile throws on failure, a
                    // file that cannot be removed ends the whole call with an exception.
                    DeleteFile(FileHelpers.GetWin32Path(files[i]));
                }
            }

            return NativeMethods.RemoveDirectory(GetWin32Path(path));
        }

        /// <summary>
        /// Creates or opens a file or I/O device.
        /// </summary>
        /// <returns>Returns SafeFileHandle</returns>
        /// <remarks>
        /// For asynchronous FileStream, put a flag of 0x40000000 to the last parameter,
        /// dwFlagsAndAttributes. Specifies a File Handle is made with
        /// an overlapped I/O flag. This will allow BeginRead and BeginWrite methods to work
        /// by allowing simultaneous background read or write operations on the same File Handle.
        /// </remarks>
        /// <param name="path">The name of the file or device to be created or opened.</param>
        public static SafeFileHandle CreateFile(string path, FileAccess access, FileShare share, FileMode mode,
                                                uint dwFlagsAndAttributes = 0)
        {
            SafeFileHandle hFile;

            // FileMode.Append has no Win32 creation value, so the file is opened or created with
            // OPEN_ALWAYS and the file pointer is then moved to the end.
            if(mode == FileMode.Append)
            {
                hFile = NativeMethods.CreateFile(GetWin32Path(path),
                    (uint) access,
                    (uint) share,
                    IntPtr.Zero,
                    NativeMethods.OPEN_ALWAYS,
                    dwFlagsAndAttributes | 0x10000000,
                    IntPtr.Zero
                );

                if(hFile.IsInvalid)
                {
                    GetLastErrorAndThrowIfFailed(GetNormalPath(path));
                    return new SafeFileHandle(IntPtr.Zero, true);
                }

                // Moving to FILE_END makes the first write land after the existing contents; a
                // newly created file is empty, so writing starts at zero.
                NativeMethods.SetFilePointer(hFile, 0, IntPtr.Zero, NativeMethods.Win32Consts.FILE_END);
            }
            else
            {
                // The other FileMode values share their numbers with the Win32 creation
                // dispositions (CreateNew 1, Create 2, Open 3, OpenOrCreate 4, Truncate 5), so the
                // cast passes them straight through; the FileShare Read, Write and Delete bits
                // likewise match the Win32 share flags.
                hFile = NativeMethods.CreateFile(GetWin32Path(path),
                    (uint) access,
                    (uint) share,
                    IntPtr.Zero,
                    (uint) mode,
                    dwFlagsAndAttributes,
                    IntPtr.Zero
                );
            }

            if(hFile.IsInvalid)
            {
                GetLastErrorAndThrowIfFailed(GetNormalPath(path));
                return new SafeFileHandle(IntPtr.Zero, true);
            }

            // The caller owns the handle and must dispose of it to close the file.
            return hFile;
        }

        public static bool SetFileTime(string path, DateTime creationtime, DateTime accesstime, DateTime writetime)
        {
            bool setdate = false;

            // This opens an existing file or folder with the right to write its attributes only,
            // which a read-only file grants too. The 0x02000000 flag is needed so that a folder
            // handle can be opened.
            using(SafeFileHandle hfile = NativeMethods.CreateFile(
                GetWin32Path(path),
                NativeMethods.Win32Consts.FILE_WRITE_ATTRIBUTES,
                0x00000001,
                IntPtr.Zero,
                0x00000003,
                0x02000000,
                IntPtr.Zero
                  ))
            {
                if(hfile.IsInvalid)
                {
                    GetLastErrorAndThrowIfFailed(GetNormalPath(path));
                    return setdate;
                }

                var creationFileTime = new System.Runtime.InteropServices.ComTypes.FILETIME();
                var accessFileTime = new System.Runtime.InteropServices.ComTypes.FILETIME();
                var writeFileTime = new System.Runtime.InteropServices.ComTypes.FILETIME();

                // A default DateTime leaves its FILETIME at zero, and SetFileTime keeps a time
                // unchanged when it is given zero, so passing new DateTime() skips that time.
                // Example: setting only writetime changes just the last write time.
                if(creationtime != new DateTime())
                {
                    creationFileTime = ConvertDateTimeToFileTime(creationtime);
                }

                if(accesstime != new DateTime())
                {
                    accessFileTime = ConvertDateTimeToFileTime(accesstime);
                }

                if(writetime != new DateTime())
                {
                    writeFileTime = ConvertDateTimeToFileTime(writetime);
                }

                setdate = NativeMethods.SetFileTime(hfile, ref creationFileTime, ref accessFileTime, ref writeFileTime);
                if(!setdate)
                {
                    FileHelpers.GetLastErrorAndThrowIfFailed(FileHelpers.GetNormalPath(path));
                }
            }

            return setdate;
        }

        /// <summary>
        /// dwLowDateTime is a signed int, so a low half with its top bit set is negative, and
        /// adding it subtracts 2^32; adding 4294967296 puts that back. Example: high 1 and low
        /// int.MinValue give 4294967296 - 2147483648 + 4294967296 = 6442450944, which is
        /// 0x180000000. FromFileTime returns local time.
        /// </summary>
        public static DateTime ConvertFileTimeToDateTime(System.Runtime.InteropServices.ComTypes.FILETIME ft)
        {
            long FT = ((long) ft.dwHighDateTime << 32) + ft.dwLowDateTime;

            if(ft.dwLowDateTime < 0)
            {
                FT += 4294967296;
            }

            return DateTime.FromFileTime(FT);
        }

        /// <summary>
        /// Reverses ConvertFileTimeToDateTime: ToFileTime turns the local time into a UTC file time
        /// count, which is then split into halves. A low half above int.MaxValue wraps to a
        /// negative int here; for example, 0x180000000 gives low int.MinValue and high 1.
        /// </summary>
        public static System.Runtime.InteropServices.ComTypes.FILETIME ConvertDateTimeToFileTime(DateTime dt)
        {
            var ft = new System.Runtime.InteropServices.ComTypes.FILETIME();

            var FT = dt.ToFileTime();

            ft.dwLowDateTime  = (int) (FT & 0xFFFFFFFF);
            ft.dwHighDateTime = (int) (FT >> 32);

            return ft;
        }

        #endregion

        #region System Diectories Checks
        /// <summary>
        /// Every test ignores case through ToLower. A path counts as a system folder when it
        /// mentions the recycle bin anywhere, when it is the root of the system drive (for
        /// "C:\Windows\System32" that is exactly "C:\", not "C:"), or when it equals a special
        /// folder exactly; a trailing separator or a subfolder of a special folder does not match.
        /// </summary>
        public static bool IsSystemDirectory(string path)
        {
            if(path.ToLower().Contains("$recycle.bin"))
            {
                return true;
            }

            if(Path.GetPathRoot(Environment.SystemDirectory).ToLower() == path.ToLower())
            {
                return true;
            }

            foreach(Environment.SpecialFolder special in Enum.GetValues(typeof(Environment.SpecialFolder)))
            {
                if(path.ToLower() == Environment.GetFolderPath(special).ToLower())
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks every subfolder below directory, depth first, and stops at the first system folder
        /// it finds. A folder that cannot be read or has vanished also gives true, so any doubt
        /// counts as a match; other exceptions propagate to the caller.
        /// </summary>
        public static bool ContainsSystemDirectory(string directory)
        {
            if(IsSystemDirectory(directory))
            {
                return true;
            }

            try
            {
                string[] directories = FindDirectories(directory);

                foreach(string dir in directories)
                {
                    if(ContainsSystemDirectory(dir))
                    {
                        return true;
                    }
                }
            }
            catch(UnauthorizedAccessException ex)
            {
                return true;
            }
            catch(DirectoryNotFoundException ex)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region Shared folders methods

        /// <summary>
        /// Maps a local folder to its network path through the first disk share whose path contains
        /// localpath or is contained in it. Example: on machine PC1 with "C:\Data" shared as
        /// "Data", "C:\Data\Reports" gives "\\PC1\Data\Reports". Returns an empty string when the
        /// folder is not shared or any step throws.
        /// </summary>
        public static string getSharedFolderName(string localpath)
        {
            try
            {
                List<KeyValuePair<string, string>> sharednames = getSharedFolders();

                // Matching here and in isShared is a case-sensitive substring test, so "c:\data"
                // does not match a share at "C:\Data".
                if(isShared(localpath))
                {
                    KeyValuePair<string, string> sharedfolder =
                        sharednames.Where(folder => folder.Key.Contains(localpath) || localpath.Contains(folder.Key)).First();

                    // Combine gives "PC1\Data", and the leading "\\" turns it into a network path.
                    string netpath = @"\\" + System.IO.Path.Combine(Environment.MachineName, sharedfolder.Value);

                    // Without its leading separator, so that Combine keeps the network path.
                    string extrapart = localpath.Replace(sharedfolder.Key, string.Empty).TrimStart('\\');

                    return System.IO.Path.Combine(netpath, extrapart);
                }
            }
            catch { }

            return string.Empty;
        }

        /// <summary>
        /// True when localpath equals the path of a disk share or contains it, which covers folders
        /// under a share; WMI errors give false. Type=0 limits the query to disk drive shares.
        /// </summary>
        public static bool isShared(string localpath)
        {
            try
            {
                var shared = new ManagementObjectSearcher("select * from win32_share where Type=0");

                foreach (ManagementObject share in shared.Get())
                {
                    if (share["Path"].ToString() == localpath || localpath.Contains(share["Path"].ToString()))
                    {
                        return true;
                    }
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Like isShared, but also true when a share lies below localpath, so "C:\" reports true
        /// when "C:\Data" is shared.
        /// </summary>
        public static bool isSharedOrhasSharedSubFolder(string localpath)
        {
            try
            {
                var shared = new ManagementObjectSearcher("select * from win32_share where Type=0");

                foreach(ManagementObject share in shared.Get())
                {
                    if(share["Path"].ToString() == localpath
                       || localpath.Contains(share["Path"].ToString())
                       || share["Path"].ToString().Contains(localpath))
                    {
                        return true;
                    }
                }
            }
            catch { }

            return false;
        }

        /// <summary>
        /// Lists each disk share as a pair of local path (Key) and share name (Value). Unlike the
        /// other share methods, this one lets WMI errors propagate to the caller.
        /// </summary>
        public static List<KeyValuePair<string, string>> getSharedFolders()
        {
            var names = new List<KeyValuePair<string, string>>();

            var shared = new ManagementObjectSearcher("select * from win32_share where Type=0");


            foreach(ManagementObject share in shared.Get())
            {
                if(share["Type"].ToString() == "0")
                {
                    names.Add(new KeyValuePair<string, string>(share["Path"].ToString(), share["Name"].ToString()));
                }
            }

            return names;
        }
        
        /// <summary>
        /// Builds the network path of a file from the share that covers its folder. Example:
        /// "C:\Data\a.txt" with "C:\Data" shared as "Data" on PC1 gives "\\PC1\Data\a.txt"; the
        /// result is an empty string when the folder is not shared.
        /// </summary>
        public static string getFileSharedPath(string file)
        {
            string sharedFilePath = string.Empty;

            string sharedFolderPath = getSharedFolderName(Path.GetDirectoryName(file));
            
            if (sharedFolderPath != string.Empty)
            {
                sharedFilePath = Path.Combine(sharedFolderPath, Path.GetFileName(file));
            }

            return sharedFilePath;
        }
        #endregion

        #region Shortcuts

        /// <summary>
        /// Creates "&lt;name&gt;.lnk" in the folder pathfrom, pointing at the file pathto; for
        /// "C:\Data\r.xlsx" and "D:\Links" that is "D:\Links\r.xlsx.lnk". The target is the file's
        /// share path when its folder is shared, and otherwise the path with mapped drives
        /// resolved. WSH is tried first and the shell link COM object second; false comes back only
        /// when both throw.
        /// </summary>
        public static bool CreateShortCut(string pathto, string pathfrom)
        {
            string filename = Path.GetFileName(pathto);
            string path     = FileHelpers.ResolveNetworkPath(pathto);
            string pathext  = FileHelpers.ResolveNetworkPath(pathfrom);

            string targetpath = string.Empty;

            string sharedFilePath = getFileSharedPath(pathto);
            if (sharedFilePath != string.Empty)
            {
                targetpath = sharedFilePath;
            }
            else
            {
                targetpath = path;
            }

            try
            {
                var wsh = new IWshRuntimeLibrary.WshShell();

                // A target longer than 260 characters, the usual path limit, is replaced by its
                // short 8.3 name, looked up on the \\?\ form whose prefix is then stripped. The
                // test uses the length of the resolved path even when the share path is the
                // target.
                if(path.Length > 260)
                {
                    var shortcut = (IWshRuntimeLibrary.IWshShortcut) wsh.CreateShortcut
                    (
                            Path.Combine(pathfrom,filename + ".lnk")
                    );

                    var shortPathBuffer = new System.Text.StringBuilder(255);

                    NativeMethods.GetShortPathName(GetWin32Path(targetpath), shortPathBuffer, shortPathBuffer.Capacity);

                    string shortpath = shortPathBuffer.ToString().Replace(@"\\?\","");

                    shortcut.TargetPath = shortpath;

                    shortcut.Save();

                    try
                    {
                        // The link takes the target's last write time; a failure here is ignored
                        // and leaves the link in place.
                        File.SetLastWriteTime(Path.Combine(pathfrom, filename + ".lnk"),
                            File.GetLastWriteTime(pathto));
                    }
                    catch { }

                    return true;
                }
                else
                {
                    var shortcut = (IWshRuntimeLibrary.IWshShortcut) wsh.CreateShortcut
                    (
                            Path.Combine(pathfrom,filename + ".lnk")
                    );

                    shortcut.TargetPath = targetpath;

                    shortcut.Save();

                    try
                    {
                        File.SetLastWriteTime(Path.Combine(pathfrom, filename + ".lnk"),
                            File.GetLastWriteTime(pathto));
                    }
                    catch { }

                    return true;
                }
            }
            catch
            {
                try
                {
                    // Fallback when WSH throws: the shell link object is given the target path and
                    // saved through IPersistFile.
                    var objMyShellink = (NativeMethods.IShellLink)new NativeMethods.ShellLink();

                    if (path.Length > 260)
                    {
                        objMyShellink.SetPath(targetpath);

                        var persistFile = (System.Runtime.InteropServices.ComTypes.IPersistFile)objMyShellink;

                        // For a long target the link is saved, and then the file name that
                        // GetCurFile reports is moved onto the .lnk path.
                        persistFile.Save(Path.Combine(pathfrom, filename + ".lnk"), true);

                        string strGetTempFile;

                        persistFile.GetCurFile(out strGetTempFile);

                        FileHelpers.Move(strGetTempFile,
                            Path.Combine(pathfrom, filename + ".lnk"));
                    }
                    else
                    {
                        objMyShellink.SetPath(targetpath);

                        ((System.Runtime.InteropServices.ComTypes.IPersistFile)objMyShellink).Save(Path.Combine(pathfrom, filename + ".lnk"),
                            false);
                    }

                    try
                    {
                        File.SetLastWriteTime(Path.Combine(pathfrom, filename + ".lnk"),
                            File.GetLastWriteTime(pathto));
                    }
                    catch { }

                    return true;
                }
                catch(System.Exception ex)
                {
                    return false;
                }
            }
        }

        #endregion

        #region PathInfo

        /// <summary>
        /// True when the path, after the \\?\ prefix is stripped and mapped drives are resolved,
        /// begins with a drive letter, so a mapped network drive counts as not local. Example: with
        /// Z: mapped to "\\srv\share", "Z:\a" is not local but "C:\a" is.
        /// </summary>
        public static bool isLocal(string path)
        {
            string cpath = ResolveNetworkPath(GetNormalPath(path));

            if(cpath.Contains(":") && cpath.IndexOf(":") == 1)
            {
                return true;
            }

                return false;
        }

        /// <summary>
        /// True when the resolved path starts with "\\", which covers share paths, \\?\UNC paths
        /// once normalized, and mapped drives.
        /// </summary>
        public static bool isOnNetwork(string path)
        {
            string cpath = ResolveNetworkPath(GetNormalPath(path));

            if(cpath.Contains(@"\\") && cpath.IndexOf(@"\\") == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Two local paths count as the same machine. Two network paths are compared by their
        /// server name, the text between the leading "\\" and the next "\".
        /// </summary>
        public static bool onSameMachineNetwork(string path1,string path2)
        {
            string cpath1 = ResolveNetworkPath(GetNormalPath(path1));
            string cpath2 = ResolveNetworkPath(GetNormalPath(path2));

            // A local path and a network path never match, even when the share is on this machine:
            // "C:\a" with "\\PC1\Data" gives false.
            if(isLocal(cpath1) && isLocal(cpath2))
            {
                return true;
            }

            if(isOnNetwork(cpath1) && isOnNetwork(cpath2))
            {
                // The server names are compared with case-sensitive ==, so "\\SRV\a" and "\\srv\b"
                // count as different machines.
                string server1 = cpath1.Substring(2).Split('\\')[0];
                string server2 = cpath2.Substring(2).Split('\\')[0];

                if(server1 == server2)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
