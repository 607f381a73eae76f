/*
 * Talks to controllers over their HTTP REST interface: it fetches the controller list, logs in to
 * each controller for a token, reads node details, sub-cards and cabinets, and sends cabinet and
 * screen commands. Each device call builds its base URL from the controller's ip and the port of
 * its first protocol whose linkType is "http". It also sends the token that GetControllerList
 * stores through GetToken, so that step must come first; several reads return early when the token
 * is blank. A response code of 0 means success, and data holds the payload JSON. Most failures are
 * logged and returned as null, "" or false instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Log;
using HttpClient;
using Newtonsoft.Json;
using Nova.SampleFrameWork.Utilities;
using RestSharp;
using SI.ControllerMode.Equipment;
using SI.ControllerMode.XxController;
using SI.ControllerMode.XxController.UServer;
using Singleton;
using Method = RestSharp.Method;

namespace SI.ControllerNetworkLayer.UServer
{
    /// <summary>
    /// Holds no per-controller state: every method takes the ControllerUServer to talk to and
    /// rebuilds the URL from it on each call.
    /// </summary>
    public class UServerAPI : AbstractService<UServerAPI>
    {
        /// <summary>
        /// Log tag passed to LogHelper.WriteLog by every method, so that all messages from this API
        /// can be found together.
        /// </summary>
        static string Tag = "UServerAPI";

       
        /// <summary>
        /// 获取控制器列表
        /// http://192.168.1.35:19999/unico/v1/ucenter/device-list?clientType=10
        /// http://127.0.0.1:19999/unico/v1/ucenter/device-list?clientType=10
        /// </summary>
        /// <returns></returns>
        public List<ControllerUServer> GetControllerList()
        {
            try
            {
                //源控制器对应
                string url = UrlsConstantsUSserver.DeviceList;
                // The device-list URL is a fixed constant, so there is no per-device base URL
                // here. An empty body and GET are passed like the other read calls.
                HttpResult httpResult = HttpRequestAccesser.HttpRequestNew_Userver(url, "", "GET");
                // A null httpResult makes the null-conditional expression null, and null != 0 is
                // true, so a missing response also returns null.
                if (httpResult?.code != 0)
                {
                    return null;
                }
                
                // The payload is an object with a single property whose value is the array of
                // controllers. GetJsonObjVal unwraps it to that array's JSON text, which is then
                // deserialized into the list.
                List<ControllerUServer> controllerUServers =
                    JsonUtils.ToObject<List<ControllerUServer>>(GetJsonObjVal(httpResult.data.ToString()));
                // An empty list is reported as null, the same as a failure, so callers only need
                // to test for null.
                if (controllerUServers == null || controllerUServers.Count == 0)
                {
                    return null;
                }

                // Logs in to every listed controller in turn, one blocking request each. A failed
                // login stores null, and GetDetail, GetCardsInfo and GetCards then stop at their
                // blank-token check.
                foreach (var item in controllerUServers)
                {
                    item.Token = GetToken(item);
                }

                return controllerUServers;
            }
            catch (Exception ex)
            {
                // Any exception in parsing or in the login loop throws away the whole list,
                // including controllers already processed.
                Common.Log.LogHelper.WriteLog(Tag, "GetControllerList 设备发现UServer,控制器列表" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Logs in with fixed credentials and returns the token string from the response, or null
        /// when the request fails or throws.
        /// </summary>
        public string GetToken(ControllerUServer deviceInfo)
        {
            try
            {
                
                // If the controller lists no "http" protocol, FirstOrDefault yields null and
                // reading port throws. The catch below then turns that into a null token, and the
                // same pattern applies in every method that builds a base URL.
                string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.ip, deviceInfo.protocols.FirstOrDefault(r=>r.linkType=="http").port);
                ///unico/v1/system/auth/login POST
                Dictionary<string, Object> dic = new Dictionary<string, Object>();
                dic["username"] = "admin";
                dic["password"] = "<DEVICE_PASSWORD>";
                // captcha and captchaId are sent as fixed literal strings, not values fetched from
                // the device.
                dic["captcha"] = "captcha";
                dic["captchaId"] = "captchaId";
                string body = JsonUtils.ToJson(dic); 
                HttpResult httpResult = HttpRequestAccesser.HttpRequestNew_Userver(baseUrl+"/unico/v1/system/auth/login", body, "POST");
                if (httpResult == null || httpResult.code != 0)
                {
                    return null;
                }
                // Expects data to be an object holding only the token, for example {"token":"abc"}
                // gives "abc". An empty object gives null, and more than one key makes
                // SingleOrDefault throw, which the catch turns into null.
                return GetJsonObjVal(httpResult.data.ToString());
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog(Tag, "GetToken" + ex.ToString());
                return null;
            }
           
        }
        
        /// <summary>
        /// Builds a ControllerDetailInfo from node 1's detail and then calls GetCardsInfo, so one
        /// call makes two authenticated requests to the same controller.
        /// </summary>
        public ControllerDetailInfo GetDetail(ControllerUServer deviceInfo)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(deviceInfo.Token))
                {
                    LogHelper.WriteLog(Tag,"token为空", ErrLevel.Error);
                    return null;
                }

                string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.ip, deviceInfo.protocols.FirstOrDefault(r=>r.linkType=="http").port);
                // Always queries nodeId=1; other nodes on the controller are not read.
                var requestUrl = baseUrl + "/unico/v1/node/detail?nodeId=1";

                HttpResult httpResult = HttpRequestAccesser.HttpRequestNew_Userver(requestUrl, "", "GET", token:deviceInfo.Token);
                if (httpResult == null || httpResult.code != 0)
                {
                    return null;
                }
                
                ControllerDetailInfo controllerDetailInfo = new ControllerDetailInfo();
              

                // Unlike the list and token calls, this payload is deserialized directly and not
                // unwrapped through GetJsonObjVal. A null general section throws on the next line
                // and ends in the catch.
                ControllerInfo controllerInfo = JsonUtils.ToObject<ControllerInfo>(httpResult.data.ToString());
                controllerDetailInfo.CustomName = controllerInfo.general.name;
                controllerDetailInfo.ModelID = (ushort)controllerInfo.modelId;
                controllerDetailInfo.Sn = controllerInfo.sn;
                controllerDetailInfo.HwVersion = controllerInfo.version;
                // Shifts the reported type down by one, so a deviceType of 1 is stored as 0.
                controllerDetailInfo.Capability = new DeviceCapability() { DeviceType = controllerInfo.deviceType-1 };//与遥控保持一致
                // GetCardsInfo can return null, in which case CardsInfo stays null while the other
                // details are still returned.
                controllerDetailInfo.CardsInfo = GetCardsInfo(deviceInfo);
                return controllerDetailInfo;
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog(Tag, "设备发现UServer,GetDetail" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Returns the model id and slot id of each sub-card on node 1. It returns null for a blank
        /// token, a failed request, a null parse result or any exception.
        /// </summary>
        public List<ChildCardInfo> GetCardsInfo(ControllerUServer deviceInfo)
        {
            // This token check is outside the try, so a null deviceInfo throws to the caller here,
            // unlike in the methods that test deviceInfo first.
            if (string.IsNullOrWhiteSpace(deviceInfo.Token))
            {
                LogHelper.WriteLog(Tag,"token为空", ErrLevel.Error);
                return null;
            }
            try
            {
                string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.ip, deviceInfo.protocols.FirstOrDefault(r=>r.linkType=="http").port);
                var requestUrl = baseUrl + "/unico/v1/node/subcards?nodeId=1";

                HttpResult httpResult = HttpRequestAccesser.HttpRequestNew_Userver(requestUrl, "", "GET", token:deviceInfo.Token);
                if (httpResult == null || httpResult.code != 0)
                {
                    return null;
                }
                SubCards subCards = JsonUtils.ToObject<SubCards>(httpResult.data.ToString());
                // A parsed object whose subcards collection is null throws in the foreach below
                // and is caught, so it also ends as null. An empty collection gives an empty list.
                if (subCards != null)
                {
                    List<ChildCardInfo> childCardInfos = new List<ChildCardInfo>();
                    foreach (var item in subCards.subcards)
                    {
                        ChildCardInfo childCardInfo = new ChildCardInfo();
                        childCardInfo.ModelId = item.modelId;
                        childCardInfo.SlotId = item.slotId;
                        childCardInfos.Add(childCardInfo);
                    }

                    return childCardInfos;
                }
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog(Tag, "设备发现UServer,GetCardsInfo" + ex.ToString());
            }

            return null;
        }


        /// <summary>
        /// Loads every cabinet from the controller and writes four lists into controllerInfo: the
        /// full base-property and cabinet lists, and copies limited to the authorized cabinet
        /// count. Results come back only through controllerInfo; the method returns nothing.
        /// </summary>
        public void GetCards(ControllerUServer deviceInfo,XxControllerInfo controllerInfo)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(deviceInfo.Token))
                {
                    LogHelper.WriteLog(Tag,"token为空", ErrLevel.Error);
                    return;
                }
                List<JsonCabinetBasicProp> mBasePropList = new List<JsonCabinetBasicProp>();

                // The same controller's HTTP port is used for the cabinet endpoint as for login
                // and detail.
                string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.ip, deviceInfo.protocols.FirstOrDefault(r=>r.linkType=="http").port);
                //根据sn查询InfoSign
                var requestUrl = baseUrl + "/unico/v1/cabinet/info-v2";

                HttpResult httpResult = HttpRequestAccesser.HttpRequestNew_Userver(requestUrl, "", "GET", token:deviceInfo.Token);
                if (httpResult == null || httpResult.code != 0)
                {
                    return;
                }
                List<JsonCabinetBasicProp> mBasePropListAll = new List<JsonCabinetBasicProp>();
                List<JsonCabinetInfo> mCabinetListAll = new List<JsonCabinetInfo>();


                // Each entry yields one base-property record and one cabinet record, both keyed by
                // the same parsed cabinetID.
                List<CardInfoUserver> cardInfos = JsonUtils.ToObject<List<CardInfoUserver>>(httpResult.data.ToString());
                foreach (var item in cardInfos)
                {
                    JsonCabinetBasicProp basicProp = new JsonCabinetBasicProp();
                    // cabinetID arrives as a string. A non-numeric value makes ulong.Parse throw,
                    // the catch logs it, and because the assignments at the end are never reached,
                    // controllerInfo keeps its previous lists.
                    basicProp.Id = ulong.Parse(item.cabinetID);

                    basicProp.MacAddr = item.cabinetBaseInfo.macAddr;
                    basicProp.ModelId = (ushort)item.cabinetBaseInfo.modelId;
                    basicProp.UserVer = item.cabinetBaseInfo.workVer;
                    mBasePropListAll.Add(basicProp);

                    JsonCabinetInfo cabinetInfo = new JsonCabinetInfo();
                    cabinetInfo.OutputCardID = item.cabinetIdObj.slotId;
                    cabinetInfo.RvCardName = item.cabinetBaseInfo.modelName;
                    cabinetInfo.OutputId = (short)item.cabinetIdObj.connectorId;
                    cabinetInfo.Index = (uint)item.cabinetIndex;
                    cabinetInfo.ID = ulong.Parse(item.cabinetID);
                    cabinetInfo.CabType = item.cabinetBaseInfo.cabType;
                    cabinetInfo.Manufacture = item.cabinetPhysicalInfo.manuFacture;
                    mCabinetListAll.Add(cabinetInfo);
                }
                
                // With no cabinets the method returns before assigning anything, so controllerInfo
                // keeps whatever lists it held before.
                if (mBasePropListAll.Count == 0)
                {
                    return;
                }

                // Sorting by Id ascending decides which cabinets fall inside the authorized limit:
                // the lowest IDs are kept.
                mBasePropListAll.Sort((basicProp1, basicProp2) => basicProp1.Id.CompareTo(basicProp2.Id));
                mBasePropList = new List<JsonCabinetBasicProp>();
                
                // -1 lifts the limit, and then the limited list is the same list object as the
                // full one.
                if (NormalSingleton<EquipmentAuthorizingService>.Instance.HadAuthorizeCount == -1)
                {
                    mBasePropList = mBasePropListAll;
                }
                else
                {
                    // Takes min(total, authorized) entries. For example, 10 cabinets with
                    // HadAuthorizeCount 4 keep the 4 lowest IDs. Any other negative count leaves
                    // the loop empty, so the limited list is empty.
                    int cabinetCount = mBasePropListAll.Count;
                    if (cabinetCount > NormalSingleton<EquipmentAuthorizingService>.Instance.HadAuthorizeCount)
                    {
                        cabinetCount = NormalSingleton<EquipmentAuthorizingService>.Instance.HadAuthorizeCount;
                    }
                    for (int index = 0; index < cabinetCount; index++)
                    {
                        mBasePropList.Add(mBasePropListAll[index]);
                    }
                }
                
                // Sorted by the same IDs as the base-property list, so when cabinet IDs are
                // distinct, entries at the same index in the two lists describe the same cabinet.
                mCabinetListAll.Sort((cabinetInfo1, cabinetInfo2) => cabinetInfo1.ID.CompareTo(cabinetInfo2.ID));
                List<JsonCabinetInfo> mCabinetList = new List<JsonCabinetInfo>();

                if (NormalSingleton<EquipmentAuthorizingService>.Instance.HadAuthorizeCount == -1)
                {
                    mCabinetList = mCabinetListAll;
                }
                else
                {
                    int cabinetCount = mCabinetListAll.Count;
                    if (cabinetCount > NormalSingleton<EquipmentAuthorizingService>.Instance.HadAuthorizeCount)
                    {
                        cabinetCount = NormalSingleton<EquipmentAuthorizingService>.Instance.HadAuthorizeCount;
                    }
                    for (int index = 0; index < cabinetCount; index++)
                    {
                        mCabinetList.Add(mCabinetListAll[index]);
                    }
                }

                // All four lists are assigned together, only after both have been built and
                // trimmed, so a partial result is never stored.
                controllerInfo.CabinetBaseinfoList = mBasePropList;
                controllerInfo.CabinetBaseinfoListAll = mBasePropListAll;
                controllerInfo.CabinetInfoList = mCabinetList;
                controllerInfo.CabinetInfoListAll = mCabinetListAll;
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog(Tag, "设备发现UServer,GetDetail" + ex.ToString());
            }
        }
        
         /// <summary>
         /// Sends bin to every cabinet in idList through one PUT and returns true only when the
         /// response code is 0. A null deviceInfo returns false without a request.
         /// </summary>
         public bool MxPutBinAsyncUServer(ControllerUServer deviceInfo, List<ulong> idList, string bin,bool isRefreshCard = true)
        {
            bool res = false;
            try
            {
                if (deviceInfo != null)
                {
                    string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.ip, deviceInfo.protocols.FirstOrDefault(r=>r.linkType=="http").port);
                    var requestUrl = baseUrl + "/unico/v1/cabinet/bin";
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    List<string> strings = new List<string>();
                    // Cabinet IDs go out as decimal strings, for example 12 becomes "12", so the
                    // JSON array holds strings and not numbers.
                    idList.ForEach(id =>
                    {
                        strings.Add(id.ToString());
                    });
                    dic["cabinetIDs"] = strings.ToArray();//数组数组数组
                    dic["binData"] = bin;
                    // notRefreshCard is always sent as 0, whatever isRefreshCard holds.
                    dic["notRefreshCard"] = 0;//服务器显示不传
                    
                    var body = JsonUtils.ToJson(dic);
                    // httpResult is used without a null test, so a missing response throws and the
                    // catch reports false.
                    HttpResult httpResult = HttpRequestAccesser.HttpRequestNew_Userver(requestUrl, body, "PUT", timeout : 100000, token:deviceInfo.Token);
                    if (httpResult.code != 0)
                    {
                        res = false;
                    }
                    else
                    {
                        res = true;
                    }
                }
             }
            catch (Exception ex)
            {
                LogHelper.WriteLog(Tag, "MxPutBinAsyncUServer Exception =" + ex.Message);
                res = false;
            }
            
            
            return res;
        }
        
        /// <summary>
        /// Posts the listed cabinet IDs, as strings, to the solid endpoint. It returns true only on
        /// response code 0 and false for a null deviceInfo, a failed response or an exception.
        /// </summary>
        public bool MxPutSolidUServer(ControllerUServer deviceInfo, List<ulong> idList)
        {
            bool res = false;
            try
            {
                if (deviceInfo != null)
                {
                    string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.ip, deviceInfo.protocols.FirstOrDefault(r=>r.linkType=="http").port);
                    var requestUrl = baseUrl + "/unico/v1/cabinet/solid";
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    List<string> strings = new List<string>();
                    idList.ForEach(id =>
                    {
                        strings.Add(id.ToString());
                    });
                    dic["cabinetIDs"] = strings.ToArray();

                    var body = JsonUtils.ToJson(dic);
                    // Uses a 25000 timeout, shorter than the 100000 used by the bin, reboot and
                    // screen calls.
                    HttpResult httpResult = HttpRequestAccesser.HttpRequestNew_Userver(requestUrl, body, "PUT", timeout : 25000, token:deviceInfo.Token);
                    if (httpResult.code != 0)
                    {
                        res = false;
                    }
                    else
                    {
                        res = true;
                    }
                }
             }
            catch (Exception ex)
            {
                LogHelper.WriteLog(Tag, "MxPutSolidUServer Exception =" + ex.Message);
                res = false;
            }
            
            
            return res;
        }
        
        /// <summary>
        /// Same request shape as MxPutSolidUServer, sent to the reboot endpoint with the longer
        /// 100000 timeout; only code 0 counts as success.
        /// </summary>
        public bool MxPutRestartUServer(ControllerUServer deviceInfo, List<ulong> idList)
        {
            bool res = false;
            try
            {
                if (deviceInfo != null)
                {
                    string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.ip, deviceInfo.protocols.FirstOrDefault(r=>r.linkType=="http").port);
                    var requestUrl = baseUrl + "/unico/v1/cabinet/reboot";
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    List<string> strings = new List<string>();
                    idList.ForEach(id =>
                    {
                        strings.Add(id.ToString());
                    });
                    dic["cabinetIDs"] = strings.ToArray();

                    var body = JsonUtils.ToJson(dic);
                    HttpResult httpResult = HttpRequestAccesser.HttpRequestNew_Userver(requestUrl, body, "PUT", timeout : 100000, token:deviceInfo.Token);
                    if (httpResult.code != 0)
                    {
                        res = false;
                    }
                    else
                    {
                        res = true;
                    }
                }
             }
            catch (Exception ex)
            {
                LogHelper.WriteLog(Tag, "MxPutRestartUServer Exception =" + ex.Message);
                res = false;
            }
            return res;
        }
        
        /// <summary>
        /// Uploads a receiver-card file for the listed cabinets and, once the controller accepts
        /// it, blocks in GetStatesProgress until the upgrade finishes, fails or times out. The
        /// result is true only if every cabinet reports success.
        /// </summary>
        public bool PutReceiverCardUpdateUserver(ControllerUServer deviceInfo, List<ulong> idList,ushort moduleID, byte[] fileBytes)
        {
            bool res = false;
            try
            {
                if (deviceInfo != null)
                {
                    string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.ip, deviceInfo.protocols.FirstOrDefault(r=>r.linkType=="http").port);
                    // 发送http请求
                    var restClient = new RestClient(baseUrl);
                    // RestSharp's Timeout is in milliseconds, so the upload may take up to 600
                    // seconds before RestSharp gives up.
                    restClient.Timeout = 600000;
                    RestRequest restRequest = new RestRequest("/unico/v1/cabinet/upgrade", Method.PUT);
                    // IDs are sent as one comma-separated parameter, for example [5, 7] becomes
                    // "5,7", unlike the string arrays used by the JSON cabinet calls.
                    string fullName = String.Join(",", idList);
                    // The token is sent as the raw Authorization header value, with no scheme
                    // prefix.
                    restRequest.AddHeader("Authorization", deviceInfo.Token);
                    restRequest.AddParameter("cabinetIds", fullName);
                    restRequest.AddParameter("moduleID", moduleID);
                    // The file goes out as a multipart part named fileData, which is why this call
                    // uses RestSharp instead of HttpRequestAccesser.
                    restRequest.AddFile("fileData", fileBytes, "fileBytes");

                    // 执行请求
                    var response = restClient.Execute(restRequest);
                    // An HTTP status other than 200 is rejected before the body is read. A 200
                    // status can still carry a non-zero code in the body, which is checked below.
                    if (response.StatusCode != System.Net.HttpStatusCode.OK)
                    {
                        LogHelper.WriteLog(Tag,
                            $"PutReceiverCardUpdate ProcessResponse failed StatusCode={response.StatusCode}", ErrLevel.Error);
                        return false;
                    }
                    string content = response.Content;
                    Dictionary<string , object> properties = JsonUtils.ToObject<Dictionary<string , object>>(content);
                    // A body without a "code" key throws KeyNotFoundException and ends in the
                    // catch as false.
                    if (properties != null && properties["code"].ToString()== "0")
                    {
                        return GetStatesProgress(deviceInfo);
                    } 
                    return false;
                }
             }
            catch (Exception ex)
            {
                LogHelper.WriteLog(Tag, "PutReceiverCardUpdateUserver Exception =" + ex.Message);
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Polls the upgrade-progress endpoint about every 3 seconds, blocking the calling thread.
        /// It has no try/catch, so exceptions from the request or from parsing reach the caller.
        /// </summary>
        public bool GetStatesProgress(ControllerUServer deviceInfo)
        {
            string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.ip, deviceInfo.protocols.FirstOrDefault(r=>r.linkType=="http").port);
            baseUrl += "/unico/v1/cabinet/states-progress";
            // Elapsed time is checked before each request, so the last poll can start just under
            // 300 seconds after the first. The total wait can also run longer by the duration of
            // that request.
            DateTime time = DateTime.Now;

            while (true)
            {
                DateTime now = DateTime.Now;
                double secTime = (now - time).TotalSeconds;
                if (secTime >= 300)//等待5分钟软件超时
                {
                    return false;
                }

                HttpResult httpResult = HttpRequestAccesser.HttpRequestNew_Userver(baseUrl, "", "GET", token:deviceInfo.Token);
                // A single failed poll ends the wait with false; there is no retry.
                if (httpResult == null || httpResult.code != 0)
                {
                    return false;
                }

                List<UpdateState> updateStates =
                    JsonUtils.ToObject<List<UpdateState>>(httpResult.data.ToString());
                if (updateStates != null && updateStates.Count > 0)
                {
                    // The loop ends with true once every entry reports status 1, and with false as
                    // soon as any entry reports status 2. Other statuses keep the loop polling until
                    // the time limit.
                    if (updateStates.Exists(r => r.status == 2))
                    {
                        return false;
                    }
                    bool isExist = updateStates.Exists(r => r.status != 1);//0:未知 1：成功 2：失败 3:正在升级
                    if (!isExist)
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
                
                // Thread.Sleep takes milliseconds, so polls are spaced 3 seconds apart plus each
                // request's own time. That allows roughly 100 polls within the limit.
                System.Threading.Thread.Sleep(3000);
            }
        }

        /// <summary>
        /// Serializes requestV1 as the PUT body to the write-data-transfer endpoint. It returns
        /// true only for a response with code 0, and the caller can set the timeout, which defaults
        /// to 30000.
        /// </summary>
        public bool WriteDataUserver(ControllerUServer deviceInfo, SelfTestWriteUServer requestV1, int clientTimeout = 30000)
        {
            try
            {
                string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.ip, deviceInfo.protocols.FirstOrDefault(r=>r.linkType=="http").port);
                baseUrl += "/unico/v1/cabinet/write-data-transfer";
                var json = JsonUtils.ToJson(requestV1);
                // There is no blank-token check here, so a missing token is only detected through
                // the server's response code.
                HttpResult httpResult = HttpRequestAccesser.HttpRequestNew_Userver(baseUrl, json, "PUT", timeout : clientTimeout, token:deviceInfo.Token);
                if (httpResult == null || httpResult.code != 0)
                {
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog(Tag, "WriteDataUserver Exception="+ex.ToString()+" requestV1="+requestV1.ToString());
                return false;
            }
        }

        /// <summary>
        /// Sends requestV1 by PUT to the read-data-transfer endpoint and returns the single value
        /// inside the response data. The read parameters travel in the body, which is why a read
        /// uses PUT.
        /// </summary>
        public string GetDataUserver(ControllerUServer deviceInfo, SelfTestReadUServer requestV1)
        {
            try
            {
                string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.ip, deviceInfo.protocols.FirstOrDefault(r=>r.linkType=="http").port);
                baseUrl += "/unico/v1/cabinet/read-data-transfer";
                var json = JsonUtils.ToJson(requestV1);
                HttpResult httpResult = HttpRequestAccesser.HttpRequestNew_Userver(baseUrl, json, "PUT", timeout : 100000, token:deviceInfo.Token);
                if (httpResult == null || httpResult.code != 0)
                {
                    // A failed request or an exception yields "", but a data object with no keys
                    // makes GetJsonObjVal return null. Callers may therefore see either value for
                    // "no data".
                    return "";
                }

                return GetJsonObjVal(httpResult.data.ToString());
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog(Tag, "GetDataUserver Exception="+ex.ToString()+" requestV1="+requestV1.ToString());
                return "";
            }
            
        }

        
        /// <summary>
        /// Switches dynamic booster on or off at the given level through one PUT. It returns true
        /// only on code 0, and false for a null deviceInfo or an exception.
        /// </summary>
        public bool DynamicBoosterUserver(ControllerUServer deviceInfo, bool enable,int level)
        {
            bool res = false;
            try
            {
                if (deviceInfo != null)
                {
                    string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.ip, deviceInfo.protocols.FirstOrDefault(r=>r.linkType=="http").port);
                    var requestUrl = baseUrl + "/unico/v1/screen/dynamic-booster";
                    DynamicBoosterConfig dynamicBoosterConfig = new DynamicBoosterConfig();
                    dynamicBoosterConfig.screenID = 0xFFFF;
                    // enable is sent as the integer 1 or 0, not as a JSON boolean.
                    dynamicBoosterConfig.enable = enable ? 0x01 : 0x00;
                    dynamicBoosterConfig.level = level;


                    // The endpoint takes an array of configs, so the single config is wrapped in a
                    // one-element list.
                    var body = JsonUtils.ToJson(new List<DynamicBoosterConfig>(){dynamicBoosterConfig});
                    HttpResult httpResult = HttpRequestAccesser.HttpRequestNew_Userver(requestUrl, body, "PUT", timeout : 100000, token:deviceInfo.Token);
                    if (httpResult == null || httpResult.code != 0)
                    {
                        res = false;
                    }
                    else
                    {
                        res = true;
                    }
                }
             }
            catch (Exception ex)
            {
                LogHelper.WriteLog(Tag, "DynamicBoosterUserver Exception =" + ex.Message);
                res = false;
            }
            
            
            return res;
        }
        /// <summary>
        /// Sends val as the frame rate in a sync-lock config and returns true only on response code
        /// 0.
        /// </summary>
        public bool MxPUTSetFrame(ControllerUServer deviceInfo,float val)
        {
            bool res = false;
            try
            {
                if (deviceInfo != null)
                {
                    string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.ip, deviceInfo.protocols.FirstOrDefault(r=>r.linkType=="http").port);
                    var requestUrl = baseUrl + "/unico/v1/ledscreen/sync-lock";
                    GenlockConfig genlockConfig = new GenlockConfig();
                    genlockConfig.frameRate = val;//刷新率
                    genlockConfig.syncLockType = (byte)3;
                    genlockConfig.ledScreenID = 0xFFFF;


                    // Like the booster call, the body is a one-element array of configs.
                    var body = JsonUtils.ToJson(new List<GenlockConfig>(){genlockConfig});
                    HttpResult httpResult = HttpRequestAccesser.HttpRequestNew_Userver(requestUrl, body, "PUT", timeout : 100000, token:deviceInfo.Token);
                    if (httpResult == null || httpResult.code != 0)
                    {
                        res = false;
                    }
                    else
                    {
                        res = true;
                    }
                }
             }
            catch (Exception ex)
            {
                LogHelper.WriteLog(Tag, "MxPUTSetFrame Exception =" + ex.Message);
                res = false;
            }
            
            
            return res;
        }

        /// <summary>
        /// 接收卡刷新
        /// </summary>
        /// <returns></returns>
        public bool MxPUTRefreshUserver(ControllerUServer deviceInfo)
        {
            bool res = false;
            try
            {
                if (deviceInfo != null)
                {
                    string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.ip, deviceInfo.protocols.FirstOrDefault(r=>r.linkType=="http").port);
                    var requestUrl = baseUrl + "/unico/v1/cabinet/refresh";
                    // Reads cached controller info, not the device, so the slot list reflects the
                    // last time the card info was stored for this ip.
                    var controllerInfo = NormalSingleton<XxControllerInfoManagerService>.Instance.GetControllerInfo(deviceInfo.ip);
                    if (controllerInfo == null)
                    {
                        return false;
                    }
                    Dictionary<string , object> dic = new Dictionary<string , object>();
                    List<int> slotIds = new List<int>();
                    // If the stored CardsInfo is null this throws, and the catch returns false. An
                    // empty card list sends an empty slotIds array.
                    controllerInfo.ControllerInfo.CardsInfo.ForEach(card =>
                    {
                        slotIds.Add(card.SlotId);
                    });
                    dic["slotIds"] = slotIds;
                    var body = JsonUtils.ToJson(dic);
                    
                    HttpResult httpResult = HttpRequestAccesser.HttpRequestNew_Userver(requestUrl, body, "PUT", timeout : 100000, token:deviceInfo.Token);
                    if (httpResult == null || httpResult.code != 0)
                    {
                        res = false;
                    }
                    else
                    {
                        res = true;
                    }
                }
             }
            catch (Exception ex)
            {
                LogHelper.WriteLog(Tag, "MxPUTRefreshUserver Exception =" + ex.Message);
                res = false;
            }
            
            
            return res;
        }
        
        /// <summary>
        /// Sends one gamma value in a JSON object body. It returns true only on code 0, and a
        /// missing response throws and is caught as false.
        /// </summary>
        public bool MxPUTGammaUserver(ControllerUServer deviceInfo, float gammaValue)
        {
            bool res = false;
            try
            {
                if (deviceInfo != null)
                {
                    string baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.ip, deviceInfo.protocols.FirstOrDefault(r=>r.linkType=="http").port);
                    var requestUrl = baseUrl + "/unico/v1/ledscreen/gamma";
                    Dictionary<string, object> dic = new Dictionary<string, object>();
                    dic["gammaValue"] = gammaValue;
                    var body = JsonUtils.ToJson(dic);
                    HttpResult httpResult = HttpRequestAccesser.HttpRequestNew_Userver(requestUrl, body, "PUT", timeout : 100000, token:deviceInfo.Token);
                    if (httpResult.code != 0)
                    {
                        res = false;
                    }
                    else
                    {
                        res = true;
                    }
                }
             }
            catch (Exception ex)
            {
                LogHelper.WriteLog(Tag, "MxPUTGammaUserver Exception =" + ex.Message);
                res = false;
            }
            
            
            return res;
        }
        

        /// <summary>
        /// Unwraps a payload object that has exactly one property and returns that property's value
        /// as a string.
        /// </summary>
        public string GetJsonObjVal(string val)
        {
            // Newtonsoft leaves nested arrays and objects as JSON tokens, so ToString below
            // returns their JSON text, which is how GetControllerList gets an array it can parse
            // again.
            var dic = JsonUtils.ToObject<Dictionary<string, Object>>(val);
            if (dic == null || dic.Count == 0)
            {
                return null;
            }
            // For example {"a":[1,2]} gives the text of [1,2]. With two or more keys
            // SingleOrDefault throws InvalidOperationException, and a null value throws on
            // ToString; the calling methods catch both.
            return dic.SingleOrDefault().Value.ToString();
        }
    }
}
