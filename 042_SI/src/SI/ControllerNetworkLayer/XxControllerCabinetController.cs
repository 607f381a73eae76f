/*
 * Reads cabinet data from a controller's REST API and pushes an RV card bin to chosen cabinets.
 * Every method first looks up the controller's address and ports in XxDeviceInfoManagerService by
 * IP. The two read methods call RestHelper.GetContent through InvokeGetContent, check the HTTP
 * status, unwrap the body with RestHelper.ProcessResponse and deserialize the JSON into a list.
 * The write method checks the controller record, the cabinet IDs and the lock owner before sending
 * a PUT, and blocks the caller until that work ends. Failures are logged and returned as null, an
 * empty list or false rather than thrown.
 */
using Common.Log;
using CoreHelper;
using HttpClient;
using Newtonsoft.Json;
using Nova.SampleFrameWork.Utilities;
using SI.ControllerMode;
using SI.ControllerMode.NetWork;
using SI.ControllerMode.XxController;
using Singleton;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;

namespace SI.ControllerNetworkLayer
{
    public partial class XxControllerCabinetController : AbstractService<XxControllerCabinetController>
    {
        /// <summary>
        /// Scans RestHelper's public methods for the first one named GetContent with five
        /// parameters. It parses httpMethod into the enum type of that method's fifth parameter and
        /// invokes it statically. The result is dynamic, so callers read StatusCode and Content by
        /// late binding. Enum.Parse here is case-sensitive, so "GET" must match a member name
        /// exactly or it throws ArgumentException.
        /// </summary>
        static private dynamic InvokeGetContent(string ip, int apiPort, int httpsPort, string url, string httpMethod = "GET")
        {
            Type restHelperType = typeof(CoreHelper.RestHelper);
            foreach (MethodInfo method in restHelperType.GetMethods())
            {
                // Other GetContent overloads are skipped; if several have five parameters, the
                // first in GetMethods order wins.
                if (method.Name != "GetContent" || method.GetParameters().Length != 5)
                {
                    continue;
                }
                Type httpMethodEnumType = method.GetParameters()[4].ParameterType;
                Object httpMethodEnum = Enum.Parse(httpMethodEnumType, httpMethod);
                // The null target means a static call. The arguments go in the order ip, apiPort,
                // httpsPort, url, method, which must match the overload's signature.
                return method.Invoke(null, new Object[] { ip, apiPort, httpsPort, url, httpMethodEnum });
            }
            // Reached only when no five-parameter GetContent exists; callers catch this in their
            // general exception handler.
            throw new InvalidOperationException("RestHelper.GetContent not found.");
        }

        /// <summary>
        /// Finds a non-generic Execute on the client's runtime type that takes exactly one
        /// parameter able to accept restRequest, then invokes it.
        /// </summary>
        static private dynamic InvokeExecute(object restClient, object restRequest)
        {
            // IsInstanceOfType lets an overload declared with a base class or interface of the
            // request type match.
            MethodInfo executeMethod = restClient.GetType().GetMethods().FirstOrDefault(m => m.Name == "Execute" && !m.IsGenericMethod && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(restRequest));
            if (executeMethod == null)
            {
                throw new InvalidOperationException("RestClient.Execute not found.");
            }
            return executeMethod.Invoke(restClient, new Object[] { restRequest });
        }

        /// <summary>
        /// 获取控制器上的机柜基本信息
        /// </summary>
        /// <param name="ip">控制器IP</param>
        /// <returns>机柜列表  异常null</returns>
        public List<JsonCabinetInfo> GetCabinet(string ip)
        {
            String contentGet = "";
            XxDeviceInfo deviceInfo;
            try
            {
                // A null result means the IP is not a registered controller, so no request is
                // attempted.
                deviceInfo = XxDeviceInfoManagerService.Instance.GetDeviceInfo(ip);
                if (deviceInfo == null)
                {
                    Common.Log.LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "XxControllerCabinetController.GetCabinet",
                        Content = "GetCabinet failed ip=" + ip + " not esixt",
                        ErrLevel = ErrLevel.Error
                    });
                    // Unknown devices yield null, not an empty list.
                    return null;
                }
                dynamic resultGet = InvokeGetContent(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https, "/api/v1/device/cabinet");
                // StatusCode is compared at run time because resultGet is dynamic.
                if (resultGet.StatusCode != HttpStatusCode.OK)
                {
                    Common.Log.LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "XxControllerCabinetController.GetCabinet",
                        Content = string.Format("GetCabinet ProcessResponse failed StatusCode={0}", resultGet.StatusCode),
                        ErrLevel = ErrLevel.Error
                    });
                    // A non-OK status yields an empty list, unlike the unknown-device and
                    // exception paths, which yield null.
                    return new List<JsonCabinetInfo>();
                }
                dynamic content = resultGet.Content;
                // ProcessResponse is bound at run time because content is dynamic; on success
                // contentGet holds the payload that is deserialized below.
                if (!RestHelper.ProcessResponse(content, out contentGet))
                {
                    Common.Log.LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "XxControllerCabinetController.GetCabinet",
                        Content = string.Format("GetCabinet ProcessResponse failed contentGet={0}", content),
                        ErrLevel = ErrLevel.Error
                    });
                    return new List<JsonCabinetInfo>();
                }
                // Whatever JsonUtils.ToObject returns for the payload is passed straight back.
                return JsonUtils.ToObject<List<JsonCabinetInfo>>(contentGet);
            }
            catch (Exception e)
            {
                // Any exception, including a failed reflection lookup, is logged at Fatal level
                // and turned into null.
                Common.Log.LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "XxControllerCabinetController.GetCabinet",
                    Content = "GetCabinet Exception=" + e.ToString(),
                    ErrLevel = ErrLevel.Fatal
                });
                return null;
            }
        }

        /// <summary>
        /// 获取控制器上的机柜基本信息
        /// </summary>
        /// <param name="ip">控制器IP</param>
        /// <returns>机柜列表 异常null</returns>
        public List<JsonCabinetBasicProp> GetCabinetBaseinfo(string ip)
        {
            String contentGet = "";
            XxDeviceInfo deviceInfo;
            try
            {
                deviceInfo = XxDeviceInfoManagerService.Instance.GetDeviceInfo(ip);
                if (deviceInfo == null)
                {
                    Common.Log.LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "XxControllerCabinetController.GetCabinetBaseinfo",
                        Content = "GetCabinetBaseinfo failed ip=" + ip + " not esixt",
                        ErrLevel = ErrLevel.Error
                    });
                    return null;
                }
                // Same flow as GetCabinet against the baseinfo endpoint, with a different element
                // type.
                dynamic resultGet = InvokeGetContent(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https, "/api/v1/device/cabinet/baseinfo");
                if (resultGet.StatusCode != HttpStatusCode.OK)
                {
                    Common.Log.LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "XxControllerCabinetController.GetCabinetBaseinfo",
                        Content = string.Format("GetCabinetBaseinfo ProcessResponse failed StatusCode={0}", resultGet.StatusCode),
                        ErrLevel = ErrLevel.Error
                    });
                    // Here a non-OK status returns null, while a failed ProcessResponse below
                    // returns an empty list.
                    return null;
                }
                dynamic content = resultGet.Content;
                if (!RestHelper.ProcessResponse(content, out contentGet))
                {
                    Common.Log.LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "XxControllerCabinetController.GetCabinetBaseinfo",
                        Content = string.Format("GetCabinetBaseinfo ProcessResponse failed contentGet={0}", content),
                        ErrLevel = ErrLevel.Error
                    });
                    return new List<JsonCabinetBasicProp>();
                }
                return JsonUtils.ToObject<List<JsonCabinetBasicProp>>(contentGet);
            }
            catch (Exception e)
            {
                Common.Log.LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "XxControllerCabinetController.GetCabinetBaseinfo",
                    Content = "GetCabinetBaseinfo Exception=" + e.ToString(),
                    ErrLevel = ErrLevel.Fatal
                });
                return null;
            }
        }

        /// <summary>
        /// 设置对应机柜id 的机柜RV卡BIN
        /// </summary>
        /// <param name="ip">控制器IP</param>
        /// <param name="idList">机柜ID列表</param>
        /// <param name="bin">bin数据</param>
        /// <returns>true成功 false失败</returns>
        public Boolean MxPutCabinetRvCardBinAsync(string ip, List<ulong> idList, string bin, bool isRefreshCard = true)
        {
            // res is captured by the task's lambda and set before Task.WaitAll returns, so reading
            // it afterwards is ordered.
            bool res = false;
            // Task.WaitAll blocks the calling thread until the worker finishes, so the method
            // returns only after the PUT completes or a check fails. Exceptions are caught inside
            // the lambda, so none reach WaitAll.
            Task.WaitAll(Task.Run(() =>
            {
                try
                {
                    // Each early return below leaves res false and ends only the lambda; the outer
                    // method then returns false.
                    XxDeviceInfo oldDeviceInfo = XxDeviceInfoManagerService.Instance.GetDeviceInfo(ip);
                    if (oldDeviceInfo == null)
                    {
                        Common.Log.LogHelper.WriteLog(Tag, "MxPutCabinetRvCardBinAsync failed ip=" + ip + " not exist", ErrLevel.Error);
                        res = false;
                        return;
                    }

                    //檢查是否被鎖定
                    XxControllerInfo controllerInfo = EquipmentManagerService.Instance.GetControllerInfo(ip);
                    // A controller record from EquipmentManagerService is required, because its
                    // lock state is read further down.
                    if (controllerInfo == null && oldDeviceInfo != null)
                    {
                        Common.Log.LogHelper.WriteLog(Tag, string.Format("MxPutCabinetRvCardBinAsync failed ip={0} ModelId ={1} XxControllerInfo not exist", ip, oldDeviceInfo.ModelId), ErrLevel.Error);
                        res = false;
                        return;
                    }
                    //验证机柜ID
                    if (!XxControllerInfoManagerService.Instance.Check(ip, idList) && oldDeviceInfo != null)
                    {
                        Common.Log.LogHelper.WriteLog(Tag, string.Format("MxPutCabinetRvCardBinAsync failed ModelId ={0} idList={1} not exist", oldDeviceInfo.ModelId, idList.ToString()), ErrLevel.Error);
                        res = false;
                        return;
                    }

                    //驗證是否鎖定
                    if (controllerInfo != null)
                    {
                        // The write is refused only when Locked is 1, the lock IP is non-empty and
                        // that IP is not one of this machine's IPv4 addresses. A lock held from a
                        // local address, or with an empty IP, lets the write go ahead.
                        if (controllerInfo.LockState.Locked == 1)
                        {
                            if (!string.IsNullOrEmpty(controllerInfo.LockState.Ip))
                            {
                                //检测和自己的ip是否相同
                                if (!NetWorkOperUtils.GetLocalIpV4List().Contains(controllerInfo.LockState.Ip) && oldDeviceInfo != null)
                                {
                                    Common.Log.LogHelper.WriteLog(Tag, string.Format("MxPutCabinetRvCardBinAsync failed ip={0} ModelId ={1} locked", ip, oldDeviceInfo.ModelId), ErrLevel.Error);
                                    res = false;
                                    return;
                                }
                            }
                        }
                    }
                    //参数构建
                    if (oldDeviceInfo != null)
                    {
                        // The base URL is built from the device record, so the PUT goes to the
                        // same address and ports used by the read methods.
                        String baseUrl = RestHelper.GetBaseUrl(oldDeviceInfo.Ip, oldDeviceInfo.ApiPort, oldDeviceInfo.Https);
                        Dictionary<string, object> CabinetIds = new Dictionary<string, object>();
                        CabinetIds["idList"] = idList;
                        CabinetIds["bin"] = bin;
                        // The API takes the inverse flag: isRefreshCard true sends notRefreshCard
                        // false.
                        CabinetIds["notRefreshCard"] = !isRefreshCard;
                        string param = Nova.SampleFrameWork.Utilities.JsonUtils.ToJson(CabinetIds);
                        // The dictionary is serialized to a JSON body with keys idList, bin and
                        // notRefreshCard and sent as a PUT to the rvcardbin endpoint.
                        HttpResult idList_res = HttpRequestAccesser.HttpRequestNew(baseUrl + "/api/v1/device/cabinet/rvcardbin", param, method: "PUT");


                        // A result code of 0 counts as success; any other code is logged along
                        // with the whole serialized result.
                        if (idList_res.code != 0)
                        {
                            Common.Log.LogHelper.WriteLog(Tag, $"返回结果{idList_res.code}-{JsonConvert.SerializeObject(idList_res)}", ErrLevel.Error);
                            res = false;
                        }
                        else
                        {
                            res = true;
                        }
                    }



                }
                catch (Exception e)
                {
                    // Exceptions from the lookups, the checks or the request are logged at Fatal
                    // level and reported as false.
                    Common.Log.LogHelper.WriteLog(Tag, "MxPutCabinetRvCardBinAsync Exception =" + e.ToString(), ErrLevel.Fatal);
                    res = false;
                }
            }));
            return res;
        }
    }
}
