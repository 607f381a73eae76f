/*
 * Adapts one chip type's register set and capability parameters to the shared receiver card, as a
 * plugin driven by base-class hooks. The card and chip settings come from the `CommonConstValue`
 * singleton. Frequency-list edits, transfer-state changes and smart-setting steps all rewrite the
 * same two stores: the card's `ChipRegisterGroups` array and the `Register` view models.
 * Smart-setting steps rerun `Chip_DP3375S_Caculator`, then pack `RefNumPerVs - 1` into register
 * groups 13 and 1. Channel-color selection writes groups 3 and 24 and the smart-setting step
 * state, rebuilds the display buffer and sends registers and codes to hardware.
 */
#region usings

using Chip_DP3375S_Pro.SmartSettings;
using Chip_DP3375S_Pro.SupportFrequency2_1;
using Chip_DP3375S_Pro.ViewModel;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Log;
using Common.Public.Enums;
using Common.SmartSetting.CommonData;
using Common.SmartSetting.Interface;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ArrayOfDPChipsSetting;
using Nova.DMLayer.Object.Cabinet;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SampleFrameWork.Common;
using Nova.SILayer.HardwareWrapper;
using ScanBoardAccessor;
using ScanBoardAccessor.Opration;
using SI.ControllerMode.Equipment;
using Singleton;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Controls;
using CommonData = Common.SmartSetting.CommonData;
// ReSharper disable RedundantUsingDirective

#endregion

namespace Chip_DP3375S_Pro.SupportFrequency
{
    /// <summary>
    /// Registers the class as a chip plugin. The UI and capability types are named as
    /// "assembly,type" strings, and the frequency-version enum matches the `VsFreqVersion` override
    /// below.
    /// </summary>
    [ChipPluginAttribute("DP3375S", "1", true, "1.0.0.1", "222222", MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent",
        AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY2",
        UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCharp", VsFreqVersion = FreVerionEnum._VsFreV2_0)]
    public class Chip_DP3375S : ChipAbstract2<Chip_DP3375S_Capability>, ICommunication2, IConvertChipReadDataFromScanBoard, ICommonCbbInterface, IChipSmartSettingStepFactory
    {

        /// <summary>
        /// Receiver card captured at construction, and the target of most register edits.
        /// `GetDefaultRegister`, `SetChipRegister` and the channel-color method read
        /// `CommonConstValue.Instance.ReceiverCardInstance` at call time instead, so they see a
        /// replaced instance while this field keeps the one captured here.
        /// </summary>
        private ReceiverCard _receiverCard;
        /// <summary>
        /// Chip settings passed to every `Chip_DP3375S_Caculator.UpdateCapability` call and to the
        /// byte patch in `IReplacecbbAddress`, which uses its `K_ROW_EDGE`.
        /// </summary>
        private DPChipsSetting _chipSetting;
        
        /// <summary>
        /// Reported as 2.0 to match the `_VsFreV2_0` value given in the plugin attribute.
        /// </summary>
        public override float VsFreqVersion => 2.0f;
        
        /// <summary>
        /// Both fields are read from the singleton only here. After `ClearReferences` they are
        /// null, and any method that dereferences them would then throw.
        /// </summary>
        public Chip_DP3375S()
        {
            _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
            _chipSetting = CommonConstValue.Instance.DPChipsSetting;
        }
        /// <summary>
        /// Drops this class's two references before the base clears its own.
        /// </summary>
        protected override void ClearReferences()
        {
            _receiverCard = null;
            _chipSetting  = null;
            base.ClearReferences();
        }

        /// <summary>
        /// Each capability in `CardParam` releases its own references before the base clears the
        /// collection.
        /// </summary>
        protected override void ClearCardParamReferences()
        {
            foreach (Chip_DP3375S_Capability param in CardParam)
            {
                param.ClearReferences();
            }
            base.ClearCardParamReferences();
        }

        /// <summary>
        /// Only register views whose `DataContext` is a `UC_DP3375S_ExtendViewModel` are cleared
        /// here; a null or empty `Register` skips the loop, and the base call still runs.
        /// </summary>
        protected override void ClearRegisterVMReferences()
        {
            if (Register?.Count > 0)
            {
                foreach (RegisterModel registerModel in Register)
                {
                    // 获取UC_Resister的DataContext（即UC_DP3375S_ExtendViewModel）并清理
                    if (registerModel.UC_Resister?.DataContext is UC_DP3375S_ExtendViewModel vm)
                    {
                        vm.ClearReferences();
                    }
                }
            }
            base.ClearRegisterVMReferences();
        }

        /// <summary>
        /// The base patches the buffer first. A null buffer, or one shorter than 512 bytes, is
        /// returned without the three chip-specific bytes.
        /// </summary>
        public override void IReplace02Address(ref byte[] data, bool isSmartMode = false)
        {
            base.IReplace02Address(ref data, isSmartMode);
            if (data == null || data.Length < 512) return;
            
            data[402] = 6;
            // Bit 1 of group 10's `Red` picks the byte: for example, `Red` = 2 has bit 1 set and
            // gives 85, while `Red` = 1 gives 84.
            data[425] = (byte)(UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[10].Red, 1, 1) == 1 ? 85 : 84);
            data[493] = 1;
        }        

        /// <summary>
        /// `SetParamStatus` runs both before and after `UpdateDecodeParamRange`, so the status
        /// shown reflects the updated range. Only the selected capability is touched.
        /// </summary>
        public override void AfterInitParam()
        {
            CardParam[SelectIndex].SetParamStatus();
            CardParam[SelectIndex].UpdateDecodeParamRange();
            CardParam[SelectIndex].SetParamStatus();
        }

        /// <summary>
        /// The base runs first, then `ScanNum` is taken from the first module's `ScanType`, so
        /// `ModuleInfos` must hold at least one entry for every state.
        /// </summary>
        public override void InitParam(TransferState transferState)
        {
            base.InitParam(transferState);
            ScanNum = (uint)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            switch (transferState)
            {
                //点击读屏
                case TransferState.ReadBox:
                    // A box read reinitializes only capability 0, from the first register list and
                    // the first frequency default with the last flag true. Presets and grain sync
                    // then follow from it.
                    CardParam[0].Init(this, Register[0].Registers, FrequencyDefaults[0], true);
                    UpdateAllPreinstallsParams();
                    UpdateGrainSync();
                    break;
                //点击切换帧率
                case TransferState.Frequency:
                    UpdateAllPreinstallsParams();
                    break;
                //点击应用，或智能配置后保存参数的时候
                case TransferState.SaveData:
                // Register values are saved to the card before the UI parameters, so where the two
                // overlap the UI values win. The capability is recomputed and its status refreshed
                // last.
                case TransferState.Apply:
                    SaveRegisterDataToReceiver(_receiverCard);
                    CardParam[SelectIndex].SaveUIParamToReceiverCard();
                    CardParam[SelectIndex].UpdateCapability();
                    CardParam[SelectIndex].SetParamStatus();
                    break;
                case TransferState.WriteFile:
                    // The maximum is the largest `FixedValue` among the defaults: for example,
                    // defaults of 60 and 120 give 120. With a null or empty list it falls back to
                    // 60.
                    _receiverCard.ConstData.CabinetConstructionInfo.VsFreMax = FrequencyDefaults?.Count > 0 ? FrequencyDefaults.Max(x => x.FixedValue) : 60;
                    // Writing a file syncs the registers instead of saving them, then stores the
                    // UI parameters and recomputes the capability the same way as Apply.
                    SyncRegisterDataToReceiver(_receiverCard);
                    CardParam[SelectIndex].SaveUIParamToReceiverCard();
                    CardParam[SelectIndex].UpdateCapability();
                    // 智能设置未完成时，用 ChannelIndex 覆盖第一个频率的寄存器
                    if (CommonData.SmartSettingConstValue.Instance?.NextStepParamInstance != null
                        && CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex > 0
                        && !CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.IsSmartSettingCompleted
                        && (Register?.Count > 0 && Register[0].Registers.Count > 24))
                    {
                        var ch = CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex;
                        // `ChannelIndex` counts from 1 and the register field from 0: channel 3
                        // writes 2 into bits 15..0 of entry 3.
                        var ic = ch - 1;
                        // 寄存器索引4(LogicalData) - 锁定ChannelIndex，防止被ReadBox/UpdateAllPreinstallsParams覆盖
                        Register[0].Registers[3].V = UIntOperation.SetBitsValue(Register[0].Registers[3].V, 15, 0, (ushort)ic);
                        // 寄存器索引25(PowerOnU0588Cmd) - 锁定通道颜色
                        Register[0].Registers[24].R = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red;
                        Register[0].Registers[24].G = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green;
                        Register[0].Registers[24].B = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue;
                        // Entry 24 gets the fixed `V` of 24 here, as in every other path below
                        // that sets the channel colors.
                        Register[0].Registers[24].V = 24;
                        // 直接赋值到ConstData，避免被SyncRegisterDataToReceiver覆盖
                        _receiverCard.ConstData.ChipRegisterGroups[3].VRed = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[3].VRed, 15, 0, (ushort)ic);
                        _receiverCard.ConstData.ChipRegisterGroups[24].Red = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red;
                        _receiverCard.ConstData.ChipRegisterGroups[24].Green = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green;
                        _receiverCard.ConstData.ChipRegisterGroups[24].Blue = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue;
                        _receiverCard.ConstData.ChipRegisterGroups[24].VRed = 24;
                    }
                    
                    break;
            }
        }

        /// <summary>
        /// Builds a new register model with a fresh extend control. With no existing `Register` it
        /// reads every group from the card; otherwise it copies the selected model. Displayed
        /// indexes count from 1.
        /// </summary>
        public override RegisterModel GetDefaultRegister()
        {
            var registerModel = new RegisterModel
            {
                UC_Resister = new UC_DP3375S_Extend(),
                Registers = new List<Register>()
            };

            registerModel.Init();

            List<Register> registers = new List<Register>();
            if (Register == null || Register.Count == 0)
            {
                for (var i = 0; i < CommonConstValue.Instance.ReceiverCardInstance.ConstData.ChipRegisterGroups.Length;
                     i++)
                {
                    RegValueGroup regValueGroup = CommonConstValue.Instance.ReceiverCardInstance.ConstData.ChipRegisterGroups[i];
                    Register register = new Register();
                    // Each register is wired to the control's view-model setter. A register is
                    // added only when the control exists, and to both the model and the local
                    // list.
                    if (registerModel.UC_Resister != null)
                    {
                        register.ActionValue = ((IUCPropertyNotify)registerModel.UC_Resister.DataContext).SetUCPropertyValue;
                        register.Index = i + 1;
                        register.IndexMsg = (i + 1).ToString();
                        register.R = regValueGroup.Red;
                        register.G = regValueGroup.Green;
                        register.B = regValueGroup.Blue;
                        register.V = regValueGroup.VRed;
                        register.IsScan02Reg = true;
                        registerModel.AddRegister(register);
                        registers.Add(register);
                    }
                }
            }
            else
            {
                // New `Register` objects receive copied R/G/B/V values, so later edits to the
                // returned model do not change the selected one.
                var registerModel1 = Register[SelectIndex];
                for (var j = 0; j < registerModel1.Registers.Count; j++)
                {
                    Register register1 = registerModel1.Registers[j];
                    Register register = new Register();
                    if (registerModel.UC_Resister != null)
                    {
                        register.ActionValue = ((IUCPropertyNotify)registerModel.UC_Resister.DataContext).SetUCPropertyValue;
                        register.Index = j + 1;
                        register.IndexMsg = (j + 1).ToString();
                        register.R = register1.R;
                        register.G = register1.G;
                        register.B = register1.B;
                        register.V = register1.V;
                        register.IsScan02Reg = true;
                        registers.Add(register);
                        registerModel.AddRegister(register);
                    }
                }
            }

            // 智能设置未完成时，用 ChannelIndex 覆盖第一个频率的寄存器（本地列表，不修改磁盘文件）
            if (CommonData.SmartSettingConstValue.Instance?.NextStepParamInstance != null
                && CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex > 0
                && !CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.IsSmartSettingCompleted
                && registers.Count > 24)
            {
                var ch = CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex;
                var ic = ch - 1;
                // 寄存器索引4(LogicalData) - 锁定ChannelIndex，防止被ReadBox/UpdateAllPreinstallsParams覆盖
                if (registers.Count > 3)
                {
                    registers[3].V = UIntOperation.SetBitsValue(registers[3].V, 15, 0, (ushort)ic);
                }
                // 寄存器索引25(PowerOnU0588Cmd) - 锁定通道颜色
                if (registers.Count > 24 && CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red > 0)
                {
                    registers[24].R = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red;
                    registers[24].G = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green;
                    registers[24].B = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue;
                    registers[24].V = 24;
                }
                // 同步修改底层寄存器数组（用于后续操作）
                var rc = CommonConstValue.Instance.ReceiverCardInstance;
                if (rc?.ConstData?.ChipRegisterGroups != null && rc.ConstData.ChipRegisterGroups.Length > 24)
                {
                    rc.ConstData.ChipRegisterGroups[3].VRed = UIntOperation.SetBitsValue(rc.ConstData.ChipRegisterGroups[3].VRed, 15, 0, (ushort)ic);
                    rc.ConstData.ChipRegisterGroups[24].Red = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red;
                    rc.ConstData.ChipRegisterGroups[24].Green = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green;
                    rc.ConstData.ChipRegisterGroups[24].Blue = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue;
                    rc.ConstData.ChipRegisterGroups[24].VRed = 24;
                }
            }

            ((IUCPropertyNotify)registerModel.UC_Resister.DataContext).SetAllRegisterToNormalMode(registers);
            return registerModel;
        }
        
        /// <summary>
        /// The base appends the new capability. It is then initialized from the selected register
        /// list and the frequency default at its own index, which must exist after the base call.
        /// </summary>
        public override void AddItem(AddFrequencyModel addFrequencyModel)
        {
            base.AddItem(addFrequencyModel);
            // 初始化刷新率
            CardParam[CardParam.Count - 1].Init(this, Register[SelectIndex].Registers, FrequencyDefaults[CardParam.Count - 1]);
            UpdateGrainSync();
        }

        /// <summary>
        /// An edit whose frequency is not found (a negative index) is ignored, and grain sync is
        /// skipped.
        /// </summary>
        public override void EditItem(AddFrequencyModel addFrequencyModel)
        {
            int selectedFrequencyIndex = FindSelectedFrequencyIndex(addFrequencyModel);
            if (selectedFrequencyIndex < 0)
            {
                return;
            }
            CardParam[selectedFrequencyIndex].Update(_receiverCard, addFrequencyModel);
            UpdateGrainSync();
        }        

        /// <summary>
        /// The base runs even for a negative index; grain sync runs only for a non-negative one.
        /// </summary>
        public override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            if (index < 0)
            {
                return;
            }
            UpdateGrainSync();
        }

        /// <summary>
        /// The copy is initialized from the register list at its own index, not `SelectIndex` as
        /// `AddItem` uses, and from the model itself. Its capability is then recomputed for the
        /// model's `FixedValue`; grain sync is not run.
        /// </summary>
        public override void CopyItem(AddFrequencyModel addFrequencyModel)
        {
            base.CopyItem(addFrequencyModel);
            ICapabilityBase value = CardParam[CardParam.Count - 1];
            if (value != null)
            {
                // 初始化刷新率
                value.Init(this, Register[CardParam.Count - 1].Registers, addFrequencyModel, false);
                value.UpdateCapability(addFrequencyModel.FixedValue);
            }
        }

        /// <summary>
        /// Unlike `IReplace02Address`, a null buffer or one shorter than 1024 bytes is returned
        /// before the base patch. Otherwise the base patch runs and `ChipHelper` then applies the
        /// chip data with the row-edge setting.
        /// </summary>
        public override void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
        {
            if (data == null || data.Length < 1024) return;
            base.IReplacecbbAddress(data, isSmartMode);
            ChipHelper.IReplacecbbData(data, _receiverCard, _chipSetting.K_ROW_EDGE);
        }

        /// <summary>
        /// Parsing is delegated to the version-2.1 routine. `Blackfield` is then taken from
        /// `BlankOptPreSet` when the parsed card carries capability parameters.
        /// </summary>
        public override void AnalysisChipRelatedData(Nova.DMLayer.Object.Cabinet.CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, ref Nova.DMLayer.Object.ScanBoard.ReceiverCard card)
        {
            AnalysisChipRelatedDataV2_1(readScanBoardParam, ref card);
            if (card?.ConstData != null && card.ConstData.CapabilityParam != null)
            {
                Blackfield = (int)card.ConstData.CapabilityParam.BlankOptPreSet;
            }
        }

        /// <summary>
        /// After the base save, the duty ratio is stored as a whole percentage. For example,
        /// `DclkHigh` 3 and `DclkUnitCycle` 8 give 3 / 8 × 100 = 37.5, which the `uint` cast
        /// truncates to 37.
        /// </summary>
        public override void SaveRegisterDataToReceiver(ReceiverCard receiverCard, int selectIndex = -1)
        {
            base.SaveRegisterDataToReceiver(receiverCard, selectIndex);
            // 保存伴点时钟占空比
            // DclkHighRatio = DclkHigh/DclkUnitCycle
            receiverCard.ConstData.CapabilityParam.DclkHighRatio = (uint)((float)receiverCard.ConstData.CapabilityParam.DclkHigh * 1f / receiverCard.ConstData.CapabilityParam.DclkUnitCycle * 100);
        }
        
        /// <summary>
        /// Order matters here. The bad-point snapshot is copied and adjusted first. Two buffers are
        /// then built from the card: display and bad point. Each gets the cbb patch, and the
        /// bad-point buffer gets its extra patch. The low-power snapshot is taken last, so it
        /// captures the groups as they stand after `SetBadPointRegiser`.
        /// </summary>
        public void SetRegisterBadPoint(bool isSmartMode = false)
        {
            _receiverCard.ConstData.ChipRegisterBadPoint = ChipHelper.CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups);
            ChipHelper.SetBadPointRegiser(_receiverCard);
            _receiverCard.Scanboard02Info.SendDataDisplay = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataDisplay, false);
            _receiverCard.Scanboard02Info.SendDataBadPoint = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataBadPoint, false);
            IReplacecbbBadPoint(_receiverCard.Scanboard02Info.SendDataBadPoint);
            _receiverCard.ConstData.ChipRegisterLatPower = CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups);
        }
        
        /// <summary>
        /// Builds a new array of the same length with each group cloned. A null element would throw
        /// on `Clone`.
        /// </summary>
        private static RegValueGroup[] CopyRegValueGroup(RegValueGroup[] regValueGroups)
        {
            RegValueGroup[] chipRegisterLowPower = new RegValueGroup[regValueGroups.Length];
            for (var i = 0; i < regValueGroups.Length; i++)
            {
                chipRegisterLowPower[i] = regValueGroups[i].Clone();
            }
            return chipRegisterLowPower;
        }
        
        /// <summary>
        /// Reapplies the cbb patch, then sets byte 123 to 19, so a bad-point buffer gets the same
        /// patch as display plus that byte.
        /// </summary>
        private void IReplacecbbBadPoint(byte[] data)
        {
            IReplacecbbAddress(data, false);
            data[123] = 19;
        }

        /// <summary>
        /// The steps run in this order: base fill; channel lock from the smart-setting state;
        /// data-group and shift counts chosen by driver type; step marked complete; capability
        /// recomputed at 20; address extend set to 5; VS count packed into groups 13 and 1 in both
        /// the card and the selected view registers. Always returns true.
        /// </summary>
        public override bool FilledModuleInfoToScanBoardProperty()
        {
            base.FilledModuleInfoToScanBoardProperty();
            if (CommonData.SmartSettingConstValue.Instance.NextStepParamInstance != null && CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex > 0)
            {
                _receiverCard.ConstData.ChipRegisterGroups[24].Red = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red;
                _receiverCard.ConstData.ChipRegisterGroups[24].Green = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green;
                _receiverCard.ConstData.ChipRegisterGroups[24].Blue = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue;
                _receiverCard.ConstData.ChipRegisterGroups[24].VRed = 24;
                // 直接写偏移3和24的内存
                _receiverCard.ConstData.ChipRegisterGroups[3].VRed = (uint)(CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex - 1);
                // The view registers are updated only when the selected list exists and has more
                // than 24 entries.
                if (Register != null && Register.Count > 0 && Register[SelectIndex] != null && Register[SelectIndex].Registers != null && Register[SelectIndex].Registers.Count > 24)
                {
                    Register[SelectIndex].Registers[3].V = UIntOperation.SetBitsValue(Register[SelectIndex].Registers[3].V, 15, 0, (ushort)(CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex - 1));
                    Register[SelectIndex].Registers[24].R = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red;
                    Register[SelectIndex].Registers[24].G = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green;
                    Register[SelectIndex].Registers[24].B = (uint)CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue;
                    Register[SelectIndex].Registers[24].V = 24;
                }
            }
            
            // A 32-data driver type gives 32 logical data groups and a shift count of 960; every
            // other type gives 16 and 320.
            if (_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType ==
                ModuleScreenDriverType.NormalChipType_32Data)
            {
                _receiverCard.VarData.LogicalDataGroupCount = 32;
                _receiverCard.ConstData.CapabilityParam.ShiftUnitCount = 960;
            }
            else
            {
                _receiverCard.VarData.LogicalDataGroupCount = 16;
                _receiverCard.ConstData.CapabilityParam.ShiftUnitCount = 320;
            }
            if (CommonData.SmartSettingConstValue.Instance.NextStepParamInstance != null)
            {
                // Marking the step complete switches off the overrides in `InitParam` `WriteFile`
                // and `GetDefaultRegister`, which check `!IsSmartSettingCompleted`.
                CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.IsSmartSettingCompleted = true;
            }
            var chipCapability = new Chip_DP3375S_Caculator();
            chipCapability.UpdateCapability<ModuleChipType>(_receiverCard, 20, false, _chipSetting);
            _receiverCard.ConstData.CapabilityParam.AddrExtend = 5;
            // `RefNumPerVs` is read after the calculator call, so any value the calculator stored
            // there is what gets packed.
            var refSumPerVS = (int)_receiverCard.ConstData.CapabilityParam.RefNumPerVs;
            // `RefNumPerVs - 1` is split into two fields: bit 7 goes to group 13 bit 7, and the
            // low seven bits go to group 1 bits 6..0. For example, 200 gives 199 = 0b11000111, so
            // group 13 bit 7 becomes 1 and group 1 gets 71.
            _receiverCard.ConstData.ChipRegisterGroups[13].Red = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[13].Red, 7, 7, (byte)((refSumPerVS - 1) >> 7));
            _receiverCard.ConstData.ChipRegisterGroups[13].Green = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[13].Green, 7, 7, (byte)((refSumPerVS - 1) >> 7));
            _receiverCard.ConstData.ChipRegisterGroups[13].Blue = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[13].Blue, 7, 7, (byte)((refSumPerVS - 1) >> 7));

            _receiverCard.ConstData.ChipRegisterGroups[1].Red = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Red, 6, 0, (byte)((refSumPerVS - 1) & 0x7F));
            _receiverCard.ConstData.ChipRegisterGroups[1].Green = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Green, 6, 0, (byte)((refSumPerVS - 1) & 0x7F));
            _receiverCard.ConstData.ChipRegisterGroups[1].Blue = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Blue, 6, 0, (byte)((refSumPerVS - 1) & 0x7F));
            // The selected view registers get the same split. Unlike the channel block above, this
            // indexes `Register[SelectIndex]` without checking that it exists.
            Register[SelectIndex].Registers[13].R = UIntOperation.SetBitsValue(Register[SelectIndex].Registers[13].R, 7, 7, (byte)((refSumPerVS - 1) >> 7));
            Register[SelectIndex].Registers[13].G = UIntOperation.SetBitsValue(Register[SelectIndex].Registers[13].G, 7, 7, (byte)((refSumPerVS - 1) >> 7));
            Register[SelectIndex].Registers[13].B = UIntOperation.SetBitsValue(Register[SelectIndex].Registers[13].B, 7, 7, (byte)((refSumPerVS - 1) >> 7));
            Register[SelectIndex].Registers[1].R = UIntOperation.SetBitsValue(Register[SelectIndex].Registers[1].R, 6, 0, (byte)((refSumPerVS - 1) & 0x7F));
            Register[SelectIndex].Registers[1].G = UIntOperation.SetBitsValue(Register[SelectIndex].Registers[1].G, 6, 0, (byte)((refSumPerVS - 1) & 0x7F));
            Register[SelectIndex].Registers[1].B = UIntOperation.SetBitsValue(Register[SelectIndex].Registers[1].B, 6, 0, (byte)((refSumPerVS - 1) & 0x7F));



            return true;
        }

        /// <summary>
        /// After the scan setting: base step; channel lock from the passed step parameters; first
        /// frequency default forced to 60; capability recomputed at 60; scan row count and VS count
        /// packed into the card's groups only. The view registers are not touched here.
        /// </summary>
        public override bool UpdateScanBoardParamAfterScanSetting(AutoSetStepParam param)
        {
            base.UpdateScanBoardParamAfterScanSetting(param);
            if (param != null && param.ChannelIndex > 0)
            {
                // Uses the passed parameter object, not the shared smart-setting instance; for
                // example, `ChannelIndex` 5 writes 4 into group 3 bits 15..0.
                var ic = param.ChannelIndex - 1;
                _receiverCard.ConstData.ChipRegisterGroups[24].Red = (uint)param.ChannelReg_Red;
                _receiverCard.ConstData.ChipRegisterGroups[24].Green = (uint)param.ChannelReg_Green;
                _receiverCard.ConstData.ChipRegisterGroups[24].Blue = (uint)param.ChannelReg_Blue;
                _receiverCard.ConstData.ChipRegisterGroups[24].VRed = 24;
                _receiverCard.ConstData.ChipRegisterGroups[3].VRed = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[3].VRed, 15, 0, (ushort)ic);
            }
            
            FrequencyDefaults[0].FixedValue = 60;
            //根据刷新率修改寄存器的数据
            var chipCapability = new Chip_DP3375S_Caculator();
            chipCapability.UpdateCapability<bool>(_receiverCard, 60f, false, _chipSetting);
            //行数需要重新计算并放到大寄存器
            byte scanNum = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            // The row field holds `ScanType` minus one in bits 6..0 of group 0 for each color: a
            // `ScanType` of 32 stores 31.
            _receiverCard.ConstData.ChipRegisterGroups[0].Red = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[0].Red, 6, 0, (ushort)(scanNum - 1));
            _receiverCard.ConstData.ChipRegisterGroups[0].Green = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[0].Green, 6, 0, (ushort)(scanNum - 1));
            _receiverCard.ConstData.ChipRegisterGroups[0].Blue = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[0].Blue, 6, 0, (ushort)(scanNum - 1));
            //VS设定
            var refSumPerVS = (int)_receiverCard.ConstData.CapabilityParam.RefNumPerVs;
            // Same VS split as in `FilledModuleInfoToScanBoardProperty`: bit 7 of `RefNumPerVs -
            // 1` into group 13, the low seven bits into group 1.
            _receiverCard.ConstData.ChipRegisterGroups[13].Red = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[13].Red, 7, 7, (byte)((refSumPerVS - 1) >> 7));
            _receiverCard.ConstData.ChipRegisterGroups[13].Green = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[13].Green, 7, 7, (byte)((refSumPerVS - 1) >> 7));
            _receiverCard.ConstData.ChipRegisterGroups[13].Blue = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[13].Blue, 7, 7, (byte)((refSumPerVS - 1) >> 7));

            _receiverCard.ConstData.ChipRegisterGroups[1].Red = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Red, 6, 0, (byte)((refSumPerVS - 1) & 0x7F));
            _receiverCard.ConstData.ChipRegisterGroups[1].Green = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Green, 6, 0, (byte)((refSumPerVS - 1) & 0x7F));
            _receiverCard.ConstData.ChipRegisterGroups[1].Blue = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Blue, 6, 0, (byte)((refSumPerVS - 1) & 0x7F));
            return true;
        }

        /// <summary>
        /// After distribution, the capability is recomputed at 60 and the VS count repacked.
        /// Capability 0 then adjusts its register bits, and the channel mode is synced, all before
        /// the completion flag is cleared.
        /// </summary>
        public override bool UpdateScanBoardParamAfterDistributionFinish(AutoSetStepParam param)
        {
            base.UpdateScanBoardParamAfterDistributionFinish(param);
            var chipCapability = new Chip_DP3375S_Caculator();
            chipCapability.UpdateCapability<bool>(_receiverCard, 60f, false, _chipSetting);
            
            var refSumPerVS = (int)_receiverCard.ConstData.CapabilityParam.RefNumPerVs;
            _receiverCard.ConstData.ChipRegisterGroups[13].Red = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[13].Red, 7, 7, (byte)((refSumPerVS - 1) >> 7));
            _receiverCard.ConstData.ChipRegisterGroups[13].Green = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[13].Green, 7, 7, (byte)((refSumPerVS - 1) >> 7));
            _receiverCard.ConstData.ChipRegisterGroups[13].Blue = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[13].Blue, 7, 7, (byte)((refSumPerVS - 1) >> 7));
            _receiverCard.ConstData.ChipRegisterGroups[1].Red = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Red, 6, 0, (byte)((refSumPerVS - 1) & 0x7F));
            _receiverCard.ConstData.ChipRegisterGroups[1].Green = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Green, 6, 0, (byte)((refSumPerVS - 1) & 0x7F));
            _receiverCard.ConstData.ChipRegisterGroups[1].Blue = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Blue, 6, 0, (byte)((refSumPerVS - 1) & 0x7F));
            
            //设置当前实际行 减1
            CardParam[0].SetReg13Bit7To6();
            Chip_DP3375S_AutoSetProperty.SyncChannelModeAfterSmartSet(_receiverCard, _chipSetting);
            // 【智能设置完成】锁定通道设置，确保不会自动恢复
            if (CommonData.SmartSettingConstValue.Instance?.NextStepParamInstance != null)
            {
                // Setting this false lets the `WriteFile` and `GetDefaultRegister` overrides apply
                // again while `ChannelIndex` is positive.
                CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.IsSmartSettingCompleted = false;
                Debug.WriteLine("[智能设置完成] 通道设置已锁定，不再自动恢复");
            }
            return true;
        }

        /// <summary>
        /// The `card` argument goes only to the base. The recompute at 20 and all register writes
        /// act on `_receiverCard`.
        /// </summary>
        public override void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {
            base.UpdateScanParamBeforeReturnScanSetting(card);
            var chipCapability = new Chip_DP3375S_Caculator();
            chipCapability.UpdateCapability<bool>(_receiverCard, 20f, false, _chipSetting);
            // Both codes are read back from bytes 184 and 185 of the display buffer, the same
            // bytes `GetChannelColorSettingDataPackage` writes after rebuilding it.
            _receiverCard.ConstData.CapabilityParam.DataRGBCode = _receiverCard.Scanboard02Info.SendDataDisplay[184];
            _receiverCard.ConstData.CapabilityParam.ParallelMode = _receiverCard.Scanboard02Info.SendDataDisplay[185];
            //行数需要重新计算并放到大寄存器
            byte scanNum = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            _receiverCard.ConstData.ChipRegisterGroups[0].Red = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[0].Red, 6, 0, (ushort)(scanNum - 1));
            _receiverCard.ConstData.ChipRegisterGroups[0].Green = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[0].Green, 6, 0, (ushort)(scanNum - 1));
            _receiverCard.ConstData.ChipRegisterGroups[0].Blue = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[0].Blue, 6, 0, (ushort)(scanNum - 1));
            //VS设定
            var refSumPerVS = (int)_receiverCard.ConstData.CapabilityParam.RefNumPerVs;
            _receiverCard.ConstData.ChipRegisterGroups[13].Red = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[13].Red, 7, 7, (byte)((refSumPerVS - 1) >> 7));
            _receiverCard.ConstData.ChipRegisterGroups[13].Green = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[13].Green, 7, 7, (byte)((refSumPerVS - 1) >> 7));
            _receiverCard.ConstData.ChipRegisterGroups[13].Blue = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[13].Blue, 7, 7, (byte)((refSumPerVS - 1) >> 7));

            _receiverCard.ConstData.ChipRegisterGroups[1].Red = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Red, 6, 0, (byte)((refSumPerVS - 1) & 0x7F));
            _receiverCard.ConstData.ChipRegisterGroups[1].Green = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Green, 6, 0, (byte)((refSumPerVS - 1) & 0x7F));
            _receiverCard.ConstData.ChipRegisterGroups[1].Blue = UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Blue, 6, 0, (byte)((refSumPerVS - 1) & 0x7F));
        }

        /// <summary>
        /// Writes group 24's three color values and its `VRed` directly on the singleton's card.
        /// The view registers are not touched.
        /// </summary>
        public static void SetChipRegister(ushort R, ushort G, ushort B, ushort baseValue)
        {
            var receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
            receiverCard.ConstData.ChipRegisterGroups[24].Red = R;
            receiverCard.ConstData.ChipRegisterGroups[24].Green = G;
            receiverCard.ConstData.ChipRegisterGroups[24].Blue = B;
            receiverCard.ConstData.ChipRegisterGroups[24].VRed = baseValue;
        }
        
        // 获取通道颜色设置的数据包，包括并行模式、数据RGB码和寄存器值
        public override void GetChannelColorSettingDataPackage(byte value)
        {
            // Each tuple holds a parallel mode, a packed code word and the three group-24 color
            // values. The 18 entries are selected by the 1-based channel `value`.
            List<Tuple<int, ushort, ushort, ushort, ushort>> parallelModes = new List<Tuple<int, ushort, ushort, ushort, ushort>>();
            // 并行深度2，GBR-由刷新数据8的GBR数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(1, 0xE4E4, 0x1E18, 0x1E21, 0x1E06));
            // 并行深度2，BRG-由刷新数据8的BRG数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(1, 0xE4D8, 0x1E24, 0x1E09, 0x1E12));
            // 并行深度2，BGR-由刷新数据8的BGR数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(1, 0xE4E1, 0x1E09, 0x1E12, 0x1E24));
            // 并行深度2，RBG-由刷新数据8的RBG数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(1, 0xE4C9, 0x1E21, 0x1E06, 0x1E18));
            // 并行深度2，GRB-由刷新数据8的GRB数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(1, 0xE4D2, 0x1E06, 0x1E18, 0x1E21));
            // 并行深度2，RGB-由刷新数据8的RGB数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(1, 0xE4C6, 0x1E12, 0x1E24, 0x1E09));
            // 并行深度3，GBR-由刷新数据8的GBR数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(2, 0xE4E4, 0x1E18, 0x1E06, 0x1E21));
            // 并行深度3，BRG-由刷新数据8的BRG数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(2, 0xE4D8, 0x1E24, 0x1E12, 0x1E09));
            // 并行深度3，BGR-由刷新数据8的BGR数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(2, 0xE4E1, 0x1E09, 0x1E24, 0x1E12));
            // 并行深度3，RBG-由刷新数据8的RBG数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(2, 0xE4C9, 0x1E21, 0x1E18, 0x1E06));
            // 并行深度3，GRB-由刷新数据8的GRB数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(2, 0xE4D2, 0x1E06, 0x1E21, 0x1E18));
            // 并行深度3，RGB-由刷新数据8的RGB数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(2, 0xE4C6, 0x1E12, 0x1E09, 0x1E24));
            // 并行深度4，GBR-由刷新数据6的GBR数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(3, 0xE4FF, 0x1E40, 0x1E55, 0x1E6A));
            // 并行深度4，GBR-由刷新数据7的GBR数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(3, 0xD8FF, 0x1E40, 0x1E6A, 0x1E55));
            // 并行深度4，BRG-由刷新数据6的BRG数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(3, 0xE1FF, 0x1E55, 0x1E40, 0x1E6A));
            // 并行深度4，BRG-由刷新数据7的BRG数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(3, 0xC9FF, 0x1E55, 0x1E6A, 0x1E40));
            // 并行深度4，BGR-由刷新数据6的BGR数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(3, 0xD2FF, 0x1E6A, 0x1E40, 0x1E55));
            // 并行深度4，BGR-由刷新数据7的BGR数据决定
            parallelModes.Add(new Tuple<int, ushort, ushort, ushort, ushort>(3, 0xC6FF, 0x1E6A, 0x1E55, 0x1E40));
            
            var index2ParallelModes = new Dictionary<int, int>()
            {
                { 1, 12 }, { 12, 1 },
                { 2, 11 }, { 11, 2 },
                { 3, 10 }, { 10, 3 },
                { 4, 9 }, { 9, 4 },
                { 5, 7 }, { 7, 5 },
                { 13, 18 }, { 18, 13 },
                { 14, 17 }, { 17, 14 },
                { 15, 16 }, { 16, 15 }
            };
            
            // 总是从 parallelModes 中获取 index 对应的配置
            int index = value - 1;
            Nova.DMLayer.Object.ScanBoard.ReceiverCard receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
            
            // The code word's high byte becomes `ConcurrentRGBCode` and its low byte
            // `DataRGBCode`. For example, `value` 14 selects index 13 with 0xD8FF, giving 0xD8 and
            // 0xFF, and parallel mode 3.
            Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ConcurrentRGBCode = (byte)UShortOperation.GetBitsValue(parallelModes[index].Item2, 15, 8);
            receiverCard.ConstData.CapabilityParam.ParallelMode = (byte)parallelModes[index].Item1;
            receiverCard.ConstData.CapabilityParam.DataRGBCode = (byte)UShortOperation.GetBitsValue(parallelModes[index].Item2, 7, 0);
            SetChipRegister(parallelModes[index].Item3, parallelModes[index].Item4, parallelModes[index].Item5, 24);
            // Group 3 bits 15..0 receive the zero-based index, matching the `ChannelIndex - 1`
            // written by the other channel paths.
            receiverCard.ConstData.ChipRegisterGroups[3].VRed = UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[3].VRed, 15, 0, (ushort)index);

            // 同时更新 NextStepParamInstance 的通道值和寄存器值
            // 确保后续智能设置下发时，GetChannelColorSettingDataPackage 中的通道修改能正确被使用
            Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex = value;
            Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red = parallelModes[index].Item3;
            Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green = parallelModes[index].Item4;
            Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue = parallelModes[index].Item5;
            // Channels 13 to 18 (index 12 and up) set group 24 `Red` bit 6 to 1; lower channels
            // clear it. The bit is applied after `SetChipRegister`, so `ChannelReg_Red` above
            // keeps the table value without it.
            bool channelValueChanged = index >= 12; // 通道13及以后
            receiverCard.ConstData.ChipRegisterGroups[24].Red = UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[24].Red, 6, 6, (ushort)(channelValueChanged ? 1 : 0));

            // 正常流程恢复所有模组 ReplaceRgb
            // SyncRgbOrderToAllModules 已确保 ReplaceRgb 与 DataRGBCode 一致，无需再单独修改
            byte[] rgbOrderForReplace = Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ConcurrentRGBCode > 0
                ? Nova.DMLayer.Object.CabinetConstruction.ChannelColorRgbSyncHelper.ParsePackedRgbCode((byte)Common.SmartSetting.CommonData.SmartSettingConstValue.Instance.NextStepParamInstance.ConcurrentRGBCode)
                : null;
            Nova.DMLayer.Object.CabinetConstruction.ChannelColorRgbSyncHelper.SyncRgbOrderToAllModules(receiverCard, rgbOrderForReplace, value);
            
                        // 使用当前 ScanType 重新分配模组行，确保菜单切换后刷新数据 0-7 行内容正确
            // 例：切换到 1:16 时，DS6 会读取 ReceiverCard02AndScanBoard[i*8 + j] 来获取模组 i 第 j 行数据
            // 如果这里不重新分配，缓存可能包含旧扫描类型的数据
            receiverCard.Scanboard02Info.SendDataDisplay = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(receiverCard, true);
            // Bytes 184 and 185 are overwritten after the rebuild so the buffer carries the new
            // codes.
            receiverCard.Scanboard02Info.SendDataDisplay[184] = receiverCard.ConstData.CapabilityParam.DataRGBCode;
            receiverCard.Scanboard02Info.SendDataDisplay[185] = receiverCard.ConstData.CapabilityParam.ParallelMode;

            // 同步单模块基站地址0位置的ReplaceRgb
            receiverCard.Scanboard02Info.SendDataDisplay[126] = (byte)(
                (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[0] << 0) | 
                (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[1] << 2) |
                (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[2] << 4) | 
                (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[3] << 6));

            // Byte 174 receives the same packed value as byte 126.
            receiverCard.Scanboard02Info.SendDataDisplay[174] = (byte)(
                (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[0] << 0) | 
                (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[1] << 2) |
                (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[2] << 4) | 
                (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[3] << 6));

            // The buffer is patched by whichever chip is selected in the card's `ChipList`, if it
            // implements the cbb interface. This uses the default non-smart flag, even though the
            // rebuild above passed true.
            if (receiverCard.ChipList != null && receiverCard.SelectChipModelIndex >= 0 && 
                receiverCard.ChipList.Count > receiverCard.SelectChipModelIndex)
            {
                if (receiverCard.ChipList[receiverCard.SelectChipModelIndex] is ICommonCbbInterface chip)
                {
                    chip.IReplacecbbAddress(receiverCard.Scanboard02Info.SendDataDisplay);
                }
            }

            // 下发主通道颜色及相关参数到硬件
            try
            {
                // All send failures below are logged or written to debug output and never
                // rethrown. A missing sender ends the method without sending anything.
                if (SendScanBoardParameters.Instance == null)
                {
                    Debug.WriteLine("[Chip_DP3375S] SendScanBoardParameters.Instance is null in GetChannelColorSettingDataPackage");
                    return;
                }
                
                // 首先确保 Param 不为 null
                if (SendScanBoardParameters.Instance.Param == null)
                {
                    // One attempt is made to populate `Param` through `SetCommand(null)`; if
                    // `Param` is still null afterwards, the check below returns.
                    try
                    {
                        SendScanBoardParameters.Instance.SetCommand(null);  // 触发重新设置 SendParam
                    }
                    catch (Exception ex) 
                    {
                        Common.Log.LogHelper.WriteLog("Chip_DP3375S.GetChannelColorSettingDataPackage", ex, ErrLevel.INFO, PathEnum.Debug);
                        Debug.WriteLine("[Chip_DP3375S] Failed to call SetCommand: " + ex.Message);
                    }
                }
                
                if (SendScanBoardParameters.Instance.Param == null)
                {
                    Debug.WriteLine("[Chip_DP3375S] SendScanBoardParameters.Instance.Param is null after SetCommand attempt");
                    return;
                }
                
                if (receiverCard?.ConstData == null)
                {
                    Debug.WriteLine("[Chip_DP3375S] receiverCard.ConstData is null");
                    return;
                }
                
                if (receiverCard.ConstData.ChipRegisterGroups != null)
                {
                    // The full register array is serialized and sent to the main-channel address
                    // named in the comment below. Nothing is sent for a null or empty buffer.
                    byte[] regByteBuffer = ScanBoardOperate.ChipRegValuesToBytes(receiverCard.ConstData.ChipRegisterGroups);
                    if (regByteBuffer != null && regByteBuffer.Length > 0)
                    {
                        // EncryRegisterIntelligentColorSettings
                        // 0x1B000020；副通道设置
                        // 0x1B000000：主通道设置；
                        SendScanBoardParameters.Instance.Param.SendSmartColorEn(regByteBuffer, 0x1B000000);
                    }
                }
                
                if (receiverCard.ConstData.CapabilityParam != null)
                {
                    // `DataRGBCode` and `ParallelMode` go out as single bytes to two consecutive
                    // addresses, after the registers.
                    SendScanBoardParameters.Instance.Param.SendSmartColorEn(
                        new byte[] { receiverCard.ConstData.CapabilityParam.DataRGBCode },
                        0x020008B8);
                    SendScanBoardParameters.Instance.Param.SendSmartColorEn(
                        new byte[] { receiverCard.ConstData.CapabilityParam.ParallelMode },
                        0x020008B9);
                }
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog("Chip_DP3375S.GetChannelColorSettingDataPackage", ex, ErrLevel.INFO, PathEnum.Debug);
                Debug.WriteLine("[Chip_DP3375S] Exception in GetChannelColorSettingDataPackage: " + ex.Message + "\n" + ex.StackTrace);
            }
        }
    }
}
