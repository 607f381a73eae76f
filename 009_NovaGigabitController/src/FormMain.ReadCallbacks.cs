/*
 * Holds the main form's partial-class code that fills a scan board property object with fixed
 * defaults and builds the screen configuration and reload dialogs. It also contains the completion
 * callbacks that step through the sender ports in _sysCOMReadList one at a time. For each port,
 * the screen info read leads to the redundancy read, which then advances _curReadComIndex to the
 * next port; after the last port, the collected dictionaries are published. Sender modulation,
 * sender inherent and HDMI reads run their own chains with their own indices. Further members
 * handle exceptions with an error window, marshal UI updates onto the UI thread, and push hardware
 * and demo flags to the open child forms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Nova.Drawing;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.MonitorClientManager;
using SyveTra.GigabitSystem.UI;
using Nova.Lct.Framework.Common;
using SyveTra.GigabitSystem.CommonInfoAccessor;
using Nova.Lct.Framework.Global;
using SyveTra.GigabitSystem.Log;
using Nova.Diagnostics;
using System.Linq;
using Nova.GigabitController;
using Nova.Windows.Forms;
using SyveTra.GigabitSystem.UI.BitErrorRateDetection;

namespace Nova.GigabitController
{
    /// <summary>
    /// FormMain
    /// </summary>
    public partial class FormMain : Form, ILCTFunctionForm
    {
        /// <summary>
        /// Overwrites every listed scan board field with a fixed default set, so one object can be
        /// reset to a single known module layout. Array fields are filled in place up to their own
        /// lengths, except GroupSwapInfo, which gets a new array.
        /// </summary>
        private void InitScanBDProp(ScanBoardProperty scanBDProp)
        {
            scanBDProp.GammaValue = 0x1C;
            scanBDProp.Brightness = 120;
            scanBDProp.RedBright = 120;
            scanBDProp.GreenBright = 120;
            scanBDProp.BlueBright = 120;
            scanBDProp.VRedBright = 120;
            scanBDProp.StandardLedModuleProp.DataDirectType = DataDirectionType.DT_LeftToRight;
            scanBDProp.StandardLedModuleProp.ModulePixelCols = 32;
            scanBDProp.StandardLedModuleProp.ModulePixelRows = 16;
            scanBDProp.StandardLedModuleProp.DriverChipType = SyveTra.GigabitSystem.Common.ChipType.Chip_CommonBase;
            scanBDProp.StandardLedModuleProp.ScanType = ScanType.ST_1_8ScanWith32PixelWidth;
            scanBDProp.StandardLedModuleProp.OEPolarity = OEPolarityType.OE_Reverse;
            scanBDProp.StandardLedModuleProp.DecType = DecodeType.DT_Scan_4_4_2;
            scanBDProp.StandardLedModuleProp.DataGroup = 2;
            // Sets the data groups to identity order, so entry i holds i, across the whole
            // DataGroupSequence array.
            for (int i = 0; i < scanBDProp.StandardLedModuleProp.DataGroupSequence.Length; i++)
            {
                scanBDProp.StandardLedModuleProp.DataGroupSequence[i] = (byte)i;
            }
            scanBDProp.ModuleCols = 1;
            scanBDProp.ModuleRows = 1;
            // With ModuleCols and ModuleRows both at 1, the board size is one module, so Width and
            // Height become 32 and 16 from the values set above.
            scanBDProp.Width = scanBDProp.StandardLedModuleProp.ModulePixelCols;
            scanBDProp.Height = scanBDProp.StandardLedModuleProp.ModulePixelRows;
			scanBDProp.PhysicalDataGroupNum = 0x02;
			scanBDProp.ModCascadeType = ModuleCascadeDiretion.MCD_LeftToRight;
			scanBDProp.StandardLedModuleProp.TotalPointInTable = 128;	//扫描板的总点数（一个点数表）
			scanBDProp.PointNumberPerDriver = 0x80;	//每个驱动板锁存的点个数
			scanBDProp.IsIrRegular = false;
            //高级
			scanBDProp.LogicalDataGroupNum = 0x08;	//逻辑数据组数
			scanBDProp.DriverFucntion = 0x00;
            scanBDProp.GrayDepth = 12;
            scanBDProp.GrayMode = GrayModeType.GMT_Gamma;
            scanBDProp.GrayRealize = GrayRealizeType.GRT_PWM;
            scanBDProp.RefNumPerVs = 0x02;
            scanBDProp.IsLightFrom1stGray = false;
            scanBDProp.GhostRemoveType = GhostRemoveModeType.GRMT_GRMT0;
            scanBDProp.BlankUnitNumPerScan = 0x0f;
            scanBDProp.RowChangePoint = 3;
            scanBDProp.ABCDRollOver = false;
            scanBDProp.GclkNumPerScan = 0x1000;
            scanBDProp.LightTimeRatio = 100;
            scanBDProp.ShiftUnitNum = 0x80;
            scanBDProp.TotalUnitNum = 0x80;
            scanBDProp.LightTime = 5000;
            scanBDProp.DclkUnitCycle = 10;
            scanBDProp.DclkPhase = 6;
            scanBDProp.DclkHigh = 5;
            scanBDProp.CtrlEndPoint = 13;
            scanBDProp.DclkHighRatio = 50;
            scanBDProp.GCLKRate = 10;
            scanBDProp.GCLKPhase = 5;
            scanBDProp.GCLKDuty = 5;
            //子场数
            scanBDProp.SubFields = 4;
			//设置子场部分
			scanBDProp.SubFieldPart[0] = 5;
			scanBDProp.SubFieldPart[1] = 5;
			scanBDProp.SubFieldPart[2] = 5;
			scanBDProp.SubFieldPart[3] = 4;

			//扫描板每组数据锁存的行数
			for (int i = 0; i < scanBDProp.StandardLedModuleProp.RowsCtrlByDataGroup.Length; i++)
            {
                // Every data group gets 8 rows, for the full length of RowsCtrlByDataGroup.
                scanBDProp.StandardLedModuleProp.RowsCtrlByDataGroup[i] = 8;
            }
            //扫描板的数据循环点表
            string[] sArrPointData = ("0-0-1-0-2-0-3-0-4-0-5-0-6-0-7-0-8-0-9-0-10-0-11-0-12-0-13-0-14-0-15-0-16-0-17-0-18-0-19-0-20-0-21-0-22-0-23-0-24-0-25-0-26-0-27-0-28-0-29-0-30-0-31-0").Split('-');
            // Splitting on '-' gives 64 tokens, an ascending index followed by a 0 for each of 32
            // indices. The copy stops early if PointTableData is shorter, so a short table is
            // truncated and does not overflow.
            for (int i = 0; i < sArrPointData.Length; i++)
            {
                if (i >= scanBDProp.StandardLedModuleProp.PointTableData.Length)
                    break;
                scanBDProp.StandardLedModuleProp.PointTableData[i] = byte.Parse(sArrPointData[i]);
            }
            scanBDProp.TotalGclkUnitNumPerScan = 4096;
            scanBDProp.IsEnableCalibration = false;
            scanBDProp.CoefSourceType = CoefficientSourceType.CST_Configfile;
            scanBDProp.OfflineFrame = ShowTypeWhenPortDisconnected.STWPD_Blue;
            //扫描ABCD编码
            for (int i = 0; i < scanBDProp.StandardLedModuleProp.ScanABCDCode.Length; i++)
            {
                // Fills at most the first 8 ABCD entries with their own index; any later entries
                // keep their current values.
                if (i >= 8)
                    break;
                scanBDProp.StandardLedModuleProp.ScanABCDCode[i] = (byte)i;
            }
            // Each pass takes one 2-bit field of 0xE4, starting from the low bits. Entries 0 to 3
            // get 0, 1, 2 and 3, and any entry from 4 on gets 0, because the shift then clears the
            // byte.
            byte btTempRGBCode = 0xE4;
            for (int i = 0; i < scanBDProp.StandardLedModuleProp.RGBCode.Length; i++)
            {
                scanBDProp.StandardLedModuleProp.RGBCode[i] = (byte)(btTempRGBCode >> (2 * i) & 0x03);
            }
            //显示器矫正矩阵
            for (int i = 0; i < scanBDProp.ColorMatrix.Length; i++)
            {
                // Indices that are multiples of 5 get 2047 and all others get 0. For a 16-entry
                // array these are 0, 5, 10 and 15, which form the diagonal of a 4x4 row-major
                // matrix.
                if (i % 5 == 0)
                    scanBDProp.ColorMatrix[i] = 2047;
                else
                    scanBDProp.ColorMatrix[i] = 0;
            }
            //Smart设置

            scanBDProp.SmartSetMode = SmartSetMode.SSM_GammaCorrection;
            scanBDProp.X = 0;
            scanBDProp.Y = 0;
            scanBDProp.LowGrayCompensation = (int)(0);	//低灰补偿

            //低灰点查询
            scanBDProp.LowGrayQuery = LowGrayQueryMode.LGQM_WhiteLow;

            scanBDProp.AddrExtend = 5;//地址扩展
            scanBDProp.TwentyDataGroupEnable = false;
            scanBDProp.GroupSwapEnable = false;
            // Replaces GroupSwapInfo with a new array of MaxValue.MAX_SCANNER_DATAGROUP entries in
            // identity order, so the swap table no longer depends on the old array's length.
            scanBDProp.GroupSwapInfo = new byte[MaxValue.MAX_SCANNER_DATAGROUP];
            for (int i = 0; i < scanBDProp.GroupSwapInfo.Length; i++)
            {
                scanBDProp.GroupSwapInfo[i] = (byte)i;
            }
        }

        /// <summary>
        /// Create screen config
        /// </summary>
        private void CreateScreenConfigDialog(List<ILEDDisplayInfo> ledDisplayInfoList, string selectedPortName, List<SenderRedundancyInfo> senderReduList, bool isAsynchronous)
        {
            //给扫描板参数赋初值
            this.EnsureScanBoardPropReady();
            // The dialog takes _scanBoardProp, so EnsureScanBoardPropReady has to run first, or
            // the dialog would receive the object before it is prepared. The new instance replaces
            // _ledScreenConfig without disposing the previous one.
            _ledScreenConfig = new SyveTra.GigabitSystem.UI.Form_LEDScreenConfig(_proxy, _senderProp, _scanBoardProp, _moduleCabinetDB, _graphicsDVIPortInfo, ledDisplayInfoList, this._chipInherentPropertyDict, _hwCardType, selectedPortName, _programConfig, isAsynchronous, this.SenderMode_H);
            _ledScreenConfig.UpdateLanguage(_ledScreenConfigLangFile, _protocalLangFile);
			_ledScreenConfig.NcpLangFileName = _proHDLangFile;
			_ledScreenConfig.UpdateFont(_softwareFont);
            _ledScreenConfig.SenderReduInfoList = senderReduList;
            _ledScreenConfig.SenderModulationInfoList = _senderModulationInfoList;
            _ledScreenConfig.SaveDataToHW = _saveDataToHWInfo;
            _ledScreenConfig.IsDemoMode = _isNoHardware;
            // These handlers connect the dialog back to this form. The visibility change, database
            // change, screen info, modulation, redundancy and quick-config events are each routed
            // to a handler method of the form.
            _ledScreenConfig.VisibleChanged += new EventHandler(OnReShowMessageForm);
            _ledScreenConfig.DataBaseChangeEvent += new EventHandler(OnDataBaseChangeEvent);
			_ledScreenConfig.ScreenInfoChangedEvent += new ScreenInfoChangedEventHandler(OnScreenInfoChangedEvent);
            _ledScreenConfig.SenderModulationInfoChangedEvent += new SenderModulationInfoChangedEventHandler(OnSenderModulationInfoChangedEvent);
            _ledScreenConfig.ReduInformationChangeEvent += new EventHandler(OnReduInformationChangeEvent);
            _ledScreenConfig.ReturnToQuickConfigModeEvent += new ReturnToQuickConfigModeEventHandler(OnReturnToQuickConfigScreenMode);
            _ledScreenConfig.StartPosition = FormStartPosition.CenterParent;
            _ledScreenConfig.ShowInTaskbar = true;
        }

        /// <summary>
        /// Create screen reload dialog
        /// </summary>
        private void CreatePingBossDialog(FrmSysConfigMode frmConfig, bool isAsynchronous)
        {
            // Before a new reload dialog is built, an existing one is disposed and closed, so at
            // most one instance stays referenced in _ledScreenReload.
            if (_ledScreenReload != null)
            {
                _ledScreenReload.Dispose();
                _ledScreenReload.Close();
            }

            // Except for the cabinet database, language, font, modulation list and hardware flags,
            // all inputs come from the FrmSysConfigMode passed in.
            _ledScreenReload = new FrmLEDScreenReload(frmConfig.ServerProxy, frmConfig.SenderProp, frmConfig.ScanBoardProp, _moduleCabinetDB, frmConfig.GraphicsDVIInfo, frmConfig.LEDDisplayInfo, frmConfig.ChipBuildInAttributeDict, frmConfig.HWCardType, frmConfig.SelectedPortName, frmConfig.VersionConfigInfo, frmConfig.DirScannerPropertyGroupInfo, frmConfig.ExistSenderCfgFile, frmConfig.ExistScanCfgFile, frmConfig.ExistScreenCfgFile);
            _ledScreenReload.UpdateLanguage(_pingBossReloadLangFile, _protocalLangFile);
            _ledScreenReload.UpdateFont(_softwareFont);
            _ledScreenReload.SenderReduInfoList = frmConfig.SenderReduInfoList;
            _ledScreenReload.SenderModulationInfoList = _senderModulationInfoList;
            _ledScreenReload.SaveDataToHW = _saveDataToHWInfo;
            _ledScreenReload.IsDemoMode = _isNoHardware;
            _ledScreenReload.StartPosition = FormStartPosition.CenterParent;
            _ledScreenReload.ShowInTaskbar = true;
            // Removing the handler before adding it keeps a single Activated subscription on this
            // instance, even if this code runs again for it.
            _ledScreenReload.Activated -= OnTaskbarChildFormActivated;
            _ledScreenReload.Activated += OnTaskbarChildFormActivated;
            _ledScreenReload.IsFromWeb = frmConfig.IsFromWeb;
            _ledScreenReload.NodeStr = frmConfig.NodeStr;
            _ledScreenReload.FilePath = frmConfig.FilePath;
            // When the dialog calls WhenCloseCall, OnEquipmentChangeEvent runs.
            _ledScreenReload.WhenCloseCall += new EventHandler(OnEquipmentChangeEvent);
        }

        private void OnReadScreenInfoCompelete(object sender, SyveTra.GigabitSystem.CommonInfoAccessor.CommonInfoCompeleteArgs args)
        {
            // Completion may be raised off the UI thread. Invoke runs this same method again on
            // the UI thread and waits for it, so the shared dictionaries and indices are only
            // touched there.
            if (this.InvokeRequired)
            {
                ReadSoftwareInfoCompeleteDele dele = OnReadScreenInfoCompelete;
                this.Invoke(dele, sender, args);
            }
            else
            {
                #region 读取屏体信息
                // The defaults come from the port at _curReadComIndex. On success they are
                // replaced by the accessor's own port and card type when the sender is a
                // ScreenInfoAccessor.
                string tempComName = _sysCOMReadList[_curReadComIndex].PortName;
                NSCardType hwType = _sysCOMReadList[_curReadComIndex].HWCardType;
                SystemLogCtrl.Info("读取屏体信息完成");
                // A failed read, or a result of the wrong type, is only logged. Nothing is stored
                // for the port, but the chain still continues below.
                if (args.Result != CommonInfoCompeleteResult.SUCCESS || !(args.SoftwareSpaceObj is ScreenDviInfoObj))
                {
                    string valStr = string.Empty;
                    if (!SyveTra.GigabitSystem.Common.CustomTransform.GetLanguageString("ReadScreenInfoFault", _hsLangTable, out valStr))
                    {
                        valStr = "读取屏体信息失败！";
                    }
                    SystemLogCtrl.Info(valStr + ":" + args.Result.ToString());
                }
                else
                {
                    _lastDeviceSN = _curDeviceSN;
                    List<ILEDDisplayInfo> infoList = (args.SoftwareSpaceObj as ScreenDviInfoObj).DisplayInfoList;
                    if (sender is ScreenInfoAccessor)
                    {
                        ScreenInfoAccessor scrrenAcc = sender as ScreenInfoAccessor;
                        tempComName = scrrenAcc.SelectedPortName;
                        hwType = scrrenAcc.HWCardType;
                    }
                    // Adds or overwrites, so a second read of the same port keeps only the latest
                    // display list.
                    if (_tempCommPortLedDisplayDict.ContainsKey(tempComName))
                    {
                        _tempCommPortLedDisplayDict[tempComName] = infoList;
                    }
                    else
                    {
                        _tempCommPortLedDisplayDict.Add(tempComName, infoList);
                    }
                }
                // Runs whether or not the read succeeded, so every port moves on to its redundancy
                // read. The sequence therefore advances through OnReadReduInfoComplete instead of
                // stopping on an error.
                this.ReadOneCommPortRedundancyInfo(tempComName, hwType);
                #endregion
            }
        }

        private void OnReadReduInfoComplete(object sender, SyveTra.GigabitSystem.CommonInfoAccessor.CommonInfoCompeleteArgs args)
        {
            if (this.InvokeRequired)
            {
                ReadSoftwareInfoCompeleteDele dele = OnReadReduInfoComplete;
                this.Invoke(dele, sender, args);
            }
            else
            {

                #region 读取冗余信息
                // Only a successful result of the right type is stored. A failed port gets no
                // redundancy entry, but the port sequence below still advances.
                if (args.Result == CommonInfoCompeleteResult.SUCCESS && args.SoftwareSpaceObj is RedundancyInfoObject)
                {
                    string tempComName = _sysCOMReadList[_curReadComIndex].PortName;
                    NSCardType hwType = _sysCOMReadList[_curReadComIndex].HWCardType;
                    if (sender is RedundancyInfoAccessor)
                    {
                        RedundancyInfoAccessor reduAcc = sender as RedundancyInfoAccessor;
                        tempComName = reduAcc.SelectedPortName;
                        hwType = reduAcc.HWCardType;
                    }
                    // SenderReduInfoList is overwritten for each port that succeeds, so between
                    // ports it holds the last successful port's list. It may be reassigned after
                    // the final port.
                    SenderReduInfoList = (args.SoftwareSpaceObj as RedundancyInfoObject).SenderReduInfoList;
                    if (_tempRedundancyDict.ContainsKey(tempComName))
                    {
                        _tempRedundancyDict[tempComName] = (args.SoftwareSpaceObj as RedundancyInfoObject).SenderReduInfoList;
                    }
                    else
                    {
                        _tempRedundancyDict.Add(tempComName, (args.SoftwareSpaceObj as RedundancyInfoObject).SenderReduInfoList);
                    }
                }

                // While ports remain, the index moves on and the next port's screen info read
                // starts. The next OnReadScreenInfoCompelete then leads back here.
                if (_sysCOMReadList.Count - 1 > _curReadComIndex)
                {
                    _curReadComIndex++;
                    string comName = _sysCOMReadList[_curReadComIndex].PortName;
                    NSCardType cardType = _sysCOMReadList[_curReadComIndex].HWCardType;
                    this.ReadOneCommPortScreenInfo(comName, cardType);
                }
                else
                {
                    // After the last port, the saved super-display entries and the per-port
                    // display lists are combined into the physical display list.
                    List<SupperDisplayInfo> superDisplayInfoList;
                    SupperDisplayConfigFile.LoadAllSupperDisplayInfo(SyveTra.GigabitSystem.Common.ConfigFile.SUPPERDISPLAY_CONFIGSNFILE, out superDisplayInfoList);
                    List<PhysicalDisplayInfo> phyDisplayInfo = ConstructPhysicalDisplaynInfo.ConstructPhysicalDisplay(_tempCommPortLedDisplayDict, superDisplayInfoList, _commPortSNDic);
                    #region 处理显示信息
                    PhyDisplayInfoList = phyDisplayInfo;
                    if (_tempCommPortLedDisplayDict.Count > 0)
                    {
                        bool existSelectPort = false;
                        string firstPort = string.Empty;
                        // Records the first key in dictionary enumeration order. It also checks
                        // whether the port already selected in the config dialog was read; if so,
                        // that port's redundancy list, or an empty list, becomes current.
                        foreach (string item in _tempCommPortLedDisplayDict.Keys)
                        {
                            if (string.IsNullOrEmpty(firstPort))
                            {
                                firstPort = item;
                            }
                            if (_ledScreenConfig != null && !_ledScreenConfig.IsDisposed && item == _ledScreenConfig.SelectedPortName)
                            {
                                existSelectPort = true;
                                if (_tempRedundancyDict != null && _tempRedundancyDict.ContainsKey(item))
                                {
                                    SenderReduInfoList = _tempRedundancyDict[item];
                                }
                                else
                                {
                                    SenderReduInfoList = new List<SenderRedundancyInfo>();
                                }
                            }
                        }
                        // If the dialog's port was not among the read ports, the first read port
                        // becomes the selection, but only if it is still in the equipment table.
                        // Its redundancy list, or an empty one, and its display list then become
                        // current.
                        if (!existSelectPort && _proxy.EquipmentTable.ContainsKey(firstPort))
                        {
                            SelectedPortName = firstPort;
                            // The card type of the selected port, from its model id, as ChangeDeviceList sets it.
                            HWCardType = CustomTransform.ModelIdToNSCarType((int)_proxy.EquipmentTable[firstPort].ModuleID);
                            if (_tempRedundancyDict != null && _tempRedundancyDict.ContainsKey(firstPort))
                            {
                                SenderReduInfoList = _tempRedundancyDict[firstPort];
                            }
                            else
                            {
                                SenderReduInfoList = new List<SenderRedundancyInfo>();
                            }
                            LEDDisplayInfoList = _tempCommPortLedDisplayDict[firstPort];
                        }
                    }
                    #endregion
					// The temporary dictionaries are published by reference, so later changes to
					// them are also seen through these properties.
					AllCommPortLedDisplayDic = _tempCommPortLedDisplayDict;
                    SenderReduInfoDic = _tempRedundancyDict;
                }
                #endregion
            }
        }

        private void OnReadSenderModulationInfoComplete(Object sender, SyveTra.GigabitSystem.CommonInfoAccessor.CommonInfoCompeleteArgs args)
        {
            if (this.InvokeRequired)
            {
                ReadSoftwareInfoCompeleteDele dele = OnReadSenderModulationInfoComplete;
                this.Invoke(dele, sender, args);
            }
            else
            {
                // Results are stored under the port at _curReadModulationIndex, a separate index
                // from the screen and redundancy chain. This chain can therefore run independently
                // of that one.
                if (args.Result == CommonInfoCompeleteResult.SUCCESS && args.SoftwareSpaceObj is SenderModulationInfoObject)
                {
                    SenderModulationInfoList = (args.SoftwareSpaceObj as SenderModulationInfoObject).SenderModulationInfoList;
                    if (_tempSenderModulationDict.ContainsKey(_sysCOMReadList[_curReadModulationIndex].PortName))
                    {
                        _tempSenderModulationDict[_sysCOMReadList[_curReadModulationIndex].PortName] = (args.SoftwareSpaceObj as SenderModulationInfoObject).SenderModulationInfoList;
                    }
                    else
                    {
                        _tempSenderModulationDict.Add(_sysCOMReadList[_curReadModulationIndex].PortName, (args.SoftwareSpaceObj as SenderModulationInfoObject).SenderModulationInfoList);
                    }
                }
                // Moves on to the next port while any remain. After the last port, the dictionary
                // is published and the index is reset to 0, so a later pass starts from the first
                // port.
                if (_sysCOMReadList.Count - 1 > _curReadModulationIndex)
                {
                    _curReadModulationIndex++;
                    string comName = _sysCOMReadList[_curReadModulationIndex].PortName;
                    NSCardType cardType = _sysCOMReadList[_curReadModulationIndex].HWCardType;
                    this.ReadOneCommPortSenderModulation(comName, cardType);
                }
                else
                {
                    SenderModulationInfoDic = _tempSenderModulationDict;
                    _curReadModulationIndex = 0;

                    NotifySenderModulationInfo();
                }
            }
        }

        /// <summary>
        /// Finds the first port whose modulation list is not empty and stops there. The message is
        /// shown only if that port is not yet in _notifyList, so each such port triggers it at most
        /// once.
        /// </summary>
        private void NotifySenderModulationInfo()
        {
            bool needNotify = false;
            if (SenderModulationInfoDic != null && SenderModulationInfoDic.Count > 0)
            {
                foreach (KeyValuePair<string, List<SenderModulationInfo>> item in SenderModulationInfoDic)
                {
                    if (item.Value.Count > 0)
                    {
                        if (!_notifyList.Contains(item.Key))
                        {
                            needNotify = true;
                            _notifyList.Add(item.Key);
                        }
                        break;
                    }
                }
            }
            if (needNotify)
            {
                string msg = string.Empty;
                if (!SyveTra.GigabitSystem.Common.CustomTransform.GetLanguageString("CanHasSenderModulatio", _hsLangTable, out msg))
                {
                    msg = "本版本软件不支持分线器功能，如果要使用该功能，请使用以前版本!";
                }
                // The message box is shown on the UI thread, switching there through Invoke if
                // called from another thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(() => CustomMessageBox.ShowCustomMessageBox(this, msg)));
                }
                else
                {
                    CustomMessageBox.ShowCustomMessageBox(this, msg);
                }
            }
        }

        private void OnCompleteReadSenderInherent(SenderInherentCallBackInfo info, object userToken)
        {
            // userToken must be the port name string, and that port must already be a key in
            // _sysCOMSenderDict, or the cast or the indexer throws.
            string portName = (string)userToken;
            if (info.ReadRes == ReadConfigRes.Success)
            {
                SenderProperty senderProperty = _sysCOMSenderDict[portName];
                senderProperty.CompanyID = info.CompanyID;
                senderProperty.ModalID = info.ModelID;
            }
            // Always continues with the same port's HDMI read, even if this read failed, keeping
            // the per-port chain going.
            this.ReadOneCommPortHDMIInfo(portName);
        }

        private void OnCompleteReadHDMISetting(HDMIConfigCallBackInfo info, object userToken)
        {
            if (info.ReadRes == ReadConfigRes.Success)
            {
                string portName = (string)userToken;
                SenderProperty senderProperty = _sysCOMSenderDict[portName];
                senderProperty.AudioControl = info.AudioControl;
                senderProperty.DviSelect = info.DviSelected;
                senderProperty.HDEnable = info.HDEnableType;
            }
            // The index advances whether or not this read succeeded. The next port's inherent read
            // starts until _sysCOMNameList is exhausted, and then the chain simply stops.
            _curReadSenderIndex++;
            if (_curReadSenderIndex < _sysCOMNameList.Count)
            {
                this.ReadOneCommPortSenderInherent(_sysCOMNameList[_curReadSenderIndex]);
            }
        }
        private bool GetIsAlert(Exception ex)
        {
            // Returns false, meaning no alert, only when the exception's whole stack trace text
            // equals one of the comma-separated entries in the NeedShowContinueRunExMessage
            // setting.
            return !Nova.Lct.Framework.Common.Config.Config.GetSetting("NeedShowContinueRunExMessage").Split(',').Contains(ex.StackTrace);
        }
        /// <summary>
        /// 全局异常出错界处理，弹出异常用户消息窗体
        /// </summary>
        private void OnExceptionProcess(object sender, Exception ex, string exText)
        {
            // Monitoring resumes before the error window opens. The window is always shown with
            // alerting on and owned by this form.
            OnClosedUIResumeMonitor(string.Empty, null);
            if (ex != null)
            {
                SystemLogCtrl.Error("Error:" + ex.ToString());
            }
            Form_ErrorNotice frm = InitErrorWindow(exText, true);
            // Resets _stripBtLockState to 0 atomically before the modal dialog blocks, so the flag
            // is released even if the process is then killed.
            Interlocked.Exchange(ref _stripBtLockState, 0);
            // Abort leads to sending the exit command, clearing resources and ending the process.
            // Any other result returns and the program keeps running.
            if (frm.ShowDialog(this) == DialogResult.Abort)
            {
                MonitorClient.Instance().SendCommand((int)ClientCmd.ClientExit, SystemType.Publishing.ToString());
                FinallyClearResource();
                Process.GetCurrentProcess().Kill();
            }
        }

        /// <summary>
        /// Unlike the UI variant, this sends the client exit command before asking the user
        /// anything. It also takes the alert flag from GetIsAlert and shows the window with no
        /// owner.
        /// </summary>
        private void OnExceptionProcessNonUI(object sender, Exception ex, string exText)
        {
            OnClosedUIResumeMonitor(string.Empty, null);
            MonitorClient.Instance().SendCommand((int)ClientCmd.ClientExit, SystemType.Publishing.ToString());
            SystemLogCtrl.Error("Error:" + ex.ToString());
            bool isAlert = GetIsAlert(ex);
            Form_ErrorNotice frm = InitErrorWindow(exText, isAlert);
            frm.ShowDialog();
        }
        /// <summary>
        /// Builds the error window with its message, software name, recipients, language resources
        /// and the executing assembly's version. The caller decides how to show it.
        /// </summary>
        private Form_ErrorNotice InitErrorWindow(string ExceptionMsg, bool isAlert)
        {
            Form_ErrorNotice frm = new Form_ErrorNotice();

            frm.bAlert = isAlert;

            frm.ExceptionMsg = ExceptionMsg;
            frm.SoftwareName = Text;
            frm.RecipientEmailList.Add("support@vendor.example");
            // A failure while adding the developer recipient is only logged, so the window is
            // still returned and shown.
            try
            {
                frm.RecipientEmailListDeveloper.Add("support@vendor.example");
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("Error:" + ex.ToString());
            }

            frm.LoadLanguageResource(_errorFrmHashTable);
            frm.SoftVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            return frm;
        }

        private void ChangeProcessStatus(string strMsg)
        {
            // Status text is written on the UI thread, switching there through Invoke if called
            // from another thread.
            if (this.InvokeRequired)
            {
                ChangeProcessStatusDele dele = ChangeProcessStatus;
                this.Invoke(dele, strMsg);
            }
            else
            {
                toolStripStatusLabel_ServerStatus.Text = strMsg;
            }
        }

        /// <summary>
        /// Turns the main toolbar buttons and the control menu on or off together. It does not
        /// marshal, so it must be called on the UI thread.
        /// </summary>
        private void EnabledControl(bool enable)
        {
            toolStripButton_Brightness.Enabled = enable;
            toolStripButton_LED.Enabled = enable;
            toolStripButton_dataBaseManager.Enabled = enable;
            toolStripButton_correction.Enabled = enable;
            toolStripButton_screenCotrol.Enabled = enable;
            toolStripMenuItem_control.Enabled = enable;
            toolStripButton_globalControl.Enabled = enable;
            toolStripButton_ProgramUpgrade.Enabled = enable;
        }

        /// <summary>
        /// Runs on the UI thread, re-invoking itself otherwise. The demo flag and global marker are
        /// cleared first and set again only for the Demonstrate system type, in which case that
        /// title overwrites the no-hardware title.
        /// </summary>
        private void ChangeSoftwareMode(bool isNoHardware)
        {
            if (!this.InvokeRequired)
            {
                this._isDemoMode = false;
                Nova.Lct.Framework.Global.Global.ImagequityIsDemo = " ";
                _isNoHardware = isNoHardware;
                if (isNoHardware)
                {
                    string noHardwareText = "";
                    if (!SyveTra.GigabitSystem.Common.CustomTransform.GetLanguageString("NoHardware", _hsLangTable, out noHardwareText))
                    {
                        noHardwareText = "未检测到发送卡";
                    }

                    Text = _windowsName + "(" + noHardwareText + ")";
                }
                else
                {
                    Text = _windowsName;
                }
                if (_curSystemType == SystemType.Demonstrate)
                {
                    string demoModeText = "";
                    if (!SyveTra.GigabitSystem.Common.CustomTransform.GetLanguageString("DisplayDemoMode", _hsLangTable, out demoModeText))
                    {
                        demoModeText = "演示模式";
                    }

                    Text = _windowsName + "--" + demoModeText;
                    _isDemoMode = true;
                    Nova.Lct.Framework.Global.Global.ImagequityIsDemo = "Demo";
                }

                global::LCT.Global.Global.CommonGlobal.IsTest = _isDemoMode;
                if (_ledScreenConfig != null)
                {
                    // When ports exist but none is selected, the first equipment key becomes the
                    // selected port before the dialog's flags are updated.
                    if (_proxy.EquipmentTable.Count > 0 && SelectedPortName == "")
                    {
						SelectedPortName = _proxy.EquipmentTable.Keys.FirstOrDefault();
					}
                    _ledScreenConfig.IsDemoMode = this._isNoHardware;
                    _ledScreenConfig.IsTestMode = _isDemoMode;
                }
                // Each open child form receives the flags as shown. Some get the no-hardware flag
                // as IsDemoMode, while the hardware info, point detection and display adjustment
                // forms get _isDemoMode.
                if (_frmGlobalSetting != null)
                {
                    _frmGlobalSetting.IsDemoMode = isNoHardware;
                }
                if (_correctionFrm != null)
                {
                    _correctionFrm.IsDemoMode = isNoHardware;
                }
                if (_frmHwInfo != null)
                {
                    _frmHwInfo.IsDemoMode = _isDemoMode;
                    _frmHwInfo.IsNoHardware = isNoHardware;
                }
                if (_frmPointDetect != null)
                {
                    _frmPointDetect.IsDemoMode = _isDemoMode;
                    _frmPointDetect.IsNoHardWare = isNoHardware;
                }
                if (_frmStroeSetting != null)
                {
                    _frmStroeSetting.IsDemoMode = isNoHardware;
                }
                if (_frmProfessor != null)
                {
                    _frmProfessor.IsDemoMode = isNoHardware;
                }

                if (_frmSender660Setting != null)
                {
                    _frmSender660Setting.IsDemoMode = isNoHardware;
                }

                if (_displayAdjustment != null)
                {
                    _displayAdjustment.IsDemoMode = _isDemoMode;
                }
            }
            else
            {
                ChangeSoftwareModeDele dele = ChangeSoftwareMode;
                this.Invoke(dele, isNoHardware);
            }

        }
    }
}
