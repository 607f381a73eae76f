/*
 * Handles the screen configuration command. For system-controller cards it opens a modal
 * FrmSysConfigMode dialog, then reads device parameters on a background task and passes the
 * dialog's results back to the UI thread. The UI thread then opens, refreshes or replaces the
 * screen configuration window or the reload window. One receiving-card type gets a separate dialog
 * instead. The integer flag _stripBtLockState is set with Interlocked.Exchange and written back to
 * 0 on the handler's and the worker's exit paths, and DeviceInfoOpreate fills shared global flags
 * from the device while holding _deviceInfoOperateLock. The file also rebuilds the user-defined
 * command menu, restores pending .utmp update files and starts the auto-upgrade process.
 */
#region using

using SyveTra.GigabitSystem.Common.Extensions;
using Nova.Control;
using Nova.Control;
using Nova.Drawing;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.CloudServerManager;
using SyveTra.GigabitSystem.UI;
using SyveTra.Ncp.Manager;
using BaseDataManager;
using BaseDataManager.DataManager;
using LCT.DataManager.TGDataManager;
using LCT.Config.ConfigInformation;
using LCT.Global.Global;
using Global = LCT.Global.Global;
using LCT.Utils.Models;
using SyveTra.GigabitSystem.Control;
using Nova.Xml;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Nova.Lct.Framework.Common.Config;
using SyveTra.GigabitSystem.Log;

#endregion using //---------------

namespace Nova.GigabitController
{
    public partial class FormMain : Form, ILCTFunctionForm
    {
        #region 点击显示屏配置亮灯菜单

        /// <summary>
        /// Click handler for the screen configuration button. Only system-controller card types go
        /// through the FrmSysConfigMode flow, HW_TVCARD_RecvCard gets its own dialog, and any other
        /// card type only sends the analytics event. Exceptions are logged, and the finally block
        /// writes 0 to the lock flag whichever branch ran.
        /// </summary>
        private void toolStripButton_LED_Click(object sender, EventArgs e)
        {
            DialogResult res;
            try
            {
                // Sent with an empty property table before any card-type check, so it goes out
                // even when no window opens.
                ShenceDataTransfer.TransferData("显示屏配置", new Hashtable());
                if (CustomTransform.IsSystemController(_hwCardType))
                {
                    // Interlocked.Exchange stores 1 and returns the previous value, so the test
                    // and the set happen as one step. A non-zero previous value means the flag was
                    // already taken, and the handler returns.
                    if (Interlocked.Exchange(ref _stripBtLockState, 1) != 0) { return; }

                    // Other modules are asked to hide before the dialog opens. A false result in
                    // hasNoOtherModule stops the flow at the check below.
                    bool hasNoOtherModule = HideOtherModules(CurDisplayModule.ScreenConfig);
                    hasNoOtherModule = HideOtherModules(CurDisplayModule.PingBossReload);//有一个窗体隐藏失败，则不打开新窗体

                    // When _isColseDisplayAdjustment is false, this click only flips it to true,
                    // releases the flag and returns, so the dialog opens on a later click.
                    if (!_isColseDisplayAdjustment)
                    {
                        _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                        return;
                    }

                    if (!hasNoOtherModule)
                    {
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                        return;
                    }

                    // A new dialog is built for each click and disposed when the using block ends.
                    using (FrmSysConfigMode frmConfig = new FrmSysConfigMode(false, false))
                    {
                        #region 初始化FrmSysConfigMode

                        // Copies the form's current state into the dialog. Any exception here is
                        // swallowed, and the dialog is shown with whatever was set before it.
                        try
                        {
                            frmConfig.UpdateLanguage(_frmMainLangFile, _protocalLangFile);

                            _fontAdjust.Attach(frmConfig);
                            frmConfig.ServerProxy = _proxy;
                            frmConfig.SenderProp = _senderProp;
                            frmConfig.SenderPropDict = _sysCOMSenderDict;
                            frmConfig.ScanBoardProp = _scanBoardProp;
                            frmConfig.LEDDisplayInfo = _ledDisplayInfoList;
                            frmConfig.SenderReduInfoList = _senderReduInfoList;
                            frmConfig.SenderModulationInfoList = _senderModulationInfoList.DeepClone(); //不做引用传递，防止有修改
                            frmConfig.ChipBuildInAttributeDict = _chipInherentPropertyDict;
                            frmConfig.SenderReduInfoDic = _senderRedundancyDic;
                            frmConfig.SenderModulationInfoDic = _senderModulationDict.DeepClone();//不做引用传递，防止有修改
                            frmConfig.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
                            frmConfig.ScreenConfigType = ScreenConfigType.AdvancedScreenConfig;
                            frmConfig.StartPosition = FormStartPosition.CenterParent;
                        }
                        catch (Exception)
                        {}
                        #endregion

                        // ShowDialog blocks until the user closes the dialog. Every later branch
                        // depends on res, and Cancel skips all state updates.
                        res = frmConfig.ShowDialog(this);

                        // Read as soon as the dialog closes, because both the branch below and
                        // ApplyReadRxCfgxAfterOk depend on IsPingBossReloadShow.
                        IsPingBossReloadShow = frmConfig.loadFileFromPingBoss;
                        Form_LEDScreenConfig.IsOnlineCheck = false;
                        if (res != DialogResult.Cancel)
                        {
                            SelectedPortName = frmConfig.SelectedPortName;
                        }

                        // Parameter reading runs off the UI thread while the progress form is
                        // shown. ReadRxCfgxAndInitFrm and the UI methods it invokes call
                        // CloseProcessForm on their return paths.
                        Task.Factory.StartNew(() =>
                        {
                            Application.DoEvents();
                            ReadRxCfgxAndInitFrm(frmConfig, res);
                        });

                        // The localized text is looked up by key. When the key is missing, the
                        // built-in text is used, so the progress form always has a message.
                        string loginMsgString = String.Empty;
                        if (!CustomTransform.GetLanguageString("ReadScreenConfigParams", _hsLangTable, out loginMsgString))
                        {
                            loginMsgString = "正在读取配屏参数... ...";
                        }
                        ShowProcessForm(loginMsgString, false);

                        // Cancel leaves all windows as they were. When the dialog chose the reload
                        // path, the reload window is shown, and any open screen configuration
                        // window is closed and set to null so that it is created again later.
                        if (res != DialogResult.Cancel)
                        {
                            if (IsPingBossReloadShow)
                            {
                                _ledScreenReload.SetNCPTipVisible(frmConfig.NCPTipVisble);
                                _ledScreenReload.Show();
                                EnsureChildFormOnVisibleScreen(_ledScreenReload);
                                _ledScreenReload.BringToFront();
                                if (_ledScreenConfig != null)
                                {
                                    _ledScreenConfig.CloseFormWhenUseScreenReload();
                                    _ledScreenConfig = null;
                                }
                            }
                            else if (_ledScreenConfig != null && !_ledScreenConfig.IsDisposed)
                            {
                                // Otherwise an existing, undisposed configuration window gets the
                                // login type and the local-file choice from the dialog and is
                                // brought to the front. If none exists, nothing is shown here, and
                                // the UI methods called from ReadRxCfgxAndInitFrm may create it.
                                _ledScreenConfig.CurUserLoginType = _userLoginInfo.UserLoginType;
                                _ledScreenConfig.IsFileLoad = frmConfig.GetRadioButton_LocalCfgFileState();
                                if (!_ledScreenConfig.Visible)
                                    _ledScreenConfig.Show();
                                EnsureChildFormOnVisibleScreen(_ledScreenConfig);
                                _ledScreenConfig.BringToFront();
                            }
                        }
                    }

                    // Written once the dialog has closed, while ReadRxCfgxAndInitFrm may still be
                    // running on its task. That method writes 0 again on its own paths.
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
                else if (_hwCardType == NSCardType.HW_TVCARD_RecvCard)
                {
                    //电视卡：显示亮灯调试界面
                    if ((_ledDisplayInfoList != null) && (_ledDisplayInfoList.Count == 1) && _ledDisplayInfoList[0] is ComplexLEDDisplayInfo)
                    {
                        // Reached only when the display list holds exactly one entry and that
                        // entry is a ComplexLEDDisplayInfo. The cast relies on that check.
                        Frm_TVScreenConfig frm = new Frm_TVScreenConfig(_selectedPortName, _proxy,
                            (ComplexLEDDisplayInfo)_ledDisplayInfoList[0], _chipInherentPropertyDict, 60);
                        frm.ShowDialog();
                    }
                    else 
                    {
                        // Any other display list produces a localized warning instead, with the
                        // built-in text as the fallback.
                        string loginMsgString = String.Empty;
                        if (!CustomTransform.GetLanguageString("TVCardScreenInfoError", _hsLangTable, out loginMsgString))
                        {
                            loginMsgString = "电视卡屏体信息不正确！";
                        }
                    Nova.Windows.Forms.CustomMessageBox.ShowCustomMessageBox(this, loginMsgString, "", MessageBoxButtons.OK, Nova.Windows.Forms.MessageBoxIconType.Warning); 
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the stack trace.
                SystemLogCtrl.Error(ex.Message);
            }
            finally
            {
                // Runs on every exit from the handler, whatever branch was taken.
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        #region Helper

        /// <summary>切换到 UI 线程执行短操作；主线程可用 ShowDialog 时用 Invoke 保证顺序可见。</summary>
        private void InvokeUiShort(Action action)
        {
            // Nothing runs when the action is null or the form is already disposed. The caller
            // gets no error, but the work is not done.
            if (action == null || IsDisposed)
            {
                return;
            }

            // From a worker thread, Invoke blocks until the UI thread has run the action, so the
            // caller's next log line comes after the UI update. On the UI thread the action runs
            // directly.
            if (InvokeRequired)
            {
                Invoke(action);
            }
            else
            {
                action();
            }
        }

        /// <summary>屏体配置对话框已关闭时，根据 DialogResult 更新配置数据和接收卡参数</summary>
        public void ReadRxCfgxAndInitFrm(FrmSysConfigMode frmConfig, DialogResult res)
        {
            // Called from the task started by the click handler, so this runs on a worker thread.
            // All window work is passed through InvokeUiShort.
            SystemLogCtrl.Info($"[ScreenOpenPerf] ReadRxCfgxAndInitFrm BEGIN, res={res}");

            try
            {
                // Both Cancel and a null dialog release the lock flag and close the progress form
                // before returning, so the UI is not left in its busy state.
                if (res == DialogResult.Cancel)
                {
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                    CloseProcessForm();
                    SystemLogCtrl.Info("[ScreenOpenPerf] ReadRxCfgxAndInitFrm END Cancel");
                    return;
                }

                if (frmConfig == null)
                {
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                    CloseProcessForm();
                    SystemLogCtrl.Info("[ScreenOpenPerf] ReadRxCfgxAndInitFrm END null");
                    return;
                }

                // For OK, device parameters are read under _deviceInfoOperateLock, which
                // serializes DeviceInfoOpreate with other holders of that lock. The dialog's
                // results are then applied on the UI thread.
                if (res == DialogResult.OK)
                {
                    lock (_deviceInfoOperateLock)
                    {
                        DeviceInfoOpreate();
                    }

                    InvokeUiShort(() => ApplyReadRxCfgxAfterOk(frmConfig));
                    SystemLogCtrl.Info("[ScreenOpenPerf] ReadRxCfgxAndInitFrm END OK");
                }
                else
                {
                    // For any result other than OK or Cancel, the card type, port, redundancy list
                    // and sender properties are copied from the dialog first. DeviceInfoOpreate
                    // then reads the device for this _selectedPortName.
                    _hwCardType = frmConfig.HWCardType;
                    _selectedPortName = frmConfig.SelectedPortName;
                    _senderReduInfoList = frmConfig.SenderReduInfoList;
                    _senderProp = frmConfig.SenderProp;

                    lock (_deviceInfoOperateLock)
                    {
                        DeviceInfoOpreate();
                    }

                    // For this system type the receiving-card page is forced to the normal view,
                    // replacing whatever state DeviceInfoOpreate chose.
                    if (_curSystemType == Nova.Lct.Framework.Common.SystemType.Colorlight)
                    {
                        _curScanBdState = ScanBdShowType.NormalScanBd;
                    }
                    SystemLogCtrl.Info("接收卡页签状态" + _curScanBdState.ToString());

                    // For DEV_SCAN_BD_X3, the sender field rate becomes 60 and both graphics
                    // dimensions become 0xFFFF before the window is updated.
                    if (_hwCardType == NSCardType.DEV_SCAN_BD_X3)
                    {
                        if (_senderProp != null)
                        {
                            _senderProp.FieldRate = 60.0f;
                        }
                        _graphicsDVIPortInfo.GraphicsWidth = 0xFFFF;
                        _graphicsDVIPortInfo.GraphicsHeight = 0xFFFF;
                    }

                    // isAsynchronous becomes true only when all of these hold: the port name is
                    // non-empty, the dialog has a proxy whose equipment table contains that port,
                    // and the hardware list reports the port's ModuleID as asynchronous. Any
                    // missing piece leaves it false.
                    bool isAsynchronous = false;
                    if (!string.IsNullOrEmpty(frmConfig.SelectedPortName)
                        && frmConfig.ServerProxy != null
                        && frmConfig.ServerProxy.EquipmentTable != null
                        && frmConfig.ServerProxy.EquipmentTable.ContainsKey(frmConfig.SelectedPortName))
                    {
                        if (SyveTra.GigabitSystem.Common.HardwareInfo.HardwareInfoList.IsAsynchronous((int)frmConfig.ServerProxy.EquipmentTable[frmConfig.SelectedPortName].ModuleID))
                        {
                            isAsynchronous = true;
                        }
                    }

                    // The flag is computed here on the worker thread and passed to the UI method
                    // as a plain value.
                    InvokeUiShort(() => ApplyReadRxCfgxScreenConfigUi(frmConfig, isAsynchronous));
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged in full and gets the same cleanup as Cancel: the flag is
                // released and the progress form closed.
                SystemLogCtrl.Error($"ReadRxCfgxAndInitFrm:{ex}");
                Interlocked.Exchange(ref _stripBtLockState, 0);
                CloseProcessForm();
                SystemLogCtrl.Info("[ScreenOpenPerf] ReadRxCfgxAndInitFrm END exception");
            }
        }

        /// <summary>
        /// 步骤 1 结果为 OK：根据用户在屏幕配置界面选择的数据做持久化和打开配置窗体等 UI 操作。
        /// </summary>
        private void ApplyReadRxCfgxAfterOk(FrmSysConfigMode frmConfig)
        {
            // Only a successful send changes state. With any other result, this method only
            // releases the flag and closes the progress form.
            if (frmConfig.SendSysCfgRes == FrmSysConfigMode.SendSysConfigRes.Success)
            {
                if (!IsPingBossReloadShow)
                {
                    // A null ScanBoardProp from the dialog leaves the form's current value in
                    // place.
                    if (frmConfig.ScanBoardProp != null)
                        this.ScanBoardProp = frmConfig.ScanBoardProp;

                    SenderReduInfoList = frmConfig.SenderReduInfoList;
                    SenderModulationInfoList = frmConfig.SenderModulationInfoList;

                    //所有通讯口的接收卡信息是否有修改
                    if (frmConfig.IsAllCommInfoChanged)
                    {
                        // The per-port dictionaries are replaced only when the dialog reports that
                        // some port's receiving-card data changed.
                        AllCommPortLedDisplayDic = frmConfig.AllCommPortLedDisplayDic;
                        SenderReduInfoDic = frmConfig.SenderReduInfoDic;
                    }

                    // A configuration window is created only if none exists, before
                    // LEDDisplayInfoList is updated. An existing window is kept and only flagged
                    // below.
                    if (_ledScreenConfig == null)
                    {
                        CreateScreenConfigDialog(frmConfig.LEDDisplayInfo, frmConfig.SelectedPortName, frmConfig.SenderReduInfoList, false);
                    }

                    LEDDisplayInfoList = frmConfig.LEDDisplayInfo;
                    if (_ledScreenConfig != null && !_ledScreenConfig.IsDisposed)
                    {
                        // Marks the existing or just-created window with both send flags set to
                        // true.
                        _ledScreenConfig.IsSentReduInfo = true;
                        _ledScreenConfig.IsSendScreenInfo = true;
                    }
                }
                else
                {
                    // The reload path returns here without writing 0 to the flag; the click
                    // handler's finally block also writes 0 after the dialog closes.
                    CreatePingBossDialog(frmConfig, false);
                    CloseProcessForm();
                    return;
                }
            }

            Interlocked.Exchange(ref _stripBtLockState, 0);
            CloseProcessForm();
        }

        /// <summary>
        /// 步骤 1 结果不是 OK：仅更新屏幕配置窗体 UI 与相关属性。
        /// </summary>
        private void ApplyReadRxCfgxScreenConfigUi(FrmSysConfigMode frmConfig, bool isAsynchronous)
        {
            SystemLogCtrl.Info("[ScreenOpenPerf] ApplyReadRxCfgxScreenConfigUi BEGIN");

            // Set from the field that ReadRxCfgxAndInitFrm copied from the dialog just before this
            // call.
            HWCardType = _hwCardType;

            // A visible communication message form is hidden, and _bShowMessageForm is set to true
            // to record that it was hidden.
            if (_commuMessageForm != null && _commuMessageForm.Visible)
            {
                _bShowMessageForm = true;
                _commuMessageForm.Hide();
            }

            // Case one: the window is already visible for the same port. It is restored from
            // minimized, moved onto a visible screen and brought forward. Only a missing
            // ScanBoardProp is filled in; no other data is pushed.
            if (_ledScreenConfig != null && _ledScreenConfig.Visible && _ledScreenConfig.SelectedPortName == frmConfig.SelectedPortName)
            {
                if (_ledScreenConfig.WindowState==FormWindowState.Minimized)
                {
                    _ledScreenConfig.WindowState = FormWindowState.Normal;
                }
                EnsureChildFormOnVisibleScreen(_ledScreenConfig);
                _ledScreenConfig.BringToFront();
                if (_scanBoardProp != null && _ledScreenConfig.ScanBoardProp == null)
                {
                    _ledScreenConfig.ScanBoardProp = _scanBoardProp;
                    SystemLogCtrl.Info("ReadRxCfgxAndInitFrm: 补全接收卡参数同步至已打开的显示屏配置界面");
                }
            }
            else
            {
                //多目寻址会导致串口相同
                if (_senderProp != null)
                {
                    // ModalID receives the numeric value of the card type.
                    _senderProp.ModalID = (int)_hwCardType;
                }

                // Case two: no window exists. It is created, timed with the shared stopwatch, and
                // given sender, scan board, redundancy and display data.
                if (_ledScreenConfig == null)
                {
                    stopwatch.Start();

                    CreateScreenConfigDialog(frmConfig.LEDDisplayInfo, frmConfig.SelectedPortName, frmConfig.SenderReduInfoList, false);
                    stopwatch.Stop();
                    SystemLogCtrl.Info($"FormMain>>CreateScreenConfigDialog>>{stopwatch.ElapsedMilliseconds}");

                    // _ledScreenConfig is used directly after CreateScreenConfigDialog, so that
                    // call has to leave it non-null.
                    _ledScreenConfig.SenderProp = _senderProp;
                    _ledScreenConfig.ScanBoardInfo = frmConfig.ScanBoardInfo;

                    _ledScreenConfig.CurSenderRedundancyDic = _senderRedundancyDic;

                    // The display info prefers the per-port dictionary entry. For example, if the
                    // selected port name is a key there, that entry is used; otherwise
                    // frmConfig.LEDDisplayInfo is used.
                    if (_allCommPortLedDisplayDic.ContainsKey(frmConfig.SelectedPortName))
                    {
                        _ledScreenConfig.LEDDisplayInfo = _allCommPortLedDisplayDic[frmConfig.SelectedPortName];
                    }
                    else
                    {
                        _ledScreenConfig.LEDDisplayInfo = frmConfig.LEDDisplayInfo;
                    }

                    _ledScreenConfig.ScanBdShow = _curScanBdState;
                }
                else if (!_ledScreenConfig.Visible || _ledScreenConfig.SelectedPortName != frmConfig.SelectedPortName)
                {
                    // Case three: a window exists but is hidden or bound to another port. It is
                    // rebound to the dialog's port and every cached field is pushed to it,
                    // including the SenderMode_H values filled by GetSenderMode.
                    _ledScreenConfig.SenderMode_H = SenderMode_H;
                    _ledScreenConfig.SenderProp = _senderProp;
                    _ledScreenConfig.SelectedPortName = frmConfig.SelectedPortName;
                    _ledScreenConfig.SenderModulationInfoList = _senderModulationInfoList;

                    _ledScreenConfig.CurSenderRedundancyDic = _senderRedundancyDic;

                    _ledScreenConfig.ScanBoardInfo = frmConfig.ScanBoardInfo;

                    if (_allCommPortLedDisplayDic.ContainsKey(frmConfig.SelectedPortName))
                    {
                        _ledScreenConfig.LEDDisplayInfo = _allCommPortLedDisplayDic[frmConfig.SelectedPortName];
                    }
                    else
                    {
                        _ledScreenConfig.LEDDisplayInfo = frmConfig.LEDDisplayInfo;
                    }

                    _ledScreenConfig.HWCardType = frmConfig.HWCardType;
                    _ledScreenConfig.SenderReduInfoList = _senderReduInfoList;
                    _ledScreenConfig.ScanBoardProp = _scanBoardProp;
                    _ledScreenConfig.ModuleCabinetDB = _moduleCabinetDB;
                    _ledScreenConfig.GraphicsDVIInfo = _graphicsDVIPortInfo;
                    _ledScreenConfig.CurUserLoginType = _userLoginInfo.UserLoginType;
                    _ledScreenConfig.SaveDataToHW = _saveDataToHWInfo;
                    _ledScreenConfig.IsDemoMode = _isNoHardware;
                    _ledScreenConfig.ScanBdShow = _curScanBdState;
                }

                // Applied in cases two and three. ScanBoardInfo then takes scanBoardCardVer, the
                // version data read in DeviceInfoOpreate, replacing the value taken from the
                // dialog.
                _ledScreenConfig.IsTestMode = _isDemoMode;
                _ledScreenConfig.ScanBoardInfo = scanBoardCardVer;
                _ledScreenConfig.isTheAsynchronous = isAsynchronous;
                SetChildFrmShowCenter(this, _ledScreenConfig);
                _ledScreenConfig.isRefreshForm = true;
            }

            // In all three cases, the quick-config button is hidden on a live window before the
            // progress form closes.
            if (_ledScreenConfig != null && !_ledScreenConfig.IsDisposed)
            {
                _ledScreenConfig.SetQuickConfigButtonVisible(false);
            }

            CloseProcessForm();
        }
        #endregion

        #endregion

        #region 设备连接后读取设备参数
        /// <summary>
        /// Reads device state for _selectedPortName through _proxy in a fixed order: sender link,
        /// receiving-card position, device state reset, receiving-card versions and functions, then
        /// sender functions and sender mode. Every exception is logged and swallowed, so callers
        /// cannot tell a partial read from a full one.
        /// </summary>
        private void DeviceInfoOpreate()
        {
            try
            {
                // TwoMillionMode is set to asynchronous before anything is read. GetSendersFun
                // overwrites it only when the sender supports two-million send.
                Global.CommonGlobal.TwoMillionMode = CurWorkMode.AsynchronousMode;
                var deviceConfigManager = new DeviceConfigManager(_selectedPortName, _proxy);
                bool isgetSBPosition = deviceConfigManager.ReadSenderLink();
                ScanBoardPositionNew scanBoardPosition = new ScanBoardPositionNew();
                // The position is requested only after a successful link read. False from either
                // step leads to the fallback branch below with an empty position object.
                if (isgetSBPosition)
                {
                    isgetSBPosition = deviceConfigManager.GetSBPosition(out scanBoardPosition);
                }

                // Runs whether or not the position was found, before any receiving-card function
                // is read.
                deviceConfigManager.RestDeviceState();

                if (isgetSBPosition)
                {
                    // Version data is read only with a known position. Config 02 is read only when
                    // the function read also succeeds.
                    scanBoardCardVer = new ScanBoardVersionManager().
                        GetScanBoardCardVer(_proxy, scanBoardPosition);
                    if (deviceConfigManager.ReadScandBoardFunction(scanBoardPosition))
                    {
                        deviceConfigManager.ReadScanBoardConfig02(scanBoardPosition);
                    }
                }
                else
                {
                    //533适应
                    deviceConfigManager.ReadScandBoardFunction(scanBoardPosition, true);
                }

                #region 获取是否支持二百扫描
                //二百扫描
                Global.CommonGlobal.IsSupportTwoMillionScan =
                        ComPortData.Instance.ScanBoardInfo.ScanFunctionDic[HardwareFunctionManager.Mode.ScanFunction.
                        SupportTwoMillionScan];
                //混合扫描模式
                Global.CommonGlobal.IsSupportScanCBB = ComPortData.Instance.ScanBoardInfo.ScanFunctionDic[
                    HardwareFunctionManager.Mode.ScanFunction.SupportScanCBB];
                // These flags are copied from ComPortData.Instance.ScanBoardInfo.ScanFunctionDic,
                // which the function read above fills, so later code sees the latest device reply
                // through the shared globals.
                Global.CommonGlobal.IsSupportChipAutoRate = ComPortData.Instance.ScanBoardInfo.
                    ScanFunctionDic[HardwareFunctionManager.Mode.ScanFunction.SupportChipAutoRate]; // 支持芯片速率自动调节
                Global.CommonGlobal.IsSupportTBS6330 = ComPortData.Instance.ScanBoardInfo.
                    ScanFunctionDic[HardwareFunctionManager.Mode.ScanFunction.SupportTBS6330];// 支持TBS6330
                Global.CommonGlobal.IsThreeBytesPointTable = ComPortData.Instance.ScanBoardInfo.
                    ScanFunctionDic[HardwareFunctionManager.Mode.ScanFunction.SupportScanBoardMap];   // 支持3位点表

                // Accelerated send needs both the hardware flag and the
                // ScanboardAccelerateSendEnable setting equal to 1. Since 0 is passed as the
                // fallback, it stays off unless the setting is configured.
                Global.CommonGlobal.IsScanboardAccelerateSend = ComPortData.Instance.ScanBoardInfo.
                    ScanFunctionDic[HardwareFunctionManager.Mode.ScanFunction.SupportScanboardAccelerateSend] && 
                    ConfigValue.GetValueByInt(ConfigKey.ScanboardAccelerateSendEnable,0) == 1 ;// 支持扫描板加速协议

                // Unlike the flags above, this one depends only on configuration, not on the
                // device reply.
                Global.CommonGlobal.IsThreeBytesPointTableByConfig = ConfigValue.GetValueByInt(ConfigKey.ThreeBytesPointTableEnable, 0) == 1;
                #endregion

                // The NCP state is queried only when the position is known and the function read
                // reported success; otherwise the normal view is chosen.
                if (isgetSBPosition && 
                    ComPortData.Instance.ScanBoardInfo.ScanFuncSuccess)
                {
                    GetNcpStatus(scanBoardPosition);
                }
                else
                {
                    _curScanBdState = ScanBdShowType.NormalScanBd;
                }

                // The card type comes from the port's ModuleID. It decides how sender functions
                // are read and whether GetSenderMode queries anything.
                NSCardType nSCardType = CustomTransform.ModelIdToNSCarType(
                    (int)(_proxy.EquipmentTable[_selectedPortName].ModuleID));
                GetSendersFun(deviceConfigManager, nSCardType, scanBoardPosition);
                GetSenderMode(nSCardType);
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("DeviceInfoOpreate:" + ex.ToString());
            }
        }
        /// <summary>
        /// For the five listed models, functions are read across all equipment entries of the port,
        /// with their count passed in. Any other model reads through the single receiving-card
        /// position.
        /// </summary>
        private void GetSendersFun(DeviceConfigManager deviceConfig, NSCardType nSCardType
            , ScanBoardPositionNew scanBoardPosition)
        {
            switch (nSCardType)
            {
                case NSCardType.S3800:
                case NSCardType.VA4:
                case NSCardType.S2WP:
                case NSCardType.S80WP:
                case NSCardType.S933:
                    deviceConfig.ReadSendersFunction(_selectedPortName
                        , _proxy.EquipmentTable[_selectedPortName].EquipmentInfoList.Count);
                    break;
                default:
                    deviceConfig.ReadSenderFunction(scanBoardPosition);
                    break;
            }
            #region 获取是否支持网口输出
            // Reset to false first. After a failed sender function read, ten-gigabit port support
            // stays off and TwoMillionMode keeps the asynchronous value set earlier.
            CommonGlobal.IsSupportTenGPort = false;
            if (ComPortData.Instance.ScanBoardInfo.SenderInfo.SenderFunctionSuccess)
            {
                CommonGlobal.IsSupportTenGPort = deviceConfig.GetIsSupportTenGPort();
                //此处启用2百万发送
                Global.CommonGlobal.IsSupportTwoMillionSend = ComPortData.Instance.ScanBoardInfo.SenderInfo.SenderFunctionDic[HardwareFunctionManager.Mode.SendFunction.SupportTwoMillionSend];
                // With two-million send supported, the current send work mode is read from the
                // device and stored, replacing that asynchronous default.
                if (Global.CommonGlobal.IsSupportTwoMillionSend)
                {
                    CurWorkMode modeCur;
                    TwoMillionContext two = new TwoMillionContext(this._proxy, this._selectedPortName);
                    two.GetSendWorkMode(out modeCur);
                    Global.CommonGlobal.TwoMillionMode = modeCur;
                }
            }
            #endregion
        }
        /// <summary>
        /// Sets _curScanBdState. Cross-frame support selects the common new view at once, without a
        /// device query. Otherwise a new DataFromScannerForNcp is stored in _readFromScannerForNcp
        /// and asked for the state at this position.
        /// </summary>
        private void GetNcpStatus(ScanBoardPositionNew scanBoardPosition)
        {
            var curScanFDic =  ComPortData.Instance.ScanBoardInfo.ScanFunctionDic;
            if (curScanFDic[HardwareFunctionManager.Mode.ScanFunction.SupportCrossFrame])
            {
                _curScanBdState = ScanBdShowType.CommonNewScanBd;
                return;
            }

            _readFromScannerForNcp = new DataFromScannerForNcp(_proxy, _selectedPortName);
            _curScanBdState = _readFromScannerForNcp.GetScanBdStateByPostion(scanBoardPosition);
        }
        /// <summary>
        /// Rebuilds SenderMode_H for the current port. It is cleared first, so for a card other
        /// than S600, or a port missing from the equipment table, it stays empty.
        /// </summary>
        private void GetSenderMode(NSCardType nSCardType)
        {
            SenderMode_H.Clear();
            bool isContainsKey = _proxy.EquipmentTable.ContainsKey(_selectedPortName);
            // 只有 660 系列才需要查询 Obj_SenderMaster_Mode 的值，且发送卡信息表数据存在时才控制
            if (nSCardType != NSCardType.S600 || !isContainsKey)
            {
                return;
            }
            // 查询 Obj_SenderMaster_Mode
            Dictionary<int, int> senderMasterModeDic = new Dictionary<int, int>();
            ScanBoardPositionNew scanPosition = new ScanBoardPositionNew { SelectedPortName = _selectedPortName };
            // One read per sender index below EquipTypeCount, reusing one position object and
            // changing only SenderIndex.
            for (int senderIndex = 0; senderIndex < _proxy.EquipmentTable[_selectedPortName].EquipTypeCount; senderIndex++)
            {
                scanPosition.SenderIndex = senderIndex;
                byte[] masterTemp = MarsDataSend.ReceiveCommandBySender(_proxy, scanPosition, 0x020001DAu, "SenderMasterMode", 1);

                // Only the first reply byte is checked. For example, with two senders where the
                // first replies 0xAA and the second anything else, the dictionary ends as 0 to 32
                // and 1 to 16.
                int senderMaster = 16;
                if (masterTemp[0] == 0xAA)
                {
                    senderMaster = 32;
                }
                senderMasterModeDic.Add(senderIndex, senderMaster);
            }
            // The new dictionary replaces the cleared one as a whole.
            SenderMode_H = senderMasterModeDic;
        }
        #endregion


        //自发送指令
        private void UserDefinedInit()
        {
            // The whole menu rebuild runs through Invoke, so it executes on the UI thread and the
            // caller waits for it. The folder is created first when it does not exist, before its
            // files are listed.
            this.Invoke(new Action(() =>
            #region 菜单栏载入
            {
                if (!Directory.Exists(ConstValue.User_Defined))
                {
                    Directory.CreateDirectory(ConstValue.User_Defined);
                }
                List<string> filePaths = new List<string>();
                FileHelper.GetPathFiles(ConstValue.User_Defined, ref filePaths);
                // With at least one file, the menu is shown and rebuilt from scratch. Each item's
                // name and text are the file name without extension, and its Tag holds the full
                // path that UserDefineClick reads back.
                if (filePaths != null && filePaths.Count > 0)
                {
                    if (ToolStripMenuItem_Information != null)
                    {
                        ToolStripMenuItem_Information.Visible = true;
                        ToolStripMenuItem_Information.DropDownItems.Clear();//清空原来的操作
                        int maxCount = -1;
                        try
                        {
                            // maxCount comes from the UserDefinedMaxCount setting. Any exception
                            // while reading or parsing it sets the value to 10.
                            maxCount = int.Parse(Config.GetSetting("UserDefinedMaxCount"));
                        }
                        catch
                        {
                            maxCount = 10;
                        }
                        // The count is checked once, after the menu was cleared, before the loop
                        // starts, not for each item.
                        if (ToolStripMenuItem_Information.DropDownItems.Count < maxCount) //如果文件过多，考虑菜单栏拥挤的影响
                        {
                            foreach (string path in filePaths)
                            {
                                string within = Path.GetFileNameWithoutExtension(path);
                                ToolStripMenuItem item = new ToolStripMenuItem();
                                item.Name = item.Text = within;
                                item.Tag = path;
                                item.Width = 120;
                                item.Click += new EventHandler(UserDefineClick);//挂载菜单栏事件
                                ToolStripMenuItem_Information.DropDownItems.Add(item);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("自定义指令菜单【ToolStripMenuItem_Information】不存在！");
                        return;
                    }
                }
                else
                {
                    ToolStripMenuItem_Information.Visible = false;//没有自测试时关无菜单栏
                    ToolStripMenuItem_Information.DropDownItems.Clear();//清空原来的操作
                }
            }
            #endregion 菜单栏载入
            ));
        }

        /// <summary>
        /// 打开用户自定义文件
        /// 不要修改这个名字
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserDefineClick(object sender, EventArgs e)
        {
            // Nothing runs unless the item's Tag holds a non-empty path to an existing file. That
            // file is then executed by a new SelfTest built with the current proxy, the demo flag,
            // the font and the language files.
            if (sender != null)
            {
                ToolStripMenuItem item = (ToolStripMenuItem)sender;
                if (item != null && item.Tag != null && !string.IsNullOrEmpty(item.Tag.ToString()))
                {
                    if (File.Exists(item.Tag.ToString()))
                    {
                        SelfTest st = new SelfTest(_proxy, "", _isDemoMode);
                        st.UpdateFont(_softwareFont);
                        st.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
                        st.ExecuteUserDefineCommand(item.Tag.ToString());
                    }
                    else
                    {
                        // A missing file produces a localized warning, with the built-in text as
                        // the fallback.
                        string msgString = string.Empty;
                        if (!CustomTransform.GetLanguageString("NoSuchFile", _hsLangTable, out msgString))
                        {
                            msgString = "不存在该文档!";
                        }
                    Nova.Windows.Forms.CustomMessageBox.ShowCustomMessageBox(this, msgString, "", MessageBoxButtons.OK, Nova.Windows.Forms.MessageBoxIconType.Warning);
                    }
                }
            }
        }

        //升级相关
        private static void RecoverUpdateTmpFile()
        {
            // Every *.utmp file under the startup folder and its subfolders is copied over the
            // file of the same name without .utmp and then deleted. For example, a.dll.utmp
            // overwrites a.dll. Any failure stops the loop and is logged; files already handled
            // stay replaced.
            try
            {
                string[] files = Directory.GetFiles(Application.StartupPath, "*.utmp", SearchOption.AllDirectories);
                foreach (string utmpFileName in files)
                {
                    string fileName = utmpFileName.Replace(".utmp", "");
                    File.Copy(utmpFileName, fileName, true);
                    File.Delete(utmpFileName);
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("Link:" + ex.ToString());
            }
        }
        /// <summary>
        /// Reads AutoStartState from the configuration of AutoUpgrade.exe in the startup folder. A
        /// missing key returns false, and a value that bool.Parse cannot read throws to the caller.
        /// </summary>
        private bool GetRemindState()
        {
            string filePath = Path.Combine(Application.StartupPath, "AutoUpgrade\\AutoUpgrade.exe");
            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(filePath);
            KeyValueConfigurationElement element = config.AppSettings.Settings["AutoStartState"];//AutoStartState 配置项名称
            if (element == null)
            {
                return false;
            }
            return bool.Parse(element.Value);
        }
        /// <summary>
        /// Returns without doing anything when GetRemindState is true. Otherwise pending update
        /// files are restored first on the calling thread, then the upgrade process is started on a
        /// background task so the caller does not wait for it.
        /// </summary>
        private void StartAutoUpdater()
        {
            if (GetRemindState())//不允许弹出框停留
            {
                return;
            }
            string softDir = null;
            RecoverUpdateTmpFile();

            Task.Factory.StartNew(() =>
            {
                // The last argument is 1 inside inner tests and 2 otherwise. The argument string
                // is "4", the product name, the product version and that mode, separated by
                // spaces; for a product "X" with version "1.0" outside inner tests, it is "4 X 1.0
                // 2".
                int debugMode = Nova.Lct.Framework.Global.Global.IsInnerTest() ? 1 : 2;
                softDir = Path.Combine(Application.StartupPath, "AutoUpgrade\\AutoUpgrade.exe");

                string arg = string.Format("4 {0} {1} {2}", ConstValue._productName, 
                    ConstValue._productVersion, debugMode);

                Nova.Lct.Framework.Global.Global.StartProcess(softDir, arg, false);
            });
        }
    }
}
