/*
 * A file's name parts, taken from the given path through this namespace's Path, with its size and
 * read-only flag as FileHelpers read them when the object was made.
 */
using System.IO;

namespace RalveRo.File32Manager
{
    /// <summary>
    /// A file read through FileHelpers, so that long paths work.
    /// </summary>
    public class FileInfo : FileSystemInfo
    {
        public FileInfo(string path) : base(path, FileHelpers.GetFileInformation(path))
        {
        }

        public string Extension
        {
            get { return Path.GetExtension(FullName); }
        }

        public string DirectoryName
        {
            get { return Path.GetDirectoryName(FullName); }
        }

        /// <summary>
        /// Built from the high and low 32-bit size fields kept at construction, so later writes do
        /// not show.
        /// </summary>
        public long Length
        {
            get { return FileHelpers.ConvertToLongFromHighLow(findData.nFileSizeHigh, findData.nFileSizeLow); }
        }

        /// <summary>
        /// Reads the stored attributes, so a later Attributes set is not seen here.
        /// </summary>
        public bool IsReadOnly()
        {
            return (Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
        }
    }
}
