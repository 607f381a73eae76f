namespace Nova.DMLayer.Object.CapabilityParam
{
    /// <summary>
    /// Grey mode of the driver chip, byte 38 of the card's 0x02 block (the same values as the old
    /// stack's SyveTra.GigabitSystem.Common.GrayModeType).
    /// </summary>
    public enum GrayModeType : byte
    {
        GMT_Gamma = 0,
        BrigtnessFirst = 1,
        GS_Mode = 2,
    }
}
