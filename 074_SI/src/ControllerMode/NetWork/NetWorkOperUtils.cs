/*
 * Collects this machine's IPv4 addresses as strings by walking every network interface, and makes
 * sure the loopback address is in the result.
 */
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace SI.ControllerMode.NetWork
{
    /// <summary>
    /// This machine's network addresses.
    /// </summary>
    public static class NetWorkOperUtils
    {
        /// <summary>
        /// The IPv4 addresses of this machine's interfaces that are up, loopback included.
        /// </summary>
        public static List<string> GetLocalIpV4List()
        {
            var list = new List<string>();
            foreach (var adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                // An adapter is skipped only when it is both not up and not loopback, so a
                // loopback adapter is kept whatever its status.
                if (adapter.OperationalStatus != OperationalStatus.Up && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                foreach (var address in adapter.GetIPProperties().UnicastAddresses)
                {
                    // InterNetwork keeps IPv4 only; IPv6 addresses are dropped.
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        list.Add(address.Address.ToString());
                    }
                }
            }
            // The list is never empty: when no adapter matches, the result is just 127.0.0.1.
            if (!list.Contains("127.0.0.1"))
            {
                list.Add("127.0.0.1");
            }
            return list;
        }
    }
}
