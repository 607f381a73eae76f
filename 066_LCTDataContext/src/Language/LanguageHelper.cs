using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows;

namespace LCTDataContext.Language
{
    /// <summary>
    /// The program's strings of a language as a WPF resource dictionary (key → text), read from
    /// the language tables beside the program: Lang\&lt;culture&gt;\*.resources, the culture being
    /// the first folder whose name starts with the language ("en" → en-US).
    /// </summary>
    public static class LanguageHelper
    {
        public static ResourceDictionary GetLanguage(string language)
        {
            ResourceDictionary dictionary = new ResourceDictionary();
            string langRoot = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lang");
            string folder = Directory.Exists(langRoot)
                ? Directory.GetDirectories(langRoot).OrderBy(d => d).FirstOrDefault(d => Path.GetFileName(d).StartsWith(language, StringComparison.OrdinalIgnoreCase))
                : null;
            if (folder == null)
            {
                return dictionary;
            }
            foreach (string file in Directory.GetFiles(folder, "*.resources"))
            {
                using (ResourceReader reader = new ResourceReader(file))
                {
                    foreach (DictionaryEntry entry in reader)
                    {
                        dictionary[entry.Key] = entry.Value;
                    }
                }
            }
            return dictionary;
        }
    }
}
