namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// One measured point of a .nicc colour file: the LED it belongs to, its chromaticity and luminance.
    /// </summary>
    public class ColorItem
    {
        public LedType ColLedType { get; set; }
        public float LedCx { get; set; }
        public float LedCy { get; set; }
        public double LedLum { get; set; }
    }
}
