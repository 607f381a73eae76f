using System.Collections.Generic;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.LEDScreenConfig;

namespace SyveTra.GigabitSystem.Assistant
{
    /// <summary>
    /// The receiving cards of one screen as the main window addresses them (FormMain's
    /// GetScreenAllPort): each (sending card, output port) of the screen, then the redundancy
    /// ports backing those of the comm port. A read goes to card 0 of each port, a write to every
    /// card of it (SCANBOARD_BROADCAST_ADDRESS).
    /// </summary>
    public static class ScreenScanners
    {
        /// <summary>The screen's ports, master ones first; null for no screen.</summary>
        public static List<ScannerAddr> GetScreenAllPort(string portName, ILEDDisplayInfo screen, Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic, bool isRead)
        {
            List<ScreenPortAddrInfo> ports;
            if (!screen.GetScreenPortAddrInfo(out ports))
            {
                return null;
            }
            ushort card = isRead ? (ushort)0 : SystemAddress.SCANBOARD_BROADCAST_ADDRESS;
            List<ScannerAddr> scanners = ports.ConvertAll(p => new ScannerAddr(portName, p.SenderIndex, p.PortIndex, card));
            List<SenderRedundancyInfo> redundancy;
            if (senderRedundancyDic != null && senderRedundancyDic.TryGetValue(portName, out redundancy) && redundancy != null)
            {
                // Only the backups of this screen's own master ports (matched before any is added).
                redundancy.FindAll(w => scanners.Exists(m => m.SenderIndex == w.MasterSenderIndex && m.PortIndex == w.MasterPortIndex))
                    .ForEach(slave => scanners.Add(new ScannerAddr(portName, slave.SlaveSenderIndex, slave.SlavePortIndex, card)));
            }
            return scanners;
        }
    }
}
