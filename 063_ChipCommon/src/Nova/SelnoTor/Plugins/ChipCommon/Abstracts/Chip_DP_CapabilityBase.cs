using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ChipCommon.Model;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ArrayOfDPChipsSetting;
using Nova.DMLayer.Object.ScanBoard;

namespace Nova.SelnoTor.Plugins.ChipCommon.Abstracts
{
    /// <summary>
    /// Base of the capabilities of the DP (Depuw) chips (ChipAbstract2 plug-ins: 013, 058). Besides the
    /// V2.1 steps it holds the figures the DP capabilities show after their calculator ran (grey
    /// depth, GCLK from the DCLK through the PLL), the grey-optimisation and low-grey refresh settings
    /// the chip overrides, and the refreshes per frame kept in the registers where the DP packages
    /// read them back: count − 1 in group 13 bit 7 (high bit) and group 1 bits 6..0 (low bits).
    /// </summary>
    public abstract class Chip_DP_CapabilityBase : Chip_CapabilityBaseV2_1
    {
        /// <summary>Most low-grey refresh rates: the rate − 1 is kept in three register bits.</summary>
        public const int LowGrayHighRefRateMax = 8;

        /// <summary>The DP chips' settings handed to the calculator.</summary>
        protected DPChipsSetting _chipSetting = CommonConstValue.Instance.DPChipsSetting;

        private int _grayDepth;
        private decimal _gclkClock;
        private int _grayOptGrade;
        private int _lowGrayHighRefRate = 1;
        private int _nUmerHighGrayIndependentRefresh;

        /// <summary>Grey depth (bits) the calculator gives.</summary>
        public int GrayDepth
        {
            get => _grayDepth;
            set => SetProperty(ref _grayDepth, value);
        }

        /// <summary>PLL multiplier and divider between DCLK and GCLK (1: GCLK is the DCLK).</summary>
        public int PLLM { get; set; } = 1;

        public int PLLN { get; set; } = 1;

        /// <summary>GCLK (MHz): DCLK × PLLM / PLLN.</summary>
        public decimal GclkClock
        {
            get => _gclkClock;
            set => SetProperty(ref _gclkClock, value);
        }

        /// <summary>Grey optimisation grade (the chip saves and reads it, SaveGrayOptGrade / UpdateGrayOptGrade).</summary>
        public int GrayOptGrade
        {
            get => _grayOptGrade;
            set => SetProperty(ref _grayOptGrade, value, nameof(GrayOptGrade), SaveGrayOptGrade);
        }

        /// <summary>Low-grey refreshes per high-grey refresh, 1..8 (SaveLowGrayHighRefRate).</summary>
        public int LowGrayHighRefRate
        {
            get => _lowGrayHighRefRate;
            set => SetProperty(ref _lowGrayHighRefRate, value, nameof(LowGrayHighRefRate), SaveLowGrayHighRefRate);
        }

        public ObservableCollection<int> LowGrayHighRefRate_ItemSourse { get; set; } = new ObservableCollection<int>();

        /// <summary>High-grey data mode: 0 and 2 refresh with every refresh, 3 with the count entered, others with the low-grey rate.</summary>
        public int HighGrayDataRegAndReceiver { get; set; }

        /// <summary>Refreshes per frame of the high-grey data (SetNUmerHighGrayIndependentRefresh).</summary>
        public int NUmerHighGrayIndependentRefresh
        {
            get => _nUmerHighGrayIndependentRefresh;
            set => SetProperty(ref _nUmerHighGrayIndependentRefresh, value);
        }

        public virtual void SaveGrayOptGrade()
        {
        }

        public virtual void UpdateGrayOptGrade()
        {
        }

        public virtual void SaveLowGrayHighRefRate()
        {
        }

        public virtual void UpdateLowGrayHighRefRate()
        {
        }

        /// <summary>The refreshes per frame of the high-grey data into the registers; the chip decides them.</summary>
        public virtual void SetNUmerHighGrayIndependentRefresh()
        {
        }

        /// <summary>Low-grey refresh rates 1..8.</summary>
        public void InitLowGrayHighRefList()
        {
            LowGrayHighRefRate_ItemSourse = new ObservableCollection<int>(Enumerable.Range(1, LowGrayHighRefRateMax));
        }

        /// <summary>Hook after the GCLK changed: no line gives DP PLL registers, so this base writes none.</summary>
        public virtual void SetGclkClockToPLLjust()
        {
        }

        /// <summary>Hook for the range of the GCLKs per line; this base has none.</summary>
        public virtual void SetGclkNumLinesMaxVal()
        {
        }

        /// <summary>Hook to mark the brightness efficiency out of range; this base has no limit.</summary>
        public virtual void CheckBrightEfficiency()
        {
        }

        /// <summary>Refreshes per frame (count) into the registers, as count − 1 (nothing for 0).</summary>
        public void SaveRefreshRate(int refNumPerVs)
        {
            WriteRefreshCount(_receiverCard, Registers, refNumPerVs);
        }

        /// <summary>The card's refreshes per frame into the registers, in the card and in the register set.</summary>
        public void SynRefNumPerVsToReg(ReceiverCard card, List<Register> registers)
        {
            WriteRefreshCount(card, registers, (int)(card?.ConstData?.CapabilityParam?.RefNumPerVs ?? 0));
        }

        private static void WriteRefreshCount(ReceiverCard card, List<Register> registers, int refNumPerVs)
        {
            if (refNumPerVs <= 0 || card?.ConstData?.ChipRegisterGroups == null || card.ConstData.ChipRegisterGroups.Length <= 13)
            {
                return;
            }
            uint value = (uint)refNumPerVs - 1;
            WriteRegister(card, registers, 13, 7, 7, (value >> 7) & 1, false);
            WriteRegister(card, registers, 1, 6, 0, value & 0x7F, false);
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

        /// <summary>Bits startBit..endBit of group index (red, green, blue) in the card and in the register set.</summary>
        protected void SaveValueToReceiverAndRegisters(int index, byte startBit, byte endBit, byte value)
        {
            WriteRegister(_receiverCard, Registers, index, startBit, endBit, value, false);
        }

        /// <summary>Bits startBit..endBit of group index's virtual red word in the card and in the register set.</summary>
        protected void SaveValueToReceiverAndRegisterVs(int index, byte startBit, byte endBit, byte value)
        {
            WriteRegister(_receiverCard, Registers, index, startBit, endBit, value, true);
        }

        private static void WriteRegister(ReceiverCard card, List<Register> registers, int index, byte startBit, byte endBit, uint value, bool virtualRed)
        {
            var groups = card?.ConstData?.ChipRegisterGroups;
            var group = groups != null && index < groups.Length ? groups[index] : null;
            if (group != null && virtualRed)
            {
                group.VRed = UIntOperation.SetBitsValue(group.VRed, startBit, endBit, value);
            }
            else if (group != null)
            {
                group.Red = UIntOperation.SetBitsValue(group.Red, startBit, endBit, value);
                group.Green = UIntOperation.SetBitsValue(group.Green, startBit, endBit, value);
                group.Blue = UIntOperation.SetBitsValue(group.Blue, startBit, endBit, value);
            }
            Register register = registers != null && index < registers.Count ? registers[index] : null;
            if (register != null && virtualRed)
            {
                register.V = UIntOperation.SetBitsValue(register.V, startBit, endBit, value);
            }
            else if (register != null)
            {
                register.R = UIntOperation.SetBitsValue(register.R, startBit, endBit, value);
                register.G = UIntOperation.SetBitsValue(register.G, startBit, endBit, value);
                register.B = UIntOperation.SetBitsValue(register.B, startBit, endBit, value);
            }
        }
    }
}
