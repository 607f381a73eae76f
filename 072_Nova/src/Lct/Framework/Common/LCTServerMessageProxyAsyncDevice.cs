using System;
using System.Collections.Generic;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.Message.Common;
using SyveTra.GigabitSystem.Common.HardwareInfo;
using SyveTra.Message.Client;

namespace Nova.Lct.Framework.Common
{
    /// <summary>
    /// The device-service proxy of the asynchronous-device edition (SystemType.UniqueVersion):
    /// the local proxy plus a login to one asynchronous device. The session ends by LogOut, or
    /// by itself when the service no longer holds the device (state Disconnect).
    /// </summary>
    public class LCTServerMessageProxyAsyncDevice : LCTServerMessageProxy, ILCTServerMessageProxyAsyncDevice
    {
        private const byte SOURCE_ADDRESS = 0xFE;
        private const byte DEVICE_SENDER = 0;
        private const int CONFIG_TIMEOUT = 3000;

        private readonly object _loginLock = new object();

        public LCTServerMessageProxyAsyncDevice()
        {
            EquipmentChangeEvent += (s, e) => CheckLoginDeviceStillHeld();
        }

        public Dictionary<string, EquipmentInfo> OriginalEquipmentTable
        {
            get { return EquipmentTable; }
        }

        public AsyncDeviceChangeInfo LoginDevice { get; private set; }

        public event EventHandler<AsyncDeviceLoginStateChangeEventArgs> OnAsyncDeviceLoginStateChange;

        /// <summary>
        /// Logs in to the asynchronous device with this sender SN; false when the service holds
        /// no such device or the device is synchronous. A login replaces an earlier one.
        /// </summary>
        public bool Login(string senderSN)
        {
            AsyncDeviceChangeInfo device = null;
            foreach (KeyValuePair<string, EquipmentInfo> item in EquipmentTable)
            {
                if (!string.IsNullOrEmpty(senderSN) && item.Value.FirstSenderSN == senderSN && HardwareInfoList.IsAsynchronous(item.Value.ModuleID))
                {
                    device = new AsyncDeviceChangeInfo { SN = senderSN, ModelID = item.Value.ModuleID, PortName = item.Key };
                    break;
                }
            }
            if (device == null)
            {
                return false;
            }
            lock (_loginLock)
            {
                LoginDevice = device;
            }
            OnAsyncDeviceLoginStateChange?.Invoke(this, new AsyncDeviceLoginStateChangeEventArgs(LoginState.Login, device));
            return true;
        }

        /// <summary>Ends the session; without one nothing happens.</summary>
        public void LogOut()
        {
            EndSession(LoginState.Logout);
        }

        /// <summary>Every device the service holds (model id set) is asynchronous; false when it holds none.</summary>
        public bool IsAllAsyncDevice()
        {
            int count = 0;
            foreach (EquipmentInfo info in EquipmentTable.Values)
            {
                if (info.ModuleID == 0)
                {
                    continue;
                }
                if (!HardwareInfoList.IsAsynchronous(info.ModuleID))
                {
                    return false;
                }
                count++;
            }
            return count > 0;
        }

        /// <summary>Writes the hardware monitoring settings to the logged-in device (sn empty or its SN).</summary>
        public bool SendAsynsHWConfig(string sn, HWConfig config, CompletePackageRequestEventHandler completeHandler)
        {
            return config != null && SendToLoginDevice(sn, AddressMapping.Sender_AsyncHWConfigAddr, config.ToBytes(), "SendAsynsHWConfig", completeHandler);
        }

        /// <summary>Writes the data collection settings to the logged-in device (sn empty or its SN).</summary>
        public bool SendAsyncAcquisitionConfig(string sn, AcquisitionConfig config, CompletePackageRequestEventHandler completeHandler)
        {
            return config != null && SendToLoginDevice(sn, AddressMapping.Sender_AsyncAcquisitionConfigAddr, config.ToBytes(), "SendAsyncAcquisitionConfig", completeHandler);
        }

        private bool SendToLoginDevice(string sn, uint address, byte[] data, string tag, CompletePackageRequestEventHandler completeHandler)
        {
            AsyncDeviceChangeInfo device = LoginDevice;
            if (device == null || (!string.IsNullOrEmpty(sn) && sn != device.SN))
            {
                return false;
            }
            PackageRequestWriteData request = new PackageRequestWriteData(device.PortName, SOURCE_ADDRESS, 0, DEVICE_SENDER, 0, 0,
                (ushort)(address >> 16), (ushort)address, 0, CONFIG_TIMEOUT, tag, false, data, data.Length, null, completeHandler);
            return SendRequestWriteData(request);
        }

        private void CheckLoginDeviceStillHeld()
        {
            AsyncDeviceChangeInfo device = LoginDevice;
            EquipmentInfo info;
            if (device != null && !(EquipmentTable.TryGetValue(device.PortName, out info) && info.FirstSenderSN == device.SN))
            {
                EndSession(LoginState.Disconnect);
            }
        }

        private void EndSession(LoginState state)
        {
            AsyncDeviceChangeInfo device;
            lock (_loginLock)
            {
                device = LoginDevice;
                LoginDevice = null;
            }
            if (device != null)
            {
                OnAsyncDeviceLoginStateChange?.Invoke(this, new AsyncDeviceLoginStateChangeEventArgs(state, device));
            }
        }
    }
}
