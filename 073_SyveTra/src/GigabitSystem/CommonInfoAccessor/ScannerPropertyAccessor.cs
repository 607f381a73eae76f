using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Nova.Equipment.Protocol.TGProtocol;
using SyveTra.GigabitSystem.Assistant;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Sends the receiving-card parameters (ScanBoardProperty) to receiving cards of one port.</summary>
    public class ScannerPropertyAccessor
    {
        /// <summary>Time each card has to acknowledge a block.</summary>
        private const int WRITE_TIMEOUT = 3000;

        /// <summary>The store-to-flash value, as the screen configuration's save step sends it.</summary>
        private const int STORE_TO_FLASH = 0;

        private readonly ILCTServerBaseProxy _serverProxy;
        private readonly ScanBoardProperty _scanBoardProperty;
        private readonly string _portName;
        private readonly WriteConfigCompleteCallBack _completed;

        /// <param name="minimumOE">Smallest OE width the chip's capability allows.</param>
        /// <param name="chipBuildInAttributeDict">Built-in attributes of each driver chip.</param>
        /// <param name="completed">Called once when a send ends.</param>
        public ScannerPropertyAccessor(ILCTServerBaseProxy serverProxy, ScanBoardProperty scanBoardProperty, string portName, int minimumOE,
            Dictionary<ChipType, ChipInfo> chipBuildInAttributeDict, bool isVerify, object userToken, WriteConfigCompleteCallBack completed, bool isSaveToFlash)
        {
            _serverProxy = serverProxy;
            _scanBoardProperty = scanBoardProperty;
            _portName = portName;
            MinimumOE = minimumOE;
            _completed = completed;
        }

        public int MinimumOE { get; }

        /// <summary>Send the extended gamma tables with the parameters.</summary>
        public bool IsSendGammaEx { get; set; }

        /// <summary>
        /// Sends the parameters to the cards at positions; the completion callback is called once,
        /// off the caller's thread. SendFailed when the port holds no sending card or there is
        /// nothing to send. The parameters are the 0x02000000 block (ScanBoardProperty.ToArray,
        /// with the chip's and decoder's bytes) and the chip's register bytes at 0x1B000000 when
        /// its chip class holds any; with isSaveToFlash the cards then store them in flash.
        /// WriteFailed when a card did not acknowledge a write.
        /// </summary>
        public void SendParametersToAllScanBd(bool isOnlySendChipParam, List<ScanBoardPosition> positions, bool isSendAll, ScanBoardDataType dataType, bool isSaveToFlash)
        {
            bool canSend = _serverProxy != null && _serverProxy.IsRegisted && !string.IsNullOrEmpty(_portName)
                && _serverProxy.EquipmentTable != null && _serverProxy.EquipmentTable.ContainsKey(_portName)
                && _scanBoardProperty != null && positions != null && positions.Count > 0;
            if (!canSend)
            {
                ThreadPool.QueueUserWorkItem(_ => _completed?.Invoke(WriteConfigRes.SendFailed));
                return;
            }
            List<ScannerAddr> scanners = positions.Select(p => new ScannerAddr(_portName, (byte)p.SenderIndex, (byte)p.PortIndex, (ushort)p.ScanBdIndex)).ToList();
            List<WriteDataStruct> writes = new List<WriteDataStruct>();
            if (!isOnlySendChipParam)
            {
                writes.Add(new WriteDataStruct(AddressMapping.ScannerCapabilityAddr, _scanBoardProperty.ToArray(), "ScanBoardProperty", WRITE_TIMEOUT));
            }
            byte[] registers = _scanBoardProperty.ChipPropey?.RegGoups;
            if (registers != null && registers.Length > 0)
            {
                writes.Add(new WriteDataStruct(AddressMapping.ConfigRegisterAddr, registers, "ChipRegisters", WRITE_TIMEOUT));
            }
            if (isSaveToFlash)
            {
                writes.Add(new WriteDataStruct(AddressMapping.ParameterStore2SpiFlashAddr, new[] { (byte)STORE_TO_FLASH }, "SetParameterStore2SpiFlash", WRITE_TIMEOUT));
            }
            SendNext(scanners, writes, 0);
        }

        /// <summary>Writes writes[index] to every card, then the next once all acknowledged.</summary>
        private void SendNext(List<ScannerAddr> scanners, List<WriteDataStruct> writes, int index)
        {
            if (index == writes.Count)
            {
                ThreadPool.QueueUserWorkItem(_ => _completed?.Invoke(WriteConfigRes.WriteSuccess));
                return;
            }
            ScannerSender.SendAllScannerData(_serverProxy, scanners, writes[index]).Then(acks =>
            {
                if (acks.Count == scanners.Count && acks.All(a => a))
                {
                    SendNext(scanners, writes, index + 1);
                }
                else
                {
                    ThreadPool.QueueUserWorkItem(_ => _completed?.Invoke(WriteConfigRes.WriteFailed));
                }
            });
        }
    }
}
