namespace SyveTra.Message.Client
{
    /// <summary>
    /// One sending card (controller) the service holds on a port: an entry of the proxy's
    /// EquipmentTable, keyed by port name.
    /// </summary>
    public class EquipmentInfo
    {
        public string SenderName { get; set; }

        /// <summary>Controller model id (read as NSCardType by the main window).</summary>
        public ushort ModuleID { get; set; }

        public string FirstSenderSN { get; set; }

        /// <summary>Largest data block one request may carry.</summary>
        public int MaxCommuPackageSize { get; set; }

        /// <summary>Number of receiving cards found behind the sending card.</summary>
        public int EquipTypeCount { get; set; }

        /// <summary>The sending cards cascaded on the port, in chain order (empty until the service lists them).</summary>
        public System.Collections.Generic.List<EquipmentInfo> EquipmentInfoList { get; set; } = new System.Collections.Generic.List<EquipmentInfo>();
    }
}
