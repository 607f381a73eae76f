/*
 * Sends cabinet requests to a controller over HTTP and reports each outcome as a bool.
 * PostCabinetPreStoreImage resolves the device and its controller info, validates the id list and
 * the lock state, then posts a multipart form with the ids, zoom type and a file. SetControlURL
 * sends a caller-given JSON body with PUT to a caller-given path, or hands the call to
 * XCenterService when the selected equipment is an XCenter. Both PUT paths run their work through
 * Run and block on Task.WaitAll, so callers get a plain result. Checks that fail are logged and
 * return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Common.Log;
using RestSharp;
using Singleton;
using Newtonsoft.Json.Linq;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using SI.ControllerNetworkLayer.XCenter;
using SI.ControllerMode.NetWork;
using CoreHelper;
using Common.Params;


namespace SI.ControllerNetworkLayer
{
    public partial class XxControllerCabinetController : Singleton.AbstractService<XxControllerCabinetController>
    {
        #region 柜体预加载图片
        /// <summary>
        /// 柜体预加载图片
        /// </summary>
        public bool PostCabinetPreStoreImage(string ip, List<ulong> idList, int zoomType, string file)
        {
            // The try covers every step, so an exception from a lookup, from building the request
            // or from sending it is logged and turned into false.
            try
            {
                // The device record supplies the address, API port and Https flag used to build
                // the base URL below, so nothing can be sent without it.
                var deviceAndInfo = NormalSingleton<XxDeviceInfoManagerService>.Instance.GetDeviceInfo(ip);
                if (deviceAndInfo == null)
                {
                    LogHelper.WriteLog(Tag, "PostCabinetPreStoreImage failed ip=" + ip + " not esixt", ErrLevel.Error);
                    return false;
                }

                var controllerInfo = NormalSingleton<EquipmentManagerService>.Instance.GetControllerInfo(ip);
                if (controllerInfo == null)
                {
                    LogHelper.WriteLog(Tag, "PostCabinetPreStoreImage failed ip=" + ip + " XxControllerInfo not esixt", ErrLevel.Error);
                    return false;
                }

                // A false result from Check stops the upload before any request is built.
                var check = NormalSingleton<XxControllerInfoManagerService>.Instance.Check(ip, idList);
                if (!check)
                {
                    LogHelper.WriteLog(Tag, "PostCabinetPreStoreImage failed idList=" + idList.ToString() + " check failed", ErrLevel.Error);
                    return false;
                }

                if (controllerInfo.LockState.Locked == 1)
                {
                    if (!string.IsNullOrEmpty(controllerInfo.LockState.Ip))
                    {
                        if (!NetWorkOperUtils.GetLocalIpV4List().Contains(controllerInfo.LockState.Ip))
                        {
                            LogHelper.WriteLog(Tag, "PostCabinetPreStoreImage failed ip=" + ip + " locked", ErrLevel.Error);
                            return false;
                        }
                    }
                }

                var baseUrl = RestHelper.GetBaseUrl(deviceAndInfo.Ip, deviceAndInfo.ApiPort, deviceAndInfo.Https);
                var client = new RestClient(baseUrl);
                var request = new RestSharp.RestRequest("/api/v1/device/cabinet/prestoreimage", RestSharp.Method.POST);
                // Forces multipart encoding so the id and zoomType fields travel in the same form
                // as the file part.
                request.AlwaysMultipartFormData = true;
                // Joins the ids in list order with commas, e.g. [3, 17] becomes "3,17".
                var idString = string.Join(",", (new List<ulong>(idList)).ConvertAll(i => i.ToString()).ToArray());
                request.AddParameter("id", idString);
                request.AddParameter("zoomType", zoomType);
                request.AddFile("file", file);
                request.AddHeader("Content-Type", "multipart/form-data");
                var response = InvokeExecute(client, request);
                // Only HTTP 200 counts as delivered; any other status, including other 2xx codes,
                // returns false before the body is read.
                if (response.StatusCode != HttpStatusCode.OK)
                {
                    LogHelper.WriteLog(Tag, string.Format("PostCabinetPreStoreImage ProcessResponse failed StatusCode={0}", response.StatusCode), ErrLevel.Error);
                    return false;
                }
                var contentPost = response.Content;
                string id = "";
                // The id parsed from the body is not used afterwards; only the success flag of
                // ProcessResponse decides the result.
                if (!RestHelper.ProcessResponse(contentPost, out id))
                {
                    LogHelper.WriteLog(Tag, string.Format("PostCabinetPreStoreImage ProcessResponse failed contentPost={0}", contentPost), ErrLevel.Error);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(Tag, ex, ErrLevel.Exception);
                return false;
            }
        }
        #endregion

        #region Http
        /// <summary>
        /// The url is a path appended to the device's base URL, so one method serves any PUT
        /// endpoint.
        /// </summary>
        public bool SetControlURL(string ip, string jsonStr, string url)
        {
            return MxPutURLAsync(ip, jsonStr, url);
        }

        private bool MxPutURLAsync(string ip, string jsonStr, string url)
        {
            // The flag is captured by the lambda and written inside the task; it is read only
            // after WaitAll returns, so the caller sees the task's final value.
            bool _result = true;
            // The XCenter route skips the local device lookup and the lock check.
            if (NormalSingleton<SelectedEquipmentManager>.Instance.IsXCenter)
            {
                return MxPutURLAsyncXCenter(ip, jsonStr, url);
            }
		   
            // WaitAll holds the calling thread until the single task from Run has finished, so
            // this method returns synchronously.
            Task.WaitAll(new Task[]{ Run(()=>
				{
                    try
                    {
                        var deviceAndInfo = NormalSingleton<XxDeviceInfoManagerService>.Instance.GetDeviceInfo(ip);
                        if (deviceAndInfo == null)
                        {
                            LogHelper.WriteLog(Tag, "MxPutCabinetRvCardBinAsync failed ip=" + ip + " not exist", ErrLevel.Error);
                            _result = false;
                            return;
                        }

                        var controllerInfo = NormalSingleton<EquipmentManagerService>.Instance.GetControllerInfo(ip);
                        if (controllerInfo == null)
                        {
                            LogHelper.WriteLog(Tag, $"MxPutCabinetRvCardBinAsync failed ip={ip} ModelId ={deviceAndInfo.ModelId} XxControllerInfo not exist", ErrLevel.Error);
                            _result = false;
                            return;
                        }

                        // Same lock rule as the upload: only a lock held from another machine's IP
                        // stops the request.
                        if (controllerInfo.LockState.Locked == 1)
                        {
                            if (!string.IsNullOrEmpty(controllerInfo.LockState.Ip))
                            {
                                if (!NetWorkOperUtils.GetLocalIpV4List().Contains(controllerInfo.LockState.Ip))
                                {
                                    LogHelper.WriteLog(Tag, $"MxPutCabinetRvCardBinAsync failed ip={ip} ModelId ={deviceAndInfo.ModelId} locked", ErrLevel.Error);
                                    _result = false;
                                    return;
                                }
                            }
                        }
				        var baseUrl = RestHelper.GetBaseUrl(deviceAndInfo.Ip, deviceAndInfo.ApiPort, deviceAndInfo.Https);
                        var client = new RestClient(baseUrl);
                        var request = new RestSharp.RestRequest(url, RestSharp.Method.PUT);
                        // The JSON string is sent as the raw request body, with no parsing or
                        // validation here.
                        request.AddParameter("application/json", jsonStr, RestSharp.ParameterType.RequestBody);
                        var response = InvokeExecute(client, request);
                        if (response.StatusCode != HttpStatusCode.OK)
                        {
                            LogHelper.WriteLog(Tag, string.Format("MxPutCabinetRvCardBinAsync ProcessResponse failed StatusCode={0}", response.StatusCode), ErrLevel.Error);
                            _result = false;
                            return;

                        }
                        var contentPost = response.Content;
                        string id = "";
                        if (!RestHelper.ProcessResponse(contentPost, out id))
                        {
                            LogHelper.WriteLog(Tag, string.Format("MxPutCabinetRvCardBinAsync ProcessResponse failed ModelId ={0} contentPost={1}", deviceAndInfo.ModelId, contentPost), ErrLevel.Error);
                            _result = false;
                            return;
                        }

                        // Success is logged with the ModelId so it can be traced in the log.
                        LogHelper.WriteLog(Tag, $"MxPutCabinetRvCardBinAsync ModelId ={deviceAndInfo.ModelId}", ErrLevel.Error);
                        _result = true;
                    }
                    catch (Exception e)
                    {
                        // Exceptions are caught inside the task, so they are logged and become
                        // false instead of leaving the lambda.
                        LogHelper.WriteLog(Tag, "MxPutCabinetRvCardBinAsync Exception =" + e.ToString(), ErrLevel.Exception);
                        _result = false;
                    }
				})});
            return _result;
		}

        /// <summary>
        /// The result is whatever XCenterService.MxPutData returns, and WaitAll again makes the
        /// call blocking.
        /// </summary>
        private bool MxPutURLAsyncXCenter(string ip, string jsonStr, string url)
        {
            bool _result = true;
            Task.WaitAll(new Task[]{ Run(()=>
                {
                    _result=NormalSingleton<SI.ControllerNetworkLayer.XCenter.XCenterService>.Instance.MxPutData(ip, jsonStr, url);
                })});
            return _result;
        }

		// RequestGet/Put/Post/Delete<T>: one copy only, in XxControllerCabinetController.Requests.cs and .RequestDelete.cs.
		#endregion
    }
}
