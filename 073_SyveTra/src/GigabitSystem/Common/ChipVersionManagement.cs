using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// The versions of the installed chip libraries, read at start from config\ChipVersionConfig.xml:
    /// a root element whose children each name a chip (attribute Name) and its library version
    /// (attribute Version).
    /// </summary>
    public static class ChipVersionManagement
    {
        private static Dictionary<string, string> _chipLibVersions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>Library version by chip name, as last read.</summary>
        public static IDictionary<string, string> ChipLibVersions
        {
            get { return _chipLibVersions; }
        }

        /// <summary>Reads the file; false (and no versions) when it is missing or not XML.</summary>
        public static bool ReadChipLibVersionInfo(string fileName)
        {
            Dictionary<string, string> versions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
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
                    XmlElement chip = node as XmlElement;
                    string name = chip?.GetAttribute("Name");
                    if (!string.IsNullOrEmpty(name))
                    {
                        versions[name] = chip.GetAttribute("Version");
                    }
                }
                return true;
            }
            catch (XmlException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            finally
            {
                _chipLibVersions = versions;
            }
        }
    }
}
