using SyveTra.Message.Client;
using System.Collections.Generic;
using LCT.Utils.Models;
using HardwareFunctionManager.Mode;

namespace HardwareFunctionManager.Scanborad
{
    /// <summary>
    /// Reads and decodes a receiving card's function table; one instance keeps one decoded
    /// dictionary across calls.
    /// </summary>
    public class ScanFunctionList
    {
        private readonly ScanFunctionListInfo _operateInfo;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ScanFunctionList()
        {
            _operateInfo = new ScanFunctionListInfo();
        }

        /// <summary>
        /// 返回接收卡的功能列表
        /// </summary>
        /// <returns></returns>
        public Dictionary<ScanFunction, bool> GetRvCardFunction(ILCTServerBaseProxy serverProxy,
                                                               ScanBoardPositionNew postion)
        {
            byte[] result = new HardwareFunctionOperate().ReadScanBdFunctonData(serverProxy, postion);
            // The parse result is ignored; a rejected reply returns the flags of the last accepted
            // read, or all false.
            _operateInfo.GetScanBdFunctionInfoFromBytes(result);
            return _operateInfo.ScannerFunctionDictionary;
        }

        public Dictionary<ScanFunction, bool> GetRvCardFunction(ILCTServerBaseProxy serverProxy,
                                                               ScanBoardPositionNew postion,out bool res)
        {
            byte[] result = new HardwareFunctionOperate().ReadScanBdFunctonData(serverProxy, postion);
            // res is true only when a reply of exactly 64 bytes came back, the only length the
            // parser decodes; otherwise it is false and the flags stay unchanged.
            if (result != null && result.Length == 64)
            {
                res = true;
            }
            else
            {
                res = false;
            }
            _operateInfo.GetScanBdFunctionInfoFromBytes(result);
            return _operateInfo.ScannerFunctionDictionary;
        }

        /// <summary>
        /// 获取默认的模块功能
        /// </summary>
        /// <returns></returns>
        public Dictionary<ScanFunction, bool> GetDefaultCardFunction()
        {
            // Same object the reads fill: all false before the first read, then the latest card's
            // flags.
            return _operateInfo.ScannerFunctionDictionary;
        }
    }
}
