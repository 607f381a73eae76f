namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// One point of a colour gamut: CIE 1931 chromaticity x, y and luminance (cd/m²).
    /// </summary>
    public class OneColorPoint
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Lum { get; set; }
    }
}
