using System;
using System.Collections;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace Nova.Resource.Language
{
    /// <summary>
    /// Reads the language tables of Lang\&lt;culture&gt;\*.resources. A file holds string entries
    /// named "&lt;table&gt;.&lt;key&gt;"; a table is the set of keys of one window or one text group.
    /// </summary>
    public static class MultiLanguageUtils
    {
        /// <summary>
        /// Reads one table of a language file. False (and an empty table) when the file is
        /// missing or unreadable or holds no entry of the table.
        /// </summary>
        public static bool ReadLanguageResource(string langFile, string tableName, out Hashtable table)
        {
            table = new Hashtable();
            if (string.IsNullOrEmpty(langFile) || !File.Exists(langFile))
            {
                return false;
            }
            string prefix = tableName + ".";
            try
            {
                using (ResourceReader reader = new ResourceReader(langFile))
                {
                    IDictionaryEnumerator entries = reader.GetEnumerator();
                    while (entries.MoveNext())
                    {
                        string name = entries.Key as string;
                        if (name != null && name.StartsWith(prefix, StringComparison.Ordinal))
                        {
                            table[name.Substring(prefix.Length)] = entries.Value as string;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return table.Count > 0;
        }

        /// <summary>
        /// Puts the texts of the table named after the window (its Name) on the window: "Text" for
        /// its caption, then each control, menu and tool strip item by name.
        /// </summary>
        public static void UpdateLanguage(string langFile, System.Windows.Forms.Control window)
        {
            Hashtable table;
            if (window == null || !ReadLanguageResource(langFile, window.Name, out table))
            {
                return;
            }
            if (table["Text"] is string caption && caption.Length > 0)
            {
                window.Text = caption;
            }
            ApplyTexts(window.Controls, table);
        }

        private static void ApplyTexts(System.Windows.Forms.Control.ControlCollection controls, Hashtable table)
        {
            foreach (System.Windows.Forms.Control control in controls)
            {
                if (!string.IsNullOrEmpty(control.Name) && table[control.Name] is string text)
                {
                    control.Text = text;
                }
                if (control is ToolStrip strip)
                {
                    ApplyTexts(strip.Items, table);
                }
                ApplyTexts(control.Controls, table);
            }
        }

        private static void ApplyTexts(ToolStripItemCollection items, Hashtable table)
        {
            foreach (ToolStripItem item in items)
            {
                if (!string.IsNullOrEmpty(item.Name) && table[item.Name] is string text)
                {
                    item.Text = text;
                }
                if (item is ToolStripDropDownItem dropDown)
                {
                    ApplyTexts(dropDown.DropDownItems, table);
                }
            }
        }
    }
}
