namespace Nova.DMLayer.Object.ChipManager
{
    /// <summary>
    /// Basic properties of a driver chip, as its chip script's getBaseProp returns them (JSON).
    /// </summary>
    public class ChipBaseProp
    {
        /// <summary>Whether the chip's X-bit data counts as valid when its high bit is 0 (xBitHighValidEn 0).</summary>
        public bool HighOrLowEffective { get; set; }
    }
}
