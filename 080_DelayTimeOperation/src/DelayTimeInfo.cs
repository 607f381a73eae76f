namespace DelayTimeOperation
{
    /// <summary>The data delay set for one receiving card: where it sits and its delay.</summary>
    public class DelayTimeInfo
    {
        public string PortName { get; set; }

        public byte SenderIndex { get; set; }

        public byte PortIndex { get; set; }

        public ushort ScanBoardIndex { get; set; }

        /// <summary>The delay, in the card's delay steps.</summary>
        public int DelayTime { get; set; }
    }
}
