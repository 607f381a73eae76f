namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Broadcast addresses of the device line: every sender, every output port, every receiving card.</summary>
    public static class SystemAddress
    {
        public const byte SENDER_BROADCAST_ADDRESS = 0xFF;

        public const byte PORT_BROADCAST_ADDRESS = 0xFF;

        public const ushort SCANBOARD_BROADCAST_ADDRESS = 0xFFFF;
    }
}
