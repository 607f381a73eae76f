/*
 * Hardware-facing actions of the main form: it opens tool windows, reacts to async-device login
 * and logout, and shows or enables menu items according to per-model function flags. Several click
 * handlers share _stripBtLockState through Interlocked.Exchange, so a click that arrives while
 * another guarded handler holds the flag is ignored. On login, flags are looked up by model ID and
 * applied through TryGetFunctionState and the two Apply helpers. On logout or disconnect,
 * EnableFunction puts the items back. Login-state events that arrive off the UI thread are
 * re-posted to it with BeginInvoke before any control is touched.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO.Ports;
using Microsoft.Win32;
using System.Drawing.Drawing2D;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.CloudServerManager;
using SyveTra.GigabitSystem.MonitorClientManager;
using System.Threading;
using System.Reflection;
using SyveTra.GigabitSystem.UI;
using System.Timers;
using System.Windows;
using System.Xml.XPath;
using Nova.Lct.Framework.Common;
using System.IO;
using SyveTra.GigabitSystem.SystemConfig;
using System.Threading.Tasks;
using CloudBuryPointManager;
using Nova.GigabitController;
using SyveTra.GigabitSystem.Log;

using static SyveTra.GigabitSystem.UI.FrmCloudKey;
using static SyveTra.GigabitSystem.UI.FrmShowAIScreenData;
using Nova.Drawing;
using SyveTra.GigabitSystem.Common.HardwareInfo;
using SyveTra.GigabitSystem.UI.BitErrorRateDetection;
using SyveTra.GigabitSystem.MonitorClientManager;
#endregion

namespace Nova.GigabitController
{
    public partial class FormMain : Form, ILCTFunctionForm
    {
        /// <summary>
        /// Appends one timestamped line to a per-day text file under the MainText folder in
        /// MYDOCUMENT_PATH. Locking on _obj keeps concurrent callers from writing to the same file
        /// at once. Any IO failure is logged and swallowed, so callers never see an exception.
        /// </summary>
        private void WriteText(string msg)
        {
            try
            {
                lock (_obj)
                {
                    // The form title goes after the message and the timestamp goes before it, so a
                    // line reads "<yyyy-MM-dd HH:mm:ss>   msg----<title>".
                    msg = msg + "----" + this.Text;
                    string path = ConstValue.MYDOCUMENT_PATH + "MainText\\";
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    // The file name is the current date, so each calendar day gets its own file.
                    path = path + DateTime.Now.ToString("yyyy-MM-dd") + ".txt";
                    if (!File.Exists(path))
                    {
                        // File.Create returns an open stream, which is closed at once so the file
                        // is not held open when AppendText opens it.
                        File.Create(path).Close();
                    }
                    msg = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "   " + msg;
                    using (StreamWriter writer = File.AppendText(path))
                    {
                        writer.WriteLine(msg);
                        writer.Flush();
                        writer.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error(ex.Message);
            }
        }

        /// <summary>
        /// Opens the bit-error-rate window. Interlocked.Exchange sets the shared flag to 1 and
        /// returns the old value, so the body runs only if no other guarded handler held it. The
        /// window is reused unless it is null or disposed. It is centred only when HideOtherModules
        /// allows it. The flag is set back to 0 at the end.
        /// </summary>
        private void ToolStripMenuItem_ERB_Click(object sender, EventArgs e)
        {
            if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                ShenceDataTransfer.TransferData("误码率检测", new Hashtable());
                if (_bitErrorFrm == null || _bitErrorFrm.IsDisposed)
                {
                    _bitErrorFrm = new Form_BitErrorRateMain(_proxy, _allCommPortLedDisplayDic, _bitErrorRateDetectionLangFile);
                }
                if (HideOtherModules(CurDisplayModule.ErrorBitTest))
                {
                    SetChildFrmShowCenter(this, _bitErrorFrm);
                }
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        /// <summary>
        /// Handles three cases for the modeless soft-space-test window: create it and show it owned
        /// by this form, re-show it if it exists but is hidden, or restore it from minimized and
        /// bring it to front if it is already visible.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (_softSpaceTestFrm == null || _softSpaceTestFrm.IsDisposed)
            {
                _softSpaceTestFrm = new SoftSpaceTest(_proxy);
                _softSpaceTestFrm.StartPosition = FormStartPosition.CenterScreen;
                _softSpaceTestFrm.Show(this);
                return;
            }
            if (!_softSpaceTestFrm.IsDisposed && !_softSpaceTestFrm.Visible)
            {
                _softSpaceTestFrm.StartPosition = FormStartPosition.CenterScreen;
                _softSpaceTestFrm.Show(this);
                return;
            }
            if (!_softSpaceTestFrm.IsDisposed && _softSpaceTestFrm.Visible)
            {
                if (_softSpaceTestFrm.WindowState == FormWindowState.Minimized)
                {
                    _softSpaceTestFrm.WindowState = FormWindowState.Normal;
                }
                _softSpaceTestFrm.BringToFront();
            }
        }

        /// <summary>
        /// Opens the display-module-ID window under the shared click flag. The window is built and
        /// configured once and reused until disposed. When _isColseDisplayAdjustment is false, the
        /// click only flips it to true and releases the flag, so the window appears only when the
        /// flag was already true. Exceptions go to a message box instead of the log.
        /// </summary>
        private void ToolStripMenuItem_MouduelId_Click(object sender, EventArgs e)
        {
            try
            {
                if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
                {
                    ShenceDataTransfer.TransferData("灯板ID设置", new Hashtable());
                    if (_frm_DisplayModuleId == null || _frm_DisplayModuleId.IsDisposed)
                    {
                        _frm_DisplayModuleId = new SyveTra.GigabitSystem.Control.Frm_DisplayModuleID();
                        _frm_DisplayModuleId.ServerProxy = _proxy;
                        _frm_DisplayModuleId.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
                        _frm_DisplayModuleId.PhyDisplayInfoList = _phyDisplayInfoList;
                        _frm_DisplayModuleId.StartPosition = FormStartPosition.CenterParent;
                        _frm_DisplayModuleId.UpdateFont(_softwareFont);
                    }
                    // HideOtherModules is called before the flag check, so it runs on both the
                    // early-return path and the show path.
                    bool canShow = HideOtherModules(CurDisplayModule.ModelId);
                    if (!_isColseDisplayAdjustment)
                    {
                        _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                        return;
                    }
                    if (canShow)
                    {
                        SetChildFrmShowCenter(this, _frm_DisplayModuleId);
                    }
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
            }
            catch (Exception ex)
            {
                Nova.Windows.Forms.CustomMessageBox.ShowCustomMessageBox(this, "Error:" + ex.Message);
            }
        }

        /// <summary>
        /// On each timer tick, sends command 44 with an empty payload to the MonitorClient
        /// singleton.
        /// </summary>
        private void timer_heartbitWithMonitor_Tick(object sender, EventArgs e)
        {
            MonitorClient.Instance().SendCommand(44, "", null);
        }

        /// <summary>
        /// Shows the async-device list modally and disposes it afterwards. Only an OK result
        /// changes state: login type becomes AsyncDevice, the chosen device is stored, custom gamma
        /// is hidden, DeviceDetail.IsSyncDevice is set and the global login count goes up. Usage
        /// data is sent only when the private-deployment switch is off.
        /// </summary>
        private void ToolStripMenuItem_LoginAsynDevice_Click(object sender, EventArgs e)
        {
            using (Frm_AsyncDeviceList deviceListForm = new Frm_AsyncDeviceList())
            {
                deviceListForm.StartPosition = FormStartPosition.CenterParent;
                deviceListForm.DeviceProxy = (ILCTServerMessageProxyAsyncDevice)_proxy;
                deviceListForm.Proxy = _proxy;
                deviceListForm.UpdateLanguage(_frmAsyncLoginLangFile, _protocalLangFile);
                _fontAdjust.Attach(deviceListForm);
                if (deviceListForm.ShowDialog() == DialogResult.OK)
                {
                    _userLoginInfo.UserLoginType = UserLoginType.AsyncDevice;
                    SelectDeviceInfo = deviceListForm.SelectDeviceInfo;
                    if (_displayAdjustment != null)
                    {
                        _displayAdjustment.HideCustomGamma(true);
                    }
                    DeviceDetail.IsSyncDevice = true;
                    Nova.Lct.Framework.Global.Global.AnsyLoginCount++;
                    if (!SystemConfigHelper.PingBossPrivatizationSwitch)
                    {
                        reportShenCeDataAsync();
                    }
                }
            }
        }

        /// <summary>
        /// Runs on a background task that first sleeps 5 seconds. It then scans EquipmentTable for
        /// equipment whose FirstSenderSN equals the selected device's Sn and sends one
        /// "operation_LCT" record through ShenceCommand.
        /// </summary>
        private void reportShenCeDataAsync()
        {
            Task.Factory.StartNew(() =>
            {
                Thread.Sleep(5000);
                ushort moduleId = 0;
                foreach (string key in _proxy.EquipmentTable.Keys)
                {
                    var equipment = _proxy.EquipmentTable[key];
                    // Every entry is checked and a later match overwrites an earlier one, so the
                    // last matching entry wins. With no match, moduleId stays 0.
                    if (SelectDeviceInfo.Sn == equipment.FirstSenderSN)
                    {
                        moduleId = equipment.ModuleID;
                    }
                }
                // card_type comes from Enum.GetName, which gives null when moduleId is not a
                // defined NSCardType value, for example 0 when nothing matched.
                object data = new
                {
                    mac = ShenceDataConfig.Instance().GetMac(),
                    os_version = ShenceDataConfig.Instance().GetOSVersion(),
                    lct_version = ShenceDataConfig.Instance().GetLCTVersion(),
                    operation_type = "连屏",
                    control_type = "异步",
                    device_sn = AsyncDeviceVersion.Instance().RealSN,
                    sender_sn = SelectDeviceInfo.Sn,
                    card_type = Enum.GetName(typeof(NSCardType), moduleId),
                    module_id = moduleId,
                    software_name = "LCT",
                    software_type = "桌面软件",
                    is_professional = _curSystemType == SystemType.Professional ? "是" : "否"
                };
                CloudBuryPointManager.Command.ShenceCommand.SendMessageBySC("operation_LCT", new List<object>() { data });
            });
        }

        /// <summary>
        /// Handles login, logout and any other login state. When called off the UI thread, it
        /// re-posts itself with BeginInvoke and returns, and the re-entered call then runs on the
        /// UI thread. On login, hardware flags are loaded only when every device is async. On
        /// logout and on the other state, EnableFunction restores the menus and command 46 is sent.
        /// Only the other state may also show a disconnect message.
        /// </summary>
        private void FormMain_OnAsyncDeviceLoginStateChange(object sender, AsyncDeviceLoginStateChangeEventArgs e)
        {
            if (!this.InvokeRequired)
            {
                if (e.State == LoginState.Login)
                {
                    _userLoginInfo.UserLoginType = UserLoginType.AsyncDevice;
                    ChangeToolStripStatus(_userLoginInfo.UserLoginType);
                    if (((ILCTServerMessageProxyAsyncDevice)Proxy).IsAllAsyncDevice())
                    {
                        GetHardwareInfoFormFile(e.ChangeDeviceInfo.ModelID);
                    }
                    NSCardType cardType = CustomTransform.ModelIdToNSCarType(e.ChangeDeviceInfo.ModelID);
                    // Async models that are not TU devices hide the combine manager. The TB60
                    // check comes after this, so a TB60 always ends up with it shown.
                    if (HardwareInfoList.IsAsynchronous(e.ChangeDeviceInfo.ModelID) && !CustomTransform.IsTUDevice(cardType))
                    {
                        ToolStripMenuItem_combineManager.Visible = false;
                    }
                    if (cardType == NSCardType.TB60)
                    {
                        ToolStripMenuItem_combineManager.Visible = true;
                    }
                    ChangeSoftwareMode(false);
                    try
                    {
                        // A failure to reach the monitor client is only logged and does not stop
                        // the login handling.
                        MonitorClient.Instance().SendCommand(45, "", null);
                    }
                    catch (Exception ex)
                    {
                        SystemLogCtrl.Error(ex.ToString());
                    }
                }
                else if (e.State == LoginState.Logout)
                {
                    _userLoginInfo.UserLoginType = UserLoginType.Normal;
                    ChangeToolStripStatus(_userLoginInfo.UserLoginType);
                    ToolStripMenuItem_combineManager.Visible = true;
                    EnableFunction();
                    try
                    {
                        MonitorClient.Instance().SendCommand(46, "", null);
                    }
                    catch (Exception ex)
                    {
                        SystemLogCtrl.Error(ex.ToString());
                    }
                }
                else
                {
                    _userLoginInfo.UserLoginType = UserLoginType.Normal;
                    ChangeToolStripStatus(_userLoginInfo.UserLoginType);
                    EnableFunction();
                    try
                    {
                        MonitorClient.Instance().SendCommand(46, "", null);
                    }
                    catch (Exception ex)
                    {
                        SystemLogCtrl.Error(ex.ToString());
                    }
                    // The disconnect message is skipped while the upload flag is set. When the
                    // language table has no "AsyncDisConnect" key, the built-in Chinese text is
                    // shown instead.
                    if (!AsyncDeviceVersion.Instance().getIsUpload())
                    {
                        string message = string.Empty;
                        if (!CustomTransform.GetLanguageString("AsyncDisConnect", _hsLangTable, out message))
                        {
                            message = "连接已断开，退出登陆状态!";
                        }
                        Nova.Windows.Forms.CustomMessageBox.ShowCustomMessageBox(this, message);
                    }
                }
                // Setting Minimized and then Normal always leaves the window in the Normal state,
                // even one that was maximized before the event.
                WindowState = FormWindowState.Minimized;
                WindowState = FormWindowState.Normal;
                return;
            }
            // BeginInvoke does not wait, so the raising thread continues at once while the handler
            // runs later on the UI thread.
            this.BeginInvoke(new MethodInvoker(() =>
            {
                FormMain_OnAsyncDeviceLoginStateChange(sender, e);
            }));
        }

        /// <summary>
        /// Overwrites _hardwareInfo with the entry for this model ID, which can be null. Menu items
        /// change only when an entry was found.
        /// </summary>
        private void GetHardwareInfoFormFile(int nModuleID)
        {
            _hardwareInfo = HardwareInfoList.GetHardwareInfo(nModuleID);
            if (_hardwareInfo != null)
            {
                DisableFunctionsFormHardwareInfo(_hardwareInfo);
            }
        }

        /// <summary>
        /// Returns false, leaving enabled at true, when the info, its detail, its FunctionEnable
        /// dictionary or the key is missing. Otherwise it returns true with the stored flag.
        /// Callers change nothing on false, so a function with no entry keeps whatever state its
        /// items already have.
        /// </summary>
        private bool TryGetFunctionState(HardwareInfo hardwareInfo, string functionName, out bool enabled)
        {
            enabled = true;
            if (hardwareInfo?.HardwareDetailInfo?.FunctionEnable == null || !hardwareInfo.HardwareDetailInfo.FunctionEnable.ContainsKey(functionName))
            {
                return false;
            }
            enabled = hardwareInfo.HardwareDetailInfo.FunctionEnable[functionName];
            return true;
        }

        /// <summary>
        /// Sets Visible and Enabled together from the flag, so a false flag hides the item. A null
        /// item or a missing entry leaves the item unchanged.
        /// </summary>
        private void ApplyVisibleAndEnabled(HardwareInfo hardwareInfo, ToolStripItem item, string functionName)
        {
            if (item == null)
            {
                return;
            }
            bool enabled;
            if (TryGetFunctionState(hardwareInfo, functionName, out enabled))
            {
                item.Visible = enabled;
                item.Enabled = enabled;
            }
        }

        /// <summary>
        /// Changes only Enabled, so a false flag greys the item out but keeps it visible.
        /// </summary>
        private void ApplyEnabledOnly(HardwareInfo hardwareInfo, ToolStripItem item, string functionName)
        {
            if (item == null)
            {
                return;
            }
            bool enabled;
            if (TryGetFunctionState(hardwareInfo, functionName, out enabled))
            {
                item.Enabled = enabled;
            }
        }

        /// <summary>
        /// Applies one device's function flags to the menus. Items whose function has no entry keep
        /// their prior state, so anything a previous device changed persists until EnableFunction
        /// runs. For calibration, the menu item can be hidden but the toolbar button is only ever
        /// disabled.
        /// </summary>
        private void DisableFunctionsFormHardwareInfo(HardwareInfo hardwareInfo)
        {
            ApplyEnabledOnly(hardwareInfo, ToolStripMenuItem_funcCard, FunctionName.FunctionCard);
            ApplyEnabledOnly(hardwareInfo, toolStripButton_functionCard, FunctionName.FunctionCard);
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_combineManager, FunctionName.CombineManager);
            ApplyEnabledOnly(hardwareInfo, ToolStripMenuItem_hwInfo, FunctionName.HardwareInfo);
            bool careEnabled;
            // The care item is touched only when the flag exists. If EnablePingBossTotal is off,
            // the item and its separator are hidden whatever the flag says.
            if (TryGetFunctionState(hardwareInfo, FunctionName.NovaICare, out careEnabled))
            {
                if (SystemConfigHelper.EnablePingBossTotal)
                {
                    ToolStripMenuItem_NovaiCare.Enabled = careEnabled;
                    toolStripSeparator_CareRegistration.Visible = careEnabled;
                }
                else
                {
                    toolStripSeparator_CareRegistration.Visible = false;
                    ToolStripMenuItem_NovaiCare.Visible = false;
                }
            }
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_calibration, FunctionName.Calibration);
            ApplyEnabledOnly(hardwareInfo, toolStripButton_correction, FunctionName.Calibration);
            ApplyVisibleAndEnabled(hardwareInfo, MultiBatch_ToolStripMenuItem, FunctionName.MultiplyBatch);
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_settingSender660, FunctionName.ImportConfig);
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_QuicklyAdjustLines, FunctionName.QuicklyAdjustLines);
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_VideoControl, FunctionName.VideoControl);
            bool autoAdjustEnabled;
            // The auto-brightness and sender flags set fields rather than controls. The sender
            // flag is also copied to the global IsSenderEnable.
            if (TryGetFunctionState(hardwareInfo, FunctionName.AutoAdjustBrightness, out autoAdjustEnabled))
            {
                _isEnableAutoAdjust = autoAdjustEnabled;
            }
            bool senderEnabled;
            if (TryGetFunctionState(hardwareInfo, FunctionName.SenderMessage, out senderEnabled))
            {
                _isSenderEnable = senderEnabled;
                global::LCT.Global.Global.CommonGlobal.IsSenderEnable = _isSenderEnable;
            }
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_prestorePicture, FunctionName.PrestoredPicture);
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_expertConfigure, FunctionName.AdvancedColors);
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_ThermalCompensation, FunctionName.ThermalCompensation);
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_ScanBoardRelay, FunctionName.ScanRelay);
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_PingBossPrivatization, FunctionName.ServerConfig);
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_pointDetect, FunctionName.PointDetect);
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_MouduelId, FunctionName.FlashModuleSet);
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_deviceCommu, FunctionName.DeviceCommunication);
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_CLDClear, FunctionName.LCDReset);
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_LightspotCorrection, FunctionName.LightSpotCorrect);
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_ERB, FunctionName.BitErrorRate);
            ApplyVisibleAndEnabled(hardwareInfo, EquiSetToolStripMenuItem, FunctionName.DeviceSetting);
            ApplyVisibleAndEnabled(hardwareInfo, ToolStripMenuItem_BlackScreen, FunctionName.BlackScreenSleep);
        }

        /// <summary>
        /// Resets the items that DisableFunctionsFormHardwareInfo can hide or disable back to shown
        /// and enabled. The point-detect toolbar button is the exception and ends up disabled and
        /// hidden, and the black-screen item is shown only as the DormancyMode setting says, as at
        /// start-up.
        /// </summary>
        private void EnableFunction()
        {
            ToolStripMenuItem_funcCard.Enabled = true;
            toolStripButton_functionCard.Enabled = true;
            ToolStripMenuItem_combineManager.Enabled = true;
            ToolStripMenuItem_hwInfo.Enabled = true;
            // The same EnablePingBossTotal rule applies here. With it off, the care item stays
            // hidden even after a reset.
            if (SystemConfigHelper.EnablePingBossTotal)
            {
                ToolStripMenuItem_NovaiCare.Enabled = true;
                toolStripSeparator_CareRegistration.Visible = true;
            }
            else
            {
                toolStripSeparator_CareRegistration.Visible = false;
                ToolStripMenuItem_NovaiCare.Visible = false;
            }
            ToolStripMenuItem_calibration.Enabled = true;
            toolStripButton_correction.Enabled = true;
            MultiBatch_ToolStripMenuItem.Enabled = true;
            ToolStripMenuItem_settingSender660.Enabled = true;
            ToolStripMenuItem_QuicklyAdjustLines.Enabled = true;
            ToolStripMenuItem_VideoControl.Enabled = true;
            // Because the combine manager is re-shown here, the other-state branch of the login
            // handler also shows it, even though it never sets it itself.
            ToolStripMenuItem_combineManager.Visible = true;
            ToolStripMenuItem_calibration.Visible = true;
            MultiBatch_ToolStripMenuItem.Visible = true;
            ToolStripMenuItem_settingSender660.Visible = true;
            ToolStripMenuItem_QuicklyAdjustLines.Visible = true;
            ToolStripMenuItem_VideoControl.Visible = true;
            ToolStripMenuItem_prestorePicture.Enabled = true;
            ToolStripMenuItem_prestorePicture.Visible = true;
            ToolStripMenuItem_expertConfigure.Enabled = true;
            ToolStripMenuItem_expertConfigure.Visible = true;
            ToolStripMenuItem_ThermalCompensation.Enabled = true;
            ToolStripMenuItem_ThermalCompensation.Visible = true;
            ToolStripMenuItem_ScanBoardRelay.Enabled = true;
            ToolStripMenuItem_ScanBoardRelay.Visible = true;
            ToolStripMenuItem_PingBossPrivatization.Enabled = true;
            ToolStripMenuItem_PingBossPrivatization.Visible = true;
            toolStripButton_pointDetect.Enabled = false;
            toolStripButton_pointDetect.Visible = false;
            ToolStripMenuItem_MouduelId.Enabled = true;
            ToolStripMenuItem_MouduelId.Visible = true;
            ToolStripMenuItem_CLDClear.Enabled = true;
            ToolStripMenuItem_CLDClear.Visible = true;
            ToolStripMenuItem_ERB.Enabled = true;
            ToolStripMenuItem_ERB.Visible = true;
            ToolStripMenuItem_pointDetect.Enabled = true;
            ToolStripMenuItem_pointDetect.Visible = true;
            ToolStripMenuItem_LightspotCorrection.Enabled = true;
            ToolStripMenuItem_LightspotCorrection.Visible = true;
            ToolStripMenuItem_BlackScreen.Enabled = true;
            // Only a setting that parses to the number 1 shows the item. "0", an empty value or
            // non-numeric text hides it.
            ToolStripMenuItem_BlackScreen.Visible = short.TryParse(Nova.Lct.Framework.Common.Config.Config.GetSetting("DormancyMode"), out short dormancyMode) && dormancyMode == 1;
            EquiSetToolStripMenuItem.Enabled = true;
            EquiSetToolStripMenuItem.Visible = true;
            _isEnableAutoAdjust = true;
            _isSenderEnable = true;
            global::LCT.Global.Global.CommonGlobal.IsSenderEnable = true;
            // The system-monitor button is enabled here, although the flag-application method
            // never changes it.
            toolStripButton_sysMonitor.Enabled = true;
        }

        private void ToolStripMenuItem_NewAdjustLine_Click(object sender, EventArgs e)
        {
            _newAdjustLines.RunNewAdjust();
            CustomTransform.Delay(100, 20);
        }

        /// <summary>
        /// Runs only for a system-controller card type and only when the shared click flag was
        /// free. It uses the same _isColseDisplayAdjustment flip as the module-ID handler. It then
        /// asks for a port in a modal screen-config dialog. Any result other than Cancel opens the
        /// lightspot-correction window modelessly. Exceptions are logged.
        /// </summary>
        private void ToolStripMenuItem_LightspotCorrection_Click(object sender, EventArgs e)
        {
            try
            {
                if (CustomTransform.IsSystemController(_hwCardType) && Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
                {
                    bool canShow = HideOtherModules(CurDisplayModule.ScreenConfig);
                    if (!_isColseDisplayAdjustment)
                    {
                        _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                        return;
                    }
                    // Each early return releases the shared flag first. Otherwise every later
                    // guarded click would be ignored.
                    if (!canShow)
                    {
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                        return;
                    }
                    using (FrmSysConfigMode configForm = new FrmSysConfigMode(false, true))
                    {
                        // Any exception while configuring the dialog is swallowed, and the dialog
                        // is still shown with whatever properties were already set.
                        try
                        {
                            configForm.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
                            _fontAdjust.Attach(configForm);
                            configForm.ServerProxy = _proxy;
                            configForm.SenderProp = _senderProp;
                            configForm.SenderPropDict = _sysCOMSenderDict;
                            configForm.ScanBoardProp = _scanBoardProp;
                            configForm.LEDDisplayInfo = _ledDisplayInfoList;
                            configForm.SenderReduInfoList = _senderReduInfoList;
                            // The modulation list and the modulation dictionary are passed as deep
                            // clones, so edits in the dialog do not reach the form's own copies.
                            configForm.SenderModulationInfoList = SerializeHelper.DeepClone<List<SenderModulationInfo>>(_senderModulationInfoList);
                            configForm.ChipBuildInAttributeDict = _chipInherentPropertyDict;
                            configForm.SenderReduInfoDic = _senderRedundancyDic;
                            configForm.SenderModulationInfoDic = SerializeHelper.DeepClone<Dictionary<string, List<SenderModulationInfo>>>(_senderModulationDict);
                            configForm.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
                            configForm.ScreenConfigType = ScreenConfigType.AdvancedScreenConfig;
                            configForm.StartPosition = FormStartPosition.CenterParent;
                        }
                        catch (Exception)
                        {
                        }
                        DialogResult result = configForm.ShowDialog(this);
                        if (result != DialogResult.Cancel)
                        {
                            SelectedPortName = configForm.SelectedPortName;
                        }
                        if (result != DialogResult.Cancel)
                        {
                            ShenceDataTransfer.TransferData("亮点修正", new Hashtable());
                            Frm_CorrectionConfig.SenderProp = _senderProp;
                            if (_lightspotCorrectionFrm == null || _lightspotCorrectionFrm.IsDisposed)
                            {
                                // The selected port is given only when the window is created. A
                                // reused window keeps the port it was first built with.
                                _lightspotCorrectionFrm = new LightspotCorrectionTool.Form_LightspotCorrection(_proxy, _allCommPortLedDisplayDic, _phyDisplayInfoList, configForm.SelectedPortName);
                                _lightspotCorrectionFrm.setScreenLum = SetScreenLum;
                            }
                            _lightspotCorrectionFrm.UpdateFont(_softwareFont);
                            _lightspotCorrectionFrm.UpdateLanguage(_frm_LightspotCorrectionFile, _protocalLangFile);
                            // Removing each handler before adding it keeps exactly one
                            // subscription, however many times the window is reopened.
                            _lightspotCorrectionFrm.StartCorrectionhandle -= StartLightspotCorrection;
                            _lightspotCorrectionFrm.CloseCorrectionhandle -= CloseLightspotCorrection;
                            _lightspotCorrectionFrm.StartCorrectionhandle += StartLightspotCorrection;
                            _lightspotCorrectionFrm.CloseCorrectionhandle += CloseLightspotCorrection;
                            _lightspotCorrectionFrm.Show();
                        }
                    }
                    // Set back to 0 only after the config dialog has closed and has been disposed
                    // by the using block.
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("Error:" + ex.ToString());
            }
        }

        /// <summary>
        /// Builds a new option window on each click with the current port, redundancy data,
        /// language and font, and shows it modally.
        /// </summary>
        private void ToolStripMenuItem_option_Click(object sender, EventArgs e)
        {
            ShenceDataTransfer.TransferData("液晶清零", new Hashtable());
            Form_option optionForm = new Form_option(_proxy, _selectedPortName, _allCommPortLedDisplayDic, _senderRedundancyDic, _frmMainLangFile, _protocalLangFile, _softwareFont);
            optionForm.ShowInTaskbar = false;
            optionForm.StartPosition = FormStartPosition.CenterScreen;
            if (optionForm.WindowState == FormWindowState.Minimized)
            {
                optionForm.WindowState = FormWindowState.Normal;
            }
            optionForm.BringToFront();
            optionForm.ShowDialog(this);
        }

        /// <summary>
        /// The DHCP window is created once, on first use, and reused afterwards. Language and font
        /// are refreshed on every click before it is shown modally.
        /// </summary>
        private void ToolStripMenuItem_DHCP_Click(object sender, EventArgs e)
        {
            if (DHCPServer == null)
            {
                DHCPServer = new Form_DHCPServer(netChangeTracker);
            }
            DHCPServer.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
            DHCPServer.UpdateFont(_softwareFont);
            DHCPServer.ShowInTaskbar = false;
            DHCPServer.StartPosition = FormStartPosition.CenterScreen;
            if (DHCPServer.WindowState == FormWindowState.Minimized)
            {
                DHCPServer.WindowState = FormWindowState.Normal;
            }
            DHCPServer.BringToFront();
            DHCPServer.ShowDialog(this);
        }

        /// <summary>
        /// Builds a new relay window on each click and shows it modally, owned by this form.
        /// </summary>
        private void SenderRelayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            KT8RelaySwitch.RelayForm relayForm = new KT8RelaySwitch.RelayForm(_proxy);
            relayForm.UpdateFont(_softwareFont);
            relayForm.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
            relayForm.ShowInTaskbar = false;
            relayForm.StartPosition = FormStartPosition.CenterScreen;
            relayForm.ShowDialog(this);
        }

        /// <summary>
        /// Returns true when the proxy exists and at least one equipment entry has the KT8 module
        /// ID. With three entries of which one is KT8, relayCount is 1 and the result is true. A
        /// null proxy or an empty table gives false.
        /// </summary>
        private bool isVisbleSenderRelayToolStripMenuItem()
        {
            if (_proxy != null)
            {
                int relayCount = 0;
                // The keys are copied to an array first, so the loop indexes a snapshot instead of
                // enumerating the live key collection.
                string[] keys = new string[_proxy.EquipmentTable.Keys.Count];
                _proxy.EquipmentTable.Keys.CopyTo(keys, 0);
                for (int i = 0; i < keys.Length; i++)
                {
                    if (_proxy.EquipmentTable[keys[i]].ModuleID == Convert.ToUInt16(NSCardType.KT8))
                    {
                        relayCount++;
                    }
                }
                if (relayCount > 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }
    }
}
