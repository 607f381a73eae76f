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
    }
}
