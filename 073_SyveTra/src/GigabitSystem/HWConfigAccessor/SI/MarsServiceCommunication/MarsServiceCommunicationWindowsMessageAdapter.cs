using System.Collections.Generic;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.HWConfigAccessor.SI.MarsServiceCommunication
{
    /// <summary>
    /// Single place where the current device-service proxy of each software is registered, so
    /// that accessors outside the main window reach the device through the same proxy. Setting
    /// null removes the entry.
    /// </summary>
    public class MarsServiceCommunicationWindowsMessageAdapter
    {
        private static readonly MarsServiceCommunicationWindowsMessageAdapter _instance = new MarsServiceCommunicationWindowsMessageAdapter();
        private readonly Dictionary<SoftwareSystemType, ILCTServerBaseProxy> _serverProxyDic = new Dictionary<SoftwareSystemType, ILCTServerBaseProxy>();

        private MarsServiceCommunicationWindowsMessageAdapter()
        {
        }

        public static MarsServiceCommunicationWindowsMessageAdapter Instance()
        {
            return _instance;
        }

        public void SetServerProxyDic(SoftwareSystemType systemType, ILCTServerBaseProxy proxy)
        {
            lock (_serverProxyDic)
            {
                if (proxy == null)
                {
                    _serverProxyDic.Remove(systemType);
                }
                else
                {
                    _serverProxyDic[systemType] = proxy;
                }
            }
        }
    }
}
