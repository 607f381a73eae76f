namespace SyveTra.GigabitSystem.HardwareCaculator
{
    /// <summary>Gamma curve in use (high nibble of byte 263 of 0x02000000).</summary>
    public enum GammaState
    {
        Gamma2p2 = 0,
    }
}
