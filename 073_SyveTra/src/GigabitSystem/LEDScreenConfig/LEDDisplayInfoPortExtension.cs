using System.Collections.Generic;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.LEDScreenConfig
{
    /// <summary>The sending-card ports a screen uses, from the places of its receiving cards.</summary>
    public static class LEDDisplayInfoPortExtension
    {
        /// <summary>
        /// Every (sending card, output port) of the screen's receiving cards, each once, in the
        /// order of the places; empty places (sending card 255) are left out. False, and null,
        /// for no screen.
        /// </summary>
        public static bool GetScreenPortAddrInfo(this ILEDDisplayInfo display, out List<ScreenPortAddrInfo> ports)
        {
            ports = null;
            if (display == null)
            {
                return false;
            }
            ports = new List<ScreenPortAddrInfo>();
            HashSet<int> seen = new HashSet<int>();
            for (int i = 0; i < display.ScannerCount; i++)
            {
                ScanBoardRegionInfo sb = display[i];
                if (sb == null || sb.SenderIndex == byte.MaxValue)
                {
                    continue;
                }
                if (seen.Add((sb.SenderIndex << 8) | sb.PortIndex))
                {
                    ports.Add(new ScreenPortAddrInfo(sb.SenderIndex, sb.PortIndex));
                }
            }
            return true;
        }
    }
}
