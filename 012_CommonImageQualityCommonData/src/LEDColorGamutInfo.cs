namespace Common.ImageQuality.CommonData
{
    /// <summary>
    /// The colour gamut part of a mode's image-engine data: the measured LED gamut and the target
    /// gamut (decoded from, and encoded into, the 256-byte colour management block).
    /// </summary>
    public class LEDColorGamutInfo
    {
        public ColorGamut LEDColorGamnut { get; set; }
        public ColorGamut TargetColorGamnut { get; set; }
    }
}
