using System.Collections.Generic;

namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// A controller's hardware: the "data" of GET /api/v1/device/hw (Type "g3.5" is an MX
    /// controller, any other a CX), or what UServer's node detail gives.
    /// </summary>
    public class ControllerDetailInfo
    {
        public string Type { get; set; }

        public int ModelID { get; set; }

        public string Name { get; set; }

        public string CustomName { get; set; }

        public string IpAddress { get; set; }

        public string Sn { get; set; }

        public string HwVersion { get; set; }

        public DeviceCapability Capability { get; set; }

        public List<ChildCardInfo> CardsInfo { get; set; }
    }
}
