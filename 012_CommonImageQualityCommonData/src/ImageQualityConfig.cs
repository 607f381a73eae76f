namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// Image-quality settings of a mode's collection: the frame rate it was collected at, which
    /// engines are on (22-bit, grayscale, magic gray), the start grey levels per colour used by the
    /// fine-gray coefficients, and the selected bit width and depth.
    /// </summary>
    public class ImageQualityConfig
    {
        public double CollectHz { get; set; }
        public bool IsO22bit { get; set; }
        public bool IsOGrayscale { get; set; }
        public bool IsOMagicGray { get; set; }
        public bool IsCheckStartGrayLevel { get; set; }
        public int SelectGrayLevelR { get; set; }
        public int SelectGrayLevelG { get; set; }
        public int SelectGrayLevelB { get; set; }
        public int SelectBitWide { get; set; }
        public byte SelectBitDepth { get; set; }

        /// <summary>Colour-temperature speed-up on (software space byte 0x183 = 0x05).</summary>
        public bool IsColorTemperatureSpeedUp { get; set; }
        /// <summary>18-bit output on (low nibble of byte 412 of the 0x200 block = 5).</summary>
        public bool Is18Bit { get; set; }

        /// <summary>Index of the selected target gamut (0: none); the card keeps it at byte 487 of the 0x200 block (0x020000E7).</summary>
        public int? Colorindex { get; set; }
    }
}
