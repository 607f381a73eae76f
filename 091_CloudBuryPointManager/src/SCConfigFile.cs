namespace CloudBuryPointManager
{
    /// <summary>Report of loading a screen configuration file, from the cloud or from disk (OperationVar says which).</summary>
    public class SCConfigFile
    {
        public string MacVar { get; set; }
        public string OsVar { get; set; }
        public string VersionVar { get; set; }
        public string IsDemoVar { get; set; }
        public string SnVar { get; set; }
        /// <summary>"云端载入" (loaded from the cloud) or "本地载入" (loaded from disk).</summary>
        public string OperationVar { get; set; }
        public string LctSnVar { get; set; }
        public string ModelVar { get; set; }
        public object ModelId { get; set; }
        public string PlayerTypeVar { get; set; }
        public string WidthListVar { get; set; }
        public string HeightListVar { get; set; }
        public string CombitionListVar { get; set; }
        public string FileIdVar { get; set; }
        public string FileNameVar { get; set; }
        public string FileNumVar { get; set; }
        public string ValueVar { get; set; }
        public string SearchTypeVar { get; set; }
    }
}
