/*
 * Reads hardware details, protocol version, output cards and IP settings from a controller's REST
 * API, and reads, takes or releases its hardware lock. Each call builds the base URL from the
 * device's IP, API port and HTTPS flag, then sends a JSON request through HttpRequestAccesser. A
 * nonzero result code counts as failure; otherwise the data field is deserialized into the model
 * type. Failures are logged and turned into null or false rather than thrown. When XCenter is
 * selected, the version check passes at once and lock calls are handed to the XCenter service.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Deserializers;
using Common.Log;
using SI.ControllerMode.XxController;
using Singleton;
using HttpClient;
using Nova.SampleFrameWork.Utilities;
using SI.ControllerMode.Equipment;
using System.Text.RegularExpressions;

namespace SI.ControllerNetworkLayer
{
    /// <summary>
    /// Holds no state apart from Tag, which names the class in SetHwLock's device-lookup log; the
    /// other log entries use per-method captions.
    /// </summary>
    public class XxControllerHwController : AbstractService<XxControllerHwController>
    {
        private static string Tag = "XxControllerHwController";

        /// <summary>
        /// Takes the device record directly rather than looking it up by IP. Returns null for a
        /// null record, a null or nonzero-code reply, or an exception; otherwise returns the
        /// deserialized data of /api/v1/device/hw.
        /// </summary>
        public ControllerDetailInfo GetHw(XxDeviceInfo deviceInfo)
        {
            try
            {
                if (null == deviceInfo)
                {
                    return null;
                }

                string url = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);

                // Read calls use a 1500 ms timeout and send an empty body with the GET.
                var httpResult = HttpRequestAccesser.HttpRequestNew(url + "/api/v1/device/hw", "",
                    "GET", "application/json", null, 1500, "");
                if (null == httpResult)
                {
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "XxControllerHwController.GetHw",
                        Content = string.Format("{0}", null == httpResult),
                        ErrLevel = ErrLevel.Error
                    });
                    return null;
                }

                // Only code 0 counts as success, and the code itself is the whole log message.
                if (httpResult.code != 0)
                {
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "XxControllerHwController.GetHw",
                        Content = string.Format("{0}", httpResult.code),
                        ErrLevel = ErrLevel.Error
                    });
                    return null;
                }
                // The data field is turned back into JSON text by ToString and parsed again into
                // the model type.
                var val = JsonUtils.ToObject <ControllerDetailInfo> (httpResult?.data?.ToString());
                return val;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "XxControllerHwController.GetHw",
                    Content = "获取设备信息异常" + ex.Message + "\n" + ex.StackTrace,
                    ErrLevel = ErrLevel.Exception
                });
                return null;
            }
        }


        /// <summary>
        /// Returns true when the device reports protocol version 1.1 or higher, and false
        /// otherwise.
        /// </summary>
        public bool GetHwVersion(XxDeviceInfo deviceInfo)
        {
            try
            {
                if (NormalSingleton<SelectedEquipmentManager>.Instance.IsXCenter)
                    return true;
                string url = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);

                var httpResult = HttpRequestAccesser.HttpRequestNew(url + "/api/protocol/version", "",
                    "GET", "application/json", null, 1500, "");
                if (httpResult.code != 0)
                {
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "XxControllerHwController.GetHwVersion",
                        Content = string.Format("{0}", httpResult.code),
                        ErrLevel = ErrLevel.Error
                    });
                    return false;
                }

                Regex regex = new Regex(@"V\d+.\d+");
                // Takes the first match in the reply data of V, digits, any single character and
                // digits; no match gives an empty value and false.
                Match match = Regex.Match(httpResult.data.ToString(), @"V\d+.\d+");
                string vers = match.Value;
                if (string.IsNullOrWhiteSpace(vers))
                {
                    return false;
                }
                double version = 1.0;
                // Drops the leading V before parsing. V1.2 gives 1.2, which passes; V1.0 gives 1.0
                // and returns false, as does text that does not parse.
                if (double.TryParse(vers.Substring(1), out version)&&version>=1.1)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "XxControllerHwController.GetHwVersion",
                    Content = "获取设备信息异常" + ex.Message + "\n" + ex.StackTrace,
                    ErrLevel = ErrLevel.Exception
                });
                return false;
            }
        }

        /// <summary>
        /// Lists the output cards reported by /api/v1/device/outputcard/info; a nonzero code or an
        /// exception gives null.
        /// </summary>
        public List<ChildCardInfo> GetHwCards(XxDeviceInfo deviceInfo)
        {
            try
            {
                string url = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);

                var httpResult = HttpRequestAccesser.HttpRequestNew(url + "/api/v1/device/outputcard/info", "",
                    "GET", "application/json", null, 1500, "");
                if (httpResult.code != 0)
                {
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "XxControllerHwController.GetHwCards",
                        Content = string.Format("{0}", httpResult.code),
                        ErrLevel = ErrLevel.Error
                    });
                    return null;
                }

                return JsonUtils.ToObject<List<ChildCardInfo>>(httpResult.data.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "XxControllerHwController.GetHwCards",
                    Content = "获取设备信息异常" + ex.Message + "\n" + ex.StackTrace,
                    ErrLevel = ErrLevel.Exception
                });
                return null;
            }
        }

        /// <summary>
        /// Under XCenter the call goes to the XCenter service. Otherwise the mode picks the request
        /// method: GET reads the lock, PUT takes it and DELETE gives it up. The 5000 ms timeout is
        /// longer than the 1500 ms used by the read calls.
        /// </summary>
        public LockState SetHwLock(string ip, HwlockMode hwlockMode, string json = "")
        {
            try
            {
                if (NormalSingleton<SelectedEquipmentManager>.Instance.IsXCenter)
                {
                    return NormalSingleton<XCenter.XCenterService>.Instance.SetHwLock(ip, hwlockMode, json);
                }
                // Outside XCenter the device must be registered with the device-info service; an
                // unknown IP is logged and returns null before any request is sent.
                var deviceInfo = NormalSingleton<XxDeviceInfoManagerService>.Instance.GetDeviceInfo(ip);
                if (deviceInfo == null)
                {
                    LogHelper.WriteLog(Tag, "GetHwLock failed ip=" + ip + " not exist", ErrLevel.Error);
                    return null;
                }

                var baseUrl = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);
                // A GET carries no body; any other mode sends the caller's JSON, or an empty
                // object {} when none is given.
                var body = hwlockMode == HwlockMode.HwGetLock ? "" : string.IsNullOrEmpty(json) ? "{}" : json;

                // Every mode uses the same /api/v1/device/hw/lock endpoint; only the method and
                // body differ.
                var httpResult = HttpRequestAccesser.HttpRequestNew(baseUrl + "/api/v1/device/hw/lock", body,
                    hwlockMode == HwlockMode.HwGetLock ? "GET" : hwlockMode == HwlockMode.HwLock ? "PUT" : "DELETE", "application/json", null, 5000, "");
                // A missing reply is treated the same as a nonzero code: it is logged with the
                // mode and IP, then null is returned.
                if (null == httpResult || httpResult.code != 0)
                {
                    string json2 = httpResult == null ? "httpResult=null" : string.Format("{0}", httpResult.code);
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "XxControllerHwController.SetHwLock",
                        Content = string.Format("mode={0}, ip={1}, {2}", hwlockMode, ip, json2),
                        ErrLevel = ErrLevel.Error
                    });
                    return null;
                }
                // When the reply has data, the controller's lock state is returned as sent.
                // Without data, the state is inferred from the mode: a successful HwLock is
                // reported as Locked = 1 and HwUnLock as Locked = 0, while any other mode,
                // including a read, gives null.
                if (null != httpResult.data)
                {
                    return JsonUtils.ToObject<LockState>(httpResult.data.ToString());
                }
                else
                {
                    if (hwlockMode == HwlockMode.HwLock)
                    {
                        return new LockState() { Locked = 1 };
                    }
                    if (hwlockMode == HwlockMode.HwUnLock)
                        return new LockState() { Locked = 0 };
                    return null;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "XxControllerHwController.SetHwLock",
                    Content = "获取设备信息异常" + ex.Message + "\n" + ex.StackTrace,
                    ErrLevel = ErrLevel.Exception
                });
                return null;
            }
        }

        /// <summary>
        /// Looks up the device by IP first, unlike GetHw, which takes the record. Returns the
        /// deserialized /api/v1/device/hw/ipaddress data, or null when the device is unknown, the
        /// code is nonzero or an exception occurs.
        /// </summary>
        public IpAddressData GetHwIpAddress(string ip)
        {
            try
            {
                var deviceInfo = NormalSingleton<XxDeviceInfoManagerService>.Instance.GetDeviceInfo(ip);
                if (deviceInfo == null)
                {
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "XxControllerHwController.GetHwIpAddress",
                        Content = "GetHwIpAddress failed ip=" + ip + " not exist",
                        ErrLevel = ErrLevel.Error
                    });
                    return null;
                }
                var url = CoreHelper.RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);

                var httpResult = HttpRequestAccesser.HttpRequestNew(url + "/api/v1/device/hw/ipaddress", "",
                    "GET", "application/json", null, 1500, "");
                if (httpResult.code != 0)
                {
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "XxControllerHwController.GetHwIpAddress",
                        Content = string.Format("{0}", httpResult.code),
                        ErrLevel = ErrLevel.Error
                    });
                    return null;
                }

                return JsonUtils.ToObject<IpAddressData>(httpResult.data.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "XxControllerHwController.GetHwIpAddress",
                    Content = "获取设备信息异常" + ex.Message + "\n" + ex.StackTrace,
                    ErrLevel = ErrLevel.Exception
                });
                return null;
            }
        }
    }
}
