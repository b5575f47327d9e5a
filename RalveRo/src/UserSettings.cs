using System.IO;
using System.Xml.Serialization;

namespace RalveRo
{
    /// <summary>
    /// User parameters, kept as XML at AppConfig.UserSettingsPath. A missing file gives the
    /// defaults below; empty strings are filled by Program.Init.
    /// </summary>
    public class UserSettings
    {
        public string Language { get; set; } = string.Empty;
        public string TaskPath { get; set; } = string.Empty;
        public string LogPath { get; set; } = string.Empty;
        public string LogFormat { get; set; } = "txt";
        public bool UseHistory { get; set; }
        public int HistoryDays { get; set; }
        public string SmtpHost { get; set; } = string.Empty;
        public int SmtpPort { get; set; } = 25;
        public string UserSmtp { get; set; } = string.Empty;
        /// <summary>
        /// Stored as ParameterForm gives it, encrypted by EncryptedString.
        /// </summary>
        public string PasswordSmtp { get; set; } = string.Empty;
        public string EmailFrom { get; set; } = string.Empty;
        public bool ZipAttachedFile { get; set; }

        public static UserSettings LoadSettings()
        {
            if (!File.Exists(AppConfig.UserSettingsPath))
                return new UserSettings();

            using (StreamReader reader = new StreamReader(AppConfig.UserSettingsPath))
            {
                return (UserSettings)new XmlSerializer(typeof(UserSettings)).Deserialize(reader);
            }
        }

        /// <summary>
        /// Creates the settings folder when missing. False when the file can't be written.
        /// </summary>
        public static bool Save(UserSettings settings)
        {
            try
            {
                string folder = File32Manager.Path.GetDirectoryName(AppConfig.UserSettingsPath);
                if (!File32Manager.Directory.Exists(folder))
                    File32Manager.Directory.CreateDirectory(folder, true);

                using (StreamWriter writer = new StreamWriter(AppConfig.UserSettingsPath))
                {
                    new XmlSerializer(typeof(UserSettings)).Serialize(writer, settings);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
