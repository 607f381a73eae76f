/*
 * Reads and writes device tool data on a controller given by its IP. GetV1 and GetCardV1 first
 * hand off to the UServer or XCenter service when that kind of equipment is selected. Otherwise,
 * and always for the two write methods, the device must be in XxDeviceInfoManagerService (filled
 * by the UDP scan) and have an entry in XxControllerInfoManagerService. A controller locked by a
 * non-local IP is refused. The request is then sent as JSON with PUT to the controller's REST API,
 * and CX controllers get an address offset on reads. Read failures give an empty string; write
 * failures give false.
 */
using Common.Log;
using CoreHelper;
using HttpClient;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using SI.ControllerMode.NetWork;
using SI.ControllerMode.XxController;
using SI.ControllerNetworkLayer.XCenter;
using Nova.SampleFrameWork.Utilities;
using Singleton;
using System;

namespace SI.ControllerNetworkLayer
{
    public class XxControllerSelfTestToolController : AbstractService<XxControllerSelfTestToolController>
    {
        /// <summary>
        /// Caption used in the log entries of the write methods; the read methods build their own
        /// caption text.
        /// </summary>
        private static string Tag = "XxControllerSelfTestToolController";

        /// <summary>
        /// Returns the controller's answer text, or an empty string when the device or controller
        /// info is missing, the controller is locked elsewhere, the HTTP code is non-zero, or
        /// anything throws. clientTimeout is read with .Value, so passing null explicitly throws
        /// inside the try and ends as an empty string.
        /// </summary>
        public string GetV1(string ip, SelfTestReadRequestV1 requestV1, int? clientTimeout = 150000)
        {
            try
            {
                // The UServer and XCenter branches skip the device table, lock and CX checks;
                // UServer is chosen when both flags are set.
                if (NormalSingleton<SelectedEquipmentManager>.Instance.IsUServer)
                {
                    // The UServer request carries the address converted to int and does not
                    // include Offset.
                    var usReqDto = new SelfTestReadUServer(
                        requestV1.OutputIndex,
                        requestV1.CardIndex,
                        (int)requestV1.Address,
                        requestV1.SubCardId,
                        requestV1.DataLen);

                    return NormalSingleton<UServerService>.Instance.GetData(ip, usReqDto);
                }
                else if (NormalSingleton<SelectedEquipmentManager>.Instance.IsXCenter)
                {
                    // For XCenter the same fields, Offset included, are repackaged into a card
                    // request and passed to that service.
                    return NormalSingleton<XCenterService>.Instance.ReadData(ip, new SelfTestReadRequestCard(
                        requestV1.OutputIndex,
                        requestV1.CardIndex,
                        requestV1.Address,
                        requestV1.DataLen,
                        requestV1.Offset,
                        requestV1.SubCardId));
                }
                else
                {
                    // Only devices announced through the UDP scan are in this table, so a
                    // controller that has not announced itself yet gives an empty result.
                    XxDeviceInfo deviceInfo = NormalSingleton<XxDeviceInfoManagerService>.Instance.GetDeviceInfo(ip);
                    if (deviceInfo == null)
                    {
                        LogHelper.WriteLog(new MsgInfo()
                        {
                            Caption = "XxControllerSelfTestToolController.GetV1",
                            Content = "GetV1 failed ip="+ ip + " not esixt"  + " requestV1=" + requestV1.ToString(),
                            ErrLevel = ErrLevel.Debug
                        });
                        return "";
                    }

                    XxControllerInfo xxControllerInfo = NormalSingleton<XxControllerInfoManagerService>.Instance.GetControllerInfo(ip);
                    if (xxControllerInfo == null)
                    {
                        LogHelper.WriteLog(new MsgInfo()
                        {
                            Caption = "XxControllerSelfTestToolController.GetV1",
                            Content = $"GetV1 failed ip={ip} ModelId={deviceInfo.ModelId} XxControllerInfo not esixt" + " requestV1=" + requestV1.ToString(),
                            ErrLevel = ErrLevel.Debug
                        });
                        return "";
                    }

                    if (xxControllerInfo.LockState.Locked == 1)
                    {
                        if (!string.IsNullOrEmpty(xxControllerInfo.LockState.Ip))
                        {
                            if (!NetWorkOperUtils.GetLocalIpV4List().Contains(xxControllerInfo.LockState.Ip))
                            {
                                LogHelper.WriteLog(new MsgInfo()
                                {
                                    Caption = "XxControllerSelfTestToolController.GetV1",
                                    Content = $"GetV1 failed ModelId={deviceInfo.ModelId} ip={ip} locked" + " requestV1=" + requestV1.ToString(),
                                    ErrLevel = ErrLevel.Debug
                                });
                                return "";
                            }
                        }
                    }

                    // For CX controllers the parsed value is 2147483648 (0x80000000), which is
                    // added to the address before serializing; an address of 0x100 is sent as
                    // 0x80000100.
                    if (xxControllerInfo.ConnectionMode == EquipmentConnectionMode.CX)
                    {
                        uint newOne = uint.Parse(Convert.ToString(0x80000000, 10));
                        requestV1.Address = requestV1.Address + newOne;
                    }

                    // The base URL is built from the IP, API port and HTTPS flag that the device
                    // announced.
                    string baseAddress = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);
                    string jsonData = Nova.SampleFrameWork.Utilities.JsonUtils.ToJson(requestV1);
                    string apiUrl = $"{baseAddress}/api/v1/device/tool/read/rvcard/data";
                    // The body is the JSON of requestV1, sent with PUT to the read endpoint; a
                    // code of 0 means success, and data then holds the answer.
                    HttpResult httpResult = HttpClient.HttpRequestAccesser.HttpRequestNew(apiUrl, jsonData, "PUT", "application/json", null, clientTimeout.Value, "");
                    // A non-zero code is logged and gives an empty string.
                    if (httpResult.code != 0)
                    {
                        LogHelper.WriteLog(new MsgInfo()
                        {
                            Caption = "XxControllerSelfTestToolController.GetV1",
                            Content = $"GetV1 failed httpResult.code-{httpResult?.code}",
                            ErrLevel = ErrLevel.Debug
                        });
                        return "";
                    }
                    return httpResult.data.ToString();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged at debug level together with the request text, and the
                // caller gets an empty string.
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "XxControllerSelfTestToolController.GetV1",
                    Content = "GetV1 Exception="+ex.ToString()+" requestV1="+requestV1.ToString(),
                    ErrLevel = ErrLevel.Debug
                });
                return "";
            }
           
        }

        /// <summary>
        /// Unlike GetV1, there is no UServer or XCenter routing and no CX address offset. The
        /// device must be in both tables and not locked by a foreign IP, and the method returns
        /// true only when the PUT to the write endpoint returns code 0.
        /// </summary>
        public bool WriteV1(string ip, SelfTestWriteRequestV1 requestV1, int clientTimeout = 30000)
        {
            try
            {
                XxDeviceInfo deviceInfo = NormalSingleton<XxDeviceInfoManagerService>.Instance.GetDeviceInfo(ip);
                if (deviceInfo == null)
                {
                    LogHelper.WriteLog(Tag, "WriteV1 failed ip=" + ip + " not esixt" + " requestV1=" + requestV1.ToString(),
                        ErrLevel.Debug
                        );
                    return false;
                }

                XxControllerInfo xxControllerInfo = NormalSingleton<XxControllerInfoManagerService>.Instance.GetControllerInfo(ip);
                if (xxControllerInfo == null)
                {
                    LogHelper.WriteLog(Tag, $"WriteV1 failed ip={ip} ModelId={deviceInfo.ModelId} XxControllerInfo not esixt" + " requestV1=" + requestV1.ToString(),
                        ErrLevel.Debug
                        );
                    return false;
                }

                // Same lock rule as the reads: only a lock naming a non-local IP refuses the
                // write.
                if (xxControllerInfo.LockState.Locked == 1)
                {
                    string lockIP = xxControllerInfo.LockState.Ip;
                    if (!string.IsNullOrEmpty(lockIP))
                    {
                        if (!NetWorkOperUtils.GetLocalIpV4List().Contains(lockIP))
                        {
                            LogHelper.WriteLog(Tag, $"WriteV1 failed ip={ip} ModelId={deviceInfo.ModelId} locked" + " requestV1=" + requestV1.ToString(),
                                ErrLevel.Debug
                                );
                            return false;
                        }
                    }
                }

                string baseAddress = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);
                string jsonData = Nova.SampleFrameWork.Utilities.JsonUtils.ToJson(requestV1);
                string apiUrl = $"{baseAddress}/api/v1/device/tool/write/rvcard/data";
                HttpResult httpResult = HttpClient.HttpRequestAccesser.HttpRequestNew(apiUrl, jsonData, "PUT", "application/json", null, clientTimeout, "");
                // A non-zero result code returns false without a log entry, unlike the refusals
                // above.
                if (httpResult.code != 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the request text and give false.
                LogHelper.WriteLog(Tag, "WriteV1 Exception=" + ex.ToString() + " requestV1=" + requestV1.ToString(),
                   ErrLevel.Debug
                   );
                return false;
            }
            
        }

        /// <summary>
        /// Only the XCenter selection is routed to its service; with UServer selected, the direct
        /// HTTP path is still taken. The other checks match GetV1, including the CX offset, and the
        /// HTTP timeout passed is fixed at 100000.
        /// </summary>
        public string GetCardV1(string ip, SelfTestReadRequestCard requestV1, int? clientTimeout = null)
        {
            try
            {
                if (NormalSingleton<SelectedEquipmentManager>.Instance.IsXCenter)
                {
                    return NormalSingleton<XCenterService>.Instance.ReadData(ip, requestV1);
                }
                XxDeviceInfo deviceInfo = NormalSingleton<XxDeviceInfoManagerService>.Instance.GetDeviceInfo(ip);
                if (deviceInfo == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "XxControllerSelfTestToolController.GetCardV1",
                        Content = "GetV1 failed ip=" + ip + " not esixt" + " requestV1=" + requestV1.ToString(),
                        ErrLevel = ErrLevel.Debug
                    });
                    return "";
                }

                XxControllerInfo xxControllerInfo = NormalSingleton<XxControllerInfoManagerService>.Instance.GetControllerInfo(ip);
                if (xxControllerInfo == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "XxControllerSelfTestToolController.GetCardV1",
                        Content = $"GetV1 failed ip={ip} ModelId={deviceInfo.ModelId} XxControllerInfo not esixt" + " requestV1=" + requestV1.ToString(),
                        ErrLevel = ErrLevel.Debug
                    });
                    return "";
                }

                if (xxControllerInfo.LockState.Locked == 1)
                {
                    if (!string.IsNullOrEmpty(xxControllerInfo.LockState.Ip))
                    {
                        if (!NetWorkOperUtils.GetLocalIpV4List().Contains(xxControllerInfo.LockState.Ip))
                        {
                            LogHelper.WriteLog(new MsgInfo()
                            {
                                Caption = "XxControllerSelfTestToolController.GetCardV1",
                                Content = $"GetV1 failed ModelId={deviceInfo.ModelId} ip={ip} locked" + " requestV1=" + requestV1.ToString(),
                                ErrLevel = ErrLevel.Debug
                            });
                            return "";
                        }
                    }
                }

                // Same CX offset as GetV1: 0x80000000 is added to the request address before
                // serializing.
                if (xxControllerInfo.ConnectionMode == EquipmentConnectionMode.CX)
                {
                    uint newOne = uint.Parse(Convert.ToString(0x80000000, 10));
                    requestV1.Address = requestV1.Address + newOne;
                }

                string baseAddress = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);
                string jsonData = Nova.SampleFrameWork.Utilities.JsonUtils.ToJson(requestV1);
                // Uses the same read endpoint as GetV1; only the body type differs.
                string apiUrl = $"{baseAddress}/api/v1/device/tool/read/rvcard/data";
                HttpResult httpResult = HttpClient.HttpRequestAccesser.HttpRequestNew(apiUrl, jsonData, "PUT", "application/json", null, 100000, "");
                if (httpResult.code != 0)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "XxControllerSelfTestToolController.GetCardV1",
                        Content = $"httpResult.code-{httpResult?.code}",
                        ErrLevel = ErrLevel.Debug
                    });
                    return "";
                }
                return httpResult.data.ToString();
            }
            catch (Exception ex)
            {
                // Exceptions here are logged at ErrLevel.None with message and stack trace, not at
                // debug level.
                MsgInfo msgInfo = new MsgInfo();
                msgInfo.Caption = "XxControllerSelfTestToolController.GetCardV1";
                msgInfo.Content = ex.Message + "\n" + ex.StackTrace + "-requestV1=" + requestV1.ToString();
                msgInfo.ErrLevel = ErrLevel.None;
                LogHelper.WriteLog(msgInfo);
                return "";
            }
            
        }

        /// <summary>
        /// Card-request form of WriteV1 with the same checks, endpoint and result rule: true only
        /// for code 0. Its log texts reuse the WriteV1 wording.
        /// </summary>
        public bool WriteCardV1(string ip, SelfTestWriteRequestCard request, int clientTimeout = 30000)
        {
            try
            {
                XxDeviceInfo deviceInfo = NormalSingleton<XxDeviceInfoManagerService>.Instance.GetDeviceInfo(ip);
                if (deviceInfo == null)
                {
                    LogHelper.WriteLog(Tag, "WriteV1 failed ip=" + ip + " not esixt" + " requestV1=" + request.ToString(),
                        ErrLevel.Debug
                        );
                    return false;
                }

                XxControllerInfo xxControllerInfo = NormalSingleton<XxControllerInfoManagerService>.Instance.GetControllerInfo(ip);
                if (xxControllerInfo == null)
                {
                    LogHelper.WriteLog(Tag, $"WriteV1 failed ip={ip} ModelId={deviceInfo.ModelId} XxControllerInfo not esixt" + " request=" + request.ToString(),
                        ErrLevel.Debug
                        );
                    return false;
                }

                // Same lock rule: only a lock naming an IP that is not local refuses the write.
                if (xxControllerInfo.LockState.Locked == 1)
                {
                    string lockIP = xxControllerInfo.LockState.Ip;
                    if (!string.IsNullOrEmpty(lockIP))
                    {
                        if (!NetWorkOperUtils.GetLocalIpV4List().Contains(lockIP))
                        {
                            LogHelper.WriteLog(Tag, $"WriteV1 failed ip={ip} ModelId={deviceInfo.ModelId} locked" + " request=" + request.ToString(),
                                ErrLevel.Debug
                                );
                            return false;
                        }
                    }
                }

                string baseAddress = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);
                string jsonData = Nova.SampleFrameWork.Utilities.JsonUtils.ToJson(request);
                string apiUrl = $"{baseAddress}/api/v1/device/tool/write/rvcard/data";
                HttpResult httpResult = HttpClient.HttpRequestAccesser.HttpRequestNew(apiUrl, jsonData, "PUT", "application/json", null, clientTimeout, "");
                if (httpResult.code != 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(Tag, "WriteV1 Exception=" + ex.ToString() + " request=" + request.ToString(),
                    ErrLevel.Debug
                    );
                return false;
            }

        }
    }
}
