/*
 * Pushes an upgrade package to the receiver cards behind a cabinet controller and reports the
 * result as a bool plus a failure reason. When the selected equipment is a UServer or an XCenter,
 * the call is handed to that service unchanged. Otherwise it checks, in order, the device record,
 * the controller record, the card id list and the lock owner, then pings the device. After that it
 * sends one long HTTP PUT on a worker task while a second task keeps pinging. The first of the two
 * to finish decides the outcome.
 */
using CoreHelper;
using Common.Log;
using Common.Params;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SI.ControllerMode.XxController;
using RestSharp;
using System.Threading;
using System.Threading.Tasks;
using SI.ControllerMode;
using System.Net;
using SI.ControllerMode.NetWork;
using SI.ControllerNetworkLayer.XCenter;
using SI.ControllerMode.Equipment;


namespace SI.ControllerNetworkLayer
{
    public partial class XxControllerCabinetController : Singleton.AbstractService
    <
        XxControllerCabinetController
    >
    {
        #region PutReceiverCardUpdate
        /// <summary>
        /// 接收卡升级
        /// </summary>
        /// <param name="ip">设备IP</param>
        /// <param name="idList">接收卡序号 0表示广播</param>
        /// <param name="moduleID">升级目标类型,0接收卡单片机,1扫描板单片机,2接收卡FPGA</param>
        /// <param name="fileBytes">升级包数据</param>
        /// <param name="updateFail">升级失败信息(未升级、升级中、升级失败或升级成功)</param>
        /// <returns></returns>
        public bool PutReceiverCardUpdate(string ip, List<ulong> idList, ushort moduleID, byte[] fileBytes, out UpdateFailEnum updateFail)
        {
            // Only the reachability, transport and non-OK HTTP paths change this, and they all set
            // NetworkDisconnected. The delegated calls, validation failures, a body the device
            // rejects and a success all return with NotStart.
            updateFail = UpdateFailEnum.NotStart;
            try
            {
                // IsUServer is tested first, so if both flags were set, the UServer service would
                // handle the call.
                if (SelectedEquipmentManager.Instance.IsUServer)
                {
                    return Singleton.NormalSingleton<UServerService>.Instance.PutReceiverCardUpdate(ip, idList, moduleID, fileBytes);
                }
                else if (SelectedEquipmentManager.Instance.IsXCenter)
                {
                    return Singleton.NormalSingleton<XCenterService>.Instance.PutReceiverCardUpdate(ip, idList, moduleID, fileBytes);
                }
                // The device record provides the address, API port and HTTPS flag used below. The
                // ping and the request go to deviceInfo.Ip, not to the ip argument.
                XxDeviceInfo deviceInfo = Singleton.NormalSingleton<XxDeviceInfoManagerService>.Instance.GetDeviceInfo(ip);
                if (deviceInfo == null)
                {
                    LogHelper.WriteLog(new MsgInfo() { Content = "PutCabinetRvUpdate failed ip=" + ip + " not esixt" });
                    return false;
                }
                // The controller record is needed for its lock state further down.
                SI.ControllerMode.XxController.XxControllerInfo controllerInfo = Singleton.NormalSingleton<SI.ControllerMode.EquipmentManagerService>.Instance.GetControllerInfo(ip);
                if (controllerInfo == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Content = string.Format("PutCabinetRvUpdate failed ip={0} ModelId={1} XxControllerInfo not esixt", ip, deviceInfo.ModelId)
                    });
                    return false;
                };

                // The card ids are validated against this controller before any network traffic. A
                // failed check is logged and returns false.
                bool ret = Singleton.NormalSingleton<XxControllerInfoManagerService>.Instance.Check(ip, idList);
                if (ret == false)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Content = string.Format("PutCabinetRvUpdate failed idList={0} ModelId={1} check failed", idList.ToString(), deviceInfo.ModelId)
                    });
                    return false;
                };
                if (controllerInfo.LockState.Locked == 1)
                {
                    if (!string.IsNullOrEmpty(controllerInfo.LockState.Ip))
                    {
                        if (!NetWorkOperUtils.GetLocalIpV4List().Contains(controllerInfo.LockState.Ip))
                        {
                            LogHelper.WriteLog(new MsgInfo()
                            {
                                Content = string.Format("PutReceiverCardUpdate failed ip={0} ModelId={1} locked", ip, deviceInfo.ModelId)
                            });
                            return false;
                        }
                    }
                }
                // 检测目标IP是否可达（ping）
                bool pingSuccess = false;
                // A single ping with a 2 second timeout acts as a quick reachability gate. If Ping
                // throws, the target is treated as unreachable, not passed to the outer catch.
                try
                {
                    using (var pingSender = new System.Net.NetworkInformation.Ping())
                    {
                        var reply = pingSender.Send(deviceInfo.Ip, 2000);
                        pingSuccess = (reply != null && reply.Status == System.Net.NetworkInformation.IPStatus.Success);
                    }
                }
                catch (Exception pingEx)
                {
                    LogHelper.WriteLog(new MsgInfo() { Content = "PutReceiverCardUpdate Ping failed: " + pingEx.Message, ErrLevel = ErrLevel.Error });
                    pingSuccess = false;
                }
                if (!pingSuccess)
                {
                    LogHelper.WriteLog(new MsgInfo() { Content = "PutReceiverCardUpdate Target IP " + deviceInfo.Ip + " is not reachable", ErrLevel = ErrLevel.Error });
                    updateFail = UpdateFailEnum.NetworkDisconnected;
                    return false;
                }
                // The base URL is built from the device's own IP, API port and HTTPS flag.
                string urlBase = RestHelper.GetBaseUrl(deviceInfo.Ip, deviceInfo.ApiPort, deviceInfo.Https);
                RestClient client = new RestClient(urlBase);
                // 设置超时时间为600秒 (600000ms)，升级操作需要更长时间
                client.Timeout = 600000;
                // PUT carries the ids and module type as query values filled in through URL
                // segments.
                RestRequest requestPost = new RestRequest("/api/v1/device/cabinet/rvupdate?id={id}&moduleID={moduleID}&token={token}", Method.PUT);
                // The ids are joined with commas, so [3, 5, 7] becomes "3,5,7" and an empty list
                // gives an empty id value.
                string id = string.Join(",", idList);
                requestPost.AddUrlSegment("id", id);
                requestPost.AddUrlSegment("moduleID", moduleID);
                // The whole package goes out as the raw request body in one piece, with no
                // chunking.
                requestPost.AddParameter("multipart/form-data", fileBytes, ParameterType.RequestBody);
                dynamic responsePost = null;

                // 创建网络断开监控任务
                object networkDisconnectedLock = new object();
                // The monitor task writes this flag and the calling thread reads it, so both sides
                // take networkDisconnectedLock.
                bool networkDisconnected = false;
                // Cancelling this source has two uses. The monitor cancels it when it finds a
                // drop, and the caller cancels it to stop the monitor once waiting ends.
                CancellationTokenSource networkMonitorCts = new CancellationTokenSource();

                // The monitor pings with a 1 second timeout, then waits up to 2 seconds, so a
                // dropped link is noticed within about 3 seconds. A failed reply and an exception
                // are handled the same way: set the flag, cancel, exit. The loop ends only through
                // those paths or through cancellation.
                var networkCheckTask = Task.Factory.StartNew(() =>
                {
                    while (!networkMonitorCts.Token.IsCancellationRequested)
                    {
                        try
                        {
                            using (var pingSender = new System.Net.NetworkInformation.Ping())
                            {
                                var reply = pingSender.Send(deviceInfo.Ip, 1000);
                                if (reply == null || reply.Status != System.Net.NetworkInformation.IPStatus.Success)
                                {
                                    lock (networkDisconnectedLock)
                                    {
                                        networkDisconnected = true;
                                    }
                                    LogHelper.WriteLog(new MsgInfo() { Content = "PutReceiverCardUpdate Network disconnected during request execution", ErrLevel = ErrLevel.Error });
                                    networkMonitorCts.Cancel();
                                    return;
                                }
                            }
                        }
                        catch (Exception networkEx)
                        {
                            lock (networkDisconnectedLock)
                            {
                                networkDisconnected = true;
                            }
                            LogHelper.WriteLog(new MsgInfo() { Content = "PutReceiverCardUpdate Network check failed during request: " + networkEx.Message, ErrLevel = ErrLevel.Error });
                            networkMonitorCts.Cancel();
                            return;
                        }

                        // 等待2秒后再次检查（或者CancellationToken被取消时立即退出）
                        if (networkMonitorCts.Token.WaitHandle.WaitOne(2000))
                        {
                            // The wait handle is signalled only on cancellation, so a true result
                            // here means the caller has stopped waiting or a drop was already
                            // reported.
                            return; // 如果被取消，立即退出
                        }
                    }
                }, networkMonitorCts.Token);

                // 执行RestSharp请求
                var executeTask = Task.Factory.StartNew<dynamic>(() =>
                {
                    // The request runs on its own task so the caller can wait on it and on the
                    // monitor together.
                    try
                    {
                        return InvokeExecute(client, requestPost);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog(new MsgInfo() { Content = "PutReceiverCardUpdate Execute exception: " + ex.ToString(), ErrLevel = ErrLevel.Error });
                        // The exception is rethrown so that it is stored in the task. It comes
                        // back, wrapped, when executeTask.Result is read below.
                        throw;
                    }
                });

                // 等待任一任务完成
                Task.WaitAny(executeTask, networkCheckTask);
                // Nothing cancels the HTTP request itself. If the monitor finishes first,
                // executeTask keeps running in the background until InvokeExecute returns or the
                // 600 second client timeout passes.
                networkMonitorCts.Cancel(); // 请求完成或网络断开，立即取消监控任务

                // 检查网络是否断开
                bool networkWasDisconnected;
                // The flag is read after cancellation, so a drop seen before the monitor stopped
                // wins even if a response had also arrived.
                lock (networkDisconnectedLock)
                {
                    networkWasDisconnected = networkDisconnected;
                }
                if (networkWasDisconnected)
                {
                    LogHelper.WriteLog(new MsgInfo() { Content = "PutReceiverCardUpdate Network disconnected during request, returning failure immediately", ErrLevel = ErrLevel.Error });
                    updateFail = UpdateFailEnum.NetworkDisconnected;
                    return false;
                }

                try
                {
                    // When the flag is false, the monitor cannot have ended by itself, so the
                    // execute task has already completed and Result does not block. An exception
                    // thrown inside the task is raised here.
                    responsePost = executeTask.Result;
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(new MsgInfo() { Content = "PutReceiverCardUpdate Execute task exception: " + ex.ToString(), ErrLevel = ErrLevel.Error });
                    updateFail = UpdateFailEnum.NetworkDisconnected;
                    return false;
                }
                // && binds tighter than ||. This branch is taken for an Error or TimedOut status,
                // or for any status when the error is a SocketException or WebException. Each of
                // these counts as a lost connection.
                if (responsePost.ResponseStatus == ResponseStatus.Error || responsePost.ResponseStatus == ResponseStatus.TimedOut || responsePost.ErrorException != null && (responsePost.ErrorException is System.Net.Sockets.SocketException || responsePost.ErrorException is System.Net.WebException))
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Content = string.Format("PutReceiverCardUpdate Network error: ResponseStatus={0}, ErrorException={1}",
                            responsePost.ResponseStatus,
                            responsePost.ErrorException != null ? responsePost.ErrorException.ToString() : null),
                        ErrLevel = ErrLevel.Error
                    });
                    updateFail = UpdateFailEnum.NetworkDisconnected;
                    return false;
                }
                // A reachable device that answers with any status other than 200 is also reported
                // as NetworkDisconnected.
                if (responsePost.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Content = string.Format("PutReceiverCardUpdate ProcessResponse failed StatusCode={0}", responsePost.StatusCode),
                        ErrLevel = ErrLevel.Error
                    });
                    updateFail = UpdateFailEnum.NetworkDisconnected;
                    return false;
                }
                // With a 200 status, success still depends on the body. RestHelper.ProcessResponse
                // decides from the content whether the device accepted the upgrade.
                dynamic contentPost = responsePost.Content;
                LogHelper.WriteLog(new MsgInfo() { Content = string.Format("PutCabinetRvUpdate contentPost={0}", contentPost), ErrLevel = ErrLevel.Error });
                string msg;
                if (!RestHelper.ProcessResponse(contentPost, out msg))
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Content = string.Format("PutCabinetRvUpdate ProcessResponse failed ModelId={0} contentPost={1}", deviceInfo.ModelId, contentPost),
                        ErrLevel = ErrLevel.Error
                    });
                    // A rejection in the body returns false but leaves updateFail at NotStart.
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception thrown during the lookups, client setup or response reading ends
                // up here. It returns false without touching updateFail, which is still NotStart
                // at that point.
                LogHelper.WriteLog(new MsgInfo() { Content = "PutCabinetRvUpdate Exception=" + ex.ToString() });
                return false;
            }
        }
        #endregion
    }
}
