namespace Nova.DMLayer.Object.CabinetConstruction
{
    /// <summary>
    /// How a cabinet is built from modules.
    /// </summary>
    public class CabinetConstructionInfo
    {
        public ModuleInfo[] ModuleInfos { get; set; }

        /// <summary>Scan lines of the cabinet's modules.</summary>
        public int ModuleScanType { get; set; }

        /// <summary>Highest frame rate (Hz) of the chip's frame-rate presets.</summary>
        public float VsFreMax { get; set; }

        /// <summary>Driver and decoder chip of the cabinet's modules (chip codes) and their group kinds.</summary>
        public int ModuleDriverChipType { get; set; }
        public byte ModuleDriverTypePro { get; set; }
        public int ModuleDecodeChipType { get; set; }
        public byte ModuleDecodeTypePro { get; set; }
    }
}
