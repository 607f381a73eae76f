/*
 * Fronts the UServerAPI singleton for controller units that are reached through a controller
 * server. GetControllerList fetches the unit list and caches it in ControllerUServers. The
 * ip-based methods then pick the cached entry whose ip equals the given string, forward it with
 * their arguments, and return the API's result unchanged. GetControllerList must run first: while
 * the list is null, FirstOrDefault throws ArgumentNullException, and an ip that is not in the list
 * passes null to the API. SetFrame and DynamicBoosterUserver take their ip from the first selected
 * equipment instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Common.Log;
using Singleton;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using SI.ControllerMode.XxController;
using SI.ControllerMode.XxController.UServer;
using SI.ControllerNetworkLayer.UServer;
using LangStrResource;

namespace SI.ControllerNetworkLayer
{
    public class UServerService : AbstractService<UServerService>
    {
        /// <summary>
        /// Only GetControllerList assigns this list, so ip lookups see the units as of the last
        /// refresh.
        /// </summary>
        public List<ControllerUServer> ControllerUServers { get; set; }

        /// <summary>
        /// 获得控制器列表
        /// </summary>
        /// <returns></returns>
        public List<ControllerUServer> GetControllerList()
        {
            ControllerUServers = NormalSingleton<UServerAPI>.Instance.GetControllerList(); ;
            return ControllerUServers;
        }

        /// <summary>
        /// 获取控制器信息
        /// </summary>
        /// <param name="device"></param>
        /// <returns></returns>
        public XxControllerInfo GetControllerCards(ControllerUServer device)
        {
            XxControllerInfo info = new XxControllerInfo();
            ControllerDetailInfo hwInfo = NormalSingleton<UServerAPI>.Instance.GetDetail(device);
            // Without detail, null is returned before any card query, so callers must check for
            // it.
            if (hwInfo == null)
            {

                return  null;
            }
            // The detail's address and name are overwritten from the list entry, so they match the
            // ip used for later lookups.
            hwInfo.IpAddress = device.ip;
            hwInfo.Name = device.modelName;
            info.ControllerInfo = hwInfo;
            // The connection mode, a fresh LockState and IsUserver = true are set here for every
            // info built, not read from the device.
            info.ConnectionMode =  EquipmentConnectionMode._100M;
            info.LockState = new LockState();
            info.IsUserver = true;
            info.IpAddressData = new IpAddressData() { Address = device.ip };
            NormalSingleton<UServerAPI>.Instance.GetCards(device,info);
            return info;
        }

        #region 控制箱固件更新

        /// <summary>
        /// 控制箱升级接收卡的固件程序Bin文件
        /// </summary>
        /// <param name="idList"></param>
        /// <param name="bin"></param>
        /// <returns></returns>
        public bool MxPutBinAsyncUServer(string ip, List<ulong> idList, string bin, bool isRefreshCard = true)
        {
            bool res = false;
            // Run executes the upload on its own background thread and WaitAll blocks until it
            // ends. If the call throws, Run logs it and WaitAll rethrows it inside an
            // AggregateException, so res is not returned.
            Task.WaitAll(Run(() =>
                {
                    res = NormalSingleton<UServerAPI>.Instance.MxPutBinAsyncUServer(ControllerUServers.FirstOrDefault(r => r.ip.Equals(ip)), idList, bin, isRefreshCard);
                })
                );


            return res;
        }

        #endregion


        #region 自动化收发数据

        /// <summary>
        /// V1自动化
        /// </summary>
        /// <param name="requestV1"></param>
        /// <param name="clientTimeout"></param>
        /// <returns></returns>
        public string GetData(string ip, SelfTestReadUServer requestV1, int? clientTimeout = null)
        {
            return NormalSingleton<UServerAPI>.Instance.GetDataUserver(ControllerUServers.FirstOrDefault(r => r.ip.Equals(ip)), requestV1);
        }

        public bool WriteData(string ip, SelfTestWriteUServer requestV1, int? clientTimeout = null)
        {
            return NormalSingleton<UServerAPI>.Instance.WriteDataUserver(ControllerUServers.FirstOrDefault(r => r.ip.Equals(ip)), requestV1, 30000);
        }
        #endregion

        #region 控制（输出卡）

        public bool PutSolid(string ip, List<ulong> idList)
        {
            return NormalSingleton<UServerAPI>.Instance.MxPutSolidUServer(ControllerUServers.FirstOrDefault(r => r.ip.Equals(ip)), idList);
        }

        public bool PutReboot(string ip, List<ulong> idList)
        {
            return NormalSingleton<UServerAPI>.Instance.MxPutRestartUServer(ControllerUServers.FirstOrDefault(r => r.ip.Equals(ip)), idList);
        }

        public bool PutReceiverCardUpdate(string ip, List<ulong> idList, ushort moduleID, byte[] fileBytes)
        {
            return NormalSingleton<UServerAPI>.Instance.PutReceiverCardUpdateUserver(ControllerUServers.FirstOrDefault(r => r.ip.Equals(ip)), idList, moduleID, fileBytes);
        }
        #endregion

        public bool MxPostCabinetStateOp(string ip)
        {
            return NormalSingleton<UServerAPI>.Instance.MxPUTRefreshUserver(ControllerUServers.FirstOrDefault(r => r.ip.Equals(ip)));
        }

        public bool SetFrame(float value)
        {
            // With nothing selected, the method returns false before the API call and before
            // indexing the empty list below.
            if (NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList.Count == 0)
            {
                return false;
            }
            // Only the first selected equipment counts. Its IpAddress must equal a cached ip, or
            // null is passed on.
            return NormalSingleton<UServerAPI>.Instance.MxPUTSetFrame(ControllerUServers.FirstOrDefault(r => r.ip.Equals(NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList[0].IpAddress)),value);
        }

        public bool DynamicBoosterUserver(bool enable,int val)
        {
            if (NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList.Count == 0)
            {
                return false;
            }
            return NormalSingleton<UServerAPI>.Instance.DynamicBoosterUserver(ControllerUServers.FirstOrDefault(r => r.ip.Equals(NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentList[0].IpAddress)), enable,val);
        }

        /// <summary>
        /// Starts action on a new background thread and exposes its completion as a Task. Because
        /// IsBackground is true, the thread does not keep the process alive on exit.
        /// </summary>
        public static Task Run(Action action)
        {
            var tcs = new TaskCompletionSource<Object>();
            new Thread(() =>
            {
                try
                {
                    action();
                    // SetResult runs only after action returns, so waiting on the task waits for
                    // the whole action.
                    tcs.SetResult(null);
                }
                catch (Exception ex)
                {
                    // The exception is logged and then stored on the task rather than thrown on
                    // the worker thread, so callers see it when they wait.
                    LogHelper.WriteLog("UServerService.Run", ex);

                    tcs.SetException(ex);
                }
            }) { IsBackground = true }.Start();
            return tcs.Task;
        }
    }
}
