/*
 * Sends HTTP requests to a controller that is looked up by IP, using RestSharp, and returns either
 * the unwrapped payload or a success flag. Each IP-based wrapper first resolves the device record
 * and the controller record. It refuses to go on when the controller is locked to an address that
 * is not one of this machine's IPv4 addresses. It then builds the base URL from the device's IP,
 * port and HTTPS flag. The generic GET, PUT and POST wrappers all send through Request and unwrap
 * a JSON envelope with Code and Data fields. The cabinet state operation builds its own POST and
 * may hand the work to another service first. Failures are logged and turned into null or false
 * instead of being thrown, and a helper runs an action on its own background thread as a Task.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using RestSharp;
using SI.ControllerMode;
using SI.ControllerMode.XxController;
using SI.ControllerMode.NetWork;
using System.Linq;
using Nova.SampleFrameWork.Utilities;
using Common.Log;
using Newtonsoft.Json;

namespace SI.ControllerNetworkLayer
{
    /// <summary>
    /// 抽象出机柜的Controller
    /// </summary>
    public partial class XxControllerCabinetController : Singleton.AbstractService<XxControllerCabinetController>
    {
        /// <summary>
        /// Log tag used by every log call in this class except the one in Run, which passes its own
        /// tag.
        /// </summary>
        static string Tag = "XxControllerCabinetController";

        /// <summary>
        /// 请求
        /// </summary>
        /// <param name="baseUrl">基础URL </param>
        /// <param name="path">请求路径</param>
        /// <param name="method">请求方式</param>
        /// <param name="content">请求消息体</param>
        /// <param name="timeOut">超时时间 单位s 默认为10</param>
        /// <returns></returns>
        public string Request(String baseUrl, string path, Method method, string content,int timeOut = 10)
        {
            // A new client is built on every call, so no connection or timeout state carries over
            // between requests.
            var m_Client = new RestClient(baseUrl);
            var request = new RestRequest(path, method);
            // The body is attached only when there is text to send, so a GET passes null here and
            // goes out with no body. It is sent as raw JSON, so callers must pass text that is
            // already serialized.
            if (!string.IsNullOrEmpty(content))
            {
                request.AddParameter("application/json", content, ParameterType.RequestBody);
            }
            // The timeout is given in seconds and RestSharp takes milliseconds. The default of 10
            // becomes 10000 ms.
            m_Client.Timeout = timeOut * 1000;
            var response = InvokeExecute(m_Client, request);
            // Only 200 counts as success. Any other status, such as 201 or 204, also gives null,
            // so callers cannot tell a failed call from an empty one.
            if (response.StatusCode != System.Net.HttpStatusCode.OK)
            {
                LogHelper.WriteLog(Tag, string.Format("RequestGet ProcessResponse failed StatusCode={0}", response.StatusCode), Common.Log.ErrLevel.ERROR);
                return null;
            }
            return response.Content;
        }

        /// <summary>
        /// 机柜状态操作请求
        /// </summary>
        /// <param name="ip">控制器IP</param>
        /// <param name="idList">此次操作的 id 集合</param>
        /// <param name="type">星光机柜操作类型</param>
        /// <returns></returns>
        public bool MxPutReceiverCardUpdate(string ip, List<UInt64> idList, int type)
        {
            try
            {
                // The selected equipment mode is checked before any local lookup. In UServer mode,
                // only the IP is forwarded, and idList and type are dropped.
                if (Singleton.NormalSingleton<ControllerMode.Equipment.SelectedEquipmentManager>.Instance.IsUServer)
                {
                    return Singleton.NormalSingleton<UServerService>.Instance.MxPostCabinetStateOp(ip);
                }
                else if (Singleton.NormalSingleton<ControllerMode.Equipment.SelectedEquipmentManager>.Instance.IsXCenter)
                {
                    // In XCenter mode, the IP and type are forwarded but idList is not. The direct
                    // controller path below runs only when neither mode is set.
                    return Singleton.NormalSingleton<SI.ControllerNetworkLayer.XCenter.XCenterService>.Instance.MxPostCabinetStateOp(ip, type);
                }
                // From here on, the request goes straight to the controller, so the IP must be
                // known to the device info service.
                var deviceInfo = Singleton.NormalSingleton<XxDeviceInfoManagerService>.Instance
                    .GetDeviceInfo(ip);
                if (deviceInfo == null)
                {
                    LogHelper.WriteLog(Tag,
                        "PostCabinetStateOp failed ip=" + ip + " not esixt", Common.Log.ErrLevel.ERROR);
                    return false;
                }

                // The controller record is looked up by the device's own Ip, not by the ip
                // argument. The two differ only if the stored device IP differs from the key it
                // was found under.
                var controllerInfo = Singleton.NormalSingleton<XxControllerInfoManagerService>.Instance
                    .GetControllerInfo(deviceInfo.Ip);
                if (controllerInfo == null)
                {
                    LogHelper.WriteLog(Tag,
                        string.Format("MxPostCabinetStateOp failed ip={0} ModelId={1} XxControllerInfo not esixt", ip,
                            deviceInfo.ModelId), Common.Log.ErrLevel.ERROR);
                    return false;
                }

                // A lock blocks the operation only when three things hold: Locked is 1, a lock IP
                // is recorded, and that IP is not one of this machine's IPv4 addresses. A lock
                // with an empty IP, or one held from this machine, lets the call go on. Unlike the
                // generic wrappers, a null LockState is treated here as unlocked.
                if (controllerInfo.LockState != null && controllerInfo.LockState.Locked == 1)
                {
                    if (!string.IsNullOrEmpty(controllerInfo.LockState.Ip))
                    {
                        if (!NetWorkOperUtils.GetLocalIpV4List().Contains(controllerInfo.LockState.Ip))
                        {
                            LogHelper.WriteLog(Tag,
                                string.Format("MxPostCabinetStateOp failed ip={0} ModelId={1} locked", ip,
                                    deviceInfo.ModelId), Common.Log.ErrLevel.ERROR);
                            return false;
                        }
                    }
                }

                string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);
                var httpClient = new RestClient(baseUrl);
                var request = new RestRequest("/api/v1/device/cabinet/state", Method.POST);
                // The anonymous object is serialized as a JSON object with an idList array and a
                // numeric type. For example, ids 1 and 2 with type 3 give
                // {"idList":[1,2],"type":3}.
                var mxCabinetState = new {
                    idList = idList,
                    type = type
                };
                request.AddJsonBody(mxCabinetState);
                // The Content-Type header is also set explicitly, next to the one AddJsonBody
                // supplies.
                request.AddHeader("Content-Type", "application/json");

                var response = InvokeExecute(httpClient, request);
                // A non-200 status is logged at INFO level and reported as false. The response
                // body is not examined in that case.
                if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    var feedback = Tag;
                    var content1 = string.Format("PostCabinetPreStoreImage ProcessResponse failed StatusCode={0}", response.StatusCode);
                    LogHelper.WriteLog(feedback, content1, Common.Log.ErrLevel.INFO);
                    return false;
                }

                var contentPost = response.Content;
                string result;
                // A 200 status alone is not taken as success. The body must also pass
                // ProcessResponse, and the extracted result is not used after that check.
                if (!CoreHelper.RestHelper.ProcessResponse(contentPost, out result))
                {
                    LogHelper.WriteLog(Tag, string.Format("PostCabinetStateOp ProcessResponse failed ModelId ={0} contentPost={1}", deviceInfo.ModelId, contentPost), Common.Log.ErrLevel.ERROR);
                    return false;
                }

                LogHelper.WriteLog(Tag, string.Format("PostCabinetStateOp ModelId ={0}", deviceInfo.ModelId), Common.Log.ErrLevel.ERROR);
                return true;
            }
            catch (Exception e)
            {
                // Any exception on this path, including one raised inside the UServer or XCenter
                // calls, becomes false.
                LogHelper.WriteLog(Tag, "PostCabinetStateOp Exception =" + e.ToString(), Common.Log.ErrLevel.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 请求GET
        /// </summary>
        /// <typeparam name="T">返回数据类型</typeparam>
        /// <param name="ip">控制器IP</param>
        /// <param name="url">Url路径</param>
        /// <param name="timeOut">超时时间 单位s 默认为10</param>
        /// <returns></returns>
        public T RequestGet<T>(string ip, string url, int timeOut = 10) where T : class
        {
            try
            {
                // The device must be registered under this IP. Without it there is no port or
                // HTTPS flag to build the URL from.
                var deviceInfo = Singleton.NormalSingleton<XxDeviceInfoManagerService>.Instance
                    .GetDeviceInfo(ip);
                if (deviceInfo == null)
                {
                    LogHelper.WriteLog(Tag, "RequestGet failed ip=" + ip + " not exist", Common.Log.ErrLevel.ERROR);
                    return null;
                }

                // The controller record here comes from EquipmentManagerService, which is not the
                // service that the cabinet state operation uses.
                var controllerInfo = Singleton.NormalSingleton<EquipmentManagerService>.Instance
                    .GetControllerInfo(ip);
                if (controllerInfo == null)
                {
                    LogHelper.WriteLog(Tag,
                        string.Format("RequestGet failed ip={0} ModelId ={1} XxControllerInfo not exist", ip,
                            deviceInfo.ModelId), Common.Log.ErrLevel.ERROR);
                    return null;
                }
                // LockState is read without a null check. If it is null, the resulting exception
                // is caught below and the method returns null.
                if (controllerInfo.LockState.Locked==1)
                {
                    if (!string.IsNullOrEmpty(controllerInfo.LockState.Ip))
                    {
                        // This lock IP entry is logged at ERROR level whenever a lock with a
                        // non-empty IP is present, even when the request is then allowed.
                        Common.Log.LogHelper.WriteLog(new Common.Log.MsgInfo() { Content = "GetScreenInfo LockState--"+controllerInfo.LockState.Ip + " ", ErrLevel = Common.Log.ErrLevel.ERROR });
                        //获取本机Ipv4地址列表
                        if (!NetWorkOperUtils.GetLocalIpV4List().Contains(controllerInfo.LockState.Ip))
                        {
                            LogHelper.WriteLog(Tag,
                                string.Format("RequestGet failed ip={0} ModelId ={1} locked", ip,
                                    deviceInfo.ModelId), Common.Log.ErrLevel.ERROR);
                            return null;
                        }
                    }
                }

                string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);
                // Request returns null for any non-200 status. Passing null to
                // JsonConvert.DeserializeObject throws, so an HTTP failure ends in the catch block
                // and the method returns null.
                string content = Request(baseUrl, url, Method.GET, null, timeOut);
                LogHelper.WriteLog(Tag, "RequestGet response =" + content, Common.Log.ErrLevel.ERROR);
                // The reply is expected to be an envelope whose Data holds the T payload. An empty
                // body deserializes to null, which the null-conditional checks below absorb.
                var result = JsonConvert.DeserializeObject<XServerResponse<T>>(content);
                // A non-zero Code is only logged, and Data is still returned as it arrived. A
                // missing envelope gives null, which also differs from 0, so it logs too. Callers
                // must treat a null return as failure.
                if (result?.Code != 0)
                {
                    LogHelper.WriteLog(Tag,
                        string.Format("RequestGet ProcessResponse failed ModelId ={0} GetUrl:{1}{2}",
                            deviceInfo.ModelId, baseUrl, url), Common.Log.ErrLevel.ERROR);
                }
                return result?.Data;
            }
            catch (Exception e)
            {
                // Exceptions, including those from failed HTTP calls and bad JSON, are logged at
                // INFO level rather than ERROR.
                LogHelper.WriteLog(Tag, "RequestGet Exception =" + e.ToString(), Common.Log.ErrLevel.INFO);
                return null;
            }
        }

        /// <summary>
        /// 请求PUT
        /// </summary>
        /// <typeparam name="T">返回数据类型</typeparam>
        /// <param name="ip">控制器IP</param>
        /// <param name="url">Url路径</param>
        /// <param name="content">请求消息体</param>
        /// <param name="timeOut">超时时间 单位s 默认为10</param>
        /// <returns></returns>
        public T RequestPut<T>(string ip, string url, string content, int timeOut = 10) where T : class
        {
            try
            {
                // The PUT path follows the same lookup, lock and unwrap rules as RequestGet. Only
                // the HTTP method and the body differ.
                var deviceInfo = Singleton.NormalSingleton<XxDeviceInfoManagerService>.Instance
                    .GetDeviceInfo(ip);
                if (deviceInfo == null)
                {
                    LogHelper.WriteLog(Tag, "RequestPut failed ip=" + ip + " not exist", Common.Log.ErrLevel.ERROR);
                    return null;
                }

                var controllerInfo = Singleton.NormalSingleton<EquipmentManagerService>.Instance
                    .GetControllerInfo(ip);
                if (controllerInfo == null)
                {
                    LogHelper.WriteLog(Tag,
                        string.Format("RequestPut failed ip={0} ModelId ={1} XxControllerInfo not exist", ip,
                            deviceInfo.ModelId), Common.Log.ErrLevel.ERROR);
                    return null;
                }
                // As in RequestGet, a null LockState ends in the catch block instead of being
                // treated as unlocked.
                if (controllerInfo.LockState.Locked == 1)
                {
                    if (!string.IsNullOrEmpty(controllerInfo.LockState.Ip))
                    {
                        //获取本机Ipv4地址列表
                        if (!NetWorkOperUtils.GetLocalIpV4List().Contains(controllerInfo.LockState.Ip))
                        {
                            LogHelper.WriteLog(Tag,
                                string.Format("RequestPut failed ip={0} ModelId ={1} locked", ip,
                                    deviceInfo.ModelId), Common.Log.ErrLevel.ERROR);
                            return null;
                        }
                    }
                }

                string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);
                // content is sent as the JSON body as given. If it is null or empty, the PUT goes
                // out with no body.
                string retContent = Request(baseUrl, url, Method.PUT, content, timeOut);
                LogHelper.WriteLog(Tag, "RequestPut response =" + retContent, Common.Log.ErrLevel.ERROR);
                var result = JsonConvert.DeserializeObject<XServerResponse<T>>(retContent);
                // On a non-zero Code, the full URL and request body are logged to help match the
                // failure to what was sent.
                if (result?.Code != 0)
                {
                    LogHelper.WriteLog(Tag,
                        string.Format("RequestPut ProcessResponse failed ModelId ={0} ", deviceInfo.ModelId) +
                        "PutUrl:" + baseUrl + url + "RequestContent:" + content, Common.Log.ErrLevel.ERROR);
                }
                return result?.Data;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(Tag, "RequestPut Exception =" + e.ToString(), Common.Log.ErrLevel.INFO);
                return null;
            }
        }

        /// <summary>
        /// 请求POST
        /// </summary>
        /// <typeparam name="T">返回数据类型</typeparam>
        /// <param name="ip">控制器IP</param>
        /// <param name="url">Url路径</param>
        /// <param name="content">请求消息体</param>
        /// <param name="timeOut">超时时间 单位s 默认为10</param>
        /// <returns></returns>
        public T RequestPost<T>(string ip, string url, string content, int timeOut = 10) where T : class
        {
            try
            {
                // The POST path matches RequestPut step for step, with Method.POST in place of
                // PUT.
                var deviceInfo = Singleton.NormalSingleton<XxDeviceInfoManagerService>.Instance
                    .GetDeviceInfo(ip);
                if (deviceInfo == null)
                {
                    LogHelper.WriteLog(Tag, "RequestPost failed ip=" + ip + " not exist", Common.Log.ErrLevel.ERROR);
                    return null;
                }

                var controllerInfo = Singleton.NormalSingleton<EquipmentManagerService>.Instance
                    .GetControllerInfo(ip);
                if (controllerInfo == null)
                {
                    LogHelper.WriteLog(Tag,
                        string.Format("RequestPost failed ip={0} ModelId ={1} XxControllerInfo not exist", ip,
                            deviceInfo.ModelId), Common.Log.ErrLevel.ERROR);
                    return null;
                }

                // A null LockState throws here and the call returns null, unlike the cabinet state
                // operation, which checks for null.
                if (controllerInfo.LockState.Locked == 1)
                {
                    if (!string.IsNullOrEmpty(controllerInfo.LockState.Ip))
                    {
                        //获取本机Ipv4地址列表
                        if (!NetWorkOperUtils.GetLocalIpV4List().Contains(controllerInfo.LockState.Ip))
                        {
                            LogHelper.WriteLog(Tag,
                                string.Format("RequestPost failed ip={0} ModelId ={1} locked", ip,
                                    deviceInfo.ModelId), Common.Log.ErrLevel.ERROR);
                            return null;
                        }
                    }
                }

                string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);
                // A non-200 reply gives null from Request, and deserializing it then throws into
                // the catch block, so the caller receives null.
                string retContent = Request(baseUrl, url, Method.POST, content, timeOut);
                LogHelper.WriteLog(Tag, "RequestPost response =" + retContent, Common.Log.ErrLevel.ERROR);
                var result = JsonConvert.DeserializeObject<XServerResponse<T>>(retContent);
                if (result?.Code != 0)
                {
                    LogHelper.WriteLog(Tag,
                        string.Format("RequestPost ProcessResponse failed ModelId ={0} ", deviceInfo.ModelId) +
                        "PostUrl:" + baseUrl + url + "RequestContent:" + content, Common.Log.ErrLevel.ERROR);
                }
                return result?.Data;
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(Tag, "RequestPost Exception =" + e.ToString(), Common.Log.ErrLevel.INFO);
                return null;
            }
        }

        /// <summary>
        /// 异步方法执行
        /// </summary>
        /// <param name="action"></param>
        /// <returns></returns>
        public static System.Threading.Tasks.Task Run(System.Action action)
        {
            // TaskCompletionSource links the thread's outcome to the returned Task. Awaiting it
            // finishes when the action returns and rethrows whatever the action threw.
            var tcs = new System.Threading.Tasks.TaskCompletionSource<object>();
            // A new dedicated thread is started for each call instead of using the thread pool.
            // This suits long blocking actions but costs one thread per call.
            new System.Threading.Thread(() =>
            {
                try
                {
                    action();                     //调用Action完成工作
                    // The Task completes only after the action has run to the end. Its null result
                    // carries no information.
                    tcs.SetResult(null);   //表示操作结果
                }
                catch (Exception e)     //如果失败了，小心捕获其异常记录之
                {
                    LogHelper.WriteLog("XxControllerCabinetController.Run", e);
                    // The exception is logged here and also stored on the Task, so a caller that
                    // never observes the Task still leaves a record in the log.
                    tcs.SetException(e);   //表示失败的请况
                }
            })
            { IsBackground = true }.Start();       //设置后台线程，开始执行
            return tcs.Task;         //返回异步操作
        }

        /// <summary>The same update with the type given unsigned (028 passes UInt32.Parse("2")).</summary>
        public bool MxPutReceiverCardUpdate(string ip, List<UInt64> idList, uint type)
        {
            // In an unchecked context, a value above int.MaxValue wraps to a negative type. For
            // example, 4294967295 becomes -1 before it is sent.
            return MxPutReceiverCardUpdate(ip, idList, (int)type);
        }
    }
}
