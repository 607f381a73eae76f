/*
 * Keeps the devices found by scanning in a concurrent table keyed by IP. AddDeviceInfos, called
 * from the scan thread, passes each record to AddDeviceInfo, which keeps only the first record per
 * IP. For a new IP it asks XxControllerHwController for hardware info, sets connection mode and
 * model ID from it, stores the record and notifies XxControllerInfoService. Lookups by IP and a
 * copied list serve the other services.
 */
using Common.Log;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using SI.ControllerMode.NetWork;
using SI.ControllerMode.XxController;
using Singleton;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace SI.ControllerNetworkLayer
{
    public class XxDeviceInfoManagerService : AbstractService<XxDeviceInfoManagerService>
    {
        private static string Tag = "XxDeviceInfoManagerService";

        /// <summary>
        /// Keyed by the IP that the scan service takes from the UDP sender.
        /// </summary>
        private ConcurrentDictionary<string, XxDeviceInfo> _deviceInfoTable = new ConcurrentDictionary<string, XxDeviceInfo>();
        /// <summary>
        /// Builds a new list from the table on every read, so callers can change it without
        /// affecting the table.
        /// </summary>
        public List<XxDeviceInfo> DeviceInfoList
        {
            get
            {
                List<XxDeviceInfo> devices = new List<XxDeviceInfo>();
                {
                    foreach (var item in _deviceInfoTable.Values)
                    {
                        devices.Add(item);
                    }
                }
                return devices;
            }
        }

        public void RemoveDeviceInfo(string ip)
        {
            {
                XxDeviceInfo deviceInfo = null;
                _deviceInfoTable.TryRemove(ip, out deviceInfo);
            }
        }

        public void AddDeviceInfo(XxDeviceInfo deviceInfo)
        {
            // An IP already in the table is left unchanged, so later announcements from that IP do
            // not refresh its record.
            if (_deviceInfoTable.ContainsKey(deviceInfo.Ip))
            {
            }
            else
            {
                var hwController = NormalSingleton<XxControllerHwController>.Instance;
                var hw = hwController.GetHw(deviceInfo);
                // When hardware info cannot be read, the record is not stored, so the next
                // announcement from that IP tries again.
                if (hw == null)
                {
                    LogHelper.WriteLog(Tag, $"GetHw failed", ErrLevel.Debug);
                    return;
                }
                // Hardware type "g3.5", compared ignoring case, means MX; every other type string
                // means CX.
                if (hw.Type.ToLower().Equals("g3.5"))
                {
                    deviceInfo.ConnectionMode = EquipmentConnectionMode.MX;
                    LogHelper.WriteLog(Tag, $"设备属于mx类型，T={hw.Type}，ypemodelId{hw.ModelID}", ErrLevel.Debug);
                }
                else
                {
                    deviceInfo.ConnectionMode = EquipmentConnectionMode.CX;
                    LogHelper.WriteLog(Tag, $"设备属于cx类型，T={hw.Type}，ypemodelId{hw.ModelID}", ErrLevel.Debug);
                }
                deviceInfo.ModelId = hw.ModelID;
                // Stored only after mode and model are set; XxControllerInfoService is told about
                // the device only after that.
                _deviceInfoTable[deviceInfo.Ip] = deviceInfo;
                LogHelper.WriteLog(Tag, $"发现新设备" + deviceInfo.ToString(), ErrLevel.Debug
                    );
                NormalSingleton<XxControllerInfoService>.Instance.AddNewDeviceInfo(deviceInfo);
            }
        }

        public XxDeviceInfo GetDeviceInfo(string ip)
        {
            {
                // An unknown IP gives null.
                if (_deviceInfoTable.ContainsKey(ip))
                {
                    return _deviceInfoTable[ip];
                }
            }
            return null;
        }

        /// <summary>
        /// A null or empty array is ignored; otherwise records are added in array order.
        /// </summary>
        public void AddDeviceInfos(XxDeviceInfo[] deviceInfoArr)
        {
            if (deviceInfoArr == null || deviceInfoArr.Length == 0)
            {
                return;
            }
            {
                foreach (var item in deviceInfoArr)
                {
                    AddDeviceInfo(item);
                }
            }
        }
    }
}
