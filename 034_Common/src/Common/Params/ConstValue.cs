/*
 * Holds application-wide state, shared through the single ConstValue.Instance plus many static
 * fields, and most instance setters raise PropertyChanged through MvvmLight's ViewModelBase.
 * Static initializers run in declaration order on first use of the type. Instance is built first,
 * reading the force-adjust flag from config and a localized device prompt; fields such as
 * APPDATA_PATH, Version and MaxLengthControls follow, and _curLang is set last. MaxLengthControls
 * uses int.Parse, so config text that is not an integer throws, and the exception surfaces as a
 * TypeInitializationException on that first use. APPDATA_PATH here is fixed to the SyveTra 2022
 * folder and does not follow AppType the way ConstPathValue's paths do.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using Common.ConfigAPPSet;
using Common.Log;
using FrameWork.GlobalCommon.CommonClass.Authorize;
using FrameWork.GlobalCommon.CommonMode.AuthorizeHelper;
using GalaSoft.MvvmLight;
using LangStrResource;

namespace Common.Params
{
    /// <summary>
    /// NCP文件厂家类
    /// </summary>
    public class NcpFactoryManufacturer
    {
        /// <summary>
        /// 厂家ID
        /// </summary>
        public string id { get; set; }

        /// <summary>
        /// 厂家英文名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 厂家中文名称
        /// </summary>
        public string zh_name { get; set; }
    }

    /// <summary>
    /// 软件的常量
    /// </summary>
    public class ConstValue : ViewModelBase
    {
        /// <summary>
        /// 私有构造函数
        /// </summary>
        private ConstValue()
        {
            // Runs while the static Instance field is being initialized, after the instance field
            // initializers, so controlName already holds the localized prompt. bool.TryParse
            // accepts true or false in any letter case with surrounding spaces. Null, empty or
            // text such as "1" fail and leave IsForceAdjust at its default of false.
            string isForceAdjustValue = AppConfigHelp.GetIsForceAdjust();
            if (bool.TryParse(isForceAdjustValue, out bool val))
                IsForceAdjust = val;
        }
        /// <summary>
        /// 柜体类型
        /// </summary>
        private bool isCabinetTool = true;

        /// <summary>
        /// 强制调屏模式
        /// </summary>
        public bool IsForceAdjust { get; set; } = false;

        /// <summary>
        /// 是否支持操作
        /// </summary>
        private bool isSupportOrNot = false;

        /// <summary>
        /// 控制器名称
        /// </summary>
        private string controlName = LangStrResource.ModeBase.GetLangStrEx("请刷新并选择设备!", "Device_RefreshAndSelect");

        /// <summary>
        /// 是否选择控制器
        /// </summary>
        private bool isSelectControl = false;

        /// <summary>
        /// 图像质量启用
        /// </summary>
        private bool imageQualityIsStart = true;

        /// <summary>
        /// 头部菜单
        /// </summary>
        private bool isHeaderMenuEnabled = true;

        /// <summary>
        /// 硬件固件是否匹配
        /// </summary>
        private bool firmwareIsMatch = true;

        /// <summary>
        /// 编辑菜单
        /// </summary>
        private bool isEditing = false;

        /// <summary>
        /// 是否创建屏
        /// </summary>
        public bool IsScreenAddCabinet { get; set; } = false;

        /// <summary>
        /// 是否显示灯闸换亮频
        /// </summary>
        private bool isShowLightGunSwitchHz = false;

        /// <summary>
        /// 是否异形柜体
        /// </summary>
        private bool _isIrRegularCabinet = false;

        /// <summary>
        /// 是否使能异显模式设置，true表示可编辑(常规模式/高亮模式)，false表示不可编辑
        /// </summary>
        private bool? specialSetting = false;

        /// <summary>
        /// 是否使能常规模式设置
        /// </summary>
        public bool? NormalSetting { get; set; } = true;

        /// <summary>
        /// 设置，管理屏幕界面
        /// </summary>
        public bool IsScreenManagerView { get; set; } = false;

        /// <summary>
        /// 32M芯片是否低灰校正
        /// </summary>
        private bool isChipSupportLowGrayCorrection = false;

        /// <summary>
        /// 软件是否处于正在授权——申请真实授权
        /// </summary>
        public bool IsAuthoring { get; set; } = false;

        /// <summary>
        /// 加密狗存在
        /// </summary>
        public bool IsDogEnable = true;

        /// <summary>
        /// 服务器授权码返回的授权类型
        /// </summary>
        public AuthorizingType authorizingType = AuthorizingType.Unknown;

        /// <summary>
        /// 驱动ic参数是否实时发送
        /// </summary>
        public bool IsDriverChipParamsSendRealTime = false;

        /// <summary>
        /// 停止实时
        /// </summary>
        public bool IsStopRealTime = true;

        /// <summary>
        ///  NCP文件厂家列表
        /// </summary>
        public List<NcpFactoryManufacturer> NcpFactoryManufacturer { get; set; } =
            new List<NcpFactoryManufacturer>();

        /// <summary>
        /// 产品类型
        /// </summary>
        private AppTypeEnum appType = AppTypeEnum.CabinetTool;

        /// <summary>
        /// 实例化
        /// </summary>
        public static ConstValue Instance = new ConstValue();
        /// <summary>
        /// 刷新大表
        /// </summary>
        public static bool IsSendBigTable { get; set; }
        /// <summary>
        /// 逐点表是否修改
        /// </summary>
        public static bool IsPointTableDataChange { get; set; }
        /// <summary>
        /// 是否为第一次发送大表
        /// </summary>
        public static bool IsFirstSendBigTable { get; set; } = true;
        /// <summary>
        /// 系统配置的的实例
        /// </summary>
        public static ToolConfig ProgramConfig = null;
        /// <summary>
        /// mainview的实例
        /// </summary>
        public static Window MainView = null;
        /// <summary>
        /// LCT启动完美画质标志
        /// </summary>
        public static bool isLCTStartImage = false;
        /// <summary>
        /// 扫描口逐点表
        /// </summary>
        public static byte[] ScanBoardPointTable { get; set; } 
        /// <summary>
        /// 校正参数
        /// </summary>
        public static byte[] TempCalibrationData { get; set; }

        /// <summary>
        /// 加载全部控件
        /// </summary>
        public static bool IsFindAllControl = true;
        /// <summary>
        /// 应用程序名称
        /// </summary>
        public static string DeviceName = string.Empty;

        /// <summary>
        /// 软件演示按钮
        /// </summary>
        public static bool IsDemoTest = false;
        /// <summary>
        /// 软件子标题名称
        /// </summary>
        public static String ChildTitleName = string.Empty;

        /// <summary>
        /// 已加载的程序集
        /// </summary>
        public static Dictionary<string, Assembly> loadedAssemblies = new Dictionary<string, Assembly>();

        /// <summary>
        /// Starts true and is stored separately from AppType. Nothing in this class keeps the two
        /// in step, so setting one leaves the other unchanged.
        /// </summary>
        public bool IsCabinetTool
        {
            get
            {
                return isCabinetTool;
            }
            set
            {
                isCabinetTool = value;
                // Raised on every set, even when the value is unchanged, as in most setters here;
                // IsHeaderMenuEnabled is the one that checks first.
                RaisePropertyChanged("IsCabinetTool");
            }
        }

        /// <summary>
        /// 是否支持操作
        /// </summary>
        public bool IsSupportOrNot
        {
            get
            {
                return isSupportOrNot;
            }
            set
            {
                isSupportOrNot = value;
                RaisePropertyChanged("IsSupportOrNot");
            }
        }

        /// <summary>
        /// AppData下的软件目录
        /// </summary>
        public static readonly string APPDATA_PATH =
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\SyveTra 2022\\";

        /// <summary>
        /// 参数配置文件夹
        /// </summary>
        public static readonly string CONFIG_FOLDER = APPDATA_PATH + "CabinetToolLibConfig\\";

        /// <summary>
        /// 产品名称
        /// </summary>
        public static readonly string ProductName = "CabinetTool";

        /// <summary>
        /// 上次极速调屏语言值
        /// </summary>
        private static string _lastLang = "zh-CN";

        /// <summary>
        /// 软件版本
        /// </summary>
        public static readonly string Version = AppConfigHelp.GetVersion();

        /// <summary>
        /// 控制器路径长度
        /// </summary>
        public static readonly int MaxLengthControls = int.Parse(AppConfigHelp.GetMaxLengthControl());

        /// <summary>
        /// 当前帧
        /// </summary>
        private double currentFrame;

        /// <summary>
        /// 当前帧
        /// </summary>
        public double CurrentFrame
        {
            get
            {
                return currentFrame;
            }
            set
            {
                // Any double is stored and announced, including NaN or negative values; no range
                // is enforced here.
                currentFrame = value;
                RaisePropertyChanged("CurrentFrame");
            }
        }

        /// <summary>
        /// 是否异形柜体(仅限于驱动ic)
        /// </summary>
        public bool IsIrRegularCabinet
        {
            get
            {
                return _isIrRegularCabinet;
            }
            set
            {
                _isIrRegularCabinet = value;
                RaisePropertyChanged("IsIrRegularCabinet");
            }
        }

        /// <summary>
        /// 是否处于打开像素编辑菜单编辑，true是处于编辑状态，false是未处于编辑状态
        /// </summary>
        public bool IsPixelEditing { get; set; }

        /// <summary>
        /// 是否使能异显模式设置，true表示可编辑(常规模式/高亮模式)，false表示不可编辑
        /// </summary>
        public bool? SpecialSetting
        {
            get => specialSetting;
            set
            {
                // Nullable: null is stored and announced just like true or false, with no coercion
                // to either.
                specialSetting = value;
                RaisePropertyChanged("SpecialSetting");
            }
        }

        /// <summary>
        /// 扫描器界面 是否显示第1次扫描
        /// </summary>
        public bool IsShowFirstScan { get; set; }

        /// <summary>
        /// 扫描器界面 是否显示其他扫描
        /// </summary>
        public bool IsShowOtherScan { get; set; }

        /// <summary>
        /// 当前应用界面语言类型
        /// </summary>
        public static string LastLang
        {
            // LastLang is a plain static with no change notification and is separate from CurLang;
            // setting one does not touch the other. Both start as "zh-CN".
            get => _lastLang;
            set
            {
                _lastLang = value;
            }
        }

        /// <summary>
        /// 32M芯片是否低灰校正
        /// </summary>
        public bool IsChipSupportLowGrayCorrection
        {
            get => isChipSupportLowGrayCorrection;
            set
            {
                isChipSupportLowGrayCorrection = value;
                RaisePropertyChanged("IsChipSupportLowGrayCorrection");
            }
        }

        /// <summary>
        /// 当前是否正在切换语言的标志
        /// </summary>
        public static bool SwitchLanguageTransaction { get; set; }

        /// <summary>
        /// 切换成的语言
        /// </summary>
        public static string NextLang { get; set; }

        /// <summary>
        /// 当前应用界面语言类型
        /// </summary>
        public static String CurLang
        {
            get => _curLang;
            set
            {
                _curLang = value;
                // Every assignment, even of the current value, is forwarded to
                // LangParamsValue.Instance.SetLangChange after the field is stored, so code
                // running inside that call already sees the new CurLang.
                LangParamsValue.Instance.SetLangChange(_curLang);
            }
        }

        /// <summary>
        /// 切换语言响应函数
        /// </summary>
        public static void SwitchLanguageFun()
        {
            try
            {
                // Copying the event to a local first means a handler removed on another thread
                // between the null check and the loop cannot cause a null reference here.
                var tempDelegate = SwitchLanguage;
                if (tempDelegate == null)
                {
                    return;
                }
                // Walking the invocation list instead of invoking the multicast delegate lets each
                // handler run inside its own try, in subscription order. A handler that throws is
                // logged, and the handlers after it still run.
                var delegates = tempDelegate.GetInvocationList();
                foreach (Action item in delegates)
                {
                    try
                    {
                        item?.Invoke();
                    }
                    catch (Exception ex)
                    {
                        // The handler is written to the log through its ToString, which for a
                        // delegate gives its type name.
                        LogHelper.WriteLog("SwitchLanguageFun " + item, ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-handler try, such as while building the
                // invocation list, so they are logged instead of being thrown to the caller.
                LogHelper.WriteLog("ConstValue.SwitchLanguageFun", ex);
            }
        }

        /// <summary>
        /// 切换语言事件
        /// </summary>
        public static event Action SwitchLanguage;

        /// <summary>
        /// IChip
        /// </summary>
        public object IChip { get; set; }

        /// <summary>
        /// 加密狗的信息
        /// </summary>
        public DogFile DogFile { get; set; }
        /// <summary>
        /// license文件的信息
        /// </summary>
        public LicenseFile LicenseFile { get; set; }

        /// <summary>
        /// 授权方式
        /// </summary>
        public Authorizing Authorizing
            => AuthorizingHelper.GetAuthorizing();

        /// <summary>
        /// 产品类型
        /// </summary>
        public AppTypeEnum AppType
        {
            get => appType;
            set
            {
                // ConstPathValue's computed properties read AppType on every access, so a change
                // here redirects them at once. Its static readonly license paths keep the value
                // seen when that type was first initialized, so assign AppType before first using
                // ConstPathValue if those paths must match.
                appType = value;
                RaisePropertyChanged("AppType");
            }
        }

        /// <summary>
        /// 发送控件名称
        /// </summary>
        public string ControlName
        {
            get
            {
                return controlName;
            }
            set
            {

                // The incoming value is logged at Debug level before it is checked, so a null or
                // empty assignment still produces a log line, with an empty name.
                LogHelper.WriteLog(new MsgInfo()
                {
                    Content = "控制器名称赋值：" + value,
                    ErrLevel = ErrLevel.Debug
                });

                controlName = value;
                // Null or empty falls back to the same localized prompt used at construction.
                // Example: setting ControlName to "" leaves the text GetLangStrEx returns for
                // Device_RefreshAndSelect, whereas a whitespace-only string passes through
                // unchanged.
                if (string.IsNullOrEmpty(value))
                {
                    controlName = LangStrResource.ModeBase.GetLangStrEx("请刷新并选择设备!", "Device_RefreshAndSelect");
                }

                // Raised after the fallback, so listeners see the final text rather than the empty
                // value that was assigned.
                RaisePropertyChanged("ControlName");
            }
        }

        /// <summary>
        /// 图像质量的提示
        /// </summary>
        private string showTipByImageQulity;

        /// <summary>
        /// 图像质量的提示
        /// </summary>
        public string ShowTipByImageQulity
        {
            get
            {
                return showTipByImageQulity;
            }
            set
            {
                showTipByImageQulity = value;
                RaisePropertyChanged("ShowTipByImageQulity");
            }
        }

        /// <summary>
        /// 是否选择控制器
        /// </summary>
        public bool IsSelectControl
        {
            get
            {
                return isSelectControl;
            }
            set
            {
                isSelectControl = value;
                RaisePropertyChanged("IsSelectControl");
            }
        }

        /// <summary>
        /// 提示不匹配的数量
        /// </summary>
        private string showTip;
        /// <summary>
        /// 页面右上角状态 停止实时/实时实时总数
        /// </summary>
        public string ShowTip
        {
            get
            {
                return showTip;
            }
            set
            {
                showTip = value;
                RaisePropertyChanged("ShowTip");
            }
        }

        /// <summary>
        /// 图像质量启用
        /// </summary>
        public bool ImageQualityIsStart
        {
            get
            {
                return imageQualityIsStart;
            }
            set
            {
                imageQualityIsStart = value;
                RaisePropertyChanged("ImageQualityIsStart");
            }
        }

        /// <summary>
        /// 头部菜单
        /// </summary>
        public bool IsHeaderMenuEnabled
        {
            get => isHeaderMenuEnabled;
            set
            {
                // This is the only setter in the class that skips unchanged values, so re-applying
                // the same state raises no PropertyChanged.
                if (isHeaderMenuEnabled == value) return;
                isHeaderMenuEnabled = value;
                RaisePropertyChanged("IsHeaderMenuEnabled");
            }
        }

        /// <summary>
        /// 硬件固件是否匹配
        /// </summary>
        public bool FirmwareIsMatch
        {
            get
            {
                return firmwareIsMatch;
            }
            set
            {
                firmwareIsMatch = value;
                RaisePropertyChanged("FirmwareIsMatch");
            }
        }

        /// <summary>
        /// 编辑菜单
        /// </summary>
        public bool IsEditing
        {
            get => isEditing;
            set
            {
                // There is no RaisePropertyChanged here, unlike the neighbouring setters, so views
                // bound to IsEditing are not notified when it changes.
                isEditing = value;
            }
        }

        /// <summary>
        /// 是否显示灯闸换亮频
        /// </summary>
        public bool IsShowLightGunSwitchHz
        {
            get => isShowLightGunSwitchHz;
            set
            {
                isShowLightGunSwitchHz = value;
                RaisePropertyChanged("IsShowLightGunSwitchHz");
            }
        }

        /// <summary>
        /// 授权失效时，图像质量无法启用
        /// </summary>
        private bool isEnableQualityEnable;

        /// <summary>
        /// 授权失效时，图像质量无法启用
        /// </summary>
        public bool IsEnableQualityEnable
        {
            get
            {
                return isEnableQualityEnable;
            }
            set
            {
                // Stored and announced on every set; the flag is not derived from DogFile,
                // LicenseFile or Authorizing anywhere in this class.
                isEnableQualityEnable = value;
                RaisePropertyChanged("IsEnableQualityEnable");
            }
        }

        #region quality参数
        /// <summary>
        /// 传数据用字节个数
        /// </summary>
        public int OneFrequencyDataLenghtOfV2_1 => 8192;
        /// <summary>
        /// 高阶算法写的字节数为24576
        /// </summary>
        public int OneFrequencyMGExtendLenghtOfV2_1 => 24576;
        /// <summary>
        /// 补偿的字节个数
        /// </summary>
        public int ExtendGrayLen => 1536;
        /// <summary>
        /// 最大的频率数
        /// </summary>
        public int MaxFrequencyCountOfV2_1 => 12;
        /// <summary>
        /// 单个频率的24K数据大小
        /// </summary>
        public int OneFrequencyDataLenghtOfV2 => 10240;
        /// <summary>
        /// 任意频率支持个数
        /// </summary>
        public int MaxFrequencyCountOfV2 => 20;
        /// <summary>
        /// 单个频率的65536数据大小
        /// </summary>
        public int OneFrequencyDataLenghtOfV3 => 65536;
        /// <summary>
        /// 最大的频率数
        /// </summary>
        public int MaxFrequencyCountOfV3 => 8;
        #endregion

        #region V3.1

        /// <summary>
        /// 传数据用字节个数
        /// </summary>
        public int OneFrequencyDataLenghtOfV3_1 => 8192;

        /// <summary>
        /// 最大的频率数
        /// </summary>
        public int MaxFrequencyCountOfV3_1 => 12;

        /// <summary>
        /// 多工况模式重命名事件
        /// </summary>
        public static event Action<string, string> MutiModeRenameEvent;

        /// <summary>
        /// 多工况模式重命名的触发函数
        /// </summary>
        /// <param name="orignalName"></param>
        /// <param name="newName"></param>
        public static void MutiModeRenameFun(string orignalName, string newName)
        {
            // Handlers run in subscription order on the caller's thread, and nothing happens when
            // there are no subscribers. Unlike SwitchLanguageFun there is no try here, so the
            // first handler that throws stops the rest and the exception reaches the caller.
            MutiModeRenameEvent?.Invoke(orignalName, newName);
        }

        #endregion

        /// <summary>
        /// Declared last, so it is assigned only after Instance has been constructed during static
        /// initialization. Code run by the ConstValue constructor that read CurLang would therefore
        /// see null rather than "zh-CN".
        /// </summary>
        private static string _curLang = "zh-CN";
    }
}
