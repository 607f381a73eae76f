/*
 * Drives the quick screen configuration flow and a few device utility dialogs on the main form.
 * The toolbar click shows a modal setup dialog, copies its results into the form's fields and
 * builds a fresh Frm_SmartConfigScreen through CreateQuickScreenConfigDialog. That window's
 * advanced-mode event leads to ShowAdvancedConfigUI, and OnReturnToQuickConfigScreenMode rebuilds
 * the quick window from the advanced one. _stripBtLockState, swapped to 1 and back to 0, keeps the
 * toolbar click and ShowQuickConfigUI from running together. A timer and a response callback poll
 * the sender card for per-port scan board counts, and a thread-pool timer runs the upgrade program
 * to check for new versions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Collections;
using System.Windows.Forms;
using BaseDataManager.Mode.ScanBorad;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.Lct.Framework.Global;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.CloudServerManager;
using SyveTra.GigabitSystem.Log;
using SyveTra.GigabitSystem.UI;
using Nova.Message.Common;
using Nova.IO.Port;
using Nova.Windows.Forms;

namespace Nova.GigabitController
{
    public partial class FormMain
    {
        /// <summary>
        /// 打开快速配置屏体（ToolStrip按钮点击响应）
        /// </summary>
        private void toolStripButton_QuickScreenConfig_Click(object sender, EventArgs e)
        {
            ShenceDataTransfer.TransferData("一键配置", new Hashtable());
            // Proceeds only for system controller cards and only if the lock was 0; every return
            // below sets the lock back to 0. If the card type does not match or the lock is
            // already held, the click does nothing further.
            if (CustomTransform.IsSystemController(_hwCardType) && Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                bool isOtherModulesHidden = HideOtherModules(CurDisplayModule.QuickScreenConfig);
                // When _isColseDisplayAdjustment is false, this click only flips it to true,
                // releases the lock and returns, so the dialog opens on a later click.
                if (!_isColseDisplayAdjustment)
                {
                    _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                    return;
                }

                // 没有将其他界面隐藏，而是点了快速配置屏体按钮无效
                if (!isOtherModulesHidden)
                {
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                    return;
                }

                //设置快速配置弹窗单位和语言
                using (FrmSysConfigMode form = new FrmSysConfigMode(true, false))
                {
                    // The dialog receives the form's current proxy, sender, scan board, display,
                    // redundancy and modulation data. Its results are read back below according to
                    // how the dialog closed.
                    form.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
                    _fontAdjust.Attach(form);
                    form.ServerProxy = _proxy;
                    form.SenderProp = _senderProp;
                    form.SenderPropDict = _sysCOMSenderDict;
                    form.ScanBoardProp = _scanBoardProp;
                    form.LEDDisplayInfo = _ledDisplayInfoList;
                    form.SenderReduInfoList = _senderReduInfoList;
                    form.SenderModulationInfoList = _senderModulationInfoList;
                    form.ChipBuildInAttributeDict = _chipInherentPropertyDict;
                    form.SenderReduInfoDic = _senderRedundancyDic;
                    form.SenderModulationInfoDic = _senderModulationDict;
                    form.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.ScreenConfigType = ScreenConfigType.QuickScreenConfig;
                    // Cancel discards everything. OK applies the results only when SendSysCfgRes
                    // is 0. Any other dialog result saves the chosen card type, port and sender
                    // data and then shows the quick screen window.
                    DialogResult singleResult = form.ShowDialog(this);
                    if (singleResult == System.Windows.Forms.DialogResult.Cancel)
                    {
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                        return;
                    }
                    else if (singleResult == System.Windows.Forms.DialogResult.OK)
                    {
                        // A SendSysCfgRes of 0 is treated as success. Any other value leaves the
                        // form's state unchanged and only releases the lock.
                        if ((int)form.SendSysCfgRes == 0)
                        {
                            // ScanBoardProp is replaced only when the dialog returned one. The
                            // display and redundancy dictionaries are replaced only when
                            // IsAllCommInfoChanged is set.
                            LEDDisplayInfoList = form.LEDDisplayInfo;
                            if (form.ScanBoardProp != null)
                            {
                                this.ScanBoardProp = form.ScanBoardProp;
                            }
                            if (form.IsAllCommInfoChanged)
                            {
                                AllCommPortLedDisplayDic = form.AllCommPortLedDisplayDic;
                                SenderReduInfoDic = form.SenderReduInfoDic;
                            }
                            // Any previous quick window is disposed first, because
                            // CreateQuickScreenConfigDialog always assigns a new instance to
                            // _quickScreenConfig. In this branch the new window is created but not
                            // raised or centred.
                            if (_quickScreenConfig != null && !_quickScreenConfig.IsDisposed)
                            {
                                _quickScreenConfig.Dispose();
                            }
                            CreateQuickScreenConfigDialog(form.LEDDisplayInfo, form.SenderReduInfoList, form.SelectedPortName, form.ScanBoardInfo, false);
                        }
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                        return;
                    }
                    else
                    {
                        // 用于保存最后的通讯类型和端口号
                        HWCardType = form.HWCardType;
                        // Unlike the OK branch, this branch stores the dialog's card type, port,
                        // redundancy list and sender properties in the form before opening the
                        // quick window.
                        _selectedPortName = form.SelectedPortName;
                        _senderReduInfoList = form.SenderReduInfoList;
                        _senderProp = form.SenderProp; // 存储一个协议接收卡类型
                        // 隐藏发送监控
                        if (_commuMessageForm.Visible)
                        {
                            // _bShowMessageForm records that the communication message form was
                            // visible before it is hidden here.
                            _bShowMessageForm = true;
                            this._commuMessageForm.Hide();
                        }

                        if (_quickScreenConfig != null && !_quickScreenConfig.IsDisposed)
                        {
                            _quickScreenConfig.Dispose();
                        }
                        CreateQuickScreenConfigDialog(form.LEDDisplayInfo, form.SenderReduInfoList, form.SelectedPortName, form.ScanBoardInfo, false);

                        if (_quickScreenConfig.WindowState == FormWindowState.Minimized)
                        {
                            _quickScreenConfig.WindowState = FormWindowState.Normal;
                        }
                        _quickScreenConfig.BringToFront();
                        //让快速配置屏体居中
                        this.SetChildFrmShowCenter(this, _quickScreenConfig);
                    }
                }
                // Reached after the third branch; the OK and Cancel branches release the lock
                // themselves.
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        /// <summary>
        /// 创建快速配置屏体对话框
        /// </summary>
        /// <param name="ledDisplayInfoList">显示器信息</param>
        /// <param name="senderReduList">发送卡冗余信息</param>
        /// <param name="selectPortName">通讯端口</param>
        /// <param name="scanBoardVersionInfo">扫描板卡版本信息</param>
        /// <param name="isAsynchronous">是否异步</param>
        private void CreateQuickScreenConfigDialog(List<ILEDDisplayInfo> ledDisplayInfoList, List<SenderRedundancyInfo> senderReduList, string selectPortName, ScanBoardCardVer scanBoardVersionInfo, bool isAsynchronous)
        {
            // Called before _scanBoardProp is handed to the constructor below.
            EnsureScanBoardPropReady();
            _quickScreenConfig = new SyveTra.GigabitSystem.UI.Frm_SmartConfigScreen(_proxy, _senderProp, _scanBoardProp, _moduleCabinetDB, _chipInherentPropertyDict, _hwCardType, selectPortName, _programConfig, isAsynchronous);
            _quickScreenConfig.UpdateLanguage(_ledScreenConfigLangFile, _protocalLangFile);
            _quickScreenConfig.UpdateFont(_softwareFont);
            _quickScreenConfig.SenderReduInfoList = senderReduList;
            _quickScreenConfig.LEDDisplayInfo = ledDisplayInfoList;
            _quickScreenConfig.ScanBoardVersionInfo = scanBoardVersionInfo;
            // Both handlers are attached to each new instance. Every caller shown disposes the
            // previous instance before calling this method.
            _quickScreenConfig.VisibleChanged += new System.EventHandler(this.OnReShowMessageForm);
            _quickScreenConfig.EnterAdvancedConfigModeEvent += new EnterAdvancedConfigModeEventHandler(this.OnEnterAdvancedMode);
        }

        private void OnEnterAdvancedMode(object sender, EnterAdvancedConfigModeEventArgs args)
        {
            // The event's scan board data replaces the form's copy only when the config file
            // loaded successfully; the advanced UI opens either way.
            if (args.IsLoadConfigFileSuccess)
            {
                _scanBoardProp = args.ScanBoardProp;
                _scanBoardVersionInfo = args.ScanBoardVersionInfo;
            }
            //1.显示高级配置屏体
            this.ShowAdvancedConfigUI();
        }

        /// <summary>
        /// 显示高级配置界面
        /// </summary>
        private void ShowAdvancedConfigUI()
        {
            if (CustomTransform.IsSystemController(_hwCardType))
            {
                // 非59xx接收卡使用59xx屏参的解决方案
                if (_hwCardType == HardwareType.LED_NPRO)
                {
                    // For LED_NPRO cards, the field rate is forced to 60 and the graphics size to
                    // 65535 by 65535 before the advanced window reads these objects.
                    _senderProp.FieldRate = 60;
                    _graphicsDVIPortInfo.GraphicsWidth = 65535;
                    _graphicsDVIPortInfo.GraphicsHeight = 65535;
                }

                if (this._commuMessageForm.Visible)
                {
                    _bShowMessageForm = true;
                    this._commuMessageForm.Hide();
                }

                // The advanced window is created only when it is missing or disposed, using the
                // quick window's displays, port and redundancy list. Because the lines below
                // dereference it, _quickScreenConfig must exist when this runs.
                if (_ledScreenConfig == null || _ledScreenConfig.IsDisposed)
                {
                    CreateScreenConfigDialog(_quickScreenConfig.LEDDisplayInfo, _quickScreenConfig.SelectedPortName, _quickScreenConfig.SenderReduInfoList, false);
                }

                // 是否需要重新赋值
                if (!_ledScreenConfig.Visible || _ledScreenConfig.SelectedPortName != _quickScreenConfig.SelectedPortName)
                {
                    // Data is reloaded only when the advanced window is hidden or bound to a
                    // different port than the quick window. Otherwise the visible window is just
                    // restored and raised.
                    _ledScreenConfig.SelectedPortName = _quickScreenConfig.SelectedPortName;
                    _ledScreenConfig.SenderModulationInfoList = _senderModulationInfoList;
                    // A per-port display list in _allCommPortLedDisplayDic takes precedence over
                    // the quick window's list for the selected port.
                    if (_allCommPortLedDisplayDic.ContainsKey(_quickScreenConfig.SelectedPortName))
                    {
                        _ledScreenConfig.LEDDisplayInfo = _allCommPortLedDisplayDic[_quickScreenConfig.SelectedPortName];
                    }
                    else
                    {
                        _ledScreenConfig.LEDDisplayInfo = _quickScreenConfig.LEDDisplayInfo;
                    }

                    _ledScreenConfig.HWCardType = _quickScreenConfig.HWCardType;
                    _ledScreenConfig.SenderReduInfoList = _senderReduInfoList;
                    _ledScreenConfig.ScanBoardProp = _scanBoardProp;
                    // ModalID is set from the card type on the shared _senderProp object before it
                    // is handed over.
                    _senderProp.ModalID = (int)_hwCardType;
                    _ledScreenConfig.SenderProp = _senderProp;
                    _ledScreenConfig.ModuleCabinetDB = _moduleCabinetDB;
                    _ledScreenConfig.GraphicsDVIInfo = _graphicsDVIPortInfo;
                    _ledScreenConfig.CurUserLoginType = _userLoginInfo.UserLoginType;
                    _ledScreenConfig.SaveDataToHW = _saveDataToHWInfo;
                    _ledScreenConfig.IsDemoMode = _isNoHardware;
                    _ledScreenConfig.IsTestMode = _isDemoMode;
                    _ledScreenConfig.ScanBoardInfo = _scanBoardVersionInfo;

                    // isTheAsynchronous follows the ModuleID of the equipment on the selected
                    // port. An empty port name or an exception sets it to false, and a port
                    // missing from the equipment table leaves its previous value.
                    if (!string.IsNullOrEmpty(_quickScreenConfig.SelectedPortName))
                    {
                        try
                        {
                            if (_quickScreenConfig.ServerProxy.EquipmentTable.ContainsKey(_quickScreenConfig.SelectedPortName))
                            {
                                if (SyveTra.GigabitSystem.Common.HardwareInfo.HardwareInfoList.IsAsynchronous((int)_quickScreenConfig.ServerProxy.EquipmentTable[_quickScreenConfig.SelectedPortName].ModuleID))
                                {
                                    _ledScreenConfig.isTheAsynchronous = true;
                                }
                                else
                                {
                                    _ledScreenConfig.isTheAsynchronous = false;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            SystemLogCtrl.Error("Exception" + ex.Message + ":" + ex.StackTrace);
                            _ledScreenConfig.isTheAsynchronous = false;
                        }
                    }
                    else
                    {
                        _ledScreenConfig.isTheAsynchronous = false;
                    }



                    _ledScreenConfig.SetQuickConfigButtonVisible(true);

                    //让屏参居中
                    this.SetChildFrmShowCenter(this, _ledScreenConfig);

                    _ledScreenConfig.isRefreshForm = true;
                }
                else
                {
                    if (_ledScreenConfig.WindowState == FormWindowState.Minimized)
                    {
                        _ledScreenConfig.WindowState = FormWindowState.Normal;
                    }
                    _ledScreenConfig.BringToFront();
                }
                // The selected tab is updated both when data was reloaded and when the window was
                // only raised.
                _ledScreenConfig.UpdateLEDScreenConfigSelectedTab();
            }
            else if (_hwCardType == HardwareType.LED_TVCARD)    //电视卡
            {
                // A TV card needs exactly one display, and it must be a ComplexLEDDisplayInfo; any
                // other list, including null or empty, produces a warning instead.
                if (_ledDisplayInfoList != null &&
                    _ledDisplayInfoList.Count == 1 &&
                    _ledDisplayInfoList[0] is ComplexLEDDisplayInfo)
                {
                    Frm_TVScreenConfig frmConfig = new Frm_TVScreenConfig(_selectedPortName, _proxy, (ComplexLEDDisplayInfo)_ledDisplayInfoList[0], _chipInherentPropertyDict, 60);
                    frmConfig.ShowDialog();
                }
                else
                {
                    string warnMsg = string.Empty;
                    // The warning text comes from the language table, with a built-in fallback
                    // text when the key is missing.
                    if (!CustomTransform.GetLanguageString("TVCardScreenInfoError", _hsLangTable, out warnMsg))
                    {
                        //内存中不存在
                        warnMsg = "电视卡屏体信息不正确！";
                    }
                    CustomMessageBox.ShowCustomMessageBox(this, warnMsg, string.Empty, MessageBoxButtons.OK, Windows.Forms.MessageBoxIconType.Warning);
                }
            }
        }

        private void OnReturnToQuickConfigScreenMode(object sender, ScanBoardProperty scanBoard)
        {
            //0.保存配置文件
            if (scanBoard != null)
            {
                // The form keeps a clone of the passed scan board; null leaves _scanBoardProp
                // unchanged.
                _scanBoardProp = (ScanBoardProperty)scanBoard.Clone();
            }

            //1.显示快速配置屏体
            this.ShowQuickConfigUI();
        }

        /// <summary>
        /// 显示快速配置界面
        /// </summary>
        private void ShowQuickConfigUI()
        {
            if (CustomTransform.IsSystemController(_hwCardType))
            {
                // Uses the same lock as the toolbar click, so the call does nothing while the lock
                // is held. Unlike the click, it ignores the result of HideOtherModules.
                if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
                {
                    // 没有将其他界面隐藏，而是点了快速配置屏体按钮无效
                    HideOtherModules(CurDisplayModule.QuickScreenConfig);

                    if (_quickScreenConfig != null && !_quickScreenConfig.IsDisposed)
                    {
                        _quickScreenConfig.Dispose();
                    }
                    // The new quick window is built from the advanced window's current displays,
                    // redundancy list, port and scan board info, so _ledScreenConfig must exist
                    // here.
                    CreateQuickScreenConfigDialog(_ledScreenConfig.LEDDisplayInfo, _ledScreenConfig.SenderReduInfoList, _ledScreenConfig.SelectedPortName, _ledScreenConfig.ScanBoardInfo, false);

                    if (_quickScreenConfig.WindowState == FormWindowState.Minimized)
                    {
                        _quickScreenConfig.WindowState = FormWindowState.Normal;
                    }
                    _quickScreenConfig.BringToFront();
                    //让快速配置屏体居中
                    this.SetChildFrmShowCenter(this, _quickScreenConfig);

                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
            }
        }

        /// <summary>
        /// 显示设备状态设置界面
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件数据</param>
        private void EquiSetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The using block disposes the state form once its modal dialog closes.
            using (Nova.GigabitController.StateSetting.SenderStateForm statesettingform = new StateSetting.SenderStateForm(_proxy))
            {
                statesettingform.UpdateFont(_softwareFont);
                statesettingform.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
                statesettingform.ShowInTaskbar = false;
                statesettingform.StartPosition = FormStartPosition.CenterScreen;
                statesettingform.ShowDialog(this);
            }
        }

        /// <summary>
        /// 灯光调试
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件数据</param>
        private void LightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            KT8RelaySwitch.LightForm lightForm = new KT8RelaySwitch.LightForm(_proxy);
            lightForm.UpdateFont(_softwareFont);
            lightForm.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
            lightForm.ShowInTaskbar = false;
            lightForm.StartPosition = FormStartPosition.CenterScreen;
            lightForm.ShowDialog(this);
        }

        /// <summary>
        /// When called off the UI thread, it re-enters itself through Invoke, so the menu
        /// visibility is always set on the thread that owns the menu.
        /// </summary>
        private void VisbleLightTool()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate ()
                {
                    VisbleLightTool();
                }));
                return;
            }
            LightToolStripMenuItem.Visible = isVisbleLightToolStripMenuItem();
        }

        /// <summary>
        /// 阈值设定
        /// </summary>
        /// <param name="sender">事件源</param>
        /// <param name="e">事件数据</param>
        private void ThresholdToolStripMenuItem_Click(object sender, EventArgs e)
        {
            KT8RelaySwitch.ThresholdtForm thresholdtForm = new KT8RelaySwitch.ThresholdtForm(_proxy);
            thresholdtForm.UpdateFont(_softwareFont);
            thresholdtForm.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
            thresholdtForm.ShowInTaskbar = false;
            thresholdtForm.StartPosition = FormStartPosition.CenterScreen;
            thresholdtForm.ShowDialog(this);
        }


        /// <summary>
        /// 读取网口数量定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerRefrshScanCard_Tick(object sender, EventArgs e)
        {
            // Runs in two phases. While AutoRefreshIsFinish is false, each tick reads the counts
            // until CurrentRefreshCount exceeds AutoRefreshMaxCount; then it marks the cycle
            // finished and resets the counter, which the increment leaves at 1. With a maximum of
            // 3 and a start of 1, reads happen at counts 1, 2 and 3, and the fourth tick finishes
            // the cycle. The next tick clears the flag, sets the count to 1 and sends the write
            // command.
            if (!AutoRefreshIsFinish)
            {
                if (CurrentRefreshCount <= AutoRefreshMaxCount)
                {
                    ReadScanerCountOfSenderCard();
                }
                else
                {
                    AutoRefreshIsFinish = true;
                    CurrentRefreshCount = 0;
                }
                CurrentRefreshCount++;
                return;
            }
            else
            {
                AutoRefreshIsFinish = false;
                CurrentRefreshCount = 1;
                WriteSenderCardToGetScanerCount();
            }
        }

        public void WriteSenderCardToGetScanerCount()
        {
            if (string.IsNullOrEmpty(this.SelectedPortNameDefault))
            {
                SystemLogCtrl.Info("未配置默认选中串口，不发送获取网口数量指令");
                return;
            }

            // The reply is routed to CompleteRequestDealing2 under
            // WriteSenderCardToGetScanerCountTag. RequestComplete2 ignores a successful reply with
            // this tag, and a failed one ends the refresh cycle.
            PackageRequestWriteData reqWriteData = TGProtocolParser.WriteSenderCardToGetScanerCount(this.SelectedPortNameDefault, 0, 0, 0xFF, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, WriteSenderCardToGetScanerCountTag, false, null, CompleteRequestDealing2);
            if (Proxy != null)
            {
                Proxy.SendRequestWriteData(reqWriteData);
            }
            else
            {
                SystemLogCtrl.Info("代理为空，不发送获取网口数量指令");
            }
        }

        public void ReadScanerCountOfSenderCard()
        {
            if (string.IsNullOrEmpty(this.SelectedPortNameDefault))
            {
                SystemLogCtrl.Info("未配置默认选中串口，不发送获取网口数量指令");
                return;
            }

            // Like the write command, this is skipped with a log entry when no default port is set
            // or the proxy is null.
            PackageRequestReadData reqReadData = TGProtocolParser.ReadScanerCountOfSenderCard(this.SelectedPortNameDefault, 0, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, ReadScanerCountOfSenderCardTag, null, CompleteRequestDealing2);
            if (Proxy != null)
            {
                Proxy.SendRequestReadData(reqReadData);
            }
            else
            {
                SystemLogCtrl.Info("代理为空，不发送获取网口数量指令");
            }
        }

        /// <summary>
        /// 监听接收和超时事件
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="e">事件参数</param>
        private void CompleteRequestDealing2(object sender, CompletePackageRequestEventArgs e)
        {
            // Completion can arrive on a communication thread, so the handler re-invokes itself on
            // the UI thread. Any exception thrown by Invoke, such as for a closed form, is
            // swallowed.
            if (!this.InvokeRequired)    //检查调用线程是否是创建线程
            {
                if (e.Request != null)
                {
                    string tag = e.Request.Tag;
                    RequestComplete2(e.Request.PackResult, e.Request.CommResult, (AckResults)e.Request.AckCode, tag, e.Request);
                }
            }
            else
            {
                // 如果调用线程和创建线程不同，那么返回true，需要使用委托的invoke方法调用
                try
                {
                    CompletePackageRequestEventHandler theDelegate = new CompletePackageRequestEventHandler(this.CompleteRequestDealing2);
                    this.Invoke(theDelegate, new object[] { sender, e });//使用invoke方法更新界面
                }
                catch { }
            }
        }

        /// <summary>
        /// 应答命令返回处理
        /// </summary>
        private void RequestComplete2(PackageResults packageRes, CommResults comRes, AckResults ackType, string strTag, PackageBase pack)
        {
            // 通讯成功且应答正常
            if ((comRes == CommResults.SUCCESS && packageRes == PackageResults.SUCCESS && ackType == AckResults.Sucess))
            {
                // Only the read reply is parsed, matched by this literal tag string. Any request
                // that fails the success check, whatever its tag, falls to the else branch and
                // ends the refresh cycle.
                if (strTag == "ReadScanerCountOfSenderCard")
                {
                    PackageRequestReadData reader = (PackageRequestReadData)pack;
                    byte[] tagbyte = reader.Data;
                    //解析数据
                    if (reader != null&&tagbyte!=null)
                    {
                        // The reply must start with 0x02. After it, each port takes one flag byte
                        // followed by a two-byte count, read by BitConverter in the machine's byte
                        // order. A flag of 0x00 skips that port and its three bytes, and k numbers
                        // the ports from 1 whether or not they are kept.
                        if (tagbyte[0]==0x02)
                        {
                            int j = 1;
                            int k = 1;
                            bool first = true;

                            _portListInfo = new List<EquipmentStateInfo>();
                            EquipmentStateInfo onestate = null;
                            // 0xFF at any position j reaches stops the loop. For example, 02 01 05
                            // 00 00 00 00 01 03 00 FF yields port 1 with count 5 and port 3 with
                            // count 3, then stops at the FF.
                            while (j < tagbyte.Length)
                            {
                                if (tagbyte[j]==0xFF)
                                {
                                    break;
                                }
                                      
                                if (first)
                                {
                                    //过滤掉没插模块的网口
                                    if (tagbyte[j] == 0x00)
                                    {
                                        onestate = null;
                                        j += 3;
                                        k++;
                                        continue;
                                    }
                                    else
                                    {
                                        onestate = new EquipmentStateInfo();
                                        onestate.PortIndex = k;
                                        onestate.SenderIndex = 1;
                                        first = false;
                                        j++;
                                        k++;
                                    }
                                }
                                else
                                {
                                    byte[] readbyte = new List<byte>{ tagbyte[j], tagbyte[j + 1] }.ToArray();
                                    short data = BitConverter.ToInt16(readbyte, 0);
                                    onestate.ScandBordCount = data;
                                    _portListInfo.Add(onestate);
                                    first = true;
                                    onestate = null;
                                    j += 2;
                                }
                            }
                            // After the data is parsed, the timestamp is refreshed, the counter
                            // reset and the scan board grid reloaded if open; then the write
                            // command is sent again.
                            LastAutoRefreshScanCardFinishDate = DateTime.Now;
                            CurrentRefreshCount = 0;
                            if (_frm_ComplexScanBoardList != null)
                            {
                                _frm_ComplexScanBoardList.InitGridData(_portListInfo, LastAutoRefreshScanCardFinishDate);
                            }
                            WriteSenderCardToGetScanerCount();
                        }
                    }
                   
                }
            }
            else
            {
                // A failed or non-acknowledged reply marks the cycle finished, so the next timer
                // tick sends the write command again.
                AutoRefreshIsFinish = true;
                CurrentRefreshCount = 0;
            }
        }


        /// <summary>
        /// 检查版本定时器
        /// </summary>
        private void CheckVersionTimer()
        {
            // Deletes the old result file and clears the update marks, then starts a timer whose
            // first run comes after REGISTER_TO_SERVER_INTERVAL. Each run stops the timer, runs
            // the upgrade program in check mode and re-arms the timer with waitTime as both delay
            // and period, so a slow check does not start another run.
            int waitTime = GetOnlineUpgradeWaitTime();
            // Path.Combine receives one already concatenated string, so CONFIG_FOLDER must end
            // with a separator for the file to land inside that folder.
            var _checkUpdateInfo = Path.Combine(ConstValue.CONFIG_FOLDER + "UpgradeInfo.txt");
            if (File.Exists(_checkUpdateInfo))
            {
                File.Delete(_checkUpdateInfo);
            }
            DisplayIsUpdateInfo(toolStripMenuItem_help, false);
            DisplayIsUpdateInfo(ToolStripMenuItem_AutoUpdate, false);

            System.Threading.Timer outterTimer = null;  //用于检查更新后关闭外层定时器

            outterTimer = new System.Threading.Timer(delegate (object obj)
            {
                // The null checks cover a callback that runs before the constructor has returned
                // and assigned outterTimer.
                outterTimer?.Change(Timeout.Infinite, Timeout.Infinite); //终止外层定时器运行

                if (File.Exists(_checkUpdateInfo))
                {
                    File.Delete(_checkUpdateInfo); //升级软件检查更新后重新生成文件并是否更新标识 避免重复读
                }
                var softDir = Path.Combine(Application.StartupPath, "AutoUpgrade\\AutoUpgrade.exe");
                int updFlag = new Func<int>(() =>
                {
                    if (Global.IsInnerTest())//内部环境测试
                    {
                        return 1;
                    }

                    return 2;//普通用户
                })();

                // The mode argument is 1 here, while the menu's manual upgrade passes 0.
                string parameters = string.Format("1 {0} {1} {2}", ConstValue._productName, ConstValue._productVersion, updFlag);
                Global.StartProcess(softDir, parameters, true);
                // The result file is read after a fixed 2 second wait. Only a first line equal to
                // TRUE, in any letter case, marks both menu items as having an update; a missing
                // file or any other line clears them.
                System.Threading.Thread.Sleep(2000);//等待外部程序检测时生成update文件

                if (File.Exists(_checkUpdateInfo))
                {
                    using (StreamReader file = new StreamReader(_checkUpdateInfo))//获取更新标志
                    {
                        string line = null;
                        line = file.ReadLine();

                        //如果更新标志为真 则提示有更新
                        if (line != null && line.ToUpper() == "TRUE")
                        {
                            DisplayIsUpdateInfo(toolStripMenuItem_help, true);
                            DisplayIsUpdateInfo(ToolStripMenuItem_AutoUpdate, true);

                        }
                        else
                        {
                            DisplayIsUpdateInfo(toolStripMenuItem_help, false);
                            DisplayIsUpdateInfo(ToolStripMenuItem_AutoUpdate, false);
                        }
                    }
                }
                else
                {
                    DisplayIsUpdateInfo(toolStripMenuItem_help, false);
                    DisplayIsUpdateInfo(ToolStripMenuItem_AutoUpdate, false);
                }

                outterTimer?.Change(waitTime, waitTime); //开启外层定时发
            }, null, REGISTER_TO_SERVER_INTERVAL, waitTime);
        }

        /// <summary>
        /// 获取在线升级软件的检查时间
        /// </summary>
        /// <returns>时间（单位ms）</returns>
        private int GetOnlineUpgradeWaitTime()
        {
            // The default is 1200000 ms, which is 20 minutes. A BackDetectOnlineTime setting in
            // minutes overrides it, so 30 becomes 1800000 ms; a missing key, an unparsable value
            // or an exception keeps the default.
            int retValue = 1200000;
            try
            {
                //获取相应配置 单位分钟
                int tempBackDetectOnlineTime;
                if (System.Configuration.ConfigurationManager.AppSettings.AllKeys.Contains("BackDetectOnlineTime") &&
                    int.TryParse(System.Configuration.ConfigurationManager.AppSettings["BackDetectOnlineTime"].ToString(), out tempBackDetectOnlineTime))
                {
                    retValue = tempBackDetectOnlineTime * 60 * 1000; //转化为ms
                }
                return retValue;
            }
            catch (Exception)
            {
                return retValue;
            }
        }
    }
}
