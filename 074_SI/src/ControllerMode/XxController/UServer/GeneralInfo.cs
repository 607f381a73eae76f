namespace SI.ControllerMode.XxController.UServer
{
    /// <summary>
    /// The "general" part of a node detail: the controller's custom name.
    /// </summary>
    public class GeneralInfo
    {
        public string name { get; set; }
    }
}
