namespace SyveTra.GigabitSystem.LEDScreenConfig
{
    /// <summary>One sending-card output port that a screen's receiving cards hang on.</summary>
    public class ScreenPortAddrInfo
    {
        public ScreenPortAddrInfo(byte senderIndex, byte portIndex)
        {
            SenderIndex = senderIndex;
            PortIndex = portIndex;
        }

        public byte SenderIndex { get; }

        public byte PortIndex { get; }
    }
}
