/*
 * Reads the raw function table of a sending card or a receiving card through the server proxy and
 * returns the bytes undecoded. The two readers differ only in the position, address and length
 * they pass to MarsDataSend. SenderFunctionList and ScanFunctionList call them and hand the bytes
 * to their parsers.
 */
using SyveTra.Message.Client;
using LCT.DataManager;
using LCT.Utils.Models;
using LCT.DataManager.TGDataManager;


namespace HardwareFunctionManager
{
    internal class HardwareFunctionOperate
    {
        /// <summary>
        /// 读发送卡的功能
        /// </summary>
        /// <param name="serverProxy"></param>
        /// <param name="commPort"></param>
        /// <param name="senderIndex"></param>
        /// <returns></returns>
        public byte[] ReadSenderFunctonData(ILCTServerBaseProxy serverProxy, string commPort, byte senderIndex)
        {
            // A sending-card read addresses the card itself, so port and receiving-card index are
            // fixed at 0.
            ScanBoardPositionNew postion = new ScanBoardPositionNew { SelectedPortName = commPort,SenderIndex = senderIndex, PortIndex = 0, ScanBdIndex = 0 };
            // Asks for 64 bytes, which is the shortest reply SenderFunctionListInfo will decode.
            return MarsDataSend.ReceiveCommandBySender(serverProxy, postion, 0x02020020u, string.Empty, 64);
        }

        /// <summary>
        /// 读取接收卡功能表
        /// </summary>
        /// <param name="serverProxy"></param>
        /// <param name="postion"></param>
        /// <returns></returns>
        public byte[] ReadScanBdFunctonData(ILCTServerBaseProxy serverProxy, ScanBoardPositionNew postion)
        {
            return MarsDataSend.ReceiveCommandByScanner(serverProxy, postion, AddressMappingScanner.ScannerFunctionTableAddr, string.Empty, AddressMappingScanner.ScannerFunctionLenth);
        }
    }
}
