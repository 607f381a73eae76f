using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>What ScanBoardCapabilityFactory found for a card's driver chip.</summary>
    public class ScanBoardCapabilityInfo
    {
        /// <summary>The chip's capability, null when the program has none for the chip.</summary>
        public IScanBoardNewCapability Capability { get; set; }

        /// <summary>The shortest OE (lit time) the chip allows; 0 when it sets none.</summary>
        public int MinimumOE { get; set; }
    }
}
