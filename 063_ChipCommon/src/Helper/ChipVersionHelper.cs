/*
 * Looks up chip configuration entries held by the shared ArrayChipMarker instance and turns them
 * into version lists, version strings and main-version checks. Most lookups go through
 * GetCurrentChipnVersionByCodeAndPro, which matches a chip code (and optionally a type property)
 * to one driver chip entry and falls back to matching the code as a group code. Other methods then
 * collect every entry that shares the matched entry's ChipID. Version triples are written and
 * parsed with "." between parts, and missing data falls back to "1.0.0" or MainVersion.Normal. A
 * second class maps decode module types to integer handles.
 */
using ChipCommon.Model;
using Common.Params;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ChipManager;
using Nova.DMLayer.Object.Module;
using Nova.SampleFrameWork.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ChipCommon.Helper
{
    /// <summary>
    /// 芯片版本说明
    /// </summary>
    public static class ChipVersionHelper
    {
        /// <summary>
        /// Separator used both when building version strings and when splitting them in
        /// GetModuleChipLibVersion, so the two stay in step only while they share this value.
        /// </summary>
        private const string SplitChar = ".";

        /// <summary>
        /// 获取所有驱动芯片信息
        /// </summary>
        private static List<ChipConfig> GetDriverChips()
        {
            // The marker is created on first use and stored in Instance, so later calls in this
            // class reuse the same object and its chip lists.
            if (ArrayChipMarker.Instance == null)
            {
                ArrayChipMarker.Instance = new ArrayChipMarker();
            }
            ArrayChipMarker chipMaker = ArrayChipMarker.Instance;
            // Driver chip entries; the version lookups in this class search this list.
            return chipMaker.GetChipInfo();
        }

        /// <summary>
        /// 获取所有解码芯片信息
        /// </summary>
        private static List<ChipConfig> GetDecodeChips()
        {
            if (ArrayChipMarker.Instance == null)
            {
                ArrayChipMarker.Instance = new ArrayChipMarker();
            }
            ArrayChipMarker chipMaker = ArrayChipMarker.Instance;
            // Decode chip entries, searched only by GetDecodeChipConfigInfoForSameIC.
            return chipMaker.GetDecodeChipInfo();
        }
        /// <summary>
        /// 根据芯片代码获取可用的芯片版本
        /// </summary>
        public static List<ChipLibVersion> GetChipVersionsByCode(int chipCode, int driveChipTypePro = 0)
        {
            // Stays empty when the chip is unsupported or has no version entries, so callers get
            // an empty list rather than null.
            List<ChipLibVersion> tempVersion = new List<ChipLibVersion>();
            // The default type property here is 0, not -1, so without an argument the lookup
            // requires DriverTypePro == 0 instead of matching only ungrouped entries.
            ChipsVersionInfo tempChipsInfo = GetChipsVersionInfo(chipCode, driveChipTypePro);
            if (tempChipsInfo.IsSupport && tempChipsInfo.ChipsVersion != null && tempChipsInfo.ChipsVersion.Any())
            {
                foreach (ChipVersion chip in tempChipsInfo.ChipsVersion)
                {
                    // Flattens main and sub versions: a main version 2 with sub versions (1, rev
                    // 0) and (1, rev 3) yields 2.1.0 and 2.1.3. SubVers is never null here because
                    // GetChipsVersionInfo always builds a new list.
                    tempVersion.AddRange(chip.SubVers.Select(t => new ChipLibVersion()
                    {
                        MainVer = (int)chip.Version,
                        SubVer = t.Version,
                        Revision = t.Revision
                    }));
                }
            }
            return tempVersion;
        }

        /// <summary>
        /// 根据芯片代码获取配置信息
        /// </summary>
        public static ChipConfig GetCurrentChipnVersionByCodeAndPro(int chipCode, int driveChipTypePro = -1)
        {
            ChipConfig chipInfoTemp = null;
            if (ArrayChipMarker.Instance == null)
            {
                ArrayChipMarker.Instance = new ArrayChipMarker();
            }
            ArrayChipMarker chipMaker = ArrayChipMarker.Instance;
            List<ChipConfig> driveChips = chipMaker.GetChipInfo();
            // A type property of 0 or more requires an exact match on both code and DriverTypePro;
            // -1 or less matches the code only among entries whose GroupCode is 0 or negative.
            if (driveChipTypePro > -1)
            {
                chipInfoTemp = driveChips.FirstOrDefault(r => r.ChipCode == chipCode && r.DriverTypePro == driveChipTypePro);
            }
            else
            {
                chipInfoTemp = driveChips.FirstOrDefault(r => r.ChipCode == chipCode && r.GroupCode <= 0);
            }
            if (chipInfoTemp == null)
            {
                // Fallback treats the code as a group code. This lets a value returned by
                // GetChipCode resolve again: an entry with ChipCode 5 and GroupCode 40 reports 40,
                // and a later lookup with 40 reaches it here if no earlier match was found.
                chipInfoTemp = driveChips.FirstOrDefault(r => r.GroupCode == chipCode);
            }
            return chipInfoTemp;
        }

        /// <summary>
        /// 获取当前主芯片及版本
        /// </summary>
        public static DirverChipVersion GetCurrentChipMainVersionByCodeAndPro(int chipCode, int driveChipTypePro)
        {
            ChipConfig chipInfoTemp = GetCurrentChipnVersionByCodeAndPro(chipCode, driveChipTypePro);
            if (chipInfoTemp != null && chipInfoTemp.ChipVersion != null)
            {
                // Only the main version is carried over; sub version and revision become 0.
                return ConverToDirverChipVersion(chipInfoTemp.ChipVersion);
            }
            // Used when no entry matches or the entry has no version data.
            return new DirverChipVersion()
            {
                MainVer = (int)MainVersion.Normal,
                SubVer = 0,
                Revision = 0,
            };
        }

        /// <summary>
        /// 获取芯片第一个版本
        /// </summary>
        public static string GetChipFirstVersion(List<ChipLibVersion> chipVersions)
        {
            string chipVersion = string.Empty;
            // chipVersions must not be null. Sorting is by MainVer only, and OrderBy keeps input
            // order among equal main versions, so the result has the lowest main version but not
            // necessarily the lowest sub version.
            chipVersions = chipVersions.OrderBy(t => t.MainVer).ToList();
            ChipLibVersion firstVersion = chipVersions.FirstOrDefault();
            if (firstVersion != null)
            {
                chipVersion = firstVersion.ToString();
            }
            // A null or empty ToString result, or an empty list, falls back to "1.0.0".
            if (string.IsNullOrEmpty(chipVersion))
            {
                chipVersion = "1.0.0";
            }
            return chipVersion;
        }

        /// <summary>
        /// 获取芯片版本信息
        /// </summary>
        public static ChipsVersionInfo GetChipsVersionInfo(int chipCode, int driverChipPro)
        {
            // Starts as unsupported with an empty list, so callers can iterate ChipsVersion
            // without a null check on every return path.
            ChipsVersionInfo versionInfo = new ChipsVersionInfo()
            {
                ChipsVersion = new List<ChipVersion>(),
                IsSupport = false,
            };

            //芯片支持的版本配置
            var chipsConfig = GetDriverChips();
            ChipConfig chipInfoTemp = GetCurrentChipnVersionByCodeAndPro(chipCode, driverChipPro);
            if (chipInfoTemp == null)
            {
                return versionInfo;
            }
            // An entry without version data is reported as unsupported even though it was found.
            if (chipInfoTemp.ChipVersion == null)
            {
                versionInfo.IsSupport = false;
                return versionInfo;
            }
            versionInfo.IsSupport = true;
            // Collects every driver entry with the same ChipID, one per main version of the chip;
            // each becomes one ChipVersion below.
            var cts = chipsConfig.Where(t => t.ChipVersion != null && t.ChipVersion.ChipID == chipInfoTemp.ChipVersion.ChipID)?.ToList();
            if (!cts.Any())
            {
                return versionInfo;
            }
            foreach (var item in cts)
            {
                // New ChipVersion and sub-version objects are built from the entry's fields, so
                // adding to or replacing their lists does not change the configuration lists.
                ChipVersion cv = new ChipVersion()
                {
                    ChipID = item.ChipVersion.ChipID,
                    Version = item.ChipVersion.Version,
                    IsFirstVer = item.ChipVersion.IsFirstVer,
                    SubVers = new List<SubVersionInfo>()
                };

                // A null sub-version list leaves this main version with no sub versions, so
                // GetChipVersionsByCode produces no entries for it.
                if (item.ChipVersion.SubVers != null)
                {
                    foreach (var t in item.ChipVersion.SubVers)
                    {
                        cv.SubVers.Add(new SubVersionInfo()
                        {
                            Notice = !string.IsNullOrEmpty(t.Notice) ? LangStrResource.ModeBase.GetLangStrEx("未配置", t.Notice) : string.Empty,
                            Revision = t.Revision,
                            Version = t.Version
                        });
                    }
                }
                versionInfo.ChipsVersion.Add(cv);
            }
            return versionInfo;
        }

        /// <summary>
        /// 获取同架构的驱动芯片
        /// </summary>
        public static List<ChipConfig> GetDriverChipConfigInfoForSameIC(int chipCode, int driveChipTypePro)
        {
            List<ChipConfig> result = new List<ChipConfig>();
            //芯片支持的版本配置
            var chipsConfig = GetDriverChips();
            ChipConfig chipInfoTemp = GetCurrentChipnVersionByCodeAndPro(chipCode, driveChipTypePro);
            if (chipInfoTemp == null)
            {
                return result;
            }
            // Without version data the entry forms a group of one, so callers still receive the
            // matched entry.
            if (chipInfoTemp.ChipVersion == null)
            {
                return new List<ChipConfig>() { chipInfoTemp };
            }
            // May include the matched entry itself along with every other entry sharing its
            // ChipID.
            result = chipsConfig.Where(t => t.ChipVersion != null && t.ChipVersion.ChipID == chipInfoTemp.ChipVersion.ChipID)?.ToList();
            return result;
        }

        /// <summary>
        /// 获取同架构的解码芯片
        /// </summary>
        public static List<ChipConfig> GetDecodeChipConfigInfoForSameIC(int chipCode, int decodeChipTypePro)
        {
            List<ChipConfig> result = new List<ChipConfig>();
            //芯片支持的版本配置
            var chipsConfig = GetDecodeChips();
            // Unlike the driver lookup, the type property is always matched exactly here; there is
            // no -1 case that relaxes it.
            ChipConfig chipInfoTemp = chipsConfig.FirstOrDefault(r => r.ChipCode == chipCode && r.DecodeTypePro == decodeChipTypePro);
            if (chipInfoTemp == null)
            {
                // Same group-code fallback as the driver lookup.
                chipInfoTemp = chipsConfig.FirstOrDefault(r => r.GroupCode == chipCode);
            }
            if (chipInfoTemp == null)
            {
                return result;
            }
            if (chipInfoTemp.ChipVersion == null)
            {
                return new List<ChipConfig>() { chipInfoTemp };
            }
            result = chipsConfig.Where(t => t.ChipVersion != null && t.ChipVersion.ChipID == chipInfoTemp.ChipVersion.ChipID)?.ToList();
            return result;
        }


        /// <summary>
        /// 获取版本的显示字符串格式
        /// </summary>
        public static string GetVersionStr(ChipLibVersion chipLibVersion)
        {
            // A null version formats as "1.0.0", the same default as GetChipFirstVersion.
            if (chipLibVersion == null)
            {
                return "1.0.0";
            }
            // For example MainVer 2, SubVer 1, Revision 3 gives "2.1.3".
            return $"{chipLibVersion.MainVer}{SplitChar}{chipLibVersion.SubVer}{SplitChar}{chipLibVersion.Revision}";
        }

        /// <summary>
        /// 获取版本的显示字符串格式
        /// </summary>
        public static string GetVersionStr(int mainVer, int subVer, int revision)
        {
            return $"{mainVer}{SplitChar}{subVer}{SplitChar}{revision}";
        }

        /// <summary>
        /// 获取程序主版本显示字符串
        /// </summary>
        public static string GetMainVersionStr(ChipVersion chipVersion)
        {
            int mainVer = (int)chipVersion.Version;
            // Only the main version is used; an enum whose integer value is 2 gives "2.0.0".
            // chipVersion must not be null.
            return $"{mainVer}{SplitChar}0{SplitChar}0";
        }

        /// <summary>
        /// 获取程序主版本显示字符串
        /// </summary>
        public static string GetMainVersionStr(MainVersion mainVersion)
        {
            int mainVer = (int)mainVersion;
            return $"{mainVer}{SplitChar}0{SplitChar}0";
        }

        /// <summary>
        /// 获取驱动芯片版本信息
        /// </summary>
        public static ModuleDriverChipVersion GetModuleChipLibVersion(string versionStr)
        {
            string[] versionArr = StringUtils.Split(versionStr, SplitChar);
            if (versionArr != null && versionArr.Any() && versionArr.Length == 3)
            {
                ModuleDriverChipVersion chipVersion = new ModuleDriverChipVersion()
                {
                    MainVer = int.Parse(versionArr[0]),
                    SubVer = int.Parse(versionArr[1]),
                    Revision = int.Parse(versionArr[2])
                };
                return chipVersion;
            }
            return null;
        }

        /// <summary>
        /// 版本类型转换
        /// </summary>
        public static ModuleDriverChipVersion ConverToModuleChipVersion(DirverChipVersion dirverChipVersion)
        {
            // Casting to object makes this a reference null check that skips any == operator
            // defined on the type.
            if ((object)dirverChipVersion == null)
            {
                return null;
            }
            ModuleDriverChipVersion chipVersion = new ModuleDriverChipVersion()
            {
                MainVer = dirverChipVersion.MainVer,
                SubVer = dirverChipVersion.SubVer,
                Revision = dirverChipVersion.Revision
            };
            return chipVersion;
        }

        /// <summary>
        /// 版本类型转换
        /// </summary>
        public static DirverChipVersion ConverToDirverChipVersion(ChipVersion chipVersion)
        {
            if (chipVersion == null)
            {
                return null;
            }
            // Sub version and revision are dropped, so a config at main version 2 becomes 2.0.0.
            DirverChipVersion driverChipVersion = new DirverChipVersion()
            {
                MainVer = (int)chipVersion.Version,
                SubVer = 0,
                Revision = 0
            };
            return driverChipVersion;
        }

        /// <summary>
        /// 获取当前主版本信息
        /// </summary>
        public static MainVersion GetCurrentMainVersionEnum()
        {
            // Either scan capability flag selects ScanCBB; with neither set the result is Normal.
            MainVersion mainVersion = (ConstFunctionList.Instance.IsSupportScanCbb || ConstFunctionList.Instance.IsSupportScanP615) ? MainVersion.ScanCBB : MainVersion.Normal;
            return mainVersion;
        }

        /// <summary>
        /// 获取芯片代码
        /// </summary>
        public static int GetChipCode(ChipConfig chipConfig)
        {
            // A positive group code wins over the chip code: GroupCode 40 with ChipCode 5 gives
            // 40, while GroupCode 0 gives 5. GetCurrentChipnVersionByCodeAndPro falls back to
            // group codes so that this value can be looked up again.
            return chipConfig.GroupCode > 0 ? chipConfig.GroupCode : chipConfig.ChipCode;
        }

        /// <summary>
        /// 获取解码芯片代码
        /// </summary>
        public static int GetDecodeChipCode(ChipConfig chipConfig)
        {
            // Decode chips report ChipCode alone, even though GetDecodeChipConfigInfoForSameIC can
            // still match by GroupCode.
            return chipConfig.ChipCode;
        }

        /// <summary>
        /// 检查芯片主版本
        /// </summary>
        public static bool CheckChipMainVersion(int chipCode, int driveChipTypePro, MainVersion mainVersion, out MainVersion chipVersion)
        {
            // The out value is set on every path: the configured main version when present,
            // otherwise Normal.
            ChipConfig driveChip = GetCurrentChipnVersionByCodeAndPro(chipCode, driveChipTypePro);
            if (driveChip?.ChipVersion != null)
            {
                chipVersion = driveChip.ChipVersion.Version;
                // A configured chip passes only when its main version equals the requested one
                // exactly.
                if (driveChip.ChipVersion.Version != mainVersion)
                {
                    return false;
                }
            }
            else
            {
                // A chip with no version data counts as Normal and passes for any requested value
                // other than ScanCBB.
                chipVersion = MainVersion.Normal;
                if (mainVersion == MainVersion.ScanCBB)
                {
                    return false;
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Converts module decode types to integer handles from 0 to 22 through a single switch; it has
    /// no state.
    /// </summary>
    public class DecodeTypeHelper
    {
        public static int DecodeTypeToLSDecodeType(ModuleDecodeType decodeType)
        {
            int lseHandle = 0;
            switch (decodeType)
            {
                // OV3660 sensor
                case ModuleDecodeType.ModuleDecode_OV3660:
                    lseHandle = 0;
                    break;
                // CCD TGG CIS
                case ModuleDecodeType.ModuleDecode_LinearImage:
                    lseHandle = 1;
                    break;
                // CCD LXG CIS
                case ModuleDecodeType.ModuleDecode_LinearLXcing:
                    lseHandle = 2;
                    break;
                // image module LSE1100 with image sensory
                case ModuleDecodeType.ModuleDecode_LSE1100:
                    lseHandle = 3;
                    break;
                // image module LSE1101 without image sensory
                case ModuleDecodeType.ModuleDecode_LSE1101:
                    lseHandle = 4;
                    break;
                // image module LSE1109 with image sensory
                case ModuleDecodeType.ModuleDecode_LSE1109:
                    lseHandle = 5;
                    break;
                case ModuleDecodeType.ModuleDecode_OD1688:
                    lseHandle = 6;
                    break;
                // image module LSE1121 with image sensory
                case ModuleDecodeType.ModuleDecode_LSE1121:
                    lseHandle = 7;
                    break;
                // image module LSE1122 with image sensory
                case ModuleDecodeType.ModuleDecode_LSE1122:
                    lseHandle = 8;
                    break;
                // image module LSE1130 with image sensory
                case ModuleDecodeType.ModuleDecode_LSE1130:
                // LSE1130 and OD1606 share handle 9, so the handle alone cannot tell them apart.
                case ModuleDecodeType.ModuleDecode_OD1606:
                    lseHandle = 9;
                    break;
                // image sensory OV7648
                case ModuleDecodeType.ModuleDecode_OV7648:
                    lseHandle = 10;
                    break;
                // image sensory OV7725
                case ModuleDecodeType.ModuleDecode_OV7725:
                    lseHandle = 11;
                    break;
                // CCD decoder chips
                case ModuleDecodeType.ModuleDecode_CCD:
                    lseHandle = 12;
                    break;
                // RF module for SL20CM
                case ModuleDecodeType.ModuleDecode_Laser:
                    lseHandle = 13;
                    break;
                // Comptutable CCD TGG CIS
                case ModuleDecodeType.ModuleDecode_LinearImageCp:
                    lseHandle = 14;
                    break;
                // image sensory OV7740
                case ModuleDecodeType.ModuleDecode_OV7740:
                    lseHandle = 15;
                    break;
                case ModuleDecodeType.ModuleDecode_OD1313:
                    lseHandle = 16;
                    break;
                case ModuleDecodeType.ModuleDecode_OD1004:
                    lseHandle = 17;
                    break;
                case ModuleDecodeType.ModuleDecode_OD1608A:
                    lseHandle = 18;
                    break;
                case ModuleDecodeType.ModuleDecode_OD1312:
                    lseHandle = 19;
                    break;
                case ModuleDecodeType.ModuleDecode_NR300:
                    lseHandle = 20;
                    break;
                case ModuleDecodeType.ModuleDecode_DExx04B:
                    lseHandle = 21;
                    break;
                case ModuleDecodeType.ModuleDecode_DExx04P:
                    lseHandle = 22;
                    break;

                // Unlisted types return 0, the same handle as OV3660, so a result of 0 does not
                // show whether the type was recognised.
                default:
                    lseHandle = 0;
                    break;
            }
            return lseHandle;
        }
    }
}
