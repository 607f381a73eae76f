using System;
using Nova.IO.Port;

namespace Nova.Message.Common
{
    /// <summary>
    /// A request to one card (or a broadcast) behind the sending card on PortName, and after
    /// completion its results. The 32-bit register address travels as two 16-bit halves.
    /// </summary>
    public class PackageBase
    {
        protected PackageBase(string portName, byte srcAddr, byte desAddr, byte deviceType, byte portAddr, ushort scanBoardAddr,
            ushort addrHigh, ushort addrLow, byte reserved, int timeout, string tag,
            EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            PortName = portName;
            SrcAddr = srcAddr;
            DesAddr = desAddr;
            DeviceType = deviceType;
            PortAddr = portAddr;
            ScanBoardAddr = scanBoardAddr;
            AddrHigh = addrHigh;
            AddrLow = addrLow;
            Reserved = reserved;
            Timeout = timeout;
            Tag = tag;
            BeforeSendHandler = beforeSendHandler;
            CompleteHandler = completeHandler;
            // Nothing has run yet: a request that is never sent reports that it was not executed.
            PackResult = PackageResults.NotExecuted;
            CommResult = CommResults.PortNotOpen;
            AckCode = 0;
        }

        /// <summary>Port of the sending card (equipment key).</summary>
        public string PortName { get; private set; }

        /// <summary>Layer address of the requester (0xFE for this program).</summary>
        public byte SrcAddr { get; private set; }

        /// <summary>Sending card index; 0xFF addresses every sending card.</summary>
        public byte DesAddr { get; private set; }

        /// <summary>Layer of the target: 0 the sending card, 1 the receiving cards.</summary>
        public byte DeviceType { get; private set; }

        /// <summary>Output port of the sending card; 0xFF addresses every port.</summary>
        public byte PortAddr { get; private set; }

        /// <summary>Receiving card index on the port; 0xFFFF addresses every card.</summary>
        public ushort ScanBoardAddr { get; private set; }

        public ushort AddrHigh { get; private set; }

        public ushort AddrLow { get; private set; }

        /// <summary>Register address made of the two halves.</summary>
        public uint Address
        {
            get { return ((uint)AddrHigh << 16) | AddrLow; }
        }

        public byte Reserved { get; private set; }

        /// <summary>Milliseconds the reply may take.</summary>
        public int Timeout { get; set; }

        public string Tag { get; set; }

        public EventHandler BeforeSendHandler { get; private set; }

        public CompletePackageRequestEventHandler CompleteHandler { get; private set; }

        public PackageResults PackResult { get; set; }

        public CommResults CommResult { get; set; }

        public byte AckCode { get; set; }

        /// <summary>The special pack (SpecialPackID) the request belongs to; 0 for none.</summary>
        public byte Reserved2 { get; set; }
    }
}
