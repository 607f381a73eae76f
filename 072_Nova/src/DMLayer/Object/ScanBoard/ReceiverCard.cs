using System.Collections.Generic;
using Common.Public.Enums;

namespace Nova.DMLayer.Object.ScanBoard
{
    /// <summary>
    /// A receiving (scan) card's parameters: the constant part written to the card and the
    /// variable part kept by the program, plus the driver chips configured on it.
    /// </summary>
    public class ReceiverCard
    {
        [Newtonsoft.Json.JsonProperty("constData")]
        public ReceiverCardConstData ConstData { get; set; } = new ReceiverCardConstData();
        public ReceiverCardVarData VarData { get; set; } = new ReceiverCardVarData();

        /// <summary>Frame-frequency version of the card's chip plug-in; null when not known yet.</summary>
        public FreVerionEnum? FreqVersion { get; set; }

        /// <summary>Whether the card runs in frame-frequency (VS) mode; null when not known.</summary>
        public bool? IsVsFreqMode { get; set; }

        /// <summary>Version of the chip library the card's chip came from ("main.sub.revision").</summary>
        public string ChipVersion { get; set; }

        /// <summary>The card's driver chips (IChipCommon objects, or their JSON when read from a file).</summary>
        public List<object> ChipList { get; set; } = new List<object>();

        /// <summary>Index in ChipList of the chip (mode) being edited.</summary>
        public int SelectChipModelIndex { get; set; }

        /// <summary>A chip in the old (pre-plug-in) format, merged into ChipList once and then cleared.</summary>
        public object Chip { get; set; }

        /// <summary>The firmware the cabinet is bound to.</summary>
        public Program Program { get; set; }

        /// <summary>The cabinet file's id (16 GUID bytes); its hex text names the file in the by-id library.</summary>
        public byte[] CabinetConfigGuid { get; set; }

        /// <summary>Whether the id is written to the card.</summary>
        public bool GuidEnabled { get; set; }

        /// <summary>Cabinet information of the card's 0x02 block.</summary>
        public Scanboard02Info Scanboard02Info { get; set; } = new Scanboard02Info();

        /// <summary>The NCP soft space written to the card (package release information).</summary>
        public Mode.NcPSoftSpaceMode NcpSpace { get; set; } = new Mode.NcPSoftSpaceMode();

        /// <summary>Image-quality (image engine) data per mode: key and value are the collection models or their JSON.</summary>
        public Dictionary<object, object> ChipListImageQuality { get; set; } = new Dictionary<object, object>();

        /// <summary>The cabinet's parameter bin as imported from a package (not saved in the cabinet file).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public byte[] Bin { get; set; }

        /// <summary>Per-mode bins of an imported package's Mode.zip, by entry name (not saved in the cabinet file).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public Dictionary<string, byte[]> dicModeBin { get; set; }

        /// <summary>Whether the card was set up by the third-party (LCT smart setting) application.</summary>
        public bool Is3thApp { get; set; }

        public List<Mode.CabinetFileVersionInfo> CabinetFileVersionInfo { get; set; } = new List<Mode.CabinetFileVersionInfo>();
        public Nova.SampleFrameWork.UI.Wpf.ChipMode ChipModlEnum { get; set; }
        public Mode.ControlParam ControlParam { get; set; } = new Mode.ControlParam();
        public DetectPointConfig.DetectPointConfig DetectPointConfig { get; set; } = new DetectPointConfig.DetectPointConfig();
        public List<string> Modes { get; set; } = new List<string>();
        public MutiModeBrightnessOverDive MutiModeBrightnessOverDive { get; set; } = new MutiModeBrightnessOverDive();
        public MutiModeCalibrationInfo MutiModeCalibrationInfo { get; set; } = new MutiModeCalibrationInfo();
        public TemperatureCalibration.TemperatureCalibrationInfo TempCalibrationInfo { get; set; } = new TemperatureCalibration.TemperatureCalibrationInfo();
        public TemperatureCalibration.TemperatureCalibrationInfoNew TemperatureCalibrationInfoNew { get; set; } = new TemperatureCalibration.TemperatureCalibrationInfoNew();
        public int Version { get; set; }

        /// <summary>Common image parameters per mode: Tuple&lt;mode name, ModelCommonParam&gt; (or their JSON when read from a file).</summary>
        public List<object> ModelCommonParams { get; set; }

        /// <summary>The card as JSON (the form the cabinet file and the X-Center service take).</summary>
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        /// <summary>Display-mark (basic test) data a package carries beside the cabinet file.</summary>
        public DisplayMarkInfo DisplayMarkInfo { get; set; } = new DisplayMarkInfo();

        /// <summary>Correction reports a package carries beside the cabinet file.</summary>
        public CalibrationReportInfo CalibrationReportInfo { get; set; } = new CalibrationReportInfo();

        /// <summary>The package's baseInfo of this cabinet (<see cref="global::SelnoTor.LibManage.FileConvert.CabFileToDimensions"/>).</summary>
        public Nova.SampleFrameWork.Utilities.NcfPackageUtils.BaseInfo CabFileToDimensions(List<global::SelnoTor.LibManage.Models.CabinetFile> cabinetFiles) => global::SelnoTor.LibManage.FileConvert.CabFileToDimensions(this, cabinetFiles);
    }
}
