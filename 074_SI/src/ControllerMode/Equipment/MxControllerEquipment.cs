using SI.ControllerMode.XxController;

namespace SI.ControllerMode.Equipment
{
    /// <summary>
    /// A receiving card behind an Ethernet (MX) controller: the cabinet as the controller lists
    /// it and the controller's own info.
    /// </summary>
    public class MxControllerEquipment : AbstractEquipment
    {
        public MxControllerEquipment()
        {
            ConnectionMode = EquipmentConnectionMode.MxController;
        }

        public JsonCabinetInfo CabinetInfo { get; set; } = new JsonCabinetInfo();

        public XxControllerInfo ControllerInfo { get; set; } = new XxControllerInfo();
    }
}
