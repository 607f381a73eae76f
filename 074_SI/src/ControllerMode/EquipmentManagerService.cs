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

        /// <summary>The selected equipment by IP address (the first of each address).</summary>
        public System.Collections.Generic.Dictionary<string, Equipment.AbstractEquipment> GetEquipmentDic()
        {
            var dic = new System.Collections.Generic.Dictionary<string, Equipment.AbstractEquipment>();
            foreach (var equipment in NormalSingleton<Equipment.SelectedEquipmentManager>.Instance.SelectedEquipmentList)
            {
                var key = equipment?.IpAddress ?? string.Empty;
                if (equipment != null && !dic.ContainsKey(key))
                {
                    dic.Add(key, equipment);
                }
            }
            return dic;
        }
    }
}
