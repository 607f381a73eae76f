namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// The logged-in asynchronous device as the cloud reports know it: its SN and whether its
    /// version was uploaded to the cloud (the cloud cannot be had here, so nothing sets it).
    /// </summary>
    public class AsyncDeviceVersion
    {
        private static readonly AsyncDeviceVersion TheInstance = new AsyncDeviceVersion();
        private string _realSn;

        private AsyncDeviceVersion()
        {
        }

        public static AsyncDeviceVersion Instance() => TheInstance;

        /// <summary>SN of the device; the logged-in asynchronous device's unless set.</summary>
        public string RealSN
        {
            get => string.IsNullOrEmpty(_realSn) ? (AsyncDeviceDetail.LoginedDeviceSn ?? string.Empty) : _realSn;
            set => _realSn = value;
        }

        /// <summary>Set when the device's version was uploaded to the cloud.</summary>
        public bool IsUpload { get; set; }

        /// <summary>The SN for the reports.</summary>
        public string getIntSn() => RealSN;

        public bool getIsUpload() => IsUpload;
    }
}
