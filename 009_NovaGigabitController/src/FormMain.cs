/*
 * Declares the main window's native interop entry points, Windows message constants, and the
 * fields for server connection state, password entry progress, imported configuration data and
 * references to the child forms opened from the menus and toolbar. Its properties fan values out.
 * Each setter stores the value, then pushes it to every child form that is currently open; Proxy
 * and ScanBoardProp check only for null, while the display setters also skip disposed forms.
 * AllCommPortLedDisplayDic takes the longest path: it rebuilds the physical display list from the
 * per-port LED display dictionary and the super display config file, assigns it through
 * PhyDisplayInfoList, and only then forwards data to the open forms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ServiceModel;
using ImagequalityEngine;
using TestTool;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Common.HardwareInfo;
using SyveTra.GigabitSystem.DataBase;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;
using Nova.Lct.Framework.Common;
using Nova.Control.ModuleCabinetControl;
using Nova.FuncCard.UI;
using Nova.Windows.Forms;
using SyveTra.GigabitSystem.Control;
using SyveTra.GigabitSystem.UI.BitErrorRateDetection;
using SyveTra.GigabitSystem.CommonInfoAccessor;
using SyveTra.GigabitSystem.ProtocolEnum;
using SyveTra.GigabitSystem.UI.src.service;
using SyveTra.GigabitSystem.UI.FourColorMultiBatch.UI;
using LCT.Utils.Helpers;

namespace Nova.GigabitController
{
    /// <summary>
    /// 软件的主窗口
    /// </summary>
    public partial class FormMain : Form, ILCTFunctionForm
    {
        #region Parameter

        /// <summary>
        /// 远程桌面修改窗口切换至全局
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        /// <summary>
        /// Win32 ShowWindow takes a show command such as SwRestore and returns whether the window
        /// was previously visible, not whether the call succeeded.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        /// <summary>
        /// Win32 SW_RESTORE value for ShowWindow: activates and displays the window, restoring a
        /// minimized or maximized window to its normal size and position.
        /// </summary>
        private const int SwRestore = 9;
        private const string ImageQualityProcessName = "ImageQualityWindow";

        // emturbo获取屏幕分辨率DOTSPERINCH需要
        [DllImport("Gdi32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern int GetDeviceCaps(
            IntPtr hDC, // 设备环境的句柄
            int nIndex // 取得设备信息的类型
        );

        // emturbo获取屏幕分辨率DOTSPERINCH需要
        [DllImport("User32.dll")]
        public static extern IntPtr GetDesktopWindow();

        // emturbo获取屏幕分辨率DOTSPERINCH需要
        [DllImport("User32.dll")]
        public static extern IntPtr GetDC(
            IntPtr hWnd // 窗口的句柄
        );

        /// <summary>
        /// Native cdecl entry in IcnGamma.dll that writes results through a raw int pointer, so
        /// callers need an unsafe context and a pinned buffer (fixed or stackalloc) large enough
        /// for what the native side writes. A bool parameter marshals by default as a 4-byte Win32
        /// BOOL.
        /// </summary>
        [DllImport("IcnGamma.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern unsafe int Gamma(
            int* GammaOutput,
            int nDataMax,
            int nRefreshRate,
            int nPwmOpt,
            bool bReverse);

        /// <summary>
        /// Same signature as Gamma plus the bIs18Bit flag; both bool flags marshal as 4-byte BOOL
        /// values, and the output buffer has the same pinning requirement.
        /// </summary>
        [DllImport("IcnGamma.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern unsafe int ExtendedGamma(
            int* GammaOutput,
            int nDataMax,
            int nRefreshRate,
            int nPwmOpt,
            bool bReverse,
            bool bIs18Bit);

        /// <summary>
        /// SuppressUnmanagedCodeSecurity removes the runtime security demand that .NET Framework
        /// otherwise performs on each call into this native function.
        /// </summary>
        [DllImport("kernel32")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern long TerminateProcess(int handle, int exitCode);

        /// <summary>
        /// Returns the active window attached to the calling thread's message queue only, so it can
        /// differ from GetForegroundWindow when another application has focus.
        /// </summary>
        [DllImport("user32")]
        private static extern int GetActiveWindow();

        /// <summary>
        /// Returns the window the user is currently working with, system-wide, regardless of which
        /// thread owns it.
        /// </summary>
        [DllImport("user32")]
        private static extern int GetForegroundWindow();

        /// <summary>
        /// hWndInsertAfter places the window in the Z order, and uFlags selects which of position,
        /// size and Z order are actually applied.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SetWindowPos(int hWnd, int hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        /// <summary>
        /// Separate field of the same type as _scanBoardVersionInfo; the two are independent
        /// references, and assigning one does not update the other.
        /// </summary>
        private BaseDataManager.Mode.ScanBorad.ScanBoardCardVer scanBoardCardVer;

        /// <summary>
        /// Windows sends this message when a window of a different application than the active one
        /// is about to be activated; wParam is nonzero for activation and zero for deactivation.
        /// </summary>
        private const int WM_ACTIVATEAPP = 0x001C;

        #region 网口热拔插事件处理相关代码

        /// <summary>
        /// 每10秒重新注册到服务器的定时器
        /// </summary>
        private System.Threading.Timer _reRegisterTimer;

        /// <summary>
        /// 每10秒重新注册到服务器的间隔，单位毫秒
        /// </summary>
        private const int REGISTER_TO_SERVER_INTERVAL = 10 * 1000;

        /// <summary>
        /// Held in the hot-plug region together with _reRegisterTimer; it is null until assigned.
        /// </summary>
        private NetworkInterfaceChangeTracker netChangeTracker;
        #endregion 网口热拔插事件处理相关代码


        #region 外部程序及协议文件路径
        /// <summary>
        /// Paths of external programs and documents are plain instance fields rather than
        /// constants, so each one is null until assigned at runtime.
        /// </summary>
        private string SERVER_PATH;
        private string PLUG_IN_PATH;
        private string NEWPLUG_IN_PATH_64;
        private string NEWPLUG_IN_PATH_32;
        private string CACULATOR_PATH;
        private string HELP_FILE_PATH;
        private string MANUAL_FILE_NAME_EN;
        private string MANUAL_FILE_NAME_ZHCN;
        private string NOTE_FILE_NAME_EN;
        private string NOTE_FILE_NAME_ZHCH;
        #endregion

        #region 密码相关参数

        /// <summary>
        /// None of the password strings is initialized here, so each holds null until assigned.
        /// </summary>
        private string _pwdPingBossConfigAll;
        private string ADVANCED_USER_PW;
        private string DEBUGER_USER_PW;
        private string DEMOUGER_USER_PW;

        private string _password;
        private string _pwdPingBossConfig;
        private string _passwordP;
        private string _passwordP2;
        private string _passwordSID;
        private string _passwordP1;

        private string _correcPW;
        private string _edidPW;
        /// <summary>
        /// The index fields below are ints, so each starts at 0 before any assignment.
        /// </summary>
        private int _curIndexPingConfig;
        private int _curIndexPingConfigAll;
        private int _currentIndex;
        private int _currentIndexP;
        private int _currentIndexP2;
        private int _currentIndexProgram;
        private int _currentIndexP1;
        private int _currentCorrect;
        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        private bool _isCurShowSelfTest;
        private int _curEdidPWIndex;
        #endregion

        /// <summary>
        /// 发送间隔，2分钟
        /// </summary>
        private const int SENDERVIRTUALINTERVAL = 2 * 60 * 1000;
        /// <summary>
        /// Defaults to false, meaning no server connection is assumed before one is made.
        /// </summary>
        private bool _isConnectServer;
        /// <summary>
        /// Backing field of Proxy; assigning this field directly bypasses the propagation to child
        /// forms that the Proxy setter performs.
        /// </summary>
        private ILCTServerBaseProxy _proxy;
        private ScreenInfoAccessor _screenInfoAccessor;
        private SenderPropertyAccessor _senderPropAccessor;
        private SenderModulationInfoAccessor _senderModulationInfoAccessor;

        /// <summary>
        /// 扫描卡属性
        /// </summary>
        private ScanBoardProperty _scanBoardProp;
        /// <summary>
        /// Holds the task that loads scan board properties; it is null until such a task is
        /// assigned.
        /// </summary>
        private Task _scanBoardPropLoadTask;
        /// <summary>
        /// 是否是演示模式
        /// </summary>
        private bool _isDemoMode = false;

        /// <summary>
        /// 合显配置监视
        /// </summary>
        private CombineDisplayFileWatcher _combineFileMonitorWatcher;
        /// <summary>
        /// 保存临时配置的数据
        /// </summary>
        private Dictionary<string, List<ILEDDisplayInfo>> _tempCommPortLedDisplayDict;

        /// <summary>
        /// 串口匹配相关
        /// </summary>
        private SerialPortMatch _serialPortMatch;

        #region 发送卡冗余信息

        /// <summary>
        /// Redundancy entries are grouped in lists under string keys; the same key may map to
        /// several entries.
        /// </summary>
        private Dictionary<string, List<SenderRedundancyInfo>> _tempRedundancyDict;
        #endregion

        #region 发送卡调制信息

        /// <summary>
        /// Modulation entries are grouped in lists under string keys, in the same shape as
        /// _tempRedundancyDict.
        /// </summary>
        private Dictionary<string, List<SenderModulationInfo>> _tempSenderModulationDict;
        #endregion

        /// <summary>
        /// 扫描板版本信息
        /// </summary>
        private BaseDataManager.Mode.ScanBorad.ScanBoardCardVer _scanBoardVersionInfo;

        #region 配置文件导入导出

        /// <summary>
        /// 临时接收导入的系统控件信息
        /// </summary>
        private List<ReadSysCOMInfo> _sysCOMReadList;

        /// <summary>
        /// 接收导入的发送卡属性信息
        /// </summary>
        private Dictionary<string, SenderProperty> _sysCOMSenderDict;

        /// <summary>
        /// 获取从xml读取的系统控制器名称
        /// </summary>
        private List<string> _sysCOMNameList;

        /// <summary>
        /// 读取发送卡属性信息的索引
        /// </summary>
        private int _curReadSenderIndex;

        /// <summary>
        /// 读取COM端口索引
        /// </summary>
        private int _curReadComIndex;

        /// <summary>
        /// 调制参数索引
        /// </summary>
        private int _curReadModulationIndex;
        #endregion
        #region menuItem对应的Form的指针

        /// <summary>
        /// 模组柜数据库
        /// </summary>
        private ModuleCabinetDataBase _moduleCabinetDB;

        /// <summary>
        /// 模组柜选择
        /// </summary>
        private Form_ModuleCabinet _dataBaseManager;
        /// <summary>
        /// 显示屏配置
        /// </summary>
        public Form_LEDScreenConfig _ledScreenConfig;
        /// <summary>
        /// 显示屏重新配置
        /// </summary>
        private FrmLEDScreenReload _ledScreenReload;
        /// <summary>
        /// 通信日志
        /// </summary>
        private Form_CommunicationMessage _commuMessageForm;

        /// <summary>
        /// 细调行
        /// </summary>
        private Form_AdjustLines _frm_AdjustLines;
        /// <summary>
        /// 显示亮度调节
        /// </summary>
        private FrmMain_DisplayAdjustment _displayAdjustment;
        /// <summary>
        /// Declared without a summary next to the child form fields; it is null until assigned.
        /// </summary>
        private ScannerFunctionManagmentAccessor _scannnerFunction;
        /// <summary>
        /// 单元板校正
        /// </summary>
        private Frm_CorrectionConfig _correctionFrm;
        /// <summary>
        /// 屏幕管理
        /// </summary>
        private Frm_ScreenCtrl _screenCtrl;
        /// <summary>
        /// 功能卡配置
        /// </summary>
        private Frm_FuncCardManagement _frmFuncCard;
        /// <summary>
        /// 快速屏幕配置（重新配置）
        /// </summary>
        private Frm_SmartConfigScreen _quickScreenConfig;
        /// <summary>
        /// 屏幕信息界面
        /// </summary>
        private UC_ErrInfo _uc_MonitorInfo;
        /// <summary>
        /// 全局设置界面
        /// </summary>
        private Frm_GlobalSetting _frmGlobalSetting;
        /// <summary>
        /// 坏点检测界面
        /// </summary>
        private FrmPointDetect _frmPointDetect;
        /// <summary>
        /// 配置界面的设置
        /// </summary>
        private FrmStoreSetting _frmStroeSetting;
        /// <summary>
        /// 调试选项界面
        /// </summary>
        private FrmDebuger _frmDebuger;
        /// <summary>
        /// EDID写入功能窗口
        /// </summary>
        private Form_WriteEDID _frmWriteEDID;

        /// <summary>
        /// 硬件信息界面
        /// </summary>
        private Frm_HWInfo _frmHwInfo;
        
        #endregion


        /// <summary>
        /// 合显管理界面
        /// </summary>
        private Frm_ConfigCombineDisplay _frmCombineManager;
        /// <summary>
        /// 专业版设置界面
        /// </summary>
        private Form_ProfessorSetting _frmProfessor;
        /// <summary>
        /// 扫描板中继设置
        /// </summary>
        private Frm_ScanBdRelay _frmScanBdRelay;
        /// <summary>
        /// 集团发光卡相关设置
        /// </summary>
        private Frm_Sender660Setting _frmSender660Setting;

        /// <summary>
        /// 多批次控制窗口
        /// </summary>
        private Frm_MultiBatchControl _multiBatchControl;

        /// <summary>
        /// 多批次
        /// </summary>
        private Frm_FourColorMultiBatch _fourColorMultiBatch;

        /// <summary>
        /// 负载均衡
        /// </summary>
        private Frm_LoadProgram _loadProgram;

        /// <summary>
        /// UC HW版本信息
        /// </summary>
        private UC_HWVersionInfo uC_HWInfo;
        
        /// <summary>
        /// Instance from the ImagequalityEngine namespace; null until assigned.
        /// </summary>
        private ImagequalityEdit Imagequality;

        #region 一些标志
        /// <summary>
        /// 是否弹出CommuForm的标志
        /// </summary>
        private bool _bShowMessageForm = false;
        /// <summary>
        /// 自检详细窗口
        /// </summary>
        private SelfTest _selfTestFrm;

        /// <summary>
        /// Sits in the flags region next to _selfTestFrm and is null until created.
        /// </summary>
        private SoftSpaceTest _softSpaceTestFrm;
        #endregion

        /// <summary>
        /// PingBoss硬件设置
        /// </summary>
        private SyveTra.GigabitSystem.SystemConfig.FrmPingBossHWConfig _PingBossConfig;
        /// <summary>
        /// 系统设置
        /// </summary>
        private SyveTra.GigabitSystem.SystemConfig.FrmSystemConfig _PingBossConfigAll;

        /// <summary>
        /// PingBoss绿色更新
        /// </summary>
        private FrmPingBossServerCfg frmPingBossServerCfg;

        /// <summary>
        /// Windows message broadcast to top-level windows after a system-wide setting changes;
        /// lParam may point to a string naming the changed section.
        /// </summary>
        private const int WM_SETTINGCHANGE = 0x001A;

        /// <summary>
        /// Windows message sent to all windows after the display resolution changes; lParam carries
        /// the new width in its low word and the new height in its high word.
        /// </summary>
        private const int WM_DISPLAYCHANGE = 0x007e;

        /// <summary>
        /// 删除某个屏体时使用此变量
        /// </summary>
        private int _currentCount;

        /// <summary>
        /// 配置文件导出、入信息
        /// </summary>
        private ProgramConfig _programConfig;

        /// <summary>
        /// 长时间计算界面
        /// </summary>
        private Form_ProcessingEx _processForm;

        /// <summary>
        /// 当前系统类型
        /// </summary>
        private SystemType _curSystemType = SystemType.Control;
        /// <summary>
        /// 触发系统渠道发生变化之前所用的系统类型
        /// </summary>
        private SystemType _lastSystemType = SystemType.Control;

        /// <summary>
        /// 各种语言的包
        /// </summary>
        private Hashtable _hsLangTable;
        /// <summary>
        /// 显示屏协议
        /// </summary>
        private Hashtable _hsProtocalTable;
        /// <summary>
        /// 导致扫描板中继开关锁定的状态
        /// </summary>
        private int _stripBtLockState;
        /// <summary>
        /// 启用窗体前的窗体
        /// </summary>
        private Form _curForm = null;

        #region 主时钟

        /// <summary>
        /// 主窗口是否失效
        /// </summary>
        private bool _isMainDeactivated = false;

        /// <summary>
        /// Integer count starting at 0; it is separate from _otherDeviceCount, which counts
        /// disabled devices.
        /// </summary>
        private int _controlSystemCount;
        /// <summary>
        /// 多少个设备禁用
        /// </summary>
        private int _otherDeviceCount;
        #endregion

        /// <summary>
        /// 当前显示的故障框
        /// </summary>
        private Hashtable _errorFrmHashTable;

        /// <summary>
        /// 标记是否发现扫描板
        /// </summary>
        private bool _isNoHardware;

        #region 画面测试

        /// <summary>
        /// 画面测试窗口
        /// </summary>
        private Form_PlutoDisplayTest _displayTest;
        #endregion

        /// <summary>
        /// 手动切换系统函数
        /// </summary>
        private bool _bManualChangeSys;


        #region 窗体同步加载相关代码
        /// <summary>
        /// Hardware information for the synchronous form load; null until filled.
        /// </summary>
        private HardwareInfo _hardwareInfo = null;
        /// <summary>
        /// volatile so that each read sees the latest value written by any thread, rather than a
        /// value cached in a register.
        /// </summary>
        private volatile bool loadExistError = false;
        private Exception exceptionWhenLoad = null;
        /// <summary>
        /// volatile gives visibility only; a read-modify-write such as ++ on this field is not
        /// atomic.
        /// </summary>
        private volatile int taskFormLoadIndex = 0;
        #endregion

        /// <summary>
        /// Starts in the Normal state until changed.
        /// </summary>
        private ScanBdShowType _curScanBdState = ScanBdShowType.Normal;
        /// <summary>
        /// 读取扫描板的负载均衡参数
        /// </summary>
        private SyveTra.Ncp.Manager.DataFromScannerForNcp _readFromScannerForNcp;

        /// <summary>
        /// Both fields are null until assigned.
        /// </summary>
        private TimePointDetectInfo _timePointDetectInfo;
        private ILEDDisplayInfo _oneLedDisplayInfo;
        /// <summary>
        /// 索引为0时，所有的屏幕修改uc_MonitorInfo.ScreenErrVisible，否则根据索引唯一修改
        /// </summary>
        private int _screenIndex = 0;

        /// <summary>
        /// 坏点库
        /// </summary>
        private PointDetectConfig _pointDetectConfig;
        /// <summary>
        /// 邮箱发送功能的对象
        /// </summary>
        private EMailSendError _emailSender;

        /// <summary>
        /// 误码率检测
        /// </summary>
        private Form_BitErrorRateMain _bitErrorFrm;

        /// <summary>
        /// 屏体分辨率显示
        /// </summary>
        private Frm_DisplayModuleID _frm_DisplayModuleId;

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string _curLangFlag = "";

        /// <summary>
        /// 点校正
        /// </summary>
        private LightspotCorrectionTool.Form_LightspotCorrection _lightspotCorrectionFrm;
        /// <summary>
        /// PC的DHCP服务
        /// </summary>
        private Form_DHCPServer DHCPServer;

        /// <summary>
        /// Public dictionary keyed by scanner function; null until assigned, so readers must handle
        /// a missing instance.
        /// </summary>
        public Dictionary<ScannerFunctionListEnum, bool> func;
        /// <summary>
        /// Integer state that starts at 0.
        /// </summary>
        private int _imageQualityTaskState = 0;

        /// <summary>
        /// 单元板信息窗口对象
        /// </summary>
        private Form_ComplexScanBoardList _frm_ComplexScanBoardList = null;

        /// <summary>
        /// 定时刷新扫描板列表
        /// </summary>
        private DateTime? LastAutoRefreshScanCardFinishDate = null;

        /// <summary>
        /// Refresh counter starting at 0; kept next to LastAutoRefreshScanCardFinishDate, which
        /// stays null until a value is assigned.
        /// </summary>
        private int CurrentRefreshCount = 0;
        private ReceiveFromSenderService _dehumidReceiveService = null;

        /// <summary>
        /// 一键降温功能窗口
        /// </summary>
        private Frm_BlackScreenSleep frmBlackScreenSleep = null;
        #endregion

        #region 控件
        /// <summary>
        /// Container for components whose lifetime is tied to the form, such as the Windows Forms
        /// timers, so they can be disposed together.
        /// </summary>
        private IContainer components;
        private MenuStrip menuStrip_Main;
        private StatusStrip statusStrip_Main;
        private ToolStripMenuItem toolStripMenuItem_system;
        private ToolStripMenuItem toolStripMenuItem_control;
        private ToolStripMenuItem toolStripMenuItem_setting;
        private ToolStripMenuItem toolStripMenuItem_help;
        private ToolStripMenuItem toolStripMenuItem_plugIn;
        private ToolStripStatusLabel toolStripStatusLabel_ServerInfo;
        private ToolStripStatusLabel toolStripStatusLabel_ServerStatus;
        private ToolStripMenuItem toolStripMenuItem_Reconnect;
        private ToolStripMenuItem toolStripMenuItem_CommuMessageList;
        /// <summary>
        /// System.Windows.Forms.Timer raises Tick on the UI thread, so handlers may touch controls
        /// directly, unlike the System.Threading.Timer in _reRegisterTimer, which fires on a
        /// thread-pool thread.
        /// </summary>
        private System.Windows.Forms.Timer timer_countDown;
        private Label label_ControlSystem;
        private Label label_ControlSystemCount;
        private Label label_OtherDevice;
        private Label label_OtherDeviceCount;
        private GroupBox groupBox_connectInfo;
        private LinkLabel linkLabel1;
        private ToolStripMenuItem ToolStripMenuItem_caculator;
        private ToolStripMenuItem ToolStripMenuItem_graphicControl;
        private ToolStripMenuItem ToolStripMenuItem_aboutFrom;
        private ToolStripSeparator toolStripSeparator6;
        private Label label_sysTpeyInfo;
        private Label label_sysTpey;
        private LinkLabel linkLabel_changeSystem;
        private Label label_connectedStatus;
        private Label label_connectedStatusInfo;
        private Label label_remoteAddr;
        private Label label_remoteAddrInfo;
        private ToolStripMenuItem ToolStripMenuItem_device;
        private GroupBox groupBox_MonitorInfo;
        private ToolStripMenuItem ToolStripMenuItem_user;
        private ToolStripMenuItem ToolStripMenuItem_AdvanceLogin;
        private ToolStripMenuItem ToolStripMenuItem_AdvanceLogout;
        private ToolStripMenuItem ToolStripMenuItem_language;
        private ToolStripMenuItem ToolStripMenuItem_china_zhcn;
        private ToolStripMenuItem ToolStripMenuItem_english_en;
        private ToolStripMenuItem ToolStripMenuItem_Information;
        private ToolStripMenuItem ToolStripMenuItem_libManage;
        private ToolStripMenuItem ToolStripMenuItem_CreateDB;
        private ToolStripMenuItem ToolStripMenuItem_selectDB;
        private ToolStripMenuItem ToolStripMenuItem_calibration;
        private ToolStripMenuItem ToolStripMenuItem_monitor;
        private ToolStripMenuItem ToolStripMenuItem_globalParams;
        private Panel panel_noScreenInfo;
        private Panel panel_GapAfterTool;
        private Panel panel_GapAfterConnect;
        private Panel panel_GapBeforeStatus;
        private Panel panel_Syn;
        private Panel panel_Asyn;
        private Label label_AsynType;
        private Label label_AsynComInfo;
        private Label label_AsynTypeInfo;
        private Label label_AsynCom;
        private Label label_AsynTypeCount;
        private Label label_AsynTypeCountInfo;
        private ToolStripMenuItem ToolStripMenuItem_managerLib;
        private ToolStripMenuItem ToolStripMenuItem_debugerLogin;
        private ToolStripMenuItem ToolStripMenuItem_debugPage;
        private LinkLabel linkLabel_DetailInfo;
        private LinkLabel label_noScreenInfo;
        private ToolStripMenuItem ToolStripMenuItem_pointDetect;
        private ToolStripMenuItem ToolStripMenuItem_enterDemo;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem ToolStripMenuItem_userDocument;
        private LinkLabel linkLabel_LastCtrlInfo;
        private ToolStripMenuItem EToolStripMenuItem_externalProgram;
        private ToolStripMenuItem ToolStripMenuItem_settingSender660;
        private ToolStripMenuItem MultiBatch_ToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem_LoadProgram;
        private ToolStripMenuItem ToolStripMenuItem_SetStart;
        private ToolStripMenuItem ToolStripMenuItem_ConfigImpExp;
        private ToolStripMenuItem ToolStripMenuItem_Demo;
        /// <summary>
        /// A UI-thread timer like timer_countDown; Tick handlers run between message-loop
        /// iterations and delay the UI while they execute.
        /// </summary>
        private System.Windows.Forms.Timer timer_PointCheck;
        private ToolStripMenuItem ToolStripMenuItem_UpdatePassWord;
        private ToolStripMenuItem ToolStripMenuItem_QuicklyAdjustLines;
        private ToolStripMenuItem ToolStripMenuItem_VideoControl;
        private ToolStripMenuItem ToolStripMenuItem_SystemSetting;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem ToolStripMenuItem_UpdateInfo;
        private ToolStripMenuItem ToolStripMenuItem_screenConfig;
        private ToolStripMenuItem ToolStripMenuItem_brightness;
        private ToolStripMenuItem ToolStripMenuItem_funcCard;
        private ToolStripMenuItem ToolStripMenuItem_hwInfo;
        private ToolStripMenuItem ToolStripMenuItem_combineManager;
        private ToolStripMenuItem ToolStripMenuItem_prestorePicture;
        private ToolStripMenuItem ToolStripMenuItem_expertConfigure;
        private ToolStripMenuItem ToolStripMenuItem_ScanBoardRelay;
        private ToolStripMenuItem ToolStripMenuItem_NovaiCare;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem ToolStripMenuItem_screenEffectAdjust;
        private ToolStripMenuItem ToolStripMenuItem_MouduelId;
        /// <summary>
        /// Another UI-thread timer; its Tick runs on the same thread as the form's controls.
        /// </summary>
        private System.Windows.Forms.Timer timer_heartbitWithMonitor;
        private ToolStripMenuItem ToolStripMenuItem_LoginAsynDevice;
        private ToolStripMenuItem ToolStripMenuItem_testTool;
        private ToolStripMenuItem ToolStripMenuItem_More;
        private ToolStripMenuItem ToolStripMenuItem_CLDClear;
        private ToolStripMenuItem ToolStripMenuItem_LightspotCorrection;
        private ToolStripMenuItem ToolStripMenuItem_ERB;
        private ToolStripMenuItem ToolStripMenuItem_DHCP;
        private ToolStripMenuItem SenderRelayToolStripMenuItem;
        private ToolStripMenuItem ToolStripMenuItem_AutoUpdate;
        private ToolStripMenuItem EquiSetToolStripMenuItem;
        private ToolStripMenuItem LightToolStripMenuItem;
        private ToolStripMenuItem ThresholdToolStripMenuItem;
        private ToolStripButton toolStripButton_CareRegistrationNew;
        private ToolStripSeparator toolStripSeparator_QuickScreenConfig;
        private ToolStripButton toolStripButton_LED;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton_Brightness;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButton_dataBaseManager;
        private ToolStripSeparator toolStripSeparator_cabinet;
        private ToolStripButton toolStripButton_correction;
        private ToolStripSeparator toolStripSeparator_correction;
        private ToolStripButton toolStripButton_screenCotrol;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripButton toolStripButton_sysMonitor;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButton_functionCard;
        private ToolStripSeparator toolStripSeparator_funcCard;
        private ToolStripButton toolStripButtonTestTool;
        private ToolStripButton toolStripButton_QuickScreenConfig;
        private ToolStripButton toolStripButton_globalControl;
        private ToolStripButton toolStripButton_pointDetect;
        private ToolStripButton toolStripButton_ImagequalityEngine;
        private ToolStripSeparator toolStripSeparator_ImagequalityEngine;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton_SysCfg;
        private ToolStripButton toolStripButton_selfConfig;
        private ToolStripButton toolStripButton_selfTest;
        private ToolStrip toolStrip_Main;
        private ToolStripMenuItem ToolStripMenuItem_HWSaveCfg;
        /// <summary>
        /// UI-thread timer; ticks do not overlap one another, because each runs on the single UI
        /// thread.
        /// </summary>
        private System.Windows.Forms.Timer timerRefrshScanCard;
        private ToolStripSeparator toolStripSeparator_CareRegistration;
        private ToolStripMenuItem SmartAIToolStripMenuItem;
        private ToolStripMenuItem ToolStripMenuItem_GreenUpdate;
        private ToolStripMenuItem toolStripButton_NCPSender;
        private ToolStripMenuItem ToolStripMenuItem_PingBossPrivatization;
        private ToolStripMenuItem ToolStripMenuItem_BoxDehumid;
        private ToolStripMenuItem ToolStripMenuItem_BlackScreen;
        private ToolStripMenuItem ToolStripMenuItem_ThermalCompensation;
        private ToolStripMenuItem ToolStripMenuItem_TestToolSet;
        private ToolStripMenuItem ToolStripMenuItem_exportLog;
        private ToolStripMenuItem toolStripMenuItem_logExport;
        private ToolStripMenuItem ToolStripMenuItem_deviceCommu;
        private ToolStripMenuItem ToolStripMenuItem_CabinetsMaintenance;
        private ToolStripButton toolStripButton_ProgramUpgrade;
        private ToolStripSeparator toolStripSeparator_ProgramUpgrade;
        private ToolStripMenuItem ToolStripMenuItem_VoltageDetection;
        private ToolStripMenuItem ToolStripMenuItem_BlackField;
        private ToolStripMenuItem ToolStripMenuItem_PingDrLogin;
        #endregion

        #region 属性

        /// <summary>
        /// Browsable(false) hides the property from the designer's property grid so that it is set
        /// only from code.
        /// </summary>
        [Browsable(false)]
        public ILCTServerBaseProxy Proxy
        {
            get { return _proxy; }
            // The setter only null-checks the child forms, so disposed forms still receive the
            // proxy. The final cast to LCTServerMessageProxy is explicit: null passes through, but
            // any other proxy type throws InvalidCastException after the forms have already been
            // updated.
            set
            {
                // The field is stored first so that the setter holds the new proxy before it hands
                // it on.
                _proxy = value;
                if (_ledScreenConfig != null)
                {
                    _ledScreenConfig.ServerProxy = _proxy;
                }
                if (_commuMessageForm != null)
                {
                    _commuMessageForm.ServerProxy = _proxy;
                }
                if (_correctionFrm != null)
                {
                    _correctionFrm.ServerProxy = _proxy;
                }
                if (_selfTestFrm != null)
                {
                    _selfTestFrm.ServerProxy = _proxy;
                }
                if (_frmPointDetect != null)
                {
                    _frmPointDetect.ServerProxy = _proxy;
                }
                if (_quickScreenConfig != null)
                {
                    _quickScreenConfig.ServerProxy = _proxy;
                }

                //修改Pingboss上下课参数的时候被用到
                SyveTra.GigabitSystem.SystemConfig.PingBossHelper.DeviceProxy = (LCTServerMessageProxy)_proxy;
            }
        }

        /// <summary>
        /// Write-only property: there is no getter, and the only way to read the data is through
        /// _scanBoardProp.
        /// </summary>
        [Browsable(false)]
        public ScanBoardProperty ScanBoardProp
        {
            set
            {
                // A null value is ignored entirely, leaving both _scanBoardProp and the child
                // forms unchanged.
                if (value != null)
                {
                    // Passes the existing _scanBoardProp to CopyTo instead of replacing the field,
                    // so the field keeps the same object reference that is handed to the child
                    // forms below.
                    value.CopyTo(_scanBoardProp);

                    if (_ledScreenConfig != null)
                    {
                        _ledScreenConfig.ScanBoardProp = _scanBoardProp;
                    }
                    if (_quickScreenConfig != null)
                    {
                        _quickScreenConfig.ScanBoardProp = _scanBoardProp;
                    }
                }
            }
        }

        /// <summary>
        /// 显示屏配置对象
        /// </summary>
        [Browsable(false)]
        public List<ILEDDisplayInfo> LEDDisplayInfoList
        {
            // Returns the stored list reference itself, so callers that change it change the list
            // the form holds.
            get { return _ledDisplayInfoList; }
            set
            {
                // The list reference is stored as is; no copy is made, and a null value is
                // accepted.
                _ledDisplayInfoList = value;
                // Only a form that exists and is not disposed receives the list, because setting
                // data on a disposed form would fail.
                if (_ledScreenConfig != null && !_ledScreenConfig.IsDisposed)
                {
                    _ledScreenConfig.LEDDisplayInfo = value;
                }

                #region 修改[L3监视]Tab显示屏配置蓝屏启动
                // Panel visibility follows the list: a list with 2 entries hides the no-screen
                // panel, while a null or empty list shows it.
                if (_ledDisplayInfoList != null && _ledDisplayInfoList.Count > 0)
                {
                    panel_noScreenInfo.Visible = false;
                }
                else
                {
                    panel_noScreenInfo.Visible = true;
                }
                #endregion
            }
        }

        /// <summary>
        /// 所有的配置显示屏信息的字典
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic
        {
            get { return _allCommPortLedDisplayDic; }
            set
            {
                // The dictionary must be non-null while _ledScreenConfig is open and not disposed,
                // because ContainsKey is then called on it.
                _allCommPortLedDisplayDic = value;

                #region 根据配置显示屏的LED显示屏类型信息获取物理显示屏信息
                List<SupperDisplayInfo> supperDisplayList;
                string supperDisplayCfgFile = ConfigFile.SUPPERDISPLAY_CONFIGSNFILE;
                // Loads every super display entry from the configured file into supperDisplayList,
                // which is then combined with the per-port dictionary and _commPortSNDic.
                SupperDisplayConfigFile.LoadAllSupperDisplayInfo(supperDisplayCfgFile, out supperDisplayList);

                List<PhysicalDisplayInfo> phyDisplayInfoList = ConstructPhysicalDisplaynInfo.ConstructPhysicalDisplay(_allCommPortLedDisplayDic, supperDisplayList, _commPortSNDic);

                // A null result from ConstructPhysicalDisplay is replaced by an empty list, so
                // PhyDisplayInfoList and its consumers never receive null from this path.
                if (phyDisplayInfoList == null)
                {
                    phyDisplayInfoList = new List<PhysicalDisplayInfo>();
                }

                // Assigned through the property rather than the field, so _screenCtrl is also
                // updated before the forms below run.
                PhyDisplayInfoList = phyDisplayInfoList;
                #endregion

                // The LED screen form is touched only when it is alive and the dictionary has an
                // entry for SelectedPortName; otherwise its list is left untouched.
                if (_ledScreenConfig != null && !_ledScreenConfig.IsDisposed && _allCommPortLedDisplayDic.ContainsKey(SelectedPortName))
                {
                    // If the form already shows the selected port, its list is filled only when
                    // empty. If it shows another port, its list is replaced with the selected
                    // port's list.
                    if (_ledScreenConfig.SelectedPortName == SelectedPortName)
                    {
                        // Equivalent to null or a count of 0, so a non-empty list already shown
                        // for that port is left as is.
                        if ((null == _ledScreenConfig.LEDDisplayInfo) || (null != _ledScreenConfig.LEDDisplayInfo && _ledScreenConfig.LEDDisplayInfo.Count <= 0))
                        {
                            _ledScreenConfig.LEDDisplayInfo = _allCommPortLedDisplayDic[SelectedPortName];
                        }
                    }
                    else
                    {
                        // The form's selected port differs from SelectedPortName, so its list is
                        // overwritten unconditionally with the selected port's entries.
                        _ledScreenConfig.LEDDisplayInfo = _allCommPortLedDisplayDic[SelectedPortName];
                    }
                }
                // Each remaining form gets the same dictionary reference; only forms that exist
                // and are not disposed are updated.
                if (_correctionFrm != null && !_correctionFrm.IsDisposed)
                {
                    _correctionFrm.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
                }
                if (_frmPointDetect != null && !_frmPointDetect.IsDisposed)
                {
                    _frmPointDetect.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
                }
                if (_frmStroeSetting != null && !_frmStroeSetting.IsDisposed)
                {
                    _frmStroeSetting.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
                }
                if (_frmProfessor != null && !_frmProfessor.IsDisposed)
                {
                    // This form receives _phyDisplayInfoList, not the dictionary; it reads the
                    // list that was rebuilt earlier in this setter.
                    _frmProfessor.PhysicalDisplayInfoList = _phyDisplayInfoList;                
                }
                if (_frmScanBdRelay != null && !_frmScanBdRelay.IsDisposed)
                {
                    _frmScanBdRelay.AllCommPortLedDisplayDic = _allCommPortLedDisplayDic;
                }
                if (_selfTestFrm != null && !_selfTestFrm.IsDisposed)
                {
                    _selfTestFrm.AllLedDisplayDic = _allCommPortLedDisplayDic;
                }
            }

        }

        /// <summary>
        /// 物理显示屏配置信息列表
        /// </summary>
        [Browsable(false)]
        public List<PhysicalDisplayInfo> PhyDisplayInfoList
        {
            // Returns the stored reference; after an AllCommPortLedDisplayDic assignment it is
            // never null, though a direct assignment here can still store null.
            get { return _phyDisplayInfoList; }
            set
            {
                // Store first, then forward the same reference to the screen control form if it is
                // alive.
                _phyDisplayInfoList = value;
                if (_screenCtrl != null && !_screenCtrl.IsDisposed)
                {
                    _screenCtrl.PhysicalDisplayInfoList = _phyDisplayInfoList;
                }
            }
        }
        #endregion
    }
}
