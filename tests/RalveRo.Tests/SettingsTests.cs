/*
 * Tests UserSettings load and save against a settings file redirected for each test, plus the
 * licence machine code. UseSettingsFile rebuilds AppConfig and then overwrites its private static
 * settingsPath by reflection. setAppConfig must come first, so that its own value for the field
 * does not replace the test's.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace RalveRo.Tests
{
    [Collection("Program")]
    public class SettingsTests
    {
        /// <summary>
        /// Points AppConfig.UserSettingsPath at a file in a folder that does not exist yet, joined
        /// with "\" as AppConfig joins it.
        /// </summary>
        private static void UseSettingsFile(string path)
        {
            AppConfig.setAppConfig();
            // If the field is renamed, GetField returns null and SetValue throws, failing every
            // test here.
            typeof(AppConfig).GetField("settingsPath", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, path);
        }

        private static string NewFolder()
        {
            // Only a path is built; the folder is not created.
            return Path.Combine(Path.GetTempPath(), "ralvero-" + Guid.NewGuid().ToString("N"));
        }

        [Fact]
        public void MissingFileGivesDefaults()
        {
            UseSettingsFile(NewFolder() + @"\RalveRo\settings.xml");
            UserSettings settings = UserSettings.LoadSettings();
            // A settings file that does not exist gives empty strings, port 25, "txt" and history
            // off.
            Assert.Equal(string.Empty, settings.Language);
            Assert.Equal(string.Empty, settings.TaskPath);
            Assert.Equal(string.Empty, settings.SmtpHost);
            Assert.Equal(25, settings.SmtpPort);
            Assert.Equal("txt", settings.LogFormat);
            Assert.False(settings.UseHistory);
        }

        [Fact]
        public void SavedSettingsLoadBack()
        {
            UseSettingsFile(NewFolder() + @"\RalveRo\settings.xml");
            // Save must create the folders and the file. Every field written must come back from
            // LoadSettings, with PasswordSmtp returned exactly as stored.
            Assert.True(UserSettings.Save(new UserSettings { Language = "fr", TaskPath = "/tmp/jobs", LogFormat = "html", UseHistory = true, HistoryDays = 12, SmtpPort = 587, UserSmtp = "user", PasswordSmtp = "encrypted", ZipAttachedFile = true }));

            UserSettings loaded = UserSettings.LoadSettings();
            Assert.Equal("fr", loaded.Language);
            Assert.Equal("/tmp/jobs", loaded.TaskPath);
            Assert.Equal("html", loaded.LogFormat);
            Assert.True(loaded.UseHistory);
            Assert.Equal(12, loaded.HistoryDays);
            Assert.Equal(587, loaded.SmtpPort);
            Assert.Equal("user", loaded.UserSmtp);
            Assert.Equal("encrypted", loaded.PasswordSmtp);
            Assert.True(loaded.ZipAttachedFile);
        }

        [Fact]
        public void SaveAnswersFalseWhenTheFileCannotBeWritten()
        {
            // GetTempFileName creates a file, so using it as a folder makes the write fail. Save
            // must then return false rather than throw.
            string file = Path.GetTempFileName();
            UseSettingsFile(file + @"\settings.xml");
            Assert.False(UserSettings.Save(new UserSettings()));
        }

        [Fact]
        public void MachineCodeIsTheSameTwiceAndNotEmpty()
        {
            // Two calls must give the same code, and it must not be empty.
            string code = Licence.CheckRalveRo.getFingerPrint();
            Assert.NotEmpty(code);
            Assert.Equal(code, Licence.CheckRalveRo.getFingerPrint());
        }
    }
}
