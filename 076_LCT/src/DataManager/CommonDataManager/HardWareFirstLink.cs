using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.PollingScannerRegister;
using SyveTra.Message.Client;

namespace LCT.DataManager.CommonDataManager
{
    /// <summary>Finds the first receiving card of a screen that answers on the line.</summary>
    public static class HardWareFirstLink
    {
        /// <summary>Start of the card's capability block, readable on every live card.</summary>
        private const uint LIVENESS_ADDRESS = 0x02000000;

        /// <summary>
        /// Reads one byte from each receiving card of the display in turn (regions of an unused
        /// sending card, index 0xFF, are skipped) and returns the first card that answered, or
        /// null when none did.
        /// </summary>
        public static PollingScannerRegisterAccessor.PackInfo GetAliveScan(ILCTServerBaseProxy serverProxy, string portName, ILEDDisplayInfo display)
        {
            if (serverProxy == null || string.IsNullOrEmpty(portName) || display == null)
            {
                return null;
            }
            for (int i = 0; i < display.ScannerCount; i++)
            {
                ScanBoardRegionInfo region = display[i];
                if (region == null || region.SenderIndex == byte.MaxValue)
                {
                    continue;
                }
                ScanBoardPositionNew position = new ScanBoardPositionNew
                {
                    SelectedPortName = portName,
                    SenderIndex = region.SenderIndex,
                    PortIndex = region.PortIndex,
                    ScanBdIndex = region.ConnectIndex
                };
                byte[] data = MarsDataSend.ReceiveCommandByScanner(serverProxy, position, LIVENESS_ADDRESS, "GetAliveScan", 1);
                if (data != null && data.Length > 0)
                {
                    return new PollingScannerRegisterAccessor.PackInfo { Com = portName, Sender = region.SenderIndex, Port = region.PortIndex, Scanner = region.ConnectIndex };
                }
            }
            return null;
        }
    }
}
