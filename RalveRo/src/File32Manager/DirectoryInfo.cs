namespace RalveRo.File32Manager
{
    /// <summary>
    /// A folder read through FileHelpers, so that long paths work.
    /// </summary>
    public class DirectoryInfo : FileSystemInfo
    {
        public DirectoryInfo(string path) : base(path, FileHelpers.GetFileInformation(path))
        {
        }

        /// <summary>
        /// Takes the data of a search result instead of searching again.
        /// </summary>
        public DirectoryInfo(string path, WIN32_FIND_DATAW data) : base(path, data)
        {
        }

        /// <summary>
        /// The subfolders, without "." and "..".
        /// </summary>
        public DirectoryInfo[] GetDirectories()
        {
            return FileHelpers.FindDirectoriesInfos(FullName);
        }
    }
}
