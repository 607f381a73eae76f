using Global = Nova.Lct.Framework.Global;
using SyveTra.ChipToolCore;
using LCT.DataManager.XcenterBusiness;
using Nova.Drawing;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.MonitorClientManager;
using SyveTra.GigabitSystem.Control;
using SyveTra.GigabitSystem.UI;
using SyveTra.GigabitSystem.UI.BitErrorRateDetection;
using SyveTra.GigabitSystem.Log;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Media;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Nova.Control;
using SyveTra.GigabitSystem.CorrectionConfig;
using Nova.GigabitController.Properties;
using SyveTra.GigabitSystem.UI.LoadProgramsControl;
using SyveTra.GigabitSystem.MonitorClientManager;

namespace Nova.GigabitController
{
    public partial class FormMain : Form, SyveTra.GigabitSystem.Common.ILCTFunctionForm
    {
        #region 内部方法

        /// <summary>
        /// Rebuilds the language drop-down from the subfolders of APPLICATION_LANG_PATH, one item
        /// per folder whose name CultureInfo accepts as a culture. The folder name becomes the
        /// item's Tag and appears in brackets after the culture's native name.
        /// </summary>
        private void AddLaguaageItem()
        {
            // Cleared first so that calling this again does not append duplicate items.
            this.ToolStripMenuItem_language.DropDownItems.Clear();
            // The folder is created when missing so GetDirectories does not throw; a newly created
            // folder has no subfolders and leads to the placeholder item below.
            if (!System.IO.Directory.Exists(APPLICATION_LANG_PATH))
            {
                System.IO.Directory.CreateDirectory(APPLICATION_LANG_PATH);
            }
            String[] CurrentDir = System.IO.Directory.GetDirectories(APPLICATION_LANG_PATH);
            foreach (var DirItem in CurrentDir)
            {
                // GetFileName on a directory path returns its last segment, so a folder ending in
                // "\en" yields the culture name "en".
                string culturename = System.IO.Path.GetFileName(DirItem);
                CultureInfo CultInfo = null;
                try
                {
                    CultInfo = new CultureInfo(culturename);
                }
                catch (Exception exc)
                {
                    SyveTra.GigabitSystem.Log.SystemLogCtrl.Error(exc.ToString());
                    // A folder whose name is not a culture CultureInfo accepts is logged and
                    // skipped, so it gets no menu item.
                    continue;
                }
                ToolStripMenuItem LanguageItem = new ToolStripMenuItem(CultInfo.NativeName + "(" + culturename + ")");
                LanguageItem.Tag = culturename;
                LanguageItem.Click += new EventHandler(OnLanguageItemClick);
                // Both sides are lower-cased, so a folder name matches STR_LANG_ZHCN or
                // STR_LANG_KOKR regardless of case; any other culture uses _enFont.
                if (culturename.ToLower() == STR_LANG_ZHCN.ToLower())
                {
                    LanguageItem.Font = _zhchFont;
                }
                else if (culturename.ToLower() == STR_LANG_KOKR.ToLower())
                {
                    LanguageItem.Font = _kokrFont;
                }
                else
                {
                    LanguageItem.Font = _enFont;
                }
                this.ToolStripMenuItem_language.DropDownItems.Add(LanguageItem);
            }
            // The placeholder is only added when no folder produced an item; it has no Tag and no
            // Click handler, so OnLanguageItemClick never receives it.
            if (ToolStripMenuItem_language.DropDownItems.Count == 0)
            {
                ToolStripMenuItem LanguageItem = new ToolStripMenuItem("No Language File");
                this.ToolStripMenuItem_language.DropDownItems.Add(LanguageItem);
            }
        }

        /// <summary>
        /// Click handler for each language item; it does nothing unless CloseAllModule returns
        /// true.
        /// </summary>
        private void OnLanguageItemClick(object sender, EventArgs e)
        {
            if (!CloseAllModule())//关闭所有功能窗口以备切换语言
            {
                return;
            }
            // The cast is valid because AddLaguaageItem attaches this handler only to
            // ToolStripMenuItems whose Tag holds the culture name.
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            string lang = (string)menuItem.Tag;
            // The new tag is written to ConstValue and Global before UpdateLanguage and
            // DataManipulation.UpdateLanguage run.
            ConstValue.LangType = lang;
            Global.Global.CurrentLanguage = lang;
            // Every item is unchecked before the clicked one is checked, so at most one language
            // shows a tick.
            for (int i = 0; i < ToolStripMenuItem_language.DropDownItems.Count; i++)
            {
                ((ToolStripMenuItem)ToolStripMenuItem_language.DropDownItems[i]).Checked = false;
            }
            menuItem.Checked = true;//标记相应语言为选中
            // The choice is stored in the program configuration and also in Lang.txt through
            // SaveLanguageTag.
            _programConfig.LastLangExtern = lang;
            this.UpdateLanguage(lang);
            SaveLanguageTag(lang);
            this.Hide1600ProConfigFunction();
            DataManipulation.UpdateLanguage();
            // Monitoring is reopened asynchronously with the tag "UpdateLanguage" after the
            // language data has been updated.
            AsyscOpenMonitor(false, "UpdateLanguage");


            //根据场景要求,特修改主界面的布局
            SetTestLang();
        }

        /// <summary>
        /// Writes the language tag as the whole content of Lang.txt in ConstValue.CONFIG_FOLDER;
        /// any exception is logged and not rethrown, so the in-memory language change still stands.
        /// </summary>
        private static void SaveLanguageTag(string langTag)
        {
            FileStream fs = null;
            try
            {
                // FileMode.Create truncates the file. Writing "en" over an earlier "zh-CN" leaves
                // just "en", with no trailing bytes from the old tag.
                // The settings folder does not exist yet on a first start.
                Directory.CreateDirectory(ConstValue.CONFIG_FOLDER);
                // The path is built by plain concatenation, so CONFIG_FOLDER has to end with a
                // path separator for the file to land inside the folder.
                fs = new FileStream(ConstValue.CONFIG_FOLDER + "Lang.txt", FileMode.Create, FileAccess.Write, FileShare.Read);
                byte[] bName = System.Text.Encoding.Default.GetBytes(langTag);
                // Encoding.GetBytes returns an empty array for an empty string, so an empty tag
                // leaves Lang.txt empty after the truncation done by FileMode.Create.
                if(bName != null)
                {
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.Write(bName, 0, bName.Length);
                }
            }
            catch (Exception e)
            {
                SystemLogCtrl.Error("Error:" + e.ToString());
            }
            finally
            {
                // fs is still null when CreateDirectory or the FileStream constructor threw, so
                // the check keeps Close from running on nothing.
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// Event handler that turns off the proxy's automatic reconnect; with no proxy it does
        /// nothing.
        /// </summary>
        private void StopAutoConnectSwitch(object sender, EventArgs e)
        {
            if (_proxy == null)
            {
                return;
            }
            _proxy.SetAutoConnectSwitch(false);

        }
        /// <summary>
        /// Counterpart of StopAutoConnectSwitch that turns automatic reconnect back on; with no
        /// proxy it does nothing.
        /// </summary>
        private void ResumeAutoConnectSwitch(object sender, EventArgs e)
        {
            if (_proxy == null)
            {
                return;
            }
            _proxy.SetAutoConnectSwitch(true);
        }


        /// <summary>
        /// Handler wired to a card read/write window opening; it pauses monitor reporting.
        /// </summary>
        private void OnOpenUIStopMonitor(object sender, EventArgs e)
        {
            StopMonitorDataSend("FormMain->OnOpenUIStopMonitor"); // 读写卡控制框打开,停监控上报  
        }

        private void OnClosedUIResumeMonitor(object sender, EventArgs e)
        {
            // The tag passed here is the same string the stop handler uses.
            ResumeMonitorDataSend("FormMain->OnOpenUIStopMonitor");// 读写卡界面关闭后,继续恢复监控上报  
        }

        /// <summary>停止监控数据发送</summary>
        private void StopMonitorDataSend(string tag)
        {
            // Both wrappers forward the tag to the MonitorClient singleton; the begin and end
            // upgrade handlers pass "LoadProgramsControl" to both.
            MonitorClient.Instance().StopMonitorDataSend(tag);
        }
        /// <summary>继续监控数据发送</summary>
        private void ResumeMonitorDataSend(string tag)
        {
            MonitorClient.Instance().ResumeMonitorDataSend(tag);
        }
        /// <summary>停止Xcenter数据发送</summary>
        private void StopXcenter(string tag = "LctStopXcenter")
        {
            // With no argument the tag is "LctStopXcenter".
            MonitorClient.Instance().StopMonitorXcenterData(tag);
        }

        #region 程序升级
        /// <summary>
        /// 开始升级程序
        /// </summary>
        private void OnBegainUpdateProgram(object sender, UpdateProgramArgs e)
        {
            // The pause comes before any null check, so it happens even when the port or the
            // equipment table is missing; OnEndUpdateProgram resumes with the same tag.
            StopMonitorDataSend("LoadProgramsControl"); // 升级程序过程中需要停发监控，否则会收到系列号错误提示而中断升级程序过程。
            // The later steps need the proxy, the event args and an equipment table that holds
            // e.Comport.
            if (_proxy != null && e != null && _proxy.EquipmentTable != null)
            {
                if (_proxy.EquipmentTable.ContainsKey(e.Comport) == true)
                {
                    ushort moduleId = _proxy.EquipmentTable[e.Comport].ModuleID;
                    string mPuidSN = _proxy.EquipmentTable[e.Comport].FirstSenderSN;
                    // The scan-board upgrade helper is only told about modules whose ModuleID
                    // IsAsynchronous accepts and whose first sender serial number is not empty.
                    if (SyveTra.GigabitSystem.Common.HardwareInfo.HardwareInfoList.IsAsynchronous(moduleId))
                    {
                        if (!string.IsNullOrEmpty(mPuidSN))
                        {
                            AsyncProgramUpdateHelper.StartScanBoardProgramUpdate(mPuidSN);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 结束升级程序
        /// </summary>
        private void OnEndUpdateProgram(object sender, UpdateProgramArgs e)
        {
            // Resumes monitoring with the same "LoadProgramsControl" tag used when the upgrade
            // began, before the other checks.
            ResumeMonitorDataSend("LoadProgramsControl");
            if (_proxy != null && e != null && _proxy.EquipmentTable != null)
            {
                if (_proxy.EquipmentTable.ContainsKey(e.Comport) == true)
                {
                    ushort moduleId = _proxy.EquipmentTable[e.Comport].ModuleID;
                    string mPuidSN = _proxy.EquipmentTable[e.Comport].FirstSenderSN;
                    // The same asynchronous-module and serial-number conditions as
                    // OnBegainUpdateProgram decide whether the helper's end call runs.
                    if (SyveTra.GigabitSystem.Common.HardwareInfo.HardwareInfoList.IsAsynchronous(moduleId))
                    {
                        if (!string.IsNullOrEmpty(mPuidSN))
                        {
                            AsyncProgramUpdateHelper.EndScanBoardProgramUpdate(mPuidSN);
                        }
                    }
                    // 增加显控升级，刷新控收版本信息准确性
                    XcenterAccessInterface xcenterAccessInterface = new XcenterAccessInterface();
                    // Runs for any port found in the equipment table, whether or not the module is
                    // asynchronous.
                    xcenterAccessInterface.RefreshRvCard(e.Comport);
                }
            }
        }
        #endregion 程序升级
        #region 显示校正开关
        /// <summary>显示校正开关事件</summary>
        private void OncorrectionFrm_CorrectionSwitchChangeEvent(object sender, CorrectionSwitchChangeEventArgs e)
        {
            // Copies the correction switch settings from the event into the scan board properties;
            // if _scanBoardProp is null the event is ignored.
            if (_scanBoardProp != null)
            {
                _scanBoardProp.IsEnableCalibration = e.IsEnable;
                _scanBoardProp.IsChromaCorrentionLowGray = e.IsChromaCorrentionLowGray;
                _scanBoardProp.CorrectionMode = e.CorrectionMode;
                _scanBoardProp.IsEnableBrightDarkLine = e.IsEnableBrightDarkLine;
                _scanBoardProp.IsEnableTotalGrayScale = e.IsEnableTotalGrayScale;
                _scanBoardProp.IsEnableBlueAndWhite = e.IsEnableBlueAndWhite; // 蓝白屏修改
            }
        }

        /// <summary>线+点 自动校正系数上传时，主程序中保存按钮的状态，点击文件-保存时生效（LCT-2611）</summary>
        private void OncorrectionFrm_CorrectionAutoCoefUploadEvent(object sender, AutoCorrectLightUploadEventArgs e)
        {
            // Only stores the two upload flags in the scan board properties; with no properties
            // object the event is dropped.
            if (_scanBoardProp != null)
            {
                _scanBoardProp.AutoCorrectLightUpload = e.AutoCorrectLightUpload;
                _scanBoardProp.AutoHotCorrectLightUpload = e.AutoHotCorrectLightUpload;
            }
        }

        /// <summary>显示校正界面Form关闭事件</summary>
        private void OnCorrectionFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Removes both correction handlers and this closing handler itself, so the closing
            // correction form no longer calls into FormMain.
            _correctionFrm.CorrectionSwitchChangeEvent -= OncorrectionFrm_CorrectionSwitchChangeEvent;
            _correctionFrm.CorrectionAutoCorrectLightUploadEvent -= OncorrectionFrm_CorrectionAutoCoefUploadEvent;
            _correctionFrm.FormClosing -= OnCorrectionFrm_FormClosing;
        }
        #endregion 显示校正开关

        /// <summary>
        /// 加载产品信息
        /// </summary>
        private void LoadProductInfo()
        {
            try
            {
                // If the file is missing, none of the fields or the window title are changed.
                if (File.Exists(PRODUCT_INFOFILE))
                {
                    DataSet mdsInfo = new DataSet();
                    mdsInfo.ReadXml(PRODUCT_INFOFILE);
                    ConstValue._productName = (string)mdsInfo.Tables["CopyRightInfo"].Rows[0].ItemArray[0];
                    ConstValue._productVersion = (string)mdsInfo.Tables["CopyRightInfo"].Rows[0].ItemArray[1];
                    string _softVersion = Resources.BUILD_VERSION;
                    // The window title is name and version joined by one space.
                    _windowsName = string.Format("{0} {1}", ConstValue._productName, ConstValue._productVersion);
                    FormTitle = _windowsName;
                    _productCompany = (string)mdsInfo.Tables["CopyRightInfo"].Rows[0].ItemArray[2];
                    _productCopyRight = (string)mdsInfo.Tables["CopyRightInfo"].Rows[0].ItemArray[3];
                    _companyURLAddress = (string)mdsInfo.Tables["CopyRightInfo"].Rows[0].ItemArray[4];
                }

            }
            catch (Exception ex)
            {
                // A missing table, an empty table, too few columns or a non-string cell throws
                // here; the fields assigned before the failing line keep their new values.
                SystemLogCtrl.Error("Error:" + ex.ToString());
            }
        }

        /// <summary>
        /// 隐藏其他所有功能模块界面
        /// </summary>
        /// <param name="curDisplayModule">当前显示界面</param>
        /// <returns>是否成功关闭界面</returns>
        private bool HideOtherModules(CurDisplayModule curDisplayModule)
        {
            // A full garbage collection is forced each time before any window is hidden or closed.
            GC.Collect();
            // Starts as true; only the function card, point detection, picture prestore,
            // multi-batch and image quality checks below can change it, and the value returned is
            // the one set by the last of those that ran.
            bool isClosed = true;
            // Screen configuration, screen reload, PingBoss configuration and quick screen
            // configuration are only hidden, so their form objects and state survive; most other
            // modules below are closed.
            if (curDisplayModule != CurDisplayModule.ScreenConfig && _ledScreenConfig != null && _ledScreenConfig.IsDisposed == false)
            {
                _ledScreenConfig.Visible = false;
            }
            // 1600Pro或兼容2410的控收卡相关配置隐藏
            if (curDisplayModule != CurDisplayModule.PingBossReload && _ledScreenReload != null && _ledScreenReload.IsDisposed == false)
            {

                _ledScreenReload.Visible = false;
            }
            //1600Pro或兼容2410的快速配屏_PingBoss
            if (curDisplayModule != CurDisplayModule.PingBossConfig && _PingBossConfig != null && _PingBossConfig.IsDisposed == false)
            {
                _PingBossConfig.Visible = false;
            }
            if (curDisplayModule != CurDisplayModule.QuickScreenConfig && _quickScreenConfig != null && _quickScreenConfig.IsDisposed == false)
            {
                _quickScreenConfig.Visible = false;
            }
            if (curDisplayModule != CurDisplayModule.Brightness && _displayAdjustment != null && _displayAdjustment.IsDisposed == false)
            {
                _displayAdjustment.Close();
            }
            if (curDisplayModule != CurDisplayModule.DisplayCtrl && _screenCtrl != null && _screenCtrl.IsDisposed == false)
            {
                _screenCtrl.Close();
            }

            if (curDisplayModule != CurDisplayModule.ModelId && _frm_DisplayModuleId != null && _frm_DisplayModuleId.IsDisposed == false)
            {
                _frm_DisplayModuleId.Close();
            }
            if (curDisplayModule != CurDisplayModule.FuncCard && _frmFuncCard != null && _frmFuncCard.IsDisposed == false)
            {
                // The function card's permission flag is read before Close is called.
                isClosed = _frmFuncCard.IsAllowCloseFrm;
                _frmFuncCard.Close();
            }
            //FrmGlobalSetting模块不为空，且Dispose标志位为false时
            if (curDisplayModule != CurDisplayModule.GlobalSetting && _frmGlobalSetting != null && _frmGlobalSetting.IsDisposed == false)
            {
                this._frmGlobalSetting.Close();
            }
            if (curDisplayModule != CurDisplayModule.Correction && _correctionFrm != null && _correctionFrm.IsDisposed == false)
            {
                _correctionFrm.Close();
            }

            // The communication message window is hidden on every call, whatever module is
            // requested.
            _commuMessageForm.Visible = false;
            if (curDisplayModule != CurDisplayModule.LibraryManager && _dataBaseManager != null && _dataBaseManager.IsDisposed == false)
            {
                _dataBaseManager.Close();
            }
            if (curDisplayModule != CurDisplayModule.CombineManager && _frmCombineManager != null && !_frmCombineManager.IsDisposed)
            {
                _frmCombineManager.Close();
            }

            if (curDisplayModule != CurDisplayModule.PointDetect && _frmPointDetect != null && _frmPointDetect.IsDisposed == false)
            {
                _frmPointDetect.Close();
                // Here the flag is read after Close, so it reflects what the form decided while
                // closing.
                isClosed = _frmPointDetect.IsAllowCloseWin;    // 不释放主窗口，不允许打开其他窗口
            }
            if (curDisplayModule != CurDisplayModule.PicturePrestore && _frmStroeSetting != null && _frmStroeSetting.IsDisposed == false)
            {
                _frmStroeSetting.Close();
                isClosed = _frmStroeSetting.IsAllowCloseWin;    // 不释放主窗口，不允许打开其他窗口
            }

            if (curDisplayModule != CurDisplayModule.ProfessorSetting && _frmProfessor != null && _frmProfessor.IsDisposed == false)
            {
                _frmProfessor.Close();
            }
            if (curDisplayModule != CurDisplayModule.MultiBatchControl && _multiBatchControl != null && _multiBatchControl.IsDisposed == false)
            {
                _multiBatchControl.Close();
                // When the batch form did not confirm closing, switching is blocked by returning
                // false.
                if (!_multiBatchControl.IsMainFormOkClose) // 窗体关闭确认过程中的出错信息，不释放主窗口，不允许打开其他窗口
                {
                    isClosed = false;
                }
            }
            // The four-colour batch window is kept only when MultiBatchControl is requested, the
            // same module value as the plain multi-batch window.
            if (curDisplayModule != CurDisplayModule.MultiBatchControl && _fourColorMultiBatch != null && _fourColorMultiBatch.IsDisposed == false)
            {
                _fourColorMultiBatch.Close();
            }

            if (curDisplayModule != CurDisplayModule.ErrorBitTest && _bitErrorFrm != null && _bitErrorFrm.IsDisposed == false)
            {
                _bitErrorFrm.Close();
            }

            //屏体立体校正里有关图像校正亮度等的操作不让操作图像质量融合工具
            if (curDisplayModule == CurDisplayModule.PingBossReload ||
                curDisplayModule == CurDisplayModule.LibraryManager || curDisplayModule == CurDisplayModule.DisplayCtrl ||
                curDisplayModule == CurDisplayModule.Brightness || curDisplayModule == CurDisplayModule.Correction ||
                curDisplayModule == CurDisplayModule.ModelId || curDisplayModule == CurDisplayModule.PicturePrestore ||
                curDisplayModule == CurDisplayModule.QuickScreenConfig || curDisplayModule == CurDisplayModule.FuncCard ||
                curDisplayModule == CurDisplayModule.GlobalSetting ||
                curDisplayModule == CurDisplayModule.PointDetect || curDisplayModule == CurDisplayModule.ProfessorSetting ||
                curDisplayModule == CurDisplayModule.ErrorBitTest || curDisplayModule == CurDisplayModule.MultiBatchControl ||
                curDisplayModule == CurDisplayModule.ScreenEffectAdjust ||
                curDisplayModule == CurDisplayModule.CombineManager)
            {
                // For these modules the image quality tool is closed when a process ID is
                // recorded, and that result replaces any earlier isClosed value; a PID of 0 leaves
                // the tool alone.
                if (Global.Global.ImagequalityEditPID != 0)
                {
                    isClosed = CloseImageQuilty();
                }
            }

            return isClosed;
        }

        /// <summary>
        /// 判断图像质量融合工具是否关闭
        /// </summary>
        /// <returns></returns>
        private bool IsCloseImagequality()
        {
            Process[] _processes = System.Diagnostics.Process.GetProcesses();
            foreach (System.Diagnostics.Process _process in _processes)
            {
                if (_process.ProcessName == ImageQualityProcessName)
                {
                    _process.Kill();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 在父窗口的中央显示子窗口
        /// </summary>
        private void SetChildFrmShowCenter(Form parent, Form child)
        {
            // Nothing happens if either form is missing or already disposed.
            if (parent == null || parent.IsDisposed || child == null || child.IsDisposed)
            {
                return;
            }
            // Only the window types accepted by ShouldShowChildInTaskbar get a taskbar button, and
            // only those get the Activated handler.
            child.ShowInTaskbar = ShouldShowChildInTaskbar(child);
            if (child.ShowInTaskbar)
            {
                // Removing the handler before adding it keeps repeated calls for the same form
                // from subscribing it twice.
                child.Activated -= OnTaskbarChildFormActivated;
                child.Activated += OnTaskbarChildFormActivated;
            }
            // The child is centred on the screen rather than over the parent; WinForms applies
            // StartPosition only when a form is first shown.
            child.StartPosition = FormStartPosition.CenterScreen;
            child.Show();
            // A window shown again while minimized is restored so it does not stay only on the
            // taskbar.
            if (child.WindowState == FormWindowState.Minimized)
            {
                child.WindowState = FormWindowState.Normal;
            }
            // A window remembered on a monitor that is no longer attached is moved onto a visible
            // working area before it is brought to the front.
            EnsureChildFormOnVisibleScreen(child);
            child.BringToFront();
            _curForm = child;
        }

        /// <summary>
        /// 仅对需要展示在 Windows 任务栏的功能窗体开启 ShowInTaskbar。
        /// 不在此列表中的窗体保持 ShowInTaskbar=false，不会新增任务栏按钮。
        /// </summary>
        private static bool ShouldShowChildInTaskbar(Form child)
        {
            // Ten form types return true; the is checks also match classes derived from them.
            if (child is SyveTra.GigabitSystem.UI.Form_LEDScreenConfig)
            {
                return true;
            }
            if (child is SyveTra.GigabitSystem.UI.Frm_CorrectionConfig)
            {
                return true;
            }
            if (child is Nova.Control.ModuleCabinetControl.Form_ModuleCabinet)
            {
                return true;
            }
            if (child is SyveTra.GigabitSystem.UI.Frm_SmartConfigScreen)
            {
                return true;
            }
            if (child is SyveTra.GigabitSystem.UI.Frm_ConfigCombineDisplay)
            {
                return true;
            }
            if (child is SyveTra.GigabitSystem.UI.Frm_MultiBatchControl)
            {
                return true;
            }
            if (child is SyveTra.GigabitSystem.UI.FourColorMultiBatch.UI.Frm_FourColorMultiBatch)
            {
                return true;
            }
            if (child is SyveTra.GigabitSystem.UI.BitErrorRateDetection.Form_BitErrorRateMain)
            {
                return true;
            }
            if (child is SyveTra.GigabitSystem.Control.Frm_DisplayModuleID)
            {
                return true;
            }
            if (child is SyveTra.GigabitSystem.SystemConfig.FrmSystemConfig)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false as soon as any screen's working area overlaps the rectangle, even by one
        /// pixel; an empty or negative-size rectangle counts as outside. Example: an 800x600 form
        /// at (-2000,100) with only a 1920x1040 working area at (0,0) overlaps nothing and yields
        /// true.
        /// </summary>
        private static bool IsFormRectOutsideAllWorkingAreas(Rectangle bounds)
        {
            if (bounds.Width <= 0 || bounds.Height <= 0)
            {
                return true;
            }
            foreach (Screen screen in Screen.AllScreens)
            {
                if (screen.WorkingArea.IntersectsWith(bounds))
                {
                    return false;
                }
            }
            return true;
        }

        private void EnsureChildFormOnVisibleScreen(Form child)
        {
            // Hidden, disposed or null forms are skipped, which lets callers pass fields that were
            // never created.
            if (child == null || child.IsDisposed || !child.Visible)
            {
                return;
            }
            // 最小化时 Bounds 可能为空矩形，改用 RestoreBounds 判断位置
            Rectangle bounds = child.Bounds;
            if (child.WindowState == FormWindowState.Minimized)
            {
                bounds = child.RestoreBounds;
                // A minimized window with no usable restore size is left where it is.
                if (bounds.Width <= 0 || bounds.Height <= 0)
                {
                    return;
                }
            }
            if (!IsFormRectOutsideAllWorkingAreas(bounds))
            {
                return;
            }
            // The window is restored before it is moved, so the new Location applies to the normal
            // window.
            if (child.WindowState != FormWindowState.Normal)
            {
                child.WindowState = FormWindowState.Normal;
            }
            Screen ownerScreen = null;
            // FormMain's own screen is used only while its handle exists and it is not being
            // disposed; otherwise the primary screen is used.
            if (!IsDisposed && !Disposing && IsHandleCreated)
            {
                ownerScreen = Screen.FromControl(this);
            }
            if (ownerScreen == null)
            {
                ownerScreen = Screen.PrimaryScreen;
            }
            if (ownerScreen == null)
            {
                return;
            }
            Rectangle wa = ownerScreen.WorkingArea;
            // The child is centred in the working area. Example: working area (0,0,1920,1040) and
            // an 800x600 child give x = 560, y = 220; a child larger than the area gets an offset
            // of 0 and sits at its top-left corner.
            int x = wa.Left + Math.Max(0, (wa.Width - child.Width) / 2);
            int y = wa.Top + Math.Max(0, (wa.Height - child.Height) / 2);
            child.Location = new Point(x, y);
            SystemLogCtrl.Info(string.Format("FormMain >> EnsureChildFormOnVisibleScreen >> reclaim {0} to ({1},{2})", child.GetType().Name, x, y));
        }

        /// <summary>
        /// 拔掉显示器/切换主屏后，原屏上的子窗口可能移出可见范围，在此将其召回到可见工作区。
        /// </summary>
        private void ReclaimOffscreenTaskbarChildren()
        {
            // Each call skips null, disposed and hidden forms, so unopened modules are harmless
            // here.
            EnsureChildFormOnVisibleScreen(_ledScreenConfig);
            EnsureChildFormOnVisibleScreen(_correctionFrm);
            EnsureChildFormOnVisibleScreen(_dataBaseManager);
            EnsureChildFormOnVisibleScreen(_quickScreenConfig);
            EnsureChildFormOnVisibleScreen(_frmCombineManager);
            EnsureChildFormOnVisibleScreen(_multiBatchControl);
            EnsureChildFormOnVisibleScreen(_fourColorMultiBatch);
            EnsureChildFormOnVisibleScreen(_bitErrorFrm);
            EnsureChildFormOnVisibleScreen(_frm_DisplayModuleId);
            EnsureChildFormOnVisibleScreen(_PingBossConfigAll);
            EnsureChildFormOnVisibleScreen(_ledScreenReload);
        }

        /// <summary>
        /// 子窗口 ShowInTaskbar 时，用户从任务栏再次激活时确保仍落在可见工作区内（避免只出现在任务栏仍无法回到屏幕）。
        /// </summary>
        private void OnTaskbarChildFormActivated(object sender, EventArgs e)
        {
            // Runs when a taskbar-enabled child is activated; a minimized window is restored and
            // then moved back onto a visible screen if needed.
            Form form = sender as Form;
            if (form == null || form.IsDisposed)
            {
                return;
            }
            if (form.WindowState == FormWindowState.Minimized)
            {
                form.WindowState = FormWindowState.Normal;
            }
            EnsureChildFormOnVisibleScreen(form);
        }

        /// <summary>
        /// Handler for SystemEvents.DisplaySettingsChanged, raised when monitors are added, removed
        /// or changed; it returns at once while FormMain has no handle or is being disposed.
        /// </summary>
        private void OnSystemDisplaySettingsChanged(object sender, EventArgs e)
        {
            if (IsDisposed || Disposing || !IsHandleCreated)
            {
                return;
            }
            // The event may arrive off the UI thread; BeginInvoke posts this same method to the UI
            // thread without waiting, where InvokeRequired is false and the reclaim runs.
            if (InvokeRequired)
            {
                try
                {
                    BeginInvoke(new EventHandler(OnSystemDisplaySettingsChanged), new object[] { sender, e });
                }
                catch (InvalidOperationException ex)
                {
                    SystemLogCtrl.Error("FormMain >> OnSystemDisplaySettingsChanged >> " + ex.ToString());
                }
                return;
            }
            ReclaimOffscreenTaskbarChildren();
        }

        private void UnsubscribeDisplaySettingsChanged()
        {
            // SystemEvents is static and keeps a reference to each subscriber, so removing the
            // handler stops calls into FormMain and lets it be collected.
            SystemEvents.DisplaySettingsChanged -= OnSystemDisplaySettingsChanged;
        }

        /// <summary>
        /// 更新异步连接提示控件
        /// </summary>
        private void UpdateAsynControl(bool enable)
        {
            // When called off the UI thread it calls itself again through a blocking Invoke on the
            // UI thread.
            if (!InvokeRequired)
            {
                // Only an asynchronous system is affected: the count label is reset to "0" and the
                // process status shows the not-connected text.
                if (_curSystemType == Nova.Lct.Framework.Common.SystemType.AsynchronousSystem)
                {
                    label_AsynTypeCountInfo.Text = "0";
                    string tempValue = string.Empty;
                    // Falls back to GetLanguageStringDefault when the lookup fails or gives an
                    // empty string.
                    if (!CustomTransform.GetLanguageString("UnconnectedToServer", _hsLangTable, out tempValue) || string.IsNullOrEmpty(tempValue))
                    {
                        tempValue = CustomTransform.GetLanguageStringDefault("UnconnectedToServer", _hsLangTable, "异常");
                    }
                    ChangeProcessStatus(tempValue);
                }
            }
            else
            {
                UpdateAsynControlDele uacDele = new UpdateAsynControlDele(UpdateAsynControl);
                Invoke(uacDele, enable);
            }
        }

        /// <summary>
        /// 用于根据系统类型来更新界面
        /// </summary>
        private void ChangeSystemDisplay()
        {
            // Also marshalled to the UI thread with a blocking Invoke when needed.
            if (!InvokeRequired)
            {
                // For a system type that is neither synchronous, demo nor asynchronous, both
                // strings stay empty and the group box and system-type label are blanked.
                string tmpGroupInfo = string.Empty, tmpSysType = string.Empty, tmpConnectStatus = string.Empty, tmpProcssNo = string.Empty;
                // Synchronous and demo systems share panel_Syn; only the demo-mode menu text
                // differs between them.
                if (_curSystemType == Nova.Lct.Framework.Common.SystemType.SynchronousSystem || _curSystemType == Nova.Lct.Framework.Common.SystemType.DemoSystem)
                {
                    if (!CustomTransform.GetLanguageString("SynSystemConnectInfo", _hsLangTable, out tmpGroupInfo))
                    {
                        tmpGroupInfo = "本地系统连接信息";
                    }
                    if (!CustomTransform.GetLanguageString("LocalSystem", _hsLangTable, out tmpSysType))
                    {
                        tmpSysType = "本地系统";
                    }
                    panel_Syn.Visible = true;
                    panel_Asyn.Visible = false;
                    string tempStr = "";
                    // In demo mode the menu item offers to leave demo mode, otherwise to enter it.
                    if (_curSystemType == Nova.Lct.Framework.Common.SystemType.DemoSystem)
                    {
                        if (!CustomTransform.GetLanguageString("ExitDemoMode", _hsLangTable, out tempStr))
                        {
                            tempStr = "退出演示模式";
                        }
                        ToolStripMenuItem_enterDemo.Text = tempStr;
                    }
                    else
                    {
                        if (!CustomTransform.GetLanguageString("EnterDemoMode", _hsLangTable, out tempStr))
                        {
                            tempStr = "进入演示模式";
                        }
                        ToolStripMenuItem_enterDemo.Text = tempStr;
                    }
                }
                else if (_curSystemType == Nova.Lct.Framework.Common.SystemType.AsynchronousSystem)
                {
                    if (!CustomTransform.GetLanguageString("AsynSystemConnectInfo", _hsLangTable, out tmpGroupInfo))
                    {
                        tmpGroupInfo = "异步系统连接信息";
                    }
                    if (!CustomTransform.GetLanguageString("AsynchronousSystem", _hsLangTable, out tmpSysType))
                    {
                        tmpSysType = "异步系统";
                    }
                    if (_isConnectServer)
                    {
                        if (!CustomTransform.GetLanguageString("HasConnected", _hsLangTable, out tmpConnectStatus))
                        {
                            tmpConnectStatus = "已连接";
                        }
                    }
                    else
                    {
                        if (!CustomTransform.GetLanguageString("Unconnected", _hsLangTable, out tmpConnectStatus))
                        {
                            tmpConnectStatus = "未连接";
                        }
                    }
                    // With no server IP the address label shows the localized "Unknown" text,
                    // looked up in _hsProtocalTable rather than _hsLangTable; otherwise it shows
                    // IP and port as "host:port".
                    if (_asySystemIP == "")
                    {
                        if (!CustomTransform.GetLanguageString("Unknown", _hsProtocalTable, out tmpProcssNo))
                        {
                            tmpProcssNo = "未知";
                        }
                        label_remoteAddr.Text = tmpProcssNo;
                    }
                    else
                    {
                        label_remoteAddr.Text = _asySystemIP + ":" + _asySystemPort.ToString();
                    }
                    label_connectedStatus.Text = tmpConnectStatus;
                    panel_Syn.Visible = false;
                    panel_Asyn.Visible = true;
                }
                groupBox_connectInfo.Text = tmpGroupInfo;
                label_sysTpey.Text = tmpSysType;
            }
            else
            {
                ChangeSystemDisplayDele csd = new ChangeSystemDisplayDele(ChangeSystemDisplay);
                Invoke(csd);
            }
        }

        /// <summary>
        /// Builds a new dictionary holding every current port's list, then replaces or adds the
        /// list for commPortName, and assigns the new dictionary through SenderModulationInfoDic.
        /// The lists themselves are carried over by reference, not copied.
        /// </summary>
        private void ResetCommSenderModulationInfoList(string commPortName,
            List<SenderModulationInfo> senderModulationInfoList)
        {
            Dictionary<string, List<SenderModulationInfo>> tmpSenderModulationInfoDic =
                new Dictionary<string, List<SenderModulationInfo>>();
            foreach (string tmpPortName in _senderModulationDict.Keys)
            {
                List<SenderModulationInfo> tmpSenderModulationInfoList =
                    _senderModulationDict[tmpPortName];
                tmpSenderModulationInfoDic.Add(tmpPortName, tmpSenderModulationInfoList);
            }
            if (tmpSenderModulationInfoDic.ContainsKey(commPortName))
            {
                // An existing entry for the port is replaced, so the method never throws on a
                // duplicate key.
                tmpSenderModulationInfoDic[commPortName] = senderModulationInfoList;
            }
            else
            {
                tmpSenderModulationInfoDic.Add(commPortName, senderModulationInfoList);
            }
            SenderModulationInfoDic = tmpSenderModulationInfoDic;
        }

        /// <summary>
        /// Same pattern as ResetCommSenderModulationInfoList for the display lists, ending with an
        /// assignment through AllCommPortLedDisplayDic; existing lists are reused as they are.
        /// </summary>
        private void ResetCommDisplayInfoList(string commPortName,
            List<ILEDDisplayInfo> ledDisplayInfoList)
        {
            Dictionary<string, List<ILEDDisplayInfo>> tmpAllCommPortLedDisplayDic =
                   new Dictionary<string, List<ILEDDisplayInfo>>();
            foreach (string tmpPortName in _allCommPortLedDisplayDic.Keys)
            {
                List<ILEDDisplayInfo> tmpLedDisplayInfoList = _allCommPortLedDisplayDic[tmpPortName];
                tmpAllCommPortLedDisplayDic.Add(tmpPortName, tmpLedDisplayInfoList);
            }

            if (tmpAllCommPortLedDisplayDic.ContainsKey(commPortName))
            {
                tmpAllCommPortLedDisplayDic[commPortName] = ledDisplayInfoList;
            }
            else
            {
                tmpAllCommPortLedDisplayDic.Add(commPortName, ledDisplayInfoList);
            }
            AllCommPortLedDisplayDic = tmpAllCommPortLedDisplayDic;
        }

        /// <summary>
        /// Unlike the two methods above, every SenderRedundancyInfo of the other ports is cloned
        /// into new lists, so the new dictionary shares no entries with _senderRedundancyDic.
        /// </summary>
        private void ResetCommReduInfo(string commPortName,
            List<SenderRedundancyInfo> senderReduInfoList)
        {
            Dictionary<string, List<SenderRedundancyInfo>> tmpSenderReduInfoDic =
                 new Dictionary<string, List<SenderRedundancyInfo>>();
            foreach (string tmpPortName in _senderRedundancyDic.Keys)
            {
                List<SenderRedundancyInfo> tmpSenderReduInfoList = new List<SenderRedundancyInfo>();
                for (int i = 0; i < _senderRedundancyDic[tmpPortName].Count; i++)
                {
                    SenderRedundancyInfo tmpSenderReduInfo =
                        (SenderRedundancyInfo)_senderRedundancyDic[tmpPortName][i].Clone();
                    tmpSenderReduInfoList.Add(tmpSenderReduInfo);
                }
                tmpSenderReduInfoDic.Add(tmpPortName, tmpSenderReduInfoList);
            }
            if (tmpSenderReduInfoDic.ContainsKey(commPortName))
            {
                // The list for commPortName is stored exactly as passed, without cloning.
                tmpSenderReduInfoDic[commPortName] = senderReduInfoList;
            }
            else
            {
                tmpSenderReduInfoDic.Add(commPortName, senderReduInfoList);
            }
            // The whole dictionary is assigned at once through SenderReduInfoDic rather than
            // edited in place.
            SenderReduInfoDic = tmpSenderReduInfoDic;
        }
        #endregion

    }
}
