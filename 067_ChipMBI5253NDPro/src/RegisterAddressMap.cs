/*
 * Names the chip's register fields, each as a RegisterAddressModel built from three numbers and
 * created once when the class is first used. In every entry the second number is at least the
 * third. Entries that share a first number split it into ranges, such as 14–10, 9–5 and 4–0 for 2.
 * Some ranges under the same first number overlap: CurrentGain, DclkDuty and GclkMultiplier all
 * fall within 6–0 under 0. Likewise, TGclkExtendCycleNum (7–0 under 2) covers part of
 * DarkBlockCompensationTwo and all of DarkBlockCompensationThree.
 */
using ChipCommon.Helper;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SelnoTor.Plugins.ChipCommon;

namespace Chip_MBI5253_ND_Pro
{
    /// <summary>
    /// Every member is a static readonly reference, so callers share the same model objects.
    /// Reassigning them is impossible, but any state inside RegisterAddressModel is shared by every
    /// user. The first number ranges from 0 to 5 across the entries. GrayDepth, GclkMultiplier,
    /// SynAdjustEnable, RefershMult, FailureLEDEliminationEn and GrayHorizontalStripesEliminateEn
    /// each cover a single position, because their second and third numbers are equal.
    /// </summary>
    public static class RegisterAddressMap
    {
        /// <summary>
        /// 暗块补偿2
        /// </summary>
        public static readonly RegisterAddressModel DarkBlockCompensationOne = new RegisterAddressModel(2, 14, 10);
        /// <summary>
        /// 暗块补偿1 
        /// </summary>
        public static readonly RegisterAddressModel DarkBlockCompensationTwo = new RegisterAddressModel(2, 9, 5);
        /// <summary>
        /// 暗块补偿0
        /// </summary>
        public static readonly RegisterAddressModel DarkBlockCompensationThree = new RegisterAddressModel(2, 4, 0);
        /// <summary>
        /// 规色轻扫阶数
        /// </summary>
        public static readonly RegisterAddressModel FirstSweepElimination = new RegisterAddressModel(3, 14, 10);
        /// <summary>
        /// 欠压消重影
        /// </summary>
        public static readonly RegisterAddressModel UnderEliminateGhost = new RegisterAddressModel(4, 4, 0);
        /// <summary>
        /// 坏点功能
        /// </summary>
        public static readonly RegisterAddressModel FailureLEDEliminationEn = new RegisterAddressModel(0, 13, 13);
        /// <summary>
        /// 横条
        /// </summary>
        public static readonly RegisterAddressModel GrayHorizontalStripesEliminateEn = new RegisterAddressModel(0, 14, 14);
        /// <summary>
        /// 增益压缩系数
        /// </summary>
        public static readonly RegisterAddressModel CurrentGain = new RegisterAddressModel(0, 5, 0);
        /// <summary>
        /// 低灰偏色修正
        /// </summary>
        public static readonly RegisterAddressModel LowAshColorCompensation = new RegisterAddressModel(1, 4, 1);
        /// <summary>
        /// 1开启自动驱动补偿
        /// </summary>
        public static readonly RegisterAddressModel AdvancedLowAshColorCastCompensation1 = new RegisterAddressModel(3, 9, 5);
        /// <summary>
        /// 2功能选择
        /// </summary>
        public static readonly RegisterAddressModel AdvancedLowAshColorCastCompensation2 = new RegisterAddressModel(1, 13, 11);
        /// <summary>
        /// 3开或关同步头
        /// </summary>
        public static readonly RegisterAddressModel AdvancedLowAshColorCastCompensation3 = new RegisterAddressModel(3, 4, 0);
        /// <summary>
        /// %RG1_4 GradientCompensationEnable梯度矫正功能  6
        /// GradientCompensation_RowsPerGroup梯度矫正参考行数  1
        /// GradientCompensation_Rate梯度矫正系数  2
        /// </summary>
        public static readonly RegisterAddressModel GradientCompensation = new RegisterAddressModel(5, 2, 1);
        /// <summary>
        /// 梯度%RG1_4 GradientCompensationEnable梯度矫正功能  3 GradientCompensation_RowsPerGroup梯度矫正参考行数  3 
        /// </summary>
        public static readonly RegisterAddressModel GradientCompensation1 = new RegisterAddressModel(5, 6, 3);
        /// <summary>
        /// 电流矫正  SynAdjustEnable  开或关同步头
        /// </summary>
        public static readonly RegisterAddressModel SynAdjustEnable = new RegisterAddressModel(5, 10, 10);
        /// <summary>
        /// 5P04_DislodgeBadPointsGrade  去坏点强
        /// </summary>
        public static readonly RegisterAddressModel DislodgeBadPointsGrade = new RegisterAddressModel(4, 7, 5);
        /// <summary>
        /// 占空比
        /// </summary>
        public static readonly RegisterAddressModel DclkDuty = new RegisterAddressModel(0, 6, 0);
        /// <summary>
        /// 扫描线数1_64,8和0表示32
        /// </summary>
        public static readonly RegisterAddressModel ScanCount = new RegisterAddressModel(0, 12, 8);
        /// <summary>
        /// 灰阶度	
        /// </summary>
        public static readonly RegisterAddressModel GrayDepth = new RegisterAddressModel(0, 7, 7);
        /// <summary>
        /// %GclkMultiplier有效时钟乘数
        /// </summary>
        public static readonly RegisterAddressModel GclkMultiplier = new RegisterAddressModel(0, 6, 6);
        /// <summary>
        /// 5P01_RefershMult	刷新率乘数	
        /// </summary>
        public static readonly RegisterAddressModel RefershMult = new RegisterAddressModel(1, 10, 10);
        /// <summary>
        /// %DCLK占空比
        /// </summary>
        public static readonly RegisterAddressModel GclkDuty = new RegisterAddressModel(1, 6, 0);
        /// <summary>
        /// SwTGclkExtendCycleNum
        /// </summary>
        public static readonly RegisterAddressModel TGclkExtendCycleNum = new RegisterAddressModel(2, 7, 0);
        /// <summary>
        /// %SwTGclkExTendSequece		
        /// </summary>
        public static readonly RegisterAddressModel TGclkExTendSequece = new RegisterAddressModel(3, 7, 0);
        /// <summary>
        /// %TMBI515xDhT		
        /// </summary>
        public static readonly RegisterAddressModel TMBI515xDhT = new RegisterAddressModel(4, 7, 0);
        /// <summary>
        /// N次收刷新功能
        /// </summary>
        public static readonly RegisterAddressModel NTimesRefreshFun = new RegisterAddressModel(1, 8, 7);
    }
}
