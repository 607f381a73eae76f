/*
 * Keeps a cabinet library: an in-memory index of CabinetLibInfo entries in static fields, mirrored
 * to two XML index files and backed by JSON cabinet files on disk. One XML holds files stored by
 * ID and the other holds legacy files stored by cabinet name. Loading scans both folders,
 * reconciles the index with the XML and the files, and rewrites both XMLs. Import paths unpack
 * NCF/NCP packages, filter entries by chip support and duplicates, and pass ReceiverCard objects
 * through SaveData2Lib into SaveLib. SaveLib and EditLib first write the JSON under the current
 * ID; AfterSaveApplyNewFileIdAndSyncFolder or the NCP normalization then moves the JSON, sidecar
 * files and per-ID storage folder to the final ID before the index is updated. InitFilePath must
 * run before the path helpers, because it sets the extension they append.
 */
using ChipCommon.Factory;
using ChipCommon.Helper;
using Commom.Helper;
using Common.ImageQuality.CommonData;
using Common.Log;
using Common.Model;
using Common.Params;
using Common.Public.Enums;
using LangStrResource;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.Helper;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Utilities;
using SelnoTor.LibManage.Models;
using SelnoTor.LibManage.ScanProvider;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Common.Params;
using System.Text;
using Controls.MessageBox;
using SyveTra.GigabitSystem.HardwareUpdate;
using GalaSoft.MvvmLight.Messaging;
using Common.Public.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace SelnoTor.LibManage.Provider
{
    /// <summary>
    /// Every member is static, so all callers share one by-ID index, one legacy index and the two
    /// result lists declared at the end of the class.
    /// </summary>
    public class CabinetLibProvider
    {
        //壳体加工信息 → constData.factoryInfo.FolderId
        private const string Rcfgx2FactoryFolderIdJsonPath = "constData.factoryInfo.FolderId";
        //引擎兼容路径 → constData.createCabinetInfo.filePropertySet.folderId
        private const string Rcfgx2FilePropertyFolderIdJsonPath = "constData.createCabinetInfo.filePropertySet.folderId";
        /// <summary>
        /// Card models that call for image-quality data. NeedImagequality matches them against a
        /// card name with case ignored, together with _5Gcards. Spaced and unspaced spellings are
        /// both listed because only letter case is ignored in the match.
        /// </summary>
        static List<string> _cardsWhichNeedImagequality = new List<string>() {"A8s", "A8sPro","A8s Pro","A10sPro","A10s Pro","A10sPlus","A10s Plus" };

        /// <summary>
        /// Used by NeedImagequality and NeedTempCorr. Hyphen, underscore and space variants are
        /// each listed, because matching is exact apart from letter case, so "MA50-H" does not
        /// match "MA50_H" unless both appear.
        /// </summary>
        static List<string> _5Gcards = new List<string>() {
            "XA10-N" , "XA10_N" , "XA10" , "ROE-N1" , "ROE_N1" , "X900-1" , "X900_1" , "RX300" , "CA50E" , "CA50C" , "XA50" , "XA50Pro" , "XA50 Pro" , "MA50" , "MA50-HX" , "MA50_HX" , "MA50-H" , "MA50_H" ,
            "MA50-X" , "MA50_X" , "LSA5GE" , "LSA5G" , "BOE-N50" , "BOE_N50" , "BOE-N50-HF" , "BOE_N50_HF" , "YSXA50" , "RV10SPro" , "RV10S Pro"
        };

        /// <summary>
        /// The live by-ID index. Loaders replace it wholesale; save, edit, update and delete change
        /// its LibList in place; UpdateXMLFile writes it to the by-ID XML.
        /// </summary>
        private static CabinetLibInfos _cFileInfo= new CabinetLibInfos();
        /// <summary>
        /// Returns the same object as _cFileInfo. Assigning it replaces what UpdateXMLFile writes
        /// next and what every lookup in this class reads.
        /// </summary>
        public static CabinetLibInfos CFileInfo
        {
            get { return _cFileInfo; }
            set { _cFileInfo = value; }
        }

        /// <summary>
        /// Index of legacy name-keyed files, filled by GetCabinetFiles and
        /// LoadFileConfigAddFileName. UpdateOldXMLFile removes entries from it by cabinet name and
        /// writes what remains to the legacy XML.
        /// </summary>
        private static CabinetLibInfos _oldFiles = new CabinetLibInfos();
       
        /// <summary>
        /// Cabinet file extension. Only InitFilePath sets it. GetFullFileName and
        /// GetFullFileNameByCabinetId append it, and until it is set, concatenating null adds
        /// nothing, so paths come out without an extension.
        /// </summary>
        private static string _suffix { get; set; }
        /// <summary>
        /// Starting values built from LibCommon. InitFilePath overwrites both XML paths and the XML
        /// name with the values from LibFileConfig.
        /// </summary>
        private static string _xmlConfigPath { get; set; } = LibCommon.DefaultCabinetLibpath + LibCommon.DefaultCabinetLibFile;
        private static string _xmlConfigByIdPath { get; set; } = LibCommon.CabinetLibByIdPath + LibCommon.DefaultCabinetLibFile;
        private static string _xmlName { get; set; } = LibCommon.DefaultCabinetLibFile;
        /// <summary>
        /// Compared case-sensitively with each scanned file's extension in both folder scanners.
        /// </summary>
        private static string _xmlSuffix { get; set; } = LibCommon.XMLExtension;
        /// <summary>
        /// Full load at startup. Both XML files are rewritten even when GetCabinetFiles reports a
        /// count mismatch, so the disk always matches the index just built. The end timing is
        /// logged only on success, and the return value is GetCabinetFiles' result.
        /// </summary>
        public static bool LoadFileConfig()
        {
            LogHelper.WriteLog("箱体库加载耗时.Star", "", ErrLevel.Info);
            var s = Stopwatch.StartNew();
            // Must come first: the scanners compare file paths against the configured XML paths,
            // and the path helpers need _suffix.
            InitFilePath();
            bool res = true;
           
            res = GetCabinetFiles();
            // UpdateOldXMLFile with no name matches no entries, so here it only rewrites _oldFiles
            // to the legacy XML without deleting any file.
            UpdateXMLFile();
            UpdateOldXMLFile();
            if (res == false)
                return res;
            LogHelper.WriteLog("箱体库加载耗时.End", s.ElapsedMilliseconds.ToString(), ErrLevel.Info);

            return true;
        }

        /// <summary>
        /// 家族立项页等处可能只会调用 <see cref="LoadFileConfigAddFileName"/>，
        /// 后台线程失败或提前 return 时可能留下空 LibList；此处在供模组台/组数查询前补全文件库。
        /// </summary>
        public static void EnsureModuleAndDataGroupEnriched()
        {
            try
            {
                // If the index was never loaded, or it loaded empty, it is refilled from the by-ID
                // XML alone, without a folder scan. If that reload fails, _cFileInfo keeps its
                // current value and enrichment runs over whatever list it holds.
                if (_cFileInfo == null
                    || _cFileInfo.LibList == null
                    || _cFileInfo.LibList.Count == 0)
                {
                    ReloadCabinetLibListFromXmlOnly();
                }
                // Fills module and data-group counts for each entry in the current list. The
                // null-conditional passes null when there is no index. Exceptions from the reload
                // or the enrichment are logged and not rethrown.
                CabinetModuleCountHelper.EnrichFromRcfgx2(_cFileInfo?.LibList, true);
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("CabinetLibProvider.EnsureModuleAndDataGroupEnriched", e);
            }
        }

        /// <summary>
        /// 仅从索引 XML 解析 <see cref="CabinetLibInfos"/> 并赋给 <see cref="CFileInfo"/>，
        /// 不执行扫描 .Copy 目录、不改源 rcfgx2。
        /// </summary>
        public static bool ReloadCabinetLibListFromXmlOnly()
        {
            try
            {
                LogHelper.WriteLog("CabinetLibProvider.ReloadCabinetLibListFromXmlOnly.Star", "", ErrLevel.Info);
                // Refreshes the configured XML path so the parse reads the same file that
                // UpdateXMLFile writes.
                InitFilePath();
                CabinetLibInfos parsed = new CabinetLibInfos();
                // Parses into a fresh object, so a failed load returns false and leaves the shared
                // index untouched.
                bool loaded = XmlOperation.LoadConfigFile(_xmlConfigByIdPath, ref parsed);
                if (!loaded)
                {
                    LogHelper.WriteLog("CabinetLibProvider.ReloadCabinetLibListFromXmlOnly", "loaded false", ErrLevel.Info);
                    return false;
                }
                // An XML with no entries becomes an explicit empty list, so later code can iterate
                // LibList without a null check.
                if (parsed == null || parsed.LibList == null || !parsed.LibList.Any())
                {
                    parsed = new CabinetLibInfos { LibList = new List<CabinetLibInfo>() };
                }
                // Same version string that GetCabinetFilesNew stamps, so both load paths give the
                // index the same header.
                parsed.LibVision = "V1.1.3.0";
                CabinetClientOrderNoHelper.EnrichFromRcfgx2(parsed.LibList, true);
                // The shared index is replaced in one assignment, only after parsing and
                // enrichment have finished.
                _cFileInfo = parsed;
                LogHelper.WriteLog("CabinetLibProvider.ReloadCabinetLibListFromXmlOnly end", "", ErrLevel.Info);
                return true;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "CabinetLibProvider.ReloadCabinetLibListFromXmlOnly", Content = e.ToString(), ErrLevel = ErrLevel.Error });
                return false;
            }
        }

        /// <summary>
        /// Background load variant. Unlike GetCabinetFiles, it rebuilds the by-ID index from the
        /// JSON files themselves through UpdateWithFileId, which deletes unreadable files. Legacy
        /// entries are appended without checking names. Any exception is logged, and the shared
        /// indexes keep whatever had been assigned before the failure.
        /// </summary>
        public static void LoadFileConfigAddFileName()
        {
            try
            {
                LogHelper.WriteLog("CabinetLibProvider.LoadFileConfigAddFileName start", "", ErrLevel.Info);
                List<string> filesNameOld = new List<string>();            
                CabinetLibInfos cabinetLibInfosOld = new CabinetLibInfos();
                // Legacy files are reparsed only when the legacy XML loaded. Otherwise the list
                // left by GetCabinetFilesOld, which is empty when the XML failed, is used as it
                // is.
                if (GetCabinetFilesOld(filesNameOld, ref cabinetLibInfosOld))
                {
                    UpdateOld(filesNameOld, ref cabinetLibInfosOld);
                }
                // Falls back to an empty legacy index, so UpdateOldXMLFile can always enumerate
                // _oldFiles.LibList.
                _oldFiles = cabinetLibInfosOld ?? new CabinetLibInfos() { LibList = new List<CabinetLibInfo>() };

                List<string> filesName = new List<string>();
                CabinetLibInfos cabinetLibInfos = new CabinetLibInfos();
                // Whatever this loads from the by-ID XML is thrown away by UpdateWithFileId, which
                // clears LibList and rebuilds it from filesName. Only the list of JSON files
                // collected here matters.
                GetCabinetFilesNew(filesName, ref cabinetLibInfos);//初次加载，不判断精度文件是否存在两个
                // UpdateWithFileId clears the list, so these legacy entries do not survive it. The
                // AddRange after that call is what leaves them in the final index.
                cabinetLibInfos.LibList.AddRange(cabinetLibInfosOld.LibList);
                UpdateWithFileId(filesName, ref cabinetLibInfos);
                cabinetLibInfos.LibList.AddRange(cabinetLibInfosOld.LibList);
                _cFileInfo = cabinetLibInfos;
                // Writes the rebuilt index to the by-ID XML, then rewrites the legacy XML
                // unchanged.
                UpdateXMLFile();
                UpdateOldXMLFile();
                LogHelper.WriteLog("CabinetLibProvider.LoadFileConfigAddFileName end", "", ErrLevel.Info);
            }
            catch(Exception e)
            {
                LogHelper.WriteLog(new MsgInfo 
                { 
                    Content = e.ToString(), Caption = "后台线程添加箱体文件报错" 
                });
            }
        }

        /// <summary>
        /// 获取所有箱体库文件
        /// </summary>
        /// <returns>true：获取成功， false：获取失败</returns>
        public static bool GetCabinetFiles()
        {
            // Builds the index from the XML files rather than from the JSON contents. The method
            // publishes _cFileInfo before its consistency check, so a false result still leaves
            // the merged index in place.
            LogHelper.WriteLog("CabinetLibProvider.GetCabinetFiles start", "", ErrLevel.Info);
            List<string> filesNameOld = new List<string>();
            
           
            CabinetLibInfos cabinetLibInfosOld = new CabinetLibInfos();
            // Legacy entries are reparsed from disk only when the legacy XML loaded; see UpdateOld
            // for which files are reparsed.
            if (GetCabinetFilesOld(filesNameOld, ref cabinetLibInfosOld))
            {
                UpdateOld(filesNameOld, ref cabinetLibInfosOld);
            }
            _oldFiles = cabinetLibInfosOld ?? new CabinetLibInfos() { LibList = new List<CabinetLibInfo>() };
            List<string> filesName = new List<string>();
            CabinetLibInfos cabinetLibInfos = new CabinetLibInfos();
            GetCabinetFilesNew(filesName, ref cabinetLibInfos);

            // A legacy entry is left out only when the by-ID index already has an entry with a
            // null FileID and the same CabinetName. Entries whose FileID is an empty string never
            // match, because the test is == null.
            foreach (var oldFile in cabinetLibInfosOld.LibList)
            {
                var find = cabinetLibInfos.LibList.Find(f => (f.FileID == null && f.CabinetName == oldFile.CabinetName));
                if (find == null)
                {
                    cabinetLibInfos.LibList.Add(oldFile);
                }
            }
            _cFileInfo = cabinetLibInfos;

            // Checks that each JSON file has one by-ID entry. Example: 5 JSON files, 5 by-ID
            // entries plus 3 legacy entries appended gives 8, and 8 − 3 = 5, so true. If one
            // legacy entry was left out by the merge, the list holds 7, 7 − 3 = 4 ≠ 5, and false
            // is returned.
            if (filesName.Count != cabinetLibInfos.LibList.Count - _oldFiles.LibList.Count)
            {
                LogHelper.WriteLog("CabinetLibProvider.GetCabinetFiles", "diff count", ErrLevel.Info);
                return false;
            }
            return true;
        }
        /// <summary>
        /// 获取所有箱体库文件
        /// </summary>
        /// <returns>true：获取成功， false：获取失败</returns>
        static bool GetCabinetFilesNew(List<string> filesName, ref CabinetLibInfos cabinetLibInfos)
        {
            // Scans the by-ID folder. It returns the XML parse result, which stays true when no
            // index XML is present, and collects every cabinet JSON path into filesName for the
            // caller.
            LogHelper.WriteLog("CabinetLibProvider.GetCabinetFilesNew start", "", ErrLevel.Info);
            bool res = true;
            // Top level only, so the per-ID storage subfolders are not scanned.
            string[] files = Directory.GetFiles(LibCommon.CabinetLibByIdPath, "*", SearchOption.TopDirectoryOnly);
                
            foreach (string file in files)
            {
                var suffix = Path.GetExtension(file);
                // Only the exact configured index path is parsed. Any other XML file in the folder
                // is ignored, and the string comparison is case-sensitive.
                if (suffix == _xmlSuffix && _xmlConfigByIdPath == file)
                {
                    res = XmlOperation.LoadConfigFile(_xmlConfigByIdPath, ref cabinetLibInfos);
                }
                else if (suffix == LibCommon.CabinetExtension)
                {
                    filesName.Add(file);
                }
            }
            // A missing or empty index becomes an explicit empty list before enrichment, so
            // EnrichFromRcfgx2 always receives a list.
            if ((cabinetLibInfos == null) || (cabinetLibInfos.LibList?.Any() != true))
            {
                cabinetLibInfos = new CabinetLibInfos() { LibList = new List<CabinetLibInfo>() };
            }
            cabinetLibInfos.LibVision = "V1.1.3.0";
            // 供家族配对预检 / GetModulesNum 等读取；磁盘上源 rcfgx2 保持不变。
            CabinetClientOrderNoHelper.EnrichFromRcfgx2(cabinetLibInfos.LibList, true);
            LogHelper.WriteLog("CabinetLibProvider.GetCabinetFilesNew end", $"{res}", ErrLevel.Info);

            return res;
        }


        /// <summary>
        /// Rebuilds cabinetLibInfos from the given JSON files and ignores whatever the list held
        /// before. Files that fail to load, parse to null, carry no CabinetConfigGuid or fail
        /// conversion are deleted from disk. When two files give the same FileID, the one processed
        /// later replaces the earlier entry.
        /// </summary>
        public static void UpdateWithFileId(List<string> filesName, ref CabinetLibInfos cabinetLibInfos)
        {
            if (cabinetLibInfos.LibList == null || !cabinetLibInfos.LibList.Any())
            {
                cabinetLibInfos.LibList = new List<CabinetLibInfo>();
            }

            List<string> tmpFiles = new List<string>();
            tmpFiles.AddRange(filesName);
            // From here on the list contains only entries built in this loop. The RemoveAll calls
            // in the failure branches can therefore only drop entries added earlier in this same
            // call.
            cabinetLibInfos.LibList.Clear();
            foreach (var file in tmpFiles)
            {
                string fileName = Path.GetFileNameWithoutExtension(file);
                ReceiverCard info = null;
                // An unreadable file is deleted, not just skipped, and any entry already added
                // under its file name is dropped.
                if (!JsonFileOperation.LoadConfigFile(file, ref info))
                {
                    cabinetLibInfos.LibList.RemoveAll(r => r.FileID == fileName);
                    File.Delete(file);
                    continue;
                }

                if (info == null)
                {
                    LogHelper.WriteLog("CabinetLibProvider.Update", "ErrorFile Delete" + file + " " + File.Exists(file).ToString(), ErrLevel.Debug);
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                    cabinetLibInfos.LibList.RemoveAll(r => r.FileID == fileName);
                    continue;
                }

                // The FileID is derived from CabinetConfigGuid, so a file without one is deleted
                // rather than indexed under an empty ID.
                if (info.CabinetConfigGuid?.Any() != true)
                {
                    LogHelper.WriteLog("CabinetLibProvider.Update", "ErrorFile no FileID" + file + " " + File.Exists(file).ToString(), ErrLevel.Debug);
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                    cabinetLibInfos.LibList.RemoveAll(r => r.FileID == fileName);
                    continue;
                }
                CabinetLibInfo cabinet = FileConvert.CabFileToCabinetLibInfo(info, false);//caFileInfo反序列化时已经修改jx索引，不需要重新读取json

                // A missing FolderId is only logged; the file is still indexed.
                if (string.IsNullOrEmpty(cabinet.FolderId))
                {
                    LogHelper.WriteLog(new MsgInfo { Content = $"保存的文件的folderid{file}" });
                }
                // Fills ReceiveCardType, version fields, counts and FileID from the card. It reads
                // the program ini path stored in the card.
                UpdateReceiveCardType(cabinet, info);
                if (cabinet == null)
                {
                    bool f = File.Exists(file);
                    LogHelper.WriteLog("CabinetLibProvider.Update", "ErrorFile Delete" + file + " " + f.ToString(), ErrLevel.Debug);
                    LogHelper.WriteLog("CabinetLibProvider.Update", JsonFileOperation.GetJsonFile(file), ErrLevel.Debug);
                    if (f)
                    {
                        File.Delete(file);
                    }
                    cabinetLibInfos.LibList.RemoveAll(r => r.FileID == fileName);
                    continue;
                }
                // Entries with an empty FileID are never treated as duplicates. For a non-empty
                // FileID, the order returned by Directory.GetFiles decides which file's entry
                // survives.
                var findCabinet = cabinetLibInfos.LibList.FirstOrDefault(f => !string.IsNullOrEmpty(f.FileID) && f.FileID == cabinet.FileID);
                if (findCabinet != null)
                {
                    LogHelper.WriteLog("CabinetLibProvider.Update", "SameFile Delete" + file, ErrLevel.Debug);
                    cabinetLibInfos.LibList.Remove(findCabinet);
                }

                cabinetLibInfos.LibList.Add(cabinet);
            }
        }

        /// <summary>
        /// Legacy counterpart of GetCabinetFilesNew for the name-keyed folder. Directory.GetFiles
        /// without options scans the top level only. This scan neither stamps a version nor
        /// enriches entries.
        /// </summary>
        static bool GetCabinetFilesOld(List<string> filesName,ref CabinetLibInfos cabinetLibInfos)
        {
            LogHelper.WriteLog("CabinetLibProvider.GetCabinetFilesNew GetCabinetFilesOld", "", ErrLevel.Info);
            bool res = true;
            string[] files = Directory.GetFiles(LibCommon.DefaultCabinetLibpath);
            foreach (string file in files)
            {
                var suffix = Path.GetExtension(file);
                // As in the by-ID scan, the index XML is parsed only when its path equals the
                // configured legacy path exactly.
                if (suffix == _xmlSuffix && _xmlConfigPath == file)
                {
                    res = XmlOperation.LoadConfigFile(_xmlConfigPath, ref cabinetLibInfos);
                }
                else if (suffix == LibCommon.CabinetExtension)
                {
                    filesName.Add(file);
                }
            }
            if ((cabinetLibInfos == null) || (cabinetLibInfos.LibList?.Any() != true))
            {
                cabinetLibInfos = new CabinetLibInfos() { LibList = new List<CabinetLibInfo>() };
            }

            LogHelper.WriteLog("CabinetLibProvider.GetCabinetFilesNew GetCabinetFilesOld end", $"{res}", ErrLevel.Info);
            return res;
        }

        /// <summary>
        /// Reconciles the legacy index with the legacy files and parses as few files as it can. In
        /// all cases it ends by deduplicating on FileID, except when there is nothing to parse.
        /// </summary>
        public static bool UpdateOld(List<string> filesName, ref CabinetLibInfos cabinetLibInfos)
        {
            if (cabinetLibInfos.LibList == null || !cabinetLibInfos.LibList.Any())
            {
                cabinetLibInfos.LibList = new List<CabinetLibInfo>();
            }

            List<string> tmpFiles = new List<string>();
            //不相等想解析新的字段,相等比较没有解析新的字段的并添加.
            if (filesName.Count != cabinetLibInfos.LibList.Count)
            {
                tmpFiles.AddRange(filesName);
                cabinetLibInfos.LibList.Clear();
            }
            else
            {
                // Counts match: only files with no entry of the same CabinetName are parsed, plus
                // entries still missing ReceiveCardType, whose path is rebuilt from the name.
                // Example: files A, B, C and entries A, B, D with B lacking the type → C, then B.
                var libList = cabinetLibInfos.LibList;
                var list = libList.Where(w => string.IsNullOrEmpty(w.ReceiveCardType)).Select(s => Path.Combine(LibCommon.DefaultCabinetLibpath, s.CabinetName + LibCommon.CabinetExtension)).ToList();
                tmpFiles = filesName.Where(w => !libList.Exists(e => Path.GetFileNameWithoutExtension(w) == e.CabinetName)).ToList();
                // Skips a rebuilt path already queued. The comparison is exact text, so it only
                // works when the rebuilt path matches the scanned path character for character.
                tmpFiles.AddRange(list.Where(w => !tmpFiles.Exists(e => e == w)));
            }
            // Nothing to parse: return before the dedup step, so the XML list is kept exactly as
            // loaded.
            if (tmpFiles?.Any() != true)
            {
                return true;
            }                
            foreach (var tmpFile in tmpFiles)
            {
                ReceiverCard info = null;
                // Here a load failure leaves the file on disk, unlike UpdateWithFileId, which
                // deletes it.
                if (!JsonFileOperation.LoadConfigFile(tmpFile, ref info))
                {
                    continue;
                }

                if (info == null)
                {
                    LogHelper.WriteLog("CabinetLibProvider.UpdateOld", "ErrorFile Delete" + tmpFile, ErrLevel.Debug);
                    File.Delete(tmpFile);
                    continue;
                }
                CabinetLibInfo cabinet = FileConvert.CabFileToCabinetLibInfo(info, false);
                if (cabinet == null)
                {
                    LogHelper.WriteLog("CabinetLibProvider.UpdateOld", "ErrorFile Delete" + tmpFile, ErrLevel.Debug);
                    LogHelper.WriteLog("CabinetLibProvider.UpdateOld", JsonFileOperation.GetJsonFile(tmpFile), ErrLevel.Debug);
                    File.Delete(tmpFile);
                    continue;
                }

                // An entry is replaced only when both FileIDs are non-empty and equal, so legacy
                // entries without an ID pile up until the dedup below.
                var findCabinet = cabinetLibInfos.LibList.FirstOrDefault(f => !string.IsNullOrEmpty(f.FileID) && !string.IsNullOrEmpty(cabinet.FileID) && f.FileID == cabinet.FileID);
                if (findCabinet != null)
                {
                    LogHelper.WriteLog("CabinetLibProvider.UpdateOld", "SameFile Delete" + tmpFile, ErrLevel.Debug);
                    cabinetLibInfos.LibList.Remove(findCabinet);
                }
                cabinetLibInfos.LibList.Add(cabinet);
            }
            //去重
            cabinetLibInfos.LibList = cabinetLibInfos.LibList.GroupBy(d => d.FileID ?? string.Empty).Select(g => g.First()).ToList();
            return true;
        }
        /// <summary>
        /// 初始化路径
        /// </summary>
        public static void InitFilePath()
        {
            // Reads the configured XML paths and name from LibFileConfig and sets _suffix. Call it
            // before any path helper or scanner.
            _xmlConfigPath = LibFileConfig.GetInstance().GetFileConfig().CabinetXMLConfig;
            _xmlConfigByIdPath = LibFileConfig.GetInstance().GetFileConfig().CabinetByIdXMLConfig;
            _xmlName = LibFileConfig.GetInstance().GetFileConfig().CabinetXMLName;
            _suffix = LibCommon.CabinetExtension;
        }

        /// <summary>
        /// 更新所有箱体库文件
        /// </summary>
        /// <returns>true：获取成功， false：获取失败</returns>
        public static bool Update(List<string> filesName)
        {
            // Merges parsed files into the live index without writing any XML; persisting needs a
            // later UpdateXMLFile. The method returns true even when every file was skipped.
            if (_cFileInfo.LibList == null)
            {
                _cFileInfo.LibList = new List<CabinetLibInfo>();
            }

            foreach (var tmpFile in filesName)
            {
                ReceiverCard info = null;
                // A file that cannot be loaded is skipped and stays on disk.
                if (!JsonFileOperation.LoadConfigFile(tmpFile, ref info))
                {
                    continue;
                }

                if (info == null)
                {
                    LogHelper.WriteLog("CabinetLibProvider.Update", "ErrorFile Delete" + tmpFile, ErrLevel.Debug);
                    File.Delete(tmpFile);
                    continue;
                }
                CabinetLibInfo cabinet = FileConvert.CabFileToCabinetLibInfo(info, false);
                if (cabinet == null)
                {
                    LogHelper.WriteLog("CabinetLibProvider.Update", "ErrorFile Delete" + tmpFile, ErrLevel.Debug);
                    LogHelper.WriteLog("CabinetLibProvider.Update", JsonFileOperation.GetJsonFile(tmpFile), ErrLevel.Debug);
                    File.Delete(tmpFile);
                    continue;
                }

                // When an entry with the same non-empty FileID exists, the file just parsed is
                // logged, deleted from disk and the older index entry is removed; the new entry is
                // then added either way.
                var findCabinet = _cFileInfo.LibList.FirstOrDefault(f => !string.IsNullOrEmpty(f.FileID) && !string.IsNullOrEmpty(cabinet.FileID) && f.FileID == cabinet.FileID);
                if (findCabinet != null)
                {
                    LogHelper.WriteLog("CabinetLibProvider.Update", "SameFile Delete" + tmpFile, ErrLevel.Debug);
                    LogHelper.WriteLog("CabinetLibProvider.Update", JsonFileOperation.GetJsonFile(tmpFile), ErrLevel.Debug);
                    File.Delete(tmpFile);
                    _cFileInfo.LibList.Remove(findCabinet);
                }

                _cFileInfo.LibList.Add(cabinet);
            }
            bool res = true;
            return res;
        }

        /// <summary>
        /// 删除箱体库
        /// </summary>
        /// <param name="filesName">名称列表</param>
        /// <returns>true：删除成功， false：删除失败</returns>
        public static bool DeleteLib(List<string> filesName)
        {
            bool res = true;
            // Without a loaded index nothing on disk is touched and false is returned.
            if (_cFileInfo.LibList == null)
            {
                return false;
            }
            else//删除文件
            {
                // The file deletions for each name run in their own try block, so a failing delete
                // is logged and the index entry is still removed below.
                foreach (var file in filesName)
                {
                    try
                    {
                        LogHelper.WriteLog(new MsgInfo
                        {
                            Caption = "CabinetLibProvider.DeleteLib",
                            Content = "file delete" + file,
                            ErrLevel = ErrLevel.Info
                        });
                        File.Delete(GetFullFileName(file));
                        // Matches the by-ID JSON and any sidecar sharing its stem, such as bin or
                        // pix files, but not names where the ID is followed by another character
                        // before the dot.
                        string[] files = Directory.GetFiles(LibCommon.CabinetLibByIdPath, file + ".*", SearchOption.TopDirectoryOnly);
                        foreach (string file1 in files)
                        {
                            File.Delete(file1);
                        }
                        files = Directory.GetFiles(LibCommon.DefaultCabinetLibpath, file + "file.*", SearchOption.TopDirectoryOnly);
                        foreach (string file1 in files)
                        {
                            File.Delete(file1);
                        }
                        // 4 层结构：同名子目录也删除
                        string folder = LibCommon.GetCabinetStorageDirectoryForId(file);
                        // Removes the per-ID storage directory and everything under it.
                        if (Directory.Exists(folder))
                        {
                            Directory.Delete(folder, true);
                        }
                    }
                    catch (Exception e)
                    {
                        LogHelper.WriteLog("CabinetLibProvider.DeleteLib", e.ToString() + Environment.NewLine + file);
                    }

                    // && binds tighter than ||, so this matches an entry with a non-empty FileID
                    // equal to the name, or an ID-less entry whose CabinetName equals the name.
                    var findFile = _cFileInfo.LibList.FirstOrDefault(c => !string.IsNullOrEmpty(c.FileID) && c.FileID == file || string.IsNullOrEmpty(c.FileID) && file == c.CabinetName);
                    if (findFile != null)
                    {
                        _cFileInfo.LibList.Remove(findFile);
                        // Both XMLs are rewritten for each removed entry. UpdateOldXMLFile with
                        // the name also deletes legacy files of that name and drops its legacy
                        // entry.
                        UpdateXMLFile();
                        UpdateOldXMLFile(findFile.CabinetName);
                    }
                    else
                    {
                        // A name not found in the index makes the overall result false, but the
                        // remaining names are still processed.
                        res = false;
                    }
                }
                return res;
            }
        }

        /// <summary>
        /// 批量保存箱体文件到箱体库
        /// </summary>
        /// <param name="cabinets">箱体文件</param>
        /// <returns>true：保存成功， false：失败</returns>
        /// <remarks>处理不了同名情况</remarks>
        public static List<string> ImportCabinetFiles(List<Tuple<string, byte[],byte[]>> dicSameName, bool overWriteOrSaveAs , string folderid = "")
        {
            // Imports serialized cards and returns the names (Item1) that failed; Item2 holds the
            // JSON bytes, and Item3 is not read here. Each card gets the folder ID, the driver
            // remap and an ID if it has none. It is then saved through SaveData2Lib, either
            // overwriting under its own ID or saved as a copy under a fresh ID.
            List<string> listImportFailed = new List<string>();
            // Reset for this batch; SaveData2Lib appends each saved card to it. listname is not
            // reset here, so it grows across calls.
            listReceiverCard = new List<Tuple<string, ReceiverCard>>();
            foreach (var item in dicSameName)
            {
                bool success = false;
                string name = item.Item1;
                var dataFile = item.Item2;
                try
                {
                    ReceiverCard ReceiverCard = null;
                    GetCabinetObject(dataFile, ref ReceiverCard);
                    // The given folder ID overwrites both JSON locations. With the default empty
                    // string, any folder ID carried by the file is cleared.
                    ReceiverCard.ConstData.FactoryInfo.FolderId = folderid;//给加工信息赋值folderid
                    ReceiverCard.ConstData.CabinetConstructionInfo.FilePropertySet.FolderId = folderid;//给兼容路径赋值folderid
                    if (ReceiverCard  == null)
                    {
                        listImportFailed.Add(item.Item1);
                        continue;
                    }

                    // When the chip type is DM13A_BA112 and the driver variant is HX130, the
                    // variant is switched to NX130 on the cabinet and on every module, so both
                    // stay consistent.
                    if (ReceiverCard.ConstData.CabinetConstructionInfo.ModuleDriverChipType == (int)ChipCommon.Public.EnumModuleDriverChipType.DM13A_BA112 && ReceiverCard.ConstData.CabinetConstructionInfo.ModuleDriverTypePro == (byte)ChipCommon.Public.EnumModuleDriverChipTypePro.HX130)
                    {
                        ReceiverCard.ConstData.CabinetConstructionInfo.ModuleDriverTypePro = (byte)ChipCommon.Public.EnumModuleDriverChipTypePro.NX130;
                        foreach (var module in ReceiverCard.ConstData.CabinetConstructionInfo.ModuleInfos)
                        {
                            module.DriverTypePro = (byte)ChipCommon.Public.EnumModuleDriverChipTypePro.NX130;
                        }
                    }

                    // A card without a CabinetConfigGuid gets one before saving, since the library
                    // file name and FileID derive from it.
                    if (ReceiverCard.CabinetConfigGuid == null || !ReceiverCard.CabinetConfigGuid.Any())
                    {
                        FileIdHelper.SetCabinetFileId(ref ReceiverCard);
                    }

                    // CabinetSolutionTypeId is kept only if the card was already flagged
                    // IsIrRegularNew and is zeroed otherwise; the flag is then set to true, the
                    // current mode's value in this branch.
                    if(ConstValue.Instance.IsIrRegularCabinet ) //当前操作的是5G箱体的情况下, 把正规化箱体打上新的标签
                    {
                        ReceiverCard.NcpSpace.CabinetSolutionTypeId = ReceiverCard.Scanboard02Info.IsIrRegularNew ? ReceiverCard.NcpSpace.CabinetSolutionTypeId : (ushort)0;
                        ReceiverCard.Scanboard02Info.IsIrRegularNew = ConstValue.Instance.IsIrRegularCabinet;
                        // Overwrite keeps the card's ID and passes regenerate false, so SaveLib
                        // writes under the existing ID and replaces the matching index entry.
                        if (overWriteOrSaveAs)
                        {
                            success = SaveData2Lib(ReceiverCard, overWriteOrSaveAs,regenerateFileIdAfterSave: false);
                            if (!success)
                            {
                                listImportFailed.Add(item.Item1);
                            }
                        }
                        else// 保存处理导入文件
                        {
                            // Save-as gives the card a fresh ID first. overWrite stays false, so
                            // SaveLib refuses if a JSON already exists under that ID, and the
                            // regenerate flag has no effect because SaveLib applies it only when
                            // overwriting.
                            ReceiverCard.CabinetConfigGuid = FileIdHelper.GenerateFileIDBytes();
                            success = SaveData2Lib(ReceiverCard, regenerateFileIdAfterSave: true);
                            if (!success)
                            {
                                listImportFailed.Add(item.Item1);
                            }
                        }
                    }
                    else
                    {
                        // Same save steps as the branch above, without touching
                        // CabinetSolutionTypeId or the regular-cabinet flag.
                        if (overWriteOrSaveAs)
                        {
                            success = SaveData2Lib(ReceiverCard, overWriteOrSaveAs, regenerateFileIdAfterSave: false);
                            if (!success)
                            {
                                listImportFailed.Add(item.Item1);
                            }
                        }
                        else// 保存处理导入文件
                        {
                            ReceiverCard.CabinetConfigGuid = FileIdHelper.GenerateFileIDBytes();
                            success = SaveData2Lib(ReceiverCard, regenerateFileIdAfterSave: true);
                            if (!success)
                            {
                                listImportFailed.Add(item.Item1);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // An exception is logged, and the item's name is not added to the returned
                    // failure list.
                    LogHelper.WriteLog("CabinetLibProvider.ImportCabinetFiles", e);
                }
            }
            return listImportFailed;
        }

        /// <summary>
        /// Same flow as the byte-array overload, for cards that are already deserialized. The cards
        /// are changed in place, so callers see the new folder ID, driver remap and ID. A null card
        /// is reported as failed without further work.
        /// </summary>
        public static List<string> ImportCabinetFiles(List<Tuple<string, ReceiverCard, byte[]>> dicSameName, bool overWriteOrSaveAs, string folderid = "")
        {
            listReceiverCard = new List<Tuple<string, ReceiverCard>>();
            List<string> listImportFailed = new List<string>();
            foreach (var item in dicSameName)
            {
                if (item.Item2 == null)
                {
                    listImportFailed.Add(item.Item1);
                    continue;
                }
                bool success = false;
                ReceiverCard dataFile = item.Item2;
                try
                {
                    ReceiverCard ReceiverCard = dataFile;
                    ReceiverCard.ConstData.FactoryInfo.FolderId = folderid;//给加工信息赋值folderid
                    ReceiverCard.ConstData.CabinetConstructionInfo.FilePropertySet.FolderId = folderid;//给兼容路径赋值folderid
                    if (ReceiverCard.ConstData.CabinetConstructionInfo.ModuleDriverChipType == (int)ChipCommon.Public.EnumModuleDriverChipType.DM13A_BA112 && ReceiverCard.ConstData.CabinetConstructionInfo.ModuleDriverTypePro == (byte)ChipCommon.Public.EnumModuleDriverChipTypePro.HX130)
                    {
                        ReceiverCard.ConstData.CabinetConstructionInfo.ModuleDriverTypePro = (byte)ChipCommon.Public.EnumModuleDriverChipTypePro.NX130;
                        foreach (var module in ReceiverCard.ConstData.CabinetConstructionInfo.ModuleInfos)
                        {
                            module.DriverTypePro = (byte)ChipCommon.Public.EnumModuleDriverChipTypePro.NX130;
                        }
                    }
                    if (ReceiverCard.CabinetConfigGuid == null || !ReceiverCard.CabinetConfigGuid.Any())
                    {
                        FileIdHelper.SetCabinetFileId(ref ReceiverCard);
                    }

                    if (ConstValue.Instance.IsIrRegularCabinet) //当前操作的是5G箱体的情况下, 把正规化箱体打上新的标签
                    {
                        ReceiverCard.NcpSpace.CabinetSolutionTypeId = ReceiverCard.Scanboard02Info.IsIrRegularNew ? ReceiverCard.NcpSpace.CabinetSolutionTypeId : (ushort)0;
                        ReceiverCard.Scanboard02Info.IsIrRegularNew = ConstValue.Instance.IsIrRegularCabinet;
                        if (overWriteOrSaveAs)
                        {
                            success = SaveData2Lib(ReceiverCard, overWriteOrSaveAs, regenerateFileIdAfterSave: false);
                            if (!success)
                            {
                                listImportFailed.Add(item.Item1);
                            }
                        }
                        else// 保存处理导入文件
                        {
                            ReceiverCard.CabinetConfigGuid = FileIdHelper.GenerateFileIDBytes();
                            success = SaveData2Lib(ReceiverCard, regenerateFileIdAfterSave: true);
                            if (!success)
                            {
                                listImportFailed.Add(item.Item1);
                            }
                        }
                    }
                    else
                    {
                        if (overWriteOrSaveAs)
                        {
                            success = SaveData2Lib(ReceiverCard, overWriteOrSaveAs,regenerateFileIdAfterSave:false);
                            if (!success)
                            {
                                listImportFailed.Add(item.Item1);
                            }
                        }
                        else// 保存处理导入文件
                        {
                            ReceiverCard.CabinetConfigGuid = FileIdHelper.GenerateFileIDBytes();
                            success = SaveData2Lib(ReceiverCard,regenerateFileIdAfterSave:true);
                            if (!success)
                            {
                                listImportFailed.Add(item.Item1);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    LogHelper.WriteLog("CabinetLibProvider.ImportCabinetFiles", e);
                }
            }
            return listImportFailed;
        }
        public static void SetCabFileState(ReceiverCard ReceiverCard, out string res)
        {
            // The card is marked as containing image-quality mode only when its construction data
            // is present and HaveImagequalityInfo finds the image-quality data incomplete. In
            // every other case res is null and the card is not changed.
            if (ReceiverCard != null && ReceiverCard?.ConstData != null && ReceiverCard.ConstData.CabinetConstructionInfo != null &&
                ReceiverCard.ConstData.CabinetConstructionInfo.FilePropertySet != null && !HaveImagequalityInfo(ReceiverCard))
            {
                ReceiverCard.ConstData.CabinetConstructionInfo.FilePropertySet.NewState = NcfPackageUtils.CabinetFileStatusNew.isContainsMode;
                res = CabinetPropertySet.SateInfoAll.isContainsMode.Description();
            }
            else
            {
                res = null;
            }
        }

        /// <summary>
        /// Case-insensitive lookup across both model lists. The combined list is rebuilt on every
        /// call.
        /// </summary>
        public static bool NeedImagequality(string cardName)
        {        
            List<string> cardlist = new List<string>(_cardsWhichNeedImagequality);
            cardlist.AddRange(_5Gcards);
            bool res = cardlist.Any(s => s.Equals(cardName, StringComparison.OrdinalIgnoreCase));
            return res;
        }

        public static bool IsSupportImagequality(Program program)
        {
            // Needs at least 64 function bytes. Support means bit 0x08 of byte 5 or bit 0x01 of
            // byte 6 is set. Example: byte 5 = 0x0C → 0x0C & 0x08 = 0x08 > 0 → true.
            if (program == null || program.IniInfo == null || program.IniInfo.FunctionBytes == null || program.IniInfo.FunctionBytes.Length < 64)
            {
                return false;
            }
            return (program.IniInfo.FunctionBytes[5] & 0x08) > 0 || (program.IniInfo.FunctionBytes[6] & 0x01) > 0;
        }

        /// <summary>
        /// Case-insensitive lookup in _5Gcards only.
        /// </summary>
        public static bool NeedTempCorr(string cardName)
        {
            List<string> cardlist = new List<string>();
            cardlist.AddRange(_5Gcards);
            bool res = cardlist.Any(s => s.Equals(cardName, StringComparison.OrdinalIgnoreCase));
            return res;
        }

        /// <summary>
        /// Returns true, meaning nothing is missing, when the card model does not need image
        /// quality or its program does not support it. Otherwise every ChipListImageQuality entry
        /// needs a non-null value and a key that resolves to a CollectModelParent with IsComplete
        /// true. An empty collection gives true.
        /// </summary>
        static bool HaveImagequalityInfo(ReceiverCard card)
        {
            bool res = true;
            string cardName = card.Program.FileModel;
            if (!NeedImagequality(cardName) || !IsSupportImagequality(card.Program))
            {
                return true;
            }
                
            foreach (var test in card.ChipListImageQuality)
            {
                CollectModelParent test1 = null;
                if (test.Value == null)
                {
                    res = false;
                    break;
                }

                Type t = test.Key.GetType();
                // Exact type check: a key of a derived type, or of any other type, goes through a
                // JSON round trip of Key.ToString() instead of a cast.
                if (t == typeof(CollectModelParent))
                {
                    test1 = test.Key as CollectModelParent;
                }
                else
                {
                    test1 = Commom.Helper.JsonHelper.FromJson<CollectModelParent>(test.Key.ToString());
                }
                if (test1 == null)
                {
                    res = false;
                    break;
                }
                if (!(test1.IsComplete.HasValue && test1.IsComplete.Value))
                {
                    res = false;
                    break;
                }
            }
            return res;
        }
        /// <summary>
        /// NCP 发布保存后匹配箱体库：
        /// XML 的 FileID 设为 savedOnDiskId；以 persistFileId 命名的主文件 / bin / 报告文档 / pix 及子目录则归并迁移到
        /// <see cref="LibCommon.CabinetLibByIdPath"/> 与 <see cref="LibCommon.GetCabinetStorageDirectoryForId(string)"/> 中 savedOnDiskId 名下。
        /// </summary>
        private static bool TryNormalizeCabinetLibByIdForNcpPublish(
            string savedOnDiskId,
            string persistFileId,
            ReceiverCard card,
            CabinetLibInfo cabinetLibInfo)
        {
            // With any input missing there is nothing to move, and true is returned so the caller
            // treats the save as done.
            if (string.IsNullOrWhiteSpace(savedOnDiskId) || string.IsNullOrWhiteSpace(persistFileId) || card == null
                || cabinetLibInfo == null)
            {
                return true;
            }

            // The files currently live under persistFileId (the source); everything is moved under
            // savedOnDiskId (the target), and the index entry takes the target ID at once, before
            // any move.
            string canonId = persistFileId;
            string placeholderId = savedOnDiskId;

            cabinetLibInfo.FileID = placeholderId;

            // The report name is renamed only when its stem equals the source ID, ignoring case.
            // Example: "abc.pdf" with source "ABC" → target ID + ".pdf"; any other name is left
            // alone.
            if (!string.IsNullOrEmpty(card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName))
            {
                string originalName = card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName;
                string documentExtension = Path.GetExtension(originalName);
                string docStem = Path.GetFileNameWithoutExtension(originalName);
                if (string.Equals(docStem, canonId, StringComparison.OrdinalIgnoreCase))
                {
                    card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName = placeholderId + documentExtension;
                }
            }

            string srcJson = GetFullFileNameByCabinetId(canonId);
            string dstJson = GetFullFileNameByCabinetId(placeholderId);

            try
            {
                // Different paths: the target JSON is replaced by moving the source, or by writing
                // the card when no source file exists. Same path: the card is just written. A
                // failure here returns false before any sidecar is touched.
                if (!string.Equals(Path.GetFullPath(srcJson), Path.GetFullPath(dstJson), StringComparison.OrdinalIgnoreCase))
                {
                    if (File.Exists(dstJson))
                    {
                        File.Delete(dstJson);
                    }

                    if (File.Exists(srcJson))
                    {
                        File.Move(srcJson, dstJson);
                    }
                    else if (!JsonFileOperation.SaveConfigFile(dstJson, card))
                    {
                        return false;
                    }
                }
                else if (!JsonFileOperation.SaveConfigFile(dstJson, card))
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.TryNormalizeCabinetLibByIdForNcpPublish",
                    Content = $"主文件归并失败 source={srcJson}, target={dstJson}：{ex}",
                    ErrLevel = ErrLevel.Debug
                });
                return false;
            }

            // Bin and pix sidecars are moved to the target name, replacing an existing target. A
            // missing source is skipped, and a failed move is logged without stopping the method.
            foreach (string sidecarExt in new[] { LibCommon.BinExtension, LibCommon.PixExtension })
            {
                string sidecarSrc = Path.Combine(LibCommon.CabinetLibByIdPath, canonId + sidecarExt);
                string sidecarDst = Path.Combine(LibCommon.CabinetLibByIdPath, placeholderId + sidecarExt);
                if (!File.Exists(sidecarSrc) || string.Equals(sidecarSrc, sidecarDst, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                try
                {
                    if (File.Exists(sidecarDst))
                    {
                        File.Delete(sidecarDst);
                    }

                    File.Move(sidecarSrc, sidecarDst);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "CabinetLibProvider.TryNormalizeCabinetLibByIdForNcpPublish",
                        Content = $"迁移侧车文件失败 {sidecarSrc}->{sidecarDst}：{ex}",
                        ErrLevel = ErrLevel.Error
                    });
                }
            }

            // 其它与源 ID 对齐的根目录文件（图片 pix、资料文档、历史侧差等），统一重命名为目标 ID
            try
            {
                // Moves any other top-level file named source.anything to the target stem. The
                // index XML and cabinet JSON files are skipped, because the JSON was handled
                // above.
                foreach (string candidate in Directory.GetFiles(
                    LibCommon.CabinetLibByIdPath,
                    canonId + ".*",
                    SearchOption.TopDirectoryOnly))
                {
                    string name = Path.GetFileName(candidate);
                    if (string.Equals(name, LibCommon.DefaultCabinetLibFile, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    if (name.EndsWith(LibCommon.CabinetExtension, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    string destination = Path.Combine(LibCommon.CabinetLibByIdPath, placeholderId + Path.GetExtension(candidate));
                    if (string.Equals(name, Path.GetFileName(destination), StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    if (File.Exists(destination))
                    {
                        File.Delete(destination);
                    }

                    File.Move(candidate, destination);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.TryNormalizeCabinetLibByIdForNcpPublish",
                    Content = $"迁移其它根目录文件失败 sourceId={canonId}：{ex}",
                    ErrLevel = ErrLevel.Error
                });
            }

            string oldDirectory = LibCommon.GetCabinetStorageDirectoryForId(canonId);
            string newDirectory = LibCommon.GetCabinetStorageDirectoryForId(placeholderId);
            try
            {
                // The old directory is moved whole when the target directory does not exist yet.
                if (Directory.Exists(oldDirectory))
                {
                    if (!Directory.Exists(newDirectory))
                    {
                        Directory.Move(oldDirectory, newDirectory);
                    }
                    else if (!string.Equals(Path.GetFullPath(oldDirectory), Path.GetFullPath(newDirectory), StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (string filePath in Directory.GetFiles(oldDirectory, "*", SearchOption.TopDirectoryOnly))
                        {
                            string destinationPath = Path.Combine(newDirectory, Path.GetFileName(filePath));
                            if (File.Exists(destinationPath))
                            {
                                File.Delete(destinationPath);
                            }

                            File.Move(filePath, destinationPath);
                        }

                        try
                        {
                            if (Directory.GetFiles(oldDirectory, "*", SearchOption.AllDirectories).Length == 0
                                && Directory.GetDirectories(oldDirectory).Length == 0)
                            {
                                Directory.Delete(oldDirectory, false);
                            }
                        }
                        catch (Exception deleteEx)
                        {
                            LogHelper.WriteLog("CabinetLibProvider.TryNormalizeCabinetLibByIdForNcpPublish", deleteEx);
                        }
                    }
                }
                else
                {
                    // No source directory: calls EnsureEmptyCabinetFolderById for the target,
                    // which also runs when syncing the directories throws.
                    LibCommon.EnsureEmptyCabinetFolderById(placeholderId);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.TryNormalizeCabinetLibByIdForNcpPublish",
                    Content = $"同步占位文件夹失败 source={oldDirectory} target={newDirectory}：{ex}",
                    ErrLevel = ErrLevel.Error
                });
                LibCommon.EnsureEmptyCabinetFolderById(placeholderId);
            }

            // 目录内以源 ID 为前缀的文件重命名为目标 ID
            try
            {
                // Inside the target directory, files whose names start with the source ID are
                // renamed to the target prefix. Example: source "S", "S_front.png" → target ID +
                // "_front.png". If that name already exists, the source-named file is deleted
                // instead.
                if (Directory.Exists(newDirectory))
                {
                    foreach (string file in Directory.GetFiles(newDirectory, "*", SearchOption.AllDirectories))
                    {
                        string fileName = Path.GetFileName(file);
                        if (!fileName.StartsWith(canonId, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        string suffix = fileName.Substring(canonId.Length);
                        string dir = Path.GetDirectoryName(file);
                        string newName = Path.Combine(dir, placeholderId + suffix);
                        if (string.Equals(file, newName, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        if (File.Exists(newName))
                        {
                            File.Delete(file);
                        }
                        else
                        {
                            File.Move(file, newName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.TryNormalizeCabinetLibByIdForNcpPublish",
                    Content = $"重命名目录内旧ID文件失败 sourceId={canonId}, targetId={placeholderId}：{ex}",
                    ErrLevel = ErrLevel.Error
                });
            }

            // 若目录内仍有多个 .bin（如旧回滚文件），只保留基于 placeholderId 的那一个，其余删除
            try
            {
                // Keeps only targetID.bin at the top of the target directory; every other .bin
                // there is deleted.
                if (Directory.Exists(newDirectory))
                {
                    string placeholderBin = Path.Combine(newDirectory, placeholderId + LibCommon.BinExtension);
                    foreach (string binFile in Directory.GetFiles(newDirectory, "*" + LibCommon.BinExtension, SearchOption.TopDirectoryOnly))
                    {
                        if (string.Equals(binFile, placeholderBin, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        File.Delete(binFile);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.TryNormalizeCabinetLibByIdForNcpPublish",
                    Content = $"清理多余 bin 失败 targetId={placeholderId}：{ex}",
                    ErrLevel = ErrLevel.Error
                });
            }

            // The JSON is written again so that the report name changed above is saved to disk.
            if (!JsonFileOperation.SaveConfigFile(dstJson, card))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 在主文件落库后，把「当前写盘所用的占位 ID」迁移为 <see cref="FileIdHelper.ToHexStrFromByte"/> 生成的十六进制 ID，
        /// 再与 XML 索引同步，并迁移旧 ID 下的 bin、pix 等文件，整理到 <see cref="LibCommon.GetCabinetStorageDirectoryForId(string)"/>。
        /// </summary>
        /// <param name="oldFileId">保存到磁盘时使用的占位 ID</param>
        /// <param name="card">已由调用方写入主文件（使用旧 ID 写盘成功）的卡片数据</param>
        /// <param name="cabinetLibInfo">与主文件一致的箱体库索引行，成功后 <see cref="CabinetLibInfo.FileID"/> 指向新落库 ID</param>
        /// <param name="isNcpUpload">
        /// true 表示 NCP 通知上传保存；false 表示非 NCP 上传保存（重新生成文件 ID）。
        /// </param>
        /// <param name="ncpPersistOldFileId">
        /// 配合 <paramref name="isNcpUpload"/> 使用。为 true 且该 FileID 非空时，走 NCP 归并路径。
        /// </param>
        private static bool AfterSaveApplyNewFileIdAndSyncFolder(
            string oldFileId,
            ReceiverCard card,
            CabinetLibInfo cabinetLibInfo,
            bool isNcpUpload = false,
            string ncpPersistOldFileId = null)
        {
            // Missing inputs mean nothing to rename, so the method reports success and changes
            // nothing.
            if (string.IsNullOrWhiteSpace(oldFileId) || card == null || cabinetLibInfo == null)
            {
                return true;
            }

            // NCP uploads with a known earlier ID are folded into the on-disk ID instead of
            // getting a new one.
            if (isNcpUpload && !string.IsNullOrWhiteSpace(ncpPersistOldFileId))
            {
                return TryNormalizeCabinetLibByIdForNcpPublish(oldFileId, ncpPersistOldFileId, card, cabinetLibInfo);
            }

            // Non-NCP saves always get a fresh CabinetConfigGuid, overwriting the current one; the
            // new hex ID below comes from it.
            if (!isNcpUpload)
            {
                FileIdHelper.SetCabinetFileId(ref card, overWrite: true);
            }

            string newFileId = FileIdHelper.ToHexStrFromByte(card.CabinetConfigGuid);
            // No rename is needed when the ID is unchanged (compared ignoring case) or came out
            // blank; the index entry just takes that value.
            if (string.IsNullOrWhiteSpace(newFileId) || string.Equals(oldFileId, newFileId, StringComparison.OrdinalIgnoreCase))
            {
                cabinetLibInfo.FileID = newFileId;
                LibCommon.EnsureEmptyCabinetFolderById(newFileId);
                return true;
            }

            // The index entry takes the new ID before the JSON is written, so if the write below
            // fails it already holds the new ID while false is returned.
            cabinetLibInfo.FileID = newFileId;

            // The report file name follows the ID only when its stem equals the old ID, ignoring
            // case.
            if (!string.IsNullOrEmpty(card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName))
            {
                string originalName = card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName;
                string documentExtension = Path.GetExtension(originalName);
                string docStem = Path.GetFileNameWithoutExtension(originalName);
                if (string.Equals(docStem, oldFileId, StringComparison.OrdinalIgnoreCase))
                {
                    card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName =
                        newFileId + documentExtension;
                }
            }

            string newJsonPath = GetFullFileNameByCabinetId(newFileId);
            // The new JSON is written before the old one is deleted, so a write failure leaves the
            // old file in place.
            if (!JsonFileOperation.SaveConfigFile(newJsonPath, card))
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.AfterSaveApplyNewFileIdAndSyncFolder",
                    Content = "二次写入失败 newId=" + newFileId,
                    ErrLevel = ErrLevel.Debug
                });
                return false;
            }

            string oldJsonPath = GetFullFileNameByCabinetId(oldFileId);
            if (File.Exists(oldJsonPath)
                && !string.Equals(Path.GetFullPath(oldJsonPath), Path.GetFullPath(newJsonPath), StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    File.Delete(oldJsonPath);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "CabinetLibProvider.AfterSaveApplyNewFileIdAndSyncFolder",
                        Content = $"删除旧主文件失败 {oldJsonPath}：{ex}",
                        ErrLevel = ErrLevel.Error
                    });
                }
            }

            // Bin and pix sidecars move to the new stem, replacing existing targets. Failures are
            // logged, and the remaining steps still run.
            foreach (string extension in new[] { LibCommon.BinExtension, LibCommon.PixExtension })
            {
                string oldPath = Path.Combine(LibCommon.CabinetLibByIdPath, oldFileId + extension);
                string newPath = Path.Combine(LibCommon.CabinetLibByIdPath, newFileId + extension);
                if (!File.Exists(oldPath))
                {
                    continue;
                }

                try
                {
                    if (File.Exists(newPath))
                    {
                        File.Delete(newPath);
                    }

                    File.Move(oldPath, newPath);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "CabinetLibProvider.AfterSaveApplyNewFileIdAndSyncFolder",
                        Content = $"迁移侧车文件失败 {oldPath}->{newPath}：{ex}",
                        ErrLevel = ErrLevel.Error
                    });
                }
            }

            // 迁移其它以旧 ID 为前缀的根目录文件（含资料文档、历史侧差、非侧车图片等）
            try
            {
                // Other top-level files named oldID.anything move to the new stem; the index XML
                // and cabinet JSON files are skipped.
                foreach (string candidate in Directory.GetFiles(
                    LibCommon.CabinetLibByIdPath,
                    oldFileId + ".*",
                    SearchOption.TopDirectoryOnly))
                {
                    string candidateName = Path.GetFileName(candidate);
                    if (string.Equals(candidateName, LibCommon.DefaultCabinetLibFile, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    if (candidateName.EndsWith(LibCommon.CabinetExtension, StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    string destination = Path.Combine(LibCommon.CabinetLibByIdPath, newFileId + Path.GetExtension(candidate));
                    if (File.Exists(destination))
                    {
                        File.Delete(destination);
                    }

                    File.Move(candidate, destination);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.AfterSaveApplyNewFileIdAndSyncFolder",
                    Content = $"迁移其它根目录文件失败 oldId={oldFileId}：{ex}",
                    ErrLevel = ErrLevel.Error
                });
            }

            string oldStorageDirectory = LibCommon.GetCabinetStorageDirectoryForId(oldFileId);
            string newStorageDirectory = LibCommon.GetCabinetStorageDirectoryForId(newFileId);
            try
            {
                // An empty new directory is removed so the old one can be moved into its place. A
                // non-empty new directory blocks the move, and the old directory stays where it is
                // with no merge.
                if (Directory.Exists(oldStorageDirectory))
                {
                    if (Directory.Exists(newStorageDirectory))
                    {
                        if (Directory.GetFiles(newStorageDirectory, "*", SearchOption.AllDirectories).Length == 0
                            && Directory.GetDirectories(newStorageDirectory).Length == 0)
                        {
                            Directory.Delete(newStorageDirectory, false);
                        }
                    }

                    if (!Directory.Exists(newStorageDirectory))
                    {
                        Directory.Move(oldStorageDirectory, newStorageDirectory);
                    }
                }
                else
                {
                    LibCommon.EnsureEmptyCabinetFolderById(newFileId);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.AfterSaveApplyNewFileIdAndSyncFolder",
                    Content = $"同步占位文件夹失败 old={oldStorageDirectory} new={newStorageDirectory}：{ex}",
                    ErrLevel = ErrLevel.Error
                });
                LibCommon.EnsureEmptyCabinetFolderById(newFileId);
            }

            // 目录内残留旧 ID 前缀的文件重命名为新ID
            try
            {
                // Files inside the new directory whose names start with the old ID get the new
                // prefix. If that name is already taken, the old-prefixed file is deleted instead.
                if (Directory.Exists(newStorageDirectory))
                {
                    foreach (string file in Directory.GetFiles(newStorageDirectory, "*", SearchOption.AllDirectories))
                    {
                        string fileName = Path.GetFileName(file);
                        if (!fileName.StartsWith(oldFileId, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        string suffix = fileName.Substring(oldFileId.Length);
                        string dir = Path.GetDirectoryName(file);
                        string newName = Path.Combine(dir, newFileId + suffix);
                        if (string.Equals(file, newName, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        if (File.Exists(newName))
                        {
                            File.Delete(file);
                        }
                        else
                        {
                            File.Move(file, newName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.AfterSaveApplyNewFileIdAndSyncFolder",
                    Content = $"重命名目录内旧ID文件失败 oldId={oldFileId}, newId={newFileId}：{ex}",
                    ErrLevel = ErrLevel.Error
                });
            }

            // 若目录内仍有多个 .bin（如旧回滚文件），只保留基于 newFileId 的那一个，其余删除
            try
            {
                // Only newID.bin is kept at the top of the new directory; every other .bin there
                // is deleted.
                if (Directory.Exists(newStorageDirectory))
                {
                    string expectedBinName = Path.Combine(newStorageDirectory, newFileId + LibCommon.BinExtension);
                    foreach (string binFile in Directory.GetFiles(newStorageDirectory, "*" + LibCommon.BinExtension, SearchOption.TopDirectoryOnly))
                    {
                        if (string.Equals(binFile, expectedBinName, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        File.Delete(binFile);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.AfterSaveApplyNewFileIdAndSyncFolder",
                    Content = $"清理多余 bin 失败 newId={newFileId}：{ex}",
                    ErrLevel = ErrLevel.Error
                });
            }

            // Success is reported even when some moves were only logged as failures; only a failed
            // JSON write returns false.
            return true;
        }

        /// <summary>
        /// Replaces the first entry whose FileID equals oldFileId (ordinal, case-sensitive). It
        /// returns false when there is no list, the ID is blank, or nothing matches.
        /// </summary>
        private static bool FindItemToCabinetLibInfosUpdateByOldFileId(CabinetLibInfo cabinet, string oldFileId)
        {
            if (_cFileInfo.LibList == null || string.IsNullOrWhiteSpace(oldFileId))
            {
                return false;
            }

            for (int i = 0; i < _cFileInfo.LibList.Count; i++)
            {
                if (_cFileInfo.LibList[i].FileID == oldFileId)
                {
                    _cFileInfo.LibList[i] = cabinet;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Turns a card into an index entry, stamps its state and modify time, rewrites the program
        /// paths into the library folder, then calls SaveLib. On success it broadcasts the pair and
        /// records it in listname and listReceiverCard.
        /// </summary>
        private static bool SaveData2Lib(
            ReceiverCard cabinetObject,
            bool overWrite = false,
            bool regenerateFileIdAfterSave = true)
        {
            CabinetLibInfo cabinet = FileConvert.CabFileToCabinetLibInfo(cabinetObject, false);
            string state = string.Empty;
            // State text and NewState come from the image-quality check; they are copied onto the
            // entry so the index shows the same state as the card.
            SetCabFileState(cabinetObject, out state);
            cabinet.NewState = cabinetObject.ConstData.CabinetConstructionInfo.FilePropertySet.NewState;
            cabinet.StateInfo = state;
            cabinet.ModifyTime=DateTime.Now;

            if (cabinet != null)
            {
                // The card's file-property name is set to the index name, so the saved JSON and
                // the index agree.
                cabinetObject.ConstData.CabinetConstructionInfo.FilePropertySet.Name = cabinet.CabinetName;

                ChangeProgramFilePath(cabinetObject);
                if (SaveLib(cabinet, cabinetObject, overWrite, regenerateFileIdAfterSave))
                {
                    // MvvmLight delivers this message to recipients registered for this tuple type
                    // with the SaveLibSuccess token.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new Tuple<CabinetLibInfo, ReceiverCard>(cabinet, cabinetObject), MessengerToken.SaveLibSuccess);
                    // cabinet.FileID may already hold an ID changed by the save, since SaveLib can
                    // rename the entry it was given.
                    listname.Add(cabinet.FileID);
                    listReceiverCard.Add(new Tuple<string, ReceiverCard>(cabinet.FileID, cabinetObject));
                    return true;
                }
            }
            return false;
        }

        static void ChangeProgramFilePath(ReceiverCard cabinetObject)
        {
            // Keeps only the name of the package's folder and points both program paths into
            // LibCommon.ProgramFilePath. Example: "D:\Pkgs\DrvA\p.tar" and ini "E:\x\c.json" →
            // ProgramFilePath\DrvA\p.tar and ProgramFilePath\DrvA\c.json; the ini's own folder is
            // dropped.
            var dir = Path.GetDirectoryName(cabinetObject.Program.ProgramFilePath);//软件包目录
            var filename = Path.GetFileName(cabinetObject.Program.ProgramFilePath);//软件包含的文件名（tar）
            var dirDriver = Path.GetDirectoryName(dir);//软件包目录的父目录
            var driverFolder = Path.GetFileName(dir);//软件包目录的文件夹名称
            var configurationFile = Path.GetFileName(cabinetObject.Program.ProgramIniFilePath);//json文件名称
            cabinetObject.Program.ProgramFilePath = Path.Combine(LibCommon.ProgramFilePath, driverFolder, filename);
            cabinetObject.Program.ProgramIniFilePath = Path.Combine(LibCommon.ProgramFilePath, driverFolder, configurationFile);
        }

        /// <summary>
        /// 获取指定ncf文件，箱体个数
        /// </summary>
        /// <param name="ncfFilePath">ncf文件路径</param>
        /// <param name="isNcp">压缩方式，true：Lz4， false：共享压缩</param>
        /// <returns>NCF文件解压后的箱体文件包数的实体</returns>
        public static SelnoTor.LibManage.Models.CabinetLibFile GetNcfFilesNum(string ncfFilePath, bool isNcp)
        {
            // Reads the whole file into memory and counts from the bytes.
            return GetNcfFilesNum(Path.GetFileName(ncfFilePath), File.ReadAllBytes(ncfFilePath), isNcp);
        }


        /// <summary>
        ///  获取指定ncf文件，箱体个数
        /// </summary>
        /// <param name="ncfFileName">ncf文件名</param>
        /// <param name="fileData">ncf文件内容</param>
        /// <param name="isNcp">压缩方式，true：Lz4， false：共享压缩</param>
        /// <returns>NCF文件解压后的箱体文件包数的实体</returns>
        public static SelnoTor.LibManage.Models.CabinetLibFile GetNcfFilesNum(string ncfFileName, byte[] fileData, bool isNcp)
        {
            SelnoTor.LibManage.Models.CabinetLibFile res = null;
            int fileNum = 0;//ncf文件里包含的箱体数量
            byte[] arrFile = fileData;
            //解压第一层
            Dictionary<string, byte[]> arrFiles = NcfPackageUtils.DecompressionData(arrFile, isNcp);
            // Null is returned when decompression gives no entries; otherwise the result always
            // carries FileNum.
            if (arrFiles.Count > 0)
            {
                //解析manifest.json文件里记录箱体数量
                res = new SelnoTor.LibManage.Models.CabinetLibFile();
                #region 获取子文件包
                string manifestName = "manifest.json";//记录文件包信息的manifest.json文件名
                List<string> childFile = new List<string>();//子文件包列表
                // Without a manifest the result carries only FileNum, which stays 0 because no
                // child packages are known.
                if (arrFiles.ContainsKey(manifestName))
                {
                    NcfPackageUtils.NcfPackageRoot root = JsonUtils.ToObject<NcfPackageUtils.NcfPackageRoot>(System.Text.Encoding.UTF8.GetString(arrFiles[manifestName]));
                    if (root != null && root.cabinetPackage != null && root.cabinetPackage.files != null)
                    {
                        // Only manifest entries of type "cabinetConfig" are child packages to
                        // count.
                        childFile.AddRange(root.cabinetPackage.files.Where(t => t.type == "cabinetConfig").Select(t => t.file));
                    }
                    res.PackageFullName = ncfFileName;
                    res.PackageName = Path.GetFileNameWithoutExtension(ncfFileName);
                    if (root != null)
                    {
                        // Note holds the manifest's format version as text.
                        res.Note = root.formatVersion.ToString();
                        res.Version = root.cabinetPackage.description.version;
                        res.PublishingTime = root.cabinetPackage.description.date;
                        res.Issue = root.cabinetPackage.description.issue;
                        res.CompanyName = root.cabinetPackage.description.organization;
                    }
                    res.PublishingType = isNcp ? (int)CabinetPropertySet.PublishingTypeInfo.NCP : (int)CabinetPropertySet.PublishingTypeInfo.NCF;
                }
                #endregion//获取子文件包完毕

                #region 读取子文件里存在的箱体数量
                // Counts .rcfgx2 entries across all child zips, with a case-sensitive extension
                // match. Example: two children holding 3 and 2 such entries → FileNum 5; children
                // listed but absent from the package add nothing.
                if (childFile.Count() > 0)
                {
                    foreach (var child in childFile)
                    {
                        // 防御式：manifest 声明的子文件可能在历史打包流程中丢失，跳过不存在的 key
                        if (!arrFiles.ContainsKey(child))
                        {
                            continue;
                        }
                        var arrChilds = ZipUtils.DecompressionData(arrFiles[child]);
                        if (arrChilds != null)
                        {
                            foreach (KeyValuePair<string, byte[]> item in arrChilds)
                            {
                                if (Path.GetExtension(item.Key) == ".rcfgx2")
                                {
                                    fileNum++;
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            if (res != null)
            {
                res.FileNum = fileNum;
            }
            return res;
        }

        /// <summary>
        /// 导入指定ncf文件箱体包
        /// </summary>
        /// <param name="ncfFileName">ncf文件路径</param>
        /// <param name="isNcp">压缩方式，true：Lz4， false：共享压缩</param>
        /// <param name="dicSameName">ncf文件包里与箱体库里相同名字的所有箱体集合</param>
        /// <param name="listImportScanSuccess">ncf文件包里通过文件校验的新箱体名称集合</param>
        /// <returns>item1:导入成功的箱体数量， item2:导入失败的箱体数量， item3:跳过导入的文件数量</returns>
        public static Tuple<int, int, int> ImportNcfFiles(string folderId, string ncfFileName, bool isNcp,
            out List<Tuple<string, byte[],byte[]>> dicSameName, out List<string> listImportScanSuccess, ref ImportType i, ref bool res)
        {
            // File-based wrapper: decompresses the package and runs the dictionary overload. It
            // returns (imported count, irRegularCount, chip-not-found count) and hands back the
            // same-name list and the scan-success names.
            SelnoTor.LibManage.Models.CabinetImportParams importParams = new Models.CabinetImportParams();
            byte[] arrFile = File.ReadAllBytes(ncfFileName);
            Dictionary<string, byte[]> dicChild = NcfPackageUtils.DecompressionData(arrFile, isNcp);
            int chipNotExistNum = 0;
            int irRegularCount = 0;
            int success = ImportNcfFiles(dicChild, isNcp,  ref importParams, ref i,ref res,ref irRegularCount,ref chipNotExistNum,foldid: folderId);
            // Both results are copied out before Dispose releases importParams.
            dicSameName = importParams.CloneName(importParams.DicSameName);
            listImportScanSuccess = importParams.ListImportScanSuccess.ToList();
            importParams.Dispose();
            return new Tuple<int, int, int>(success, irRegularCount, chipNotExistNum);
        }

        /// <summary>
        /// 导入解压后的箱体文件包内容
        /// </summary>
        /// <param name="dic">一个包的所有子文件</param>
        /// <param name="isNcp">压缩方式，true：Lz4， false：共享压缩</param>
        /// <param name="importParams">导入后的箱体文件包相关信息</param>
        /// <remarks>相同名字的箱体文件需要单独返回到界面上让用户选择处理方式，其它可以直接添加</remarks>
        /// <returns>导入成功的箱体数量</returns>
        public static int ImportNcfFiles(Dictionary<string, byte[]> dic, bool isNcp,
            ref SelnoTor.LibManage.Models.CabinetImportParams importParams, ref ImportType i,ref bool onluRes, ref int irRegularCount, ref int chipNotExistNum, string foldid = "", bool isFolderImpoort = false)
        {
            int success = 0;
            // An empty package adds one placeholder same-name entry with an empty name and
            // one-byte arrays, so the caller gets an item to handle, and 0 is returned.
            if (dic.Count == 0)
            {
                importParams.DicSameName.Add(new Tuple<string, byte[], byte[]>(string.Empty, new byte[1], new byte[1]));
            }
            else
            {
                #region 子文件分组：分成箱体组和配置组
                HashSet<string> dicBoxData = new HashSet<string>();
                HashSet<string> dicProgramData = new HashSet<string>();

                //分组：分组后保存和处理就不需要条件判断里套条件判断
                List<KeyValuePair<string, byte[]>> iniConfigs = dic.Where(item =>
                {
                    KeyValuePair<string, byte[]> tmp = item;
                    return Path.GetExtension(tmp.Key) == ".ini";
                }).ToList();
                // Ini entries whose text contains "ReceiveCard" are program data; every other ini
                // goes to the box set.
                foreach (var iniItem in iniConfigs)
                {
                    string content = Encoding.UTF8.GetString(iniItem.Value);
                    if (content.Contains("ReceiveCard"))
                    {
                        dicProgramData.Add(iniItem.Key);  //注意此处是iniItem.Key，不然提取软件包有问题
                    }
                    else
                    {
                        dicBoxData.Add(iniItem.Key);
                    }
                }
                #endregion
                #region 提取软件包，保存箱体数据
                string manifestName = "manifest.json";//记录文件包信息的manifest.json文件名
                List<string> childFile = new List<string>();//子文件包列表
                NcfPackageUtils.NcfPackageRoot root = null;
                if (dic.ContainsKey(manifestName))
                {
                    root = JsonUtils.ToObject<NcfPackageUtils.NcfPackageRoot>(System.Text.Encoding.UTF8.GetString(dic[manifestName]));
                    if (root != null && root.cabinetPackage != null && root.cabinetPackage.files != null)
                    {
                        childFile.AddRange(root.cabinetPackage.files.Where(t => t.type == "cabinetConfig").Select(t => t.file));
                    }
                }

                // Program (scan) data is saved and its config file updated before any cabinet is
                // processed, even when the package holds no cabinet children.
                ScanProvider.Operation.GetInstance().SaveProgramData(dic, dicProgramData, LibCommon.ScanFilePath, out var listImportScan, out var listImportScanFailed);
                ScanProvider.Operation.GetInstance().UpdateScanFileConfigFile();

                // Temporary test and calibration files are cleared only when there are cabinet
                // children to import.
                if (root != null && childFile.Any())
                {
                    BasicTestProvider.ClearTempFiles();
                    CalibrationAccessLinearProvider.ClearTempFiles();
                    CalibrationAccessColorCouplingProvider.ClearTempFiles();

                    foreach (var child in childFile)
                    {
                        //防御性检查：key 可能不存在（manifest 声明但实际包里没有该文件）
                        if (!dic.ContainsKey(child))
                        {
                            continue;
                        }
                        Dictionary<string, byte[]> dicChild = null;
                        // Entry names in format-version 2 packages are decoded as UTF-8; other
                        // versions use GBK.
                        if (root.formatVersion == 2)
                            dicChild = ZipUtils.DecompressionData(dic[child], password: null, encode: Encoding.UTF8);
                        else
                            dicChild = ZipUtils.DecompressionData(dic[child], password: null, encode: Encoding.GetEncoding("GBK"));
                        if (dicChild != null)
                        {
                            #region 验证文件名

                            // Cabinet name and ID come from the first JSON entry whose name
                            // contains "config". Without an ID, a fresh one is generated, so the
                            // duplicate checks below run against a new ID.
                            NcfPackageUtils.CfgRoot cfgroot = GetBaseInfoFromCfgData(dicChild);
                            string cabName = cfgroot?.baseInfo?.name?.Replace(LibCommon.CabinetExtension, "");
                            var guid = cfgroot?.baseInfo?.CabinetConfigGuid == null ? null : FileIdHelper.ToHexStrFromByte(cfgroot.baseInfo.CabinetConfigGuid);
                            var cabinetItem = dicChild.FirstOrDefault(x => x.Key.Contains(LibCommon.CabinetExtension));
                            if(string.IsNullOrWhiteSpace(guid))
                            {
                                guid = FileIdHelper.ToHexStrFromByte(FileIdHelper.GenerateFileIDBytes());
                            }

                            string fileName = cabinetItem.Key;

                            string guidFileName = $"{guid}{LibCommon.CabinetExtension}";
                            // Three places where an existing copy could live: the entry's own name
                            // in the by-ID folder, the legacy folder under the config name, and
                            // guidPath built below.
                            string pathEnd = Path.Combine(LibCommon.CabinetLibByIdPath, fileName) ;
                            string pathEndOld = Path.Combine(LibCommon.DefaultCabinetLibpath, $"{cabName}{LibCommon.CabinetExtension}");
                            string tempName = Path.GetFileName(fileName).Replace(LibCommon.CabinetExtension, "");
                            // Companion file: the first entry that is neither cabinet JSON nor
                            // .bin and whose name contains the cabinet stem or the ID; empty
                            // string if there is none.
                            string tempFile = dicChild.Keys.FirstOrDefault(x =>
                                (x.Contains(tempName) || x.Contains(guid))
                                && Path.GetExtension(x) != LibCommon.CabinetExtension
                                && Path.GetExtension(x) != ".bin") ?? string.Empty;

                            #endregion
                            ReceiverCard dataOld = null;
                            GetCabinetObject(cabinetItem.Value, ref dataOld);
                            byte[] binData = dicChild.FirstOrDefault(x => Path.GetExtension(x.Key) == ".bin").Value;
                            // An embedded .bin and a Mode.zip are merged into the card before it
                            // is serialized, so the bytes passed on include them.
                            if (binData != null && binData.Length != 0)
                            {
                                dataOld.Bin = binData;
                            }

                            if (dicChild.ContainsKey("Mode.zip"))
                            {
                                Dictionary<string, byte[]> modeBin = ZipUtils.DecompressionData(dicChild["Mode.zip"], null, Encoding.UTF8);
                                dataOld.dicModeBin = modeBin;
                            }

                            // Serialized before the driver remap below, so these bytes still carry
                            // the original driver variant; ImportCabinetFiles applies the same
                            // remap when it deserializes them.
                            byte[] data = System.Text.Encoding.UTF8.GetBytes(JsonUtils.ToJsonAndFormat(dataOld));

                            if (dataOld.ConstData.CabinetConstructionInfo.ModuleDriverChipType == (int)ChipCommon.Public.EnumModuleDriverChipType.DM13A_BA112 && dataOld.ConstData.CabinetConstructionInfo.ModuleDriverTypePro == (byte)ChipCommon.Public.EnumModuleDriverChipTypePro.HX130)
                            {
                                dataOld.ConstData.CabinetConstructionInfo.ModuleDriverTypePro = (byte)ChipCommon.Public.EnumModuleDriverChipTypePro.NX130;
                                foreach (var module in dataOld.ConstData.CabinetConstructionInfo.ModuleInfos)
                                {
                                    module.DriverTypePro = (byte)ChipCommon.Public.EnumModuleDriverChipTypePro.NX130;
                                }
                            }

                            //判断导入箱体是否适配芯片库芯片
                            int driverChipType = dataOld?.ConstData?.CabinetConstructionInfo?.ModuleInfos[0]?.DriverChipType ?? 0; //EnumModuleDriverChipType
                            byte driverTypePro = dataOld?.ConstData?.CabinetConstructionInfo?.ModuleInfos[0]?.DriverTypePro ?? (byte)0; //EnumModuleDriverChipTypePro
                            // The chip check uses only the first module's chip type and variant. A
                            // chip the library does not know is counted and the cabinet skipped.
                            if (!ChipFactoryHelper.IsChipExists(driverChipType, driverTypePro))
                            {
                                LogHelper.WriteLog("ImportNcfFiles", $"不存在导入箱体的芯片,filename = {cabinetItem.Key}, driverType = {driverChipType}, drivetChipPro = {driverTypePro}");
                                chipNotExistNum++;
                                continue;
                            }

                            // Import from another factory: width and height come from VarData and
                            // the card is collected globally. Such cards bypass the duplicate
                            // check below and are not saved by the ImportCabinetFiles call at the
                            // end.
                            if (Common.Model.GlobalParams.ImportFromOther) //导入其他工厂bin
                            {
                                dataOld.ConstData.CabinetConstructionInfo.Width = (int)dataOld.VarData.Width;
                                dataOld.ConstData.CabinetConstructionInfo.Height = (int)dataOld.VarData.Height;
                                dataOld.ConstData.CabinetConstructionInfo.PropertySet.WidthPixel = dataOld.ConstData.CabinetConstructionInfo.Width;
                                dataOld.ConstData.CabinetConstructionInfo.PropertySet.HeightPixel = dataOld.ConstData.CabinetConstructionInfo.Height;
                                Common.Model.GlobalParams.cabinetFiles.Add(dataOld);
                            }

                            /*非5G与正规化不能导入*/
                            if (!Common.Model.GlobalParams.ImportFromOther && !ConstValue.Instance.IsIrRegularCabinet && dataOld.Scanboard02Info.IsIrRegularNew)
                            {
                                // Outside regular-cabinet mode, a cabinet flagged IsIrRegularNew
                                // is not imported; i reports it and the loop moves to the next
                                // child.
                                i = ImportType.IrRegular;
                            }
                            else
                            {
                                /*5G或尽规化数据不能导入*/
                                if (ConstValue.Instance.IsIrRegularCabinet)
                                {
                                    // In regular-cabinet mode a hub mapping is built first. If it
                                    // stays empty, the method returns at once with the current
                                    // count, so later children and the final ImportCabinetFiles
                                    // call are skipped.
                                    SetHubMapping(ref dataOld);
                                    if (dataOld.VarData.HubMappingInfos == null || !dataOld.VarData.HubMappingInfos.Any())
                                    {
                                        i = ImportType.NoIrRegular;
                                        return success;
                                    }
                                }

                                string guidPath = Path.Combine(LibCommon.CabinetLibByIdPath, $"{guidFileName}");
                                LogHelper.WriteLog(new MsgInfo { Caption = "CabinetLibProvider.ImportNcfFiles", Content = $"pathEnd-{pathEnd}\n guidPath-{guidPath}\n pathEndOld-{pathEndOld}" + $"\n xml中是否包含-{CFileInfo.LibList.Count(c => c.FileID == guid) == 0}", ErrLevel = ErrLevel.Info });
                                // Treated as new when importing from another factory, or when none
                                // of the three files exists and no index entry has the ID.
                                if (Common.Model.GlobalParams.ImportFromOther || (!File.Exists(pathEnd) && !File.Exists(guidPath) && !File.Exists(pathEndOld) && CFileInfo.LibList.Count(c => c.FileID == guid) == 0))
                                {                    
                                    importParams.ListImportSuccess.Add(cabinetItem.Key);
                                    importParams.DicNoSameName.Add(new Tuple<string, byte[], byte[]>(cabinetItem.Key, data, null));
                                    success++;
                                    // The companion file is written into the legacy folder only if
                                    // its resolved path stays inside that folder, so an entry name
                                    // such as one containing ".." is skipped.
                                    if (!string.IsNullOrEmpty(tempFile))
                                    {
                                        string srcFile = Path.Combine(LibCommon.DefaultCabinetLibpath, tempFile);
                                        if (IsPathInsideFolder(LibCommon.DefaultCabinetLibpath, srcFile))
                                        {
                                            File.WriteAllBytes(srcFile, dicChild.FirstOrDefault(x => x.Key == tempFile).Value);
                                        }
                                        else
                                        {
                                            LogHelper.WriteLog("CabinetLibProvider.ImportNcfFiles", $"skip entry outside library folder: {tempFile}");
                                        }
                                    }
                                }
                                else
                                {
                                    // Existing entries with the same ID: if any differs from the
                                    // current mode in IsIrRegular, onluRes is set false so the
                                    // caller knows a plain overwrite is not uniform.
                                    List<CabinetLibInfo> temps = CFileInfo.LibList.FindAll(x => x.FileID == Path.GetFileNameWithoutExtension(guidFileName));
                                    //先判断是否都是正规化箱体，如果不是，导入箱体全都追加
                                    foreach (var temp in temps)
                                    {
                                        if (!(temp.IsIrRegular == ConstValue.Instance.IsIrRegularCabinet))
                                        {
                                            onluRes = false;
                                        }
                                    }

                                    byte[] tempData = dicChild.ContainsKey(tempFile) ? dicChild[tempFile] : null;
                                    // Same-name cabinets go back to the caller with the companion
                                    // bytes so the user can choose how to handle them; they are
                                    // also listed as not imported.
                                    importParams.DicSameName.Add(new Tuple<string, byte[], byte[]>(cabinetItem.Key, data, tempData));
                                    importParams.ListImportFiled.Add(cabinetItem.Key);//查看失败的文件
                                    //文件夹导入时同名文件也计入成功数量
                                    if (isFolderImpoort)
                                    {
                                        success++;
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                // New cabinets are saved in one batch in overwrite mode under their own IDs, with
                // the folder ID applied to each.
                if (!Common.Model.GlobalParams.ImportFromOther && importParams.DicNoSameName.Count > 0)
                {
                    ImportCabinetFiles(importParams.DicNoSameName, true, foldid);
                }
            }
            return success;
        }

        public static bool ImportNcf(string ncfFileName, bool isNcp, out Dictionary<string, ReceiverCard> dicNoSameName, out string packName)
        {
            // The temp folder is cleared first, so the File.Exists skip below only sees files
            // extracted by earlier steps of this call.
            LibCommon.ClearNCPTempFile();
            dicNoSameName = new Dictionary<string, ReceiverCard>();
            packName = "";
            Dictionary<string, byte[]> cabinets = new Dictionary<string, byte[]>();//所有箱体
            bool res = false;
            List<string> listFiledFileName = new List<string>();

            byte[] arrFile = File.ReadAllBytes(ncfFileName);
            Dictionary<string, byte[]> dicChild = NcfPackageUtils.DecompressionData(arrFile, isNcp);
            if (dicChild.Count == 0)
                return false;

            #region 提取软件包，保存箱体数据
            string manifestName = "manifest.json";//记录文件包信息的manifest.json文件名
            List<string> childFile = new List<string>();//子文件包列表
            if (dicChild.ContainsKey(manifestName))
            {
                NcfPackageUtils.NcfPackageRoot root = JsonUtils.ToObject<NcfPackageUtils.NcfPackageRoot>(System.Text.Encoding.UTF8.GetString(dicChild[manifestName]));
                packName = root.cabinetPackage.description.packName;
                if (root != null && root.cabinetPackage != null && root.cabinetPackage.files != null)
                {
                    childFile.AddRange(root.cabinetPackage.files.Where(t => t.type == "cabinetConfig").Select(t => t.file));
                }
            }

            // Every .rcfgx2 entry in every cabinetConfig child is deserialized into dicNoSameName,
            // keyed by its name without extension, and its raw bytes are kept for writing to the
            // temp folder.
            if (childFile.Any())
            {
                foreach (var child in childFile)
                {
                    if (!dicChild.ContainsKey(child))
                    {
                        continue;
                    }
                    Dictionary<string, byte[]> dicChild1 = ZipUtils.DecompressionData(dicChild[child]);
                    if (dicChild1 != null)
                    {
                        foreach (var item in dicChild1)
                        {
                            if (Path.GetExtension(item.Key) == ".rcfgx2")
                            {
                                string pathEnd = Path.Combine(LibCommon.NcpTempFolder, item.Key);
                                // An entry already present in the temp folder is not imported
                                // again.
                                if (File.Exists(pathEnd))
                                {
                                    continue;
                                }
                                listFiledFileName.Add(item.Key);
                                ReceiverCard data = JsonUtils.ToObject<ReceiverCard>(System.Text.Encoding.UTF8.GetString(item.Value));
                                foreach (var module in data.ConstData.CabinetConstructionInfo.ModuleInfos)
                                {
                                    // Rebuilds each module's point info from its string form after
                                    // deserialization.
                                    module.FromModulePointInfoStr();
                                }
                                // The first .bin or .tlvBin in the child becomes the card's bin.
                                // Mode.zip is read only when such a bin exists.
                                List<byte[]> binData = dicChild1.Where(t => Path.GetExtension(t.Key) == ".bin" || Path.GetExtension(t.Key) == ".tlvBin").Select(t => t.Value).ToList();
                                if (binData.Count > 0)
                                {
                                    data.Bin = binData[0];

                                    if (dicChild1.ContainsKey("Mode.zip"))
                                    {
                                        Dictionary<string, byte[]> modeBin = ZipUtils.DecompressionData(dicChild1["Mode.zip"], null, Encoding.UTF8);
                                        data.dicModeBin = modeBin;
                                    }
                                }

                                dicNoSameName.Add(Path.GetFileNameWithoutExtension(item.Key), data);
                                cabinets.Add(item.Key, item.Value);
                                res = true;
                            }
                        }

                    }
                }
            }

            if (dicNoSameName.Count > 0)
            {
                // Writes the raw cabinet bytes into the temp folder; overwrite mode is the only
                // mode that writes.
                ImportNCFCabinetFiles(cabinets, true);
            }
            #endregion

            return res;
        }



        public static void ImportNCFCabinetFiles(Dictionary<string, byte[]> dicSameName, bool overWriteOrSaveAs)
        {
            foreach (var item in dicSameName)
            {
                byte[] dataFile = item.Value;
                try
                {
                    // With overWriteOrSaveAs false nothing is written. Each entry's path must
                    // resolve inside the temp folder, and a failure on one entry is logged without
                    // stopping the others.
                    if (overWriteOrSaveAs)
                    {
                        string pathEnd = Path.Combine(LibCommon.NcpTempFolder, item.Key);
                        if (!IsPathInsideFolder(LibCommon.NcpTempFolder, pathEnd))
                        {
                            LogHelper.WriteLog("CabinetLibProvider.ImportNCFCabinetFiles", $"skip entry outside temp folder: {item.Key}");
                            continue;
                        }
                        File.WriteAllBytes(pathEnd, dataFile);
                    }
                }
                catch (Exception e)
                {
                    LogHelper.WriteLog(new Common.Log.MsgInfo { Caption = "CabinetLibProvider.ImportNCFCabinetFiles", Content = e.ToString() });
                }
            }
        }

       
        /// <summary>
        /// 导出箱体和设置箱体
        /// </summary>
        /// <param name="fileNames">所有被导出的箱体名称</param>
        /// <param name="outFilePath">导出文件路径</param>
        /// <returns>true：导出成功， false：导出失败</returns>
        public static bool ExportLib(List<string> fileNames, string outFilePath)
        {
            // Copies each named legacy file into the temp folder and zips the folder to
            // outFilePath. A missing name returns false at once, before any zip is made.
            LibCommon.ClearTempFile();   //清掉旧的缓存 
            foreach (var name in fileNames)
            {

                if (File.Exists(GetFullFileName(name)))
                {
                    File.Copy(GetFullFileName(name), LibCommon.TempFolder + name + _suffix, true);
                }
                else
                {
                    return false;

                }
            }
            string[] files = Directory.GetFiles(LibCommon.TempFolder); //把缓存导出来 
            // An empty temp folder yields false and no archive.
            if (files?.Length > 0)
            {
                ZipOpreration.CompressFile(files, LibCommon.TempFolder, outFilePath);
                LibCommon.ClearTempFile();    //清缓存文件 
                return true;
            }
            return false;

        }

        /// <summary>
        /// 导出箱体和设置箱体
        /// </summary>
        /// <param name="fileNames">所有被导出的箱体名称</param>
        /// <param name="outFilePath">导出文件路径</param>
        /// <returns>true：导出成功， false：导出失败</returns>
        public static bool ExportNcf(List<string> fileNames, string outFilePath)
        {
            // Like ExportLib, but writes an NCF, tagging each temp file with the same source text
            // and an empty version.
            var listFileList = new List<NcfFileUtils.FileListItem>();
            LibCommon.ClearTempFile();   //清掉旧的缓存 
            foreach (var name in fileNames)
            {

                if (File.Exists(GetFullFileName(name)))
                {
                    File.Copy(GetFullFileName(name), LibCommon.TempFolder + name + _suffix, true);
                    // A "name-tlvBin.tlv" file in the current working directory is moved into the
                    // export, so it is gone from that directory afterwards.
                    if(File.Exists(Path.Combine(Environment.CurrentDirectory, name + "-tlvBin.tlv")))
                    {
                        File.Move(Path.Combine(Environment.CurrentDirectory, name + "-tlvBin.tlv"), Path.Combine(LibCommon.TempFolder, name + "-tlvBin.tlv"));
                    }
                }
                else
                {
                    return false;

                }
            }
            string[] files = Directory.GetFiles(LibCommon.TempFolder); //把缓存导出来 
            if (files?.Length > 0)
            {
                foreach (var f in files)
                {
                    listFileList.Add(new NcfFileUtils.FileListItem()
                    {
                        filename = Path.GetFileName(f),
                        fileFullName = f,
                        source = "箱体导出",
                        version = ""
                    });
                }
                NcfFileUtils.WriteToNcf(listFileList, outFilePath);
                LibCommon.ClearTempFile();    //清缓存文件 
                return true;
            }
            return false;

        }

        /// <summary>
        /// 保存箱体文件到箱体库
        /// </summary>
        /// <typeparam name="T">CabinetLibInfo</typeparam>
        /// <typeparam name="B">ReceiverCard</typeparam>
        /// <param name="info">箱体库文件基本信息</param>
        /// <param name="fileInfo">箱体卡片文件信息</param>
        /// <param name="overWrite">是否允许覆盖箱体库中已存在的同 ID 文件。</param>
        /// <param name="regenerateFileIdAfterSave">与 <paramref name="overWrite"/> 同为 true 时，写入成功后把占位 ID 换成十六进制 ID 并整理占位文件夹下的附件。</param>
        /// <returns>true：保存成功， false：失败</returns>
        public static bool SaveLib<T, B>(
            T info,
            B fileInfo,
            bool overWrite = false,
            bool regenerateFileIdAfterSave = true)
        {
            // Writes the card's JSON under the entry's current FileID, optionally renames it to a
            // fresh hex ID, then inserts or replaces the index entry and rewrites both XMLs. Only
            // CabinetLibInfo/ReceiverCard pairs with a non-empty CabinetName are accepted.
            LogHelper.WriteLog(new MsgInfo { Caption = "CabinetLibProvider.SaveLib start", ErrLevel = ErrLevel.Info });
            if (!(info is CabinetLibInfo) || !(fileInfo is ReceiverCard))
            {
                return false;
            }
            CabinetLibInfo cabinetLibInfo = info as CabinetLibInfo;
            if (info == null || string.IsNullOrEmpty(cabinetLibInfo.CabinetName))
            {
                return false;
            }
            string oldFileId = cabinetLibInfo.FileID;
            string persistEarlyIdWhenNoChange = oldFileId;  
            // Without overwrite, an existing JSON under the same ID makes the save fail before
            // anything is written.
            if (!overWrite && File.Exists(GetFullFileNameByCabinetId(oldFileId)))
            {
                return false;
            }

            if (((ReceiverCard)(object)fileInfo).Scanboard02Info.IsIrRegularNew)
            {
                cabinetLibInfo.IsIrRegular = true;
            }
            else
            {
                cabinetLibInfo.IsIrRegular = false;
            }
            ReceiverCard card = (object)fileInfo as ReceiverCard;
            if (card != null)
            {
                // A report document found in the legacy folder is renamed to FileID plus its
                // extension and moved into the by-ID folder; the card keeps the new name.
                if (!string.IsNullOrEmpty(card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName))
                {
                    // 4 层结构：生产文档先到 FileShare，再迁移
                    string originalName = card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName;
                    string fromPath = Path.Combine(LibCommon.DefaultCabinetLibpath, originalName);
                    if (File.Exists(fromPath))
                    {
                        string documentExtension = Path.GetExtension(originalName);
                        card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName = cabinetLibInfo.FileID + documentExtension;
                        File.Move(
                            fromPath,
                            Path.Combine(LibCommon.CabinetLibByIdPath, card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName));
                    }
                }
            }
            // Calls EnsureEmptyCabinetFolderById for the pre-save ID, because any later rename
            // moves this directory.
            LibCommon.EnsureEmptyCabinetFolderById(oldFileId);
            if (!JsonFileOperation.SaveConfigFile(GetFullFileNameByCabinetId(persistEarlyIdWhenNoChange), fileInfo))
            {
                LogHelper.WriteLog(new MsgInfo { Caption = "CabinetLibProvider.SaveLib end", Content = "SaveLib fail", ErrLevel = ErrLevel.Info });
                return false;
            }

            // Renaming to a fresh hex ID happens only for overwrite saves that ask for it; a false
            // from the rename aborts before the index is changed.
            if (overWrite && card != null && regenerateFileIdAfterSave)
            {
                //正常保存
                //非ncp写入成功后把占位 ID 转为十六进制 ID 并整理占位文件夹下的附件
                if (!AfterSaveApplyNewFileIdAndSyncFolder(oldFileId, card, cabinetLibInfo))
                {
                    return false;
                }
            }

            if (_cFileInfo.LibList == null)
            {
                _cFileInfo.LibList = new List<CabinetLibInfo>();
            }

            // The index stores a copy, not the caller's object. UpdateReceiveCardType then sets
            // its FileID from the card's GUID, which is the new hex ID after a rename.
            CabinetLibInfo cabinet = new CabinetLibInfo();
            cabinetLibInfo.CopyTo(cabinet);
            UpdateReceiveCardType(cabinet, fileInfo as ReceiverCard);

            // Overwrite: replace the entry that had the old ID, else one with the new ID, else
            // append.
            if (overWrite)
            {
                bool replaced = FindItemToCabinetLibInfosUpdateByOldFileId(cabinet, oldFileId);
                if (!replaced)
                {
                    replaced = FindItemToCabinetLibInfosUpdate(cabinet);
                }
                if (!replaced)
                {
                    _cFileInfo.LibList.Add(cabinet);
                }
            }
            else
            {
                // Non-overwrite: drop any entry with the same non-empty ID, then append, so the
                // list never holds that ID twice.
                _cFileInfo.LibList.RemoveAll(ra => !string.IsNullOrEmpty(ra.FileID) && !string.IsNullOrEmpty(cabinet.FileID) && ra.FileID == cabinet.FileID);
                _cFileInfo.LibList.Add(cabinet);
            }

            UpdateXMLFile();
            // Also deletes legacy files with this cabinet name and drops its legacy entry.
            UpdateOldXMLFile(cabinet.CabinetName);
            LogHelper.WriteLog(new MsgInfo { Caption = "CabinetLibProvider.SaveLib end", Content = "SaveLib success", ErrLevel = ErrLevel.Info });
            return true;
        }

        /// <summary>
        /// 编辑箱体文件到箱体库
        /// </summary>
        /// <typeparam name="T">CabinetLibInfo</typeparam>
        /// <typeparam name="B">ReceiverCard</typeparam>
        /// <param name="info">箱体库文件基本信息</param>
        /// <param name="fileName">原始箱体文件名称</param>
        /// <param name="file">箱体卡片文件信息</param>
        /// <param name="isNcpPublish">
        /// 是否 NCP 通知上传保存：
        /// true = NCP 上传保存；
        /// false = 非 NCP 上传保存。
        /// </param>
        /// <returns>true：保存成功， false：失败</returns>
        public static bool EditLib<T, B>(T info, string fileName, B file, bool isNcpPublish = false)
        {
            LogHelper.WriteLog(new MsgInfo
            {
                Caption = "CabinetLibProvider.EditLib start",
                ErrLevel = ErrLevel.Info
            });
            if (!(info is CabinetLibInfo))
            {
                return false;
            }

            CabinetLibInfo cabinetLibInfo = info as CabinetLibInfo;
            ReceiverCard fileInfo = file as ReceiverCard;
            string fileID = cabinetLibInfo.FileID;

            // An entry without a FileID cannot be located on disk, so the edit is refused.
            if (info == null || string.IsNullOrEmpty(fileID))
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.EditLib file is null",
                    ErrLevel = ErrLevel.Info
                });
                return false;
            }
            string currentFilePath = GetFullFileNameByCabinetId(fileID);

            if (((ReceiverCard)(object)file).Scanboard02Info.IsIrRegularNew)
            {
                cabinetLibInfo.IsIrRegular = true;
            }
            else
            {
                cabinetLibInfo.IsIrRegular = false;
            }
            // The edited file is already stored under its ID: save in place, apply the ID change,
            // then swap the index entry.
            if (fileName == fileID)
            {
                // 统一 4 层结构：新建库箱子的子目录
                LibCommon.EnsureEmptyCabinetFolderById(fileID);
                string oldFileId = fileID;
                if (JsonFileOperation.SaveConfigFile(currentFilePath, fileInfo))
                {
                    // fileName goes in as the NCP earlier ID. Here it equals fileID, so an NCP
                    // save resolves both to the same path and only rewrites the JSON, with no new
                    // ID.
                    if (!AfterSaveApplyNewFileIdAndSyncFolder(oldFileId, fileInfo, cabinetLibInfo, isNcpPublish, fileName))
                    {
                        return false;
                    }

                    UpdateReceiveCardType(cabinetLibInfo, fileInfo);
                    // Looks up the entry by the ID captured before the save, since
                    // cabinetLibInfo.FileID may have changed, or an ID-less entry with either
                    // name.
                    CabinetLibInfo filedInfo = _cFileInfo.LibList.FirstOrDefault(c =>
                        (!string.IsNullOrEmpty(c.FileID) && c.FileID == fileID) ||
                        (string.IsNullOrEmpty(c.FileID) && (c.CabinetName == cabinetLibInfo.CabinetName || fileName == c.CabinetName)));
                    if (filedInfo != null)
                    {
                        _cFileInfo.LibList.Remove(filedInfo);
                        // Drops the matching legacy entry and files, then deletes the legacy JSON
                        // of that name if one is left.
                        UpdateOldXMLFile(filedInfo.CabinetName);
                        DeleteOldFile(filedInfo.CabinetName);
                    }
                    _cFileInfo.LibList.Add(cabinetLibInfo);
                    UpdateXMLFile();
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "CabinetLibProvider.EditLib file end",
                        ErrLevel = ErrLevel.Info
                    });
                    return true;
                }

                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.EditLib SaveConfigFile fail , fileID is " + fileID,
                    ErrLevel = ErrLevel.Info
                });
                return false;
            }

            LogHelper.WriteLog(new MsgInfo
            {
                Caption = "CabinetLibProvider.EditLib  旧版本文件用新版本编辑 , fileID is " + fileID,
                ErrLevel = ErrLevel.Info
            });
            
            // Legacy file edited with the new format: the report moves from the legacy folder to
            // FileID plus extension in the by-ID folder.
            if (fileInfo != null)
            {
                if (!string.IsNullOrEmpty(fileInfo.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName))
                {
                    var reportName = fileInfo.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName;
                    string documentExtension = Path.GetExtension(reportName);
                    fileInfo.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName =
                        cabinetLibInfo.FileID + documentExtension;
                    File.Move(
                        Path.Combine(LibCommon.DefaultCabinetLibpath, reportName),
                        Path.Combine(LibCommon.CabinetLibByIdPath, fileInfo.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName));
                }
            }

            // Reached only when fileName differs from fileID, so the by-ID JSON named after
            // fileName is deleted before the save under fileID.
            if (fileID != fileName)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.EditLib file delete",
                    Content = "fileName is " + fileName,
                    ErrLevel = ErrLevel.Info
                });
                // 老 XML 记录用 fileName（落库 ID）
                File.Delete(GetFullFileNameByCabinetId(fileName));
            }

            LibCommon.EnsureEmptyCabinetFolderById(fileID);
            if (JsonFileOperation.SaveConfigFile(currentFilePath, fileInfo))
            {
                // The legacy copy named fileName is deleted only after the new JSON was written.
                DeleteOldFile(fileName);
                string oldFileId = fileID;
                if (!AfterSaveApplyNewFileIdAndSyncFolder(oldFileId, fileInfo, cabinetLibInfo, isNcpPublish, fileName))
                {
                    return false;
                }

                UpdateReceiveCardType(cabinetLibInfo, fileInfo);
                // Same lookup as the other branch. When nothing matches, an entry whose FileID
                // equals fileName is replaced instead.
                CabinetLibInfo findLib = _cFileInfo.LibList.FirstOrDefault(c =>
                    (!string.IsNullOrEmpty(c.FileID) && c.FileID == fileID) ||
                    (string.IsNullOrEmpty(c.FileID) && (c.CabinetName == cabinetLibInfo.CabinetName || fileName == c.CabinetName)));
                if (findLib != null)
                {
                    _cFileInfo.LibList.Remove(findLib);
                    _cFileInfo.LibList.Add(cabinetLibInfo);
                    DeleteOldFile(findLib.CabinetName);
                    UpdateOldXMLFile(findLib.CabinetName);
                }
                else
                {
                    var old = _cFileInfo.LibList.FirstOrDefault(c => !string.IsNullOrEmpty(c.FileID) && c.FileID == fileName);
                    if (old != null)
                    {
                        _cFileInfo.LibList.Remove(old);
                        _cFileInfo.LibList.Add(cabinetLibInfo);
                    }
                }

                // 一次编辑全程 ID 统一后，库条目可能已是新式 ID；仍保留兼容图片/报告在 4 层目录中的名称。
                CabinetLibInfo idInLibAfterPersist = _cFileInfo.LibList.Find(c =>
                    !string.IsNullOrEmpty(c.FileID)
                    && string.Equals(c.FileID, cabinetLibInfo.FileID, StringComparison.OrdinalIgnoreCase));
                // Any entry already holding the final ID gets the edited values copied in place,
                // so the XML written next reflects the edit.
                if (idInLibAfterPersist != null)
                {
                    cabinetLibInfo.CopyTo(idInLibAfterPersist);
                }

                UpdateXMLFile();

                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.EditLib end",
                    Content = "EditLib success",
                    ErrLevel = ErrLevel.Info
                });
                return true;
            }

            LogHelper.WriteLog(new MsgInfo
            {
                Caption = "CabinetLibProvider.EditLib SaveConfigFile fail , fileID is " + fileID,
                ErrLevel = ErrLevel.Info
            });
            return false;
        }

        private static bool UpdateReceiveCardType(CabinetLibInfo cabinet, ReceiverCard receiverCard)
        {
            // Returns false and leaves the entry untouched when the card or its program is
            // missing. Otherwise every field below is refreshed from the card, and ReceiveCardType
            // only when the program ini parses.
            if (receiverCard != null && receiverCard.Program != null)
            {
                ScanCardIni tmpCarInfo = FileConvert.ToObject<ScanCardIni>(JsonFileOperation.GetJsonFromFile(receiverCard.Program.ProgramIniFilePath));
                if (tmpCarInfo != null)
                {
                    cabinet.ReceiveCardType = tmpCarInfo.basicInfo.type;
                }
                cabinet.ProgramName = receiverCard.Program.ProgramName;
                // FileID is always recomputed from the card's GUID, so after a rename the entry
                // follows the new ID.
                cabinet.FileID = Nova.DMLayer.Object.Helper.FileIdHelper.ToHexStrFromByte(receiverCard.CabinetConfigGuid);
                // Leading V/v characters are trimmed: "V1.2.0" → "1.2.0".
                cabinet.Version = receiverCard.Program.Version.TrimStart('V', 'v');
                cabinet.Manufacturer = receiverCard.ConstData.FactoryInfo.Manufacture;
                cabinet.MCUNote = receiverCard.Program.MCUNote;
                cabinet.MCUVersion = receiverCard.Program.MCUVersion;
                cabinet.FPGANote = receiverCard.Program.FPGANote;
                cabinet.FPGAVersion = receiverCard.Program.FPGAVersion;
                cabinet.DriverChipVersion = ChipVersionHelper.GetCurrentChipMainVersionByCodeAndPro(receiverCard.ConstData.CabinetConstructionInfo.ModuleDriverChipType, receiverCard.ConstData.CabinetConstructionInfo.ModuleDriverTypePro).ToString();
                cabinet.ClientOrderNo = receiverCard.ConstData.CabinetConstructionInfo.FilePropertySet.ClientOrderNo ?? string.Empty;
                // Cached client order data for this ID is invalidated.
                CabinetClientOrderNoHelper.InvalidateCache(cabinet.FileID);

                var modules = receiverCard.ConstData?.CabinetConstructionInfo?.ModuleInfos;
                if (modules != null && modules.Length > 0)
                {
                    cabinet.ModuleNumber = modules.Length;
                    // Data groups = module count × the first module's DataGroupCount. Example: 4
                    // modules with 2 groups each → ModuleNumber 4, DataGroupNumber 8.
                    cabinet.DataGroupNumber = modules.Length * modules[0].DataGroupCount;
                }
                CabinetModuleCountHelper.InvalidateCache(cabinet.FileID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断同 FileID 箱体数量是否>1
        /// </summary>
        /// <param name="info">箱体库文件基本信息</param>
        /// <returns>true：大于， false：不大于</returns>
        public static bool ExistSameNameCheck(CabinetLibInfo info, bool added = false)
        {
            // With added true, one existing entry with the ID is enough; otherwise more than one
            // is needed. A missing index gives false, since comparing a null count is false.
            if (added)
                return _cFileInfo?.LibList?.Count(w => w.FileID == info.FileID) > 0;
            return _cFileInfo?.LibList?.Count(w => w.FileID == info.FileID) > 1;
        }

        /// <summary>
        /// 获取箱体库对象
        /// </summary>
        /// <param name="fileName">箱体名称</param>
        /// <param name="libFile">箱体卡片文件信息</param>
        /// <returns>是否读取成功</returns>
        public static bool GetCabinetObject(string fileName, ref ReceiverCard libFile)
        {
            // The by-ID file is preferred; otherwise the legacy name-keyed path is used. In
            // regular-cabinet mode the hub mapping is filled after loading.
            string idPath = GetFullFileNameByCabinetId(fileName);
            if (File.Exists(idPath))
            {
                fileName = idPath;
            }
            else
            {
                fileName = GetFullFileName(fileName);
            }
            bool res = JsonFileOperation.LoadConfigFile(fileName, ref libFile);
            if (Common.Params.ConstValue.Instance.IsIrRegularCabinet)
            {
                SetHubMapping(ref libFile);
            }
            LogHelper.WriteLog("CabinetLibProvider", $"GetCabinetObject:{res},{fileName}", ErrLevel.Info);
            return res;
        }

        /// <summary>
        /// 更新hub映射的关系
        /// </summary>
        /// <param name="libFile"></param>
        public static void SetHubMapping(ref ReceiverCard libFile)
        {
            if (libFile == null)
            {
                return;
            }
            // An existing mapping is kept as is; one is built only when there is none.
            if (libFile.VarData.HubMappingInfos == null || libFile.VarData.HubMappingInfos.Count == 0)
            {
                bool isEquess = IsJxConsistent(libFile);
                // Skipped when data-group order is inconsistent (see IsJxConsistent) or there are
                // no modules.
                if (!isEquess || libFile.ConstData.CabinetConstructionInfo.ModuleInfos.Length == 0)
                {
                    return;
                }
                // The first module's data-group count is used as the depth for every module.
                int depth = libFile.ConstData.CabinetConstructionInfo.ModuleInfos[0].DataGroupCount;
                CabinetInfoHelper cabinetInfoHelper = new CabinetInfoHelper();
                cabinetInfoHelper.UpdataHubMapping(depth, ref libFile, true);
                // Modules with JXIndex 254 or −1 take theirs from the mapping: CurrentAddress =
                // first group's DataGroupInCabinet + 1, JXIndex = mapped value − 1. Example:
                // DataGroupInCabinet 2 → address 3 → mapped 5 → JXIndex 4.
                if (libFile.ConstData.CabinetConstructionInfo.ModuleInfos.Length > 0 && libFile.ConstData.CabinetConstructionInfo.ModuleInfos.Any(r => r.JXIndex == 254 || r.JXIndex == -1))
                {
                    for (int i = 0; i < libFile.ConstData.CabinetConstructionInfo.ModuleInfos.Length; i++)
                    {
                        int currentAdd = libFile.ConstData.CabinetConstructionInfo.ModuleInfos[i].ModuleGroupInfoArr[0].DataGroupInCabinet;
                        int jxIndex = libFile.VarData.HubMappingInfos.First(r => r.CurrentAddress == currentAdd + 1).JXIndex;
                        libFile.ConstData.CabinetConstructionInfo.ModuleInfos[i].JXIndex = jxIndex - 1;
                    }
                }
            }
        }

        /// <summary>
        /// 验证当前箱体中的数据组连接顺序是否一致
        /// </summary>
        /// <param name="libFile"></param>
        /// <returns></returns>
        public static bool IsJxConsistent(ReceiverCard libFile)
        {
            // Each module's groups must share one ConnectIndex.
            bool res = true;
            foreach (var item in libFile.ConstData.CabinetConstructionInfo.ModuleInfos)
            {
                if (item.ModuleGroupInfoArr.Select(r => r.ConnectIndex).Distinct().Count() > 1)
                {
                    res = false;
                    break;
                }

                // Other modules with the same first data group but a different connect index must
                // not use data groups this module lacks. Example: A has {0,1}; B has first group 0
                // and uses {0,2}; 2 is not in A's list → false.
                List<Nova.DMLayer.Object.CabinetConstruction.ModuleInfo> sameGes = libFile.ConstData.CabinetConstructionInfo.ModuleInfos.Where(r => r.ModuleGroupInfoArr[0].DataGroupInCabinet == item.ModuleGroupInfoArr[0].DataGroupInCabinet && r.ModuleGroupInfoArr[0].ConnectIndex != item.ModuleGroupInfoArr[0].ConnectIndex).ToList();
                List<int> itemDG = item.ModuleGroupInfoArr.Select(r => r.DataGroupInCabinet).ToList();
                if (sameGes.Exists(r => r.ModuleGroupInfoArr.Select(k => k.DataGroupInCabinet).Except(itemDG).Any()))
                {
                    res = false;
                    break;
                }
            }
            return res;
        }

        /// <summary>
        /// 获取箱体库对象
        /// </summary>
        /// <param name="fileName">箱体文件全路径</param>
        /// <returns>箱体卡片文件信息</returns>
        public static ReceiverCard GetCabinet(string fileName)
        {
            // Loads from a full path and returns whatever the loader left in libFile, which stays
            // null when nothing was assigned.
            ReceiverCard libFile = null;
            bool res = JsonFileOperation.LoadConfigFile(fileName, ref libFile);
            LogHelper.WriteLog("CabinetLibProvider", $"GetCabinetObject:{res},{fileName}", ErrLevel.Info);
            return libFile;
        }

        /// <summary>
        /// Loads from a full path with no path resolution and no hub mapping.
        /// </summary>
        public static bool GetCabinetObject2(string fullName, ref ReceiverCard libFile)
        {
            if (JsonFileOperation.LoadConfigFile(fullName, ref libFile))
            {
                return true;
            }
            return false;
        }

        public static bool GetCabinetObject(byte[] data, ref ReceiverCard libFile)
        {
            // Loads from in-memory JSON bytes; no hub mapping is applied.
            if (JsonFileOperation.LoadConfigFile(data, ref libFile))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取箱体库中的全路径地址
        /// </summary>
        /// <param name="name">箱体名称</param>
        /// <returns>全路径地址</returns>
        public static string GetFullFileName(string name)
        {
            // Legacy path, keyed by cabinet name; needs InitFilePath to have set _suffix.
            return Path.Combine(LibCommon.DefaultCabinetLibpath, name + _suffix);
        }

        public static string GetFullFileNameByCabinetId(string name)
        {
            // By-ID path, keyed by file ID; needs InitFilePath to have set _suffix.
            return Path.Combine(LibCommon.CabinetLibByIdPath, name + _suffix);
        }

        private static bool IsPathInsideFolder(string folder, string path)
        {
            // Appends a separator to the base so a sibling with a longer name is not counted as
            // inside. Example: base "C:\Lib" becomes "C:\Lib\", so "C:\Library\x" fails and
            // "C:\Lib\x" passes.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(path);
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 将 folderId 补写到箱体库中该箱体对应的 rcfgx2 描述文件内。
        /// </summary>
        /// <remarks>
        /// 会同时维护：
        /// 1) constData.factoryInfo.FolderId —— 壳体加工信息；
        /// 2) constData.createCabinetInfo.filePropertySet.folderId —— 箱体文件存储路径兼容字段。
        /// 仅在值发生变化时写盘（UTF-8 无 BOM，紧凑格式）。
        /// </remarks>
        /// <param name="fileName">箱体文件名（不含 ".rcfgx2" 后缀）</param>
        /// <param name="folderId">需要写入的 folderId</param>
        /// <returns>
        /// true：写盘成功或无需修改；
        /// false：未找到目标 rcfgx2 / JSON 异常等，内部已写日志，外部可忽略返回值。
        /// </returns>
        public static bool TryPatchCabinetFolderIdInRcfgx2(string fileName, string folderId)
        {
            if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(folderId))
            {
                return false;
            }

            // The by-ID file is preferred, with the legacy file as fallback. A path that still
            // does not exist returns false.
            string filePath = ResolveCabinetDiskFilePath(fileName);
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return false;
            }

            string jsonText;
            try
            {
                jsonText = File.ReadAllText(filePath, System.Text.Encoding.UTF8);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.TryPatchCabinetFolderIdInRcfgx2",
                    Content = $"Read rcfgx2 failed, path={filePath}, ex={ex.Message}",
                    ErrLevel = ErrLevel.Error
                });
                return false;
            }

            if (string.IsNullOrWhiteSpace(jsonText))
            {
                return false;
            }

            JObject root;
            try
            {
                root = JObject.Parse(jsonText);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.TryPatchCabinetFolderIdInRcfgx2",
                    Content = $"JSON parse failed, path={filePath}, ex={ex.Message}",
                    ErrLevel = ErrLevel.Error
                });
                return false;
            }

            // A false result means at least one of the two JSON paths was missing or null, so
            // nothing is written.
            if (!TryApplyFolderIdPatchToJObject(root, folderId, out bool changed))
            {
                return false;
            }

            // The file is left untouched when both values already match.
            if (!changed)
            {
                return true;
            }

            try
            {
                string serialized = root.ToString(Formatting.None);
                File.WriteAllText(filePath, serialized, new System.Text.UTF8Encoding(false));
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "CabinetLibProvider.TryPatchCabinetFolderIdInRcfgx2",
                    Content = $"Write rcfgx2 failed, path={filePath}, ex={ex.Message}",
                    ErrLevel = ErrLevel.Error
                });
                return false;
            }
        }

        private static string ResolveCabinetDiskFilePath(string fileName)
        {
            // Falls back to the legacy path without checking it; the caller verifies existence.
            string path = GetFullFileNameByCabinetId(fileName);
            if (!File.Exists(path))
            {
                path = GetFullFileName(fileName);
            }
            return path;
        }

        private static bool TryApplyFolderIdPatchToJObject(JObject root, string folderId, out bool changed)
        {
            changed = false;
            if (root == null)
            {
                return false;
            }

            // Both patches run before their results are combined, so the second is still tried
            // when the first path is missing.
            bool okFactory = PatchJObjectStringProperty(root, Rcfgx2FactoryFolderIdJsonPath, folderId, ref changed);
            bool okFile = PatchJObjectStringProperty(root, Rcfgx2FilePropertyFolderIdJsonPath, folderId, ref changed);
            return okFactory && okFile;
        }

        private static bool PatchJObjectStringProperty(JObject root, string jsonPath, string newValue, ref bool changed)
        {
            // A missing path or a JSON null counts as failure, so a property is never created.
            JToken node = root.SelectToken(jsonPath);
            if (node == null || node.Type == JTokenType.Null)
            {
                return false;
            }

            // Non-string values are compared through their JSON text, so a number is replaced by a
            // string once the text differs.
            string currentValue = node.Type == JTokenType.String
                ? node.Value<string>()
                : node.ToString();
            if (string.Equals(currentValue, newValue, StringComparison.Ordinal))
            {
                return true;
            }

            // The old node is replaced by a string value, and changed tells the caller to write.
            node.Replace(new JValue(newValue));
            changed = true;
            return true;
        }

        /// <summary>
        /// 批量为多个箱体已经存在的 rcfgx2 文件补写 folderId。
        /// </summary>
        public static void PatchCabinetFolderIdsInRcfgx2Batch(IList<KeyValuePair<string, string>> items)
        {
            // Keys are cabinet file names and values are folder IDs. Each item is patched on its
            // own, and an exception on one is logged without stopping the rest.
            if (items == null || items.Count == 0)
            {
                return;
            }

            foreach (var item in items)
            {
                try
                {
                    TryPatchCabinetFolderIdInRcfgx2(item.Key, item.Value);
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "CabinetLibProvider.PatchCabinetFolderIdsInRcfgx2Batch",
                        Content = $"fileName={item.Key}, folderId={item.Value}, ex={ex}",
                        ErrLevel = ErrLevel.Error
                    });
                }
            }
        }

        /// <summary>
        /// 更新XML配置文件
        /// </summary>
        public static void UpdateXMLFile()
        {
            // Writes the whole by-ID index; every change to _cFileInfo reaches disk only through
            // here.
            XmlOperation.SaveConfigFile(_xmlConfigByIdPath, _cFileInfo);
        }

        public static void UpdateOldXMLFile(string cabinetName = null)
        {
            // With no name, nothing matches, so no file is deleted and no entry removed; the
            // legacy XML is just rewritten.
            var selectOldFileInfos = _oldFiles.LibList.Where(ra => !string.IsNullOrEmpty(cabinetName) && ra.CabinetName == cabinetName)?.ToList();
            foreach (var oldFileInfo in selectOldFileInfos)
            {
                // Deletes every legacy top-level file named cabinetName.anything; a cabinet JSON
                // is logged before deletion.
                string[] files = Directory.GetFiles(LibCommon.DefaultCabinetLibpath, oldFileInfo.CabinetName + ".*", SearchOption.TopDirectoryOnly);
                foreach (string file in files)
                {
                    try
                    {
                        LogHelper.WriteLog("CabinetLibProvider.UpdateOldXMLFile", "Delete old file " + file);
                        if (file.EndsWith(LibCommon.CabinetExtension))
                        {
                            LogHelper.WriteLog("CabinetLibProvider.UpdateOldXMLFile", JsonFileOperation.GetJsonFile(file));
                        }
                        File.Delete(file);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog("CabinetLibProvider.UpdateOldXMLFile", ex);
                    }

                }
            }
            // Drops the legacy entries of that name before the legacy XML is written.
            _oldFiles.LibList.RemoveAll(ra => !string.IsNullOrEmpty(cabinetName) && ra.CabinetName == cabinetName);
            XmlOperation.SaveConfigFile(_xmlConfigPath, _oldFiles);
        }

        /// <summary>
        /// 检查同FileID名称箱体文件
        /// </summary>
        /// <param name="info">箱体库文件基本信息</param>
        /// <returns>True则表示存在</returns>
        public static bool ExistSameFileIDCheck(CabinetLibInfo info)
        {
            // Exact, case-sensitive FileID match; a missing index gives false.
            return _cFileInfo != null && (_cFileInfo.LibList?.Any(c => c.FileID == info.FileID)) == true;
        }

        static void DeleteOldFile(string fileName)
        {
            // Deletes the legacy JSON of that name only if it exists.
            if (File.Exists(GetFullFileName(fileName)))
            {
                File.Delete(GetFullFileName(fileName));
            }
        }

        static bool FindItemToCabinetLibInfosUpdate(CabinetLibInfo cabinet)
        {
            // Replaces the first entry whose FileID equals the cabinet's (case-sensitive); returns
            // false without a list or a match.
            bool res = false;
            if (_cFileInfo.LibList == null)
            {
                return false;
            }
            for (int i = 0; i < _cFileInfo.LibList.Count; i++)
            {
                if (_cFileInfo.LibList[i].FileID == cabinet.FileID)
                {
                    _cFileInfo.LibList[i] = cabinet;
                    res = true;
                    break;
                }
            }
            return res;
        }

        private static NcfPackageUtils.CfgRoot GetBaseInfoFromCfgData(Dictionary<string, byte[]> dicChild)
        {
            try
            {
                // Picks the first .json entry whose name contains "config". Null is returned when
                // there is none or parsing throws.
                var byteFile = dicChild.Where(t => Path.GetExtension(t.Key) == ".json" && t.Key.Contains("config")).Select(t => t.Value)
                    .FirstOrDefault();//箱体配置
                if (byteFile == null)
                {
                    return null;
                }
                string cfgData = System.Text.Encoding.UTF8.GetString(byteFile);
                var root = Newtonsoft.Json.JsonConvert.DeserializeObject<NcfPackageUtils.CfgRoot>(cfgData);

                return root;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog("CabinetLibProvider.GetBaseInfoFromCfgData", e);
            }
            return null;
        }
        /// <summary>
        /// File IDs saved by SaveData2Lib; nothing in this class clears it.
        /// </summary>
        public static System.Collections.Generic.List<string> listname= new System.Collections.Generic.List<string>();
        /// <summary>
        /// (ID, card) pairs saved by SaveData2Lib; both ImportCabinetFiles overloads reset it at
        /// the start of each batch.
        /// </summary>
        public static System.Collections.Generic.List<Tuple<string, ReceiverCard>> listReceiverCard = new System.Collections.Generic.List<Tuple<string, ReceiverCard>>();
    }
}
