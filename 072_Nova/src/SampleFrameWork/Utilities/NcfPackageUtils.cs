using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using K4os.Compression.LZ4;

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>
    /// The cabinet package format (.ncp / .ncf2): a zip of named entries — manifest.json (<see cref="NcfPackageRoot"/>),
    /// manufacturer.json, one '&lt;cabinet&gt;.cfg' per cabinet (itself a zip holding config.json = <see cref="CfgRoot"/>,
    /// the .rcfgx2, the bin and Mode.zip), the firmware and its ini. An .ncp is that zip packed once more with LZ4
    /// (isNcp true); an .ncf2 is the plain zip.
    /// </summary>
    public static class NcfPackageUtils
    {
        /// <summary>Packs the entries: the zip, LZ4-framed when <paramref name="isNcp"/>; null when there are none to pack (an export that failed).</summary>
        public static byte[] CompressionData(Dictionary<string, byte[]> files, bool isNcp)
        {
            if (files == null)
            {
                return null;
            }
            byte[] zip = ZipUtils.CompressionData(files, null, ZipType.Zip, Encoding.UTF8);
            return isNcp ? LZ4Pickler.Pickle(zip, LZ4Level.L09_HC) : zip;
        }

        /// <summary>Unpacks a package made by <see cref="CompressionData"/>; an empty dictionary when it cannot be read.</summary>
        public static Dictionary<string, byte[]> DecompressionData(byte[] data, bool isNcp)
        {
            if (data == null || data.Length == 0)
            {
                return new Dictionary<string, byte[]>();
            }
            byte[] zip = data;
            if (isNcp)
            {
                try
                {
                    zip = LZ4Pickler.Unpickle(data);
                }
                catch (Exception)
                {
                    return new Dictionary<string, byte[]>();
                }
            }
            return ZipUtils.DecompressionData(zip, null, Encoding.UTF8) ?? new Dictionary<string, byte[]>();
        }

        /// <summary>
        /// Release state of a cabinet in a package (NCP soft space NCPStatus holds its value;
        /// the old text states Testing/Release/NovaRelease are 5/6/7).
        /// </summary>
        public enum CabinetFileStatusNew
        {
            [Description("NotReleased")]
            未发布 = 0,
            [Description("Incomplete")]
            ToBeProduce = 1,
            保存过 = 1,
            [Description("PendingRelease")]
            Completed = 2,
            验证中 = 2,
            [Description("Released")]
            ConfirmReleased = 3,
            已发布 = 3,
            [Description("ContainsMode")]
            isContainsMode = 4,
            /// <summary>Read back from a card: the file is the one in use there.</summary>
            [Description("DownloadAndUse")]
            DownloadAndUse = 5,
        }

        /// <summary>Where a cabinet file of the flat (by id) library lies.</summary>
        public class CabinetInfoOption
        {
            public string FileId { get; set; }
            public string FilePath { get; set; }
        }

        /// <summary>manifest.json of a package.</summary>
        public class NcfPackageRoot
        {
            /// <summary>2: entry names inside the .cfg zips are UTF-8 (as this writer makes them); older packages used GBK.</summary>
            public int formatVersion { get; set; } = 2;
            public string CabineToolVersion { get; set; }
            public string ImportAuthor { get; set; }
            public string PhoneNumber { get; set; }
            public string FactoryName { get; set; }
            public CabinetPackage cabinetPackage { get; set; }
        }

        public class CabinetPackage
        {
            public Description description { get; set; }
            public List<CabinetsItem> cabinets { get; set; }
            public List<FilesItem> files { get; set; }
        }

        /// <summary>Package description entered at export.</summary>
        public class Description
        {
            public string packName { get; set; }
            public string version { get; set; }
            public string date { get; set; }
            public string issue { get; set; }
            public string organization { get; set; }
            public string organizationID { get; set; }

            public void CopyTo(Description target)
            {
                if (target == null)
                {
                    return;
                }
                target.packName = packName;
                target.version = version;
                target.date = date;
                target.issue = issue;
                target.organization = organization;
                target.organizationID = organizationID;
            }
        }

        /// <summary>A cabinet listed in the manifest.</summary>
        public class CabinetsItem
        {
            public string @class { get; set; }
            public string name { get; set; }
            public string cfgName { get; set; }
            public string firmwareFile { get; set; }
            public string manufacturername { get; set; }
            public string manufacturerId { get; set; }
            public int revision { get; set; }
            public string author { get; set; }
            public string note { get; set; }
            public string reviseContent { get; set; }
            public string envirInfo { get; set; }
            public string pulishType { get; set; }
            public DateTime pulishTime { get; set; }
            public string CabinetVersion { get; set; }
            public string lastUpdateBy { get; set; }
        }

        /// <summary>An entry of the manifest: its kind (manifest, manufacturer, cabinetConfig, firmware, ini) and name.</summary>
        public class FilesItem
        {
            public string type { get; set; }
            public string file { get; set; }
        }

        /// <summary>config.json of a cabinet's .cfg entry.</summary>
        public class CfgRoot
        {
            public BaseInfo baseInfo { get; set; }
            public List<FilesItemInCfg> files { get; set; }
        }

        /// <summary>An entry of a .cfg: file name, the cabinet it belongs to, card type (MX/CX), source, version.</summary>
        public class FilesItemInCfg
        {
            public string fileName { get; set; }
            public string cabinetRcfgxName { get; set; }
            public string type { get; set; }
            public string source { get; set; }
            public string version { get; set; }
        }

        /// <summary>Cabinet summary in config.json.</summary>
        public class BaseInfo
        {
            public string name { get; set; }
            public string Status { get; set; }
            public CabinetFileStatusNew NewStatus { get; set; }
            public string icType { get; set; }
            public string decodeType { get; set; }
            public PhysicalProperies physicalProperies { get; set; }
            public string maxFrameRate { get; set; }
            public string luminance { get; set; }
            public int FreVerionEnum { get; set; }
            public byte[] CabinetConfigGuid { get; set; }
            public bool GuidEnabled { get; set; }
            public string ClientOrderNo { get; set; }
            public string manufacture { get; set; }
            public int AmendmentNum { get; set; }
            public int RefreshRate { get; set; }
            public int GrayDepth { get; set; }
            public int ScanType { get; set; }
            public int ImageLink { get; set; }
            public bool MagicGraySwitch { get; set; }
            public int EnhanceGrayDepth { get; set; }
            public string cardModel { get; set; }
            public string moduleID { get; set; }
            public string firmwareVersion { get; set; }
            public string firmwareNote { get; set; }
            public int frameDelay { get; set; }
            public string type { get; set; }
            public string curModeName { get; set; }
            public string curFrameName { get; set; }
        }

        public class PhysicalProperies
        {
            public string shape { get; set; }
            public string shapeOrientation { get; set; }
            public Dimensions dimensions { get; set; }
        }

        public class Dimensions
        {
            public int width { get; set; }
            public int height { get; set; }
            public int horizontalPixels { get; set; }
            public int verticalPixels { get; set; }
            public int horizontalLDMs { get; set; }
            public int verticalLDMs { get; set; }
            public string PointInterval { get; set; }
        }
    

        /// <summary>Kind of an entry of a package (as listed in the manifest).</summary>
        public enum NCPFileType
        {
            manifest,
            manufacturer,
            cabinetConfig,
            ncfFirmware,
            modeIni,
        }

        /// <summary>One entry of a package, typed.</summary>
        public class NCPFileInfo
        {
            public NCPFileType FileType { get; set; }
            public string FileName { get; set; }
            public byte[] FileData { get; set; }
        }

        /// <summary>config.json inside a cabinet's Mode.zip: the modes whose bins the zip holds.</summary>
        public class MutiModeFileInfo
        {
            public string version { get; set; }
            public List<ModeFile> modeFiles { get; set; }
        }

        /// <summary>One mode of Mode.zip: its bin is &lt;modeName&gt;.bin, or &lt;modeName&gt;\&lt;rate&gt;.bin per frame rate.</summary>
        public class ModeFile
        {
            public string modeName { get; set; }
            public byte modeID { get; set; }
            public bool isSelect { get; set; }
            public int refreshRate { get; set; }
            public int grayDepth { get; set; }
            public int scanType { get; set; }
            public bool magicGraySwitch { get; set; }
            public int enhanceGrayDepth { get; set; }
            public bool isBrightnessOverDive { get; set; }
            public int brightnessCorrPre { get; set; }
            public int brightnessCorrAfter { get; set; }
            public int brightnessCur { get; set; }
            public global::Common.ImageQuality.CommonData.CorrectState SwitchBeforeCorr { get; set; } = new global::Common.ImageQuality.CommonData.CorrectState();
            public global::Common.ImageQuality.CommonData.CorrectState SwitchAfterCorr { get; set; } = new global::Common.ImageQuality.CommonData.CorrectState();
            public global::Common.ImageQuality.CommonData.CorrectState SwitchPeakBright { get; set; } = new global::Common.ImageQuality.CommonData.CorrectState();
            public List<FrameRate> frameRates { get; set; }
        }

        /// <summary>A frame rate of a mode of Mode.zip.</summary>
        public class FrameRate
        {
            public string frameRateName { get; set; }
            public bool isSelect { get; set; }
        }

        /// <summary>manufacturer.json: the known manufacturers.</summary>
        public class Manufacturers
        {
            public List<Manufacturer> manufacturers { get; set; }
        }

        /// <summary>A manufacturer of manufacturer.json.</summary>
        public class Manufacturer
        {
            public string id { get; set; }
            public string name { get; set; }
        }
    }
}
