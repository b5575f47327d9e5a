using System.Collections.Generic;
using System.IO;

namespace RalveRo.File32Manager
{
    /// <summary>
    /// Folder operations through FileHelpers, so that long paths work.
    /// </summary>
    public static class Directory
    {
        private static readonly char[] Separators = { '\\', '/' };

        /// <summary>
        /// True for an existing folder. A trailing separator is allowed.
        /// </summary>
        public static bool Exists(string path)
        {
            string folder = path.TrimEnd(Separators);

            return FileHelpers.PathExists(folder)
                   && (FileHelpers.GetFileInformation(folder).dwFileAttributes & (uint) FileAttributes.Directory) != 0;
        }

        /// <summary>
        /// Throws when the folder cannot be created. Without recursive, the parent must exist.
        /// </summary>
        public static void CreateDirectory(string path, bool recursive)
        {
            FileHelpers.CreateDirectory(path, recursive);
        }

        /// <summary>
        /// Without recursive, only an empty folder is deleted. False when the folder is still there.
        /// </summary>
        public static bool Delete(string path, bool recursive)
        {
            return FileHelpers.DeleteDirectory(path, recursive);
        }

        /// <summary>
        /// The files matching searchPattern, also in every subfolder when recursive is set, and the
        /// subfolders themselves when includeDirectories is set. The folders are read as the
        /// result is walked, and again at each walk.
        /// </summary>
        public static IEnumerable<FileInfo> GetFileListInfo(string path, string searchPattern, bool recursive,
                                                            bool includeDirectories)
        {
            foreach(string file in GetFileList(path, searchPattern, recursive, includeDirectories))
            {
                yield return new FileInfo(file);
            }
        }

        public static IEnumerable<string> GetFileList(string path, string searchPattern, bool recursive,
                                                      bool includeDirectories)
        {
            foreach(string file in FileHelpers.FindFiles(path, searchPattern))
            {
                yield return file;
            }

            foreach(string folder in FileHelpers.FindDirectories(path, "*"))
            {
                if(includeDirectories)
                {
                    yield return folder;
                }

                if(recursive)
                {
                    foreach(string file in GetFileList(folder, searchPattern, recursive, includeDirectories))
                    {
                        yield return file;
                    }
                }
            }
        }
    }
}
