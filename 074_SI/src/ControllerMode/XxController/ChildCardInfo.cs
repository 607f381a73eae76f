namespace SI.ControllerMode.XxController
{
    /// <summary>
    /// One output card (sub-card) of a controller: its model and slot.
    /// </summary>
    public class ChildCardInfo
    {
        public int ModelId { get; set; }

        public int SlotId { get; set; }
    }
}
