/*
 * Routes parameter writes, bulk binary writes and readbacks for controllers that carry plug-in
 * receiving cards, returning a PackageResult or PackageReadResult instead of throwing for bad
 * input. The public entry points first check the package type and payload, then pick a route from
 * the shared SelectedEquipmentManager singleton, which is read fresh on each call. Remote
 * equipment goes through the XCenter or UServer accessors, the XCenter mode goes through the
 * XCenter accessor, and everything else is handled locally. Local writes use the private Send or
 * the cabinet bin upload in SendBinData, and local reads use Read. Send and Read then apply the
 * package's SleepTime, Timeout polling and AfterTimeout in that order.
 */
using Newtonsoft.Json;
using Nova.SampleFrameWork.Common;
using ProtocalLibComomon;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using SI.ControllerMode.XxController;
using SI.ControllerNetworkLayer;
using SI.ControllerNetworkLayer.XCenter;
using Singleton;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Common.Log;
using ThirdGenProtocolLib.Common;

namespace ThirdGenProtocolLib
{
    /// <summary>
    /// 多上位机卡口通讯
    /// </summary>
    public class DataAccessorMutiCard : AbstractService<DataAccessorMutiCard>, IDataAccessor
    {
        /// <summary>
        /// 设备的连接模式
        /// </summary>
        public EquipmentConnectionMode EquipmentMode
        {
            // The mode is read from the shared selection on each access, so the switch in Send and
            // Read follows whatever connection mode is selected at call time.
            get
            {
                return SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode;
            }
        }

        /// <summary>数据下发（广播）</summary>
        /// <param name="iPackage">所要发送的数据包</param>
        /// <param name="isPublicDevice">默认为公用设备（测试画面或单元检测）</param>
        /// <param name="listEquipment">插卡式传测试设备清单</param>
        /// <param name="isBroadcast">广播发送[true为广播模式]</param>
        /// <param name="isPolling">是否轮询</param>
        /// <returns>发送结果</returns>
        public PackageResult SendBinData(IPackage iPackage, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, bool isPolling = true)
        {
            // Both logging calls run before any validation, so even a rejected package leaves an
            // info entry and a device list in the logs.
            LogHelper.WriteLog(new MsgInfo() { Caption = "参数下发【插卡式】", ErrLevel = ErrLevel.Info });
            DeviceLogHelper.DeviceLog.LogDevices(isPublicDevice, listEquipment);
            // Only PackageRequestV3 packages are accepted; any other IPackage falls through to the
            // CommonDataError return at the end.
            if (iPackage is PackageRequestV3)
            {
                PackageRequestV3 package = (PackageRequestV3)iPackage;

                // An empty or missing payload is rejected before any route is chosen, so nothing
                // is sent and no timing is recorded.
                if (package.DataThree == null || package.DataThree.Length == 0)
                {
                    return PackageResult.CommonDataError;
                }
                Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
                PackageResult result = PackageResult.Success;
                // Remote selection takes priority over everything else: remote mode with no remote
                // equipment fails at once with EquipmentNoneConnected.
                if (SelectedEquipmentManager.Instance.IsFromOther && SelectedEquipmentManager.Instance.SelectedEquipmentFromOther == null)
                {
                    return PackageResult.EquipmentNoneConnected;
                }
                else if (SelectedEquipmentManager.Instance.IsFromOther && SelectedEquipmentManager.Instance.SelectedEquipmentFromOther != null)
                {
                    // The remote equipment is wrapped as a one-item private list and broadcast is
                    // forced off, whatever the caller passed.
                    if (SelectedEquipmentManager.Instance.IsXCenter)
                    {
                        return DataAccessorXCenter.Instance.SendBinData(iPackage,
                            false, new List<AbstractEquipment>() { SelectedEquipmentManager.Instance.SelectedEquipmentFromOther }, false, isPolling);
                    }
                    else if (SelectedEquipmentManager.Instance.IsUServer)
                    {
                        // The UServer route forwards isPolling as true regardless of the caller's
                        // value.
                        return DataAccessorUServer.Instance.SendBinData(iPackage,
                            false, new List<AbstractEquipment>() { SelectedEquipmentManager.Instance.SelectedEquipmentFromOther }, false, true);
                    }
                }
                // Reached either in local mode, or in remote mode when neither XCenter nor UServer
                // is flagged, in which case the local paths below run.
                if (SelectedEquipmentManager.Instance.IsXCenter)
                {
                    return DataAccessorXCenter.Instance.SendBinData(iPackage, isPublicDevice, listEquipment, isBroadcast, isPolling);
                }
                // Both branches below upload the same payload the same way and differ only in
                // where the equipment list comes from: the shared selection, or the caller's list.
                if (isPublicDevice)
                {
                    // 设备连接状态无效
                    if (SelectedEquipmentManager.Instance.SelectedEquipmentList == null ||
                        SelectedEquipmentManager.Instance.SelectedEquipmentList.Count == 0)
                    {
                        DeviceLogHelper.DeviceLog.LogResult(PackageResult.EquipmentNoneConnected);
                        return PackageResult.EquipmentNoneConnected;
                    }
                    // Every selected equipment Id is collected, but only the first equipment's IP
                    // address is used as the target, so all listed cards are reached through that
                    // one address. For example, a selection of ids 3 and 5 sends one request to
                    // equipment 3's address carrying both ids.
                    var idList = new List<ulong>();
                    SelectedEquipmentManager.Instance.SelectedEquipmentList.ForEach(c => idList.Add(c.Id));
                    // The binary payload is Base64-encoded before upload; a false return becomes
                    // EquipmentException rather than an exception.
                    bool ret = XxControllerCabinetController.Instance.MxPutCabinetRvCardBinAsync(SelectedEquipmentManager.Instance.SelectedEquipmentList[0].IpAddress,
                        idList, Convert.ToBase64String(package.DataThree), true);
                    if (ret)
                    {
                        result = PackageResult.Success;
                    }
                    else
                    {
                        result = PackageResult.EquipmentException;
                    }
                }
                else
                {
                    // 设备连接状态无效
                    if (listEquipment == null || listEquipment.Count == 0)
                    {
                        // Unlike the public branch, this early return writes no device result log
                        // entry.
                        return PackageResult.EquipmentNoneConnected;
                    }
                    var idList = new List<ulong>();
                    listEquipment.ForEach(c => idList.Add(c.Id));
                    bool ret = XxControllerCabinetController.Instance.MxPutCabinetRvCardBinAsync(listEquipment[0].IpAddress, idList, Convert.ToBase64String(package.DataThree), true);
                    if (ret)
                    {
                        result = PackageResult.Success;
                    }
                    else
                    {
                        result = PackageResult.EquipmentException;
                    }
                }

                package.SpendTime = stopwatch.ElapsedMilliseconds;
                DeviceLogHelper.DeviceLog.LogResult(result);
                return result;
            }
            DeviceLogHelper.DeviceLog.LogResult(PackageResult.CommonDataError);
            return PackageResult.CommonDataError;
        }

        /// <summary>
        /// 数据回读
        /// </summary>
        /// <param name="iPackage">所要发送的数据包</param>
        /// <param name="isPublicDevice">默认为公用设备（测试画面或单元检测）</param>
        /// <param name="Equipment">私有设备（如接收卡回读）</param>
        /// <returns>回读结果</returns>
        public PackageReadResult ReadData(IPackage iPackage, bool isPublicDevice = true, AbstractEquipment Equipment = null, int clientTimeout = 30000)
        {
            // The whole incoming package is serialized into the info log before validation.
            LogHelper.WriteLog(new MsgInfo() { Caption = "参数回读【插卡式】", Content = Newtonsoft.Json.JsonConvert.SerializeObject(iPackage), ErrLevel = ErrLevel.Info });
            DeviceLogHelper.DeviceLog.LogDevice(isPublicDevice, Equipment);
            // Both request types are accepted. A plain PackageRequestV3 is copied field by field
            // into a new card request so that one card-level type can be passed on to every route.
            if (iPackage is PackageRequestCardV3 || iPackage is PackageRequestV3)
            {
                PackageReadResult result = new PackageReadResult();
                PackageRequestV3 request = (PackageRequestV3)iPackage;
                PackageRequestCardV3 packageCard = null;
                if (iPackage is PackageRequestCardV3)
                {
                    packageCard = (PackageRequestCardV3)iPackage;
                }
                else
                {
                    packageCard = new PackageRequestCardV3()
                    {
                        AfterTimeout = request.AfterTimeout,
                        DataThree = request.DataThree,
                        Length = request.Length,
                        PortIndex = request.PortIndex,
                        ScanboardAddr = request.ScanboardAddr,
                        ScanBoardIndex = request.ScanBoardIndex,
                        SleepTime = request.SleepTime,
                        Timeout = request.Timeout
                    };
                }
                if (isPublicDevice)
                {
                    // SubCardID is assigned after the request is built or taken, so for public
                    // reads the shared CardId overrides any SubCardID already set on an incoming
                    // card request.
                    packageCard.SubCardID = SelectedEquipmentManager.Instance.CardId;
                }
                else
                {
                    if (Equipment != null)
                    {
                        // For private reads the sub-card ID comes from the equipment's cabinet
                        // output card; with no equipment the ID is left as it was, and the null
                        // check further down then returns EquipmentNoneConnected.
                        packageCard.SubCardID = (Equipment as MxControllerEquipment).CabinetInfo.OutputCardID;
                    }
                }
                // A read length of zero is rejected before any connection checks, so it reports
                // CommonDataError even when no equipment is connected.
                if (packageCard.Length == 0)
                {
                    result.State = PackageResult.CommonDataError;
                    return result;
                }
                #region 远程

                // The same priority as in the write paths: remote mode with no remote equipment
                // returns EquipmentNoneConnected without logging a device result.
                if (SelectedEquipmentManager.Instance.IsFromOther && SelectedEquipmentManager.Instance.SelectedEquipmentFromOther == null)
                {
                    result.State = PackageResult.EquipmentNoneConnected;
                    return result;
                }
                else if (SelectedEquipmentManager.Instance.IsFromOther && SelectedEquipmentManager.Instance.SelectedEquipmentFromOther != null)
                {
                    if (SelectedEquipmentManager.Instance.IsXCenter)
                    {
                        // Remote reads always pass isPublicDevice as false with the remote
                        // equipment, and keep the caller's clientTimeout.
                        return DataAccessorXCenter.Instance.ReadData(packageCard, false, SelectedEquipmentManager.Instance.SelectedEquipmentFromOther, clientTimeout);
                    }
                    else if (SelectedEquipmentManager.Instance.IsUServer)
                    {
                        return DataAccessorUServer.Instance.ReadData(packageCard, false, SelectedEquipmentManager.Instance.SelectedEquipmentFromOther, clientTimeout);
                    }
                }

                #endregion 远程

                // In XCenter mode the prepared card request, including the SubCardID chosen above,
                // is handed over with the caller's own public/private choice.
                if (SelectedEquipmentManager.Instance.IsXCenter)
                {
                    return DataAccessorXCenter.Instance.ReadData(packageCard, isPublicDevice, Equipment, clientTimeout);
                }
                if (isPublicDevice)
                {
                    // 设备连接状态无效
                    if (SelectedEquipmentManager.Instance.SelectedEquipmentList == null ||
                        SelectedEquipmentManager.Instance.SelectedEquipmentList.Count == 0)
                    {
                        result.State = PackageResult.EquipmentNoneConnected;
                        return result;
                    }
                    // A public read reaches only the first selected equipment, even when several
                    // are selected.
                    result = Read(packageCard, SelectedEquipmentManager.Instance.SelectedEquipmentList[0], clientTimeout);
                }
                else
                {
                    // 设备连接状态无效
                    if (Equipment == null)
                    {
                        result.State = PackageResult.EquipmentNoneConnected;
                        return result;
                    }
                    result = Read(packageCard, Equipment, clientTimeout);
                }

                // Only the local read paths log the final result here; delegated reads return
                // whatever the other accessor produced.
                DeviceLogHelper.DeviceLog.LogResult(result);
                return result;
            }
            else
            {
                DeviceLogHelper.DeviceLog.LogResult(PackageResult.CommonDataError);
                // An unsupported package type yields a fresh result whose State is CommonDataError
                // and whose Data is left unset.
                return new PackageReadResult() { State = PackageResult.CommonDataError };
            }
        }

        /// <summary>数据下发</summary>
        /// <param name="iPackage">所要发送的数据包</param>
        /// <param name="isPublicDevice">默认为公用设备（测试画面或单元检测）</param>
        /// <param name="listEquipment">改变私有设备（如接收卡回读）</param>
        /// <param name="isBroadcast">广播发送[true为广播模式]</param>
        /// <param name="clientTimeout"></param>
        /// <param name="isSingleCardBoard"></param>
        /// <param name="isPolling"></param>
        /// <returns>发送结果</returns>
        public PackageResult SendData(IPackage iPackage, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, int clientTimeout = 30000, bool isSingleCardBoard = false, bool isPolling = true)
        {
            // As in ReadData, the serialized package is logged before any check, and any exception
            // thrown further down is caught and mapped to CommonDataError.
            LogHelper.WriteLog(new MsgInfo() { Caption = "参数下发【插卡式】", Content = Newtonsoft.Json.JsonConvert.SerializeObject(iPackage), ErrLevel = ErrLevel.Info });
            DeviceLogHelper.DeviceLog.LogDevices(isPublicDevice, listEquipment);
            if (iPackage is PackageRequestCardV3 || iPackage is PackageRequestV3)
            {
                try
                {
                    PackageRequestV3 packageV3 = (PackageRequestV3)iPackage;
                    // An empty payload is rejected before port mode is checked, so the port route
                    // never receives an empty package.
                    if (packageV3.DataThree == null || packageV3.DataThree.Length == 0)
                    {
                        DeviceLogHelper.DeviceLog.LogResult(PackageResult.CommonDataError);
                        return PackageResult.CommonDataError;
                    }
                    Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();

                    // In port mode the request is converted to a binary package and sent through
                    // SendBinData as a public-device send, with polling left at its default. That
                    // method then does its own logging and routing.
                    if (SelectedEquipmentManager.Instance.IsPortMode) //mcu_port_write
                    {
                        var packageA = packageV3.ToBinPackage();
                        var portResult = this.SendBinData(packageA, true, listEquipment, isBroadcast);
                        // Stamps the elapsed time on the caller's package, because the converted
                        // binary package is a separate object.
                        packageV3.SpendTime = stopwatch.ElapsedMilliseconds;
                        return portResult;
                    }

                    // Unlike ReadData, an incoming card request keeps its own SubCardID. Only a
                    // request copied from a plain PackageRequestV3 gets a SubCardID, from the
                    // shared CardId or from the first private equipment's cabinet output card.
                    PackageRequestCardV3 package = null;
                    if (iPackage is PackageRequestCardV3)
                    {
                        package = (PackageRequestCardV3)iPackage;
                    }
                    else
                    {
                        package = new PackageRequestCardV3()
                        {
                            AfterTimeout = packageV3.AfterTimeout,
                            DataThree = packageV3.DataThree,
                            Length = packageV3.Length,
                            PortIndex = packageV3.PortIndex,
                            ScanboardAddr = packageV3.ScanboardAddr,
                            ScanBoardIndex = packageV3.ScanBoardIndex,
                            SleepTime = packageV3.SleepTime,
                            Timeout = packageV3.Timeout
                        };
                        if (isPublicDevice)
                        {
                            package.SubCardID = SelectedEquipmentManager.Instance.CardId;
                        }
                        else if (listEquipment != null && listEquipment.Count > 0)
                        {
                            package.SubCardID = (listEquipment?[0] as MxControllerEquipment).CabinetInfo.OutputCardID;
                        }
                    }


                    // Remote checks come after the card request is built, so remote routes receive
                    // the card-level request rather than the original package.
                    if (SelectedEquipmentManager.Instance.IsFromOther && SelectedEquipmentManager.Instance.SelectedEquipmentFromOther == null)
                    {
                        LogHelper.WriteLog(new MsgInfo() { Content = "测试画面模式 SelectedEquipmentManager.Instance.SelectedEquipmentFromOther == null", ErrLevel = ErrLevel.Info });
                        DeviceLogHelper.DeviceLog.LogResult(PackageResult.EquipmentNoneConnected);
                        return PackageResult.EquipmentNoneConnected;
                    }
                    else if (SelectedEquipmentManager.Instance.IsFromOther && SelectedEquipmentManager.Instance.SelectedEquipmentFromOther != null)
                    {
                        if (SelectedEquipmentManager.Instance.IsXCenter)
                        {
                            // Remote sends use a fixed 30000 ms timeout and single-card broadcast
                            // off, and keep the caller's broadcast flag.
                            return DataAccessorXCenter.Instance.SendData(package, false, new List<AbstractEquipment>() { SelectedEquipmentManager.Instance.SelectedEquipmentFromOther }, isBroadcast, 30000, false, true);
                        }
                        if (SelectedEquipmentManager.Instance.IsUServer)
                        {
                            return DataAccessorUServer.Instance.SendData(package, false, new List<AbstractEquipment>() { SelectedEquipmentManager.Instance.SelectedEquipmentFromOther }, isBroadcast, 30000, false, true);
                        }
                    }

                    // In XCenter mode every caller argument is forwarded unchanged.
                    if (SelectedEquipmentManager.Instance.IsXCenter)
                    {
                        return DataAccessorXCenter.Instance.SendData(package, isPublicDevice, listEquipment, isBroadcast, clientTimeout, isSingleCardBoard, isPolling);
                    }
                    // Starts as Success so that a loop over equipment can overwrite it with the
                    // first failure.
                    PackageResult result = PackageResult.Success;
                    if (isPublicDevice)
                    {
                        // 设备连接状态无效
                        if (SelectedEquipmentManager.Instance.SelectedEquipmentList == null ||
                            SelectedEquipmentManager.Instance.SelectedEquipmentList.Count == 0)
                        {
                            DeviceLogHelper.DeviceLog.LogResult(PackageResult.EquipmentNoneConnected);
                            return PackageResult.EquipmentNoneConnected;
                        }
                        else
                        {
                            // The shared broadcast flag takes precedence over the caller's
                            // isBroadcast on the public path: one broadcast send to the first
                            // selected equipment, using the shared single-card-broadcast setting.
                            if (SelectedEquipmentManager.Instance.IsBroadcast)
                            {
                                var result1 = Send(package, SelectedEquipmentManager.Instance.SelectedEquipmentList[0], true, clientTimeout, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
                                package.SpendTime = stopwatch.ElapsedMilliseconds;
                                return result1;
                            }
                            // Without broadcast, each selected equipment gets its own Send in list
                            // order, and sending stops at the first non-Success result. For
                            // example, with three selected and the second failing, the third is
                            // never sent and the second's result is returned.
                            for (int i = 0; i < SelectedEquipmentManager.Instance.SelectedEquipmentList?.Count; i++)
                            {
                                result = Send(package, SelectedEquipmentManager.Instance.SelectedEquipmentList[i], SelectedEquipmentManager.Instance.IsBroadcast, clientTimeout, SelectedEquipmentManager.Instance.IsSingleCardBoardCast);
                                // Each Send runs its own sleeps and polling before returning, so
                                // the delay grows with the number of equipment.
                                if (result != PackageResult.Success)
                                {
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        //SmartSetting
                        // 设备连接状态无效
                        if (listEquipment == null || listEquipment.Count == 0)
                        {
                            // Like the matching branch in SendBinData, this return skips the
                            // device result log.
                            return PackageResult.EquipmentNoneConnected;
                        }
                        if (isBroadcast)
                        {
                            // A private broadcast goes only to the first listed equipment, with a
                            // fixed 30000 ms timeout and the caller's single-card flag.
                            var result1 = Send(package, listEquipment[0], isBroadcast, 30000, isSingleCardBoard);
                            package.SpendTime = stopwatch.ElapsedMilliseconds;
                            return result1;
                        }
                        // A private non-broadcast send does not use Send. It is converted to a
                        // binary package and uploaded through the cabinet bin path, which targets
                        // every listed card through the first equipment's address.
                        result = this.SendBinData(((PackageRequestV3)package).ToBinPackage(), isPublicDevice, listEquipment, isBroadcast);
                    }
                    package.SpendTime = stopwatch.ElapsedMilliseconds;
                    // Logs the final result for both the looped public sends and the private
                    // binary upload.
                    DeviceLogHelper.DeviceLog.LogResult(result);
                    return result;
                }
                catch (Exception ex)
                {
                    // The exception text is logged at error level, but no device result entry is
                    // written on this path.
                    LogHelper.WriteLog(new MsgInfo() { Caption = "参数下发【插卡式】", Content = ex.ToString(), ErrLevel = ErrLevel.Error });
                    return PackageResult.CommonDataError;
                }
            }
            // Reached only when the package is neither request type.
            DeviceLogHelper.DeviceLog.LogResult(PackageResult.CommonDataError);
            return PackageResult.CommonDataError;
        }

        #region 私有方法

        /// <summary>
        /// Sends one card-level write to a single equipment. It returns FuncNotSupport unless the
        /// selected mode is Second. The post-send waits run in every mode, including after a failed
        /// write.
        /// </summary>
        private PackageResult Send(PackageRequestCardV3 package, AbstractEquipment equipment, bool isBroadcast = false, int clientTimeout = 30000, bool isSingleCardBoardcast = false)
        {
            //通过2代，3代控制卡发送
            PackageResult result = PackageResult.FuncNotSupport;
            switch (EquipmentMode)
            {
                case EquipmentConnectionMode.Second:
                    // The second-generation request is built from the equipment's output and
                    // index, the package's scan board address and payload, and the cabinet's
                    // output card as sub-card ID. The equipment is read as an
                    // MxControllerEquipment.
                    SelfTestWriteRequestCard request1 = new SelfTestWriteRequestCard((int)equipment.OutputId, (int)equipment.Index,
                        package.ScanboardAddr, package.DataThree, 0, isBroadcast, (equipment as MxControllerEquipment).CabinetInfo.OutputCardID);
                    //  适配接收卡，需做一下兼容处理，这个255广播包（全部下发）在有多个子卡的时候会自动应答两次
                    //原因为:V3结构体中扫描板广播地址0xff，V1结构体中cardId广播地址0xff;原本设计 0xff为广播应答，0xF0为广播不应答
                    if (!isSingleCardBoardcast && isBroadcast)
                    {
                        // This override applies only to a broadcast that is not a single-card
                        // broadcast; otherwise the cabinet's output card ID stays as the target.
                        request1.SubCardID = 255;
                    }
                    // The write goes to the equipment's own IP address with the caller's timeout,
                    // and a false return is mapped to EquipmentException.
                    if (XxControllerSelfTestToolController.Instance.WriteCardV1(
                        equipment.IpAddress,
                        request1, clientTimeout))
                    {
                        result = PackageResult.Success;
                    }
                    else
                    {
                        result = PackageResult.EquipmentException;
                    }
                    break;

                // The Third mode has no send here, so the result stays FuncNotSupport.
                case EquipmentConnectionMode.Third:
                    break;
            }

            //延时
            if (package.SleepTime > 0)
            {
                // Blocks the calling thread for SleepTime milliseconds after the write.
                System.Threading.Thread.Sleep(package.SleepTime);
            }
            //超时
            if (package.Timeout > 0)
            {
                // The first argument is Timeout/500 + 1 using integer division. For example, a
                // Timeout of 3000 gives 7, and a Timeout of 1 gives 1. The next two arguments are
                // passed as 500 and 500.
                NormalSingleton<ProtocalLibComomon.Logic.PollingScannerLogic>.Instance.
                    CheckOneScannerState(package.Timeout / 500 + 1, 500, 500, equipment);
            }
            //结束延时
            if (package.AfterTimeout > 0)
            {
                // AfterTimeout is a second blocking wait that runs after the polling step
                // finishes.
                System.Threading.Thread.Sleep(package.AfterTimeout);
            }
            // This entry is written in addition to any result that SendData logs afterwards for
            // the same package.
            DeviceLogHelper.DeviceLog.LogResult(result);

            return result;
        }

        /// <summary>
        /// Reads one card's data from a single equipment and applies the same post-read waits as
        /// Send. Outside Second mode, a new result is returned with its State left at its default
        /// value.
        /// </summary>
        private PackageReadResult Read(PackageRequestCardV3 package, AbstractEquipment equipment, int clientTimeout = 30000)
        {
            PackageReadResult result = new PackageReadResult();
            //通过2代，3代控制卡发送
            switch (EquipmentMode)
            {
                case EquipmentConnectionMode.Second:
                    // The read request uses the package's scan board address and Length, together
                    // with the cabinet's output card ID.
                    SelfTestReadRequestCard request1 =
                        new SelfTestReadRequestCard((int)equipment.OutputId, (int)equipment.Index,
                        package.ScanboardAddr, package.Length, 0, (equipment as MxControllerEquipment).CabinetInfo.OutputCardID);

                    string temp;
                    // The XCenter flag is checked again here, so a read can go through
                    // XCenterService even though the public ReadData hands XCenter mode to the
                    // XCenter accessor before reaching this method.
                    if (SelectedEquipmentManager.Instance.IsXCenter)
                    {
                        temp = XCenterService.Instance.ReadData(equipment.IpAddress, request1);
                    }
                    else
                    {
                        temp = XxControllerSelfTestToolController.Instance.GetCardV1(equipment.IpAddress, request1, clientTimeout);
                    }
                    // Data comes back as a Base64 string. Any non-empty reply is decoded into
                    // bytes, while a null or empty reply means EquipmentException with Data
                    // cleared.
                    if (!string.IsNullOrEmpty(temp))
                    {
                        result.State = PackageResult.Success;
                        result.Data = Convert.FromBase64String(temp);
                    }
                    else
                    {
                        result.State = PackageResult.EquipmentException;
                        result.Data = null;
                    }
                    break;

                case EquipmentConnectionMode.Third:
                    break;
            }

            //延时
            if (package.SleepTime > 0)
            {
                // Blocks the calling thread for SleepTime milliseconds after the read.
                System.Threading.Thread.Sleep(package.SleepTime);
            }
            if (package.Timeout > 0)
            {
                // The first argument here is Timeout/1000 + 1 using integer division, with 500 and
                // 1000 as the other values. For example, a Timeout of 2500 gives 3.
                NormalSingleton<ProtocalLibComomon.Logic.PollingScannerLogic>.Instance.
                    CheckOneScannerState(package.Timeout / 1000 + 1, 500, 1000, equipment);
            }
            if (package.AfterTimeout > 0)
            {
                // Blocks for AfterTimeout milliseconds once polling has finished.
                System.Threading.Thread.Sleep(package.AfterTimeout);
            }
            DeviceLogHelper.DeviceLog.LogResult(result);
            return result;
        }

        #endregion 私有方法

        /// <summary>
        /// Forwards to SendData with the same first six arguments and leaves isPolling at
        /// SendData's default of true.
        /// </summary>
        public PackageResult SendDataNew(IPackage package, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null,
            bool isBroadcast = false, int clientTimeout = 30000, bool isSingleCardBoardcast = false, byte deviceType = 1)
        {
            return SendData(package, isPublicDevice, listEquipment, isBroadcast, clientTimeout, isSingleCardBoardcast);
        }

        /// <summary>
        /// Smart-setting sends take the same route as SendData here.
        /// </summary>
        public PackageResult SendDataSmartSetting(IPackage iPackage, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, int clientTimeout = 30000, bool isSingleCardBoardCast = false)
        {
            // The smart-setting variant forwards the first six arguments to SendData unchanged, so
            // isPolling stays at its default of true.
            return SendData(iPackage, isPublicDevice, listEquipment, isBroadcast, clientTimeout, isSingleCardBoardCast);
        }

        /// <summary>
        /// Sends to one card: the given equipment, or the selection when isPublicDevice.
        /// isPortBroadcast has no meaning on this route.
        /// </summary>
        public PackageResult SendDataByCard(IPackage iPackage, bool isPublicDevice = true, AbstractEquipment listEquipment = null, bool isBroadcast = false, bool isPortBroadcast = false, int clientTimeout = 30000)
        {
            // A single equipment is wrapped in a one-item list. A null equipment becomes a null
            // list, which on the private path makes SendData return EquipmentNoneConnected.
            List<AbstractEquipment> equipments = listEquipment == null ? null : new List<AbstractEquipment> { listEquipment };
            return SendData(iPackage, isPublicDevice, equipments, isBroadcast, clientTimeout);
        }

        /// <summary>
        /// Cast-mode sends go through the LED server (Mars), which this controller accessor does
        /// not reach, so they are not supported here.
        /// </summary>
        public PackageResult SendDataByCastMode(IPackage iPackage, AbstractEquipment listEquipment = null, bool isBroadcast = false, bool isPortBroadcast = false, int clientTimeout = 30000)
        {
            // Returns ProtocolUnSupported at once without reading the package or the equipment,
            // and without the device list logging the other entry points do.
            LogHelper.WriteLog(new MsgInfo() { Caption = "参数下发【插卡式】", Content = "SendDataByCastMode not supported", ErrLevel = ErrLevel.Info });
            DeviceLogHelper.DeviceLog.LogResult(PackageResult.ProtocolUnSupported);
            return PackageResult.ProtocolUnSupported;
        }
    }
}
