using System.Collections;

namespace SyveTra.GigabitSystem.CloudServerManager
{
    /// <summary>Texts of the cloud dialogs from their language table.</summary>
    public static class PingBossHelperExt
    {
        /// <summary>The table's text for key, or defaultText when the table lacks it.</summary>
        public static string GetLanguageString(string key, Hashtable langTable, string defaultText)
        {
            return langTable != null && key != null && langTable[key] is string s && s.Length > 0 ? s : defaultText;
        }
    }
}
