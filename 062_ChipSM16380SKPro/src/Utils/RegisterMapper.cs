/*
 * Names the chip register fields that are read and written through RegisterAddressHelper, each as
 * a RegisterAddressModel built from three numbers. The trailing comments show the last two numbers
 * as a high-then-low bit span, such as 05.05-04 for (0x14, 5, 4). Several fields share a first
 * argument and some spans overlap, so changing one entry can affect another.
 */
using Nova.SelnoTor.Plugins.ChipCommon.Helper;

namespace Chip_SM16380SK_Pro.Utils
{
    /// <summary>
    /// The fields are static readonly: each model is created once when the class initializes, and
    /// the references cannot be reassigned. Watch these overlaps: CouplingOptimize and
    /// GclkUnitCalcLow both use (0x05, 1, 0); CurrentGain (0x14, 5, 0) covers RextMatchGear (0x14,
    /// 5, 4); CurrentDetectLevel (0x16, 5, 0) covers EliminateCharactersGhostLevel (0x16, 1, 0);
    /// DclkDuty (0x00, 8, 2) overlaps ScanCount (0x00, 5, 0). Under 0x12,
    /// EliminateOpenCircuitLevel, EnableRemoveBadPoint and LowGrayCompensation1 sit side by side.
    /// </summary>
    public static class RegisterMapper
    {
        // 毛刺消除等级 M21 first.
        public static readonly RegisterAddressModel ShadowEliminationLevel = new RegisterAddressModel(0x15, 2, 0);//寄存器 M21
        //消除鬼影等级
        public static readonly RegisterAddressModel EliminateCharactersGhostLevel = new RegisterAddressModel(0x16, 1, 0);//寄存器 M22
        //首行暗补偿等级
        public static readonly RegisterAddressModel FirstLineDarkCompensationGrade = new RegisterAddressModel(0x18, 2, 0);//寄存器 M24
        //低灰平衡设置
        public static readonly RegisterAddressModel LowGrayBlance = new RegisterAddressModel(0x09, 3, 2);//寄存器 04.04
        //低灰补偿设置1
        public static readonly RegisterAddressModel LowGrayCompensation1 = new RegisterAddressModel(0x12, 7, 4);//寄存器 05.07
        //低灰补偿设置2
        public static readonly RegisterAddressModel LowGrayCompensation2 = new RegisterAddressModel(0x13, 6, 4);//寄存器 05.06
        //耦合优化 old.
        public static readonly RegisterAddressModel CouplingOptimize = new RegisterAddressModel(0x05, 1, 0);//寄存器 M5 01.01
        //耦合优化 new.
        public static readonly RegisterAddressModel CouplingOptimize2 = new RegisterAddressModel(0x19, 3, 0);//寄存器 M25 02.03
        /// <summary>
        /// Together with CouplingOptimize2 (bits 3 to 0) and CouplingOptimize2Time (bits 6 to 4),
        /// this one-bit enable fills the remaining bit under 0x19, so the three fields do not
        /// overlap.
        /// </summary>
        public static readonly RegisterAddressModel CouplingOptimize2Enable = new RegisterAddressModel(0x19, 7, 7);//寄存器 M25 02.07
        /// <summary>
        /// Three bits, so values 0 to 7.
        /// </summary>
        public static readonly RegisterAddressModel CouplingOptimize2Time = new RegisterAddressModel(0x19, 6, 4);//寄存器 M25 02.06-04-
        //VDS段数
        public static readonly RegisterAddressModel VdsKneePoint = new RegisterAddressModel(0x14, 7, 6);//寄存器 05.07-06
        //低灰横纹消除 userDate3
        public static readonly RegisterAddressModel LowGrayHorizontalStripe = new RegisterAddressModel(0x0d, 7, 6);//寄存器 04.07
        //端响应调节      userData3
        public static readonly RegisterAddressModel PortResponseAdjustment = new RegisterAddressModel(0x0D, 3, 2);//寄存器 04.03
        //跨板优化 
        public static readonly RegisterAddressModel CrossBoardOptimizationHigh = new RegisterAddressModel(0x09, 1, 0);//寄存器 04.01
        /// <summary>
        /// Spans eight bits (0 to 255) under 0x0A. The High entry takes bits 1 to 0 under 0x09,
        /// next to LowGrayBlance's bits 3 to 2 there.
        /// </summary>
        public static readonly RegisterAddressModel CrossBoardOptimizationLow = new RegisterAddressModel(0x0A, 7, 0);//寄存器 04.02
        //消除开路等级
        public static readonly RegisterAddressModel EliminateOpenCircuitLevel = new RegisterAddressModel(0x12, 2, 0);//寄存器 M18
        //电流检测等级userData4
        public static readonly RegisterAddressModel CurrentDetectLevel = new RegisterAddressModel(0x16, 5, 0);//寄存器 M22
        //R放匹配方式
        public static readonly RegisterAddressModel RextMatchMode = new RegisterAddressModel(0x1c, 7, 7);//寄存器 07.07
        //R放匹配档位                                                                                        
        public static readonly RegisterAddressModel RextMatchGear = new RegisterAddressModel(0x14, 5, 4);//寄存器 05.05-04
        //R放匹配范围码 
        public static readonly RegisterAddressModel RextMatchRangeCode = new RegisterAddressModel(0x1C, 6, 5);//寄存器 07.06-05
        //R值设定R
        public static readonly RegisterAddressModel RextValueR = new RegisterAddressModel(0x04, 15, 0);//寄存器 02.-
        //R值设定G
        public static readonly RegisterAddressModel RextValueG = new RegisterAddressModel(0x05, 15, 0);//寄存器 03.-
        //R值设定B
        public static readonly RegisterAddressModel RextValueB = new RegisterAddressModel(0x06, 15, 0);//寄存器 04.-
        //电流模式
        public static readonly RegisterAddressModel CurrentGain = new RegisterAddressModel(0x14, 5, 0);//寄存器 05
        //场底板同步优化
        public static readonly RegisterAddressModel SynAdjustEnable = new RegisterAddressModel(0x01, 0, 0);//寄存器 M1
        //剔除死灯
        public static readonly RegisterAddressModel EnableRemoveBadPoint = new RegisterAddressModel(0x12, 3, 3);//寄存器 M18
        //分频系数
        public static readonly RegisterAddressModel FreqDivFactorP = new RegisterAddressModel(0x05, 7, 5);//寄存器 01.07-05
        //GCLK时钟档位
        public static readonly RegisterAddressModel LineGclkRange = new RegisterAddressModel(0x05, 4, 3);//寄存器 M5
        //所计算的GCLK校准
        public static readonly RegisterAddressModel GclkUnitCalcBit2 = new RegisterAddressModel(0x05, 2, 2);//寄存器 M5
        //所计算的GCLK校准
        public static readonly RegisterAddressModel GclkUnitCalcLow = new RegisterAddressModel(0x05, 1, 0);//寄存器 M5
        //行周期内的GCLK数
        public static readonly RegisterAddressModel GclkNumLines = new RegisterAddressModel(0x1A, 7, 0);//寄存器 07.02
        //低灰刷新率
        public static readonly RegisterAddressModel RefreshNum = new RegisterAddressModel(0x1E, 7, 6);//寄存器 01.06
        //低灰LED导通内阻
        public static readonly RegisterAddressModel LowGrayHighRef = new RegisterAddressModel(0x1F, 2, 0);//寄存器 M31
        //低灰刷新率
        public static readonly RegisterAddressModel RefLowGrayHighRef = new RegisterAddressModel(0x01, 7, 6);//寄存器 M1
        //时序的扫描数
        public static readonly RegisterAddressModel ScanCount = new RegisterAddressModel(0x00, 5, 0);//寄存器 M0
        //DCLK占空比
        public static readonly RegisterAddressModel DclkDuty = new RegisterAddressModel(0x00, 8, 2);//寄存器 M0
    }
}
