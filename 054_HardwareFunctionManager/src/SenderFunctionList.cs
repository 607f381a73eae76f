/*
 * Reads a sending card's function table and returns its decoded SendFunction flags. Each call
 * reads through a new HardwareFunctionOperate and passes the bytes to the one
 * SenderFunctionListInfo this object holds, so every call returns that instance's dictionary. A
 * failed or short read leaves the flags from an earlier call, or the initial false values.
 */
using LCT.DataManager;
using SyveTra.Message.Client;
using System.Collections.Generic;
using HardwareFunctionManager.Mode;


namespace HardwareFunctionManager
{
    /// <summary>
    /// 发送卡功能类
    /// </summary>
    public class SenderFunctionList
    {
         private readonly SenderFunctionListInfo _operateInfo;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SenderFunctionList()
        {
            _operateInfo = new SenderFunctionListInfo();
        }

        /// <summary>
        /// 返回发送卡的功能列表
        /// </summary>
        public Dictionary<SendFunction, bool> GetSenderFunction(ILCTServerBaseProxy serverProxy, string commPort, byte senderIndex)
        {
            // The parser's own true or false result is discarded. Callers that need to know
            // whether decoding happened use the overload with res.
            byte[] result = new HardwareFunctionOperate().ReadSenderFunctonData(serverProxy, commPort, senderIndex);
            _operateInfo.GetSenderFunctionInfoFromBytes(result);
            return _operateInfo.SenderFunctionDictionary;
        }

        public Dictionary<SendFunction, bool> GetSenderFunction(ILCTServerBaseProxy serverProxy, string commPort,
                                                               byte senderIndex, out bool res)
        {
            byte[] result = new HardwareFunctionOperate().ReadSenderFunctonData(serverProxy, commPort, senderIndex);
            // res is true only when a reply of at least 64 bytes came back; otherwise it is false and
            // the flags stay unchanged.
            if (result != null && result.Length >= 64)
            {
                res = true;
            }
            else
            {
                res = false;
            }
            _operateInfo.GetSenderFunctionInfoFromBytes(result);
            return _operateInfo.SenderFunctionDictionary;
        }
    }
}
