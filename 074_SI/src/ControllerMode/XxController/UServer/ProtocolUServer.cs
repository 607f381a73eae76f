namespace SI.ControllerMode.XxController.UServer
{
    /// <summary>
    /// One way to reach a UServer controller: linkType ("http") and port.
    /// </summary>
    public class ProtocolUServer
    {
        public string linkType { get; set; }

        public int port { get; set; }
    }
}
