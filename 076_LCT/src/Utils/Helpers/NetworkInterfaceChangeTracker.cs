using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace LCT.Utils.Helpers
{
    /// <summary>
    /// Follows the computer's network interfaces: after StartTracking it keeps the list of
    /// interfaces that are up with their IPv4 addresses, and raises InterfacesChanged when an
    /// address or the availability of the network changes.
    /// </summary>
    public class NetworkInterfaceChangeTracker
    {
        private readonly object _lock = new object();
        private List<string> _interfaces = new List<string>();
        private bool _isTracking;

        /// <summary>Raised (on a worker thread) after the list changed.</summary>
        public event EventHandler InterfacesChanged;

        /// <summary>"name: address" of every interface that is up and has an IPv4 address.</summary>
        public List<string> Interfaces
        {
            get
            {
                lock (_lock)
                {
                    return new List<string>(_interfaces);
                }
            }
        }

        public void StartTracking()
        {
            if (_isTracking)
            {
                return;
            }
            _isTracking = true;
            Refresh();
            NetworkChange.NetworkAddressChanged += OnNetworkChanged;
            NetworkChange.NetworkAvailabilityChanged += OnNetworkChanged;
        }

        public void StopTracking()
        {
            if (!_isTracking)
            {
                return;
            }
            _isTracking = false;
            NetworkChange.NetworkAddressChanged -= OnNetworkChanged;
            NetworkChange.NetworkAvailabilityChanged -= OnNetworkChanged;
        }

        private void OnNetworkChanged(object sender, EventArgs e)
        {
            Refresh();
            EventHandler handler = InterfacesChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void Refresh()
        {
            List<string> list = new List<string>();
            foreach (NetworkInterface item in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (item.OperationalStatus != OperationalStatus.Up || item.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                {
                    continue;
                }
                foreach (UnicastIPAddressInformation address in item.GetIPProperties().UnicastAddresses)
                {
                    if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        list.Add(item.Name + ": " + address.Address);
                    }
                }
            }
            lock (_lock)
            {
                _interfaces = list;
            }
        }
    }
}
