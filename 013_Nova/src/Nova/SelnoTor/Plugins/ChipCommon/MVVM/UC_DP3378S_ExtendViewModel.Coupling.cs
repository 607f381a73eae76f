/*
 * Turns edits to shadow elimination, coupling, external resistor, maximum current and K_IR
 * settings into register writes for the chip this view model drives. Most bound setters return
 * early on an unchanged value, store the new value in a backing field, and pass a list of
 * UCPropertyNotifyModel entries to the UCPropertyNotify delegate. Each entry names a register
 * index, a channel type and a bit range, and the list is either built here or comes from
 * RegisterSetting. The setter then raises PropertyChanged for the binding. When
 * ColorTemperatureEnable is true, the shadow elimination writes and the CoupledOptimization1 G and
 * B writes target a channel-typed register at one shared index; otherwise they target Common
 * registers at per-channel indices spaced 31 apart. The external resistor, K_IR and visibility
 * members set one another, so each backing field is stored before the chain of calls that reads
 * it.
 */
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using Nova.SelnoTor.Plugins.ChipCommon.MVVM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Nova.SelnoTor.Plugins.ChipCommon.MVVM
{
    public partial class UC_DP3378S_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {


        #region 消除

        // 公用逻辑，将相应消除点的寄存器写入
        private void UpdateShadowEliminationRegister(RGBType rgbType, int regSet1, int regTemp)
        {
            // Builds exactly one entry for the five-bit field at bits 4..0. The mask regSet1 &
            // 0x1F keeps only the low five bits, so 37 (binary 100101) is written as 5 and any
            // value above 31 wraps.
            List<UCPropertyNotifyModel> registerList = new List<UCPropertyNotifyModel>();
            // With ColorTemperatureEnable the entry targets index 9 of the given channel.
            // Otherwise rgbType is ignored and the caller's regTemp selects a Common register.
            if (ColorTemperatureEnable)
            {
                registerList.Add(new UCPropertyNotifyModel
                {
                    Index = 9,
                    RGBType = rgbType,
                    StartBitIndex = 4,
                    EndBitIndex = 0,
                    Value = regSet1 & 0x1F
                });
            }
            else
            {
                registerList.Add(new UCPropertyNotifyModel
                {
                    Index = regTemp,
                    RGBType = RGBType.Common,
                    StartBitIndex = 4,
                    EndBitIndex = 0,
                    Value = regSet1 & 0x1F
                });
            }
            // The null-conditional call means that if no handler is attached, the list is built
            // and then discarded, and nothing reaches the chip.
            UCPropertyNotify?.Invoke(registerList);
        }

        /// <summary>
        /// Same shape as UpdateShadowEliminationRegister but for a one-bit field: bit 4 of index 8
        /// for the channel, or bit 4 of Common register regTemp. true is written as 1 and false as
        /// 0.
        /// </summary>
        private void UpdateShadowEliminationEnableRegister(RGBType rgbType, bool enable, int regTemp)
        {
            List<UCPropertyNotifyModel> registerList = new List<UCPropertyNotifyModel>();
            if (ColorTemperatureEnable)
            {
                registerList.Add(new UCPropertyNotifyModel
                {
                    Index = 8,
                    RGBType = rgbType,
                    StartBitIndex = 4,
                    EndBitIndex = 4,
                    Value = enable ? 1 : 0
                });
            }
            else
            {
                registerList.Add(new UCPropertyNotifyModel
                {
                    Index = regTemp,
                    RGBType = RGBType.Common,
                    StartBitIndex = 4,
                    EndBitIndex = 4,
                    Value = enable ? 1 : 0
                });
            }
            UCPropertyNotify?.Invoke(registerList);
        }

        public int RShadowEliminationMoment
        {
            get { return _rShadowEliminationMoment; }
            set
            {
                // Assigning the current value again returns here, so it sends no register write
                // and raises no PropertyChanged; the same holds for the G and B setters.
                if (value == _rShadowEliminationMoment)
                    return;
                _rShadowEliminationMoment = value;
                // Each channel passes its own pair of Common indices: R 21/3, G 52/34, B 83/65,
                // each pair 31 above the previous one. The helper uses them only when
                // ColorTemperatureEnable is false.
                UpdateShadowEliminationMomentRegister(RGBType.R, value, 21, 3);
                RaisePropertyChanged("RShadowEliminationMoment");
            }
        }

        public int GShadowEliminationMoment
        {
            get { return _gShadowEliminationMoment; }
            set
            {
                if (value == _gShadowEliminationMoment)
                    return;
                _gShadowEliminationMoment = value;
                UpdateShadowEliminationMomentRegister(RGBType.G, value, 52, 34);
                RaisePropertyChanged("GShadowEliminationMoment");
            }
        }

        public int BShadowEliminationMoment
        {
            get { return _bShadowEliminationMoment; }
            set
            {
                if (value == _bShadowEliminationMoment)
                    return;
                _bShadowEliminationMoment = value;
                UpdateShadowEliminationMomentRegister(RGBType.B, value, 83, 65);
                RaisePropertyChanged("BShadowEliminationMoment");
            }
        }


        public int RShadowEliminationTime
        {
            get { return _rShadowEliminationTime; }
            set
            {
                if (value == _rShadowEliminationTime)
                    return;
                _rShadowEliminationTime = value;
                // Passes the same index pairs as the matching moment property. The helper writes
                // different bit ranges of those two registers, so moment and time for a channel do
                // not overwrite each other.
                UpdateShadowEliminationTimeRegister(RGBType.R, value, 21, 3);
                RaisePropertyChanged("RShadowEliminationTime");
            }
        }

        public int GShadowEliminationTime
        {
            get { return _gShadowEliminationTime; }
            set
            {
                if (value == _gShadowEliminationTime)
                    return;
                _gShadowEliminationTime = value;
                UpdateShadowEliminationTimeRegister(RGBType.G, value, 52, 34);
                RaisePropertyChanged("GShadowEliminationTime");
            }
        }

        public int BShadowEliminationTime
        {
            get { return _bShadowEliminationTime; }
            set
            {
                if (value == _bShadowEliminationTime)
                    return;
                _bShadowEliminationTime = value;
                UpdateShadowEliminationTimeRegister(RGBType.B, value, 83, 65);
                RaisePropertyChanged("BShadowEliminationTime");
            }
        }

        /// <summary>
        /// Splits regSet into a 2-bit high part and a 4-bit low part, so values 0..63 fit exactly.
        /// For example, 45 gives high 45/16 = 2 and low 45%16 = 13. For 70, the high part is 4
        /// &amp; 3 = 0 and the low part is 6, so 70 is written as 6.
        /// </summary>
        private void UpdateShadowEliminationMomentRegister(RGBType rgbType, int regSet, int tempHigh, int tempLow)
        {
            byte highTemp = (byte)((regSet / 16) & 0x03);
            byte lowTemp = (byte)((regSet % 16) & 0x0F);

            List<UCPropertyNotifyModel> registerList = new List<UCPropertyNotifyModel>();
            // Under ColorTemperatureEnable the indices 21 and 3 are fixed and tempHigh/tempLow are
            // ignored; the channel is carried by rgbType instead.
            if (ColorTemperatureEnable)
            {
                // The moment value occupies bits 7..6 of the high register and bits 7..4 of the
                // low register. The high part is listed first.
                registerList.Add(new UCPropertyNotifyModel
                {
                    Index = 21,
                    RGBType = rgbType,
                    StartBitIndex = 7,
                    EndBitIndex = 6,
                    Value = highTemp
                });
                registerList.Add(new UCPropertyNotifyModel
                {
                    Index = 3,
                    RGBType = rgbType,
                    StartBitIndex = 7,
                    EndBitIndex = 4,
                    Value = lowTemp
                });
            }
            else
            {
                registerList.Add(new UCPropertyNotifyModel
                {
                    Index = tempHigh,
                    RGBType = RGBType.Common,
                    StartBitIndex = 7,
                    EndBitIndex = 6,
                    Value = highTemp
                });
                registerList.Add(new UCPropertyNotifyModel
                {
                    Index = tempLow,
                    RGBType = RGBType.Common,
                    StartBitIndex = 7,
                    EndBitIndex = 4,
                    Value = lowTemp
                });
            }
            UCPropertyNotify?.Invoke(registerList);
        }

        /// <summary>
        /// Uses the same 2-bit/4-bit split as UpdateShadowEliminationMomentRegister, so 0..63 fits
        /// and larger values wrap the same way; only the bit ranges differ.
        /// </summary>
        private void UpdateShadowEliminationTimeRegister(RGBType rgbType, int regSet, int tempHigh, int tempLow)
        {
            byte highTemp = (byte)((regSet / 16) & 0x03);
            byte lowTemp = (byte)((regSet % 16) & 0x0F);

            List<UCPropertyNotifyModel> registerList = new List<UCPropertyNotifyModel>();
            if (ColorTemperatureEnable)
            {
                // The time value occupies bits 5..4 of index 21 and bits 3..0 of index 3. Together
                // with the moment fields it fills bits 7..4 of register 21 and all eight bits of
                // register 3.
                registerList.Add(new UCPropertyNotifyModel
                {
                    Index = 21,
                    RGBType = rgbType,
                    StartBitIndex = 5,
                    EndBitIndex = 4,
                    Value = highTemp
                });
                registerList.Add(new UCPropertyNotifyModel
                {
                    Index = 3,
                    RGBType = rgbType,
                    StartBitIndex = 3,
                    EndBitIndex = 0,
                    Value = lowTemp
                });
            }
            else
            {
                registerList.Add(new UCPropertyNotifyModel
                {
                    Index = tempHigh,
                    RGBType = RGBType.Common,
                    StartBitIndex = 5,
                    EndBitIndex = 4,
                    Value = highTemp
                });
                registerList.Add(new UCPropertyNotifyModel
                {
                    Index = tempLow,
                    RGBType = RGBType.Common,
                    StartBitIndex = 3,
                    EndBitIndex = 0,
                    Value = lowTemp
                });
            }
            UCPropertyNotify?.Invoke(registerList);
        }
        #endregion

        #region 耦合

        /// <summary>
        /// Starts as an empty collection, so bindings see an empty list rather than null until
        /// CouplingModes is replaced.
        /// </summary>
        ObservableCollection<KeyAndValue> _couplingModes = new ObservableCollection<KeyAndValue>();

        /// <summary>
        /// 获取或设置耦合模式选项
        /// </summary>
        public ObservableCollection<KeyAndValue> CouplingModes
        {
            get => _couplingModes;
            // Replaces the whole collection with no equality check and raises PropertyChanged even
            // when the same instance is assigned. Adding or removing items is reported by
            // ObservableCollection itself.
            set
            {
                _couplingModes = value;
                this.RaisePropertyChanged("CouplingModes");
            }
        }

        /// <summary>
        /// 获取或设置耦合增加模式选项
        /// </summary>
        public ObservableCollection<KeyValuePair<int, string>> CouplingEnhanceModes { get; set; }

        public bool CouplingOptimizationEnableR
        {
            get { return _couplingOptimizationEnableR; }
            set
            {
                if (value == _couplingOptimizationEnableR) return;
                _couplingOptimizationEnableR = value;
                // Converts the bool to 1 or 0 and hands it to RegisterSetting. The G and B setters
                // differ only in RGBType and the last argument (8, 39, 70). Those values are 31
                // apart, like the Common indices used by the shadow elimination helpers.
                UCPropertyNotify?.Invoke(RegisterSetting(value == true ? 1 : 0, 8, RGBType.R, 3, 3, 8));
                this.RaisePropertyChanged("CouplingOptimizationEnableR");
            }
        }

        public bool CouplingOptimizationEnableG
        {
            get { return _couplingOptimizationEnableG; }
            set
            {
                if (value == _couplingOptimizationEnableG) return;
                _couplingOptimizationEnableG = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value == true ? 1 : 0, 8, RGBType.G, 3, 3, 39));
                this.RaisePropertyChanged("CouplingOptimizationEnableG");
            }
        }

        public bool CouplingOptimizationEnableB
        {
            get { return _couplingOptimizationEnableB; }
            set
            {
                if (value == _couplingOptimizationEnableB) return;
                _couplingOptimizationEnableB = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value == true ? 1 : 0, 8, RGBType.B, 3, 3, 70));
                this.RaisePropertyChanged("CouplingOptimizationEnableB");
            }
        }

        public int CouplingEnhanceModeR
        {
            get { return _couplingEnhanceModeR; }
            set
            {
                if (value == _couplingEnhanceModeR) return;
                _couplingEnhanceModeR = value;
                // Passes 7 and 6 where the optimization enable passes 3 and 3. The two settings
                // therefore use different positions under the same register argument 8. The
                // per-channel last argument again runs 8, 39, 70.
                UCPropertyNotify?.Invoke(RegisterSetting(value, 8, RGBType.R, 7, 6, 8));
                this.RaisePropertyChanged("CouplingEnhanceModeR");
            }
        }

        public int CouplingEnhanceModeG
        {
            get { return _couplingEnhanceModeG; }
            set
            {
                if (value == _couplingEnhanceModeG) return;
                _couplingEnhanceModeG = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 8, RGBType.G, 7, 6, 39));
                this.RaisePropertyChanged("CouplingEnhanceModeG");
            }
        }

        public int CouplingEnhanceModeB
        {
            get { return _couplingEnhanceModeB; }
            set
            {
                if (value == _couplingEnhanceModeB) return;
                _couplingEnhanceModeB = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 8, RGBType.B, 7, 6, 70));
                this.RaisePropertyChanged("CouplingEnhanceModeB");
            }
        }

        public int CouplingModeR
        {
            get { return _couplingModeR; }
            set
            {
                // Unlike the neighbouring setters, the CouplingMode setters have no equality
                // check. Assigning the same value sends the register write and PropertyChanged
                // again.
                _couplingModeR = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 11, RGBType.R, 7, 6, 11));
                this.RaisePropertyChanged("CouplingModeR");
            }
        }

        public int CouplingModeG
        {
            get { return _couplingModeG; }
            set
            {
                _couplingModeG = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 11, RGBType.G, 7, 6, 42));
                this.RaisePropertyChanged("CouplingModeG");
            }
        }

        public int CouplingModeB
        {
            get { return _couplingModeB; }
            set
            {
                _couplingModeB = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 11, RGBType.B, 7, 6, 73));
                this.RaisePropertyChanged("CouplingModeB");
            }
        }

        public int CouplingOptimizationGradeR
        {
            get { return _couplingOptimizationGradeR; }
            set
            {
                if (value == _couplingOptimizationGradeR) return;
                _couplingOptimizationGradeR = value;
                // Grade uses register argument 11, like CouplingMode, with positions 4, 0.
                // CouplingMode uses 7, 6 and the grade enable uses 5, 5, so the three settings
                // share one register argument at separate positions. The per-channel values are
                // 11, 42 and 73.
                UCPropertyNotify?.Invoke(RegisterSetting(value, 11, RGBType.R, 4, 0, 11));
                this.RaisePropertyChanged("CouplingOptimizationGradeR");
            }
        }

        public int CouplingOptimizationGradeG
        {
            get { return _couplingOptimizationGradeG; }
            set
            {
                if (value == _couplingOptimizationGradeG) return;
                _couplingOptimizationGradeG = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 11, RGBType.G, 4, 0, 42));
                this.RaisePropertyChanged("CouplingOptimizationGradeG");
            }
        }

        public int CouplingOptimizationGradeB
        {
            get { return _couplingOptimizationGradeB; }
            set
            {
                if (value == _couplingOptimizationGradeB) return;
                _couplingOptimizationGradeB = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 11, RGBType.B, 4, 0, 73));
                this.RaisePropertyChanged("CouplingOptimizationGradeB");
            }
        }

        public bool CouplingOptimizationGradeEnableR
        {
            get { return _couplingOptimizationGradeEnableR; }
            set
            {
                if (value == _couplingOptimizationGradeEnableR) return;
                _couplingOptimizationGradeEnableR = value;
                // The grade enable goes through RegisterSetting as 1 or 0 at positions 5, 5,
                // between the grade's 4, 0 and the mode's 7, 6.
                UCPropertyNotify?.Invoke(RegisterSetting(value == true ? 1 : 0, 11, RGBType.R, 5, 5, 11));
                this.RaisePropertyChanged("CouplingOptimizationGradeEnableR");
            }
        }

        public bool CouplingOptimizationGradeEnableG
        {
            get { return _couplingOptimizationGradeEnableG; }
            set
            {
                if (value == _couplingOptimizationGradeEnableG) return;
                _couplingOptimizationGradeEnableG = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value == true ? 1 : 0, 11, RGBType.G, 5, 5, 42));
                this.RaisePropertyChanged("CouplingOptimizationGradeEnableG");
            }
        }

        public bool CouplingOptimizationGradeEnableB
        {
            get { return _couplingOptimizationGradeEnableB; }
            set
            {
                if (value == _couplingOptimizationGradeEnableB) return;
                _couplingOptimizationGradeEnableB = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value == true ? 1 : 0, 11, RGBType.B, 5, 5, 73));
                this.RaisePropertyChanged("CouplingOptimizationGradeEnableB");
            }
        }

        /// <summary>
        /// 耦合系数
        /// </summary>
        public int CouplingCoefficientR
        {
            get { return _couplingCoefficientR; }
            set
            {
                if (value == _couplingCoefficientR) return;
                _couplingCoefficientR = value;
                // The coupling coefficient uses register argument 4 with positions 7, 3. The
                // per-channel last argument is 4, 35, 66, again spaced 31 apart.
                UCPropertyNotify?.Invoke(RegisterSetting(value, 4, RGBType.R, 7, 3, 4));
                this.RaisePropertyChanged("CouplingCoefficientR");
            }
        }

        public int CouplingCoefficientG
        {
            get { return _couplingCoefficientG; }
            set
            {
                if (value == _couplingCoefficientG) return;
                _couplingCoefficientG = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 4, RGBType.G, 7, 3, 35));
                this.RaisePropertyChanged("CouplingCoefficientG");
            }
        }

        public int CouplingCoefficientB
        {
            get { return _couplingCoefficientB; }
            set
            {
                if (value == _couplingCoefficientB) return;
                _couplingCoefficientB = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 4, RGBType.B, 7, 3, 66));
                this.RaisePropertyChanged("CouplingCoefficientB");
            }
        }

        /// <summary>
        /// 耦合优化1
        /// </summary>
        public int CoupledOptimization1R
        {
            get { return _coupledOptimization1R; }
            set
            {
                if (value == _coupledOptimization1R) return;
                _coupledOptimization1R = value;
                // Only this R setter writes with argument 7 regardless of ColorTemperatureEnable;
                // the G and B setters below choose their arguments from that flag.
                UCPropertyNotify?.Invoke(RegisterSetting(value, 7, RGBType.R, 4, 0, 7));
                this.RaisePropertyChanged("CoupledOptimization1R");
            }
        }

        public int CoupledOptimization1G
        {
            get { return _coupledOptimization1G; }
            set
            {
                if (value == _coupledOptimization1G) return;
                _coupledOptimization1G = value;
                // With ColorTemperatureEnable, the G value goes to argument 7, the same one R
                // uses, tagged RGBType.G. Otherwise it goes to 38, which is 7 + 31, with the same
                // tag.
                if (ColorTemperatureEnable)
                {
                    UCPropertyNotify?.Invoke(RegisterSetting(value, 7, RGBType.G, 4, 0, 7));
                }
                else
                {
                    UCPropertyNotify?.Invoke(RegisterSetting(value, 38, RGBType.G, 4, 0, 38));
                }
                this.RaisePropertyChanged("CoupledOptimization1G");
            }
        }

        public int CoupledOptimization1B
        {
            get { return _coupledOptimization1B; }
            set
            {
                if (value == _coupledOptimization1B) return;
                _coupledOptimization1B = value;

                // Same choice as for G: argument 7 tagged RGBType.B under ColorTemperatureEnable,
                // otherwise 69, which is 7 + 2 × 31.
                if (ColorTemperatureEnable)
                {
                    UCPropertyNotify?.Invoke(RegisterSetting(value, 7, RGBType.B, 4, 0, 7));
                }
                else
                {
                    UCPropertyNotify?.Invoke(RegisterSetting(value, 69, RGBType.B, 4, 0, 69));
                }
                this.RaisePropertyChanged("CoupledOptimization1B");
            }
        }

        public bool CoupledOptimization1EnableR
        {
            get { return _coupledOptimization1EnableR; }
            set
            {
                if (value == _coupledOptimization1EnableR) return;
                _coupledOptimization1EnableR = value;
                // The CoupledOptimization1 enable is a separate setting under register argument 15
                // at positions 7, 7. Its per-channel last argument is 15, 46, 77, and it does not
                // depend on ColorTemperatureEnable.
                UCPropertyNotify?.Invoke(RegisterSetting(value ? 1 : 0, 15, RGBType.R, 7, 7, 15));
                this.RaisePropertyChanged("CoupledOptimization1EnableR");
            }
        }

        public bool CoupledOptimization1EnableG
        {
            get { return _coupledOptimization1EnableG; }
            set
            {
                if (value == _coupledOptimization1EnableG) return;
                _coupledOptimization1EnableG = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value ? 1 : 0, 15, RGBType.G, 7, 7, 46));
                this.RaisePropertyChanged("CoupledOptimization1EnableG");
            }
        }
        public bool CoupledOptimization1EnableB
        {
            get { return _coupledOptimization1EnableB; }
            set
            {
                if (value == _coupledOptimization1EnableB) return;
                _coupledOptimization1EnableB = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value ? 1 : 0, 15, RGBType.B, 7, 7, 77));
                this.RaisePropertyChanged("CoupledOptimization1EnableB");
            }
        }

        /// <summary>
        /// 耦合优化2
        /// </summary>
        public int CoupledOptimization2R
        {
            get { return _coupledOptimization2R; }
            set
            {
                if (value == _coupledOptimization2R) return;
                _coupledOptimization2R = value;
                // CoupledOptimization2 uses register argument 12 at positions 4, 0. Its enable
                // below uses the same register argument at positions 5, 5, with per-channel values
                // 12, 43, 74.
                UCPropertyNotify?.Invoke(RegisterSetting(value, 12, RGBType.R, 4, 0, 12));
                this.RaisePropertyChanged("CoupledOptimization2R");
            }
        }

        public int CoupledOptimization2G
        {
            get { return _coupledOptimization2G; }
            set
            {
                if (value == _coupledOptimization2G) return;
                _coupledOptimization2G = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 12, RGBType.G, 4, 0, 43));
                this.RaisePropertyChanged("CoupledOptimization2G");
            }
        }

        public int CoupledOptimization2B
        {
            get { return _coupledOptimization2B; }
            set
            {
                if (value == _coupledOptimization2B) return;
                _coupledOptimization2B = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 12, RGBType.B, 4, 0, 74));
                this.RaisePropertyChanged("CoupledOptimization2B");
            }
        }

        public bool CoupledOptimization2EnabledR
        {
            get { return _coupledOptimization2EnableR; }
            set
            {
                if (value == _coupledOptimization2EnableR) return;
                _coupledOptimization2EnableR = value;
                // Writes the enable as 1 or 0 at positions 5, 5, next to the CoupledOptimization2
                // value's 4, 0 under the same register argument.
                UCPropertyNotify?.Invoke(RegisterSetting(value ? 1 : 0, 12, RGBType.R, 5, 5, 12));
                this.RaisePropertyChanged("CoupledOptimization2EnabledR");
            }
        }

        public bool CoupledOptimization2EnabledG
        {
            get { return _coupledOptimization2EnableG; }
            set
            {
                if (value == _coupledOptimization2EnableG) return;
                _coupledOptimization2EnableG = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value ? 1 : 0, 12, RGBType.G, 5, 5, 43));
                this.RaisePropertyChanged("CoupledOptimization2EnabledG");
            }
        }

        public bool CoupledOptimization2EnabledB
        {
            get { return _coupledOptimization2EnableB; }
            set
            {
                if (value == _coupledOptimization2EnableB) return;
                _coupledOptimization2EnableB = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value ? 1 : 0, 12, RGBType.B, 5, 5, 74));
                this.RaisePropertyChanged("CoupledOptimization2EnabledB");
            }
        }

        #endregion

        #region 外阻相关
        public bool IsExternalResistorEnable
        {
            get { return _isExternalResistorEnable; }
            set
            {
                // This property sends no register write. A change only re-runs UpdateUIVisibility
                // and raises PropertyChanged.
                if (value == _isExternalResistorEnable) return;
                else
                {
                    _isExternalResistorEnable = value;
                    // While K_IR is nonzero, UpdateUIVisibility sets this property again from
                    // IsExternalResistor == 1 through a nested call. A value that disagrees with
                    // IsExternalResistor is therefore overwritten before the outer PropertyChanged
                    // is raised.
                    UpdateUIVisibility();
                    this.RaisePropertyChanged("IsExternalResistorEnable");
                }
            }
        }


        public int IsExternalResistor
        {
            get { return _isExternalResistor; }
            set
            {
                if (value == _isExternalResistor) return;
                else
                {
                    // The field must be stored first because the IsExternalResistorEnable
                    // assignment below reaches UpdateUIVisibility, which reads IsExternalResistor.
                    _isExternalResistor = value;

                    // 设置外阻使能或禁用的虚拟寄存器
                    List<UCPropertyNotifyModel> registerList = new List<UCPropertyNotifyModel>()
                    {
                        new UCPropertyNotifyModel() { Index = 7, RGBType = RGBType.Virtual, StartBitIndex = 15, EndBitIndex = 15, Value = value }
                    };
                    // The virtual entry and the three per-channel writes go out as four separate
                    // notifications, in this order, rather than as one combined list.
                    UCPropertyNotify?.Invoke(registerList);
                    // 实际的外阻使能寄存器
                    UCPropertyNotify?.Invoke(RegisterSetting(value, 7, RGBType.R, 7, 7, 7));
                    UCPropertyNotify?.Invoke(RegisterSetting(value, 7, RGBType.G, 7, 7, 38));
                    UCPropertyNotify?.Invoke(RegisterSetting(value, 7, RGBType.B, 7, 7, 69));

                    // Only 1 counts as enabled; 0 or any other key leaves the enable false. This
                    // runs after all register notifications have been sent.
                    IsExternalResistorEnable = value == 1;

                    this.RaisePropertyChanged("IsExternalResistor");
                }
            }
        }

        public ObservableCollection<KeyAndValue> IsExternalResistor_ItemSource
        {
            get { return _isExternalResistor_ItemSource; }
            // Replaces the option list and raises PropertyChanged with no equality check.
            set { _isExternalResistor_ItemSource = value; RaisePropertyChanged("IsExternalResistor_ItemSource"); }
        }
        public KeyAndValue IsExternalResistorItem
        {
            get { return _isExternalResistorItem; }
            set
            {
                // A null selection is ignored, leaving the previous item and register state
                // unchanged.
                if (value == null) return;
                // Matches by Key and stores the instance from IsExternalResistor_ItemSource rather
                // than the incoming object. If nothing matches, the field becomes null while
                // IsExternalResistor still takes value.Key. The item source must be non-null here,
                // because FirstOrDefault throws ArgumentNullException on a null source.
                _isExternalResistorItem = IsExternalResistor_ItemSource.FirstOrDefault(x => value.Key == x.Key);
                IsExternalResistor = value.Key;
                RaisePropertyChanged("IsExternalResistorItem");
            }
        }

        /// <summary>
        /// 获取或设置当前最大电流模式选项
        /// </summary>
        public ObservableCollection<KeyAndValue> MaxOutputCurrentModes
        {
            get => _maxOutputCurrentModes;
            set
            {
                _maxOutputCurrentModes = value;
                this.RaisePropertyChanged("MaxOutputCurrentModes");
            }
        }

        public int MaxOutputCurrentR
        {
            get { return _maxOutputCurrentR; }
            set
            {
                if (value == _maxOutputCurrentR) return;
                _maxOutputCurrentR = value;
                // Writes bits 9..7 of virtual register 2, a three-bit field that holds 0..7. The
                // setter passes the value on without masking it.
                List<UCPropertyNotifyModel> registerList = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 2, RGBType = RGBType.Virtual, StartBitIndex = 9, EndBitIndex = 7, Value = value }
                };
                UCPropertyNotify?.Invoke(registerList);
                this.RaisePropertyChanged("MaxOutputCurrentR");
            }
        }

        public int NoInterCurrentLimiting
        {
            get { return _noInterCurrentLimiting; }
            set
            {
                if (value == _noInterCurrentLimiting) return;
                _noInterCurrentLimiting = value;

                // Writes a single bit, bit 0 of Common register 0x1E, with no channel type
                // involved.
                List<UCPropertyNotifyModel> registerList = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x1E, RGBType = RGBType.Common, StartBitIndex = 0, EndBitIndex = 0, Value = value }
                };
                UCPropertyNotify?.Invoke(registerList);

                this.RaisePropertyChanged("NoInterCurrentLimiting");
            }
        }

        public float RResistance
        {
            get { return _rResistance; }
            set
            {
                // 直接使用==比较会有精度问题
                if (WriteRegisterHelper.Equals((double)_rResistance, (double)value, 1e-10))
                    return;
                // The order is: store the value, send it to the channel's pair of virtual
                // registers (0x11/0x12 for R, 0x13/0x14 for G, 0x15/0x16 for B), notify the
                // binding, then call SaveResistanceRed. The G and B setters follow the same order.
                _rResistance = value;
                UpdateResistanceVirtualRegisters(RGBType.Virtual, 0x11, 0x12, value);
                RaisePropertyChanged("RResistance");
                SaveResistanceRed();
            }
        }

        public float GResistance
        {
            get { return _gResistance; }
            set
            {
                // 直接使用==比较会有精度问题
                if (WriteRegisterHelper.Equals((double)_gResistance, (double)value, 1e-10))
                    return;
                _gResistance = value;
                UpdateResistanceVirtualRegisters(RGBType.Virtual, 0x13, 0x14, value);
                RaisePropertyChanged("GResistance");
                SaveResistanceGreen();
            }
        }

        public float BResistance
        {
            get { return _bResistance; }
            set
            {
                // 直接使用==比较会有精度问题
                if (WriteRegisterHelper.Equals((double)_bResistance, (double)value, 1e-10))
                    return;
                _bResistance = value;
                UpdateResistanceVirtualRegisters(RGBType.Virtual, 0x15, 0x16, value);
                RaisePropertyChanged("BResistance");
                SaveResistanceBlue();
            }
        }

        public string RCurOutput
        {
            get { return _rCurOutput; }
            set
            {
                // Display text only: there is no equality check and no register write, so
                // assigning the same string still raises PropertyChanged. The G and B versions
                // behave the same way.
                _rCurOutput = value;
                RaisePropertyChanged("RCurOutput");
            }
        }

        public string GCurOutput
        {
            get { return _gCurOutput; }
            set
            {
                _gCurOutput = value;
                RaisePropertyChanged("GCurOutput");
            }
        }

        public string BCurOutput
        {
            get { return _bCurOutput; }
            set
            {
                _bCurOutput = value;
                RaisePropertyChanged("BCurOutput");
            }
        }
        #endregion

        #region K_IR

        /// <summary>
        /// 获取或设置是否支持外阻电流保护
        /// </summary>
        public bool IsExternalResistorSupported
        {
            get { return _isExternalResistorSupported; }
            set
            {
                // A change re-runs UpdateUIVisibility, which assigns this property again. That
                // nested assignment returns at this check whenever it agrees with the value just
                // stored.
                if (_isExternalResistorSupported == value)
                    return;
                _isExternalResistorSupported = value;
                UpdateUIVisibility();
                this.RaisePropertyChanged("IsExternalResistorSupported");
            }
        }

        public int K_IR
        {
            get { return _k_ir; }
            set
            {
                if (_k_ir == value) return;
                else
                {
                    // The field is stored before IsExternalResistorSupported is set because that
                    // setter calls UpdateUIVisibility, which reads K_IR. For example, with K_IR =
                    // 1 and support previously false: support becomes true, the nested assignment
                    // of true returns early, and IsExternalResistorEnable takes IsExternalResistor
                    // == 1.
                    _k_ir = value;
                    IsExternalResistorSupported = value == 1;
                    this.RaisePropertyChanged("K_IR");
                }
            }
        }

        /// <summary>
        /// Derives the external resistor state from K_IR. Zero clears IsExternalResistorSupported
        /// and leaves IsExternalResistorEnable untouched. Any nonzero value sets support and makes
        /// the enable follow IsExternalResistor == 1.
        /// </summary>
        private void UpdateUIVisibility()
        {
            if (K_IR == 0)
            {
                IsExternalResistorSupported = false;
            }
            else
            {
                IsExternalResistorSupported = true;
                IsExternalResistorEnable = IsExternalResistor == 1;
            }
            // These raises are unconditional, so bindings refresh both names even when the nested
            // setters returned early on equal values and raised nothing themselves.
            this.RaisePropertyChanged("IsExternalResistorSupported");
            this.RaisePropertyChanged("IsExternalResistorEnable");
        }
        #endregion
    }
}
