using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// Fixed facts of the LS9001B (ChipType 508, the code its panels set), written after its sibling
    /// ChipLS9025Info (002), whose capability panel 070's is a near-copy of: an LS chip with the LS
    /// capability and calculator of LS9025 (the slice has none of its own; 057's LS6850 capability
    /// has the same formula).
    /// </summary>
    public class ChipLS9001BInfo : ChipInfoBase
    {
        private readonly IScanBoardNewCapability _scanBdCap = new ChipLS9025ScannerCapability();
        private readonly ICommonCaculator _commonCaculator = new ChipLS9025Caculator();

        public override ChipType ChipType
        {
            get { return new ChipType(508, false); }
        }

        public override string ChipName
        {
            get { return "LS9001B"; }
        }

        public override IScanBoardNewCapability ScanBdCap
        {
            get { return _scanBdCap; }
        }

        public override ICommonCaculator CommonCaculator
        {
            get { return _commonCaculator; }
        }

        public override GammaModel GammaAlgorithmModel
        {
            get { return GammaModel.ValueModel; }
        }

        public override bool IsLSChip
        {
            get { return true; }
        }
    }
}
