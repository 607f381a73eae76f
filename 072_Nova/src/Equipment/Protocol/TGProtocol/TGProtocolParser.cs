using System;
using LCT.DataManager.TGDataManager;
using Nova.Message.Common;

namespace Nova.Equipment.Protocol.TGProtocol
{
    /// <summary>
    /// Builds the requests of the sending-card protocol; the caller hands them to the device
    /// service (ILCTServerBaseProxy.SendRequestWriteData).
    /// </summary>
    public static class TGProtocolParser
    {
        private const byte SOURCE_ADDRESS = 0xFE;
        private const byte DEVICE_SCANNER = 1;

        /// <summary>
        /// Writes the brightness byte of the receiving card at scanBoardAddr (the broadcast
        /// address reaches every card of the port).
        /// </summary>
        public static PackageRequestWriteData SetGlobalBrightness(string portName, byte senderIndex, byte portIndex, ushort scanBoardAddr,
            int timeout, string tag, bool isVerify, byte brightness, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            byte[] data = new byte[] { brightness };
            uint address = AddressMappingScanner.Scanner_Brightness;
            return new PackageRequestWriteData(portName, SOURCE_ADDRESS, senderIndex, DEVICE_SCANNER, portIndex, scanBoardAddr,
                (ushort)(address >> 16), (ushort)address, 0, timeout, tag,
                isVerify, data, data.Length, beforeSendHandler, completeHandler);
        }
    }
}
