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
    /// Capability of one DP3366s_CBB preset (frame-rate framework 2.1): the CBB timings of
    /// Chip_CapabilityBaseV2_1 plus the blanking start, recalculated with the chip's calculator
    /// (Chip_DP3366SCBB_Caculator) as the DP sibling 013 does, and the refresh count per frame kept
    /// in the registers where the DP packages read it back (group 13 bit 7 and group 1 bits 6..0
    /// hold count − 1, as 013 and 025 write them).
    /// </summary>
    public class Chip_DP3366SCBB_Capability : Chip_CapabilityBaseV2_1
    {
        private Chip_DP3366SCBB Chip;
        private readonly DPChipsSetting _chipSetting = CommonConstValue.Instance.DPChipsSetting;

        /// <summary>Blanking start time of the CBB decode (card's DecodeParamCBB.BalnkStartTimecbb).</summary>
        public int BalnkStartTimecbb
        {
            get => _receiverCard?.ConstData?.DecodeParamCBB?.BalnkStartTimecbb ?? 0;
            set
            {
                if (_receiverCard?.ConstData?.DecodeParamCBB == null || _receiverCard.ConstData.DecodeParamCBB.BalnkStartTimecbb == value)
                {
                    return;
                }
                _receiverCard.ConstData.DecodeParamCBB.BalnkStartTimecbb = value;
                RaisePropertyChanged(nameof(BalnkStartTimecbb));
            }
        }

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

        /// <summary>
        /// The card's refreshes per frame, less one, into group 13 bit 7 (high bit) and group 1 bits
        /// 6..0 (low bits), all colours, in the card and in the register set.
        /// </summary>
        public void SynRefNumPerVsToReg(ReceiverCard card, List<Register> registers)
        {
            var groups = card?.ConstData?.ChipRegisterGroups;
            if (groups == null || groups.Length <= 13 || card.ConstData.CapabilityParam.RefNumPerVs == 0)
            {
                return;
            }
            uint value = card.ConstData.CapabilityParam.RefNumPerVs - 1;
            WriteRegister(card, registers, 13, 7, 7, (value >> 7) & 1);
            WriteRegister(card, registers, 1, 6, 0, value & 0x7F);
        }

        /// <summary>The card's group 13 bits 7..6 copied into the register set (after the card's groups changed).</summary>
        public void SetReg13Bit7To6()
        {
            var groups = _receiverCard?.ConstData?.ChipRegisterGroups;
            if (groups == null || groups.Length <= 13 || groups[13] == null || Registers == null || Registers.Count <= 13)
            {
                return;
            }
            Registers[13].R = UIntOperation.SetBitsValue(Registers[13].R, 7, 6, UIntOperation.GetBitsValue(groups[13].Red, 7, 6));
            Registers[13].G = UIntOperation.SetBitsValue(Registers[13].G, 7, 6, UIntOperation.GetBitsValue(groups[13].Green, 7, 6));
            Registers[13].B = UIntOperation.SetBitsValue(Registers[13].B, 7, 6, UIntOperation.GetBitsValue(groups[13].Blue, 7, 6));
        }

        private static void WriteRegister(ReceiverCard card, List<Register> registers, int index, byte startBit, byte endBit, uint value)
        {
            var group = card.ConstData.ChipRegisterGroups[index];
            if (group != null)
            {
                group.Red = UIntOperation.SetBitsValue(group.Red, startBit, endBit, value);
                group.Green = UIntOperation.SetBitsValue(group.Green, startBit, endBit, value);
                group.Blue = UIntOperation.SetBitsValue(group.Blue, startBit, endBit, value);
            }
            if (registers != null && index < registers.Count && registers[index] != null)
            {
                registers[index].R = UIntOperation.SetBitsValue(registers[index].R, startBit, endBit, value);
                registers[index].G = UIntOperation.SetBitsValue(registers[index].G, startBit, endBit, value);
                registers[index].B = UIntOperation.SetBitsValue(registers[index].B, startBit, endBit, value);
            }
        }
    }
}
