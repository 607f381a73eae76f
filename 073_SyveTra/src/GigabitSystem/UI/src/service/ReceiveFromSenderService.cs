using System;
using HardwareFunctionManager;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI.src.service
{
    /// <summary>Asks the sending cards of one device (equipment id = port name) what they support for cabinet dehumidification.</summary>
    public class ReceiveFromSenderService
    {
        private readonly ILCTServerBaseProxy _serverProxy;
        private readonly string _equipmentId;

        public ReceiveFromSenderService(ILCTServerBaseProxy serverProxy, string equipmentId)
        {
            _serverProxy = serverProxy;
            _equipmentId = equipmentId;
        }

        /// <summary>
        /// Reads the function tables of the first senderCount sending cards; true only when every
        /// card answered and reports dehumidification. SendFunction has no dehumidification flag
        /// (the table's bit for it appears nowhere in the code), so it is false until one is known.
        /// </summary>
        public bool ReceiveSenderFunList(int senderCount)
        {
            if (_serverProxy == null || string.IsNullOrEmpty(_equipmentId) || senderCount <= 0)
            {
                return false;
            }
            for (int i = 0; i < senderCount; i++)
            {
                bool res;
                new SenderFunctionList().GetSenderFunction(_serverProxy, _equipmentId, (byte)i, out res);
                if (!res)
                {
                    return false;
                }
            }
            return false;
        }
    }
}
