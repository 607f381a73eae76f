namespace Nova.DMLayer.Object
{
    /// <summary>
    /// One register write of a chip plug-in in the request form (GetPackages&lt;PackageRequest&gt;):
    /// the block tag (160 the 0x02000000 parameter block, 169 the 0x37000000 chip blocks, 163 the
    /// apply register with Offset -1), the offset in that block and the bytes; the timings (ms)
    /// are the same as a SelnoTor.Bin.Block's.
    /// </summary>
    public class PackageRequest
    {
        public uint TagAddr { get; set; }

        public int Offset { get; set; }

        public byte[] DataFour { get; set; }

        public int SleepTime { get; set; }

        public int Timeout { get; set; }

        public int AfterTimeout { get; set; }
    }
}
