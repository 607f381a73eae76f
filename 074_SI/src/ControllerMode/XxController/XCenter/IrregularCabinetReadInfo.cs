namespace SI.ControllerMode.XxController.XCenter
{
    /// <summary>
    /// An irregular cabinet's configuration read back through X-Center. XCenterService is a stub
    /// in the code, so no field is read yet.
    /// </summary>
    public class IrregularCabinetReadInfo
    {
        /// <summary>The cabinet's parameter bin and its rcfgx2 JSON, both Base64.</summary>
        public string BinData { get; set; }
        public string Rcfgx2Data { get; set; }
    }
}
