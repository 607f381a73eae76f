namespace Nova.DMLayer.Object.DisplayParam
{
    /// <summary>
    /// Display parameters of the card: brightness (register value and percent), brightness per
    /// colour, gamma and the gamma brightness ratio.
    /// </summary>
    public class DisplayParam
    {
        public long Brightness { get; set; }
        public float BrightPercent { get; set; }
        public RGBBrightness RGBBrightness { get; set; } = new RGBBrightness();
        public Gamma Gamma { get; set; } = new Gamma();
        public float GammaLumRatio { get; set; }
    }
}
