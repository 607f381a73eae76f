using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Common.Log;

namespace SelnoTor.LibManage
{
    /// <summary>
    /// Reads and writes the library index files (CabinetlibConfig.xml, the firmware catalogue) as
    /// plain XML; <see cref="FileOperation.XmlOperationEnc"/> is the encrypted variant.
    /// </summary>
    public class XmlOperation
    {
        /// <summary>
        /// Returns false and leaves config unchanged when the file is missing, its root element
        /// does not fit T, or it cannot be parsed (logged).
        /// </summary>
        public static bool LoadConfigFile<T>(string openFilePath, ref T config)
        {
            if (!File.Exists(openFilePath))
            {
                return false;
            }
            try
            {
                var xmlSerializer = new XmlSerializer(typeof(T));
                using (var streamReader = new StreamReader(openFilePath))
                using (var reader = XmlReader.Create(streamReader))
                {
                    if (!xmlSerializer.CanDeserialize(reader))
                    {
                        return false;
                    }
                    config = (T)xmlSerializer.Deserialize(reader);
                    return true;
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("XmlOperation.LoadConfigFile", e);
                return false;
            }
        }

        /// <summary>
        /// Writes config to a temporary file beside the target, then moves it over the target, so
        /// a failed write leaves the old index in place.
        /// </summary>
        public static bool SaveConfigFile<T>(string saveFilePath, T config)
        {
            string tempFile = saveFilePath + ".tmp";
            try
            {
                string dir = Path.GetDirectoryName(saveFilePath);
                if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                var xmlSerializer = new XmlSerializer(typeof(T));
                using (var writer = new StreamWriter(tempFile, false, new System.Text.UTF8Encoding(false)))
                {
                    xmlSerializer.Serialize(writer, config);
                }
                if (File.Exists(saveFilePath))
                {
                    File.Delete(saveFilePath);
                }
                File.Move(tempFile, saveFilePath);
                return true;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("XmlOperation.SaveConfigFile", e);
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
                return false;
            }
        }
    }
}
