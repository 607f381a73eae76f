/*
 * Converts cabinet (ReceiverCard) and module (LEDModuleObject) configuration objects, or their
 * JSON text, into the flat CabinetLibInfo and ModuleLibInfo records and into the
 * NcfPackageUtils.BaseInfo dimensions object. The string entry points deserialize with
 * Newtonsoft.Json through ToObject and then hand off to the object overloads. Cabinet conversions
 * first get the base property set through GetCabinetInfo, and they return null when that set is
 * unavailable. Chip codes become display names by lookup in the ArrayChipMarker singleton tables,
 * falling back to enum names. A module's drive mode is turned into a localized label by
 * GetScreenDriverType.
 */
using ChipCommon.Model;
using LangStrResource;
using Newtonsoft.Json;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.CabinetPropertySet;
using Nova.DMLayer.Object.Module;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Utilities;
using SelnoTor.LibManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelnoTor.LibManage
{
    public class FileConvert
    {
        /// <summary>
        /// Null json gives a null ReceiverCard from ToObject, which GetCabinetInfo turns into a
        /// null result instead of an exception.
        /// </summary>
        public static CabinetLibInfo CabFileToCabinetLibInfo(string json)
        {
            var fileObject = ToObject<ReceiverCard>(json);
            return CabFileToCabinetLibInfo(fileObject);
        }

        /// <summary>
        /// Null json, or the JSON literal null, ends in a null result because the object overload
        /// checks its argument first.
        /// </summary>
        public static ModuleLibInfo ModFileToModuleLibInfo(string json)
        {
            var fileObject = ToObject<LEDModuleObject>(json);
            return ModFileToModuleLibInfo(fileObject);
        }

        /// <summary>
        /// Returns null when the card, its ConstData or its CabinetConstructionInfo is missing.
        /// Once base info exists, FilePropertySet and FactoryInfo are read without further null
        /// checks.
        /// </summary>
        public static CabinetLibInfo CabFileToCabinetLibInfo(ReceiverCard fileObject, bool useReceiverCardInstance = false)
        {
            var cabInfo = GetCabinetInfo(fileObject);
            if (cabInfo != null)
            {
                var cabinetLibInfo = new CabinetLibInfo();
                cabinetLibInfo.CabinetName = cabInfo.Name;
                cabinetLibInfo.ModifyTime = cabInfo.ModifiedTime;
                cabinetLibInfo.CabinetType = cabInfo.Model;
                cabinetLibInfo.State = cabInfo.Status;
                cabinetLibInfo.NewState = cabInfo.NewState;
                cabinetLibInfo.StateInfo = fileObject.ConstData.CabinetConstructionInfo.FilePropertySet.StatusInfo;
                cabinetLibInfo.DecodeChip = ConvertDecodeChip(cabInfo.DecType, cabInfo.DecodeTypePro);
                cabinetLibInfo.Manufacturer = fileObject.ConstData.FactoryInfo.Manufacture;
                // With useReceiverCardInstance set, the folder id is taken from the shared
                // CommonConstValue.Instance.ReceiverCardInstance instead of from the converted
                // file.
                cabinetLibInfo.FolderId = useReceiverCardInstance ? CommonConstValue.Instance.ReceiverCardInstance.ConstData.FactoryInfo.FolderId : fileObject.ConstData.FactoryInfo.FolderId;
                // When Program is null, all program fields keep their CabinetLibInfo defaults.
                // ReceiveCardType becomes an empty string when any link of the IniInfo chain is
                // null.
                if (fileObject.Program != null)
                {
                    cabinetLibInfo.ProgramName = fileObject.Program.ProgramName;
                    cabinetLibInfo.Version = fileObject.Program.Version;
                    cabinetLibInfo.ReceiveCardType = fileObject?.Program?.IniInfo?.basicInfo?.type ?? "";
                    cabinetLibInfo.FPGAVersion = fileObject.Program.FPGAVersion;
                    cabinetLibInfo.MCUVersion = fileObject.Program.MCUVersion;
                    cabinetLibInfo.FPGANote = fileObject.Program.FPGANote;
                    cabinetLibInfo.MCUNote = fileObject.Program.MCUNote;
                }
                cabinetLibInfo.DriverChip = ConvertDrivierChip(cabInfo.DriverChipType, cabInfo.DriverTypePro);
                cabinetLibInfo.DriverChipVersion = fileObject.ConstData.DriverChipVersion != null ? fileObject.ConstData.DriverChipVersion.ToString() : string.Empty;
                // Pixel size prefers VarData, cast to int. Without VarData it uses the base set's
                // HeightPixel and WidthPixel.
                if (fileObject.VarData != null)
                {
                    cabinetLibInfo.Height = (int)fileObject.VarData.Height;
                    cabinetLibInfo.Width = (int)fileObject.VarData.Width;
                }
                else
                {
                    cabinetLibInfo.Height = cabInfo.HeightPixel;
                    cabinetLibInfo.Width = cabInfo.WidthPixel;
                }
                // The explicit byte cast keeps only the low 8 bits of the ScanType value.
                cabinetLibInfo.ScanCount = (byte)cabInfo.ScanType;
                cabinetLibInfo.AmendmentNum = cabInfo.AmendmentNum;
                cabinetLibInfo.NCPPublishNum = fileObject.ConstData.CabinetConstructionInfo.FilePropertySet.NCPPublishNum;
                cabinetLibInfo.ClientOrderNo = fileObject.ConstData.CabinetConstructionInfo.FilePropertySet.ClientOrderNo ?? String.Empty ;
                // FileID is set only when CabinetConfigGuid holds at least one byte; otherwise it
                // stays unset.
                if (fileObject.CabinetConfigGuid?.Any() == true)
                {
                    cabinetLibInfo.FileID = Nova.DMLayer.Object.Helper.FileIdHelper.ToHexStrFromByte(fileObject.CabinetConfigGuid);
                }
                cabinetLibInfo.IsIrRegular = fileObject.Scanboard02Info.IsIrRegularNew;

                // DataGroupNumber takes the first module's DataGroupCount as the count for every
                // module. For example, 6 modules with DataGroupCount 4 give 24, and an empty array
                // gives 0. Neither field is set when ModuleInfos is null.
                if (fileObject.ConstData.CabinetConstructionInfo.ModuleInfos != null)
                {
                    cabinetLibInfo.ModuleNumber = fileObject.ConstData.CabinetConstructionInfo.ModuleInfos.Count();
                    cabinetLibInfo.DataGroupNumber = fileObject.ConstData.CabinetConstructionInfo.ModuleInfos.Count() > 0 ? fileObject.ConstData.CabinetConstructionInfo.ModuleInfos.Count() * fileObject.ConstData.CabinetConstructionInfo.ModuleInfos[0].DataGroupCount : 0;
                }
                return cabinetLibInfo;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Returns null when no base property set exists. Status comes from the cabinetFiles
        /// entries whose CabinetName equals the cabinet name. If several entries match, the last
        /// one wins; if none match, Status and NewStatus keep their defaults.
        /// </summary>
        public static NcfPackageUtils.BaseInfo CabFileToDimensions(ReceiverCard fileObject, List<CabinetFile> cabinetFiles)
        {
            var cabinetPropert = GetCabinetInfo(fileObject);
            if (cabinetPropert != null)
            {
                NcfPackageUtils.BaseInfo info = new NcfPackageUtils.BaseInfo();
                info.name = cabinetPropert.Name;
                foreach (var item in cabinetFiles)
                {
                    if (info.name == item.CabinetName)
                    {
                        // Status starts as the state's Description() text, and three states are
                        // then replaced with fixed keywords: ToBeProduce gives "Incomplete",
                        // Completed gives "PendingRelease" and ConfirmReleased gives "Released".
                        info.Status = item.NewState.Description();
                        if (item.NewState == NcfPackageUtils.CabinetFileStatusNew.ToBeProduce)
                        {
                            info.Status ="Incomplete";
                        }
                        else if (item.NewState == NcfPackageUtils.CabinetFileStatusNew.Completed)
                        {
                            info.Status = "PendingRelease";
                        }
                        else if (item.NewState == NcfPackageUtils.CabinetFileStatusNew.ConfirmReleased)
                        {
                            info.Status = "Released";
                        }
                        info.NewStatus = item.NewState;
                    }
                }
                info.icType = ConvertDrivierChip(cabinetPropert.DriverChipType, cabinetPropert.DriverTypePro);
                var chipMarker = ArrayChipMarker.Instance;
                var decodeChipInfo = chipMarker.GetDecodeChipInfo();
                // This resolves the decode type against GetDecodeChipInfo and ChipName, while
                // ConvertDecodeChip uses GetAllDecodeChipInfo and ChipConvertName. When nothing
                // matches, the DecType enum name is used.
                var model = decodeChipInfo.Find(p => p.ChipCode == (int)cabinetPropert.DecType && p.DecodeTypePro == cabinetPropert.DecodeTypePro);
                info.decodeType = (model == null ? cabinetPropert.DecType.ToString() : model.ChipName);

                info.physicalProperies = new NcfPackageUtils.PhysicalProperies();
                info.physicalProperies.shape = "rectangle";
                info.physicalProperies.shapeOrientation = "symmetric";
                info.physicalProperies.dimensions = new NcfPackageUtils.Dimensions();
                // width and height come from the base set's pixel values, while the pixel and LDM
                // counts come from VarData. VarData is read here without the null check used in
                // CabFileToCabinetLibInfo.
                info.physicalProperies.dimensions.width = cabinetPropert.WidthPixel;
                info.physicalProperies.dimensions.height = cabinetPropert.HeightPixel;
                info.physicalProperies.dimensions.horizontalPixels = (int)fileObject.VarData.Width;
                info.physicalProperies.dimensions.verticalPixels =(int) fileObject.VarData.Height;
                info.physicalProperies.dimensions.horizontalLDMs = (int)fileObject.VarData.ModuleCols;
                info.physicalProperies.dimensions.verticalLDMs = (int)fileObject.VarData.ModuleRows;
                // A null PointSpacing is written as the string "0.001".
                info.physicalProperies.dimensions.PointInterval = fileObject.ConstData.CabinetConstructionInfo.PropertySet.PointSpacing?.ToString() ?? "0.001";
                info.maxFrameRate = fileObject.ConstData.CabinetConstructionInfo.VsFreMax.ToString();
                info.luminance = fileObject.ConstData.CabinetConstructionInfo.Luminance.ToString();
                // The FreqVersion numeric value is shifted up by one. A value of 2 gives 3, and a
                // missing value gives 1, the same as a value of 0.
                info.FreVerionEnum = (fileObject.FreqVersion.HasValue ? (int)fileObject.FreqVersion.Value : 0)+1;
                info.CabinetConfigGuid = fileObject.CabinetConfigGuid;
                info.GuidEnabled = fileObject.GuidEnabled;
                info.ClientOrderNo = fileObject.ConstData.CabinetConstructionInfo.FilePropertySet.ClientOrderNo;
                return info;
            }
            else
            {
                return null;
            }

        }
        /// <summary>
        /// Null input gives null. DataGroupCount is stored as text. DriverChipVersion becomes null
        /// when the source version is null.
        /// </summary>
        public static ModuleLibInfo ModFileToModuleLibInfo(LEDModuleObject fileObject)
        {
            if (fileObject != null)
            {
                var moduleLibInfo = new ModuleLibInfo();
                moduleLibInfo.DecodeChip = ConvertDecodeChip(fileObject.DecType, fileObject.DecodeTypePro);
                moduleLibInfo.DriverChip = ConvertDrivierChip(fileObject.DriverChipType, fileObject.DriverTypePro);
                moduleLibInfo.Height = fileObject.PixelRows;
                moduleLibInfo.Width = fileObject.PixelCols;
                moduleLibInfo.ScanCount = (byte)fileObject.ScanType;
                moduleLibInfo.ModuleName = fileObject.Name;
                moduleLibInfo.FolderID = fileObject.FolderID;
                moduleLibInfo.State = fileObject.Status;
                moduleLibInfo.ModifyTime = fileObject.ModifyTime;
                moduleLibInfo.DataGroupCount = fileObject.DataGroup.ToString();
                // ModuleScreenDriverType receives the localized label, while ScreenDriverType
                // below keeps the raw enum value.
                moduleLibInfo.ModuleScreenDriverType = GetScreenDriverType(fileObject);
                moduleLibInfo.DriverChipType = fileObject.DriverChipType;
                moduleLibInfo.DriverChipVersion = fileObject.DriverChipVersion?.ToString();
                moduleLibInfo.DriverTypePro = fileObject.DriverTypePro;
                moduleLibInfo.DecodeChipType = fileObject.DecType;
                moduleLibInfo.DecodeTypePro = fileObject.DecodeTypePro;
                moduleLibInfo.ScreenDriverType = fileObject.ScreenDriverType;
                moduleLibInfo.SerialColorNum = fileObject.SerialColorNum;
                moduleLibInfo.SerialDotsNumPerColor = fileObject.SerialDotsNumPerColor;
                moduleLibInfo.Tbs5312ScanNum = fileObject.Tbs5312ScanNum;
                return moduleLibInfo;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Same conversion, but ModifyTime is overwritten with the local DateTime.Now. A null input
        /// passes through as null.
        /// </summary>
        public static ModuleLibInfo ModFileToModuleLibInfoWithNewModifyTime(LEDModuleObject fileObject)
        {
            var lib = ModFileToModuleLibInfo(fileObject);
            if (lib != null)
                lib.ModifyTime = DateTime.Now;
            return lib;
        }

        /// <summary>
        /// 从配置文件对象中获取cabinet基础属性
        /// </summary>
        /// <param name="fileObject"></param>
        /// <returns></returns>
        public static CabinetBasePropertySet GetCabinetInfo(ReceiverCard fileObject)
        {
            // Checks each link of the chain, so a missing card, ConstData or construction info
            // gives null instead of throwing.
            if (fileObject != null && fileObject.ConstData != null && fileObject.ConstData.CabinetConstructionInfo != null)
            {
                return fileObject.ConstData.CabinetConstructionInfo.GetBasePropertySet();
            }

            return null;
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        public static T ToObject<T>(string json)
        {
            // Null json returns default(T) without calling Newtonsoft: null for reference types
            // and the zero value for structs. An empty string is still passed to
            // DeserializeObject.
            return (json != null) ? JsonConvert.DeserializeObject<T>(json) : default(T);
        }

        /// <summary>
        /// ConvertGroupChipId maps the chip code and driverTypePro (truncated to byte) to a chip id
        /// and pro type, and the first GetChipInfo entry matching both supplies the display name.
        /// Without a match, the result is the OldModuleChipType name of chipType. Enum.GetName
        /// returns null when that value has no name.
        /// </summary>
        public static string ConvertDrivierChip(ModuleChipType chipType, int driverTypePro)
        {
            var chipMarker = ArrayChipMarker.Instance;
            var chipInfo = chipMarker.GetChipInfo();
            int chipId;
            byte proType;
            ModuleChipType.ConvertGroupChipId(chipType.ChipCode, (byte)driverTypePro, out chipId, out proType);
            foreach (var item in chipInfo)
            {
                if (item.ChipCode == chipId && item.DriverTypePro == proType)
                {
                    return item.ChipDisplayName;
                }
            }

            return Enum.GetName(typeof(OldModuleChipType), (OldModuleChipType)(chipType));
        }

        /// <summary>
        /// Looks up the full decode chip list by code and pro type. A missing entry, or a null or
        /// empty ChipConvertName, falls back to DecType.ToString().
        /// </summary>
        public static string ConvertDecodeChip(ModuleDecodeType DecType, int decodeTypePro)
        {
            var chipMarker = ArrayChipMarker.Instance;
            var decodeChipInfo = chipMarker.GetAllDecodeChipInfo();
            string chipName = decodeChipInfo.Find(p => p.ChipCode == (int)DecType && p.DecodeTypePro == decodeTypePro)?.ChipConvertName;
            if (String.IsNullOrEmpty(chipName))
            {
                return DecType.ToString();
            }

            return chipName;
        }

        /// <summary>
        /// Each label comes from ModeBase.GetLangStrEx with a default text and a resource key. A
        /// null module and every non-serial type get the Module_ConcurrentDriver_Str label.
        /// </summary>
        public static string GetScreenDriverType(LEDModuleObject lEDModuleObject)
        {
            if (lEDModuleObject == null)
            {
                return ModeBase.GetLangStrEx("并行驱动", "Module_ConcurrentDriver_Str");
            }

            if (lEDModuleObject.ScreenDriverType == ModuleScreenDriverType.SerialDrivers)
            {
                // Only a color count of 3 with 1, 8, 12 or 16 dots per color picks a specific key.
                // Any other serial combination, including other color counts, falls back to the
                // Module_threeColor1Point_Str label.
                if (lEDModuleObject.SerialColorNum == 3 && lEDModuleObject.SerialDotsNumPerColor == 1)
                {
                    return ModeBase.GetLangStrEx("三色1点串行", "Module_threeColor1Point_Str");
                }
                else if (lEDModuleObject.SerialColorNum == 3 && lEDModuleObject.SerialDotsNumPerColor == 8)
                {
                    return ModeBase.GetLangStrEx("三色8点串行", "Module_threeColor8Point_Str");
                }
                else if (lEDModuleObject.SerialColorNum == 3 && lEDModuleObject.SerialDotsNumPerColor == 12)
                {
                    return ModeBase.GetLangStrEx("三色12点串行", "Module_threeColor12Point_Str");
                }
                else if (lEDModuleObject.SerialColorNum == 3 && lEDModuleObject.SerialDotsNumPerColor == 16)
                {
                    return ModeBase.GetLangStrEx("三色16点串行", "Module_threeColor16Point_Str");
                }
                else
                {
                    return ModeBase.GetLangStrEx("三色1点串行", "Module_threeColor1Point_Str");
                }
            }
            else
            {
                return ModeBase.GetLangStrEx("并行驱动", "Module_ConcurrentDriver_Str");
            }
        }
    }
}
