/*
 * Runs the main window's shutdown sequence and a set of menu handlers. On closing, an interlocked
 * flag lets only one close sequence run at a time. That sequence may ask whether to write
 * parameters to hardware, then closes modules and helper processes, sends two commands to the
 * monitor client, saves the scanner configuration, releases resources and ends the process with
 * Environment.Exit. Helpers kill external processes by name, apply pending .rep replacement files
 * under the application folder, and copy log folders recursively into a folder the user picks. The
 * other click handlers build modal dialogs, give them the shared proxy, display dictionaries,
 * fonts and language files, and show them over this form.
 */
using SyveTra.GigabitSystem.Common.Extensions;
using Nova.Control;
using Nova.Drawing;
using SyveTra.GigabitSystem.Log;
using SyveTra.GigabitSystem.SystemConfig;
using SyveTra.GigabitSystem.HWConfigAccessor;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;
using Nova.Windows.Forms;
using Nova.Xml;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Nova.GigabitController.Properties;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.CloudServerManager;
using SyveTra.GigabitSystem.MonitorClientManager;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using SyveTra.GigabitSystem.MonitorClientManager;

namespace Nova.GigabitController
{
    public partial class FormMain : Form, ILCTFunctionForm
    {
        /// <summary>
        /// Shows the yellow-dot image on the given item when isUpdateInfo is true; otherwise clears
        /// the image of ToolStripMenuItem_AutoUpdate. Both branches use Invoke when called off the
        /// UI thread, because WinForms controls must be changed on the thread that owns them.
        /// Invoke blocks the caller until the UI thread has applied the image.
        /// </summary>
        private void DisplayIsUpdateInfo(ToolStripMenuItem tool, bool isUpdateInfo)
        {
            if (isUpdateInfo)
            {
                if (!this.InvokeRequired)
                {
                    tool.Image = Resources.littleYellowPoint;
                }
                else
                {
                    this.Invoke(new Action(() =>
                    {
                        tool.Image = Resources.littleYellowPoint;
                    }));
                }
            }
            else
            {
                if (!this.InvokeRequired)
                {
                    this.ToolStripMenuItem_AutoUpdate.Image = null;
                }
                else
                {
                    this.Invoke(new Action(() =>
                    {
                        this.ToolStripMenuItem_AutoUpdate.Image = null;
                    }));
                }
            }
        }

        /// <summary>
        /// Finds every *.rep file under the application base directory and all its subfolders, then
        /// copies each one over the path without the .rep text. For example, lib\A.dll.rep is
        /// copied onto lib\A.dll. The .rep file is deleted only after CopyFile reports success, so
        /// a failed copy leaves it in place.
        /// </summary>
        private void UpdateDll()
        {

            //要更新的文件路径
            List<string> fileArr = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.rep", SearchOption.AllDirectories).ToList<String>();

            if (fileArr.Count > 0 || fileArr != null)
            {
                foreach (string filepath in fileArr)
                {
                    // string.Replace removes every ".rep" in the whole path, not only the trailing
                    // extension, so a folder name containing that text changes the target path as
                    // well.
                    string oldpath = filepath.Replace(".rep", "");
                    // 将要将文件拷贝成的新名字
                    if (CopyFile(filepath, oldpath))
                    {
                        if (File.Exists(filepath))
                        {
                            File.Delete(filepath);
                        }
                    }

                }
            }
        }
        // 递归获取目录下所有匹配文件的路径
        private static List<string> GetFiles(string directory, string[] patterns)
        {
            // Collects this directory's matches one pattern at a time, so a file that matches two
            // patterns appears twice in the list.
            var paths = new List<string>();
            foreach (var pattern in patterns)
            {
                foreach (var path in Directory.GetFiles(directory, pattern))
                {
                    paths.Add(path);
                }
            }
            // Recurses depth-first into each subdirectory. Nothing here catches exceptions, so an
            // access error from Directory.GetFiles or GetDirectories ends the whole call.
            foreach (var subdirectory in Directory.GetDirectories(directory))
            {
                paths.AddRange(GetFiles(subdirectory, patterns));
            }
            return paths;
        }

        /// <summary>
        /// Copies path1 onto path2 and overwrites any existing target. It returns false when the
        /// source is missing, which is logged as info, or when an IOException occurs, which is
        /// logged as an error. Other exception types, such as UnauthorizedAccessException, are not
        /// caught and reach the caller.
        /// </summary>
        public bool CopyFile(string path1, string path2)
        {
            try
            {
                FileInfo file = new FileInfo(path1);
                FileInfo file2 = new FileInfo(path2);
                if (!File.Exists(path1))
                {
                    //如果要拷贝的文件不存在
                    SystemLogCtrl.Info("要拷贝的文件不存在：" + path1);
                    return false;
                }
                // The second argument true lets CopyTo replace an existing path2 instead of
                // throwing IOException.
                file.CopyTo(path2, true);     //复制文件，最后一个参数为允许覆盖
            }
            catch (IOException ex)
            {
                SystemLogCtrl.Error(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts AutoUpgrade.exe from the AutoUpgrade folder under the startup path. It passes one
        /// space-separated argument string made of the literal 2, the product name and the product
        /// version.
        /// </summary>
        private void ToolStripMenuItem_GreenUpdate_Click(object sender, EventArgs e)
        {
            string filename = Path.Combine(Application.StartupPath, (@"AutoUpgrade\AutoUpgrade.exe"));
            string s = "2" + " " + ConstValue._productName + " " + ConstValue._productVersion;
            Nova.Lct.Framework.Global.Global.StartProcess(filename, s, false);
        }

        /// <summary>
        /// 0 while no close sequence runs, 1 while FormMain_FormClosing is inside one. It is only
        /// changed through Interlocked.Exchange, so a second close request arriving during the
        /// sequence sees 1 and is cancelled.
        /// </summary>
        private int _closeFormLockState = 0;

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                SystemLogCtrl.Info("LCT关闭");
                // The NCPUI marker file is removed on every close attempt before the lock is
                // checked, so even a cancelled or rejected close deletes it.
                string nCPUIfile = Path.Combine(ConstValue.TEMP_FOLDER, @"NCPUI\NCPUI.txt");
                if (File.Exists(nCPUIfile))
                {
                    File.Delete(nCPUIfile);
                }
                // Interlocked.Exchange returns the previous value. 0 means this call took the lock
                // and runs the sequence; 1 means a sequence is already running, and the else
                // branch cancels this request.
                if (Interlocked.Exchange(ref _closeFormLockState, 1) == 0)
                {
                    SystemLogCtrl.Info(@"FormMain_FormClosing  Start:" + GetStackTraceModelName());
                    string nCPUITestfile = Path.Combine(ConstValue.TEMP_FOLDER, @"NCPUI_Test.txt");
                    if (File.Exists(nCPUITestfile))
                    {
                        File.Delete(nCPUITestfile);
                    }

                    // result starts as Yes. When no prompt is shown (Windows shutdown, nothing
                    // pending to save, or the switch-on path), the sequence therefore goes on to
                    // CloseAllModule as if the user had agreed.
                    DialogResult result = DialogResult.Yes;
                    // During a Windows shutdown no save prompt appears and nothing is written to
                    // hardware.
                    if (e.CloseReason != CloseReason.WindowsShutDown)
                    {
                        if (this._saveDataToHWInfo.IsSaveScreenInfo || this._saveDataToHWInfo.IsSaveBrightAdjustInfo)
                        {
                            // With the switch on, pending parameters are saved without asking.
                            // With it off, the user chooses Yes, No or Cancel. In both cases the
                            // save is skipped when _isNoHardware is set.
                            if (SystemConfigHelper.PingBossPrivatizationSwitch)
                            {
                                if (!this._isNoHardware)
                                {
                                    SystemLogCtrl.Info(@"FormMain_FormClosing  SaveHWParameters Start:");
                                    this.SaveHWParameters();
                                    this._saveDataToHWInfo.IsSaveScreenInfo = false;
                                    SystemLogCtrl.Info(@"FormMain_FormClosing  SaveHWParameters Over:");
                                }
                            }
                            else
                            {
                                string str = string.Empty;

                                // Uses built-in fallback text when the language table has no
                                // SaveForever entry.
                                if (!CustomTransform.GetLanguageString("SaveForever", _hsLangTable, out str))
                                {
                                    str = "正在退出程序：是否将参数固化到硬件？";
                                }

                                result = CustomMessageBox.ShowCustomMessageBox(this, str, "", MessageBoxButtons.YesNoCancel, MessageBoxIconType.Question);
                                if (result == DialogResult.Yes)
                                {
                                    if (!this._isNoHardware)
                                    {
                                        SystemLogCtrl.Info(@"FormMain_FormClosing  SaveHWParameters Start:");
                                        this.SaveHWParameters();
                                        this._saveDataToHWInfo.IsSaveScreenInfo = false;
                                        SystemLogCtrl.Info(@"FormMain_FormClosing  SaveHWParameters Over:");
                                    }
                                }
                                else if (result == DialogResult.Cancel)
                                {
                                    // Cancel aborts the close and releases the lock so a later
                                    // close can run. The finally block still runs, but with the
                                    // switch off it does nothing.
                                    e.Cancel = true;
                                    Interlocked.Exchange(ref _closeFormLockState, 0);
                                    return;
                                }
                            }

                        }
                    }

                    // Only a Yes result, chosen or by default, calls CloseAllModule. If that
                    // returns false, the close is cancelled and the lock released. A No result
                    // skips CloseAllModule and only clears the pending screen-save flag.
                    if (result == DialogResult.Yes)
                    {
                        if (!this.CloseAllModule())
                        {
                            e.Cancel = true;
                            Interlocked.Exchange(ref _closeFormLockState, 0);
                            return;
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        this._saveDataToHWInfo.IsSaveScreenInfo = false;
                    }
                    // The lock is released once CloseSubApplication returns, whatever its result.
                    // An Ignore result from it cancels the close and keeps the window open.
                    DialogResult r = this.CloseSubApplication();
                    Interlocked.Exchange(ref _closeFormLockState, 0);
                    if (r == DialogResult.Ignore)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // From here on the close is committed. The form is disabled so no further
                    // input reaches it while resources are released.
                    this.Enabled = false;
                    this._bManualChangeSys = true;

                    // Sends command 31 with the LED system type name, then saves the scanner page
                    // configuration before the remaining teardown.
                    MonitorClient.Instance().SendCommand(31, Nova.Lct.Framework.Common.SystemType.LED.ToString());
                    SystemLogCtrl.Info(@"FormMain_FormClosing  SendCommand 31 Over:");

                    SaveScanProFile(ConstValue.SCANNER_PAGE_CONFIG_FILE, this._scanBoardProp);
                    SystemLogCtrl.Info(@"FormMain_FormClosing  SaveScanProFile Over:");
                    // A failure in FinallyClearResource or in sending command 47 is logged, and
                    // the later shutdown steps still run.
                    try
                    {
                        FinallyClearResource();
                        SystemLogCtrl.Info(@"FormMain_FormClosing  SendCommand LCTExit Start:");
                        MonitorClient.Instance().SendCommand(47, "");
                        SystemLogCtrl.Info(@"FormMain_FormClosing  SendCommand LCTExit Over:");
                    }
                    catch (Exception ex)
                    {
                        SystemLogCtrl.Error(@"FormMain_FormClosing    " + ex.Message);
                    }
                    SystemLogCtrl.Info(@"FormMain_FormClosing  StopCustomPowerControl Start:");
                    StopCustomPowerControl();
                    SystemLogCtrl.Info(@"FormMain_FormClosing  StopCustomPowerControl Over:");
                    // The error-monitor handler is detached before the client is disposed, so no
                    // further event from it reaches this closing form.
                    MonitorClient.Instance().GetErrorMonitorDataEvent -= this.FormMain_GetErrorMonitorDataEvent;
                    MonitorClient.Instance().Dispose();
                    e.Cancel = false;
                    SystemLogCtrl.Info(@"FormMain_FormClosing  StopCombineDisplayFileMonitor StopSerilaPortMatch  Start:");
                    StopCombineDisplayFileMonitor();
                    this.StopSerilaPortMatch();
                    this.StopNewAdjustLine();
                    SystemLogCtrl.Info(@"FormMain_FormClosing  StopCombineDisplayFileMonitor StopSerilaPortMatch Over:");
                    SystemLogCtrl.Info(@"FormMain_FormClosing  Over  Exit:" + GetStackTraceModelName());
                    UnsubscribeDisplaySettingsChanged();
                    // Ends the process with exit code 0 rather than letting the form finish
                    // closing normally.
                    Environment.Exit(0);
                }
                else
                {
                    e.Cancel = true;
                    Interlocked.Exchange(ref _closeFormLockState, 0);
                }
            }
            catch (Exception ex)
            {
                // For any unexpected exception, the handler still runs the helper-process
                // shutdown, unsubscribes and ends the process. With the switch off, that shutdown
                // can show its prompt first.
                this.CloseSubApplication();
                UnsubscribeDisplaySettingsChanged();
                Environment.Exit(0);
                SystemLogCtrl.Error(ex.Message);
            }
            finally
            {
                // With the switch on, this ends the process even when the try block returned after
                // cancelling. In that mode, a close rejected by CloseAllModule or by the lock
                // check still exits.
                if (SystemConfigHelper.PingBossPrivatizationSwitch)
                {                 
                    UnsubscribeDisplaySettingsChanged();
                    Environment.Exit(0);                   
                }          
            }


        }

        /// <summary>
        /// Returns Yes when helper processes were closed and No when the user chose to keep them.
        /// It returns Ignore when the prompt's CloseDialogResult was Ignore. On an exception it
        /// logs the message and returns whatever result held at that moment.
        /// </summary>
        private DialogResult CloseSubApplication()
        {
            DialogResult result = DialogResult.Yes;
            try
            {

                // With the switch on, no prompt is shown: the service is stopped, the updater and
                // daemon are killed, and after a delay two more processes are killed by name.
                if (SystemConfigHelper.PingBossPrivatizationSwitch)
                {
                    this.StopXcenter("LctStopXcenter");
                    this.CloseAutoUpdater();
                    this.CloseMonitorDaemon();

                    CustomTransform.Delay(3000, 60);
                    this.Enabled = false;
                    // Only the first process returned for each name is killed; other instances
                    // with that name keep running.
                    System.Diagnostics.Process[] monitorProcesses = Process.GetProcessesByName("NovaMonitorManager");
                    if (monitorProcesses != null && monitorProcesses.Count() > 0)
                    {
                        monitorProcesses[0].Kill();
                    }
                    System.Diagnostics.Process[] appProcesses = Process.GetProcessesByName("MarsServerProvider");
                    if (appProcesses != null && appProcesses.Count() > 0)
                    {
                        appProcesses[0].Kill();
                    }

                }
                else
                {
                    string str = string.Empty;
                    if (!CustomTransform.GetLanguageString("ExitApplication", this._hsLangTable, out str))
                    {
                        str = "是否同时关闭监控和服务?";
                    }

                    // Yes also closes the daemon and the other helper processes. No keeps them
                    // running, but the auto-updater is still closed below.
                    result = CustomMessageBox.ShowCustomMessageBox(this, str, "", MessageBoxButtons.YesNo, MessageBoxIconType.Question);
                    if (result == DialogResult.No)
                    {
                        // A No result whose CustomMessageBox.CloseDialogResult is Ignore is passed
                        // back as Ignore, and FormMain_FormClosing then cancels the close.
                        if (CustomMessageBox.CloseDialogResult == DialogResult.Ignore)
                        {
                            return DialogResult.Ignore;
                        }
                    }
                    CloseAutoUpdater();
                    if (result == DialogResult.Yes)
                    {
                        CloseMonitorDaemon();
                        System.Diagnostics.Process[] upgradeProcesses = Process.GetProcessesByName("AutoUpgrade");
                        if (upgradeProcesses != null && upgradeProcesses.Count() > 0)
                        {
                            upgradeProcesses[0].Kill();
                        }

                        // Input is disabled, and the code waits before killing the remaining
                        // processes. A second, shorter wait separates the two kills.
                        this.Enabled = false;
                        CustomTransform.Delay(3000, 60);

                        System.Diagnostics.Process[] monitorProcesses = Process.GetProcessesByName("NovaMonitorManager");
                        if (monitorProcesses != null && monitorProcesses.Count() > 0)
                        {
                            monitorProcesses[0].Kill();
                        }
                        SystemLogCtrl.Info(@"监控停止");
                        CustomTransform.Delay(1000, 60);
                        System.Diagnostics.Process[] appProcesses = Process.GetProcessesByName("MarsServerProvider");
                        if (appProcesses != null && appProcesses.Count() > 0)
                        {
                            appProcesses[0].Kill();
                        }
                    }
                }

                // The tray and notification icons are refreshed on both paths after processes may
                // have been killed.
                KillProcessHelper.RefreshTrayIcon();
                KillProcessHelper.RefreshNotifyIcon();
                return result;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error(ex.Message);
                return result;
            }
        }

        /// <summary>
        /// Kills every process named MONITOR_DAEMON_NAME. The try surrounds the whole loop, so if
        /// one Kill throws, the processes after it are not killed; the error is logged and never
        /// rethrown.
        /// </summary>
        private void CloseMonitorDaemon()
        {
            try
            {
                Process[] processByName = Process.GetProcessesByName(MONITOR_DAEMON_NAME);
                if (processByName != null && processByName.Length != 0)
                {
                    for (int i = 0; i < processByName.Length; i++)
                    {
                        processByName[i].Kill();
                        SystemLogCtrl.Debug("CloseMonitorDaemon:关闭守护进程成功");
                    }
                }
            }
            catch (System.Exception ex)
            {
                SystemLogCtrl.Error("CloseMonitorDaemon:关闭守护进程异常:" + ex.Message);
            }
        }

        /// <summary>
        /// Kills every process named AUTOUPDATE_IN_NAME. Each Kill has its own empty catch, so one
        /// process that cannot be killed does not stop the others.
        /// </summary>
        private void CloseAutoUpdater()
        {
            Process[] processByName = Process.GetProcessesByName(AUTOUPDATE_IN_NAME);
            if (processByName != null && processByName.Length != 0)
            {
                foreach (var process_ in processByName)
                {
                    try
                    {
                        process_.Kill();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Does nothing when _newAdjustLines was never created.
        /// </summary>
        private void StopNewAdjustLine()
        {
            if (this._newAdjustLines != null)
            {
                this._newAdjustLines.StopNewAdjust();
            }
        }

        /// <summary>
        /// Decodes Base64 into bytes and reads them as UTF-8 text. Input that is not valid Base64
        /// makes Convert.FromBase64String throw FormatException.
        /// </summary>
        private string Base64ToStr(string str)
        {
            var bytes = Convert.FromBase64String(str);
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Sets each of these string fields by passing a Base64 literal through Base64ToStr.
        /// </summary>
        private void LoadStr()
        {
            ADVANCED_USER_PW = Base64ToStr("NjY2");
            DEBUGER_USER_PW = Base64ToStr("NTU1");
            DEMOUGER_USER_PW = Base64ToStr("ODg4");

            _password = Base64ToStr("U2VsZlRlc3Q=");

            _pwdPingBossConfig = Base64ToStr("UGluZ0Jvc3M=");
            _pwdPingBossConfigAll = Base64ToStr("U3lzQ2Zn");

            _passwordP = Base64ToStr("NjY2ODg4");
            _passwordP2 = Base64ToStr("MTIzNDU2");
            _passwordSID = Base64ToStr("ZGlz");
            _passwordP1 = Base64ToStr("YWRtaW4=");
            _correcPW = Base64ToStr("amlhb3poZW5n");
            _edidPW = Base64ToStr("ZWRpZA==");
        }

        /// <summary>
        /// Opens the box dehumidification dialog, and only for controllers that
        /// CustomTransform.IsSystemController accepts. Any exception is logged by the outer catch.
        /// </summary>
        private void ToolStripMenuItem_BoxDehumid_Click(object sender, EventArgs e)
        {
            try
            {
                ShenceDataTransfer.TransferData("箱体除湿", new System.Collections.Hashtable());
                if (CustomTransform.IsSystemController(this._hwCardType))
                {
                    // HideOtherModules runs on every click. If the display-adjustment flag was
                    // false, this click only sets it to true and opens nothing; the dialog can
                    // open on a later click once the flag is true.
                    bool isHide = this.HideOtherModules(CurDisplayModule.BoxDehumid);
                    if (!this._isColseDisplayAdjustment)
                    {
                        this._isColseDisplayAdjustment = !this._isColseDisplayAdjustment;
                    }
                    else
                    {
                        // When HideOtherModules returns false, the menu lock _stripBtLockState is
                        // released and nothing opens.
                        if (isHide == false)
                        {
                            Interlocked.Exchange(ref _stripBtLockState, 0);
                            return;
                        }
                        else
                        {
                            // The timeout multiple is set to 2 while each equipment's sender
                            // function list is queried, and to 90 before the dialog opens. If a
                            // query throws, the outer catch logs it, the multiple stays at 2 and
                            // _stripBtLockState is not reset.
                            CommonMarsTransportOperate._timeoutMultiple = 2;
                            foreach (string equId in this._proxy.EquipmentTable.Keys)
                            {
                                // A new service is created for each equipment id and stored in
                                // _dehumidReceiveService, so after the loop the field holds the
                                // last equipment's service. Each result goes into IsSupportDehumid
                                // under its id, replacing any earlier value.
                                this._dehumidReceiveService = new SyveTra.GigabitSystem.UI.src.service.ReceiveFromSenderService(this._proxy, equId);
                                int num = this._proxy.EquipmentTable[equId].EquipTypeCount;
                                var isSupport = this._dehumidReceiveService.ReceiveSenderFunList(num);
                                if (IsSupportDehumid.ContainsKey(equId))
                                {
                                    IsSupportDehumid[equId] = isSupport;
                                }
                                else
                                {
                                    IsSupportDehumid.Add(equId, isSupport);
                                }
                            }

                            CommonMarsTransportOperate._timeoutMultiple = 90;
                            using (SyveTra.GigabitSystem.UI.src.view.Frm_DehumidComSelect frm = new SyveTra.GigabitSystem.UI.src.view.Frm_DehumidComSelect(this._boxDehumidLangFile, this._protocalLangFile))
                            {
                                // Exceptions while setting properties are swallowed, so the dialog
                                // still opens with whatever was assigned. The modulation list and
                                // dictionary pass through DeepClone; the other collections are
                                // passed as the same references this form holds.
                                try
                                {
                                    frm.ServerProxy = this._proxy;
                                    frm.SenderProp = this._senderProp;
                                    frm.SenderPropDict = this._sysCOMSenderDict;
                                    frm.ScanBoardProp = this._scanBoardProp;
                                    frm.LEDDisplayInfo = this._ledDisplayInfoList;
                                    frm.SenderReduInfoList = this._senderReduInfoList;
                                    frm.SenderModulationInfoList = this._senderModulationInfoList.DeepClone<List<SenderModulationInfo>>();
                                    frm.SenderReduInfoDic = this._senderRedundancyDic;
                                    frm.SenderModulationInfoDic = this._senderModulationDict.DeepClone<Dictionary<string, List<SenderModulationInfo>>>();
                                    frm.IsSupportDehumid = IsSupportDehumid;
                                    frm.StartPosition = FormStartPosition.CenterParent;
                                    frm.AllCommPortLedDisplayDic = this._allCommPortLedDisplayDic;
                                    frm.UpdateLanguage(this._boxDehumidLangFile, this._protocalLangFile);
                                }
                                catch (System.Exception)
                                {

                                }

                                frm.ShowDialog(this);
                            }
                            // The lock is released only after the modal dialog has closed and been
                            // disposed.
                            Interlocked.Exchange(ref _stripBtLockState, 0);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error(ex.Message);
            }
        }

        /// <summary>
        /// Keeps a single black-screen sleep form. It creates one when the field is null or
        /// disposed, shows the hidden form modally again, or restores and raises it when it is
        /// already visible. Each modal show first refreshes its port dictionary, font and language.
        /// </summary>
        private void ToolStripMenuItem_BlackScreen_Click(object sender, EventArgs e)
        {

            if (this.frmBlackScreenSleep == null || this.frmBlackScreenSleep.IsDisposed)
            {
                this.frmBlackScreenSleep = new SyveTra.GigabitSystem.UI.Frm_BlackScreenSleep(this._proxy);
                this.frmBlackScreenSleep.AllCommPortLedDisplayDic = this._allCommPortLedDisplayDic;
                this.frmBlackScreenSleep.StartPosition = FormStartPosition.CenterParent;
                this.frmBlackScreenSleep.UpdateFont(this._softwareFont);
                this.frmBlackScreenSleep.UpdateLanguage(this._blackScreenSleepLangFile);
                this.frmBlackScreenSleep.ShowDialog(this);
            }
            else if (!this.frmBlackScreenSleep.IsDisposed && !this.frmBlackScreenSleep.Visible)
            {
                this.frmBlackScreenSleep.StartPosition = FormStartPosition.CenterParent;
                this.frmBlackScreenSleep.AllCommPortLedDisplayDic = this._allCommPortLedDisplayDic;
                this.frmBlackScreenSleep.UpdateFont(this._softwareFont);
                this.frmBlackScreenSleep.UpdateLanguage(this._blackScreenSleepLangFile);
                this.frmBlackScreenSleep.ShowDialog(this);
            }
            else if (!this.frmBlackScreenSleep.IsDisposed && this.frmBlackScreenSleep.Visible)
            {
                if (this.frmBlackScreenSleep.WindowState == System.Windows.Forms.FormWindowState.Minimized)
                {
                    this.frmBlackScreenSleep.WindowState = System.Windows.Forms.FormWindowState.Normal;
                }
                this.frmBlackScreenSleep.BringToFront();
            }
            // ShowDialog blocks, so in the first two cases this runs only after the dialog closes.
            this.HideOtherModules(CurDisplayModule.BlackScreenSleep);
        }

        /// <summary>
        /// Opens the thermal compensation dialog modally with the display list, proxy and port
        /// dictionary. The using block disposes it when it closes.
        /// </summary>
        private void ToolStripMenuItem_ThermalCompensation_Click(object sender, EventArgs e)
        {
            using (ThermalCompensation.Frm_ThermalCompensation frm =
             new ThermalCompensation.Frm_ThermalCompensation())
            {
                frm.UpdateLanguage(_frmMainLangFile, _proHDLangFile);
                frm.LEDDisplayInfo = this._ledDisplayInfoList;
                frm.ServerProxy = _proxy;
                frm.AllCommPortLedDisplayDic = this.AllCommPortLedDisplayDic;
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.ShowDialog();
            }
        }

        private void ToolStripMenuItem_TestToolSet_Click(object sender, EventArgs e)
        {
            // Shows the test tool set dialog modally and disposes it afterwards.
            using (Frm_TestToolSet frm = new Frm_TestToolSet())
            {
                frm.UpdateLanguage(_frmMainLangFile, _protocalLangFile);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// Copies the two log folders under the roaming application data folder into LogLCT and
        /// LogXcenter subfolders of a folder the user picks. A missing source folder is logged and
        /// skipped. A copy exception is logged, and files already copied stay in place.
        /// </summary>
        private void toolStripMenuItem_logExport_Click(object sender, EventArgs e)
        {
            string logLctFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SyveTra 2012\\Config\\LogInfo");
            string logXCenterFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LCT_XCenter\\log");

            using (System.Windows.Forms.FolderBrowserDialog openFolderDialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                openFolderDialog.RootFolder = System.Environment.SpecialFolder.Desktop;
                openFolderDialog.ShowNewFolderButton = true;
                DialogResult dialogResult = openFolderDialog.ShowDialog();
                if (dialogResult != DialogResult.OK)
                {
                    return;
                }
                // Handles an OK result that still has no path. The warning text falls back to a
                // built-in string when the language table has no entry.
                if (string.IsNullOrEmpty(openFolderDialog.SelectedPath))
                {
                    string msg = CustomTransform.GetLanguageStringDefault("FolderPathCannotNull", _hsLangTable, "文件夹路径不能为空");
                    this.ShowCustomMessageBox(this.ParentForm, msg, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                    return;
                }
                try
                {
                    CopyDirectoryIfExists(logLctFolder, Path.Combine(openFolderDialog.SelectedPath, "LogLCT"));
                    CopyDirectoryIfExists(logXCenterFolder, Path.Combine(openFolderDialog.SelectedPath, "LogXcenter"));
                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Error("导出日志失败:" + ex);
                }
            }
        }

        /// <summary>
        /// 拷贝目录，如果源目录存在的话
        /// </summary>
        /// <param name="srcDir">源</param>
        /// <param name="destDir">目标</param>
        private void CopyDirectoryIfExists(string srcDir, string destDir)
        {
            // Copies the files first and then each subfolder recursively, so src\a\b.txt ends up
            // at dest\a\b.txt. Destination folders are created on demand and same-named files are
            // overwritten. Files already in the destination that are not in the source are left
            // alone.
            if (string.IsNullOrEmpty(srcDir) || !Directory.Exists(srcDir))
            {
                SystemLogCtrl.Error("导出日志跳过，源目录不存在:" + srcDir);
                return;
            }
            if (string.IsNullOrEmpty(destDir))
            {
                SystemLogCtrl.Error("导出日志跳过，目标目录为空");
                return;
            }
            if (!Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }
            //拷贝文件
            string[] files = Directory.GetFiles(srcDir);
            foreach (string file in files)
            {
                FileInfo srcFileInfo = new FileInfo(file);
                string destFilePath = Path.Combine(destDir, srcFileInfo.Name);
                File.Copy(file, destFilePath, true);
            }
            //拷贝子目录
            string[] dirList = Directory.GetDirectories(srcDir);
            foreach (string dir in dirList)
            {
                DirectoryInfo srcDirInfo = new DirectoryInfo(dir);
                string newDestPath = Path.Combine(destDir, srcDirInfo.Name);
                CopyDirectoryIfExists(dir, newDestPath);
            }

        }
        /// <summary>
        /// 开启网络DHCP服务            
        /// </summary>
        private void SetDHCP()
        {
            // Reads the IsOpenDHCP setting twice, and only the value 1 starts tracking. An empty
            // string is skipped, and null converts to 0. A non-numeric value makes Convert.ToInt16
            // throw FormatException out of this method.
            if (Nova.Lct.Framework.Common.Config.Config.GetSetting("IsOpenDHCP") != "" && Convert.ToInt16(Nova.Lct.Framework.Common.Config.Config.GetSetting("IsOpenDHCP")) == 1)
            {
                // The tracker is created and started inside Task.Factory.StartNew, so this method
                // returns at once and netChangeTracker is assigned later on that task's thread.
                Task.Factory.StartNew(() =>
                {
                    this.netChangeTracker = new global::LCT.Utils.Helpers.NetworkInterfaceChangeTracker();
                    this.netChangeTracker.StartTracking();
                });
            }
        }


        private void ToolStripMenuItem_deviceCommu_Click(object sender, EventArgs e)
        {
            // Shows the LAN mode dialog with the proxy and language file, and disposes it after it
            // closes.
            using (Frm_LanMode frmLm = new Frm_LanMode())
            {
                frmLm.ServerProxy = _proxy;
                frmLm.FrmMainLangFile = _frmMainLangFile;
                frmLm.StartPosition = FormStartPosition.CenterParent;
                frmLm.UpdateLanguage(_frmMainLangFile, _proHDLangFile);
                frmLm.ShowDialog(this);
            }
        }

        private void ToolStripMenuItem_CabinetsMaintenance_Click(object sender, EventArgs e)
        {
            // Two steps: a port selection dialog first. Any result other than Cancel stores the
            // chosen port and opens the maintenance dialog with that selection's display info and
            // port name.
            Frm_COMSelect frmCOMSelect = new Frm_COMSelect(this._proxy, this._allCommPortLedDisplayDic);
            frmCOMSelect.StartPosition = FormStartPosition.CenterParent;
            frmCOMSelect.UpdateLanguage(this._frmCabinetsMaintenanceFile);
            if (frmCOMSelect.ShowDialog(this) != DialogResult.Cancel)
            {
                this.SelectedPortName = frmCOMSelect.SelectedPortName;
                SyveTra.GigabitSystem.UI.View.Frm_CabinetsMaintenance frm = new SyveTra.GigabitSystem.UI.View.Frm_CabinetsMaintenance(this._proxy, frmCOMSelect.LEDDisplayInfo, frmCOMSelect.SelectedPortName);
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.UpdateFont(this._softwareFont);
                frm.UpdateLanguage(this._frmCabinetsMaintenanceFile);
                frm.ShowDialog(this);
                // After the maintenance dialog closes, HideOtherModules is called with the
                // BlackScreenSleep module value.
                this.HideOtherModules(CurDisplayModule.BlackScreenSleep);
            }
        }

        /// <summary>
        /// 程序在线升级
        /// </summary>
        private void toolStripButton_ProgramUpgrade_Click(object sender, EventArgs e)
        {
            LoadPrograms();
        }

        private void LoadPrograms()
        {
            // The dialog is built with -1, -1 and an empty string, and disposed by the using
            // block. Any exception during setup or while it runs is logged with its full text.
            using (LoadProgramsForm frmLoadPrograms = new LoadProgramsForm(this._proxy, -1, -1, string.Empty))
            {
                try
                {
                    frmLoadPrograms.StartPosition = FormStartPosition.CenterParent;
                    frmLoadPrograms.DistributorLangFile = this._distributorLangFile;
                    frmLoadPrograms.Sender3DLangFile = this._sender3DLangFile;
                    frmLoadPrograms.HWInfoLangFileName = this._hwInfoFile; //硬件信息升级 
                    frmLoadPrograms.UpdateLanguage(this._proHDLangFile, this._protocalLangFile);
                    frmLoadPrograms.UpdateFont(this._softwareFont);
                    // Two handlers are attached to UpdateHardwareFromClosed, and they run in the
                    // order they were added: monitor resume first, then auto-connect resume.
                    // Auto-connect switching is stopped when the dialog loads.
                    frmLoadPrograms.UpdateHardwareFromClosed += new SyveTra.GigabitSystem.UI.FromChangeEventHandle(this.OnClosedUIResumeMonitor);
                    frmLoadPrograms.UpdateHardwareFromLoad += new SyveTra.GigabitSystem.UI.FromChangeEventHandle(this.StopAutoConnectSwitch);
                    frmLoadPrograms.UpdateHardwareFromClosed += new SyveTra.GigabitSystem.UI.FromChangeEventHandle(this.ResumeAutoConnectSwitch);
                    frmLoadPrograms.BegainUpdateProgramEvent += new SyveTra.GigabitSystem.UI.UpdateProgramChangeEventHandle(this.OnBegainUpdateProgram);
                    frmLoadPrograms.EndUpdateProgramEvent += new SyveTra.GigabitSystem.UI.UpdateProgramChangeEventHandle(this.OnEndUpdateProgram);
                    frmLoadPrograms.IsEnableSender = this._isSenderEnable;

                    frmLoadPrograms.ShowDialog(this);
                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Error(ex.ToString());
                }
            }
        }

        private void ToolStripMenuItem_VoltageDetection_Click(object sender, EventArgs e)
        {
            // Builds a context holding the proxy and the currently selected port, and passes it to
            // the voltage detection dialog.
            VoltageDetectionContext ctx = new VoltageDetectionContext();
            ctx.ServerProxy = _proxy;
            ctx.SelectedPortName = _selectedPortName;
            using (Frm_VoltageDetectionSet frmVoltageDetection = new Frm_VoltageDetectionSet(ctx))
            {
                frmVoltageDetection.StartPosition = FormStartPosition.CenterParent;
                frmVoltageDetection.UpdateLanguage(this._frmMainLangFile, this._proHDLangFile);
                frmVoltageDetection.ShowDialog(this);
            }
        }
    }
}
