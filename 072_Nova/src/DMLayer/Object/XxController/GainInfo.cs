namespace Nova.DMLayer.Object.XxController
{
    /// <summary>Current-gain setting of a chip, exchanged through IChipCurrentGain.</summary>
    public class GainInfo
    {
        /// <summary>Whether the three channels are adjusted together.</summary>
        public bool IsSynAdjust { get; set; }
        public int RGain { get; set; }
        public int GGain { get; set; }
        public int BGain { get; set; }
    }
}
