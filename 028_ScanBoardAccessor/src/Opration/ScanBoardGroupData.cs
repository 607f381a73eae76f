namespace ScanBoardAccessor.Opration
{
    /// <summary>One parameter block of the scan-board send: its register address and its bytes.</summary>
    public class ScanBoardGroupData
    {
        public uint Address { get; set; }

        public byte[] Data { get; set; }
    }
}
