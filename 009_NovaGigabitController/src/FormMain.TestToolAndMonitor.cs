/*
 * Partial main-window code that wires toolbar and menu clicks to dialogs, to the point-detection
 * and function-card child modules, to external test-tool executables, and to a separate monitoring
 * process. Module switches share `_stripBtLockState`, which `Interlocked.Exchange` flips to 1 on
 * entry and back to 0 on every normal exit, so a click that arrives mid-switch is ignored. Two
 * Start/Stop pairs attach and detach the combined-display file watcher and the serial-port
 * matcher, and their change events rebuild display data or refresh the function-card form. Opening
 * the monitor goes from the click, to `AsyscOpenMonitor`, to `MonitorClient.OpenMonitorFunc`, to
 * `MonitorClientOpenCallBack`, which retries up to five times through `tryCount` before reporting
 * failure and closing the progress form. A separate monitor event delivers fault data as JSON,
 * which is deserialized into typed objects and shown in `_uc_MonitorInfo`.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.CloudServerManager;
using SyveTra.GigabitSystem.MonitorClientManager;
using SyveTra.GigabitSystem.DataBase;
using SyveTra.GigabitSystem.Log;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;
using Nova.Lct.Framework.Common;
using Nova.Windows.Forms;
using System.Collections;
using Newtonsoft.Json;
using Nova.FuncCard.UI;
using Nova.GigabitController;
using System.Drawing;
using Newtonsoft.Json.Linq;
using SyveTra.GigabitSystem.UI;
using SyveTra.GigabitSystem.MonitorClientManager;
using Commom.Helper;

namespace Nova.GigabitController
{
    /// <summary>
    /// 主窗体
    /// </summary>
    public partial class FormMain : Form, ILCTFunctionForm
    {
        #region 常量

        /// <summary>
        /// Delay passed to `CustomTransform.Delay` before a test tool starts: 500 before the new
        /// tool and 500 * 2 = 1000 before the classic tool. `DELAYCYCTIME` is the second argument
        /// in both calls.
        /// </summary>
        private const int DELAYTIME = 500; 
        private const int DELAYCYCTIME = 30;

        #endregion

        #region 变量定义

        /// <summary>
        /// 选中的异步发送卡设备信息
        /// </summary>
        public SyveTra.GigabitSystem.UI.AsyncDeviceInfo SelectDeviceInfo;
        /// <summary>
        /// 设置的本地化软件界面的字体
        /// </summary>
        private Font _softwareFont = new Font("Microsoft YaHei", (float)12);

        /// <summary>
        /// Number of retries already made to open the monitor in `MonitorClientOpenCallBack`. It
        /// grows by one per retry, allows at most five retries (0 to 4), and is reset to 0 once the
        /// result is handled.
        /// </summary>
        private int tryCount = 0;
        #endregion

        #region 1-0-1 进入视频
        /// <summary>
        /// Shows the selection dialog modally, centered on this form and kept out of the taskbar.
        /// The `using` block disposes it once `ShowDialog` returns.
        /// </summary>
        private void toolStripButton_CareRegistration_Click(object sender, EventArgs e)
        {
            using (FrmPingBossSelect frmSelect = new FrmPingBossSelect(this, _proxy, _userLoginInfo))
            {
                frmSelect.ShowInTaskbar = false;
                frmSelect.StartPosition = FormStartPosition.CenterParent;
                frmSelect.MaximizeBox = false;
                frmSelect.MinimizeBox = false;
                frmSelect.ShowDialog();
            }
        }
        /// <summary>
        /// 进入视频控制菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem_VideoControl_Click(object sender, EventArgs e)
        {
            // The video dialog gets the shared proxy and the comm-port display dictionary.
            // Language and font are applied before `ShowDialog` so the first paint already uses
            // them.
            using (SyveTra.GigabitSystem.UI.VideoControl frmVideo = new SyveTra.GigabitSystem.UI.VideoControl(_proxy,_allCommPortLedDisplayDic))
            {
                frmVideo.UpdateLanguage(_frm_VideoControl, _protocalLangFile);
                frmVideo.UpdateFont(_softwareFont);
                frmVideo.StartPosition = FormStartPosition.CenterParent;
                frmVideo.ShowInTaskbar = true;
                frmVideo.ShowDialog();
            }
        }
        #endregion

        #region 异步卡上的复合屏配置监控
        /// <summary>
        /// 开启复合屏配置文件监控
        /// </summary>
        private void StartCombineDisplayFileMonitor()
        {
            // The watcher gets the proxy and two config file paths. The change handler is attached
            // before `StartWatcher`, so any event raised once watching begins is received.
            _combineFileMonitorWatcher = new CombineDisplayFileWatcher(_proxy, ConfigFile.SUPPERDISPLAY_CONFIGSNFILE,ConfigFile.SENDERSNMATCH_CONFIGFILE);
            _combineFileMonitorWatcher.CombineDisplayFileIsChangedEvent += CombineFileMonitorWatcher_FileIsChangedEvent;
            _combineFileMonitorWatcher.StartWatcher();
        }


        /// <summary>
        /// Stops the watcher, detaches the handler and clears the field. A second call, or a call
        /// before any start, finds the field null and does nothing.
        /// </summary>
        private void StopCombineDisplayFileMonitor()
        {
            if (_combineFileMonitorWatcher != null)
            {
                _combineFileMonitorWatcher.StopWatcher();
                _combineFileMonitorWatcher.CombineDisplayFileIsChangedEvent -= CombineFileMonitorWatcher_FileIsChangedEvent;
                _combineFileMonitorWatcher = null;
            }
        }

        /// <summary>
        /// Rebuilds the physical display list from the super-display config file each time the
        /// watcher reports a change. The loaded entries are combined with
        /// `_allCommPortLedDisplayDic` and `_commPortSNDic`, and the result replaces
        /// `PhyDisplayInfoList` as a whole instead of being merged into it.
        /// </summary>
        private void CombineFileMonitorWatcher_FileIsChangedEvent(object sender, EventArgs e)
        {
            List<SupperDisplayInfo> phyDisplayList;
            SupperDisplayConfigFile.LoadAllSupperDisplayInfo(ConfigFile.SUPPERDISPLAY_CONFIGSNFILE, out phyDisplayList);
            List<PhysicalDisplayInfo> phyDisplayInfoList;
            phyDisplayInfoList = ConstructPhysicalDisplaynInfo.ConstructPhysicalDisplay(_allCommPortLedDisplayDic, phyDisplayList, _commPortSNDic);
            this.PhyDisplayInfoList = phyDisplayInfoList;
        }
        /// <summary>
        /// 开启本地串口匹配
        /// </summary>
        private void StartSerilaPortMatch()
        {
            // The matcher reads the serial-match and sender-SN config files. The change handler is
            // attached before `Initalize`, so a change event raised during initialization is
            // already handled.
            _serialPortMatch = new SerialPortMatch(_proxy, ConfigFile.LCT_SERIALMATCH_CONFIGFILE, ConfigFile.LCT_SENDERSNLIST_CONFIGFILE);
            _serialPortMatch.CommPortMatchInfoIsChangedEvent += SerialPortMatch_CommPortMatchInfoIsChangedEvent;
            _serialPortMatch.Initalize();
        }
        /// <summary>
        /// 关闭串口匹配
        /// </summary>
        private void StopSerilaPortMatch()
        {
            // Detaches the handler before `Terminate`, so no change callback reaches this form
            // while the matcher shuts down. The field is then cleared, making repeat calls no-ops.
            if (_serialPortMatch != null)
            {
                _serialPortMatch.CommPortMatchInfoIsChangedEvent -= SerialPortMatch_CommPortMatchInfoIsChangedEvent;
                _serialPortMatch.Terminate();
                _serialPortMatch = null;
            }
        }
        /// <summary>
        /// 串口匹配信息发生改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SerialPortMatch_CommPortMatchInfoIsChangedEvent(object sender, EventArgs e)
        {
            try
            {
                // When the event is raised off the UI thread, the handler re-invokes itself
                // through `Invoke` with the same arguments. The form work then always runs on the
                // UI thread.
                if (!InvokeRequired)
                {
                    // The function-card form is created here if needed, even when the user never
                    // opened it, so that `UpdateConfigSerialPort` always has an instance to
                    // update.
                    if (_frmFuncCard == null || _frmFuncCard.IsDisposed)
                    {
                        _frmFuncCard = new Frm_FuncCardManagement((LCTServerMessageProxy)_proxy);
                    }
                    _frmFuncCard.UpdateConfigSerialPort();
                }
                else
                {
                    EventHandler eventHanlder = new EventHandler(SerialPortMatch_CommPortMatchInfoIsChangedEvent);
                    this.Invoke(eventHanlder, new object[] { sender, e });
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one coming back through `Invoke`, is logged and not
                // rethrown to the matcher.
                SystemLogCtrl.Error(ex.ToString());
            }
        }
        #endregion
        #region 转换灯箱数据访问对象

        /// <summary>
        /// 切换灯箱数据访问对象
        /// </summary>
        /// <param name="createType"></param>
        /// <returns></returns>
        private bool SelectDataBase(Frm_SelectDataBase.CreateType createType)
        {
            // Returns true only when the dialog closes with OK and the chosen database reports
            // `IsOpenDataBase`. Cancel returns false and leaves `_moduleCabinetDB` unchanged.
            bool createDataBase = false;
            using (Frm_SelectDataBase cd = new Frm_SelectDataBase(createType))
            {
                cd.StartPosition = FormStartPosition.CenterParent;
                // `IsCreateDataBase` decides whether `cd.FileName` is opened with
                // `FileMode.Create` or `FileMode.Open`. Both branches then show a localized error
                // or success message and set the result the same way.
                if (cd.ShowDialog(this) == DialogResult.OK)
                {
                    if (cd.IsCreateDataBase == true)
                    {
                        // `_moduleCabinetDB` is replaced before the open check, so after a failed
                        // create or open it holds the object that failed, not the previous
                        // database.
                        _moduleCabinetDB = new ModuleCabinetDataBase(cd.FileName, FileMode.Create);
                        //创建数据库是否成功
                        string message = string.Empty;
                        if (_moduleCabinetDB.IsOpenDataBase == false)
                        {
                            if (!CustomTransform.GetLanguageString("CreateLibraryFault", _hsLangTable, out message))
                            {
                                message = "创建灯箱库失败！";
                            }
                            CustomMessageBox.ShowCustomMessageBox(this.ParentForm, message, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
                            createDataBase = false;
                        }
                        else
                        {
                            if (!CustomTransform.GetLanguageString("CreateLibrarySuccessful", _hsLangTable, out message))
                            {
                                // The fallback success text ends with a path label because the
                                // file name is appended right after it. The localized entry is
                                // expected to end the same way.
                                message = "创建灯箱库成功！路径：";
                            }
                            message += cd.FileName;
                            CustomMessageBox.ShowCustomMessageBox(this.ParentForm, message, "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                            createDataBase = true;
                        }
                    }
                    else
                    {
                        _moduleCabinetDB = new ModuleCabinetDataBase(cd.FileName, FileMode.Open);
                        string message = string.Empty;
                        if (_moduleCabinetDB.IsOpenDataBase == false)
                        {
                            if (!CustomTransform.GetLanguageString("OpenLibraryFault", _hsLangTable, out message))
                            {
                                message = "打开灯箱库失败！";
                            }
                            CustomMessageBox.ShowCustomMessageBox(this.ParentForm, message, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
                            createDataBase = false;
                        }
                        else
                        {
                            if (!CustomTransform.GetLanguageString("OpenLibrarySuccessful", _hsLangTable, out message))
                            {
                                message = "打开灯箱库成功！路径：";
                            }
                            message += cd.FileName;
                            CustomMessageBox.ShowCustomMessageBox(this.ParentForm, message, "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                            createDataBase = true;
                        }
                    }
                }
            }
            return createDataBase;
        }

        #endregion

        #region 1-0-1 图形控制
        /// <summary>
        /// 图形控制菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem_graphicControl_Click(object sender, EventArgs e)
        {
            // Reuses the screen-control toolbar handler and passes null sender and args, so that
            // handler must not depend on them.
            toolStripButton_screenCotrol_Click(null, null);
        }

        /// <summary>
        /// 点击更新说明菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem_UpdateInfo_Click(object sender, EventArgs e)
        {
            using (Frm_UpdateInfo Frm_UpdateInfo = new Frm_UpdateInfo())
            {
                //由于该升级说明版本确定上只会有一段，所以不做细致划分
                string languageFlagInfo = string.Empty;
                if (!CustomTransform.GetLanguageString("Frm_UpdateInfo_Text", _hsLangTable, out languageFlagInfo))
                {
                    languageFlagInfo = "升级说明";
                }
                Frm_UpdateInfo.Text = languageFlagInfo;
                // Readme choice: "zh-CN" keeps readme-zh.txt. Any other flag, for example "fr",
                // looks for readme-fr.txt, and if that file is absent falls back to readme-en.txt.
                string fileName = Application.StartupPath + "\\Resource\\Readme\\readme-zh.txt";
                if (_testToolsLangFlag != "zh-CN")
                {
                    //存在对应语言的文件
                    string dir = Application.StartupPath + "\\Resource\\Readme\\" + string.Format("readme-{0}.txt", _testToolsLangFlag);
                    if (System.IO.File.Exists(dir))
                    {
                        fileName = dir;
                    }
                    else
                    {
                        fileName = Application.StartupPath + "\\Resource\\Readme\\readme-en.txt";
                    }
                }
                try
                {
                    // When the chosen file does not exist, `Description` is never set and the
                    // dialog opens without text.
                    if (System.IO.File.Exists(fileName))
                    {
                        // Opening with read sharing and closing at once makes a file that cannot
                        // be read fail here, inside the try, instead of leaving the dialog half
                        // filled. The text is then read as UTF-8.
                        File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.Read).Close();
                        //调用完 Open 后，一定要再指定的文件上调用 Close方法，否则异常
                        string text = System.IO.File.ReadAllText(fileName, System.Text.Encoding.UTF8);
                        Frm_UpdateInfo.Description = text;
                    }
                }
                catch (Exception ex)
                {
                    // Failures go to `WriteText` instead of a message box, and the dialog is still
                    // shown afterwards with any text it already has.
                    WriteText("升级说明异常:" + ex.Message);
                }
                if (!CustomTransform.GetLanguageString("Frm_UpdateInfo_OK", _hsLangTable, out languageFlagInfo))
                {
                    languageFlagInfo = "确定";
                }
                Frm_UpdateInfo.ButtonOKText = languageFlagInfo;
                Frm_UpdateInfo.UpdateFont(this.Font);
                Frm_UpdateInfo.ShowDialog(this);
            }
        }

        /// <summary>
        /// 点击关于菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolStripMenuItem_aboutFrom_Click(object sender, EventArgs e)
        {
            using (AboutBox aboutBox = new AboutBox())
            {
                string languageFlagInfo = "";
                if (!CustomTransform.GetLanguageString("AboutBox_About", _hsLangTable, out languageFlagInfo))
                {
                    languageFlagInfo = "关于";
                }
                aboutBox.HsLangTable = _hsLangTable;
                aboutBox.Text = languageFlagInfo + " " + ConstValue._productName;
                aboutBox.ProductVersion = ConstValue._productVersion;
                aboutBox.CopyRight = _productCopyRight;
                aboutBox.CompanyName = _productCompany;
                string info = _companyURLAddress;
                // Uses the localized company address when the language table has one, otherwise
                // `_companyURLAddress`.
                if (!CustomTransform.GetLanguageString("CompanyURLAddress", _hsLangTable, out info))
                {
                    info = _companyURLAddress;
                }
                aboutBox.CompanyURLAddress = info;
                aboutBox.StartPosition = FormStartPosition.CenterParent;
                aboutBox.AboutPicturePath = Application.StartupPath + "\\Resource\\AboutImage.png";
                aboutBox.AboutMarsPicturePath = Application.StartupPath + "\\Resource\\AboutMars.png";
                aboutBox.UpdateFont(this._enFont);
                aboutBox.ShowDialog(this);
            }
        }
        /// <summary>
        /// Opens the localized "SmartAIAdd" entry through the shell with `Process.Start`. When the
        /// table lacks that key, the built-in default string is opened instead.
        /// </summary>
        private void SmartAIToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string languageFlagInfo = "";
            if (!CustomTransform.GetLanguageString("SmartAIAdd", _hsLangTable, out languageFlagInfo))
            {
                languageFlagInfo = "https://support.example/im_client/?web_plugin_id=YOUR_PLUGIN_ID";
            }
            System.Diagnostics.Process.Start(languageFlagInfo);
        }
        #endregion

        #region 点检
        /// <summary>
        /// 进入点检界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton_pointDetect_Click(object sender, EventArgs e)
        {
            // Enters only if the lock was 0, setting it to 1 in the same atomic step. A click that
            // arrives while another module switch holds the lock does nothing.
            if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                // Reports the action name with an empty property table through
                // `ShenceDataTransfer`. The function-card and monitor handlers do the same with
                // their own names.
                ShenceDataTransfer.TransferData("点检", new Hashtable());
                // The form and its event subscriptions are created only once per instance. After
                // the form is disposed, the next click builds a new one and subscribes again, so
                // handlers are never attached twice to the same form.
                if (_frmPointDetect == null || _frmPointDetect.IsDisposed)
                {
                    // The chip property dictionary and point-detect config dictionary are set on
                    // the type before the instance is created. A null config dictionary in
                    // `_programConfig` is replaced with an empty one first, so the form never
                    // receives null.
                    FrmPointDetect.ChipInherentDict = _chipInherentPropertyDict;
                    if (_programConfig.PointDetectConfigDict == null)
                    {
                        _programConfig.PointDetectConfigDict = new Xml.Serialization.SerializableDictionary<string, PointDetectConfig>();
                    }
                    FrmPointDetect.PointDetectConfigDict = _programConfig.PointDetectConfigDict;
                    _frmPointDetect = new FrmPointDetect();

                    // Finishing a detection calls `OnClosedUIResumeMonitor`, and starting one
                    // calls `OnOpenUIStopMonitor`. This pairs a monitor stop with a later resume
                    // around each detection run.
                    _frmPointDetect.CompletedDetectEvent += OnClosedUIResumeMonitor;
                    _frmPointDetect.BeginDetectEvent += OnOpenUIStopMonitor;
                    _frmPointDetect.ServerProxy = this._proxy;
                    _frmPointDetect.AllCommPortLedDisplayDic = this._allCommPortLedDisplayDic;
                }

                // Demo mode, the no-hardware flag, language and font are refreshed on every click,
                // not just at creation, so changes made since the last opening take effect.
                _frmPointDetect.IsDemoMode = this._isDemoMode;
                _frmPointDetect.IsNoHardWare = this._isNoHardware;
                //点检界面语言变化
                _frmPointDetect.UpdateLanguage(_frmPointDetectLangFile, _protocalLangFile);
                _frmPointDetect.UpdateFont(this._softwareFont);
                //关闭当前界面
                bool isShowUI = HideOtherModules(CurDisplayModule.PointDetect);

                // When `_isColseDisplayAdjustment` is false after `HideOtherModules`, the flag is
                // set back to true, the lock is released and the form is not shown. Only the
                // following click can then show it.
                if (!_isColseDisplayAdjustment)
                {
                    _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                    return;
                }
                if (isShowUI)
                {
                    SetChildFrmShowCenter(this, _frmPointDetect);
                }
                // The lock is released on both exit paths inside the guarded block, so the next
                // click can enter.
                Interlocked.Exchange(ref _stripBtLockState, 0);

            }
        }
        #endregion

        #region 显示调节
        /// <summary>
        /// Walks a snapshot of the equipment keys taken with `ToList` and stops at the first device
        /// whose module ID maps to a type `CustomTransform.IsSyncDevice` accepts. That device's
        /// `FirstSenderSN` is returned through `sn`.
        /// </summary>
        private bool IsSyncDevice(out string sn)
        {
            bool isSyncDevice = false;
            sn = string.Empty;
            // With no proxy or an empty equipment table, the method returns false and `sn` stays
            // empty.
            if (this._proxy != null&&this._proxy.EquipmentTable.Count>0 )
            {
                foreach (var item in this._proxy.EquipmentTable.Keys.ToList())
                {

                    NSCardType nsCardType = (NSCardType)this._proxy.EquipmentTable[item].ModuleID;
                    isSyncDevice = CustomTransform.IsSyncDevice(nsCardType);
                    if (isSyncDevice)
                    {
                        sn = _proxy.EquipmentTable[item].FirstSenderSN;
                        break;
                    }
                }
            }


            return isSyncDevice;
        }
        #endregion

        #region 多功能卡管理
        /// <summary>
        /// 进入多功能卡
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton_functionCard_Click(object sender, EventArgs e)
        {
            // Only an `LCTServerMessageProxy` is supported. Any other proxy, including null, gets
            // a localized notice and the method returns before the click lock is touched.
            ShenceDataTransfer.TransferData("多功能卡", new Hashtable());
            if (!(_proxy is LCTServerMessageProxy))
            {
                string languageFlagInfo = string.Empty;
                if (!CustomTransform.GetLanguageString("OnlySupportController", _hsLangTable, out languageFlagInfo))
                {
                    languageFlagInfo = "目前该功能仅支持控制系统！";
                }
                CustomMessageBox.ShowCustomMessageBox(this, languageFlagInfo, "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                return;
            }
            if (Interlocked.Exchange(ref _stripBtLockState, 1) == 0)
            {
                if (_frmFuncCard == null || _frmFuncCard.IsDisposed)
                {
                    _frmFuncCard = new Frm_FuncCardManagement(_proxy as LCTServerMessageProxy);
                }
                // Floor-tile logins send the SN of `SelectDeviceInfo`. Other logins use the first
                // device found by `IsSyncDevice`, and both of these set `SystemType.Async`. Only
                // when no such device exists does the form get `_curSystemType`.
                if(_userLoginInfo != null && _userLoginInfo.UserLoginType == UserLoginType.FloorTilesScreen)//异步管理SN发送
                {
                    _frmFuncCard.CurSystemType = SystemType.Async;
                    _frmFuncCard.CurrentAsyncSN = SelectDeviceInfo.Sn;
                }
                else
                {
                    string syncDevicesn = "";
                    bool bl=IsSyncDevice(out syncDevicesn);
                    if (bl)
                    {
                        _frmFuncCard.CurSystemType = SystemType.Async;
                        _frmFuncCard.CurrentAsyncSN = syncDevicesn;
                    }
                    else
                    {
                        _frmFuncCard.CurSystemType = _curSystemType;

                    }
                }
               
                _frmFuncCard.UpdateLanguage(_frmFuncCardLangFile, _protocalLangFile);
                _frmFuncCard.UpdateFont(_softwareFont);
                // The redundancy dictionary is passed on each opening, so the form sees the
                // current sender redundancy entries.
                _frmFuncCard.CurSenderRedundancyDic = _senderRedundancyDic;
                //关闭当前界面
                bool isShowUI = HideOtherModules(CurDisplayModule.FuncCard);

                // Same flag handling as the point-detect handler: a false flag is set back to true
                // and the click ends without showing the form.
                if (!_isColseDisplayAdjustment)
                {
                    _isColseDisplayAdjustment = !_isColseDisplayAdjustment;
                    Interlocked.Exchange(ref _stripBtLockState, 0);
                    return;
                }
                if (isShowUI)
                {
                    SetChildFrmShowCenter(this, _frmFuncCard);
                }
                Interlocked.Exchange(ref _stripBtLockState, 0);
            }
        }
        #endregion

        #region 启动测试工具
        /// <summary>
        /// 启动测试工具
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonTestTool_Click(object sender, EventArgs e)
        {
            // Floor-tile logins always start the classic tool. Other logins choose a tool from the
            // "TestToolType" setting.
            if (_userLoginInfo.UserLoginType == UserLoginType.FloorTilesScreen)
            {
                StartOldTestTool();
            }
            else
            {
                //根据配置选择启动新测试工具或经典工具
                try
                {
                    // Configs are reloaded before reading so a setting changed while the program
                    // runs is picked up.
                    Nova.Lct.Framework.Common.Config.Config.RefreshConifgs();
                    // A value of 1 selects the new tool, and any other number selects the classic
                    // one. If reading or converting throws, the exception is logged and
                    // `TestToolSetType` keeps its previous value.
                    if (Convert.ToInt32(Nova.Lct.Framework.Common.Config.Config.GetSetting("TestToolType")) == 1)
                    {
                        TestToolSetType = 1;
                    }
                    else
                    {
                        TestToolSetType = 0;
                    }
                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Error("Error:" + ex.ToString());
                }
                if (TestToolSetType == 1)
                {
                    StartNewTestTool();// 新测试工具
                }
                else
                {
                    StartOldTestTool();//经典工具
                }
            }
        }
        
        /// <summary>
        /// 启动新测试工具
        /// </summary>
        private void StartNewTestTool()
        {
            // Picks the 64-bit or 32-bit executable path from the operating system's bitness. A
            // missing file shows a localized error and nothing is started.
            string exePath = NEWPLUG_IN_PATH_64;
            if (!Environment.Is64BitOperatingSystem)
            {
                exePath = NEWPLUG_IN_PATH_32;
            }
            if (!File.Exists(exePath))
            {
                string message = CustomTransform.GetLanguageStringDefault(
                    "NotFileTestTool", _hsLangTable, "在程序路径下找不到测试工具！");
                CustomMessageBox.ShowCustomMessageBox(this, message, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
                return;
            }
            // The button stays disabled during the delay and the start, so repeated clicks cannot
            // launch several copies from this handler.
            toolStripButtonTestTool.Enabled = false;
            CustomTransform.Delay(DELAYTIME, DELAYCYCTIME);
            // The language flag is the only command-line argument. Unlike the classic tool, this
            // process is not added to `_myStartProcessList`.
            Process.Start(exePath, _testToolsLangFlag);//传入语言参数
            toolStripButtonTestTool.Enabled = true;
        }
        /// <summary>
        /// 启动测试工具
        /// </summary>
        private void StartOldTestTool()
        {
            string message = CustomTransform.GetLanguageStringDefault(
                "NotFileTestTool", _hsLangTable, "在程序路径下找不到测试工具！");
            // The localized message is built before the existence check but is shown only when the
            // classic tool's file is missing.
            if (!File.Exists(PLUG_IN_PATH))
            {
                CustomMessageBox.ShowCustomMessageBox(this, message, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
                return;
            }
            // Makes sure the tool's config folder under the user's application data exists before
            // launching. `CreateDirectory` also creates any missing parent folders.
            var programData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var testTolPath = programData + @"\SyveTra 2012\Config\TestToolConfig";
            if (!Directory.Exists(testTolPath))
            {
                Directory.CreateDirectory(testTolPath);
            }
            toolStripButtonTestTool.Enabled = false;
            CustomTransform.Delay(DELAYTIME * 2, DELAYCYCTIME); //延时一秒
            var process = Process.Start(PLUG_IN_PATH, _testToolsLangFlag);//传入语言参数

            // The started process is recorded in `_myStartProcessList` so the form keeps a handle
            // to it after this call.
            _myStartProcessList.Add(process);
            toolStripButtonTestTool.Enabled = true;
        }
        /// <summary>
        /// Writes the test tool's locale to `testtool\lang.ini` under `TESTTOOLAPPDATA_PATH`.
        /// "zh-CN" and "zh-CHT" both map to "zh_CN", and every other flag maps to "en".
        /// </summary>
        private void SetTestLang()
        {
            try
            {
                string langValue = "en";
                if (_testToolsLangFlag == "zh-CN" || _testToolsLangFlag == "zh-CHT")
                {
                    langValue = "zh_CN";
                }
                if (!Directory.Exists(ConstValue.TESTTOOLAPPDATA_PATH))
                {
                    Directory.CreateDirectory(ConstValue.TESTTOOLAPPDATA_PATH);
                }
                // Creating the parent folder first and then the `testtool` subfolder guarantees
                // that the ini file's folder exists before the file is touched.
                if (!Directory.Exists(ConstValue.TESTTOOLAPPDATA_PATH + @"\testtool"))
                {
                    Directory.CreateDirectory(ConstValue.TESTTOOLAPPDATA_PATH + @"\testtool");
                }

                ConfigIni ini = new ConfigIni(512);
                string file = ConstValue.TESTTOOLAPPDATA_PATH + @"\testtool\lang.ini";
                if (!File.Exists(file))
                {
                    // A missing file is created empty, and `using` closes the handle from
                    // `File.Create` right away so `PutSetting` can write the file. Both branches
                    // then write the same `General/locale` value.
                    using (File.Create(file))
                    {
                    }
                    ini.PutSetting("General", "locale", langValue, file);
                }
                else
                {
                    ini.PutSetting("General", "locale", langValue, file);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 是否没有异步发送卡
        /// </summary>
        /// <returns></returns>
        private bool NoAsynSender()
        {
            // Returns false as soon as one device's module ID is asynchronous and does not map to
            // a TU device. An empty table, a null proxy or an exception all yield true.
            try
            {
                bool noAsynSender = true;
                if (_proxy != null && _proxy.EquipmentTable != null)
                {
                    foreach (string key in _proxy.EquipmentTable.Keys)
                    {
                        ushort moduleID = _proxy.EquipmentTable[key].ModuleID;
                        if (SyveTra.GigabitSystem.Common.HardwareInfo.HardwareInfoList.IsAsynchronous(moduleID) && !CustomTransform.IsTUDevice(CustomTransform.ModelIdToNSCarType(moduleID)))
                        {
                            noAsynSender = false;
                            break;
                        }
                    }
                }
                return noAsynSender;
            }
            catch
            {
                return true;
            }
        }

        /// <summary>
        /// 结束指定名称的进程
        /// </summary>
        /// <param name="processName"></param>
        private void KillProcess(string processName)
        {
            // `GetProcessesByName` matches every running process with that name, which is given
            // without the ".exe" extension. Each one is killed in turn.
            Process[] processes = Process.GetProcessesByName(processName);
            if (processes != null && processes.Length != 0)
            {
                foreach (Process process in processes)
                {
                    try
                    {
                        // A failed kill, for example a process that has already exited, is ignored
                        // so the remaining processes are still tried.
                        process.Kill();
                    }
                    catch
                    {
                    }
                }
            }
        }
        #endregion

        #region 启动监控

        /// <summary>
        /// 进入系统集中监控
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButton_sysMonitor_Click(object sender, EventArgs e)
        {
            ShenceDataTransfer.TransferData("监控", new Hashtable());
            // The action sets the application path on the `MonitorClient` singleton, waits briefly
            // and requests opening with the "OpenMonitoring" command.
            Action action = new Action(() =>
            {
                MonitorClient.Instance().ApplicationPath = Application.StartupPath;
                CustomTransform.Delay(100, 20);
                //主程序启动监控,并通过监控软件按钮来打开指定界面
                //必须由主程序启动，不然打开了Monitoring UI，又启动了监控exe
                AsyscOpenMonitor(true, "OpenMonitoring");
                return;
            });
            string message = string.Empty;
            // `BeginInvoke` queues the action on the UI thread instead of running it here, so
            // `ShowProcessForm` below is reached first. `CloseProcessForm` in the final branch of
            // `MonitorClientOpenCallBack` closes it again.
            this.BeginInvoke(action);
            if (!CustomTransform.GetLanguageString("OpenMonitorFunc", _hsLangTable, out message))
            {
                message = "正在启动监控功能，请稍候...";
            }
            ShowProcessForm(message,false);
        }
        /// <summary>
        /// Retries from the callback also come through here. A call from another thread is
        /// marshaled with `Invoke`, and then the actual open request is queued again with
        /// `BeginInvoke` so it does not run inside the caller's stack.
        /// </summary>
        private void AsyscOpenMonitor(bool isDisplay, string commandText)
        {
            if (InvokeRequired)
            {
                AsyscOpenMonitorDel eventHanlder = new AsyscOpenMonitorDel(AsyscOpenMonitor);
                Invoke(eventHanlder, new object[] { isDisplay, commandText });
                return;
            }

            try
            {
                Action action = new Action(() =>
                {
                    SystemLogCtrl.Info(string.Format("LCT主程序请求打开监控,isDisplay={0},commandText={1}", isDisplay, commandText));
                    // Sends the display flag, command text and `REGISTER_TO_SERVER_INTERVAL` along
                    // with 41 as the second argument. It registers `MonitorClientOpenCallBack` to
                    // receive the result.
                    MonitorClient.Instance().OpenMonitorFunc(isDisplay, 41, commandText, new MonitorClient.OpenMonitorHandler(MonitorClientOpenCallBack), REGISTER_TO_SERVER_INTERVAL);
                });
                this.BeginInvoke(action);
            }
            catch { }
        }


        /// <summary>
        /// Runs on the UI thread, re-invoking itself if needed. Retries happen only while
        /// `tryCount` is below 5, the result is false and no monitor process is found.
        /// </summary>
        private void MonitorClientOpenCallBack(int code, bool result, string msg)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    MonitorClientOpenCallBack(code, result, msg);
                }));
                return;
            }
            SystemLogCtrl.Info(string.Format("LCT主程序请求打开监控-回调函数,code={0},result={1}，msg={2}", code, result, msg));
            // Example: with `tryCount` at 4 and another failure, one more retry is queued and the
            // count becomes 5. The next failed callback then takes the else branch, which resets
            // the count and reports the failure.
            if (tryCount < 5 && result == false && !MonitorClient.Instance().IsExistMonitor())
            {
                SystemLogCtrl.Info(string.Format("LCT主程序请求打开监控-回调函数,尝试继续重启，tryCount={0}", tryCount));
                // The queued retry sleeps 2000 ms on the UI thread before calling
                // `AsyscOpenMonitor` again.
                this.BeginInvoke(new Action(() =>
                {
                    Thread.Sleep(2000);
                    //尝试继续重启
                    AsyscOpenMonitor(true, "OpenMonitoring");
                }));
                tryCount++;
            }
            else
            {
                SystemLogCtrl.Info(string.Format("LCT主程序请求打开监控-回调函数,尝试继续重启达到尝试最大上限或启动成功结束，tryCount={0}", tryCount));
                this.BeginInvoke(new Action(() =>
                {
                    SystemLogCtrl.Info(string.Format("LCT主程序请求打开监控-回调函数,--------------------------- 1：结果处理"));
                    tryCount = 0;
                    // A failed result shows the error only when no monitor process is running. A
                    // failure while a monitor process already exists ends silently.
                    if (result == false)
                    {
                        SystemLogCtrl.Info(string.Format("LCT主程序请求打开监控-回调函数,--------------------------- 2：启动结果失败"));
                        if (!MonitorClient.Instance().IsExistMonitor())
                        {
                            SystemLogCtrl.Info(string.Format("LCT主程序请求打开监控-回调函数,--------------------------- 3：启动结果失败，没有发现监控exe运行"));
                            if (!CustomTransform.GetLanguageString("OpenMonitorFuncFailed", _hsLangTable, out msg))
                            {
                                msg = "打开监控失败,可能进程未关闭或者其他原因，请重试...";
                            }
                            CustomMessageBox.ShowCustomMessageBox(this, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Error);
                        }
                    }
                    else
                    {
                        // After a successful open in LED cabinet mode, command 31 is sent with the
                        // system type name, the same command `FormMain_ReRegisterMonitorEvent`
                        // sends.
                        if (_curSystemType == SystemType.LedCabinet)
                        {
                            MonitorClient.Instance().SendCommand(31, _curSystemType.ToString(), null);
                            SystemLogCtrl.Info(string.Format("LCT主程序请求打开监控成功,补发SystemDemoChange,systemType={0}", _curSystemType));
                        }
                    }
                    // The progress form is closed on every outcome of the final branch, and never
                    // while retries are pending.
                    CloseProcessForm();
                }));
            }


        }

        /// <summary>
        /// Re-sends command 31 with the current system type name whenever the monitor asks to
        /// register again, so it keeps the same system type as this form.
        /// </summary>
        private void FormMain_ReRegisterMonitorEvent(object sender, EventArgs e)
        {
            MonitorClient.Instance().SendCommand(31, _curSystemType.ToString(), null);
        }

        /// <summary>
        /// Receives monitor fault data as a JSON string and shows it on `_uc_MonitorInfo`,
        /// marshaling to the UI thread with `Invoke` first.
        /// </summary>
        private void FormMain_GetErrorMonitorDataEvent(string data)
        {
            if (InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() =>
                {
                    FormMain_GetErrorMonitorDataEvent(data);
                }));
                return;
            }
            try
            {

                // Null or empty data clears the monitor display by passing null for all five
                // values.
                if (string.IsNullOrEmpty(data))
                {
                    _uc_MonitorInfo.UpdateCurErrInfo(null, null, null, null, null);
                }
                else
                {

                    LCTMainMonitorData mainMonitorData = (LCTMainMonitorData)JsonConvert.DeserializeObject(data, typeof(LCTMainMonitorData));
                    // `RefreshTypeInfo` and `ValidInfo` are serialized back to JSON and
                    // deserialized into their own types. This converts whatever form the outer
                    // deserialization produced into `MonitorAllTypeInfo` and `MonitorIsValidInfo`.
                    MonitorAllTypeInfo monitorAllTypeInfo = (MonitorAllTypeInfo)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(mainMonitorData.RefreshTypeInfo), typeof(MonitorAllTypeInfo));
                    MonitorIsValidInfo monitorIsValidInfo = (MonitorIsValidInfo)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(mainMonitorData.ValidInfo), typeof(MonitorIsValidInfo));

                    // Faults, alarms, the two converted objects and the redundancy state
                    // dictionary go to `UpdateCurErrInfo` in this order.
                    _uc_MonitorInfo.UpdateCurErrInfo(mainMonitorData.FaultMonitorInfos, mainMonitorData.AlarmMonitorInfos, monitorAllTypeInfo, monitorIsValidInfo, mainMonitorData.RedundantStateInfoDic);

                }
            }
            catch (Exception ex)
            {
                // Malformed JSON or a failed update is logged, and the display keeps the data it
                // showed before.
                SystemLogCtrl.Error("Error:" + ex.ToString());

            }
        }
        #endregion
    }
}
