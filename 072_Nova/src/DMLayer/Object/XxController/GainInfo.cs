namespace Nova.DMLayer.Object.XxController
{
    /// <summary>A chip's current gain per colour as its extend view shows it (IChipCurrentGain.Get/SetGainInfo).</summary>
    public class GainInfo
    {
        /// <summary>Whether the three colours are adjusted together.</summary>
        public bool IsSynAdjust { get; set; }

        /// <summary>Gain register values of red, green and blue.</summary>
        public uint RGain { get; set; }
        public uint GGain { get; set; }
        public uint BGain { get; set; }

        /// <summary>Highest and lowest gain register value of the chip.</summary>
        public int MaxGain { get; set; }
        public int MinGain { get; set; }
    }
}
