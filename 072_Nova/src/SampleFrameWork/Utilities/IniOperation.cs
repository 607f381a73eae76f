using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Common.Log;

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>
    /// Reads a firmware package's ini (JSON <see cref="ScanCardIni"/>); an .image package carries
    /// it as its .ini entry.
    /// </summary>
    public static class IniOperation
    {
        /// <summary>The ini of a file, or null when it is missing or cannot be parsed.</summary>
        public static ScanCardIni GetIniInfo(string iniFilePath)
        {
            if (string.IsNullOrEmpty(iniFilePath) || !File.Exists(iniFilePath))
            {
                return null;
            }
            try
            {
                byte[] data = File.ReadAllBytes(iniFilePath);
                if (!string.Equals(Path.GetExtension(iniFilePath), ".ini", StringComparison.OrdinalIgnoreCase))
                {
                    var entries = ZipUtils.DecompressionData(data, null, Encoding.UTF8);
                    var ini = entries?.FirstOrDefault(e => string.Equals(Path.GetExtension(e.Key), ".ini", StringComparison.OrdinalIgnoreCase));
                    if (ini?.Value == null)
                    {
                        return null;
                    }
                    data = ini.Value.Value;
                }
                string json = Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
                return JsonConvert.DeserializeObject<ScanCardIni>(json);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("IniOperation.GetIniInfo", ex);
                return null;
            }
        }

        /// <summary>
        /// The firmware and its ini regenerated from an ini (<paramref name="cardIni"/>, already merged
        /// with its scan version's chip list): the ini as JSON, and the firmware with its .ini entry
        /// replaced when the firmware is a package (.image, zip) that carries one, else as read.
        /// </summary>
        public static void GetNewProgramData(ScanCardIni cardIni, string programFilePath, string programName, out byte[] programData, out byte[] iniData)
        {
            iniData = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(cardIni, Formatting.Indented));
            programData = File.ReadAllBytes(programFilePath);
            if (string.Equals(Path.GetExtension(programName), ".ini", StringComparison.OrdinalIgnoreCase) || programData.Length < 2 || programData[0] != 'P' || programData[1] != 'K')
            {
                return;
            }
            var entries = ZipUtils.DecompressionData(programData, null, Encoding.UTF8);
            string iniEntry = entries?.Keys.FirstOrDefault(k => string.Equals(Path.GetExtension(k), ".ini", StringComparison.OrdinalIgnoreCase));
            if (iniEntry != null)
            {
                entries[iniEntry] = iniData;
                programData = ZipUtils.CompressionData(entries, null, ZipType.Zip, Encoding.UTF8);
            }
        }
    }
}
