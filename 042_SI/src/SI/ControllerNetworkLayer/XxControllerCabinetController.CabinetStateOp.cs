/*
 * Sends cabinet state and solid-display commands to a controller device, or hands them to the
 * UServer or XCenter service when that equipment type is selected. Each method first resolves the
 * device record by IP, then its controller info, and refuses the call when the controller reports
 * Locked == 1 with a lock IP that is not one of this machine's IPv4 addresses. Requests that reach
 * the device go over RestSharp to a base URL built from the device's IP, API port and HTTPS flag.
 * Such a request succeeds only when the HTTP status is OK and RestHelper.ProcessResponse accepts
 * the body. Every failure, including any thrown exception, is logged and returned as false rather
 * than rethrown.
 */
using CoreHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using SI.ControllerMode.NetWork;
using SI.ControllerMode;
using RestSharp;
using SI.ControllerMode.XxController;
using Common.Log;
using Newtonsoft.Json;
using SI.ControllerMode.Equipment;
using SI.ControllerNetworkLayer.XCenter;
using Nova.SampleFrameWork.Utilities;
using System.Net;
using Nova.DMLayer.Common;
using Common;
using SI.ControllerNetworkLayer;
using Singleton;

namespace SI.ControllerNetworkLayer
{
    public partial class XxControllerCabinetController : AbstractService<XxControllerCabinetController>
    {
        #region Cabinet
        /// <summary>
        /// 硬件Flash
        /// </summary>
        /// <param name="op">0-关闭 1-开启</param>
        public bool MxPostCabinetStateOpWithLock(string ip, int op)
        {
            // Routing order matters: the UServer check wins over XCenter, and only when neither is
            // selected does the direct device path below run. The UServer call receives only the
            // IP, so op is not passed on that path.
            try
            {
                if (NormalSingleton<SelectedEquipmentManager>.Instance.IsUServer)
                {
                    return NormalSingleton<UServerService>.Instance.MxPostCabinetStateOp(ip);
                }
                else if (NormalSingleton<SelectedEquipmentManager>.Instance.IsXCenter)
                {
                    return NormalSingleton<XCenterService>.Instance.MxPostCabinetStateOp(ip, op);
                }

                // The device record supplies the IP, port and HTTPS flag used for the base URL; a
                // missing record ends the call before any controller lookup.
                var device = NormalSingleton<XxDeviceInfoManagerService>.Instance.GetDeviceInfo(ip);
                if (device == null)
                {
                    LogHelper.WriteLog(Tag, "PostCabinetStateOp failed ip=" + ip + " not esixt", ErrLevel.Error);
                    return false;
                }
                // Controller info is looked up by the device record's IP rather than the caller's
                // argument, so it follows whatever IP the device store holds.
                var rep = NormalSingleton<XxControllerInfoManagerService>.Instance.GetControllerInfo(device.Ip);
                if (rep == null)
                {
                    LogHelper.WriteLog(Tag, string.Format("MxPostCabinetStateOp failed ip={0} ModelId={1} XxControllerInfo not esixt", ip, device.ModelId), ErrLevel.Error);
                    return false;
                }

                // A lock blocks the call only when it is held (Locked == 1) and names an IP that
                // is absent from the local IPv4 list. A lock with a null or empty IP, or one taken
                // by this machine, lets the request proceed.
                if (rep.LockState != null && rep.LockState.Locked == 1)
                {
                    if (!string.IsNullOrEmpty(rep.LockState.Ip))
                    {
                        if (!NetWorkOperUtils.GetLocalIpV4List().Contains(rep.LockState.Ip))
                        {
                            LogHelper.WriteLog(Tag, string.Format("MxPostCabinetStateOp failed ip={0} ModelId={1} locked", ip, device.ModelId), ErrLevel.Error);
                            return false;
                        }
                    }
                }

                string baseUrl = RestHelper.GetBaseUrl(device.Ip, device.ApiPort, device.Https);
                var client = new RestClient(baseUrl);
                // op is substituted into the query through the URL segment, so op = 1 produces
                // /api/v1/device/cabinet/state?op=1 posted to the base URL.
                RestRequest request = new RestRequest("/api/v1/device/cabinet/state?op={op}", Method.POST);
                request.AddUrlSegment("op", op);

                var contentPost = InvokeExecute(client, request);                
                // A non-OK status is rejected before the body is examined; only an OK response
                // goes on to ProcessResponse.
                if (contentPost.StatusCode != HttpStatusCode.OK)
                {
                    LogHelper.WriteLog(Tag, string.Format("MxPostCabinetStateOp ProcessResponse failed StatusCode={0}", contentPost.StatusCode), ErrLevel.Error);
                    return false;
                }

                // ProcessResponse judges the body itself, so a 200 reply can still fail here; the
                // err output is not used beyond this check.
                if (!RestHelper.ProcessResponse(contentPost.Content, out string err))
                {
                    LogHelper.WriteLog(Tag, string.Format("PostCabinetStateOp ProcessResponse failed ModelId ={0} contentPost={1}", device.ModelId, contentPost.Content), ErrLevel.Error);
                    return false;
                }

                LogHelper.WriteLog(Tag, string.Format("PostCabinetStateOp ModelId ={0}", device.ModelId), ErrLevel.Error);
                return true;
            }
            catch (Exception ex)
            {
                // Any exception in the lookup, the lock check or the HTTP call ends here, and the
                // caller sees false.
                LogHelper.WriteLog(Tag, "PostCabinetStateOp Exception =" + ex.ToString(), ErrLevel.Info);
                return false;
            }
        }

        /// <summary>
        /// Runs the same device, controller-info and lock checks as the variant above but issues no
        /// HTTP request. Outside UServer mode it returns true once those checks pass, and op plays
        /// no part. There is no XCenter branch, so with XCenter selected the call goes through the
        /// direct device lookup.
        /// </summary>
        public bool MxPostCabinetStateOp(string ip, int op)
        {
            try
            {
                if (NormalSingleton<SelectedEquipmentManager>.Instance.IsUServer)
                {
                    return NormalSingleton<UServerService>.Instance.MxPostCabinetStateOp(ip);
                }

                var device = NormalSingleton<XxDeviceInfoManagerService>.Instance.GetDeviceInfo(ip);
                if (device == null)
                {
                    LogHelper.WriteLog(Tag, "PostCabinetStateOp failed ip=" + ip + " not esixt", ErrLevel.Error);
                    return false;
                }
                var rep = NormalSingleton<XxControllerInfoManagerService>.Instance.GetControllerInfo(device.Ip);
                if (rep == null)
                {
                    LogHelper.WriteLog(Tag, string.Format("MxPostCabinetStateOp failed ip={0} ModelId={1} XxControllerInfo not esixt", ip, device.ModelId), ErrLevel.Error);
                    return false;
                }

                if (rep.LockState != null && rep.LockState.Locked == 1)
                {
                    if (!string.IsNullOrEmpty(rep.LockState.Ip))
                    {
                        if (!NetWorkOperUtils.GetLocalIpV4List().Contains(rep.LockState.Ip))
                        {
                            LogHelper.WriteLog(Tag, string.Format("MxPostCabinetStateOp failed ip={0} ModelId={1} locked", ip, device.ModelId), ErrLevel.Error);
                            return false;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(Tag, "PostCabinetStateOp Exception =" + ex.ToString(), ErrLevel.Info);
                return false;
            }
        }

        /// <summary>
        /// Sends a list of ids to the device's cabinet solid endpoint with type fixed at 1. It
        /// follows the same routing, lookup and lock rules as the cabinet state call, plus an id
        /// check.
        /// </summary>
        public bool PutSolid(string ip, List<ulong> idList)
        {
            try
            {
                if (NormalSingleton<SelectedEquipmentManager>.Instance.IsUServer)
                {
                    return NormalSingleton<UServerService>.Instance.PutSolid(ip, idList);
                }
                else if (NormalSingleton<SelectedEquipmentManager>.Instance.IsXCenter)
                {
                    return NormalSingleton<XCenterService>.Instance.PutSolid(ip, idList);
                }

                var device = NormalSingleton<XxDeviceInfoManagerService>.Instance.GetDeviceInfo(ip);
                if (device == null)
                {
                    LogHelper.WriteLog(Tag, "PutSolid failed ip=" + ip + " not esixt", ErrLevel.Error);
                    return false;
                }
                // Controller info here comes from EquipmentManagerService keyed by the caller's
                // ip, unlike the state methods, which use XxControllerInfoManagerService and
                // device.Ip. The lock state checked below is read from this object.
                var rep = NormalSingleton<SI.ControllerMode.EquipmentManagerService>.Instance.GetControllerInfo(ip);
                if (rep == null)
                {
                    LogHelper.WriteLog(Tag, "PutSolid failed ip=" + ip + " XxControllerInfo not esixt", ErrLevel.Error);
                    return false;
                }

                // The id list is validated by XxControllerInfoManagerService.Check before the lock
                // is examined, so a failing list is reported as a check failure even when the
                // controller is also locked.
                if (!NormalSingleton<XxControllerInfoManagerService>.Instance.Check(ip, idList))
                {
                    LogHelper.WriteLog(Tag, "PutSolid failed idList=" + idList.ToString() + " check failed", ErrLevel.Error);
                    return false;
                }

                if (rep.LockState != null && rep.LockState.Locked == 1)
                {
                    if (!string.IsNullOrEmpty(rep.LockState.Ip))
                    {
                        if (!NetWorkOperUtils.GetLocalIpV4List().Contains(rep.LockState.Ip))
                        {
                            LogHelper.WriteLog(Tag, "PutSolid failed ip=" + ip + " locked", ErrLevel.Error);
                            return false;
                        }
                    }
                }

                string baseUrl = RestHelper.GetBaseUrl(device.Ip, device.ApiPort, device.Https);
                var client = new RestClient(baseUrl);
                RestRequest request = new RestRequest("/api/v1/device/cabinet/solid", Method.PUT);
                // The request body is a JSON object built from this dictionary, so ids 3 and 5 are
                // sent as idList [3,5] alongside type 1.
                Dictionary<string, object> dicFilter = new Dictionary<string, object>();
                dicFilter["idList"] = idList;
                dicFilter["type"] = 1;
                var contentData = JsonUtils.ToJson(dicFilter);
                request.AddParameter("application/json", contentData, ParameterType.RequestBody);                
                var contentPost = InvokeExecute(client, request);
                if (contentPost.StatusCode != HttpStatusCode.OK)
                {
                    LogHelper.WriteLog(Tag, string.Format("PutSolid ProcessResponse failed StatusCode={0}", contentPost.StatusCode), ErrLevel.Error);
                    return false;
                }

                // As with the state call, both an OK status and an accepted body are needed before
                // true is returned.
                var content = contentPost.Content;
                if (!RestHelper.ProcessResponse(content, out string err))
                {
                    LogHelper.WriteLog(Tag, string.Format("PutSolid ProcessResponse failed contentPost={0}", content), ErrLevel.Error);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions log the full exception text and map to false, the same as in the
                // other two methods.
                LogHelper.WriteLog(Tag, "PutSolid Exception=" + ex.ToString(), ErrLevel.Error);
                return false;
            }
        }
        #endregion
    }
}
