/*
 * Reads and writes configuration objects as UTF-8 JSON files, and updates the screen-info entry
 * inside compressed screen packages. Loading deserializes through FileConvert.ToObject; for a
 * ReceiverCard, each module's point info is then rebuilt from its string form. Saving a
 * ReceiverCard first regenerates those strings. For irregular cabinets it then collapses identical
 * point strings into shared ModuleTypeId values, and after that it writes the JSON. Screen
 * packages are unpacked into LibCommon.TempFolder for loading, and saving rewrites only the entry
 * named with "screeninfo". Most public methods log exceptions and return false, but the byte-array
 * load and UpdateScreen let exceptions propagate.
 */
using Common.Log;
using Common.Params;
using LangStrResource;
using Newtonsoft.Json;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.CabinetPropertySet;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Utilities;
using SelnoTor.Security;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SelnoTor.LibManage
{
    public class JsonFileOperation
    {
        /// <summary>
        /// Only the directory part of these paths is used in this file; it is created on demand
        /// before loads and saves.
        /// </summary>
        static string tempSFile = LibCommon.EncryTempFolder + "~tempSJson";
        static string tempLFile = LibCommon.EncryTempFolder + "~tempLJson";
        private static string _screensuffix = ".json";
        #region 单独文件读取与保存
        /// <summary>
        /// Returns false only when an exception is thrown, and logs it. A missing file is read as
        /// an empty string rather than failing. The directory of openFilePath is created even
        /// though the call is a load.
        /// </summary>
        public static bool LoadConfigFile<T>(string openFilePath, ref T config)
        {
            if (!System.IO.Directory.Exists(Path.GetDirectoryName(tempLFile)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(tempLFile));
            }
            if (!System.IO.Directory.Exists(Path.GetDirectoryName(openFilePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(openFilePath));
            }
            try
            {
                config = FileConvert.ToObject<T>(GetJsonFile(openFilePath));
                // Point info must be rebuilt after deserialization, because the modules carry it
                // only in serialized string form.
                if (config is ReceiverCard)
                    RestoreModulePointInfos(config as ReceiverCard);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("JsonOperation.LoadConfigFile", ex);
                return false;
            }
        }

        /// <summary>
        /// Decodes the bytes as UTF-8 with no try/catch, so deserialization errors reach the
        /// caller; otherwise the result is true.
        /// </summary>
        public static bool LoadConfigFile<T>(byte[] openFileData, ref T config)
        {
            var key = KeySingleton.GetInstance();
            config = FileConvert.ToObject<T>(GetJsonFile(openFileData));
            if (config is ReceiverCard)
                RestoreModulePointInfos(config as ReceiverCard);
            return true;
        }

        public static bool SaveConfigFile<T>(string saveFilePath, T config)
        {
            try
            {
                if (!System.IO.Directory.Exists(Path.GetDirectoryName(tempSFile)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(tempSFile));
                }
                if (!System.IO.Directory.Exists(Path.GetDirectoryName(saveFilePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(saveFilePath));
                }
                // If any module has IsChannelScan equal to 5, isExNew is set and deduplication is
                // skipped. SaveReceiverCard runs first so the point strings are regenerated before
                // ModuleInfosDistinct compares them.
                var isExNew = false;
                if (config is ReceiverCard)
                {
                    SaveReceiverCard(config);
                    var m = (config as ReceiverCard).ConstData?.CabinetConstructionInfo?.ModuleInfos;
                    if (m != null)
                    {
                        foreach (var item in m)
                        {
                            if (item.IsChannelScan == 5)
                            {
                                isExNew = true;
                                break;
                            }
                        }
                    }
                }
                // For a non-ReceiverCard config, the cast gives null and ModuleInfosDistinct
                // returns at once.
                if (ConstValue.Instance.IsIrRegularCabinet && !isExNew)
                {
                    var card = config as ReceiverCard;
                    ModuleInfosDistinct(ref card);
                }
                WriteJsonFile(saveFilePath, FileConvert.ToJson(config));

                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "JsonFileOperation", Content = "SaveConfigFile Exception=" + ex.ToString() });
                return false;
            }
        }

        /// <summary>
        /// Clears the temp folder and unpacks the package into it. Only the first .json file whose
        /// name contains "screeninfo" is loaded. Once decompression has succeeded the result is
        /// true, and config is left unchanged when no such file exists.
        /// </summary>
        public static bool LoadScreenConfigFile<T>(string openFilePath, ref T config)
        {
            if (!System.IO.Directory.Exists(Path.GetDirectoryName(tempLFile)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(tempLFile));
            }
            if (!System.IO.Directory.Exists(Path.GetDirectoryName(openFilePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(openFilePath));
            }
            try
            {
                LibCommon.ClearTempFile();
                if (ZipOpreration.DecompressFile(openFilePath, LibCommon.TempFolder, null))
                {
                    string[] filelist = Directory.GetFiles(LibCommon.TempFolder);
                    if (filelist.Length == 0)
                    {
                        return true;
                    }
                    List<FileInformation> fileInfos = LibCommon.GetFileInfo(filelist);
                    for (int i = 0; i < fileInfos.Count; i++)
                    {
                        if (fileInfos[i].FileSuffix == _screensuffix && fileInfos[i].FileName.Contains("screeninfo"))
                        {
                            LoadConfigFile(fileInfos[i].FullPath, ref config);
                            return true;
                        }
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("JsonOperation.LoadScreenConfigFile", ex);
                return false;
            }
        }

        public static bool SaveScreenFile<T>(string saveFilePath, T config)
        {
            try
            {
                if (!System.IO.Directory.Exists(Path.GetDirectoryName(tempSFile)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(tempSFile));
                }
                if (!System.IO.Directory.Exists(Path.GetDirectoryName(saveFilePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(saveFilePath));
                }
                // A config that is not an SCRInfo becomes null here, and Newtonsoft serializes it
                // as the JSON literal null.
                var t = config as SCRInfo;
                UpdateScreen(saveFilePath, t);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("JsonFileOperation.SaveScreenFile", ex);
                return false;
            }
        }

        /// <summary>
        /// Requires an existing package at saveFilePath, because File.ReadAllBytes throws
        /// otherwise. The first entry whose name contains "screeninfo" gets the new JSON, and then
        /// all entries are recompressed over the file. When no entry matches, the file is left
        /// untouched.
        /// </summary>
        public static void UpdateScreen(string saveFilePath, SCRInfo newInfo)
        {
            byte[] datas = File.ReadAllBytes(saveFilePath);

            List<ZipUtils.ScreenFileInfo> listInfo = ZipUtils.DecompressionScreenData(datas, null, Encoding.GetEncoding("UTF-8"));
            for (var i = 0; i < listInfo.Count; i++)
            {
                if (listInfo[i].FileName.Contains("screeninfo"))
                {
                    listInfo[i].Data = Encoding.UTF8.GetBytes(FileConvert.ToJson(newInfo));
                    var compressData = ZipUtils.CompressionScreenData(listInfo, null, 0, Encoding.UTF8);
                    File.WriteAllBytes(saveFilePath, compressData);
                    break;
                }
            }
        }

        /// <summary>
        /// 去重ModuleInfo下的点信息生成索引，重复的点信息置空
        /// </summary>
        /// <param name="card"></param>
        public static void ModuleInfosDistinct(ref ReceiverCard card)
        {
            if (card == null) return;

            Nova.DMLayer.Object.CabinetConstruction.ModuleInfo[] moduleInfos = card.ConstData.CabinetConstructionInfo.ModuleInfos;
            if (moduleInfos == null || moduleInfos.Length == 0) return;

            // Ids are given in first-seen order, and the empty string also gets one. For strings
            // A, B, A, "", the map is A=0, B=1 and ""=2.
            var map = new Dictionary<string, int>(StringComparer.Ordinal);

            int nextId = 0; // 自增从0开始
            // 先填满全部 map
            for (int i = 0; i < moduleInfos.Length; i++)
            {
                string s = moduleInfos[i].ModulePointInfoStr;
                if (!map.ContainsKey(s)) map[s] = nextId++;
            }
            var seen = new HashSet<string>(StringComparer.Ordinal);

            for (int i = 0; i < moduleInfos.Length; i++)
            {
                string s = moduleInfos[i].ModulePointInfoStr;
                // In the A, B, A, "" example, modules get ids 0, 1 and 0, and the third string is
                // blanked. The empty-string module is skipped and keeps its ModuleTypeId.
                if (s == "") continue;
                moduleInfos[i].ModuleTypeId = map[s];
                // HashSet.Add returns false on a repeat, so only the first module holding a string
                // keeps it.
                if (!seen.Add(s)) moduleInfos[i].ModulePointInfoStr = "";
            }
        }
        /// <summary>
        /// Each module first rebuilds its point info from the whole array's strings, then
        /// re-serializes its own string, passing whether IsChannelScan equals 5. When ModuleInfos
        /// is null, a warning is logged and nothing changes.
        /// </summary>
        public static void SaveReceiverCard<T>(T config)
        {
            var infos = (config as ReceiverCard)?.ConstData?.CabinetConstructionInfo?.ModuleInfos;
            if (infos == null)
            {
                LogHelper.WriteLog("JsonFileOperation.SaveReceiverCard", "ModuleInfos is null, skip point-info convert", Common.Log.ErrLevel.警告);
                return;
            }

            foreach (var item in infos)
            {
                item.FromModulePointInfoStr(infos);
                item.ToModulePointInfoStr(item.IsChannelScan==5);
            }
        }

        /// <summary>
        /// 将每个模组共同的点信息重新赋值，解析从 modulePointInfoStr
        /// </summary>
        private static void RestoreModulePointInfos(ReceiverCard card)
        {
            // Each module is given the whole array, so it can read point strings held by other
            // modules.
            var infos = card?.ConstData?.CabinetConstructionInfo?.ModuleInfos;
            if (infos == null)
            {
                LogHelper.WriteLog("JsonFileOperation.RestoreModulePointInfos", "ModuleInfos is null, skip FromModulePointInfoStr", Common.Log.ErrLevel.警告);
                return;
            }

            foreach (var item in infos)
                item.FromModulePointInfoStr(infos);
        }

        /// <summary>
        /// A missing file yields an empty string instead of an exception. The text is read as
        /// UTF-8.
        /// </summary>
        public static string GetJsonFromFile(string filePath)
        {
            string jsonStr = string.Empty;
            if (File.Exists(filePath))
            {
                jsonStr = File.ReadAllText(filePath, Encoding.UTF8);
            }
            return jsonStr;
        }

        public static string GetJsonFile(string filePath)
        {
            return GetJsonFromFile(filePath);
        }

        /// <summary>
        /// A null array makes Encoding.GetString throw ArgumentNullException.
        /// </summary>
        public static string GetJsonFile(byte[] data)
        {
            string jsonStr = string.Empty;
            jsonStr = Encoding.UTF8.GetString(data);
            return jsonStr;
        }

        /// <summary>
        /// FileMode.Create creates or truncates the file. StreamWriter with Encoding.UTF8 writes a
        /// byte-order mark, and WriteLine adds a newline after the JSON.
        /// </summary>
        private static void WriteJsonFile(string filePath, string jsonStr)
        {
            using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
            {
                using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.UTF8))
                {
                    streamWriter.WriteLine(jsonStr);
                }
            }
        }
        #endregion
    }
}
