namespace SI.ControllerMode.XxController.UServer
{
    /// <summary>
    /// Where a UServer cabinet hangs: output card slot and connector (output).
    /// </summary>
    public class CabinetIdObj
    {
        public int slotId { get; set; }

        public int connectorId { get; set; }
    }
}
