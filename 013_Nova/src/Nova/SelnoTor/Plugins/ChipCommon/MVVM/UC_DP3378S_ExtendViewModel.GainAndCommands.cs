/*
 * Keeps a chip's current-gain settings for the view, builds gain-step tables, restores register
 * defaults while keeping chosen bit fields, and sends register data to the scan board. Most
 * setters store a backing field and raise a change notice. ColorTemperatureEnable also pushes a
 * register-bit change through UCPropertyNotify and rebuilds channel settings. The restore command
 * and the single-mode toggle both work on the shared RegisterList. The check command sends
 * normal-group packages, then per-group register blocks, then one flag byte, and stops at the
 * first failed send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ChipCommonData;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.XxController;
using Nova.SelnoTor.Plugins.ChipsLoader;
using Controls.MessageBox;
using Common.Log;
using ChipCommon;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using ChipCommon.Helper;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using LangStrResource;
using Newtonsoft.Json;
using ProtocalLibComomon;
using ScanBoardAccessor;
using Singleton;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using ThirdGenProtocolLib;

namespace Nova.SelnoTor.Plugins.ChipCommon.MVVM
{
    /// <summary>
    /// 设置模式
    /// </summary>
    public partial class UC_DP3378S_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
        /// <summary>
        /// Publishes the value as bit 6 of register 24 for all colors, raises the change notice,
        /// then rebuilds channel settings for the new state, in that order.
        /// </summary>
        public bool ColorTemperatureEnable
        {
            get { return _ColorTemperatureEnable; }
            set
            {
                // Without this guard, assigning the same value would resend the register change
                // and rerun InitChannelRegSetting; OpenSingleMode's final assignment relies on it
                // to do nothing.
                if (value == _ColorTemperatureEnable) return;
                _ColorTemperatureEnable = value;
                // StartBitIndex and EndBitIndex are both 6, so exactly one bit changes: true sends
                // 1, false sends 0.
                List<UCPropertyNotifyModel> registerValueChanged = new List<UCPropertyNotifyModel>
                {
                    new UCPropertyNotifyModel{ Index =24 ,RGBType= RGBType.All,StartBitIndex=6,EndBitIndex=6,Value=value?1:0},

                };
                UCPropertyNotify?.Invoke(registerValueChanged);
                RaisePropertyChanged(nameof(ColorTemperatureEnable));

                InitChannelRegSetting(value);
            }
        }

        /// <summary>
        /// The getter appends "mA" to the stored text, so setting "1.5" reads back as "1.5mA"; the
        /// setter stores the text as given and raises the notice even when the value is unchanged.
        /// </summary>
        public string GainsR
        {
            get => gainsR + "mA";
            set
            {
                gainsR = value;
                RaisePropertyChanged(nameof(GainsR));
            }
        }

        public string GainsG
        {
            get => gainsG + "mA";
            set
            {
                gainsG = value;
                RaisePropertyChanged(nameof(GainsG));
            }
        }

        public string GainsB
        {
            get => gainsB + "mA";
            set
            {
                gainsB = value;
                RaisePropertyChanged(nameof(GainsB));
            }
        }

        /// <summary>
        /// The three Gainserr properties follow the same pattern as the Gains properties: raw text
        /// stored, "mA" added on read.
        /// </summary>
        public string GainserrR
        {
            get => gainserrR + "mA";
            set
            {
                gainserrR = value;
                RaisePropertyChanged(nameof(GainserrR));
            }
        }

        public string GainserrG
        {
            get => gainserrG + "mA";
            set
            {
                gainserrG = value;
                RaisePropertyChanged(nameof(GainserrG));
            }
        }

        public string GainserrB
        {
            get => gainserrB + "mA";
            set
            {
                gainserrB = value;
                RaisePropertyChanged(nameof(GainserrB));
            }
        }

        /// <summary>
        /// Scans 0..255 and keeps only four index ranges, packing them into consecutive step keys
        /// 0..107; RegistorValue holds the step key, not the raw index i.
        /// </summary>
        public CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            CurrentGainStepInfo currentGainStepInfo = new CurrentGainStepInfo();
            // 108 is the number of kept indices: 39 (25–63) + 32 (96–127) + 21 (171–191) + 16
            // (240–255).
            currentGainStepInfo.TotalStep = 108;

            for (int i = 0; i < 256; ++i)
            {
                RegistorGainMapping registorGainMapping = new RegistorGainMapping();
                // Each subtracted offset joins the ranges without gaps: 25→0 and 63→38, then 96→39
                // and 127→70, 171→71 and 191→91, 240→92 and 255→107.
                if (i >= 25 && i <= 63)
                {
                    registorGainMapping.RegistorValue = (byte)(i - 25);
                    // Gain is (low six bits + 1) × (bits 7..6 + 1) / 128. For i=25 that is
                    // 26×1/128 = 0.203125, and for i=63 it is 0.5. For i=96 it is 33×2/128 =
                    // 0.515625, and for i=255 it is 64×4/128 = 2.0. Gain therefore rises across
                    // every range boundary.
                    registorGainMapping.CurrentGain = ((i & 0x3F) + 1) * (((i >> 6) & 3) + 1) / 128f;
                    currentGainStepInfo.GainStepMapping.Add(i - 25, registorGainMapping);
                }
                else if (i >= 96 && i <= 127)
                {
                    registorGainMapping.RegistorValue = (byte)(i - 57);
                    registorGainMapping.CurrentGain = ((i & 0x3F) + 1) * (((i >> 6) & 3) + 1) / 128f;
                    currentGainStepInfo.GainStepMapping.Add(i - 57, registorGainMapping);
                }
                else if (i >= 171 && i <= 191)
                {
                    registorGainMapping.RegistorValue = (byte)(i - 100);
                    registorGainMapping.CurrentGain = ((i & 0x3F) + 1) * (((i >> 6) & 3) + 1) / 128f;
                    currentGainStepInfo.GainStepMapping.Add(i - 100, registorGainMapping);
                }

                else if (i >= 240 && i <= 255)
                {
                    registorGainMapping.RegistorValue = (byte)(i - 148);
                    registorGainMapping.CurrentGain = ((i & 0x3F) + 1) * (((i >> 6) & 3) + 1) / 128f;
                    currentGainStepInfo.GainStepMapping.Add(i - 148, registorGainMapping);
                }
            }

            return currentGainStepInfo;
        }

        /// <summary>
        /// Builds a linear table of 201 steps. Step key, register value and i are equal, and the
        /// gain is i/100, so step 150 maps to 1.5 and the table runs 0.00–2.00 in 0.01 steps.
        /// </summary>
        public CurrentGainStepInfo CreateDefineCurrentGainStepInfo2()
        {
            CurrentGainStepInfo currentGainStepInfo = new CurrentGainStepInfo();
            currentGainStepInfo.TotalStep = 201;

            for (int i = 0; i <= 200; ++i)
            {
                var registorGainMapping = new RegistorGainMapping { RegistorValue = i, CurrentGain = i / 100.0f };
                currentGainStepInfo.GainStepMapping.Add(i, registorGainMapping);
            }

            return currentGainStepInfo;
        }

        /// <summary>
        /// A null argument is ignored and the previous state kept. The object itself is stored, so
        /// a later GetGainInfo writes into the caller's instance. The ushort casts drop high bits:
        /// an RGain of 70000 becomes 4464.
        /// </summary>
        public void SetGainInfo(GainInfo gainInfo)
        {
            if (gainInfo == null) return;

            _gainInfo = gainInfo;
            SynAdjustEnable = _gainInfo.IsSynAdjust;
            RCurrentGain = (ushort)_gainInfo.RGain;
            GCurrentGain = (ushort)_gainInfo.GGain;
            BCurrentGain = (ushort)_gainInfo.BGain;
        }

        /// <summary>
        /// Creates the object lazily, then overwrites its four fields from the current properties.
        /// Every call returns the same instance, so earlier callers see later values.
        /// </summary>
        public GainInfo GetGainInfo()
        {
            if (_gainInfo == null)
            {
                _gainInfo = new GainInfo();
            }

            _gainInfo.IsSynAdjust = SynAdjustEnable;
            _gainInfo.RGain = (uint)RCurrentGain;
            _gainInfo.GGain = (uint)GCurrentGain;
            _gainInfo.BGain = (uint)BCurrentGain;

            return _gainInfo;
        }

        /// <summary>
        /// Returns whatever table is held in _currentGainStepInfo. The Create methods above build a
        /// new table on each call and do not set this field.
        /// </summary>
        public CurrentGainStepInfo GetGainStepInfo()
        {
            return _currentGainStepInfo;
        }

        /// <summary>
        /// A new object is built on each call, so a caller may change it without affecting later
        /// defaults.
        /// </summary>
        public DefaultGain GetDefaultGain()
        {
            DefaultGain defaultGain = new DefaultGain { RLevel = 63, GLevel = 63, BLevel = 63 };
            return defaultGain;
        }

        /// <summary>
        /// Raises the change notice on every assignment, including when the value is unchanged.
        /// </summary>
        public bool SynAdjustEnable
        {
            get => _synAdjustEnable;
            set
            {
                _synAdjustEnable = value;
                RaisePropertyChanged(nameof(SynAdjustEnable));
            }
        }

        /// <summary>
        /// Percent values are stored as text exactly as given; nothing here formats or checks them.
        /// </summary>
        public string RCurrentGainPercent
        {
            get { return _rCurrentGainPercent; }
            set
            {
                _rCurrentGainPercent = value;
                RaisePropertyChanged(nameof(RCurrentGainPercent));
            }
        }

        public string GCurrentGainPercent
        {
            get { return _gCurrentGainPercent; }
            set
            {
                _gCurrentGainPercent = value;
                RaisePropertyChanged(nameof(GCurrentGainPercent));
            }
        }

        public string BCurrentGainPercent
        {
            get { return _bCurrentGainPercent; }
            set
            {
                _bCurrentGainPercent = value;
                RaisePropertyChanged(nameof(BCurrentGainPercent));
            }
        }


        #region 读配置与设置配置以及颜色温度的命令
        /// <summary>
        /// The user confirms before registers are reset. On confirm, channel settings are rebuilt
        /// for value, the default registers are restored, and then the property is set. Because
        /// CheckBoxSignle_Click passes the current ColorTemperatureEnable, that final assignment
        /// hits the setter's equality guard and does nothing.
        /// </summary>
        private void OpenSingleMode(bool value)
        {
            var result = NovaMessageBox.ShowSuccess(ModeBase.GetLangStrEx("切换寄存器模式后当前的值会恢复默认值，是否确认", "CabinetStr_CheckSingleColor"), ModeBase.GetLangStrEx("确认", "Module_Ok_Str"), ModeBase.GetLangStrEx("取消", "Module_cancel_Str"));
            if (!result)
            {
                // Cancel inverts the current value, so the setter runs in full for the inverted
                // state: it sends the bit, raises the notice and rebuilds channel settings.
                ColorTemperatureEnable = !ColorTemperatureEnable;
            }
            else
            {
                InitChannelRegSetting(value);
                OnSetConfigDefault(RegisterList);
                ColorTemperatureEnable = value;
            }
        }


        /// <summary>
        /// Each command is created once and cached in its field. In MvvmLight, the false argument
        /// is keepTargetAlive, so the command holds only a weak reference to this handler.
        /// </summary>
        public RelayCommand BtnSettingConfig
        {
            get
            {
                return _btnSettingConfig ?? (_btnSettingConfig = new RelayCommand(() =>
                {
                    OnSetConfig();
                }, false));
            }
        }

        /// <summary>
        /// Runs the single-mode confirmation for the current ColorTemperatureEnable value.
        /// </summary>
        public RelayCommand CheckOpenSingleMode
        {
            get
            {
                return _checkOpenSingleMode ?? (_checkOpenSingleMode = new RelayCommand(() =>
                {
                    CheckBoxSignle_Click();
                }, false));
            }
        }

        private void CheckBoxSignle_Click()
        {
            OpenSingleMode(ColorTemperatureEnable);
        }

        /// <summary>
        /// Runs the bad-point removal sequence through CheckBox_Click.
        /// </summary>
        public RelayCommand CheckSettingConfig
        {
            get
            {
                return _checkSettingConfig ?? (_checkSettingConfig = new RelayCommand(() =>
                {
                    CheckBox_Click();
                }, false));
            }
        }
        /// <summary>
        /// Resets registers to the chip's defaults but keeps selected fields. It reads those fields
        /// first, copies the defaults, then writes the saved fields back. An empty or null list, or
        /// an unknown chip type, returns with no message. Registers up to index 29 are read, so the
        /// list must hold at least 30 entries.
        /// </summary>
        private void OnSetConfigDefault(List<Register> registers)
        {
            if (registers == null || registers.Count == 0) return;

            // Only the first module's driver chip type and scan type are consulted.
            var selectModuleType = CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType;
            var chip = ChipsLoader.FourthChipLoader.GetFourthGenerationReceiverCard(ModuleChipTypeHelpher.Parse(selectModuleType));
            if (chip == null) return;

            var scanType = (int)CommonConstValue.Instance.ReceiverCardInstance.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            // GetBitsValue takes the high bit and then the low bit, so (2, 0) reads bits 2..0.
            // Most fields come from the R value; registers 5, 11 and 15 come from V.
            var refreshTimes = (int)UIntOperation.GetBitsValue(registers[20].R, 2, 0);
            var grayOptGrade = (int)UIntOperation.GetBitsValue(registers[29].R, (byte)6, (byte)6);

            var gharEnhanceStart = (int)UIntOperation.GetBitsValue(registers[4].R, 2, 0);    // 强光保护起点电流档位
            var bit0115 = (int)UIntOperation.GetBitsValue(registers[29].R, (byte)7, (byte)7);
            var gain0140 = (int)UIntOperation.GetBitsValue(registers[10].R, (byte)7, (byte)6);
            var gain1516 = (int)UIntOperation.GetBitsValue(registers[13].R, (byte)7, (byte)7);
            var bit4751 = (int)UIntOperation.GetBitsValue(registers[1].R, (byte)6, (byte)0);
            var bit5255 = (int)UIntOperation.GetBitsValue(registers[2].R, (byte)6, (byte)0);
            var bit52268 = (int)UIntOperation.GetBitsValue(registers[18].R, (byte)3, (byte)3);
            var bit22S = (int)UIntOperation.GetBitsValue(registers[22].R, (byte)7, (byte)5);  // 桥壁补偿
            var gcon05 = (int)UIntOperation.GetBitsValue(registers[5].V, (byte)1, (byte)0);

            var bit2223 = (int)UIntOperation.GetBitsValue(registers[22].R, (byte)3, (byte)2);    // 线阻补偿               
            var bit0015 = (int)UIntOperation.GetBitsValue(registers[15].V, (byte)15, (byte)0);
            var bit24666 = (int)UIntOperation.GetBitsValue(registers[24].R, 6, 6);
            // Register 24 bits 5..0 are read separately from R, G and B, so each color keeps its
            // own value after the reset.
            var bit240055 = (int)UIntOperation.GetBitsValue(registers[24].R, 5, 0);
            var bit241055 = (int)UIntOperation.GetBitsValue(registers[24].G, 5, 0);
            var bit242055 = (int)UIntOperation.GetBitsValue(registers[24].B, 5, 0);
            var bit1115 = (int)UIntOperation.GetBitsValue(registers[11].V, 15, 14);
            var bit205 = (int)UIntOperation.GetBitsValue(registers[20].R, 5, 4);

            var bit16 = (int)UIntOperation.GetBitsValue(registers[16].R, 7, 7);
            // GrayOptGradeEquals0 is later derived from this bit (register 21, bit 3), not from
            // grayOptGrade read from register 29.
            var bit213 = (byte)UIntOperation.GetBitsValue(registers[21].R, 3, 3);

            var regValueGroups = chip.ConstData.ChipRegisterGroups;
            // Copies only as many registers as both lists have. Registers beyond the chip's
            // default group count keep their old values.
            var count = Math.Min(regValueGroups.Count(), registers.Count);
            for (int i = 0; i < count; ++i)
            {
                registers[i].R = regValueGroups[i].Red;
                registers[i].G = regValueGroups[i].Green;
                registers[i].B = regValueGroups[i].Blue;
                // V always takes the VRed default.
                registers[i].V = regValueGroups[i].VRed;
            }

            // Writes the saved fields back over the defaults, using the same register index and
            // bit range each was read from.
            WriteRegisterHelper.WriteRegister(registers, RGBType.RGB,
                                             15,
                                             15, 0, (uint)bit0015);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 24, 6, 6, (uint)(byte)bit24666);

            // Per-color writes restore the R, G and B values read earlier; one combined write
            // would give all colors the same value.
            WriteRegisterHelper.WriteRegister(registers, (RGBType.R), 24, 5, 0, (uint)(byte)bit240055);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.G), 24, 5, 0, (uint)(byte)bit241055);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.B), 24, 5, 0, (uint)(byte)bit242055);

            // The scan type comes from the cabinet configuration, not from the old registers. A
            // scan type of 16 writes 15 into register 0 bits 6..0.
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 0, 6, 0, (uint)(byte)(scanType - 1));
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 20, 2, 0, (uint)(byte)refreshTimes);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 29, 6, 6, (uint)(byte)grayOptGrade);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 4, 2, 0, (uint)(byte)gharEnhanceStart);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 29, 7, 7, (uint)(byte)bit0115);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 10, 7, 6, (uint)(byte)gain0140);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 13, 7, 7, (uint)(byte)gain1516);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 1, 6, 0, (uint)(byte)bit4751);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 2, 6, 0, (uint)(byte)bit5255);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 18, 3, 3, (uint)(byte)bit52268);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 22, 7, 5, (uint)(byte)bit22S);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.RGB), 5, 1, 0, (uint)(byte)gcon05);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 22, 3, 2, (uint)(byte)bit2223);

            WriteRegisterHelper.WriteRegister(registers, (RGBType.RGB), 11, 15, 14, (ushort)bit1115);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 20, 5, 4, (uint)(byte)bit205);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 16, 7, 7, (uint)(byte)bit16);
            WriteRegisterHelper.WriteRegister(registers, (RGBType.All), 21, 3, 3, (uint)bit213);


            // Set after the write-back so it reflects the restored register 21.
            GrayOptGradeEquals0 = bit213 == 0;
            // Runs last, so it sees the final register values.
            UpDataIsExternalResistor(registers);

            // Shown whenever the method gets this far; the WriteRegister calls return nothing to
            // check.
            NovaMessageBox.Show(ModeBase.GetLangStrEx("恢复默认值成功!", "Chip_RestoreDefaultSuccess"), NovaMessageBoxImage.Information, false);
        }

        public RelayCommand BtnSettingDefault
        {
            get
            {
                return _btnSettingDefault ?? (_btnSettingDefault = new RelayCommand(() =>
                {
                    OnSetConfigDefault(RegisterList);
                }, false));
            }
        }

        /// <summary>
        /// Sends one fixed package and reports bad-point removal success or failure. A failed send
        /// is logged with its result code before the error message is shown.
        /// </summary>
        private void OnSetConfig()
        {
            var accessor = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor;
            var package = new PackageRequestV3
            {
                ScanboardAddr = 16777374,
                DataThree = new byte[] { 2 },
            };
            var result = accessor.SendData(package, true);
            if (result != PackageResult.Success)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "UC_DP3378S_ExtendViewModel.OnSetConfig",
                    Content = "SendData failed: " + result.ToString(),
                    ErrLevel = ErrLevel.Error,
                });
                NovaMessageBox.ShowError(ModeBase.GetLangStrEx("去除坏点失败", "Chip_RemoveFail"));
                return;
            }

            NovaMessageBox.ShowSuccess(ModeBase.GetLangStrEx("去除坏点成功", "Chip_RemoveSuccess"));
        }
        /// <summary>
        /// Only NetEquipment and RCOverNet connections send anything. Other modes do nothing and
        /// show no message, and success shows no message either.
        /// </summary>
        private void CheckBox_Click()
        {
            var connectMode = Singleton.NormalSingleton<SelectedEquipmentManager>.Instance.SelectedEquipmentConnectionMode;
            switch (connectMode)
            {
                case EquipmentConnectionMode.NetEquipment:
                case EquipmentConnectionMode.RCOverNet:
                    {
                        if (!SendRemoveCheckBadPointsDataV3())
                            NovaMessageBox.ShowError(ModeBase.GetLangStrEx("去除坏点失败", "Chip_RemoveFail"));
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 发送去除坏点指令 
        /// </summary>
        private bool SendRemoveCheckBadPointsDataV3()
        {
            // Runs three stages in order: the normal-group packages, then the register blocks of
            // the chips matching the selected chip's ModeName, then one flag byte. The first
            // failure returns false, and packages already sent are not undone.
            if (ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor == null)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "UC_DP3378S_ExtendViewModel.SendRemoveCheckBadPointsDataV3",
                    Content = "SendData failed: Accessor is null",
                    ErrLevel = ErrLevel.Error,
                });
                return false;
            }

            if (!SendBadPointICparam())
                return false;

            // Every chip in ChipList whose ModeName matches the chip at SelectChipModelIndex is
            // sent. The selected chip is looked up again on each pass.
            var selectedChips = CommonConstValue.Instance.ReceiverCardInstance.ChipList;
            //发送 第四代板卡特有的寄存器
            foreach (IChipCommon item in selectedChips)
            {
                IChipCommon chip = (IChipCommon)CommonConstValue.Instance.ReceiverCardInstance.ChipList[CommonConstValue.Instance.ReceiverCardInstance.SelectChipModelIndex];
                if (item.ModeName.Equals(chip.ModeName))
                {
                    //发送
                    var registersNormalGroup = new List<Register>[item.Register.Count];
                    for (var i = 0; i < item.Register.Count; i++)
                    {
                        registersNormalGroup[i] = item.Register[i].Registers;
                        var dataThree = ChipRegisterHelper.GetSpecialGroupBytes(registersNormalGroup[i]);
                        var param = new PackageRequestV3()
                        {
                            ScanboardAddr = 0x37000000 + (uint)(i * 0x2000),
                            DataThree = dataThree,
                        };

                        var result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(param);
                        if (result != PackageResult.Success)
                        {
                            LogHelper.WriteLog(new MsgInfo()
                            {
                                Caption = "UC_DP3378S_ExtendViewModel.SendRemoveCheckBadPointsDataV3",
                                Content = "SendData failed: " + result.ToString(),
                                ErrLevel = ErrLevel.Error,
                            });
                            return false;
                        }

                    }

                }
            }
            // The final byte is 0x55 when FailureLEDEliminationEn is set and 0x54 otherwise.
            var package = new PackageRequestV3
            {
                ScanboardAddr = 0x020001A9,
                DataThree = new byte[] { (byte)(FailureLEDEliminationEn ? 0x55 : 0x54) },
            };
            var result1 = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(package);
            if (result1 != PackageResult.Success)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "UC_DP3378S_ExtendViewModel.SendRemoveCheckBadPointsDataV3",
                    Content = "SendData failed: " + result1.ToString(),
                    ErrLevel = ErrLevel.Error,
                });
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fills the shared listPackage with packages built from RegisterList for each chip in
        /// ChipList, then sends them in order. A null accessor returns false without logging.
        /// </summary>
        private bool SendBadPointICparam()
        {
            if (ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor == null)
            {
                return false;
            }
            // The list is created once and reused across calls.
            if (listPackage == null)
            {
                listPackage = new List<IPackage>();
            }
            var selectedChips = CommonConstValue.Instance.ReceiverCardInstance.ChipList;
            foreach (IChipCommon item in selectedChips)
            {
                //发送
                ChipRegisterHelper.GetSpecialNormalGroupPackages2_1(RegisterList, item, listPackage);
            }

            foreach (IPackage item in listPackage)
            {
                var result = ScanBoardAccessor.SendScanBoardParameters.Instance.Accessor.SendData(item);
                if (result != PackageResult.Success)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "UC_DP3378S_ExtendViewModel.SendBadPointICparam",
                        Content = "SendData failed: " + result.ToString(),
                        ErrLevel = ErrLevel.Error,
                    });
                    // Clearing on failure means the next call rebuilds the list instead of
                    // resending the stale packages.
                    listPackage.Clear();
                    return false;
                }
            }
            // Cleared on success too, so the list is always empty between calls.
            listPackage.Clear();
            return true;
        }
        #endregion
    }
}
