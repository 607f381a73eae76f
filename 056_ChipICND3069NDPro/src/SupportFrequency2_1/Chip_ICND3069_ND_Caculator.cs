using System;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;

namespace Chip_ICND3069_ND_Pro.SupportFrequency2_1
{
    /// <summary>
    /// ICND3069_ND calculator: only the piece ChipHelper's CBB patch calls, written after its family
    /// sibling 043 (Chip_ICND3065S_ND_Caculator.GetLineOpUnitNumPerScan and GetPMN, the same
    /// P/(M·N) registers; ChipHelper.RegValueToGclkFreqN reads the N code as 043 does: 3 → 4).
    /// </summary>
    internal class Chip_ICND3069_ND_Caculator
    {
        /// <summary>
        /// Line-open units of a scan: the blank time in DCLK units, rounded up, less 3 + ⌊4 / PMN⌋;
        /// at least 2, 0 when it cannot be worked out.
        /// </summary>
        public int GetLineOpUnitNumPerScan(ReceiverCard receiverCard)
        {
            try
            {
                int blackingTime = (int)Math.Ceiling((double)receiverCard.ConstData.DecodeParamCBB.BlankTime / receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
                int lineOpUnitNumPerScan = (int)(blackingTime - (3 + Math.Floor(4 / GetPMN(receiverCard))));
                return lineOpUnitNumPerScan >= 2 ? lineOpUnitNumPerScan : 2;
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog("Chip_ICND3069_ND_Caculator.GetLineOpUnitNumPerScan", ex);
                return 0;
            }
        }

        /// <summary>P / (M · N): P group 3 bits 4..0, M group 2 bits 4..0, N group 4 bits 1..0 (code 3 is 4); a zero M or N counts as 1.</summary>
        private static float GetPMN(ReceiverCard receiverCard)
        {
            int p = (int)UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[3].Red, 4, 0);
            int m = Math.Max(1, (int)UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[2].Red, 4, 0));
            int n = (int)UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[4].Red, 1, 0);
            n = n == 3 ? 4 : Math.Max(1, n);
            return (float)p / (m * n);
        }
    }
}
