namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Chip codes by name, for the wizard pages that build a ChipType from them (ChipType's codes).
    /// </summary>
    public enum ChipTypeEnum : ushort
    {
        LS6850 = ChipType.CHIP_LS6850,
    }
}
