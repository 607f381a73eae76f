namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// A colour gamut by its red, green, blue and white points (the measured LED gamut or the
    /// target gamut of the colour management block).
    /// </summary>
    public class ColorGamut
    {
        public string Name { get; set; }
        public OneColorPoint RedPoint { get; set; } = new OneColorPoint();
        public OneColorPoint GreenPoint { get; set; } = new OneColorPoint();
        public OneColorPoint BluePoint { get; set; } = new OneColorPoint();
        public OneColorPoint WhitePoint { get; set; } = new OneColorPoint();
    }
}
