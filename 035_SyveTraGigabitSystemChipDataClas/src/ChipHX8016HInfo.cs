/*
 * Describes the HX8016H driver chip to the rest of the system. It exposes fixed feature flags and
 * a chip type. It also provides one capability object and one calculator, both created in the
 * constructor and returned by ScanBdCap and CommonCaculator. The capability keeps state from its
 * last UpdateParameters call, and every caller sharing this info object sees that state.
 */
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    public class ChipHX8016HInfo : ChipInfoBase
    {
        private readonly IScanBoardNewCapability _scanBdCap = null;

        public override IScanBoardNewCapability ScanBdCap
        {
            get { return _scanBdCap; }
        }

        private readonly ICommonCaculator _commonCaculator = null;
        public override ICommonCaculator CommonCaculator
        {
            get
            {
                return _commonCaculator;
            }
        }

        public override ChipType ChipType
        {
            get
            {
                // A new ChipType is created on every read, with the same arguments the extend
                // property's constructor uses.
                return new ChipType(456, false);
            }
        }

        public override ChipHighOrLowEffectiveInfo HighOrLowEffective
        {
            get
            {
                // A new object is built on every read, so changes a caller makes to it are not
                // kept. The chip is high-effective with gray bit 0 enabled.
                ChipHighOrLowEffectiveInfo info = new ChipHighOrLowEffectiveInfo();
                info.EffectiveType = ChipEffectiveType.HighEffective;
                info.IsGrayBitEnable = true;
                info.GrayBit = 0;
                return info;
            }
        }

        public override string ChipName
        {
            get { return ("HX8016H"); }
        }

        public ChipHX8016HInfo()
        {
            #region 各种能力集   
            // The capability creates its own calculator internally, separate from the one stored
            // below.
            _scanBdCap = new ChipHX8016HAScannerCapability();
            _commonCaculator = new ChipHX8016HCaculator();
            #endregion
        }

        public override string Discription { get; set; }

        public override bool IsCommonChip { get { return (false); } }

        public override bool IsPWMChip { get { return (true); } }

        public override byte ChannelNumPerChip { get { return (16); } }

        public override bool IsSupportDriverInterDeghostEnable { get; set; }

        public override byte DriverFunction { get { return (0x23); } }

        /// <summary>
        /// 是否是PWM同时有局部刷新功能
        /// </summary>
        public override bool IsPWMAndHavePartNum { get { return (false); } }

        public override bool IsSupport5042GrayEnhanced { get { return (false); } }

        public override bool IsNoCurrentGainButConfig { get { return false; } }

        public override bool IsNeedConfigureRegister { get { return true; } }

        /// <summary>
        /// Reports false for every scan type.
        /// </summary>
        public override bool IsSupportScanType(ScanType scanType)
        {
            return false;
        }

        /// <summary>
        /// Refresh rate cannot be adjusted manually for any scan type.
        /// </summary>
        public override bool CanManualAdjustRefreshRate(ScanType scanType)
        {
            return false;
        }
    }
}
