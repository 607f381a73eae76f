/*
 * Reads and writes appSettings entries through one Configuration object, opened for the executable
 * when the class is first used and shared by every method. Get returns null for a missing key or
 * any error. Add and Modify save the file, refresh the cached section and report success as a
 * bool.
 */
using System.Configuration;
using System.Linq;

namespace Frame.Utilities.Helper
{
    public class ConfigurationHelper
    {
		/// <summary>
		/// The object is loaded once, so Get keeps returning the values it held at load time plus
		/// this class's own edits, even after another Configuration object saves the file.
		/// </summary>
		private static readonly Configuration config = ConfigurationManager
			.OpenExeConfiguration(ConfigurationUserLevel.None);
        public static string Get(string name)
        {
            string result = null;
            try
            {
                // Checking AllKeys first avoids indexing a missing key, and the empty catch means
                // null stands for either an absent key or a failed read.
                if (config.AppSettings.Settings.AllKeys.Contains(name))
                {
                    result = config.AppSettings.Settings[name].Value;
                }
            }
            catch { }
            return result;
        }

        private static bool Add(string name, string strValue)
        {
            try
            {
                config.AppSettings.Settings.Add(name,strValue);
                config.Save();
                ConfigurationManager.RefreshSection("appSettings");
                return true;
            }catch
            {
                return false;
            }
        }

        public static bool Modify(string name, string strValue)
        {
            try
            {
                // An absent name makes the indexer return null and this line throw, so Modify
                // changes only existing keys and returns false for any other.
                config.AppSettings.Settings[name].Value = strValue;
                config.Save();
                ConfigurationManager.RefreshSection("appSettings");
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
