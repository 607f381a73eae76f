namespace Nova.DMLayer.Object.ScanBoard
{
    /// <summary>
    /// The cabinet's correction reports: a package carries them under
    /// CabinetAdjustData/CorrectionInfo/{LinearCorrectionInfo,ColorCouplingCorrectionInfo}/&lt;file name&gt;.
    /// </summary>
    public class CalibrationReportInfo
    {
        public string LinearFileName { get; set; }

        /// <summary>Packed apart, not kept in the cabinet file.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public byte[] LinearData { get; set; }

        public string ColorCouplingFileName { get; set; }

        /// <summary>Packed apart, not kept in the cabinet file.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public byte[] ColorCouplingData { get; set; }
    }
}
