/*
 * Tests the file layer in File32Manager and the helpers in FileHelpers against a temporary tree
 * that the constructor builds and Dispose removes. Paths are mostly written with "\", and Write
 * converts them before calling System.IO, so the tests expect File32Manager to accept backslash
 * separators on any platform. The cases cover listing and its laziness, the return values of copy,
 * move and delete, folder creation and removal, times and the read-only flag, missing paths,
 * network server comparison, path joining and safe names.
 */
using System;
using System.Linq;
using RalveRo.File32Manager;
using Xunit;

namespace RalveRo.Tests
{
    /// <summary>
    /// File32Manager and FileHelpers on a temporary tree: root\top.txt and root\a\b\f.txt.
    /// </summary>
    public class FileManagerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own uniquely named root
        /// and no test sees another's files.
        /// </summary>
        private readonly string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fm" + Guid.NewGuid().ToString("N"));
        private readonly string top;
        private readonly string deep;

        public FileManagerTests()
        {
            top  = Path.Combine(root, "top.txt");
            // The last separator is a literal backslash, which makes every later call with deep
            // check that "\" is taken as a separator.
            deep = Path.Combine(root, "a", "b") + @"\f.txt";
            // With true the whole missing chain a\b is created; Folders_CreateExistAndDelete
            // expects false to throw here instead.
            Directory.CreateDirectory(Path.Combine(root, "a", "b"), true);
            Write(top, "top");
            Write(deep, "deep");
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        private static void Write(string path, string text)
        {
            // System.IO on a non-Windows platform treats "\" as an ordinary name character, so it
            // is replaced first to reach the same file that File32Manager names.
            System.IO.File.WriteAllText(path.Replace('\\', System.IO.Path.DirectorySeparatorChar), text);
        }

        [Fact]
        public void GetFileListInfo_ListsEveryFileOfTheTree_AgainAtEachWalk()
        {
            var files = Directory.GetFileListInfo(root, "*.*", true, false);

            // Ordering by length gives a fixed order whatever the walk returns: deep's full path
            // has two more folder levels than top's.
            Assert.Equal(new[] { top, deep }, files.Select(f => f.FullName).OrderBy(f => f.Length));
            // "deep" is four characters, written as four bytes.
            Assert.Equal(4L, files.Single(f => f.Name == "f.txt").Length);
            Assert.Equal(Path.Combine(root, "a", "b"), files.Single(f => f.Name == "f.txt").DirectoryName);

            // The same files sequence is enumerated again after this write and now counts 3, so
            // the listing is expected to walk the tree anew at each enumeration rather than keep a
            // snapshot.
            Write(Path.Combine(root, "a") + @"\new.lnk", "x");
            Assert.Equal(3, files.Count());
            Assert.True(File.isShortcut(Directory.GetFileListInfo(root, "*.lnk", true, false).Single()));
        }

        [Fact]
        public void ListFilesAndDirs_WithoutFiles_ListsFoldersOnly()
        {
            // The test expects folders only when files are off, with the deeper folder a\b listed
            // before a.
            Assert.Equal(new[] { Path.Combine(root, "a", "b"), Path.Combine(root, "a") },
                         FileHelpers.ListFilesAndDirs(root, false, true, true));
            // Two files plus two folders.
            Assert.Equal(4, FileHelpers.ListFilesAndDirs(root, true, true, true).Count);
        }

        [Fact]
        public void CopyMoveDelete_FollowWin32Rules()
        {
            string copy = Path.Combine(root, "copy.txt");

            // With overwrite false, the copy succeeds only while the target is absent; the second
            // attempt returns false rather than throwing.
            Assert.True(File.Copy(top, copy, false));
            Assert.False(File.Copy(deep, copy, false));
            Assert.True(File.Copy(deep, copy, true));
            // The content is now "deep", so the overwrite really replaced the first copy's "top".
            Assert.Equal("deep", System.IO.File.ReadAllText(copy.Replace('\\', System.IO.Path.DirectorySeparatorChar)));

            // Moving onto an existing file is expected to throw, unlike Copy, which reports a
            // clash with false.
            Assert.ThrowsAny<Exception>(() => FileHelpers.Move(copy, top));
            Assert.True(FileHelpers.Move(copy, Path.Combine(root, "a", "moved.txt")));
            Assert.False(File.Exists(copy));
            Assert.True(File.Exists(Path.Combine(root, "a", "moved.txt")));
            // Folders move with their whole subtree: f.txt ends up in c\b.
            Assert.True(FileHelpers.Move(Path.Combine(root, "a"), Path.Combine(root, "c")));
            Assert.True(File.Exists(Path.Combine(root, "c", "b") + @"\f.txt"));

            Assert.True(File.Delete(top));
            // A second delete of the same file gives false, not an exception.
            Assert.False(File.Delete(top));
        }

        [Fact]
        public void Folders_CreateExistAndDelete()
        {
            string nested = Path.Combine(root, "x", "y") + @"\z";

            // Without the create-parents flag, the missing x and y make this call throw.
            Assert.ThrowsAny<Exception>(() => Directory.CreateDirectory(nested, false));
            Directory.CreateDirectory(nested, true);
            // A trailing backslash on a folder path is still expected to be found.
            Assert.True(Directory.Exists(nested + @"\"));
            Assert.False(Directory.Exists(deep));
            Assert.False(File.Exists(nested));
            // Exactly one entry under x shows that creating the chain added nothing beside y.
            Assert.Equal("y", new DirectoryInfo(Path.Combine(root, "x")).GetDirectories().Single().Name);

            // A non-recursive delete of a non-empty folder returns false instead of throwing.
            Assert.False(Directory.Delete(Path.Combine(root, "a"), false));
            Assert.True(Directory.Delete(nested, false));
            Assert.True(Directory.Delete(Path.Combine(root, "a"), true));
            Assert.False(Directory.Exists(Path.Combine(root, "a")));

            // A relative path whose folders share a name gets each of its levels.
            string current = System.IO.Directory.GetCurrentDirectory();
            // The working directory is process-wide, so it is restored in finally; otherwise a
            // failure would leave it inside root, which Dispose deletes.
            System.IO.Directory.SetCurrentDirectory(root);
            try
            {
                Directory.CreateDirectory(@"rep\rep", true);
            }
            finally
            {
                System.IO.Directory.SetCurrentDirectory(current);
            }
            Assert.True(Directory.Exists(Path.Combine(root, "rep", "rep")));
        }

        [Fact]
        public void TimesAndReadOnly_AreReadAndSet()
        {
            var time = new DateTime(2001, 2, 3, 4, 5, 6);

            File.SetLastWriteTime(deep, time);
            Assert.Equal(time, File.GetLastWriteTime(deep));
            Assert.Equal(time, new FileInfo(deep).LastWriteTime);

            new DirectoryInfo(Path.Combine(root, "a")).LastWriteTime = time;
            Assert.Equal(time, new DirectoryInfo(Path.Combine(root, "a")).LastWriteTime);

            var info = new FileInfo(deep);
            info.Attributes = info.Attributes | System.IO.FileAttributes.ReadOnly;
            // Setting the write time on a read-only file is expected to work, as the next two
            // lines check.
            Assert.True(new FileInfo(deep).IsReadOnly());
            File.SetLastWriteTime(deep, time.AddDays(1));
            Assert.Equal(time.AddDays(1), File.GetLastWriteTime(deep));
            // Resetting to Normal leaves the file writable again before Dispose removes the tree.
            info.Attributes = System.IO.FileAttributes.Normal;
            Assert.False(new FileInfo(deep).IsReadOnly());
        }

        [Fact]
        public void MissingPath_GivesEmptyListsAndFalse()
        {
            string missing = Path.Combine(root, "missing");

            // Every listing of a missing folder is expected to be empty rather than to throw.
            Assert.Empty(FileHelpers.FindFiles(missing, "*.*"));
            Assert.Empty(FileHelpers.ListFilesAndDirs(missing));
            Assert.Empty(Directory.GetFileListInfo(missing, "*.*", true, false));
            Assert.False(File.Exists(missing));
            Assert.False(Directory.Exists(missing));
            // A path below a regular file cannot exist; the helper is expected to return true for
            // it.
            Assert.True(FileHelpers.ContainsSystemDirectory(Path.Combine(top, "missing")));
        }

        [Fact]
        public void NetworkPaths_AreOnTheSameMachineOnlyWithTheSameServer()
        {
            // Only the server part decides: the same share on different servers differs, while
            // different shares on the same server match.
            Assert.False(FileHelpers.onSameMachineNetwork(@"\\srv1\share\a.txt", @"\\srv2\share\a.txt"));
            Assert.True(FileHelpers.onSameMachineNetwork(@"\\srv1\share\a.txt", @"\\srv1\other\b.txt"));
        }

        [Fact]
        public void Path_JoinsWithOneSeparator_AndMakesSafeNames()
        {
            // Worked example: "D:\Src\a\b.txt" minus "D:\Src" leaves "\a\b.txt", and joining it to
            // "E:\Arch\" keeps one separator, giving "E:\Arch\a\b.txt".
            Assert.Equal(@"E:\Arch\a\b.txt", Path.Combine(@"E:\Arch\", @"D:\Src\a\b.txt".Replace(@"D:\Src", string.Empty)));
            // An empty second part leaves the first unchanged, even with a forward slash.
            Assert.Equal(@"/log", Path.Combine("/log", string.Empty));
            Assert.Equal(string.Empty, Path.GetPathRoot(string.Empty));
            // '/', ':' and '?' are dropped and the space kept, so "a/b: c?" becomes "ab c"; a name
            // made only of such characters becomes empty.
            Assert.Equal("ab c", Path.getSafeName("a/b: c?"));
            Assert.Equal(string.Empty, Path.getSafeName("<?>"));
        }
    }
}
