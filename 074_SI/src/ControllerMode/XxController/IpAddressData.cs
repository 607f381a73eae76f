namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// A controller's address (the "data" of GET /api/v1/device/hw/ipaddress).
    /// </summary>
    public class IpAddressData
    {
        public string Address { get; set; }
    }
}
