/*
 * Exposes the view model's per-channel error-gain and internal-resistor settings as register bit
 * fields, and converts between gain levels and register codes. Setters and commands build
 * UCPropertyNotifyModel lists and pass them to UCPropertyNotify, so each change goes out as a
 * register index, channel and bit range; some setters also patch _reciverCard.ConstData directly.
 * The restore-default path asks the user first, copies a freshly loaded receiver card's register
 * groups over RegisterList while keeping selected timing fields, then refreshes the UI register by
 * register. The failure-LED command writes register groups and fixed frames straight to the scan
 * board through SendScanBoardParameters.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Log;
using Chip_ICND3065S_ND_Pro.SupportFrequency;
using Controls.MessageBox;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using LangStrResource;
using Newtonsoft.Json;
using Nova.Base.SplashToWPF;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ChipCommonData;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.XxController;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SelnoTor.Plugins.ChipsLoader;
using ProtocalLibComomon;
using ScanBoardAccessor;
using ThirdGenProtocolLib;
using Math = System.Math;

namespace Chip_ICND3065S_ND_Pro.ExtendProperties
{
    public partial class UC_ICND3065S_ND_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
        #region Properties
        /// <summary>
        /// One selectable internal-resistor mode. IgainValue is the byte matched against and
        /// written to the low 8 bits of register 26, and VctrlMin and VctrlMax bound the channel's
        /// Vctrl once the mode is chosen.
        /// </summary>
        public class InternalResistorModeOption
        {
            public string DisplayText { get; set; }
            public string IoutRange { get; set; }
            public byte IgainValue { get; set; }
            public ushort IrefUa { get; set; }
            public byte VctrlMin { get; set; }
            public byte VctrlMax { get; set; }

            /// <summary>
            /// Never returns null, so a list showing the option gets an empty string when
            /// DisplayText is unset.
            /// </summary>
            public override string ToString()
            {
                return DisplayText ?? string.Empty;
            }
        }

        /// <summary>
        /// Red error gain, stored in bits 7..0 of the V channel of register 2; green and blue use
        /// registers 3 and 4 the same way. The setter notifies, raises the change, then writes the
        /// same byte into group 2 of the receiver card's constant data.
        /// </summary>
        public byte RCurrentGainErr
        {
            get => _rCurrentGainErr;
            set
            {
                // The equality guard also keeps the synchronized R/G/B assignments below from
                // recursing without end.
                if(value == _rCurrentGainErr) return;
                _rCurrentGainErr = value;
                List<UCPropertyNotifyModel> propertyNotifyModels = new List<UCPropertyNotifyModel>
                {
                    new UCPropertyNotifyModel
                    {
                        Index = 2,
                        RGBType = RGBType.V,
                        StartBitIndex = 7,
                        EndBitIndex = 0,
                        Value = value
                    }
                };
                UCPropertyNotify?.Invoke(propertyNotifyModels);
                RaisePropertyChanged(nameof(RCurrentGainErr));
                // Updates the cached receiver card data as well as the notified register, so later
                // reads of ChipRegisterGroups see the new value.
                _reciverCard.ConstData.ChipRegisterGroups[2].VRed = _reciverCard.ConstData.ChipRegisterGroups[2].VRed.SetBitsValue(7, 0, value);
                // With synchronized adjustment on, a red change is copied to green and blue, and
                // each of those in turn tries to copy back, stopping at their guards.
                if(SynAdjustEnableErr)
                {
                    GCurrentGainErr = value;
                    BCurrentGainErr = value;
                }
            }
        }

        public byte GCurrentGainErr
        {
            get => _gCurrentGainErr;
            set
            {
                if(value == _gCurrentGainErr) return;
                _gCurrentGainErr = value;
                List<UCPropertyNotifyModel> propertyNotifyModels = new List<UCPropertyNotifyModel>
                {
                    new UCPropertyNotifyModel
                    {
                        Index = 3,
                        RGBType = RGBType.V,
                        StartBitIndex = 7,
                        EndBitIndex = 0,
                        Value = value
                    }
                };
                UCPropertyNotify?.Invoke(propertyNotifyModels);
                RaisePropertyChanged(nameof(GCurrentGainErr));
                _reciverCard.ConstData.ChipRegisterGroups[3].VRed = _reciverCard.ConstData.ChipRegisterGroups[3].VRed.SetBitsValue(7, 0, value);
                // The linked setters return at their equality check once the value matches, so the
                // assignments do not loop.
                if(SynAdjustEnableErr)
                {
                    RCurrentGainErr = value;
                    BCurrentGainErr = value;
                }
            }
        }

        public byte BCurrentGainErr
        {
            get => _bCurrentGainErr;
            set
            {
                if(value == _bCurrentGainErr) return;
                _bCurrentGainErr = value;
                List<UCPropertyNotifyModel> propertyNotifyModels = new List<UCPropertyNotifyModel>
                {
                    new UCPropertyNotifyModel
                    {
                        Index = 4,
                        RGBType = RGBType.V,
                        StartBitIndex = 7,
                        EndBitIndex = 0,
                        Value = value
                    }
                };
                UCPropertyNotify?.Invoke(propertyNotifyModels);
                RaisePropertyChanged(nameof(BCurrentGainErr));

                // Group 4 holds blue, matching Index = 4 in the notify model above.
                _reciverCard.ConstData.ChipRegisterGroups[4].VRed = _reciverCard.ConstData.ChipRegisterGroups[4].VRed.SetBitsValue(7, 0, value);
                if(SynAdjustEnableErr)
                {
                    GCurrentGainErr = value;
                    RCurrentGainErr = value;
                }
            }
        }

        /// <summary>
        /// Reverse sync from registers to the UI. It reads bits 7..0 of R, G and B in register 26
        /// and selects, per channel, the first option whose IgainValue matches. If no option
        /// matches, that channel's index stays as it was. Raising happens only when the index
        /// actually changes.
        /// </summary>
        private void UpdateInternalResistorOptionIndexFromRegister()
        {
            // Register 26 must exist, which needs at least 27 registers, and the option list must
            // be loaded; otherwise nothing is touched.
            if(RegisterList == null || RegisterList.Count <= 26 || InternalResistorModeOptions == null) return;
            var rg27 = RegisterList[26];
            byte rIgain = (byte)UIntOperation.GetBitsValue(rg27.R, 7, 0);
            byte gIgain = (byte)UIntOperation.GetBitsValue(rg27.G, 7, 0);
            byte bIgain = (byte)UIntOperation.GetBitsValue(rg27.B, 7, 0);

            for(int i = 0; i < InternalResistorModeOptions.Count; i++)
            {
                if(InternalResistorModeOptions[i].IgainValue != rIgain) continue;
                // Assigns the backing field instead of the property, so reading hardware state
                // does not send a register write back out.
                if(_rInternalResistorOptionIndex != i)
                {
                    _rInternalResistorOptionIndex = i;
                    RaisePropertyChanged(nameof(RInternalResistorOptionIndex));
                    RaisePropertyChanged(nameof(RVctrlMin));
                    RaisePropertyChanged(nameof(RVctrlMax));
                }
                break;
            }

            for(int i = 0; i < InternalResistorModeOptions.Count; i++)
            {
                if(InternalResistorModeOptions[i].IgainValue != gIgain) continue;
                if(_gInternalResistorOptionIndex != i)
                {
                    _gInternalResistorOptionIndex = i;
                    RaisePropertyChanged(nameof(GInternalResistorOptionIndex));
                    RaisePropertyChanged(nameof(GVctrlMin));
                    RaisePropertyChanged(nameof(GVctrlMax));
                }
                break;
            }

            for(int i = 0; i < InternalResistorModeOptions.Count; i++)
            {
                if(InternalResistorModeOptions[i].IgainValue != bIgain) continue;
                if(_bInternalResistorOptionIndex != i)
                {
                    _bInternalResistorOptionIndex = i;
                    RaisePropertyChanged(nameof(BInternalResistorOptionIndex));
                    RaisePropertyChanged(nameof(BVctrlMin));
                    RaisePropertyChanged(nameof(BVctrlMax));
                }
                break;
            }
        }

        /// <summary>
        /// Pushes the selected option for one channel into register 26 and then clamps that
        /// channel's Vctrl into the option's range. Any channel type other than R, G or B leaves
        /// opIndex at 0 and so uses the first option.
        /// </summary>
        private void UpdateInternalResistorRegisters(RGBType rgbType)
        {
            int opIndex = 0;
            switch(rgbType)
            {
                case RGBType.R:
                    opIndex = _rInternalResistorOptionIndex;
                    break;
                case RGBType.G:
                    opIndex = _gInternalResistorOptionIndex;
                    break;
                case RGBType.B:
                    opIndex = _bInternalResistorOptionIndex;
                    break;
            }
            // An index outside the list, for example -1 when nothing is selected, sends nothing.
            if(opIndex < 0 || opIndex >= InternalResistorModeOptions.Count) return;

            var option = InternalResistorModeOptions[opIndex];

            var register27Model = new List<UCPropertyNotifyModel>();
            register27Model.Add(new UCPropertyNotifyModel
            {
                Index = 26,
                RGBType = rgbType,
                StartBitIndex = 7,
                EndBitIndex = 0,
                Value = option.IgainValue
            });
            // The option's IgainValue goes to bits 7..0 of register 26 for this channel only.
            UCPropertyNotify?.Invoke(register27Model);

            switch(rgbType)
            {
                case RGBType.R:
                    RaisePropertyChanged(nameof(RVctrlMin));
                    RaisePropertyChanged(nameof(RVctrlMax));
                    // Clamping uses the property setters, so a clamped value is also notified.
                    // Example: with VctrlMin 10, VctrlMax 40 and _rVctrl 50, RVctrl becomes 40;
                    // with _rVctrl 5 it becomes 10.
                    if(_rVctrl < option.VctrlMin)
                    {
                        RVctrl = option.VctrlMin;
                    }
                    else if(_rVctrl > option.VctrlMax)
                    {
                        RVctrl = option.VctrlMax;
                    }
                    break;
                case RGBType.G:
                    RaisePropertyChanged(nameof(GVctrlMin));
                    RaisePropertyChanged(nameof(GVctrlMax));
                    if(_gVctrl < option.VctrlMin)
                    {
                        GVctrl = option.VctrlMin;
                    }
                    else if(_gVctrl > option.VctrlMax)
                    {
                        GVctrl = option.VctrlMax;
                    }
                    break;
                case RGBType.B:
                    RaisePropertyChanged(nameof(BVctrlMin));
                    RaisePropertyChanged(nameof(BVctrlMax));
                    if(_bVctrl < option.VctrlMin)
                    {
                        BVctrl = option.VctrlMin;
                    }
                    else if(_bVctrl > option.VctrlMax)
                    {
                        BVctrl = option.VctrlMax;
                    }
                    break;
            }
        }

        /// <summary>
        /// No equality guard, so every assignment sends bit 1 of register 0's V channel (1 for
        /// true, 0 for false) and raises the change. The Err gain setters read this flag to decide
        /// whether to copy across channels.
        /// </summary>
        public bool SynAdjustEnableErr
        {
            get => _synAdjustEnableErr;
            set
            {
                _synAdjustEnableErr = value;
                List<UCPropertyNotifyModel> propertyNotifyModels = new List<UCPropertyNotifyModel>
                {
                    new UCPropertyNotifyModel
                    {
                        Index = 0,
                        RGBType = RGBType.V,
                        StartBitIndex = 1,
                        EndBitIndex = 1,
                        Value = (value == true ? 1 : 0)
                    }
                };
                UCPropertyNotify?.Invoke(propertyNotifyModels);
                RaisePropertyChanged(nameof(SynAdjustEnableErr));
            }
        }

        public RelayCommand BtnSettingConfig
        {
            get
            {
                // The command is created once on first access and then reused. It reads the
                // current bad-point value at execution time, not at creation.
                return _btnSettingConfig ?? (_btnSettingConfig = new RelayCommand(() =>
                {
                    var val = ChipHelper.GetBadPoint();
                    _getBadPointHelper.OnButtonSetConfig(val, null);
                }));
            }
        }
        
        public RelayCommand ClickFailureLEDEliminationEn
        {
            get
            {
                return _clickFailureLEDEliminationEn ?? (_clickFailureLEDEliminationEn = new RelayCommand(() =>
                {
                    OnUnSetConfig();
                }));
            }
        }
        
        /// <summary>
        /// Writes straight to the scan board rather than through UCPropertyNotify. It first sends
        /// every register model's special-group bytes, then six fixed frames, then one final byte.
        /// It does nothing without an accessor.
        /// </summary>
        private void OnUnSetConfig()
        {
            if(SendScanBoardParameters.Instance.Accessor == null)
                return ;
        
            List<RegisterModel> registerModels = ((ChipAbstract<Chip_ICND3065S_ND_Capability>)CommonConstValue.Instance.ReceiverCardInstance.ChipList[
                CommonConstValue.Instance.ReceiverCardInstance.SelectChipModelIndex]).Register;
        
            for(int i = 0; i < registerModels.Count; i++)
            {
                List<Register> registers = registerModels[i].Registers;
                byte[] specialGroupBytes = ChipRegisterHelper.GetSpecialGroupBytes(registers);
                // Model i goes to 0x36000000 + i * 0x2000, so model 2 lands at 0x36004000. Results
                // of these sends are not checked.
                PackageResult pr = SendScanBoardParameters.Instance.Accessor.SendData(
                    new PackageRequestV3
                    {
                        ScanboardAddr = (uint)(0x36000000 + i * 0x2000),
                        DataThree = specialGroupBytes
                    });
            }
            byte[][] regVList = { 
                new byte[]{0xA0, 0x00, 0x00, 0x1B, 0xFD, 0x00 }, 
                new byte[]{0xA2, 0x00, 0x00, 0x1B, 0xFD, 0x00 }, 
                new byte[]{0xA4, 0x00, 0x00, 0x1B, 0xFD, 0x00 },
                new byte[]{0x20, 0x0F, 0x20, 0x37, 0xFD, 0x00 }, 
                new byte[]{0x22, 0x0F, 0x20, 0x37, 0xFD, 0x00 }, 
                new byte[]{0x24, 0x0F, 0x20, 0x37, 0xFD, 0x00 },
            };
            // Only the last byte of each frame depends on FailureLEDEliminationEn: 0x02 when
            // enabled, 0x00 when disabled.
            regVList[0][5] = FailureLEDEliminationEn ? (byte)0x02 : (byte)0x00;
            regVList[1][5] = FailureLEDEliminationEn ? (byte)0x02 : (byte)0x00;
            regVList[2][5] = FailureLEDEliminationEn ? (byte)0x02 : (byte)0x00;
            regVList[3][5] = FailureLEDEliminationEn ? (byte)0x02 : (byte)0x00;
            regVList[4][5] = FailureLEDEliminationEn ? (byte)0x02 : (byte)0x00;
            regVList[5][5] = FailureLEDEliminationEn ? (byte)0x02 : (byte)0x00;

            foreach(var v in regVList)
            {
                var pr = SendScanBoardParameters.Instance.Accessor.SendData(new PackageRequestV3
                {
                    ScanboardAddr = 0x010000B5,
                    DataThree = v
                });

                // The first failed frame stops the sequence, so later frames and the final byte
                // are not sent. The status splash is held for 1000 ms on the calling thread before
                // closing.
                if(pr != PackageResult.Success)
                {
                    Splasher.Status = ModeBase.GetLangStrEx("发送失败，请检查设备连接状态！", "Device_SendFialPleaseLink");
                    Splasher.Show(typeof(WaitWindow), true);
                    System.Threading.Thread.Sleep(1000);
                    Splasher.Close();
                    return;
                }
            }
            // 0x55 when elimination is enabled, 0x54 when disabled. This send's result is not
            // checked.
            byte unVal = FailureLEDEliminationEn ? (byte)0x55 : (byte)0x54;

            SendScanBoardParameters.Instance.Accessor.SendData(new PackageRequestV3
            {
                ScanboardAddr = 0x020001A9,
                DataThree = new byte[] { unVal}
            });
        }

        /// <summary>
        /// A null argument is ignored and leaves the previous gain info in place. Otherwise the
        /// object is kept and its values are pushed through the gain property setters, with each
        /// gain cast to ushort.
        /// </summary>
        public void SetGainInfo(XxController.GainInfo gainInfo)
        {
            if(gainInfo == null)
                return;
            _gainInfo = gainInfo;
            SynAdjustEnable = _gainInfo.IsSynAdjust;
            RCurrentGain = (ushort)_gainInfo.RGain;
            GCurrentGain = (ushort)_gainInfo.GGain;
            BCurrentGain = (ushort)_gainInfo.BGain;
        }

        /// <summary>
        /// Creates the gain info object on first use and refreshes it from the current properties
        /// on every call. The range is always reported as 0..171, matching the 172 steps built
        /// below.
        /// </summary>
        public XxController.GainInfo GetGainInfo()
        {
            if(_gainInfo == null)
                _gainInfo = new XxController.GainInfo();
            _gainInfo.IsSynAdjust = SynAdjustEnable;
            _gainInfo.RGain = RCurrentGain;
            _gainInfo.GGain = GCurrentGain;
            _gainInfo.BGain = BCurrentGain;
            _gainInfo.MaxGain = 171;
            _gainInfo.MinGain = 0;
            return _gainInfo;
        }

        /// <summary>
        /// Builds the 172-step table for levels 0..171 in two linear pieces. Level 0 gives 0.2205
        /// and level 85 gives 0.2205 + 85 * 0.00525 = 0.66675. Above 85 the formula is 0.0156 * (n
        /// - 43), so level 86 gives 0.6708 and level 171 gives 0.0156 * 128 = 1.9968.
        /// </summary>
        public CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            CurrentGainStepInfo gainStepInfo = new CurrentGainStepInfo();
            gainStepInfo.TotalStep = 172;
            for(int registorValue = 0; registorValue < gainStepInfo.TotalStep; registorValue++)
            {
                RegistorGainMapping registorGainMapping = new RegistorGainMapping();
                registorGainMapping.RegistorValue = registorValue;
                if(registorValue <= 85)
                {
                    registorGainMapping.CurrentGain = 0.2205f + registorValue * 0.00525f;
                }
                else
                {
                    registorGainMapping.CurrentGain = 0.0156f * (registorValue + 84 - 127);
                }

                // The register value is the dictionary key, so each level appears exactly once.
                gainStepInfo.GainStepMapping.Add(registorValue, registorGainMapping);
            }

            return gainStepInfo;
        }
        /// <summary>
        /// Returns the stored step table only and does not call CreateDefineCurrentGainStepInfo.
        /// </summary>
        public CurrentGainStepInfo GetGainStepInfo()
        {
            return _CurrentGainStepInfo2;
        }

        /// <summary>
        /// Every channel defaults to level 124, inside the 0..171 range reported by GetGainInfo.
        /// </summary>
        public XxController.DefaultGain GetDefaultGain()
        {
            return new XxController.DefaultGain
            {
                RLevel = 124,
                GLevel = 124,
                BLevel = 124,
            };
        }

        
        /// <summary>
        /// Maps a gain level to a register code with a gap in the middle. Levels 0..85 become
        /// 42..127, and levels from 86 up are shifted by 84, so 86 becomes 170 and 171 becomes 255.
        /// Codes 128..169 are never produced.
        /// </summary>
        private static ushort CurrentGainToRegValue(ushort gain)
        {
            if(gain <= 85)
            {
                return (ushort)(gain + 42);
            }

            else
            {
                return (ushort)(gain + 84);
            }
        }
        /// <summary>
        /// Maps a register code back to a level. Codes below 42 give 0, and 42..127 give 0..85.
        /// Codes 128..169 are also shifted by 42, giving 86..127. Codes 170..255 give 86..171, and
        /// anything above 255 is capped at 171.
        /// </summary>
        private static ushort RegValueToCurrentGain(ushort regValue)
        {
            if(regValue >= 0 && regValue < 42)
            {
                return (ushort)(0);
            }

            else if(regValue >= 42 && regValue <= 127)
            {
                return (ushort)(regValue - 42);
            }

            else if(regValue >= 128 && regValue <= 169)
            {
                return (ushort)(regValue - 42);
            }

            else if(regValue >= 170 && regValue <= 255)
            {
                return (ushort)(regValue - 84);
            }


            else if(regValue > 255)
            {
                return (ushort)(171);
            }

            return 0;
        }

        public void UpdateDataFromRecvcard()
        {
            // Always throws, so callers of this interface member must not rely on it for this
            // chip.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Null or empty input is ignored and leaves RegisterList unchanged. Otherwise the list
        /// reference replaces RegisterList before each register is applied to the UI, so later
        /// commands work on this list.
        /// </summary>
        public void SetAllRegisterToNormalMode(List<Register> registers)
        {
            if(registers == null || registers.Count <= 0)
                return;
            this.RegisterList = registers;
            foreach(var register in registers)
            {
                SetUCPropertyValue(register);
            }
        }

        public RelayCommand BtnSettingDefault
        {
            get
            {
                // Reads RegisterList when the command runs, so it restores whatever list was set
                // last.
                return _btnSettingDefault ?? (_btnSettingDefault = new RelayCommand(() =>
                {
                    SetRegisterDefaultValue(RegisterList);
                }));
            }
        }

        /// <summary>
        /// The confirmation comes before any check, so the user is asked even when there is nothing
        /// to restore. Cancel returns without logging or changing anything.
        /// </summary>
        private void SetRegisterDefaultValue(List<Register> registers)
        {
            var isCanRestore = NovaMessageBox.Show(ModeBase.GetLangStrEx("提示", "CabinetStr_Tip"),
                ModeBase.GetLangStrEx("确认将当前帧频寄存器参数恢复至默认吗？", "Cabinet_SendanryConfirm"), MessageBoxButton.OKCancel);
            if(!isCanRestore) return;
            if(registers == null || registers.Count == 0)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "ICND3065S_ND芯片RegisterList为空",
                    Content = "Function = OnRestoreDefault",
                    ErrLevel = ErrLevel.HIGH
                });
                return;
            }

            // Only the first module's driver chip type and scan type are used to pick the default
            // receiver card.
            var moduleInfo =
                CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0];
            int chipType = moduleInfo.DriverChipType;
            ReceiverCard reciverCard =
                FourthChipLoader.GetFourthGenerationReceiverCard(ModuleChipTypeHelpher.Parse(chipType));

            if(reciverCard == null)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "ICND3065S_ND芯片未拿到默认接收卡对象",
                    Content = "Function = SetRegisterDefaultValue",
                    ErrLevel = ErrLevel.HIGH
                });
                return;
            }

            // These reads snapshot the user's timing and scan fields before the copy loop below
            // overwrites the registers. Moving them after the loop would restore the defaults'
            // values instead of the current ones.
            int defaultValue = (int)moduleInfo.ScanType;
            int ckout1Div2 = (int)registers[0].R.GetBitsValue(7, 7);
            int ckout1Div1 = (int)registers[1].R.GetBitsValue(6, 0);
            int data2 = (int)registers[3].R.GetBitsValue(4, 0);
            int clock1re = (int)registers[2].R.GetBitsValue(4, 0);
            int ckout2Div = (int)registers[4].R.GetBitsValue(1, 0);
            int lodv = (int)registers[5].R.GetBitsValue(7, 0);
            int ckoutScan = (int)registers[6].R.GetBitsValue(3, 3);
            int csnax = (int)registers[38].R.GetBitsValue(1, 0);
            int clockCount = (int)registers[54].R.GetBitsValue(5, 5);
            int zdma1 = (int)registers[6].V.GetBitsValue(2, 2);
            // The V channel is read here over bits 8..2, so it holds more than 8 bits.
            int zdma0 = (int)registers[0].V.GetBitsValue(8, 2);
            int lexda = (int)registers[6].V.GetBitsValue(0, 0);

            #region 设置Grp数据
            var regValues = reciverCard.ConstData.ChipRegisterGroups;

            // Only as many groups as both lists hold are replaced. Registers beyond the default
            // card's group count keep their current values.
            int groupCount = Math.Min(registers.Count, regValues.Length);
            for(int index = 0; index < groupCount; index++)
            {
                registers[index].R = regValues[index].Red;
                registers[index].G = regValues[index].Green;
                registers[index].B = regValues[index].Blue;
                registers[index].V = regValues[index].VRed;
            }

            #endregion

            // Register 0 bits 6..0 get the module's scan type minus one. A scan type of 16, for
            // example, writes 15.
            WriteRegisterHelper.WriteRegister(registers, RGBType.ALL, 0, 6, 0, (byte)(defaultValue - 1)); 
            WriteRegisterHelper.WriteRegister(registers, RGBType.ALL, 0, 7, 7, (byte)ckout1Div2);
            WriteRegisterHelper.WriteRegister(registers, RGBType.ALL, 1, 6, 0, (byte)ckout1Div1);
            // Bit 7 of register 1 is cleared on the blue channel only, while the other bits of
            // that register keep the saved value.
            WriteRegisterHelper.WriteRegister(registers, RGBType.B, 1, 7, 7, 0);
            WriteRegisterHelper.WriteRegister(registers, RGBType.ALL, 2, 4, 0, (byte)clock1re);
            WriteRegisterHelper.WriteRegister(registers, RGBType.ALL, 3, 4, 0, (byte)data2);
            WriteRegisterHelper.WriteRegister(registers, RGBType.ALL, 4, 1, 0, (byte)ckout2Div);
            WriteRegisterHelper.WriteRegister(registers, RGBType.ALL, 5, 7, 0, (byte)lodv);
            WriteRegisterHelper.WriteRegister(registers, RGBType.ALL, 6, 3, 3, (byte)ckoutScan);
            WriteRegisterHelper.WriteRegister(registers, RGBType.ALL, 38, 1, 0, (byte)csnax);
            WriteRegisterHelper.WriteRegister(registers, RGBType.ALL, 54, 5, 5, (byte)clockCount);
            WriteRegisterHelper.WriteRegister(registers, RGBType.V, 6, 2, 2, (byte)zdma1);
            WriteRegisterHelper.WriteRegister(registers, RGBType.V, 0, 8, 2, (byte)zdma0);
            WriteRegisterHelper.WriteRegister(registers, RGBType.V, 6, 0, 0, (byte)lexda);

            // Each restored register goes through SetUCPropertyValue so the UI matches the new
            // values before the success message appears.
            foreach(var reg in registers)
            {
                SetUCPropertyValue(reg);
            }
            NovaMessageBox.Show(ModeBase.GetLangStrEx("恢复默认值成功!", "Chip_RestoreDefaultSuccess"), NovaMessageBoxImage.Information);
        }

        #endregion
    }
}
