namespace CloudBuryPointManager
{
    /// <summary>Report of one use of the fixed-configuration (cloud hardware config) window.</summary>
    public class FixedConfig
    {
        public string MacVar { get; set; }
        public string OsVar { get; set; }
        public string VersionVar { get; set; }
        public string IsDemoVar { get; set; }
        public string OperationVar { get; set; }
        public string ResultVar { get; set; }
    }
}
