namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Addresses on the line from the sending card: the broadcast values reach every output port
    /// or every receiving card behind it.
    /// </summary>
    public static class SystemAddress
    {
        public const byte PORT_BROADCAST_ADDRESS = 0xFF;

        public const ushort SCANBOARD_BROADCAST_ADDRESS = 0xFFFF;
    }
}
