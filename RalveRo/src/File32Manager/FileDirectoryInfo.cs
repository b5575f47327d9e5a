/*
 * Carries one Win32 search hit: its path, its raw find data, and whether it is a file or a folder.
 */
using System.IO;
using RalveRo.Archiver;


namespace RalveRo.File32Manager
{
    struct FileDirectoryInfo
    {
        public string                         Path;
        public FileSystemInfo.WIN32_FIND_DATAW FindData;
        public bool                            IsFile;
        public bool                            IsFolder;
    }
}
