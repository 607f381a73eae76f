using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace DelayTimeOperation
{
    /// <summary>
    /// The receiving cards' delay settings, kept in a file under the machine's program data
    /// folder (ProgramDataPath) and loaded by the main window at start into _delayTimeList.
    /// </summary>
    public static class ConfigOperation
    {
        /// <summary>The delay file: an XML list of DelayTimeInfo.</summary>
        public static readonly string ProgramDataPath =
            Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData).TrimEnd('\\', '/') + "\\SyveTra\\DelayTime\\ScanBoardDelayTime.xml";

        /// <summary>The delays loaded at start (empty when there is no file).</summary>
        public static List<DelayTimeInfo> _delayTimeList = new List<DelayTimeInfo>();

        /// <summary>Reads the delays of fileName; false, with an empty list, when it is missing or unreadable.</summary>
        public static bool ReadScanBordInfoFromFile(string fileName, out List<DelayTimeInfo> delayTimeList)
        {
            delayTimeList = new List<DelayTimeInfo>();
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName))
            {
                return false;
            }
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(List<DelayTimeInfo>));
                using (XmlReader reader = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    delayTimeList = serializer.Deserialize(reader) as List<DelayTimeInfo> ?? new List<DelayTimeInfo>();
                }
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }
}
