using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// The combined (super) display file: an XML list of SupperDisplayInfo, each with the screens
    /// (port, screen index, place and size) it joins.
    /// </summary>
    public static class SupperDisplayConfigFile
    {
        /// <summary>Reads every combined display of the file; an absent or unreadable file gives an empty list (false).</summary>
        public static bool LoadAllSupperDisplayInfo(string fileName, out List<SupperDisplayInfo> supperDisplayInfoList)
        {
            supperDisplayInfoList = new List<SupperDisplayInfo>();
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return false;
            }
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<SupperDisplayInfo>));
                using (XmlReader reader = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    List<SupperDisplayInfo> list = serializer.Deserialize(reader) as List<SupperDisplayInfo>;
                    if (list != null)
                    {
                        supperDisplayInfoList = list;
                    }
                }
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (IOException)
            {
                // Still held by its writer (the watcher's first event comes as the file is created).
                return false;
            }
        }

        /// <summary>Writes every combined display to the file in the form LoadAllSupperDisplayInfo reads, creating its folder; false when it cannot be written.</summary>
        public static bool SaveAllSupperDisplayInfo(string fileName, List<SupperDisplayInfo> supperDisplayInfoList)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                // Written beside it and moved into place, so that a watcher of the file reads it whole.
                string temp = fileName + ".tmp";
                using (FileStream fs = File.Create(temp))
                {
                    new XmlSerializer(typeof(List<SupperDisplayInfo>)).Serialize(fs, supperDisplayInfoList ?? new List<SupperDisplayInfo>());
                }
                if (File.Exists(fileName))
                {
                    File.Replace(temp, fileName, null);
                }
                else
                {
                    File.Move(temp, fileName);
                }
                return true;
            }
            catch (Exception ex)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("SaveAllSupperDisplayInfo " + fileName + ": " + ex.Message);
                return false;
            }
        }
    }
}
