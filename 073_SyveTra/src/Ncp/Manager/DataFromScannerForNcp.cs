using System;
using System.Threading;
using LCT.Utils.Models;
using Nova.IO.Port;
using Nova.Message.Common;
using Nova.SILayer.CommunicationProtocol;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;

namespace SyveTra.Ncp.Manager
{
    /// <summary>
    /// Decides which receiving-card page the screen configuration shows from the card itself: it
    /// reads the software space (512 bytes at 0x06000200) of the card at the given position; a
    /// card whose software space says it was configured by the new platform (byte 8 = 5, as 028
    /// reads it) gets the common new page, any other card, or a failed read, the normal page.
    /// </summary>
    public class DataFromScannerForNcp
    {
        /// <summary>Byte 8 of the software space: the platform that configured the card.</summary>
        public const int SoftwareTypeOffset = 8;

        /// <summary>The new (X-Center) platform's value at SoftwareTypeOffset.</summary>
        public const byte NewPlatformSoftwareType = 5;

        private const byte DeviceScanner = 1;
        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _portName;

        public DataFromScannerForNcp(ILCTServerBaseProxy proxy, string portName)
        {
            _proxy = proxy;
            _portName = portName;
        }

        public int Timeout { get; set; } = 3000;

        public ScanBdShowType GetScanBdStateByPostion(ScanBoardPositionNew position)
        {
            byte[] space = position == null ? null : ReadSoftwareSpace(position);
            if (space == null || space.Length <= SoftwareTypeOffset)
            {
                return ScanBdShowType.NormalScanBd;
            }
            return space[SoftwareTypeOffset] == NewPlatformSoftwareType ? ScanBdShowType.CommonNewScanBd : ScanBdShowType.NormalScanBd;
        }

        private byte[] ReadSoftwareSpace(ScanBoardPositionNew position)
        {
            if (_proxy == null)
            {
                return null;
            }
            string port = string.IsNullOrEmpty(position.SelectedPortName) ? _portName : position.SelectedPortName;
            uint addr = ThirdGenerationAddressMappingScanBoard.SoftWareSpaceAddr;
            byte[] result = null;
            using (AutoResetEvent done = new AutoResetEvent(false))
            {
                PackageRequestReadData request = new PackageRequestReadData(port, 0xFE, (byte)position.SenderIndex, DeviceScanner,
                    (byte)position.PortIndex, (ushort)position.ScanBdIndex, (ushort)(addr >> 16), (ushort)(addr & 0xFFFF), 0, Timeout,
                    "ReadSoftwareSpaceForNcp", ThirdGenerationAddressMappingScanBoard.SoftWareSpaceOccupancy, null,
                    (s, e) =>
                    {
                        PackageRequestReadData reply = e.Request as PackageRequestReadData;
                        if (reply != null && reply.PackResult == PackageResults.PackWithoutErr && reply.CommResult == CommResults.CommunicationOK && reply.AckCode == 0)
                        {
                            result = reply.Data;
                        }
                        done.Set();
                    });
                try
                {
                    if (!_proxy.SendRequestReadData(request) || !done.WaitOne(Timeout * 2))
                    {
                        return null;
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return result;
        }
    }
}
