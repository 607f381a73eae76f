namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>basicInfo section of a scan-card ini: the card model and module id.</summary>
    public class ScanCardIniBasicInfo
    {
        public string type { get; set; }
        public string moduleID { get; set; }
    }
}
