using System;
using System.Collections.Generic;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.IO.Port;
using Nova.Message.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.HWConfigAccessor
{
    /// <summary>
    /// Reads which output ports of the sending card on a port have receiving cards: it has the
    /// card count them (TGProtocolParser.WriteSenderCardToGetScanerCount), then reads the count.
    /// </summary>
    public class SenderPortLinkStatusAccessor
    {
        private const int TIMEOUT = 1000;
        private const byte SENDER_INDEX = 0;

        private readonly ILCTServerBaseProxy _serverProxy;

        public SenderPortLinkStatusAccessor(ILCTServerBaseProxy serverProxy)
        {
            _serverProxy = serverProxy;
        }

        /// <summary>
        /// Starts the read; false when it cannot be sent (no proxy, port not held). Otherwise
        /// callback is called once, off the caller's thread, with the sending card's port states,
        /// or with an empty list when the card did not answer.
        /// </summary>
        public bool GetSenderPortStatusByCom(string portName, Action<List<SenderPortStatus>> callback)
        {
            if (_serverProxy == null || !_serverProxy.IsRegisted || string.IsNullOrEmpty(portName) || !_serverProxy.EquipmentTable.ContainsKey(portName))
            {
                return false;
            }
            PackageRequestWriteData count = TGProtocolParser.WriteSenderCardToGetScanerCount(portName, SENDER_INDEX, 0, 0xFF, TIMEOUT, "GetSenderPortStatus", false, null,
                (s, e) =>
                {
                    PackageRequestReadData read = TGProtocolParser.ReadScanerCountOfSenderCard(portName, SENDER_INDEX, TIMEOUT, "GetSenderPortStatus", null,
                        (s2, e2) => callback?.Invoke(Parse((PackageRequestReadData)e2.Request)));
                    if (!IsOk(e.Request) || !_serverProxy.SendRequestReadData(read))
                    {
                        callback?.Invoke(new List<SenderPortStatus>());
                    }
                });
            return _serverProxy.SendRequestWriteData(count);
        }

        private static bool IsOk(PackageBase request)
        {
            return request.PackResult == PackageResults.PackWithoutErr && request.CommResult == CommResults.CommunicationOK && request.AckCode == 0;
        }

        /// <summary>Layout: 0x02, then a flag and a two-byte count an output port, 0xFF at the end.</summary>
        private static List<SenderPortStatus> Parse(PackageRequestReadData read)
        {
            List<SenderPortStatus> list = new List<SenderPortStatus>();
            byte[] data = read.Data;
            if (!IsOk(read) || data == null || data.Length == 0 || data[0] != 0x02)
            {
                return list;
            }
            SenderPortStatus status = new SenderPortStatus { SenderIndex = read.DesAddr };
            for (int i = 1; i + 2 < data.Length && data[i] != 0xFF; i += 3)
            {
                status.LinkList.Add(data[i] != 0x00 && (data[i + 1] | data[i + 2] << 8) > 0);
            }
            list.Add(status);
            return list;
        }
    }
}
