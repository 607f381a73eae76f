namespace Common.ImageQuality.Helper
{
    /// <summary>
    /// The new-gamma settings of the current mode that the gamma table is computed with, set by
    /// the V3 commands (028) from the mode's common image parameters and image-engine data and
    /// read when GammaOperate builds a GammaParameter: the grey compensation count, the data path
    /// bit depth (bit 7 may carry the high-valid flag, readers keep the low seven bits), the low
    /// grey set (ImageEngineConverter.ConvertLowGraySetToValue gives its value) and whether the
    /// link is a 24-bit one. The defaults are those the commands fall back to.
    /// </summary>
    public static class NewGammaParam
    {
        public static int gamma_comp = 0;
        public static int data_path_bit_depth = 18;
        public static int lowgray_set = 2;
        public static bool is24bitGamma = false;
    }
}
