using System.Collections.Generic;
using System.Linq;
using CoreHelper;
using HttpClient;
using Nova.SampleFrameWork.Utilities;
using ProtocalLibComomon;
using SI.ControllerMode.Equipment;
using Singleton;

namespace SI.ControllerNetworkLayer
{
    /// <summary>
    /// The gamma setting over the controller's web API (ProtocolLibV3Command.UpdateGamma): a PUT of
    /// {idList, gamma, gammaType} to UrlsConstants.Gamma on the selected controller, code 0 being success.
    /// </summary>
    public class ControlBase
    {
        /// <summary>The request body: the cabinet ids, the gamma value and the gamma type.</summary>
        public string GetGamamJsonStr(List<ulong> idList, float gamma, int gammatype)
        {
            var body = new Dictionary<string, object>
            {
                ["idList"] = idList ?? new List<ulong>(),
                ["gamma"] = gamma,
                ["gammaType"] = gammatype
            };
            return JsonUtils.ToJson(body);
        }

        /// <summary>The gamma URL of the first selected controller (its API port and scheme as the controller announced them); null without one.</summary>
        public string GetGamamUrl()
        {
            var equipment = NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList?.FirstOrDefault();
            if (equipment == null || string.IsNullOrEmpty(equipment.IpAddress))
            {
                return null;
            }
            var deviceInfo = XxDeviceInfoManagerService.Instance.GetDeviceInfo(equipment.IpAddress);
            if (deviceInfo == null)
            {
                return null;
            }
            return RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https) + UrlsConstants.Gamma;
        }

        /// <summary>PUTs the JSON to the URL: Ok for code 0, HttpOtherError for another code, SendAccessFail without a URL or reply.</summary>
        public PackageResult SendURLData(string json, string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return PackageResult.SendAccessFail;
            }
            HttpResult result = HttpRequestAccesser.HttpRequestNew(url, json, method: "PUT");
            if (result == null)
            {
                return PackageResult.SendAccessFail;
            }
            return result.code == 0 ? PackageResult.Ok : PackageResult.HttpOtherError;
        }
    }
}
