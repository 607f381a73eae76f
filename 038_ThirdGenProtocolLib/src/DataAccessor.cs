/*
 * Routes third-generation request packages (PackageRequestV3) to LED controller equipment and
 * reads data back, choosing a transport from the global SelectedEquipmentManager state on each
 * call. SendData checks in turn for a send delegate, port mode, the Mars connection mode, X-Center
 * and U-Server, and hands the package to SendBinData or to DataAccessorMars, DataAccessorXCenter
 * or DataAccessorUServer. SendDataSmartSetting and ReadData use shorter chains of these checks.
 * Otherwise the package goes to each device directly through the private Send, SendSmartSetting or
 * Read helpers, which build self-test requests in TcpClient mode or forward to DataAccessorMars in
 * Mars mode. After a write, WaitTime and its variants sleep and poll the scanner state as the
 * package's SleepTime, Timeout and AfterTimeout fields ask, and any package that is not a
 * PackageRequestV3 yields ProtocolUnSupported.
 */
using Common.Log;
using Common.Params;
using DeviceLogHelper;
using Newtonsoft.Json;
using Nova.SampleFrameWork.Common;
using ProtocalLibComomon;
using ProtocalLibComomon.Logic;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using SI.ControllerMode.XxController;
using SI.ControllerNetworkLayer;
using Singleton;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ThirdGenProtocolLib.Common;
using State = ProtocalLibComomon.PackageResult;

namespace ThirdGenProtocolLib
{
    /// <summary>
    /// The public methods read the shared SelectedEquipmentManager singleton rather than holding a
    /// selection of their own, so a call's result depends on the selection and modes at the moment
    /// it runs; the only field declared here is LCTSendDele.
    /// </summary>
    public class DataAccessor : AbstractService<DataAccessor>, IDataAccessor
    {
        /// <summary>
        /// When set, SendData passes every PackageRequestV3 to this delegate and returns Succeed at
        /// once, with no padding of DataThree, no SpendTime, no device wait and no other routing;
        /// the other send and read methods do not look at it.
        /// </summary>
        public LCTDelegate.SendDelegate LCTSendDele = null;

        /// <summary>
        /// Read afresh on every access, so Send, SendSmartSetting and Read switch on the connection
        /// mode current at the moment of sending; only TcpClient and Mars are handled there.
        /// </summary>
        public SI.ControllerMode.EquipmentConnectionMode EquipmentMode
        {
            get
            {
                return SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode;
            }
        }

        /// <summary>
        /// Sends one write package and returns either the first failing device's state or the last
        /// result. The order of checks decides the route: delegate, then port mode without Mars,
        /// then port mode with Mars, then X-Center with a non-empty selection, then U-Server, and
        /// last direct sending per device.
        /// </summary>
        public State SendData(ProtocalLibComomon.IPackage iPackage, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, int clientTimeout = 30000, bool isSingleCardBoardCast = false, bool isPolling = true)
        {
            LogHelper.WriteLog(new MsgInfo { Caption = "参数下发【MX】", Content = JsonConvert.SerializeObject(iPackage), ErrLevel = ErrLevel.Debug });

            DeviceLog.LogDevices(isPublicDevice, listEquipment);
            if (iPackage is PackageRequestV3)
            {
                if (LCTSendDele != null)
                {
                    LCTSendDele(iPackage as PackageRequestV3);
                    return State.Succeed;
                }

                PackageRequestV3 package = (PackageRequestV3)iPackage;
                // Elapsed time is written to package.SpendTime on every return after this point
                // except the two ParameterError returns.
                Stopwatch sw = Stopwatch.StartNew();

                // A null or empty payload is replaced by a single zero byte before any route runs;
                // SendBinData, by contrast, refuses an empty payload with ProtocolUnSupported.
                if (package.DataThree == null || package.DataThree.Length == 0)
                {
                    package.DataThree = new byte[1];
                }

                // In port mode without Mars the package is converted with ToBinPackage and sent
                // through SendBinData; no device wait follows on this route.
                if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.IsPortMode && SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode != SI.ControllerMode.EquipmentConnectionMode.Mars)
                {
                    var result = SendBinData(package.ToBinPackage(), isPublicDevice, listEquipment, isBroadcast, true);
                    package.SpendTime = sw.ElapsedMilliseconds;
                    return result;
                }

                // Starts at Succeed; the direct loops below overwrite it, and because they only
                // run after a non-empty list check, the value returned from them comes from at
                // least one Send.
                State state = State.Succeed;

                if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.IsPortMode && SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode == SI.ControllerMode.EquipmentConnectionMode.Mars)
                {
                    //LedConsole 4.15 发送medius大包
                    state = DataAccessorMars.Instance.SendData(package, isPublicDevice, listEquipment, isBroadcast);

                    // The wait and scanner poll use the first device of the list the package was
                    // sent to: the selection, or the caller's list. With no device nothing was sent.
                    AbstractEquipment waitEquipment = isPublicDevice ? SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList?.FirstOrDefault() : listEquipment?.FirstOrDefault();
                    if (waitEquipment != null)
                    {
                        WaitTime(package, waitEquipment);
                    }

                    package.SpendTime = sw.ElapsedMilliseconds;
                    return state;
                }

                // The Count check guards the SelectedEquipmentList[0] read below, which uses the
                // selection for the wait even when isPublicDevice is false and a list was passed;
                // with an empty selection X-Center falls through to the U-Server and direct
                // checks.
                if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.IsXCenter && SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList.Count > 0)
                {
                    //LedConsole 4.15 发送medius大包
                    state = DataAccessorXCenter.Instance.SendData(package, isPublicDevice, listEquipment, isBroadcast);

                    WaitTime(package, SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList[0]);

                    package.SpendTime = sw.ElapsedMilliseconds;
                    return state;
                }

                // U-Server sending is the only branch here that receives clientTimeout and
                // isSingleCardBoardCast; no WaitTime call follows it.
                if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.IsUServer)
                {
                    var result = DataAccessorUServer.Instance.SendData(package, isPublicDevice, listEquipment, isBroadcast, clientTimeout, isSingleCardBoardCast);

                    package.SpendTime = sw.ElapsedMilliseconds;
                    return result;
                }

                // Direct sending: isPublicDevice picks the current selection, otherwise the
                // caller's list, and an empty or null list gives ParameterError, logged but
                // without SpendTime.
                if (isPublicDevice)
                {
                    if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList == null || SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList.Count == 0)
                    {
                        DeviceLog.LogResult(State.ParameterError);
                        return State.ParameterError;
                    }

                    // For the selection, broadcast follows the manager's IsBroadcast flag, not the
                    // isBroadcast argument, and a broadcast goes once through the first selected
                    // device.
                    if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.IsBroadcast)
                    {
                        var result = Send(package, SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList[0], true, clientTimeout);
                        package.SpendTime = sw.ElapsedMilliseconds;
                        return result;
                    }

                    // Devices are sent in list order and the loop stops at the first non-Succeed
                    // result, so with three devices where the second fails, the third is never
                    // sent and the second's state is returned. The null-conditional Count cannot
                    // be null here because the list was checked above.
                    for (int i = 0; i < SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList?.Count; i++)
                    {
                        state = Send(package, SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList[i], SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.IsBroadcast, clientTimeout);
                        if (state != State.Succeed)
                            break;
                    }
                }
                else
                {
                    if (listEquipment == null || listEquipment.Count == 0)
                    {
                        DeviceLog.LogResult(State.ParameterError);
                        return State.ParameterError;
                    }

                    //增加全单板广播功能，允许下发指令时设置isBroadcast参数为true
                    if (isBroadcast)
                    {
                        // A broadcast from the caller's list goes once through listEquipment[0];
                        // this call names isSingleCardBoardCast and leaves clientTimeout at Send's
                        // default of 30000.
                        var result = Send(package, listEquipment[0], isBroadcast, isSingleCardBoardCast: isSingleCardBoardCast);
                        package.SpendTime = sw.ElapsedMilliseconds;
                        return result;
                    }

                    // Same stop-at-first-failure loop for the caller's list; isSingleCardBoardCast
                    // is not passed, so each Send uses false.
                    for (int i = 0; i < listEquipment?.Count; i++)
                    {
                        state = Send(package, listEquipment[i], isBroadcast, clientTimeout);
                        if (state != State.Succeed)
                            break;
                    }
                }
                package.SpendTime = sw.ElapsedMilliseconds;
                return state;
            }
            else
            {
                // Packages of any other type are refused without logging a device result.
                return State.ProtocolUnSupported;
            }
        }
        /// <summary>
        /// 下发数据，并返回失败原因 【X-Center接口、LED-Console接口】
        /// </summary>
        /// <param name="isPublicDevice">true 当前选中的屏体   false参数传入</param>
        /// <param name="listEquipment">false，listEquipment传入的值，然后直接传入StartDataAccess</param>
        public State SendBinData(ProtocalLibComomon.IPackage iPackage, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, bool isPolling = true)
        {
            // Routing order is Mars without X-Center, then U-Server, then X-Center, and only then
            // the cabinet bin upload below, so X-Center in Mars mode reaches DataAccessorXCenter.
            // No SpendTime or device wait is recorded on any path of this method.
            LogHelper.WriteLog(new MsgInfo { Caption = "参数下发【MX】【Bin】", ErrLevel = ErrLevel.Debug });

            DeviceLog.LogDevices(isPublicDevice, listEquipment);
            if (iPackage is PackageRequestV3)
            {
                PackageRequestV3 package = (PackageRequestV3)iPackage;

                // Unlike SendData, an empty payload is not padded here but refused.
                if (package.DataThree == null || package.DataThree.Length == 0)
                {
                    DeviceLog.LogResult(State.ProtocolUnSupported);
                    return State.ProtocolUnSupported;
                }

                if (SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode == EquipmentConnectionMode.Mars && !SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.IsXCenter)
                {
                    var result = DataAccessorMars.Instance.SendBinData(iPackage, isPublicDevice, listEquipment, isBroadcast);
                    return result;
                }


                if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.IsUServer)
                {
                    var result = DataAccessorUServer.Instance.SendBinData(iPackage, isPublicDevice, listEquipment, isBroadcast);

                    return result;
                }

                if (SelectedEquipmentManager.Instance.IsXCenter)
                {
                    var result = DataAccessorXCenter.Instance.SendBinData(iPackage, isPublicDevice, listEquipment, isBroadcast);

                    return result;
                }

                // state starts at ParameterError so the empty-list returns below report that
                // value.
                var mxPutAwait = false;
                var state = State.ParameterError;
                if (isPublicDevice)
                {
                    if (SelectedEquipmentManager.Instance.SelectedEquipmentList == null || SelectedEquipmentManager.Instance.SelectedEquipmentList.Count == 0)
                    {
                        DeviceLog.LogResult(State.ParameterError);
                        return state;
                    }

                    // All devices go in one upload: the Ids of every selected device are collected
                    // and the payload is Base64-encoded, while the address comes from the first
                    // device only. For two devices with Ids 5 and 9 the call receives [5, 9] and
                    // the first device's IpAddress.
                    var equipmentList = new List<ulong>();
                    SelectedEquipmentManager.Instance.SelectedEquipmentList.ForEach(c => equipmentList.Add(c.Id));
                    mxPutAwait = XxControllerCabinetController.Instance.MxPutCabinetRvCardBinAsync(SelectedEquipmentManager.Instance.SelectedEquipmentList[0].IpAddress, equipmentList, Convert.ToBase64String(package.DataThree), true);

                    // The boolean reply maps to Succeed or CommunicationError; there is no
                    // per-device result.
                    DeviceLog.LogResult(mxPutAwait);
                    if (mxPutAwait)
                    {
                        state = State.Succeed;
                    }
                    else
                    {
                        state = State.CommunicationError;
                    }
                }
                else
                {
                    if (listEquipment == null || listEquipment.Count == 0)
                    {
                        DeviceLog.LogResult(State.ParameterError);
                        return state;
                    }

                    // Same single upload for the caller's list, addressed through
                    // listEquipment[0].
                    var equipmentList = new List<ulong>();
                    listEquipment.ForEach(c => equipmentList.Add(c.Id));
                    mxPutAwait = XxControllerCabinetController.Instance.MxPutCabinetRvCardBinAsync(listEquipment[0].IpAddress, equipmentList, Convert.ToBase64String(package.DataThree), true);

                    DeviceLog.LogResult(mxPutAwait);
                    if (mxPutAwait)
                    {
                        state = State.Succeed;
                    }
                    else
                    {
                        state = State.CommunicationError;
                    }
                }
                return state;
            }
            else
            {
                return State.ProtocolUnSupported;
            }
        }


        /// <summary>
        /// Reads from one device only: the first selected device when isPublicDevice is true, else
        /// the Equipment argument. Unlike SendData there is no delegate, port-mode or X-Center
        /// routing; only U-Server is handed off.
        /// </summary>
        public PackageReadResult ReadData(ProtocalLibComomon.IPackage iPackage, bool isPublicDevice = true, AbstractEquipment Equipment = null, int clientTimeout = 30000)
        {
            LogHelper.WriteLog(new MsgInfo { Caption = "参数回读【MX】", Content = JsonConvert.SerializeObject(iPackage), ErrLevel = ErrLevel.Debug });

            DeviceLog.LogDevice(isPublicDevice, Equipment);
            if (iPackage is PackageRequestV3)
            {
                var readResult = new PackageReadResult();
                PackageRequestV3 package = (PackageRequestV3)iPackage;
                // A zero Length is refused as ProtocolUnSupported before any device or mode check.
                if (package.Length == 0)
                {
                    readResult.State = State.ProtocolUnSupported;
                    DeviceLog.LogResult(readResult);
                    return readResult;
                }
                if (SelectedEquipmentManager.Instance.IsUServer)
                {
                    return DataAccessorUServer.Instance.ReadData(iPackage, isPublicDevice, Equipment, clientTimeout);
                }
                if (isPublicDevice)
                {
                    if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList == null || SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList.Count == 0)
                    {
                        readResult.State = State.ParameterError;
                        DeviceLog.LogResult(readResult);
                        return readResult;
                    }
                    // Only SelectedEquipmentList[0] is read even when several devices are
                    // selected.
                    readResult = Read(package, SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList[0], clientTimeout);
                }
                else
                {
                    if (Equipment == null)
                    {
                        readResult.State = State.ParameterError;
                        DeviceLog.LogResult(readResult);
                        return readResult;
                    }
                    readResult = Read(package, Equipment, clientTimeout);
                }
                return readResult;
            }
            else
            {
                DeviceLog.LogResult(new PackageReadResult() { State = State.ProtocolUnSupported });
                return new PackageReadResult() { State = State.ProtocolUnSupported };
            }
        }
        /// <summary>
        /// 下发数据，并返回失败原因
        /// </summary>
        private State Send(PackageRequestV3 package, AbstractEquipment equipment, bool isBroadcast = false, int clientTimeout = 30000, bool isSingleCardBoardCast = false)
        {
            // Unknown remains the result when the connection mode is neither TcpClient nor Mars;
            // WaitTime and the log still run in that case.
            State result = State.Unknown;

            switch (this.EquipmentMode)
            {
                case SI.ControllerMode.EquipmentConnectionMode.TcpClient:
                    // Multi-card mode builds a card-level write request that also carries the
                    // cabinet's OutputCardID, so the equipment must be an MxControllerEquipment
                    // with CabinetInfo set.
                    if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.IsMultiCard)
                    {
                        SelfTestWriteRequestCard request = new SelfTestWriteRequestCard((int)equipment.OutputId, (int)equipment.Index, package.ScanboardAddr, package.DataThree, 0, isBroadcast, (equipment as MxControllerEquipment).CabinetInfo.OutputCardID);

                        //增加全单板广播功能，允许下发指令时设置isBroadcast参数为true
                        if (isSingleCardBoardCast == false && isBroadcast)
                        {
                            // A broadcast not limited to a single card sets SubCardID to 255; with
                            // isSingleCardBoardCast true the request keeps whatever SubCardID its
                            // constructor set.
                            request.SubCardID = 255;
                        }

                        // The write call's boolean maps to Succeed or CommunicationError.
                        if (XxControllerSelfTestToolController.Instance.WriteCardV1(equipment.IpAddress, request, clientTimeout))
                        {
                            result = State.Succeed;
                        }
                        else
                        {
                            result = State.CommunicationError;
                        }
                    }
                    else
                    {
                        // Single-card mode uses the V1 request, passing 0 as the last argument
                        // where the card request takes OutputCardID.
                        SelfTestWriteRequestV1 request = new SelfTestWriteRequestV1((int)equipment.OutputId, (int)equipment.Index, package.ScanboardAddr, package.DataThree, 0, isBroadcast, 0);
                        if (XxControllerSelfTestToolController.Instance.WriteV1(equipment.IpAddress, request, clientTimeout))
                        {
                            result = State.Succeed;
                        }
                        else
                        {
                            result = State.CommunicationError;
                        }
                    }
                    break;
                case SI.ControllerMode.EquipmentConnectionMode.Mars:
                    // Mars sends go one device at a time through DataAccessorMars, with
                    // isPublicDevice false and a one-item list holding this device.
                    result = DataAccessorMars.Instance.SendData(package, false, new List<AbstractEquipment> { equipment }, isBroadcast);
                    break;
            }
            // The wait runs after every send, successful or not, and before the result is logged,
            // so a multi-device loop pays SleepTime, polling and AfterTimeout once per device.
            WaitTime(package, equipment);
            DeviceLog.LogResult(result);

            return result;
        }

        /// <summary>
        /// Runs three optional steps in order: sleep SleepTime ms, poll the scanner state of the
        /// given equipment, then sleep AfterTimeout ms; each step is skipped when its value is zero
        /// or less.
        /// </summary>
        private static void WaitTime(PackageRequestV3 package, AbstractEquipment equipment)
        {
            if (package.SleepTime > 0)
            {
                //等待数据刷新时间
                Thread.Sleep(package.SleepTime);
            }

            if (package.Timeout > 0)
            {
                // The poll count is Timeout / 100 + 1 with integer division, so Timeout 250 gives
                // 3 and Timeout 50 gives 1; the two 100 arguments are passed as they stand.
                PollingScannerLogic.Instance.CheckOneScannerState(package.Timeout / 100 + 1, 100, 100, equipment);
            }

            if (package.AfterTimeout > 0)
            {
                System.Threading.Thread.Sleep(package.AfterTimeout);
            }
        }

        /// <summary>
        /// 回读数据
        /// </summary>
        private PackageReadResult Read(PackageRequestV3 package, AbstractEquipment equipment, int clientTimeout = 30000)
        {
            // Starts as an empty result; if the mode is neither TcpClient nor Mars it is returned
            // with its default state after the waits.
            PackageReadResult readResult = new PackageReadResult();

            switch (this.EquipmentMode)
            {
                case SI.ControllerMode.EquipmentConnectionMode.TcpClient:
                    if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.IsMultiCard)
                    {
                        // The card-level read also needs the equipment to be an
                        // MxControllerEquipment with CabinetInfo set.
                        SelfTestReadRequestCard request = new SelfTestReadRequestCard((int)equipment.OutputId, (int)equipment.Index, package.ScanboardAddr, package.Length, 0, (equipment as MxControllerEquipment).CabinetInfo.OutputCardID);
                        string result = XxControllerSelfTestToolController.Instance.GetCardV1(equipment.IpAddress, request, clientTimeout);
                        // A null or empty reply counts as CommunicationError with null Data; a
                        // non-empty reply is decoded as Base64 into Data, and
                        // Convert.FromBase64String throws FormatException on text that is not
                        // valid Base64.
                        if (!string.IsNullOrEmpty(result))
                        {
                            readResult.State = State.Succeed;
                            readResult.Data = Convert.FromBase64String(result);
                        }
                        else
                        {
                            readResult.State = State.CommunicationError;
                            readResult.Data = null;
                        }
                    }
                    else
                    {
                        SelfTestReadRequestV1 request = new SelfTestReadRequestV1((int)equipment.OutputId, (int)equipment.Index, package.ScanboardAddr, package.Length, 0, 0);
                        string result = XxControllerSelfTestToolController.Instance.GetV1(equipment.IpAddress, request, clientTimeout);
                        if (!string.IsNullOrEmpty(result))
                        {
                            readResult.State = State.Succeed;
                            readResult.Data = Convert.FromBase64String(result);
                        }
                        else
                        {
                            readResult.State = State.CommunicationError;
                            readResult.Data = null;
                        }
                    }
                    break;
                case SI.ControllerMode.EquipmentConnectionMode.Mars:
                    // Mars reads go through DataAccessorMars for this one device.
                    readResult = DataAccessorMars.Instance.ReadData(package, false, equipment);
                    break;
            }
            // The same sleep, poll and after-sleep steps as WaitTime run here inline, after the
            // read and before the result is logged, whatever the read outcome.
            if (package.SleepTime > 0)
            {
                //等待数据刷新时间
                Thread.Sleep(package.SleepTime);
            }

            if (package.Timeout > 0)
            {
                PollingScannerLogic.Instance.CheckOneScannerState(package.Timeout / 100 + 1, 100, 100, equipment);
            }

            if (package.AfterTimeout > 0)
            {
                System.Threading.Thread.Sleep(package.AfterTimeout);
            }

            DeviceLog.LogResult(readResult);
            return readResult;
        }

        /// <summary>
        /// Forwards to SendDataSmartSetting with the same arguments; deviceType is not passed on.
        /// </summary>
        public State SendDataNew(ProtocalLibComomon.IPackage package, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, int clientTimeout = 30000, bool isSingleCardBoardcast = false, byte deviceType = 1)
        {
            return SendDataSmartSetting(package, isPublicDevice, listEquipment, isBroadcast, clientTimeout, isSingleCardBoardcast);
        }

        /// <summary>
        /// Only the Mars connection mode is supported; every other mode, and a null or empty
        /// DataThree, give ProtocolUnSupported. The single equipment and both broadcast flags go
        /// unchanged to DataAccessorMars, with no device logging or wait here.
        /// </summary>
        public State SendDataByCard(ProtocalLibComomon.IPackage iPackage, bool isPublicDevice = true, AbstractEquipment listEquipment = null, bool isBroadcast = false, bool isPortBroadcast = false, int clientTimeout = 30000)
        {
            LogHelper.WriteLog(new MsgInfo { Caption = "参数下发【MX】【Bin】", ErrLevel = ErrLevel.Debug });

            if (iPackage is PackageRequestV3)
            {
                PackageRequestV3 package = (PackageRequestV3)iPackage;

                if (package.DataThree == null || package.DataThree.Length == 0)
                {
                    DeviceLog.LogResult(State.ProtocolUnSupported);
                    return State.ProtocolUnSupported;
                }

                //LedConsole 4.15 发送medius大包
                if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode == EquipmentConnectionMode.Mars)
                {
                    var result = DataAccessorMars.Instance.SendDataByCard(iPackage, isPublicDevice, listEquipment, isBroadcast, isPortBroadcast);
                    return result;
                }

                return State.ProtocolUnSupported;
            }
            else
            {
                return State.ProtocolUnSupported;
            }
        }
        /// <summary>
        /// 调用无网LED-SERVER接口
        /// </summary>
        public State SendDataByCastMode(ProtocalLibComomon.IPackage iPackage,  AbstractEquipment listEquipment = null, bool isBroadcast = false, bool isPortBroadcast = false, int clientTimeout = 30000)
        {
            // Pads an empty payload like SendData but, unlike it, refuses every connection mode
            // except Mars.
            LogHelper.WriteLog(new MsgInfo { Caption = "参数下发【M3】", Content = JsonConvert.SerializeObject(iPackage), ErrLevel = ErrLevel.Debug });

            if (iPackage is PackageRequestV3)
            {
                PackageRequestV3 package = (PackageRequestV3)iPackage;
                Stopwatch sw = Stopwatch.StartNew();

                if (package.DataThree == null || package.DataThree.Length == 0)
                {
                    package.DataThree = new byte[1];
                }
                //LedConsole 4.15 发送medius大包
                if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode == EquipmentConnectionMode.Mars)
                {
                    var result = DataAccessorMars.Instance.SendDataByCastMode(iPackage, listEquipment, isBroadcast, isPortBroadcast, clientTimeout);

                    // After the Mars send the scanner is polled for the passed equipment and
                    // AfterTimeout is slept, but SleepTime is not applied.
                    WaitTimeWithoutSleep(package, listEquipment);

                    return result;
                }

                return State.ProtocolUnSupported;
            }
            else
            {
                return State.ProtocolUnSupported;
            }
        }

        /// <summary>
        /// Same steps as WaitTime without the initial SleepTime sleep; the poll count is again
        /// Timeout / 100 + 1.
        /// </summary>
        private static void WaitTimeWithoutSleep(PackageRequestV3 package, AbstractEquipment equipment)
        {
            if (package.Timeout > 0)
            {
                PollingScannerLogic.Instance.CheckOneScannerState(package.Timeout / 100 + 1, 100, 100, equipment);
            }

            if (package.AfterTimeout > 0)
            {
                System.Threading.Thread.Sleep(package.AfterTimeout);
            }
        }



        /// <summary>
        /// 发送命同SendData，智能调试模式下才调用
        /// </summary>
        public State SendDataSmartSetting(ProtocalLibComomon.IPackage iPackage, bool isPublicDevice = true, List<AbstractEquipment> listEquipment = null, bool isBroadcast = false, int clientTimeout = 30000, bool isSingleCardBoardCast = false)
        {
            // Follows SendData's routing with three differences: there is no LCTSendDele check,
            // port mode with Mars returns without a device wait, and X-Center and U-Server have no
            // branch of their own here, so outside port mode those setups fall through to direct
            // sending by connection mode.
            LogHelper.WriteLog(new MsgInfo { Caption = "参数下发【MX】", Content = JsonConvert.SerializeObject(iPackage), ErrLevel = ErrLevel.Debug });

            DeviceLog.LogDevices(isPublicDevice, listEquipment);
            if (iPackage is PackageRequestV3)
            {
                PackageRequestV3 package = (PackageRequestV3)iPackage;
                Stopwatch sw = Stopwatch.StartNew();
                if (package.DataThree == null || package.DataThree.Length == 0)
                {
                    package.DataThree = new byte[1];
                }

                // Port mode without Mars still goes through SendBinData, which can itself route to
                // Mars, U-Server or X-Center.
                if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.IsPortMode && SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode != SI.ControllerMode.EquipmentConnectionMode.Mars)
                {
                    var result = SendBinData(package.ToBinPackage(), isPublicDevice, listEquipment, isBroadcast, true);
                    package.SpendTime = sw.ElapsedMilliseconds;
                    return result;
                }

                State state = State.Succeed;

                if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.IsPortMode && SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode == SI.ControllerMode.EquipmentConnectionMode.Mars)
                {
                    //LedConsole 4.15 发送medius大包
                    state = DataAccessorMars.Instance.SendData(package, isPublicDevice, listEquipment, isBroadcast);
                    package.SpendTime = sw.ElapsedMilliseconds;
                    return state;
                }

                if (isPublicDevice)
                {
                    if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList == null || SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList.Count == 0)
                    {
                        DeviceLog.LogResult(State.ParameterError);
                        return State.ParameterError;
                    }

                    // Broadcast for the selection again follows the manager's IsBroadcast flag and
                    // goes once through the first selected device.
                    if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.IsBroadcast)
                    {
                        var result = SendSmartSetting(package, SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList[0], true, clientTimeout);
                        package.SpendTime = sw.ElapsedMilliseconds;
                        return result;
                    }

                    // Stops at the first failing device and returns its state; otherwise the last
                    // device's result is returned.
                    for (int i = 0; i < SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList?.Count; i++)
                    {
                        state = SendSmartSetting(package, SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentList[i], SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.IsBroadcast, clientTimeout);
                        if (state != State.Succeed)
                            break;
                    }
                }
                else
                {
                    if (listEquipment == null || listEquipment.Count == 0)
                    {
                        DeviceLog.LogResult(State.ParameterError);
                        return State.ParameterError;
                    }

                    //增加全单板广播功能，允许下发指令时设置isBroadcast参数为true
                    if (isBroadcast)
                    {
                        // As in SendData, only isSingleCardBoardCast is named here, so
                        // clientTimeout stays at 30000.
                        var result = SendSmartSetting(package, listEquipment[0], isBroadcast, isSingleCardBoardCast: isSingleCardBoardCast);
                        package.SpendTime = sw.ElapsedMilliseconds;
                        return result;
                    }

                    for (int i = 0; i < listEquipment?.Count; i++)
                    {
                        // Same stop-at-first-failure loop for the caller's list, with
                        // isSingleCardBoardCast left false.
                        state = SendSmartSetting(package, listEquipment[i], isBroadcast, clientTimeout);
                        if (state != State.Succeed)
                            break;
                    }
                }
                package.SpendTime = sw.ElapsedMilliseconds;
                return state;
            }
            else
            {
                return State.ProtocolUnSupported;
            }
        }

        /// <summary>
        /// 下发数据，并返回失败原因，发送命同Send，智能调试模式下才调用
        /// </summary>
        private State SendSmartSetting(PackageRequestV3 package, AbstractEquipment equipment, bool isBroadcast = false, int clientTimeout = 30000, bool isSingleCardBoardCast = false)
        {
            // Builds the same requests as Send, but SleepTime and AfterTimeout are not applied,
            // and the scanner poll comes after the result is logged rather than before.
            State result = State.Unknown;

            switch (this.EquipmentMode)
            {
                case SI.ControllerMode.EquipmentConnectionMode.TcpClient:
                    if (SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.IsMultiCard)
                    {
                        SelfTestWriteRequestCard request = new SelfTestWriteRequestCard((int)equipment.OutputId, (int)equipment.Index, package.ScanboardAddr, package.DataThree, 0, isBroadcast, (equipment as MxControllerEquipment).CabinetInfo.OutputCardID);

                        //增加全单板广播功能，允许下发指令时设置isBroadcast参数为true
                        if (isSingleCardBoardCast == false && isBroadcast)
                        {
                            // Same SubCardID 255 rule as in Send for a broadcast not limited to a
                            // single card.
                            request.SubCardID = 255;
                        }

                        if (XxControllerSelfTestToolController.Instance.WriteCardV1(equipment.IpAddress, request, clientTimeout))
                        {
                            result = State.Succeed;
                        }
                        else
                        {
                            result = State.CommunicationError;
                        }
                    }
                    else
                    {
                        SelfTestWriteRequestV1 request = new SelfTestWriteRequestV1((int)equipment.OutputId, (int)equipment.Index, package.ScanboardAddr, package.DataThree, 0, isBroadcast, 0);
                        if (XxControllerSelfTestToolController.Instance.WriteV1(equipment.IpAddress, request, clientTimeout))
                        {
                            result = State.Succeed;
                        }
                        else
                        {
                            result = State.CommunicationError;
                        }
                    }
                    break;
                case SI.ControllerMode.EquipmentConnectionMode.Mars:
                    // Mars mode sends through DataAccessorMars for this device only.
                    result = DataAccessorMars.Instance.SendData(package, false, new List<AbstractEquipment> { equipment }, isBroadcast);
                    break;
            }
            DeviceLog.LogResult(result);
            // The poll count is Timeout / 100 + 1, so Timeout 1000 gives 11 polls; a Timeout of
            // zero or less skips polling.
            if (package.Timeout > 0)
            {
                PollingScannerLogic.Instance.CheckOneScannerState(package.Timeout / 100 + 1, 100, 100, equipment);
            }

            return result;
        }
    }
}
