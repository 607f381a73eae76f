/*
 * Turns UI settings for the chip into register bit-field writes and keeps the bound view in step.
 * Almost every setter follows the same path: it bounds the new value, returns early if nothing
 * changed, stores the backing field, builds a list of UCPropertyNotifyModel entries, and hands
 * that list to UCPropertyNotify before raising PropertyChanged. Each entry names a register index,
 * a channel, an inclusive bit range given from high bit (StartBitIndex) to low bit (EndBitIndex),
 * and the field value. Some settings are split across two registers, and the R, G and B current
 * gains can drive one another through SynAdjustEnable. ResistorMode, the per-channel resistor
 * option indexes and the Vctrl values together decide the Vctrl slider bounds and the Iout text.
 */
using ChipCommon.Interfaces;
using ChipCommon.Model;
using System;
using System.Collections.Generic;  
using System.Linq;  
using System.Runtime.InteropServices;  
using GalaSoft.MvvmLight;

namespace Chip_ICND3065S_ND_Pro.ExtendProperties
{
    /// <summary>
    /// 控件VM初始化READONLY reg
    /// </summary>
    public partial class UC_ICND3065S_ND_ExtendViewModel: ViewModelBase,IUCPropertyNotify,IChipCurrentGain
    {
        /// <summary>
        /// A 5-bit setting split over two registers: bit 4 goes to Index 49 bit 7 and bits 3..0 go
        /// to the low nibble of Index 63, both for the B channel.
        /// </summary>
        public byte BLowGrayStepCompensationLevel8{

            get => _bLowGrayStepCompensationLevel8;
            set{

                // Values are capped at 31, the largest 5-bit value, before the change check. So
                // setting 40 while 31 is already stored becomes 31, matches, and sends nothing.
                if (value > 31)
                {
                    value = 31;
                }

                if (_bLowGrayStepCompensationLevel8 == value){
                    return;
                }

                _bLowGrayStepCompensationLevel8 = value;
                var ucPropertyNotifyModels = new System.Collections.Generic.List<UCPropertyNotifyModel>();
                // Carries only bit 4 of the value. For 22 (binary 10110) this entry holds 1.
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 49,
                    RGBType = RGBType.B,
                    StartBitIndex = 7,
                    EndBitIndex = 7,
                    Value = (byte)((value >> 4) & 0x1),
                });

                // Carries bits 3..0. For 22 this is 6, written to bits 3 down to 0 of Index 63.
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 63,
                    RGBType = RGBType.B,
                    StartBitIndex = 3,
                    EndBitIndex = 0,
                    Value = (byte)(value & 0xF),
                });

                // The whole list goes out in one call, ahead of the UI notification. If no handler
                // is attached, nothing is written, but the field and PropertyChanged still update.
                UCPropertyNotify?.Invoke(ucPropertyNotifyModels);
                 RaisePropertyChanged(() => BLowGrayStepCompensationLevel8);
            }

        }

        /// <summary>
        /// Same 5-bit split as the level-8 property, with different targets: bit 4 goes to Index 50
        /// bit 3 and bits 3..0 go to the high nibble (bits 7..4) of Index 63, on the R channel.
        /// </summary>
        public byte RLowGrayStepCompensationLevel9{

            get => _rLowGrayStepCompensationLevel9;
            set{

                if (value > 31)
                {
                    value = 31;
                }

                if (_rLowGrayStepCompensationLevel9 == value){
                    return;
                }

                _rLowGrayStepCompensationLevel9 = value;
                var ucPropertyNotifyModels = new System.Collections.Generic.List<UCPropertyNotifyModel>();
                // For 31 this entry holds 1 and the next holds 15. For 15 this entry holds 0 and
                // the next holds 15.
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 50,
                    RGBType = RGBType.R,
                    StartBitIndex = 3,
                    EndBitIndex = 3,
                    Value = (byte)((value >> 4) & 0x1),
                });

                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 63,
                    RGBType = RGBType.R,
                    StartBitIndex = 7,
                    EndBitIndex = 4,
                    Value = (byte)(value & 0xF),
                });

                UCPropertyNotify?.Invoke(ucPropertyNotifyModels);
                 RaisePropertyChanged(() => RLowGrayStepCompensationLevel9);
            }

        }

        /// <summary>
        /// Same layout as RLowGrayStepCompensationLevel9. Only the channel tag is G.
        /// </summary>
        public byte GLowGrayStepCompensationLevel9{

            get => _gLowGrayStepCompensationLevel9;
            set{

                if (value > 31)
                {
                    value = 31;
                }

                if (_gLowGrayStepCompensationLevel9 == value){
                    return;
                }

                _gLowGrayStepCompensationLevel9 = value;
                var ucPropertyNotifyModels = new System.Collections.Generic.List<UCPropertyNotifyModel>();
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 50,
                    RGBType = RGBType.G,
                    StartBitIndex = 3,
                    EndBitIndex = 3,
                    Value = (byte)((value >> 4) & 0x1),
                });

                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 63,
                    RGBType = RGBType.G,
                    StartBitIndex = 7,
                    EndBitIndex = 4,
                    Value = (byte)(value & 0xF),
                });

                UCPropertyNotify?.Invoke(ucPropertyNotifyModels);
                 RaisePropertyChanged(() => GLowGrayStepCompensationLevel9);
            }

        }

        /// <summary>
        /// Same layout on the B channel. Its nibble goes to bits 7..4 of Index 63, and
        /// BLowGrayStepCompensationLevel8 uses bits 3..0 of the same register, so the two B fields
        /// do not overlap.
        /// </summary>
        public byte BLowGrayStepCompensationLevel9{

            get => _bLowGrayStepCompensationLevel9;
            set{

                if (value > 31)
                {
                    value = 31;
                }

                if (_bLowGrayStepCompensationLevel9 == value){
                    return;
                }

                _bLowGrayStepCompensationLevel9 = value;
                var ucPropertyNotifyModels = new System.Collections.Generic.List<UCPropertyNotifyModel>();
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 50,
                    RGBType = RGBType.B,
                    StartBitIndex = 3,
                    EndBitIndex = 3,
                    Value = (byte)((value >> 4) & 0x1),
                });

                // High nibble of Index 63. For 22 this writes 6 into bits 7..4, and bits 3..0 keep
                // the level-8 value.
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 63,
                    RGBType = RGBType.B,
                    StartBitIndex = 7,
                    EndBitIndex = 4,
                    Value = (byte)(value & 0xF),
                });

                UCPropertyNotify?.Invoke(ucPropertyNotifyModels);
                 RaisePropertyChanged(() => BLowGrayStepCompensationLevel9);
            }

        }


        #region 公共属性

        #region  Installation Configuration
        /// <summary>
        /// Current Verification Mode复选框
        /// </summary>
        public bool CurrentVerificationMode
        {
            get => _currentVerificationMode;
            set
            {
                // Only a real change reaches the register. Setting the current value again sends
                // nothing.
                if (_currentVerificationMode == value)
                    return;
                _currentVerificationMode = value;
                var ucPropertyNotifyModels = new List<UCPropertyNotifyModel>();
                // The same flag goes to bit 7 of both Index 2 and Index 3, sent together in one
                // list for all channels.
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 2,
                    RGBType = RGBType.All,
                    StartBitIndex = 7,
                    EndBitIndex = 7,
                    Value = value ? 1 : 0
                });
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 3,
                    RGBType = RGBType.All,
                    StartBitIndex = 7,
                    EndBitIndex = 7,
                    Value = value ? 1 : 0
                });
                UCPropertyNotify?.Invoke(ucPropertyNotifyModels);
                RaisePropertyChanged(() => CurrentVerificationMode);
            }
        }

        /// <summary>
        /// R通道Current Correction下拉框选中值
        /// option0对应1，option1对应2，option2对应3
        /// </summary>
        public byte SelectedRCurrentCorrection
        {
            get => _selectedRCurrentCorrection;
            set
            {
                // The selection is held to 0..2 so that the written field never exceeds 3.
                if (value < 0)
                    value = 0;
                else if (value > 2)
                    value = 2;
                // The comparison uses the clamped value, so 5 while 2 is stored sends nothing.
                if (value == _selectedRCurrentCorrection)
                    return;
                _selectedRCurrentCorrection = value;
                // The target is the two-bit field at bits 5..4 of Index 82, which can hold 0..3.
                // Because of the +1, the field value 0 is never written from here.
                byte outputValue = (byte)(value + 1);
                var ucPropertyNotifyModels = new List<UCPropertyNotifyModel>();
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 82,
                    RGBType = RGBType.R,
                    StartBitIndex = 5,
                    EndBitIndex = 4,
                    Value = outputValue
                });
                UCPropertyNotify?.Invoke(ucPropertyNotifyModels);
                RaisePropertyChanged(() => SelectedRCurrentCorrection);
            }
        }

        /// <summary>
        /// G通道Current Correction下拉框选中值
        /// option0对应1，option1对应2，option2对应3
        /// </summary>
        public byte SelectedGCurrentCorrection
        {
            get => _selectedGCurrentCorrection;
            set
            {
                if (value < 0)
                    value = 0;
                else if (value > 2)
                    value = 2;
                if (value == _selectedGCurrentCorrection)
                    return;
                _selectedGCurrentCorrection = value;
                byte outputValue = (byte)(value + 1);
                var ucPropertyNotifyModels = new List<UCPropertyNotifyModel>();
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 82,
                    RGBType = RGBType.G,
                    StartBitIndex = 5,
                    EndBitIndex = 4,
                    Value = outputValue
                });
                UCPropertyNotify?.Invoke(ucPropertyNotifyModels);
                RaisePropertyChanged(() => SelectedGCurrentCorrection);
            }
        }

        /// <summary>
        /// B通道Current Correction下拉框选中值
        /// option0对应1，option1对应2，option2对应3
        /// </summary>
        public byte SelectedBCurrentCorrection
        {
            get => _selectedBCurrentCorrection;
            set
            {
                if (value < 0)
                    value = 0;
                else if (value > 2)
                    value = 2;
                if (value == _selectedBCurrentCorrection)
                    return;
                _selectedBCurrentCorrection = value;
                byte outputValue = (byte)(value + 1);
                var ucPropertyNotifyModels = new List<UCPropertyNotifyModel>();
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 82,
                    RGBType = RGBType.B,
                    StartBitIndex = 5,
                    EndBitIndex = 4,
                    Value = outputValue
                });
                UCPropertyNotify?.Invoke(ucPropertyNotifyModels);
                RaisePropertyChanged(() => SelectedBCurrentCorrection);
            }
        }
        #endregion

        #region 黑屏方式配置
        /// <summary>
        /// R通道黑屏模式选中值
        /// 所有选择模式共用C900_11[4]=1和C900_11[2]=1
        /// 再根据选择选项，分别对应：
        /// 选Active Pull-Down：C900_2A[6]=0且C900_3D[5]=1
        /// 选High-Z：C900_2A[6]=1
        /// </summary>
        public byte SelectedRBlackScreenEnergySaving
        {
            // Value 0 clears both selector bits, value 1 sets only Index 61 bit 5, and value 2
            // sets only Index 42 bit 6. All three choices also set the two shared bits in Index
            // 17.
            get => _selectedRBlackScreenEnergySaving;
            set
            {
                // Selections above 2 are treated as 2.
                if (value < 0)
                    value = 0;
                else if (value > 2)
                    value = 2;
                if (value == _selectedRBlackScreenEnergySaving)
                    return;
                _selectedRBlackScreenEnergySaving = value;
                var ucPropertyNotifyModels = new List<UCPropertyNotifyModel>();
                // The two shared bits are constant but are resent on every change, so all four
                // writes always arrive together.
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 17,
                    RGBType = RGBType.R,
                    StartBitIndex = 4,
                    EndBitIndex = 4,
                    Value = 1
                });
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 17,//C900_11[2]
                    RGBType = RGBType.R,
                    StartBitIndex = 2,
                    EndBitIndex = 2,
                    Value = 1
                });
                // Set only when value is 2. For value 1 this entry writes 0, which matches the
                // Active Pull-Down combination in the summary.
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 42,//C900_2A[6]
                    RGBType = RGBType.R,
                    StartBitIndex = 6,
                    EndBitIndex = 6,
                    Value = (byte)(value == 2 ? 1 : 0)
                });
                // Set only when value is 1. For value 2 this writes 0, and for value 0 both
                // selector bits end up 0.
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 61,//C900_3D[5]
                    RGBType = RGBType.R,
                    StartBitIndex = 5,
                    EndBitIndex = 5,
                    Value = (byte)(value == 1 ? 1 : 0)
                });
                UCPropertyNotify?.Invoke(ucPropertyNotifyModels);
                RaisePropertyChanged(() => SelectedRBlackScreenEnergySaving);
            }
        }

        /// <summary>
        /// G通道黑屏模式选中值
        /// 所有选择模式共用C900_11[4]=1和C900_11[2]=1
        /// 再根据选择选项，分别对应：
        /// 选Active Pull-Down：C900_2A[6]=0且C900_3D[5]=1
        /// 选High-Z：C900_2A[6]=1
        /// </summary>
        public byte SelectedGBlackScreenEnergySaving
        {
            // Same four writes as the R property, tagged for the G channel.
            get => _selectedGBlackScreenEnergySaving;
            set
            {
                if (value < 0)
                    value = 0;
                else if (value > 2)
                    value = 2;
                if (value == _selectedGBlackScreenEnergySaving)
                    return;
                _selectedGBlackScreenEnergySaving = value;
                var ucPropertyNotifyModels = new List<UCPropertyNotifyModel>();
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 17,
                    RGBType = RGBType.G,
                    StartBitIndex = 4,
                    EndBitIndex = 4,
                    Value = 1
                });
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 17,
                    RGBType = RGBType.G,
                    StartBitIndex = 2,
                    EndBitIndex = 2,
                    Value = 1
                });
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 42,
                    RGBType = RGBType.G,
                    StartBitIndex = 6,
                    EndBitIndex = 6,
                    Value = (byte)(value == 2 ? 1 : 0)
                });
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 61,
                    RGBType = RGBType.G,
                    StartBitIndex = 5,
                    EndBitIndex = 5,
                    Value = (byte)(value == 1 ? 1 : 0)
                });
                UCPropertyNotify?.Invoke(ucPropertyNotifyModels);
                RaisePropertyChanged(() => SelectedGBlackScreenEnergySaving);
            }
        }

        /// <summary>
        /// B通道黑屏模式选中值
        /// 所有选择模式共用C900_11[4]=1和C900_11[2]=1
        /// 再根据选择选项，分别对应：
        /// 选Active Pull-Down：C900_2A[6]=0且C900_3D[5]=1
        /// 选High-Z：C900_2A[6]=1
        /// </summary>
        public byte SelectedBBlackScreenEnergySaving
        {
            // Same four writes as the R property, tagged for the B channel.
            get => _selectedBBlackScreenEnergySaving;
            set
            {
                if (value < 0)
                    value = 0;
                else if (value > 2)
                    value = 2;
                if (value == _selectedBBlackScreenEnergySaving)
                    return;
                _selectedBBlackScreenEnergySaving = value;
                var ucPropertyNotifyModels = new List<UCPropertyNotifyModel>();
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 17,
                    RGBType = RGBType.B,
                    StartBitIndex = 4,
                    EndBitIndex = 4,
                    Value = 1
                });
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 17,
                    RGBType = RGBType.B,
                    StartBitIndex = 2,
                    EndBitIndex = 2,
                    Value = 1
                });
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 42,
                    RGBType = RGBType.B,
                    StartBitIndex = 6,
                    EndBitIndex = 6,
                    Value = (byte)(value == 2 ? 1 : 0)
                });
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 61,
                    RGBType = RGBType.B,
                    StartBitIndex = 5,
                    EndBitIndex = 5,
                    Value = (byte)(value == 1 ? 1 : 0)
                });
                UCPropertyNotify?.Invoke(ucPropertyNotifyModels);
                RaisePropertyChanged(() => SelectedBBlackScreenEnergySaving);
            }
        }
        #endregion

        #region 工作模式配置
        /// <summary>
        /// Repair Mode复选框，对应bitname C900_14[1]
        /// </summary>
        public bool FailureLEDEliminationEn
        {
            // A single-bit flag written to bit 1 of Index 20 for all channels.
            get => _failureLEDEliminationEn;
            set
            {
                if (_failureLEDEliminationEn == value)
                    return;
                _failureLEDEliminationEn = value;
                var ucPropertyNotifyModels = new List<UCPropertyNotifyModel>();
                ucPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 20,
                    RGBType = RGBType.All,
                    StartBitIndex = 1,
                    EndBitIndex = 1,
                    Value = value ? 1 : 0
                });
                UCPropertyNotify?.Invoke(ucPropertyNotifyModels);
                RaisePropertyChanged(() => FailureLEDEliminationEn);
            }
        }
        #endregion

        #region LED Data Current Gain
        /// <summary>
        /// 设置R通道Current Gain
        /// </summary>
        public ushort RCurrentGain
        {
            // There is no range check here. Any ushort is passed to CurrentGainToRegValue, and its
            // result fills all eight bits of Index 26 for R.
            get { return _rCurrentGain; }
            set
            {
                if (value == _rCurrentGain) return;
                _rCurrentGain = value;
                var notifyList = new List<UCPropertyNotifyModel>();
                notifyList.Add(new UCPropertyNotifyModel
                {
                    Index = 26,
                    RGBType = RGBType.R,
                    StartBitIndex = 7,
                    EndBitIndex = 0,
                    Value = CurrentGainToRegValue(value)
                });
                UCPropertyNotify?.Invoke(notifyList);
                RaisePropertyChanged(() => RCurrentGain);
                // With sync on, setting R to 100 stores R, then sets G to 100. G's setter stores G
                // and writes it, its call back to R returns at once because R already equals 100,
                // and it sets B. B then calls R and G, which both return early. The equality
                // checks stop the recursion, and each channel is written once.
                if (SynAdjustEnable)
                {
                    GCurrentGain = value;
                    BCurrentGain = value;
                }
            }
        }

        /// <summary>
        /// 设置G通道Current Gain
        /// </summary>
        public ushort GCurrentGain
        {
            get { return _gCurrentGain; }
            set
            {
                // Same as RCurrentGain but for G. The early return here is what ends the mutual
                // calls when sync is on.
                if (value == _gCurrentGain) return;
                _gCurrentGain = value;
                var notifyList = new List<UCPropertyNotifyModel>();
                notifyList.Add(new UCPropertyNotifyModel
                {
                    Index = 26,
                    RGBType = RGBType.G,
                    StartBitIndex = 7,
                    EndBitIndex = 0,
                    Value = CurrentGainToRegValue(value)
                });
                UCPropertyNotify?.Invoke(notifyList);
                RaisePropertyChanged(() => GCurrentGain);
                // The R and G setters call each other. A call returns at once when the value is
                // already equal, so the cycle stops after one pass.
                if (SynAdjustEnable)
                {
                    RCurrentGain = value;
                    BCurrentGain = value;
                }
            }
        }

        /// <summary>
        /// 设置B通道Current Gain
        /// </summary>
        public ushort BCurrentGain
        {
            get { return _bCurrentGain; }
            set
            {
                // Same as RCurrentGain but for B, with the same early-return role.
                if (value == _bCurrentGain) return;
                _bCurrentGain = value;
                var notifyList = new List<UCPropertyNotifyModel>();
                notifyList.Add(new UCPropertyNotifyModel
                {
                    Index = 26,
                    RGBType = RGBType.B,
                    StartBitIndex = 7,
                    EndBitIndex = 0,
                    Value = CurrentGainToRegValue(value)
                });
                UCPropertyNotify?.Invoke(notifyList);
                RaisePropertyChanged(() => BCurrentGain);
                // Each channel is written once per change, whichever channel started it.
                if (SynAdjustEnable)
                {
                    RCurrentGain = value;
                    GCurrentGain = value;
                }
            }
        }
        /// <summary>
        /// Turning sync on does not itself equalize the three gains. They only follow one another
        /// from the next gain change.
        /// </summary>
        public bool SynAdjustEnable
        {
            get { return synAdjustEnable; }
            set
            {
                if (value == synAdjustEnable) return;
                synAdjustEnable = value;
                var notifyList = new List<UCPropertyNotifyModel>();
                // The flag goes through the same notification path as the register writes, marked
                // with Index 0 and RGBType.None.
                notifyList.Add(new UCPropertyNotifyModel
                {
                    Index = 0,
                    RGBType = RGBType.None,
                    StartBitIndex = 0,
                    EndBitIndex = 0,
                    Value = value ? 1 : 0
                });
                UCPropertyNotify?.Invoke(notifyList);
                RaisePropertyChanged(() => SynAdjustEnable);
            }
        }
        #endregion

        #region Internal Resistor Settings

        /// <summary>
        /// 电阻模式：0=外置电阻，1=内置电阻
        /// 对应寄存器 C900_1F[3], C900_28[6]
        /// </summary>
        public int ResistorMode
        {
            // The value is not range-checked. Only 1 sets the two register bits, and any value
            // other than 0 or 1 makes both IsExternalResistorMode and IsInternalResistorMode read
            // false.
            get { return _resistorMode; }
            set
            {
                if (value == _resistorMode)
                    return;
                // The flag is raised for the whole update and cleared later from a pool thread, so
                // it stays true after this setter has returned.
                _isUpdatingResistorMode = true;
                try
                {
                    _resistorMode = value;
                    // Unlike the other setters, the UI notifications here go out before the
                    // register writes. The derived flags are refreshed because they are computed
                    // from _resistorMode.
                    RaisePropertyChanged(() => ResistorMode);
                    RaisePropertyChanged(() => IsExternalResistorMode);
                    RaisePropertyChanged(() => IsInternalResistorMode);
                    RaisePropertyChanged(() => IsInternalResistorEnabled);

                    // 更新寄存器
                    var notifyList = new List<UCPropertyNotifyModel>();
                    // Both bits follow the mode together: 1 for internal (value 1), 0 otherwise.
                    notifyList.Add(new UCPropertyNotifyModel
                    {
                        Index = 31,  // C900_1F[3]
                        RGBType = RGBType.All,
                        StartBitIndex = 3,
                        EndBitIndex = 3,
                        Value = value == 1 ? 1 : 0
                    });
                    notifyList.Add(new UCPropertyNotifyModel
                    {
                        Index = 40,  // C900_28[6]
                        RGBType = RGBType.All,
                        StartBitIndex = 6,
                        EndBitIndex = 6,
                        Value = value == 1 ? 1 : 0
                    });
                    UCPropertyNotify?.Invoke(notifyList);

                    // 内置模式下，延迟读取寄存器值并更新 UI
                    if (value == 1 && RegisterList != null && RegisterList.Count > 26
                        && InternalResistorModeOptions != null)
                    {
                        // 延迟一点，让 UCPropertyNotify 写入寄存器完成
                        System.Threading.ThreadPool.QueueUserWorkItem(_ =>
                        {
                            // The read-back runs on a pool thread so the UI thread is not blocked
                            // while it waits. It is only queued in internal mode, when
                            // RegisterList has at least 27 entries and the option list exists.
                            System.Threading.Thread.Sleep(150);
                            // Without a running WPF application or its dispatcher, the read-back
                            // is skipped silently.
                            if (System.Windows.Application.Current != null &&
                                System.Windows.Application.Current.Dispatcher != null)
                            {
                                // BeginInvoke puts the refresh back on the UI thread. Background
                                // priority lets pending UI work run first.
                                System.Windows.Application.Current.Dispatcher.BeginInvoke(
                                    new Action(() =>
                                    {
                                        UpdateInternalResistorOptionIndexFromRegister();
                                    }), System.Windows.Threading.DispatcherPriority.Background);
                            }
                        });
                    }
                }
                finally
                {
                    // The flag is cleared about 100 ms later even if the block above throws. This
                    // sleep and the 150 ms read-back are separate pool work items, so the order in
                    // which they finish is not enforced.
                    System.Threading.ThreadPool.QueueUserWorkItem(_ =>
                    {
                        System.Threading.Thread.Sleep(100);
                        _isUpdatingResistorMode = false;
                    });
                }
            }
        }

        /// <summary>
        /// 是否为外置电阻模式
        /// </summary>
        public bool IsExternalResistorMode => _resistorMode == 0;

        /// <summary>
        /// 是否为内置电阻模式
        /// </summary>
        public bool IsInternalResistorMode => _resistorMode == 1;

        /// <summary>
     /// 内置电阻启用状态（ToggleSwitch）
 /// </summary>
      public bool IsInternalResistorEnabled
  {
    // Reads true only for mode 1, so a ToggleSwitch bound here shows off for mode 0 or any other
    // value.
    get { return _resistorMode == 1; }
     set
  {
  // The comparison is with the current derived state. Setting false while the mode is some value
  // other than 1 is ignored and leaves the mode unchanged.
  bool currentState = (_resistorMode == 1);
  if (value == currentState) return;
  // Routing through ResistorMode means the register writes and read-back happen there rather than
  // being repeated here.
  ResistorMode = value ?  1 : 0;
  }
   }

  /// <summary>
     /// R通道内置电阻档位索引
 /// </summary>
        public int RInternalResistorOptionIndex
        {
    // Selects an entry of InternalResistorModeOptions for R. That entry supplies the Vctrl bounds
    // and the reference current used by RIoutValue.
    get { return _rInternalResistorOptionIndex; }
  set
  {
  // Out-of-range indexes are dropped silently, with no write and no notification. The check reads
  // InternalResistorModeOptions.Count, so that list must be set before this setter runs.
  if (value == _rInternalResistorOptionIndex || value < 0 || value >= InternalResistorModeOptions.Count)
            return;
 
            _rInternalResistorOptionIndex = value;
  // The registers for R are updated before the UI hears of the change. The bounds and Iout text
  // are refreshed afterwards because all three are derived from the option index.
  UpdateInternalResistorRegisters(RGBType.R);
      RaisePropertyChanged(() => RInternalResistorOptionIndex);
            RaisePropertyChanged(() => RVctrlMin);
    RaisePropertyChanged(() => RVctrlMax);
 RaisePropertyChanged(() => RIoutValue);
        }
        }

        /// <summary>
        /// G通道内置电阻档位索引
     /// </summary>
   public int GInternalResistorOptionIndex
   {
            // Same rules as the R index, applied to the G channel.
            get { return _gInternalResistorOptionIndex; }
     set
   {
 if (value == _gInternalResistorOptionIndex || value < 0 || value >= InternalResistorModeOptions.Count)
       return;

    _gInternalResistorOptionIndex = value;
     UpdateInternalResistorRegisters(RGBType.G);
   RaisePropertyChanged(() => GInternalResistorOptionIndex);
  RaisePropertyChanged(() => GVctrlMin);
 RaisePropertyChanged(() => GVctrlMax);
  RaisePropertyChanged(() => GIoutValue);
            }
   }

/// <summary>
        /// B通道内置电阻档位索引
/// </summary>
 public int BInternalResistorOptionIndex
  {
   // Same rules as the R index, applied to the B channel.
   get { return _bInternalResistorOptionIndex; }
          set
     {
 if (value == _bInternalResistorOptionIndex || value < 0 || value >= InternalResistorModeOptions.Count)
    return;

   _bInternalResistorOptionIndex = value;
        UpdateInternalResistorRegisters(RGBType.B);
   RaisePropertyChanged(() => BInternalResistorOptionIndex);
      RaisePropertyChanged(() => BVctrlMin);
 RaisePropertyChanged(() => BVctrlMax);
    RaisePropertyChanged(() => BIoutValue);
       }
   }

   /// <summary>
  /// R通道Vctrl值（8位）
  /// 写入C900_28[5:0] (Vctrl[5:0]) 和 C900_29[1:0] (Vctrl[7:6])
  /// </summary>
     public byte RVctrl
    {
   // An 8-bit value split across two registers. Its bounds come from the R option currently
   // selected.
   get { return _rVctrl; }
     set
        {
    // The change check runs before clamping, so a value that clamps back to the stored one still
    // resends both writes.
    if (value == _rVctrl) return;

     // Uses the stored option index directly, so that index must be valid in
     // InternalResistorModeOptions when this runs.
     var option = InternalResistorModeOptions[_rInternalResistorOptionIndex];
     if (value < option.VctrlMin)
        value = option.VctrlMin;
      if (value > option.VctrlMax)
 value = option.VctrlMax;

_rVctrl = value;
    
 var notifyList = new List<UCPropertyNotifyModel>();
 // Carries bits 7..6. For 200 (binary 11001000) this is 3, written to bits 1..0 of Index 41.
 notifyList.Add(new UCPropertyNotifyModel
  {
  Index = 41,  // C900_29
       RGBType = RGBType.R,
         StartBitIndex = 1,
  EndBitIndex = 0,
    Value = (byte)((value >> 6) & 0x03)  // [7:6] -> bit[1:0]
  });
 // Carries bits 5..0. For 200 this is 8. Bit 6 of Index 40 is outside this range and is written by
 // ResistorMode instead.
 notifyList.Add(new UCPropertyNotifyModel
        {
      Index = 40,  // C900_28
      RGBType = RGBType.R,
    StartBitIndex = 5,
    EndBitIndex = 0,
Value = (byte)(value & 0x3F)  // [5:0] -> bit[5:0]
        });
          UCPropertyNotify?.Invoke(notifyList);
  
    // Iout text depends on Vctrl, so it is refreshed along with the value.
    RaisePropertyChanged(() => RVctrl);
   RaisePropertyChanged(() => RIoutValue);
        }
        }

        /// <summary>
     /// G通道Vctrl值（8位）
   /// 写入C900_28[5:0] 和 C900_29[1:0]
     /// </summary>
  public byte GVctrl
   {
      get { return _gVctrl; }
  set
   {
  // Same as RVctrl on the G channel: change check first, then clamp to the selected G option.
  if (value == _gVctrl) return;

  var option = InternalResistorModeOptions[_gInternalResistorOptionIndex];
     if (value < option.VctrlMin)
    value = option.VctrlMin;
    if (value > option.VctrlMax)
      value = option.VctrlMax;

         _gVctrl = value;
          
   var notifyList = new List<UCPropertyNotifyModel>();
       notifyList.Add(new UCPropertyNotifyModel
   {
Index = 41,  // C900_29
           RGBType = RGBType.G,
       StartBitIndex = 1,
    EndBitIndex = 0,
   Value = (byte)((value >> 6) & 0x03)
       });
      notifyList.Add(new UCPropertyNotifyModel
     {
      Index = 40,  // C900_28
RGBType = RGBType.G,
        StartBitIndex = 5,
      EndBitIndex = 0,
Value = (byte)(value & 0x3F)
     });
   UCPropertyNotify?.Invoke(notifyList);
   
  RaisePropertyChanged(() => GVctrl);
    RaisePropertyChanged(() => GIoutValue);
        }
        }

        /// <summary>
        /// B通道Vctrl值（8位）
        /// 写入C900_28[5:0] 和 C900_29[1:0]
 /// </summary>
     public byte BVctrl
        {
     get { return _bVctrl; }
   set
      {
     // Same as RVctrl on the B channel: change check first, then clamp to the selected B option.
     if (value == _bVctrl) return;

      var option = InternalResistorModeOptions[_bInternalResistorOptionIndex];
      if (value < option.VctrlMin)
    value = option.VctrlMin;
    if (value > option.VctrlMax)
  value = option.VctrlMax;

  _bVctrl = value;
   
   var notifyList = new List<UCPropertyNotifyModel>();
    // For 255 this writes 3 here and 63 into bits 5..0 of Index 40.
    notifyList.Add(new UCPropertyNotifyModel
       {
     Index = 41,  // C900_29
     RGBType = RGBType.B,
        StartBitIndex = 1,
 EndBitIndex = 0,
   Value = (byte)((value >> 6) & 0x03)
 });
    notifyList.Add(new UCPropertyNotifyModel
        {
         Index = 40,  // C900_28
     RGBType = RGBType.B,
  StartBitIndex = 5,
          EndBitIndex = 0,
      Value = (byte)(value & 0x3F)
         });
    UCPropertyNotify?.Invoke(notifyList);
             
      RaisePropertyChanged(() => BVctrl);
      RaisePropertyChanged(() => BIoutValue);
 }
  }

        /// <summary>
        /// R通道Vctrl滑块最小值（计算自选项）
  /// </summary>
    public byte RVctrlMin
{
  // Falls back to 0 when the R index is out of range, so the slider can go down to the bottom of
  // the byte range.
  get
   {
  if (_rInternalResistorOptionIndex >= 0 && _rInternalResistorOptionIndex < InternalResistorModeOptions.Count)
     return InternalResistorModeOptions[_rInternalResistorOptionIndex].VctrlMin;
   return 0;
       }
  }

   /// <summary>
   /// Upper slider bound for R. It falls back to 255, the full byte range, when the index is out of
   /// range.
   /// </summary>
   public byte RVctrlMax
   {
  get
     {
 if (_rInternalResistorOptionIndex >= 0 && _rInternalResistorOptionIndex < InternalResistorModeOptions.Count)
    return InternalResistorModeOptions[_rInternalResistorOptionIndex].VctrlMax;
   return 255;
 }
  }

        /// <summary>
        /// G/B通道Vctrl滑块范围（类似R）
  /// </summary>
        public byte GVctrlMin
        {
            // Same lookup and fallback as RVctrlMin, using the G index.
            get
{
  if (_gInternalResistorOptionIndex >= 0 && _gInternalResistorOptionIndex < InternalResistorModeOptions.Count)
     return InternalResistorModeOptions[_gInternalResistorOptionIndex].VctrlMin;
   return 0;
   }
        }

 public byte GVctrlMax
   {
 // Same lookup and 255 fallback as RVctrlMax, using the G index.
 get
      {
 if (_gInternalResistorOptionIndex >= 0 && _gInternalResistorOptionIndex < InternalResistorModeOptions.Count)
    return InternalResistorModeOptions[_gInternalResistorOptionIndex].VctrlMax;
   return 255;
         }
}

        public byte BVctrlMin
   {
   // Same lookup and fallback as RVctrlMin, using the B index.
   get
      {
   if (_bInternalResistorOptionIndex >= 0 && _bInternalResistorOptionIndex < InternalResistorModeOptions.Count)
    return InternalResistorModeOptions[_bInternalResistorOptionIndex].VctrlMin;
      return 0;
  }
 }

        public byte BVctrlMax
        {
 // Same lookup and 255 fallback as RVctrlMax, using the B index.
 get
   {
 if (_bInternalResistorOptionIndex >= 0 && _bInternalResistorOptionIndex < InternalResistorModeOptions.Count)
   return InternalResistorModeOptions[_bInternalResistorOptionIndex].VctrlMax;
return 255;
}
 }

        /// <summary>
        /// R通道Iout串显示（mA）
/// Iout = Iref_uA * Vctrl / 1000 (mA)
    /// </summary>
public string RIoutValue
        {
      // Computed on every read from the selected option and the stored Vctrl. For IrefUa 50 and
      // Vctrl 200 this gives 50 × 200 / 1000 = 10, shown as "10.00 mA".
      get
{
     if (_rInternalResistorOptionIndex >= 0 && _rInternalResistorOptionIndex < InternalResistorModeOptions.Count)
 {
var option = InternalResistorModeOptions[_rInternalResistorOptionIndex];
    double iout = (option.IrefUa * _rVctrl) / 1000.0;  // 转换为mA
    // F2 always shows two decimals and uses the current culture, so the decimal separator may be a
    // comma.
    return $"{iout:F2} mA";
          }
// Shown when the R index does not point at an option.
return "0.00 mA";
  }
        }

        /// <summary>
    /// G/B通道Iout串显示
        /// </summary>
        public string GIoutValue
        {
    // Same formula and fallback as RIoutValue, using the G index and _gVctrl.
    get
   {
   if (_gInternalResistorOptionIndex >= 0 && _gInternalResistorOptionIndex < InternalResistorModeOptions.Count)
   {
  var option = InternalResistorModeOptions[_gInternalResistorOptionIndex];
  double iout = (option.IrefUa * _gVctrl) / 1000.0;
   return $"{iout:F2} mA";
    }
       return "0.00 mA";
 }
        }

        public string BIoutValue
        {
            // Same formula and fallback as RIoutValue, using the B index and _bVctrl.
            get
         {
  if (_bInternalResistorOptionIndex >= 0 && _bInternalResistorOptionIndex < InternalResistorModeOptions.Count)
      {
      var option = InternalResistorModeOptions[_bInternalResistorOptionIndex];
  double iout = (option.IrefUa * _bVctrl) / 1000.0;
  return $"{iout:F2} mA";
            }
  return "0.00 mA";
 }
 }

        #endregion

        #endregion
    }


}
