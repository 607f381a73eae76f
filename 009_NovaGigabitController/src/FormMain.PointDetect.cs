/*
 * Runs the main form's language refresh, menu visibility by login type, start-position config
 * file, and a timed dead-pixel check that ends in an email report. The timer tick reloads the
 * schedule and, once per matching minute, starts a chain that works like a queue. StartPointDetect
 * deep-copies every port's displays into _allLedDisplayDic, and ReadNextReadChipType takes one
 * display off it. ReadChipType then sends an asynchronous chip read whose callback,
 * ReadChipCompleteRequestDealing, either goes on to CheckChipIsSuport and the detect performer or
 * returns to ReadNextReadChipType. When the queue is empty, SendEMailErrInfo mails every screen
 * whose error count crosses the configured limit. The chain keeps its progress in shared fields
 * (_portName, _screenIndex, _oneLedDisplayInfo, _curScreenChipType, _pointDetectConfig), so one
 * run must finish before the next one starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Nova.Drawing;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.Message.Common;
using Nova.IO.Port;
using Nova.Windows.Forms;

using Nova.Resource.Language;
using SyveTra.GigabitSystem.Log;
using Nova.Control;

namespace Nova.GigabitController
{
    public partial class FormMain : Form, SyveTra.GigabitSystem.Common.ILCTFunctionForm
    {

        /// <summary>
        /// Reloads the form's string tables and refreshes the labels that hold computed text. The
        /// control tables (_hsLangTable, _hsProtocalTable) are read first because every later
        /// lookup in this method uses them. Always returns true.
        /// </summary>
        public bool UpdateLanguage(string langFileName, string proxyLangName)
        {
            // Holds several texts in turn: first the fallback "unknown" text for the device
            // counters, then the connection status passed to ChangeProcessStatus.
            string lightDeviceName = string.Empty;
            MultiLanguageUtils.UpdateLanguage(langFileName, this);
            MultiLanguageUtils.ReadLanguageResource(langFileName, STR_FORMMAIN + "_String", out _hsLangTable);
            MultiLanguageUtils.ReadLanguageResource(proxyLangName, "ProtocolEnum_Interface", out _hsProtocalTable);

            //更新监控相关语言包
            Hashtable MonitorStatus = new Hashtable();
            MultiLanguageUtils.ReadLanguageResource(_monitorStatusLangFile, "Frm_MonitorStatusDisplayInfo", out MonitorStatus);
            _uc_MonitorInfo.UpdateLanguge(MonitorStatus);

            label_AsynTypeInfo.Text = NSCardTypeToString(_hwCardType);
            label_AsynComInfo.Text = PortNameToString(_selectedPortName);
            if (_proxy != null)
            {
                // Stays 0 when there is no entry for the selected port, so the label then shows
                // the text for a zero count.
                int equipTypeCount = 0;
                // Reads EquipmentTable under the proxy's EquimentObject lock, so the check for the
                // key and the read of the entry see the same table contents.
                lock (_proxy.EquimentObject)
                {
                    if (_proxy.EquipmentTable.ContainsKey(_selectedPortName))
                    {
                        equipTypeCount = _proxy.EquipmentTable[_selectedPortName].EquipTypeCount;
                    }
                }
                label_AsynTypeCountInfo.Text = EquipmentCountToString(equipTypeCount);
            }
            CustomMessageBox.LangFileName = langFileName;

            //解析服务提供的语言配置表
            if (!CustomTransform.GetLanguageString("Unknown", _hsProtocalTable, out lightDeviceName))
            {
                // Built-in literal used when the protocol table has no "Unknown" entry.
                lightDeviceName = "未知";
            }
            // A counter label is only overwritten while its count is zero. Non-zero counts keep
            // the text set elsewhere.
            if (_controlSystemCount == 0)
            {
                label_ControlSystemCount.Text = lightDeviceName;
            }

            if (_otherDeviceCount == 0)
            {
                label_OtherDeviceCount.Text = lightDeviceName;
            }

            if (!_isConnectServer)
            {
                // An entry that exists but is empty also counts as missing.
                // GetLanguageStringDefault then supplies the built-in default.
                if (!CustomTransform.GetLanguageString("UnconnectedToServer", _hsLangTable, out lightDeviceName) || string.IsNullOrEmpty(lightDeviceName))
                {
                    lightDeviceName = CustomTransform.GetLanguageStringDefault("UnconnectedToServer", _hsLangTable, "异常");
                }
            }
            else
            {
                if (!CustomTransform.GetLanguageString("ConnectedToServer", _hsLangTable, out lightDeviceName) || string.IsNullOrEmpty(lightDeviceName))
                {
                    lightDeviceName = CustomTransform.GetLanguageStringDefault("ConnectedToServer", _hsLangTable, "正常");
                }
            }
            ChangeProcessStatus(lightDeviceName);
            ChangeSystemDisplay();

            // Every culture except zh-CN gets this fixed English caption. Traditional Chinese
            // (zh-CHT) also gets it, unlike the two buttons below.
            if (!ConstValue.LangType.Equals("zh-CN"))
            {
                toolStripButton_selfConfig.Text = "PingBoss Config";
            }
            // Only cultures other than both Chinese variants load these captions from the table,
            // with English defaults.
            if (!ConstValue.LangType.Equals("zh-CN") && !ConstValue.LangType.Equals("zh-CHT"))
            {
                toolStripButton_CareRegistrationNew.Text = CustomTransform.GetLanguageStringDefault("toolStripButton_CareRegistrationNew", _hsLangTable, "Vnnox");
                toolStripButton_LED.Text = CustomTransform.GetLanguageStringDefault("Screen", _hsLangTable, "Screen");
            }

            // When nobody is logged in, PingDr login visibility depends only on the UI culture.
            if (_userLoginInfo.UserLoginType == SyveTra.GigabitSystem.Common.UserLoginType.NoLogin)
            {
                SetPingDrLoginVisible();
            }

            return true;
        }

        /// <summary>
        /// Shows the PingDr login item only for the zh-CN and zh-CHT cultures and hides it for
        /// every other culture.
        /// </summary>
        private void SetPingDrLoginVisible()
        {
            if (ConstValue.LangType.Equals("zh-CN") || ConstValue.LangType.Equals("zh-CHT"))
            {
                this.ToolStripMenuItem_PingDrLogin.Visible = true;
            }
            else
            {
                this.ToolStripMenuItem_PingDrLogin.Visible = false;
            }
        }

        /// <summary>
        /// Sets which toolbar and menu items are visible for the given login type. The Vistor type
        /// takes its own branch with a fixed layout. Every other type goes through isLogin, which
        /// also depends on the login type stored in _userLoginInfo, not only on the argument.
        /// </summary>
        private void ChangeToolStripStatus(SyveTra.GigabitSystem.Common.UserLoginType curUserType)
        {
            //isLogin为真表示高级登陆下的临时权限状态
            if (curUserType != SyveTra.GigabitSystem.Common.UserLoginType.Vistor)
            {
                bool isLogin = false;
                // ProdTest is tested on the stored _userLoginInfo, not on curUserType. So a stored
                // ProdTest session turns on the elevated layout whatever type is passed in.
                if (curUserType == SyveTra.GigabitSystem.Common.UserLoginType.Engineer || curUserType == SyveTra.GigabitSystem.Common.UserLoginType.PinbossEng || _userLoginInfo.UserLoginType == SyveTra.GigabitSystem.Common.UserLoginType.ProdTest)
                {
                    isLogin = true;
                }

                this.ToolStripMenuItem_LoginAsynDevice.Visible = !isLogin;
                this.ToolStripMenuItem_AdvanceLogin.Visible = !isLogin;
                this.ToolStripMenuItem_Demo.Visible = !isLogin;

                this.ToolStripMenuItem_AdvanceLogout.Visible = isLogin;
                this.toolStripButton_LED.Visible = isLogin;
                this.toolStripSeparator_QuickScreenConfig.Visible = isLogin;
                toolStripButton_correction.Visible = isLogin;
                this.toolStripSeparator_correction.Visible = isLogin;
                this.ToolStripMenuItem_screenConfig.Visible = isLogin;
                this.ToolStripMenuItem_ThermalCompensation.Visible = isLogin;
                this.ToolStripMenuItem_MouduelId.Visible = isLogin;
                this.ToolStripMenuItem_calibration.Visible = isLogin;
                this.ToolStripMenuItem_ScanBoardRelay.Visible = isLogin;
                this.ToolStripMenuItem_combineManager.Visible = isLogin;
                this.ToolStripMenuItem_expertConfigure.Visible = isLogin;
                this.ToolStripMenuItem_screenEffectAdjust.Visible = isLogin;

                toolStripButton_ImagequalityEngine.Visible = isLogin;
                toolStripSeparator_ImagequalityEngine.Visible = isLogin;
                ToolStripMenuItem_DHCP.Visible = !isLogin;

                // These two items are visible for every non-Vistor type, whatever isLogin is.
                ToolStripMenuItem_prestorePicture.Visible = true;
                ToolStripMenuItem_TestToolSet.Visible = true;

                // Hidden by default here. The Engineer/ProdTest branch below may show it again.
                this.ToolStripMenuItem_BoxDehumid.Visible = false;

                // Visible exactly when isLogin is false. For NoLogin the culture check below then
                // overrides this.
                ToolStripMenuItem_PingDrLogin.Visible = !isLogin;
                if (curUserType == SyveTra.GigabitSystem.Common.UserLoginType.NoLogin)
                {
                    SetPingDrLoginVisible();
                }

                // Only Engineer, or a stored ProdTest session, gets the upgrade button and the
                // relay, light and dehumidify items. PinbossEng has isLogin true but still falls
                // into the else branch.
                if (curUserType == SyveTra.GigabitSystem.Common.UserLoginType.Engineer || _userLoginInfo.UserLoginType == SyveTra.GigabitSystem.Common.UserLoginType.ProdTest)
                {
                    ToolStripMenuItem_BoxDehumid.Visible = true;
                    ToolStripMenuItem_UpdatePassWord.Visible = isLogin;
                    // Visibility comes from the helper's result and is not forced on.
                    SenderRelayToolStripMenuItem.Visible = this.isVisbleSenderRelayToolStripMenuItem();
                    LightToolStripMenuItem.Visible = this.isVisbleLightToolStripMenuItem();
                    toolStripButton_ProgramUpgrade.Visible = true;
                    toolStripSeparator_ProgramUpgrade.Visible = true;
                }
                else
                {
                    ToolStripMenuItem_BoxDehumid.Visible = false;
                    ToolStripMenuItem_UpdatePassWord.Visible = false;
                    SenderRelayToolStripMenuItem.Visible = false;
                    LightToolStripMenuItem.Visible = false;
                    toolStripButton_ProgramUpgrade.Visible = false;
                    toolStripSeparator_ProgramUpgrade.Visible = false;
                }

                // This method only ever hides the debug page. For PinbossEng it leaves the item's
                // current visibility as it is.
                if (curUserType != SyveTra.GigabitSystem.Common.UserLoginType.PinbossEng)
                {
                    this.ToolStripMenuItem_debugPage.Visible = false;
                }
            }
            else
            {
                //简单登陆可以直接显示各个菜单项
                this.ToolStripMenuItem_LoginAsynDevice.Visible = false;
                // Vistor layout: the login entries are hidden and the logout entry and most tool
                // items are shown. Calibration, prestore picture, the test tool set and PingDr
                // login stay hidden.
                this.ToolStripMenuItem_AdvanceLogin.Visible = false;
                this.ToolStripMenuItem_Demo.Visible = false;

                this.ToolStripMenuItem_AdvanceLogout.Visible = true;
                this.toolStripButton_LED.Visible = true;
                this.toolStripButton_ImagequalityEngine.Visible = true;
                this.toolStripSeparator_ImagequalityEngine.Visible = true;

                toolStripButton_ProgramUpgrade.Visible = true;
                toolStripSeparator_ProgramUpgrade.Visible = true;
                this.toolStripSeparator_QuickScreenConfig.Visible = true;
                this.toolStripButton_correction.Visible = true;
                this.toolStripSeparator_correction.Visible = true;
                this.ToolStripMenuItem_screenConfig.Visible = true;
                this.ToolStripMenuItem_ThermalCompensation.Visible = true;
                this.ToolStripMenuItem_MouduelId.Visible = true;
                this.ToolStripMenuItem_calibration.Visible = false;
                this.ToolStripMenuItem_ScanBoardRelay.Visible = true;
                this.ToolStripMenuItem_combineManager.Visible = true;
                this.ToolStripMenuItem_expertConfigure.Visible = true;
                this.ToolStripMenuItem_screenEffectAdjust.Visible = true;

                ToolStripMenuItem_UpdatePassWord.Visible = false;
                ToolStripMenuItem_prestorePicture.Visible = false;
                ToolStripMenuItem_DHCP.Visible = true;
                ToolStripMenuItem_TestToolSet.Visible = false;
                ToolStripMenuItem_PingDrLogin.Visible = false;
            }
        }

        //打开正在加载屏幕程序界面
        private void OpenLoadDISProgram()
        {
            // The dialog is also kept in _loadProgram while it is shown. The local variable is
            // what gets disposed afterwards.
            Frm_LoadProgram loadProgram = _loadProgram = new Frm_LoadProgram();
            try
            {
                loadProgram.UpdateLanguage(_frmLoadProgram, _protocalLangFile);
                loadProgram.UpdateFont(_softwareFont);
                loadProgram.LCTServerProxy = _proxy;
                loadProgram.SenderModulationInfoDic = this._senderModulationDict;
                //避免正在加载屏幕程序窗体隐藏在主窗体之后
                loadProgram.StartPosition = FormStartPosition.CenterParent;

                // ShowDialog blocks until the dialog closes. The finally block then disposes it
                // even if language or font setup threw an exception.
                loadProgram.ShowDialog();
            }
            finally
            {
                if (loadProgram != null)
                {
                    loadProgram.Dispose();
                }
            }
        }

        /// <summary>
        /// Places the main window from StartPosition X/Y in the config XML. If the values are
        /// missing, cannot be parsed or fall outside the working area, the window is centred on
        /// screen instead.
        /// </summary>
        private void MainStartPosition()
        {
            if (File.Exists(ConstValue.CONFIG_FOLDER + "SyveTraexeconfig.xml"))
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;//禁止解析DTD文档
                string X = string.Empty;
                string Y = string.Empty;

                try
                {
                    // A file that exists but cannot be parsed is replaced with a fresh default
                    // file before the window is centred.
                    xml.Load(ConstValue.CONFIG_FOLDER + "SyveTraexeconfig.xml");
                }
                catch //配置文档无法打开的话，全部使用默认值
                {
                    CreateElement();
                    this.StartPosition = FormStartPosition.CenterScreen;
                    return;
                }

                XmlElement tmpElmt = (XmlElement)xml.SelectSingleNode("/AppConfig/StartPosition");
                if (tmpElmt == null)
                {
                    // A missing StartPosition node gives -1/-1. That fails the range check below,
                    // so the window is centred.
                    X = ("-1");
                    Y = ("-1");
                }
                else
                {
                    X = tmpElmt.GetAttribute("X");
                    Y = tmpElmt.GetAttribute("Y");
                }
                int startX = 0;
                int startY = 0;

                // Both coordinates must parse as int. If either fails, the window is centred.
                if (int.TryParse(X, out startX) && int.TryParse(Y, out startY))//如果是+-int范围数值的话，赋值，否则用default值
                {
                    // Coordinates must be at least 0 and at most 10 pixels less than the working
                    // area's size. With a 1920-wide working area, X may go from 0 to 1910, so part
                    // of the window stays on screen.
                    if (startX >= 0 && startX <= SystemInformation.WorkingArea.Width - 10)
                    {
                        if (startY >= 0 && startY <= SystemInformation.WorkingArea.Height - 10)
                        {
                            this.Location = new Point(startX, startY);
                            return;
                        }
                    }
                }


                // Reached for missing, non-numeric or out-of-range coordinates.
                this.StartPosition = FormStartPosition.CenterScreen;
            }
            else
            {
                CreateElement();
                this.StartPosition = FormStartPosition.CenterScreen;
            }
        }

        //用来新建配置文档，当配置文档解析出错的时候执行新建任务
        private bool CreateElement()
        {

            try
            {
                // The old file is deleted before the new one is written.
                File.Delete(ConstValue.CONFIG_FOLDER + "SyveTraexeconfig.xml");

                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;//禁止解析DTD文档
                XmlElement root = xml.CreateElement("AppConfig");
                xml.AppendChild(root);
                XmlElement startPosition = xml.CreateElement("StartPosition");
                startPosition.SetAttribute("X", "-1");
                startPosition.SetAttribute("Y", "-1");
                root.AppendChild(startPosition);

                XmlWriterSettings setting = new XmlWriterSettings();
                // Writes UTF-8 without a byte-order mark, with indented elements.
                setting.Encoding = new UTF8Encoding(false);
                setting.Indent = true;
                XmlWriter writer = XmlWriter.Create(ConstValue.CONFIG_FOLDER + "SyveTraexeconfig.xml", setting);
                xml.Save(writer);
                writer.Flush();
                writer.Close();

                return true;
            }
            catch (System.Exception e)
            {
                SystemLogCtrl.Error("Error:" + e.ToString());
                return false;
            }

        }

        /// <summary>
        /// Re-reads the timed check schedule from FILENAME. If the file is absent or yields no
        /// object, _timePointDetectInfo is set to null, which turns off scheduling in
        /// CheckPointDetectTime.
        /// </summary>
        private void LoadPointDetectConfig()
        {
            TimePointDetectInfo timePointDetectInfo = null;
            if (File.Exists(FILENAME))
            {
                TimePointDetectInfo.ReadXmlFile(FILENAME, out timePointDetectInfo);
            }

            if (timePointDetectInfo != null)
            {
                // Stores a clone, so _timePointDetectInfo does not share its object with the one
                // just read.
                _timePointDetectInfo = (TimePointDetectInfo)timePointDetectInfo.Clone();
            }
            else
            {
                _timePointDetectInfo = null;
            }
        }

        /// <summary>
        /// Turns the per-screen detection settings into the hardware parameter object.
        /// </summary>
        private SyveTra.GigabitSystem.HWPointDetect.DetectConfigParams GetDetectConfigParams(ILEDDisplayInfo ledDisplayInfo, PointDetectConfig pointDetectConfig, ChipType chipType)
        {
            bool isBlackMode = false;
            // Black mode is set only for the two HUB75 Rank32 1/2 virtual modes.
            if (ledDisplayInfo.VirtualMode == VirtualModeType.VM_EX_HUB75_Rank32_1_2 || ledDisplayInfo.VirtualMode == VirtualModeType.VM_EX_HUB75_Rank32_1_2_Byte16)
            {
                isBlackMode = true;
            }
            SyveTra.GigabitSystem.HWPointDetect.HWDetectPointType hwdpoType;
            switch (pointDetectConfig.DetectType)
            {
                case DetectPointType.Stuck:
                    hwdpoType = SyveTra.GigabitSystem.HWPointDetect.HWDetectPointType.HWDetectPointType_Jam;
                    break;
                case DetectPointType.Dark:
                    hwdpoType = SyveTra.GigabitSystem.HWPointDetect.HWDetectPointType.HWDetectPointType_Black;
                    break;
                // Any detect type other than Stuck or Dark is handled as a stuck ("Jam") check.
                default:
                    hwdpoType = SyveTra.GigabitSystem.HWPointDetect.HWDetectPointType.HWDetectPointType_Jam;
                    break;
            }
            // Each gain step is shifted left by two, which multiplies it by 4, and the result is
            // truncated to a byte. A step of 3 gives 12, and a step of 70 gives 280, which wraps
            // to 24.
            byte blueStep = (byte)(pointDetectConfig.DetectRedGainStep << 2);
            byte greenStep = (byte)(pointDetectConfig.DetectGreenGainStep << 2);
            byte redStep = (byte)(pointDetectConfig.DetectBlueGainStep << 2);
            SyveTra.GigabitSystem.HWPointDetect.DetectConfigParams detectConfigParams = new SyveTra.GigabitSystem.HWPointDetect.DetectConfigParams(chipType, isBlackMode, pointDetectConfig.DetectThreshold, hwdpoType, pointDetectConfig.IsUseGain, blueStep, greenStep, redStep, blueStep);
            return detectConfigParams;
        }

        /// <summary>
        /// Fires on the form's timer. The schedule is reloaded on every tick, so changes to the
        /// config file take effect without a restart.
        /// </summary>
        private void timer_PointCheck_Tick(object sender, EventArgs e)
        {
            LoadPointDetectConfig();//检查是否改变点检配置
            DateTime nowTime = DateTime.Now;
            CheckPointDetectTime(nowTime);     // 判断是否到了设定时间
        }

        /// <summary>
        /// 判断程序当前时间是否进入了点检时间
        /// </summary>
        /// <param name="time"></param>
        private bool CheckPointDetectTime(DateTime time)
        {
            // _pointDetectMinute remembers the minute in which a check last started. A tick in
            // that same minute returns false, so the check starts at most once per matching minute
            // even when the timer ticks several times a minute. Any other minute clears the guard
            // to -1.
            if (_pointDetectMinute != time.Minute)
            {
                _pointDetectMinute = -1;
            }
            else
            {
                return false;
            }

            if (_timePointDetectInfo == null)
            {
                return false;
            }

            int checkHour = _timePointDetectInfo.PointDetectTime.Hour;
            int checkMinute = _timePointDetectInfo.PointDetectTime.Minute;
            DayOfWeek dayOfWeek = _timePointDetectInfo.WeekTimeTypeInfo;
            int day = _timePointDetectInfo.PointDetectDay;
            int days = DateTime.DaysInMonth(time.Year, time.Month);
            TimePointDetectModel timePointDetectMode = _timePointDetectInfo.TimePointDetectModelInfo;
            // Three schedule kinds: this one fires every day at hour:minute, the next one also
            // requires the weekday to match, and the else branch runs monthly on the configured
            // day.
            if (timePointDetectMode == TimePointDetectModel.Model1)
            {
                if (checkHour == time.Hour && checkMinute == time.Minute)
                {
                    _pointDetectMinute = checkMinute;
                    //符合点检时间，开始点检
                    StartPointDetect();
                    return true;
                }
            }
            else if (timePointDetectMode == TimePointDetectModel.Model2)
            {
                if (dayOfWeek == time.DayOfWeek && checkHour == time.Hour && checkMinute == time.Minute)
                {
                    _pointDetectMinute = checkMinute;
                    //符合点检时间，开始点检
                    StartPointDetect();
                    return true;
                }
            }
            else
            {
                // A configured day past the end of the month fires on the month's last day. With
                // day = 31 in a 28-day February, days <= day holds and the check fires on the
                // 28th. With day = 30 in a 31-day month, it fires only on the 30th.
                if (day == time.Day || (days <= day && time.Day == days))//day may be >= 31
                {
                    //符合点检时间，开始点检
                    if (checkHour == time.Hour && checkMinute == time.Minute)
                    {
                        _pointDetectMinute = checkMinute;
                        //符合点检时间，开始点检
                        StartPointDetect();
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 开始自动点检测
        /// </summary>
        private void StartPointDetect()
        {
            // Runs only if the loaded schedule has timed checks switched on. Per-run results, the
            // display queue and the screen counter are reset before the queue is filled again.
            if (_timePointDetectInfo != null && _timePointDetectInfo.OpenTimePointDetect)
            {
                _emailPointDetectInfoList.Clear();
                _allLedDisplayDic.Clear();
                _screenIndex = 0;
                GetAllCommPortLedDisplayDic();
                // Starts the asynchronous chain. Each screen's read or detection ends by calling
                // back into the queue step.
                ReadNextReadChipType();
            }
        }

        //读取下一个芯片类型
        private void ReadNextReadChipType()
        {
            // An empty queue means every display has been handled, or none was found. Either way
            // the run ends by building and possibly sending the report email.
            if (_allLedDisplayDic == null || _allLedDisplayDic.Keys.Count <= 0)
            {
                SendEMailErrInfo();//发送错误点检邮件
                return;
            }

            // Takes the first port the dictionary enumerates and keeps working on it until its
            // list runs out and the key is removed.
            string portName = _allLedDisplayDic.Keys.FirstOrDefault();
            if (_portName != portName)
            {
                // _screenIndex counts screens within one port, starting at 1. With two displays on
                // COM3 and one on COM4, the names become COM3-1, COM3-2 and COM4-1.
                _screenIndex = 0;//如果换了新串口，说明上一串口的屏已经读取完了，则将此时经的计数重置
            }
            _portName = portName;
            _screenIndex += 1;
            EmailPointDetectInfo emailInfo = new EmailPointDetectInfo();
            emailInfo.ScreenName = _portName + "-" + _screenIndex.ToString();

            // A result entry is added only if no entry equal to it under
            // EmailPointDetectInfo.Equals is already in the list.
            EmailPointDetectInfo tempEmailPointDetectInfo = _emailPointDetectInfoList.Find(data => data.Equals(emailInfo));
            if (tempEmailPointDetectInfo == null)
            {
                _emailPointDetectInfoList.Add(emailInfo);
            }

            #region    深拷贝开始点检前的某一显示屏底层数据

            // The head display is cloned into _oneLedDisplayInfo by its concrete type, so later
            // steps work on a copy that stays valid after the queue entry is removed.
            if (_allLedDisplayDic[portName][0] is StandardLEDDisplayInfo)
            {
                StandardLEDDisplayInfo tempLED = _allLedDisplayDic[portName][0] as StandardLEDDisplayInfo;
                _oneLedDisplayInfo = (StandardLEDDisplayInfo)tempLED.Clone();
            }
            else if (_allLedDisplayDic[portName][0] is ComplexLEDDisplayInfo)
            {
                ComplexLEDDisplayInfo tempLED = _allLedDisplayDic[portName][0] as ComplexLEDDisplayInfo;
                _oneLedDisplayInfo = (ComplexLEDDisplayInfo)tempLED.Clone();
            }
            else if (_allLedDisplayDic[portName][0] is SimpleLEDDisplayInfo)
            {
                SimpleLEDDisplayInfo tempLED = _allLedDisplayDic[portName][0] as SimpleLEDDisplayInfo;
                _oneLedDisplayInfo = (SimpleLEDDisplayInfo)tempLED.Clone();
            }

            #endregion

            // Removes the head display from the queue. A port whose list becomes empty is removed,
            // so the next call moves on to another port.
            _allLedDisplayDic[portName].RemoveAt(0);
            if (_allLedDisplayDic[portName].Count <= 0)
            {
                _allLedDisplayDic.Remove(portName);
            }
            ReadChipType(_oneLedDisplayInfo, _portName);
        }

        /// <summary>
        /// Builds the report from _emailPointDetectInfoList and sends it only if at least one
        /// screen crossed the threshold. The lock on _sendObj keeps callers from building or
        /// sending reports at the same time.
        /// </summary>
        private void SendEMailErrInfo()
        {
            lock (_sendObj)
            {
                //实例化并初始化邮件发送对象
                EMailNotifyConfig tempConfig = LoadEMailSettingConfigFile(_saveFileName);
                bool flag;
                // The sender is rebuilt on every call, and the previous one is disposed, so a
                // changed email settings file is picked up each time.
                if (_emailSender == null)
                {
                    _emailSender = new EMailSendError(tempConfig, out flag);
                }
                else if (_emailSender != null)
                {
                    _emailSender.Dispose();
                    _emailSender = new EMailSendError(tempConfig, out flag);
                }

                string lineInfo = "Hello"; //您好：
                // The key string is also the lookup input. On a miss, the out parameter is
                // overwritten with a built-in literal.
                if (!CustomTransform.GetLanguageString(lineInfo, _hsLangTable, out lineInfo))
                {
                    lineInfo = "\u60a8\u597d\uff1a";
                }
                lineInfo = lineInfo + "\r\n";

                string customInfo = "";//标题
                if (!CustomTransform.GetLanguageString("PointDetectErrNotify", _hsLangTable, out customInfo))
                {
                    customInfo = "\u5b9a\u65f6\u70b9\u68c0\u90ae\u4ef6\u901a\u77e5";
                }
                // The title is prefixed with the configured EmailSendSource.
                customInfo = tempConfig.EmailSendSource + " " + customInfo; //灯检仪 定时点检邮件通知
                lineInfo = lineInfo + "\t" + customInfo + "!\r\n";

                string lineCustom = "";
                bool isSuceessedSendMail = false;
                for (int i = 0; i < _emailPointDetectInfoList.Count; i++)
                {
                    EmailPointDetectInfo tempEmailPointDetectInfo = _emailPointDetectInfoList[i];
                    // A screen is reported when, in count mode, AllErrPointCount is at least
                    // ErrPointCount, or when, in percentage mode, the per-mille value below is at
                    // least ErrorPointPersent. && binds tighter than ||, so each mode check goes
                    // with its own comparison.
                    if ((tempEmailPointDetectInfo.AllErrPointCount >= _timePointDetectInfo.ErrPointCount && _timePointDetectInfo.ErrPointPersentType == ErrPointSendMailType.Count) ||
                        (tempEmailPointDetectInfo.AllErrPointCount * 1000 / (tempEmailPointDetectInfo.AllPointCount * 3f)) >= _timePointDetectInfo.ErrorPointPersent && _timePointDetectInfo.ErrPointPersentType == ErrPointSendMailType.Percentage)
                    {
                        isSuceessedSendMail = true;
                        // ScreenName has the form "port-index" (as built in ReadNextReadChipType),
                        // so part 0 is the port and part 1 is the screen number.
                        string[] allKind = tempEmailPointDetectInfo.ScreenName.Split('-');
                        lineCustom = "ScreenName";
                        if (!CustomTransform.GetLanguageString(lineCustom, _hsLangTable, out lineCustom))
                        {
                            lineCustom = "\u5c4f";
                        }
                        lineInfo = lineInfo + "\t" + allKind[0] + "-" + lineCustom + allKind[1] + "\r\n";//"\r\n 显示屏 名:";
                        lineCustom = "AllErrPointCount";
                        if (!CustomTransform.GetLanguageString(lineCustom, _hsLangTable, out lineCustom))
                        {
                            lineCustom = "\u70b9\u68c0\u9519\u8bef\u603b\u70b9\u6570:";
                        }
                        lineInfo = string.Format("{0}\t\t{1}{2}\r\n", lineInfo, lineCustom, tempEmailPointDetectInfo.AllErrPointCount);//"点检错误总点数:";
                        lineCustom = "ErrPersent";
                        if (!CustomTransform.GetLanguageString(lineCustom, _hsLangTable, out lineCustom))
                        {
                            lineCustom = "\u70b9\u68c0\u9519\u8bef\u70b9\u6570\u4e07\u5206\u6bd4:";
                        }
                        // Errors times 1000, divided by three times AllPointCount, in float. 30
                        // errors on 1000 points give 30000 / 3000 = 10.00‰. A zero point count
                        // gives infinity, or NaN when there are no errors, instead of an
                        // exception.
                        float errAllColorPointPercent = (tempEmailPointDetectInfo.AllErrPointCount * 1000) / (tempEmailPointDetectInfo.AllPointCount * 3f);
                        lineInfo = lineInfo + "\t\t" + lineCustom + errAllColorPointPercent.ToString("0.00") + "‰\r\n";
                    }
                }
                lineCustom = "PleaseCheckScreen";//显示屏存在超标的坏点，请及时检修显示屏！
                if (!CustomTransform.GetLanguageString(lineCustom, _hsLangTable, out lineCustom))
                {
                    lineCustom = "\u663e\u793a\u5c4f\u5b58\u5728\u8d85\u6807\u7684\u574f\u70b9\uff0c\u8bf7\u53ca\u65f6\u68c0\u4fee\u663e\u793a\u5c4f\uff01";
                }
                lineInfo = lineInfo + "\t" + lineCustom;
                customInfo = "PointDetectErrNotify";
                if (!CustomTransform.GetLanguageString(customInfo, _hsLangTable, out customInfo))
                {
                    customInfo = "\u5b9a\u65f6\u70b9\u68c0\u90ae\u4ef6\u901a\u77e5";
                }
                // Passed as the displayName argument, so it ends up in NotifyContent.ScreenName.
                string emailToken = "——————";
                DateTime sendEmailTime = DateTime.Now;
                NotifyContent msgEmail = GetEmailNotifyContent(tempConfig, customInfo, lineInfo, emailToken, sendEmailTime);
                // The send log goes to one XML file per calendar day under EMAIL_NOTIFY_LOG_PATH,
                // named yyyy-MM-dd.xml.
                string saveLogFileName = sendEmailTime.Date.ToString("yyyy-MM-dd");
                saveLogFileName = ConstValue.EMAIL_NOTIFY_LOG_PATH + saveLogFileName + ".xml";

                // The report body is always built, but it is handed to the sender only when at
                // least one screen crossed the threshold.
                if (isSuceessedSendMail)
                {
                    _emailSender.SendErrorNotify(msgEmail, saveLogFileName);
                }
            }
        }

        /// <summary>
        /// Fills the work queue with clones of every display, grouped by port. Consuming the queue
        /// therefore never changes _allCommPortLedDisplayDic.
        /// </summary>
        private void GetAllCommPortLedDisplayDic()
        {
            // An empty or null source returns without clearing the queue. StartPointDetect has
            // already cleared it, so the chain then goes straight to the email step.
            if (_allCommPortLedDisplayDic == null || _allCommPortLedDisplayDic.Count <= 0)
            {
                return;
            }

            _allLedDisplayDic.Clear();
            foreach (string commPort in _allCommPortLedDisplayDic.Keys)
            {
                List<ILEDDisplayInfo> temp = new List<ILEDDisplayInfo>();
                for (int i = 0; i < _allCommPortLedDisplayDic[commPort].Count; i++)
                {
                    if (_allCommPortLedDisplayDic[commPort][i] is StandardLEDDisplayInfo)
                    {
                        StandardLEDDisplayInfo tempLED = _allCommPortLedDisplayDic[commPort][i] as StandardLEDDisplayInfo;
                        temp.Add((StandardLEDDisplayInfo)tempLED.Clone());
                    }
                    else if (_allCommPortLedDisplayDic[commPort][i] is ComplexLEDDisplayInfo)
                    {
                        ComplexLEDDisplayInfo tempLED = _allCommPortLedDisplayDic[commPort][i] as ComplexLEDDisplayInfo;
                        temp.Add((ComplexLEDDisplayInfo)tempLED.Clone());
                    }
                    else if (_allCommPortLedDisplayDic[commPort][i] is SimpleLEDDisplayInfo)
                    {
                        SimpleLEDDisplayInfo tempLED = _allCommPortLedDisplayDic[commPort][i] as SimpleLEDDisplayInfo;
                        temp.Add((SimpleLEDDisplayInfo)tempLED.Clone());
                    }
                }
                // A port is queued only if at least one of its displays is Standard, Complex or
                // Simple, so ReadNextReadChipType never finds an empty list.
                if (temp.Count > 0)
                {
                    _allLedDisplayDic.Add(commPort, temp);
                }
            }
        }

        private void GetPointDetectConfig()
        {
            // _screenIndex starts at 1, so it is shifted down by one to the zero-based index the
            // configuration key uses.
            string pointDetectKey = PointDetectConfig.GetKey(_portName, _screenIndex - 1, _curScreenChipType);
            //对检点检测配置进行有效性验证
            if (_programConfig.PointDetectConfigDict != null
                 && _programConfig.PointDetectConfigDict.ContainsKey(pointDetectKey))
            {
                // If the key is missing, _pointDetectConfig keeps whatever value it last held.
                _pointDetectConfig = _programConfig.PointDetectConfigDict[pointDetectKey];
            }
        }

        /// <summary>
        /// Runs hardware detection on the current screen. If the proxy is missing or not
        /// registered, or there is no config or display, this screen is skipped and the chain moves
        /// to the next one.
        /// </summary>
        private void PointCheckOneScreen()
        {
            if (_proxy == null || !_proxy.IsRegisted || _pointDetectConfig == null || _oneLedDisplayInfo == null)
            {
                ReadNextReadChipType();
                return;
            }
            // Proxy and port are set again before each screen, because they can change from one
            // run to the next and between ports.
            _detectPerformer.ServerProxy = _proxy;
            _detectPerformer.SelectedPortName = _portName;
            //开始点检
            _detectPerformer.DetectPoint(_oneLedDisplayInfo, GetDetectConfigParams(_oneLedDisplayInfo, _pointDetectConfig, _curScreenChipType));
        }

        /// <summary>
        /// Looks up the current chip's built-in properties. Unknown, unsupported, or chips without
        /// point detection are skipped. Supported chips get their config and are detected.
        /// </summary>
        private void CheckChipIsSuport()
        {
            ChipInfo tempChipInfo = null;
            bool flag = SyveTra.GigabitSystem.Common.ChipInherentProperty.IsSupport(_curScreenChipType);
            // The dictionary is read only for chips that IsSupport accepts and that are not
            // Unknown. Otherwise tempChipInfo stays null and the screen is skipped.
            if (_curScreenChipType != ChipType.Unknown && flag)
            {
                tempChipInfo = _chipInherentPropertyDict[_curScreenChipType];
            }
            if (tempChipInfo == null || !tempChipInfo.IsSupportPointDetect)
            {
                ReadNextReadChipType();
                return;
            }
            GetPointDetectConfig();
            PointCheckOneScreen();
        }

        /// <summary>
        /// Sends an asynchronous driver-type read to the display's first scan board. The reply
        /// arrives in ReadChipCompleteRequestDealing, which moves the chain on.
        /// </summary>
        private void ReadChipType(SyveTra.GigabitSystem.Common.ILEDDisplayInfo ledDisplayInfo, string selectedPortName)
        {
            // With no registered proxy, or a display without scan boards, no request is sent, so
            // no callback follows from this call.
            if (_proxy == null || !_proxy.IsRegisted)
            {
                return;
            }
            SyveTra.GigabitSystem.Common.ScanBoardRegionInfo scanBoardInfo;
            ledDisplayInfo.GetFirstScanBoardInList(out scanBoardInfo);
            if (scanBoardInfo == null)
            {
                return;
            }
            // The tag "ReadDriverType" tells the shared callback which reply format to parse.
            PackageRequestReadData request = TGProtocolParser.ReadDriverType(selectedPortName, scanBoardInfo.SenderIndex, scanBoardInfo.PortIndex, scanBoardInfo.ConnectIndex, SyveTra.GigabitSystem.Common.CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadDriverType", null, ReadChipCompleteRequestDealing);
            _proxy.SendRequestReadData(request);
        }

        /// <summary>
        /// Shared callback for both chip-type reads. Any failure moves to the next screen. A
        /// one-byte result that cannot be resolved leads to a two-byte read of the same board.
        /// </summary>
        private void ReadChipCompleteRequestDealing(object sender, CompletePackageRequestEventArgs e)
        {
            string tag = e.Request.Tag;
            //执行失败
            if (e.Request.AckCode != 0 ||
                e.Request.CommResult != CommResults.EXECUTED ||
                e.Request.PackResult != PackageResults.EXECUTED)
            {
                // Only the two chip-read tags go back to the queue. Other tags are ignored.
                if (tag == "ReadDriverType" || tag == "ReadDriverType2Byte")
                {
                     ReadNextReadChipType();
                }
                return;
            }
            //执行成功
            if (tag == "ReadDriverType")
            {
                int deviceType;
                TGProtocolParser.ParsDeviceType((PackageRequestReadData)e.Request, out deviceType);
                object message = ChipTypeHelper.Parse(deviceType.ToString());
                // Values that parse below ChipType.Unknown are accepted. Anything else leads to
                // the extended two-byte read.
                if ((ChipType)message < ChipType.Unknown)
                {
                    _curScreenChipType = (ChipType)message;
                    CheckChipIsSuport();
                }
                else
                {
                    // The follow-up read uses the sender, port and scan-board addresses of the
                    // failed request, so it asks the same board again.
                    PackageRequestReadData request = TGProtocolParser.ReadDriverType2Byte(_portName, e.Request.DesAddr, e.Request.PortAddr, e.Request.ScanBoardAddr, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, "ReadDriverType2Byte", null, ReadChipCompleteRequestDealing);
                    _proxy.SendRequestReadData(request);
                }
            }
            else if (tag == "ReadDriverType2Byte")
            {
                int deviceType2;
                TGProtocolParser.ParsDeviceType2Byte((PackageRequestReadData)e.Request, out deviceType2);
                // Two-byte values are offset by 255 before parsing. A raw value of 5 is looked up
                // as "260".
                _curScreenChipType = ChipTypeHelper.Parse((deviceType2 + 255).ToString());
                CheckChipIsSuport();
            }
        }

        /// <summary>
        /// Loads the email settings from the given file through the shared EmailNotifyConfigFile
        /// loader.
        /// </summary>
        private EMailNotifyConfig LoadEMailSettingConfigFile(string fileName)
        {
            return EmailNotifyConfigFile.LoadEMailSettingConfigFile(fileName);
        }

        /// <summary>
        /// Builds the NotifyContent record that is sent and logged. Each call gets a new GUID as
        /// its message ID.
        /// </summary>
        private NotifyContent GetEmailNotifyContent(EMailNotifyConfig config, string title, string msg, string displayName, DateTime time)
        {
            #region //请在NotifyContent类上填写该邮件信息
            NotifyContent emailNotify = new NotifyContent();
            Guid eid = Guid.NewGuid();
            //邮件内内容
            emailNotify.MsgContent = msg;
            //发送时间
            emailNotify.MsgDate = time.ToString();
            //获取GUID
            emailNotify.MsgID = eid.ToString();
            //邮件标题
            emailNotify.MsgTitle = title;
            //邮件状态
            emailNotify.NotifyState = NotifyState.Sended;

            //邮件接收者信息
            string tempReceiver = string.Empty;
            // Receivers are joined as "Name:Address" lines, each followed by CRLF. An empty
            // receiver list gives an empty string.
            for (int i = 0; i < config.ReceiveInfoList.Count; i++)
            {
                tempReceiver += config.ReceiveInfoList[i].Name + ":" + config.ReceiveInfoList[i].EmailAddr + "\r\n";
            }
            emailNotify.Receiver = tempReceiver;
            //显示屏名称
            emailNotify.ScreenName = displayName;
            #endregion
            return emailNotify;
        }
    }
}
