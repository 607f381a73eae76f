namespace CloudBuryPointManager
{
    /// <summary>Report of a search for a cloud receiving-card configuration file (.rcfgx).</summary>
    public class SeacrhRcfgx
    {
        public string MacVar { get; set; }
        public string OsVar { get; set; }
        public string VersionVar { get; set; }
        public string IsDemoVar { get; set; }
        public string SnVar { get; set; }
        public string LctSnVar { get; set; }
        public string ModelVar { get; set; }
        public object ModelId { get; set; }
        public string PlayerTypeVar { get; set; }
        public string WidthListVar { get; set; }
        public string HeightListVar { get; set; }
        public string CombitionListVar { get; set; }
        public string SearchVar { get; set; }
        public string ValueVar { get; set; }
        public string ResultVar { get; set; }
    }
}
