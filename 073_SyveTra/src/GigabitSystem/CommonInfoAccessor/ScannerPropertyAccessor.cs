using System.Collections.Generic;
using System.Threading;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Sends the receiving-card parameters (ScanBoardProperty) to receiving cards of one port.</summary>
    public class ScannerPropertyAccessor
    {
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
        /// nothing to send. How a ScanBoardProperty becomes register bytes appears nowhere in the
        /// code, so otherwise the send ends in WriteFailed until it is known.
        /// </summary>
        public void SendParametersToAllScanBd(bool isOnlySendChipParam, List<ScanBoardPosition> positions, bool isSendAll, ScanBoardDataType dataType, bool isSaveToFlash)
        {
            bool canSend = _serverProxy != null && _serverProxy.IsRegisted && !string.IsNullOrEmpty(_portName)
                && _serverProxy.EquipmentTable != null && _serverProxy.EquipmentTable.ContainsKey(_portName)
                && _scanBoardProperty != null && positions != null && positions.Count > 0;
            WriteConfigRes res = canSend ? WriteConfigRes.WriteFailed : WriteConfigRes.SendFailed;
            ThreadPool.QueueUserWorkItem(_ => _completed?.Invoke(res));
        }
    }
}
