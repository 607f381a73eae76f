/*
 * Describes the KXRSL9838B driver chip to the rest of the system. It pairs a scanner capability
 * object with a ChipKXRSL9838BCaculator and answers fixed capability questions: it is a PWM chip
 * with part numbers, it is not a common chip, and it supports no scan type or manual refresh-rate
 * adjustment. Both collaborators are created once in the constructor and exposed through read-only
 * overrides. Most other members return constants, or objects built anew on every read.
 */
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;
namespace SyveTra.GigabitSystem.ChipDataClass
{
    public class ChipKXRSL9838BInfo : ChipInfoBase
    {
        #region 成员变量
        private readonly IScanBoardNewCapability _scanBdCap = null;
        private readonly ICommonCaculator _commonCaculator = null;
        #endregion

        #region 成员属性

        public override IScanBoardNewCapability ScanBdCap
        {
            get { return _scanBdCap; }

        }

        public override ICommonCaculator CommonCaculator
        {
            get { return _commonCaculator; }
            
        }

        public override ChipType ChipType
        {
            get
            {
                // A new ChipType is built on every read rather than cached.
                return new ChipType(SyveTra.GigabitSystem.Common.ChipType.DefineChipCode.ChipKXRSL9838B, false);
            }
        }

        public override string ChipName
        {
            get
            {
                return "KXRSL9838B";
            }
        }

        public override ChipHighOrLowEffectiveInfo HighOrLowEffective
        {
            get
            {
                // A new object is built on each read, so a caller that changes the returned
                // settings does not affect later reads.
                return new ChipHighOrLowEffectiveInfo()
                {
                    EffectiveType = ChipEffectiveType.USE_DECODE_TAG,
                    IsGrayBitEnable = true,
                    GrayBit = 0x00,
                };
            }
        }
        #endregion


        /// <summary>
        /// The readonly fields can be assigned only here, so ScanBdCap and CommonCaculator never
        /// change after construction.
        /// </summary>
        public ChipKXRSL9838BInfo()
        {
            _scanBdCap = new ChipKXRSL9838BScannerCapability();
            _commonCaculator = new ChipKXRSL9838BCaculator();
        }

        public override string Discription
        {
            get;
            set;
        }

        public override bool IsCommonChip
        {
            get
            {
                return false;
            }
        }

        public override bool IsPWMChip
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Defaults to three channels per chip. Unlike most members here, this value is settable,
        /// so it can differ per instance.
        /// </summary>
        byte _channelNumPerChip = 3;
        public override byte ChannelNumPerChip
        {
            get { return  _channelNumPerChip; }
            set
            {
                _channelNumPerChip = value;
            }
        }

        public override bool IsSupportDriverInterDeghostEnable
        {
            get;
            set;
        }

        public override byte DriverFunction
        {
            // The four group flags are ORed into a single byte, so the result depends only on the
            // GroupEffectiveFlag values.
            get { return (byte)(GroupEffectiveFlag.Group3EffectFlag | GroupEffectiveFlag.Group4EffectFlag | GroupEffectiveFlag.Group1EffectFlag | GroupEffectiveFlag.Group2EffectFlag); }
        }

        public override bool IsPWMAndHavePartNum
        {
            get { return true; }
        }

        public override bool IsSupport5042GrayEnhanced
        {
            get
            {
                return false;
            }
        }

        public override bool IsNoCurrentGainButConfig
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// This method and CanManualAdjustRefreshRate answer false for every ScanType value.
        /// </summary>
        public override bool IsSupportScanType(ScanType scanType) => false;

        public override bool CanManualAdjustRefreshRate(ScanType scanType) => false;
    }
}
