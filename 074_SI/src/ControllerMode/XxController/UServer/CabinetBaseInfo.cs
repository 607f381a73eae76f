namespace SI.ControllerMode.XxController.UServer
{
    /// <summary>
    /// A UServer cabinet's receiving card: MAC address, model, firmware and cabinet type.
    /// </summary>
    public class CabinetBaseInfo
    {
        public string macAddr { get; set; }

        public int modelId { get; set; }

        public string modelName { get; set; }

        public string workVer { get; set; }

        public int cabType { get; set; }
    }
}
