/*
 * Builds and starts the main controller window: the field initializers set up defaults, the
 * constructor warms up a chip decode control in the background, and the Load handler runs the
 * start-up sequence. Load shows a splash form and wires the global exception handlers. It then
 * applies configuration switches to menu items, stops earlier helper processes, sets tool and help
 * paths, and starts the async load steps. After waiting up to 15 seconds for the program
 * configuration event it picks the UI language, then blocks until the tasks in tasksFormLoad
 * finish. Several properties push new values into child forms, but only while those forms exist
 * and are not disposed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Timers;
using System.Diagnostics.Eventing.Reader;

using Nova.Windows.Forms;
using Nova.Drawing;
using SyveTra.GigabitSystem.Common;

using SyveTra.GigabitSystem.ChipMaker;
using Nova.Diagnostics;
using SyveTra.GigabitSystem.Control;
using SyveTra.GigabitSystem.UI;
using SyveTra.GigabitSystem.Log;
using System.Threading;
using System.Configuration;
using Microsoft.Win32;
using System.Threading.Tasks;
using SyveTra.Message.Client;
using System.IO.Ports;
using SyveTra.GigabitSystem.Control;





namespace Nova.GigabitController
{
    /// <summary>
    /// 程序主界面类
    /// </summary>
    public partial class FormMain : Form, SyveTra.GigabitSystem.Common.ILCTFunctionForm
    {
        #region 变量定义
        SaveDataToHWInfo _saveDataToHWInfo = new SaveDataToHWInfo();
        
        //代协处理器文件名称
        private readonly string SERVER_NAME = "MarsServerProvider";
        private readonly string SERVER_FORM_NAME = "A7F89E4D-04F4-46a6-9754-A334B3E8FEE5";

        /// <summary>
        /// Used to build the chip debug tool path under the NovaTestTool folder; NEWPLUG_IN_NAME
        /// goes under the TestTool_64 and TestTool_32 folders instead.
        /// </summary>
        private readonly string PLUG_IN_NAME = "NovaTestTool.exe";
        private readonly string NEWPLUG_IN_NAME = "TestTool.exe";
        /// <summary>
        /// The same tool name as NEWPLUG_IN_NAME, without the ".exe" extension.
        /// </summary>
        private readonly string NEWPLUGNAME = "TestTool";
        

        /// <summary>
        /// 监控文件
        /// </summary>
        private readonly string MONITORMANAGER_IN_NAME = "NovaMonitorManager";

        /// <summary>
        /// 监控守护文件
        /// </summary>
        private readonly string MONITOR_DAEMON_NAME = "MonitorDaemon";

        /// <summary>
        /// 亮度调节工具
        /// </summary>
        private readonly string BRIGHTTOOL_IN_NAME = "BrightAdjustTool";

        /// <summary>
        /// 自动更新监控工具
        /// </summary>
        private readonly string AUTOUPDATE_IN_NAME = "SyveTra.AutoUpdater";

        private string _windowsName = string.Empty;

        /// <summary>
        /// 是否第一次收到的数据
        /// </summary>
        private bool _bIsFirstDataCome = true;

        

        /// <summary>
        /// 合作厂家账户的IP
        /// </summary>
        private string _asySystemIP = "";
        /// <summary>
        /// 合作厂家账户的端口
        /// </summary>
        private int _asySystemPort = 9966;

        /// <summary>
        /// 用户登录信息
        /// </summary>
        private UserLoginInfo _userLoginInfo = new UserLoginInfo();

        /// <summary>
        /// 本地化语言资源文件名称，zh-CN：中文，koKr：韩文，en-US：英文
        /// </summary>
        private readonly string STR_LANG_ZHCN = "zh-CN";
        private readonly string STR_LANG_KOKR = "ko-KR";

        /// <summary>
        /// Default fonts per language; Load swaps the Korean and Chinese ones when a matching
        /// installed font family is found, while _enFont keeps this value.
        /// </summary>
        private System.Drawing.Font _zhchFont = new System.Drawing.Font("宋体", 9);
        private System.Drawing.Font _kokrFont = new System.Drawing.Font("Arial",8.5f);
        private System.Drawing.Font _enFont = new System.Drawing.Font("Arial", 8.5f);

        private string _productCompany = "Example Vendor Inc.";
        private string _productCopyRight = "CopyRight (C) 2015 Example Vendor.All rights reserved.";
        private string _companyURLAddress = "www.examplevendor.example";

        private int _interlocked = 1;

        /// <summary>
        /// 产品信息说明文件
        /// </summary>
        private string PRODUCT_INFOFILE = Application.StartupPath + "\\Resource\\CopyRight.xml";

        /// <summary>
        /// Resolved against the start-up folder when the form is constructed, like
        /// PRODUCT_INFOFILE.
        /// </summary>
        private string ABOUT_BOX_PIC = Application.StartupPath + "\\Resource\\AboutImage.png";

        private Dictionary<string, string> _commPortSNDic = new Dictionary<string, string>();

        private SenderProperty _senderProp = new SenderProperty();
        private List<ILEDDisplayInfo> _ledDisplayInfoList = new List<ILEDDisplayInfo>();

        private Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic = new Dictionary<string, List<ILEDDisplayInfo>>();

        private List<PhysicalDisplayInfo> _phyDisplayInfoList = new List<PhysicalDisplayInfo>();
        /// <summary>
        /// Held beside _senderRedundancyDic, which is exposed through SenderReduInfoDic.
        /// </summary>
        private Dictionary<string, List<SenderRedundancyInfo>> _oldSenderRedundancyDic = new Dictionary<string, List<SenderRedundancyInfo>>();

        private Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic = new Dictionary<string, List<SenderRedundancyInfo>>();

        /// <summary>
        /// Browsable(false) keeps the property out of the designer's property grid.
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<SenderRedundancyInfo>> SenderReduInfoDic
        {
            get { return _senderRedundancyDic; }

            // Stores the value, then forwards it to the function-card form only if that form
            // exists and is not disposed; a form created afterwards does not receive it from this
            // setter.
            set
            {
                _senderRedundancyDic = value;

                if (this._frmFuncCard != null && !this._frmFuncCard.IsDisposed)
                {
                    this._frmFuncCard.CurSenderRedundancyDic = this._senderRedundancyDic;
                }
            }
        }

        private Dictionary<string, List<SenderModulationInfo>> _senderModulationDict = new Dictionary<string, List<SenderModulationInfo>>();
        [Browsable(false)]
        public Dictionary<string, List<SenderModulationInfo>> SenderModulationInfoDic
        {
            get { return _senderModulationDict; }

            // Unlike the list setters here, this one forwards nothing to child forms.
            set { _senderModulationDict = value; }
        }

        private List<SenderModulationInfo> _senderModulationInfoList = new List<SenderModulationInfo>();
        [Browsable(false)]
        public List<SenderModulationInfo> SenderModulationInfoList
        {
            get { return _senderModulationInfoList; }

            // Forwards the new list to the screen configuration form only while that form is
            // alive.
            set
            {
                _senderModulationInfoList = value;

                if (this._ledScreenConfig != null && !this._ledScreenConfig.IsDisposed)
                {
                    this._ledScreenConfig.SenderModulationInfoList = this._senderModulationInfoList;
                }
            }
        }

        public BaseDataManager.Mode.ScanBorad.ScanBoardCardVer ScanBoardVersionInfo
        {
            get { return _scanBoardVersionInfo; }

            set { _scanBoardVersionInfo = value; }
        }


        private List<SenderRedundancyInfo> _senderReduInfoList = new List<SenderRedundancyInfo>();
        [Browsable(false)]
        public List<SenderRedundancyInfo> SenderReduInfoList
        {
            get { return _senderReduInfoList; }

            // Same pattern as SenderModulationInfoList: store, then push to _ledScreenConfig if it
            // exists and is not disposed.
            set
            {
                _senderReduInfoList = value;

                if (this._ledScreenConfig != null && !this._ledScreenConfig.IsDisposed)
                {
                    this._ledScreenConfig.SenderReduInfoList = this._senderReduInfoList;
                }
            }
        }

        private GraphicsDVIPortInfo _graphicsDVIPortInfo = new GraphicsDVIPortInfo();

        private string _serverVersion = "";
        private List<Process> _myStartProcessList = new List<Process>();

        /// <summary>
        /// Starts as "SS", so it differs from the empty _curDeviceSN until one of them is
        /// reassigned.
        /// </summary>
        private string _lastDeviceSN = "SS";
        private string _curDeviceSN = string.Empty;

        private FontAdjuster _fontAdjust = new FontAdjuster();

        /// <summary>
        /// Built from APPLICATION_LANG_PATH when the field is initialized.
        /// </summary>
        private string LANG_CONFIG_FILE = APPLICATION_LANG_PATH + "LanguageConfig.xml";

        /// <summary>
        /// Fixed names for child forms and modules; the matching *LangFile fields below start empty
        /// and nothing in this file assigns them.
        /// </summary>
        private string STR_SCREEN_CONFIG = "LEDScreenConfig";
        private string STR_PingBossReload_CONFIG = "FrmLEDScreenReload";

        private string STR_QUICK_SCREEN_CONFIG = "LEDQuickScreenConfig";

        private string STR_PROHD_LOADP = "Frm_NovaProHD";
        private string STR_DISPLAY_ADJUST = "Frm_DisplayAdjustment";
        private string STR_DATABASE = "Form_ModuleCabinet";
        private string STR_PROTOCAL = "Protocal";
        private string STR_CORRECTION = "Correction";
        private string STR_SCREEN_CONTROL = "ScreenControl";
        private string STR_MONITOR = "Frm_MonitorStatusDisplay";
        private string STR_FUNC_CARD = "Frm_FuncCardManagement";
        private string STR_FORMMAIN = "FormMain";
        private string STR_HWINFO = "Frm_HWInfo";
        private string STR_COMMUNICATION = "CommunicationMessageForm";
        private string STR_EDID = "EDID";
        private string STR_SCREENMANAGER = "Frm_ConfigCombineDisplay";
        private string STR_POINTDETECT = "PointDetect";
        private string STR_STORESETTING = "FrmStoreSetting";
        private string STR_PROFESSOR = "Form_ProfessorSetting";
        private string STR_EXTERNALPROGRAM = "Form_ExternalProgram";
        private string STR_LIGHTPLANKFLASH = "Frm_LightPlankFlash";
        private string STR_VIRTUALMODE = "Frm_VirtualMode";
        private string STR_SCANBDREPLAY = "Frm_ScanBdRelay";
        private string STR_SENDER660_CFG = "Frm_Sender660Setting";
        private string STR_MULTIBATCHCONTROL = "Frm_MultiBatchControl";
        private string STR_LIGHTSPOT_CORRECTION = "LightspotCorrectionTool";
        private string STR_ADJUSTLINES = "Form_AdjustLines";
        private string STR_FRMLOADPROGRAM = "Frm_LoadProgram";
        private string STR_VIDEOCONTROL = "VideoControl";
        private string STR_SCREENEFFECT_ADJUST = "Form_ScreenEffectAdjust";
        private string STR_BITRATEDETECTION = "BitErrorRateDetection";
        private string STR_HWVERINFO = "CommonBusinessController";
        private string STR_DISTRIBUTOR = "ProgramLoaderDistributor";
        private string STR_SENDER3D = "ProgramLoaderSender3D";
        private string STR_BOX_DEHUMID = "Frm_Dehumid";
        private string STR_BLACKSCREENSLEEP = "Frm_BlackScreenSleep";
        private string STR_CABINETSMAIN = "Frm_CabinetsMaintenance";

        private string _ledScreenConfigLangFile = "";
        private string _pingBossReloadLangFile = "";

        private string _quickScreenConfigLangFile = "";
        private string _proHDLangFile = "";
        private string _displayAdjustLangFile = "";
        private string _databaseLangFile = "";
        private string _protocalLangFile = "";
        private string _correctionLangFile = "";
        private string _screenCtrlLangFile = "";
        private string _frmScreenManagerLangFile = "";
        private string _frmMainLangFile = "";
        private string _monitorStatusLangFile = "";
        private string _frmFuncCardLangFile = "";
        private string _frmUserLoginLangFile = "";
        private string _frmAsyncLoginLangFile = "";
        private string _frmHWInfoLangFile = "";
        private string _frmGlobalLangFile = "";
        private string _frmCommunicationLangFile = "";
        private string _frmWriteEDIDLangFile = "";
        private string _frmPointDetectLangFile = "";
        private string _frmStroeSettingFile = "";
        private string _frmProfessorFile = "";
        private string _frmExternalProgramLangFile = "";
        private string _frmLightPlankFlashLangFile = "";
        private string _frmVirtualModeLangFile = "";
        private string _frmScanBdRelayLangFile = "";
        private string _frmSender660LangFile = "";
        private string _multiBatchControlFile = "";
        private string _frmLoadProgram = "";

        //chip debug tool
        private string _testToolsLangFlag = "";

        private string _frm_AdjustLinesFile = "";

        private string _frm_LightspotCorrectionFile = "";

        private string _frm_VideoControl = "";

        private string _form_ScreenEffectAdjustLangFile = "";

        private string _hwInfoFile = "";

        private string _bitErrorRateDetectionLangFile = "";

        private string _distributorLangFile = "";

        private string _sender3DLangFile = "";

        private string _boxDehumidLangFile = "";

        private string _blackScreenSleepLangFile = "";

        private string _frmCabinetsMaintenanceFile = "";

        private string _frmPingDrLoginLangFile = "";
        private Dictionary<ChipType, ChipInfo> _chipInherentPropertyDict = new Dictionary<ChipType, ChipInfo>();

        /// <summary>
        /// Starting screen size of 1024 by 768 before any display change is handled.
        /// </summary>
        private Size _lastDPI = new Size(1024, 768);
        private int TOTAL_COUNTDOWN = 5;

        private Nova.Windows.Forms.CustomMessageBox _countdownForm = new CustomMessageBox();

        private DateTime _curCtrlTime = DateTime.Now;
        private bool _isColseDisplayAdjustment = true;

        /// <summary>
        /// Readonly, so every lock taken on it for device information uses the same instance.
        /// </summary>
        private readonly object _deviceInfoOperateLock = new object();

        /// <summary>
        /// ConfigurationUserLevel.None opens the application's own exe configuration file, not a
        /// per-user one; it is opened once, when the form is constructed.
        /// </summary>
        private Configuration _appConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

        #endregion

        #region 窗体

        FrmConnectInfo _frmConnectInfo = new FrmConnectInfo();
        #endregion

        #region 属性

        private SyveTra.GigabitSystem.UI.NewAdjustLines _newAdjustLines = new SyveTra.GigabitSystem.UI.NewAdjustLines();


        private bool _isEnableAutoAdjust = true;


        private bool _isSenderEnable = true;

        /// <summary>
        /// Starts as UnInit until a card type is assigned.
        /// </summary>
        private NSCardType _hwCardType = NSCardType.UnInit;
        public NSCardType HWCardType
        {
            get { return _hwCardType; }
            // Stores the type, then copies it to the screen configuration form and the reload
            // form, each only if it exists and is not disposed.
            set
            {
                _hwCardType = value;

                if (this._ledScreenConfig != null && !this._ledScreenConfig.IsDisposed)
                {
                    this._ledScreenConfig.HWCardType = value;
                }
                if (this._ledScreenReload != null && !this._ledScreenReload.IsDisposed)
                {
                    this._ledScreenReload.HWCardType = value;
                }
            }
        }

        private string _selectedPortName = String.Empty;
        public string SelectedPortName
        {
            get { return _selectedPortName; }
            // Pushes the port name to up to three child forms, skipping any that are null or
            // disposed, then clears lastscreenLum if it is not null so values cached for the old
            // port are dropped.
            set
            {
                _selectedPortName = value;
                if (this._ledScreenConfig != null && !this._ledScreenConfig.IsDisposed)
                {
                    this._ledScreenConfig.SelectedPortName = _selectedPortName;
                }
                if (this._ledScreenReload != null && !this._ledScreenReload.IsDisposed)
                {
                    this._ledScreenReload.SelectedPortName = _selectedPortName;
                }
                if (this._quickScreenConfig != null && !this._quickScreenConfig.IsDisposed)
                {
                    this._quickScreenConfig.SelectedPortName = _selectedPortName;
                }
                if (lastscreenLum != null)
                    lastscreenLum.Clear();
            }
        }
        public int _imagequalityEditPID { get; set; }
        /// <summary>
        /// Filled in Load with the form's text after InitializeComponent has set it.
        /// </summary>
        public string FormTitle = string.Empty;
        #endregion

        #region 代理事件
        public List<string> _notifyList = new List<string>();

        public static List<OEDiscriptionItem> OEDiscriptionItemList
        {
            get
            {
                return _oeDiscriptionItemList;
            }
            // Also writes the value to the static properties of Form_LEDScreenConfig and
            // ScanBoard5036Capability so all three stay in step; the getter reads only the local
            // field.
            set
            {
                _oeDiscriptionItemList = value;
                SyveTra.GigabitSystem.UI.Form_LEDScreenConfig.OEDiscriptionItemList = value;
                SyveTra.GigabitSystem.Common.ScanBoard5036Capability.OEDiscriptionItemList = value;
            }
        }
        #endregion

        #region 发布变量定义
        private string _portName = string.Empty;
        
        private Dictionary<string, List<ILEDDisplayInfo>> _allLedDisplayDic = new Dictionary<string, List<ILEDDisplayInfo>>();
       
        private ChipType _curScreenChipType = ChipType.Unknown;
        #endregion


        #region Event
        
        public Dictionary<int, int>SenderMode_H = new Dictionary<int, int>();
        /// <summary>
        /// Started in the constructor and stopped at the end of Load, so the logged time covers
        /// InitializeComponent plus the whole Load handler.
        /// </summary>
        private Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// Ten slots; Load filters out null entries before Task.WaitAll, so unused slots are
        /// allowed.
        /// </summary>
        private Task[] tasksFormLoad = new Task[10];
        /// <summary>
        /// Created unsignaled; Load waits on it for at most 15 seconds before reading
        /// _programConfig, and being auto-reset, a signal is used up by that one wait.
        /// </summary>
        private AutoResetEvent _programConfigAutoResetEvent = new AutoResetEvent(false);
        private List<string> _DeviceList = new List<string>();
        private int TestToolSetType = 1;
        private SyveTra.GigabitSystem.HWPointDetect.DetectPointPerformer _detectPerformer = new SyveTra.GigabitSystem.HWPointDetect.DetectPointPerformer(ConstValue.CHIP_RAMTABLE_FILENAME);
        private readonly string FILENAME = ConstValue.CONFIG_FOLDER + "TimePointDetectInfo.xml";
        private List<EmailPointDetectInfo> _emailPointDetectInfoList = new List<EmailPointDetectInfo>();
        #endregion
        private object _sendObj = new object();
        private string _saveFileName = ConstValue.EMAIL_NOTIFY_CONFIG_FILE;
        /// <summary>
        /// -1 until a point-detection minute is assigned.
        /// </summary>
        private int _pointDetectMinute = -1;

        #region Functions
        /// <summary>
        /// FormMain
        /// </summary>
        public FormMain()
        {
             // Runs on the thread pool while InitializeComponent runs, loading the chip UI control
             // for DT_103 ahead of use; any exception is logged and does not reach the
             // constructor's caller.
             Task.Factory.StartNew(() =>
            {
                try
                {
                    ChipUIMaker.GetDecodeTypeBaseControl(DecodeType.DT_103);
                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Error("LCT加载芯片失败" + ex.ToString());
                }
            });

            stopwatch.Start();
            InitializeComponent();
        }
        #endregion
        
        private object _obj = new object();
        private string SelectedPortNameDefault = "";
        private string WriteSenderCardToGetScanerCountTag = "WriteSenderCardToGetScanerCount";
        private string ReadScanerCountOfSenderCardTag = "ReadScanerCountOfSenderCard";
        /// <summary>
        /// 操作芯片连接的设备信息
        /// </summary>
        private List<EquipmentStateInfo> _portListInfo = new List<EquipmentStateInfo>();
        /// <summary>
        /// Refresh state: a flag that starts as finished, at most 3 attempts and a 3000 ms
        /// interval.
        /// </summary>
        private bool AutoRefreshIsFinish = true;
        private int AutoRefreshMaxCount = 3;
        private int RefreshInterval = 3000;

        private void FormMain_Load(object sender, EventArgs e)
        {
            try
            {
              
                SetDHCP();
                LoadStr();
                // When the shared configuration singleton's show flag is false, the registration
                // button and its two related menu items are hidden.
                if (!Nova.Lct.Framework.Common.Config.PingBossConfig.GetInstance.PingBossShow)
                {
                    toolStripButton_CareRegistrationNew.Visible = false;
                    ToolStripMenuItem_PingBossPrivatization.Visible = false;
                    ToolStripMenuItem_NovaiCare.Visible = false;
                }

                
                // The global exception handlers are registered before the splash screen and the
                // rest of the start-up, so later failures go to OnExceptionProcess or
                // OnExceptionProcessNonUI.
                ExceptionHandle.InitializeNonUIUnhandledExceptionHandler();
                ExceptionHandle.InitializeWpfDispatcherExceptionHandler();
                ExceptionHandle.UIExceptionEvent += OnExceptionProcess;
                ExceptionHandle.NonUIExceptionEvent += OnExceptionProcessNonUI;
                


                // Splash form: topmost, kept out of the taskbar and centered; DoEvents lets it
                // paint, because Load runs on the UI thread and the work below blocks that thread.
                FrmInitial frm = new FrmInitial();
                string imagePath = Application.StartupPath + "\\Resource\\main.jpg";
                Image img = null;
                if (File.Exists(imagePath))
                {
                    img = Image.FromFile(imagePath.Replace('\\', Path.DirectorySeparatorChar)); // GDI+ takes the path as it is: a native separator
                    frm.BackgroundImage = img;
                }

                frm.TopMost = true;
                frm.ShowInTaskbar = false;
                frm.StartPosition = FormStartPosition.CenterScreen;
                frm.Show();
                Application.DoEvents();

                // The empty check stops Convert.ToInt16 from throwing on ""; a value of 1 shows
                // the menu item and any other number hides it, while non-numeric text throws into
                // the catch block and skips the rest of the load.
                if (Nova.Lct.Framework.Common.Config.Config.GetSetting("DormancyMode") != "" && Convert.ToInt16(Nova.Lct.Framework.Common.Config.Config.GetSetting("DormancyMode")) == 1)
                {
                    ToolStripMenuItem_BlackScreen.Visible = true;
                }
                else
                {
                    ToolStripMenuItem_BlackScreen.Visible = false;
                }
                if (Nova.Lct.Framework.Common.Config.Config.GetSetting("BoxMaintenance") != "" && Convert.ToInt16(Nova.Lct.Framework.Common.Config.Config.GetSetting("BoxMaintenance")) == 1)
                {
                    ToolStripMenuItem_CabinetsMaintenance.Visible = true;
                }
                else
                {
                    ToolStripMenuItem_CabinetsMaintenance.Visible = false;
                }

                DynamicHidingUI();
                // The monitor info control is created only once, docked to fill the group box, and
                // panel_noScreenInfo is brought to the front of the z-order above it.
                if (_uc_MonitorInfo == null)
                {
                    _uc_MonitorInfo = new UC_ErrInfo();
                    _uc_MonitorInfo.OneErrInfoFrm.ClickFaultOrAlarmInfoEvent +=
                        OnOneErrInfoFrm_ClickErrInfoEvent;
                    _uc_MonitorInfo.Parent = groupBox_MonitorInfo;
                    _uc_MonitorInfo.Dock = DockStyle.Fill;
                    panel_noScreenInfo.BringToFront();
                }

                Application.DoEvents();
                
                // KillProgramProc is called with these three process names before the async
                // start-up steps below are run.
                KillProgramProc(MONITORMANAGER_IN_NAME);
                KillProgramProc(BRIGHTTOOL_IN_NAME);
                KillProgramProc(SERVER_NAME);

                // new Version throws when ProductVersion is not in a
                // major.minor[.build[.revision]] form; that exception lands in the catch block.
                Version appVersion = new Version(Application.ProductVersion);
                _windowsName = this.Text + " Ver" + appVersion.Major + "."+ appVersion.Minor;

                //代协处理器文件路径
                SERVER_PATH = Application.StartupPath + "\\MarsServerProvider\\" + SERVER_NAME + ".exe";
                //芯片调试工具文件路径
                PLUG_IN_PATH = Application.StartupPath + "\\NovaTestTool\\" + PLUG_IN_NAME;
                // Separate 64-bit and 32-bit locations for the newer test tool.
                NEWPLUG_IN_PATH_64 = Application.StartupPath + "\\TestTool_64\\" + NEWPLUG_IN_NAME;
                NEWPLUG_IN_PATH_32 = Application.StartupPath + "\\TestTool_32\\" + NEWPLUG_IN_NAME;
                //计算器文件名
                CACULATOR_PATH = Environment.GetFolderPath(Environment.SpecialFolder.System) + "\\calc.exe";

                SyveTra.GigabitSystem.UI.Frm_CorrectionConfig.PRODUCT_INFOFILE = PRODUCT_INFOFILE;//把产品说明路径传给放在图像质量窗体
                                                                                            //帮助文件路径                
                HELP_FILE_PATH = Application.StartupPath + "\\help\\";
                MANUAL_FILE_NAME_EN = HELP_FILE_PATH + "Nova M3 LED Display Control System User Manual.pdf";//用户手册
                MANUAL_FILE_NAME_ZHCN = HELP_FILE_PATH + "Nova M3系列控制系统使用手册.pdf";//用户手册
                NOTE_FILE_NAME_EN = HELP_FILE_PATH + "SyveTra-Mars Points Of Attention.pdf";//注意事项
                NOTE_FILE_NAME_ZHCH = HELP_FILE_PATH + "SyveTra-Mars注意事项.pdf";//注意事项

                FormTitle = this.Text;

                 
                // The three async start-up steps are called in this order; tasks stored in
                // tasksFormLoad are waited on further down, before the power thread starts.
                FormMain_Load_AsyncBusiness_MarsStart();

                FormMain_Load_AsyncBusiness_Chip();

                FormMain_Load_AsyncBusiness_Common();

                // Walks the installed font families; Batang replaces the Korean font, and if
                // several Chinese matches exist, the last one in enumeration order sets _zhchFont.
                var installFonts = new InstalledFontCollection();
                var fontFamilies = installFonts.Families;
                foreach (var fontFamily in fontFamilies)
                {
                    if (fontFamily.Name == "Batang")
                    {
                        _kokrFont = new System.Drawing.Font("Batang", 8.5f);
                    }
                    else if (fontFamily.Name == "Miscosoft YaHei")
                    {
                        _zhchFont = new System.Drawing.Font("Miscosoft YaHei", 9);
                    }
                    else if (fontFamily.Name == "宋体")
                    {
                        _zhchFont = new System.Drawing.Font("宋体", 9);
                    }
                }
                _fontAdjust.Attach(this);//使用字体缩放类

                // The communication message form is created lazily with _proxy and only when it
                // does not already exist.
                if (null == _commuMessageForm)
                {
                    _commuMessageForm = new SyveTra.GigabitSystem.UI.Form_CommunicationMessage(_proxy);
                }
                // The language loop below reads ToolStripMenuItem_language.DropDownItems, so the
                // items must be added first.
                AddLaguaageItem();

                string defaultLang = STR_LANG_ZHCN;
                int enUSListIndex = -1;
                bool isExistData = false;

                // Returns after at most 15 seconds whether or not the event was signaled; the loop
                // then reads _programConfig.LastLangExtern.
                _programConfigAutoResetEvent.WaitOne(15000);
                // Matches each item's Tag against the saved language case-insensitively: with
                // saved "EN-us" and tags "zh-CN" and "en-US", only en-US is checked and becomes
                // defaultLang, while enUSListIndex records the position of the zh-CN item.
                for (int i = 0; i < ToolStripMenuItem_language.DropDownItems.Count; i++)
                {
                    ToolStripMenuItem childItem = (ToolStripMenuItem)ToolStripMenuItem_language.DropDownItems[i];
                    if (((string)childItem.Tag).ToLower() == _programConfig.LastLangExtern.ToLower())
                    {
                        childItem.Checked = true;
                        defaultLang = (string)childItem.Tag;
                        isExistData = true;
                    }
                    else
                    {
                        childItem.Checked = false;
                    }
                    if (((string)childItem.Tag).ToLower() == STR_LANG_ZHCN.ToLower())
                    {
                        enUSListIndex = i;
                    }
                }

                // If no tag matched the saved language, the item tagged zh-CN is checked instead;
                // if that is absent too, defaultLang stays STR_LANG_ZHCN with nothing checked.
                if (!isExistData && enUSListIndex != -1)
                {
                    ToolStripMenuItem childItem =
                        (ToolStripMenuItem)
                        ToolStripMenuItem_language.DropDownItems[enUSListIndex];
                    childItem.Checked = true;
                    defaultLang = (string)childItem.Tag;
                }
                UpdateLanguage(defaultLang);
                SyveTra.ChipToolCore.DataManipulation.UpdateLanguage();
                // For any language other than zh-CN, the self-configuration button gets a fixed
                // English label.
                if (!SyveTra.GigabitSystem.Common.ConstValue.LangType.Equals("zh-CN"))
                {
                    toolStripButton_selfConfig.Text = "PingBoss Config";
                }
                
                // IsSupportOnlineUpgrade is read twice: here to show or hide the menu item, then
                // again to decide whether to run the auto-update start-up.
                SetAutoUpgradeEnable();

                ChangeSystemDisplay();
                MainStartPosition();

                CreateDefaultPasswordFile();

                GetPassWord();

                if (IsSupportOnlineUpgrade())
                    FormMain_Load_AutoUpdate();

                // The image is disposed only after the splash form that uses it as a background
                // has closed; Image.FromFile keeps the file open until then.
                frm.Close();
                if (img != null)
                {
                    img.Dispose();
                }
                menuStrip_Main.CanOverflow = true;//主菜单栏支持缩小
                //设置窗口的图标
                var imgPath = Application.StartupPath + "\\Resource\\logo.ico";
                if (File.Exists(imgPath))
                {
                    Icon = new Icon(imgPath);
                }
                
                // Blocks the UI thread until every started load task ends; a faulted task makes
                // WaitAll throw an AggregateException, which the catch block below reports.
                Task.WaitAll(tasksFormLoad.Where(m => m != null).ToArray());
                // StartPowerThread runs on the thread pool only after the load tasks are done.
                Task.Factory.StartNew(() =>
                {
                    StartPowerThread();
                });
                
                
                // A load error recorded earlier is reported through the same handler and message
                // layout as exceptions caught here.
                if (loadExistError)
                {
                    string message ="Exception:" + exceptionWhenLoad.Message + "\r\n" + exceptionWhenLoad.GetType().ToString() + "\r\nStack Trace:\r\n" + exceptionWhenLoad.StackTrace.ToString();

                   OnExceptionProcess(sender, exceptionWhenLoad, message);



                }
            }
            catch (Exception ex)

            {
                //捕获异常并记录日志
                string exMessage = "Exception:" + ex.Message + "\r\n" + ex.GetType().ToString() + "\r\nStack Trace:\r\n" + ex.StackTrace.ToString();
                OnExceptionProcess(sender, ex, exMessage);
            }

            // Runs even after an exception; removing the handler before adding it keeps exactly
            // one subscription on the static SystemEvents event if Load runs again.
            SystemEvents.DisplaySettingsChanged -= OnSystemDisplaySettingsChanged;
            SystemEvents.DisplaySettingsChanged += OnSystemDisplaySettingsChanged;

            stopwatch.Stop();
            SystemLogCtrl.Info(string.Format("FormMain_Load finished ......{0}", stopwatch.ElapsedMilliseconds));
        }

        private void DynamicHidingUI()
        {
            // Each menu item is visible only when its integer configuration value is exactly 1; a
            // missing value defaults to 0 and hides it.
            var session = global::LCT.Config.ConfigInformation.ConfigValue.GetValueByInt(global::LCT.Config.ConfigInformation.ConfigKey.VoltageTesting, 0);
            ToolStripMenuItem_VoltageDetection.Visible = (session == 1);

            session = global::LCT.Config.ConfigInformation.ConfigValue.GetValueByInt(global::LCT.Config.ConfigInformation.ConfigKey.BlackField, 0);
            ToolStripMenuItem_BlackField.Visible = session == 1;
        }

        /// <summary>
        /// Keyed by string, with a flag telling whether dehumidifying is supported for that key.
        /// </summary>
        private Dictionary<string, bool> _isSupportDehumid = new Dictionary<string, bool>();
        /// <summary>
        /// 记录当前值是否支持除湿功能
        /// </summary>
        public Dictionary<string, bool> IsSupportDehumid
        {
            get { return _isSupportDehumid; }
            set { _isSupportDehumid = value; }
        }
        private void SetAutoUpgradeEnable()
        {
            if (IsSupportOnlineUpgrade())
                ToolStripMenuItem_AutoUpdate.Visible = true;
            else
                ToolStripMenuItem_AutoUpdate.Visible = false;

        }
        /// <summary>
        /// 在线升级工具是否显示
        /// </summary>
        /// <returns></returns>
        private bool IsSupportOnlineUpgrade()
        {
            // True only when the appSettings key exists and Boolean.TryParse reads it as true,
            // e.g. "True" or " true "; a missing key, "1" or "yes" all give false.
            if (ConfigurationManager.AppSettings.AllKeys.Contains("SupportOnlineUpgrader"))
            {
                bool temp;
                if (Boolean.TryParse(ConfigurationManager.AppSettings["SupportOnlineUpgrader"], out temp))
                    return temp;
                else
                    return false;

            }
            else
                return false;

        }
    }
}
