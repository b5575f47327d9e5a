using System;
using System.IO;

namespace RalveRo.File32Manager
{
    /// <summary>
    /// File operations through FileHelpers, so that long paths work.
    /// </summary>
    public static class File
    {
        /// <summary>
        /// True for an existing file, false for a folder or a missing path.
        /// </summary>
        public static bool Exists(string path)
        {
            return FileHelpers.PathExists(path)
                   && (FileHelpers.GetFileInformation(path).dwFileAttributes & (uint) FileAttributes.Directory) == 0;
        }

        /// <summary>
        /// False when the file could not be deleted.
        /// </summary>
        public static bool Delete(string path)
        {
            try
            {
                return FileHelpers.DeleteFile(path);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// False when the file could not be copied, also when destination exists and overwrite is
        /// not set.
        /// </summary>
        public static bool Copy(string source, string destination, bool overwrite)
        {
            try
            {
                return FileHelpers.Copy(source, destination, !overwrite);
            }
            catch
            {
                return false;
            }
        }

        public static DateTime GetLastWriteTime(string path)
        {
            return FileHelpers.ConvertFileTimeToDateTime(FileHelpers.GetFileInformation(path).ftLastWriteTime);
        }

        public static void SetLastWriteTime(string path, DateTime lastWriteTime)
        {
            FileHelpers.SetFileTime(path, new DateTime(), new DateTime(), lastWriteTime);
        }

        /// <summary>
        /// True for a Windows shortcut, a ".lnk" file whatever its case.
        /// </summary>
        public static bool isShortcut(FileInfo file)
        {
            return file.Extension.ToLower() == ".lnk";
        }

        /// <summary>
        /// Opens through System.IO: a FileStream needs a handle of the runtime's own.
        /// </summary>
        public static FileStream Open(string path, FileMode mode)
        {
            return System.IO.File.Open(path, mode);
        }

        public static FileStream OpenWrite(string path)
        {
            return System.IO.File.OpenWrite(path);
        }
    }
}
