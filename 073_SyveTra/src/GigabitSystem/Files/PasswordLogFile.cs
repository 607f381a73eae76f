using System;
using System.IO;
using System.Xml;

namespace SyveTra.GigabitSystem.Files
{
    /// <summary>
    /// Password files of the logins. The XML form holds one entry per login kind:
    /// &lt;PasswordLog&gt;&lt;Password Type="Advanced"&gt;…&lt;/Password&gt;&lt;/PasswordLog&gt;;
    /// the text form holds the password on its first non-empty line.
    /// </summary>
    public static class PasswordLogFile
    {
        private const string ROOT = "PasswordLog";
        private const string ENTRY = "Password";
        private const string TYPE = "Type";

        /// <summary>Writes a file that holds password for the login kind type; false when it cannot be written.</summary>
        public static bool CreateDefaultPasswordFile(string fileName, string type, string password)
        {
            try
            {
                string folder = Path.GetDirectoryName(fileName);
                if (!string.IsNullOrEmpty(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                XmlDocument doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                XmlElement root = doc.CreateElement(ROOT);
                XmlElement entry = doc.CreateElement(ENTRY);
                entry.SetAttribute(TYPE, type);
                entry.InnerText = password ?? string.Empty;
                root.AppendChild(entry);
                doc.AppendChild(root);
                doc.Save(fileName);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                return false;
            }
        }

        /// <summary>The password of the login kind type in an XML password file; false when the file or the entry is missing or unreadable.</summary>
        public static bool ReadPasswordFromXMLFile(string fileName, string type, out string password)
        {
            password = null;
            try
            {
                if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                {
                    return false;
                }
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.Load(fileName);
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    XmlElement entry = node as XmlElement;
                    if (entry != null && entry.Name == ENTRY && string.Equals(entry.GetAttribute(TYPE), type, StringComparison.OrdinalIgnoreCase))
                    {
                        password = entry.InnerText;
                        return !string.IsNullOrEmpty(password);
                    }
                }
                return false;
            }
            catch (Exception ex) when (ex is XmlException || ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>The first non-empty line (trimmed) of a text password file; false when there is none or the file is unreadable.</summary>
        public static bool ReadPasswordFromTxTFile(string fileName, out string password)
        {
            password = null;
            try
            {
                if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
                {
                    return false;
                }
                foreach (string line in File.ReadAllLines(fileName))
                {
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        password = line.Trim();
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
