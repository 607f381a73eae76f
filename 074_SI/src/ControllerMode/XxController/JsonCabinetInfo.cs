namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// One cabinet (receiving card) of GET /api/v1/device/cabinet.
    /// </summary>
    public class JsonCabinetInfo
    {
        public ulong ID { get; set; }

        public short OutputId { get; set; }

        public uint Index { get; set; }

        /// <summary>The output card (sub-card) the cabinet hangs on.</summary>
        public int OutputCardID { get; set; }

        public string RvCardName { get; set; }

        public int CabType { get; set; }

        public string Manufacture { get; set; }
    }
}
