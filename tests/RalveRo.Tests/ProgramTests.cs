/*
 * Checks Program.Load's first start in console mode. FreshProfile points APPDATA and
 * XDG_CONFIG_HOME at a new random temp path and rebuilds AppConfig, so the settings paths resolve
 * under it. Each test then calls Load with "-cleanup" and inspects the settings file, the task
 * folder, the language and the string catalog.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;

// The program keeps its state in statics (Program.settings, AppConfig): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalveRo.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// A profile with no settings yet, for a console start.
        /// </summary>
        private static string FreshProfile()
        {
            // GetRandomFileName returns only a name, and nothing creates the folder here, so Load
            // starts from an empty profile.
            string appData = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("APPDATA", appData);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            // setAppConfig runs after both variables are set, so the paths it builds use the new
            // profile.
            AppConfig.setAppConfig();
            Program.consoleMode = true;
            return appData;
        }

        [Fact]
        public void LoadOnFreshProfileCreatesSettingsJobsFolderAndCatalog()
        {
            string appData = FreshProfile();

            Program.Load(new[] { "-cleanup" });

            Assert.True(File.Exists(AppConfig.UserSettingsPath));
            Assert.True(Directory.Exists(Program.settings.TaskPath));
            // The default task folder must be created inside that profile.
            Assert.StartsWith(appData, Program.settings.TaskPath);
            Assert.NotNull(Program.stringsCatalog);
        }
    

        [Fact]
        public void FirstStartTakesTheSystemLanguageAndAnUnknownOneFallsBackToIt()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // Only CurrentCulture is set. On a first start the settings must store its
                // two-letter name, "de".
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                FreshProfile();
                Program.Load(new[] { "-cleanup" });
                Assert.Equal("de", UserSettings.LoadSettings().Language);

                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                FreshProfile();
                // A saved language that matches no culture makes Load fall back to the system
                // culture, here its full name "de-DE", and the task folder is still created.
                UserSettings.Save(new UserSettings { Language = "zz-unknown" });
                Program.Load(new[] { "-cleanup" });
                Assert.True(Directory.Exists(Program.settings.TaskPath));
                Assert.Equal("de-DE", Program.settings.Language);
            }
            finally
            {
                // Both cultures and Program.translated are put back so later tests on this thread
                // start as before.
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                Program.translated = false;
            }
        }

        [Fact]
        public void SettingsThatCannotBeReadAreReportedBeforeAnyCatalog()
        {
            FreshProfile();
            // The path is built with "\", and Replace makes it usable on Unix as well. "not xml"
            // makes the settings file unreadable.
            Directory.CreateDirectory(Path.GetDirectoryName(AppConfig.UserSettingsPath.Replace('\\', '/')));
            File.WriteAllText(AppConfig.UserSettingsPath.Replace('\\', '/'), "not xml");
            Program.stringsCatalog = null;

            Program.Load(new[] { "-cleanup" });
            // Load must stop before it builds a catalog. One is set again afterwards for the tests
            // that follow.
            Assert.Null(Program.stringsCatalog);
            Program.stringsCatalog = new NGettext.Catalog();
        }
    }
}
