/*
 * Sends a DELETE to a controller's REST API and unwraps the typed payload from the response
 * envelope. The device must be known to both the device-info service and the equipment service,
 * and a lock held from another machine blocks the call. Every failure, including an exception, is
 * logged and yields null.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Deserializers;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using SI.ControllerMode.XxController;
using Singleton;
using Common.Log;
using Nova.SampleFrameWork.Utilities;
using SI.ControllerMode.NetWork;

namespace SI.ControllerNetworkLayer
{
    public partial class XxControllerCabinetController : AbstractService<XxControllerCabinetController>
    {
        #region Cabinet

        /// <summary>
        /// Returns the Data of the XServerResponse envelope. It returns null if the device or
        /// controller entry is missing, the lock belongs to another host, the response cannot be
        /// parsed, or an exception occurs. A nonzero Code is only logged, so its Data is still
        /// returned.
        /// </summary>
        public T RequestDelete<T>(string ip, string url, int timeOut) where T : class
        {
            try
            {
                var deviceInfo = NormalSingleton<XxDeviceInfoManagerService>.Instance.GetDeviceInfo(ip);
                if (deviceInfo == null)
                {
                    LogHelper.WriteLog(Tag, "RequestDelete failed ip=" + ip + " not exist", ErrLevel.Error);
                    return null;
                }

                var controlInfo =
                NormalSingleton<EquipmentManagerService>.Instance.GetControllerInfo(ip);
                if (controlInfo == null)
                {
                    LogHelper.WriteLog(Tag,
                        $"RequestDelete failed ip={ip} ModelId ={deviceInfo.ModelId} XxControllerInfo not exist",
                        ErrLevel.Error);
                    return null;
                }

                // A lock blocks the call only when it records an IP that is not among this
                // machine's IPv4 addresses; a locked state with an empty IP lets the delete
                // through.
                if (controlInfo.LockState.Locked == 1)
                {
                    if (!string.IsNullOrEmpty(controlInfo.LockState.Ip))
                    {
                        var ipList = NetWorkOperUtils.GetLocalIpV4List();
                        if (!ipList.Contains(controlInfo.LockState.Ip))
                        {
                            LogHelper.WriteLog(Tag, $"RequestDelete failed ip={ip} ModelId ={deviceInfo.ModelId} locked",
                                ErrLevel.Error);
                            return null;
                        }
                    }
                }

                var baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);
                // deleteUrl is used only in the failure log; Request receives the base and
                // relative parts separately.
                var deleteUrl = baseUrl + url;
                var res = Request(baseUrl, url, Method.DELETE, null, timeOut);
                LogHelper.WriteLog(Tag, "RequestDelete response =" + res, ErrLevel.Error);
                var deleteRes = JsonConvert.DeserializeObject<XServerResponse<T>>(res);
                if (deleteRes?.Code != 0)
                {
                    LogHelper.WriteLog(Tag,
                         $"RequestDelete ProcessResponse failed ModelId ={deviceInfo.ModelId} DeleteUrl:{deleteUrl}"
                        , ErrLevel.Error);
                }
                return deleteRes?.Data;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(Tag, "RequestDelete Exception =" + e.ToString(), ErrLevel.Error);
            }

            return null;
        }
        #endregion
    }
}
