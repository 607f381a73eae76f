namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// A cabinet's receiving card as a controller lists it: id, MAC address, model, firmware.
    /// </summary>
    public class JsonCabinetBasicProp
    {
        public ulong Id { get; set; }

        public string MacAddr { get; set; }

        public ushort ModelId { get; set; }

        public string UserVer { get; set; }
    }
}
