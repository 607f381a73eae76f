using System.Collections.Generic;

namespace ScanBoardAccessor.CommonMode {
    /// <summary>
    /// The scan-board packets recorded but not yet sent: the parameter packets
    /// (ScanBoardRecordNoSendParamsList) and the big-table packets (BigDataNoSendParamsList),
    /// which ProtocolLibV3Command replays in order with their own timings, and the image
    /// correction bytes written to 0x3F2200.
    /// </summary>
    public class ThirdGenerationScanBoardAccessorNew {
        public List<ScanBoardRecordNoSendParams> ScanBoardRecordNoSendParamsList { get; set; } = new List<ScanBoardRecordNoSendParams>();

        public List<ScanBoardRecordNoSendParams> BigDataNoSendParamsList { get; set; } = new List<ScanBoardRecordNoSendParams>();

        public byte[] imageCorrectionBytes { get; set; } = new byte[1];
    }
}
