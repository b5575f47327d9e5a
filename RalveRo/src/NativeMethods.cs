/*
 * Declares the kernel32 and mpr entry points and the shell link COM types in one static class.
 * Directory listing goes through FindFirstFile or FindFirstFileW, which return a raw handle that
 * FindNextFile advances and FindClose must release. CreateFile instead returns a SafeFileHandle,
 * which SetFilePointer and SetFileTime take and whose disposal closes it. Only imports marked
 * SetLastError leave a code that Marshal.GetLastWin32Error can read and compare with the ERROR_
 * constants.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;
using RalveRo.File32Manager;

namespace RalveRo.Archiver
{
    /// <summary>
    /// The kernel32 and mpr calls of FileHelpers. The strings are Unicode, so that the "\\?\"
    /// long paths are accepted.
    /// </summary>
    internal static class NativeMethods
    {
        internal const int ERROR_SUCCESS = 0;
        internal const int ERROR_ACCESS_DENIED = 5;
        internal const int ERROR_PATH_NOT_FOUND = 3;
        /// <summary>
        /// Directory bit of dwFileAttributes: an entry is a directory when (dwFileAttributes &amp;
        /// 0x10) != 0.
        /// </summary>
        internal const int FILE_ATTRIBUTE_DIRECTORY = 0x10;
        /// <summary>
        /// CreateFile disposition that opens the file or creates it when missing.
        /// </summary>
        internal const uint OPEN_ALWAYS = 4;
        /// <summary>
        /// FindFirstFile signals failure with this value rather than IntPtr.Zero, so handles are
        /// compared against it.
        /// </summary>
        internal static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

        internal static class Win32Consts
        {
            /// <summary>
            /// SetFilePointer move method that counts from the end of the file, so a distance of 0
            /// puts the pointer at the end.
            /// </summary>
            internal const uint FILE_END = 2;
            /// <summary>
            /// Access right for CreateFile that is enough for SetFileTime without asking for read
            /// or write access.
            /// </summary>
            internal const uint FILE_WRITE_ATTRIBUTES = 0x100;
        }

        /// <summary>
        /// Same layout as FileSystemInfo.WIN32_FIND_DATAW.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct WIN32_FIND_DATA
        {
            public uint dwFileAttributes;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
            /// <summary>
            /// The size is ((ulong)nFileSizeHigh &lt;&lt; 32) | nFileSizeLow; for example, high 1
            /// and low 0 give 4294967296 bytes.
            /// </summary>
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            public uint dwReserved0;
            public uint dwReserved1;
            /// <summary>
            /// Inline buffer of 260 characters that keeps the struct at its native size; it holds
            /// one name component, not the whole path.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;
            /// <summary>
            /// The 8.3 short name, which is empty when the entry has none.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
            public string cAlternateFileName;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern IntPtr FindFirstFile(string lpFileName, out WIN32_FIND_DATA lpFindFileData);

        /// <summary>
        /// Answers false once no entry is left, and the handle stays open until FindClose.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern bool FindNextFile(IntPtr hFindFile, out WIN32_FIND_DATA lpFindFileData);

        /// <summary>
        /// SetLastError lets a caller tell ERROR_ACCESS_DENIED from ERROR_PATH_NOT_FOUND after
        /// INVALID_HANDLE_VALUE.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern IntPtr FindFirstFileW(string lpFileName, out FileSystemInfo.WIN32_FIND_DATAW lpFindFileData);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern bool FindNextFileW(IntPtr hFindFile, out FileSystemInfo.WIN32_FIND_DATAW lpFindFileData);

        /// <summary>
        /// Must be called once for each handle a successful FindFirstFile returned.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern bool FindClose(IntPtr hFindFile);

        /// <summary>
        /// A null lpSecurityAttributes gives the default security descriptor; the call fails when
        /// the directory already exists.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool CreateDirectory(string lpPathName, IntPtr lpSecurityAttributes);

        /// <summary>
        /// With bFailIfExists true, an existing target is left untouched and the call answers
        /// false.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool CopyFile(string lpExistingFileName, string lpNewFileName, bool bFailIfExists);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool MoveFile(string lpExistingFileName, string lpNewFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool SetFileAttributes(string lpFileName, uint dwFileAttributes);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool DeleteFile(string lpFileName);

        /// <summary>
        /// Succeeds only on an empty directory.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern bool RemoveDirectory(string lpPathName);

        /// <summary>
        /// Failure shows as a handle whose IsInvalid is true, not as null.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode,
                                                         IntPtr lpSecurityAttributes, uint dwCreationDisposition,
                                                         uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        /// <summary>
        /// With lpDistanceToMoveHigh as IntPtr.Zero, only a signed 32-bit offset can be given, and
        /// the low part of the new position is returned.
        /// </summary>
        [DllImport("kernel32.dll")]
        internal static extern uint SetFilePointer(SafeFileHandle hFile, int lDistanceToMove, IntPtr lpDistanceToMoveHigh,
                                                   uint dwMoveMethod);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool SetFileTime(SafeFileHandle hFile,
                                                ref System.Runtime.InteropServices.ComTypes.FILETIME lpCreationTime,
                                                ref System.Runtime.InteropServices.ComTypes.FILETIME lpLastAccessTime,
                                                ref System.Runtime.InteropServices.ComTypes.FILETIME lpLastWriteTime);

        /// <summary>
        /// When cchBuffer is too small, it returns the length needed instead of filling the buffer.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern uint GetShortPathName(string lpszLongPath, StringBuilder lpszShortPath, int cchBuffer);

        /// <summary>
        /// Maps a local drive name such as "Z:" to its remote name; lpnLength is the buffer
        /// capacity on input, and the result is a Win32 code, ERROR_SUCCESS on success.
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        internal static extern int WNetGetConnection(string lpLocalName, StringBuilder lpRemoteName, ref int lpnLength);

        /// <summary>
        /// The shell's IShellLinkW, declared up to SetPath, the last method FileHelpers calls.
        /// </summary>
        [ComImport]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [Guid("000214F9-0000-0000-C000-000000000046")]
        internal interface IShellLink
        {
            /// <summary>
            /// InterfaceIsIUnknown binds these methods by vtable position, so their order must
            /// match the native interface.
            /// </summary>
            void GetPath([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszFile, int cchMaxPath,
                         out FileSystemInfo.WIN32_FIND_DATAW pfd, int fFlags);
            void GetIDList(out IntPtr ppidl);
            void SetIDList(IntPtr pidl);
            void GetDescription([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszName, int cchMaxName);
            void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string pszName);
            void GetWorkingDirectory([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszDir, int cchMaxPath);
            void SetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)] string pszDir);
            void GetArguments([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszArgs, int cchMaxPath);
            void SetArguments([MarshalAs(UnmanagedType.LPWStr)] string pszArgs);
            void GetHotkey(out short pwHotkey);
            void SetHotkey(short wHotkey);
            void GetShowCmd(out int piShowCmd);
            void SetShowCmd(int iShowCmd);
            void GetIconLocation([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszIconPath, int cchIconPath,
                                 out int piIcon);
            void SetIconLocation([MarshalAs(UnmanagedType.LPWStr)] string pszIconPath, int iIcon);
            void SetRelativePath([MarshalAs(UnmanagedType.LPWStr)] string pszPathRel, int dwReserved);
            void Resolve(IntPtr hwnd, int fFlags);
            void SetPath([MarshalAs(UnmanagedType.LPWStr)] string pszFile);
        }

        /// <summary>
        /// The shell's ShellLink coclass (CLSID_ShellLink).
        /// </summary>
        [ComImport]
        [Guid("00021401-0000-0000-C000-000000000046")]
        internal class ShellLink
        {
        }
    }
}
