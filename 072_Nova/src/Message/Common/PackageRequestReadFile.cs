using System;

namespace Nova.Message.Common
{
    /// <summary>
    /// Reads ReadLength bytes like PackageRequestReadData, but the reply is stored in the file
    /// FileNameWithPath instead of in memory (for large blocks).
    /// </summary>
    public class PackageRequestReadFile : PackageBase
    {
        public PackageRequestReadFile(string portName, byte srcAddr, byte desAddr, byte deviceType, byte portAddr, ushort scanBoardAddr,
            ushort addrHigh, ushort addrLow, byte reserved, int timeout, string tag, int readLength, string fileNameWithPath,
            EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
            : base(portName, srcAddr, desAddr, deviceType, portAddr, scanBoardAddr, addrHigh, addrLow, reserved, timeout, tag, beforeSendHandler, completeHandler)
        {
            ReadLength = readLength;
            FileNameWithPath = fileNameWithPath;
        }

        public int ReadLength { get; private set; }

        public string FileNameWithPath { get; private set; }
    }
}
