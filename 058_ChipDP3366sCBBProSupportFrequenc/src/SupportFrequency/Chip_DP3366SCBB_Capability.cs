using System;
using System.Collections.Generic;
using ChipCommon;
using ChipCommon.Helper;
using ChipCommon.Model;
using Chip_DP3366sCBB_Pro.SupportFrequency2_1;
using Common.Log;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ArrayOfDPChipsSetting;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;

namespace Chip_DP3366sCBB_Pro.SupportFrequency
{
    /// <summary>
    /// Capability of one DP3366s_CBB preset (frame-rate framework 2.1, DP capability base),
    /// recalculated with the chip's calculator (Chip_DP3366SCBB_Caculator) as the DP sibling 013
    /// does, the refresh count per frame kept in the registers by the base (SynRefNumPerVsToReg).
    /// </summary>
    public class Chip_DP3366SCBB_Capability : Chip_DP_CapabilityBase
    {
        private Chip_DP3366SCBB Chip;

        /// <summary>Drops the chip and the preset, as the plug-in class's clean-up asks.</summary>
        public void ClearReferences()
        {
            Chip = null;
            FrequencyModel = null;
        }

        public override void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel, bool isFirst = true)
        {
            Chip = chipTemp as Chip_DP3366SCBB;
            FrequencyModel = frequencyModel;
            base.Init(chipTemp, regs, frequencyModel, isFirst);
        }

        /// <summary>The chip's preset at this capability's place (null when it has none).</summary>
        public override AddFrequencyModel GetFrequencyModel()
        {
            Chip_DP3366SCBB chip = Chip ?? ConstValue.NowSelectChipCommon as Chip_DP3366SCBB;
            if (chip == null)
            {
                return FrequencyModel;
            }
            int index = chip.CardParam.IndexOf(this);
            if (index < 0 || index >= chip.FrequencyDefaults.Count)
            {
                return null;
            }
            return chip.FrequencyDefaults[index];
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
            float _vsfreq = 60;
            if (vsfreq != -1)
            {
                _vsfreq = vsfreq;
            }
            else if (FrequencyModel != null && FrequencyModel.FixedValue > 0)
            {
                _vsfreq = FrequencyModel.FixedValue;
            }
            if (new Chip_DP3366SCBB_Caculator().UpdateCapability<ModuleChipType>(_receiverCard, _vsfreq, false, _chipSetting) == null)
            {
                return;
            }
            RefreshRate = (int)(_receiverCard.ConstData.CapabilityParam.RefNumPerVs * _vsfreq);
            BrightEfficiency = (decimal)(_receiverCard.ConstData.CapabilityParam.BrightEfficiency * 100);
            SynRefNumPerVsToReg(_receiverCard, Registers);
        }
    }
}
