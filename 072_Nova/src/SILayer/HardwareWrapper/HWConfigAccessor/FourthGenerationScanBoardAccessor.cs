using ProtocalLibComomon;
using ThirdGenProtocolLib;

namespace Nova.SILayer.HardwareWrapper.HWConfigAccessor
{
    /// <summary>
    /// Register access to a directly connected scan (receiving) card, addressed by its index on
    /// the selected equipment's output. Reads go through the program's package accessor.
    /// </summary>
    public class FourthGenerationScanBoardAccessor
    {
        /// <summary>
        /// Reads dataLen bytes at address + offset of the card at scanBoardIndex. portName and
        /// deviceType name the port and card kind; the accessor takes them from the selection.
        /// Returns null when the read fails.
        /// </summary>
        public byte[] ReadDataWithOffsetAndDevice(uint address, ushort dataLen, int offset, ushort scanBoardIndex, string portName, byte deviceType, int timeout)
        {
            var package = new PackageRequestV3
            {
                ScanboardAddr = (uint)(address + offset),
                Length = dataLen,
                ScanBoardIndex = scanBoardIndex,
            };
            PackageReadResult result = DataAccessor.Instance.ReadData(package, true, null, timeout);
            if (result == null || result.State != PackageResult.Success)
            {
                return null;
            }
            return result.Data;
        }
    }
}
