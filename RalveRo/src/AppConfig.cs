/*
 * Holds application-wide settings in static fields exposed through read-only properties, filled in
 * by setAppConfig, which just calls setDefaultConfig. Until setAppConfig runs, every string
 * property reads null and the counts read zero, so it has to be called before any other code reads
 * them. The update URLs carry only the major part of the application version, and the log and
 * settings paths are built under the user's application data folder.
 */
using RalveRo.File32Manager;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace RalveRo
{
    public static class AppConfig
    {

        private static string productName;
        private static int nbDemoFiles;
        private static int nbTasksMax;
        private static string settingsPath;
        private static string baseUrl;
        private static string downloadUrl;
        private static string checkUrl;
        /// <summary>
        /// Public as a field as well as through SetupFilename; the {0} in its value is a
        /// placeholder meant for string.Format.
        /// </summary>
        public static string setupFilename;
        private static string downloadTmpDestination;
        private static string debugMail;
        private static string debugFilePath;
        private static string historyFolderName;
        private static string historyFileName;

        public static string ProductName { get { return productName; } }
        public static int NbDemoFiles { get { return nbDemoFiles; } }
        public static int NbTasksMax { get { return nbTasksMax; } }
        public static string UserSettingsPath { get { return settingsPath; } }
        public static string BaseUrl { get { return baseUrl; } }
        public static string DownloadUrl { get { return downloadUrl; } }
        public static string CheckVersionUrl { get { return checkUrl; } }
        public static string SetupFilename { get { return setupFilename; } }
        public static string DownloadTmpDestination { get { return downloadTmpDestination; } }
        public static string DebugMail { get { return debugMail; } }
        public static string DebugFilePath { get { return debugFilePath; } }
        public static string HistoryFolderName { get { return historyFolderName; } }
        public static string HistoryFileName { get { return historyFileName; } }


        /// <summary>
        /// Progress steps of a run, as Archive sets them.
        /// </summary>
        public static class ProgressStep
        {
            /// <summary>
            /// Relocate assigns this between its counting step 1 and its shortcut step 3.
            /// </summary>
            public const int Processing = 2;
        }

        #region config

        private static void setDefaultConfig()
        {
            productName = "RalveRo";
            nbDemoFiles = 200;
            nbTasksMax = 5;
            // Reads AppConfig.ProductName, so productName must already be set on the line above;
            // the result is the product folder under application data, ending in settings.xml.
            settingsPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + AppConfig.ProductName + @"\settings.xml";
            string version = "0";
            try { version = Application.ProductVersion.Split(new char[] { '.' }).ToList()[0]; } catch { }
            baseUrl = "http://www.product-site.example/";
            debugMail = "info+debug@product-site.example";

            downloadUrl = baseUrl + "download.php?version=" + version;
            checkUrl = baseUrl + "download.php?version=" + version + "&check_update=1";
            setupFilename = @"RalveRoSetup_{0}.exe";
            downloadTmpDestination = RalveRo.File32Manager.Path.GetTempPath();
            // Names the log after the calling assembly's file, e.g. a caller at
            // C:\app\RalveRo.exe logs to RalveRo.log.
            debugFilePath = Environment.GetEnvironmentVariable("APPDATA") + @"\" + productName + @"\application logs\" + RalveRo.File32Manager.Path.GetFileNameWithoutExtension(Assembly.GetCallingAssembly().Location) + ".log";

            // Begins with a backslash; Relocate joins it to folder paths through
            // File32Manager.Path.Combine.
            historyFolderName = @"\nia_history";
            historyFileName = "infos.txt";
        }

        public static void setAppConfig()
        {
            setDefaultConfig();
        }

        #endregion
    }
}
