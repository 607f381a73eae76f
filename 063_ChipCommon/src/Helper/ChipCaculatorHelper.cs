using Nova.DMLayer.Object.ScanBoard;

namespace ChipCommon.Helper
{
    /// <summary>
    /// Figures the chip calculators share.
    /// </summary>
    public static class ChipCaculatorHelper
    {
        /// <summary>
        /// Shift units (DCLKs) one scan line takes: the card's ShiftUnitCount once set (smart
        /// setting sets it from the driver board), else the points per driver output; 0 without a card.
        /// </summary>
        public static int GetShiftUnitCount(ReceiverCard receiverCard)
        {
            var capability = receiverCard?.ConstData?.CapabilityParam;
            if (capability == null)
            {
                return 0;
            }
            return (int)(capability.ShiftUnitCount > 0 ? capability.ShiftUnitCount : capability.PointCountPerDriver);
        }
    }
}
