namespace SI.ControllerMode.Equipment
{
    /// <summary>
    /// One addressable receiving card (cabinet): the controller's IP address, the output
    /// (port) and the card's index on it, its id on the controller, and the route to it.
    /// </summary>
    public abstract class AbstractEquipment
    {
        public ulong Id { get; set; }

        public string IpAddress { get; set; }

        public uint OutputId { get; set; }

        public uint Index { get; set; }

        public EquipmentConnectionMode ConnectionMode { get; set; }
    }
}
