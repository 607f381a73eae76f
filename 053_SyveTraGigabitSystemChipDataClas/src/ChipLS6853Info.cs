using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// Fixed facts of the LS6853 (ChipType 580), written after its sibling ChipLS6850Info (057), whose
    /// panels 053's repeat: an LS chip, 16 points a channel, scan types 1-64, with the LS6850 capability
    /// (053 has no capability of its own).
    /// </summary>
    public class ChipLS6853Info : ChipInfoBase
    {
        private readonly IScanBoardNewCapability _scanBdCap = new ChipLS6850ScannerCapability();

        public override string ChipName
        {
            get { return "LS6853"; }
        }

        public override ChipType ChipType
        {
            get { return ChipType.ChipLS6853; }
        }

        public override IScanBoardNewCapability ScanBdCap
        {
            get { return _scanBdCap; }
        }

        public override byte ChannelNumPerChip
        {
            get { return 16; }
        }

        public override bool IsLSChip
        {
            get { return true; }
        }

        public override bool IsSupportScanType(ScanType scanType)
        {
            int temp = (int)scanType;
            return temp >= 1 && temp <= 64;
        }
    }
}
