using Nova.DMLayer.Common;
using Nova.DMLayer.Object.RegValue;

namespace Nova.DMLayer.Object.ChipManager
{
    /// <summary>
    /// What a driver chip's script needs to build a gamma table (ChipManager.CallToJs
    /// "getNewGammaTable", GammaOperate): gamma, source bit depth, the chip's gray depth and
    /// refresh figures, low-gray start and step, the X-bit and low-valid switches, the chip's
    /// register groups and the brightness ratio. The member names are the script's field names.
    /// </summary>
    public class GammaParameter
    {
        public double Gamma { get; set; }

        public SourceBitDepth Bit { get; set; }

        public bool IsXBit { get; set; }

        public bool LowEffect { get; set; }

        public uint MaxGammaValue { get; set; }

        public int GrayScale { get; set; }

        public int CellScale { get; set; }

        public double LowGraySet { get; set; }

        public int gamma_comp { get; set; }

        public int GammaAlgorithmMode { get; set; }

        public uint RefNumPerVs { get; set; }

        public uint SubFields { get; set; }

        public double lumRatio { get; set; }

        public RegValueGroup[] ChipRegisterGroups { get; set; }
    }
}
