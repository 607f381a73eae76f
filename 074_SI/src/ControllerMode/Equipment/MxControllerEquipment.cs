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

        public string FPGANote { get; set; }
        public string FPGAVersion { get; set; }
        public string MCUNote { get; set; }
        public string MCUVersion { get; set; }

        /// <summary>Program versions read from the card (ProtocolLibV3ReadCommand.ReadProgramVerInfo).</summary>
        public ProgramVerInfo ProgramInfo { get; set; }
    }
}
