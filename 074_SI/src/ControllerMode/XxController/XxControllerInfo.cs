using System.Collections.Generic;

namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// What the program knows of a controller beyond its announcement: its lock, family,
    /// hardware and cabinets. The plain cabinet lists are capped at the licensed cabinet count;
    /// the "All" lists hold every cabinet reported.
    /// </summary>
    public class XxControllerInfo
    {
        public string Ip { get; set; }

        public EquipmentConnectionMode ConnectionMode { get; set; }

        public LockState LockState { get; set; } = new LockState();

        public bool IsXCenter { get; set; }

        public bool IsUserver { get; set; }

        public ControllerDetailInfo ControllerInfo { get; set; }

        public IpAddressData IpAddressData { get; set; }

        public List<JsonCabinetInfo> CabinetInfoList { get; set; }

        public List<JsonCabinetInfo> CabinetInfoListAll { get; set; }

        public List<JsonCabinetBasicProp> CabinetBaseinfoList { get; set; }

        public List<JsonCabinetBasicProp> CabinetBaseinfoListAll { get; set; }
    }
}
