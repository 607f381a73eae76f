using System;

namespace Nova.Message.Common
{
    /// <summary>
    /// Writes the content of the file FileNameWithPath at the register address of the addressed
    /// card(s) (for blocks too large for one data request, such as gamma tables).
    /// </summary>
    public class PackageRequestWriteFile : PackageRequestWrite
    {
        public PackageRequestWriteFile(string portName, byte srcAddr, byte desAddr, byte deviceType, byte portAddr, ushort scanBoardAddr,
            ushort addrHigh, ushort addrLow, byte reserved, int timeout, string tag, bool isVerify, string fileNameWithPath,
            EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
            : base(portName, srcAddr, desAddr, deviceType, portAddr, scanBoardAddr, addrHigh, addrLow, reserved, timeout, tag, beforeSendHandler, completeHandler)
        {
            IsVerify = isVerify;
            FileNameWithPath = fileNameWithPath;
        }

        public bool IsVerify { get; private set; }

        public string FileNameWithPath { get; private set; }
    }
}
