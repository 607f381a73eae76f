using System;
using System.Threading;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using Nova.Equipment.Protocol.TGProtocol;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Reads settings a sending card on one communication port holds of itself.</summary>
    public class SenderPropertyAccessor
    {
        /// <summary>
        /// Maker id (two bytes, low byte first) directly ahead of the model id at
        /// AddressMapping.ControllerModelIdAddr; one read of four bytes gets both.
        /// </summary>
        private const uint InherentAddr = AddressMapping.ControllerModelIdAddr - 2;

        private const int InherentLength = 4;

        private readonly ILCTServerBaseProxy _serverProxy;
        private readonly string _portName;

        public SenderPropertyAccessor(ILCTServerBaseProxy serverProxy, string portName)
        {
            _serverProxy = serverProxy;
            _portName = portName;
        }

        /// <summary>
        /// Reads the maker and model of sending card senderIndex; callback is called once, off the
        /// caller's thread, with userToken. ReadRes is SendFailed when the port holds no card and
        /// ReadFailed when the card gave no answer.
        /// </summary>
        public void GetInherentSetting(byte senderIndex, CompleteReadSenderInherent callback, object userToken)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                SenderInherentCallBackInfo info = new SenderInherentCallBackInfo();
                if (!CommonInfoReader.CanRead(_serverProxy, _portName))
                {
                    info.ReadRes = ReadConfigRes.SendFailed;
                }
                else
                {
                    byte[] data = MarsDataSend.ReceiveCommandBySender(_serverProxy, Sender(senderIndex), InherentAddr, "GetInherentSetting", InherentLength);
                    if (data == null || data.Length < InherentLength)
                    {
                        info.ReadRes = ReadConfigRes.ReadFailed;
                    }
                    else
                    {
                        info.ReadRes = ReadConfigRes.Success;
                        info.CompanyID = data[0] | data[1] << 8;
                        info.ModelID = data[2] | data[3] << 8;
                    }
                }
                callback?.Invoke(info, userToken);
            });
        }

        /// <summary>
        /// Reads the HDMI/DVI input settings of sending card senderIndex; callback is called once,
        /// off the caller's thread, with userToken. The registers that hold them appear nowhere in
        /// the code, so a held port ends in ReadFailed (SendFailed when the port holds no card).
        /// </summary>
        public void GetHDMISetting(byte senderIndex, CompleteReadHDMIConfig callback, object userToken)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                HDMIConfigCallBackInfo info = new HDMIConfigCallBackInfo
                {
                    ReadRes = CommonInfoReader.CanRead(_serverProxy, _portName) ? ReadConfigRes.ReadFailed : ReadConfigRes.SendFailed
                };
                callback?.Invoke(info, userToken);
            });
        }

        private ScanBoardPositionNew Sender(byte senderIndex)
        {
            return new ScanBoardPositionNew { SelectedPortName = _portName, SenderIndex = senderIndex, PortIndex = 0, ScanBdIndex = 0 };
        }
    }
}
