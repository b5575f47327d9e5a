using System;
using System.IO;
using Xunit;

// The program keeps its state in statics (Program.settings, AppConfig): tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalveRo.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void LoadOnFreshProfileCreatesSettingsJobsFolderAndCatalog()
        {
            string appData = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Environment.SetEnvironmentVariable("APPDATA", appData);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            AppConfig.setAppConfig();
            Program.consoleMode = true;

            Program.Load(new[] { "-cleanup" });

            Assert.True(File.Exists(AppConfig.UserSettingsPath));
            Assert.True(Directory.Exists(Program.settings.TaskPath));
            Assert.StartsWith(appData, Program.settings.TaskPath);
            Assert.NotNull(Program.stringsCatalog);
        }
    }
}
