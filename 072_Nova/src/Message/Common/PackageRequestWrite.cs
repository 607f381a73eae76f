using System;

namespace Nova.Message.Common
{
    /// <summary>
    /// A write request, of data or of a file; completion handlers that treat both alike take
    /// the request as this type.
    /// </summary>
    public abstract class PackageRequestWrite : PackageBase
    {
        protected PackageRequestWrite(string portName, byte srcAddr, byte desAddr, byte deviceType, byte portAddr, ushort scanBoardAddr,
            ushort addrHigh, ushort addrLow, byte reserved, int timeout, string tag,
            EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
            : base(portName, srcAddr, desAddr, deviceType, portAddr, scanBoardAddr, addrHigh, addrLow, reserved, timeout, tag, beforeSendHandler, completeHandler)
        {
        }
    }
}
