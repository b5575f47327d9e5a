/*
 * Starts the application: Main reads the first argument to choose console or window mode, then
 * Load parses "-d", runs Init and, only if Init succeeded, checks the platform and dispatches.
 * Init loads user settings, applies the culture, builds the translation catalog, makes sure the
 * task and log folders exist and configures the Serilog logger. State passes through static fields
 * (settings, stringsCatalog, debugmode, consoleMode and the obsolete and paid flags), which Init
 * and Load set for the rest of the program to read. Console mode either cleans task history or
 * hands the arguments to the console runner; window mode shows registration or the main form.
 */
using System;
using System.Windows.Forms;
using RalveRo.Forms;

using RalveRo.File32Manager;

using System.Globalization;
using System.Threading;

using System.Reflection;
using System.Diagnostics;

using NGettext;

using Serilog;
using Serilog.Events;

namespace RalveRo
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Runs first because later steps read AppConfig values such as DebugFilePath and
            // ProductName.
            AppConfig.setAppConfig();
            // A task name or "-cleanup" runs in the console; "-d", "-register" and none open windows.
            consoleMode = args.Length > 0 && args[0] != "-d" && args[0] != "-register";
            Load(args);
        }

        /// <summary>
        /// Holds only the major assembly version, as a string; this is the value the licence check
        /// receives.
        /// </summary>
        public static string version = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();
        public static bool consoleMode = false;

        public static bool netObsolete = false;
        public static bool windowsObsolete = false;

        /// <summary>
        /// True only when both the OS and this process are 64-bit, so a 32-bit process on a 64-bit
        /// OS gives false.
        /// </summary>
        public static bool x64version = Environment.Is64BitOperatingSystem && Environment.Is64BitProcess;
        /// <summary>
        /// Load sets this from a "-d" first argument before calling Init, which reads it to choose
        /// the logger setup.
        /// </summary>
        public static bool debugmode = false;

        public static bool translated = false;

        /// <summary>
        /// Set when Licence.CheckRalveRo.check(version) returns true, in console runs other than
        /// cleanup and in window mode.
        /// </summary>
        public static bool paidVersion = false;

        /// <summary>
        /// Built in Init: a catalog read from the locale folder when the applied language differs
        /// from defaultLanguage, otherwise an empty Catalog.
        /// </summary>
        public static ICatalog stringsCatalog;
        public static UserSettings settings;

        public static string defaultLanguage = "en";

        public static void Init()
        {
            #region Settings

            settings = UserSettings.LoadSettings();

            CultureInfo appDefaultLanguage = Thread.CurrentThread.CurrentCulture;
            // An empty language setting is filled from the culture the thread started with and
            // saved, so later runs keep that choice.
            if (settings.Language == string.Empty)
            {
                settings.Language = appDefaultLanguage.TwoLetterISOLanguageName;
                UserSettings.Save(settings);
            }

            // An unknown culture name in the settings throws. The catch falls back to the culture
            // the thread started with, which the settings then name for this run.
            try
            {
                CultureInfo culture = new CultureInfo(settings.Language);
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
            }
            catch
            {
                Thread.CurrentThread.CurrentCulture = appDefaultLanguage;
                Thread.CurrentThread.CurrentUICulture = appDefaultLanguage;
                settings.Language = appDefaultLanguage.Name;
            }

            // The comparison uses the applied culture, whose name settings.Language now holds.
            if (Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName != defaultLanguage)
            {
                translated = true;
                // Translations are read from a locale folder beside the executing assembly, for
                // the language named in settings.
                stringsCatalog = new Catalog(settings.Language, new File32Manager.FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName + "\\locale", new CultureInfo(settings.Language));
            }
            else
            {
                stringsCatalog = new Catalog();
            }

            // If either path is empty, both are reset to the same APPDATA\<product name>\jobs
            // folder, so a path that was set is overwritten too.
            if (settings.TaskPath == string.Empty || settings.LogPath == string.Empty)
            {
                settings.TaskPath = File32Manager.Path.Combine(Environment.GetEnvironmentVariable("APPDATA"), Application.ProductName, "jobs");
                settings.LogPath = File32Manager.Path.Combine(Environment.GetEnvironmentVariable("APPDATA"), Application.ProductName, "jobs");
                UserSettings.Save(settings);
            }

            if (!Directory.Exists(settings.TaskPath))
            {
                Directory.CreateDirectory(settings.TaskPath, true);
            }

            if (!Directory.Exists(settings.LogPath))
            {
                Directory.CreateDirectory(settings.LogPath, true);
            }

            if (debugmode == true)
            {
                if (!NativeMethods.AttachConsole(-1)) // Couldn't attach to parent so allocate a new console
                {
                    NativeMethods.AllocConsole();
                }

                // Debug mode writes every level to both the file and the console; the file is
                // capped at 1073741824 bytes (1 GiB).
                Log.Logger = new LoggerConfiguration()
                    .MinimumLevel.Verbose()
                    .WriteTo.File(AppConfig.DebugFilePath, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level}] {Message}{NewLine}{Exception}", fileSizeLimitBytes: 1073741824)
                    .WriteTo.ColoredConsole(outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss} [{Level}] {Message}{NewLine}{Exception}")
                    .CreateLogger();

                Log.Information(stringsCatalog.GetString("Debug Mode"));
            }
            else
            {

                // The file gets Information and above, while the console shows only Error and
                // above.
                Log.Logger = new LoggerConfiguration()
                        .MinimumLevel.Information()
                        .WriteTo.File(AppConfig.DebugFilePath, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level}] {Message}{NewLine}{Exception}", fileSizeLimitBytes: 1073741824)
                        .WriteTo.ColoredConsole(restrictedToMinimumLevel: LogEventLevel.Error, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss} [{Level}] {Message}{NewLine}{Exception}")
                        .CreateLogger();
            }


            #endregion
        }

        public static void Load(string[] args)
        {
            bool errorAppInit = false;
            // Only "-d" as the first argument turns on debug mode; other arguments are handled
            // after Init.
            if (args.Length > 0)
            {
                if (args[0] == "-d")
                {
                    debugmode = true;
                }
            }
            #region Load Settings
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                // Marks the failure so that none of the later steps, which rely on settings and
                // the catalog, run.
                errorAppInit = true;
                // If Init failed before the catalog was built, the message is given untranslated.
                new NiException((stringsCatalog ?? new Catalog()).GetString("Error while initializing") + " " + AppConfig.ProductName, ex, MethodBase.GetCurrentMethod());
            }
            #endregion

            #region Errors Managers

            // If Init fail we dont run the App
            if (!errorAppInit)
            {
                #region History

                // Any failure while creating the history tasks is swallowed, so it never stops
                // startup.
                try
                {
                    if (settings.UseHistory)
                    {
                        History.createWindowsTasks(settings.HistoryDays);
                    }
                }
                catch { }

                #endregion

                #region Errors

                // Set Product name for check
                Licence.Config.productName = AppConfig.ProductName;

                // Check Windows version
                if (Environment.OSVersion.Version.Major < 6)
                    windowsObsolete = true;

                // Check .Net version (support > 4.0.30319.17626 only)
                int netMajor = 4;
                int netMinor = 0;
                int netBuild1 = 30319;
                int netBuild2 = 17626;

                // A runtime major version below 4 counts as obsolete; otherwise the ProductVersion
                // of the assembly defining int, split on dots, is compared part by part with
                // 4.0.30319.17626. For example, 4.0.30319.17020 matches major, minor and first
                // build, but 17020 < 17626, so netObsolete is set; 4.0.30319.18408 leaves it
                // false.
                if (Environment.Version.Major < netMajor)
                    netObsolete = true;
                else
                {
                    // A version string that cannot be parsed ends in the empty catch and leaves
                    // netObsolete false.
                    try
                    {
                        string[] currentVersion = FileVersionInfo.GetVersionInfo(typeof(int).Assembly.Location).ProductVersion.Split('.');
                        int currentMajor = int.Parse(currentVersion[0]);
                        int currentMinor = int.Parse(currentVersion[1]);
                        int currentBuild1 = 0;
                        // A missing or non-numeric third or fourth part counts as 0, since
                        // TryParse gives 0 on failure.
                        if(currentVersion.Length > 2)
                            int.TryParse(currentVersion[2], out currentBuild1);
                        int currentBuild2 = 0;
                        if (currentVersion.Length > 3)
                            int.TryParse(currentVersion[3], out currentBuild2);

                        if (currentMajor == netMajor && currentMinor < netMinor)
                            netObsolete = true;
                        else if(currentMajor == netMajor && currentMinor == netMinor && currentBuild1 < netBuild1)
                            netObsolete = true;
                        else if (currentMajor == netMajor && currentMinor == netMinor && currentBuild1 == netBuild1 && currentBuild2 < netBuild2)
                            netObsolete = true;
                    }
                    catch { }
                }

                #endregion

                #region Command Line


                if (consoleMode)
                {
                    // "-cleanup" trims history and skips the licence check; any other console
                    // argument goes to the console runner.
                    if ((args.Length > 0 && args[0] == "-cleanup"))
                    {
                        Log.Information(stringsCatalog.GetString("History cleanup"));

                        if (Directory.Exists(settings.TaskPath))
                        {
                            // Days kept default to 7 unless the setting is positive: HistoryDays 0
                            // keeps 7, HistoryDays 30 keeps 30.
                            int historyDays = 7;
                            if (settings.HistoryDays > 0)
                                historyDays = settings.HistoryDays;

                            // Every file under the task path is treated as a task: each is loaded
                            // and the history in its PathTo is trimmed to historyDays.
                            string[] files = FileHelpers.FindFiles(settings.TaskPath, "*.*");
                            foreach (string file in files)
                            {
                                TaskManager taskManager = new TaskManager(file);
                                taskManager.LoadTask();
                                Log.Information(taskManager.Task.Name);
                                History.CleanHistory(taskManager.Task.PathTo, historyDays);
                            }
                        }
                        else
                        {
                            Log.Information(stringsCatalog.GetString("No history to clean"));
                        }
                    }
                    else
                    {
                        try
                        {
                            // The fingerprint is read before check is called, the same order used
                            // in window mode.
                            Licence.CheckRalveRo.getFingerPrint();
                            if (Licence.CheckRalveRo.check(version))
                            {
                                paidVersion = true;
                            }

                            Console console = new Console();
                            console.ConsoleMain(args);
                        }
                        catch (Exception ex)
                        {
                            // Points the user to the log file, but only when that file exists.
                            if (File.Exists(AppConfig.DebugFilePath))
                                System.Console.WriteLine(stringsCatalog.GetString("Log files path") + " : " + AppConfig.DebugFilePath);
                            new NiException(stringsCatalog.GetString("Unmanaged error in ")+ " " + AppConfig.ProductName + " (" + stringsCatalog.GetString("console mode") + ")", ex, MethodBase.GetCurrentMethod());
                        }
                    }
                }
                else
                {
                    if (args.Length > 0)
                    {
                        // "-register" opens only the registration form and returns, skipping the
                        // loading form, licence check and main form.
                        if (args[0] == "-register")
                        {
                            Application.EnableVisualStyles();
                            Application.SetCompatibleTextRenderingDefault(false);
                            Application.Run(new RegisterForm(args));
                            return;
                        }
                    }
                    try
                    {

                        Application.EnableVisualStyles();

                        // This must run before the first window, the loading form, is created.
                        // Moving it after would throw.
                        Application.SetCompatibleTextRenderingDefault(false);

                        // The loading form stays up only while the licence check runs and is
                        // closed before the main form's message loop starts.
                        LoadingForm.ShowLoading();

                        Licence.CheckRalveRo.getFingerPrint();
                        if (Licence.CheckRalveRo.check(version))
                        {
                            paidVersion = true;
                        }

                        LoadingForm.CloseForm();

                        Application.Run(new MainForm());
                    }
                    catch (Exception ex)
                    {
                        // Any exception thrown while starting or running the main form ends here
                        // and is reported with the application-mode label.
                        new NiException(stringsCatalog.GetString("Unmanaged error in ") + " " + AppConfig.ProductName + " (" + stringsCatalog.GetString("application mode") + ")", ex, MethodBase.GetCurrentMethod());
                    }
                }
            #endregion

            }

            #endregion

        }
    }
}
