using System.Collections;
using ChipCommon.Interfaces;
using Nova.DMLayer.Object.ScanBoard;

namespace ChipCommon.Instances
{
    /// <summary>
    /// The default capability update a [ChipPlugin] names (UpdateCapabilityFullName): the
    /// card's selected chip recalculates in C#. A chip that computes its capability itself
    /// (IUpdateCapability) is asked directly; otherwise its selected preset's capability
    /// (CardParam[SelectIndex]) recalculates for the frame rate.
    /// Arguments: the ReceiverCard, then the frame rate (float).
    /// </summary>
    public class UpdateCapabilityByCharp : IUpdateCapability
    {
        public object UpdateCapability<T>(params object[] param)
        {
            if (param == null || param.Length < 2 || !(param[0] is ReceiverCard card) || !(param[1] is float vsFreq))
            {
                return null;
            }
            object chip = card.ChipList != null && card.SelectChipModelIndex >= 0 && card.SelectChipModelIndex < card.ChipList.Count
                ? card.ChipList[card.SelectChipModelIndex]
                : card.Chip;
            if (chip is IUpdateCapability own && !(own is UpdateCapabilityByCharp))
            {
                return own.UpdateCapability<T>(param);
            }
            if (!(chip is IChipCommon chipCommon) || !(chip.GetType().GetProperty("CardParam")?.GetValue(chip) is IList cardParam))
            {
                return null;
            }
            if (chipCommon.SelectIndex < 0 || chipCommon.SelectIndex >= cardParam.Count || !(cardParam[chipCommon.SelectIndex] is ICapabilityBase capability))
            {
                return null;
            }
            capability.UpdateCapability(vsFreq);
            return true;
        }
    }
}
