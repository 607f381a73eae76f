namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>data section of a scan-card ini: firmware version, its note and the frame delay.</summary>
    public class ScanCardIniData
    {
        public string dataVersion { get; set; }
        public string dataNote { get; set; }
        public int frameDelay { get; set; }
    }
}
