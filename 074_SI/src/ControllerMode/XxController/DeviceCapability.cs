namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// What kind of device a controller is.
    /// </summary>
    public class DeviceCapability
    {
        public int DeviceType { get; set; }
    }
}
