namespace Nova.DMLayer.Object
{
    /// <summary>
    /// Precise grayscale coefficients of one mode (image engine).
    /// </summary>
    public class PreciseGrayscaleCoef
    {

        // Coefficient tables, LUTs and the frame-rate preset they were collected at (ProtocolLibV3Command.9).
        public byte[] BGray24bitCoefData { get; set; }
        public byte[] BGrayCoefData { get; set; }
        public int CollectGrayDepth { get; set; }
        public float FixedValue { get; set; }
        public byte[] GGray24bitCoefData { get; set; }
        public byte[] GGrayCoefData { get; set; }
        public int[] GammaBitMax { get; set; }
        public int GrayExtendBit { get; set; }
        public bool IsCheckStartGrayLevel { get; set; }
        public byte[] Magnitude { get; set; }
        public byte[] Magnitude24bit { get; set; }
        public byte[] Pwm_LutB { get; set; }
        public byte[] Pwm_LutG { get; set; }
        public byte[] Pwm_LutR { get; set; }
        public byte[] Quantilize_Model { get; set; }
        public byte[] RGray24bitCoefData { get; set; }
        public byte[] RGrayCoefData { get; set; }
        public float RangeValueMax { get; set; }
        public float RangeValueMin { get; set; }
        public byte SelectBitDepth { get; set; }
        public int SelectBitWide { get; set; }
        public int SelectGrayLevelB { get; set; }
        public int SelectGrayLevelG { get; set; }
        public int SelectGrayLevelR { get; set; }
    }
}
