using System.Collections.Generic;

namespace ScanBoardAccessor.Opration
{
    /// <summary>
    /// Everything ScanBoardOperate.GetAllScanDBSendData builds for one scan-board send, before
    /// ScanDBSendPackageList records it as packets: the parameter blocks (GroupDataList, the
    /// 0x02000000 block first), the chip RAM tables by slot (RamTable, ScanBoardOperate.RamTableCount
    /// slots, which the callers may replace by the decode chip's tables), the OE table, the
    /// register groups, and the big tables (module point table, run-line table).
    /// </summary>
    public class AllScanBoardObjectSendParam
    {
        public List<ScanBoardGroupData> GroupDataList { get; set; } = new List<ScanBoardGroupData>();

        public Dictionary<int, byte[]> RamTable { get; set; } = new Dictionary<int, byte[]>();

        public byte[] OETable { get; set; }

        public byte[] RegGroups { get; set; }

        public byte[] ModulePointTable { get; set; }

        public byte[] RunLineTable { get; set; }

        /// <summary>Whether the card is restarted (0x01000012) after the big tables.</summary>
        public bool IsRestart { get; set; }
    }
}
