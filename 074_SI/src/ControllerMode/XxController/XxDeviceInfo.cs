namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// A controller as its UDP announcement describes it (one entry of the announcement's
    /// "data" array); Ip is the address the announcement came from.
    /// </summary>
    public class XxDeviceInfo
    {
        public string Ip { get; set; }

        public int ApiPort { get; set; }

        /// <summary>Non-zero when the API is served over HTTPS.</summary>
        public int Https { get; set; }

        public int ModelId { get; set; }

        /// <summary>MX or CX, from the controller's /api/v1/device/hw Type.</summary>
        public EquipmentConnectionMode ConnectionMode { get; set; }

        public override string ToString()
        {
            return string.Format("Ip={0} ApiPort={1} Https={2} ModelId={3} ConnectionMode={4}", Ip, ApiPort, Https, ModelId, ConnectionMode);
        }
    }
}
