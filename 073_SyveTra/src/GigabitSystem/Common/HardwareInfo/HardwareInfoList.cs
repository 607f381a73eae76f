using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.Common.HardwareInfo
{
    /// <summary>
    /// The device models read from config\HardwareInfo.xml at start.
    /// </summary>
    [XmlRoot("ArrayOfHardwareInfo")]
    public class HardwareInfoList
    {
        private static List<HardwareInfo> _items = new List<HardwareInfo>();

        [XmlElement("HardwareInfo")]
        public List<HardwareInfo> Items { get; set; } = new List<HardwareInfo>();

        /// <summary>Reads the model table; false when the file is missing or unreadable.</summary>
        public static bool ReadFromFile(string fileName)
        {
            try
            {
                if (!File.Exists(fileName))
                {
                    return false;
                }
                using (FileStream fs = File.OpenRead(fileName))
                {
                    HardwareInfoList list = (HardwareInfoList)new XmlSerializer(typeof(HardwareInfoList)).Deserialize(fs);
                    _items = list.Items ?? new List<HardwareInfo>();
                }
                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("HardwareInfoList.ReadFromFile >> " + ex.Message);
                return false;
            }
        }

        /// <summary>The model entry with this ID, or null when the model is not listed.</summary>
        public static HardwareInfo GetHardwareInfo(int modelId)
        {
            return _items.FirstOrDefault(h => h.ModelID == modelId);
        }

        /// <summary>Whether the model is an asynchronous device; unknown models are not.</summary>
        public static bool IsAsynchronous(int modelId)
        {
            HardwareInfo info = GetHardwareInfo(modelId);
            return info != null && info.IsAsynchronous;
        }
    }
}
