/*
 * Loads every .resources string table in one language folder into a single key-to-text dictionary,
 * then raises LangChanged; ModeBase reads Strings on each lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Resources;

namespace LangStrResource
{
    /// <summary>
    /// The interface language in use and its string tables: every Lang\&lt;language&gt;\*.resources
    /// file under the program folder. Tells its listeners when the language changes.
    /// </summary>
    public class LangParamsValue
    {
        public static LangParamsValue Instance { get; } = new LangParamsValue();

        public string CurLang { get; private set; }

        public Dictionary<string, string> Strings { get; private set; } = new Dictionary<string, string>();

        public event EventHandler LangChanged;

        public void SetLangChange(string lang)
        {
            CurLang = lang;
            var strings = new Dictionary<string, string>();
            // A null lang makes this the Lang folder itself. A missing folder leaves the table
            // empty, so every lookup returns its default text.
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Lang", lang ?? string.Empty);
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.resources"))
                {
                    using (var reader = new ResourceReader(file))
                    {
                        foreach (DictionaryEntry entry in reader)
                        {
                            // Non-string entries are skipped; a key found in several files keeps
                            // the text of the file read last.
                            if (entry.Value is string text) strings[(string)entry.Key] = text;
                        }
                    }
                }
            }
            // The new table replaces the old one only after every file is read, so readers see
            // either the old or the new table.
            Strings = strings;
            LangChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
