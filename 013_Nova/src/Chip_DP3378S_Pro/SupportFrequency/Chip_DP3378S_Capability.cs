/*
 * Adapts the shared chip-capability base to the DP3378S chip. Init binds the chip and frequency
 * model, and Update binds a receiver card. UpdateCapability runs a calculator on that card,
 * derives gray depth, GCLK clock, refresh rate and brightness efficiency, writes dependent
 * registers and flags the DCLK combo box. The Save and Update pairs move UI values into and out of
 * register bit fields. Most methods quietly return until _receiverCard and Registers are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ChipCommon.Interfaces;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.DMLayer.Object.ScanBoard;
using ChipCommon.Model;
using ChipCommon.Attributes;
using Chip_DP3378S_Pro.SupportFrequency2_1;
using Common.Log;
using Nova.DMLayer.Common;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.UI.Wpf.Controls;
using ChipCommon.Enums;




namespace Chip_DP3378S_Pro.SupportFrequency
{
    /// <summary>
    /// Chip_DP3378S_Capability  实现IChipCommon支持库，实现一些IChipCommon接口，主要用于UI界面上扩展属性降低Chip_DP3378S_Pro扩展性及尽量减少控件的编写,实现MVVM模式，通过ViewModel通过接口获取对应的数据
    /// </summary>
    [ChipChildAttribute("Chip_DP3378S_Pro.ExtendUI.UC_DP3378S_Extend")]
    public class Chip_DP3378S_Capability : Chip_DP_CapabilityBase
    {
        /// <summary>
        /// Set by Init and cleared by ClearReferences. RegisterUpdateCapability compares its
        /// ModeName with the chip selected on the card.
        /// </summary>
        private Chip_DP3378S Chip = null;

        /// <summary>
        /// 清除Chip做到临时性的，最后再引用回来
        /// </summary>
        public void ClearReferences()
        {
            // Both references stay null until Init runs again. Update restores FrequencyModel but
            // not Chip.
            Chip = null;
            FrequencyModel = null;
        }

        /// <summary>
        /// 初始化的时候清除原来的数据
        /// </summary>
        /// <param name="chipTemp"></param>
        /// <param name="regs"></param>
        /// <param name="frequencyModel"></param>
        /// <param name="isFirst"></param>
        public override void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel, bool isFirst = true)
        {
            // The cast throws InvalidCastException when chipTemp is not a Chip_DP3378S. Both
            // fields are assigned before base.Init runs.
            Chip = (Chip_DP3378S)chipTemp;
            FrequencyModel = frequencyModel;
            base.Init(chipTemp, regs, frequencyModel, isFirst);
        }

        /// <summary>
        /// 获取最新的添加频率的记录
        /// </summary>
        /// <returns></returns>
        public override AddFrequencyModel GetFrequencyModel()
        {
            // Finds this instance's position in the selected chip's CardParam list and returns the
            // FrequencyDefaults entry at the same position. IndexOf gives -1 when the instance is
            // absent. If the index is 2 and FrequencyDefaults holds two entries, the result is
            // null.
            Chip_DP3378S chip = (Chip_DP3378S)ChipCommon.ConstValue.NowSelectChipCommon;
            int index = chip.CardParam.IndexOf(this);

            if (index < 0 || index >= chip.FrequencyDefaults.Count)
            {
                return null;
            }

            return chip.FrequencyDefaults[index];
        }

        /// <summary>
        /// 更新整个Chip的数据
        /// </summary>
        /// <param name="receiver">接收卡模型</param>
        public void Update(ReceiverCard receiver, AddFrequencyModel model)
        {
            _receiverCard = receiver;
            FrequencyModel = model;
            // UpdateCapability runs with its default vsfreq of -1, so the frame rate comes from
            // FrequencyModel.FixedValue or falls back to 60.
            UpdateReceiverCardToUIParam();
            UpdateCapability();
        }

        /// <summary>
        /// 滑动后是否重新计算
        /// </summary>
        /// <param name="vsfreq"></param>
        public override void RegisterUpdateCapability(float vsfreq = -1f)
        {
            // Nothing is recomputed while the cabinet has no module layout.
            if (_receiverCard.ConstData.CabinetConstructionInfo == null ||
               _receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos == null)
            {
                return;
            }

            // Proceeds only when the caller's frame rate equals the model's fixed value.
            if (vsfreq != FrequencyModel.FixedValue)
            {
                return;
            }

            // The null-conditional gives null when ChipList is missing. Work continues only if the
            // card's selected chip has the same ModeName as this capability's chip.
            IChipCommon chip = _receiverCard.ChipList?[_receiverCard.SelectChipModelIndex] as IChipCommon;
            IChipCommon tempChip = this.Chip as IChipCommon;

            if (chip == null || tempChip == null || chip.ModeName != tempChip.ModeName)
            {
                return;
            }

            // Registers are synchronised before the capability is recomputed from them.
            SyncRegisterData();

            UpdateCapability();
        }

        /// <summary>
        /// 将扫描场数放置寄存器内
        /// </summary>
        public override void SetScanCountToRegister(List<Register> registers, ushort index = 0, byte startBit = 5, byte endBit = 0)
        {
            // Ignores the passed index and bit range and always writes register 0, bits 6 to 0,
            // one bit wider than the default 5 to 0.
            base.SetScanCountToRegister(registers, 0, 6, 0);
        }

        /// <summary>
        /// 更新能力
        /// </summary>
        public override void UpdateCapability(float vsfreq = -1f)
        {
            if (_receiverCard == null)
            {
                return;
            }
            // An explicit vsfreq wins. Otherwise a positive FixedValue is used, otherwise 60. For
            // example, with vsfreq -1 and FixedValue 120, the rate is 120.
            float _vsfreq = 60;
            if (vsfreq != -1)
            {
                _vsfreq = vsfreq;
            }
            //先更新FRAMECODE的时好新换算
            if (FrequencyModel != null)
            {
                if (FrequencyModel.FixedValue > 0 && vsfreq == -1)
                {
                    _vsfreq = FrequencyModel.FixedValue;
                }
            }

            Chip_DP3378S_Caculator chipCal = new Chip_DP3378S_Caculator();
            // The lines below read ConstData.CapabilityParam after the calculator has run on the
            // card.
            chipCal.UpdateCapability<ModuleChipType>(this._receiverCard, _vsfreq, false, this._chipSetting);
            try
            {
                this.GrayDepth = (int)this._receiverCard.ConstData.CapabilityParam.GrayDepth;

                // GclkClock is DclkClock times PLLM over PLLN. Convert.ToSingle turns a null value
                // into 0. For example, 25 × 4 / 2 = 50, and GclkUnitCycle is then 125 / 50 = 2.5,
                // truncated to 2.
                this.GclkClock = (decimal)(Convert.ToSingle(this.DclkClock?.Value) * this.PLLM / this.PLLN);
                // A zero GclkClock makes this decimal division throw. The exception is caught and
                // logged, and RefreshRate and BrightEfficiency keep their old values.
                this._receiverCard.ConstData.CapabilityParam.GclkUnitCycle = (uint)(125 / this.GclkClock);
                // Refresh count per frame times frame rate, for example 4 × 60 = 240.
                this.RefreshRate = (int)(this._receiverCard.ConstData.CapabilityParam.RefNumPerVs * _vsfreq);

                // Converts the efficiency fraction into a percentage.
                this.BrightEfficiency = (decimal)(this._receiverCard.ConstData.CapabilityParam.BrightEfficiency * 100);
            }
            catch (DivideByZeroException ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Chip_DP3378S_Capability.UpdateCapability",
                    Content = string.Format("Function = UpdateCapability, Exception={0}", ex.ToString()),
                    ErrLevel = ErrLevel.Exception
                });
            }

            // These register updates run even when the calculation above failed.
            SetGclkClockToPLLjust();
            SetReg13Bit7To6();
            SetNUmerHighGrayIndependentRefresh();
            SetGclkNumLinesMaxVal();
            CheckBrightEfficiency();

            NovaComboBox combox = Nova.SelnoTor.Plugins.ChipCommon.Helper.ExpandHelper.FindFrequencyControl("DclkClock") as NovaComboBox;

            if (combox != null && DclkClock != null && this.FrequencyModel != null)
            {
                Chip_DP3378S_Caculator chipCalTemp = new Chip_DP3378S_Caculator();
                double dclkMin = chipCalTemp.GetDclkFreMin(this._receiverCard, this.FrequencyModel.FixedValue);
                // Marks the combo box as an error when 125 divided by the selected key falls below
                // the calculator's minimum. A key of 5 gives 25. The minimum uses FixedValue, not
                // the frame rate chosen above.
                combox.IsError =  125f / DclkClock.Key < dclkMin;
                this.RaisePropertyChanged("DclkClock");
            }

            UpdateGrayDepthWith18Bit();
        }

        /// <summary>
        /// 保存灰度优化等级
        /// </summary>
        public override void SaveGrayOptGrade()
        {
            if (_receiverCard == null ||
              _chipSetting == null || Registers == null ||
              Registers.Count == 0)
            {
                return;
            }
            // The grade goes into a single bit, register 0x16 bit 2. Register 0x15 bit 3 mirrors
            // whether the grade is non-zero.
            SaveValueToReceiverAndRegisters(0x16, 2, 2, (byte)this.GrayOptGrade);
            SaveValueToReceiverAndRegisters(0x15, 3, 3, (byte)(this.GrayOptGrade > 0 ? 1 : 0));
            //Gray_Opt_Grade大于0时将GRAY_OPT_EN置1
            if (this.GrayOptGrade > 0)
            {
                // Register 0x17 bit 6 is only set here, never cleared, when the grade returns to
                // 0.
                SaveValueToReceiverAndRegisters(0x17, 6, 6, 1);
            }
            // The grade is also written into bits 1 to 0 of VS register 5.
            SaveValueToReceiverAndRegisterVs(5, 1, 0, (byte)this.GrayOptGrade);
        }

        /// <summary>
        /// 更新灰度优化等级
        /// </summary>
        public override void UpdateGrayOptGrade()
        {
            if (_receiverCard == null ||
              _chipSetting == null || Registers == null ||
              Registers.Count == 0)
            {
                return;
            }
            // Reads back the single bit written by SaveGrayOptGrade, so the grade is 0 or 1.
            this.GrayOptGrade = (int)UIntOperation.GetBitsValue(Registers[0x16].R, 2, 2);
            this.RaisePropertyChanged("GrayOptGrade");
        }

        /// <summary>
        /// Frame下低灰场数
        /// </summary>
        public override void SaveLowGrayHighRefRate()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
            {
                return;
            }
            // Stored minus one in the 3-bit field 0x1E bits 4 to 2, so counts 1 to 8 map to 0 to
            // 7. For example, 4 is stored as 3.
            SaveValueToReceiverAndRegisters(0x1E, 4, 2, (byte)(this.LowGrayHighRefRate - 1));
        }

        /// <summary>
        /// UpdateLowGrayHighRefRate
        /// </summary>
        public override void UpdateLowGrayHighRefRate()
        {
            if (LowGrayHighRefRate_ItemSourse == null || LowGrayHighRefRate_ItemSourse.Count <= 0)
            {
                // The item list is filled even when the registers are not loaded yet.
                InitLowGrayHighRefList();
            }

            //更新灰度优化寄存器
            if (Registers == null || Registers.Count <= 0)
            {
                return;
            }

            // Adds back the one subtracted by SaveLowGrayHighRefRate.
            this.LowGrayHighRefRate = (int)(UIntOperation.GetBitsValue(Registers[0x1E].R, 4, 2) + 1);
            this.RaisePropertyChanged("LowGrayHighRefRate");
        }

        /// <summary>
        /// Chooses the high-gray refresh count according to the mode held in
        /// HighGrayDataRegAndReceiver.
        /// </summary>
        public override void SetNUmerHighGrayIndependentRefresh()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
            {
                return;
            }

            // Modes 0 and 2 use the full refresh count per frame.
            if (this.HighGrayDataRegAndReceiver == 2 || this.HighGrayDataRegAndReceiver == 0)
            {
                this.SaveRefreshRate((int)this._receiverCard.ConstData.CapabilityParam.RefNumPerVs);
                this.NUmerHighGrayIndependentRefresh = (int)this._receiverCard.ConstData.CapabilityParam.RefNumPerVs;
            }
            else if (this.HighGrayDataRegAndReceiver == 3)
            {
                // Mode 3 keeps the count already entered by the user.
                this.SaveRefreshRate(this.NUmerHighGrayIndependentRefresh);
            }
            else
            {
                // Any other mode divides the refresh count by the low-gray count from 0x1E. For
                // example, a count of 8 with a field of 3 gives 8 / 4 = 2.
                this.SaveRefreshRate((int)(this._receiverCard.ConstData.CapabilityParam.RefNumPerVs / (UIntOperation.GetBitsValue(this.Registers[0x1E].R, 4, 2) + 1)));
                this.NUmerHighGrayIndependentRefresh = (int)(this._receiverCard.ConstData.CapabilityParam.RefNumPerVs / (UIntOperation.GetBitsValue(this.Registers[0x1E].R, 4, 2) + 1));
            }
        }
    }
}
