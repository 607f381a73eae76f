namespace ScanBoardFormatPainter.Mode
{
    /// <summary>
    /// One register block of a card's parameter set: where it is, how long, how to read it, and
    /// after the read its data.
    /// </summary>
    public class RegisterFormatInfo
    {
        public uint ScanboardAddr { get; set; }

        public int Length { get; set; }

        /// <summary>The length is worked out from other blocks during the read.</summary>
        public bool VariableLength { get; set; }

        public VariableType VariableTypeInfo { get; set; }

        /// <summary>Milliseconds a read of this block may take.</summary>
        public int Timeout { get; set; } = 1000;

        /// <summary>Factor on Timeout that the caller waits.</summary>
        public int TimeoutMultiple { get; set; } = 1;

        /// <summary>Milliseconds to wait after the block before the next request.</summary>
        public int SleepTime { get; set; }

        public byte[] Data { get; set; }
    }
}
