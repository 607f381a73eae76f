namespace Common.Params
{
    /// <summary>
    /// Conversions of the image-engine settings stored on the card to the values the gamma
    /// calculation takes.
    /// </summary>
    public static class ImageEngineConverter
    {
        /// <summary>
        /// The low-grey correction value (GammaParameter.LowGraySet) of a stored low-grey set
        /// (ModelCommonParam.GrayCoefficient, NewGammaParam.lowgray_set): steps of 1/32, so the
        /// default set 2 gives the default value 0.0625 the commands use without it.
        /// </summary>
        public static double ConvertLowGraySetToValue(int lowGraySet)
        {
            return lowGraySet / 32.0;
        }
    }
}
