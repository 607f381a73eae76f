/*
 * Handles the main window's menu and link-label clicks, each of which opens, reuses or toggles a
 * child form. Most handlers give the child form the shared server proxy `_proxy`, the display
 * dictionaries, `_softwareFont` and a language file paired with `_protocalLangFile`. Long-lived
 * child forms are cached in fields and rebuilt only when null or disposed. Several handlers use
 * `_stripBtLockState` as a 0/1 re-entry guard and call `HideOtherModules` before showing a form,
 * so mutually exclusive modules are not open together. The demo-mode handlers close every module,
 * tear down the proxy and rebuild it for the new system type; the multi-batch path first scans the
 * screens and then routes to a three-colour or four-colour form.
 */
using Nova.Xml.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Nova.Control;
using Nova.Control;
using Nova.Drawing;
using Nova.Lct.Framework.Common;
using Nova.Lct.Framework.Global;
using Nova.Windows.Forms;
using Button = System.Windows.Forms.Button;
using Thread = System.Threading.Thread;
using Timer = System.Windows.Forms.Timer;
using SyveTra.GigabitSystem.UI;
using SyveTra.GigabitSystem.Common;
using CloudServerManager = SyveTra.GigabitSystem.CloudServerManager;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Business;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.UI;
using SyveTra.GigabitSystem.Log;

namespace Nova.GigabitController
{
    public partial class FormMain : Form, ILCTFunctionForm
    {
        /// <summary>
        /// A left click shows the connection-detail popup just under the link label. A right click
        /// shows the scan-board list for the first known port and starts the auto-refresh timer
        /// that feeds it.
        /// </summary>
        private void linkLabel_DetailInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Nothing happens for a null event argument or for mouse buttons other than left and
            // right.
            if (e != null)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // The popup is reused across clicks and is rebuilt only after it has been
                    // closed and disposed.
                    if (_frmConnectInfo == null || _frmConnectInfo.IsDisposed)
                    {
                        _frmConnectInfo = new FrmConnectInfo();
                    }
                    // The label's location is relative to its parent, so it is converted to screen
                    // coordinates. For example, a label at screen (100,200) places the popup at
                    // (105,220).
                    var tempPoint = linkLabel_DetailInfo.Parent.PointToScreen(linkLabel_DetailInfo.Location);
                    var locationX = tempPoint.X + 5;
                    var locationY = tempPoint.Y + 20;
                    _frmConnectInfo.Location = new Point(locationX, locationY);
                    // The form is shown at zero opacity and then raised to 0.95. Toggling TopMost
                    // true then false brings it to the front without leaving it permanently on
                    // top.
                    _frmConnectInfo.Opacity = 0;
                    _frmConnectInfo.Show();
                    _frmConnectInfo.Opacity = 0.95;
                    _frmConnectInfo.TopMost = true;
                    _frmConnectInfo.BringToFront();
                    _frmConnectInfo.TopMost = false;
                    _frmConnectInfo.Activate();
                    _frmConnectInfo.SetFrmRegion();
                    // The proxy, the demo flag, the language and the font are set after Show on
                    // every click, so a reused popup picks up the current values.
                    _frmConnectInfo.ServerProxy = _proxy;
                    _frmConnectInfo.isDemoMode = _curSystemType == SystemType.DEMO;
                    _frmConnectInfo.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
                    _fontAdjust.Attach(_frmConnectInfo);
                    _frmConnectInfo.InitializationDataGridView();
                    _frmConnectInfo.Font = Font;
                    _fontAdjust.UpdateFont(_softwareFont);
                    // With no proxy, the popup is still refreshed, with a null equipment table.
                    if (_proxy != null)
                    {
                        _frmConnectInfo.UpdateConnectInfo(_proxy.EquipmentTable);
                    }
                    else
                    {
                        _frmConnectInfo.UpdateConnectInfo(null);
                    }
                }
                else if (e.Button == MouseButtons.Right)
                {
                    // At least one equipment key must exist. The first key becomes the default
                    // port, and with none the handler exits before starting the timer.
                    if (_proxy != null && _proxy.EquipmentTable != null && _proxy.EquipmentTable.Keys != null &&
                        _proxy.EquipmentTable.Keys.Count > 0)
                    {
                        SelectedPortNameDefault = _proxy.EquipmentTable.Keys.First();
                    }
                    else
                    {
                        return;
                    }

                    // `timerRefrshScanCard` drives the periodic refresh while the list is open.
                    // The FormClosed handler attached below stops it again.
                    timerRefrshScanCard.Interval = RefreshInterval;
                    timerRefrshScanCard.Start();
                    // The closed handler and the language are attached only when the list form is
                    // first created, so reuse does not subscribe the handler twice.
                    if (_frm_ComplexScanBoardList == null || _frm_ComplexScanBoardList.IsDisposed)
                    {
                        _frm_ComplexScanBoardList = new Form_ComplexScanBoardList();
                        _frm_ComplexScanBoardList.FormClosed += _frm_ComplexScanBoardList_FormClosed;
                        _frm_ComplexScanBoardList.UpdateLanguage(Form_LEDScreenConfig.LanguageFileName,
                            Form_LEDScreenConfig.ProxyLangName);
                    }
                    var tempPoint = linkLabel_DetailInfo.Parent.PointToScreen(linkLabel_DetailInfo.Location);
                    var locationX = tempPoint.X + 5;
                    // The vertical offset here is `DELAYCYCTIME` rather than the fixed 20 used by
                    // the left-click popup.
                    var locationY = tempPoint.Y + DELAYCYCTIME;

                    // The list is pulled back inside the working area's width and height. For
                    // example, locationX 1800 with a 400-wide form on a 1920-wide area gives 2200
                    // > 1920, so locationX becomes 1920-400-5 = 1515.
                    Rectangle bounds = Screen.GetWorkingArea(this);
                    var tempPoint2 = new Point(bounds.Width, bounds.Height);
                    if(locationX + _frm_ComplexScanBoardList.Width>tempPoint2.X)
                    {
                        locationX = tempPoint2.X - _frm_ComplexScanBoardList.Width - 5;
                    }
                    if (locationY + _frm_ComplexScanBoardList.Height > tempPoint2.Y)
                    {
                        locationY = tempPoint2.Y - _frm_ComplexScanBoardList.Height - 5;
                    }
                    _frm_ComplexScanBoardList.Location = new Point(locationX, locationY);
                    _frm_ComplexScanBoardList.Opacity = 0;
                    _frm_ComplexScanBoardList.Opacity = 0.95;
                    _frm_ComplexScanBoardList.TopMost = true;
                    _frm_ComplexScanBoardList.BringToFront();
                    _frm_ComplexScanBoardList.Activate();
                    _frm_ComplexScanBoardList.SetFrmRegion();
                    // The grid is filled from `_portListInfo` together with the time of the last
                    // auto refresh before the form is shown.
                    _frm_ComplexScanBoardList.InitGridData(_portListInfo, LastAutoRefreshScanCardFinishDate);
                    _frm_ComplexScanBoardList.Show();
                }
            }
        }

        /// <summary>
        /// Runs when the scan-board list closes. It stops the refresh timer and resets the
        /// auto-refresh state so the next right click starts a fresh cycle.
        /// </summary>
        private void _frm_ComplexScanBoardList_FormClosed(object sender, FormClosedEventArgs e)
        {
            timerRefrshScanCard.Stop();
            AutoRefreshIsFinish = true;
            CurrentRefreshCount = 0;
        }

        private void ToolStripMenuItem_pointDetect_Click(object sender, EventArgs e)
        {
            // The menu item and the toolbar button share one implementation, called here with null
            // arguments.
            toolStripButton_pointDetect_Click(null, null);
        }

        /// <summary>
        /// Opens the picture-prestore form. The `_stripBtLockState` exchange lets only one menu
        /// action of this group run at a time: a click that finds the value already 1 is ignored.
        /// </summary>
        private void ToolStripMenuItem_prestorePicture_Click(object sender, EventArgs e)
        {
            if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                // Reports the menu use by event name to the cloud data transfer, with an empty
                // property table.
                CloudServerManager.ShenceDataTransfer.TransferData("预存画面",new Hashtable());
                if (_frmStroeSetting == null || _frmStroeSetting.IsDisposed)
                {
                    // Load stops monitoring and FormClosed resumes it. Both handlers are attached
                    // once, when the form is created.
                    _frmStroeSetting = new FrmStoreSetting();
                    _frmStroeSetting.Load += new EventHandler(OnOpenUIStopMonitor);
                    _frmStroeSetting.FormClosed += new FormClosedEventHandler(OnClosedUIResumeMonitor);
                    _frmStroeSetting.ServerProxy = _proxy;
                    // The prestore dictionary is created on demand so the form always receives a
                    // non-null instance, shared with `_programConfig`.
                    if (_programConfig.PicturePrestoreConfigDict == null)
                    {
                        _programConfig.PicturePrestoreConfigDict = new SerializableDictionary<string, PicturePrestoreConfig>();
                    }
                    _frmStroeSetting.PicturePrestoreConfigDict = _programConfig.PicturePrestoreConfigDict;
                    _frmStroeSetting.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
                }
                // The demo flag, the language and the font are refreshed on each open, including
                // for a cached form.
                _frmStroeSetting.IsDemoMode = _isNoHardware;
                _frmStroeSetting.UpdateLanguage(_frmStroeSettingFile, _protocalLangFile);
                _frmStroeSetting.UpdateFont(_softwareFont);

                //关闭互斥的子模块，
                var showContinue = HideOtherModules(CurDisplayModule.PicturePrestore);
                // When `_isColseDisplayAdjustment` is false, it is set to true and the handler
                // releases the lock and returns without showing the form.
                if (!_isColseDisplayAdjustment)
                {
                    _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                    return;
                }
                if (showContinue)
                {
                    // The form is shown non-modally, centred on the main window. The lock is
                    // released right after, not when the form closes.
                    SetChildFrmShowCenter(this, _frmStroeSetting);
                }
                //打开的最后，解锁
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        /// <summary>
        /// Toggles demo mode. Every open module is closed first, and a refusal from
        /// `CloseAllModule` cancels the toggle.
        /// </summary>
        private void ToolStripMenuItem_enterDemo_Click(object sender, EventArgs e)
        {                        
            //关闭所有模块是为了把处于打开状态的模块关闭，避免出现多个相同模块，或者有些处于打开状态的模块中，存在使用到无效代理的问题（代理从外部参数变成内部变成了无参数）

            if (!CloseAllModule())
            {
                return;
            }
            // The current proxy is terminated before a new one is initialised for the target
            // system type.
            TerminateServerProxy();
            string sContent = "";
            if (_curSystemType != SystemType.DEMO)
            {              
                // The current type is remembered in `_lastSystemType` so that leaving demo mode
                // restores it.
                _lastSystemType = _curSystemType;
                InitalizeServerProxy(SystemType.DEMO);           
                RegisterToServer(SystemType.DEMO);
                // The menu text becomes the opposite action, taken from the language table or a
                // built-in default.
                if (!CustomTransform.GetLanguageString("ExitDemoMode", _hsLangTable, out sContent))
                {
                    sContent = "退出演示模式";
                }           
            }
            else
            {
                InitalizeServerProxy(_lastSystemType);//记住上次进入演示模式之前的状态，之后退出演示模式的时候，就会自动退出到进入演示模式之前的状态（如：连接状态之后，进入演示模式再退出演示模式的时候，就会重新连接）
                RegisterToServer(_lastSystemType);
                if (!CustomTransform.GetLanguageString("EnterDemoMode", _hsLangTable, out sContent))
                {
                    sContent = "进入演示模式";
                }
                Text = _windowsName;                
            }
            // After the proxy changes, a reconnect runs, the menu caption is updated and the
            // equipment-change handler refreshes the UI.
            toolStripMenuItem_Reconnect_Click(null, null);
            this.ToolStripMenuItem_enterDemo.Text = sContent;
            OnEquipmentChangeEvent(null, null);
        }

        private void linkLabel_LastCtrlInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
        }

        /// <summary>
        /// Opens the advanced colour form under the same `_stripBtLockState` guard.
        /// </summary>
        private void ToolStripMenuItem_colorRestore_Click(object sender, EventArgs e)
        {
            if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                CloudServerManager.ShenceDataTransfer.TransferData("高级颜色配置", new Hashtable());
                //第1次打开时， 要创建这个对话框对象
                if (_frmProfessor == null || _frmProfessor.IsDisposed)
                {
                    // Building and configuring the form is queued on the UI message loop with
                    // BeginInvoke instead of running inline. Meanwhile a progress form is shown,
                    // which `FrmProfessor_ReadDataFinishEvent` closes once the data has been read.
                    Action act = () =>
                    {
                        _frmProfessor = new Form_ProfessorSetting(_senderRedundancyDic);

                        _frmProfessor.ReadDataFinishEvent += FrmProfessor_ReadDataFinishEvent;//避免监控窗体弹出消息
                        _frmProfessor.IsDemoMode = _isNoHardware;
                        _frmProfessor.UpdateLanguage(_frmProfessorFile, _protocalLangFile);
                        _frmProfessor.UpdateFont(_softwareFont);
                        _frmProfessor.SaveInfoToHW = _saveDataToHWInfo;
                        _frmProfessor.ServerProxy = _proxy;
                        _frmProfessor.ScreenGainStepInfoDict = _chipInherentPropertyDict;
                        _frmProfessor.PhysicalDisplayInfoList = _phyDisplayInfoList;
                    };
                    BeginInvoke(act);

                    //显示确认框读取数据
                    var str = CustomTransform.GetLanguageStringDefault("Loading", _hsLangTable, "正在读取...");
                    ShowProcessForm(str, true);
                }

                //关闭互斥的子模块，
                var showContinue = HideOtherModules(CurDisplayModule.ProfessorSetting);              
                // Same `_isColseDisplayAdjustment` check as the prestore handler: a false flag is
                // flipped and the open is abandoned.
                if (!_isColseDisplayAdjustment)
                {
                    _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                    return;
                }
                if (showContinue)
                {
                    // Shown modally, so the lock stays held until the dialog closes.
                    _frmProfessor.ShowDialog();
                }
                //打开的最后，解锁
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }
        /// <summary>
        /// Closes the progress form opened while the advanced colour form was loading.
        /// </summary>
        private void FrmProfessor_ReadDataFinishEvent()
        {
            CloseProcessForm();
        }

        /// <summary>
        /// Opens the screen-effect form as a fresh modal dialog each time. The `using` block
        /// disposes it on every path, including the early return.
        /// </summary>
        private void ToolStripMenuItem_screenEffectAdjust_Click(object sender, EventArgs e)
        {
            if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                CloudServerManager.ShenceDataTransfer.TransferData("显示屏效果调节", new Hashtable());
                using (var frmScreenEffectAdjust = new Form_ScreenEffectAdjust())
                {
                    frmScreenEffectAdjust.UpdateLanguage(_form_ScreenEffectAdjustLangFile, _protocalLangFile);
                    frmScreenEffectAdjust.SetReLoadFileStr(_frmProfessorFile, _protocalLangFile, _testToolsLangFlag);
                    frmScreenEffectAdjust.UpdateFont(_softwareFont);

                    //关闭互斥的子模块，
                    var showContinue = HideOtherModules(CurDisplayModule.ScreenEffectAdjust);
                    if (!_isColseDisplayAdjustment)
                    {
                        _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                        Interlocked.Exchange(ref _stripBtLockState, 0);
                        return;
                    }

                    if (showContinue)
                    {
                        // Initialisation with the proxy and the display lists happens only when
                        // the form is actually going to be shown.
                        frmScreenEffectAdjust.Initialize(_proxy, _phyDisplayInfoList,_sysCOMSenderDict);
                        frmScreenEffectAdjust.ShowDialog(this);
                    }                  
                }

                //打开的最后，解锁
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        private void ToolStripMenuItem_MyNovaiCare_Click(object sender, EventArgs e)
        {
            // Shares its implementation with the toolbar button.
            toolStripButton_CareRegistration_Click(null, null);
        }

        /// <summary>在系统中集成外部程序
        /// 此方法是在菜单栏的“外部程序”菜单中
        /// </summary>
        private void EToolStripMenuItem_externalProgram_Click(object sender, EventArgs e)
        {
            // A new container form is built on each click and configured from
            // `External_Program_CONFIG_FILE`.
            var frmExternalContaner = new Control.ExternalProgram.Form_ExternalContaner();
            string sContent = "";
            if (!CustomTransform.GetLanguageString("ExternalProgramDefPageName", _hsLangTable, out sContent))
            {
                sContent = "常用程序";
            }
            frmExternalContaner.StartPosition = FormStartPosition.CenterParent;
            frmExternalContaner.DefaultPageName = sContent;
            frmExternalContaner.IsUsedDefaultName = true;//关闭默认 名称页面名称执行文件夹名称命名方法
            frmExternalContaner.InitializeForm(ConstValue.External_Program_CONFIG_FILE);
            frmExternalContaner.UpdateLanguage(_frmExternalProgramLangFile, _protocalLangFile);
            frmExternalContaner.UpdateFont(_softwareFont);

            //外部运行程序发生了某些异常错误消息
            frmExternalContaner.ClickRunExternalProgramEvent += form_ClickRunExternalProgramEvent;
            // The configuration is written back only when the dialog returns OK. A save failure is
            // logged with the full exception and shown as a warning, and it does not propagate.
            if (frmExternalContaner.ShowDialog(this) == DialogResult.OK) //导出  外部程序第 次保存
            {
                try
                {
                    frmExternalContaner.SaveAsConfigurationFile(ConstValue.External_Program_CONFIG_FILE);
                }
                catch (Exception exception)
                {
                    if (!CustomTransform.GetLanguageString("ExternalProgramSaveError", _hsLangTable, out sContent))
                    {
                        sContent = "保存外部程序发生异常!";
                    }
                    SystemLogCtrl.Info("保存外部程序发生异常:" + exception.ToString());
                    CustomMessageBox.ShowCustomMessageBox(this, sContent, "", MessageBoxButtons.OK, 
                        MessageBoxIconType.Warn);
                }
            }
        }

        /// <summary>程序运行出现某些异常信息
        /// </summary>
        private void form_ClickRunExternalProgramEvent(object sender,
            Control.ExternalProgram.UC_ExternalProgram.RunExternalEventArgs e)
        {
            // The event may be raised off the UI thread. It is re-invoked synchronously on the UI
            // thread before any message box is shown.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => form_ClickRunExternalProgramEvent(sender, e)));
                return;
            }

            if (e != null)
            {
                // Only a failed run (`IsResult` false) shows a warning, with the exception message
                // appended to the localised prefix.
                if (e.IsResult == false)
                {
                    string sContent = "";
                    if (!CustomTransform.GetLanguageString("ExternalProgramOpenError", _hsLangTable, out sContent))
                    {
                        sContent = "打开程序发生了异常,可能原因:";
                    }
                    CustomMessageBox.ShowCustomMessageBox(
                        this,
                        sContent + e.RunException.Message,
                        "",
                        MessageBoxButtons.OK,
                        MessageBoxIconType.Warn);
                }
            }
        }
        private void toolStripMenuItem_help_Click(object sender, EventArgs e)
        {
            //该菜单栏中的帮助菜单栏已经隐藏，接口也不显示，点击直接退出
        }
        /// <summary>
        /// 打开扫描板自发继电器设置窗体
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem_ScanBoardRelay_Click(object sender, EventArgs e)
        {
            // The field `_frmScanBdRelay` keeps a reference to the dialog, and the `using` block
            // disposes it when the dialog closes.
            using (Frm_ScanBdRelay frmScanBdRelay = _frmScanBdRelay = new Frm_ScanBdRelay())
            {
                frmScanBdRelay.StartPosition = FormStartPosition.CenterParent;
                frmScanBdRelay.UpdateLanguage(_frmScanBdRelayLangFile, _protocalLangFile);
                frmScanBdRelay.UpdateFont(_softwareFont);
                frmScanBdRelay.ShowInTaskbar = true;
                frmScanBdRelay.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
                frmScanBdRelay.ServerProxy = _proxy;
                frmScanBdRelay.ShowDialog();
            }
        }
        /// <summary>
        /// 打开setting.txt文件设置界面的API
        /// </summary>
        private void ToolStripMenuItem_settingSender660_Click(object sender, EventArgs e)
        {
            // The `_frmSender660Setting` field keeps a reference to the dialog, which is disposed
            // when it closes. The dialog gets the proxy, the language, the font and the demo flag
            // before being shown modally.
            using (var frmSender660Setting = _frmSender660Setting = new Frm_Sender660Setting())
            {
                CloudServerManager.ShenceDataTransfer.TransferData("控制器箱体配置文件导入", new Hashtable());
                frmSender660Setting.ServerProxy = _proxy;
                frmSender660Setting.UpdateLanguage(_frmSender660LangFile, _protocalLangFile);
                frmSender660Setting.UpdateFont(_softwareFont);
                frmSender660Setting.StartPosition = FormStartPosition.CenterParent;
                frmSender660Setting.ShowInTaskbar = false;
                frmSender660Setting.IsDemoMode = _isNoHardware;
                frmSender660Setting.ShowDialog();
            }
        }

        private void toolStripMenuItem_LoadProgram_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 多批次调节：打开控制系统的计算机中只保存上一次多批次调节后的Dat文件，不保存多批次调节之前、之中的Dat文件
        /// </summary>
        private void MultiBatch_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the other guarded handlers, this one returns at once when busy and releases
            // the lock in a finally block, so an exception during entry cannot leave the lock set.
            if (Interlocked.Exchange(ref _stripBtLockState, 1) != 0)
            {
                return;
            }

            CloudServerManager.ShenceDataTransfer.TransferData("多批次调节", new Hashtable());

            try
            {
                OpenMultiBatchFromEntryScan();
            }
            finally
            {
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }

        /// <summary>
        /// The entry scan produces a route. A null or failed route shows a warning, a cancelled
        /// mode choice stops quietly, and otherwise the four-colour or three-colour form is opened.
        /// </summary>
        private void OpenMultiBatchFromEntryScan()
        {
            var business = new MultiBatchEntryService();
            var route = business.ScanAllScreens(_proxy, _allCommPortLedDisplayDic, _phyDisplayInfoList);

            if (route == null || route.RouteKind == EntryRouteKind.Failed)
            {
                ShowMultiBatchEnterFailed();
                return;
            }

            MultiBatchMode mode;
            if (!TryResolveMultiBatchMode(route, out mode))
            {
                return;
            }

            if (mode == MultiBatchMode.Auto4Color)
            {
                OpenFourColorMultiBatch(route.Screens);
            }
            else
            {
                OpenThreeColorMultiBatch();
            }
        }

        private void ShowMultiBatchEnterFailed()
        {
            string sContent;
            // The built-in message is also used when the language table returns an empty string.
            if (!CustomTransform.GetLanguageString("MultiBatchEnterFailed", _hsLangTable, out sContent) ||
                string.IsNullOrEmpty(sContent))
            {
                sContent = "系统异常，无法进入多批次调节！";
            }
            CustomMessageBox.ShowCustomMessageBox(this, sContent, "", MessageBoxButtons.OK, MessageBoxIconType.Warn);
        }

        /// <summary>
        /// Maps the scan route to a mode. AutoRoute gives Auto4Color, every kind other than Select
        /// keeps the Manual3Color default, and Select asks the user. Returns false only when the
        /// user cancels that dialog.
        /// </summary>
        private bool TryResolveMultiBatchMode(EntryRouteResult route, out MultiBatchMode mode)
        {
            mode = MultiBatchMode.Manual3Color;

            if (route.RouteKind == EntryRouteKind.AutoRoute)
            {
                mode = MultiBatchMode.Auto4Color;
                return true;
            }

            if (route.RouteKind != EntryRouteKind.Select)
            {
                return true;
            }

            // The selection dialog lists the scanned screens. Its SelectedMode is used only on OK.
            using (Frm_MultiBatchModeSelect frm = new Frm_MultiBatchModeSelect(route.Screens))
            {
                frm.Font = _softwareFont;
                frm.UpdateLanguage(_multiBatchControlFile, _protocalLangFile);

                if (frm.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }

                mode = frm.SelectedMode;
                return true;
            }
        }

        /// <summary>
        /// Closes any open four-colour form first, so only one multi-batch form exists at a time.
        /// </summary>
        private void OpenThreeColorMultiBatch()
        {
            if (_fourColorMultiBatch != null && !_fourColorMultiBatch.IsDisposed)
            {
                _fourColorMultiBatch.Close();
            }

            // Proxy, port and display dictionary are assigned only when the form is created. A
            // reused form keeps the values it was created with.
            if (_multiBatchControl == null || _multiBatchControl.IsDisposed)
            {
                _multiBatchControl = new Frm_MultiBatchControl();
                _multiBatchControl.StartPosition = FormStartPosition.CenterScreen;
                _multiBatchControl.ShowInTaskbar = true;
                _multiBatchControl.ServerProxy = _proxy;
                _multiBatchControl.SelectedPortName = _selectedPortName;
                _multiBatchControl.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
            }

            _multiBatchControl.UpdateLanguage(_multiBatchControlFile, _protocalLangFile);
            _multiBatchControl.UpdateFont(_softwareFont);

            // Both multi-batch forms register as the same `MultiBatchControl` module when hiding
            // other modules.
            if (HideOtherModules(CurDisplayModule.MultiBatchControl))
            {
                SetChildFrmShowCenter(this, _multiBatchControl);
            }
        }

        /// <summary>
        /// Closes the three-colour form first. Unlike that form, this one gets the proxy, port,
        /// dictionary and screen capabilities on every open, so a reused instance sees the latest
        /// scan.
        /// </summary>
        private void OpenFourColorMultiBatch(IList<ScreenCapabilityInfo> screens)
        {
            if (_multiBatchControl != null && !_multiBatchControl.IsDisposed)
            {
                _multiBatchControl.Close();
            }

            if (_fourColorMultiBatch == null || _fourColorMultiBatch.IsDisposed)
            {
                _fourColorMultiBatch = new Frm_FourColorMultiBatch();
                _fourColorMultiBatch.StartPosition = FormStartPosition.CenterScreen;
                _fourColorMultiBatch.ShowInTaskbar = true;
            }

            _fourColorMultiBatch.ServerProxy = _proxy;
            _fourColorMultiBatch.SelectedPortName = _selectedPortName;
            _fourColorMultiBatch.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
            _fourColorMultiBatch.SetScreenCapabilities(screens);

            _fourColorMultiBatch.UpdateLanguage(_multiBatchControlFile, _protocalLangFile);
            _fourColorMultiBatch.UpdateFont(_softwareFont);

            if (HideOtherModules(CurDisplayModule.MultiBatchControl))
            {
                SetChildFrmShowCenter(this, _fourColorMultiBatch);
            }
        }
        /// <summary>
        /// Lets the user type a window position, pre-filled with the current location. The window
        /// moves only on OK.
        /// </summary>
        private void ToolStripMenuItem_SetStart_Click(object sender, EventArgs e)
        {
            var frm = new Frm_SetMainPosition();
            frm.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
            frm.Font = this.Font;
            frm.StartPosition = FormStartPosition.CenterParent;
            frm.ShowInTaskbar = false;
            frm.StartX = this.Location.X;
            frm.StartY = this.Location.Y;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                this.Location = new Point(frm.StartX, frm.StartY);
            }
        }
        /// <summary>
        /// Shows the configuration import/export dialog modally and disposes it afterwards.
        /// </summary>
        private void ToolStripMenuItem_ConfigImpExp_Click(object sender, EventArgs e)
        {
            using (Frm_ImportExportAllConfig frm = new Frm_ImportExportAllConfig())
            {
                frm.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
                frm.Font = this.Font;
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.ShowInTaskbar = false;
                frm.ShowDialog();
            }
        }
        /// <summary>
        /// Saves the window position as X and Y attributes of `/AppConfig/StartPosition` in the
        /// configuration XML. Any failure, such as a missing file, is logged instead of thrown.
        /// </summary>
        private void FormMain_LocationUpdateChanged(object sender, EventArgs e)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // A null XmlResolver stops the document from resolving external resources while
                // loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(ConstValue.CONFIG_FOLDER + "SyveTraexeconfig.xml");
                XmlElement rootEle = (XmlElement)xmlDoc.SelectSingleNode("/AppConfig");
                if (rootEle == null)
                {
                    xmlDoc.CreateElement("AppConfig");
                    xmlDoc.AppendChild(rootEle);
                }
                // A missing StartPosition element is created and appended under the root when the
                // root exists.
                XmlElement startEle = (XmlElement)xmlDoc.SelectSingleNode("/AppConfig/StartPosition");
                if (startEle == null)
                {
                    startEle = xmlDoc.CreateElement("StartPosition");
                    if (rootEle != null)
                    {
                        rootEle.AppendChild(startEle);
                    }
                }
                startEle.SetAttribute("X", Location.X.ToString());
                startEle.SetAttribute("Y", Location.Y.ToString());
                xmlDoc.Save(ConstValue.CONFIG_FOLDER + "SyveTraexeconfig.xml");
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("Error:" + ex.ToString());
            }
        }

        /// <summary>
        /// Demo toggle with login. Entering demo mode first requires a successful login with the
        /// demo credentials; cancelling the login leaves the mode unchanged.
        /// </summary>
        private void ToolStripMenuItem_Demo_Click(object sender, EventArgs e)
        {
            //关闭所有模块是为了把处于打开状态的模块关闭，避免出现多个相同模块，或者有些处于打开状态的模块中，存在使用到无效代理的问题（代理从外部参数变成内部变成了无参数）

            if (!CloseAllModule())
            {
                return;
            }
            string sContent = "";
            if (_curSystemType != SystemType.DEMO)
            {
                using (Frm_UserLogin frmLogin = new Frm_UserLogin(DEMOUGER_USER_PW))
                {
                    frmLogin.UpdateLanguage(_frmUserLoginLangFile, _protocalLangFile);
                    if (frmLogin.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    //以演示模式权限登入会开启权限管控
                    AsyncDeviceDetail.IsDemoLogined = true;
                    Global.IsDemoMode=true;
                    _userLoginInfo.UserLoginType = UserLoginType.demoUser;
                    ChangeToolStripStatus(_userLoginInfo.UserLoginType);
               
                    if (_ledScreenConfig != null && !_ledScreenConfig.IsDisposed)
                    {
                        _ledScreenConfig.CurUserLoginType = _userLoginInfo.UserLoginType;
                    }
                    if (_displayAdjustment != null)
                    {
                        _displayAdjustment.HideCustomGamma(true);
                    }
                }
            }
            // As in the other demo toggle, the proxy is torn down and rebuilt, with
            // `_lastSystemType` remembering the pre-demo type.
            TerminateServerProxy();
            sContent = "";
            if (_curSystemType != SystemType.DEMO)
            {
                _lastSystemType = _curSystemType;
                InitalizeServerProxy(SystemType.DEMO);
                RegisterToServer(SystemType.DEMO);
                // The monitor client is sent command 31 with the new system type name: DEMO on
                // entry, ETHERNET on exit.
                SyveTra.GigabitSystem.MonitorClientManager.MonitorClient.Instance().SendCommand(31, SystemType.DEMO.ToString(), null);
                if (!CustomTransform.GetLanguageString("EnterDemoMode", _hsLangTable, out sContent))
                {
                    sContent = "进入演示模式";
                }
            }
            else
            {
                InitalizeServerProxy(_lastSystemType);//记住上次进入演示模式之前的状态，之后退出演示模式的时候，就会自动退出到进入演示模式之前的状态（如：连接状态之后，进入演示模式再退出演示模式的时候，就会重新连接）
                RegisterToServer(_lastSystemType);
                SyveTra.GigabitSystem.MonitorClientManager.MonitorClient.Instance().SendCommand(31, SystemType.ETHERNET.ToString(), null);
                if (!CustomTransform.GetLanguageString("EnterDemoMode", _hsLangTable, out sContent))
                {
                    sContent = "进入演示模式";
                }
                Text = _windowsName;
            }
            // Device sync is switched off before reconnecting. The menu caption and the equipment
            // view are then refreshed.
            DeviceDetail.IsSyncDevice = false;
            toolStripMenuItem_Reconnect_Click(null, null);
            this.ToolStripMenuItem_Demo.Text = sContent;
            OnEquipmentChangeEvent(null, null);
        }

        /// <summary>
        /// The line-adjust form is a single instance. The first click creates it and shows it
        /// non-modally; later clicks refresh the font and language, restore it if minimised, and
        /// activate it.
        /// </summary>
        private void ToolStripMenuItem_AdjustLines_Click(object sender, EventArgs e)
        {
            if (_frm_AdjustLines == null || _frm_AdjustLines.IsDisposed)
            {
                _frm_AdjustLines = new Form_AdjustLines(_proxy,_allCommPortLedDisplayDic, _sysCOMSenderDict);
                // Scan-board and sender properties are copied in only at creation and only when
                // `_scanBoardProp` exists. FieldRate is cast to int, which drops any fractional
                // part.
                if (_scanBoardProp != null)
                {
                    //3D的对应模享关系在文档上已经写的清楚了
                    _frm_AdjustLines.DriverChipType = _scanBoardProp.StandardLedModuleProp.DriverChipType;
                    _frm_AdjustLines.ScanType = _scanBoardProp.StandardLedModuleProp.ScanType;
                    _frm_AdjustLines.gclkUnitCycle = _scanBoardProp.GCLKRate;
                    _frm_AdjustLines.partNumPerRef = _scanBoardProp.SubFields;
                    _frm_AdjustLines.refNumPerVs = _scanBoardProp.RefNumPerVs;
                    _frm_AdjustLines.FieldRate = (int)_senderProp.FieldRate;
                }
                _frm_AdjustLines.UpdateFont(_softwareFont);
                _frm_AdjustLines.UpdateLanguage(_frm_AdjustLinesFile, _protocalLangFile);
                _frm_AdjustLines.Show();
            }
            else
            {
                _frm_AdjustLines.UpdateFont(_softwareFont);
                _frm_AdjustLines.UpdateLanguage(_frm_AdjustLinesFile, _protocalLangFile);
                if (_frm_AdjustLines.WindowState == FormWindowState.Minimized)
                {
                    _frm_AdjustLines.WindowState = FormWindowState.Normal;
                }
                _frm_AdjustLines.Activate();
                
            }
        }
    }
}
