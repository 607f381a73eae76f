namespace Common.ImageQuality.Helper
{
    /// <summary>
    /// What a gamma table is computed from (GammaConverter.ConvertToGammaTableParam gives it,
    /// Gamma.GetNewGammaTable computes it): the table length from the source bit depth, the top
    /// output code, the gamma, the luminance ratio, the low-grey correction, and the mapping of
    /// the input range (start grey, leading zero entries, input/output scale, black and white level).
    /// </summary>
    public class GammaTableParam
    {
        public int TableLength { get; set; }
        public uint MaxValue { get; set; }
        public double Gamma { get; set; }
        public double LumRatio { get; set; }
        public bool LowEffect { get; set; }
        public double LowGraySet { get; set; }
        public int StartGray { get; set; }
        public int ZeroCount { get; set; }
        public double InputScale { get; set; }
        public double OutputScale { get; set; }
        public double BlackLevel { get; set; }
        public double WhiteLevel { get; set; }
    }
}
