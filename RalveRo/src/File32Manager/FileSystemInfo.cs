using System;
using System.IO;
using System.Runtime.InteropServices;

namespace RalveRo.File32Manager
{
    /// <summary>
    /// A file or folder as FindFirstFileW saw it when the object was made. The setters write to
    /// the disk only; the values read stay those of that moment.
    /// </summary>
    public class FileSystemInfo
    {
        /// <summary>
        /// The Unicode Win32 WIN32_FIND_DATAW structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WIN32_FIND_DATAW
        {
            public uint dwFileAttributes;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public uint dwReserved0;
            public uint dwReserved1;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string cAlternateFileName;
        }

        protected WIN32_FIND_DATAW findData;

        protected FileSystemInfo(string path, WIN32_FIND_DATAW data)
        {
            FullName = path;
            findData = data;
        }

        /// <summary>
        /// The path as it was given.
        /// </summary>
        public string FullName { get; }

        public string Name
        {
            get { return Path.GetFileName(FullName); }
        }

        public FileAttributes Attributes
        {
            get { return (FileAttributes) findData.dwFileAttributes; }
            set { FileHelpers.SetFileAttributes(FullName, (uint) value); }
        }

        public DateTime CreationTime
        {
            get { return FileHelpers.ConvertFileTimeToDateTime(findData.ftCreationTime); }
            set { FileHelpers.SetFileTime(FullName, value, new DateTime(), new DateTime()); }
        }

        public DateTime LastWriteTime
        {
            get { return FileHelpers.ConvertFileTimeToDateTime(findData.ftLastWriteTime); }
            set { FileHelpers.SetFileTime(FullName, new DateTime(), new DateTime(), value); }
        }
    }
}
