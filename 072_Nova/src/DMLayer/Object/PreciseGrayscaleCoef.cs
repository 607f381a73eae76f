namespace Nova.DMLayer.Object
{
    /// <summary>
    /// Precise grayscale coefficients of one mode (image engine).
    /// </summary>
    public class PreciseGrayscaleCoef
    {

        // Coefficient tables, LUTs and the frame-rate preset they were collected at (ProtocolLibV3Command.ImagePackages).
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

        // Image link, colour management and the rest of one frame-rate preset's image-engine data
        // (ImageQualityHelper loads them from an .nrf package, ReadScanBoardParamHelper from the card,
        // ImageEngineHelper sends them).
        /// <summary>Frame-rate kind of the preset: Fixed uses FixedValue, Range the range values.</summary>
        public FrequencyTypeEnum FrequencyType { get; set; }
        /// <summary>Common.ImageQuality.Enum.ImageLink value the coefficients were collected for.</summary>
        public int ImageLink { get; set; }
        public bool Is24BitLink { get; set; }
        public bool IsMG20Link { get; set; }
        public bool IsHavePreciseGray { get; set; }
        public bool IsHaveColorGamut { get; set; }
        public bool IsOpenColorGamut { get; set; }
        /// <summary>The 256-byte colour management block (see ImageQualityHelper.GetColorGamutCoefficient).</summary>
        public byte[] ColorManageData { get; set; }
        public global::Common.ImageQuality.CommonData.ColorGamutExtend LEDColorGamnut { get; set; }
        public global::Common.ImageQuality.CommonData.ColorGamutExtend TargetColorGamnut { get; set; }
        /// <summary>Gamuts offered for selection (key 0: the measured original gamut).</summary>
        public System.Collections.Generic.List<ChipCommon.Interfaces.KeyAndValue> ColourGamut_ItemSource { get; set; } = new System.Collections.Generic.List<ChipCommon.Interfaces.KeyAndValue>();
        /// <summary>Board brightness as the raw JSON of the .bright file.</summary>
        public string LEDBrightInfo { get; set; }
        /// <summary>Low-grey MG data as the raw text of its file.</summary>
        public string LowGrayMGInfo { get; set; }
        public Nova.DMLayer.Object.Model.MeasureInfo[] RMeasure { get; set; }
        public Nova.DMLayer.Object.Model.MeasureInfo[] GMeasure { get; set; }
        public Nova.DMLayer.Object.Model.MeasureInfo[] BMeasure { get; set; }
        public int[] Lute_white { get; set; }
        public int[] Lute_white_index { get; set; }
        public int[] LutWhiteLength { get; set; }
        /// <summary>MG2.0 coefficient RAM per colour (4096 bytes each) and the peak gamma (2 bytes).</summary>
        public byte[] MagicGrayInfoR { get; set; }
        public byte[] MagicGrayInfoG { get; set; }
        public byte[] MagicGrayInfoB { get; set; }
        public byte[] PeakCaliGammaMax { get; set; }
    }
}
