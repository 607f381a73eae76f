namespace SyveTra.GigabitSystem.HardwareCaculator
{
    /// <summary>Video input of the card (low nibble of byte 263 of 0x02000000).</summary>
    public enum VideoSourceMode
    {
        Input_DVI = 0,
        Input_HDMI = 1,
    }
}
