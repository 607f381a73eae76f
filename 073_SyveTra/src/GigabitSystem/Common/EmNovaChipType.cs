namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Chip codes of the driver chips by name (ChipType's code).</summary>
    public enum EmNovaChipType : ushort
    {
        Chip_HX8065 = 473,
    }
}
