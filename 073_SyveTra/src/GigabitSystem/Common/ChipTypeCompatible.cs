using System;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Reads a driver-chip type from a configuration file the way older files wrote it: the
    /// text of an element may be a chip code (decimal or 0x hex) or a chip name ("ICN2065",
    /// "Chip_ICN2065"), which the deserializer alone does not map to the chip the program knows.
    /// </summary>
    public static class ChipTypeCompatible
    {
        /// <summary>
        /// The chip named by the first element elementName of the XML file fileName; false (chip
        /// NONE) when the file, the element or a known chip is missing.
        /// </summary>
        public static bool GetChipType(string fileName, string elementName, out ChipType chipType)
        {
            chipType = ChipType.NONE;
            try
            {
                XmlDocument doc = new XmlDocument { XmlResolver = null };
                doc.Load(fileName);
                XmlNodeList nodes = doc.GetElementsByTagName(elementName);
                if (nodes.Count == 0)
                {
                    return false;
                }
                string text = nodes[0].InnerText.Trim();
                ChipType byCode = ChipTypeHelper.Parse(text);
                if (byCode != ChipType.Unknown)
                {
                    chipType = byCode;
                    return true;
                }
                string name = text.StartsWith("Chip_", StringComparison.OrdinalIgnoreCase) ? text : "Chip_" + text;
                FieldInfo field = typeof(ChipType).GetFields(BindingFlags.Public | BindingFlags.Static)
                    .FirstOrDefault(f => f.FieldType == typeof(ChipType) && string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
                if (field == null)
                {
                    return false;
                }
                chipType = (ChipType)field.GetValue(null);
                return true;
            }
            catch (Exception ex) when (ex is XmlException || ex is System.IO.IOException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                return false;
            }
        }
    }
}
