namespace Nova.DMLayer.Object.ScanBoard
{
    /// <summary>
    /// The cabinet's display-mark (basic test) data: a package carries it as
    /// CabinetAdjustData/DisplayMarkInfo/BasicTest/&lt;file name&gt;.
    /// </summary>
    public class DisplayMarkInfo
    {
        public string BasicTestFileName { get; set; }

        /// <summary>The test file's content; packed apart, not kept in the cabinet file.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public byte[] BasicTestData { get; set; }
    }
}
