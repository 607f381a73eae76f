/*
 * Turns edits of chip settings in the view into register-write requests and view notifications.
 * Most setters skip unchanged values, store the new one, build UCPropertyNotifyModel entries
 * (register index, channel type, bit range, value), pass them to UCPropertyNotify, and then raise
 * a property change. Gamma smoothing uses three linked properties per channel: an enable flag, a
 * low level and a jump level. Their setters call one another: with sync on they mirror each other,
 * and while enabled they raise levels to at least K_STEP. Storing the field before making the
 * cross calls lets the equality guards stop the loop. The SetGammaSmoothing…/GetGammaSmoothing…
 * helpers pack a level into quotient and remainder bit fields against a step, and unpack it again.
 */
#region

using ChipCommon.Interfaces;
using ChipCommon.Model;
using LangStrResource;
using Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation;
using Nova.SampleFrameWork.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

#endregion

namespace Nova.SelnoTor.Plugins.ChipCommon.MVVM
{
    public partial class UC_DP3378S_ExtendViewModel : IUCPropertyNotify, IChipCurrentGain
    {



        #region  1.97等效比例系数

        /// <summary>
        /// The setter writes the value into bits 14 to 9 of common register 5, then derives all
        /// three GainserrR/G/B values from it before the view is told about the change.
        /// </summary>
        public int Ireferr
        {
            get => _ireferr;
            set
            {
                // The equality guard means that setting the same value sends no register write and
                // does not recompute the gains.
                if (value == _ireferr) return;
                _ireferr = value;
                var uCPropertyNotifyModels = new List<UCPropertyNotifyModel>
                {
                    new UCPropertyNotifyModel()
                    {
                        // The range from bit 14 down to bit 9 spans six bits, so only values 0–63
                        // fit the register field.
                        Index = 5,
                        RGBType = RGBType.CommonReg,
                        StartBitIndex = 14,
                        EndBitIndex = 9,
                        Value = value,
                    }
                };
                // With no subscriber the write request goes nowhere, but the field and the gain
                // recomputation below still change.
                UCPropertyNotify?.Invoke(uCPropertyNotifyModels);

                // The int is cast to byte, so a value above 255 wraps (260 becomes 4). Each
                // channel combines its own current-gain error with the same value.
                GainserrR = UpdateGainRG(RCurrentGainErr, (byte)value);
                GainserrG = UpdateGainRG(GCurrentGainErr, (byte)value);
                GainserrB = UpdateGainRG(BCurrentGainErr, (byte)value);

                RaisePropertyChanged(() => Ireferr);
            }
        }

        #endregion

        #region  IDAC挡位
        /// <summary>
        /// There is no equality guard, so assigning a list, even the same one, always raises a
        /// change.
        /// </summary>
        public ObservableCollection<KeyAndValue> ConstantCurrentOutputInflectionPointGrade_ItemSource
        {
            get => _constantCurrentOutputInflectionPointGradeItemSource;
            set
            {
                _constantCurrentOutputInflectionPointGradeItemSource = value;
                RaisePropertyChanged(() => ConstantCurrentOutputInflectionPointGrade_ItemSource);
            }
        }
        /// <summary>
        /// Knee电压 message
        /// </summary>
        public string SelectedRKneeVoltageInfo
        {
            get => _selectedRKneeVoltageInfo;
            set
            {
                _selectedRKneeVoltageInfo = value;
                RaisePropertyChanged(() => SelectedRKneeVoltageInfo);
            }
        }
        public string SelectedGKneeVoltageInfo
        {
            get => _selectedGKneeVoltageInfo;
            set
            {
                _selectedGKneeVoltageInfo = value;
                RaisePropertyChanged(() => SelectedGKneeVoltageInfo);
            }
        }
        public string SelectedBKneeVoltageInfo
        {
            get => _selectedBKneeVoltageInfo;
            set
            {
                _selectedBKneeVoltageInfo = value;
                RaisePropertyChanged(() => SelectedBKneeVoltageInfo);
            }
        }

        /// <summary>
        /// K_CORNER
        /// </summary>
        public int K_CORNER
        {
            get => _kCorner;
            set
            {
                // K_CORNER is only stored and announced here; this setter sends no register write.
                if (_kCorner == value) return;
                _kCorner = value;
                RaisePropertyChanged(() => K_CORNER);
            }
        }

        /// <summary>
        /// 恒流输出拐点挡位设置
        /// </summary>
        private static string GetCurOutputRange(int key)
        {
            // The default matches key 1, so any key outside 0–4 (for example 7 or -1) gives
            // "0.5mA~21mA" rather than an error.
            var curOutputRange = "0.5mA~21mA";
            switch (key)
            {
                case 0:
                    curOutputRange = "0.5mA~18mA";
                    break;
                case 1:
                    curOutputRange = "0.5mA~21mA";
                    break;
                case 2:
                    curOutputRange = "0.5mA~25mA";
                    break;
                case 3:
                    curOutputRange = "0.5mA~30mA";
                    break;
                case 4:
                    curOutputRange = "0.5mA~36mA";
                    break;
            }
            return curOutputRange;
        }

        public int RConstantCurrentOutputInflectionPointGrade
        {
            get
            {
                return _rConstantCurrentOutputInflectionPointGrade;
            }
            set
            {

                // There is no equality guard: setting the same grade again still writes the
                // register, refreshes the range text and calls SaveResistanceRed.
                _rConstantCurrentOutputInflectionPointGrade = value;
                // The G and B setters pass the same RegisterSetting arguments except the channel
                // type and the last number: 9, 40 and 71, each 31 apart.
                UCPropertyNotify?.Invoke(RegisterSetting(value, 9, RGBType.R, 7, 5, 9));
                RaisePropertyChanged(() => RConstantCurrentOutputInflectionPointGrade);
                // The display text follows the grade, e.g. grade 2 gives "0.5mA~25mA" and grade 4
                // gives "0.5mA~36mA".
                RCurOutputRange = GetCurOutputRange(value);
                // SaveResistanceRed runs after the write and the notifications, so it sees the new
                // field and range text.
                SaveResistanceRed();
            }
        }

        public int GConstantCurrentOutputInflectionPointGrade
        {
            get
            {
                return _gConstantCurrentOutputInflectionPointGrade;
            }
            set
            {
                _gConstantCurrentOutputInflectionPointGrade = value;
                // This is the green counterpart of the red setter, with last argument 40, and it
                // also has no equality guard.
                UCPropertyNotify?.Invoke(RegisterSetting(value, 9, RGBType.G, 7, 5, 40));
                RaisePropertyChanged(() => GConstantCurrentOutputInflectionPointGrade);
                GCurOutputRange = GetCurOutputRange(value);
                SaveResistanceGreen();
            }
        }
        public int BConstantCurrentOutputInflectionPointGrade
        {
            get
            {
                return _bConstantCurrentOutputInflectionPointGrade;
            }
            set
            {
                _bConstantCurrentOutputInflectionPointGrade = value;
                // This is the blue counterpart, with last argument 71; SaveResistanceBlue follows
                // the range update.
                UCPropertyNotify?.Invoke(RegisterSetting(value, 9, RGBType.B, 7, 5, 71));
                RaisePropertyChanged(() => BConstantCurrentOutputInflectionPointGrade);
                BCurOutputRange = GetCurOutputRange(value);
                SaveResistanceBlue();
            }
        }


        /// <summary>
        /// The grade setters fill this display text from GetCurOutputRange; setting it sends no
        /// register write.
        /// </summary>
        public string RCurOutputRange
        {
            get
            {
                return _rCurOutputRange;
            }
            set
            {
                _rCurOutputRange = value;
                RaisePropertyChanged(() => RCurOutputRange);
            }
        }

        public string GCurOutputRange
        {
            get
            {
                return _gCurOutputRange;
            }
            set
            {
                _gCurOutputRange = value;
                RaisePropertyChanged(() => GCurOutputRange);
            }
        }

        public string BCurOutputRange
        {
            get
            {
                return _bCurOutputRange;
            }
            set
            {
                _bCurOutputRange = value;
                RaisePropertyChanged(() => BCurOutputRange);
            }
        }

        #endregion

        #region  低灰分点优化

        public int RLowGreyPittingOptimization
        {
            get
            {
                return _rLowGreyPittingOptimization;
            }
            set
            {
                // An unchanged value returns early, so no register write is sent for a repeat.
                if (value == _rLowGreyPittingOptimization) return;
                _rLowGreyPittingOptimization = value;
                // The G and B setters differ only in channel type and in the last argument: 8, 39
                // and 70, each 31 apart.
                UCPropertyNotify?.Invoke(RegisterSetting(value, 8, RGBType.R, 2, 1, 8));
                RaisePropertyChanged(() => RLowGreyPittingOptimization);
            }
        }

        public int GLowGreyPittingOptimization
        {
            get
            {
                return _gLowGreyPittingOptimization;
            }
            set
            {
                if (value == _gLowGreyPittingOptimization) return;
                _gLowGreyPittingOptimization = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 8, RGBType.G, 2, 1, 39));
                RaisePropertyChanged(() => GLowGreyPittingOptimization);
            }
        }

        public int BLowGreyPittingOptimization
        {
            get
            {
                return _bLowGreyPittingOptimization;
            }
            set
            {
                if (value == _bLowGreyPittingOptimization) return;
                _bLowGreyPittingOptimization = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 8, RGBType.B, 2, 1, 70));
                RaisePropertyChanged(() => BLowGreyPittingOptimization);
            }
        }

        #endregion
        
        #region  Gamma平滑功能优化跳变处,RGB平滑度

        public bool GammaSmoothnessLowSync
        {
            get
            {
                return _gammaSmoothnessLowSync;
            }
            set
            {
                // The guard stops a repeat assignment from rewriting the register or copying
                // levels again.
                if (value == _gammaSmoothnessLowSync)
                    return;
                _gammaSmoothnessLowSync = value;
                List<UCPropertyNotifyModel> uCPropertyNotifyModels = new List<UCPropertyNotifyModel>
                {
                    new UCPropertyNotifyModel()
                    {
                        // Bit 0 of common register 16 holds this switch as 1 or 0.
                        Index = 16,
                        RGBType = RGBType.CommonReg,
                        StartBitIndex = 0,
                        EndBitIndex = 0,
                        Value = value?1:0,
                    }
                };
                UCPropertyNotify?.Invoke(uCPropertyNotifyModels);

                RaisePropertyChanged(() => GammaSmoothnessLowSync);

                // Turning sync on pushes each channel's low level into its jump level through the
                // property setters. An enabled channel clamps the level and writes it. A disabled
                // channel, when the value differs, writes zeros and stores 0. Turning sync off
                // copies nothing.
                if (value)
                {
                    RGammaSmoothingLevelToGrayLevelJumpingOptimization = RGammaSmoothingLevelLow;
                    GGammaSmoothingLevelToGrayLevelJumpingOptimization = GGammaSmoothingLevelLow;
                    BGammaSmoothingLevelToGrayLevelJumpingOptimization = BGammaSmoothingLevelLow;
                }
            }
        }

        /// <summary>
        /// Builds the write list for one channel's jump level. It holds an optional CommonReg entry
        /// with the raw level, followed by one byte packed by SetGammaSmoothingRegValue. The
        /// packing divisor is STEPR; the step parameter is only a register index. A level of 0
        /// writes 0 without packing.
        /// </summary>
        private List<UCPropertyNotifyModel> GammaSmoothSettingJump(byte value, RGBType rGBType, int step, byte index2,
            int indextemp = -1)
        {
            List<UCPropertyNotifyModel> uCPropertyNotifyModels = new List<UCPropertyNotifyModel>();
            // The default of -1 leaves out the common-register entry. The three channel setters
            // pass 0, 1 and 4, which put the raw level in bits 15 to 7 of that register.
            if(indextemp != -1)
            uCPropertyNotifyModels.Add(new UCPropertyNotifyModel()
            {
                Index = indextemp,
                RGBType = RGBType.CommonReg,
                StartBitIndex = 15,
                EndBitIndex = 7,
                Value = value
            });
            // With ColorTemperatureEnable the packed byte goes to index 5 of the channel's own
            // type; otherwise it goes to index `step` of RGBType.Reg (5, 36 or 67 from the
            // callers).
            if (ColorTemperatureEnable)
            {
                uCPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 5,
                    RGBType = rGBType,
                    StartBitIndex = 7,
                    EndBitIndex = 0,
                    Value = (value != 0) ? SetGammaSmoothingRegValue(value, index2, STEPR) : 0,
                });
            }
            else
            {
                uCPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = step,
                    RGBType = RGBType.Reg,
                    StartBitIndex = 7,
                    EndBitIndex = 0,
                    Value = (value != 0) ? SetGammaSmoothingRegValue(value, index2, STEPR) : 0,
                });
            }

            return uCPropertyNotifyModels;
        }

        //KLowHigh  Gamma平滑功能寄存器训练范围选项

        public byte RGammaSmoothingLevelToGrayLevelJumpingOptimization
        {
            get
            {
                return _rGammaSmoothingLevelToGrayLevelJumpingOptimization;
            }
            set
            {
                // Besides skipping repeats, this guard ends the cross-call with the Low setter:
                // that setter's sync branch calls back with the value already stored here and
                // returns at once.
                if (value == _rGammaSmoothingLevelToGrayLevelJumpingOptimization)
                    return;
                // The value is stored before the enable check so the guard above already sees it
                // during the nested setter calls below.
                _rGammaSmoothingLevelToGrayLevelJumpingOptimization = value;

                if (GammaSmoothEnableR)
                {
                    // An enabled channel never holds a level below K_STEP. For example, with a
                    // K_STEP of 4, a request of 2 is stored and sent as 4.
                    value = value < K_STEP ? (byte)K_STEP : value;
                    _rGammaSmoothingLevelToGrayLevelJumpingOptimization = value;
                    // With sync on, the low level follows this value; the Low setter's own
                    // register write goes out before the write made here.
                    if (GammaSmoothnessLowSync)
                    {
                        RGammaSmoothingLevelLow = value;
                    }

                    // index2 is read after the sync step, so bit 3 of the packed byte reflects the
                    // low level that was just mirrored.
                    List<UCPropertyNotifyModel> uCPropertyNotifyModels = GammaSmoothSettingJump(value, RGBType.R, 5, RGammaSmoothingLevelLow, 0);
                    UCPropertyNotify?.Invoke(uCPropertyNotifyModels);
                    RaisePropertyChanged(() => RGammaSmoothingLevelLow);
                }
                else
                {
                    // When the channel is disabled, both the jump and low smoothing registers are
                    // written as 0 and the stored level is forced to 0 whatever was requested.
                    UCPropertyNotify?.Invoke(
                        GammaSmoothSettingJump(0, RGBType.R, 5, RGammaSmoothingLevelLow, 0));
                    UCPropertyNotify?.Invoke(
                        GammaSmoothSetting(0, RGBType.R, 19));
                    _rGammaSmoothingLevelToGrayLevelJumpingOptimization = 0;
                }

                // This is raised after the field has settled, so the view reads the clamped or
                // zeroed value, not the requested one.
                RaisePropertyChanged(() => RGammaSmoothingLevelToGrayLevelJumpingOptimization);
            }
        }

        public byte GGammaSmoothingLevelToGrayLevelJumpingOptimization
        {
            get
            {
                return _gGammaSmoothingLevelToGrayLevelJumpingOptimization;
            }
            set
            {
                if (value == _gGammaSmoothingLevelToGrayLevelJumpingOptimization)
                    return;
                _gGammaSmoothingLevelToGrayLevelJumpingOptimization = value;

                // Same flow as red, but the jump entry uses common index 1 and register index 36,
                // and the change of GGammaSmoothingLevelLow is raised before the write is sent.
                if (GammaSmoothEnableG)
                {
                    value = value < K_STEP ? (byte)K_STEP : value;
                    _gGammaSmoothingLevelToGrayLevelJumpingOptimization = value;
                    if (GammaSmoothnessLowSync)
                    {
                        GGammaSmoothingLevelLow = value;
                    }

                    List<UCPropertyNotifyModel> uCPropertyNotifyModels =
                        GammaSmoothSettingJump(value, RGBType.G, 36, GGammaSmoothingLevelLow, 1);
                    RaisePropertyChanged(() => GGammaSmoothingLevelLow);
                    UCPropertyNotify?.Invoke(uCPropertyNotifyModels);
                }
                else
                {
                    UCPropertyNotify?.Invoke(
                        GammaSmoothSettingJump(0, RGBType.G, 36, GGammaSmoothingLevelLow, 1));
                    UCPropertyNotify?.Invoke(
                        GammaSmoothSetting(0, RGBType.G, 50));
                    // The requested value is replaced by 0, so a disabled green channel always
                    // shows a jump level of 0 after any different assignment.
                    _gGammaSmoothingLevelToGrayLevelJumpingOptimization = 0;
                }

                RaisePropertyChanged(() => GGammaSmoothingLevelToGrayLevelJumpingOptimization);
            }
        }

        public byte BGammaSmoothingLevelToGrayLevelJumpingOptimization
        {
            get
            {
                return _bGammaSmoothingLevelToGrayLevelJumpingOptimization;
            }
            set
            {
                if (value == _bGammaSmoothingLevelToGrayLevelJumpingOptimization)
                    return;
                _bGammaSmoothingLevelToGrayLevelJumpingOptimization = value;

                // Same flow as green with common index 4 and register index 67; the low-level
                // change is raised before the write.
                if (GammaSmoothEnableB)
                {
                    value = value < K_STEP ? (byte)K_STEP : value;
                    _bGammaSmoothingLevelToGrayLevelJumpingOptimization = value;
                    if (GammaSmoothnessLowSync)
                    {
                        BGammaSmoothingLevelLow = value;
                    }

                    List<UCPropertyNotifyModel> uCPropertyNotifyModels =
                        GammaSmoothSettingJump(value, RGBType.B, 67, BGammaSmoothingLevelLow, 4);
                    RaisePropertyChanged(() => BGammaSmoothingLevelLow);
                    UCPropertyNotify?.Invoke(uCPropertyNotifyModels);
                }
                else
                {
                    UCPropertyNotify?.Invoke(
                        GammaSmoothSettingJump(0, RGBType.B, 67, BGammaSmoothingLevelLow, 4));
                    UCPropertyNotify?.Invoke(
                        GammaSmoothSetting(0, RGBType.B, 81));
                    // As for the other channels, a disabled blue channel stores 0 whatever was
                    // requested.
                    _bGammaSmoothingLevelToGrayLevelJumpingOptimization = 0;
                }

                RaisePropertyChanged(() => BGammaSmoothingLevelToGrayLevelJumpingOptimization);
            }
        }

        /// <summary>
        /// Packs a level into one byte against step. Bit 7 is set when regSet is not a multiple of
        /// step. Bit 3 is set when regSet or regSet1 reaches step. Bits 4 and up hold the
        /// remainder, and the low bits hold the quotient. Example with step 4, regSet 10, regSet1
        /// 3: 0x80 | 0x08 | (2&lt;&lt;4) | 2 = 0xAA. The fields stay separate only while the
        /// remainder and quotient are below 8.
        /// </summary>
        private byte SetGammaSmoothingRegValue(byte regSet, byte regSet1, int step)
        {
            byte result = 0;
            var flag1 = regSet % step == 0;
            var flagTop = regSet >= step || regSet1 >= step;
            // A multiple of step (remainder 0) leaves bit 7 clear; any other value sets it.
            var isltstep = flag1 ? (byte)0 : (byte)1;
            result = (byte)(isltstep << 7);
            result |= (byte)((flagTop ? 1 : 0) << 3);
            result |= (byte)((regSet % step) << 4);
            // Below step the quotient is forced to 0, so a level of 3 with step 4 packs only its
            // remainder and flags.
            result |= (byte)(regSet < step ? 0 : (regSet / step));

            return result;
        }

        /// <summary>
        /// Reverses SetGammaSmoothingRegValue: it reads the quotient from bits 0–2, the remainder
        /// from bits 4–6 and the flag from bit 3. Decoding 0xAA with reg1 10 and step 4 gives
        /// remainder 2, quotient 2 and bit 3 set, so the result is 2 + (2-1)*4 + 1*4 = 10.
        /// </summary>
        private byte GetGammaSmoothing(byte reg, byte reg1, int step)
        {
            byte result;
            var flag = ByteOperation.GetBitsValue(reg, 2, 0);
            var newValue = ByteOperation.GetBitsValue(reg, 6, 4);
            var vtemp = ByteOperation.GetBitsValue(reg, 3, 3);
            // With both the quotient and bit 3 clear the level was below step, so the remainder
            // field is the whole value.
            if (vtemp == 0 && flag == 0)
            {
                result = newValue;
            }
            else
            {
                // If reg1 is below step, only the remainder field is returned, whatever the
                // quotient bits hold.
                if (reg1 / step == 0)
                {
                    result = newValue;
                }
                else
                {
                    // With bit 3 set this adds quotient*step. A level of 3 packed beside a reg1 of
                    // step or more gives quotient 0 and bit 3 set, so 3 + (-1)*4 + 4 = 3.
                    result = (byte)(newValue + (flag - 1) * step + vtemp * step);

                }
            }
            return result;
        }

        /// <summary>
        /// Builds the single write for a channel's low level, packed by
        /// SetGammaSmoothingRegValueLow against STEPR. With ColorTemperatureEnable it goes to index
        /// 19 of the channel type, otherwise to index `step` of RGBType.Reg (19, 50 or 81). A level
        /// of 0 always writes 0.
        /// </summary>
        private List<UCPropertyNotifyModel> GammaSmoothSetting(byte value, RGBType rGBType, int step)
        {
            List<UCPropertyNotifyModel> uCPropertyNotifyModels = new List<UCPropertyNotifyModel>();
            if (ColorTemperatureEnable)
            {
                uCPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = 19,
                    RGBType = rGBType,
                    StartBitIndex = 7,
                    EndBitIndex = 0,
                    Value = (value != 0) ? SetGammaSmoothingRegValueLow(value, STEPR) : 0,
                });
            }
            else
            {
                uCPropertyNotifyModels.Add(new UCPropertyNotifyModel()
                {
                    Index = step,
                    RGBType = RGBType.Reg,
                    StartBitIndex = 7,
                    EndBitIndex = 0,
                    Value = (value != 0) ? SetGammaSmoothingRegValueLow(value, STEPR) : 0,
                });
            }

            return uCPropertyNotifyModels;
        }

        public byte RGammaSmoothingLevelLow
        {
            get
            {
                return _rGammaSmoothingLevelLow;
            }
            set
            {
                if (value == _rGammaSmoothingLevelLow)
                    return;
                // The value is stored before the enable check so the jump setter's sync call back
                // into this setter returns at the guard above.
                _rGammaSmoothingLevelLow = value;
                if (GammaSmoothEnableR)
                {
                    // Clamping keeps an enabled low level at K_STEP or above, as the jump setter
                    // does.
                    value = value < K_STEP ? (byte)K_STEP : value;
                    _rGammaSmoothingLevelLow = value;
                    //RGamma平滑等级（Low-High)  KLowHigh
                    if (GammaSmoothnessLowSync && GammaSmoothEnableR)
                    {
                        // With sync on, the jump level takes the same clamped value and sends its
                        // own jump-register writes first.
                        RGammaSmoothingLevelToGrayLevelJumpingOptimization = value;
                    }

                    // This keeps an enabled jump level at K_STEP or above. For example, after a
                    // disable and re-enable left it at 0, changing the low level raises it to
                    // K_STEP, which writes the jump registers.
                    if (GammaSmoothEnableR && RGammaSmoothingLevelToGrayLevelJumpingOptimization < K_STEP)
                    {
                        RGammaSmoothingLevelToGrayLevelJumpingOptimization = (byte)K_STEP;
                    }

                    // The low-level write is built after the jump adjustments, so it reaches
                    // subscribers after any writes made by those nested setters.
                    List<UCPropertyNotifyModel> uCPropertyNotifyModels = GammaSmoothSetting(value, RGBType.R, 19);
                    RaisePropertyChanged(() => RGammaSmoothingLevelToGrayLevelJumpingOptimization);
                    UCPropertyNotify?.Invoke(uCPropertyNotifyModels);
                }
                else
                {
                    // When the channel is disabled, a zero is sent to the low register, but the
                    // stored low level keeps the requested number.
                    UCPropertyNotify?.Invoke(GammaSmoothSetting(0, RGBType.R, 19));
                    // Zeroing the jump level goes through its setter, which, with the channel
                    // disabled, also sends zeros to the jump registers.
                    RGammaSmoothingLevelToGrayLevelJumpingOptimization = 0;
                }

                RaisePropertyChanged(() => RGammaSmoothingLevelLow);
            }
        }

        public byte GGammaSmoothingLevelLow
        {
            get
            {
                return _gGammaSmoothingLevelLow;
            }
            set
            {
                if (value == _gGammaSmoothingLevelLow)
                    return;
                _gGammaSmoothingLevelLow = value;
                // Same flow as red with register index 50 for the low level.
                if (GammaSmoothEnableG)
                {
                    value = value < K_STEP ? (byte)K_STEP : value;
                    _gGammaSmoothingLevelLow = value;
                    //RGamma平滑等级（Low-High)  KLowHigh
                    if (GammaSmoothnessLowSync && GammaSmoothEnableG)
                    {
                        GGammaSmoothingLevelToGrayLevelJumpingOptimization = value;
                    }

                    if (GammaSmoothEnableG && GGammaSmoothingLevelToGrayLevelJumpingOptimization < K_STEP)
                    {
                        GGammaSmoothingLevelToGrayLevelJumpingOptimization = (byte)K_STEP;
                    }

                    List<UCPropertyNotifyModel> uCPropertyNotifyModels = GammaSmoothSetting(value, RGBType.G, 50);
                    RaisePropertyChanged(() => GGammaSmoothingLevelToGrayLevelJumpingOptimization);
                    UCPropertyNotify?.Invoke(uCPropertyNotifyModels);
                }
                else
                {
                    // When disabled, only the zero low-register write is sent; unlike red, the
                    // jump level is left as it is.
                    UCPropertyNotify?.Invoke(GammaSmoothSetting(0, RGBType.G, 50));
                }

                RaisePropertyChanged(() => GGammaSmoothingLevelLow);
            }
        }

        public byte BGammaSmoothingLevelLow
        {
            get
            {
                return _bGammaSmoothingLevelLow;
            }
            set
            {
                if (value == _bGammaSmoothingLevelLow)
                    return;
                _bGammaSmoothingLevelLow = value;
                if (GammaSmoothEnableB)
                {
                    value = value < K_STEP ? (byte)K_STEP : value;
                    _bGammaSmoothingLevelLow = value;
                    //RGamma平滑等级（Low-High)  KLowHigh
                    if (GammaSmoothnessLowSync && GammaSmoothEnableB)
                    {
                        BGammaSmoothingLevelToGrayLevelJumpingOptimization = value;
                    }

                    if (GammaSmoothEnableB && BGammaSmoothingLevelToGrayLevelJumpingOptimization < K_STEP)
                    {
                        BGammaSmoothingLevelToGrayLevelJumpingOptimization = (byte)K_STEP;
                    }

                    List<UCPropertyNotifyModel> uCPropertyNotifyModels = GammaSmoothSetting(value, RGBType.B, 81);
                    RaisePropertyChanged(() => BGammaSmoothingLevelToGrayLevelJumpingOptimization);
                    UCPropertyNotify?.Invoke(uCPropertyNotifyModels);
                }
                else
                {
                    // As for green, disabling sends a zero low-register write and leaves the jump
                    // level unchanged.
                    UCPropertyNotify?.Invoke(GammaSmoothSetting(0, RGBType.B, 81));
                }

                RaisePropertyChanged(() => BGammaSmoothingLevelLow);
            }
        }

        public bool GammaSmoothEnableR
        {
            get
            {
                return _gammaSmoothEnableR;
            }
            set
            {
                if (value == _gammaSmoothEnableR)
                    return;
                _gammaSmoothEnableR = value;
                var uCPropertyNotifyModels = new List<UCPropertyNotifyModel>
                {
                    new UCPropertyNotifyModel()
                    {
                        // Bit 6 of register 23 in each channel's own type holds that channel's
                        // smoothing switch.
                        Index = 23,
                        RGBType = RGBType.R,
                        StartBitIndex = 6,
                        EndBitIndex = 6,
                        Value = value?1:0,
                    }
                };
                // When disabling, both low and jump registers are zeroed first. The jump property
                // assignment then sees the flag already cleared, so it sends zeros again and
                // stores 0.
                if (!_gammaSmoothEnableR)
                {
                    UCPropertyNotify?.Invoke(GammaSmoothSetting(0, RGBType.R, 19));
                    UCPropertyNotify?.Invoke(
                        GammaSmoothSettingJump(0, RGBType.R, 5, RGammaSmoothingLevelLow, 0));
                    RGammaSmoothingLevelToGrayLevelJumpingOptimization = 0;
                    RaisePropertyChanged(() => RGammaSmoothingLevelToGrayLevelJumpingOptimization);
                }

                // The enable-bit write is sent last, after any zeroing writes. Enabling sends only
                // this bit, and no levels are re-sent until a level property changes.
                UCPropertyNotify?.Invoke(uCPropertyNotifyModels);
                RaisePropertyChanged(() => GammaSmoothEnableR);
            }
        }

        public bool GammaSmoothEnableG
        {
            get
            {
                return _gammaSmoothEnableG;
            }
            set
            {
                if (value == _gammaSmoothEnableG)
                    return;
                _gammaSmoothEnableG = value;
                var uCPropertyNotifyModels = new List<UCPropertyNotifyModel>
                {
                    new UCPropertyNotifyModel()
                    {
                        Index = 23,
                        RGBType = RGBType.G,
                        StartBitIndex = 6,
                        EndBitIndex = 6,
                        Value = value?1:0,
                    }
                };
                // Green disable path: zeros go to the low register at index 50 and the jump
                // registers at common index 1 and index 36 before the enable bit.
                if (!_gammaSmoothEnableG)
                {
                    UCPropertyNotify?.Invoke(GammaSmoothSetting(0, RGBType.G, 50));
                    UCPropertyNotify?.Invoke(
                        GammaSmoothSettingJump(0, RGBType.G, 36, GGammaSmoothingLevelLow, 1));
                    GGammaSmoothingLevelToGrayLevelJumpingOptimization = 0;
                    RaisePropertyChanged(() => GGammaSmoothingLevelToGrayLevelJumpingOptimization);
                }
                UCPropertyNotify?.Invoke(uCPropertyNotifyModels);
                RaisePropertyChanged(() => GammaSmoothEnableG);
            }
        }

        public bool GammaSmoothEnableB
        {
            get
            {
                return _gammaSmoothEnableB;
            }
            set
            {
                if (value == _gammaSmoothEnableB)
                    return;
                _gammaSmoothEnableB = value;
                var uCPropertyNotifyModels = new List<UCPropertyNotifyModel>
                {
                    new UCPropertyNotifyModel()
                    {
                        Index = 23,
                        RGBType = RGBType.B,
                        StartBitIndex = 6,
                        EndBitIndex = 6,
                        Value = value?1:0,
                    }
                };
                // Blue disable path: zeros go to the low register at index 81 and the jump
                // registers at common index 4 and index 67 before the enable bit.
                if (!_gammaSmoothEnableB)
                {
                    UCPropertyNotify?.Invoke(GammaSmoothSetting(0, RGBType.B, 81));
                    UCPropertyNotify?.Invoke(
                        GammaSmoothSettingJump(0, RGBType.B, 67, BGammaSmoothingLevelLow, 4));
                    BGammaSmoothingLevelToGrayLevelJumpingOptimization = 0;
                    RaisePropertyChanged(() => BGammaSmoothingLevelToGrayLevelJumpingOptimization);
                }
                UCPropertyNotify?.Invoke(uCPropertyNotifyModels);
                RaisePropertyChanged(() => GammaSmoothEnableB);
            }
        }


        /// <summary>
        /// Packs a low level against step, with a different layout from the jump byte. Bit 0 is set
        /// when the level reaches step, and bit 1 when it is not a multiple. Bits 5 and up hold the
        /// remainder, and bits 2 and up hold the quotient. With step 4: level 10 gives 0x01 | 0x02
        /// | 0x08 | 0x40 = 0x4B, level 3 gives 0x62, and level 8 gives 0x09.
        /// </summary>
        private byte SetGammaSmoothingRegValueLow(byte regSet1, int step)
        {
            byte result = 0;
            result |= (byte)((regSet1 % step == 0 ? 0 : 1) << 1);
            result |= (byte)((regSet1 < step ? 0 : 1));
            result |= (byte)((regSet1 % step) << 5);
            result |= (byte)(regSet1 >= step ? (regSet1 / step) << 2 : 0);
            return result;
        }

        /// <summary>
        /// Reverses SetGammaSmoothingRegValueLow using the quotient (bits 2–4), the remainder (bits
        /// 5–7) and bit 0; bit 1 is not read. With step 4, 0x4B decodes to 2 + 1*4 + 4 = 10, 0x09
        /// to 0 + 4 + 4 = 8, and 0x62 to plain 3.
        /// </summary>
        private byte GetGammaSmoothingLow(byte reglow, int step)
        {
            byte result;
            var flag = ByteOperation.GetBitsValue(reglow, 4, 2);
            var newValue = ByteOperation.GetBitsValue(reglow, 7, 5);
            var flag1 = ByteOperation.GetBitsValue(reglow, 0, 0);
            // With the quotient and bit 0 both clear the level was below step, so the remainder
            // alone is returned.
            if (flag1 == 0 && flag == 0)
            {
                result = newValue;
            }
            else
            {
                result = (byte)(newValue + (flag - 1) * step + step * flag1);
            }
            return result;
        }
        #endregion

        #region  消影等级

        /// <summary>
        /// 残影消除等级 1个寄存器
        /// </summary>
        public int RShadowEliminationLevel
        {
            get
            {
                return _rShadowEliminationLevel;
            }
            set
            {
                // An unchanged level returns early, so UpdateShadowEliminationRegister is not
                // called for a repeat.
                if (value == _rShadowEliminationLevel)
                    return;
                _rShadowEliminationLevel = value;
                // The last argument 9 is the same number the red grade setter passes; green and
                // blue use 40 and 71.
                UpdateShadowEliminationRegister(RGBType.R, value, 9);
                RaisePropertyChanged(() => RShadowEliminationLevel);
            }
        }
        #endregion

        #region  消影等级

        /// <summary>
        /// 残影消除等级 1个寄存器
        /// </summary>
        public int GShadowEliminationLevel
        {
            get
            {
                return _gShadowEliminationLevel;
            }
            set
            {
                if (value == _gShadowEliminationLevel)
                    return;
                _gShadowEliminationLevel = value;
                // The green level is written through the same helper with 40.
                UpdateShadowEliminationRegister(RGBType.G, value, 40);
                RaisePropertyChanged(() => GShadowEliminationLevel);
            }
        }
        #endregion

        #region  消影等级

        /// <summary>
        /// 残影消除等级 1个寄存器
        /// </summary>
        public int BShadowEliminationLevel
        {
            get
            {
                return _bShadowEliminationLevel;
            }
            set
            {
                if (value == _bShadowEliminationLevel)
                    return;
                _bShadowEliminationLevel = value;
                // The blue level is written through the same helper with 71.
                UpdateShadowEliminationRegister(RGBType.B, value, 71);
                RaisePropertyChanged(() => BShadowEliminationLevel);
            }
        }
        #endregion

        #region  开启残影消除

        /// <summary>
        /// 残影消除开关 1个寄存器
        /// </summary>
        public bool RShadowEliminationLevelEnable
        {
            get
            {
                return _rShadowEliminationLevelEnable;
            }
            set
            {
                // The guard keeps a repeated switch value from rewriting the enable register.
                if (value == _rShadowEliminationLevelEnable)
                    return;

                _rShadowEliminationLevelEnable = value;
                // The last argument 8 matches the red low-grey setter; green and blue use 39 and
                // 70.
                UpdateShadowEliminationEnableRegister(RGBType.R, value, 8);
                RaisePropertyChanged(() => RShadowEliminationLevelEnable);
            }
        }
        #endregion

        #region  开启残影消除

        /// <summary>
        /// 残影消除开关 1个寄存器
        /// </summary>
        public bool GShadowEliminationLevelEnable
        {
            get
            {
                return _gShadowEliminationLevelEnable;
            }
            set
            {
                if (value == _gShadowEliminationLevelEnable)
                    return;

                _gShadowEliminationLevelEnable = value;
                // The green switch is written through the same helper with 39.
                UpdateShadowEliminationEnableRegister(RGBType.G, value, 39);
                RaisePropertyChanged(() => GShadowEliminationLevelEnable);
            }
        }
        #endregion

        #region  开启残影消除

        /// <summary>
        /// 残影消除开关 1个寄存器
        /// </summary>
        public bool BShadowEliminationLevelEnable
        {
            get
            {
                return _bShadowEliminationLevelEnable;
            }
            set
            {
                if (value == _bShadowEliminationLevelEnable)
                    return;

                _bShadowEliminationLevelEnable = value;
                // The blue switch is written through the same helper with 70.
                UpdateShadowEliminationEnableRegister(RGBType.B, value, 70);
                RaisePropertyChanged(() => BShadowEliminationLevelEnable);
            }
        }
        #endregion
    }
}
