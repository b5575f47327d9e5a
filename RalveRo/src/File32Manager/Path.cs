using System.Linq;

namespace RalveRo.File32Manager
{
    /// <summary>
    /// Path strings as on Windows: both "\" and "/" separate, and parts are joined with "\".
    /// </summary>
    public static class Path
    {
        private static readonly char[] Separators = { '\\', '/' };

        /// <summary>
        /// Joins with one "\", whatever separators the parts have at the join. An empty part gives
        /// the other one. Example: "E:\Arch" and "\a\b.txt" give "E:\Arch\a\b.txt".
        /// </summary>
        public static string Combine(string path1, string path2)
        {
            if(path1 == string.Empty)
            {
                return path2;
            }

            if(path2 == string.Empty)
            {
                return path1;
            }

            return path1.TrimEnd(Separators) + @"\" + path2.TrimStart(Separators);
        }

        public static string Combine(string path1, string path2, string path3)
        {
            return Combine(Combine(path1, path2), path3);
        }

        /// <summary>
        /// Everything before the last separator, or an empty string when there is none.
        /// </summary>
        public static string GetDirectoryName(string path)
        {
            int last = path.LastIndexOfAny(Separators);

            return last < 0 ? string.Empty : path.Substring(0, last);
        }

        public static string GetFileName(string path)
        {
            return path.Substring(path.LastIndexOfAny(Separators) + 1);
        }

        public static string GetFileNameWithoutExtension(string path)
        {
            string name = GetFileName(path);

            return name.Substring(0, name.Length - GetExtension(name).Length);
        }

        /// <summary>
        /// The extension with its dot, such as ".txt", or an empty string.
        /// </summary>
        public static string GetExtension(string path)
        {
            string name = GetFileName(path);
            int dot = name.LastIndexOf('.');

            return dot < 0 ? string.Empty : name.Substring(dot);
        }

        public static string GetFullPath(string path)
        {
            return System.IO.Path.GetFullPath(path);
        }

        /// <summary>
        /// "C:\" for "C:\a", the leading separator of a rooted path, or an empty string (also for
        /// an empty path).
        /// </summary>
        public static string GetPathRoot(string path)
        {
            if(path.Length > 1 && path[1] == ':')
            {
                return path.Substring(0, path.Length > 2 && Separators.Contains(path[2]) ? 3 : 2);
            }

            return path.Length > 0 && Separators.Contains(path[0]) ? path.Substring(0, 1) : string.Empty;
        }

        public static string GetTempPath()
        {
            return System.IO.Path.GetTempPath();
        }

        /// <summary>
        /// The name without the characters Windows refuses in a file name, trimmed. Empty when
        /// nothing safe is left. Example: "a/b: c?" gives "ab c".
        /// </summary>
        public static string getSafeName(string name)
        {
            return new string(name.Where(c => c >= ' ' && "<>:\"/\\|?*".IndexOf(c) < 0).ToArray()).Trim();
        }
    }
}
