namespace Common.ImageQuality.Helper
{
    /// <summary>A computed gamma table (Gamma.GetNewGammaTable): one 16-bit code per entry.</summary>
    public class GammaTableResult
    {
        public uint[] Gamma { get; set; }
    }
}
