/*
 * Holds one archive job's settings as a serializable object. ArchiveBase reads it for source and
 * destination paths, date filters, extension filters, folder rules and shortcut creation.
 */
using System;
using System.Collections.Generic;

namespace RalveRo
{
    /// <summary>
    /// Task object class
    /// </summary>
    [Serializable]
    public class TaskClass
    {
        public string Name { get; set; }
        public string PathTo { get; set; }
        public string PathFrom { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public bool DeleteOrphan { get; set; }
        /// <summary>
        /// ArchiveBase splits this on ';' into its include or exclude list. ExtensionInclude is
        /// checked before ExtensionExclude.
        /// </summary>
        public string Extensions { get; set; }
        public bool ExtensionInclude { get; set; }
        public bool ExtensionExclude { get; set; }
        public List<string> FoldersExclude { get; set; }
        public string EmailTo { get; set; }
        public bool CreateShortcut { get; set; }
        public bool OnlyReadOnly { get; set; }
        public int? DaysBefore { get; set; }
        public bool DeleteEmptyFolders { get; set; }
        public List<string> FoldersContains { get; set; }
        public bool SendEmail { get; set; }

        public TaskClass()
        {
            this.Name = string.Empty;
            this.PathTo = string.Empty;
            this.PathFrom = string.Empty;
            // Both dates default to the moment of construction. Until they are changed,
            // ArchiveBase takes its date-range branch, and that range is this single instant.
            this.StartDate = DateTime.Now;
            this.EndDate = DateTime.Now;
            this.DeleteOrphan = false;
            this.Extensions = string.Empty;
            this.ExtensionInclude = false;
            this.ExtensionExclude = false;
            // These lists start empty rather than null. ArchiveBase reads their Count, which is 0
            // on a default instance.
            this.FoldersExclude = new List<string>();
            this.EmailTo = String.Empty;
            // This is on by default. CopyFile then calls CreateShortCut for each copied file
            // outside system directories.
            this.CreateShortcut = true;
            this.OnlyReadOnly = false;
            this.DaysBefore = null;
            this.DeleteEmptyFolders = false;
            this.FoldersContains = new List<string>();
            this.SendEmail = false;
        }

    }
}
