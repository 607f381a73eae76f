/*
 * Builds the list of program packages found under the scan folder and keeps it in step with a
 * saved XML config. Load walks every file under the folder. SetInitInfo pairs each zip with an ini
 * of the same base name, drops names that lack either one, and deletes files of unrecognized type.
 * InitScanFileInfo turns each pair into a ProgramFile by reading the ini and the Config.xml inside
 * the unzipped archive. The fresh list is then merged into the saved config and written back, and
 * imports write uploaded bytes into the same folder and run the same pairing and parsing on just
 * those files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SelnoTor.LibManage.Models;
using ProgramInfo.Entity;
using Nova.SampleFrameWork.Utilities;
using ApplicationConstants = Nova.SampleFrameWork.Utilities.Helper.ApplicationConstants;
using Common.Log;
using Commom.Helper;
using SyveTra.GigabitSystem.HardwareUpdate;
using Nova.DMLayer.Common;
using System.IO;
using System.Xml.Linq;

namespace SelnoTor.LibManage.ScanProvider
{
    public class FileOperation
    {
        #region
        /// <summary>
        /// Null until Load has built or read a config, so ScanFiles is null before then.
        /// </summary>
        private ProgramFiles _programFilesConfig = null;

        /// <summary>
        /// Returns the config's own list, so adding or removing through it changes what
        /// SaveProgramFileConfig writes.
        /// </summary>
        public List<ProgramFile> ScanFiles { get => _programFilesConfig?.LibList; }
        /// <summary>
        /// Set from the first select element of the update cfg XML when a file with base name cfg
        /// and the XML extension is scanned; reset to empty when that file is blank, has no such
        /// element or fails to parse.
        /// </summary>
        public string MarkProgram { get; set; }
        #endregion

        public ProgramFiles ProgramFileConfig { get => _programFilesConfig; }

        #region Load
        /// <summary>
        /// Errors anywhere in the scan or merge are logged and swallowed, so the final save is
        /// skipped and the config keeps whatever state it had reached.
        /// </summary>
        public void Load(string defaultFolderId)
        {
            try
            {
                InitFilesOrGetConfigFile(defaultFolderId);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("SelnoTor.LibManage.ScanProvider.FileOperation.Load", ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private void InitFilesOrGetConfigFile(string defaultFolderId)
        {
            List<ProgramFile> tmpProgramFiles = new List<ProgramFile>();

            // Subfolders are scanned too, but pairing is by base name only, so same-named files in
            // different subfolders collapse into one entry whose paths come from the last one
            // seen.
            var programFiles = System.IO.Directory.GetFiles(LibCommon.ScanFilePath, "*", System.IO.SearchOption.AllDirectories);
            tmpProgramFiles.AddRange(InitScanFiles(programFiles, defaultFolderId));

            // Up to two passes: an existing config that fails to load gets one retry before the
            // fallback below replaces it.
            bool isAlreadyInit = false;
            int tryTime = 2;
            while (tryTime > 0 && !isAlreadyInit)
            {
                tryTime--;
                if (System.IO.File.Exists(LibCommon.ScanFileConfigPath))
                {
                    // LoadConfigFile fills _programFilesConfig through the ref argument; on false
                    // the loop tries again.
                    isAlreadyInit = XmlOperation.LoadConfigFile(LibCommon.ScanFileConfigPath, ref _programFilesConfig);

                    if (!isAlreadyInit)
                    {
                        continue;
                    }

                    //如果本地硬盘文件夹文件被删除，则删除配置文件中对应的。
                    _programFilesConfig.LibList.RemoveAll(w => !tmpProgramFiles.Exists(e => e.FileName == w.FileName));

                    //如果本地硬盘文件夹文件被粘贴，则根据路径读取ini,zip文件并添加到配置文件中。
                    var addProgramFiles = tmpProgramFiles.Where(w => !_programFilesConfig.LibList.Exists(e => e.FileName == w.FileName));
                    // Matching is by FileName only, so a package replaced on disk under the same
                    // name keeps its stored entry, which the loop below then refreshes.
                    if (addProgramFiles != null && addProgramFiles.Any())
                    {
                        _programFilesConfig.LibList.AddRange(addProgramFiles);
                    }

                    //更新文件夹里的可修改数据
                    var libList = _programFilesConfig.LibList;
                    // Only ini- and archive-derived fields are refreshed; stored Number, FolderId,
                    // paths, ModifyTime and Version keep their saved values, so a package's folder
                    // assignment survives a rescan.
                    foreach (var lib in libList)
                    {
                        var item = tmpProgramFiles.FirstOrDefault(f => f.FileName == lib.FileName);
                        if (item is null)
                        {
                            continue;
                        }
                        lib.IniInfo = item.IniInfo;
                        lib.ChipSupports = item.ChipSupports;
                        lib.MCUVersion = item.MCUVersion;
                        lib.MCUNote = item.MCUNote;
                        lib.FPGAVersion = item.FPGAVersion;
                        lib.FPGANote = item.FPGANote;
                        lib.FileTypeStr = item.FileTypeStr;
                    }
                }
                else
                {
                    // With no config on disk, the scan result becomes the config unchanged and is
                    // written out below.
                    _programFilesConfig = new ProgramFiles() { LibList = tmpProgramFiles };
                    isAlreadyInit = true;
                }
            }

            // Reached only when the config file existed but both load attempts failed, so the
            // unreadable file is overwritten.
            if (!isAlreadyInit)
            {
                _programFilesConfig = new ProgramFiles() { LibList = tmpProgramFiles };
            }

            // Saves even when nothing changed, so after a successful Load the file on disk matches
            // the merged list.
            SaveProgramFileConfig();
        }



        /// <summary>
        /// The index passed on counts complete pairs, not kept results, so a pair whose ini can't
        /// be read leaves a gap: pairs A, B, C with B unreadable give Numbers 1 and 3.
        /// </summary>
        private List<ProgramFile> InitScanFiles(string[] scanFiles, string defaultFolderId)
        {
            List<ProgramFile> programFiles = new List<ProgramFile>();
            List<ScanProgramFileInfo> initFiles = SetInitInfo(scanFiles);
            for (int i = 0; i < initFiles?.Count; i++)
            {
                var item = InitScanFileInfo(initFiles[i], i, defaultFolderId);
                if (item != null)
                {
                    programFiles.Add(item);
                }
            }
            return programFiles;
        }

        /// <summary>
        /// Returns null when the ini yields nothing or any step throws, including a null info;
        /// callers drop null results.
        /// </summary>
        private ProgramFile InitScanFileInfo(ScanProgramFileInfo info, int index, string defaultFolderId)
        {
            try
            {

                //获取文件基础信息
                ProgramFile file = new ProgramFile();
                file.Number = index + 1;
                file.FileName = info.Name;
                // SetInitInfo sets IsScanPro on every kept pair, so this branch runs for each one.
                if (info.IsScanPro)
                {
                    file.FileTypeStr = LangStrResource.ModeBase.GetLangStrEx("接收卡程序", "CabinetStr_ReceiveCarePro");
                    file.FileType = ProgramFileType.接收卡程序;
                }
                file.FilePath = info.PathStr;
                file.FileIniPath = info.IniPathStr;
                file.IniInfo = IniOperation.GetIniInfo(file.FileIniPath);
                if (file.IniInfo == null)
                {
                    return null;
                }
                // The ini's time string is preferred; when blank, the zip's last write time is
                // formatted instead.
                file.ModifyTime = string.IsNullOrWhiteSpace(file.IniInfo.time) ? System.IO.Directory.GetLastWriteTime(file.FilePath).ToString("yyyy-MM-dd HH:mm:ss") : file.IniInfo.time;
                file.FileModel = file.IniInfo?.basicInfo?.type;
                file.ChipSupports = new List<IniChipInfo>();

                // Chip entries and their FieldFreqAdaps are copied into new objects, so the
                // ProgramFile's chip list isn't the same instance as the one in IniInfo.
                for (int i = 0; i < file.IniInfo?.ChipSupports?.Count; i++)
                {
                    IniChipInfo iniChipInfo = new IniChipInfo();
                    iniChipInfo.ChipCode = file.IniInfo.ChipSupports[i].ChipCode;
                    iniChipInfo.ChipName = file.IniInfo.ChipSupports[i].ChipName;
                    iniChipInfo.ChipType = file.IniInfo.ChipSupports[i].ChipType;
                    iniChipInfo.FieldFreqAdaps = new Dictionary<string, bool>();

                    foreach (var fieldFreq in file.IniInfo.ChipSupports[i].FieldFreqAdaps)
                    {
                        iniChipInfo.FieldFreqAdaps.Add(fieldFreq.Key, fieldFreq.Value);
                    }
                    file.ChipSupports.Add(iniChipInfo);
                }


                file.Version = file.IniInfo?.data?.dataVersion;
                file.FolderId = defaultFolderId;

                //解压文件，读取Config.xml文件并设置固件版本号，备注信息。
                if (Directory.Exists(ApplicationConstants.TEMP_CONFIG_FILE))
                {
                    // The shared temp folder is cleared before each unzip so files left from the
                    // previous archive can't be read as this one's Config.xml.
                    Directory.Delete(ApplicationConstants.TEMP_CONFIG_FILE, true);
                }
                if (ZipUtils.UnZip(file.FilePath, ApplicationConstants.TEMP_CONFIG_FILE))
                {
                    string configFilePath = ApplicationConstants.TEMP_CONFIG_FILE + "\\Config.xml";
                    // If the archive unpacked into subfolders, Config.xml is read from the first
                    // one GetDirectories returns instead of the root.
                    var direbuillds = Directory.GetDirectories(ApplicationConstants.TEMP_CONFIG_FILE);
                    if (direbuillds != null && direbuillds.Any())
                    {
                        configFilePath = direbuillds[0] + "\\Config.xml";
                    }

                    DataPackage dp = new DataPackage();
                    XmlHelper.DeSerializeData(configFilePath, ref dp);
                    // Labels are compared case-sensitively and others are ignored; a repeated
                    // label leaves the last entry's values. If the unzip fails, versions and notes
                    // stay unset but the file is still returned.
                    foreach (FileConfigInfo fileInfo in dp.FileConfigInfoList)
                    {
                        //接收卡固件版本号
                        if (fileInfo.FileLabel.Equals("MCU"))
                        {
                            file.MCUVersion = fileInfo.Version;
                            file.MCUNote = fileInfo.Remark;
                        }
                        //fpag固件版本号
                        if (fileInfo.FileLabel.Equals("FPGA"))
                        {
                            file.FPGAVersion = fileInfo.Version;
                            file.FPGANote = fileInfo.Remark;
                        }
                    }
                }

                return file;
            }
            catch (Exception ex)
            {

                LogHelper.WriteLog("FileOperation.InitScanFileInfo", ex);
                return null;
            }

        }
        #endregion
        #region SwitchLanguage
        /// <summary>
        /// Only the display text of receive-card entries is refreshed after a language change; it
        /// needs Load to have built the config first.
        /// </summary>
        public void SwitchLanguage()
        {
            ScanFiles.ForEach(x =>
            {
                if (x.FileType == ProgramFileType.接收卡程序)
                {
                    x.FileTypeStr = LangStrResource.ModeBase.GetLangStrEx("接收卡程序", "CabinetStr_ReceiveCarePro");
                }
            });
        }
        #endregion

        /// <summary>
        /// Groups paths by base name: a.zip plus a.ini give one entry holding both paths, while
        /// b.zip alone is dropped at the end. Any file that isn't a zip, an ini, the cfg XML, the
        /// scan config XML or the folder config text file is deleted from disk.
        /// </summary>
        private List<ScanProgramFileInfo> SetInitInfo(string[] scanFiles)
        {
            List<ScanProgramFileInfo> result = new List<ScanProgramFileInfo>();
            for (int index = 0; index < scanFiles?.Length; index++)
            {
                var ext = System.IO.Path.GetExtension(scanFiles[index]);
                string fileNameStr = System.IO.Path.GetFileNameWithoutExtension(scanFiles[index]);
                // The lookup runs before the extension check so the second file of a pair
                // completes the entry created by the first.
                var item = result.Find(c => c.Name == fileNameStr);
                if (ext == LibCommon.ZipExtension)
                {
                    bool isHaveValue = true;
                    if (item == null)
                    {
                        item = new ScanProgramFileInfo();
                        isHaveValue = false;
                    }
                    item.HaveScan = true;
                    item.Name = fileNameStr;
                    item.PathStr = scanFiles[index];
                    item.IsScanPro = true;
                    if (!isHaveValue)
                    {
                        result.Add(item);
                    }
                }
                else if (ext == LibCommon.IniExtension)
                {
                    bool isHaveValue = true;
                    if (item == null)
                    {
                        item = new ScanProgramFileInfo();
                        isHaveValue = false;
                    }
                    item.HaveIni = true;
                    item.Name = fileNameStr;
                    item.IniPathStr = scanFiles[index];
                    item.IsScanPro = true;
                    if (!isHaveValue)
                    {
                        result.Add(item);
                    }
                }
                else if (ext == LibCommon.XMLExtension && fileNameStr == "cfg")
                {
                    try
                    {
                        // The fixed UpdateCfgXMLFile path is read, not the scanned file's own
                        // path.
                        string updateCfgPath = LibCommon.UpdateCfgXMLFile;
                        string xmlContent = File.ReadAllText(updateCfgPath);
                        if (string.IsNullOrWhiteSpace(xmlContent))
                        {
                            this.MarkProgram = "";
                            continue;
                        }

                        XDocument document = XDocument.Load(updateCfgPath);
                        XElement imageType = document.Descendants("select").FirstOrDefault();
                        if (imageType != null)
                        {
                            string mark = imageType.Value;
                            this.MarkProgram = mark;
                        }
                        else
                        {
                            this.MarkProgram = "";
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog("FileOperation.SetInitInfo.解析固件程序失败", ex.ToString());
                        this.MarkProgram = "";
                    }

                }
                else if (ext == LibCommon.XMLExtension && fileNameStr == LibCommon.ScanFileConfigName)
                {
                    continue;
                }
                else if (ext == LibCommon.TxtExtension && fileNameStr == LibCommon.ScanFileFolderConfigName)
                {
                    continue;
                }
                else
                {
                    // Uploaded files pass through here too, so an unrecognized upload is removed
                    // right after being written.
                    System.IO.File.Delete(scanFiles[index]);
                }
            }

            //删除不符合的项
            var delItems = result.FindAll(c => !c.HaveIni || !c.HaveScan);

            // Removal waits until every path is seen, because a pair can be completed by a later
            // file.
            for (int i = 0; i < delItems?.Count; i++)
            {
                result.Remove(delItems[i]);
            }
            return result;
        }
        #region 保存 配置文件

        /// <summary>
        /// Writes the in-memory config; changes made through ImportFile or ScanFiles stay unsaved
        /// until this is called.
        /// </summary>
        public void SaveProgramFileConfig()
        {
            XmlOperation.SaveConfigFile(LibCommon.ScanFileConfigPath, _programFilesConfig);
        }

        /// <summary>
        /// Writes the given config without replacing _programFilesConfig, so memory and disk differ
        /// until the next Load.
        /// </summary>
        public void UpdateProgramFileConfig(ProgramFiles programFilesConfig)
        {
            XmlOperation.SaveConfigFile(LibCommon.ScanFileConfigPath, programFilesConfig);
        }

        #endregion

        #region 导入操作
        /// <summary>
        /// Only Image imports are handled, others return null. A same-named entry is replaced in
        /// memory only, without saving.
        /// </summary>
        public ProgramFile ImportFile(string fileName, string targetFolderId, Dictionary<string, byte[]> buff,
            ProgramFileEnum fileEnum)
        {
            ProgramFile programFile = null;
            if (fileEnum == ProgramFileEnum.Image)
            {
                programFile = ImportProgramFileByImage(fileName, targetFolderId, buff);
            }

            if (programFile == null)
            {
                return null;
            }
            // FileName holds a base name without extension, so only a fileName in that form can
            // match and be replaced.
            var oldProgramFile = ScanFiles.FirstOrDefault(f => f.FileName == fileName);
            if (oldProgramFile != null)
            {
                ScanFiles.Remove(oldProgramFile);
            }
            ScanFiles.Add(programFile);
            return programFile;
        }

        /// <summary>
        /// Each key is a file name relative to the scan folder; keys resolving outside it are
        /// logged and skipped, and existing files are overwritten. Only the first complete pair is
        /// parsed, with Number 1; if none was uploaded, info is null and the result is null.
        /// </summary>
        public ProgramFile ImportProgramFileByImage(string fileName, string targetFolderId, Dictionary<string, byte[]> buffDict)
        {
            List<string> uploadPaths = new List<string>();
            foreach (var item in buffDict)
            {
                string uploadPath = System.IO.Path.Combine(LibCommon.ScanFilePath, item.Key);
                if (!IsInsideFolder(LibCommon.ScanFilePath, uploadPath))
                {
                    LogHelper.WriteLog("FileOperation.ImportProgramFileByImage", "Invalid file name: " + item.Key);
                    continue;
                }
                System.IO.File.WriteAllBytes(uploadPath, item.Value);
                uploadPaths.Add(uploadPath);
            }
            var initFiles = this.SetInitInfo(uploadPaths.ToArray());
            ScanProgramFileInfo info = initFiles?.FirstOrDefault();
            ProgramFile programFile = InitScanFileInfo(info, 0, targetFolderId);
            return programFile;
        }

        /// <summary>
        /// Both paths are made absolute and the path must lie strictly under the root: the added
        /// separator keeps root C:\Lib from matching C:\Lib2\x.zip, and the length check rejects
        /// the root itself. A key like ..\x.zip resolves to C:\x.zip and fails.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string root = string.IsNullOrEmpty(baseFolder) ? Directory.GetCurrentDirectory() : Path.GetFullPath(baseFolder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? Path.Combine(Directory.GetCurrentDirectory(), path) : path);
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase) && fullPath.Length > root.Length;
        }
        #endregion

    }
    /// <summary>
    /// Holds one base name while pairing; it survives only when both HaveIni and HaveScan are true.
    /// </summary>
    public class ScanProgramFileInfo
    {
        public string Name { get; set; }
        public bool HaveIni { get; set; }
        public bool HaveScan { get; set; } = false;
        public string IniPathStr { get; set; }
        public string PathStr { get; set; }
        public bool IsScanPro { get; set; } = false;
    }
}
