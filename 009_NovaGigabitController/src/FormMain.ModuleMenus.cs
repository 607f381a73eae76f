/*
 * Handles the main window's toolbar buttons and menu items. They open the feature windows (display
 * adjustment, correction, screen control, global settings, multi-screen management, hardware info,
 * self-test, debug page and configuration dialogs) and also handle login, logout and a countdown
 * notice before all module windows close. Most module handlers share the _stripBtLockState flag:
 * Interlocked.Exchange sets it to 1 on entry, the click proceeds only if the previous value was 0,
 * and the handler sets it back to 0 before returning, so overlapping clicks are dropped. Cached
 * child windows are rebuilt only when null or disposed, refreshed with mode, language and font
 * values, and shown centered only when HideOtherModules returns true. The
 * _isColseDisplayAdjustment flag is written by the display-adjustment close event and read by
 * several other handlers, and many menu items simply forward to toolbar handlers with null
 * arguments.
 */
using CloudBuryPointManager;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.CloudServerManager;
using SyveTra.GigabitSystem.Log;
using SyveTra.GigabitSystem.SystemConfig;
using SyveTra.GigabitSystem.UI;
using Nova.Lct.Framework.Common;
using Nova.Windows.Forms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using LCT.Global.Global;

namespace Nova.GigabitController
{
    /// <summary>
    /// 主界面
    /// </summary>
    public partial class FormMain : Form, SyveTra.GigabitSystem.Common.ILCTFunctionForm
    {
        /// <summary>
        ///  亮度调节界面
        /// </summary> 
        private void toolStripButton_Brightness_Click(object sender, EventArgs e)
        {
            //记录被点击菜单埋点数据
            ShenceDataTransfer.TransferData("亮度", new Hashtable());
            // Only system-controller card types take the cached, non-modal path. Hub boards get a
            // fresh modal window below, and any other card type does nothing beyond the tracking
            // call.
            if (CustomTransform.IsSystemController(_hwCardType))
            {
                // Exchange returns the previous value, so only a caller that sees 0 gets in. A
                // click that arrives while another module handler holds the flag is ignored, not
                // queued.
                if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
                {
                    // The window is reused across clicks and rebuilt only after it has been closed
                    // and disposed, so its state carries over between openings.
                    if (_displayAdjustment == null || _displayAdjustment.IsDisposed)
                    {
                        _displayAdjustment = new FrmMain_DisplayAdjustment(_proxy, _scanBoardProp, _senderProp,
                        _hwCardType, _phyDisplayInfoList, _chipInherentPropertyDict, _senderRedundancyDic, _sysCOMSenderDict);

                        // Removing the handler before adding it keeps exactly one subscription.
                        // The handler records the close flag and releases the lock.
                        _displayAdjustment.ColseDisplayAdjustFormEvent -= _displayAdjustment_ColseDisplayAdjustFormEvent;
                        _displayAdjustment.ColseDisplayAdjustFormEvent += _displayAdjustment_ColseDisplayAdjustFormEvent;
                    }
                    // The login-derived properties are set only when login info exists. Otherwise
                    // the reused window keeps whatever values it had.
                    if (_userLoginInfo != null)
                    {
                        // An async device login forces the Professor system type; any other login
                        // passes the current system type through.
                        _displayAdjustment.CurSystemType = _userLoginInfo.UserLoginType == UserLoginType.AsyncDeviceLogin ? SystemType.Professor : _curSystemType;
                        // Any login type other than Common counts as logged in, so Advanced, Debug
                        // and AsyncDeviceLogin all give IsLogin true.
                        _displayAdjustment.IsLogin = _userLoginInfo.UserLoginType == UserLoginType.Common ? false : true;
                    }
                    // These values are pushed on every click, not only at creation, so changes
                    // made on the main form since the last opening reach the reused window.
                    _displayAdjustment.Font = this.Font;
                    _displayAdjustment.SaveDataToHW = _saveDataToHWInfo;
                    _displayAdjustment.IsDemoMode = _isDemoMode;

                    _displayAdjustment.UpdateLanguage(this._displayAdjustLangFile, this._protocalLangFile);
                    _displayAdjustment.IsEnableAutoAdjust = _isEnableAutoAdjust;

                    // Centering and the font update happen only when HideOtherModules returns
                    // true. When it returns false the window is not shown, but the lock is still
                    // released below.
                    if (HideOtherModules(CurDisplayModule.Brightness))
                    {
                        SetChildFrmShowCenter(this, _displayAdjustment);
                        _displayAdjustment.UpdateFont(_softwareFont);
                    }

                    // Releasing the flag here lets the next module click through.
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
            }
            // 显示调节界面
            else if (_hwCardType == NSCardType.NS_Card_HubBoard)
            {
                // Hub boards get a new window on every click, shown modally so it blocks the main
                // form. This path uses neither the lock nor the cached field.
                FrmMain_DisplayAdjustment frm = new FrmMain_DisplayAdjustment(_proxy, _scanBoardProp, _senderProp,
                    _hwCardType, _phyDisplayInfoList, _chipInherentPropertyDict, _senderRedundancyDic, _sysCOMSenderDict);
                frm.IsDemoMode = this._isDemoMode;
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// 不是配置中低于7的版本信号的关闭窗口事件
        /// </summary>
        void _displayAdjustment_ColseDisplayAdjustFormEvent(object sender, EventArgs e)
        {
            // Events that arrive after the cached window was disposed are ignored, so neither the
            // flag nor the lock changes.
            if (_displayAdjustment != null && !_displayAdjustment.IsDisposed)
            {
                // The event carries its boolean in the sender argument; any sender that is not a
                // bool counts as false. A false value makes the next click on the correction,
                // screen-control, global-control or multi-screen handlers return early.
                if (sender is bool)
                {
                    // sender.ToString() on a boxed bool gives "True" or "False", which bool.Parse
                    // turns back into the same value.
                    _isColseDisplayAdjustment = bool.Parse(sender.ToString());
                }
                else
                {
                    _isColseDisplayAdjustment = false;
                }
                // The lock is released here as well, because the window's close event also marks
                // the end of the module's use of the lock.
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        #region 窗口倒计时tip
        /// <summary>
        /// Each tick rebuilds the message from the language table, falling back to built-in Chinese
        /// text. The box is shown centered over the main form on the tick where the count equals
        /// TOTAL_COUNTDOWN. The countdown ends on the tick that displays 0: the timer stops, all
        /// module windows close and the box hides. Starting from TOTAL_COUNTDOWN = 3, ticks display
        /// 3, 2, 1 and 0, and the fourth tick does the shutdown.
        /// </summary>
        private void timer_countDown_Tick(object sender, EventArgs e)
        {
            if (_countdownForm == null || _countdownForm.IsDisposed)
            {
                _countdownForm = new CustomMessageBox();
            }
            string strLang = string.Empty;
            string strLang1 = string.Empty;
            // strLang is reused for both lookups; strLang1 accumulates the full message.
            if (!CustomTransform.GetLanguageString("CloseAllWindows", _hsLangTable, out strLang))
            {
                strLang = "底层服务已经退出，需要关闭所有操作窗口！";
            }
            // The first text and a blank line come before the countdown label, so the seconds
            // appear on their own line.
            strLang1 = strLang + " \r\n\r\n";
            if (!CustomTransform.GetLanguageString("CountDown", _hsLangTable, out strLang))
            {
                strLang = "            倒计时：";
            }
            strLang1 = strLang1 + strLang + _currentCount.ToString() + " s";
            _countdownForm.Message = strLang1;

            // Positioning happens only on the first tick. Opacity stays at 0 while the box is
            // placed and shown, then rises to 1.
            if (_currentCount == TOTAL_COUNTDOWN)
            {
                _countdownForm.Opacity = 0;
                _countdownForm.StartPosition = FormStartPosition.CenterScreen;
                // The position comes from the main form's bounds. For example, Left 100, Width 800
                // and a box 300 wide give 100 + (800 − 300) / 2 = 350.
                _countdownForm.Left = this.Left + (this.Width - _countdownForm.Width) / 2;
                _countdownForm.Top = this.Top + (this.Height - _countdownForm.Height) / 2;
                if (!_countdownForm.Visible)
                {
                    _countdownForm.Show(this);
                }
                _countdownForm.Opacity = 1;
            }

            /* 倒计时结束 */
            if (_currentCount == 0)
            {
                // The timer is disabled before the modules close, so no further tick runs the
                // shutdown again.
                timer_countDown.Enabled = false;
                //服务端已关闭时，关闭其他子窗口
                CloseAllModule();
                _countdownForm.Opacity = 0;
                _countdownForm.Hide();
            }

            // The decrement comes after the zero check, so the counter ends at -1 after the final
            // tick.
            _currentCount = _currentCount - 1;
        }
        #endregion

        /// <summary>
        /// 单黑场、矫正界面
        /// </summary>
        private void toolStripButton_correction_Click(object sender, EventArgs e)
        {
            //记录被点击菜单埋点数据
            ShenceDataTransfer.TransferData("校正", new Hashtable());
            // This handler takes the lock for every card type, unlike brightness and screen
            // control, which first check the card type.
            if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                // The global correction coefficient bit length is set from the chip type before
                // the correction window is created or shown. If the scan board or chip properties
                // are null, the previous global value stays.
                if (_scanBoardProp != null)
                {
                    if (_scanBoardProp.ChipPropey != null)
                    {
                        // SCL8081 gives 16 bits, TBS5367 gives 4, and the listed chips and every
                        // other chip give 8. The explicit 8-bit list therefore gives the same
                        // result as the final else.
                        if (_scanBoardProp.ChipPropey.ChipType == ChipType.Chip_SCL8081)//支持16位系数
                        {
                            ConstValue.CorrectionCoefsBitLength = 16;
                        }
                        else if (_scanBoardProp.ChipPropey.ChipType == ChipType.Chip_XM11202G ||
                            _scanBoardProp.ChipPropey.ChipType == ChipType.Chip_SM16307 ||
                            _scanBoardProp.ChipPropey.ChipType == ChipType.Chip_XM10480G ||
                            _scanBoardProp.ChipPropey.ChipType == ChipType.Chip_SM16207G ||
                            _scanBoardProp.ChipPropey.ChipType == ChipType.Chip_SM16207H ||
                            _scanBoardProp.ChipPropey.ChipType == ChipType.Chip_TWHMSL100_CBW ||
                            _scanBoardProp.ChipPropey.ChipType == ChipType.Chip_RT5946H)//支持8位系数
                        {
                            ConstValue.CorrectionCoefsBitLength = 8;
                        }
                        else if (_scanBoardProp.ChipPropey.ChipType == ChipType.Chip_TBS5367)//支持4位系数
                        {
                            ConstValue.CorrectionCoefsBitLength = 4;
                        }
                        else
                        {
                            ConstValue.CorrectionCoefsBitLength = 8;
                        }
                    }
                }

                if (_correctionFrm == null || _correctionFrm.IsDisposed)
                {
                    // These are static members, assigned before the instance is built, so they are
                    // shared by every Frm_CorrectionConfig.
                    Frm_CorrectionConfig.ChipBuildInAttributeDict = _chipInherentPropertyDict;
                    Frm_CorrectionConfig.SenderProp = _senderProp;
                    // The window starts with an empty display list; the physical display list is
                    // assigned on each click below.
                    _correctionFrm = new Frm_CorrectionConfig(_proxy, new List<ILEDDisplayInfo>(), _hwCardType, _selectedPortName);
                    _correctionFrm.FormClosing += OnCorrectionFrm_FormClosing;
                    _correctionFrm.CorrectionSwitchChangeEvent += OncorrectionFrm_CorrectionSwitchChangeEvent;
                    _correctionFrm.CorrectionAutoCorrectLightUploadEvent += OncorrectionFrm_CorrectionAutoCoefUploadEvent;
                    // IsInitialize is false while language, font and InitialForm are applied, and
                    // true once setup is complete.
                    _correctionFrm.IsInitialize = false;
                    _correctionFrm.UpdateLanguage(this._correctionLangFile, this._protocalLangFile);
                    _correctionFrm.UpdateFont(_softwareFont);
                    _correctionFrm.InitialForm();
                    _correctionFrm.IsInitialize = true;
                    // The comm-port dictionary is assigned only at creation, while
                    // PhyDisplayInfoList, mode, language and font are refreshed on every click.
                    _correctionFrm.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
                }

                _correctionFrm.PhyDisplayInfoList = _phyDisplayInfoList;
                // Demo mode here comes from _isNoHardware, not from _isDemoMode as in the
                // brightness handler.
                _correctionFrm.IsDemoMode = _isNoHardware;
                _correctionFrm.UpdateLanguage(this._correctionLangFile, this._protocalLangFile);
                _correctionFrm.UpdateFont(_softwareFont);
                // HideOtherModules runs before the flag check, so the other modules are hidden
                // even on a click that returns early.
                bool hideflag = HideOtherModules(CurDisplayModule.Correction);
                // A false flag swallows exactly one click: the other modules are already hidden,
                // the flag is flipped back to true, and the lock is set back to 0 before the
                // method returns.
                if (!_isColseDisplayAdjustment)
                {
                    // Negating a false flag sets it to true, so only this one click is consumed.
                    _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                    return;
                }
                if (hideflag)
                {
                    SetChildFrmShowCenter(this, _correctionFrm);
                }
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        /// <summary>
        /// 画面控制界面-重写
        /// </summary>
        private void toolStripButton_screenCotrol_Click(object sender, EventArgs e)
        {
            //记录被点击菜单埋点数据
            ShenceDataTransfer.TransferData("画面控制", new Hashtable());
            // Screen control opens only for system-controller card types; for others the click
            // does nothing beyond tracking.
            if (CustomTransform.IsSystemController(_hwCardType))
            {
                if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
                {
                    // Language and font are applied only when the window is created, unlike the
                    // correction handler, which reapplies them on every click.
                    if (_screenCtrl == null || _screenCtrl.IsDisposed)
                    {
                        _screenCtrl = new Frm_ScreenCtrl(_proxy, _hwCardType, _phyDisplayInfoList, _senderRedundancyDic);
                        _screenCtrl.UpdateLanguage(this._screenCtrlLangFile, this._protocalLangFile);
                        _screenCtrl.UpdateFont(_softwareFont);
                    }
                    bool hideflag = HideOtherModules(CurDisplayModule.DisplayCtrl);
                    // This is the same early return as in the correction handler: the flag is set
                    // back to true and the lock is released without showing the window.
                    if (!_isColseDisplayAdjustment)
                    {
                        _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                        return;
                    }
                    if (hideflag)
                    {
                        SetChildFrmShowCenter(this, _screenCtrl);
                        // ReLoadUI runs after the window is shown, so a reused instance refreshes
                        // its contents on every opening.
                        _screenCtrl.ReLoadUI();
                    }
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                }
            }
        }

        private void toolStripMenuItem_plugIn_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 数据库管理
        /// </summary>
        private void ToolStripMenuItem_managerLib_Click(object sender, EventArgs e)
        {
            // This menu item forwards to the database-manager toolbar handler with null arguments.
            toolStripButton_dataBaseManager_Click(null, null);
        }

        /// <summary>
        /// 库管理
        /// </summary>
        private void ToolStripMenuItem_libManage_Click(object sender, EventArgs e)
        {
            // This menu item forwards to the same database-manager handler.
            toolStripButton_dataBaseManager_Click(null, null);
        }

        /// <summary>
        /// 硬件自检
        /// </summary>
        private void toolStripButton_selfTest_Click(object sender, EventArgs e)
        {
            // Self-test uses neither the lock nor HideOtherModules. It is a modeless window owned
            // by the main form, created when missing, re-shown when hidden and brought forward
            // when already visible.
            if (_selfTestFrm == null || _selfTestFrm.IsDisposed)
            {
                _selfTestFrm = new SelfTest(_proxy, _selectedPortName, _isDemoMode);
                _selfTestFrm.StartPosition = FormStartPosition.CenterParent;
                _selfTestFrm.AllLedDisplayDic = _allCommPortLedDisplayDic;
                _selfTestFrm.Show(this);
            }
            else
            {
                // A hidden but live window is re-shown with a refreshed display dictionary instead
                // of being rebuilt.
                if (!_selfTestFrm.IsDisposed && !_selfTestFrm.Visible)
                {
                    _selfTestFrm.StartPosition = FormStartPosition.CenterParent;
                    _selfTestFrm.AllLedDisplayDic = _allCommPortLedDisplayDic;
                    _selfTestFrm.Show(this);
                }
                else if (!_selfTestFrm.IsDisposed && _selfTestFrm.Visible)
                {
                    // A visible window is restored if minimized, given the current dictionary and
                    // brought to the front.
                    if (_selfTestFrm.WindowState == FormWindowState.Minimized)
                    {
                        _selfTestFrm.WindowState = FormWindowState.Normal;
                    }
                    _selfTestFrm.AllLedDisplayDic = _allCommPortLedDisplayDic;
                    _selfTestFrm.BringToFront();
                }
            }
        }

        /// <summary>
        /// 自服务配置
        /// </summary>
        private void toolStripButton_selfConfig_Click(object sender, EventArgs e)
        {
            // A new dialog is created on every click and shown modally. After it closes, a
            // non-null PiontHashtable triggers a fixed-configuration tracking record.
            _PingBossConfig = new FrmPingBossHWConfig();
            _PingBossConfig.ShowInTaskbar = false;
            _PingBossConfig.StartPosition = FormStartPosition.CenterParent;
            _PingBossConfig.MaximizeBox = false;
            _PingBossConfig.MinimizeBox = false;
            _PingBossConfig.Font = _softwareFont;
            _PingBossConfig.ShowDialog();
            if (_PingBossConfig.PiontHashtable != null)
            {
                //埋点 
                FixedConfig fixedConfig = new FixedConfig();
                fixedConfig.MacVar = ShenceDataConfig.Instance().GetMac();
                fixedConfig.OsVar = ShenceDataConfig.Instance().GetOSVersion();
                fixedConfig.VersionVar = ShenceDataConfig.Instance().GetLCTVersion();
                // The demo flag is the Chinese yes/no text, set to yes only for the Office system
                // type.
                fixedConfig.IsDemoVar = _curSystemType == SystemType.Office ? "是" : "否";
                //操作类型
                fixedConfig.OperationVar = _PingBossConfig.PiontHashtable["operation_type_var"].ToString();
                //操作结果
                fixedConfig.ResultVar = _PingBossConfig.PiontHashtable["result_var"].ToString();
                //记录固定项配置埋点数据
                BuryPointLogic.CloseFixedConfig(fixedConfig);
            }
        }

        /// <summary>
        /// 硬件服务改为私有化
        /// </summary>
        private void ToolStripMenuItem_PingBossPrivatization_Click(object sender, EventArgs e)
        {
            // The server-config window is cached and rebuilt only when missing or disposed.
            if (frmPingBossServerCfg == null || frmPingBossServerCfg.IsDisposed)
            {
                frmPingBossServerCfg = new FrmPingBossServerCfg();
            }
            // The dialog is shown only if HideOtherModules returns true.
            bool hideflag = HideOtherModules(CurDisplayModule.PingBossPrivatization);
            if (hideflag)
            {
                // The window's language is updated with empty file names.
                frmPingBossServerCfg.UpdateLanguage("", "");
                frmPingBossServerCfg.ShowDialog();
                // ChangeServerOK is read as a static member after the dialog closes. When it is
                // set, the main form is disabled and its FormClosing handler is called directly
                // with UserClosing, as if the user had closed it.
                if (FrmPingBossServerCfg.ChangeServerOK)
                {
                    this.Enabled = false;
                    FormClosingEventArgs evt = new FormClosingEventArgs(CloseReason.UserClosing, false);
                    FormMain_FormClosing(null, evt);
                }
            }
        }

        private void ToolStripMenuItem_HWSaveCfg_Click(object sender, EventArgs e)
        {
            // This menu item forwards to the self-service configuration handler, which opens a
            // fresh modal dialog.
            toolStripButton_selfConfig_Click(null, null);
        }

        /// <summary>
        /// 系统服务配置
        /// </summary>
        private void toolStripButton_SysCfg_Click(object sender, EventArgs e)
        {
            // A new system-config window is created on every click and shown through
            // SetChildFrmShowCenter.
            _PingBossConfigAll = new FrmSystemConfig();
            _PingBossConfigAll.StartPosition = FormStartPosition.CenterParent;
            SetChildFrmShowCenter(this, _PingBossConfigAll);
        }

        /// <summary>
        /// 计算器
        /// </summary>
        private void ToolStripMenuItem_caculator_Click(object sender, EventArgs e)
        {
            Process pro;
            // If the calculator executable is missing, a localized warning appears and nothing
            // starts.
            if (!File.Exists(CACULATOR_PATH))
            {
                string langstr = string.Empty;
                if (!CustomTransform.GetLanguageString("NotFileCacls", _hsLangTable, out langstr))
                {
                    langstr = "在系统目录下找不到计算器！";
                }
                CustomMessageBox.ShowCustomMessageBox(this, langstr, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                return;
            }

            pro = Process.Start(CACULATOR_PATH);
            // Each started process is added to _myStartProcessList, so the form keeps a list of
            // the processes it launched.
            _myStartProcessList.Add(pro);
        }

        /// <summary>
        /// 测试工具
        /// </summary>
        private void ToolStripMenuItem_testTool_Click(object sender, EventArgs e)
        {
            // Exceptions from the test-tool handler are logged with message and stack trace rather
            // than propagated.
            try
            {
                toolStripButtonTestTool_Click(null, null);
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("Exception----ToolStripMenuItem_testTool_Click:" + ex.Message + ":" + ex.StackTrace);
            }
        }

        /// <summary>
        /// 退出登入
        /// </summary>
        private void ToolStripMenuItem_AdvanceLogout_Click(object sender, EventArgs e)
        {
            // Logout first clears the static login, demo and sync-device flags and the global demo
            // mode.
            AsyncDeviceDetail.IsDemoLogined = false;
            AsyncDeviceDetail.IsLogined = false;
            DeviceDetail.IsSyncDevice = false;

            SyveTra.LctCommon.Global.IsDemoMode = false;

            // LogOut is sent only when the login was an async device login and the proxy is the
            // async-device type; both must hold.
            if (this._userLoginInfo.UserLoginType == UserLoginType.AsyncDeviceLogin && this._proxy is LCTServerMessageProxyAsyncDevice)
            {
                (this._proxy as LCTServerMessageProxyAsyncDevice).LogOut();
            }

            // The login type returns to Common before the toolbar states and enabled functions are
            // refreshed.
            _userLoginInfo.UserLoginType = UserLoginType.Common;
            ChangeToolStripStatus(this._userLoginInfo.UserLoginType);

            EnableFunction();

            if (this._curSystemType == SystemType.Office)
            {
                // In the Office system type, logout also runs the demo menu handler.
                ToolStripMenuItem_Demo_Click(null, null);
            }

            if (this._displayAdjustment != null)
            {
                // Logout passes false to HideCustomGamma, while advanced login passes true.
                this._displayAdjustment.HideCustomGamma(false);
            }

            if (CommonGlobal.IsPingDrLogin)
            {
                CommonGlobal.IsPingDrLogin = false;
            }
        }

        /// <summary>
        /// 运行屏体配置
        /// </summary>
        private void ToolStripMenuItem_screenConfig_Click(object sender, EventArgs e)
        {
            try
            {
                // Exceptions from the screen-config handler are logged, not propagated.
                toolStripButton_LED_Click(null, null);
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("Exception:" + ex.Message + ":" + ex.StackTrace);
            }
        }

        /// <summary>
        /// 显示调整
        /// </summary>
        private void ToolStripMenuItem_brightness_Click(object sender, EventArgs e)
        {
            // This menu item forwards to the brightness toolbar handler, including its lock and
            // card-type checks.
            toolStripButton_Brightness_Click(null, null);
        }

        /// <summary>
        /// 校正调整
        /// </summary>
        private void ToolStripMenuItem_calibration_Click(object sender, EventArgs e)
        {
            // This menu item forwards to the correction toolbar handler.
            toolStripButton_correction_Click(null, null);
        }

        /// <summary>
        /// 监控管理
        /// </summary>
        private void ToolStripMenuItem_monitor_Click(object sender, EventArgs e)
        {
            // This menu item forwards to the system-monitor toolbar handler.
            toolStripButton_sysMonitor_Click(null, null);
        }

        /// <summary>
        /// 函数卡
        /// </summary>
        private void ToolStripMenuItem_funcCard_Click(object sender, EventArgs e)
        {
            // This menu item forwards to the function-card toolbar handler.
            toolStripButton_functionCard_Click(null, null);
        }

        /// <summary>
        /// 全局设置菜单
        /// </summary>
        private void ToolStripMenuItem_globalParams_Click(object sender, EventArgs e)
        {
            // This menu item forwards to the global-control toolbar handler.
            toolStripButton_globalControl_Click(null, null);
        }

        private void menuStrip_Main_MouseMove(object sender, MouseEventArgs e)
        {
             
        }

        /// <summary>
        /// 全局控制
        /// </summary>
        private void toolStripButton_globalControl_Click(object sender, EventArgs e)
        {
            // Global control takes the shared lock for every card type.
            if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                if (_frmGlobalSetting == null || _frmGlobalSetting.IsDisposed)
                {
                    // Language is applied only when the window is created; demo mode is refreshed
                    // on every click from _isNoHardware.
                    _frmGlobalSetting = new Frm_GlobalSetting(_ledDisplayInfoList, _proxy, _selectedPortName);
                    _frmGlobalSetting.UpdateLanguage(this._frmGlobalLangFile, this._protocalLangFile);
                }
                _frmGlobalSetting.IsDemoMode = _isNoHardware;
                bool hideflag = HideOtherModules(CurDisplayModule.GlobalSetting);

                // This is the same early return as in the correction handler.
                if (!_isColseDisplayAdjustment)
                {
                    _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                    return;
                }
                if (hideflag)
                {
                    SetChildFrmShowCenter(this, _frmGlobalSetting);
                }
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        /// <summary>
        /// 硬件信息
        /// </summary>
        private void ToolStripMenuItem_hwInfo_Click(object sender, EventArgs e)
        {
            // The using block disposes the window when the modal dialog closes, so _frmHwInfo
            // afterwards refers to a disposed instance.
            using (_frmHwInfo = new Frm_HWInfo(_proxy, _selectedPortName, _userLoginInfo))
            {
                //记录被点击菜单埋点数据
                ShenceDataTransfer.TransferData("硬件信息", new Hashtable());

                _frmHwInfo.HWInfoLangFile = this._hwInfoFile;
                _frmHwInfo.UpdateLanguage(this._frmHWInfoLangFile, this._protocalLangFile);
                _frmHwInfo.UpdateFont(_softwareFont);
                //传递单元板显示调节结构
                _frmHwInfo.SenderModulationInfoDic = this.SenderModulationInfoDic;

                _frmHwInfo.StartPosition = FormStartPosition.CenterParent;
                _frmHwInfo.ShowInTaskbar = true;
                // Both the demo flag and the no-hardware flag are passed, as separate properties.
                _frmHwInfo.IsDemoMode = _isDemoMode;
                _frmHwInfo.IsNoHardware = _isNoHardware;
                _frmHwInfo.ShowDialog();
            }
        }

        /// <summary>
        /// 多屏管理
        /// </summary>
        private void ToolStripMenuItem_combineManager_Click(object sender, EventArgs e)
        {
            // The tracking call here runs only after the lock is acquired, unlike the brightness
            // handler, which records the event before any check.
            if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                //记录被点击菜单埋点数据
                ShenceDataTransfer.TransferData("多屏管理", new Hashtable());
                if (_frmCombineManager == null || _frmCombineManager.IsDisposed)
                {
                    List<SupperDisplayInfo> mSupperDisplayInfoList;
                    // The combined-display configuration is loaded from file only when the window
                    // is built; later clicks reuse the list held by the existing window.
                    SupperDisplayConfigFile.LoadAllSupperDisplayInfo(ConfigFile.SUPPERDISPLAY_CONFIGSNFILE, out mSupperDisplayInfoList);
                    _frmCombineManager = new Frm_ConfigCombineDisplay(_proxy, AllCommPortLedDisplayDic, mSupperDisplayInfoList, _commPortSNDic);
                }
                // Language and font are reapplied on every click, including to a reused window.
                _frmCombineManager.UpdateLanguage(this._frmScreenManagerLangFile, this._protocalLangFile);
                _frmCombineManager.UpdateFont(_softwareFont);
                bool hideflag = HideOtherModules(CurDisplayModule.CombineManager);

                // This is the same early return as in the correction handler.
                if (!_isColseDisplayAdjustment)
                {
                    _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                    return;
                }
                if (hideflag)
                {
                    SetChildFrmShowCenter(this, _frmCombineManager);
                }
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        /// <summary>
        /// 高级用户登入
        /// </summary>
        private void ToolStripMenuItem_AdvanceLogin_Click(object sender, EventArgs e)
        {
            // The login form is given ADVANCED_USER_PW, and an OK result raises the user to
            // Advanced and sets the system type to Common.
            using (Frm_UserLogin loginFrm = new Frm_UserLogin(ADVANCED_USER_PW))
            {
                loginFrm.UpdateLanguage(this._frmUserLoginLangFile, this._protocalLangFile);
                _fontAdjust.Attach(loginFrm);
                if (loginFrm.ShowDialog(this) == DialogResult.OK)
                {
                    _userLoginInfo.UserLoginType = UserLoginType.Advanced;
                    _curSystemType = SystemType.Common;
                    ChangeToolStripStatus(this._userLoginInfo.UserLoginType);

                    if (this._displayAdjustment != null)
                    {
                        // Advanced login passes true to HideCustomGamma on the display-adjustment
                        // window, if one exists.
                        this._displayAdjustment.HideCustomGamma(true);
                    }
                    //非quartus660+版本控制器屏参配置置灰
                    Hide1600ProConfigFunction();
                    // Advanced login clears the sync-device flag after the screen-config entries
                    // are updated.
                    DeviceDetail.IsSyncDevice = false;
                }
            }
        }

        /// <summary>
        /// The screen-config button, menu item and label are enabled unless the equipment contains
        /// one of the checked module IDs. In that case they are enabled only when both the language
        /// flag and the thread UI culture are zh-CN. The registration button image is set on every
        /// call.
        /// </summary>
        private void Hide1600ProConfigFunction()
        {
            if (IsHasQ600ProModelID())
            {
                // _curLangFlag is compared exactly, while the culture name is compared ignoring
                // case.
                if (_curLangFlag == "zh-CN" && Thread.CurrentThread.CurrentUICulture.Name.Equals("zh-CN", StringComparison.CurrentCultureIgnoreCase))
                {
                    toolStripButton_LED.Enabled = true;
                    ToolStripMenuItem_screenConfig.Enabled = true;
                    label_noScreenInfo.Enabled = true;
                }
                else
                {
                    toolStripButton_LED.Enabled = false;
                    ToolStripMenuItem_screenConfig.Enabled = false;
                    label_noScreenInfo.Enabled = false;
                }

            }
            else
            {
                toolStripButton_LED.Enabled = true;
                ToolStripMenuItem_screenConfig.Enabled = true;
                label_noScreenInfo.Enabled = true;
            }
            toolStripButton_CareRegistrationNew.Image = global::Nova.GigabitController.Properties.Resources.注册;
        }

        /// <summary>
        /// The method scans _proxy.EquipmentTable and returns true on the first entry whose
        /// ModuleID matches the list. An empty table, no match, or any exception during the scan
        /// gives false.
        /// </summary>
        private bool IsHasQ600ProModelID()
        {
            try
            {
                foreach (KeyValuePair<string, SyveTra.Message.Client.EquipmentInfo> item in _proxy.EquipmentTable)
                {
                    if (item.Value.ModuleID == 4357 || item.Value.ModuleID == 4365 || item.Value.ModuleID == 4876
                         || item.Value.ModuleID == 4373 || item.Value.ModuleID == 4866 || item.Value.ModuleID == 38462
                         || item.Value.ModuleID == 38472 || item.Value.ModuleID == 38473 || item.Value.ModuleID == 38465
                         || item.Value.ModuleID == 38463 || item.Value.ModuleID == 38466 || item.Value.ModuleID == 38469)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        ///  升级用户密码
        /// </summary>
        private void ToolStripMenuItem_UpdatePassWord_Click(object sender, EventArgs e)
        {
            // On OK, the form's Password replaces ADVANCED_USER_PW, so the next advanced login
            // passes the new value to its login form.
            using (Frm_UserPwdUpdate loginFrm = new Frm_UserPwdUpdate(ADVANCED_USER_PW))
            {
                loginFrm.UpdateLanguage(this._frmUserLoginLangFile, this._protocalLangFile);
                _fontAdjust.Attach(loginFrm);
                if (loginFrm.ShowDialog(this) == DialogResult.OK)
                {
                    ADVANCED_USER_PW = loginFrm.Password;
                }
            }
        }

        /// <summary>
        /// 调试员登入
        /// </summary>
        private void ToolStripMenuItem_debugerLogin_Click(object sender, EventArgs e)
        {
            // Debugger login uses DEBUGER_USER_PW and, unlike advanced login, does not attach the
            // font adjuster.
            using (Frm_UserLogin loginFrm = new Frm_UserLogin(DEBUGER_USER_PW))
            {
                loginFrm.UpdateLanguage(this._frmUserLoginLangFile, this._protocalLangFile);
                if (loginFrm.ShowDialog(this) == DialogResult.OK)
                {
                    _userLoginInfo.UserLoginType = UserLoginType.Debug;
                    ChangeToolStripStatus(this._userLoginInfo.UserLoginType);
                    // An open screen-config window receives the new login type immediately; a
                    // closed or disposed one is skipped.
                    if (_ledScreenConfig != null && !_ledScreenConfig.IsDisposed)
                    {
                        _ledScreenConfig.CurUserLoginType = _userLoginInfo.UserLoginType;
                    }
                }
            }
        }

        /// <summary>
        /// 调试页面
        /// </summary>
        private void ToolStripMenuItem_debugPage_Click(object sender, EventArgs e)
        {
            // The debug window is cached and gets the comm-port dictionary only at creation. Owner
            // and start position are set on every click before it is shown modelessly.
            if (_frmDebuger == null || _frmDebuger.IsDisposed)
            {
                _frmDebuger = new FrmDebuger(_proxy, _selectedPortName, _scanBoardProp);
                _frmDebuger.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
            }
            _frmDebuger.Owner = this;
            _frmDebuger.StartPosition = FormStartPosition.CenterScreen;
            _frmDebuger.Show(this);
        }
    }
}
