namespace SI.MarsProxy.Mode
{
    /// <summary>
    /// A sending card (controller) the device service holds, as the Mars proxy lists it: built
    /// from the proxy's EquipmentInfo and keyed by its port name.
    /// </summary>
    public class Equipment
    {
        public Equipment()
        {
        }

        public Equipment(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        public ushort ModelId { get; set; }

        public string PortName { get; set; }

        public string SN { get; set; }

        public int MaxCommPackageSize { get; set; }

        /// <summary>Number of receiving cards behind the controller.</summary>
        public int Count { get; set; }

        public bool IsOnline { get; set; }
    }
}
