using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Fixed facts of a driver chip known to the chip maker (ChipDataMaker.GetChipInfo).</summary>
    public abstract class ChipInfoBase
    {
        public abstract ChipType ChipType { get; }

        /// <summary>Driver function byte the receiving card needs for this chip.</summary>
        public virtual byte DriverFunction
        {
            get { return 0; }
        }

        /// <summary>Whether the chip can report faulty LEDs (point detection).</summary>
        public virtual bool IsSupportPointDetect
        {
            get { return false; }
        }
    
        /// <summary>Capability figures of the chip; null when the chip has none.</summary>
        public virtual IScanBoardNewCapability ScanBdCap { get; set; }

        /// <summary>Gray-clock calculations of the chip; null when the chip has none.</summary>
        public virtual ICommonCaculator CommonCaculator { get; set; }

        public virtual string ChipName
        {
            get { return ChipType.ToString(); }
        }

        public virtual string Discription { get; set; }

        public virtual ChipHighOrLowEffectiveInfo HighOrLowEffective
        {
            get { return new ChipHighOrLowEffectiveInfo(); }
        }

        /// <summary>Whether the chip is a common (shift-register) chip without registers.</summary>
        public virtual bool IsCommonChip { get; set; } = true;

        /// <summary>Version of the chip's register library the card runs.</summary>
        public virtual byte ChipLibVersion
        {
            get { return 0; }
        }

        public virtual bool IsPWMChip
        {
            get { return false; }
        }

        public virtual byte ChannelNumPerChip { get; set; } = 16;

        public virtual bool IsSupportDriverInterDeghostEnable { get; set; }

        public virtual bool IsPWMAndHavePartNum
        {
            get { return false; }
        }

        public virtual bool IsSupport5042GrayEnhanced
        {
            get { return false; }
        }

        public virtual bool IsNoCurrentGainButConfig
        {
            get { return false; }
        }

        public virtual bool IsNeedConfigureRegister
        {
            get { return false; }
        }

        /// <summary>How the chip's gamma table is worked out.</summary>
        public virtual GammaModel GammaAlgorithmModel
        {
            get { return GammaModel.Normal; }
        }

        /// <summary>Whether the chip is an LS chip (configured through the native LS library).</summary>
        public virtual bool IsLSChip
        {
            get { return false; }
        }

        /// <summary>Whether the chip drives modules of the scan type.</summary>
        public virtual bool IsSupportScanType(ScanType scanType)
        {
            return true;
        }

        /// <summary>Whether the refresh rate may be set by hand for the scan type.</summary>
        public virtual bool CanManualAdjustRefreshRate(ScanType scanType)
        {
            return false;
        }
    }
}
