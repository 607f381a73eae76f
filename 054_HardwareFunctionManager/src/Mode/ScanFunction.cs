namespace HardwareFunctionManager.Mode
{
    /// <summary>
    /// 扫描功能
    /// </summary>
    public enum ScanFunction
    {
        /// <summary>
        /// 无控制卡模块
        /// </summary>
        NoSenderCardMode,

        /// <summary>
        /// 坏点检测
        /// </summary>
        ErrorBitDetect,

        /// <summary>
        /// 双模组电源备份
        /// </summary>
        DobulePowerBackUp,

        /// <summary>
        /// 双模组卡备份
        /// </summary>
        DobuleCardBackUp,

        /// <summary>
        /// 级联监测卡
        /// </summary>
        LinkMonitorCard,

        /// <summary>
        /// HUB监测
        /// </summary>
        HubMonitor,

        /// <summary>
        /// 智能模组
        /// </summary>
        SmartModule,

        /// <summary>
        /// 模组flash
        /// </summary>
        ModuleFlash,

        /// <summary>
        /// 大数据量
        /// </summary>
        LargeLoad,

        /// <summary>
        /// 视觉模式
        /// </summary>
        ClearViewMode,

        /// <summary>
        /// 18位模式
        /// </summary>
        Is18BitMode,

        /// <summary>
        /// 数据映射
        /// </summary>
        MappingMode,

        /// <summary>
        /// 全新调线
        /// </summary>
        NewAdjustLine,

        /// <summary>
        /// 校正系数双备份
        /// </summary>
        CorrectionCofeDobuleBackUp,

        /// <summary>
        /// 自动校正
        /// </summary>
        AutoCorrection,

        /// <summary>
        /// 校正模式
        /// </summary>
        CorrectionMode,

        /// <summary>
        /// 是否支持18位Gamma模式
        /// </summary>
        IsSupport18BitGamma,

        /// <summary>
        /// Gamma表独立
        /// </summary>
        SingleGamma,

        /// <summary>
        /// 扫描板配置参数双备份
        /// </summary>
        ConfigParameterDobuleBackUp,

        /// <summary>
        /// 程序回读
        /// </summary>
        ProgramRead,

        /// <summary>
        /// HRD模式
        /// </summary>
        HDRMode,

        /// <summary>
        /// 低延时模式
        /// </summary>
        LowDelay,

        /// <summary>
        /// 任意角度旋转
        /// </summary>
        AnyAngleRotation,

        /// <summary>
        /// 支持90度旋转,TPC263使用
        /// </summary>
        Rotation90,

        /// <summary>
        /// 新灰一调亮
        /// </summary>
        FineGrayAdjust,

        /// <summary>
        /// 灰一调亮
        /// </summary>
        GrayFirstAdjustBright,

        /// <summary>
        /// 校正系数上传提速
        /// </summary>
        UpLoadCorrectionCofeSpeedUp,

        /// <summary>
        /// 点阵色彩管理
        /// </summary>
        MatrixColorMangement,

        /// <summary>
        /// XBit模式
        /// </summary>
        XBitMode,

        /// <summary>
        /// 硬件调屏线
        /// </summary>
        HardwarePlayScreenAdjustLine,

        /// <summary>
        /// 扫描器参数分段固化
        /// </summary>
        ScannerParameterSegmentSolidified,

        /// <summary>
        /// 程序是否是简化版本
        /// </summary>
        ProgramIsSimplyVersion,

        /// <summary>
        /// 灰一调亮Vr3
        /// </summary>
        FineGrayAdjustVer3,

        /// <summary>
        /// n点阵点阵色彩管理2
        /// </summary>
        MatrixColorMangement2,

        /// <summary>
        /// 出厂备份
        /// </summary>
        FactoryBackUp,

        /// <summary>
        /// 新亮线暗线修正
        /// </summary>
        BrightDarkLineFix,

        /// <summary>
        /// 新亮线暗线修正系数上传提速
        /// </summary>
        BrightDarkLineFixCoefUploadSpeedUp,

        /// <summary>
        /// 校正系数压缩
        /// </summary>
        CorrectionCoefCompress,
        /// <summary>
        /// 设置亮暗线修正状态
        /// </summary>
        SetBrightDarkLineFixState,
        /// <summary>
        /// 回读亮暗线修正系数
        /// </summary>
        ReadBrightDarkLineFixCoef,

        /// <summary>
        /// 多层修正
        /// </summary>
        MultiLayerCorrection,

        /// <summary>
        /// 多层修正BOE扫描卡机型
        /// </summary>
        MultiLayerCorrection_BOE,

        /// <summary>
        /// 坏点检测V2
        /// </summary>
        ErrorBitV2,

        /// <summary>
        /// 灰度增强V2
        /// </summary>
        ABL,

        /// <summary>
        /// 是否支持18位Gamma模式V2
        /// </summary>
        IsSupport18BitGammaV2,
        /// <summary>
        /// 是否支持数据映射
        /// </summary>
        IsSupportDataMapping,
        /// <summary>
        /// 自适应校正
        /// </summary>
        AdaptiveCorrection,
        /// <summary>
        /// 校正临界点
        /// </summary>
        CorrectionThreshold,
        /// <summary>
        /// 扫描板配置参数双备份支持多组
        /// </summary>
        MultipleBatchesTwo,
        /// <summary>
        /// 支持读取扫描板噪点系数
        /// </summary>
        IsSupportNoiseRatio,

        /// <summary>
        /// 支持配置/读取色彩调整V2
        /// </summary>
        IsSupportColorAdjustV2,

        /// <summary>
        ///是否支持HDR10 扫描板Gamma 
        /// </summary>
        SupportHDR10ScanGamma,

        /// <summary>
        /// 驱动板热补偿V2
        /// </summary>
        HeatCompensationV2,
        /// <summary>
        /// 驱动板热补偿V3
        /// </summary>
        HeatCompensationV3,

        /// <summary>
        /// 是否支持、发送、读取校正分段数据（低延时点表开关）0xD7 0x71功能宏
        /// </summary>
        LowLatencyPointTable,

        /// <summary>
        /// 神奇灰度 inew3pro 驱动芯片自分析
        /// </summary>
        MagicGray,

        /// <summary>
        /// IC芯片一致性
        /// </summary>
        ICConcordance,

        /// <summary>
        /// 40组数据
        /// </summary>
        Is40DataGroup,

        /// <summary>
        /// TBS614En
        /// </summary>
        TBS614En,

        /// <summary>
        /// 多模10bit以上gamma表
        /// </summary>
        MultiModeHigh0rderDepthGamma,

        /// <summary>
        /// 是否支持芯片自动倍率
        /// </summary>
        IsSupportChipAutoRate,

        /// <summary>
        /// 支持亚像素校正
        /// </summary>
        IsSupportSubpxielCorrection,

        /// <summary>
        /// 扫描板空源数据固定
        /// </summary>
        ScanBoradRotate,

        /// <summary>
        /// 扫描板命令无响应固件修复
        /// </summary>
        ScanSolidCmdRepair,

        /// <summary>
        /// 只支持扫描nCP
        /// </summary>
        IsOnlyNCP,
        /// <summary>
        /// ScanCBB 特性
        /// </summary>
        IsSupportScanCBB,

        /// <summary>
        /// 模组运行线表扩展
        /// </summary>
        ModuleRunLineTableExt,

        /// <summary>
        /// 电压检测是否存在
        /// </summary>
        IsVoltageDetection,

        /// <summary>
        /// 2M载重
        /// </summary>
        TwoMillionLoad,

        /// <summary>
        /// 校正涂层
        /// </summary>
        CorrectionPaint,

        /// <summary>
        /// 6330 板型
        /// </summary>
        IsTBS6330,

        /// <summary>
        /// 老化数据上传-模式1
        /// </summary>
        AutoHotCorrectLightUploadIsSupport,

        /// <summary>
        /// 电子边框
        /// </summary>
        RgbMisalignment,

        /// <summary>
        /// 背光开关
        /// </summary>
        LcdBacklight,

        /// <summary>
        /// 功能保存标识
        /// </summary>
        EMCPhy,

        /// <summary>
        /// 程序块是否支持扩展更新速度
        /// </summary>
        IsSupportUpdateProgramSpeed,

        /// <summary>
        /// 四色多批次
        /// </summary>
        FourColorMultipleBatches,

        /// <summary>
        /// 点表刷新是否支持3字节
        /// </summary>
        ThreeBytesPointTable,

        /// <summary>
        /// 热补偿V2.1
        /// </summary>
        HeatCompensationV2_1,

        /// <summary>
        /// 修改驱动芯片电源配置方式
        /// </summary>
        EMCDclk,

        /// <summary>
        /// 未定义
        /// </summary>
        UnKnow = 0xFFFF,

        /// <summary>
        /// 四色多批次 (018's name for FourColorMultipleBatches)
        /// </summary>
        STSFG = FourColorMultipleBatches,

        // The names the main window (009) uses; each shares the value of the flag it reads.

        /// <summary>支持两百万载重 (TwoMillionLoad)</summary>
        SupportTwoMillionScan = TwoMillionLoad,

        /// <summary>支持扫描板CBB (IsSupportScanCBB)</summary>
        SupportScanCBB = IsSupportScanCBB,

        /// <summary>支持芯片速率自动调节 (IsSupportChipAutoRate)</summary>
        SupportChipAutoRate = IsSupportChipAutoRate,

        /// <summary>支持TBS6330 (IsTBS6330)</summary>
        SupportTBS6330 = IsTBS6330,

        /// <summary>支持3位点表 (ThreeBytesPointTable)</summary>
        SupportScanBoardMap = ThreeBytesPointTable,

        /// <summary>扫描板HDR10 gamma (SupportHDR10ScanGamma)</summary>
        FUNSCAN_SCANHDR10_BIT_GAMMA = SupportHDR10ScanGamma,

        /// <summary>
        /// 支持扫描板加速协议. No code shows its bit in the function table, so the table decoder
        /// leaves it false.
        /// </summary>
        SupportScanboardAccelerateSend = EMCDclk + 1,

        /// <summary>
        /// 支持跨帧 (cross-frame): the common new receiving-card tab is used. No code shows its bit
        /// in the function table, so the table decoder leaves it false.
        /// </summary>
        SupportCrossFrame = EMCDclk + 2
    }
}
