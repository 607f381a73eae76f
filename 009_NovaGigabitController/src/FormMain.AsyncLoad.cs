/*
 * Starts the main form's startup work on background tasks and handles a few UI and monitoring
 * events. One path starts the local server executable, attaches the monitor client, then creates,
 * initializes and registers the proxy. Others load scan board and chip properties, hardware info,
 * program config and language resources, delay and OE description lists, and hook up telemetry.
 * Tasks whose handles go into tasksFormLoad share loadExistError and exceptionWhenLoad for
 * failures. _programConfigAutoResetEvent is signaled when program config loading ends, and
 * EnsureScanBoardPropReady waits on _scanBoardPropLoadTask. An update check polls for result files
 * from an external updater, and key presses advance counters that reveal hidden menus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using SyveTra.GigabitSystem.UI;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.CloudServerManager;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.SystemConfig;
using Nova.Lct.Framework.Common;
using SyveTra.Message.Client;
using SyveTra.GigabitSystem.Log;
using System.Diagnostics;
using P_200_Type = System.UInt16; //3.1.17 add
using Nova.Lct.Framework.Global;
using MonitorClientManager = SyveTra.GigabitSystem.MonitorClientManager;
using CustomMessageBox = Nova.Windows.Forms.CustomMessageBox;
using MessageBoxIconType = Nova.Windows.Forms.MessageBoxIconType;
using Common.Log;
namespace Nova.GigabitController
{
	public partial class FormMain : Form, ILCTFunctionForm
    {
		#region 异步加载

		/// <summary>
		/// 异步加载事务-玛氏飞星
		/// </summary>
		private void FormMain_Load_AsyncBusiness_MarsStart()
        {
			// The whole server startup runs on a thread-pool task that is not stored in
			// tasksFormLoad. Any exception is caught below instead of reaching the caller.
			Task.Factory.StartNew(() =>
			{
				try
				{
					//开启玛氏服务器
					if (File.Exists(SERVER_PATH))
					{
						// Everything after this point depends on the server executable existing.
						// If it is missing, no monitor client, proxy or registration is set up,
						// and no error is recorded.
						Process.Start(SERVER_PATH);
						// Pauses before the monitoring and proxy setup below.
						CustomTransform.Delay(1500, 10);
						//监控相关
						//监控窗体应该只能打开一个，关闭的时候放最后
						Task.Factory.StartNew(() =>
						{
							// The startup path and both event handlers are set on the monitor
							// client instance before OpenMonitor is called, so the handlers are
							// attached when the monitor opens.
							MonitorClientManager.MonitorClient.Instance().ApplicationPath = Application.StartupPath;//20110623 add 监控功能需要

							MonitorClientManager.MonitorClient.Instance().ReRegisterMonitorEvent += new EventHandler(FormMain_ReRegisterMonitorEvent);//发送WM_COPYDATA消息给监控重新注册到主程序
							MonitorClientManager.MonitorClient.Instance().GetErrorMonitorDataEvent += new Action<string>(FormMain_GetErrorMonitorDataEvent);//发送WM_COPYDATA消息给主程序监控进程打印信息
							MonitorClientManager.MonitorClient.Instance().OpenMonitor(false);
						});
						//基于服务器架构开始版本
						createProxy(SystemType.GIGABIT_CTRLSEND);
						//通信中断定时器
						_reRegisterTimer = new System.Threading.Timer(new System.Threading.TimerCallback(TimerRegisterToServerCallBack), null, System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
						// The delegate looks up HardwareInfoList only when it is called, so it
						// uses whatever the hardware info task has loaded by then.
						DeviceStateQuerier.VerifyModelIDIsAsync = (modelid) => { return SyveTra.GigabitSystem.Common.HardwareInfo.HardwareInfoList.IsAsynchronous(modelid); };
						{
							// The proxy is initialized before registration. OnEquipmentChangeEvent
							// is raised with null arguments only when RegisterToServer returns
							// true.
							initalizeProxy(SystemType.GIGABIT_CTRLSEND);
							Application.DoEvents();
							if (RegisterToServer(SystemType.GIGABIT_CTRLSEND))
							{
								//获取到支持的最高的版本则认为连接成功
								OnEquipmentChangeEvent(null, null);
							}
						}
					}
				}
				catch (Exception err)
				{
					// This path sets loadExistError but leaves exceptionWhenLoad unchanged.
					loadExistError = true;
					SystemLogCtrl.Error("Error:" + err.ToString());
				}
			});
		}

        /// <summary>
		/// 异步加载事务-芯片
		/// </summary>
        private void FormMain_Load_AsyncBusiness_Chip()
        {                      
			//加载配置扫描类型的发送卡芯片属性文件，尽早开始         
            _scanBoardPropLoadTask = Task.Factory.StartNew(() =>
            {
                try
                {                    
                    // The result goes into _scanBoardProp. If loading throws, the field stays
                    // null, and EnsureScanBoardPropReady later loads it on the calling thread.
                    _scanBoardProp = LoadDefaultScanBoardProp();
                }
                catch (Exception err)
                {
					loadExistError = true;
					SystemLogCtrl.Error("接收卡默认参数加载失败：" + err);
                }
            });

			// 加载芯片个性属性文件
			tasksFormLoad[taskFormLoadIndex++] = Task.Factory.StartNew(() =>
				{
					// This task's handle is stored in tasksFormLoad, unlike the scan board task
					// above. taskFormLoadIndex is incremented on the calling thread when the task
					// is created, not inside the task.
					try
					{
						ChipInherentProperty chipInherentProperty = new ChipInherentProperty();
						_chipInherentPropertyDict = chipInherentProperty.ChipInherentPropertyDict;
						// CreateDirectory does nothing when the folder already exists.
						Directory.CreateDirectory(ConstValue.COMMONDATA_PATH);

						// A missing or unreadable chip version file is only logged at info level
						// and does not set loadExistError.
						if (!ChipVersionManagement.ReadChipLibVersionInfo(Application.StartupPath + "\\config\\ChipVersionConfig.xml"))
						{
							SystemLogCtrl.Info("芯片库版本配置文件加载失败！");
						}
					}
					catch (Exception err)
					{
						// Several tasks write exceptionWhenLoad, so it holds whichever failure was
						// recorded last.
						exceptionWhenLoad = err;
						loadExistError = true;
						SystemLogCtrl.Error("Error:" + err.ToString());
					}
				});

			//预热 SystemConfig 用到的 XmlSerializer（避免首次加载卡顿）
			_scanBoardPropLoadTask.ContinueWith(_ =>
			{
				try
				{
					// OnlyOnRanToCompletion does not skip this warmup when the scan board load
					// fails. That task catches its own exceptions, so it still ends in
					// RanToCompletion. A failed warmup is logged but does not set loadExistError.
					SystemParameterConfigXmlSerializer.Get();
					SystemLogCtrl.Info("[LocalRestorePerf] SystemConfig XmlSerializer warmup done");
				}
				catch (Exception err)
				{
					SystemLogCtrl.Error("[LocalRestorePerf] SystemConfig XmlSerializer warmup failed: " + err);
				}
			}, TaskContinuationOptions.OnlyOnRanToCompletion);
		}

        /// <summary>
        /// 加载默认接收卡属性
        /// </summary>
        private ScanBoardProperty LoadDefaultScanBoardProp()
        {
            // Starts from a fresh property object and fills it from the scanner page config file.
            ScanBoardProperty scanBoardProp = new ScanBoardProperty();
            // Falls back to InitScanBDProp in two cases: the file cannot be loaded, or it loads
            // with a driver chip type that ChipInherentProperty does not support. Because ||
            // short-circuits, the chip type is read only after a successful load.
            if ((!CustomTransform.LoadScanProFileBySuffix(ConstValue.SCANNER_PAGE_CONFIG_FILE, null, ref scanBoardProp)) ||
                !ChipInherentProperty.IsSupport(scanBoardProp.StandardLedModuleProp.DriverChipType))
            {
                //InitScanBDProp会拷贝一份默认的配置："Production\ConfigInfo\Translate\ScanPageInfo_Default.xml"到"Config\ScanBoardConfig"
                InitScanBDProp(scanBoardProp);
            }
            return scanBoardProp;
        }

        /// <summary>
        /// 设置界面打开的时候，确保接收卡属性加载完成。
        /// </summary>
        private void EnsureScanBoardPropReady()
        {
            // The task field is copied to a local once, so both the null check and the wait use
            // the same task.
            Task task = _scanBoardPropLoadTask;
            if (task != null && !task.IsCompleted)
            {
                try
                {
                    // The wait is bounded by SENDERVIRTUALINTERVAL, and a timeout just returns
                    // false. If the background load is still running after that, the null check
                    // below loads the properties again on this thread, and the background task may
                    // later assign its own result.
                    task.Wait(SENDERVIRTUALINTERVAL);
                }
                catch (Exception err)
                {
                    SystemLogCtrl.Error("接收卡默认参数加载失败：" + err);
                }
            }

            // Covers three cases: the background load failed, it timed out, or the task was never
            // started.
            if (_scanBoardProp == null)
            {
                _scanBoardProp = LoadDefaultScanBoardProp();
            }
        }

		/// <summary>
		/// 异步加载事务-公共
		/// </summary>
		private void FormMain_Load_AsyncBusiness_Common()
        {
			// The hardware info file is read here, and DeviceStateQuerier's asynchronous-model
			// check depends on it.
			tasksFormLoad[taskFormLoadIndex++] = Task.Factory.StartNew(() =>
				{
					try
					{
						//加载硬件配置文件
						if (
							!SyveTra.GigabitSystem.Common.HardwareInfo.HardwareInfoList.ReadFromFile(
								Application.StartupPath + "\\config\\HardwareInfo.xml"))
						{
							// Invoke runs the warning on the UI thread and blocks this task until
							// the message box is closed.
							this.Invoke(new Action(() =>
							{
								CustomMessageBox.ShowCustomMessageBox(this, "硬件配置文件加载失败", "",
																	  MessageBoxButtons.OK, MessageBoxIconType.Warning);
							}));
						}
					}
					catch (Exception err)
					{
						exceptionWhenLoad = err;
						loadExistError = true;
						SystemLogCtrl.Error("Error:" + err.ToString());
					}
				});

			//上报参数
			Task.Factory.StartNew(() =>
			{
				// Telemetry and event hookup run in a task that is not stored in tasksFormLoad.
				try
				{
					ShenceDataTransfer.TransferDataEvent += new ShenceDataTransfer.TransferDataHandler(HandleShenceData);      //注册神策埋点数据接收事件

                    // The monitor client's send-config events are routed to the handlers at the
                    // end of this file, which forward them to the async device proxy.
                    MonitorClientManager.MonitorClient.Instance().OnSendAcquisitionConfig += new EventHandler<MonitorClientManager.SendAcquisitionConfigEventArgs>(FormMain_OnSendAcquisitionConfig);
                    MonitorClientManager.MonitorClient.Instance().OnSendHWConfig += new EventHandler<MonitorClientManager.SendHWConfigEventArgs>(FormMain_OnSendHWConfig);
                    // The adjust-lines component can pause and resume sending of monitoring data
                    // through these two handlers.
                    _newAdjustLines.OnResumeMonitorDataSend += ResumeMonitorDataSend;
                    _newAdjustLines.OnStopMonitorDataSend += StopMonitorDataSend;

                    CloudBuryPointManager.ShenceDataConfig.Instance().GetOSVersion();//获取操作系统版本
					CloudBuryPointManager.ShenceDataConfig.Instance().SetLCTVersion("SyveTra " + getProduceVersion()); //获取软件版本好
					reportShenCeData("安装");

					//删除演示目录
					if (Directory.Exists(ConstValue.CONFIG_FOLDER + @"CommonData\Demonstrate"))
					{
						// Deletes the demo folder and everything under it.
						Directory.Delete(ConstValue.CONFIG_FOLDER + @"CommonData\Demonstrate", true);
					}
				}
				catch (Exception err)
				{
					loadExistError = true;
					SystemLogCtrl.Error("Error:" + err.ToString());
				}
			});

			tasksFormLoad[taskFormLoadIndex++] = Task.Factory.StartNew(() =>
				{
					try
					{
						// Sets a single 1×1 DVI port layout sized to the primary screen. For
						// example, a 1920×1080 screen gives GraphicsWidth 1920 and GraphicsHeight
						// 1080. The cast to UInt16 keeps only the low 16 bits of larger values.
						_graphicsDVIPortInfo.DviPortCols = 1;
						_graphicsDVIPortInfo.DviPortRows = 1;

						Size size = Screen.PrimaryScreen.Bounds.Size;
						_graphicsDVIPortInfo.GraphicsWidth = (UInt16)size.Width;
						_graphicsDVIPortInfo.GraphicsHeight = (UInt16)size.Height;

						//添加更多可选分辨率
						ProgramConfig tempProConfig = new ProgramConfig();
						// tempProConfig is used only as a reference for how many default
						// resolutions exist.
						tempProConfig.SetDefaultResolution();

						// There are three outcomes. A missing file or a failed load gives a fresh
						// config with default resolutions. A loaded config whose resolution list
						// count differs from the default, say 10 saved against 12 defaults, keeps
						// its other settings but gets its resolutions reset.
						if (!File.Exists(ConstValue.APPLICATION_CONFIG_FILE))
						{
							_programConfig = new ProgramConfig();
							_programConfig.SetDefaultResolution();
						}
						else
						{
							if (!ProgramConfig.LoadConfigFile(ConstValue.APPLICATION_CONFIG_FILE, out _programConfig))
							{
								_programConfig = new ProgramConfig();
								_programConfig.SetDefaultResolution();
							}
							else
							{
								//添加的选择屏分辨率个数不一致，重新设置默认分辨率
								if (_programConfig.DviResolutionInfoList.Count != tempProConfig.DviResolutionInfoList.Count)
								{
									_programConfig.SetDefaultResolution();
								}
							}
						}

						#region 语言包
						//优先使用界面选择的
						string langFlag = STR_LANG_ZHCN;
						// An empty LastLangExtern falls back to STR_LANG_ZHCN.
						if (_programConfig.LastLangExtern != "")
						{
							langFlag = _programConfig.LastLangExtern;
						}
                        // The language flag goes both to this form's field and to the shared
                        // ConstValue.LangType.
                        _curLangFlag = langFlag;
						SyveTra.GigabitSystem.Common.ConstValue.LangType = _curLangFlag;
						// With langFlag "en", the folder is APPLICATION_LANG_PATH + "en\" and the
						// file is STR_FORMMAIN + ".en.resources" inside it. The string table is
						// read from that file under the STR_FORMMAIN + "_String" name.
						string languageFilePath = APPLICATION_LANG_PATH + langFlag + "\\";
						_frmMainLangFile = languageFilePath + STR_FORMMAIN + "." + langFlag + ".resources";
						MultiLanguageUtils.ReadLanguageResource(_frmMainLangFile, STR_FORMMAIN + "_String",
																out _hsLangTable);
						SaveLanguageTag(langFlag);
						#endregion

						// Product info and SystemConfigHelper are initialized after the language
						// is known, in the same task.
						LoadProductInfo();

						SystemConfigHelper.Init();
					}
					catch (Exception err)
					{
						exceptionWhenLoad = err;
						loadExistError = true;
						SystemLogCtrl.Error("Error:" + err.ToString());
					}

					// The event is set after the catch, so waiters are released even when loading
					// failed. They should check loadExistError rather than assume _programConfig
					// is fully loaded.
					_programConfigAutoResetEvent.Set();
				});

			tasksFormLoad[taskFormLoadIndex++] = Task.Factory.StartNew(() =>
				{
					try
					{
						//如果延时文件加载失败，则要提示，不管此警告
						if (!DelayTimeOperation.ConfigOperation.ReadScanBordInfoFromFile(DelayTimeOperation.ConfigOperation.ProgramDataPath, out DelayTimeOperation.ConfigOperation._delayTimeList))
						{
							// A failed delay file read is only logged at info level and does not
							// count as a load error.
							SystemLogCtrl.Info("延时配置文件加载失败");
						}
					}
					catch (Exception err)
					{
						exceptionWhenLoad = err;
						loadExistError = true;
						SystemLogCtrl.Error("Error:" + err.ToString());
					}
				});

			tasksFormLoad[taskFormLoadIndex++] = Task.Factory.StartNew(() =>
				{
					try
					{
						List<OEDiscriptionItem> itemList;

						if (!OEDiscriptionFileCreator.LoadFromOEDiscriptionFile(ConstValue.NEW_OE_DISCRIPTION_FILENAME, out itemList))
						{
							//当没有OE参数配置文件时，填充一个实例空列表
							itemList = new List<OEDiscriptionItem>();
						}
						// When the OE description file cannot be loaded, OEDiscriptionItemList
						// becomes an empty list rather than null.
						OEDiscriptionItemList = itemList;
					}
					catch (Exception err)
					{
						exceptionWhenLoad = err;
						loadExistError = true;
						SystemLogCtrl.Error("Error:" + err.ToString());
					}
				});

			Task.Factory.StartNew(() =>
				{
					try
					{
						// User-defined initialization runs in a task that is not stored in
						// tasksFormLoad.
						UserDefinedInit();
					}
					catch (Exception err)
					{
						loadExistError = true;
						SystemLogCtrl.Error("Error:" + err.ToString());
					}
				});

			tasksFormLoad[taskFormLoadIndex++] = Task.Factory.StartNew(() =>
				{
					try
					{
						// File monitoring, port matching and the data engine service start
						// together in one tracked task. An exception in an earlier call skips the
						// later ones.
						StartCombineDisplayFileMonitor();
						StartSerilaPortMatch();//启动端口规划匹配工具 20170328

						#region LEDFAE软件相关配置
						DataEngine.StartService();

						#endregion
					}
					catch (Exception err)
					{
						exceptionWhenLoad = err;
						loadExistError = true;
						SystemLogCtrl.Error("Error:" + err.ToString());
					}
				});

			Task.Factory.StartNew(() =>
				{
					try
					{
						//用于上传屏配置**_*.bak文件
						Form_LEDScreenConfig.UploadBakFile("LCT启动", 20);
						// Runs in the same untracked task, after the backup upload.
						ClearLogTimer(5);
					}
					catch (Exception err)
					{
						loadExistError = true;
						SystemLogCtrl.Error("Error:" + err.ToString());
					}
				});
        }
		#endregion

		#region 自动升级
		/// <summary>
		/// Deletes both result files before the updater starts, so the polling loop below cannot
		/// pick up a result from an earlier run.
		/// </summary>
		private void FormMain_Load_AutoUpdate()
        {
            //净空检查文件
            String _checkUpdateInfo = ConstValue.CONFIG_FOLDER + "UpgradeInfo.txt";
            if (File.Exists(_checkUpdateInfo))
                File.Delete(_checkUpdateInfo);
            String _checkICUpdateInfo = ConstValue.CONFIG_FOLDER + "ICUpdateInfo.txt";
            if (File.Exists(_checkICUpdateInfo))
                File.Delete(_checkICUpdateInfo);
            //开始检查
            Task.Factory.StartNew(() =>
            {
                // The mode argument is 1 for inner test builds and 2 otherwise. The updater
                // receives "4 <product name> <product version> <mode>".
                int value = Global.IsInnerTest() ? 1 : 2;
                string path = Path.Combine(Application.StartupPath, @"AutoUpgrade\AutoUpgrade.exe");
                string programArg = string.Format("4 {0} {1} {2}", ConstValue._productName, ConstValue._productVersion, value);
                Global.StartProcess(path, programArg, false);
                //开启后台程序，如果升级程序出现问题至少有5分钟进行阻塞，超出限制则自动放弃
                Stopwatch watch = new Stopwatch();
                watch.Start();
                // Polls every 200 ms until either result file appears, for at most 5 minutes,
                // which is roughly 1500 checks.
                while (!File.Exists(_checkUpdateInfo) && !File.Exists(_checkICUpdateInfo))
                {
                    if (watch.Elapsed >= TimeSpan.FromMinutes(5))
                        break;
                    Thread.Sleep(200);
                }
                watch.Stop();
                //通知菜单栏
                if (File.Exists(_checkUpdateInfo))
                {
                    // When both files exist, UpgradeInfo.txt takes precedence. Only its first line
                    // is read, and any casing of "true" counts as an update. A null or other first
                    // line counts as no update.
                    using (StreamReader reader = new StreamReader(_checkUpdateInfo))
                    {
                        string info = null;
                        info = reader.ReadLine();
                        if (info != null && info.ToUpper() == "TRUE")
                            HasUpdateInfo(true);
                        else
                            HasUpdateInfo(false);
                    }
                }
                else if (File.Exists(_checkICUpdateInfo))
                {
                    using (StreamReader reader = new StreamReader(_checkICUpdateInfo))
                    {
                        string info = null;
                        info = reader.ReadLine();
                        if (info != null && info.ToUpper() == "TRUE")
                            HasUpdateInfo(true);
                        else
                            HasUpdateInfo(false);
                    }
                }
                else
                {
                    // A timeout without any result file is reported as no update.
                    HasUpdateInfo(false);
                }
            });
        }

        /// <summary>
        /// Called from the update-check task. It updates both the help menu item and the
        /// auto-update menu item with the same flag.
        /// </summary>
        private void HasUpdateInfo(bool hasUpdate)
        {
            DisplayIsUpdateInfo(toolStripMenuItem_help, hasUpdate);
            DisplayIsUpdateInfo(ToolStripMenuItem_AutoUpdate, hasUpdate);
        }
        #endregion
        /// <summary>
        /// 获取当前版本号
        /// </summary>
        /// <returns></returns>
        String getProduceVersion()
        {
            string curDictory = Application.StartupPath;
            string tempPath = curDictory + "\\Resource\\CopyRight.xml";
            if (File.Exists(tempPath))
            {
                DataSet ds = new DataSet();
                ds.ReadXml(tempPath);
                string wareTitle = (string)ds.Tables["CopyRightInfo"].Rows[0].ItemArray[1];
                #region lct log
                LogHelper.RecordInfo_JSON(wareTitle, "LCTVersion", Path.Combine(ConstValue.CONFIG_FOLDER, "LCTMain"), true);
                #endregion
                return wareTitle;
            }
            // When the file is missing the version is empty, so the reported version becomes
            // "SyveTra ".
            return "";
        }

        /// <summary>
        /// 杀死pacakgeName指定的进程
        /// </summary>
        /// <param name="programName">包名:"cmd"--->结束"cmd.exe"</param>
        private void KillProgramProc(String programName)
        {
            try
            {
                //遍历指定包名的进程
                foreach (Process process in Process.GetProcessesByName(programName))
                {
                    // Each matching process's handle is passed to TerminateProcess with exit code
                    // 0. An exception on any process ends the loop and is logged.
                    TerminateProcess(int.Parse(process.Handle.ToString()), 0);
                }
            }
            catch (Exception err)
            {
                SystemLogCtrl.Error("Error:" + err.ToString());
            }
        }

        /// <summary>
        /// 鼠标单击程序主窗体，始终都弹出在最前端
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void FormMain_Click(object sender,EventArgs e)
        {
            // Brings this form to the front of the z-order when it is clicked.
            this.BringToFront();
        }

        /// <summary>
        /// Each hidden feature tracks its own index into a key sequence. A matching key advances
        /// the index, and any other key resets it to 0 without checking that key against the first
        /// character again. For example, typing "aabc" against "abc" never completes. Only the
        /// self-test sequence ignores case.
        /// </summary>
        private void FormMain_KeyPress(object sender, KeyPressEventArgs e)
        {
			try
			{
				//------------------
				//可以根据输入的字母判断能够进入的菜单栏
				//------------------
				if (char.ToLowerInvariant(e.KeyChar) == char.ToLowerInvariant(_password[_currentIndex]))
				{
					_currentIndex++;
				}
				else
				{
					_currentIndex = 0;
				}
				// Completing the self-test sequence toggles the button, so entering it twice hides
				// it again.
				if (_currentIndex == _password.Length)
				{
					_currentIndex = 0;
					if (!_isCurShowSelfTest)
					{
						//自检配置界面
						toolStripButton_selfTest.Visible = true;
					}
					else
					{
						toolStripButton_selfTest.Visible = false;
					}
					_isCurShowSelfTest = !_isCurShowSelfTest;

				}
				//判断是否超级用户
				if (_userLoginInfo.UserLoginType == UserLoginType.superUser || _userLoginInfo.UserLoginType == UserLoginType.independentUser ||
					_userLoginInfo.UserLoginType == UserLoginType.softCoreUser)
				{
					//判断工厂菜单是否需要显示
					if (e.KeyChar == _passwordP[_currentIndexP])
					{
						// The three factory sequences advance independently. Completing any one of
						// them resets all three and calls LoadPrograms.
						_currentIndexP++;
					}
					else
					{
						_currentIndexP = 0;
					}

					if (e.KeyChar == _passwordP1[_currentIndexP1])
					{
						_currentIndexP1++;
					}
					else
					{
						_currentIndexP1 = 0;
					}

					if (e.KeyChar == _passwordP2[_currentIndexP2])
					{
						_currentIndexP2++;
					}
					else
					{
						_currentIndexP2 = 0;
					}
					if (_currentIndexP == _passwordP.Length || _currentIndexP1 == _passwordP1.Length ||
						_currentIndexP2 == _passwordP2.Length)
					{
						_currentIndexP = 0;
						_currentIndexP1 = 0;
						_currentIndexP2 = 0;

						LoadPrograms();
					}
					//虚拟序列号
					if (e.KeyChar == _passwordSID[_currentIndexProgram])
					{
						_currentIndexProgram++;
					}
					else
					{
						_currentIndexProgram = 0;
					}

					// The virtual serial number sequence opens the DIS program loader when
					// completed.
					if (_currentIndexProgram == _passwordSID.Length)
					{
						_currentIndexProgram = 0;
						OpenLoadDISProgram();
					}
				}
				//判断是菜单超级工程师菜单，还是调试人员菜单
				if (_userLoginInfo.UserLoginType == UserLoginType.superUser || _userLoginInfo.UserLoginType == UserLoginType.softCoreUser)
				{
					//是否显示写EDID界面
					if (e.KeyChar == _edidPW[_curEdidPWIndex])
					{
						_curEdidPWIndex++;
					}
					else
					{
						_curEdidPWIndex = 0;
					}

					if (_curEdidPWIndex == _edidPW.Length)
					{
						_curEdidPWIndex = 0;
						// Any EDID form that is still open is disposed, and a new one is created
						// and configured each time the sequence completes.
						if (_frmWriteEDID != null && !_frmWriteEDID.IsDisposed)
						{
							_frmWriteEDID.Dispose();
						}
						_frmWriteEDID = new Form_WriteEDID();
						_frmWriteEDID.LCTServerProxy = _proxy;
						//控件的属性
						_frmWriteEDID.StartPosition = FormStartPosition.CenterParent;
						Form_WriteEDID.DefaultEDIDFilePath = ConstFilePath.EDID_FILE_PATH;
						_frmWriteEDID.UpdateLanguage(_frmWriteEDIDLangFile, _protocalLangFile);
						_frmWriteEDID.UpdateFont(_softwareFont);
						_frmWriteEDID.IsDemoMode = _isNoHardware;
						_frmWriteEDID.UpdateSerialPortComBox();
						//显示编辑EDID界面
						_frmWriteEDID.ShowDialog(this);
					}
				}

				// This sequence only makes the threshold menu visible and never hides it.
				if (_userLoginInfo.UserLoginType == UserLoginType.superUser || _userLoginInfo.UserLoginType == UserLoginType.softCoreUser)
				{
					//显示阈值调整框
					if (e.KeyChar == _correcPW[_currentCorrect])
					{
						_currentCorrect++;
					}
					else
					{
						_currentCorrect = 0;
					}
					if (_currentCorrect == _correcPW.Length)
					{
						_currentCorrect = 0;
						ThresholdToolStripMenuItem.Visible = true;
					}
				}

				// The two ping config sequences are checked for every login type. They only make
				// their buttons visible.
				if (e.KeyChar == _pwdPingBossConfig[_curIndexPingConfig])
				{
					_curIndexPingConfig++;
				}
				else
				{
					_curIndexPingConfig = 0;
				}
				if (_curIndexPingConfig == _pwdPingBossConfig.Length)
				{
					_curIndexPingConfig = 0;
					toolStripButton_selfConfig.Visible = true;
				}

				if (e.KeyChar == _pwdPingBossConfigAll[_curIndexPingConfigAll])
				{
					_curIndexPingConfigAll++;
				}
				else
				{
					_curIndexPingConfigAll = 0;
				}
				if (_curIndexPingConfigAll == _pwdPingBossConfigAll.Length)
				{
					_curIndexPingConfigAll = 0;
					toolStripButton_SysCfg.Visible = true;
				}
			}
			catch (Exception err)
			{
				// An exception in any key handler step is logged, and the key press is otherwise
				// ignored.
				SystemLogCtrl.Error(err.ToString());
			}
		}
		#region 监控相关
		/// <summary>
		/// 处理发送后台监控数据
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormMain_OnSendHWConfig(object sender, MonitorClientManager.SendHWConfigEventArgs e)
        {
            // Only an async device proxy can receive the config, so other proxy types drop the
            // event silently.
            if (_proxy != null && _proxy is LCTServerMessageProxyAsyncDevice)
            {
                HWConfig config = new HWConfig();
                config.SN = e.ConfigInfo.SN;
                // MonitoringEnable takes precedence over SmartModuleEnable. When neither is set,
                // MonitoringType keeps its default value.
                if (e.ConfigInfo.MonitoringCardConfig.MonitoringEnable)
                {
                    config.MonitoringType = (byte)EnumMonitoringType.HW;
                }
                else if (e.ConfigInfo.MonitoringCardConfig.SmartModuleEnable)
                {
                    config.MonitoringType = (byte)EnumMonitoringType.Smart;
                }
                List<global::Monitoring.Common.ParameterMonitoringConfig> configList = e.ConfigInfo.MonitoringCardConfig.ParameterConfigTable;
                // When the parameter table is null or empty, ConfigTable is left unassigned.
                if (configList != null && configList.Count > 0)
                {
                    config.ConfigTable = new HWConfig.ParameterMonitoringConfig[configList.Count];
                    for (int i = 0; i < config.ConfigTable.Length; i++)
                    {
                        global::Monitoring.Common.ParameterMonitoringConfig tempConfig = e.ConfigInfo.MonitoringCardConfig.ParameterConfigTable[i];
                        HWConfig.ParameterMonitoringConfig pmc = new HWConfig.ParameterMonitoringConfig();
                        pmc.ConfigType = (byte)tempConfig.Type;
                        pmc.GeneralParam = tempConfig.GeneralExtendedConfig;
                        pmc.MonitoringEnable = tempConfig.MonitoringEnable;
                        pmc.ParamType = (byte)tempConfig.ConfigMode;
                        pmc.ExtendParam = tempConfig.ReservedConfig;
                        if (tempConfig.ExtendedConfig != null && tempConfig.ExtendedConfig.Count > 0)
                        {
                            pmc.AdvParam = new HWConfig.ParameterExtendedConfig[tempConfig.ExtendedConfig.Count];
                            for (int j = 0; j < pmc.AdvParam.Length; j++)
                            {
                                // Each extended entry is copied with its ParameterCount placed
                                // into ParamContent.
                                pmc.AdvParam[j] = new HWConfig.ParameterExtendedConfig() { ReceiveCardId = tempConfig.ExtendedConfig[j].ReceiveCardId, ParamContent = tempConfig.ExtendedConfig[j].ParameterCount };
                            }
                        }
                        // Entries keep the same index as in the source table.
                        config.ConfigTable[i] = pmc;
                    }
                }

                (_proxy as LCTServerMessageProxyAsyncDevice).SendAsynsHWConfig(e.ConfigInfo.SN, config, null);
            }
        }
        /// <summary>
        /// 处理发送后台监控数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormMain_OnSendAcquisitionConfig(object sender, MonitorClientManager.SendAcquisitionConfigEventArgs e)
        {
            // As with the hardware config, only an async device proxy receives the acquisition
            // settings.
            if (_proxy != null && _proxy is LCTServerMessageProxyAsyncDevice)
            {
                // Only period, auto-refresh and retry count are copied. The config is sent with an
                // empty SN.
                AcquisitionConfig config = new AcquisitionConfig()
                {
                    DataPeriod = e.ConfigInfo.DataPeriod,
                    IsAutoRefresh = e.ConfigInfo.IsAutoRefresh,
                    RetryCount = e.ConfigInfo.RetryCount
                };
                (_proxy as LCTServerMessageProxyAsyncDevice).SendAsyncAcquisitionConfig("", config, null);
            }
        }
		#endregion
	}
}
