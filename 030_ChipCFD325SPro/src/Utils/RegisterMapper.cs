/*
 * Names the bit fields of the chip's configuration registers as static readonly
 * RegisterAddressModel values. Each value is built from three numbers: the register index (0 to 3
 * here) and two bit positions given higher first, so (1, 3, 3) is a single bit and (0, 15, 14) is
 * two bits. PackageBuilder reads RefreshNum and GclkMultiply through
 * RegisterAddressHelper.GetReceiveCardValue to compute blank_time, and passes the Address,
 * StartBit and EndBit of EnableRemoveBadPoint to WriteRegisterHelper.SetSync. SmartSetting saves
 * the scan count through ScanCount. Because every field is readonly, the mapping cannot be
 * reassigned after the class is initialised.
 */
using ChipCommon.Interfaces;

namespace Chip_CFD325S_Pro.Utils
{
    /// <summary>
    /// Holds only fields and no methods, so changing a constructor argument here moves the bits
    /// that every reader and writer of that field touches, including the blank_time formula in
    /// PackageBuilder, which relies on RefreshNum and GclkMultiply being two-bit values (0 to 3).
    /// </summary>
    public static class RegisterMapper
    {
        /// <summary>
        /// Low grayscale balancing factor
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel LowGrayBlance = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(0, 15, 14);

        /// <summary>
        /// Refresh rate multiplier
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel RefreshNum = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(0, 11, 10);
        /// <summary>
        /// Bits 9 to 6 of register 0 form four bits, holding values 0 to 15. SmartSetting writes
        /// the first module's ScanType minus 1 here, so a 16-scan module stores 15, which matches
        /// its MaxScanCount of 16.
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel ScanCount = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(0, 9, 6);

        /// <summary>
        /// Global current gain
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel GlobalCurrentGain = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(0, 5, 0);
        /// <summary>
        /// RCurrentGain, GCurrentGain and BCurrentGain are the same object as GlobalCurrentGain
        /// rather than separate fields, so a red, green or blue gain read or write through any of
        /// them reaches register 0, bits 5 to 0, alike. Those six bits hold values 0 to 63, and the
        /// colors cannot be set apart through this mapping.
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel RCurrentGain = GlobalCurrentGain;
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel GCurrentGain = GlobalCurrentGain;
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel BCurrentGain = GlobalCurrentGain;

        /// <summary>
        /// Row change ghost suppression level
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel RowChangeShadowEliminationLevel = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(1, 15, 13);

        /// <summary>
        /// Coupling ghost suppression level
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel CouplingShadowEliminationLevel = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(1, 12, 10);

        /// <summary>
        /// Column blanking interval
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel ColumnBlankInterval = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(1, 9, 9);

        /// <summary>
        /// Odd-even column scanning
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel OddEvenScan = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(1, 5, 5);

        /// <summary>
        /// Enable open-circuit protection
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel EnableOpenProtection = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(1, 4, 4);

        /// <summary>
        /// Enable dead pixel repair
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel EnableRemoveBadPoint = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(1, 3, 3);

        /// <summary>
        /// PWM grayscale enable/disable (1: enable, 0: disable)
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel PwmGrayScale = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(1, 1, 0);

        /// <summary>
        /// Constant Current Level
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel CurrentLevel = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(2, 15, 14);

        /// <summary>
        /// Constant Current inflection point
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel ConstantCurrentInflectionPoint = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(2, 13, 12);

        /// <summary>
        /// GCLK_CNT = 32 * 2 ^ (3 - REFRESH_NUM) * 2 ^ (2 - GCLK_MULTIPLY) + 2 ^ (3 - 2 * GCLK_MULTIPLY + A_CLK)
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel GclkMultiply = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(2, 11, 10);

        /// <summary>
        /// Open circuit detection voltage
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel OpenCircuitDetectionVoltage = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(2, 9, 8);

        /// <summary>
        /// Coupling optimization multiplier
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel CouplingOptimization = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(2, 1, 0);

        /// <summary>
        /// Low-light compensation mode
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel LowGrayCompensationMode = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(3, 11, 11);

        /// <summary>
        /// Weak current compensation level
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel LowGrayCompensationLevel = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(3, 10, 8);

        /// <summary>
        /// DCLK drive mode
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel DriverDclkMode = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(3, 12, 12);

        /// <summary>
        /// DCLK duty cycle
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel DclkDuty = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(0, 8, 2);

        /// <summary>
        /// GCLK duty cycle
        /// </summary>
        public static readonly Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel GclkDuty = new Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressModel(2, 6, 0);
    }
}
