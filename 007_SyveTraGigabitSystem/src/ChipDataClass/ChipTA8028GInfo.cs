using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// Fixed facts of the TA8028G (ChipType 573), an RZ single-wire PWM chip; written after its
    /// sibling ChipKXRSL9838BInfo (065), whose property class has the same four register groups and
    /// RZ timing. The slice has no capability or calculator of its own, so it uses the sibling's.
    /// </summary>
    public class ChipTA8028GInfo : ChipInfoBase
    {
        private readonly IScanBoardNewCapability _scanBdCap = new ChipKXRSL9838BScannerCapability();
        private readonly ICommonCaculator _commonCaculator = new ChipKXRSL9838BCaculator();

        public override IScanBoardNewCapability ScanBdCap
        {
            get { return _scanBdCap; }
        }

        public override ICommonCaculator CommonCaculator
        {
            get { return _commonCaculator; }
        }

        /// <summary>The code ChipTA8028GRGBVExtendProperty's constructor sets.</summary>
        public override ChipType ChipType
        {
            get { return new ChipType(573, false); }
        }

        public override string ChipName
        {
            get { return "TA8028G"; }
        }

        public override bool IsCommonChip
        {
            get { return false; }
        }

        public override bool IsPWMChip
        {
            get { return true; }
        }

        /// <summary>Red, green and blue.</summary>
        public override byte ChannelNumPerChip { get; set; } = 3;

        /// <summary>All four register groups, the four group interfaces its property class implements.</summary>
        public override byte DriverFunction
        {
            get { return (byte)(GroupEffectiveFlag.Group1EffectFlag | GroupEffectiveFlag.Group2EffectFlag | GroupEffectiveFlag.Group3EffectFlag | GroupEffectiveFlag.Group4EffectFlag); }
        }

        public override bool IsPWMAndHavePartNum
        {
            get { return true; }
        }
    }
}
