namespace SI.ControllerMode.XxController.UServer
{
    /// <summary>
    /// One output card (sub-card) of a UServer controller.
    /// </summary>
    public class SubCard
    {
        public int modelId { get; set; }

        public int slotId { get; set; }
    }
}
