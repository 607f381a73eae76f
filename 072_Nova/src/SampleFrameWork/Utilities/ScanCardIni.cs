using System.Collections.Generic;

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>
    /// A receiving card's chip support list, read from the card or from ScanCardIni_V*.ini (JSON).
    /// </summary>
    public class ScanCardIni
    {
        public bool IsScanCBBMain { get; set; }
        public string ScanCBBVersion { get; set; }
        public List<IniChipInfo> ChipSupports { get; set; } = new List<IniChipInfo>();
        /// <summary>Function bits the scan card firmware offers (address, bit, enabled).</summary>
        public List<Function> functions { get; set; }
    }
}
