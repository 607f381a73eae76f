/*
 * Bridges a chip's register list and the bound UI properties of this view model.
 * SetAllRegisterToNormalMode stores the registers and, during an unfinished smart-setting step,
 * overrides channel registers 3 and 24. It then reads the mode flags from register 24 bit 6 and
 * register 21 bit 3, rebuilds the channel choices and computes gamma smoothing before pushing each
 * register to its property. The mode flags must be set before InitChannelRegSetting and
 * UpdateGammaSmooth run, because both branch on them. Choosing a channel item in the
 * ChannelColorSetting setter writes parallel mode and RGB code to the shared receiver card, syncs
 * every module and notifies the register fields that changed. The Init* helpers refill combo
 * sources and write back the selections they held before.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Params;
using GalaSoft.MvvmLight;
using LangStrResource;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.UI.Wpf;

namespace Nova.SelnoTor.Plugins.ChipCommon.MVVM
{
    public partial class UC_DP3378S_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
        #region 变量

        /// <summary>
        /// Per-colour step values passed to GetGammaSmoothing and GetGammaSmoothingLow; all three
        /// are 8, and being static they are shared by every instance.
        /// </summary>
        private static int STEPR = 8;
        private static int STEPG = 8;
        private static int STEPB = 8;

        #endregion 变量

        #region 方法 (Methods)

        /// <summary>
        /// A null or empty list returns at once, leaving RegisterList and every property as they
        /// were; otherwise the steps below run in a fixed order because later ones read flags set
        /// by earlier ones.
        /// </summary>
        public void SetAllRegisterToNormalMode(List<Register> registers)
        {
            // With a null list, registers?.Count is null and the comparison is false, so the
            // negation is true and the method returns; the same happens for a count of 0.
            if (!(registers?.Count > 0)) return;

            RegisterList = registers;

            // 如果处于通道交换状态，强制覆盖显示值
            if (Common.SmartSetting.CommonData.SmartSettingConstValue.Instance?.NextStepParamInstance != null
                && Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex > 0
                && !Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance
                    .IsSmartSettingCompleted
                && RegisterList.Count > 24)
            {
                var channelIndex = Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance
                    .ChannelIndex;
                // Register 3 stores the channel number minus one, the same form the
                // ChannelColorSetting setter writes, e.g. ChannelIndex 15 is stored as 14.
                var friendlyValue = channelIndex - 1;

                // Each override is written both to the displayed list and to the receiver card's
                // register groups, so both hold the same channel values; the Count > 24 check
                // above keeps index 24 in range.
                RegisterList[3].V = UIntOperation.SetBitsValue(RegisterList[3].V, 15, 0, (ushort)friendlyValue);
                RegisterList[24].R = (uint)Common.SmartSetting.CommonData.SmartSettingConstValue.Instance
                    .NextStepParamInstance.ChannelReg_Red;
                RegisterList[24].G = (uint)Common.SmartSetting.CommonData.SmartSettingConstValue.Instance
                    .NextStepParamInstance.ChannelReg_Green;
                RegisterList[24].B = (uint)Common.SmartSetting.CommonData.SmartSettingConstValue.Instance
                    .NextStepParamInstance.ChannelReg_Blue;
                RegisterList[24].V = 24;

                // This branch dereferences _receiverCard without a null check, so it needs a
                // receiver card that has not been cleared by ClearReferences.
                _receiverCard.ConstData.ChipRegisterGroups[3].VRed =
                    UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[3].VRed, 15, 0,
                        (ushort)friendlyValue);
                _receiverCard.ConstData.ChipRegisterGroups[24].Red = (uint)Common.SmartSetting.CommonData
                    .SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red;
                _receiverCard.ConstData.ChipRegisterGroups[24].Green = (uint)Common.SmartSetting.CommonData
                    .SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green;
                _receiverCard.ConstData.ChipRegisterGroups[24].Blue = (uint)Common.SmartSetting.CommonData
                    .SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue;
                _receiverCard.ConstData.ChipRegisterGroups[24].VRed = 24;
            }


            // Bit 6 of register 24's R field selects colour-temperature mode; when the override
            // ran, this bit comes from ChannelReg_Red.
            ColorTemperatureEnable = UIntOperation.GetBitsValue(RegisterList[24].R, 6, 6) == 1;
            // Also writes the mode bit back to the receiver card and selects a channel item from
            // register 3, which in turn syncs the RGB order to all modules.
            InitChannelRegSetting(ColorTemperatureEnable);

            // Must be set before UpdateGammaSmooth, which only refreshes the smoothing enable
            // flags when bit 3 of register 21 is 0.
            GrayOptGradeEquals0 = UIntOperation.GetBitsValue(RegisterList[21].R, 3, 3) == 0;

            UpdateGammaSmooth(registers);
            // Registers are pushed to their properties only after the smoothing values are
            // computed from the same list.
            foreach (Register register in registers) SetUCPropertyValue(register);

            // The external-resistor state is updated last, from the original list.
            UpDataIsExternalResistor(registers);
        }

        /// <summary>
        /// An empty or null list is ignored; otherwise the list must reach index 81 in three-colour
        /// mode and index 19 in colour-temperature mode, since those indexes are read without a
        /// bound check.
        /// </summary>
        public void UpdateGammaSmooth(List<Register> registers)
        {
            if (registers != null && registers.Count > 0)
            {
                if (GrayOptGradeEquals0)
                {
                    // Each enable is true when the field at bits 15 to 7 of the V value, cast to a
                    // byte, is non-zero; register 0 feeds red, 1 green and 4 blue. When
                    // GrayOptGradeEquals0 is false these flags keep their previous values.
                    GammaSmoothEnableR = (byte)UIntOperation.GetBitsValue(registers[0].V, 15, 7) > 0;
                    GammaSmoothEnableG = (byte)UIntOperation.GetBitsValue(registers[1].V, 15, 7) > 0;
                    GammaSmoothEnableB = (byte)UIntOperation.GetBitsValue(registers[4].V, 15, 7) > 0;
                }

                if (ColorTemperatureEnable)
                {
                    // In colour-temperature mode all three colours read their level from register
                    // 5 and their low level from register 19, each taking its own R, G or B field.
                    RGammaSmoothingLevelToGrayLevelJumpingOptimization =
                        GetGammaSmoothing((byte)UIntOperation.GetBitsValue(registers[5].R, 7, 0),
                            (byte)UIntOperation.GetBitsValue(registers[0].V, 15, 7), STEPR);
                    GGammaSmoothingLevelToGrayLevelJumpingOptimization =
                        GetGammaSmoothing((byte)UIntOperation.GetBitsValue(registers[5].G, 7, 0),
                            (byte)UIntOperation.GetBitsValue(registers[1].V, 15, 7), STEPG);
                    BGammaSmoothingLevelToGrayLevelJumpingOptimization =
                        GetGammaSmoothing((byte)UIntOperation.GetBitsValue(registers[5].B, 7, 0),
                            (byte)UIntOperation.GetBitsValue(registers[4].V, 15, 7), STEPB);

                    RGammaSmoothingLevelLow = GetGammaSmoothingLow(
                        (byte)UIntOperation.GetBitsValue(registers[19].R, 7, 0), STEPR);
                    GGammaSmoothingLevelLow = GetGammaSmoothingLow(
                        (byte)UIntOperation.GetBitsValue(registers[19].G, 7, 0), STEPG);
                    BGammaSmoothingLevelLow = GetGammaSmoothingLow(
                        (byte)UIntOperation.GetBitsValue(registers[19].B, 7, 0), STEPB);
                }
                else
                {
                    // In three-colour mode red still reads registers 5 and 19, but green reads 36
                    // and 50 and blue reads 67 and 81; the V fields of registers 0, 1 and 4 are
                    // used in both modes.
                    RGammaSmoothingLevelToGrayLevelJumpingOptimization =
                        GetGammaSmoothing((byte)UIntOperation.GetBitsValue(registers[5].R, 7, 0),
                            (byte)UIntOperation.GetBitsValue(registers[0].V, 15, 7), STEPR);
                    GGammaSmoothingLevelToGrayLevelJumpingOptimization =
                        GetGammaSmoothing((byte)UIntOperation.GetBitsValue(registers[36].G, 7, 0),
                            (byte)UIntOperation.GetBitsValue(registers[1].V, 15, 7), STEPG);
                    BGammaSmoothingLevelToGrayLevelJumpingOptimization =
                        GetGammaSmoothing((byte)UIntOperation.GetBitsValue(registers[67].B, 7, 0),
                            (byte)UIntOperation.GetBitsValue(registers[4].V, 15, 7), STEPB);

                    RGammaSmoothingLevelLow = GetGammaSmoothingLow(
                        (byte)UIntOperation.GetBitsValue(registers[19].R, 7, 0), STEPR);
                    GGammaSmoothingLevelLow = GetGammaSmoothingLow(
                        (byte)UIntOperation.GetBitsValue(registers[50].G, 7, 0), STEPG);
                    BGammaSmoothingLevelLow = GetGammaSmoothingLow(
                        (byte)UIntOperation.GetBitsValue(registers[81].B, 7, 0), STEPB);
                }
            }
        }

        /// <summary>
        /// Refreshes only the three low smoothing levels; the enable flags and the
        /// jumping-optimization levels are left unchanged.
        /// </summary>
        public void UpdateDataFromRecvcard()
        {
            SyncAllGammaSmoothingDataFromRegisters();
        }

        /// <summary>
        /// Refreshes only the low smoothing levels. Each colour has its own count check, so a short
        /// list updates just the colours it reaches. Notification is raised only when a value
        /// changed, and exceptions are logged, not rethrown. Green and blue are read from registers
        /// 50 and 81, or from register 19 in colour-temperature mode.
        /// </summary>
        private void SyncAllGammaSmoothingDataFromRegisters()
        {
            try
            {
                if (RegisterList != null)
                {
                    if (RegisterList.Count > 19)
                    {
                        var registerValue = (byte)UIntOperation.GetBitsValue(RegisterList[19].R, 7, 0);
                        var calculatedValue = GetGammaSmoothingLow(registerValue, STEPR);
                        // Comparing against the backing field is what decides whether a
                        // notification is raised at all.
                        if (calculatedValue != _rGammaSmoothingLevelLow)
                        {
                            RGammaSmoothingLevelLow = calculatedValue;
                            RaisePropertyChanged("RGammaSmoothingLevelLow");
                        }
                    }

                    // The bound depends on the mode, e.g. in three-colour mode a 60-entry list
                    // updates red and green but not blue, whose index 81 is out of range.
                    if (RegisterList.Count > (ColorTemperatureEnable ? 19 : 50))
                    {
                        var registerValue = (byte)UIntOperation.GetBitsValue(RegisterList[ColorTemperatureEnable ? 19 : 50].G, 7, 0);
                        var calculatedValue = GetGammaSmoothingLow(registerValue, STEPG);
                        if (calculatedValue != _gGammaSmoothingLevelLow)
                        {
                            GGammaSmoothingLevelLow = calculatedValue;
                            RaisePropertyChanged("GGammaSmoothingLevelLow");
                        }
                    }

                    if (RegisterList.Count > (ColorTemperatureEnable ? 19 : 81))
                    {
                        var registerValue = (byte)UIntOperation.GetBitsValue(RegisterList[ColorTemperatureEnable ? 19 : 81].B, 7, 0);
                        var calculatedValue = GetGammaSmoothingLow(registerValue, STEPB);
                        if (calculatedValue != _bGammaSmoothingLevelLow)
                        {
                            BGammaSmoothingLevelLow = calculatedValue;
                            RaisePropertyChanged("BGammaSmoothingLevelLow");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog(new Common.Log.MsgInfo
                {
                    Caption = "UC_DP3378S_ExtendViewModel.SyncAllGammaSmoothingDataFromRegisters",
                    Content = $"SyncAllGammaSmoothingDataFromRegisters失败: {ex.ToString()}",
                    ErrLevel = Common.Log.ErrLevel.Error
                });
            }
        }

        /// <summary>
        /// Rebuilds ChannelColorTuple and ChannelColorList for the given mode. The tuple at
        /// position i belongs to the i-th list item, so both must keep the same order and count for
        /// the setter's index arithmetic to pick the right tuple.
        /// </summary>
        private void InitChannelRegSetting(bool colorTemperatureEnable)
        {
            var count = 0;

            if (ChannelColorTuple.Count != 0)
            {
                // 注意：这里的 Count() 扩展方法依赖于 System.Linq
                count = ChannelColorTuple.Count();
                // The table is emptied before being refilled, so entries from the other mode never
                // remain.
                ChannelColorTuple.Clear();
            }

            ObservableCollection<ComboBoxDataSet> channelColorList = null;

            // Colour-temperature mode offers 6 items with Data 13 to 18 and tuples whose Item1 is
            // 3. Three-colour mode offers 12 items with Data 1 to 12, the first six with Item1 1
            // and the rest with 2. Item1 becomes ParallelMode, Item2 is split into two bytes, and
            // Item3 to Item5 go into bits 5 to 0 of register 24.
            if (colorTemperatureEnable)
            {
                channelColorList = new ObservableCollection<ComboBoxDataSet>
                {
                    new ComboBoxDataSet("1.【CH15-14-13】DATA_Rn:RRR、DATA_Gn:GGG、DATA_Bn:BBB", 13),
                    new ComboBoxDataSet("2.【CH15-14-13】DATA_Rn:RRR、DATA_Gn:BBB、DATA_Bn:GGG", 14),
                    new ComboBoxDataSet("3.【CH15-14-13】DATA_Rn:GGG、DATA_Gn:RRR、DATA_Bn:BBB", 15),
                    new ComboBoxDataSet("4.【CH15-14-13】DATA_Rn:GGG、DATA_Gn:BBB、DATA_Bn:RRR", 16),
                    new ComboBoxDataSet("5.【CH15-14-13】DATA_Rn:BBB、DATA_Gn:RRR、DATA_Bn:GGG", 17),
                    new ComboBoxDataSet("6.【CH15-14-13】DATA_Rn:BBB、DATA_Gn:GGG、DATA_Bn:RRR", 18)
                };
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(3, 0xE4FF, 0x1E40, 0x1E55, 0x1E6A));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(3, 0xD8FF, 0x1E40, 0x1E6A, 0x1E55));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(3, 0xE1FF, 0x1E55, 0x1E40, 0x1E6A));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(3, 0xC9FF, 0x1E55, 0x1E6A, 0x1E40));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(3, 0xD2FF, 0x1E6A, 0x1E40, 0x1E55));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(3, 0xC6FF, 0x1E6A, 0x1E55, 0x1E40));
            }
            else
            {
                channelColorList = new ObservableCollection<ComboBoxDataSet>
                {
                    new ComboBoxDataSet("1.【CH15-14-13】DATA_Rn:RGB、DATA_Gn:GBR、DATA_Bn:BRG", 1),
                    new ComboBoxDataSet("2.【CH15-14-13】DATA_Rn:RBG、DATA_Gn:GRB、DATA_Bn:BGR", 2),
                    new ComboBoxDataSet("3.【CH15-14-13】DATA_Rn:GRB、DATA_Gn:BGR、DATA_Bn:RBG", 3),
                    new ComboBoxDataSet("4.【CH15-14-13】DATA_Rn:GBR、DATA_Gn:BRG、DATA_Bn:RGB", 4),
                    new ComboBoxDataSet("5.【CH15-14-13】DATA_Rn:BRG、DATA_Gn:RGB、DATA_Bn:GBR", 5),
                    new ComboBoxDataSet("6.【CH15-14-13】DATA_Rn:BGR、DATA_Gn:RBG、DATA_Bn:GRB", 6),
                    new ComboBoxDataSet("7.【CH15-14-13】DATA_Rn:RGB、DATA_Gn:BRG、DATA_Bn:GBR", 7),
                    new ComboBoxDataSet("8.【CH15-14-13】DATA_Rn:RBG、DATA_Gn:BGR、DATA_Bn:GRB", 8),
                    new ComboBoxDataSet("9.【CH15-14-13】DATA_Rn:GRB、DATA_Gn:RBG、DATA_Bn:BGR", 9),
                    new ComboBoxDataSet("10.【CH15-14-13】DATA_Rn:GBR、DATA_Gn:RGB、DATA_Bn:BRG", 10),
                    new ComboBoxDataSet("11.【CH15-14-13】DATA_Rn:BRG、DATA_Gn:GBR、DATA_Bn:RGB", 11),
                    new ComboBoxDataSet("12.【CH15-14-13】DATA_Rn:BGR、DATA_Gn:GRB、DATA_Bn:RBG", 12)
                };
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(1, 0xE4E4, 0x1E18, 0x1E21, 0x1E06));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(1, 0xE4D8, 0x1E24, 0x1E09, 0x1E12));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(1, 0xE4E1, 0x1E09, 0x1E12, 0x1E24));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(1, 0xE4C9, 0x1E21, 0x1E06, 0x1E18));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(1, 0xE4D2, 0x1E06, 0x1E18, 0x1E21));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(1, 0xE4C6, 0x1E12, 0x1E24, 0x1E09));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(2, 0xE4E4, 0x1E18, 0x1E06, 0x1E21));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(2, 0xE4D8, 0x1E24, 0x1E12, 0x1E09));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(2, 0xE4E1, 0x1E09, 0x1E24, 0x1E12));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(2, 0xE4C9, 0x1E21, 0x1E18, 0x1E06));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(2, 0xE4D2, 0x1E06, 0x1E21, 0x1E18));
                ChannelColorTuple.Add(
                    new Tuple<int, ushort, ushort, ushort, ushort>(2, 0xE4C6, 0x1E12, 0x1E09, 0x1E24));
            }

            // 必须将集合和 Reg 指针同步，确保 UI 选中索引对应实际的寄存器映射
            SyncChannelModeToRegister(colorTemperatureEnable);
            // The list must be replaced before a selection is made, because the selection below is
            // searched in the new list.
            ChannelColorList = channelColorList;

            if (RegisterList != null && RegisterList.Count > 3)
            {
                // Register 3 holds the channel number minus one; the byte cast keeps the low 8
                // bits. For example, 14 in colour-temperature mode gives channel 15, the third
                // item, and 5 in three-colour mode gives channel 6, the sixth item.
                var currentChannelIndex = (byte)UIntOperation.GetBitsValue(RegisterList[3].V, 15, 0);
                if (colorTemperatureEnable)
                {
                    // A stored index below 12 belongs to three-colour mode, so the first item is
                    // taken; indexes past the end of the list also fall back to the first item
                    // through the null-coalescing fallback.
                    if (currentChannelIndex < 12)
                        ChannelColorSetting = ChannelColorList.FirstOrDefault(); // 默认选第一项
                    else
                    {
                        var channelNumber = (byte)(currentChannelIndex + 1);
                        ChannelColorSetting =
                            ChannelColorList.FirstOrDefault(s => Convert.ToByte(s.Data) == channelNumber)
                            ?? ChannelColorList.FirstOrDefault();
                    }
                }
                else
                {
                    // A stored index of 12 or more belongs to colour-temperature mode, so the
                    // first item is used instead.
                    if (currentChannelIndex >= 12)
                        ChannelColorSetting = ChannelColorList.FirstOrDefault(); // 默认选第一项
                    else
                    {
                        var channelNumber = (byte)(currentChannelIndex + 1);
                        ChannelColorSetting =
                            ChannelColorList.FirstOrDefault(s => Convert.ToByte(s.Data) == channelNumber)
                            ?? ChannelColorList.FirstOrDefault();
                    }
                }
            }
            else
            {
                // Without a register list long enough to read register 3, the first item is
                // chosen; the assignment still runs the setter and its module sync.
                ChannelColorSetting = ChannelColorList.FirstOrDefault(); // 默认选第一项
            }
        }

        /// <summary>
        ///     将单色/彩色模式开关状态立即同步到底层寄存器结构 (确保保存/读取逻辑一致)
        /// </summary>
        private void SyncChannelModeToRegister(bool colorTemperatureEnable)
        {
            try
            {
                // Bit 6: 0 = 彩色(3-Color) 模式, 1 = 单色(单一Data通道输出) 模式
                _receiverCard.ConstData.ChipRegisterGroups[24].Red = UIntOperation.SetBitsValue(
                    _receiverCard.ConstData.ChipRegisterGroups[24].Red, 6, 6,
                    (ushort)(colorTemperatureEnable ? 1 : 0));

                // 通知 UI 刷新
                RaisePropertyChanged("ChannelModeItem");
                // The notifications are raised inside the try block, so they are skipped when the
                // register write throws.
                RaisePropertyChanged("ColorTemperatureEnable");
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog(new Common.Log.MsgInfo
                {
                    Caption = "UC_DP3378S_ExtendViewModel.SyncChannelModeToRegister",
                    Content = $"同步通道模式到寄存器失败: {ex.ToString()}",
                    ErrLevel = Common.Log.ErrLevel.Error
                });
            }
        }

        /// <summary>
        /// The setter raises a change notification on every assignment, even when the same
        /// collection is assigned again.
        /// </summary>
        public ObservableCollection<ComboBoxDataSet> ChannelColorList
        {
            get { return _ChannelColorList; }
            set
            {
                _ChannelColorList = value;
                RaisePropertyChanged("ChannelColorList");
            }
        }

        /// <summary>
        /// A null value is ignored without notification. The value is stored before its range is
        /// checked, so an out-of-range item stays selected but sends nothing and raises no
        /// notification.
        /// </summary>
        public ComboBoxDataSet ChannelColorSetting
        {
            get { return _ChannelColorSetting; }
            set
            {
                if (value == null) return;

                _ChannelColorSetting = value;
                var channelNumber = Convert.ToByte(value.Data); // 1~18

                // 索引值从 0 开始
                int localIndex;
                if (ColorTemperatureEnable)
                {
                    // 单色模式 (13-18 转为 0-5)
                    localIndex = channelNumber - 12 - 1;
                    if (localIndex < 0 || localIndex >= ChannelColorTuple.Count)
                    {
                        Common.Log.LogHelper.WriteLog(new Common.Log.MsgInfo
                        {
                            Caption = "UC_DP3378S_ExtendViewModel.ChannelColorSetting",
                            Content = $"单色模式索引越界: channelNumber={channelNumber}, localIndex={localIndex}",
                            ErrLevel = Common.Log.ErrLevel.Error
                        });
                        return;
                    }
                }
                else
                {
                    // 三色模式 (1-12 转为 0-11)
                    localIndex = channelNumber - 1;
                    if (localIndex < 0 || localIndex >= ChannelColorTuple.Count)
                    {
                        Common.Log.LogHelper.WriteLog(new Common.Log.MsgInfo
                        {
                            Caption = "UC_DP3378S_ExtendViewModel.ChannelColorSetting",
                            Content = $"三色模式索引越界: channelNumber={channelNumber}, localIndex={localIndex}",
                            ErrLevel = Common.Log.ErrLevel.Error
                        });
                        return;
                    }
                }

                // The shared receiver card instance is used here, not the _receiverCard field that
                // the mode bit is written to.
                var receiverCard = CommonConstValue.Instance.ReceiverCardInstance;

                // 1. 发送前提取数组
                var gs = (byte)UShortOperation.GetBitsValue(ChannelColorTuple[localIndex].Item2, 15, 8);
                // The high byte of Item2 becomes the RGB order; for a tuple value of 0xE4D8 this
                // is 0xE4, and the low byte 0xD8 becomes DataRGBCode below.
                var newOrder = ChannelColorRgbSyncHelper.ParsePackedRgbCode(gs);

                // 标记是否并行
                receiverCard.ConstData.CapabilityParam.ParallelMode = (byte)ChannelColorTuple[localIndex].Item1;
                receiverCard.ConstData.CapabilityParam.DataRGBCode =
                    (byte)UShortOperation.GetBitsValue(ChannelColorTuple[localIndex].Item2, 7, 0);

                // 2. 调用全量通讯
                ChannelColorRgbSyncHelper.SyncRgbOrderToAllModules(receiverCard, newOrder, channelNumber);

                // 3. 更新 UI 数据
                Utils.NotifyModels(this, new[]
                {
                    Utils.NotifyModel(24, RGBType.RType, 5, 0, ChannelColorTuple[localIndex].Item3)
                });
                // Each field is notified in its own call. Register 24's R, G and B take Item3 to
                // Item5 in bits 5 to 0, and register 3 takes channelNumber - 1, the form
                // InitChannelRegSetting reads back.
                Utils.NotifyModels(this, new[]
                {
                    Utils.NotifyModel(24, RGBType.GType, 5, 0, ChannelColorTuple[localIndex].Item4)
                });
                Utils.NotifyModels(this, new[]
                {
                    Utils.NotifyModel(24, RGBType.BType, 5, 0, ChannelColorTuple[localIndex].Item5)
                });
                Utils.NotifyModels(this, new[]
                {
                    Utils.NotifyModel(3, RGBType.VRGBType, 15, 0, (ushort)(channelNumber - 1))
                });
                // Raised only after the card fields, module sync and register notifications are
                // done.
                RaisePropertyChanged("ChannelColorSetting");
            }
        }


        #endregion 方法 (Methods)

        /// <summary>
        /// Clears the same references as ClearReferences and removes the language handler.
        /// </summary>
        ~UC_DP3378S_ExtendViewModel()
        {
            RegisterList = null;
            UCPropertyNotify = null;
            _receiverCard = null;

            ConstValue.SwitchLanguage -= UpdateSwitchLanguage;
        }

        /// <summary>
        /// After this call, SyncAllGammaSmoothingDataFromRegisters does nothing,
        /// SyncChannelModeToRegister logs an error, and the override branch in
        /// SetAllRegisterToNormalMode would throw until a receiver card is set again.
        /// </summary>
        public void ClearReferences()
        {
            RegisterList = null;
            UCPropertyNotify = null;
            _receiverCard = null;
            ConstValue.SwitchLanguage -= UpdateSwitchLanguage;
        }

        /// <summary>
        /// Reads the three grade selections before Clear and writes them back after refilling.
        /// K_CORNER 0 gives keys 1 to 5, any other value gives keys 0 to 4, and each name is the
        /// number plus the localized level suffix. A kept key is written back even if the new key
        /// set no longer contains it.
        /// </summary>
        private void InitConstantCurrentGrade()
        {
            var temp = RConstantCurrentOutputInflectionPointGrade;
            var tempG = GConstantCurrentOutputInflectionPointGrade;
            var tempB = BConstantCurrentOutputInflectionPointGrade;

            if (K_CORNER == 0)
            {
                ConstantCurrentOutputInflectionPointGrade_ItemSource.Clear();
                ConstantCurrentOutputInflectionPointGrade_ItemSource.Add(new KeyAndValue
                {
                    Key = 1, DispalyName = 1.ToString() + ModeBase.GetLangStrEx("级", "chip_level1")
                });
                ConstantCurrentOutputInflectionPointGrade_ItemSource.Add(new KeyAndValue
                {
                    Key = 2, DispalyName = 2.ToString() + ModeBase.GetLangStrEx("级", "chip_level1")
                });
                ConstantCurrentOutputInflectionPointGrade_ItemSource.Add(new KeyAndValue
                {
                    Key = 3, DispalyName = 3.ToString() + ModeBase.GetLangStrEx("级", "chip_level1")
                });
                ConstantCurrentOutputInflectionPointGrade_ItemSource.Add(new KeyAndValue
                {
                    Key = 4, DispalyName = 4.ToString() + ModeBase.GetLangStrEx("级", "chip_level1")
                });
                ConstantCurrentOutputInflectionPointGrade_ItemSource.Add(new KeyAndValue
                {
                    Key = 5, DispalyName = 5.ToString() + ModeBase.GetLangStrEx("级", "chip_level1")
                });
            }
            else
            {
                ConstantCurrentOutputInflectionPointGrade_ItemSource.Clear();
                ConstantCurrentOutputInflectionPointGrade_ItemSource.Add(new KeyAndValue
                {
                    Key = 0, DispalyName = 0.ToString() + ModeBase.GetLangStrEx("级", "chip_level1")
                });
                ConstantCurrentOutputInflectionPointGrade_ItemSource.Add(new KeyAndValue
                {
                    Key = 1, DispalyName = 1.ToString() + ModeBase.GetLangStrEx("级", "chip_level1")
                });
                ConstantCurrentOutputInflectionPointGrade_ItemSource.Add(new KeyAndValue
                {
                    Key = 2, DispalyName = 2.ToString() + ModeBase.GetLangStrEx("级", "chip_level1")
                });
                ConstantCurrentOutputInflectionPointGrade_ItemSource.Add(new KeyAndValue
                {
                    Key = 3, DispalyName = 3.ToString() + ModeBase.GetLangStrEx("级", "chip_level1")
                });
                ConstantCurrentOutputInflectionPointGrade_ItemSource.Add(new KeyAndValue
                {
                    Key = 4, DispalyName = 4.ToString() + ModeBase.GetLangStrEx("级", "chip_level1")
                });
            }

            RConstantCurrentOutputInflectionPointGrade = temp;
            GConstantCurrentOutputInflectionPointGrade = tempG;
            BConstantCurrentOutputInflectionPointGrade = tempB;
        }

        /// <summary>
        /// Wraps one field change in a single-item list; highBit becomes StartBitIndex and lowBit
        /// EndBitIndex, and nothing happens when no handler is attached to UCPropertyNotify.
        /// </summary>
        private void UpdateAdvanceUIValue(int index, RGBType type, int highBit, int lowBit, int value)
        {
            var Notify = new List<UCPropertyNotifyModel>();
            Notify.Add(new UCPropertyNotifyModel
                { Index = index, RGBType = type, StartBitIndex = highBit, EndBitIndex = lowBit, Value = value });

            UCPropertyNotify?.Invoke(Notify);
        }

        /// <summary>
        /// Keys 0 to 2 are displayed as 1 to 3 plus the localized mode suffix, so key 0 shows the
        /// first mode; all three colour selections are read before Clear and written back
        /// afterwards.
        /// </summary>
        private void InitCouplingModes()
        {
            var tempCouplingR = CouplingModeR;
            var tempCouplingG = CouplingModeG;
            var tempCouplingB = CouplingModeB;

            CouplingModes.Clear();
            CouplingModes.Add(new KeyAndValue
            {
                Key = 0, DispalyName = 1.ToString() + ModeBase.GetLangStrEx("模式", "Burn_Mode")
            });
            CouplingModes.Add(new KeyAndValue
            {
                Key = 1, DispalyName = 2.ToString() + ModeBase.GetLangStrEx("模式", "Burn_Mode")
            });
            CouplingModes.Add(new KeyAndValue
            {
                Key = 2, DispalyName = 3.ToString() + ModeBase.GetLangStrEx("模式", "Burn_Mode")
            });

            CouplingModeR = tempCouplingR;
            CouplingModeG = tempCouplingG;
            CouplingModeB = tempCouplingB;
        }

        /// <summary>
        /// Builds eight fixed, unlocalized entries with keys 0 to 7, where the Imax label for key k
        /// equals 2.3125 mA × (8 - k), e.g. key 3 shows 11.5625 mA. Only the red selection is read
        /// before Clear and written back.
        /// </summary>
        private void InitMaxOutputCurrentModes()
        {
            var tempMaxOutputCurrentR = MaxOutputCurrentR;

            MaxOutputCurrentModes.Clear();

            MaxOutputCurrentModes.Add(new KeyAndValue
            {
                Key = 0, DispalyName = "REXT=13.7kΩ，Imax=18.5mA"
            });
            MaxOutputCurrentModes.Add(new KeyAndValue
            {
                Key = 1, DispalyName = "REXT=12.1kΩ，Imax=16.1875mA"
            });
            MaxOutputCurrentModes.Add(new KeyAndValue
            {
                Key = 2, DispalyName = "REXT=11.0kΩ，Imax=13.875mA"
            });
            MaxOutputCurrentModes.Add(new KeyAndValue
            {
                Key = 3, DispalyName = "REXT=9.53kΩ，Imax=11.5625mA"
            });
            MaxOutputCurrentModes.Add(new KeyAndValue
            {
                Key = 4, DispalyName = "REXT=8.25kΩ，Imax=9.25mA"
            });
            MaxOutputCurrentModes.Add(new KeyAndValue
            {
                Key = 5, DispalyName = "REXT=6.81kΩ，Imax=6.9375mA"
            });
            MaxOutputCurrentModes.Add(new KeyAndValue
            {
                Key = 6, DispalyName = "REXT=5.49kΩ，Imax=4.625mA"
            });
            MaxOutputCurrentModes.Add(new KeyAndValue
            {
                Key = 7, DispalyName = "REXT=4.22kΩ，Imax=2.3125mA"
            });

            MaxOutputCurrentR = tempMaxOutputCurrentR;
        }

        /// <summary>
        /// Takes bit 6 of IRFE as FEH and bits 5 to 0 as FEL, ignoring higher bits, and returns
        /// (61·FEH + FEL + 36)·((Lagin − 1)·0.8 + 1)/160 formatted with two decimals. For example,
        /// IRFE 0x7F gives FEH 1 and FEL 63, so 160·1.8/160 with Lagin 2 returns "1.80".
        /// </summary>
        private static string UpdateGainRG(ushort IRFE, byte Lagin)
        {
            var FEH = UShortOperation.GetBitsValue(IRFE, 6, 6);
            var FEL = UShortOperation.GetBitsValue(IRFE, 5, 0);
            var result = (61 * FEH + FEL + 36) * ((Lagin - 1) * 0.8f + 1) / 160;
            return result.ToString("F2");
        }
    }
}
