using System;
using System.Linq;
using System.Net.NetworkInformation;

namespace CloudBuryPointManager
{
    /// <summary>
    /// The fixed fields of every usage report (the analytics "bury points"): this computer's MAC
    /// address, the operating system and the program version (set once at start).
    /// </summary>
    public class ShenceDataConfig
    {
        private static readonly ShenceDataConfig TheInstance = new ShenceDataConfig();
        private string _lctVersion = string.Empty;
        private string _mac;
        private string _osVersion;

        private ShenceDataConfig()
        {
        }

        public static ShenceDataConfig Instance() => TheInstance;

        /// <summary>MAC address of the first working non-loopback network interface ("" when none).</summary>
        public string GetMac()
        {
            if (_mac == null)
            {
                try
                {
                    NetworkInterface nic = NetworkInterface.GetAllNetworkInterfaces()
                        .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length == 6)
                        .OrderByDescending(n => n.OperationalStatus == OperationalStatus.Up)
                        .FirstOrDefault();
                    _mac = nic == null ? string.Empty
                        : string.Join(":", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
                }
                catch (Exception)
                {
                    _mac = string.Empty;
                }
            }
            return _mac;
        }

        public string GetOSVersion()
        {
            return _osVersion ?? (_osVersion = Environment.OSVersion.VersionString);
        }

        public string GetLCTVersion() => _lctVersion;

        public void SetLCTVersion(string version)
        {
            _lctVersion = version ?? string.Empty;
        }
    }
}
