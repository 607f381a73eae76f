using System.Collections;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Text helpers of the WinForms stack.</summary>
    public static class CustomTransform
    {
        /// <summary>
        /// Looks a key up in a language table; true with the text when the table holds a non-empty
        /// string for it.
        /// </summary>
        public static bool GetLanguageString(string key, Hashtable langTable, out string text)
        {
            text = null;
            if (langTable == null || key == null || !langTable.ContainsKey(key))
            {
                return false;
            }
            text = langTable[key] as string;
            return !string.IsNullOrEmpty(text);
        }
    }
}
