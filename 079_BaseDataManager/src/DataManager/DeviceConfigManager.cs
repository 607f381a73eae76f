using System.Collections.Generic;
using System.Linq;
using HardwareFunctionManager;
using HardwareFunctionManager.Mode;
using HardwareFunctionManager.Scanborad;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using Nova.Equipment.Protocol.TGProtocol;
using SyveTra.Message.Client;

namespace BaseDataManager.DataManager
{
    /// <summary>
    /// Reads what the program must know of the devices on one communication port before the
    /// screen configuration: which output ports of the sending card have receiving cards, where
    /// the first receiving card sits, and the function tables of the receiving and sending cards,
    /// which it keeps in ComPortData.Instance.
    /// </summary>
    public class DeviceConfigManager
    {
        /// <summary>What the count command writes: start counting.</summary>
        private const byte StartCount = 0x01;

        /// <summary>Receiving card: the capability block (configuration 0x02 area).</summary>
        private const uint ScanBoardConfig02Addr = 0x02000000;

        private const int ScanBoardConfig02Length = 512;

        private const byte FirstSender = 0;

        private readonly string _portName;
        private readonly ILCTServerBaseProxy _serverProxy;

        /// <summary>Receiving-card count of each output port of the first sending card, from ReadSenderLink.</summary>
        private readonly List<int> _portCardCounts = new List<int>();

        public DeviceConfigManager(string portName, ILCTServerBaseProxy serverProxy)
        {
            _portName = portName;
            _serverProxy = serverProxy;
        }

        /// <summary>Receiving-card count of each output port of the first sending card, from ReadSenderLink.</summary>
        public IReadOnlyList<int> PortCardCounts => _portCardCounts;

        /// <summary>The 512-byte capability block ReadScanBoardConfig02 read last; null before.</summary>
        public byte[] ScanBoardConfig02 { get; private set; }

        /// <summary>
        /// Has the first sending card count the receiving cards on its output ports and reads the
        /// count (layout at AddressMapping.ScanerCountAddr); false when the card did not answer.
        /// </summary>
        public bool ReadSenderLink()
        {
            _portCardCounts.Clear();
            ScanBoardPositionNew sender = Position(FirstSender, 0, 0);
            if (!MarsDataSend.SendCommandBySender(_serverProxy, sender, AddressMapping.ScanerCountCommandAddr, "ReadSenderLink", new[] { StartCount }))
            {
                return false;
            }
            byte[] data = MarsDataSend.ReceiveCommandBySender(_serverProxy, sender, AddressMapping.ScanerCountAddr, "ReadSenderLink", AddressMapping.ScanerCountLength);
            if (data == null || data.Length == 0 || data[0] != 0x02)
            {
                return false;
            }
            for (int i = 1; i + 2 < data.Length && data[i] != 0xFF; i += 3)
            {
                _portCardCounts.Add(data[i] == 0x00 ? 0 : data[i + 1] | data[i + 2] << 8);
            }
            return true;
        }

        /// <summary>The first receiving card of the first output port that has any; false when none has.</summary>
        public bool GetSBPosition(out ScanBoardPositionNew position)
        {
            int port = _portCardCounts.FindIndex(count => count > 0);
            position = port < 0 ? new ScanBoardPositionNew() : Position(FirstSender, port, 0);
            return port >= 0;
        }

        /// <summary>Forgets what was read of the port's devices: every function off, no table read.</summary>
        public void RestDeviceState()
        {
            ComPortScanBoardInfo info = ComPortData.Instance.ScanBoardInfo;
            info.ScanFunctionDic = ComPortData.AllOff<ScanFunction>();
            info.ScanFuncSuccess = false;
            info.SenderInfo.SenderFunctionDic = ComPortData.AllOff<SendFunction>();
            info.SenderInfo.SenderFunctionSuccess = false;
        }

        /// <summary>Reads the function table of the receiving card at position.</summary>
        public bool ReadScandBoardFunction(ScanBoardPositionNew position)
        {
            return ReadScandBoardFunction(position, false);
        }

        /// <summary>
        /// Reads the function table of the receiving card at position into ComPortData; with
        /// useDefault (no card position known) the default table is taken and nothing is read.
        /// The result says whether a table was read.
        /// </summary>
        public bool ReadScandBoardFunction(ScanBoardPositionNew position, bool useDefault)
        {
            ComPortScanBoardInfo info = ComPortData.Instance.ScanBoardInfo;
            bool res = false;
            Dictionary<ScanFunction, bool> table = useDefault
                ? new ScanFunctionList().GetDefaultCardFunction()
                : new ScanFunctionList().GetRvCardFunction(_serverProxy, Position(position), out res);
            info.ScanFunctionDic = Merge(ComPortData.AllOff<ScanFunction>(), table);
            info.ScanFuncSuccess = res;
            return res;
        }

        /// <summary>Reads the 512-byte capability block of the receiving card at position; false when it did not answer.</summary>
        public bool ReadScanBoardConfig02(ScanBoardPositionNew position)
        {
            byte[] data = MarsDataSend.ReceiveCommandByScanner(_serverProxy, Position(position), ScanBoardConfig02Addr, "ReadScanBoardConfig02", ScanBoardConfig02Length);
            if (data == null || data.Length < ScanBoardConfig02Length)
            {
                return false;
            }
            ScanBoardConfig02 = data;
            return true;
        }

        /// <summary>Reads the function table of the sending card at position into ComPortData.</summary>
        public bool ReadSenderFunction(ScanBoardPositionNew position)
        {
            return ReadSendersFunction(_portName, new[] { (byte)(position == null ? FirstSender : position.SenderIndex) });
        }

        /// <summary>
        /// Reads the function tables of the first senderCount sending cards of portName; a
        /// function counts as supported only when every card has it, and the read succeeds only
        /// when every card answered.
        /// </summary>
        public bool ReadSendersFunction(string portName, int senderCount)
        {
            return ReadSendersFunction(portName, Enumerable.Range(0, System.Math.Max(1, senderCount)).Select(i => (byte)i));
        }

        private bool ReadSendersFunction(string portName, IEnumerable<byte> senders)
        {
            Dictionary<SendFunction, bool> all = null;
            bool ok = true;
            foreach (byte sender in senders)
            {
                bool res;
                Dictionary<SendFunction, bool> table = new SenderFunctionList().GetSenderFunction(_serverProxy, portName, sender, out res);
                ok &= res;
                Dictionary<SendFunction, bool> flags = Merge(ComPortData.AllOff<SendFunction>(), res ? table : null);
                all = all == null ? flags : all.Keys.ToList().ToDictionary(k => k, k => all[k] && flags[k]);
            }
            ComPortSenderInfo info = ComPortData.Instance.ScanBoardInfo.SenderInfo;
            info.SenderFunctionDic = all ?? ComPortData.AllOff<SendFunction>();
            info.SenderFunctionSuccess = ok;
            return ok;
        }

        /// <summary>Whether the sending cards read last (ReadSenderFunction/ReadSendersFunction) have 10G network output.</summary>
        public bool GetIsSupportTenGPort()
        {
            ComPortSenderInfo info = ComPortData.Instance.ScanBoardInfo.SenderInfo;
            bool supported;
            return info.SenderFunctionSuccess && info.SenderFunctionDic.TryGetValue(SendFunction.IsSupportTenGPort, out supported) && supported;
        }

        /// <summary>Every flag of the enum, on where table says so (table is copied, not kept).</summary>
        private static Dictionary<T, bool> Merge<T>(Dictionary<T, bool> allOff, Dictionary<T, bool> table)
        {
            if (table != null)
            {
                foreach (KeyValuePair<T, bool> flag in table)
                {
                    allOff[flag.Key] = flag.Value;
                }
            }
            return allOff;
        }

        private ScanBoardPositionNew Position(ScanBoardPositionNew position)
        {
            return position == null ? Position(FirstSender, 0, 0)
                : Position(position.SenderIndex, position.PortIndex, position.ScanBdIndex);
        }

        private ScanBoardPositionNew Position(int sender, int port, int card)
        {
            return new ScanBoardPositionNew { SelectedPortName = _portName, SenderIndex = sender, PortIndex = port, ScanBdIndex = card };
        }
    }
}
