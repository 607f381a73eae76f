namespace Nova.DMLayer.Object.XxController
{
    /// <summary>Current-gain setting of a chip, exchanged through IChipCurrentGain.</summary>
    public class GainInfo
    {
        /// <summary>Whether the three colours are adjusted together.</summary>
        public bool IsSynAdjust { get; set; }

        /// <summary>Gain register values of red, green and blue.</summary>
        public int RGain { get; set; }
        public int GGain { get; set; }
        public int BGain { get; set; }
    }
}
