using SI.ControllerMode.Equipment;
using SI.ControllerMode.XxController;
using Singleton;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace SI.ControllerNetworkLayer
{
    /// <summary>
    /// Keeps one XxControllerInfo per controller IP; the self-test and cabinet calls read the
    /// lock and family from it, and check cabinet ids against it, before they talk to a
    /// controller.
    /// </summary>
    public class XxControllerInfoManagerService : AbstractService<XxControllerInfoManagerService>
    {
        private readonly ConcurrentDictionary<string, XxControllerInfo> _controllerInfoTable = new ConcurrentDictionary<string, XxControllerInfo>();

        public XxControllerInfo GetControllerInfo(string ip)
        {
            if (ip == null)
            {
                return null;
            }
            XxControllerInfo info;
            return _controllerInfoTable.TryGetValue(ip, out info) ? info : null;
        }

        public void AddControllerInfo(XxControllerInfo controllerInfo)
        {
            _controllerInfoTable[controllerInfo.Ip] = controllerInfo;
        }

        /// <summary>
        /// True when every id in idList is a cabinet the controller at ip reports now and one of
        /// the licensed cabinets (the lowest ids, up to EquipmentAuthorizingService's count; -1
        /// for all). The controller's cabinet lists are refreshed on the way.
        /// </summary>
        public bool Check(string ip, List<ulong> idList)
        {
            XxControllerInfo info = GetControllerInfo(ip);
            if (info == null || idList == null || idList.Count == 0)
            {
                return false;
            }
            List<JsonCabinetInfo> all = NormalSingleton<XxControllerCabinetController>.Instance.GetCabinet(ip);
            if (all == null)
            {
                return false;
            }
            all.Sort((cabinet1, cabinet2) => cabinet1.ID.CompareTo(cabinet2.ID));
            int count = NormalSingleton<EquipmentAuthorizingService>.Instance.HadAuthorizeCount;
            info.CabinetInfoListAll = all;
            info.CabinetInfoList = count == -1 ? all : all.Take(count).ToList();
            return idList.All(id => info.CabinetInfoList.Any(cabinet => cabinet.ID == id));
        }
    }
}
