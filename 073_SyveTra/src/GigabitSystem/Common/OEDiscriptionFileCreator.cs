/*
 * Reads the OE description file into a list with XmlSerializer. Items is a non-null list on every
 * path, so a caller can use it even when the result is false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Reads the OE description file (an XML list of OEDiscriptionItem).</summary>
    public static class OEDiscriptionFileCreator
    {
        /// <summary>False (and an empty list) when the file is missing or unreadable.</summary>
        public static bool LoadFromOEDiscriptionFile(string fileName, out List<OEDiscriptionItem> items)
        {
            items = new List<OEDiscriptionItem>();
            // A missing file returns false without writing to the log; only open and parse
            // failures are logged.
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return false;
            }
            try
            {
                using (FileStream fs = File.OpenRead(fileName))
                {
                    // A file that deserializes to null yields an empty list and still returns
                    // true.
                    items = (List<OEDiscriptionItem>)new XmlSerializer(typeof(List<OEDiscriptionItem>)).Deserialize(fs) ?? new List<OEDiscriptionItem>();
                }
                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("LoadFromOEDiscriptionFile " + fileName + ": " + ex.Message);
                // On failure items is reset to a fresh empty list.
                items = new List<OEDiscriptionItem>();
                return false;
            }
        }
    }
}
