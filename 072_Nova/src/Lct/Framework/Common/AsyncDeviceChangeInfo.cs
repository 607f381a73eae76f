namespace Nova.Lct.Framework.Common
{
    /// <summary>The asynchronous device a login state change is about.</summary>
    public class AsyncDeviceChangeInfo
    {
        public string SN { get; set; }

        /// <summary>Controller model id, as in EquipmentInfo.ModuleID.</summary>
        public int ModelID { get; set; }

        /// <summary>Port of the device service that holds the device.</summary>
        public string PortName { get; set; }
    }
}
