/*
 * Holds the rules for validating a scatter reference number and a table of register field
 * locations. PackageBuilder checks the value read through ScatterGroupCount with
 * IsValidScatterRefNum, and SmartSetting writes the scan count through ScanCount.
 */
using System;
using Nova.DMLayer.Object.RegValue;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;

namespace Chip_HX8066_Pro.Utils
{
    public static class RegisterMapper
    {
        /// <summary>ScatterRefNum 的最小合法值</summary>
        public const int ScatterRefNumMin = 3;
        /// <summary>
        /// ScatterRefNum 的硬件 8 位上限。
        /// </summary>
        public const int ScatterRefNumHardwareMax = 255;

        /// <summary>
        /// 判断读取到的 ScatterRefNum 是否在 [ScatterRefNumMin, 上限] 内；
        /// refNumMax &lt;= 0 时上限为 ScatterRefNumHardwareMax，否则取 refNumMax（不小于最小值，不超过硬件上限）。
        /// </summary>
        public static bool IsValidScatterRefNum(int stored, int refNumMax)
        {
            // For the upper bound, a refNumMax of 0 or less gives 255; otherwise refNumMax is
            // raised to at least 3 and then capped at 255. For example, refNumMax 2 gives 3, so
            // only 3 is valid; 40 gives 40; 300 gives 255.
            int top = refNumMax > 0 ? Math.Max(refNumMax, ScatterRefNumMin) : ScatterRefNumHardwareMax;
            if (top > ScatterRefNumHardwareMax)
            {
                top = ScatterRefNumHardwareMax;
            }
            // Both ends are inclusive, so any stored value below 3 fails whatever refNumMax is.
            return stored >= ScatterRefNumMin && stored <= top;
        }
        /// <summary>
        /// Each entry is read back through Address, StartBit and EndBit when a register field is
        /// written, as in SmartSetting.UpdateScanTypeToReg.
        /// </summary>
        public static readonly RegisterAddressModel ScanCount = new RegisterAddressModel(0, 5, 0);
        public static readonly RegisterAddressModel SynAdjustEnable = new RegisterAddressModel(0, 0, 0);
        public static readonly RegisterAddressModel SynAdjustEnableErr = new RegisterAddressModel(0, 1, 1);
        public static readonly RegisterAddressModel GrayDepth = new RegisterAddressModel(0, 7, 6);
        public static readonly RegisterAddressModel PhaseAdjust = new RegisterAddressModel(1, 4, 0);
        public static readonly RegisterAddressModel PartNumPerRef = new RegisterAddressModel(4, 3, 2);
        public static readonly RegisterAddressModel M = new RegisterAddressModel(8, 7, 6);
        public static readonly RegisterAddressModel N = new RegisterAddressModel(8, 5, 4);
        public static readonly RegisterAddressModel P = new RegisterAddressModel(8, 3, 1);
        public static readonly RegisterAddressModel LowGrayHighRef = new RegisterAddressModel(10, 4, 3);
        public static readonly RegisterAddressModel ScatterGroupCount = new RegisterAddressModel(11, 7, 0);
        public static readonly RegisterAddressModel EnableRemoveBadPoint = new RegisterAddressModel(12, 1, 1);
        public static readonly RegisterAddressModel GclkPmnCustom = new RegisterAddressModel(15, 0, 0);
    }
}
