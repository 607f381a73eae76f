/*
 * Describes the LS9025 driver chip to the rest of the program. It gives fixed answers for the
 * chip's name, type, 16 channels per chip, driver function 7, value-model gamma and LS-chip
 * status. It also supplies the capability and calculator objects that other code uses for timing
 * and sizing. The only accepted scan mode is 16-scan, and manual refresh-rate adjustment is
 * refused for every scan type.
 */
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// LS9025信息
    /// </summary>
    public class ChipLS9025Info : ChipInfoBase
    {
        /// <summary>
        /// Created once per info object and returned by CommonCaculator; the calculator holds no
        /// state.
        /// </summary>
        private readonly ICommonCaculator _commonCaculator;

        /// <summary>
        /// Returned by ScanBdCap. Its values change whenever UpdateParameters is called on it, so
        /// every caller of ScanBdCap on this object shares the same results.
        /// </summary>
        private readonly IScanBoardNewCapability _scanBdCap;

        /// <summary>
        /// LS9025信息
        /// </summary>
        public ChipLS9025Info()
        {
            _scanBdCap = new ChipLS9025ScannerCapability();
            _commonCaculator = new ChipLS9025Caculator();
        }

        /// <summary>
        /// 芯片名称
        /// </summary>
        public override string ChipName
        {
            get { return "LS9025"; }
        }

        /// <summary>
        /// 获取接收侧能力集
        /// </summary>
        public override IScanBoardNewCapability ScanBdCap
        {
            get { return _scanBdCap; }
        }

        /// <summary>
        /// 获取通用的运算单元
        /// </summary>
        public override ICommonCaculator CommonCaculator
        {
            get { return _commonCaculator; }
        }

        /// <summary>
        /// 芯片类型
        /// </summary>
        public override ChipType ChipType
        {
            get { return ChipType.ChipLS9025; }
        }

        /// <summary>
        /// 高低电平有效性
        /// </summary>
        public override ChipHighOrLowEffectiveInfo HighOrLowEffective
        {
            get
            {
                // A new object is built on each read, so changes a caller makes to it are not seen
                // by later reads.
                return new ChipHighOrLowEffectiveInfo
                    {
                        EffectiveType = ChipEffectiveType.ChipEffectTypeRHigh,
                        IsGrayBitEnable = true,
                        GrayBit = 0
                    };
            }
        }

        /// <summary>
        /// 芯片描述
        /// </summary>
        public override string Discription { get; set; }

        /// <summary>
        /// 是否为普通芯片
        /// </summary>
        public override bool IsCommonChip
        {
            get { return true; }
        }

        /// <summary>
        /// 是否为PWM芯片
        /// </summary>
        public override bool IsPWMChip
        {
            get { return false; }
        }

        /// <summary>
        /// 芯片通道数
        /// </summary>
        public override byte ChannelNumPerChip
        {
            get { return 16; }
        }

        /// <summary>
        /// 芯片是否支持LinType
        /// </summary>
        public override bool IsSupportDriverInterDeghostEnable { get; set; }

        /// <summary>
        /// 驱动芯片功能
        /// </summary>
        public override byte DriverFunction
        {
            // ChipLS9025ScannerConfigData writes the same value, 7, into
            // ScanBoardProperty.DriverFucntion.
            get { return 7; }
        }

        /// <summary>
        /// LS5018的PWM号是包含部件号的，因此不需要竖直放大
        /// </summary>
        public override bool IsPWMAndHavePartNum
        {
            get { return false; }
        }

        /// <summary>
        /// 芯片是否支持灰度增强
        /// </summary>
        public override bool IsSupport5042GrayEnhanced
        {
            get { return false; }
        }

        /// <summary>
        /// 芯片是否支持修改原始色温也支持用户配屏部分
        /// </summary>
        public override bool IsNoCurrentGainButConfig
        {
            get { return false; }
        }

        /// <summary>
        /// Gamma算法模式
        /// </summary>
        public override  GammaModel GammaAlgorithmModel
        {
            get { return GammaModel.ValueModel; }
        }

        /// <summary>
        /// 是否属于LS芯片
        /// </summary>
        public override bool IsLSChip
        {
            get { return true; }
        }

        /// <summary>
        /// 是否支持指定扫描方式
        /// </summary>
        /// <param name="scanType">点扫荡方式</param>
        /// <returns></returns>
        public override bool IsSupportScanType(ScanType scanType)
        {
            // Both bounds are ScanType16, so the range admits that single mode and rejects all
            // others.
            return scanType >= ScanType.ScanType16 && scanType <= ScanType.ScanType16;
        }

        /// <summary>
        /// 是否支持手动调节刷新率
        /// </summary>
        /// <param name="scanType">扫描类型</param>
        /// <returns></returns>
        public override bool CanManualAdjustRefreshRate(ScanType scanType)
        {
            // Refresh rate cannot be set by hand for any scan type.
            return false;
        }
    }
}
