using System.Collections.Generic;
using HardwareFunctionManager.Mode;

namespace BaseDataManager
{
    /// <summary>
    /// Functions of the receiving card on the port and of its sending card. Until a read
    /// succeeds every flag is off, so a lookup never fails.
    /// </summary>
    public class ComPortScanBoardInfo
    {
        public Dictionary<ScanFunction, bool> ScanFunctionDic { get; set; } = ComPortData.AllOff<ScanFunction>();

        /// <summary>Whether the receiving card's function table was read.</summary>
        public bool ScanFuncSuccess { get; set; }

        public ComPortSenderInfo SenderInfo { get; } = new ComPortSenderInfo();
    }
}
