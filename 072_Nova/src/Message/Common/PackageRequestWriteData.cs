using System;

namespace Nova.Message.Common
{
    /// <summary>
    /// Writes Data (its first DataLength bytes) at the register address of the addressed card(s).
    /// </summary>
    public class PackageRequestWriteData : PackageRequestWrite
    {
        public PackageRequestWriteData(string portName, byte srcAddr, byte desAddr, byte deviceType, byte portAddr, ushort scanBoardAddr,
            ushort addrHigh, ushort addrLow, byte reserved, int timeout, string tag, bool isVerify, byte[] data, int dataLength,
            EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
            : base(portName, srcAddr, desAddr, deviceType, portAddr, scanBoardAddr, addrHigh, addrLow, reserved, timeout, tag, beforeSendHandler, completeHandler)
        {
            IsVerify = isVerify;
            Data = data;
            DataLength = dataLength;
        }

        /// <summary>Read back after writing and compare.</summary>
        public bool IsVerify { get; private set; }

        public byte[] Data { get; private set; }

        public int DataLength { get; private set; }
    }
}
