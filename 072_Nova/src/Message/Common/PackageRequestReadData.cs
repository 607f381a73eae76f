using System;

namespace Nova.Message.Common
{
    /// <summary>
    /// Reads ReadLength bytes from the register address of one card; Data holds them after a
    /// successful completion.
    /// </summary>
    public class PackageRequestReadData : PackageBase
    {
        public PackageRequestReadData(string portName, byte srcAddr, byte desAddr, byte deviceType, byte portAddr, ushort scanBoardAddr,
            ushort addrHigh, ushort addrLow, byte reserved, int timeout, string tag, int readLength,
            EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
            : base(portName, srcAddr, desAddr, deviceType, portAddr, scanBoardAddr, addrHigh, addrLow, reserved, timeout, tag, beforeSendHandler, completeHandler)
        {
            ReadLength = readLength;
        }

        public int ReadLength { get; private set; }

        public byte[] Data { get; set; }
    }
}
