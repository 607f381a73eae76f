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
    }
}
