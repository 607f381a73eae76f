using Chip_DP3375S_Pro.SupportFrequency2_1;
using ChipCommon.Model;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;

namespace Chip_DP3375S_Pro.SupportFrequency
{
    /// <summary>
    /// Capability of one DP3375S preset (frame-rate framework 2.0, DP capability base), written from
    /// the DP sibling 058 (Chip_DP3366SCBB_Capability) with the members the plug-in class calls: the
    /// figures recalculated with the chip's calculator, the refresh count per frame kept in the
    /// registers by the base (SynRefNumPerVsToReg).
    /// </summary>
    public class Chip_DP3375S_Capability : Chip_DP_CapabilityBase
    {
        /// <summary>Drops the preset, as the plug-in class's clean-up asks.</summary>
        public void ClearReferences()
        {
            FrequencyModel = null;
        }

        /// <summary>The preset takes the edited model and is recalculated from the card.</summary>
        public void Update(ReceiverCard receiver, AddFrequencyModel model)
        {
            FrequencyModel = model;
            UpdateReceiverCardToUIParam();
            UpdateCapability();
        }

        /// <summary>
        /// Frame rate: the argument, else the preset's fixed value, else 60. The calculator fills the
        /// card's figures; the refresh rate is refreshes per frame × frame rate and the brightness
        /// efficiency is shown in percent.
        /// </summary>
        public override void UpdateCapability(float vsfreq = -1f)
        {
            if (_receiverCard == null)
            {
                return;
            }
            float frameRate = vsfreq != -1 ? vsfreq : FrequencyModel?.FixedValue > 0 ? FrequencyModel.FixedValue : 60;
            if (new Chip_DP3375S_Caculator().UpdateCapability<ModuleChipType>(_receiverCard, frameRate, false, _chipSetting) == null)
            {
                return;
            }
            RefreshRate = (int)(_receiverCard.ConstData.CapabilityParam.RefNumPerVs * frameRate);
            BrightEfficiency = (decimal)(_receiverCard.ConstData.CapabilityParam.BrightEfficiency * 100);
            SynRefNumPerVsToReg(_receiverCard, Registers);
        }
    }
}
