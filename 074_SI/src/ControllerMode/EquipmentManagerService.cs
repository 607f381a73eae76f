using SI.ControllerMode.XxController;
using SI.ControllerNetworkLayer;
using Singleton;

namespace SI.ControllerMode
{
    /// <summary>
    /// The controllers the program manages; their info is the one XxControllerInfoManagerService
    /// keeps per IP.
    /// </summary>
    public class EquipmentManagerService : AbstractService<EquipmentManagerService>
    {
        public XxControllerInfo GetControllerInfo(string ip)
        {
            return NormalSingleton<XxControllerInfoManagerService>.Instance.GetControllerInfo(ip);
        }
    }
}
