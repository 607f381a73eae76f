using System.Collections.Generic;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.SystemConfig
{
    /// <summary>
    /// A saved system configuration file (.scfg, XML): the receiving-card parameters, the sending-card
    /// redundancy, the screen connection bytes as stored in the sending card's software space, the
    /// capture frame rate and the video synchronisation records (6 bytes each).
    /// </summary>
    public class SystemParameterConfig
    {
        /// <summary>Receiving-card parameters (the element name keeps the file's spelling).</summary>
        public ScanBoardProperty SacnBdProp { get; set; }

        public List<SenderRedundancyInfo> ReduInfoList { get; set; } = new List<SenderRedundancyInfo>();

        /// <summary>Screen connection in software-space layout (SoftWareSpaceAnalyser.ArrayToDviScreenInfo).</summary>
        public byte[] ScreenCfgInfo { get; set; }

        /// <summary>Virtual frame rate written before the parameters for the test card type.</summary>
        public int CaptureScreenFrame { get; set; }

        /// <summary>Video synchronisation data, 6 bytes a record.</summary>
        public byte[] SyncVideoData { get; set; }
    }
}
