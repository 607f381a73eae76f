/*
 * A dialog that sets how the screen configuration for a controller port is obtained, and sends a
 * local .scfg file to the hardware. Setting AllCommPortLedDisplayDic fills the port list. Choosing
 * a port loads that port's cached display, redundancy and modulation lists and sets the global
 * login flags. Manual setup, module-cabinet mode and restored .zip backups only close the dialog
 * with a DialogResult, leaving parsed data in properties for the caller. A .scfg send is a
 * callback chain: an optional frame-rate write, scan-board parameters, UUID alignment and the
 * screen send on a worker thread, then sync-video data and a three-step flash save. Every end of
 * that chain closes the progress form and the dialog with OK and leaves the outcome in
 * SendSysCfgRes.
 */
using SyveTra.GigabitSystem.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using LCT.Utils.Helpers;
using SyveTra.GigabitSystem.UI;
using HardwareFunctionManager.Mode;
using SyveTra.Message.Client;
using Nova.Message.Common;
using Nova.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.MonitorClientManager;
using SyveTra.GigabitSystem.ChipMaker;
using SyveTra.GigabitSystem.CommonInfoAccessor;
using SyveTra.GigabitSystem.HWConfigAccessor;
using SyveTra.GigabitSystem.Log;
using Nova.Lct.Framework.Common.Config;
using SyveTra.GigabitSystem.SystemConfig;
using SyveTra.GigabitSystem.ChipDataClass;
using System.Collections;
using BaseDataManager.DataManager;
using LCT.DataManager;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.Lct.Framework.Common;
using SyveTra.GigabitSystem.CloudServerManager;
using System.Threading.Tasks;
using System.Net;
using System.Web;
using System.Web.Script.Serialization;

namespace Nova.GigabitController
{
    /// <summary>
    /// 系统配置配置方式选择窗口
    /// </summary>
    public class FrmSysConfigMode : Form, ILCTFunctionForm
    {
        #region 字段

        /// <summary>
        /// Proxy for every hardware request and source of EquipmentTable. It must be assigned
        /// through ServerProxy before AllCommPortLedDisplayDic, because that setter builds the port
        /// list from it and skips the list entirely while it is null.
        /// </summary>
        private ILCTServerBaseProxy _serverProxy;
        /// <summary>
        /// Display list for the selected port. A port change replaces it, a .scfg or a backup's
        /// screen.scr fills it, and AlignLocalScfgRestoreUUID rewrites its UUIDs before the screen
        /// send.
        /// </summary>
        private List<ILEDDisplayInfo> _ledDisplayInfo;
        /// <summary>
        /// Scan-board parameters that SendSysConfigFile writes. They are taken from a clone of the
        /// loaded .scfg's value, so changing them here does not alter _sysParaCfg.
        /// </summary>
        private ScanBoardProperty _scanBdProperty;
        /// <summary>
        /// Chip attribute dictionary passed unchanged to ScannerPropertyAccessor when scan-board
        /// parameters are sent; assigned from outside through ChipBuildInAttributeDict.
        /// </summary>
        private Dictionary<ChipType, ChipInfo> _chipBuildInAttributeDict;
        /// <summary>
        /// Graphics/DVI settings decoded from a .scfg or read from a backup's screen.scr, then
        /// passed to the screen send as GraphicsDviInf.
        /// </summary>
        private GraphicsDVIPortInfo _graphicsDVIInfo;
        /// <summary>
        /// Filled only from a backup's scrgxmap.map; a successful, non-null read is what turns
        /// ExistScanCfgFile on.
        /// </summary>
        private DirScannerPropertyGroup _dirScannerPropertyGroup;
        /// <summary>
        /// Version data from a backup's version.cfg, stamped with the name of the zip it came from.
        /// </summary>
        private VersionConfig _versionConfig;
        /// <summary>
        /// Display lists cached per port name; comboBox_SerilPort_SelectedIndexChanged looks the
        /// selected port up here.
        /// </summary>
        private Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;
        /// <summary>
        /// Redundancy lists cached per port name; after a successful send the current port's entry
        /// is replaced with the list that was sent.
        /// </summary>
        private Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic;
        /// <summary>
        /// Modulation lists cached per port name, refreshed together with the redundancy cache
        /// after a successful send.
        /// </summary>
        private Dictionary<string, List<SenderModulationInfo>> _senderModulationInfoDic;
        private bool _isAllCommInfoChanged;
        private bool _ncpTipVisble;
        /// <summary>
        /// Parsed .scfg content. Null means no valid local file is loaded, and the Next button
        /// refuses the local-file path in that state.
        /// </summary>
        private SystemParameterConfig _sysParaCfg;
        /// <summary>
        /// Modal progress form shown during a .scfg send; ShowProcessForm creates a fresh one on
        /// each call.
        /// </summary>
        protected Form_ProcessingEx _processForm;
        /// <summary>
        /// Set by CloseDialog so progress-text updates arriving from late callbacks are dropped
        /// instead of touching a closed form.
        /// </summary>
        private bool _isFormClosed;
        private bool _fromQuick;
        /// <summary>
        /// When true, the Load handler hides the configuration-method group and skips loading the
        /// cloud server list.
        /// </summary>
        private bool _onlienCheck;
        private Dictionary<SenderFunctionListEnum, bool> _senderFunc;
        /// <summary>
        /// In module-cabinet mode the Next button closes with DialogResult.No before any file or
        /// HDR handling.
        /// </summary>
        private ScreenConfigType _screenConfigType = ScreenConfigType.AdvancedScreenConfig;
        /// <summary>
        /// Full path of the chosen file. An empty string means nothing has been chosen, which the
        /// Next button checks.
        /// </summary>
        private string _selectedFileName = string.Empty;// 配置文件完整文件名

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        public FrmSysConfigMode(bool fromQuick,bool onlineCheck=false)
        {
            // The two flags are stored after the controls are built; only the online-check flag is
            // read, by the Load handler.
            InitializeComponent();
            _fromQuick = fromQuick;
            _onlienCheck = onlineCheck;
        }

        #region 公共方法

        /// <summary>
        /// Lets the caller tell, after the dialog closes, whether the local-restore option was
        /// chosen.
        /// </summary>
        public bool GetRadioButton_LocalCfgFileState()
        {
            return radioButton_LocalCfgFile.Checked;
        }

        /// <summary>
        /// Adjusts the layout before the dialog is shown and, unless in online-check mode, starts
        /// loading the cloud server nodes.
        /// </summary>
        private void FrmSysConfigMode_Load(object sender, EventArgs e)
        {
            //隐藏显示  
            if (!PingBossConfig.GetInstance.PingBossShow)
            {
                // Only the cloud controls are hidden here; the server list is still loaded below
                // unless online-check mode is on.
                radioButton_ColudCfgFile.Visible = false;
                cboPingBossServer.Visible = false;
            }

            //在线检测模式下，隐藏配置方式选择
            if (_onlienCheck)
            {
                // Online-check mode removes the whole method group, so none of the radio choices
                // can be changed.
                this.grpConfig.Visible = false;

                // The form shrinks by the group's height and both buttons move up by the same
                // amount, closing the gap. With the designer height of 126, the buttons at 203
                // move to 77.
                int grpHeight = grpConfig.Height;
                this.Height = this.Height - grpHeight;
                this.crystalButton_sendToHW.Top -= grpHeight;
                crystalButton_closeFrm.Top -= grpHeight;
            }
            else
                InitServerNode();

        }

        //初始化服务器节点
        private void InitServerNode()
        {
            // Runs the node lookup on the thread pool so a slow cloud request does not hold up the
            // form's Load; UI changes go back through Invoke.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    List<ServerInfo> serverList;
                    BackupRestoreHttpClient _backupRestore = new BackupRestoreHttpClient();
                    // The cloud host comes from the config folder under the application's startup
                    // path.
                    CloudServerConfig cloudCfg = CloudServerConfigManager.ReadCloudServerConfigInfo(Application.StartupPath + @"\config\CloudServerConfig.xml");
                    // Keeps only the lower-cased language prefix: "zh-CN" becomes "zh". Any prefix
                    // other than zh or en falls back to "en" for the node query.
                    string language = ConstValue.LangType.Split('-')[0].ToLower();
                    if (language != "zh" && language != "en")
                        language = "en";//非中文和英文，默认英文 

                    // If the server returns nothing or null, the list becomes a single entry whose
                    // node is the configured host and whose label depends on the language.
                    List<ServerInfo> list = _backupRestore.GetServerNode(cloudCfg.ICareHost, language);
                    if (list == null || list.Count == 0)
                        serverList = new List<ServerInfo>() { new ServerInfo() { label = ConstValue.GetNodeByLang(language), node = cloudCfg.ICareHost } };
                    else
                        serverList = list;

                    // The combo box belongs to the UI thread, so it is filled through Invoke,
                    // which blocks this worker until the update is done.
                    this.Invoke(new Action(() =>
                    {
                        this.cboPingBossServer.Items.Clear();
                        foreach (var item in serverList)
                        {
                            this.cboPingBossServer.Items.Add(item);
                            // Items are ServerInfo objects; DisplayMember makes the combo box show
                            // their label field.
                            cboPingBossServer.DisplayMember = "label";
                        }
                        // Preselects the node whose label matches the one ReturnNodeIndex reports.
                        // With no match FirstOrDefault gives null and nothing is selected.
                        var nowNode = _backupRestore.ReturnNodeIndex();
                        cboPingBossServer.SelectedItem = serverList.FirstOrDefault(t => t.label == nowNode.label);
                    }));
                }
                catch (Exception ex)
                {
                    // Failures are only logged, leaving the server combo box as it was.
                    SystemLogCtrl.Error(ex.ToString());
                }
            });
        }

        /// <summary>
        /// Prepares a backup zip for PingBossFileAnalysis, which reads from the same temp
        /// PingBoss\backup folder, so this must run first. It returns true only when screen.scr
        /// exists after unpacking. PingBossFileName is recorded before unzipping so the analysis
        /// can stamp the version data with the zip's name.
        /// </summary>
        private bool PingBossUnZipFileAndCheck(string zipFilePath)
        {
            try
            {
                BackUpFileSaver _bkFileSaver = new BackUpFileSaver();
                string unZipPath = Path.Combine(ConstValue.TEMP_FOLDER, "PingBoss");//解压到文件夹
                string filePath = unZipPath + @"\backup"; //检测这个文件夹中的文件
                // Both folders are emptied first so files from an earlier backup cannot mix with
                // this one.
                _bkFileSaver.DirectoryFilesClear(unZipPath, true);//清理此前产生的数据
                _bkFileSaver.DirectoryFilesClear(filePath, true);
                PingBossFileName = Path.GetFileName(zipFilePath);
                // Both local zips and downloaded cloud zips are unpacked into the same PingBoss
                // folder, regardless of where the zip itself lies.
                _bkFileSaver.UnZip(zipFilePath, unZipPath);//解压
                // Without screen.scr the backup is rejected. Other files are optional and only
                // reported through the Exist flags later.
                if (!_bkFileSaver.DirectoryCheckExistFiles(filePath, "screen.scr", false))//检测配屏文件是否存在
                    return false;
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, such as a corrupt zip or an IO error, is logged and reported as a
                // failed check so the caller shows its error message.
                SystemLogCtrl.Error("PingBossUnZipFileAndCheck异常 -> " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Reads each known file in the unpacked backup folder into this form's fields and sets the
        /// Exist flags. It returns true once the folder has been walked and false only when an
        /// exception escapes.
        /// </summary>
        private bool PingBossFileAnalysis()
        {
            try
            {
                BackUpFileSaver _bkFileSaver = new BackUpFileSaver();

                string unZipPath = Path.Combine(ConstValue.TEMP_FOLDER, "PingBoss"); ;//解压到文件夹
                string filePath = unZipPath + @"\backup"; //检测这个文件夹中的文件

                //判断屏幕数据文件是否存在
                ExistSenderCfgFile = _bkFileSaver.DirectoryCheckExistFiles(filePath, "sender.cfg", false);
                ExistScanCfgFile = false;
                ExistScreenCfgFile = _bkFileSaver.DirectoryCheckExistFiles(filePath, "screen.scr", false);

                //判断增加扫描板连接关系是否存在
                string[] files = Directory.GetFiles(filePath);
                foreach (var filename in files)
                {
                    string file = Path.GetFileName(filename);

                    // string.Equals is an ordinal, case-sensitive match, so a file named with
                    // different capitals is skipped.
                    if (file.Equals("sender.cfg")) //发送卡信息
                    {
                        SenderSaveConfig config = _bkFileSaver.DeserializeXMLToObj<SenderSaveConfig>(filename);
                        // The backup's redundancy list replaces the current one, so a later screen
                        // send uses the restored redundancy mapping.
                        _senderReduInfoList = config.Redus;
                    }
                    else if (file.Equals("version.cfg")) //系统版本信息文件
                    {
                        _versionConfig = _bkFileSaver.DeserializeXMLToObj<VersionConfig>(filename);
                        // A failed read still yields an empty VersionConfig, so the zip name can
                        // always be recorded.
                        if (_versionConfig == null) _versionConfig = new VersionConfig();
                        _versionConfig.ZipFileName = PingBossFileName;
                    }
                    else if (file.Equals("screen.scr")) //屏体信息
                    {
                        // Loads displays and DVI settings from screen.scr directly into the fields
                        // through the ref parameters.
                        ScreenInfoAccessor _screenAccessor = new ScreenInfoAccessor(ServerProxy, HWCardType, SelectedPortName);
                        _screenAccessor.LoadDviScreenInfoFromFile(filename, ref _ledDisplayInfo, ref _graphicsDVIInfo);

                        // Reads the displays currently on the hardware so their UUIDs can be
                        // carried over to the restored displays.
                        ResultData resData = new SyveTra.GigabitSystem.HWConfigAccessor.Accessors.CommonInfoAccessor.ScreenInfoAccessorNew(ServerProxy, (int)HWCardType, SelectedPortName).LoadDviScreenInfoFromHW();

                        SyveTra.GigabitSystem.HWConfigAccessor.Accessors.CommonInfoAccessor.ScreenDviInfoObj _accessor = null;
                        if (resData.ReplyPackageResult == ReplyPackageResult.Success)
                        {
                            _accessor = resData.GetDataObject as SyveTra.GigabitSystem.HWConfigAccessor.Accessors.CommonInfoAccessor.ScreenDviInfoObj;
                        }

                        if (_accessor != null)
                        {
                            if (_accessor.DisplayInfoList?.Count > 0)
                            {
                                // A count mismatch is only logged. SetUUID still pairs displays by
                                // index, so displays beyond the shorter list keep whatever UUID
                                // they had.
                                if (_accessor.DisplayInfoList?.Count != _ledDisplayInfo?.Count)
                                {
                                    SystemLogCtrl.Error("云端下发的配屏文件数量与实际不一样，不允许下发，此时UUID是会变化的");
                                }
                                // Only displays from the file whose UUID is empty receive the
                                // hardware's UUID at the same index.
                                SetUUID(_accessor.DisplayInfoList, _ledDisplayInfo);
                            }
                            else
                            {
                                SystemLogCtrl.Error("云端下发的配屏文件未解析到屏体");
                            }
                        }
                        else
                        {
                            SystemLogCtrl.Error("下发配屏，此时UUID是会变化的");
                        }
                    }
                    else if (file.Equals("scrgxmap.map")) //异型屏文件
                    {
                        // The map deserializes into the scanner property group, which the caller
                        // reads through DirScannerPropertyGroupInfo.
                        _dirScannerPropertyGroup = _bkFileSaver.DeserializeXMLToObj<DirScannerPropertyGroup>(filename);
                        if (_dirScannerPropertyGroup != null)
                        {
                            ExistScanCfgFile = true;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("PingBossFileAnalysis异常 -> " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Fills an empty UUID in each loaded display from the display at the same index in the
        /// hardware list and leaves non-empty UUIDs alone. With load [A:"", B:"x", C:""] and read
        /// [r0, r1], A takes r0's UUID, B keeps "x", and C stays empty because read has no third
        /// entry.
        /// </summary>
        private void SetUUID(List<ILEDDisplayInfo> read, List<ILEDDisplayInfo> load)
        {
            // With load null, load?.Count is null and the lifted comparison is false, so the loop
            // does not run.
            for (int i = 0; i < load?.Count; i++)
            {
                if (string.IsNullOrEmpty(load[i].UUID))
                {
                    if (read != null && read.Count > i)
                    {
                        load[i].UUID = read[i].UUID;
                    }
                }
            }
        }

        #endregion 公共方法

        #region 控件响应函数

        /// <summary>
        /// Lets the user pick a .scfg or .zip and parses it at once. Errors appear when the file is
        /// chosen, and the Next button only has to check that parsing succeeded.
        /// </summary>
        private void crystalButton_LoadFromFile_Click(object sender, EventArgs e)
        {
            string tmpStr = string.Empty;
            if (string.IsNullOrEmpty(this.comboBox_SerilPort.Text))
            {
                // Keeps DialogResult at None so this click never closes the dialog.
                this.DialogResult = DialogResult.None;
                if (!CustomTransform.GetLanguageString("ShouldSelPort", _hsLangTable, out tmpStr))
                {
                    tmpStr = "请选择当前操作通信口！";
                }
                CustomMessageBox.ShowCustomMessageBox(this, tmpStr, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                return;
            }

            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                string tmpStr0 = "";
                if (!CustomTransform.GetLanguageString("SystemConfigFile", _hsLangTable, out tmpStr0))
                {
                    tmpStr0 = "系统配置文件";
                }
                // The filter accepts both formats; the extension check below decides how the file
                // is parsed.
                dlg.Filter = tmpStr0 + "(*.scfg;*.zip)|*.scfg;*.zip";

                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                this._selectedFileName = dlg.FileName;
                // The path is shown first and cleared again if parsing fails.
                this.textBox_fileName.Text = this._selectedFileName;
                
                // The extension is compared in lower case, so ".ZIP" also takes the backup path;
                // any other extension is parsed as a .scfg.
                if (dlg.FileName.ToLower().EndsWith(".zip"))
                {
                    if (!PingBossUnZipFileAndCheck(this._selectedFileName))
                    {
                        textBox_fileName.Text = "";
                        _sysParaCfg = null;
                        tmpStr0 = "";
                        if (!CustomTransform.GetLanguageString("SystemProfilesError", _hsLangTable, out tmpStr0))
                        {
                            tmpStr0 = "系统配置文件错误，请重新选择系统配置文件!";
                        }
                        CustomMessageBox.ShowCustomMessageBox(this, tmpStr0, "", MessageBoxButtons.OK, MessageBoxIconType.Warning); return;
                    }

                    // The analysis result is not checked here; the flag below routes the Next
                    // button to the backup path.
                    PingBossFileAnalysis();
                    loadFileFromPingBoss = true;
                }
                else//加载文件
                {
                    // The flag is cleared first so a failed .scfg does not leave an earlier zip
                    // selection active.
                    loadFileFromPingBoss = false;
                    // Passing out this._sysParaCfg writes the field directly during
                    // deserialization, which is why IsLoadFileMacthed inside it sees the new
                    // config.
                    if (!DeserializeSysConfigFile(this._selectedFileName, out this._sysParaCfg))
                    {
                        textBox_fileName.Text = "";
                        _sysParaCfg = null;
                        tmpStr0 = "";
                        if (!CustomTransform.GetLanguageString("SystemProfilesError", _hsLangTable, out tmpStr0))
                        {
                            tmpStr0 = "系统配置文件错误，请重新选择系统配置文件!";
                        }
                        CustomMessageBox.ShowCustomMessageBox(this, tmpStr0, "", MessageBoxButtons.OK, MessageBoxIconType.Warning); return;
                    }
                    // A clone keeps later changes to the scan-board parameters out of _sysParaCfg.
                    this._scanBdProperty = (ScanBoardProperty)this._sysParaCfg.SacnBdProp.Clone();
                    // The driver function is first derived from the chip type. The chip manager's
                    // value replaces it when it knows the chip.
                    this._scanBdProperty.DriverFucntion = CommonCaculator.GetHWDriverFunction(this._scanBdProperty.StandardLedModuleProp.DriverChipType);

                    // 从芯片管理模块读取特性值
                    var chipInfo = ChipDataMaker.GetChipInfo(this._scanBdProperty.StandardLedModuleProp.DriverChipType);
                    if (chipInfo != null)
                        this._scanBdProperty.DriverFucntion = chipInfo.DriverFunction;

                    // The .scfg's redundancy list becomes the one sent with the screen.
                    this._senderReduInfoList = _sysParaCfg.ReduInfoList;
                    ushort redundancyType;
                    ushort screenConfigVersion;
                    // Decodes the stored screen-config bytes into the DVI info and display list.
                    // The redundancy type and version outputs are not used further here.
                    SoftWareSpaceAnalyser.ArrayToDviScreenInfo(_sysParaCfg.ScreenCfgInfo, ref this._graphicsDVIInfo, out redundancyType,
                        ref this._ledDisplayInfo, out screenConfigVersion);
                }
            }
        }

        /// <summary>
        /// Returns true when the device model supports screen configuration; otherwise it tells the
        /// user and returns false.
        /// </summary>
        private bool VerifyScreenConfig(int modelid)
        {
            if (CustomTransform.IsSupportScreenConfig(modelid))
            {
                return true;
            }
            else
            {
                string tmpStr = string.Empty;
                if (!CustomTransform.GetLanguageString("NotSupportScreenCfg", _hsLangTable, out tmpStr))
                {
                    tmpStr = "当前通讯口设备不支持显示屏配置功能!";
                }
                CustomMessageBox.ShowCustomMessageBox(this, tmpStr, "", MessageBoxButtons.OK, MessageBoxIconType.Information);
                return false;
            }
        }

        /// <summary>
        /// 发送硬件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void crystalButton_sendToHW_Click(object sender, EventArgs e)
        {
            // Decides what "Next" means. Checks run in this order: a port is required, the model
            // must support screen config, cabinet mode or manual setup close early, a local .scfg
            // starts the send chain, a local zip closes with OK, and anything else is treated as a
            // cloud restore.
            string tmpStr = string.Empty;
            if (string.IsNullOrEmpty(this.comboBox_SerilPort.Text))
            {
                this.DialogResult = DialogResult.None;
                if (!CustomTransform.GetLanguageString("ShouldSelPort", _hsLangTable, out tmpStr))
                {
                    tmpStr = "请选择当前操作通信口！";
                }
                CustomMessageBox.ShowCustomMessageBox(this, tmpStr, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                return;
            }
            var portname = this.comboBox_SerilPort.Text;
            // A port not found in EquipmentTable skips the model check instead of failing it.
            if (this._serverProxy.EquipmentTable.ContainsKey(portname))
            {
                var eqpinfo = this._serverProxy.EquipmentTable[portname];
                int modelid = eqpinfo.ModuleID;
                if (!VerifyScreenConfig(modelid))
                {
                    return;
                }
            }
            
            if (this._screenConfigType == ScreenConfigType.ModuleCabinetScreenConfig)
            {
                // Cabinet mode closes with No before the HDR read and before any file choice is
                // looked at.
                this.DialogResult = DialogResult.No;
                return;
            }

            // The HDR state is read into _sendProp before the remaining branches, so the caller
            // gets it through SenderProp even when the dialog closes for manual setup.
            GetHDRModeState(portname);

            // 配置显示屏
            if (this.radioButton_manualSet.Checked)
            {
                // No tells the caller to open manual screen configuration.
                this.DialogResult = DialogResult.No;
                return;
            }

            // 加载本地配置文件
            if (this.radioButton_LocalCfgFile.Checked)
            {
                if (this.loadFileFromPingBoss == false)
                {
                    // Both a path and a successfully parsed config are needed; a file that failed
                    // to parse leaves _sysParaCfg null.
                    if ((this._selectedFileName == string.Empty) || (_sysParaCfg == null))
                    {
                        this.DialogResult = DialogResult.None;
                        tmpStr = "";
                        if (!CustomTransform.GetLanguageString("ShouldSelSysProfiles", _hsLangTable, out tmpStr))
                        {
                            tmpStr = "请选择系统配置文件！";
                        }
                        CustomMessageBox.ShowCustomMessageBox(this, tmpStr, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                        return;
                    }

                    // For this card type the captured frame rate is written first. Its completion
                    // in RequestComplete then calls SendSysConfigFile, so both branches end up
                    // sending scan-board parameters.
                    if ((int)this._hwCardType == 12545)
                    {//测试帧率
                        this.SendSetVirtualFrameRateRequest(this._sysParaCfg.CaptureScreenFrame);
                    }
                    else
                    {
                        this.SendSysConfigFile();
                    }

                    //发送配置信息到硬件
                    if (!CustomTransform.GetLanguageString("BusyConfigScren", _hsLangTable, out tmpStr))
                    {
                        tmpStr = "正在配置显示屏，请稍后...";
                    }
                    // Marks stage one of three; SendSysConfig and HandleSendScreenSuccess replace
                    // it with (2/3) and (3/3).
                    tmpStr += "(1/3)";
                    // The requests are already in flight when the modal progress form opens.
                    // ShowDialog blocks here, and the chain's Invoke/BeginInvoke callbacks run
                    // through its message loop until CloseProcessForm and CloseDialog end it.
                    this.ShowProcessForm(tmpStr, false);
                    return;
                }
                else
                {
                    // The zip was already unpacked and checked when it was chosen, so only the
                    // presence of a path is checked here.
                    if (this._selectedFileName == string.Empty)
                    {
                        this.DialogResult = DialogResult.None;
                        if (!CustomTransform.GetLanguageString("ShouldSelSysProfiles", _hsLangTable, out tmpStr))
                        {
                            tmpStr = "请选择系统配置文件！";
                        }
                        CustomMessageBox.ShowCustomMessageBox(this, tmpStr, "", MessageBoxButtons.OK, MessageBoxIconType.Warning);
                        return;
                    }

                    this.loadFileFromPingBoss = true;
                    // OK with loadFileFromPingBoss set tells the caller to restore from the
                    // unpacked backup data held in this form.
                    CloseDialog(DialogResult.OK);
                    return;
                }
            }

            //云端拉取备份文件
            try
            {
                // Cloud restore: clears a separate download folder, downloads the backup for this
                // device, and unpacks and analyses it like a local zip.
                BackUpFileSaver _bkFileSaver = new BackUpFileSaver();

                string unZipPath = Path.Combine(ConstValue.TEMP_FOLDER, "PingBossDownLoad");//解压到文件夹
                string filePath = unZipPath + @"\backup"; //检测这个文件夹中的文件
                _bkFileSaver.DirectoryFilesClear(unZipPath, true);//清理此前产生的数据
                _bkFileSaver.DirectoryFilesClear(filePath, true);

                BackupRestoreHttpClient _backupRestore = new BackupRestoreHttpClient();
                CloudServerConfig cloudCfg = CloudServerConfigManager.ReadCloudServerConfigInfo(Application.StartupPath + @"\config\CloudServerConfig.xml");
                string nodefilePath = Path.Combine(ConstValue.TEMP_FOLDER, "PingBossConfig.json");
                // Saves the label of the chosen node to a JSON file in the temp folder.
                SystemOptHelper.SaveConfigFile(((ServerInfo)cboPingBossServer.SelectedItem).label, nodefilePath);

                //获得当前节点
                ServerInfo selectedNode = this.cboPingBossServer.SelectedItem as ServerInfo;
                // Both hosts are pointed at the chosen node for this restore; the cloud config is
                // only held in memory here.
                cloudCfg.ICareHost = selectedNode.node;
                cloudCfg.RcfgxHost = selectedNode.node;

                #region 检查网络
                try
                {
                    // A request to the node checks reachability. Any exception, including an HTTP
                    // error response, stops the restore with the no-network message.
                    System.Net.WebRequest.Create(cloudCfg.ICareHost).GetResponse().Close();
                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Error("是否联网 - Error:" + ex.ToString());
                    CustomMessageBox.ShowCustomMessageBox(this,
                        PingBossHelperExt.GetLanguageString("PingBossGetFileNoNet", _hsLangTable, "请在电脑联网后从云端恢复系统配置文件!"),
                        "",
                        MessageBoxButtons.OK, MessageBoxIconType.Warning);
                    return;
                }
                #endregion

                BackUpFileDownloadRes pathInfo = null;
                // The lookup key follows the login flags set on port change: demo mode uses its
                // own call, an asynchronous card uses RealSN, and other cards use the SN stored in
                // CurCare.
                if (AsyncDeviceDetail.IsDemoLogined)
                {
                    pathInfo = _backupRestore.GetBackFilePathForDemo(); //获得下载路径 - 演示模式
                    SystemLogCtrl.Info("云端恢复 - 演示模式");
                }
                else if (AsyncDeviceDetail.IsLogined)
                {
                    pathInfo = _backupRestore.GetBackFilePath(cloudCfg.ICareHost, AsyncDeviceVersion.Instance().RealSN);  //获得下载路径- T卡
                    SystemLogCtrl.Info("云端恢复 - T卡，SN：" + AsyncDeviceVersion.Instance().RealSN);
                }
                else
                {
                    pathInfo = _backupRestore.GetBackFilePath(cloudCfg.ICareHost, CurCare._sn); //获得下载路径 - 同步卡
                    SystemLogCtrl.Info("云端恢复 - 同步卡，SN：" + CurCare._sn);
                }

                //获取下载路径
                if (pathInfo != null && pathInfo.filePath != "")
                {
                    SystemLogCtrl.Info("云端恢复 - 获取到下载信息(有返回内容)：" + pathInfo.ToJson());

                    // Only the file name is URL-encoded as UTF-8 and re-appended to its directory
                    // part. For "dir/a b.zip" the download path becomes "dir/" plus "a+b.zip".
                    string fileName = Path.GetFileName(pathInfo.filePath);
                    string baseFilePath = pathInfo.filePath.Replace(fileName, "");
                    string encodefileName = HttpUtility.UrlEncode(fileName, Encoding.UTF8);
                    string downFilePath = baseFilePath + encodefileName;

                    // The file is saved under its unencoded name in the download backup folder;
                    // any result other than ok ends the restore.
                    var resp = _backupRestore.DownLoadFile(filePath + "\\" + fileName, downFilePath);
                    if (resp != DownFileResult.ok)
                    {
                        SystemLogCtrl.Info("云端恢复 - 获取到下载信息(有返回内容)：文件下载失败，downFilePath = " + downFilePath);
                        CustomMessageBox.ShowCustomMessageBox(this,
                            PingBossHelperExt.GetLanguageString("PingBossGetFileNone", _hsLangTable, "未找到系统配置文件!"),
                            "",
                            MessageBoxButtons.OK, MessageBoxIconType.Warning);
                        return;
                    }
                    // The download is then unpacked into the shared PingBoss folder, the same one
                    // PingBossFileAnalysis reads.
                    if (!PingBossUnZipFileAndCheck(filePath + "\\" + fileName))
                    {
                        textBox_fileName.Text = "";
                        _sysParaCfg = null;
                        CustomMessageBox.ShowCustomMessageBox(this,
                            PingBossHelperExt.GetLanguageString("SystemProfilesError", _hsLangTable, "系统配置文件错误，请重新选择系统配置文件!"),
                            "",
                            MessageBoxButtons.OK, MessageBoxIconType.Warning);
                        return;
                    }

                    // As with a local zip, the analysis fills the fields and the caller gets OK
                    // with loadFileFromPingBoss set.
                    PingBossFileAnalysis();
                    this.loadFileFromPingBoss = true;
                    CloseDialog(DialogResult.OK);
                }
                else
                {
                    SystemLogCtrl.Error("云端恢复 - 未获取到下载信息(无返回内容)：pathInfo is null");
                    CustomMessageBox.ShowCustomMessageBox(this,
                        PingBossHelperExt.GetLanguageString("PingBossGetFileNone", _hsLangTable, "未找到系统配置文件!"),
                        "",
                        MessageBoxButtons.OK, MessageBoxIconType.Warning);
                }
            }
            catch (Exception ex)
            {
                // Any exception in the cloud path is logged and shown to the user as "not found".
                SystemLogCtrl.Error("云端恢复 - Error:" + ex.ToString());
                CustomMessageBox.ShowCustomMessageBox(this,
                    PingBossHelperExt.GetLanguageString("PingBossGetFileNone", _hsLangTable, "未找到系统配置文件!"),
                    "",
                    MessageBoxButtons.OK, MessageBoxIconType.Warning);
            }
        }

        /// <summary>
        /// Manual setup disables browsing. Both the local and cloud choices enable it, although
        /// only the local path reads the chosen file.
        /// </summary>
        private void radioButton_configType_Clicked(object sender, EventArgs e)
        {
            if (this.radioButton_manualSet.Checked)
            {
                this.crystalButton_LoadFromFile.Enabled = false;
                this.textBox_fileName.Enabled = false;
            }
            else
            {
                this.crystalButton_LoadFromFile.Enabled = true;
                this.textBox_fileName.Enabled = true;
            }
        }

        private void crystalButton_closeFrm_Click(object sender, EventArgs e)
        {
            // Cancel lets the caller tell a plain close apart from the No and OK results.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Runs when the port changes. It sets the global login flags used by the cloud lookup,
        /// swaps in the port's cached lists and sender properties, and derives the card type and
        /// SN.
        /// </summary>
        private void comboBox_SerilPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SelectedPortName = this.comboBox_SerilPort.Text;
            // "com99" in any capitalisation is treated as the demo device and is not looked up in
            // EquipmentTable, so CurCare is not updated for it.
            if (this._selectedPortName.ToLower() == "com99")
            {
                AsyncDeviceDetail.IsDemoLogined = true;
                AsyncDeviceDetail.IsLogined = false;
                DeviceDetail.IsSyncDevice = false;
            }
            else if (this._serverProxy.EquipmentTable.ContainsKey(this._selectedPortName))
            {
                EquipmentInfo eqpInfo = this._serverProxy.EquipmentTable[this._selectedPortName];
                // The module ID decides between asynchronous (logged-in) and synchronous device
                // mode; each stores the first sender's SN in its own login record.
                if (SyveTra.GigabitSystem.Common.HardwareInfo.HardwareInfoList.IsAsynchronous((int)eqpInfo.ModuleID))
                {
                    AsyncDeviceDetail.IsDemoLogined = false;
                    AsyncDeviceDetail.IsLogined = true;
                    DeviceDetail.IsSyncDevice = false;
                    AsyncDeviceDetail.LoginedDeviceSn = eqpInfo.FirstSenderSN;
                }
                else
                {
                    AsyncDeviceDetail.IsDemoLogined = false;
                    AsyncDeviceDetail.IsLogined = false;
                    DeviceDetail.IsSyncDevice = true;
                    DeviceDetail.LoginedDeviceSn = eqpInfo.FirstSenderSN;
                }
                // CurCare keeps the port and SN that the cloud restore uses for synchronous cards.
                CurCare._port_name = this._selectedPortName;
                CurCare._sn = eqpInfo.FirstSenderSN;
                CurCare._moduleID = eqpInfo.ModuleID;
            }

            // A null dictionary or a port with no entry, such as the blank first item, yields a
            // new empty list instead of keeping the previous port's data.
            if (this._allCommPortLedDisplayDic != null && this._allCommPortLedDisplayDic.ContainsKey(this._selectedPortName))
            {
                this.LEDDisplayInfo = this._allCommPortLedDisplayDic[this._selectedPortName];
            }
            else
            {
                this.LEDDisplayInfo = new List<ILEDDisplayInfo>();
            }

            if (this._senderRedundancyDic != null && this._senderRedundancyDic.ContainsKey(this._selectedPortName))
            {
                this.SenderReduInfoList = this._senderRedundancyDic[this._selectedPortName];
            }
            else
            {
                this.SenderReduInfoList = new List<SenderRedundancyInfo>();
            }

            if (this._senderModulationInfoDic != null && this._senderModulationInfoDic.ContainsKey(this._selectedPortName))
            {
                this.SenderModulationInfoList = this._senderModulationInfoDic[this._selectedPortName];
            }
            else
            {
                this.SenderModulationInfoList = new List<SenderModulationInfo>();
            }

            // Without a cached entry, the previous port's SenderProperty object stays in use.
            if (this._senderPropDict != null && this._senderPropDict.ContainsKey(this._selectedPortName))
            {
                this._sendProp = this._senderPropDict[this._selectedPortName];
            }

            if (this._serverProxy.EquipmentTable.ContainsKey(this._selectedPortName))
            {
                // The card type is derived from the model ID. The SN is written into the current
                // SenderProperty, which is the cached object itself when it came from
                // _senderPropDict.
                int moduleId = this._serverProxy.EquipmentTable[this._selectedPortName].ModuleID;
                this.HWCardType = CustomTransform.ModelIdToNSCarType(moduleId);
                this._sendProp.SN = this._serverProxy.EquipmentTable[this._selectedPortName].FirstSenderSN;
            }
        }

        /// <summary>
        /// 获取终端HDR模式
        /// </summary>
        public void GetHDRModeState(string selectedPortName)
        {
            // Reads one HDR state byte from the first sender, port 0, scan board 0, and stores the
            // decoded mode in _sendProp.
            ScanBoardPositionNew position = new ScanBoardPositionNew();

            position.SelectedPortName = selectedPortName;
            position.SenderIndex = 0;
            position.PortIndex = 0;
            position.ScanBdIndex = 0;

            // The read is synchronous; null or empty data is only logged and leaves HDRMode
            // unchanged.
            byte[] data = MarsDataSend.ReceiveCommandBySender(this.ServerProxy, position, 0x02200117u, "GetHDRModeState", 1);
            if (data == null || data.Length == 0)
            {
                SystemLogCtrl.Error("GetHDRModeState Read Error!");
                return;
            }
            else
                _sendProp.HDRMode = CommonHelper.GetHDRMode(data[0]);
        }

        #region 发送令控卡帧率
        /// <summary>
        /// Tag on the frame-rate request; RequestComplete compares against it to continue with
        /// SendSysConfigFile.
        /// </summary>
        static string CONNECTION_SETFRAMERATE = "SetFrameRate";
        /// <summary>
        /// 发送测试帧率请求
        /// </summary>
        private void SendSetVirtualFrameRateRequest(int iFrameRate)
        {
            //非同步控制卡目标板卡地址从逻辑口获取
            PackageRequestWriteData packageRequest = TGProtocolParser.SetVirtualFrameRate(this._selectedPortName, (byte)0,
                CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT,
                FrmSysConfigMode.CONNECTION_SETFRAMERATE,
                false,
                iFrameRate,
                null,
                new CompletePackageRequestEventHandler(this.WriteFrameRateCompleted));

            // The write is asynchronous; WriteFrameRateCompleted receives its result and continues
            // or ends the chain.
            this._serverProxy.SendRequestWriteData(packageRequest);
        }
        #endregion

        #endregion 控件响应函数

        #region 内部函数

        // 判断选择上来的配置文件是否与当前端口匹配
        private bool IsLoadFileMacthed()
        {
            // Checks that the port's device has enough senders for the highest sender index used
            // by the file's redundancy entries.
            byte maxIndex = 0;
            // Ends with maxIndex as the largest master or slave index over all entries. For
            // entries (0,1) and (2,0), maxIndex becomes 1 and then 2, so the device needs at least
            // 3 senders.
            for (int i = 0; i < this._sysParaCfg.ReduInfoList.Count; i++)
            {
                if ((maxIndex <= this._sysParaCfg.ReduInfoList[i].MasterSenderIndex) || (maxIndex <= this._sysParaCfg.ReduInfoList[i].SlaveSenderIndex))
                {
                    if (this._sysParaCfg.ReduInfoList[i].MasterSenderIndex > this._sysParaCfg.ReduInfoList[i].SlaveSenderIndex)
                    {
                        maxIndex = this._sysParaCfg.ReduInfoList[i].MasterSenderIndex;
                    }
                    else
                    {
                        maxIndex = this._sysParaCfg.ReduInfoList[i].SlaveSenderIndex;
                    }
                }
            }

            // A port not known to the proxy cannot be matched, so the file is rejected.
            if (!this._serverProxy.EquipmentTable.ContainsKey(this.SelectedPortName))
            {
                return false;
            }

            // maxIndex + 1 turns the zero-based index into a count. With an empty redundancy list,
            // one sender is enough.
            if (this._serverProxy.EquipmentTable[this.SelectedPortName].EquipTypeCount < maxIndex + 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deserializes a .scfg with the shared serializer, corrects the driver chip type from the
        /// raw file, and rejects files that do not fit the selected port.
        /// </summary>
        private bool DeserializeSysConfigFile(string fileName, out SystemParameterConfig sysParaCfg)
        {
            XmlSerializer serializer = null;
            StreamReader sr = null;
            XmlReader reader = null;
            sysParaCfg = null;
            string tmpStr = string.Empty;

            try
            {
                // Files of another root type fail CanDeserialize and return false without raising
                // an exception.
                serializer = SystemParameterConfigXmlSerializer.Get();
                sr = new StreamReader(fileName);
                reader = XmlReader.Create(sr);
                if (!serializer.CanDeserialize(reader))
                {
                    return false;
                }
                //配置屏文件中的DriverChipType的值与实际的ChipType的值能有差异，导致出现错误，此处进行特殊处理。
                sysParaCfg = (SystemParameterConfig)serializer.Deserialize(reader);
                // Deserialize is not preceded by a null check; a null result reaches the
                // .SacnBdProp access first, and the catch below reports the file as invalid.
                if (sysParaCfg.SacnBdProp != null)
                {
                    ChipType driverChipType = ChipType.NONE;
                    // The chip type is read again from the raw file through ChipTypeCompatible.
                    // When that succeeds, it is written to the standard module and to every module
                    // in the cabinet so they all agree.
                    if (ChipTypeCompatible.GetChipType(fileName, "DriverChipType", out driverChipType))
                    {
                        sysParaCfg.SacnBdProp.StandardLedModuleProp.DriverChipType = driverChipType;
                        if (sysParaCfg.SacnBdProp.IrCabinetProp != null)
                        {
                            foreach(var module in sysParaCfg.SacnBdProp.IrCabinetProp.ModuleListInCabinet)
                            {
                                module.ModuleProperty.DriverChipType = driverChipType;
                            }
                        }
                    }    
                }

                if (sysParaCfg == null)
                {
                    return false;
                }
                // A file that parses but needs more senders than the port has is reported as a bad
                // file.
                if (!IsLoadFileMacthed())
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error(ex.ToString());
                return false;
            }
            finally
            {
                // Both readers are closed in finally, so the file handle is released on every
                // return path.
                if (sr != null)
                {
                    sr.Close();
                    sr.Dispose();
                }
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Sends the scan-board parameters from the loaded file to the selected port. Completion
        /// goes to WriteScanBdCofigCompletedNew, the first step of the callback chain.
        /// </summary>
        private void SendSysConfigFile()
        {
            // _scanBdProperty is passed by ref, so the factory may replace the field's object
            // before the accessor is built with it.
            var scanBoardCapability = ScanBoardCapabilityFactory.GetScanBoardCapability(ref _scanBdProperty, _sendProp);
            ScannerPropertyAccessor _scanPropAccessor = new ScannerPropertyAccessor(this._serverProxy, this._scanBdProperty,
                this._selectedPortName, scanBoardCapability.MinimumOE, this._chipBuildInAttributeDict,
                false, null, WriteScanBdCofigCompletedNew, false);
            _scanPropAccessor.IsSendGammaEx = true;

            List<ScanBoardPosition> posList = new List<ScanBoardPosition>();
            // The list holds this single position, which is the only target given to
            // SendParametersToAllScanBd.
            ScanBoardPosition item = new ScanBoardPosition()
            {
                SenderIndex = 255,
                PortIndex = 255,
                ScanBdIndex = 65535
            };
            posList.Add(item);

            // For card types that keep the screen config on the hardware, the graphics size is
            // fixed to 3840 x 1920 before the later screen send uses _graphicsDVIInfo.
            if (CustomTransform.IsSaveScreenCfgToHW(this._hwCardType))
            {
                _graphicsDVIInfo.GraphicsWidth = 3840;
                _graphicsDVIInfo.GraphicsHeight = 1920;
            }

            _scanPropAccessor.SendParametersToAllScanBd(false, posList, true,
                ScanBoardDataType.None, false);
        }

        /// <summary>
        /// Stage two of the chain. It runs after the scan-board write succeeds, switches the
        /// progress text to (2/3), and moves the blocking hardware reads and the screen send to a
        /// worker thread.
        /// </summary>
        private void SendSysConfig()
        {
            string tmpStr;
            if (!CustomTransform.GetLanguageString("BusyConfigScren", _hsLangTable, out tmpStr))
            {
                tmpStr = "正在配置显示屏，请稍后...";
            }
            tmpStr += "(2/3)";
            this.ResetProcessFormText(tmpStr);

            // Work runs on the thread pool so the modal progress form keeps pumping messages.
            // Every UI change or close from here goes through BeginInvoke.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Reads the sender and scan-board capabilities that fill ComPortData's
                    // function dictionaries, which are indexed just below.
                    GetScanFunctionTable();//读取发送卡信息
                    // If alignment fails, the send is abandoned with ScreenInfoError instead of
                    // writing displays with unverified UUIDs.
                    if (!AlignLocalScfgRestoreUUID())
                    {
                        BeginInvoke((Action)(() =>
                        {
                            SystemLogCtrl.Error("本地scfg恢复：对齐屏UUID失败，终止下发。");
                            this._sendSysCfgRes = SendSysConfigRes.ScreenInfoError;
                            this.CloseProcessForm();
                            this.CloseDialog(DialogResult.OK);
                        }));
                        return;
                    }
                    var workMode = default(global::LCT.Global.Global.CurWorkMode);
                    // Indexing the function dictionary throws if the key is missing; the catch
                    // below turns that into ScreenInfoError.
                    bool isMargeSend = BaseDataManager.ComPortData.Instance.ScanBoardInfo.SenderInfo.SenderFunctionDic[SendFunction.FUNSEND_SEND_220W];
                    if (isMargeSend)
                    {
                        global::LCT.Global.Global.CurWorkMode workModeA = default(global::LCT.Global.Global.CurWorkMode);
                        // When merge sending is supported, the sender's work mode is read from the
                        // hardware, stored globally and kept for the later assignment.
                        new MargeLoadContext(_serverProxy, _selectedPortName)
                            .GetSendWorkMode(ref workModeA);
                        global::LCT.Global.Global.CommonGlobal.TwoMillionMode = workModeA;
                        workMode = workModeA;
                    }

                    // Collects everything the screen send needs: the port, card type, DVI info,
                    // displays, redundancy list and the HDR and routing capabilities read above.
                    ScreenSendInfo mode = new ScreenSendInfo()
                    {
                        ServerProxy = this._serverProxy,
                        SelectedPortName = this._selectedPortName,
                        GraphicsDviInf = this._graphicsDVIInfo,
                        HwDeviceType = this._hwCardType,
                        SenderProp = this._sendProp,
                        DisplayList = this._ledDisplayInfo,
                        SenderReduInfoList = this._senderReduInfoList,
                        IsFreeRouting = BaseDataManager.ComPortData.Instance.ScanBoardInfo.SenderInfo.SenderFunctionDic[SendFunction.FUNSEND_FREE_ROUTING],
                        SupportHDR10ScanGamma = BaseDataManager.ComPortData.Instance.ScanBoardInfo.SenderInfo.SenderFunctionDic[SendFunction.FUNSEND_HDR10_SCAN_GAMMA],
                        SupportScanHDR10BitGamma = BaseDataManager.ComPortData.Instance.ScanBoardInfo.ScanFunctionDic[ScanFunction.FUNSCAN_SCANHDR10_BIT_GAMMA]
                    };
                    // The global mode is set again; without merge sending it becomes the default
                    // value of CurWorkMode.
                    global::LCT.Global.Global.CommonGlobal.TwoMillionMode = workMode;

                    // Returns once the send has started; the result comes later through
                    // SendScreen's callback.
                    this.SendScreenAndHandleResult(mode);
                }
                catch (Exception ex)
                {
                    // Any exception in this stage ends the chain with ScreenInfoError, closing the
                    // progress form and the dialog with OK.
                    BeginInvoke((Action)(() =>
                    {
                        SystemLogCtrl.Error("SendScreenInfoToHW exception: " + ex?.ToString());
                        this._sendSysCfgRes = SendSysConfigRes.ScreenInfoError;
                        this.CloseProcessForm();
                        this.CloseDialog(DialogResult.OK);
                    }));
                }
            });
        }

        /// <summary>
        /// Before a local .scfg is sent, UUIDs are aligned with the hardware by index. A display
        /// that exists on the hardware keeps its on-site UUID, and any other display gets a new
        /// GUID. It returns false when the hardware list cannot be read.
        /// </summary>
        private bool AlignLocalScfgRestoreUUID()
        {
            // Nothing to align when the file has no displays, so the send goes on.
            if (this._ledDisplayInfo == null || this._ledDisplayInfo.Count == 0)
            {
                return true;
            }

            List<ILEDDisplayInfo> onSiteDisplayList = null;
            try
            {
                // Reads the displays currently on the hardware synchronously; this runs on the
                // worker thread started by SendSysConfig.
                ResultData resData = new SyveTra.GigabitSystem.HWConfigAccessor.Accessors.CommonInfoAccessor.ScreenInfoAccessorNew(
                    this._serverProxy,
                    (int)this._hwCardType,
                    this._selectedPortName).LoadDviScreenInfoFromHW();

                if (resData.ReplyPackageResult == ReplyPackageResult.Success)
                {
                    SyveTra.GigabitSystem.HWConfigAccessor.Accessors.CommonInfoAccessor.ScreenDviInfoObj accessor =
                        resData.GetDataObject as SyveTra.GigabitSystem.HWConfigAccessor.Accessors.CommonInfoAccessor.ScreenDviInfoObj;
                    if (accessor != null && accessor.DisplayInfoList != null)
                    {
                        onSiteDisplayList = accessor.DisplayInfoList;
                    }
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("本地scfg恢复读取现场屏UUID异常: " + ex?.ToString());
                return false;
            }

            // A failed or empty reply leaves the list null, and alignment is refused rather than
            // guessed.
            if (onSiteDisplayList == null)
            {
                SystemLogCtrl.Error("本地scfg恢复：未能读取现场屏信息，无法安全对齐UUID。");
                return false;
            }

            // Example: three displays in the file and two on site with UUIDs. Displays 0 and 1
            // take the site UUIDs and display 2 gets a new GUID. A site entry with an empty UUID
            // also leads to a new GUID.
            for (int i = 0; i < this._ledDisplayInfo.Count; i++)
            {
                if (i < onSiteDisplayList.Count && !string.IsNullOrEmpty(onSiteDisplayList[i].UUID))
                {
                    string oldUuid = this._ledDisplayInfo[i].UUID;
                    this._ledDisplayInfo[i].UUID = onSiteDisplayList[i].UUID;
                    // Only an actual change is logged; the comparison ignores case.
                    if (!string.Equals(oldUuid, onSiteDisplayList[i].UUID, StringComparison.OrdinalIgnoreCase))
                    {
                        SystemLogCtrl.Info($"本地scfg恢复：屏[{i}]保留现场UUID，忽略备份UUID。");
                    }
                }
                else
                {
                    this._ledDisplayInfo[i].UUID = Guid.NewGuid().ToString();
                    SystemLogCtrl.Info($"本地scfg恢复：屏[{i}]按新增生成UUID。");
                }
            }

            return true;
        }

        /// <summary>
        /// Starts the screen send and routes both the immediate state and the later callback to the
        /// same close-out on the UI thread.
        /// </summary>
        private void SendScreenAndHandleResult(ScreenSendInfo mode)
        {
                ScreenManager sceMgr = new ScreenManager(mode);
                // The callback may arrive on another thread, so its handling is posted with
                // BeginInvoke.
                ScreenState state = sceMgr.SendScreen((sender, e) =>
                {
                    BeginInvoke((Action)(() =>
                    {
                        // Only WriteCompete moves on to stage three; any other result records
                        // ScreenInfoError.
                        if (e.Result == CompeleteResult.WriteCompete)
                        {
                        #region 发送卡参数
                            this.HandleSendScreenSuccess();
                        #endregion
                        }
                        else
                        {
                            SystemLogCtrl.Error("ScreenManager.SendScreen callback failed.");
                            this._sendSysCfgRes = SendSysConfigRes.ScreenInfoError;
                        }

                        // Whatever the result, the progress form and the dialog close with OK; the
                        // caller tells success from failure through SendSysCfgRes.
                        this.CloseProcessForm();
                        this.CloseDialog(DialogResult.OK);
                    }));
                });
                // Any state other than Init means the send did not start, and the dialog closes at
                // once with ScreenInfoError.
                if (state != ScreenState.Init)
                {
                    BeginInvoke((Action)(() =>
                    {
                        SystemLogCtrl.Error("ScreenManager.SendScreen failed: " + state.ToString());
                        this._sendSysCfgRes = SendSysConfigRes.ScreenInfoError;
                        this.CloseProcessForm();
                        this.CloseDialog(DialogResult.OK);
                    }));
                }
        }

        /// <summary>
        /// Stage three, run on the UI thread from the send callback. It refreshes the per-port
        /// caches, sends sync-video data, saves to flash, and records the result; the caller closes
        /// the dialog afterwards.
        /// </summary>
        private void HandleSendScreenSuccess()
        {
            string tmpStr;
            if (!CustomTransform.GetLanguageString("BusyConfigScren", _hsLangTable, out tmpStr))
            {
                tmpStr = "正在配置显示屏，请稍后...";
            }
            tmpStr += "(3/3)";
            this.ResetProcessFormText(tmpStr);

        #region 保存发送卡映射表缓存
            // The caches are rebuilt with the current port's lists before the hardware steps, so
            // they are updated even if the save below fails.
            this._senderRedundancyDic = this.ResetCommRedundancyInfoList(this._selectedPortName, this._senderReduInfoList);
            this._senderModulationInfoDic = this.ResetCommSenderModulationInfoList(this._selectedPortName, this._senderModulationInfoList);
        #endregion
        #region 发送同显参数并将参数保存到FLASH
            // A sync-video failure is recorded as FrameRateError and the flash save is skipped.
            if (this.SendSyncVideoDataByMarsDataSend())
            {
                // The flash save blocks this thread with its delays while the progress form is
                // shown.
                if (this.SaveConfigToFlashSynchronously())
                {
                    // After a successful save, the monitor client is told to update.
                    MonitorClient.Instance().SendCommand(2, "Update", null);
                    this._sendSysCfgRes = SendSysConfigRes.Success;
                    return;
                }

                // Sync data was sent but the flash save failed; this is recorded as
                // ScreenInfoError.
                this._sendSysCfgRes = SendSysConfigRes.ScreenInfoError;
                return;
            }

            this._sendSysCfgRes = SendSysConfigRes.FrameRateError;
            return;
        #endregion
        }

        /// <summary>
        /// Sends the file's sync-video data in 6-byte records: byte 0 is the sender index and bytes
        /// 1 to 5 are the payload written to that sender. It returns false on the first failed
        /// write.
        /// </summary>
        private bool SendSyncVideoDataByMarsDataSend()
        {
            // A missing or empty array, or one whose length is not a multiple of 6, is skipped and
            // treated as success.
            if (this._sysParaCfg == null || this._sysParaCfg.SyncVideoData == null || this._sysParaCfg.SyncVideoData.Length == 0 || (this._sysParaCfg.SyncVideoData.Length % 6) > 0)
            {
                return true;
            }

            string syncSendCmdTag = "SendVideoSyncData";
            for (int i = 0; i < this._sysParaCfg.SyncVideoData.Length; i = i + 6)
            {
                string Tag = syncSendCmdTag;
                // Only the last record's tag gets "_Complete". With 12 bytes, the record at i = 0
                // uses the plain tag and the one at i = 6 the completed one, since 6 + 6 >= 12.
                if ((i + 6) >= this._sysParaCfg.SyncVideoData.Length)
                {
                    Tag += "_Complete";
                }

                // The 5-byte payload leaves out the leading sender byte of the record.
                byte[] mempty = new byte[5];
                mempty[0] = this._sysParaCfg.SyncVideoData[i + 1];
                mempty[1] = this._sysParaCfg.SyncVideoData[i + 2];
                mempty[2] = this._sysParaCfg.SyncVideoData[i + 3];
                mempty[3] = this._sysParaCfg.SyncVideoData[i + 4];
                mempty[4] = this._sysParaCfg.SyncVideoData[i + 5];

                ScanBoardPositionNew position = new ScanBoardPositionNew()
                {
                    SenderIndex = (int)this._sysParaCfg.SyncVideoData[i + 0],
                    PortIndex = 0,
                    ScanBdIndex = 0
                };

                // Each write is synchronous, so the records go out in order and the loop stops at
                // the first failure.
                if (!MarsDataSend.SendCommandBySender(this._serverProxy, position, (uint)AddressMapping.Sender_EnableSyncAndTotalDataAddr, Tag, mempty))
                {
                    SystemLogCtrl.Error("SendSyncVideoDataByMarsDataSend failed.");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Saves to flash through the static sequence below, using this form's proxy and port.
        /// </summary>
        private bool SaveConfigToFlashSynchronously()
        {
            return SaveConfigToFlashSynchronously(this._serverProxy, this._selectedPortName);
        }

        /// <summary>The save sequence above for a proxy and port (also Form_LEDScreenConfig's save to the hardware).</summary>
        internal static bool SaveConfigToFlashSynchronously(ILCTServerBaseProxy serverProxy, string selectedPortName)
        {
            // Sends the three save commands one after another and waits after the first two. It
            // returns false at the first step that fails and true only when all three are
            // accepted.
            if (serverProxy == null)
            {
                return false;
            }

            uint timeOut = SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT;
            // A proxy that is not an LCTServerMessageProxy gets a timeout 10000 larger for the
            // special packet.
            if (!(serverProxy is LCTServerMessageProxy))
            {
                timeOut = (uint)(SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT + 10000);
            }

            int offset;

            // 1. SetSaveSendCardsParameters
            if (!CommonMarsTransportOperate.SendStartRequestSpecialPacke(serverProxy, SpecialPackID.SAVE_PARAMS_ID, (ushort)timeOut, out offset))
            {
                SystemLogCtrl.Error("SaveConfigToFlashSynchronously start special pack failed.");
                return false;
            }
            // Step one saves the sender parameters, broadcast to all senders. The 32-bit address
            // is split into its high and low 16-bit halves; 0x12345678 would give 0x1234 and
            // 0x5678.
            if (!CommonMarsTransportOperate.CommonSendCommandEx(Nova.Lct.Framework.Common.DataType.Config, serverProxy, selectedPortName, 0xFE,
                    SystemAddress.SENDER_BROADCAST_ADDRESS, 0, 0, 0,
                    (ushort)(AddressMapping.SaveSendCardsParametersAddr >> 16),
                    unchecked((ushort)(AddressMapping.SaveSendCardsParametersAddr)),
                    SpecialPackID.SAVE_PARAMS_ID,
                    CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT,
                    "SetSaveSendCardsParameters",
                    false,
                    new byte[1], null, 0))
            {
                SystemLogCtrl.Error("SaveConfigToFlashSynchronously SetSaveSendCardsParameters failed.");
                return false;
            }
            // The wait scales with SAVE_PARAMS_TIMEOUT (times 1000) so the hardware can finish
            // before the next step starts.
            CustomTransform.Delay(SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT * 1000, 60);

            // 2. SetSaveDistributeParameters
            if (!CommonMarsTransportOperate.CommonSendCommandEx(Nova.Lct.Framework.Common.DataType.Config, serverProxy, selectedPortName, 0xFE,
                    SystemAddress.SENDER_BROADCAST_ADDRESS, 3,
                    SystemAddress.PORT_BROADCAST_ADDRESS,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    (ushort)(AddressMapping.SaveDistributeParameterAddr >> 16),
                    unchecked((ushort)(AddressMapping.SaveDistributeParameterAddr)),
                    SpecialPackID.SAVE_PARAMS_ID,
                    CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT,
                    "SetSaveDistributeParameters",
                    false,
                    new byte[1], null, 0))
            {
                SystemLogCtrl.Error("SaveConfigToFlashSynchronously SetSaveDistributeParameters failed.");
                return false;
            }
            CustomTransform.Delay(SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT * 1000, 60);

            // 3. SetParameterStore2SpiFlash
            if (!CommonMarsTransportOperate.CommonSendCommandEx(Nova.Lct.Framework.Common.DataType.Config, serverProxy, selectedPortName, 0xFE,
                    SystemAddress.SENDER_BROADCAST_ADDRESS, 1,
                    SystemAddress.PORT_BROADCAST_ADDRESS,
                    SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                    (ushort)(AddressMapping.ParameterStore2SpiFlashAddr >> 16),
                    unchecked((ushort)((AddressMapping.ParameterStore2SpiFlashAddr))),
                    SpecialPackID.SAVE_PARAMS_ID,
                    CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT,
                    "SetParameterStore2SpiFlash",
                    false,
                    new byte[1], null, 0))
            {
                SystemLogCtrl.Error("SaveConfigToFlashSynchronously SetParameterStore2SpiFlash failed.");
                return false;
            }

            // Reached only after all three commands were accepted.
            return true;
        }

        /// <summary>
        /// Completion of the scan-board write. Success moves on to SendSysConfig; failure ends the
        /// chain with ScanBdInfoError and closes with OK.
        /// </summary>
        private void WriteScanBdCofigCompletedNew(WriteConfigRes res)
        {
            if (res == WriteConfigRes.WriteSuccess)
            {
                this.SendSysConfig();
            }
            else
            {
                this._sendSysCfgRes = SendSysConfigRes.ScanBdInfoError;
                this.CloseProcessForm();
                this.CloseDialog(DialogResult.OK);
            }
        }

        ///获取扫描板功能表
        private void GetScanFunctionTable()
        {
            // Reads the sender link, finds a scan-board position to query, resets the device
            // state, and then reads the scan-board and sender capabilities.
            DeviceConfigManager _devCfg = new DeviceConfigManager(this._selectedPortName, this._serverProxy);
            bool Result = _devCfg.ReadSenderLink();//读取发送能力
            ScanBoardPositionNew scanBdMontPos = new ScanBoardPositionNew();
            // The position is looked up only when the link read succeeded.
            if (Result)
            {
                Result = _devCfg.GetSBPosition(out scanBdMontPos);
            }
            _devCfg.RestDeviceState();
            // If the link or position read failed, the scan-board function read is called with its
            // flag set to true instead of false.
            if (Result)
            {
                _devCfg.ReadScandBoardFunction(scanBdMontPos, false);
            }
            else
            {
                _devCfg.ReadScandBoardFunction(scanBdMontPos, true);
            }
            _devCfg.ReadSenderFunction(scanBdMontPos);//读取当前发送卡的特性
        }

        /// <summary>
        /// Broadcasts the master/slave flag for the given port index and then waits briefly; the
        /// reply is not examined here.
        /// </summary>
        private void SendMasterPortFlag(int portIndex)
        {
            PackageRequestWriteData packageRequest = TGProtocolParser.SetMasterOrSlave(this._selectedPortName, 255,
                CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT,
                "WriteMasterFlagComplete",
                false,
                portIndex, true, null, null, false, "MasterOrBackUpSateConfig");
            this._serverProxy.SendRequestWriteData(packageRequest);
            CustomTransform.Delay(10, 1);
        }

        ///重置通讯口屏信息列表
        private Dictionary<string, List<ILEDDisplayInfo>> ResetCommDisplayInfoList(string commPortName, List<ILEDDisplayInfo> ledDisplayInfoList)
        {
            // Returns a new dictionary with every cached port entry plus this port's list added or
            // replaced; the cached lists themselves are shared, not copied.
            Dictionary<string, List<ILEDDisplayInfo>> _tmpCommPortInfoCacheDic = new Dictionary<string, List<ILEDDisplayInfo>>();
            foreach (string str in this._allCommPortLedDisplayDic.Keys)
            {
                List<ILEDDisplayInfo> ledDisplayInfoList1 = this._allCommPortLedDisplayDic[str];
                _tmpCommPortInfoCacheDic.Add(str, ledDisplayInfoList1);
            }
            if (_tmpCommPortInfoCacheDic.ContainsKey(commPortName))
            {
                _tmpCommPortInfoCacheDic[commPortName] = ledDisplayInfoList;
            }
            else
            {
                _tmpCommPortInfoCacheDic.Add(commPortName, ledDisplayInfoList);
            }
            return _tmpCommPortInfoCacheDic;
        }

        /// <summary>
        /// Frame-rate write completion. It re-enters itself on the UI thread through Invoke if
        /// needed and then hands the result and tag to RequestComplete.
        /// </summary>
        private void WriteFrameRateCompleted(object sender, CompletePackageRequestEventArgs e)
        {
            if (!this.InvokeRequired)
            {
                if (e.Request != null)
                {
                    string strTag = e.Request.Tag;
                    this.RequestComplete(e.Request.PackResult, e.Request.CommResult, (AckResults)e.Request.AckCode, strTag, e.Request);
                }
            }
            else
            {
                CompletePackageRequestEventHandler dele = new CompletePackageRequestEventHandler(WriteFrameRateCompleted);
                this.Invoke(dele, new object[] { sender, e });
            }
        }

        private void RequestComplete(PackageResults packageRes, Nova.IO.Port.CommResults comRes, AckResults ackType, string strTag, PackageBase pack)
        {
            // A request counts as successful only when ack, transport and package results are all
            // OK.
            if (ackType == AckResults.OK && comRes == Nova.IO.Port.CommResults.OK && packageRes == PackageResults.Success)
            {
                // A successful frame-rate write continues the local-file chain with the scan-board
                // parameters.
                if (strTag == FrmSysConfigMode.CONNECTION_SETFRAMERATE)// 本地配置
                {
                    this.SendSysConfigFile();
                }
                else if (strTag == "SendVideoSyncData_Complete")
                {
                    // The completion of the last sync-video record continues with the
                    // callback-based flash save.
                    this.WriteVideoSyncDataCompleted(WriteConfigRes.WriteSuccess);
                }
                return;
            }
            else
            {
                // A failure on either tag ends the chain with FrameRateError; failures on other
                // tags are ignored here.
                if (strTag == FrmSysConfigMode.CONNECTION_SETFRAMERATE ||
                    strTag == "SendVideoSyncData_Complete")
                {
                    this._sendSysCfgRes = SendSysConfigRes.FrameRateError;
                    this.CloseProcessForm();
                    this.CloseDialog(DialogResult.OK);
                }
            }
        }

        /// <summary>
        /// Success starts the callback-based flash save; failure ends the chain with
        /// ReduInforError.
        /// </summary>
        private void WriteVideoSyncDataCompleted(WriteConfigRes res)
        {
            if (res == WriteConfigRes.WriteSuccess)
            {
                this.SaveConfigToFlash();
            }
            else
            {
                this._sendSysCfgRes = SendSysConfigRes.ReduInforError;
                this.CloseProcessForm();
                this.CloseDialog(DialogResult.OK);
            }
        }

        /// <summary>
        /// Starts the callback-based flash save: save sender parameters, then distribute
        /// parameters, then store to SPI flash. Each step is sent from the previous step's
        /// completion handler.
        /// </summary>
        private void SaveConfigToFlash()
        {
            SpecialPackageRequest specialPack = null;
            uint timeOut = CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT;

            // As in the static sequence, a proxy that is not an LCTServerMessageProxy gets a
            // special-packet timeout 10000 larger; the command timeout is the same either way.
            if (this._serverProxy is LCTServerMessageProxy)
            {
                specialPack = new SpecialPackageRequest(SpecialPackID.SAVE_PARAMS_ID, SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT);
                timeOut = CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT;
            }
            else
            {
                specialPack = new SpecialPackageRequest(SpecialPackID.SAVE_PARAMS_ID, (ushort)(SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT + 10000));
                timeOut = CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT;
            }

            // Waits before opening the special packet so earlier writes can settle.
            CustomTransform.Delay(2000, 30);
            int offset;
            this._serverProxy.SendStartRequestSpecialPacke(specialPack, out offset);
            //保存发送卡参数到FLASH
            if (this._serverProxy != null)
            {
                PackageRequestWriteData packageRequest = TGProtocolParser.SetSaveSendCardsParameters(this._selectedPortName, SystemAddress.SENDER_BROADCAST_ADDRESS,
                    CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT,
                    "SetSaveSendCardsParameters",
                    false,
                    0,
                    null,
                    new CompletePackageRequestEventHandler(this.SetSaveSendCardsParametersCallBack));
                // Reserved2 ties the request to the save special packet opened above.
                packageRequest.Reserved2 = SpecialPackID.SAVE_PARAMS_ID;
                this._serverProxy.SendRequestWriteData(packageRequest);
            }
        }

        /// <summary>
        /// Second step of the save chain. On success it waits for the save timeout and then sends
        /// the SPI-flash store, whose completion goes to CompleteRequestDealing.
        /// </summary>
        private void SetSaveDistributeParametersCallBack(object sender, CompletePackageRequestEventArgs e)
        {
            if (!this.InvokeRequired)
            {
                PackageRequestWrite writePkg = (PackageRequestWrite)e.Request;
                if (writePkg != null)
                {
                    // The wait runs before the result is checked, so it also happens on failure.
                    CustomTransform.Delay((int)(SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT * 1000), 60);
                    string strTag = writePkg.Tag;
                    // Ack code 0 together with OK transport and package results is the only
                    // outcome that moves the chain on; otherwise no further request is sent from
                    // here.
                    if ((writePkg.PackResult == PackageResults.Success && writePkg.CommResult == Nova.IO.Port.CommResults.OK) && (writePkg.AckCode == 0))
                    {
                        PackageRequestWriteData packageRequest = TGProtocolParser.SetParameterStore2SpiFlash(this._selectedPortName, SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS, SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                            CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT,
                            "SetParameterStore2SpiFlash",
                            false,
                            0,
                            null,
                            new CompletePackageRequestEventHandler(this.CompleteRequestDealing));

                        packageRequest.Reserved2 = SpecialPackID.SAVE_PARAMS_ID;
                        this._serverProxy.SendRequestWriteData(packageRequest);
                        return;
                    }
                }
            }
            else
            {
                CompletePackageRequestEventHandler dele = new CompletePackageRequestEventHandler(SetSaveDistributeParametersCallBack);
                this.Invoke(dele, new object[] { sender, e });
            }
        }

        /// <summary>
        /// First step of the save chain. On success it waits and then sends the
        /// distribute-parameter save, handled by SetSaveDistributeParametersCallBack.
        /// </summary>
        private void SetSaveSendCardsParametersCallBack(object sender, CompletePackageRequestEventArgs e)
        {
            if (!this.InvokeRequired)
            {
                PackageRequestWrite writePkg = (PackageRequestWrite)e.Request;
                if (writePkg != null)
                {
                    CustomTransform.Delay((int)(SpecialPackTimeOut.SAVE_PARAMS_TIMEOUT * 1000), 60);

                    string strTag = writePkg.Tag;
                    if ((writePkg.PackResult == PackageResults.Success && writePkg.CommResult == Nova.IO.Port.CommResults.OK) && (writePkg.AckCode == 0))
                    {
                        PackageRequestWriteData packageRequest = TGProtocolParser.SetSaveDistributeParameters(this._selectedPortName, SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS, SystemAddress.SCANBOARD_BROADCAST_ADDRESS,
                            CommandTimeOut.SENDER_SAVEPARAMS_TIMEOUT,
                            "SetSaveDistributeParameters",
                            false,
                            0,
                            null,
                            new CompletePackageRequestEventHandler(this.SetSaveDistributeParametersCallBack));
                        packageRequest.Reserved2 = SpecialPackID.SAVE_PARAMS_ID;
                        this._serverProxy.SendRequestWriteData(packageRequest);
                        return;
                    }
                }
            }
            else
            {
                CompletePackageRequestEventHandler dele = new CompletePackageRequestEventHandler(SetSaveSendCardsParametersCallBack);
                this.Invoke(dele, new object[] { sender, e });
            }
        }

        /// <summary>
        /// Last step of the save chain. On success it refreshes the per-port caches, tells the
        /// monitor client to update, records Success, and closes the progress form and the dialog
        /// with OK.
        /// </summary>
        private void CompleteRequestDealing(object sender, CompletePackageRequestEventArgs e)
        {
            if (!this.InvokeRequired)
            {
                PackageRequestWrite writePkg = (PackageRequestWrite)e.Request;
                if (writePkg != null)
                {

                    string strTag = writePkg.Tag;
                    if ((writePkg.PackResult == PackageResults.Success && writePkg.CommResult == Nova.IO.Port.CommResults.OK) && (writePkg.AckCode == 0))
                    {
                        //保存发送卡映射表缓存
                        this._senderRedundancyDic = this.ResetCommRedundancyInfoList(this._selectedPortName, this._senderReduInfoList);
                        // Refreshed only after the final store succeeds, which matches the order
                        // used in HandleSendScreenSuccess.
                        this._senderModulationInfoDic = this.ResetCommSenderModulationInfoList(this._selectedPortName, this._senderModulationInfoList);

                        string tmpStr = "";
                        if (!CustomTransform.GetLanguageString("FinishConfiguring", _hsLangTable, out tmpStr))
                        {
                            tmpStr = "完成显示屏配置！";
                        }
                        // The finishing text read above is not shown; the dialog closes right
                        // after.
                        MonitorClient.Instance().SendCommand(2, "Update", null);

                        this._sendSysCfgRes = SendSysConfigRes.Success;
                        this.CloseProcessForm();
                        this.CloseDialog(DialogResult.OK);
                    }
                }
                return;
            }
            else
            {
                CompletePackageRequestEventHandler dele = new CompletePackageRequestEventHandler(CompleteRequestDealing);
                this.Invoke(dele, new object[] { sender, e });
            }
        }

        ///重置通讯口冗余映射列表
        private Dictionary<string, List<SenderRedundancyInfo>> ResetCommRedundancyInfoList(string commPortName, List<SenderRedundancyInfo> redundancyInfoList)
        {
            //读写冗余映射时，将当前屏信息缓存到相应的通讯口
            Dictionary<string, List<SenderRedundancyInfo>> _tmpCommPortInfoCacheDic = new Dictionary<string, List<SenderRedundancyInfo>>();
            // Copies every port's cached redundancy list into a new dictionary, then adds or
            // replaces this port's entry, so other ports' caches are kept.
            foreach (string str in this._senderRedundancyDic.Keys)
            {
                List<SenderRedundancyInfo> ledDisplayInfoList1 = this._senderRedundancyDic[str];
                _tmpCommPortInfoCacheDic.Add(str, ledDisplayInfoList1);
            }
            if (_tmpCommPortInfoCacheDic.ContainsKey(commPortName))
            {
                _tmpCommPortInfoCacheDic[commPortName] = redundancyInfoList;
            }
            else
            {
                _tmpCommPortInfoCacheDic.Add(commPortName, redundancyInfoList);
            }
            return _tmpCommPortInfoCacheDic;
        }

        ///重置通讯口发送卡调制信息列表
        private Dictionary<string, List<SenderModulationInfo>> ResetCommSenderModulationInfoList(string commPortName, List<SenderModulationInfo> senderModulationInfoList)
        {
            // Same rebuild for modulation lists: other ports are kept, and the current port's
            // entry is added or replaced.
            Dictionary<string, List<SenderModulationInfo>> _tmpCommPortInfoCacheDic = new Dictionary<string, List<SenderModulationInfo>>();
            foreach (string str in this._senderModulationInfoDic.Keys)
            {
                List<SenderModulationInfo> ledDisplayInfoList1 = this._senderModulationInfoDic[str];
                _tmpCommPortInfoCacheDic.Add(str, ledDisplayInfoList1);
            }
            if (_tmpCommPortInfoCacheDic.ContainsKey(commPortName))
            {
                _tmpCommPortInfoCacheDic[commPortName] = senderModulationInfoList;
            }
            else
            {
                _tmpCommPortInfoCacheDic.Add(commPortName, senderModulationInfoList);
            }
            return _tmpCommPortInfoCacheDic;
        }

        /// <summary>
        /// Hides the method group in module-cabinet mode and shows it otherwise; in cabinet mode
        /// the title also becomes the one-click configuration text.
        /// </summary>
        private void ChangeUIShow(ScreenConfigType type)
        {
            if (type == ScreenConfigType.ModuleCabinetScreenConfig)
            {
                this.grpConfig.Visible = false;
            }
            else
            {
                this.grpConfig.Visible = true;
            }

            // Reads the field rather than the argument; the ScreenConfigType setter assigns the
            // field before calling, so both agree.
            if (this._screenConfigType == ScreenConfigType.ModuleCabinetScreenConfig)
            {
                string tmpStr = "";
                if (!CustomTransform.GetLanguageString("SmartScreenConfig", _hsLangTable, out tmpStr))
                {
                    tmpStr = "一键配置";
                }
                this.Text = tmpStr;
            }
        }

        /// <summary>
        /// Closes the dialog with the given result from any thread. It marshals to the UI thread
        /// with Invoke and sets _isFormClosed first so late text updates are dropped.
        /// </summary>
        private void CloseDialog(DialogResult res)
        {
            if (!this.InvokeRequired)
            {
                this._isFormClosed = true;
                this.DialogResult = res;
                this.Close();
            }
            else
            {
                FrmSysConfigMode.CloseDialogDele dele = new CloseDialogDele(this.CloseDialog);
                this.Invoke(dele, new object[] { res });
            }
        }

        /// <summary>
        /// 安全的用模态的方式打开进度条窗体
        /// </summary>
        /// <param name="msg"></param>
        protected virtual void ShowProcessForm(string msg, bool isShowCancelButton)
        {

            // Opens the progress form modally on the UI thread; this call blocks until
            // CloseProcessForm closes it.
            if (!this.InvokeRequired)
            {
                if (this._processForm == null || this._processForm.IsDisposed)
                {
                    this._processForm = new Form_ProcessingEx();
                }
                else
                {
                    this._processForm.Dispose();
                }
                // A new form is built on every call, so the progress form is always a fresh,
                // undisposed instance.
                this._processForm = new Form_ProcessingEx();

                this._processForm.StartPosition = FormStartPosition.CenterParent;
                // Owner together with CenterParent centres the progress form over this dialog.
                this._processForm.Owner = this;
                this._processForm.IsShowCancelButton = isShowCancelButton;
                this._processForm.ProcessText = msg;
                this._processForm.ShowDialog();
            }
            else
            {
                FrmSysConfigMode.ShowProcessFormDele dele = new ShowProcessFormDele(this.ShowProcessForm);
                this.Invoke(dele, new object[] { msg, isShowCancelButton });
            }
        }

        /// <summary>
        /// 安全的关闭进度条窗体
        /// </summary>
        protected virtual void CloseProcessForm()
        {
            // Closes and disposes the progress form on the UI thread; an already disposed or
            // missing form is ignored.
            if (!this.InvokeRequired)
            {
                if (this._processForm != null && !this._processForm.IsDisposed)
                {
                    this._processForm.Close();
                    this._processForm.Dispose();
                }
            }
            else
            {
                FrmSysConfigMode.CloseProcessFormDele dele = new CloseProcessFormDele(this.CloseProcessForm);
                this.Invoke(dele);
            }
        }

        protected virtual void ResetProcessFormText(string msg)
        {
            // After CloseDialog has run, text updates are ignored even if a callback still
            // arrives.
            if (this._isFormClosed)
            {
                return;
            }
            if (!this.InvokeRequired)
            {
                if (this._processForm != null && !this._processForm.IsDisposed)
                {
                    this._processForm.ProcessText = msg;
                }
            }
            else
            {
                FrmSysConfigMode.ResetProcessFormTextDele dele = new ResetProcessFormTextDele(this.ResetProcessFormText);
                this.Invoke(dele, new object[] { msg });
            }
        }

        /// <summary>
        /// 安全地使用自定义的MessageBox对话框来显示消息，避免此时线程出现未捕获的异常
        /// </summary>
        /// <param name="parent">指示模式对话框的所有者窗口</param>
        /// <param name="msg">弹框显示的消息</param>
        /// <param name="title">弹框显示的标题</param>
        /// <param name="buttons">弹框上的按钮的类型</param>
        /// <param name="icon">弹框上的图标的类型</param>
        /// <returns></returns>
        protected virtual DialogResult ShowCustomMessageBox(Form parent, string msg, string title, MessageBoxButtons buttons, MessageBoxIconType icon)
        {
            // Shows the message box on the UI thread; from a worker it blocks on Invoke and
            // returns the user's answer.
            if (!this.InvokeRequired)
            {
                return CustomMessageBox.ShowCustomMessageBox(parent, msg, title, buttons, icon);
            }
            else
            {
                FrmSysConfigMode.ShowCustomMessageBoxDele dele = new ShowCustomMessageBoxDele(this.ShowCustomMessageBox);
                return (DialogResult)this.Invoke(dele, new object[] { parent, msg, title, buttons, icon });
            }

        }

        /// <summary>扫描板参数配置信息序列化处理</summary>
        /// <param name="saveFileName">配置文件名称</param>
        /// <returns>成功返回ture，失败返回false</returns>
        protected bool SaveScanBdConfig(string saveFileName)
        {
            // Writes the current scan-board parameters as XML to the given file and returns false
            // after logging any exception.
            StreamWriter fs = null;
            string tmpStr = string.Empty;
            try
            {
                // Registering the chip manager's extended property types lets the serializer write
                // scan-board properties that hold those derived types.
                List<Type> extendPropertyTypeList = new List<Type>(ChipDataMaker.GetExtendPropertyTypeArr());
                XmlSerializer serializer = new XmlSerializer(typeof(ScanBoardProperty), extendPropertyTypeList.ToArray());
                fs = new StreamWriter(saveFileName);
                XmlWriter writer = XmlWriter.Create(fs);
                serializer.Serialize(fs, this._scanBdProperty);
                fs.Close();
                return true;

            }
            catch (Exception e)
            {
                SystemLogCtrl.Error(e.ToString());
                return false;
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                }
            }
        }
        #region 静态字段

        /// <summary>
        /// String tables shared by all instances of this dialog; UpdateLanguage loads them. Every
        /// lookup in this file has a built-in Chinese fallback for when a key is not found.
        /// </summary>
        private static Hashtable _hsLangTable = null;
        private static Hashtable _hsProtocalTable = null;

        #endregion

        #endregion
        #region ILCTForm接口实现部分 支持多语言，字体设置类

        /// <summary>
        /// Applies the language file to this form's controls, loads the shared string tables, and
        /// caches the NCP text with a fallback.
        /// </summary>
        public bool UpdateLanguage(string langFileName, string proxyLangName)
        {
            MultiLanguageUtils.UpdateLanguage(langFileName, this);
            MultiLanguageUtils.ReadLanguageResource(langFileName, "FormMain_String", out FrmSysConfigMode._hsLangTable);
            MultiLanguageUtils.ReadLanguageResource(proxyLangName, "ProtocolEnum_Interface", out FrmSysConfigMode._hsProtocalTable);
            if (!CustomTransform.GetLanguageString("NoSupportNCP", _hsLangTable, out _strSupportNCP))
            {
                _strSupportNCP = "存在接收卡程序版本不支持rcfgx配置，无法再次更新程序";
            }
            return true;
        }

        /// <summary>
        /// 更新字体。
        /// </summary>
        /// <param name="font"></param>
        /// <returns></returns>
        public bool UpdateFont(Font font)
        {

            // Reports success without changing any font.
            return true;
        }

        #endregion

        #region 新增属性部分

        /// <summary>
        /// Must be set before AllCommPortLedDisplayDic, whose setter fills the port list from this
        /// proxy.
        /// </summary>
        [Browsable(false)]
        public ILCTServerBaseProxy ServerProxy
        {
            get { return this._serverProxy; }
            set { this._serverProxy = value; }
        }

        [Browsable(false)]
        public List<ILEDDisplayInfo> LEDDisplayInfo
        {
            get
            {
                return this._ledDisplayInfo;
            }
            set
            {
                this._ledDisplayInfo = value;
            }
        }
        private List<SenderRedundancyInfo> _senderReduInfoList = new List<SenderRedundancyInfo>();

        [Browsable(false)]
        public List<SenderRedundancyInfo> SenderReduInfoList
        {
            get
            {
                return this._senderReduInfoList;
            }
            set
            {
                this._senderReduInfoList = value;
            }
        }

        [Browsable(false)]
        public List<SenderModulationInfo> SenderModulationInfoList
        {
            get
            {
                return this._senderModulationInfoList;
            }
            set
            {
                this._senderModulationInfoList = value;
            }
        }
        private List<SenderModulationInfo> _senderModulationInfoList = new List<SenderModulationInfo>();

        [Browsable(false)]
        public string SelectedPortName
        {
            get
            {
                return this._selectedPortName;
            }
            set
            {
                this._selectedPortName = value;
            }
        }
        private string _selectedPortName = string.Empty;

        [Browsable(false)]
        public ScanBoardProperty ScanBoardProp
        {
            get
            {
                return this._scanBdProperty;
            }
            set
            {
                this._scanBdProperty = value;
            }
        }

        [Browsable(false)]
        public SenderProperty SenderProp
        {
            get
            {
                return _sendProp;
            }
            set
            {
                _sendProp = value;
            }
        }
        private SenderProperty _sendProp = new SenderProperty();
        /// <summary>
        /// 扫描板驱动芯片相关属性字典  键：芯片型号 值：属性
        /// </summary>
        [Browsable(false)]
        public Dictionary<ChipType, ChipInfo> ChipBuildInAttributeDict
        {
            get
            {
                return this._chipBuildInAttributeDict;
            }
            set
            {
                this._chipBuildInAttributeDict = value;
            }
        }

        [Browsable(false)]
        public GraphicsDVIPortInfo GraphicsDVIInfo
        {
            get { return this._graphicsDVIInfo; }
            set { this._graphicsDVIInfo = value; }
        }

        public DirScannerPropertyGroup DirScannerPropertyGroupInfo
        {
            get { return this._dirScannerPropertyGroup; }
            set { this._dirScannerPropertyGroup = value; }
        }
        [Browsable(false)]
        public VersionConfig VersionConfigInfo
        {
            get { return this._versionConfig; }
            set { this._versionConfig = value; }
        }

        /// <summary>
        /// 当前使用的接收卡的类型，TS802D，TS924,RV908
        /// </summary>
        [Browsable(false)]
        public NSCardType HWCardType
        {
            get
            {
                return this._hwCardType;
            }
            set
            {
                this._hwCardType = value;
            }
        }
        private NSCardType _hwCardType = NSCardType.TS802D;

        public Dictionary<string, SenderProperty> SenderPropDict
        {
            get { return this._senderPropDict; }
            set { this._senderPropDict = value; }
        }
        public Dictionary<string, SenderProperty> _senderPropDict = new Dictionary<string, SenderProperty>();

        public BaseDataManager.Mode.ScanBorad.ScanBoardCardVer ScanBoardInfo;

        public SendSysConfigRes SendSysCfgRes
        {
            get { return this._sendSysCfgRes; }
            set { this._sendSysCfgRes = value; }
        }
        private SendSysConfigRes _sendSysCfgRes = SendSysConfigRes.Success;

        [Browsable(false)]
        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic
        {
            get
            {
                return this._allCommPortLedDisplayDic;
            }
            set
            {
                // Assigning the cache also rebuilds the port list from the proxy's equipment
                // table, keeping only system-controller ports.
                this._allCommPortLedDisplayDic = value;
                if (_serverProxy != null)
                {
                    string[] eqPortArr = new string[_serverProxy.EquipmentTable.Keys.Count];
                    this.comboBox_SerilPort.Items.Clear();
                    // The equipment keys are copied under the proxy's equipment lock before the
                    // table is read.
                    lock (_serverProxy.EquimentObject)
                    {
                        _serverProxy.EquipmentTable.Keys.CopyTo(eqPortArr, 0);
                        for (int i = 0; i < eqPortArr.Length; i++)
                        {
                            if (CustomTransform.IsSystemController((int)_serverProxy.EquipmentTable[eqPortArr[i]].ModuleID))
                            {
                                comboBox_SerilPort.Items.Add(eqPortArr[i]);
                            }
                        }
                    }
                    // With more than one port, a blank first entry makes the user choose. With
                    // exactly one port, that port is selected at once. Example: two controllers
                    // give ["", A, B] with the blank selected.
                    if (comboBox_SerilPort.Items.Count > 1)
                    {
                        comboBox_SerilPort.Items.Insert(0, "");
                    }
                    if (comboBox_SerilPort.Items.Count > 0)
                    {
                        // Setting SelectedIndex fires comboBox_SerilPort_SelectedIndexChanged,
                        // which loads the per-port caches for the selected entry.
                        comboBox_SerilPort.SelectedIndex = 0;
                    }
                }
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<SenderRedundancyInfo>> SenderReduInfoDic
        {
            get { return this._senderRedundancyDic; }
            set
            {
                this._senderRedundancyDic = value;
            }
        }

        [Browsable(false)]
        public Dictionary<string, List<SenderModulationInfo>> SenderModulationInfoDic
        {
            get { return this._senderModulationInfoDic; }
            set { this._senderModulationInfoDic = value; }
        }

        public string CurrentSelectSerialPort
        {
            get
            {
                return this.comboBox_SerilPort.Text;
            }
        }

        public bool IsAllCommInfoChanged
        {
            get
            {
                return this._isAllCommInfoChanged;
            }
        }

        public ScreenConfigType ScreenConfigType
        {
            get { return this._screenConfigType; }
            set
            {
                this._screenConfigType = value;
                this.ChangeUIShow(this._screenConfigType);
            }
        }

        public bool NCPTipVisble
        {
            get { return this._ncpTipVisble; }
            set { this._ncpTipVisble = value; }
        }

        /// <summary>
        /// True when the chosen data came from a backup zip, local or cloud, rather than a parsed
        /// .scfg; the Next button branches on it.
        /// </summary>
        public bool loadFileFromPingBoss { get; set; }

        public bool ExistSenderCfgFile { get; set; }

        public bool ExistScanCfgFile { get; set; }

        public bool ExistScreenCfgFile { get; set; }

        [Browsable(false)]
        public bool IsFromWeb
        {
            // True when the cloud-restore option is selected.
            get { return this.radioButton_ColudCfgFile.Checked; }
        }

        string _strSupportNCP = "";


        [Browsable(false)]
        public string NodeStr
        {
            get
            {
                // Returns the selected node's address; with no ServerInfo selected, a fixed
                // default host is returned.
                if (this.cboPingBossServer.SelectedItem != null)
                {
                    var curNode = this.cboPingBossServer.SelectedItem as ServerInfo;
                    if (curNode != null)
                    {
                        return curNode.node;
                    }
                }
                return "www.backup-cloud.example";
            }
        }

        [Browsable(false)]
        public string FilePath
        {
            get { return this.textBox_fileName.Text; }
        }

        private string PingBossFileName = "";
        #endregion
        
        private bool _isFreeRouting = true;
        #region 静态属性区

        /// <summary>
        /// Outcome of a .scfg send that the caller reads through SendSysCfgRes after the dialog
        /// closes with OK. The field starts as Success.
        /// </summary>
        public enum SendSysConfigRes
        {
            Success = 0, //成功
            ScanBdInfoError = 1,//扫描板信息发送失败
            ScreenInfoError = 2,//显示屏信息发送失败
            ReduInforError = 3, //冗余信息发送失败
            FrameRateError = 4, //帧率信息发送失败
        }

        #endregion
        #region 委托区
        /// <summary>
        /// Delegate types used to re-invoke the dialog and progress methods on the UI thread when
        /// called from callbacks or workers.
        /// </summary>
        private delegate void CloseDialogDele(DialogResult res);

        private delegate void ShowProcessFormDele(string msg, bool isShowCancelButton);

        private delegate void CloseProcessFormDele();

        private delegate void ResetProcessFormTextDele(string msg);

        protected delegate DialogResult ShowCustomMessageBoxDele(Form parent, string msg, string title, MessageBoxButtons buttons, MessageBoxIconType icon);

        #endregion
        private System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();

        #region 窗体设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Manual setup is checked by default and the browse button starts
        /// disabled; radioButton_configType_Clicked enables it for the file-based choices. The Next
        /// and Close buttons sit under the method group, which the Load handler can hide.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioButton_manualSet = new System.Windows.Forms.RadioButton();
            this.radioButton_LocalCfgFile = new System.Windows.Forms.RadioButton();
            this.textBox_fileName = new System.Windows.Forms.TextBox();
            this.crystalButton_LoadFromFile = new Nova.Control.CrystalButton();
            this.crystalButton_sendToHW = new Nova.Control.CrystalButton();
            this.crystalButton_closeFrm = new Nova.Control.CrystalButton();
            this.grpConfig = new System.Windows.Forms.GroupBox();
            this.cboPingBossServer = new Nova.Control.ComboBoxWithTooltip();
            this.radioButton_ColudCfgFile = new System.Windows.Forms.RadioButton();
            this.groupBox_ComSelect = new System.Windows.Forms.GroupBox();
            this.label_CurrentSerialPort = new System.Windows.Forms.Label();
            this.comboBox_SerilPort = new System.Windows.Forms.ComboBox();
            this.grpConfig.SuspendLayout();
            this.groupBox_ComSelect.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButton_manualSet
            // 
            this.radioButton_manualSet.AutoEllipsis = true;
            this.radioButton_manualSet.Checked = true;
            this.radioButton_manualSet.Location = new System.Drawing.Point(14, 20);
            this.radioButton_manualSet.Name = "radioButton_manualSet";
            this.radioButton_manualSet.Size = new System.Drawing.Size(368, 22);
            this.radioButton_manualSet.TabIndex = 0;
            this.radioButton_manualSet.TabStop = true;
            this.radioButton_manualSet.Text = "配置显示屏";
            this.radioButton_manualSet.UseVisualStyleBackColor = true;
            this.radioButton_manualSet.Click += new System.EventHandler(this.radioButton_configType_Clicked);
            // 
            // radioButton_LocalCfgFile
            // 
            this.radioButton_LocalCfgFile.AutoEllipsis = true;
            this.radioButton_LocalCfgFile.Location = new System.Drawing.Point(14, 82);
            this.radioButton_LocalCfgFile.Name = "radioButton_LocalCfgFile";
            this.radioButton_LocalCfgFile.Size = new System.Drawing.Size(121, 27);
            this.radioButton_LocalCfgFile.TabIndex = 1;
            this.radioButton_LocalCfgFile.Text = "本地恢复配置文件";
            this.radioButton_LocalCfgFile.UseVisualStyleBackColor = true;
            this.radioButton_LocalCfgFile.Click += new System.EventHandler(this.radioButton_configType_Clicked);
            // 
            // textBox_fileName
            // 
            this.textBox_fileName.Location = new System.Drawing.Point(141, 87);
            this.textBox_fileName.Name = "textBox_fileName";
            this.textBox_fileName.ReadOnly = true;
            this.textBox_fileName.Size = new System.Drawing.Size(241, 21);
            this.textBox_fileName.TabIndex = 2;
            // 
            // crystalButton_LoadFromFile
            // 
            this.crystalButton_LoadFromFile.AutoEllipsis = true;
            this.crystalButton_LoadFromFile.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_LoadFromFile.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_LoadFromFile.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_LoadFromFile.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_LoadFromFile.ButtonCornorRadius = 5;
            this.crystalButton_LoadFromFile.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_LoadFromFile.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_LoadFromFile.Enabled = false;
            this.crystalButton_LoadFromFile.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_LoadFromFile.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_LoadFromFile.IsButtonFoucs = false;
            this.crystalButton_LoadFromFile.Location = new System.Drawing.Point(388, 84);
            this.crystalButton_LoadFromFile.Name = "crystalButton_LoadFromFile";
            this.crystalButton_LoadFromFile.Size = new System.Drawing.Size(85, 32);
            this.crystalButton_LoadFromFile.TabIndex = 3;
            this.crystalButton_LoadFromFile.Text = "浏览";
            this.crystalButton_LoadFromFile.Transparency = 50;
            this.crystalButton_LoadFromFile.UseVisualStyleBackColor = false;
            this.crystalButton_LoadFromFile.Click += new System.EventHandler(this.crystalButton_LoadFromFile_Click);
            // 
            // crystalButton_sendToHW
            // 
            this.crystalButton_sendToHW.AutoEllipsis = true;
            this.crystalButton_sendToHW.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_sendToHW.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_sendToHW.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_sendToHW.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_sendToHW.ButtonCornorRadius = 5;
            this.crystalButton_sendToHW.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_sendToHW.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_sendToHW.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_sendToHW.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_sendToHW.IsButtonFoucs = false;
            this.crystalButton_sendToHW.Location = new System.Drawing.Point(288, 203);
            this.crystalButton_sendToHW.Name = "crystalButton_sendToHW";
            this.crystalButton_sendToHW.Size = new System.Drawing.Size(85, 32);
            this.crystalButton_sendToHW.TabIndex = 2;
            this.crystalButton_sendToHW.Text = "下一步";
            this.crystalButton_sendToHW.Transparency = 50;
            this.crystalButton_sendToHW.UseVisualStyleBackColor = false;
            this.crystalButton_sendToHW.Click += new System.EventHandler(this.crystalButton_sendToHW_Click);
            // 
            // crystalButton_closeFrm
            // 
            this.crystalButton_closeFrm.AutoEllipsis = true;
            this.crystalButton_closeFrm.BackColor = System.Drawing.Color.DodgerBlue;
            this.crystalButton_closeFrm.BottonActivatedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_closeFrm.ButtonBusyBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_closeFrm.ButtonClickColor = System.Drawing.Color.Green;
            this.crystalButton_closeFrm.ButtonCornorRadius = 5;
            this.crystalButton_closeFrm.ButtonFreeBorderColor = System.Drawing.Color.DimGray;
            this.crystalButton_closeFrm.ButtonSelectedColor = System.Drawing.Color.LimeGreen;
            this.crystalButton_closeFrm.ForeColor = System.Drawing.Color.Black;
            this.crystalButton_closeFrm.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.crystalButton_closeFrm.IsButtonFoucs = false;
            this.crystalButton_closeFrm.Location = new System.Drawing.Point(390, 203);
            this.crystalButton_closeFrm.Name = "crystalButton_closeFrm";
            this.crystalButton_closeFrm.Size = new System.Drawing.Size(85, 32);
            this.crystalButton_closeFrm.TabIndex = 3;
            this.crystalButton_closeFrm.Text = "关闭";
            this.crystalButton_closeFrm.Transparency = 50;
            this.crystalButton_closeFrm.UseVisualStyleBackColor = false;
            this.crystalButton_closeFrm.Click += new System.EventHandler(this.crystalButton_closeFrm_Click);
            // 
            // grpConfig
            // 
            this.grpConfig.Controls.Add(this.cboPingBossServer);
            this.grpConfig.Controls.Add(this.radioButton_ColudCfgFile);
            this.grpConfig.Controls.Add(this.radioButton_manualSet);
            this.grpConfig.Controls.Add(this.radioButton_LocalCfgFile);
            this.grpConfig.Controls.Add(this.textBox_fileName);
            this.grpConfig.Controls.Add(this.crystalButton_LoadFromFile);
            this.grpConfig.Location = new System.Drawing.Point(2, 71);
            this.grpConfig.Name = "grpConfig";
            this.grpConfig.Size = new System.Drawing.Size(483, 126);
            this.grpConfig.TabIndex = 1;
            this.grpConfig.TabStop = false;
            // 
            // cboPingBossServer
            // 
            this.cboPingBossServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPingBossServer.FormattingEnabled = true;
            this.cboPingBossServer.Location = new System.Drawing.Point(141, 53);
            this.cboPingBossServer.Name = "cboPingBossServer";
            this.cboPingBossServer.Size = new System.Drawing.Size(241, 20);
            this.cboPingBossServer.TabIndex = 3;
            // 
            // radioButton_ColudCfgFile
            // 
            this.radioButton_ColudCfgFile.AutoEllipsis = true;
            this.radioButton_ColudCfgFile.Location = new System.Drawing.Point(14, 49);
            this.radioButton_ColudCfgFile.Name = "radioButton_ColudCfgFile";
            this.radioButton_ColudCfgFile.Size = new System.Drawing.Size(121, 27);
            this.radioButton_ColudCfgFile.TabIndex = 4;
            this.radioButton_ColudCfgFile.Text = "云端恢复配置文件";
            this.radioButton_ColudCfgFile.UseVisualStyleBackColor = true;
            this.radioButton_ColudCfgFile.Click += new System.EventHandler(this.radioButton_configType_Clicked);
            // 
            // groupBox_ComSelect
            // 
            this.groupBox_ComSelect.Controls.Add(this.label_CurrentSerialPort);
            this.groupBox_ComSelect.Controls.Add(this.comboBox_SerilPort);
            this.groupBox_ComSelect.Location = new System.Drawing.Point(2, 1);
            this.groupBox_ComSelect.Name = "groupBox_ComSelect";
            this.groupBox_ComSelect.Size = new System.Drawing.Size(483, 68);
            this.groupBox_ComSelect.TabIndex = 0;
            this.groupBox_ComSelect.TabStop = false;
            this.groupBox_ComSelect.Text = "通信口选择";
            // 
            // label_CurrentSerialPort
            // 
            this.label_CurrentSerialPort.AutoEllipsis = true;
            this.label_CurrentSerialPort.Location = new System.Drawing.Point(12, 34);
            this.label_CurrentSerialPort.Name = "label_CurrentSerialPort";
            this.label_CurrentSerialPort.Size = new System.Drawing.Size(112, 20);
            this.label_CurrentSerialPort.TabIndex = 2;
            this.label_CurrentSerialPort.Text = "当前操作通信口:";
            // 
            // comboBox_SerilPort
            // 
            this.comboBox_SerilPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_SerilPort.FormattingEnabled = true;
            this.comboBox_SerilPort.Location = new System.Drawing.Point(141, 31);
            this.comboBox_SerilPort.Name = "comboBox_SerilPort";
            this.comboBox_SerilPort.Size = new System.Drawing.Size(241, 20);
            this.comboBox_SerilPort.TabIndex = 0;
            this.comboBox_SerilPort.SelectedIndexChanged += new System.EventHandler(this.comboBox_SerilPort_SelectedIndexChanged);
            // 
            // FrmSysConfigMode
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.AliceBlue;
            this.ClientSize = new System.Drawing.Size(487, 247);
            this.Controls.Add(this.groupBox_ComSelect);
            this.Controls.Add(this.grpConfig);
            this.Controls.Add(this.crystalButton_closeFrm);
            this.Controls.Add(this.crystalButton_sendToHW);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSysConfigMode";
            this.ShowIcon = false;
            this.Text = "显示屏配置";
            this.Load += new System.EventHandler(this.FrmSysConfigMode_Load);
            this.grpConfig.ResumeLayout(false);
            this.grpConfig.PerformLayout();
            this.groupBox_ComSelect.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.RadioButton radioButton_manualSet;
        private System.Windows.Forms.RadioButton radioButton_LocalCfgFile;
        private System.Windows.Forms.TextBox textBox_fileName;
        private Nova.Control.CrystalButton crystalButton_LoadFromFile;
        private Nova.Control.CrystalButton crystalButton_sendToHW;
        private Nova.Control.CrystalButton crystalButton_closeFrm;
        private System.Windows.Forms.GroupBox grpConfig;
        private System.Windows.Forms.GroupBox groupBox_ComSelect;
        private System.Windows.Forms.Label label_CurrentSerialPort;
        private System.Windows.Forms.ComboBox comboBox_SerilPort;
        /// <summary>
        /// Holds ServerInfo objects from InitServerNode, shown by their label.
        /// </summary>
        private Nova.Control.ComboBoxWithTooltip cboPingBossServer;
        private System.Windows.Forms.RadioButton radioButton_ColudCfgFile;

        #endregion
    }
}
