using ProtocalLibComomon;

namespace ThirdGenProtocolLib
{
    /// <summary>
    /// One third-generation request: DataThree written at (or Length bytes read from) the 32-bit
    /// receiving-card register ScanboardAddr of the card at PortIndex/ScanBoardIndex. After a
    /// write the accessor sleeps SleepTime ms, polls the card for up to Timeout ms, then sleeps
    /// AfterTimeout ms; SpendTime is the time the whole send took.
    /// </summary>
    public class PackageRequestV3 : IPackage
    {
        public uint ScanboardAddr { get; set; }

        public byte[] DataThree { get; set; }

        public int Length { get; set; }

        public int PortIndex { get; set; }

        public int ScanBoardIndex { get; set; }

        public int SleepTime { get; set; }

        public int Timeout { get; set; }

        public int AfterTimeout { get; set; }

        public long SpendTime { get; set; }
    }
}
