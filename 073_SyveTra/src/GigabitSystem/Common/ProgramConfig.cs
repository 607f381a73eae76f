using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Nova.Xml.Serialization;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Settings the program keeps between runs (ConstValue.APPLICATION_CONFIG_FILE): the last
    /// language and the video resolutions offered.
    /// </summary>
    public class ProgramConfig
    {
        /// <summary>Culture folder of the last language chosen ("" = default zh-CN).</summary>
        public string LastLangExtern { get; set; } = string.Empty;

        /// <summary>Resolutions offered for the video source.</summary>
        public List<DviResolutionInfo> DviResolutionInfoList { get; set; } = new List<DviResolutionInfo>();

        /// <summary>Replaces the resolution list with the standard ones.</summary>
        public void SetDefaultResolution()
        {
            DviResolutionInfoList = new List<DviResolutionInfo>();
            int[,] sizes = { { 800, 600 }, { 1024, 768 }, { 1280, 720 }, { 1280, 1024 }, { 1366, 768 },
                             { 1440, 900 }, { 1600, 1200 }, { 1920, 1080 }, { 1920, 1200 }, { 2048, 1152 } };
            for (int i = 0; i < sizes.GetLength(0); i++)
            {
                DviResolutionInfoList.Add(new DviResolutionInfo { Width = sizes[i, 0], Height = sizes[i, 1], FrameRate = 60 });
            }
        }

        /// <summary>Reads the settings; false (config null) when the file is missing or unreadable.</summary>
        public static bool LoadConfigFile(string fileName, out ProgramConfig config)
        {
            config = null;
            try
            {
                if (!File.Exists(fileName))
                {
                    return false;
                }
                using (FileStream fs = File.OpenRead(fileName))
                {
                    config = (ProgramConfig)new XmlSerializer(typeof(ProgramConfig)).Deserialize(fs);
                }
                if (config.LastLangExtern == null)
                {
                    config.LastLangExtern = string.Empty;
                }
                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("ProgramConfig.LoadConfigFile >> " + ex.Message);
                config = null;
                return false;
            }
        }

        /// <summary>Writes the settings, creating the folder; false when it cannot be written.</summary>
        public static bool SaveConfigFile(string fileName, ProgramConfig config)
        {
            try
            {
                string dir = Path.GetDirectoryName(fileName);
                if (!string.IsNullOrEmpty(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                using (FileStream fs = File.Create(fileName))
                {
                    new XmlSerializer(typeof(ProgramConfig)).Serialize(fs, config);
                }
                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("ProgramConfig.SaveConfigFile >> " + ex.Message);
                return false;
            }
        }

        /// <summary>Picture pre-store settings by screen key; null until the pre-store window first opens.</summary>
        public SerializableDictionary<string, PicturePrestoreConfig> PicturePrestoreConfigDict { get; set; }

        /// <summary>Point-detection settings by PointDetectConfig.GetKey; null until point detection first opens.</summary>
        public SerializableDictionary<string, PointDetectConfig> PointDetectConfigDict { get; set; }
    }
}
