/*
 * Builds cabinet export packages from receiver cards, in three output forms: a zipped file written
 * to disk, a name-to-bytes dictionary, or a typed list of NCP file entries. For each card, the
 * builder resolves the card's ini file and picks MX or CX mode. It then adds a zipped .cfg entry
 * from GetCfgConfingData, followed by the program firmware and ini. After the loop it appends
 * manifest.json from GetNcfPackageRoot and a copy of manufacturer.json. Public entry points store
 * the description in _nCFExtend before building, because the manifest and SetNCPsoft read it.
 * Building changes shared selection state: the card's selected mode, the global
 * NowSelectChipCommon and CommonConstValue's ReceiverCardInstance.
 */
using ChipCommon;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common;
using Common.ConfigAPPSet;
using Common.ImageQuality;
using Common.ImageQuality.CommonData;
using Common.Log;
using Common.Params;
using Common.Public.Enums;
using Commom.Helper;
using LangStrResource;
using Nova.SampleFrameWork.Common;
using Nova.SampleFrameWork.Utilities;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.Helper;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.ScanBoard.Mode;
using SelnoTor.LibManage;
using SelnoTor.LibManage.Models;
using SelnoTor.LibManage.ScanProvider;
using ScanBoardAccessor.Opration;
using SI.ControllerMode;
using Singleton;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using static Nova.SampleFrameWork.Utilities.NcfPackageUtils;

namespace SelnoTor.NCF
{
    public class NCFOperation : AbstractService<NCFOperation>
    {
        /// <summary>
        /// Each public export call overwrites this description. GetNcfPackageRoot copies it into
        /// the manifest and uses it as the manufacturer fallback, and GetCfgConfingData passes it
        /// to SetNCPsoft.
        /// </summary>
        public Description _nCFExtend = new Description();
        /// <summary>
        /// _code and _errorStr are written only by GetNcfDataDict and GetNcfDataDic, when a card
        /// has no bound program. The public methods copy them into their out parameters when the
        /// build yields nothing.
        /// </summary>
        private ExportErrorCode _code = ExportErrorCode.NoFile;
        private string _errorStr = string.Empty;
        #region 常量
        /// <summary>
        /// The bin entry uses ".bin" for MX and ".tlvBin" for CX, both in the .cfg zip and in its
        /// config.json file list.
        /// </summary>
        private string _binExtension = ".bin";
        private string _tlvBinExtension = ".tlvBin";
        /// <summary>
        /// Source labels written into config.json: the rcfgx2 and bin entries use this one, and the
        /// Mode.zip entry uses _modeSource.
        /// </summary>
        private string _cfgSource = "Cabinet tools";
        private string _modeSource = "Mode";
        /// <summary>
        /// Version string stamped on every file item listed in a cabinet's config.json.
        /// </summary>
        private string _version = "1.0.0";
        /// <summary>
        /// Each cabinet's converted card data is stored as cabName plus this extension, for example
        /// "A.rcfgx2".
        /// </summary>
        private string _rcfgxExtension = ".rcfgx2";
        /// <summary>
        /// Every cabinet's zipped configuration becomes one package entry named with this suffix,
        /// for example "A.cfg".
        /// </summary>
        private string _cfg = ".cfg";
        #endregion

        #region 公共方法


        /// <summary>
        /// 导出箱体列表
        /// </summary>
        /// <param name="dicRec"><程序名(key),接收卡信息(value)></param>
        /// <param name="isNcp">是否导出的是Ncp文件格式，true:Ncp ,false:Ncf2，目前所有外部导出统一使用true</param>
        /// <param name="outFileName">输出文件</param>
        /// <param name="nCFExtend">描述信息</param>
        /// <param name="code">错误码提示</param>
        /// <param name="errorStr">错误信息</param>
        /// <returns>true：成功 false：失败</returns>
        public bool ExportCabinetList(Dictionary<string, ReceiverCard> dicRec, bool isNcp, string outFileName, Description nCFExtend,
                                        out ExportErrorCode code, out string errorStr, List<CabinetFile> cabinetFiles)
        {
            // The out values are set before any work, so the exception path returns code NoFile
            // and an empty message.
            code = ExportErrorCode.NoFile;
            errorStr = string.Empty;
            this._nCFExtend = nCFExtend;
            try
            {
                // A null result is treated as failure, and the code and message last stored by the
                // builder are reported.
                byte[] data = GetNcfData(dicRec, isNcp, cabinetFiles);
                if (data == null)
                {
                    code = this._code;
                    errorStr = this._errorStr;
                    return false;
                }
                // File.WriteAllBytes creates the file or replaces an existing one with the
                // finished package bytes.
                File.WriteAllBytes(outFileName, data);
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions from any step end up here, for example a duplicate entry name
                // rejected by Dictionary.Add or an unreadable report or program file; the out code
                // stays NoFile.
                LogHelper.WriteLog("NCFOperation.ExportCabinetList", ex);
                return false;
            }
        }
        /// <summary>
        /// 导出箱体列表（仅组装字典）
        /// </summary>
        /// <param name="dicRec"><程序名(key),接收卡信息(value)></param>
        /// <param name="nCFExtend">描述信息</param>
        /// <param name="code">错误码提示</param>
        /// <param name="errorStr">错误信息</param>
        /// <returns>导出文件字典</returns>
        public Dictionary<string, byte[]> ExportCabinetFolders(Dictionary<string, ReceiverCard> dicRec, Description nCFExtend,
                                                        out ExportErrorCode code, out string errorStr, List<CabinetFile> cabinetFiles)
        {
            // This starts as an empty dictionary so that the catch returns an empty result when
            // the builder throws. When a card lacks a program, the builder returns null and that
            // null is passed back unchanged.
            Dictionary<string, byte[]> dicFile = new Dictionary<string, byte[]>();
            code = ExportErrorCode.NoFile;
            errorStr = string.Empty;
            this._nCFExtend = nCFExtend;
            try
            {
                dicFile = GetNcfDataDict(dicRec, cabinetFiles);
                // This check covers both the null return from a missing program and an empty
                // dictionary, and copies the stored error in either case.
                if ((dicFile?.Count ?? 0) == 0)
                {
                    code = this._code;
                    errorStr = this._errorStr;
                    return dicFile;
                }
                return dicFile;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("NCFOperation.ExportCabinetList", ex);
                return dicFile;
            }
        }
        /// <summary>
        /// 获取ncp文件的字典列表
        /// </summary>
        /// <param name="dicRec"><程序名(key),接收卡信息(value)></param>
        /// <param name="nCFExtend">描述信息</param>
        /// <param name="code">错误码提示</param>
        /// <param name="errorStr">错误信息</param>
        /// <returns>导出文件字典</returns>
        public List<NCPFileInfo> ExportNCPFileData(Dictionary<string, ReceiverCard> dicRec, Description nCFExtend,
                                                        out ExportErrorCode code, out string errorStr, List<CabinetFile> cabinetFiles)
        {
            code = ExportErrorCode.NoFile;
            errorStr = string.Empty;
            this._nCFExtend = nCFExtend;
            try
            {
                // The list form uses NCP naming for every cabinet and adds one firmware and one
                // ini entry per card, even when cards share a program.
                var list = GetNcfDataDic(dicRec, cabinetFiles);
                if (list == null)
                {
                    code = this._code;
                    errorStr = this._errorStr;
                    return null;
                }
                return list;
            }
            catch (Exception ex)
            {
                // Only the exception message is logged here; the out code stays NoFile.
                LogHelper.WriteLog(new MsgInfo() { Caption = "ExportNCPFileData", Content = $"生成NCP文件数据异常，Exception={ex.Message}", ErrLevel = ErrLevel.Level1 });
                return null;
            }
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 获取开机屏配置项参数信息
        /// </summary>
        /// <param name="cardConst">接收卡信息</param>
        /// <param name="cabName">箱体名称</param>
        /// <param name="mode">当前连接模式(CX和MX的区别)</param>
        /// <param name="cardIni">驱动文件信息</param>
        /// <returns></returns>
        private byte[] GetCfgConfingData(ReceiverCard card, string cabName, EquipmentConnectionMode mode, ScanCardIni cardIni, List<CabinetFile> cabinetFiles)
        {
            string reportPath = null;
            string rcfgxPath;
            // The mode index is saved because ChangeCardMode and MutiModeFile below both change
            // the card's selected mode; it is put back just before zipping.
            int chipModelSelectIndex = card.SelectChipModelIndex;
            // The library copy is looked up under the hex form of the card's cabinet config id; a
            // copy named after the cabinet also counts.
            var newLibraryRcfgxPath = Path.Combine(
                LibCommon.CabinetLibByIdPath, FileIdHelper.ToHexStrFromByte(card.CabinetConfigGuid) + this._rcfgxExtension);
            // If either library file exists, the rcfgx2 and report paths point into the id-based
            // file folder; otherwise they point into the default cabinet library. Only the file
            // name of rcfgxPath is used later, but reportPath is actually read.
            if (File.Exists(newLibraryRcfgxPath)
                || File.Exists(Path.Combine(LibCommon.CabinetLibByIdPath, cabName + this._rcfgxExtension)))
            {
                rcfgxPath = Path.Combine(LibFileConfig.GetInstance().GetFileConfig().CabinetFileByIdPath, cabName + this._rcfgxExtension);
                if (!string.IsNullOrEmpty(card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName))
                {
                    reportPath = Path.Combine(LibFileConfig.GetInstance().GetFileConfig().CabinetFileByIdPath, card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName);
                }
            }
            else
            {
                rcfgxPath = Path.Combine(LibCommon.DefaultCabinetLibpath, cabName + this._rcfgxExtension);
                if (!string.IsNullOrEmpty(card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName))
                {
                    reportPath = Path.Combine(LibCommon.DefaultCabinetLibpath, card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName);
                }
            }

            // This value is the bin entry name, not just an extension: for cabinet "A" it is
            // "A.bin" in MX mode and "A.tlvBin" otherwise.
            string binExtension = string.Empty;
            if (mode == EquipmentConnectionMode.MX)
            {
                binExtension = cabName + this._binExtension;
            }
            else
            {
                binExtension = cabName + this._tlvBinExtension;
            }
            Dictionary<string, byte[]> dicFile = new Dictionary<string, byte[]>();
            //加入cfg文件读取
            var cfgRoot = GetCfgRootInfo(card, cabName, mode, cardIni, cabinetFiles);
            // config.json is built before the mode is forced to 0, so its curModeName records the
            // mode that was selected when the export started.
            dicFile.Add("config.json", Encoding.UTF8.GetBytes(JsonUtils.ToJsonAndFormat(cfgRoot)));

            #region 校正报告

            if (!string.IsNullOrEmpty(card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName))
            {
                // The report is read from the folder chosen above. A missing file throws, which
                // aborts the whole export in the public method's catch.
                dicFile.Add(card.ConstData.CabinetConstructionInfo.FilePropertySet.CabinetReportName, File.ReadAllBytes(reportPath));
            }
            #endregion

            // SetNCPsoft receives the baseInfo that was just serialised, together with the stored
            // export description.
            NormalSingleton<CnovertNCPsoft>.Instance.SetNCPsoft(card, this._nCFExtend, cfgRoot.baseInfo);
            //强制更改回标准模式
            if (card.ChipList != null && card.ChipList.Count > 0)
            {
                // From here on mode 0 is selected, so the generated bin and the rcfgx2 conversion
                // below are produced with the first mode in place.
                ChangeCardMode(card, 0);
            }
            //保存数据时用
            if (card.Program.IniInfo != null && card.Program.IniInfo.FunctionBytes != null)
            {
                FunctionHelper.ConvertToFunctionByByte(card.Program.IniInfo.FunctionBytes);
            }
            // An existing bin in the cabinet's own library folder is preferred. Otherwise one is
            // generated, but for CX that generator returns null, so the entry is added with null
            // data.
            var binData = TryReadExistingBinFromCabinetLibByIdRoot(cabName, mode);
            if (binData == null)
            {
                binData = GetBinByReceiverCard(card, mode, true, false);
            }
            dicFile.Add(binExtension, binData);

            // Dictionary.Add throws if a key already exists, so the bin and rcfgx2 names must
            // differ; they do because their extensions differ.
            dicFile.Add(Path.GetFileName(rcfgxPath), NormalSingleton<CnovertNCPsoft>.Instance.ConvertCardToByte(card));
            if (card.ChipList != null && card.ChipList.Count > 0)
            {
                // MutiModeFile walks every mode and leaves the last one selected; the saved index
                // is restored further down.
                dicFile.Add("Mode.zip", MutiModeFile(card, mode));
            }
            // Each adjust-data blob is stored under a fixed subfolder and then cleared on the
            // card. A later export of the same card object therefore omits it unless the data is
            // loaded again.
            var basicTest = card.DisplayMarkInfo.BasicTestData;
            if (basicTest?.Any() == true)
            {
                dicFile.Add($"CabinetAdjustData/DisplayMarkInfo/BasicTest/{card.DisplayMarkInfo.BasicTestFileName}", basicTest);
                card.DisplayMarkInfo.BasicTestData = null;
            }

            var linear = card.CalibrationReportInfo.LinearData;
            if (linear?.Any() == true)
            {
                dicFile.Add($"CabinetAdjustData/CorrectionInfo/LinearCorrectionInfo/{card.CalibrationReportInfo.LinearFileName}", linear);
                card.CalibrationReportInfo.LinearData = null;
            }

            var colorCoupling = card.CalibrationReportInfo.ColorCouplingData;
            if (colorCoupling?.Any() == true)
            {
                dicFile.Add($"CabinetAdjustData/CorrectionInfo/ColorCouplingCorrectionInfo/{card.CalibrationReportInfo.ColorCouplingFileName}", colorCoupling);
                card.CalibrationReportInfo.ColorCouplingData = null;
            }

            // The selected mode index is set back to the value saved at the start; the rest of the
            // chip state is left as the earlier steps set it.
            card.SelectChipModelIndex = chipModelSelectIndex;
            // The entries are zipped with UTF-8 names, and the resulting bytes become this
            // cabinet's single .cfg entry in the package.
            return ZipUtils.CompressionData(dicFile, null, default(ZipType), Encoding.UTF8);
        }

        /// <summary>
        /// 从箱体库目录读取已存在的Bin文件
        /// </summary>
        /// <param name="cabName">箱体名称</param>
        /// <param name="mode">当前连接模式</param>
        /// <returns>不存在或读取失败时返回null</returns>
        private byte[] TryReadExistingBinFromCabinetLibByIdRoot(string cabName, EquipmentConnectionMode mode)
        {
            // An empty name returns null, which makes the caller fall back to generating the bin.
            if (string.IsNullOrEmpty(cabName))
            {
                return null;
            }
            string extension = mode == EquipmentConnectionMode.MX ? this._binExtension : this._tlvBinExtension;
            // The expected layout is root/cabName/cabName.ext; for cabinet "A" in MX mode that is
            // root/A/A.bin. Trailing separators are stripped from the root before combining.
            string rootPath = LibCommon.CabinetLibByIdPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            string binPath = Path.Combine(rootPath, cabName, cabName + extension);
            try
            {
                // A missing file returns null without logging. A read failure is logged at Level2
                // and also returns null, so the caller falls back to generation.
                if (File.Exists(binPath))
                {
                    return File.ReadAllBytes(binPath);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "NCFOperation.TryReadExistingBinFromCabinetLibByIdRoot",
                    Content = $"{binPath} {ex.Message}",
                    ErrLevel = ErrLevel.Level2
                });
            }
            return null;
        }

        /// <summary>
        /// 读取设备加载的发送卡文件
        /// </summary>
        /// <param name="card"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public byte[] GetBinByReceiverCard(ReceiverCard card, EquipmentConnectionMode mode, bool isSend = true, bool smartSet = false)
        {
            #region 导出Bin文件

            // Only the MX branch assigns data; CX and any other mode return null. In MX, smartSet
            // picks the smart variant, otherwise GetV3BinData is called with false and the isSend
            // flag.
            byte[] data = null;
            BinOperate bin = new BinOperate();
            switch (mode)
            {
                case EquipmentConnectionMode.CX:
                    break;
                case EquipmentConnectionMode.MX:
                    if (smartSet)
                    {
                        data = bin.GetV3SmartBinData();
                    }
                    else
                    {
                        data = bin.GetV3BinData(false, isSend);
                    }
                    break;
                default:
                    break;
            }
            return data;
            #endregion
        }
        private CfgRoot GetCfgRootInfo(ReceiverCard card, string cabName, EquipmentConnectionMode mode, ScanCardIni cardIni, List<CabinetFile> cabinetFiles)
        {

            CfgRoot cfg = new CfgRoot();
            //箱体基本信息
            cfg.baseInfo = card.CabFileToDimensions(cabinetFiles);
            cfg.baseInfo.manufacture = card.ConstData.CabinetConstructionInfo.FilePropertySet.Manufacturer;
            cfg.baseInfo.AmendmentNum = card.ConstData.CabinetConstructionInfo.FilePropertySet.AmendmentNum;
            // These NCP parameters come from the first chip entry, whatever mode is selected. Each
            // value is parsed from its string form, and a missing key or unparsable text leaves
            // the field as it was; for example "3840" sets RefreshRate to 3840, while "abc" is
            // skipped.
            if (card.ChipList != null && card.ChipList.Count > 0)
            {
                IChipCommon iChip = (IChipCommon)card.ChipList[0];
                var paramDic = iChip.GetCurrentModelNCPParam();
                if (paramDic.ContainsKey("refreshRate")
                && int.TryParse(paramDic["refreshRate"].ToString(), out var refreshRate))
                {
                    cfg.baseInfo.RefreshRate = refreshRate;
                }
                if (paramDic.ContainsKey("grayDepth")
              && int.TryParse(paramDic["grayDepth"].ToString(), out var grayDepth))
                {
                    cfg.baseInfo.GrayDepth = grayDepth;
                }
                if (paramDic.ContainsKey("scanType")
              && int.TryParse(paramDic["scanType"].ToString(), out var scanType))
                {
                    cfg.baseInfo.ScanType = scanType;
                }
                if (paramDic.ContainsKey("imageLink")
                && int.TryParse(paramDic["imageLink"].ToString(), out var imageLink))
                {
                    cfg.baseInfo.ImageLink = imageLink;
                }
                // bool.TryParse accepts "True" or "false" in any letter case; any other text
                // leaves MagicGraySwitch unchanged.
                if (paramDic.ContainsKey("magicGraySwitch")
                && bool.TryParse(paramDic["magicGraySwitch"].ToString(), out var magicGraySwitch))
                {
                    cfg.baseInfo.MagicGraySwitch = magicGraySwitch;
                }
                if (paramDic.ContainsKey("enhanceGrayDepth")
               && int.TryParse(paramDic["enhanceGrayDepth"].ToString(), out var enhanceGrayDepth))
                {
                    cfg.baseInfo.EnhanceGrayDepth = enhanceGrayDepth;
                }
            }
            // The ini-derived fields are filled only when the card has an ini path; the cardIni
            // object itself may still be null.
            if (card.Program.ProgramIniFilePath != null)
            {
                try
                {
                    cfg.baseInfo.cardModel = cardIni?.basicInfo?.type;
                    cfg.baseInfo.moduleID = cardIni?.basicInfo?.moduleID;
                    // A leading V or v is stripped, so "V1.2.3" becomes "1.2.3". If data exists
                    // but dataVersion is null, TrimStart throws. The catch then keeps the fields
                    // assigned so far and skips the rest.
                    cfg.baseInfo.firmwareVersion = cardIni?.data?.dataVersion.TrimStart('V', 'v');
                    cfg.baseInfo.firmwareNote = cardIni?.data?.dataNote;
                    // The frame delay falls back to 1 when cardIni or its data section is absent.
                    cfg.baseInfo.frameDelay = cardIni?.data?.frameDelay == null ? 1 : cardIni.data.frameDelay;
                    cfg.baseInfo.type = cardIni?.type;
                    // The selected mode index must be within Modes; otherwise the exception is
                    // caught and curModeName stays unset.
                    cfg.baseInfo.curModeName = card.Modes[card.SelectChipModelIndex];
                    cfg.baseInfo.curFrameName = null;
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Content = $"NCFOperation.GetCfgRootInfo error {ex.ToString()}"
                    });
                }

            }


            //文件信息(因对应文件名不一样，cfg文件里面的对应文件进行区分)
            cfg.files = new List<FilesItemInCfg>();
            // The type string is "MX" only for MX mode and "CX" for any other mode.
            string type = "CX";
            if (mode == EquipmentConnectionMode.MX)
            {
                type = "MX";
            }
            else if (mode == EquipmentConnectionMode.CX)
            {
                type = "CX";
            }
            // This file name is the same cabName plus .rcfgx2 that GetCfgConfingData stores in the
            // zip, so the list matches the zip contents.
            cfg.files.Add(new FilesItemInCfg()
            {
                fileName = $"{cabName}{this._rcfgxExtension}",
                cabinetRcfgxName = cabName,
                type = type,
                source = this._cfgSource,
                version = this._version
            });
            // This gives .bin for MX, .tlvBin for CX, and .bin for any other mode. The builders
            // only pass MX or CX, so the name matches the bin entry GetCfgConfingData adds.
            string binextension = this._binExtension;
            if (mode == EquipmentConnectionMode.MX)
            {
                binextension = this._binExtension;
            }
            else if (mode == EquipmentConnectionMode.CX)
            {
                binextension = this._tlvBinExtension;
            }
            cfg.files.Add(new FilesItemInCfg()
            {
                fileName = $"{cabName}{binextension}",
                cabinetRcfgxName = $"{cabName}{binextension}",
                type = type,
                source = this._cfgSource,
                version = this._version
            });
            // Mode.zip is listed under the same non-empty ChipList condition that decides whether
            // GetCfgConfingData adds it.
            if (card.ChipList != null && card.ChipList.Count > 0)
            {
                cfg.files.Add(new FilesItemInCfg()
                {
                    fileName = $"Mode.zip",
                    type = type,
                    source = this._modeSource,
                    version = this._version
                });
            }
            return cfg;
        }






        private byte[] MutiModeFile(ReceiverCard card, EquipmentConnectionMode mode)
        {
            // Collects one bin per mode, or one per frame rate of a mode, plus a config.json
            // describing all modes, and returns them as a zip.
            Dictionary<string, byte[]> dicFile = new Dictionary<string, byte[]>();

            //生成ncp文件
            MutiModeFileInfo muti = new MutiModeFileInfo();
            muti.modeFiles = new List<ModeFile>();
            muti.version = "1.0";
            var bExtension = "";
            if (mode == EquipmentConnectionMode.MX)
            {
                bExtension = this._binExtension;
            }
            else
            {
                bExtension = this._tlvBinExtension;
            }
            // The image-quality entries may arrive as typed objects or as other objects. Untyped
            // keys and values are deserialised from their ToString JSON, and a later entry whose
            // key compares equal overwrites an earlier one.
            Dictionary<CollectModelParent, ImageEngineCollectInfo> DicAllModeQualityTemp = new Dictionary<CollectModelParent, ImageEngineCollectInfo>();
            foreach (var item in card.ChipListImageQuality)
            {
                CollectModelParent parentKeytemp = null;
                ImageEngineCollectInfo parentValuetemp = null;
                if (!(item.Key is CollectModelParent))
                {
                    parentKeytemp = Commom.Helper.JsonHelper.FromJson<CollectModelParent>(item.Key.ToString());
                }
                else
                {
                    parentKeytemp = (CollectModelParent)item.Key;
                }
                if (!(item.Value is ImageEngineCollectInfo))
                {
                    parentValuetemp = Commom.Helper.JsonHelper.FromJson<ImageEngineCollectInfo>(item.Value.ToString());
                }
                else
                {
                    parentValuetemp = (ImageEngineCollectInfo)item.Value;
                }
                DicAllModeQualityTemp[parentKeytemp] = parentValuetemp;
            }

            // This loop needs a non-null ChipList and a Modes list at least as long as ChipList,
            // since each index is used in both.
            for (int i = 0; i < card.ChipList.Count; i++)
            {
                ModeFile modeFile = new ModeFile();
                var iChip = (IChipCommon)card.ChipList[i];
                modeFile.modeName = card.Modes[i];
                // Mode ids are 1-based and stored as a byte: index 0 becomes id 1, and index 2
                // becomes id 3.
                modeFile.modeID = (byte)(i + 1);
                // Only the first mode is marked selected in config.json, whichever mode the card
                // had selected.
                if (i == 0)
                {
                    modeFile.isSelect = true;
                }
                muti.modeFiles.Add(modeFile);
                // Mode i is selected on the card and in the global NowSelectChipCommon, and
                // initialised with LastState and then CabinetModeData. This happens before its
                // parameters are read and its bins are generated, and after the loop the card is
                // left on the last mode.
                card.SelectChipModelIndex = i;
                ChipCommon.ConstValue.NowSelectChipCommon = iChip;
                iChip.InitParam(TransferState.LastState);
                iChip.InitParam(TransferState.CabinetModeData);
                // These brightness defaults remain whenever no matching collection data is found
                // or the lookup fails.
                modeFile.isBrightnessOverDive = false;
                modeFile.brightnessCorrPre = 0;
                modeFile.brightnessCorrAfter = 0;
                modeFile.brightnessCur = 0;                
                // The same string-parsing rules as in GetCfgRootInfo apply, but here the values
                // come from the mode selected just above.
                var NCPparamDic = iChip.GetCurrentModelNCPParam();
                if (NCPparamDic.ContainsKey("refreshRate") && int.TryParse(NCPparamDic["refreshRate"].ToString(), out var refreshRate))
                { modeFile.refreshRate = refreshRate; }

                if (NCPparamDic.ContainsKey("grayDepth") && int.TryParse(NCPparamDic["grayDepth"].ToString(), out var grayDepth))
                {
                    modeFile.grayDepth = grayDepth;
                }

                if (NCPparamDic.ContainsKey("scanType") && int.TryParse(NCPparamDic["scanType"].ToString(), out var scanType))
                {
                    modeFile.scanType = scanType;
                }
                if (NCPparamDic.ContainsKey("magicGraySwitch")
                && bool.TryParse(NCPparamDic["magicGraySwitch"].ToString(), out var magicGraySwitch))
                {
                    modeFile.magicGraySwitch = magicGraySwitch;
                }
                if (NCPparamDic.ContainsKey("enhanceGrayDepth")
                && int.TryParse(NCPparamDic["enhanceGrayDepth"].ToString(), out var enhanceGrayDepth))
                {
                    modeFile.enhanceGrayDepth = enhanceGrayDepth;
                }
                if (NCPparamDic.ContainsKey("imageLink")
                && int.TryParse(NCPparamDic["imageLink"].ToString(), out var imageLink))
                {
                    modeFile.enhanceGrayDepth = imageLink;
                }
               
                // The brightness lookup runs only when the card holds image-quality entries.
                if(card.ChipListImageQuality != null)
                {
                    if (card.ChipListImageQuality?.Count > 0)
                    {
                        try
                        {
                            // The lookup frequency is the first default's fixed value, or its
                            // range maximum when the first default is a range; for a 60 to 120
                            // range it is 120. Entries match only when the mode name is equal and
                            // CollectHz equals this value exactly as a float.
                            float maxHz = (iChip.FrequencyDefaults.First()).FrequencyType == FrequencyTypeEnum.FixedValue ? 
                           (iChip.FrequencyDefaults.First()).FixedValue : (iChip.FrequencyDefaults.First()).RangeValueMax;
                            // When nothing matches, FirstOrDefault yields a default pair whose
                            // Value is null, so the check below skips the copy.
                            var collectInfo = DicAllModeQualityTemp.FirstOrDefault(x => x.Key.ModeName == iChip.ModeName&&maxHz== x.Key.CollectHz).Value;

                            if (collectInfo != null && collectInfo.LEDBrightInfo != null)
                            {
                                modeFile.isBrightnessOverDive = true;
                                // The brightness values are truncated to int, so 799.9 becomes
                                // 799.
                                modeFile.brightnessCorrPre = (int)collectInfo.LEDBrightInfo.BeforeCorrectBrightness;
                                modeFile.brightnessCorrAfter = (int)collectInfo.LEDBrightInfo.AfterCorrectBrightness;
                                modeFile.brightnessCur = (int)collectInfo.LEDBrightInfo.MaxBrightness;
                                // The three switch groups are copied field by field into the
                                // ModeFile's existing switch objects, one group for before
                                // correction, one for after and one for peak brightness.
                                modeFile.SwitchBeforeCorr.BrightnessSwitch = collectInfo.LEDBrightInfo.CorrectStateBefore.BrightnessSwitch;
                                modeFile.SwitchBeforeCorr.ColorSwitch = collectInfo.LEDBrightInfo.CorrectStateBefore.ColorSwitch;
                                modeFile.SwitchBeforeCorr.FullGrayCorrectSwitch = collectInfo.LEDBrightInfo.CorrectStateBefore.FullGrayCorrectSwitch;
                                modeFile.SwitchBeforeCorr.AutoCorrect20Swtich = collectInfo.LEDBrightInfo.CorrectStateBefore.AutoCorrect20Swtich;
                                modeFile.SwitchBeforeCorr.TempCorrectSwtich = collectInfo.LEDBrightInfo.CorrectStateBefore.TempCorrectSwtich;
                                modeFile.SwitchBeforeCorr.MultiBatchSwitch = collectInfo.LEDBrightInfo.CorrectStateBefore.MultiBatchSwitch;

                                modeFile.SwitchAfterCorr.BrightnessSwitch = collectInfo.LEDBrightInfo.CorrectStateAfter.BrightnessSwitch;
                                modeFile.SwitchAfterCorr.ColorSwitch = collectInfo.LEDBrightInfo.CorrectStateAfter.ColorSwitch;
                                modeFile.SwitchAfterCorr.FullGrayCorrectSwitch = collectInfo.LEDBrightInfo.CorrectStateAfter.FullGrayCorrectSwitch;
                                modeFile.SwitchAfterCorr.AutoCorrect20Swtich = collectInfo.LEDBrightInfo.CorrectStateAfter.AutoCorrect20Swtich;
                                modeFile.SwitchAfterCorr.TempCorrectSwtich = collectInfo.LEDBrightInfo.CorrectStateAfter.TempCorrectSwtich;
                                modeFile.SwitchAfterCorr.MultiBatchSwitch = collectInfo.LEDBrightInfo.CorrectStateAfter.MultiBatchSwitch;

                                modeFile.SwitchPeakBright.BrightnessSwitch = collectInfo.LEDBrightInfo.CorrectStatePeak.BrightnessSwitch;
                                modeFile.SwitchPeakBright.ColorSwitch = collectInfo.LEDBrightInfo.CorrectStatePeak.ColorSwitch;
                                modeFile.SwitchPeakBright.FullGrayCorrectSwitch = collectInfo.LEDBrightInfo.CorrectStatePeak.FullGrayCorrectSwitch;
                                modeFile.SwitchPeakBright.AutoCorrect20Swtich = collectInfo.LEDBrightInfo.CorrectStatePeak.AutoCorrect20Swtich;
                                modeFile.SwitchPeakBright.TempCorrectSwtich = collectInfo.LEDBrightInfo.CorrectStatePeak.TempCorrectSwtich;
                                modeFile.SwitchPeakBright.MultiBatchSwitch = collectInfo.LEDBrightInfo.CorrectStatePeak.MultiBatchSwitch;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure here, for example First throwing on an empty
                            // FrequencyDefaults, is logged, and this mode keeps the brightness
                            // defaults.
                            LogHelper.WriteLog("NCFOperation.MutiModeFile", ex);
                        }
                    }
                }
                
                //帧率信息
                var curHzIndex = iChip.SelectIndex;
                // Separate bins per frame rate are produced only for the NoVs, FlexVs and SetVs
                // frequency versions with at least one default; every other case gets a single bin
                // per mode.
                if (iChip.ChipPlugin != null && (iChip.ChipPlugin.VsFreqVersion == FreVerionEnum.NoVs || iChip.ChipPlugin.VsFreqVersion == FreVerionEnum.FlexVs || iChip.ChipPlugin.VsFreqVersion == FreVerionEnum.SetVs)
                    && iChip.FrequencyDefaults?.Count > 0)
                {
                    modeFile.frameRates = new List<FrameRate>();
                    //遍历帧率
                    for (int j = 0; j < iChip.FrequencyDefaults.Count; j++)
                    {
                        FrameRate frameRate = new FrameRate();
                        // The frame-rate name and the bin name both use FixedValue, even when the
                        // default is a range.
                        frameRate.frameRateName = iChip.FrequencyDefaults[j].FixedValue.ToString();
                        // The frame rate that was current before the loop is the one marked
                        // selected.
                        if (j == curHzIndex)
                        {
                            frameRate.isSelect = true;
                        }
                        else
                        {
                            frameRate.isSelect = false;
                        }
                        // Frequency j is selected and the chip reinitialised before its bin is
                        // generated, so each bin is made with that frequency in place.
                        iChip.SelectIndex = j;
                        iChip.InitParam(TransferState.CabinetModeData);
                        modeFile.frameRates.Add(frameRate);
                        // Each bin sits in a folder named after the mode, for example
                        // "Mode1\60.bin". Two modes with the same name, or two frequencies with
                        // the same fixed value, make Dictionary.Add throw, and that exception is
                        // not caught here.
                        dicFile.Add($"{modeFile.modeName}\\{iChip.FrequencyDefaults[j].FixedValue}{bExtension}", GetBinModeByReceiverCard(card, mode));
                    }
                    // The original frequency index is restored and the chip reinitialised, so the
                    // mode ends on the frequency it started with.
                    iChip.SelectIndex = curHzIndex;
                    iChip.InitParam(TransferState.CabinetModeData);
                }
                else
                {
                    // Without per-frame bins, the mode gets one bin at the zip root, for example
                    // "Mode1.bin".
                    dicFile.Add($"{modeFile.modeName}{bExtension}", GetBinModeByReceiverCard(card, mode));
                }
            }
            // config.json is added after the loop so that it lists every ModeFile built above.
            dicFile.Add("config.json", Encoding.UTF8.GetBytes(JsonUtils.ToJsonAndFormat(muti)));

            var zipData = ZipUtils.CompressionData(dicFile, null, default(ZipType), Encoding.UTF8);
            return zipData;
        }


        /// <summary>
        /// 根据Mode模式读取设备加载的发送卡文件
        /// </summary>
        /// <param name="card"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        public byte[] GetBinModeByReceiverCard(ReceiverCard card, EquipmentConnectionMode mode)
        {
            byte[] data = null;
            var bin = new BinOperate();
            switch (mode)
            {
                case EquipmentConnectionMode.CX:
                    break;
                case EquipmentConnectionMode.MX:
                    // Mode bins are generated with both GetV3BinData flags set to true, unlike
                    // GetBinByReceiverCard, which passes false and its isSend flag.
                    data = bin.GetV3BinData(true, true);
                    break;
                default:
                    break;
            }
            return data;
        }

        public byte[] GetModeZipByReceiverCard(ReceiverCard card, EquipmentConnectionMode mode)
        {
            // Only a null card is rejected here. MutiModeFile still expects a non-null ChipList
            // and leaves the card on its last mode.
            if(card == null)
            {
                return null;
            }
            return MutiModeFile(card, mode);
        }

        /// <summary>
        /// 获取Ncf文件的数据字典（生成：rcfgx2文件,modeIni文件,Bin文件,箱体图片信息,lst文件等 全部归置在一个字典中）
        /// </summary>
        /// <param name="dic"><程序名(key),接收卡信息(value)></param>
        /// <param name="isNcp">是否导出的是Ncp文件格式，true:Ncp ,false:Ncf2 目前所有外部导出统一使用true</param>
        /// <returns></returns>
        private Dictionary<string, byte[]> GetNcfDataDict(Dictionary<string, ReceiverCard> dic, List<CabinetFile> cabinetFiles, bool isNcp = true)
        {
            // Collects every package entry under its entry name; ExportCabinetFolders returns this
            // dictionary and GetNcfData compresses it.
            Dictionary<string, byte[]> dicNcf = new Dictionary<string, byte[]>();
            //先生成rcfgx文件
            foreach (var item in dic)
            {

                // The first card without a program name aborts the whole build and returns null,
                // discarding the entries built for earlier cards.
                if (item.Value?.Program?.ProgramName == null)
                {
                    this._code = ExportErrorCode.NoProgarm;
                    this._errorStr = item.Key + "没有绑定程序库文件";
                    return null;
                }
                else
                {
                    // When the stored ini path does not exist, it is replaced on the card itself
                    // with ScanFilePath/ProgramName.ini, so the change outlives this export.
                    if (!File.Exists(item.Value.Program.ProgramIniFilePath))
                    {
                        item.Value.Program.ProgramIniFilePath = Path.Combine(LibCommon.ScanFilePath, item.Value.Program.ProgramName + ".ini");
                    }
                }
                //加载CfgConfin文件


                CommonConstValue.Instance.ReceiverCardInstance = item.Value;
                // The card was set as CommonConstValue's ReceiverCardInstance just above, before
                // any of its files are built.
                var cardIni = IniOperation.GetIniInfo(item.Value.Program.ProgramIniFilePath);
                // Mode defaults to MX. An SU type keeps MX, a CX type switches to CX, and a
                // missing or other type stays MX.
                EquipmentConnectionMode mode = EquipmentConnectionMode.MX;
                if (cardIni?.type == CXMXSUType.SU.ToString())
                {
                    mode = EquipmentConnectionMode.MX;
                }
                else if (cardIni?.type == CXMXSUType.CX.ToString())
                {
                    mode = EquipmentConnectionMode.CX;
                }
                // Ncf2 names the entry after the dictionary key, while NCP uses the cabinet's
                // file-property Name. Two cards with the same NCP name make Add throw.
                if (!isNcp)
                {
                    dicNcf.Add(item.Key + this._cfg, GetCfgConfingData(item.Value, item.Key, mode, cardIni, cabinetFiles));
                }
                else
                {
                    dicNcf.Add(item.Value.ConstData.CabinetConstructionInfo.FilePropertySet.Name + this._cfg, GetCfgConfingData(item.Value, item.Key, mode, cardIni, cabinetFiles));
                }

                cardIni.GetChipSupportsFromBasicIniFile();
                #region 箱体文件
                // Program files are added once per program file name. A later card with the same
                // program is skipped, so the first card's handling decides the content.
                if (!string.IsNullOrEmpty(item.Value.Program.ProgramName)
                    && !dicNcf.Keys.Contains(item.Value.Program.ProgramNameWithExtension))
                {
                    HandleProgramFile(dicNcf, cardIni, item.Value);
                }
                #endregion
            }

            // The manifest is built only after every card, from the whole dictionary.
            // manufacturer.json is copied as raw bytes from ManufacturerPath.
            string manifestJsonStr = JsonUtils.ToJsonAndFormat(GetNcfPackageRoot(dic, isNcp));
            dicNcf.Add("manifest.json", Encoding.UTF8.GetBytes(manifestJsonStr));
            dicNcf.Add("manufacturer.json", File.ReadAllBytes(LibCommon.ManufacturerPath));
            return dicNcf;
        }



        /// <summary>
        /// A list-based counterpart of GetNcfDataDict. It always uses NCP naming and tags each
        /// entry with its NCPFileType.
        /// </summary>
        private List<NCPFileInfo> GetNcfDataDic(Dictionary<string, ReceiverCard> dic, List<CabinetFile> cabinetFiles)
        {
            var list = new List<NCPFileInfo>();
            //先生成rcfgx文件
            foreach (var item in dic)
            {

                // As in the dictionary version, one card without a program returns null for the
                // whole export.
                if (item.Value?.Program?.ProgramName == null)
                {
                    this._code = ExportErrorCode.NoProgarm;
                    this._errorStr = item.Key + "没有绑定程序库文件";
                    return null;
                }
                if (!File.Exists(item.Value.Program.ProgramIniFilePath))
                {
                    item.Value.Program.ProgramIniFilePath = Path.Combine(LibCommon.ScanFilePath, item.Value.Program.ProgramName + ".ini");
                }
                //加载CfgConfin文件


                CommonConstValue.Instance.ReceiverCardInstance = item.Value;
                var cardIni = IniOperation.GetIniInfo(item.Value.Program.ProgramIniFilePath);
                cardIni.GetChipSupportsFromBasicIniFile();
                // Mode is chosen by the same rule as in GetNcfDataDict: CX only for a CX type,
                // otherwise MX.
                EquipmentConnectionMode mode = EquipmentConnectionMode.MX;
                if (cardIni?.type == CXMXSUType.SU.ToString())
                {
                    mode = EquipmentConnectionMode.MX;
                }
                else if (cardIni?.type == CXMXSUType.CX.ToString())
                {
                    mode = EquipmentConnectionMode.CX;
                }
                list.Add(new NCPFileInfo() { FileType = NCPFileType.cabinetConfig, FileName = item.Value.ConstData.CabinetConstructionInfo.FilePropertySet.Name + this._cfg, FileData = GetCfgConfingData(item.Value, item.Key, mode, cardIni, cabinetFiles) });
                #region 箱体文件

                // Nothing skips programs already added, so cards sharing a program each append a
                // firmware entry and an ini entry.
                if (!string.IsNullOrEmpty(item.Value.Program.ProgramName))
                {
                    HandleNCPFileOfProgramFile(list, cardIni, item.Value);
                }
                #endregion
            }

            // The manifest is built with NCP naming, and it lists each shared program once even
            // when the list holds repeats.
            list.Add(new NCPFileInfo() { FileType = NCPFileType.manifest, FileName = "manifest.json", FileData = Encoding.UTF8.GetBytes(JsonUtils.ToJsonAndFormat(GetNcfPackageRoot(dic))) });
            list.Add(new NCPFileInfo() { FileType = NCPFileType.manufacturer, FileName = "manufacturer.json", FileData = File.ReadAllBytes(LibCommon.ManufacturerPath) });
            return list;
        }
        /// <summary>
        /// 处理程序文件
        /// </summary>
        /// <param name="fileList"></param>
        /// <param name="cardIni"></param>
        /// <param name="card"></param>
        private void HandleNCPFileOfProgramFile(List<NCPFileInfo> fileList, ScanCardIni cardIni, ReceiverCard card)
        {
            // The list length before this card's entries is recorded so that a failure can roll
            // back just this card's additions.
            int countBefore = fileList.Count;
            try
            {
                // The original program and ini files are used unless the ini marks a ScanCBB main
                // board, has a ScanCBB version, and has matching ini info for that version.
                if (cardIni?.IsScanCBBMain != true || string.IsNullOrEmpty(cardIni.ScanCBBVersion) || !cardIni.ExsitIniInfoByScanVersion(out var msg))
                {
                    fileList.Add(new NCPFileInfo() { FileType = NCPFileType.ncfFirmware, FileName = card.Program.ProgramNameWithExtension, FileData = File.ReadAllBytes(card.Program.ProgramFilePath) });
                    fileList.Add(new NCPFileInfo() { FileType = NCPFileType.modeIni, FileName = $"{card.Program.ProgramName}.ini", FileData = File.ReadAllBytes(card.Program.ProgramIniFilePath) });
                    return;
                }
                #region 根据版本信息生成数据

                //修改程序成新的
                IniOperation.GetNewProgramData(cardIni, card.Program.ProgramFilePath, card.Program.ProgramNameWithExtension, out var programbyte, out var iniData);

                // The program and ini bytes here are the rewritten data produced by
                // GetNewProgramData for that version.
                fileList.Add(new NCPFileInfo() { FileType = NCPFileType.ncfFirmware, FileName = card.Program.ProgramNameWithExtension, FileData = programbyte });
                fileList.Add(new NCPFileInfo() { FileType = NCPFileType.modeIni, FileName = $"{card.Program.ProgramName}.ini", FileData = iniData });
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "GetNcfDataDict",
                    Content = $"处理程序文件失败，使用原始文件: {ex.ToString()}",
                    ErrLevel = ErrLevel.Level1
                });

                // Only the entries this card added before the failure are dropped; earlier cards,
                // even with the same program, keep theirs.
                fileList.RemoveRange(countBefore, fileList.Count - countBefore);

                // The fallback reads the original files again; if these reads fail, the exception
                // reaches GetNcfDataDic's caller.
                fileList.Add(new NCPFileInfo() { FileType = NCPFileType.ncfFirmware, FileName = card.Program.ProgramNameWithExtension, FileData = File.ReadAllBytes(card.Program.ProgramFilePath) });
                fileList.Add(new NCPFileInfo() { FileType = NCPFileType.modeIni, FileName = $"{card.Program.ProgramName}.ini", FileData = File.ReadAllBytes(card.Program.ProgramIniFilePath) });

            }
        }

        /// <summary>
        /// 获取文件数据（生成：rcfgx2文件,modeIni文件,Bin文件,箱体图片信息,lst文件等 全部归置在一个zip中）
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="isNcp"></param>
        /// <returns></returns>
        private byte[] GetNcfData(Dictionary<string, ReceiverCard> dic, bool isNcp, List<CabinetFile> cabinetFiles)
        {
            // isNcp affects both how entries are named in the dictionary and how NcfPackageUtils
            // packages them.
            var dicNcf = GetNcfDataDict(dic, cabinetFiles, isNcp);
            return NcfPackageUtils.CompressionData(dicNcf, isNcp);
        }

        private NcfPackageRoot GetNcfPackageRoot(Dictionary<string, ReceiverCard> dic, bool isNcp = true)
        {
            NcfPackageRoot root = new NcfPackageRoot();
            // The same application version is also stamped on each cabinet as CabinetVersion.
            root.CabineToolVersion = AppConfigHelp.GetVersion();
            root.cabinetPackage = new CabinetPackage();
            // Author, phone number and factory name in the manifest come from the current
            // authorisation info.
            var Aunthorizing = Common.Params.ConstValue.Instance.Authorizing;
            root.ImportAuthor = Aunthorizing.UserName;
            root.PhoneNumber = Aunthorizing.UserPhoneNumber;
            root.FactoryName = Aunthorizing.FactoryName;
            root.cabinetPackage.description = new Description();
            // The description is copied into a new object rather than shared; with no stored
            // description, an empty one is written.
            if (this._nCFExtend != null)
            {
                this._nCFExtend.CopyTo(root.cabinetPackage.description);
            }
            root.cabinetPackage.cabinets = new List<CabinetsItem>();
            root.cabinetPackage.files = new List<NcfPackageUtils.FilesItem>();
            // The file list begins with the manifest and manufacturer entries. One cabinetConfig
            // entry per card follows, then the deduplicated firmware and ini entries.
            NcfPackageUtils.FilesItem manifest = new NcfPackageUtils.FilesItem();
            manifest.type = "manifest";
            manifest.file = "manifest.json";
            root.cabinetPackage.files.Add(manifest);
            NcfPackageUtils.FilesItem manufactur = new NcfPackageUtils.FilesItem();
            manufactur.type = "manufacturer";
            manufactur.file = "manufacturer.json";
            root.cabinetPackage.files.Add(manufactur);
            // These sets list each firmware and ini file once, however many cards share it.
            HashSet<string> hash = new HashSet<string>();
            HashSet<string> hashIni = new HashSet<string>();
            // All cabinets in one package get the same publish time.
            DateTime nowTime = DateTime.Now;
            var manuDic = BuildManufacturerNameIdMap();
            foreach (var item in dic)
            {
                // Cards with no program name add no firmware or ini entries to the file list.
                if (!string.IsNullOrEmpty(item.Value.Program.ProgramName))
                {
                    hash.Add(item.Value.Program.ProgramNameWithExtension);
                    hashIni.Add(item.Value.Program.ProgramName + ".ini");
                }

                //箱体文件
                NcfPackageUtils.FilesItem cabinetConfig = new NcfPackageUtils.FilesItem();
                // The config name follows the same rule as GetNcfDataDict, so the manifest points
                // at the entry that was actually added.
                if (!isNcp)
                {
                    cabinetConfig.type = "cabinetConfig";
                    cabinetConfig.file = item.Key + this._cfg;
                }
                else
                {
                    cabinetConfig.type = "cabinetConfig";
                    cabinetConfig.file = item.Value.ConstData.CabinetConstructionInfo.FilePropertySet.Name + this._cfg;
                }

                CabinetsItem cabinet = new CabinetsItem();
                // A manufacturer name found in manufacturer.json takes the id listed there;
                // otherwise the card's own ManufactureID is used. Without factory info, both name
                // and id come from the stored description, and are null when there is none.
                if (item.Value.ConstData != null && item.Value.ConstData.FactoryInfo != null)
                {
                    cabinet.manufacturername = item.Value.ConstData.FactoryInfo.Manufacture;
                    if (!string.IsNullOrEmpty(cabinet.manufacturername) && manuDic.TryGetValue(cabinet.manufacturername, out var manufacturerId))
                    {
                        cabinet.manufacturerId = manufacturerId;
                    }
                    else
                    {
                        cabinet.manufacturerId = item.Value.ConstData.FactoryInfo.ManufactureID;
                    }
                }
                else
                {
                    cabinet.manufacturername = this._nCFExtend?.organization;
                    cabinet.manufacturerId = this._nCFExtend?.organizationID;
                }

                cabinet.@class = "cabinet";
                cabinet.name = item.Value.ConstData.CabinetConstructionInfo.FilePropertySet.Name;
                if (!isNcp)
                {
                    cabinet.cfgName = item.Key + this._cfg;
                }
                else
                {
                    cabinet.cfgName = item.Value.ConstData.CabinetConstructionInfo.FilePropertySet.Name + this._cfg;
                }

                // The firmware file name is set for every cabinet, even when its program name is
                // empty.
                cabinet.firmwareFile = item.Value.Program.ProgramNameWithExtension;
                cabinet.revision = item.Value.ConstData.CabinetConstructionInfo.FilePropertySet.AmendmentNum;
                cabinet.author = item.Value.ConstData.CabinetConstructionInfo.FilePropertySet.Author;
                cabinet.note = item.Value.ConstData.CabinetConstructionInfo.FilePropertySet.Description;
                cabinet.reviseContent = item.Value.ConstData.CabinetConstructionInfo.FilePropertySet.ReviseContent;
                cabinet.envirInfo = item.Value.ConstData.CabinetConstructionInfo.FilePropertySet.EnvirInfo;
                cabinet.pulishType = item.Value.ConstData.CabinetConstructionInfo.FilePropertySet.PulishType;
                cabinet.pulishTime = nowTime;
                cabinet.CabinetVersion = AppConfigHelp.GetVersion();

                // "---" is written when the card has no LastUpdateBy value.
                cabinet.lastUpdateBy = item.Value.ConstData?.CabinetConstructionInfo?.FilePropertySet?.LastUpdateBy??"---";
                root.cabinetPackage.cabinets.Add(cabinet);
                root.cabinetPackage.files.Add(cabinetConfig);
            }

            // One firmware entry is added per distinct program file name collected above.
            foreach (var t in hash)
            {
                NcfPackageUtils.FilesItem firmware = new NcfPackageUtils.FilesItem();
                firmware.type = "firmware";
                firmware.file = t;
                root.cabinetPackage.files.Add(firmware);
            }

            foreach (var t in hashIni)
            {
                NcfPackageUtils.FilesItem ini = new NcfPackageUtils.FilesItem();
                ini.type = "ini";
                ini.file = t;
                root.cabinetPackage.files.Add(ini);
            }
            return root;
        }

        private HashSet<string> GetProgramFilePath(Dictionary<string, ReceiverCard> dic)
        {
            // Returns the distinct program file paths of cards that have a program name.
            HashSet<string> hash = new HashSet<string>();
            foreach (var t in dic)
            {
                if (!string.IsNullOrEmpty(t.Value.Program.ProgramName))
                {
                    hash.Add(t.Value.Program.ProgramFilePath);
                }
            }
            return hash;
        }

        private void HandleProgramFile(Dictionary<string, byte[]> dicNcf, ScanCardIni cardIni, ReceiverCard card)
        {
            // This is the dictionary counterpart of HandleNCPFileOfProgramFile, and is called only
            // when the program's file name is not yet in the dictionary.
            try
            {
                // The same gate as in the list version: raw files unless a ScanCBB main board has
                // a version and matching ini info.
                if (cardIni?.IsScanCBBMain != true || string.IsNullOrEmpty(cardIni.ScanCBBVersion) || !cardIni.ExsitIniInfoByScanVersion(out var msg))
                {
                    dicNcf.Add(card.Program.ProgramNameWithExtension, File.ReadAllBytes(card.Program.ProgramFilePath));
                    dicNcf.Add($"{card.Program.ProgramName}.ini", File.ReadAllBytes(card.Program.ProgramIniFilePath));
                    return;
                }
                #region 根据扫描板版本信息生成数据

                //修改程序成新的
                IniOperation.GetNewProgramData(cardIni, card.Program.ProgramFilePath, card.Program.ProgramNameWithExtension, out var programbyte, out var iniData);
                dicNcf.Add(card.Program.ProgramNameWithExtension, programbyte);
                dicNcf.Add($"{card.Program.ProgramName}.ini", iniData);
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "GetNcfDataDict",
                    Content = $"处理程序文件失败，使用原始文件: {ex.ToString()}",
                    ErrLevel = ErrLevel.Level1
                });

                // The names are removed before re-adding because Dictionary.Add throws on an
                // existing key. For example, the firmware may have been added before the ini read
                // failed.
                if (dicNcf.ContainsKey(card.Program.ProgramNameWithExtension))
                {
                    dicNcf.Remove(card.Program.ProgramNameWithExtension);
                }
                var cabIniName = $"{card.Program.ProgramName}.ini";
                if (dicNcf.ContainsKey(cabIniName))
                {
                    dicNcf.Remove(cabIniName);
                }

                // The original files are read again; a failure here escapes to GetNcfDataDict's
                // caller.
                dicNcf.Add(card.Program.ProgramNameWithExtension, File.ReadAllBytes(card.Program.ProgramFilePath));
                dicNcf.Add(cabIniName, File.ReadAllBytes(card.Program.ProgramIniFilePath));
            }
        }

        /// <summary>
        /// Maps manufacturer names to ids from the manufacturer JSON file. A missing or unparsable
        /// list gives an empty map, so every lookup falls back to the card's own id.
        /// </summary>
        private Dictionary<string, string> BuildManufacturerNameIdMap()
        {
            var map = new Dictionary<string, string>();
            var manufacturers = FileConvert.ToObject<Manufacturers>(JsonFileOperation.GetJsonFile(LibCommon.ManufacturerPath));
            if (manufacturers?.manufacturers == null)
            {
                return map;
            }

            foreach (var item in manufacturers.manufacturers)
            {
                // Entries with an empty name are skipped, and for a repeated name the first id is
                // kept.
                if (string.IsNullOrEmpty(item?.name) || map.ContainsKey(item.name))
                {
                    continue;
                }

                map[item.name] = item.id;
            }

            return map;
        }

        /// <summary>
        /// 更改卡的Mode模式，如果有
        /// </summary>
        /// <param name="card"></param>
        /// <param name="index"></param>
        public void ChangeCardMode(ReceiverCard card, int index)
        {
            // If the entry at index is not an IChipCommon, nothing changes. Otherwise the card's
            // index, the global NowSelectChipCommon and the chip's CabinetModeData init are all
            // updated together.
            IChipCommon iChip = card.ChipList[index] as IChipCommon;
            if (iChip != null)
            {
                card.SelectChipModelIndex = index;
                ChipCommon.ConstValue.NowSelectChipCommon = iChip;
                iChip.InitParam(TransferState.CabinetModeData);
            }
        }


        #endregion

    }
}
