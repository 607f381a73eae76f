/*
 * Sends two cabinet commands to the controller at a given IP as REST PUT requests and reports
 * success as a bool: a reboot, and a pre-store image setting. Both methods take the same path.
 * They look up the device record and the controller record for the IP, validate the id list
 * against that controller, and refuse when another host's IPv4 address holds the lock. They then
 * send a JSON body through InvokeExecute and accept only an HTTP 200 whose content
 * RestHelper.ProcessResponse also accepts. Only the reboot first hands the call to a UServer or
 * XCenter service. Any exception is logged and turned into false.
 */
using CoreHelper;
using RestSharp;
using Singleton;
using SI.ControllerMode.Equipment;
using SI.ControllerMode.NetWork;
using SI.ControllerMode.XxController;
using Common.Log;
using System;
using System.Collections.Generic;
using System.Linq;
using Nova.SampleFrameWork.Utilities;
using System.Net;

namespace SI.ControllerNetworkLayer
{
    /// <summary>
    /// 柜子
    /// </summary>
    public partial class XxControllerCabinetController : AbstractService<XxControllerCabinetController>
    {
        /// <summary>
        /// 复位
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="idList"></param>
        /// <returns></returns>
        public bool PutReboot(string ip, List<ulong> idList)
        {
            try
            {
                // Routing by the selected equipment type happens before any lookup, so for UServer
                // or XCenter none of the device, id-list or lock checks below run here, and the
                // result is whatever that service returns.
                if (NormalSingleton<SelectedEquipmentManager>.Instance.IsUServer)
                {
                    return NormalSingleton<UServerService>.Instance.PutReboot(ip, idList);
                }
                else if (NormalSingleton<SelectedEquipmentManager>.Instance.IsXCenter)
                {
                    // This entry is written at Error level on every XCenter reboot, not only when
                    // it fails.
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Content = "putreboot_IsXCenter",
                        ErrLevel = ErrLevel.Error
                    });
                    return NormalSingleton<SI.ControllerNetworkLayer.XCenter.XCenterService>.Instance.PutReboot(ip, idList);
                }

                // The device record supplies the address, API port and HTTPS flag for the URL, so
                // without it nothing can be sent and the call ends with false.
                var deviceInfo = NormalSingleton<XxDeviceInfoManagerService>.Instance.GetDeviceInfo(ip);
                if (deviceInfo == null)
                {
                    LogHelper.WriteLog(Tag, "PutReboot failed ip=" + ip + " not esixt", ErrLevel.Error);
                    return false;
                }

                // The controller record is needed for its lock state, which is checked below.
                var controllerInfo = NormalSingleton<SI.ControllerMode.EquipmentManagerService>.Instance.GetControllerInfo(ip);
                if (controllerInfo == null)
                {
                    LogHelper.WriteLog(Tag, "PutReboot failed ip=" + ip + " XxControllerInfo not esixt", ErrLevel.Error);
                    return false;
                }

                // A false from Check stops the call before any request is built.
                if (!NormalSingleton<XxControllerInfoManagerService>.Instance.Check(ip, idList))
                {
                    LogHelper.WriteLog(Tag, "PutReboot failed idList=" + idList.ToString() + " check failed", ErrLevel.Error);
                    return false;
                }

                if (controllerInfo.LockState.Locked == 1)
                {
                    if (!string.IsNullOrEmpty(controllerInfo.LockState.Ip))
                    {
                        if (!NetWorkOperUtils.GetLocalIpV4List().Contains(controllerInfo.LockState.Ip))
                        {
                            LogHelper.WriteLog(Tag, "PutReboot failed ip=" + ip + " locked", ErrLevel.Error);
                            return false;
                        }
                    }
                }


                // The URL is built from the device record's address rather than from the ip
                // argument.
                string baseUrl = RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);
                var client = new RestClient(baseUrl);
                var request = new RestRequest("/api/v1/device/cabinet/reboot", Method.PUT);
                var jsonObj = new Dictionary<string, object>();
                // The body is serialized as a single object of the form {"idList":[...]}.
                jsonObj["idList"] = idList;

                string jsonStr = JsonUtils.ToJson(jsonObj);
                request.AddParameter("application/json", jsonStr, ParameterType.RequestBody);
                // If the response is null, reading StatusCode throws, and the catch below turns
                // that into false.
                var resp = InvokeExecute(client, request);
                // Success takes two stages: the status must be exactly 200, and then the content
                // must pass ProcessResponse.
                if (resp.StatusCode != HttpStatusCode.OK)
                {
                    LogHelper.WriteLog(Tag, string.Format("PutReboot ProcessResponse failed StatusCode={0}", resp.StatusCode), ErrLevel.Error);
                    return false;
                }

                var contentPost = resp.Content;
                var id = default(string);
                // The id that comes out is discarded, so only the boolean result decides the
                // outcome.
                if (!RestHelper.ProcessResponse(contentPost, out id))
                {
                    LogHelper.WriteLog(Tag, string.Format("PutReboot ProcessResponse failed contentPost={0}", contentPost), ErrLevel.Error);
                    return false;
                }

                return true;

            }
            catch (Exception ex)
            {
                // Exceptions are logged without an explicit level and reported to the caller as a
                // plain false.
                LogHelper.WriteLog(Tag, "PutReboot Exception =" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 设置预存盘
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="idList"></param>
        /// <param name="abnormalMode"></param>
        /// <param name="prestoreImageType"></param>
        /// <returns></returns>
        public bool PutCabinetPreStoreImage(string ip, List<ulong> idList, int abnormalMode, int prestoreImageType)
        {
            try
            {
                // Unlike the reboot, this method has no UServer or XCenter routing, so it always
                // goes straight to the device.
                var deviceInfo = NormalSingleton<XxDeviceInfoManagerService>.Instance.GetDeviceInfo(ip);
                if (deviceInfo == null)
                {
                    LogHelper.WriteLog(Tag, "PutCabinetPreStoreImage failed ip=" + ip + " not esixt", ErrLevel.Error);
                    return false;
                }

                var controllerInfo = NormalSingleton<SI.ControllerMode.EquipmentManagerService>.Instance.GetControllerInfo(ip);
                if (controllerInfo == null)
                {
                    LogHelper.WriteLog(Tag, "PutCabinetPreStoreImage failed ip=" + ip + " XxControllerInfo not esixt", ErrLevel.Error);
                    return false;
                }

                if (!NormalSingleton<XxControllerInfoManagerService>.Instance.Check(ip, idList))
                {
                    LogHelper.WriteLog(Tag, "PutCabinetPreStoreImage failed idList=" + idList.ToString() + " check failed", ErrLevel.Error);
                    return false;
                }

                // This is the same lock rule as the reboot: only a non-empty lock IP that is not
                // local blocks the request.
                if (controllerInfo.LockState.Locked == 1)
                {
                    if (!string.IsNullOrEmpty(controllerInfo.LockState.Ip))
                    {
                        if (!NetWorkOperUtils.GetLocalIpV4List().Contains(controllerInfo.LockState.Ip))
                        {
                            LogHelper.WriteLog(Tag, "PutCabinetPreStoreImage failed ip=" + ip + " locked", ErrLevel.Error);
                            return false;
                        }
                    }
                }


                string baseUrl = RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);
                var client = new RestClient(baseUrl);
                var request = new RestRequest("/api/v1/device/cabinet/prestoreimage", Method.PUT);
                var jsonObj = new Dictionary<string, object>();
                jsonObj["idList"] = idList;
                // abnormalMode and prestoreImageType are passed through as integers unchanged, and
                // their meaning is not interpreted here.
                jsonObj["abnormalMode"] = abnormalMode;
                jsonObj["prestoreImageType"] = prestoreImageType;

                string jsonStr = JsonUtils.ToJson(jsonObj);
                request.AddParameter("application/json", jsonStr, ParameterType.RequestBody);
                var resp = InvokeExecute(client, request);
                if (resp.StatusCode != HttpStatusCode.OK)
                {
                    LogHelper.WriteLog(Tag, string.Format("PutCabinetPreStoreImage ProcessResponse failed StatusCode={0}", resp.StatusCode), ErrLevel.Error);
                    return false;
                }

                var contentPost = resp.Content;
                var id = default(string);
                // As with the reboot, a 200 whose content ProcessResponse rejects still returns
                // false, and the failing content is logged.
                if (!RestHelper.ProcessResponse(contentPost, out id))
                {
                    LogHelper.WriteLog(Tag, string.Format("PutCabinetPreStoreImage ProcessResponse failed contentPost={0}", contentPost), ErrLevel.Error);
                    return false;
                }

                // True is reached only after both response checks pass.
                return true;

            }
            catch (Exception ex)
            {
                // Any failure while building, sending or reading the request ends here as false.
                LogHelper.WriteLog(Tag, "PutCabinetPreStoreImage Exception =" + ex.ToString());
                return false;
            }
        }


    }
}
