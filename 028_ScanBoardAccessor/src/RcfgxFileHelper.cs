using System.Collections.Generic;

namespace ScanBoardAccessor
{
    /// <summary>
    /// Reads a receiving-card configuration file (.rcfgx).
    /// </summary>
    public static class RcfgxFileHelper
    {
        public class RcfgxFileReadParam
        {
            public static List<uint> AddressList = new List<uint>();
            public bool IsRcfgxFile { get; set; }
            public Dictionary<uint, byte[]> binData { get; set; }
            public byte[] xmlData { get; set; }
            public string ModuleName { get; set; }
        }

        public static RcfgxFileReadParam ReadRcfgxFile(string fileName)
        {
            return new RcfgxFileReadParam();
        }

        public static Dictionary<uint, byte[]> ParseBinData(byte[] bin)
        {
            return new Dictionary<uint, byte[]>();
        }
    }
}
