/*
 * Holds named bit-field locations for the chip registers as static readonly RegisterAddressModel
 * values, which callers pass to helpers such as RegisterAddressHelper.SaveRecValue instead of raw
 * numbers. Each entry gives three numbers: a register index from 0 to 5, then an upper and a lower
 * bit. The two bits are equal for one-bit flags such as SynAdjustEnable (9, 9).
 */
using Nova.SelnoTor.Plugins.ChipCommon.Helper;

namespace Chip_CFD455J_ND_Pro.Utils
{
    public static class RegisterMapper
    {
        /// <summary>
        /// Register 0 fields. Read with inclusive bounds, as the 0x3F mask used for ScanCount
        /// implies, LowAshEnhanceUniformity spans two bits and CurrentGain spans six.
        /// </summary>
        public static readonly RegisterAddressModel LowAshEnhanceUniformity = new RegisterAddressModel(0, 15, 14);
        public static readonly RegisterAddressModel CurrentGain = new RegisterAddressModel(0, 5, 0);
        public static readonly RegisterAddressModel SynAdjustEnable = new RegisterAddressModel(0, 9, 9);
        /// <summary>
        /// Register 1 fields are declared out of bit order, so look fields up by register index
        /// rather than by position when adding one.
        /// </summary>
        public static readonly RegisterAddressModel LineBlankrange = new RegisterAddressModel(1, 7, 6);
        public static readonly RegisterAddressModel WrapBlankGrade = new RegisterAddressModel(1, 15, 12);
        public static readonly RegisterAddressModel LineFeedBlankEnhanceMode = new RegisterAddressModel(1, 5, 5);
        public static readonly RegisterAddressModel CoupBlankGrade = new RegisterAddressModel(1, 11, 8);
        public static readonly RegisterAddressModel FailureLEDEliminationEn = new RegisterAddressModel(1, 4, 4);
        /// <summary>
        /// Register 2 fields; CouplingOptimizationStrength is the widest at five bits (4..0).
        /// </summary>
        public static readonly RegisterAddressModel CouplingOptimizationStrength = new RegisterAddressModel(2, 4, 0);
        public static readonly RegisterAddressModel CouplingOptimizationMode = new RegisterAddressModel(2, 5, 5);
        public static readonly RegisterAddressModel ConstantCurrentInflectionPoint = new RegisterAddressModel(2, 13, 12);
        public static readonly RegisterAddressModel CurrentRange = new RegisterAddressModel(2, 15, 14);
        public static readonly RegisterAddressModel OpentestVoltage = new RegisterAddressModel(2, 9, 8);
        /// <summary>
        /// Register 3 fields; LowGrayCompsentionStrength spans five bits (13..9).
        /// </summary>
        public static readonly RegisterAddressModel LowGrayCompsentionStrength = new RegisterAddressModel(3, 13, 9);
        public static readonly RegisterAddressModel LowGrayCompsentionLength = new RegisterAddressModel(3, 15, 14);
        public static readonly RegisterAddressModel LowGrayCompsentionTime = new RegisterAddressModel(3, 8, 8);
        public static readonly RegisterAddressModel CouplingOptimizationEn = new RegisterAddressModel(3, 1, 0);
        public static readonly RegisterAddressModel EnergySavingMode = new RegisterAddressModel(3, 7, 5);
        public static readonly RegisterAddressModel ScanMode = new RegisterAddressModel(3, 2, 2);
        /// <summary>
        /// Register 4 begins here, but M, N and LowGrayOptimize in the later blocks also use
        /// register 4.
        /// </summary>
        public static readonly RegisterAddressModel CompsentionSetting = new RegisterAddressModel(4, 15, 14);
        /// <summary>
        /// Register 5 flags; GrayEhanced further down is in register 5 as well.
        /// </summary>
        public static readonly RegisterAddressModel LineFeedBlankMode = new RegisterAddressModel(5, 8, 8);
        public static readonly RegisterAddressModel CouplingBlankMode = new RegisterAddressModel(5, 9, 9);

        // 新增的扫描相关寄存器
        public static readonly RegisterAddressModel M = new RegisterAddressModel(4, 3, 0);           // M值寄存器
        public static readonly RegisterAddressModel N = new RegisterAddressModel(4, 7, 6);           // N值寄存器

        // 新增的扫描配置寄存器
        public static readonly RegisterAddressModel GrayEhanced = new RegisterAddressModel(5, 2, 2);      // GRAY增强
        /// <summary>
        /// Listed with the later block, but it addresses register 1.
        /// </summary>
        public static readonly RegisterAddressModel GrayDepth = new RegisterAddressModel(1, 1, 0);      // GRAY深度
        /// <summary>
        /// Addresses register 0, beside the other register 0 fields above.
        /// </summary>
        public static readonly RegisterAddressModel PartNumPerRef = new RegisterAddressModel(0, 13, 12);  // PartNum每刷新
        public static readonly RegisterAddressModel LowGrayOptimize = new RegisterAddressModel(4, 0, 0);  // 低灰优化
        /// <summary>
        /// UpdateScanTypeToReg writes scan type minus one masked to 0x3F here, which fills exactly
        /// these six bits.
        /// </summary>
        public static readonly RegisterAddressModel ScanCount = new RegisterAddressModel(0, 11, 6);      // 扫描数写入值
        public static readonly RegisterAddressModel DclkDcuty = new RegisterAddressModel(0, 8, 2);        // Dclk占空比
    }
}
