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
    

        /// <summary>Card family the firmware is for (MX, CX, SU).</summary>
        public string type { get; set; }

        /// <summary>Build time of the firmware ("yyyy-MM-dd HH:mm:ss"); empty when not given.</summary>
        public string time { get; set; }

        public ScanCardIniBasicInfo basicInfo { get; set; }

        public ScanCardIniData data { get; set; }

        /// <summary>The 64-byte function list of the firmware.</summary>
        public byte[] FunctionBytes { get; set; }

        /// <summary>A deep copy (through JSON), so that a card's program holds its own list.</summary>
        public object CloneObject()
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ScanCardIni>(Newtonsoft.Json.JsonConvert.SerializeObject(this));
        }
    }
}
