namespace Nova.DMLayer.Object.CabinetConstruction
{
    /// <summary>
    /// One module of a cabinet.
    /// </summary>
    public class ModuleInfo
    {
        public ushort DriverChipType { get; set; }
        public ModuleGroupInfo[] ModuleGroupInfoArr { get; set; }

        /// <summary>Scan lines of the module; (int)ScanType is the scan count.</summary>
        public Nova.DMLayer.Common.ModuleScanType ScanType { get; set; }

        /// <summary>Driver board kind of the module.</summary>
        public Nova.DMLayer.Common.ModuleScreenDriverType ScreenDriverType { get; set; }

        /// <summary>Points of the module's point table.</summary>
        public int TotalPointInTable { get; set; }

        /// <summary>Data groups of the module and the driver chips on each.</summary>
        public int DataGroupCount { get; set; }
        public DataGroupDriverChipNumPair[] DataGroupDriverChipNumPairArray { get; set; }

        /// <summary>Group kind of the driver chip, decoder chip type and its group kind (smart setting).</summary>
        public byte DriverTypePro { get; set; }
        public Nova.DMLayer.Common.ModuleDecodeType DecodeChipType { get; set; }
        public byte DecodeTypePro { get; set; }
    }
}
