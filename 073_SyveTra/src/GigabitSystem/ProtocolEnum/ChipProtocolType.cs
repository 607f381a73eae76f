namespace SyveTra.GigabitSystem.ProtocolEnum
{
    /// <summary>Chip codes of the receiving-card protocol (byte 12 of 0x02000000 and beyond), by chip.</summary>
    public static class ChipProtocolType
    {
        public const ushort SM16399 = 407;
    }
}
