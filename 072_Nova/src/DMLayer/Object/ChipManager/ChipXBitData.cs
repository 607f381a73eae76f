namespace Nova.DMLayer.Object.ChipManager
{
    /// <summary>
    /// A chip's X-bit data as its script's getXBitData gives it (JSON, names matched without case):
    /// whether the high bits are valid (grey depth gets bit 7) and the grey depth to use instead of
    /// the calculated one.
    /// </summary>
    public class ChipXBitData
    {
        public int XBitHighValidEn { get; set; }
        public bool IsUseDefaultGrayDepth { get; set; }
        public uint DefaultGrayDepth { get; set; }
    }
}
