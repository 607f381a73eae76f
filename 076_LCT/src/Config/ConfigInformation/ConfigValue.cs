using System.Configuration;

namespace LCT.Config.ConfigInformation
{
    /// <summary>Reads the program's configuration switches from the appSettings of its .exe.config.</summary>
    public static class ConfigValue
    {
        /// <summary>The setting named key as a whole number; defaultValue when it is absent or not a number.</summary>
        public static int GetValueByInt(ConfigKey key, int defaultValue)
        {
            int value;
            return int.TryParse(ConfigurationManager.AppSettings[key.ToString()], out value) ? value : defaultValue;
        }
    }
}
