using System;

namespace SyveTra.ChipToolCore
{
    /// <summary>
    /// The chip tool core's shared state. The main window calls UpdateLanguage after it has
    /// switched its own language (ConstValue.LangType), so the chip windows follow it.
    /// </summary>
    public static class DataManipulation
    {
        /// <summary>The language the chip windows show; null before the main window sets one.</summary>
        public static string CurrentLanguage { get; private set; }

        /// <summary>Raised after CurrentLanguage changed; open chip windows reload their texts.</summary>
        public static event EventHandler LanguageChanged;

        /// <summary>Takes the main window's language; raises LanguageChanged when it differs from the one in use.</summary>
        public static void UpdateLanguage()
        {
            string lang = SyveTra.GigabitSystem.Common.ConstValue.LangType;
            if (string.Equals(lang, CurrentLanguage, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            CurrentLanguage = lang;
            LanguageChanged?.Invoke(null, EventArgs.Empty);
        }
    }
}
