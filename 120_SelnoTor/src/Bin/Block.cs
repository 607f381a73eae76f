namespace SelnoTor.Bin
{
    /// <summary>
    /// One register write of a chip plug-in in the bin form: the receiving-card register address,
    /// its bytes and the timings the packet layer copies into a PackageRequestV3 (wait before,
    /// acknowledgement timeout, wait after).
    /// </summary>
    public class Block
    {
        public uint RegisterAddr { get; set; }

        public byte[] Data { get; set; }

        public int SleepTime { get; set; }

        public int OverTime { get; set; }

        public int AfterOverTime { get; set; }
    }
}
