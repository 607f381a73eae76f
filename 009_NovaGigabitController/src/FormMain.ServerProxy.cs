/*
 * Manages the main window's link to the device service and reacts to what that link reports.
 * createProxy builds a proxy for the current system type, initalizeProxy hooks its events on the
 * UI thread, RegisterToServer registers and updates the UI, and TerminateServerProxy unhooks and
 * ends the proxy. A failed registration, a registration-error event or a service restart starts
 * the re-register timer, whose callback rebuilds the proxy and registers again, guarded by the
 * _interlocked flag. Equipment events refresh the device list, point the Mars proxy at this proxy
 * and start asynchronous reads from the first system controller port. The file also saves scan
 * board property files, reports completed requests and releases resources on shutdown.
 */
using Nova.Equipment.Protocol.TGProtocol;
using SyveTra.GigabitSystem.ChipMaker;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.CloudServerManager;
using SyveTra.GigabitSystem.MonitorClientManager;
using SyveTra.GigabitSystem.CommonInfoAccessor;
using SyveTra.GigabitSystem.HWConfigAccessor;
using SyveTra.GigabitSystem.HWConfigAccessor.SI.MarsServiceCommunication;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;
using Nova.Lct.Framework.Common;
using Nova.Message.Common;
using Nova.IO.Port;
using Nova.Windows.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using SyveTra.GigabitSystem.MonitorClientManager;
 
namespace Nova.GigabitController
{
    /// <summary>
    /// 主窗口
    /// </summary>
    public partial class FormMain : Form,ILCTFunctionForm
    {
        #region 方法
        /// <summary>
        /// 保存扫描板带标准显示模组属性文件文件
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <returns>保存是否成功</returns>
        private bool SaveScanProFile(string fileName, ScanBoardProperty _scanBdProp)
        {
            // The changes below are made to the new instance scanBdPro, not to the _scanBdProp
            // object passed in.
            ScanBoardProperty scanBdPro = new ScanBoardProperty();
            _scanBdProp.CopyTo(scanBdPro);
            scanBdPro.ProgramVersion = "V2.0";
            // A property with a standard module but no chip property gets one derived from the
            // module's driver chip type, so the saved file carries chip settings too.
            if (null == scanBdPro.ChipPropey
                && null != scanBdPro.StandardLedModuleProp)
            {
                scanBdPro.ChipPropey = ScanBoardProperty.GetChipPropeyByChipType(scanBdPro.StandardLedModuleProp.DriverChipType);
            }

            StreamWriter stream = null;
            string strMsg = string.Empty;
            try
            {
                string directory = Path.GetDirectoryName(fileName);

                // Missing folders in the target path are created first, so the StreamWriter below
                // does not fail with DirectoryNotFoundException.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // The extra types are passed as known types: properties declared with a base type
                // may hold derived instances, and XmlSerializer throws InvalidOperationException
                // for derived types it was not told about.
                List<Type> lstType = new List<Type>(ChipDataMaker.GetExtendPropertyTypeArr());
                XmlSerializer serializer = new XmlSerializer(typeof(ScanBoardProperty), lstType.ToArray());
                stream = new StreamWriter(fileName);

                System.Xml.XmlWriter writer =  System.Xml.XmlWriter.Create(stream);

                // Serializes straight into the StreamWriter. An IO or serialization exception goes
                // to the catch, which logs it and returns false instead of throwing.
                serializer.Serialize(stream, scanBdPro);
                stream.Close();

                return true;
            }
            catch (Exception ex)
            {
                //保存失败
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error(ex.ToString());
                return false;
            }
            finally
            {
                // Runs on both the success and failure paths, so a failed save does not leave the
                // file handle open.
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// 初始化与服务交互的接口
        /// </summary>
        private void InitalizeServerProxy(SystemType sysType)
        {
            // The order matters: createProxy replaces any existing proxy, and only then does
            // initalizeProxy attach this window's handlers to the new one.
            createProxy(sysType);
            initalizeProxy(sysType);
        }

        private void createProxy(SystemType sysType)
        {
            // An existing proxy is terminated first, so its handlers are removed before the field
            // is replaced.
            if (null != _proxy)
            {
                TerminateServerProxy();
            }

            // Only these two types build a proxy here, and _curSystemType is updated only in these
            // branches.
            if (sysType == SystemType.UniqueVersion)
            {
                // Only the UniqueVersion proxy also reports device login changes and service
                // process restarts. TerminateServerProxy unhooks the restart event only when
                // _curSystemType is UniqueVersion.
                this.Proxy = new LCTServerMessageProxyAsyncDevice();
                this._curSystemType = SystemType.UniqueVersion;
                ((LCTServerMessageProxyAsyncDevice)this.Proxy).OnAsyncDeviceLoginStateChange += new EventHandler<AsyncDeviceLoginStateChangeEventArgs>(this.FormMain_OnAsyncDeviceLoginStateChange);
                ((LCTServerMessageProxy)this.Proxy).ServerProcessChanged += new EventHandler(this.FormMain_ServerProcessChanged);
            }
            else if (sysType == SystemType.TestFactory)
            {
                this.Proxy = new SyveTra.GigabitSystem.Test.LCTServerProxyTest();
                this._curSystemType = SystemType.TestFactory;
            }

            // Set after the branch, so the global system type matches the proxy that was just
            // built.
            Nova.Lct.Framework.Global.Global.G_SystemType = _curSystemType;
        }

        /// <summary>
        /// 交互类的初始化
        /// </summary>
        /// <param name="sysType"></param>
        private void initalizeProxy(SystemType sysType)
        {
            // When called off the UI thread, for example from the re-register timer callback, the
            // method re-runs itself on the UI thread through a blocking Invoke and then returns.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.initalizeProxy(sysType);
                }));
                return;
            }
            // Initalize runs before the handshake interval and the handlers are set.
            this._proxy.Initalize();
            // The handshake interval is the same value the re-register timer uses as its period.
            this._proxy.HandshakeServerProviderInterval = REGISTER_TO_SERVER_INTERVAL;     //握手间隔
            this._proxy.NotifyRegisterErrEvent += new NotifyRegisterErrEventHandler(this.OnNotifyRegisterErrEvent);
            this._proxy.CompleteConnectAllController += new EventHandler(this.OnCompleteConnectAllController);
            this._proxy.CompleteConnectEquipment += new ConnectEquipmentEventHandler(this.OnCompleteConnectEquipment);
            this._proxy.EquipmentChangeEvent += new EventHandler(this.OnEquipmentChangeEvent);
            // The upgrade-check singleton listens to the all-controllers-connected event as well,
            // alongside this window.
            this._proxy.CompleteConnectAllController += new EventHandler(UpgradeDeviceCheck.GetInstance().OnDeviceChangeEvent);
           

            // Stores this proxy as the control-system entry of the Mars adapter, then hands the
            // adapter to the application service. TerminateServerProxy clears the entry with null.
            MarsServiceCommunicationWindowsMessageAdapter.Instance().SetServerProxyDic(SoftwareSystemType.ControlSystem, this._proxy);
            SyveTra.GigabitSystem.HWConfigAccessor.PD.ApplicationService.Instance().SetMarsServiceCommunicationAdapter(MarsServiceCommunicationWindowsMessageAdapter.Instance());
        }

        /// <summary>
        /// 终止服务代理
        /// </summary>
        private void TerminateServerProxy()
        {
            // A catch-all wraps the whole teardown, so a failure while unhooking or terminating
            // never reaches createProxy.
            try
            {
                if (null == _proxy)
                    return;

                // ServerProcessChanged exists only on the UniqueVersion proxy. Removing a handler
                // through a new delegate instance works because delegate equality compares the
                // target and the method.
                if (_curSystemType == SystemType.UniqueVersion)
                {   //服务重启事件
                    ((LCTServerMessageProxy)this.Proxy).ServerProcessChanged -= new EventHandler(this.FormMain_ServerProcessChanged);
                }

                //重新注册
                _proxy.NotifyRegisterErrEvent -= new NotifyRegisterErrEventHandler(this.OnNotifyRegisterErrEvent);

                //完成设备连接
                _proxy.CompleteConnectAllController -= new EventHandler(this.OnCompleteConnectAllController);

                //完成通讯串口设备的枚举
                _proxy.CompleteConnectEquipment -= new ConnectEquipmentEventHandler(this.OnCompleteConnectEquipment);

                //有增加或减少设备
                _proxy.EquipmentChangeEvent -= new EventHandler(this.OnEquipmentChangeEvent);

                // Terminate runs after all of this window's handlers are removed, so events raised
                // while the old proxy shuts down do not reach them.
                _proxy.Terminate();
                _proxy = null;
                // _proxy is null at this point, so the adapter's control-system entry is cleared.
                MarsServiceCommunicationWindowsMessageAdapter.Instance().SetServerProxyDic(SoftwareSystemType.ControlSystem, _proxy);
            }
            catch
            {
                //do nothing
            }
        }

        /// <summary>
        /// 注册到服务中
        /// </summary>
        /// <param name="sysType">系统类型</param>
        /// <returns>是否连接成功</returns>
        private bool RegisterToServer(SystemType sysType)
        {
            // On the UI thread the registration runs here. Otherwise the method re-enters itself
            // through Invoke at the bottom and returns the same bool.
            if (!InvokeRequired)
            {
                String strLanValue = string.Empty;
                //显示"正在连接服务底层"到状态栏
                if (!CustomTransform.GetLanguageString("ConnectingToServer", _hsLangTable, out strLanValue))
                {
                    // Built-in text is used when the language table has no entry for the key.
                    strLanValue = "正在连接服务底层...";
                }
                this.ChangeProcessStatus(strLanValue);

                //连接服务是否成功
                bool bRegisterIsOk = false;

                // UniqueVersion and TestFactory register by window name and receive the server
                // version through the out argument. NetVersion registers by IP and port and reads
                // the version after success. For any other type bRegisterIsOk stays false and the
                // failure path runs.
                if (sysType == SystemType.UniqueVersion)
                {
                    bRegisterIsOk = ((LCTServerMessageProxy)this._proxy).Register(SERVER_FORM_NAME, out _serverVersion);
                }
                else if (sysType == SystemType.TestFactory)
                {
                    // The test proxy is cast on to LCTServerMessageProxy. That cast throws
                    // InvalidCastException unless LCTServerProxyTest derives from it.
                    bRegisterIsOk = ((LCTServerMessageProxy)((SyveTra.GigabitSystem.Test.LCTServerProxyTest)this._proxy)).Register(SERVER_FORM_NAME, out _serverVersion);
                }
                else if (sysType == SystemType.NetVersion)
                {
                    bRegisterIsOk = ((LCTServerNetProxy)(this._proxy)).Register(_asySystemIP, _asySystemPort);
                }

                // The bool is written into the log text as True or False.
                strLanValue = "连接服务结果：" + bRegisterIsOk;
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Info(strLanValue);

                //不能连接服务时，令按钮失效，表明连接服务失败
                if (!bRegisterIsOk)
                {
                    // On failure the controls are disabled, the window is marked as not connected,
                    // and the re-register timer is armed so retries continue until a success stops
                    // it.
                    EnabledControl(false);
                    _isConnectServer = false;

                    if (!CustomTransform.GetLanguageString("UnconnectedToServer", _hsLangTable, out strLanValue)
                        || string.IsNullOrEmpty(strLanValue))
                    {
                        strLanValue = CustomTransform.GetLanguageStringDefault("UnconnectedToServer", _hsLangTable, "异常");
                    }

                    //开启重新注册定时器
                    if (null != _reRegisterTimer)
                    {
                        // The same interval is used for the first due time and for the repeat
                        // period.
                        _reRegisterTimer.Change(REGISTER_TO_SERVER_INTERVAL, REGISTER_TO_SERVER_INTERVAL);
                    }

                    ChangeSoftwareMode(true);

                    SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("未连接到底层服务，请打开服务！");
                    this.ChangeSystemDisplay();
                }
                else
                {
                    //联网版从服务获取版本，因为联网版在本客户端无法独立取到服务版本
                    if (sysType == SystemType.NetVersion)
                    {
                        // The net version proxy knows the server version only after a successful
                        // registration, so it is read here.
                        _serverVersion = ((LCTServerNetProxy)(this._proxy)).ServerVer;
                    }

                    EnabledControl(true);
                    _isConnectServer = true;

                    if (!CustomTransform.GetLanguageString("ConnectedToServer", _hsLangTable, out strLanValue)
                        || string.IsNullOrEmpty(strLanValue))
                    {
                        strLanValue = CustomTransform.GetLanguageStringDefault("ConnectedToServer", _hsLangTable, "正常");
                    }

                    //关闭重新注册定时器
                    if (null != _reRegisterTimer)
                    {
                        // -1 for both arguments (Timeout.Infinite) stops the timer without
                        // disposing it, so a later failure can start it again.
                        _reRegisterTimer.Change(-1, -1);
                    }

                    CustomTransform.Delay(DELAYTIME, 5);
                    this.ChangeSystemDisplay();
                }

                //显示"连接服务结果到状态栏"
                ChangeProcessStatus(strLanValue);

                return bRegisterIsOk;
            }
            // Off the UI thread, this path marshals the whole method onto the UI thread.
            RegisterToServerDele registerDele = new RegisterToServerDele(RegisterToServer);
            try
            {
                // Invoke blocks until the UI thread has run RegisterToServer, then unboxes its
                // result. ObjectDisposedException and InvalidOperationException arise when the
                // form is disposed or has no handle, for example during shutdown, and both count
                // as a failed registration.
                return (bool)this.Invoke(registerDele, new object[] { sysType });
            }
            catch (ObjectDisposedException)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("RegisterToServer ObjectDisposedException");
                return false;
            }
            catch (System.InvalidOperationException)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("RegisterToServer InvalidOperationException");
                return false;
            }
        }

        /// <summary>
        /// Also called by FormMain_ServerProcessChanged with e set to null, which is fine because e
        /// is never read here.
        /// </summary>
        private void OnNotifyRegisterErrEvent(object sender, NotifyRegisterErrorEventArgs e)
        {
            if (!this.InvokeRequired)
            {
                // _bManualChangeSys is one-shot: it swallows exactly one event and then clears
                // itself.
                if (_bManualChangeSys)    //手动切换按钮，不响应服务事件
                {
                    _bManualChangeSys = false;
                    return;
                }

                UpdateAsynControl(false);

                // The countdown restarts from TOTAL_COUNTDOWN on every error event.
                _currentCount = TOTAL_COUNTDOWN;
                timer_countDown.Start();           //开始倒计时
                //开启重新注册定时器
                if (null != _reRegisterTimer)
                {
                    // The first retry comes after 7000 ms, then retries repeat every
                    // REGISTER_TO_SERVER_INTERVAL ms.
                    _reRegisterTimer.Change(7000, REGISTER_TO_SERVER_INTERVAL);
                }
            }
            else
            {
                // Marshals to the UI thread synchronously, so the sender waits until the handler
                // has run.
                NotifyRegisterErrEventHandler dele = new NotifyRegisterErrEventHandler(this.OnNotifyRegisterErrEvent);
                this.Invoke(dele, new object[] { sender, e });
            }
        }

        /// <summary>
        /// 重新注册到服务回调
        /// </summary>
        /// <param name="state"></param>
        private void TimerRegisterToServerCallBack(object state)
        {
            // Exchange writes 0 and returns the old value, and only a tick that sees 1 goes on. If
            // an earlier tick is still running, the flag is 0 and overlapping ticks return at
            // once. _interlocked must start at 1, or no retry ever runs.
            if (Interlocked.Exchange(ref _interlocked, 0) == 1)
            {
                try
                {
                    // Except for the net version, which keeps its existing proxy, a fresh proxy is
                    // built on every retry. createProxy terminates the old one first, so the old
                    // proxy's handlers are not left attached alongside the new ones.
                    if (this._curSystemType != SystemType.NetVersion)
                    {
                        this.InitalizeServerProxy(_curSystemType);
                    }

                    // RegisterToServer marshals itself onto the UI thread. On success it stops
                    // this timer.
                    RegisterToServer(this._curSystemType);

                    // Forces a device refresh. OnEquipmentChangeEvent ignores both of its
                    // arguments, so nulls are acceptable here.
                    OnEquipmentChangeEvent(null, null);    //更新控件信息
                }
                catch (Exception ex){
                    // Exceptions are logged and swallowed, so the timer thread survives and
                    // finally re-arms the flag.
                    SyveTra.GigabitSystem.Log.SystemLogCtrl.Error(string.Format("TimerRegisterToServerCallBack ex：{0}", ex));
                }
                finally
                {
                    // Restores 1 so the next tick can run, whether registration succeeded or
                    // threw.
                    Interlocked.Exchange(ref _interlocked, 1);
                }
            }
        }

        /// <summary>
        /// 重新连接所有设备
        /// </summary>
        private void OnCompleteConnectAllController(object sender, EventArgs e)
        {
            SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("所有设备完成重新连接");

            // The device list is refreshed from the proxy's table and the Mars route is pointed at
            // the same proxy before the two reporting events are sent.
            ChangeDeviceList(_proxy.EquipmentTable);
            JoinMarsRoute();
            reportShenCeData("连屏");
            ShenceDataTransfer.TransferData("启动", new Hashtable());
        }

        /// <summary>
        /// The V3 receiving-card route (028's SendScanBoardParameters.SetCommand, 038's DataAccessorMars)
        /// goes through this window's device-service proxy and the sending cards it lists.
        /// </summary>
        private void JoinMarsRoute()
        {
            // The singleton Mars proxy receives this proxy through an as cast, which yields null
            // for a proxy that is not an LCTServerMessageProxy. IsOnline copies the registration
            // state at the moment of the call, so it is refreshed on every equipment change and
            // every completed connect.
            global::SI.MarsProxy.Mars.LCTMarsServerProxy mars = global::SI.MarsProxy.Mars.LCTMarsServerProxy.Instance;
            mars.Proxy = _proxy as LCTServerMessageProxy;
            mars.IsOnline = _proxy.IsRegisted;
            mars.SetDevice();
            global::SI.ControllerMode.Equipment.SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode = global::SI.ControllerMode.EquipmentConnectionMode.Mars;
        }

        /// <summary>
        /// 设备的个数发生变更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnEquipmentChangeEvent(object sender, EventArgs e)
        {
            // No marshalling happens here: this runs on whichever thread raised the event or
            // called it.
            SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("设备变更事件的响应");

            ChangeDeviceList(_proxy.EquipmentTable);
            JoinMarsRoute();

            // When both counts are zero, an empty display dictionary is published and the method
            // returns early, skipping the reads, the timer reset and the light-tool check below.
            if (_controlSystemCount == 0 && _otherDeviceCount == 0)
            {
                this.ChangeSoftwareMode(true);
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("设备变更,数量为0!!!");
                // A fresh empty dictionary replaces the old one, so displays from devices that are
                // now gone are not kept.
                this._tempCommPortLedDisplayDict = new Dictionary<string, List<ILEDDisplayInfo>>();
                this.AllCommPortLedDisplayDic = this._tempCommPortLedDisplayDict;
                return;
            }
            else
            {
                ChangeSoftwareMode(false);
                // Hardware reads start only while registered; otherwise the method goes straight
                // to the tail.
                if (_proxy.IsRegisted)
                {
                    // The read collections are rebuilt and both read indexes reset to 0, matching
                    // the reads below, which start from element 0.
                    _sysCOMReadList = new List<ReadSysCOMInfo>();
                    _sysCOMSenderDict = new Dictionary<string, SenderProperty>();
                    _sysCOMNameList = new List<string>();
                    _curReadComIndex = 0;
                    _curReadSenderIndex = 0;

                    // EquipmentTable is enumerated under EquimentObject, so code that takes the
                    // same lock cannot change the table mid-enumeration.
                    lock (_proxy.EquimentObject)
                    {
                        // 当前系统已连接的控制卡(一次将所有存在控制卡的端口都读出)
                        foreach (string commPort in _proxy.EquipmentTable.Keys)
                        {
                            // Each port's ModuleID is turned into a card type. Only ports holding
                            // a system controller are added, to all three collections in the same
                            // order, so index 0 names the same port in each.
                            NSCardType portCardType = (NSCardType)CustomTransform.ModelIdToNSCarType((int)_proxy.EquipmentTable[commPort].ModuleID);
                            if (CustomTransform.IsSystemController(portCardType))
                            {
                                _sysCOMReadList.Add(new FormMain.ReadSysCOMInfo(commPort, portCardType));
                                _sysCOMSenderDict.Add(commPort, new SenderProperty());
                                _sysCOMNameList.Add(commPort);
                            }
                        }
                    }

                    //第一步.读取屏幕信息
                    if (_sysCOMReadList.Count > 0)    //有系统发送卡才进行下面的操作
                    {
                        // Only the first controller port is read here, and the read reports back
                        // through OnReadScreenInfoCompelete.
                        string cardCommPort = _sysCOMReadList[0].PortName;   //获取第一个控制卡
                        NSCardType portCardType = _sysCOMReadList[0].HWCardType;     //获取卡类型

                        this._tempCommPortLedDisplayDict = new Dictionary<string, List<ILEDDisplayInfo>>();
                        this._tempRedundancyDict = new Dictionary<string, List<SenderRedundancyInfo>>();

                        //读取第一个控制卡上的第一个屏幕信息
                        ReadOneCommPortScreenInfo(cardCommPort, portCardType);
                    }

                    //第二步.读取发送卡固有信息
                    if (_sysCOMNameList.Count > 0)
                    {
                        // Started right after the screen read without waiting for it; all three
                        // reads run asynchronously and finish through their own callbacks.
                        ReadOneCommPortSenderInherent(_sysCOMNameList[0]);           // 读取第一个发送卡的固有设置
                    }

                    //第三步.读取发送卡调制方式  
                    if (_sysCOMNameList.Count > 0)
                    {
                        // The modulation dictionary is replaced before the read starts.
                        // _sysCOMReadList[0] and _sysCOMNameList[0] refer to the same port,
                        // because both lists were filled together.
                        _tempSenderModulationDict = new Dictionary<string, List<SenderModulationInfo>>();
                        ReadOneCommPortSenderModulation(_sysCOMNameList[0], _sysCOMReadList[0].HWCardType);
                    }
                }
            }

            ResetSendDVIEnableTimer();

            // The light tool is shown only when a user is logged in as Admin or
            // MaintenanceEngineer.
            if (null != _userLoginInfo && (_userLoginInfo.UserLoginType == UserLoginType.Admin || _userLoginInfo.UserLoginType == UserLoginType.MaintenanceEngineer))
            {
                VisbleLightTool();
            }
        }

        /// <summary>
        /// 服务重启事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMain_ServerProcessChanged(object sender, EventArgs e)
        {
            SyveTra.GigabitSystem.Log.SystemLogCtrl.Info("服务重启......");

            // A service restart is handled like a registration error: the countdown and
            // re-register timer start. While _bManualChangeSys is set, the restart is swallowed
            // along with that flag.
            OnNotifyRegisterErrEvent(sender, null);
            ResetSendDVIEnableTimer();
        }

        private void ResetSendDVIEnableTimer()
        {
        }

        /// <summary>
        /// 完成设备连接事件
        /// </summary>
        private void OnCompleteConnectEquipment(object sender, ConnectEquipmentEventArgs e)
        {
            // Only the port currently selected in the UI triggers a refresh; completions on other
            // ports are ignored.
            if (e.PortName == _selectedPortName)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("OnCompleteConnectEquipment");
                ChangeDeviceList(_proxy.EquipmentTable);
            }
        }

        /// <summary>
        /// 请求地处理
        /// </summary>
        private void BeginRequestDealing(object sender, BeginPackageRequestEventArgs e)
        {

        }

        /// <summary>
        /// 请求完毕处理
        /// </summary>
        private void CompleteRequestDealing(object sender, CompletePackageRequestEventArgs e)
        {
            // Marshals onto the UI thread. Events without a request are ignored, and the request's
            // Tag is passed on as the operation type.
            if (!this.InvokeRequired)
            {
                if (null != e.Request)
                {
                    string opType = e.Request.Tag;  
                    RequestComplete(e.Request.PackResult, e.Request.CommResult, (AckResults)e.Request.AckCode, opType, e.Request);
                }
            }
            else
            {
                CompletePackageRequestEventHandler dele = new CompletePackageRequestEventHandler(CompleteRequestDealing);
                this.Invoke(dele, new object[] { sender, e });
            }
        }

        /// <summary>
        /// 请求完成的处理
        /// </summary>
        /// <param name="packageRes"></param>
        /// <param name="comRes"></param>
        /// <param name="ackType"></param>
        /// <param name="strTag"></param>
        private void RequestComplete(PackageResults packageRes, CommResults comRes, AckResults ackType, string strTag,PackageBase pack)
        {

            // A request counts as failed if any of the ack, communication or package results is
            // not Success. Only the tags checked below produce a message; all other tags are
            // handled silently.
            if (ackType != AckResults.Success || comRes != CommResults.Success || packageRes != PackageResults.Success)
            {
                if (strTag == "SetSender_SoftwareSpace")
                {
                    string tipStr = string.Empty;
                    if (!CustomTransform.GetLanguageString("SaveScreenInfoFault", _hsLangTable, out tipStr))
                    {
                        tipStr = "屏体信息存储到硬件失败！";
                    }
                    CustomMessageBox.ShowCustomMessageBox(this,
                                                tipStr, string.Empty,
                                                MessageBoxButtons.OK, MessageBoxIconType.Warning);
                }
                else if (strTag == "ReadControllerModelId")
                {
                    string tipStr = string.Empty;
                    if (!CustomTransform.GetLanguageString("UnknownDeviceType", _hsLangTable, out tipStr))
                    {
                        tipStr = "读取硬件类型失败，无法判断硬件种类！";
                    }
                    CustomMessageBox.ShowCustomMessageBox(this,
                                                tipStr, string.Empty,
                                                MessageBoxButtons.OK, MessageBoxIconType.Warning);
                    // A failed model-ID read leaves the hardware type unknown, so the controls are
                    // disabled.
                    EnabledControl(false);
                }
               
            }
            else
            {
                // The success message is shown for this completion tag only.
                if (strTag == "SetEthernetPortScannerXY_Complete")
                {
                    string tipStr = string.Empty;
                    if (!CustomTransform.GetLanguageString("SendScreenInfoSuccessful", _hsLangTable, out tipStr))
                    {
                        tipStr = "发送屏体信息到硬件成功！";
                    }
                    CustomMessageBox.ShowCustomMessageBox(this, tipStr, "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                }
                else if (strTag == "ReadControllerModelId")
                {
                    int modelId = 0;
                    // Parses the model ID from the read reply, maps it to a card type and stores
                    // it through the HWCardType property. An unknown type warns the user and
                    // disables the controls.
                    TGProtocolParser.ParseControllerModelId((PackageRequestReadData)pack, out modelId);
                    HWCardType = (NSCardType)CustomTransform.ModelIdToNSCarType(modelId);
                    SyveTra.GigabitSystem.Log.SystemLogCtrl.Info("读取到设备类型:" + _hwCardType);
                    if (_hwCardType == NSCardType.TSUnknowCard)
                    {
                        string tipStr = string.Empty;
                        if (!CustomTransform.GetLanguageString("NoModuleID", _hsLangTable, out tipStr))
                        {
                            tipStr = "设备类型未知，无法继续操作！";
                        }
                        CustomMessageBox.ShowCustomMessageBox(this,
                                                    tipStr, string.Empty,
                                                    MessageBoxButtons.OK, MessageBoxIconType.Warning);
                        EnabledControl(false);
                    }
                }
            }
        }

        /// <summary>
        /// 读取某个接收卡端口上的屏幕信息
        /// </summary>
        /// <param name="commPort">发送卡通讯口</param>
        private void ReadOneCommPortScreenInfo(string commPort, NSCardType cardType)
        {
            // The accessor is kept in a field and replaced on each call. The result arrives later
            // through OnReadScreenInfoCompelete.
            _screenInfoAccessor = new ScreenInfoAccessor(_proxy, cardType, commPort);
            _screenInfoAccessor.LoadDviScreenInfoFromHW(new LoadCommonInfoCompeleteCallBack(OnReadScreenInfoCompelete));
        }

        /// <summary>
        /// 读取某个接收卡端口上的冗余信息
        /// </summary>
        /// <param name="commPort">发送卡通讯口</param>
        private void ReadOneCommPortRedundancyInfo(string commPort, NSCardType cardType)
        {
            // The redundancy accessor is not stored; only the callback receives the result.
            new SyveTra.GigabitSystem.CommonInfoAccessor.RedundancyInfoAccessor(_proxy, cardType, commPort).LoadReduInfoFromHW(new LoadCommonInfoCompeleteCallBack(OnReadReduInfoComplete));
        }

        /// <summary>
        /// 读取某个接收卡端口上的发送卡固有信息
        /// </summary>
        /// <param name="commPort">发送卡通讯口</param>
        private void ReadOneCommPortSenderInherent(string commPort)
        {
            // The accessor is stored because ReadOneCommPortHDMIInfo reuses it.
            _senderPropAccessor = new SenderPropertyAccessor(_proxy, commPort);
            _senderPropAccessor.GetInherentSetting(0, new CompleteReadSenderInherent(OnCompleteReadSenderInherent), commPort);
        }

        /// <summary>
        /// 读取某个接收卡端口上的HDMI设置信息
        /// </summary>
        /// <param name="commPort">发送卡通讯口</param>
        private void ReadOneCommPortHDMIInfo(string commPort)
        {
            // Uses the accessor created by ReadOneCommPortSenderInherent, so that method must have
            // run first, or _senderPropAccessor is null.
            _senderPropAccessor.GetHDMISetting(0, new CompleteReadHDMIConfig(OnCompleteReadHDMISetting), commPort);
        }

        /// <summary>
        /// 读取某个接收卡端口上的调制方式信息
        /// </summary>
        /// <param name="commPort">发送卡通讯口</param>
        private void ReadOneCommPortSenderModulation(string commPort, NSCardType cardType)
        {
            // Like the screen read: the accessor is stored, and the result arrives through
            // OnReadSenderModulationInfoComplete.
            _senderModulationInfoAccessor = new SenderModulationInfoAccessor(_proxy, cardType, commPort);
            _senderModulationInfoAccessor.LoadSenderModulationInfoFromHW(new LoadCommonInfoCompeleteCallBack(OnReadSenderModulationInfoComplete));
        }
        /// <summary>
        /// 获取方法调用堆栈中，调用所有方法的链表
        /// </summary>
        /// <returns></returns>
        private static string GetStackTraceModelName()
        {

            // Frame 0 is this method, so the loop starts at 1. The walk stops at the first frame
            // whose IL offset is -1 (unknown).
            StackFrame[] sfs = new StackTrace().GetFrames();
            string NoAddedStrs = "ResponseWrite,ResponseWriteError,";
            string theMethodString = string.Empty;
            string methodName = string.Empty;
            for (int i = 1; i < sfs.Length; i++)
            {
                if (-1 == sfs[i].GetILOffset()) break;
                methodName = sfs[i].GetMethod().Name;
                // This is a substring test on the comma-separated list, so any name contained in
                // it, such as Write, is skipped as well.
                if (NoAddedStrs.Contains(methodName)) continue;
                // Each name is prepended, so the outermost caller comes first. If A calls this
                // method and B calls A, the text becomes "B()->A()->" and TrimEnd turns it into
                // "B()->A()".
                theMethodString = methodName + "()->" + theMethodString;
            }
            sfs = null;
            methodName = null;
            NoAddedStrs = null;
            return theMethodString.TrimEnd(new char[] { '-', '>' });
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        private void FinallyClearResource()
        {
            // All steps share one try, so the first exception is logged and every later step is
            // skipped.
            try
            {
                #region 取消事件
                if (null != _uc_MonitorInfo)
                {
                    _uc_MonitorInfo.OneErrInfoFrm.ClickFaultOrAlarmInfoEvent -= OnOneErrInfoFrm_ClickErrInfoEvent;
                }

                #endregion

                if (null != _proxy)
                {
                    // The proxy unregisters from the service only for UniqueVersion and
                    // NetVersion; a TestFactory proxy is only terminated.
                    if (_curSystemType == SystemType.UniqueVersion)
                    {
                        ((LCTServerMessageProxy)this._proxy).UnRegister();
                    }
                    else if (_curSystemType == SystemType.NetVersion)
                    {
                        ((LCTServerNetProxy)(this._proxy)).UnRegister();
                    }

                    _proxy.Terminate();
                }

                if (null != _moduleCabinetDB)
                {
                    _moduleCabinetDB.Close();

                }

                // The timer is stopped, disposed and set to null, and RegisterToServer checks for
                // null before touching it.
                if (null != _reRegisterTimer)
                {
                    _reRegisterTimer.Change(-1, -1);
                    _reRegisterTimer.Dispose();
                    _reRegisterTimer = null;
                }
                ProgramConfig.SaveConfigFile(ConstValue.APPLICATION_CONFIG_FILE, _programConfig);

                if (_myStartProcessList != null)
                {
                    for (int i = 0; i < _myStartProcessList.Count; i++)
                    {
                        // CloseMainWindow only asks each still-running process to close its main
                        // window; it neither waits for the process nor kills it.
                        if (!_myStartProcessList[i].HasExited)
                        {
                            _myStartProcessList[i].CloseMainWindow();
                        }
                    }
                }
                KillProcess(NEWPLUGNAME);

                if (_frmPointDetect != null)
                {
                    if (!_frmPointDetect.IsDisposed)
                    {
                        // The point-detection form is flagged only while it is not disposed.
                        this._frmPointDetect.IsCloseWindow = true;
                    }
                }
            }
            catch (Exception ex)
            {
                SyveTra.GigabitSystem.Log.SystemLogCtrl.Error("Error:" + ex.ToString());
            }
        }

        private void toolStripMenuItem_Reconnect_Click(object sender, EventArgs e)
        {
            // The report is sent before the TestFactory check, so every click is reported.
            ShenceDataTransfer.TransferData("重新连接", new Hashtable());
            if (this._curSystemType == SystemType.TestFactory)
            {
                return;
            }

            string strLangValue = "";
            if (!CustomTransform.GetLanguageString("Unknown", _hsLangTable, out strLangValue))
            {
                strLangValue = "未知";
            }

            // The device labels show the "unknown" text until the device events fill them in
            // again.
            label_ControlSystemCount.Text = strLangValue;
            label_AsynComInfo.Text = strLangValue;
            label_OtherDeviceCount.Text = strLangValue;
            label_AsynTypeInfo.Text = strLangValue;
            label_AsynTypeCountInfo.Text = strLangValue;

            if (_curSystemType == SystemType.UniqueVersion)
            {
                // UniqueVersion reconnects, waits, then sends the monitor client an update
                // command. EndInvoke blocks until the command finishes and rethrows its exception,
                // which the catch logs.
                _proxy.ConnectController();
                try
                {
                    CustomTransform.Delay(1000, 20);
                    Action updateAction = new Action(() =>
                    {
                        MonitorClient.Instance().SendCommand(2, "Update", null);
                    });
                    IAsyncResult asyncResult = updateAction.BeginInvoke(null, null);
                    updateAction.EndInvoke(asyncResult);
                }
                catch (Exception ex)
                {
                    SyveTra.GigabitSystem.Log.SystemLogCtrl.Error(ex.ToString());
                }
            }
            else if (_curSystemType == SystemType.NetVersion)
            {
                // The net version only reconnects and sends no update command.
                _proxy.ConnectController();
            }
        }

        /// <summary>
        /// 查看所有通信协议
        /// </summary>
        private void toolStripMenuItem_CommuMessageList_Click(object sender, EventArgs e)
        {
            // The same form instance is reused and shown modelessly, without a taskbar entry.
            this._commuMessageForm.ShowInTaskbar = false;
            this._commuMessageForm.Show();
        }

        private void OnReShowMessageForm(object sender, EventArgs e)
        {
            // _bShowMessageForm is one-shot: the first call shows the message form and clears it,
            // and later calls only bring the main window to the front.
            if (_bShowMessageForm)
            {
                this._commuMessageForm.Show();
                this._bShowMessageForm = false;
            }
            else
            {
                this.BringToFront();
            }
        }
        /// <summary>
        /// 数据库操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton_dataBaseManager_Click(object sender, EventArgs e)
        {
            // The database must be open first. If it is not, the user is asked to select an Access
            // database, and the click is abandoned if that fails.
            if (null == _moduleCabinetDB || !_moduleCabinetDB.IsOpenDataBase)
            {
                if(false == SelectDataBase(SyveTra.GigabitSystem.UI.Frm_SelectDataBase.CreateType.AccessDb))
                {
                    return;
                }
            }
            // _stripBtLockState is a re-entry guard: Exchange sets 1 and the body runs only if the
            // old value was 0, and both branches set it back to 0.
            if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                // The manager form is created lazily, and again after it is disposed, then given
                // the database, language files and font.
                if (null == _dataBaseManager || _dataBaseManager.IsDisposed)
                {
                    _dataBaseManager = new Nova.Control.ModuleCabinetControl.Form_ModuleCabinet();
                    _dataBaseManager.ModuleCabinetDataBse = _moduleCabinetDB;
                    _dataBaseManager.UpdateLanguage(_databaseLangFile, _protocalLangFile);
                    _dataBaseManager.UpdateFont(_softwareFont);
                }

                bool isHideOthers = HideOtherModules(CurDisplayModule.LibraryManager);
                // While _isColseDisplayAdjustment is false, this pass only sets it to true and
                // releases the guard without centring the form.
                if (!_isColseDisplayAdjustment)
                {
                    _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
                else
                {
                    // The form is centred only when HideOtherModules returned true.
                    if (isHideOthers)
                    {
                        SetChildFrmShowCenter(this, _dataBaseManager);        //窗体居中显示
                    }

                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
            }
        }
       
        #endregion
    }
}
