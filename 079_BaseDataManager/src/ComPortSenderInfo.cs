using System.Collections.Generic;
using HardwareFunctionManager.Mode;

namespace BaseDataManager
{
    /// <summary>Functions of the sending card on the port; every flag off until a read succeeds.</summary>
    public class ComPortSenderInfo
    {
        public Dictionary<SendFunction, bool> SenderFunctionDic { get; set; } = ComPortData.AllOff<SendFunction>();

        /// <summary>Whether the sending card's function table was read.</summary>
        public bool SenderFunctionSuccess { get; set; }
    }
}
