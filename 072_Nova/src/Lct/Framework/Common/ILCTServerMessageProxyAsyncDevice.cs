using System;
using System.Collections.Generic;
using Nova.Message.Common;
using SyveTra.Message.Client;

namespace Nova.Lct.Framework.Common
{
    /// <summary>
    /// A device-service proxy that can also log in to one asynchronous device (a sending card
    /// whose model HardwareInfoList marks asynchronous) and send it its monitoring settings.
    /// </summary>
    public interface ILCTServerMessageProxyAsyncDevice : ILCTServerBaseProxy
    {
        /// <summary>Every device the service holds, synchronous or not, keyed by port name.</summary>
        Dictionary<string, EquipmentInfo> OriginalEquipmentTable { get; }

        /// <summary>The device logged in to, or null.</summary>
        AsyncDeviceChangeInfo LoginDevice { get; }

        event EventHandler<AsyncDeviceLoginStateChangeEventArgs> OnAsyncDeviceLoginStateChange;

        /// <summary>Logs in to the asynchronous device whose first sending card has this SN (the device list form).</summary>
        bool Login(string senderSN);

        void LogOut();

        bool IsAllAsyncDevice();

        bool SendAsynsHWConfig(string sn, HWConfig config, CompletePackageRequestEventHandler completeHandler);

        bool SendAsyncAcquisitionConfig(string sn, AcquisitionConfig config, CompletePackageRequestEventHandler completeHandler);
    }
}
