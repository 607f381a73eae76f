/*
 * Holds the relative request paths of a controller's HTTP API as string constants, grouped by
 * area: cabinet control, output-card hardware, automation data transfer, refresh state, image
 * quality, frame and hardware correction, test patterns, screen info and sensor correction. Many
 * paths under /api/v1/device have a counterpart under /api/v1/screen that differs only in that
 * segment. Some paths carry named brace placeholders, which have to be replaced by name, since
 * string.Format rejects non-numeric placeholders.
 */
namespace SI.ControllerNetworkLayer
{
    /// <summary>
    /// 服务接口常量
    /// </summary>
    public class UrlsConstants
    {
        #region 关于控制箱（机柜）
        /// <summary>
        /// Cabinet is also the prefix of most paths in this group, each of which adds one more
        /// segment to it.
        /// </summary>
        public const string Cabinet = "/api/v1/device/cabinet";
        public const string CabinetBaseinfo = "/api/v1/device/cabinet/baseinfo";
        public const string MxSuPutCabinetRvCardBin = "/api/v1/device/cabinet/rvcardbin";//控制箱升级接收卡下位机
        public const string CabinetSolid = "/api/v1/device/cabinet/solid";
        public const string CabinetReboot = "/api/v1/device/cabinet/reboot";
        /// <summary>
        /// Holds the {id}, {moduleID} and {token} placeholders. For example, id 5 and moduleID 2
        /// give ...rvupdate?id=5&amp;moduleID=2&amp;token=... once substituted.
        /// </summary>
        public const string CabinetRxUpdate = "/api/v1/device/cabinet/rvupdate?id={id}&moduleID={moduleID}&token={token}";
        public const string CabinetPreStoreImage = "/api/v1/device/cabinet/prestoreimage";
        #endregion

        #region 关于输出卡硬件
        public const string Hw = "/api/v1/device/hw";
        public const string HwCard = "/api/v1/device/outputcard/info";
        /// <summary>
        /// Unlike the other paths here, this one has no v1 segment.
        /// </summary>
        public const string ProtocolVer = "/api/protocol/version";
        public const string HwLock = "/api/v1/device/hw/lock";
        public const string HwIpAddress = "/api/v1/device/hw/ipaddress";
        #endregion

        #region 关于用于自动化的工具数据传输
        /// <summary>
        /// The V0 and V1 pairs are separate endpoints: V0 sits under selftest, while V1 reads and
        /// writes receiver card data under tool.
        /// </summary>
        public const string SelfTestReadV0 = "/api/v1/device/selftest/read";
        public const string SelfTestSendV0 = "/api/v1/device/selftest/send";
        public const string SelfTestReadV1 = "/api/v1/device/tool/read/rvcard/data";
        public const string SelfTestWriteV1 = "/api/v1/device/tool/write/rvcard/data";
        #endregion

        #region 关于控制器（输出卡）刷新状态
        /// <summary>
        /// {op} must be substituted before use. MxSuCabineRefreshStateInfo below holds the same
        /// path without this query.
        /// </summary>
        public const string MxSuCabinetStateOp = "/api/v1/device/cabinet/state?op={op}";
        #endregion

        #region 关于控制器（输出卡）图像质量参数
        /// <summary>
        /// These device-level settings are mirrored by the Screen-prefixed constants below.
        /// ScreenBrightness has no device counterpart, and SetFrame and Gamma have no screen
        /// counterpart.
        /// </summary>
        public const string ABLEnable = "/api/v1/device/processing/imagequality/abl/enable";
        public const string ItmoEnable = "/api/v1/device/processing/imagequality/itmo/enable";
        public const string EDEEnable = "/api/v1/device/processing/imagequality/ede/enable";
        public const string EDEGain = "/api/v1/device/processing/imagequality/ede/gain";
        public const string ABLCoef = "/api/v1/device/processing/imagequality/abl/coefficient";
        public const string ABLMeasure = "/api/v1/device/processing/imagequality/abl/measurement";
        /// <summary>
        /// SetFrame sits in this group although its path lies under correctionop/cabinets rather
        /// than processing.
        /// </summary>
        public const string SetFrame = "/api/v1/device/correctionop/cabinets/testvsyncvalue";
        public const string Gamma = "/api/v1/device/cabinet/gamma";
        #endregion

        #region 控制器亮彩调整
        public const string ScreenABLEnable = "/api/v1/screen/processing/imagequality/abl/enable";
        public const string ScreenItmoEnable = "/api/v1/screen/processing/imagequality/itmo/enable";
        public const string ScreenEDEEnable = "/api/v1/screen/processing/imagequality/ede/enable";
        public const string ScreenEDEGain = "/api/v1/screen/processing/imagequality/ede/gain";
        public const string ScreenABLCoef = "/api/v1/screen/processing/imagequality/abl/coefficient";
        public const string ScreenBrightness = "/api/v1/screen/processing/abl/brightness";
        public const string ScreenABLMeasure = "/api/v1/screen/processing/imagequality/abl/measurement";
        #endregion
        #region 关于画框校正
        /// <summary>
        /// The drawing paths extend hwscreen/correction. DrawMutiRegionScreen is the screen-level
        /// copy of DrawMutiRegion.
        /// </summary>
        public const string ControlHitScreenEnable = "/api/v1/device/hwscreen/correction";
        public const string SetBackGround = "/api/v1/device/hwscreen/backgroundchanged";
        public const string Drawregion = "/api/v1/device/hwscreen/correction/drawregion";
        public const string DrawMutiRegion = "/api/v1/device/hwscreen/correction/drawmultiregion";
        public const string DrawMutiRegionScreen = "/api/v1/screen/hwscreen/correction/drawmultiregion";
        public const string Clear = "/api/v1/device/hwscreen/clear";
        /// <summary>
        /// Holds the same path as GetCabinetDisplatParam in the hardware correction group, so both
        /// reach one endpoint.
        /// </summary>
        public const string DisplayParams = "/api/v1/device/cabinet/displayparams";
        public const string ScreenOutput = "/api/v1/screen/output";
        #endregion

        #region 关于控制盒测试图
        public const string CinemaTest = "/api/v1/device/screen/controller/pattern/cinema/test";
        #endregion

        #region 关于自动刷新状态
        /// <summary>
        /// autoRefresh : == 1 开启自动刷新
        /// == 0 关闭自动刷新
        /// </summary>
        public const string MxSuCabineAutoRefreshStateOp = "api/v1/device/auto/enable";
        public const string MxSuCabineRefreshStateInfo = "/api/v1/device/cabinet/state";

        /// <summary>
        /// GetFlahTopo and SendModuleSN sit side by side under cabinet, as flags and moduleflags,
        /// while the check result path lies under correctionop.
        /// </summary>
        public const string GetFlahTopo = "/api/v1/device/cabinet/flags";
        public const string GetFlahCheckResult = "/api/v1/device/correctionop/cabinets/flashlinkstate";
        public const string SendModuleSN = "/api/v1/device/cabinet/moduleflags";

        #endregion

        #region 屏幕
        /// <summary>
        /// This path is also the prefix shared by every /api/v1/screen constant in the class.
        /// </summary>
        public const string GetScreenInfo = "/api/v1/screen";
        public const string GetCabinetCount = "/api/v1/screen/cabinet/count";
        #endregion

        #region 硬件校正

        /// <summary>
        /// HwDisplay is the base of the edge brightness group. DrawSelectArea and DrawMouse append
        /// /rects and /mouse to it.
        /// </summary>
        public const string HwDisplay = "/api/v1/screen/hwscreen/edgebrightadjust";

        public const string ClearDisplay = "/api/v1/screen/hwscreen/clear";

        public const string DrawSelectArea = "/api/v1/screen/hwscreen/edgebrightadjust/rects";

        public const string DrawMouse = "/api/v1/screen/hwscreen/edgebrightadjust/mouse";

        public const string GetCabinetDisplatParam = "/api/v1/device/cabinet/displayparams";

        #endregion

        #region 传感器校正

        public const string SendCorrectSwitch = "/api/v1/device/correctionop/cabinets/correctioneffect";
        /// <summary>
        /// The xcenter paths form a separate branch from the device correction paths around them,
        /// covering file parsing, coefficient update and the two exports.
        /// </summary>
        public const string CoefFileParing = "/api/v1/xcenter/file/parsing";
        public const string UploadCalibrationCoef = "/api/v1/xcenter/correction/coefficient/update";
        /// <summary>
        /// The three Opration paths differ only in their final segment: rvcardcoefficient,
        /// factorycoefficient and modulecoefficient.
        /// </summary>
        public const string OprationCoef = "/api/v1/device/correctionop/cabinets/rvcardcoefficient";//flash
        public const string OprationFactoryCoef= "/api/v1/device/correctionop/cabinets/factorycoefficient";//flash
        public const string OprationModuleflashCoef = "/api/v1/device/correctionop/cabinets/modulecoefficient";//模组flash
        public const string ExportScreenCoef = "/api/v1/xcenter/screen/coefficient/export";
        public const string ExportCabinetCoef = "/api/v1/xcenter/cabinet/coefficient/export";
        /// <summary>
        /// The value continues on the next line as a single constant.
        /// </summary>
        public const string UploadChromaCoef =
        "/api/v1/device/correctionop/cabinets/chroma/coefficient";

        /// <summary>
        /// AvgCoefRead and AvgCoefAdjust share the avgcoefficient prefix, ending in mode and
        /// adjust.
        /// </summary>
        public const string AvgCoefRead = "/api/v1/device/correctionop/cabinets/avgcoefficient/mode";
        public const string AvgCoefAdjust = "/api/v1/device/correctionop/cabinets/avgcoefficient/adjust";
        #endregion

        /// <summary>
        /// flash信息
        /// </summary>
        public const string CabinetFlashInfo = "/api/v1/device/cabinet/flashInfo";

    }
}
