using System;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.ScanBoard;

namespace ScanBoardAccessor
{
    /// <summary>The module helpers of Helper that ReceiverCardOperate's 0x02 block encoder calls.</summary>
    public static partial class Helper
    {
        /// <summary>Position of the smallest scan (ABCD) code of the module, the first on a tie; 0 without codes.</summary>
        public static int GetModuleScanABCDCodeMinIndex(ModuleInfo module)
        {
            byte[] codes = module?.ScanABCDCode;
            if (codes == null || codes.Length == 0)
            {
                return 0;
            }
            int index = 0;
            for (int i = 1; i < codes.Length; i++)
            {
                if (codes[i] < codes[index])
                {
                    index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// The data-group exchange table of the 0x02 block: bytes 184-215 (after the exchange
        /// switch at 183, the 33 bytes the card read keeps as GroupSwapInfoData) take the first
        /// module's data-group sequence, at most 32 entries. Nothing without a sequence.
        /// </summary>
        public static void ToArray(ReceiverCard card, ref byte[] data02)
        {
            var modules = card?.ConstData?.CabinetConstructionInfo?.ModuleInfos;
            byte[] sequence = modules != null && modules.Length > 0 ? modules[0]?.DataGroupSequence : null;
            if (sequence == null || data02 == null || data02.Length < 216)
            {
                return;
            }
            Array.Copy(sequence, 0, data02, 184, Math.Min(32, sequence.Length));
        }
    }
}
