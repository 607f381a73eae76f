/*
 * Static table of XM18160G register locations, each a RegisterAddressModel built from a zero-based
 * group index, plus helpers that convert and validate the selected refresh count. The calculator
 * reads register values by passing these models to RegisterAddressHelper.GetReceiveCardValue. The
 * conversion helpers translate between the register's stored "count minus one" and the refresh
 * count the calculator works with.
 */
using System;
using ChipCommon.Interfaces;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;

namespace Chip_XM18160G_Pro.Utils
{
    public static class RegisterMapper
    {
        /// <summary>
        /// Each RegGroupN holds the zero-based index N − 1 and is passed as the first constructor
        /// argument of the models below.
        /// </summary>
        public const int RegGroup1 = 0;
        public const int RegGroup2 = 1;
        public const int RegGroup3 = 2;
        public const int RegGroup4 = 3;
        public const int RegGroup5 = 4;
        public const int RegGroup6 = 5;
        public const int RegGroup7 = 6;
        public const int RegGroup8 = 7;
        public const int RegGroup9 = 8;
        public const int RegGroup10 = 9;
        public const int RegGroup11 = 10;
        public const int RegGroup12 = 11;
        public const int RegGroup13 = 12;
        public const int RegGroup14 = 13;
        public const int RegGroup15 = 14;
        public const int RegGroup16 = 15;
        public const int RegGroup17 = 16;
        public const int RegGroup18 = 17;
        public const int RegGroup19 = 18;
        public const int RegGroup20 = 19;
        public const int RegGroup21 = 20;
        public const int RegGroup23 = 22;
        public const int RegGroup27 = 26;

        /// <summary>
        /// An alias of RegGroup7, so it is the same index, 6.
        /// </summary>
        public const int PartNumPerRefCustomKey = RegGroup7;

        public const int DefaultGrayDepthMultiplier = 1;

        public static readonly RegisterAddressModel ScanCount = new RegisterAddressModel(RegGroup9, 5, 0);
        /// <summary>
        /// GclkP is read as p and GclkM as n in GCLK = DCLK × n / p.
        /// </summary>
        public static readonly RegisterAddressModel GclkP = new RegisterAddressModel(RegGroup3, 4, 0);
        public static readonly RegisterAddressModel GclkM = new RegisterAddressModel(RegGroup4, 6, 0);

        /// <summary>
        /// Line GCLK is split across a high register and a low register in different groups.
        /// </summary>
        public static readonly RegisterAddressModel LineGclkRegHigh = new RegisterAddressModel(RegGroup6, 1, 0);
        public static readonly RegisterAddressModel LineGclkRegLow = new RegisterAddressModel(RegGroup7, 7, 0);

        /// <summary>
        /// 输出时钟模式（分组视图 RegGroup 1 索引9），0=1倍时钟模式，1=2倍时钟模式。
        /// </summary>
        public static readonly RegisterAddressModel DriverDclkMode = new RegisterAddressModel(RegGroup1, 9, 9);

        /// <summary>
        /// 可见刷新率选择（RegGroup1 索引10 bit10：0=选择当前刷新率，1=可见刷新率选择）。
        /// 仅当为 1 时，下方 SelectedRefNumCount 才被实际使用；
        /// 为 0 时配置无效，使用硬件最大刷新率（refNumMax）。
        /// </summary>
        public static readonly RegisterAddressModel VisualRefreshRateSelect = new RegisterAddressModel(RegGroup1, 10, 10);

        /// <summary>
        /// 可见刷新参考次数：寄存器存放「时间步数 − 1」。
        /// </summary>
        public static readonly RegisterAddressModel SelectedRefNumCount = new RegisterAddressModel(RegGroup10, 7, 0);

        /// <summary>
        /// 灰阶深度倍率档位。
        /// </summary>
        public static readonly RegisterAddressModel GrayDepthMultiplier = new RegisterAddressModel(RegGroup11, 6, 0);

        /// <summary>
        /// RextR, RextG and RextB sit in groups 2–4, the last two shared with GclkP and GclkM.
        /// </summary>
        public static readonly RegisterAddressModel RextR = new RegisterAddressModel(RegGroup2, 13, 0);

        public static readonly RegisterAddressModel RextG = new RegisterAddressModel(RegGroup3, 13, 0);

        public static readonly RegisterAddressModel RextB = new RegisterAddressModel(RegGroup4, 13, 0);

        /// <summary>
        /// 厂商参考寄存器：首行补偿时间（G1、G2）。
        /// </summary>
        public static readonly RegisterAddressModel FirstRowCompensationTime = new RegisterAddressModel(RegGroup5, 7, 0);

        /// <summary>
        /// 厂商参考寄存器：消隐时间（G1、G2）。
        /// </summary>
        public static readonly RegisterAddressModel BlankTime = new RegisterAddressModel(RegGroup8, 7, 0);

        /// <summary>
        /// 厂商参考寄存器：电流调整。
        /// </summary>
        public static readonly RegisterAddressModel CurrentAdjustG1 = new RegisterAddressModel(RegGroup12, 6, 0);
        public static readonly RegisterAddressModel CurrentAdjustG2 = new RegisterAddressModel(RegGroup13, 2, 0);

        /// <summary>
        /// 厂商参考寄存器：消隐电平。
        /// </summary>
        public static readonly RegisterAddressModel BlankingLevel = new RegisterAddressModel(RegGroup14, 6, 0);

        /// <summary>
        /// 厂商参考寄存器：低灰彩偏补偿 G1、G2。
        /// </summary>
        public static readonly RegisterAddressModel LowGrayColorShiftComp1 = new RegisterAddressModel(RegGroup15, 7, 0);
        public static readonly RegisterAddressModel LowGrayColorShiftComp2 = new RegisterAddressModel(RegGroup16, 7, 0);

        /// <summary>
        /// 厂商参考寄存器：渐变转换优化。
        /// </summary>
        public static readonly RegisterAddressModel GradientTransitionOptimization = new RegisterAddressModel(RegGroup17, 4, 0);

        /// <summary>
        /// 厂商参考寄存器：低灰均匀性。
        /// </summary>
        public static readonly RegisterAddressModel LowGrayUniformity = new RegisterAddressModel(RegGroup18, 6, 0);

        /// <summary>
        /// 厂商参考寄存器：坏点检测电平。
        /// </summary>
        public static readonly RegisterAddressModel DeadPixelDetectionLevel = new RegisterAddressModel(RegGroup19, 3, 0);

        /// <summary>
        /// 厂商参考寄存器：首行暗线补偿高位。
        /// </summary>
        public static readonly RegisterAddressModel FirstRowDarkLineCompHigh = new RegisterAddressModel(RegGroup20, 9, 8);

        /// <summary>
        /// 厂商参考寄存器：首行暗线补偿低位。
        /// </summary>
        public static readonly RegisterAddressModel FirstRowDarkLineCompLow = new RegisterAddressModel(RegGroup21, 7, 0);

        /// <summary>
        /// 厂商参考寄存器：失效灯消除使能。
        /// </summary>
        public static readonly RegisterAddressModel FailureLEDEliminationEn = new RegisterAddressModel(RegGroup21, 0, 0);

        /// <summary>
        /// 厂商参考寄存器：坏点检测寄存器 0E。
        /// </summary>
        public static readonly RegisterAddressModel BadPointReg0E = new RegisterAddressModel(RegGroup27, 7, 0);

        /// <summary>
        /// 寄存器中存放「时间步数 − 1」。
        /// </summary>
        public static int RefNumCountToRegister(int refNumCount)
        {
            // Clamps at 0: 16 becomes 15, and both 1 and 0 become 0, so a round trip through
            // RegisterToRefNumCount turns 0 into 1.
            return Math.Max(0, refNumCount - 1);
        }

        /// <summary>
        /// 寄存器值 + 1 得到时间步数。
        /// </summary>
        public static int RegisterToRefNumCount(int regValue)
        {
            // Example: 15 gives 16. There is no clamping, so a negative register value yields 0 or
            // less, which IsValidSelectedRefNum rejects.
            return regValue + 1;
        }

        /// <summary>
        /// Bounds used by IsValidSelectedRefNum: minimum 1, register ceiling 255, and the 128
        /// refresh cap shared with the calculator.
        /// </summary>
        public const int SelectedRefNumMin = 1;
        public const int SelectedRefNumHardwareMax = 255;
        public const int RefNumMaxCap = 128;

        public static bool IsValidSelectedRefNum(int stored, int refNumMax)
        {
            // Example: refNumMax 32 gives a cap of 32; refNumMax 0 or below gives 255, which is
            // then cut to 128. A selection is valid only within 1 to cap.
            int cap = refNumMax > 0 ? Math.Max(refNumMax, SelectedRefNumMin) : SelectedRefNumHardwareMax;
            if (cap > RefNumMaxCap)
            {
                cap = RefNumMaxCap;
            }
            if (cap > SelectedRefNumHardwareMax)
            {
                cap = SelectedRefNumHardwareMax;
            }
            return stored >= SelectedRefNumMin && stored <= cap;
        }

        /// <summary>
        /// 仅当「可见刷新率选择」为 1 时，SelectedRefNumCount 有效；
        /// 为 0 时所选值无效，以硬件最大刷新率（refNumMax）运行。
        /// </summary>
        public static bool IsVisualRefreshRateSelectEnabled(ReceiverCard receiverCard)
        {
            // A null card counts as disabled; otherwise only a register value of exactly 1 enables
            // the selection.
            if (receiverCard == null)
            {
                return false;
            }
            return RegisterAddressHelper.GetReceiveCardValue(receiverCard, VisualRefreshRateSelect, RGBType.全部) == 1;
        }
    }
}
