namespace SI.ControllerMode.XxController.UServer
{
    /// <summary>
    /// A UServer cabinet's maker.
    /// </summary>
    public class CabinetPhysicalInfo
    {
        public string manuFacture { get; set; }
    }
}
