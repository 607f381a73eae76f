namespace SyveTra.GigabitSystem.Assistant
{
    /// <summary>
    /// Where a receiving card sits: the sending card's comm port, the sending card, its output
    /// port and the card's index on that port (0xFFFF, SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
    /// addresses every card of the port).
    /// </summary>
    public class ScannerAddr
    {
        public ScannerAddr(string portName, byte senderIndex, byte portIndex, ushort scannerIndex)
        {
            PortName = portName;
            SenderIndex = senderIndex;
            PortIndex = portIndex;
            ScannerIndex = scannerIndex;
        }

        public string PortName { get; }

        /// <summary>Sending card index; 255 marks a region of no sending card.</summary>
        public byte SenderIndex { get; }

        public byte PortIndex { get; }

        public ushort ScannerIndex { get; }
    }
}
