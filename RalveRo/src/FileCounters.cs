using System.Collections.Concurrent;

namespace RalveRo
{
    /// <summary>
    /// Plain fields so worker threads can update them with Interlocked; volumes are long because
    /// byte totals exceed int range.
    /// </summary>
    public class FileCounters
    {
        public int total; // total number of files
        public long totalVolume; // total volume of files
        public long archivedVolume;// volume of files archived
        public int archived; // total number of files archived
        public int done; // currently processed file id
        public int restored; // number of restored files
        public long restoredVolume;// volume of files restored
        public int keptInSource;  // number of files right in source folder
        public int keptInDestination; // number of files right in destination folder
        public int ignored; // number of ignored files
        public int deleted; // number of files deleted
        public int inerror; // number of files in error
        public ConcurrentBag<object> listarchived = new ConcurrentBag<object>(); // list of archived files (with timestamp and validation)
        public int democount = 0; // count of files deducted by demo mode
    }
}
