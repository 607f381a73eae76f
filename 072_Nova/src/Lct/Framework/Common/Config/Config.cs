using System.Configuration;

namespace Nova.Lct.Framework.Common.Config
{
    /// <summary>
    /// The program's settings: the appSettings of its .exe.config (DormancyMode, BoxMaintenance,
    /// IsOpenDHCP, TestToolType, UserDefinedMaxCount, NeedShowContinueRunExMessage...).
    /// </summary>
    public static class Config
    {
        /// <summary>The value of a setting, or null when it is not there.</summary>
        public static string GetSetting(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>Stores a setting in the .exe.config and makes it visible to GetSetting.</summary>
        public static void SetSetting(string key, string value)
        {
            System.Configuration.Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            KeyValueConfigurationCollection settings = configuration.AppSettings.Settings;
            if (settings[key] == null)
            {
                settings.Add(key, value);
            }
            else
            {
                settings[key].Value = value;
            }
            configuration.Save(ConfigurationSaveMode.Modified);
            RefreshConifgs();
        }

        /// <summary>Reads the settings file again, so changes made outside are seen.</summary>
        public static void RefreshConifgs()
        {
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
