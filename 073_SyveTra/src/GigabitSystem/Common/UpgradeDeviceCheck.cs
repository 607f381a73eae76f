using System;
using System.Collections.Generic;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Runs after every full reconnect of the device-service proxy (CompleteConnectAllController):
    /// it takes the sending cards now connected and, when a card (port, serial number, model)
    /// was not there at the previous check, raises NewDeviceConnected so the upgrade check can
    /// look at it.
    /// </summary>
    public class UpgradeDeviceCheck
    {
        private static readonly UpgradeDeviceCheck _instance = new UpgradeDeviceCheck();
        private readonly object _lock = new object();
        private HashSet<string> _known = new HashSet<string>();

        private UpgradeDeviceCheck()
        {
        }

        public static UpgradeDeviceCheck GetInstance()
        {
            return _instance;
        }

        /// <summary>The port of each sending card that appeared since the previous check.</summary>
        public event EventHandler<ConnectEquipmentEventArgs> NewDeviceConnected;

        /// <summary>Handler of the proxy's CompleteConnectAllController: sender is the proxy.</summary>
        public void OnDeviceChangeEvent(object sender, EventArgs e)
        {
            ILCTServerBaseProxy proxy = sender as ILCTServerBaseProxy;
            if (proxy == null)
            {
                return;
            }
            Dictionary<string, string> now = new Dictionary<string, string>();
            lock (proxy.EquimentObject)
            {
                if (proxy.EquipmentTable != null)
                {
                    foreach (KeyValuePair<string, EquipmentInfo> item in proxy.EquipmentTable)
                    {
                        now[item.Key + "|" + item.Value?.FirstSenderSN + "|" + item.Value?.ModuleID] = item.Key;
                    }
                }
            }
            List<string> appeared = new List<string>();
            lock (_lock)
            {
                foreach (KeyValuePair<string, string> device in now)
                {
                    if (!_known.Contains(device.Key))
                    {
                        appeared.Add(device.Value);
                    }
                }
                _known = new HashSet<string>(now.Keys);
            }
            foreach (string port in appeared)
            {
                NewDeviceConnected?.Invoke(this, new ConnectEquipmentEventArgs(port));
            }
        }
    }
}
