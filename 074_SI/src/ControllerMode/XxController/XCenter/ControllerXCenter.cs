namespace SI.ControllerMode.XxController.XCenter
{
    /// <summary>
    /// A controller as X-Center lists it. The X-Center client (XCenterService) is a stub in the
    /// code, so no field is read yet.
    /// </summary>
    public class ControllerXCenter
    {
        /// <summary>The controller's IP address.</summary>
        public string Ip { get; set; }
    }
}
