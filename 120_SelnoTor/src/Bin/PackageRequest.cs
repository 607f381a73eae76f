namespace SelnoTor.Bin
{
    /// <summary>
    /// A write in the tag form of the older packet layer (the counterpart of a Block, which names a
    /// 32-bit register address): the data goes to the parameter area of tag TagAddr at byte
    /// Offset, with its timings in milliseconds. ImageEngineHelper and the chip plug-ins build it
    /// when a caller asks for this package type.
    /// </summary>
    public class PackageRequest
    {
        public uint TagAddr { get; set; }
        public byte[] DataFour { get; set; }
        public int Offset { get; set; }
        public int SleepTime { get; set; }
        public int Timeout { get; set; }
        public int AfterTimeout { get; set; }
    }
}
