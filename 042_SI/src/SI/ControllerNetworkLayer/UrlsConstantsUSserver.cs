/*
 * Holds the request paths for calls made through the controller server, all under /unico/v1.
 * DeviceList is the only absolute URL. It is rebuilt from NetworkLayerSettings host and port on
 * every read, so a changed setting applies to later reads. Every other entry is a relative path
 * constant, so it needs a host prepended before use.
 */
namespace SI.ControllerNetworkLayer
{
    public class UrlsConstantsUSserver
    {
        /// <summary>
        /// 设备列表
        /// </summary>
        public static string DeviceList => $"http://{NetworkLayerSettings.UServerHost}:{NetworkLayerSettings.UServerPort}/unico/v1/ucenter/device-list?clientType=10";

        /// <summary>
        /// Token is the path of the login endpoint, not a token value.
        /// </summary>
        public const string Token = "/unico/v1/system/auth/login";

        /// <summary>
        /// 查询指定控制卡信息（含输出卡及中继卡）
        /// </summary>
        public const string Cabinet = "/unico/v1/cabinet/info-v2";

        /// <summary>
        /// 控制卡固件更新
        /// </summary>
        public const string MxSuPutCabinetRvCardBin = "/unico/v1/cabinet/bin";

        /// <summary>
        /// 升级状态查询
        /// </summary>
        public const string StatesProgress = "/unico/v1/cabinet/states-progress";
        /// <summary>
        /// 控制输出卡凝固状态
        /// </summary>
        public const string CabinetSolid = "/unico/v1/cabinet/solid";

        /// <summary>
        /// 控制卡重启
        /// </summary>
        public const string CabinetReboot = "/unico/v1/cabinet/reboot";

        /// <summary>
        /// 控制接收卡固件更新
        /// </summary>
        public const string CabinetRxUpdate = "/unico/v1/cabinet/upgrade";

        /// <summary>
        /// 查询输出卡详细信息
        /// </summary>
        public const string HwDetail = "/unico/v1/node/detail";

        /// <summary>
        /// HwIpAddress below holds this same path, so the two constants reach one endpoint.
        /// </summary>
        public const string HwEthernet = "/unico/v1/node/ethernet";

        public const string HwVersion = "/unico/v1/node/firmware/version";

        public const string HwCard = "/unico/v1/node/subcards";

        public const string HwIpAddress = "/unico/v1/node/ethernet";

        /// <summary>
        /// Flash数据读取
        /// </summary>
        public const string SelfTestRead = "/unico/v1/cabinet/read-data-transfer";

        /// <summary>
        /// Flash数据写入
        /// </summary>
        public const string SelfTestWrite = "/unico/v1/cabinet/write-data-transfer";

        /// <summary>
        /// 关于控制器（输出卡）刷新状态
        /// </summary>
        public const string MxSuCabinetStateOp = "/unico/v1/cabinet/refresh";

        /// <summary>
        /// 动态升压
        /// </summary>
        public const string DynamicEnable = "/unico/v1/screen/dynamic-booster";

        /// <summary>
        /// SetFrame and Gamma sit under ledscreen, like the painter paths that follow, rather than
        /// under cabinet or node.
        /// </summary>
        public const string SetFrame = "/unico/v1/ledscreen/sync-lock";

        public const string Gamma = "/unico/v1/ledscreen/gamma";

        /// <summary>
        /// 圈选校正使能
        /// </summary>
        public const string ControlHitScreenEnable = "/unico/v1/ledscreen/painter/enable";

        /// <summary>
        /// 屏幕背景显示
        /// </summary>
        public const string SetBackGround = "/unico/v1/ledscreen/painter/backgroundcolor";

        /// <summary>
        /// 添加屏幕模组区、硬件校正
        /// </summary>
        public const string DrawMutiRegion = "/unico/v1/ledscreen/painter/region";

    }
}
