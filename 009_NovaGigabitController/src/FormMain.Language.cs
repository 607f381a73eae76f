/*
 * Manages the main form's child windows and keeps its display in step with the hardware: it closes
 * open modules, rebuilds the port-to-sender table and device counts, tracks screen information,
 * shows message and progress dialogs, starts the function-card power control, and switches
 * language and font. ChangeDeviceList, ShowCustomMessageBox, ShowProcessForm and CloseProcessForm
 * re-run themselves on the UI thread through delegates when called from another thread. Child
 * forms live in fields, and the language and font passes reach only those that are not null and
 * not disposed. Localized text comes from _hsLangTable by key, with a fixed Chinese string as the
 * fallback when the key is missing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Versioning;
using System.Windows.Forms;
using Nova.Control;
using Nova.Drawing;
using Nova.FuncCard.UI;
using Nova.GigabitController;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Log;
using SyveTra.GigabitSystem.UI;
using SyveTra.GigabitSystem.SystemConfig;
using SyveTra.Message.Client;
using Nova.Lct.Framework.Common;
using Nova.Lct.Framework.Global;
using Nova.Windows.Forms;
using Nova.Resource.Language;
using Nova.Xml;
using Nova.Monitoring.Common;
using SyveTra.GigabitSystem.MonitorClientManager;
using SyveTra.GigabitSystem.CommonInfoAccessor;
using CommonGlobal = global::LCT.Global.Global.CommonGlobal;

namespace Nova.GigabitController
{
    public partial class FormMain : Form, ILCTFunctionForm
    {
        #region 类内方法之关闭所有窗口

        /// <summary>
        /// 关闭所有窗口
        /// </summary>
        private bool CloseAllModule()
        {
            // Closes the open child windows in turn. The two screen-configuration forms get
            // SetCloseWindow(true) before Close, and the other forms do not. The method returns
            // true on every path.
            if (_ledScreenConfig != null)
            {
                _ledScreenConfig.SetCloseWindow(true);
                _ledScreenConfig.Close();
                _ledScreenConfig = null;
            }

            if (_ledScreenReload != null)
            {
                _ledScreenReload.Close();
                _ledScreenReload = null;
            }

            if (_quickScreenConfig != null)
            {
                _quickScreenConfig.SetCloseWindow(true);
                _quickScreenConfig.Close();
                _quickScreenConfig = null;
            }

            if (_displayAdjustment != null)
            {
                _displayAdjustment.Close();
                _displayAdjustment = null;
            }

            if (_dataBaseManager != null)
            {
                _dataBaseManager.Close();
                _dataBaseManager = null;
            }
            if (_correctionFrm != null)
            {
                _correctionFrm.Close();
                _correctionFrm = null;
            }
            if (_screenCtrl != null)
            {
                _screenCtrl.Close();
                _screenCtrl = null;
            }
            // The communication message form is only hidden. Its field is kept because
            // UpdateLanguage and UpdateFont call it with no null check.
            if (_commuMessageForm != null)
            {
                _commuMessageForm.Hide();
            }
            // IsCloseFrm is set before Close and the field is kept. StopCustomPowerControl also
            // stops the power thread and clears the field.
            if (_frmFuncCard != null)
            {
                _frmFuncCard.IsCloseFrm = true;
                _frmFuncCard.Close();
            }
            if (_displayTest != null)
            {
                _displayTest.Close();
                _displayTest = null;
            }
            // These forms are closed but their fields keep the instances. Later code pairs each
            // null test with IsDisposed to skip the closed ones.
            if (_frmPointDetect != null)
            {
                _frmPointDetect.Close();
            }
            if (_frmStroeSetting != null)
            {
                _frmStroeSetting.Close();
            }
            if (_frm_AdjustLines != null)
            {
                _frm_AdjustLines.Close();
            }
            if (_lightspotCorrectionFrm != null)
            {
                _lightspotCorrectionFrm.Close();
            }

            if (_frmProfessor != null)
            {
                _frmProfessor.Close();
            }

            if (_frm_DisplayModuleId != null)
            {
                _frm_DisplayModuleId.Close();
            }
            // The image quality engine is offered for closing only when a non-zero PID is recorded
            // and PingBossPrivatizationSwitch is off. The return value of CloseImageQuilty is
            // ignored, so answering No still lets CloseAllModule return true.
            if (Nova.Lct.Framework.Global.Global.ImagequalityEditPID != 0 && !SystemConfigHelper.PingBossPrivatizationSwitch)
            {
                CloseImageQuilty();
            }
            // Once the child windows are gone, the main form is raised to the front.
            BringToFront();
            return true;
        }

        /// <summary>
        /// 关闭图像画质引擎
        /// </summary>
        private bool CloseImageQuilty()
        {

            // Scans all running processes for one whose name equals ImageQualityProcessName. At
            // the first match it asks the user and returns from inside the loop, so later matches
            // are not examined. It returns true when nothing matches, and false when the user
            // declines or any exception is thrown.
            try
            {
                Process[] ps = Process.GetProcesses();

                foreach (Process p in ps)
                {
                    if (p.ProcessName == ImageQualityProcessName)
                    {
                        string sTip = string.Empty;
                        // Uses the localized prompt when the key exists and the literal Chinese
                        // prompt otherwise.
                        if (!CustomTransform.GetLanguageString("ExitimagequalityEngine", _hsLangTable, out sTip))
                        {
                            sTip = @"是否退出画质引擎？";
                        }
                        DialogResult result = CustomMessageBox.ShowCustomMessageBox(this, sTip, "", MessageBoxButtons.YesNo, MessageBoxIconType.Question);
                        if (result == DialogResult.Yes)
                        {
                            p.Kill();//杀死画质引擎进程
                            // After the kill it waits one second, then checks IsCloseImagequality
                            // every 100 ms. It leaves the loop only when that check returns true,
                            // clearing Imagequality before returning true.
                            CustomTransform.Delay(1000, 20);
                            while (true)
                            {
                                if (IsCloseImagequality() == true)
                                {
                                    Imagequality = null;
                                    return true;
                                }
                                CustomTransform.Delay(100, 20);
                            }
                        }
                        else
                        {
                            return false;
                        }

                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;


        }

        /// <summary>
        /// 改变设备
        /// </summary>
        /// <param name="equipmentTable"></param>
        private void ChangeDeviceList(Dictionary<string, EquipmentInfo> equipmentTable)
        {
            // Recounts from zero on each call, so the labels always reflect only the table passed
            // in. Only the Normal and Demo system types are processed; any other type is just
            // logged as an error.
            if (!InvokeRequired)
            {
                _controlSystemCount = 0;
                _otherDeviceCount = 0;
                if ((_curSystemType == SystemType.Normal) ||
                    (_curSystemType == SystemType.Demo))
                {
                    // _commPortSNDic is rebuilt from scratch, mapping each port name to the
                    // FirstSenderSN of the equipment on that port.
                    _commPortSNDic.Clear();
                    if (equipmentTable == null)
                    {
                        SystemLogCtrl.Error("ChangeDeviceList:equipmentTable为空，这样会导致异常");
                    }
                    else
                    {
                        // A null table skips the loop. The counts stay 0, so the labels show 0 and
                        // the title gets the no-hardware suffix.
                        SystemLogCtrl.Error("equipmentTable.count:" + equipmentTable.Count.ToString());   
                        SystemLogCtrl.Info("FromMain===_commPortSNDic===开始");
                        foreach (string portName in equipmentTable.Keys)
                        {
                            var item = equipmentTable[portName];
                            if (_commPortSNDic.ContainsKey(portName))
                                _commPortSNDic[portName] = item.FirstSenderSN;
                            else
                                _commPortSNDic.Add(portName, item.FirstSenderSN);
                            SystemLogCtrl.Info(string.Format("FromMain===_commPortSNDic===key:{0}===value:{1}", portName, item.FirstSenderSN));

                            //增加代码，判断是否是亮晶晶面板
                            if (equipmentTable[portName].ModuleID == 25091)
                            {
                                ToolStripMenuItem_VideoControl.Enabled = false;
                                ToolStripMenuItem_VideoControl.Visible = false;
                            }
                            
                            // Each entry counts as either a system controller or another device.
                            // For example, two controller entries and one other entry give labels
                            // of 2 and 1.
                            if (CustomTransform.IsSystemController((int)item.ModuleID))
                            {
                                _controlSystemCount++;
                            }
                            else
                            {
                                _otherDeviceCount++;
                            }
                        }
                        SystemLogCtrl.Info("FromMain===_commPortSNDic===结束");
                    }
                    label_ControlSystemCount.Text = _controlSystemCount.ToString();
                    label_OtherDeviceCount.Text = _otherDeviceCount.ToString();
                    // Hide1600ProConfigFunction runs before the mode and card type are updated, on
                    // every Normal or Demo call.
                    Hide1600ProConfigFunction();
                    if (_controlSystemCount > 0)
                    {
                        // With at least one controller, the card type is read from
                        // _proxy.EquipmentTable, not from the table argument. The lock on
                        // _proxy.EquimentObject is held during that read, and HWCardType is
                        // assigned only when the derived type differs from the current one.
                        ChangeSoftwareMode(false);
                        lock (_proxy.EquimentObject)
                        {
                            if (_proxy.EquipmentTable.ContainsKey(_selectedPortName))
                            {
                                NSCardType tempNSCardType = CustomTransform.ModelIdToNSCarType((int)_proxy.EquipmentTable[_selectedPortName].ModuleID);
                                if (tempNSCardType != HWCardType)
                                {
                                    HWCardType = tempNSCardType;
                                }
                            }
                        }
                    }
                    // With no controllers, the title becomes the window name plus the localized
                    // no-hardware text in parentheses. Otherwise the plain window name is
                    // restored.
                    if (_controlSystemCount <= 0)
                    {
                        //软件标题后跟着 演示模式或“未检测到发送卡”
                        string sNoHardware = "";
                        if (!CustomTransform.GetLanguageString("NoHardware", _hsLangTable, out sNoHardware))
                        {
                            sNoHardware = "未检测到发送卡";
                        }
                        Text = _windowsName + "(" + sNoHardware + ")";
                    }
                    else
                    {
                        Text = _windowsName;
                    }
                    WriteText("  5555  " + label_ControlSystemCount.Text);
                }
                else
                {
                    SystemLogCtrl.Error("FromMain===ChangeDeviceList===设备识别异常！");
                }
            }
            else
            {
                // Off the UI thread, the same method is invoked synchronously on the form's thread
                // with the same table, and the caller waits until it finishes.
                var change = new ChangeDeviceListDele(ChangeDeviceList);
                Invoke(change, equipmentTable);
            }
        }

        /// <summary>
        /// 卡类型转换为显示字符串
        /// </summary>
        /// <param name="cardType"></param>
        /// <returns></returns>
        private string NSCardTypeToString(NSCardType cardType)
        {
            // The three controller-family card types share one label. TV and FunctionCard each get
            // their own label, and every other value maps to the localized Unknown text.
            string sResult = string.Empty;
            switch (cardType)
            {
                case NSCardType.ControlSystem:
                case NSCardType.Distibutor:
                case NSCardType.FuncCardControlSystem:
                    {
                        if (!CustomTransform.GetLanguageString("ControllerSystem", _hsLangTable, out sResult))
                        {
                            sResult = "控制系统";
                        }
                    }
                    break;
                case NSCardType.TV:
                    {
                        if (!CustomTransform.GetLanguageString("TVCard", _hsLangTable, out sResult))
                        {
                            sResult = "电视卡";
                        }
                    }
                    break;
                case NSCardType.FunctionCard:
                    {
                        if (!CustomTransform.GetLanguageString("FunctionCard", _hsLangTable, out sResult))
                        {
                            sResult = "多功能卡";
                        }
                    }
                    break;
                default:
                    {
                        if (!CustomTransform.GetLanguageString("Unknown", _hsLangTable, out sResult))
                        {
                            sResult = "未知";
                        }
                    }
                    break;
            }
            return sResult;
        }

        /// <summary>
        /// A null or empty port name becomes the localized HaveNone text. Any other name is
        /// returned unchanged.
        /// </summary>
        private string PortNameToString(string portName)
        {
            string sResult = string.Empty;
            if ((portName == null) || (portName == string.Empty))
            {
                if (!CustomTransform.GetLanguageString("HaveNone", _hsLangTable, out sResult))
                {
                    sResult = "无";
                }
            }
            else
            {
                sResult = portName;
            }
            return sResult;
        }

        /// <summary>
        /// A count of 0 is shown as the localized Unknown text. Any other value is printed as it
        /// is, so 3 gives "3".
        /// </summary>
        private string EquipmentCountToString(int equipmentCount)
        {
            string sResult = string.Empty;
            if (equipmentCount == 0)
            {
                if (!CustomTransform.GetLanguageString("Unknown", _hsLangTable, out sResult))
                {
                    sResult = "未知";
                }
            }
            else
            {
                sResult = equipmentCount.ToString();
            }
            return sResult;
        }

        /// <summary>
        /// Reads ModuleCabinetDB from _ledScreenConfig, so this relies on that field being set
        /// while the event can fire. CloseAllModule clears it after closing the form.
        /// </summary>
        private void OnDataBaseChangeEvent(object sender, EventArgs e)
        {
            _moduleCabinetDB = _ledScreenConfig.ModuleCabinetDB;
        }

        /// <summary>
        /// Does nothing unless the refresh succeeded. On success it stores the new list and updates
        /// the per-port copy before deciding whether the no-screen panel is shown.
        /// </summary>
        private void OnScreenInfoChangedEvent(object sender, ScreenInfoChangedEventArgs e)
        {
            if (e.IsSuccessful)
            {
                _ledDisplayInfoList = e.LEDDisplayInfoList;
                ResetCommDisplayInfoList(e.CommPortName, e.LEDDisplayInfoList);
                // Despite its name, isNoScreenInfo becomes true when some port in
                // AllCommPortLedDisplayDic still has at least one screen. That stops the panel
                // from showing just because the current port has none.
                bool isNoScreenInfo = false;
                if ((_ledDisplayInfoList == null) || (_ledDisplayInfoList.Count == 0))
                {
                    if (AllCommPortLedDisplayDic.Count > 0)
                    {
                        foreach (string portName in AllCommPortLedDisplayDic.Keys)
                        {
                            if ((AllCommPortLedDisplayDic[portName] != null)
                                && (AllCommPortLedDisplayDic[portName].Count > 0))
                            {
                                isNoScreenInfo = true;
                                break;
                            }
                        }
                    }
                }
                // The panel is shown only when the new list is null or empty and no port has
                // screens. For example, an empty current list while another port holds 2 screens
                // keeps the panel hidden.
                if ((_ledDisplayInfoList != null) && (_ledDisplayInfoList.Count > 0))
                {
                    panel_noScreenInfo.Visible = false;
                }
                else
                {
                    if (isNoScreenInfo)
                    {
                        panel_noScreenInfo.Visible = false;
                    }
                    else
                    {
                        panel_noScreenInfo.Visible = true;
                    }
                }
            }


        }

        /// <summary>
        /// Only a successful update replaces SenderModulationInfoList and its per-port copy.
        /// </summary>
        private void OnSenderModulationInfoChangedEvent(object sender, SenderModulationInfoChangedEventArgs e)
        {
            if (e.IsSuccessful)
            {
                SenderModulationInfoList = e.SenderModulationInfoList;
                ResetCommSenderModulationInfoList(e.CommPortName, e.SenderModulationInfoList);
            }
        }

        /// <summary>
        /// Takes both the list and the port from _ledScreenConfig rather than from the event
        /// arguments, so that form must exist when the event is raised.
        /// </summary>
        private void OnReduInformationChangeEvent(object sender, EventArgs e)
        {
            SenderReduInfoList = _ledScreenConfig.SenderReduInfoList;
            ResetCommReduInfo(_ledScreenConfig.SelectedPortName,_ledScreenConfig.SenderReduInfoList);
        }

        #endregion



        /// <summary>
        /// Writes to hardware only when a proxy exists, hardware was detected and the
        /// screen-configuration window is open. SetHWSolidifyStata(true, true) is called before
        /// SaveToHardware.
        /// </summary>
        private void SaveHWParameters()
        {
            if ((_proxy != null) && (!_isNoHardware) && (_ledScreenConfig != null))
            {
                _ledScreenConfig.SetHWSolidifyStata(true, true);
                _ledScreenConfig.SaveToHardware(this);
            }
        }

        /// <summary>
        /// 弹出消息框
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="sMsg"></param>
        /// <param name="sTitle"></param>
        /// <param name="Button"></param>
        /// <param name="messageType"></param>
        /// <returns></returns>
        private DialogResult ShowCustomMessageBox(Form parent, string sMsg, string sTitle, MessageBoxButtons Button,
                                                  MessageBoxIconType messageType)
        {
            // On the UI thread it shows the box directly. From another thread it invokes itself
            // synchronously and unboxes the result, so the worker thread waits for the user's
            // answer.
            if (!InvokeRequired)
            {
                return CustomMessageBox.ShowCustomMessageBox(parent, sMsg, sTitle, Button, messageType);
            }
            else
            {
                var m = new ShowCustomMessageBoxDele(ShowCustomMessageBox);
                return (DialogResult)Invoke(m, parent, sMsg, sTitle, Button, messageType);
            }
        }

        #region 进度条窗口控制

        /// <summary>
        /// 显示进度条窗口
        /// </summary>
        private void ShowProcessForm(string msg, bool isShowCancelButton)
        {
            // Creates a new progress form when there is none or the last one was disposed.
            // CloseProcessForm disposes it, so a fresh instance is normally built for each use.
            if (!InvokeRequired)
            {
                if ((_processForm == null) || _processForm.IsDisposed)
                {
                    _processForm = new Form_ProcessingEx();
                }
                _processForm.StartPosition = FormStartPosition.CenterParent;
                _processForm.IsShowCancelButton = isShowCancelButton;
                _processForm.ProcessText = msg;
                // ShowDialog does not return until the form closes, so closing must come from
                // CloseProcessForm. An Invoke from another thread is handled by the dialog's own
                // message loop.
                _processForm.ShowDialog(this);
            }
            else
            {
                var sps = new ShowProcessFormDele(ShowProcessForm);
                Invoke(sps, msg, isShowCancelButton);
            }
        }

        /// <summary>
        /// 关闭进度条窗口
        /// </summary>
        private void CloseProcessForm()
        {
            // Close followed by Dispose leaves the field pointing at a disposed form, which
            // ShowProcessForm then replaces. A null or already disposed form is ignored.
            if (!InvokeRequired)
            {
                if ((_processForm != null) && (!_processForm.IsDisposed))
                {
                    _processForm.Close();
                    _processForm.Dispose();
                }
            }
            else
            {
                var cps = new CloseProcessFormDele(CloseProcessForm);
                Invoke(cps);
            }
        }

        private void OnOneErrInfoFrm_ClickErrInfoEvent(string displayName, MonitorDisplayType curType)
        {
            // actionD builds a command string from the display name and the numeric type. For
            // example, display "Screen1" with type value 2 gives "OpenMonitoring|Screen1,2".
            Action actionD = () =>
                             {
                                 /*在调用监控时等待100ms 不然会在发送数据之前出现返回值202错误，导致监控无法调用*/
                                 CustomTransform.Delay(100, 20);
                                 AsyscOpenMonitor(true, string.Format("OpenMonitoring|{0},{1}", displayName, (int)curType));
                             };
            string tip = string.Empty;
            // BeginInvoke queues actionD instead of running it now. It runs from the message loop
            // once ShowProcessForm's modal dialog is pumping, so the progress form is already
            // visible while monitoring is requested.
            BeginInvoke(actionD);
            if (!CustomTransform.GetLanguageString("OpenMonitorFunc", _hsLangTable, out tip))
            {
                tip = "正在启动监控功能，请稍候...";
            }
            ShowProcessForm(tip, false);
        }

        #endregion

        /// <summary>
        /// Waits in one-second steps until _isConnectServer is set or DELAYCYCTIME steps have
        /// passed. For example, with a limit of 10 and no connection, the check fails ten times and
        /// the loop exits after ten delays.
        /// </summary>
        private void StartPowerThread()
        {
            /*延迟启动FuncCardTool的心跳线程，防止连接服务器前启动FuncCardTool*/
            int delayTimeout = 0;
            while (true)
            {
                if (_isConnectServer || delayTimeout >= DELAYCYCTIME) //检测状态 连接成功或者超时退出延时循环
                {
                    break;
                }
                else
                {
                    ++delayTimeout;
                }
                CustomTransform.Delay(1000, 5); //1S延时
            }
            // The power control is then started through Invoke on the form's thread, with the
            // window kept hidden (false).
            var m = new StartPowerForm(StartCustomPowerControl);
            Invoke(m, false);
        }

        /// <summary>
        /// Works only when the proxy is an LCTServerMessageProxy; otherwise it returns with no
        /// effect.
        /// </summary>
        private void StartCustomPowerControl(bool isShowFrm = false)
        {
            if (!(_proxy is LCTServerMessageProxy))
            {
                return;
            }
            // A new function-card form, and its power thread, is created only when none exists or
            // the previous one was disposed. Repeated calls reuse the running one.
            if ((_frmFuncCard == null) || _frmFuncCard.IsDisposed)
            {
                _frmFuncCard = new Frm_FuncCardManagement((LCTServerMessageProxy)_proxy);
                _frmFuncCard.StartCustomPowerThread();
            }
            // Language and font are reapplied on every call. The form is shown only when asked for
            // and not already visible.
            _frmFuncCard.UpdateLanguage(_frmFuncCardLangFile, _protocalLangFile);
            _frmFuncCard.UpdateFont(_softwareFont);
            if (isShowFrm && !_frmFuncCard.Visible)
            {
                _frmFuncCard.Show();
            }
        }

        /// <summary>
        /// Stops the power thread before closing and clears the field, so the next
        /// StartCustomPowerControl builds a new form and thread.
        /// </summary>
        private void StopCustomPowerControl()
        {
            if (_frmFuncCard != null)
            {
                _frmFuncCard.StopCustomPowerThread();
                _frmFuncCard.IsCloseFrm = true;
                _frmFuncCard.Close();
                _frmFuncCard = null;
            }
        }

        #region 多语言支持
        /// <summary>
        /// Stores the flag in _curLangFlag, ConstValue.LangType and _testToolsLangFlag, then builds
        /// each resource path from one folder per language. Every path follows
        /// APPLICATION_LANG_PATH + flag + "\" + name + "." + flag + ".resources"; for example, a
        /// flag of en-US gives &lt;APPLICATION_LANG_PATH&gt;en-US\&lt;name&gt;.en-US.resources.
        /// </summary>
        private void UpdateLanguage(string langFlag)
        {
            string appPath = APPLICATION_LANG_PATH + langFlag + "\\";
            string lct6511Flag = langFlag;
            _curLangFlag = langFlag;
            ConstValue.LangType = _curLangFlag;
            _testToolsLangFlag = langFlag;
            _distributorLangFile = appPath + STR_DISTRIBUTOR + "." + lct6511Flag + ".resources";
            _sender3DLangFile = appPath + STR_SENDER3D + "." + lct6511Flag + ".resources";
            _ledScreenConfigLangFile = appPath + STR_SCREEN_CONFIG + "." + lct6511Flag + ".resources";
            _pingBossReloadLangFile = appPath + STR_PingBossReload_CONFIG + "." + lct6511Flag + ".resources";
            _quickScreenConfigLangFile = appPath + STR_QUICK_SCREEN_CONFIG + "." + lct6511Flag + ".resources";
            _proHDLangFile = appPath + STR_PROHD_LOADP + "." + lct6511Flag + ".resources";
            _displayAdjustLangFile = appPath + STR_DISPLAY_ADJUST + "." + lct6511Flag + ".resources";
            _databaseLangFile = appPath + STR_DATABASE + "." + lct6511Flag + ".resources";
            _protocalLangFile = appPath + STR_PROTOCAL + "." + lct6511Flag + ".resources";
            _correctionLangFile = appPath + STR_CORRECTION + "." + lct6511Flag + ".resources";
            _screenCtrlLangFile = appPath + STR_SCREEN_CONTROL + "." + lct6511Flag + ".resources";
            _frmMainLangFile = appPath + STR_FORMMAIN + "." + lct6511Flag + ".resources";
            _monitorStatusLangFile = appPath + STR_MONITOR + "." + lct6511Flag + ".resources";
            _frmFuncCardLangFile = appPath + STR_FUNC_CARD + "." + lct6511Flag + ".resources";
            // The login, async login and global-settings forms read their strings from the main
            // form's resource file rather than a separate one.
            _frmPingDrLoginLangFile = _frmMainLangFile;
            _frmUserLoginLangFile = _frmMainLangFile;
            _frmAsyncLoginLangFile = _frmMainLangFile;
            _frmGlobalLangFile = _frmMainLangFile;
            _frmHWInfoLangFile = appPath + STR_HWINFO + "." + lct6511Flag + ".resources";
            _frmCommunicationLangFile = appPath + STR_COMMUNICATION + "." + lct6511Flag + ".resources";
            _frmWriteEDIDLangFile = appPath + STR_EDID + "." + lct6511Flag + ".resources";
            _frmScreenManagerLangFile = appPath + STR_SCREENMANAGER + "." + lct6511Flag + ".resources";
            _frmPointDetectLangFile = appPath + STR_POINTDETECT + "." + lct6511Flag + ".resources";
            _frmStroeSettingFile = appPath + STR_STORESETTING + "." + lct6511Flag + ".resources";
            _frmProfessorFile = appPath + STR_PROFESSOR + "." + lct6511Flag + ".resources";
            _frmExternalProgramLangFile = appPath + STR_EXTERNALPROGRAM + "." + lct6511Flag + ".resources";
            _frmLightPlankFlashLangFile = appPath + STR_LIGHTPLANKFLASH + "." + lct6511Flag + ".resources";
            _frmVirtualModeLangFile = appPath + STR_VIRTUALMODE + "." + lct6511Flag + ".resources";
            _frmScanBdRelayLangFile = appPath + STR_SCANBDREPLAY + "." + lct6511Flag + ".resources";
            _frmSender660LangFile = appPath + STR_SENDER660_CFG + "." + lct6511Flag + ".resources";
            _multiBatchControlFile = appPath + STR_MULTIBATCHCONTROL + "." + lct6511Flag + ".resources";
            _frm_LightspotCorrectionFile = appPath + STR_LIGHTSPOT_CORRECTION + "." + lct6511Flag + ".resources";
            _frm_AdjustLinesFile = appPath + STR_ADJUSTLINES + "." + lct6511Flag + ".resources";
            _frmLoadProgram = appPath + STR_FRMLOADPROGRAM + "." + lct6511Flag + ".resources";
            _frm_VideoControl = appPath + STR_VIDEOCONTROL + "." + lct6511Flag + ".resources";
            _form_ScreenEffectAdjustLangFile = appPath + STR_SCREENEFFECT_ADJUST + "." + lct6511Flag + ".resources";

            _hwInfoFile = appPath + STR_HWVERINFO + "." + lct6511Flag + ".resources";
            _bitErrorRateDetectionLangFile = appPath + STR_BITRATEDETECTION + "." + lct6511Flag + ".resources";
            _boxDehumidLangFile = appPath + STR_BOX_DEHUMID + "." + lct6511Flag + ".resources";
            _blackScreenSleepLangFile = appPath + STR_BLACKSCREENSLEEP + "." + lct6511Flag + ".resources";
            _frmCabinetsMaintenanceFile = appPath + STR_CABINETSMAIN + "." + lct6511Flag + ".resources";//机箱维护界面多语言修改
            // These paths are also published on CommonGlobal, where code outside this form reads
            // them.
            CommonGlobal.DistributorLangFile = _distributorLangFile;
            CommonGlobal.Sender3DLangFile = _sender3DLangFile;
            CommonGlobal.LedScreenConfigLangFile = _ledScreenConfigLangFile;
            CommonGlobal.ProHDLangFile = _proHDLangFile;
            CommonGlobal.ProtocalLangFile = _protocalLangFile;
            CommonGlobal.HwInfoFile = _hwInfoFile;
            // An open screen-configuration form is updated directly. When it is absent or
            // disposed, the static UpdateStaticLanguage is called instead.
            if ((_ledScreenConfig != null)
                && (!_ledScreenConfig.IsDisposed))
            {
                _ledScreenConfig.UpdateLanguage(_ledScreenConfigLangFile, _protocalLangFile);
            }
            else
            {
                Form_LEDScreenConfig.UpdateStaticLanguage(_ledScreenConfigLangFile, _protocalLangFile);
            }
            if ((_ledScreenReload != null)
                && (!_ledScreenReload.IsDisposed))
            {
                _ledScreenReload.UpdateLanguage(_pingBossReloadLangFile, _protocalLangFile);
            }
            // The quick screen-configuration form takes the same resource files as the
            // screen-configuration form. When it is absent, the same static call is made.
            if ((_quickScreenConfig != null)
                && (!_quickScreenConfig.IsDisposed))
            {
                _quickScreenConfig.UpdateLanguage(_ledScreenConfigLangFile, _protocalLangFile);
            }
            else
            {
                Form_LEDScreenConfig.UpdateStaticLanguage(_ledScreenConfigLangFile, _protocalLangFile);
            }
            if ((_displayAdjustment != null)
                && (!_displayAdjustment.IsDisposed))
            {
                _displayAdjustment.UpdateLanguage(_displayAdjustLangFile, _protocalLangFile);
            }
            if ((_screenCtrl != null)
                && (!_screenCtrl.IsDisposed))
            {
                _screenCtrl.UpdateLanguage(_screenCtrlLangFile, _protocalLangFile);
            }
            if ((_frmFuncCard != null)
                && (!_frmFuncCard.IsDisposed))
            {
                _frmFuncCard.UpdateLanguage(_frmFuncCardLangFile, _protocalLangFile);
            } if ((_frmGlobalSetting != null)
                && (!_frmGlobalSetting.IsDisposed))
            {
                _frmGlobalSetting.UpdateLanguage(_frmGlobalLangFile, _protocalLangFile);
            }
            if ((_correctionFrm != null)
                && (!_correctionFrm.IsDisposed))
            {
                _correctionFrm.UpdateLanguage(_correctionLangFile, _protocalLangFile);
            }
            // The communication form is updated with no null check. Its resource file also becomes
            // the global language file name for Form_ProcessingEx.
            _commuMessageForm.UpdateLanguage(_frmCommunicationLangFile, _protocalLangFile);
            Nova.Lct.Framework.Global.Global.Form_ProcessingEx_LangFileName = _frmCommunicationLangFile;
            if ((_dataBaseManager != null)
                && (!_dataBaseManager.IsDisposed))
            {
                _dataBaseManager.UpdateLanguage(_databaseLangFile, _protocalLangFile);
            }
            if ((_frmWriteEDID != null)
                && (!_frmWriteEDID.IsDisposed))
            {
                _frmWriteEDID.UpdateLanguage(_frmWriteEDIDLangFile, _protocalLangFile);
            }
            if ((_frmHwInfo != null)
                && (!_frmHwInfo.IsDisposed))
            {
                _frmHwInfo.UpdateLanguage(_frmHWInfoLangFile, _protocalLangFile);
            }
            if ((_frmCombineManager != null)
                && (!_frmCombineManager.IsDisposed))
            {
                _frmCombineManager.UpdateLanguage(_frmScreenManagerLangFile, _protocalLangFile);
            }
            if ((_frmPointDetect != null)
                && (!_frmPointDetect.IsDisposed))
            {
                _frmPointDetect.UpdateLanguage(_frmPointDetectLangFile, _protocalLangFile);
            }
            if ((_frmStroeSetting != null)
               && (!_frmStroeSetting.IsDisposed))
            {
                _frmStroeSetting.UpdateLanguage(_frmStroeSettingFile, _protocalLangFile);
            }
            if ((_frmProfessor != null) 
                && (!_frmProfessor.IsDisposed))
            {
                _frmProfessor.UpdateLanguage(_frmProfessorFile, _protocalLangFile);
            }         
            if ((_frmScanBdRelay != null)
                && (!_frmScanBdRelay.IsDisposed))
            {
                _frmScanBdRelay.UpdateLanguage(_frmScanBdRelayLangFile, _protocalLangFile);
            }
            if ((_frmSender660Setting != null)
                && (!_frmSender660Setting.IsDisposed))
            {
                _frmSender660Setting.UpdateLanguage(_frmSender660LangFile, _protocalLangFile);
            }
            if ((_multiBatchControl != null)
                && (!_multiBatchControl.IsDisposed))
            {
                _multiBatchControl.UpdateLanguage(_multiBatchControlFile, _protocalLangFile);
            }
            // The four-color batch form shares the multi-batch control resource file.
            if ((_fourColorMultiBatch != null)
                && (!_fourColorMultiBatch.IsDisposed))
            {
                _fourColorMultiBatch.UpdateLanguage(_multiBatchControlFile, _protocalLangFile);
            }
            if ((_loadProgram != null)
                && (!_loadProgram.IsDisposed))
            {
                _loadProgram.UpdateLanguage(_frmLoadProgram, _protocalLangFile);
            }
            if ((_frm_AdjustLines != null)
                && (!_frm_AdjustLines.IsDisposed))
            {
                _frm_AdjustLines.UpdateLanguage(_frm_AdjustLinesFile, _protocalLangFile);
            }
            if ((_lightspotCorrectionFrm != null)
                && (!_lightspotCorrectionFrm.IsDisposed))
            {
                _lightspotCorrectionFrm.UpdateLanguage(_frm_LightspotCorrectionFile, _protocalLangFile);
            }                 
            if ((uC_HWInfo != null)
               && (!uC_HWInfo.IsDisposed))
            {
                uC_HWInfo.UpdateLanguage(_hwInfoFile, _protocalLangFile);
            }
            // The main form's own strings are reloaded through the two-file overload, after all
            // child forms have been updated.
            UpdateLanguage(_frmMainLangFile, _protocalLangFile);
            // The font is chosen by a case-insensitive match of the flag against the zh-CN and
            // ko-KR constants. Any other flag selects the English font.
            if (string.Equals(langFlag.ToLower(), STR_LANG_ZHCN.ToLower()))
            {
                if (_softwareFont != _zhchFont)
                {
                    _softwareFont = _zhchFont;
                }
            }
            else if (string.Equals(langFlag.ToLower(), STR_LANG_KOKR.ToLower()))
            {
                if (_softwareFont != _kokrFont)
                {
                    _softwareFont = _kokrFont;
                }
            }
            else
            {
                if (_softwareFont != _enFont)
                {
                    _softwareFont = _enFont;
                }
            }
            // The chosen font is published on CommonGlobal and then pushed to this form and its
            // children by UpdateFont.
            CommonGlobal.SoftwareFont = _softwareFont;
            UpdateFont(_softwareFont);
            //更新错误信息语言资源
            MultiLanguageUtils.ReadLanguageResource(_frmMainLangFile, "Form_ErrorNotice", out _errorFrmHashTable);
            // The title suffix depends on _isNoHardware here, while ChangeDeviceList uses the
            // controller count. The text is rebuilt in the newly selected language.
            if (_isNoHardware)
            {
                //软件标题后跟着 演示模式或“未检测到发送卡”
                string sNoHardware = "";
                if (!CustomTransform.GetLanguageString("NoHardware", _hsLangTable, out sNoHardware))
                {
                    sNoHardware = "未检测到发送卡";
                }
                Text = _windowsName + "(" + sNoHardware + ")";
            }
            else
            {
                Text = _windowsName;
            }

            //发送卡通讯方式为演示模式时，文字显示“演示模式”
            if (_curSystemType == SystemType.Demo)
            {
                //软件标题后跟着 演示模式或“未检测到发送卡”
                string sDemo = "";
                if (!CustomTransform.GetLanguageString("DisplayDemoMode", _hsLangTable, out sDemo))
                {
                    sDemo = "演示模式";
                }
                Text = Text + "--" + sDemo;
            }

            // PingBossHelper receives the raw language flag, not a resource path.
            PingBossHelper.UpdateLanguage(langFlag);
        }
        #endregion

        /// <summary>
        /// 更新字体
        /// </summary>
        /// <param name="font"></param>
        /// <returns></returns>
        public bool UpdateFont(Font font)
        {
            // Applies the font to the font adjuster and to CustomMessageBox, then to each child
            // form that exists and is not disposed, and returns true on every path. The forms
            // reached differ from UpdateLanguage's list: _frmGlobalSetting, _frmScanBdRelay,
            // _fourColorMultiBatch, _frm_AdjustLines and _lightspotCorrectionFrm are not touched
            // here.
            _fontAdjust.UpdateFont(font);
            CustomMessageBox.WindowFont = font;
            if ((_ledScreenConfig != null)
                && (!_ledScreenConfig.IsDisposed))
            {
                _ledScreenConfig.UpdateFont(font);
            }
            if ((_ledScreenReload != null)
                && (!_ledScreenReload.IsDisposed))
            {
                _ledScreenReload.UpdateFont(font);
            }
            if ((_quickScreenConfig != null)
                && (!_quickScreenConfig.IsDisposed))
            {
                _quickScreenConfig.UpdateFont(font);
            }
            if ((_displayAdjustment != null)
                && (!_displayAdjustment.IsDisposed))
            {
                _displayAdjustment.UpdateFont(font);
            }
            if ((_screenCtrl != null)
                && (!_screenCtrl.IsDisposed))
            {
                _screenCtrl.UpdateFont(font);
            }
            if ((_frmFuncCard != null)
                && (!_frmFuncCard.IsDisposed))
            {
                _frmFuncCard.UpdateFont(font);
            }
            if ((_correctionFrm != null)
                && (!_correctionFrm.IsDisposed))
            {
                _correctionFrm.UpdateFont(font);
            }
            // The communication form receives the font with no null check, as in UpdateLanguage.
            _commuMessageForm.UpdateFont(font);
            if ((_dataBaseManager != null)
                && (!_dataBaseManager.IsDisposed))
            {
                _dataBaseManager.UpdateFont(font);
            }
            if ((_frmWriteEDID != null)
                && (!_frmWriteEDID.IsDisposed))
            {
                _frmWriteEDID.UpdateFont(font);
            }
            if ((_frmHwInfo != null)
                && (!_frmHwInfo.IsDisposed))
            {
                _frmHwInfo.UpdateFont(font);
            }
            if ((_frmCombineManager != null)
               && (!_frmCombineManager.IsDisposed))
            {
                _frmCombineManager.UpdateFont(font);
            }
            if ((_frmPointDetect != null)
                && (!_frmPointDetect.IsDisposed))
            {
                _frmPointDetect.UpdateFont(font);
            }
            if ((_frmStroeSetting != null)
                && (!_frmStroeSetting.IsDisposed))
            {
                _frmStroeSetting.UpdateFont(font);
            }
            if ((_frmProfessor != null)
               && (!_frmProfessor.IsDisposed))
            {
                _frmProfessor.UpdateFont(font);
            }
            if ((_frmSender660Setting != null)
                && (!_frmSender660Setting.IsDisposed))
            {
                _frmSender660Setting.UpdateFont(font);
            }
            if ((_loadProgram != null)
                && (!_loadProgram.IsDisposed))
            {
                _loadProgram.UpdateFont(font);
            }
            if ((_multiBatchControl != null)
                && (!_multiBatchControl.IsDisposed))
            {
                _multiBatchControl.UpdateFont(font);
            }
            // The hardware-info user control is updated last, guarded like the forms by a null and
            // IsDisposed test.
            if ((uC_HWInfo != null)
               && (!uC_HWInfo.IsDisposed))
            {
                uC_HWInfo.UpdateFont(font);
            }
            return true;
        }
    }
}
