namespace HardwareFunctionManager.Mode
{
    /// <summary>
    /// 发送卡功能
    /// </summary>
    public enum SendFunction
    {
        /// <summary>
        /// ABL
        /// </summary>
        ABL,

        /// <summary>
        /// ITMO
        /// </summary>
        ITMO,

        /// <summary>
        /// EDE
        /// </summary>
        EDE,

        /// <summary>
        /// 自由走线
        /// </summary>
        FreeRoute,

        /// <summary>
        /// 虚拟像素
        /// </summary>
        VirtualPixel,

        /// <summary>
        /// 大数据载量
        /// </summary>
        BiggerLoad,

        /// <summary>
        /// 支持发送卡回出厂
        /// </summary>
        ReturnFactory,

        /// <summary>
        /// 支持发送卡分辨率
        /// </summary>
        ResolutionRatio,

        /// <summary>
        /// 支持发送卡授权
        /// </summary>
        Authorize,

        /// <summary>
        /// 发送卡是否支持扫描板HDR10 gamma
        /// </summary>
        SupportScanHDR10BitGamma,

        /// <summary>
        /// 只支持发送卡模式
        /// </summary>
        OnlySenderMode,

        /// <summary>
        /// 发送卡是否支持2M载重
        /// </summary>
        TwoMillionLoad,

        /// <summary>
        /// IsSupportTenGPort
        /// </summary>
        IsSupportTenGPort,

        /// <summary>
        /// 是否支持更新程序探速度
        /// </summary>
        SupportUpdateProgramSpeed,

        /// <summary>
        /// 未定义
        /// </summary>
        UnKnow = 0xFFFF,

        // The names the main window (009) uses; each shares the value of the flag it reads.

        /// <summary>发送卡支持两百万(220万)载重 (TwoMillionLoad)</summary>
        SupportTwoMillionSend = TwoMillionLoad,

        /// <summary>220万载重发送 (TwoMillionLoad)</summary>
        FUNSEND_SEND_220W = TwoMillionLoad,

        /// <summary>自由走线 (FreeRoute)</summary>
        FUNSEND_FREE_ROUTING = FreeRoute,

        /// <summary>扫描板HDR10 gamma (SupportScanHDR10BitGamma)</summary>
        FUNSEND_HDR10_SCAN_GAMMA = SupportScanHDR10BitGamma
    }
}
