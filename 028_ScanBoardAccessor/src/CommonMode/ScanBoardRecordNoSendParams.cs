namespace ScanBoardAccessor.CommonMode {
    /// <summary>
    /// One recorded scan-board packet: the register address, its bytes, the wait before it is
    /// sent, its timeout and the wait after the timeout (milliseconds).
    /// </summary>
    public class ScanBoardRecordNoSendParams {
        public uint ScanBdAddr { get; set; }
        public byte[] ParamsData { get; set; }
        public int DelayMillisecond { get; set; }
        public int OverMillisecond { get; set; }
        public int AfterOverMillisecond { get; set; }
    }
}
