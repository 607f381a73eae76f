using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.SmartSetting.CommonData;
using Common.SmartSetting.Enum;
using Common.SmartSetting.Interface;
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.Cabinet;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;

namespace Nova.SelnoTor.Plugins.ChipCommon.Abstracts
{
    /// <summary>
    /// Base of a driver-chip plug-in (the [ChipPlugin] class): a list of frame-rate presets
    /// (FrequencyDefaults), for each its register set (Register) and its capability (CardParam,
    /// of the chip's capability type T), the selected preset (SelectIndex), and the hooks the
    /// host calls (patches of the card's parameter blocks, smart setting, read-back) with the
    /// behaviour every chip shares; a chip overrides what it does differently.
    /// </summary>
    public abstract class ChipAbstract<T> : ObservableObject, IChipCommon, IReplace02Address, IChipSmartSettingStepFactory
        where T : ICapabilityBase, new()
    {
        private int _blackfield;

        [JsonIgnore]
        public UserControl MainWindow { get; set; }

        [JsonIgnore]
        public UserControl AddFrequency { get; set; }

        public ChipPluginAttribute ChipPlugin { get; set; }

        public List<AddFrequencyModel> FrequencyDefaults { get; set; } = new List<AddFrequencyModel>();

        public List<RegisterModel> Register { get; set; } = new List<RegisterModel>();

        public List<List<CodeRegister>> CodeRegister { get; set; } = new List<List<CodeRegister>>();

        public List<object> CodeChipList { get; set; } = new List<object>();

        /// <summary>Capability (frame-rate parameters) of each preset, in FrequencyDefaults order.</summary>
        public List<T> CardParam { get; set; } = new List<T>();

        public int SelectIndex { get; set; }

        /// <summary>Frame-rate framework version of the chip class.</summary>
        public virtual float VsFreqVersion => 1f;

        public string ModeName { get; set; }

        public object BPDataGroupExtendV3 { get; set; }

        public List<object> BPDataGroupExtend { get; set; }

        /// <summary>Scan count of the cabinet's modules.</summary>
        public uint ScanNum { get; set; }

        /// <summary>Blanking preset shared by all presets (µs).</summary>
        public virtual int Blackfield
        {
            get => _blackfield;
            set
            {
                _blackfield = value;
                RaisePropertyChanged(nameof(Blackfield));
            }
        }

        /// <summary>The card the chip works on: the shared receiving card.</summary>
        protected ReceiverCard Card => CommonConstValue.Instance.ReceiverCardInstance;

        #region presets

        /// <summary>
        /// Builds what is missing: a 60 Hz preset when there is none, a register set per preset
        /// (GetDefaultRegister) and a capability per preset, each initialised on its preset.
        /// </summary>
        public virtual void InitParam(TransferState transferState)
        {
            FrequencyDefaults = FrequencyDefaults ?? new List<AddFrequencyModel>();
            Register = Register ?? new List<RegisterModel>();
            CardParam = CardParam ?? new List<T>();
            if (FrequencyDefaults.Count == 0)
            {
                FrequencyDefaults.Add(new AddFrequencyModel { FrequencyType = FrequencyTypeEnum.Fixed, FixedValue = 60f });
            }
            while (Register.Count < FrequencyDefaults.Count)
            {
                Register.Add(GetDefaultRegister());
            }
            for (int i = 0; i < FrequencyDefaults.Count; i++)
            {
                bool isFirst = i >= CardParam.Count;
                if (isFirst)
                {
                    CardParam.Add(new T());
                }
                CardParam[i].Init(this, Register[i].Registers, FrequencyDefaults[i], isFirst);
            }
            if (SelectIndex < 0 || SelectIndex >= CardParam.Count)
            {
                SelectIndex = 0;
            }
        }

        /// <summary>After InitParam: the selected preset shows which of its parameters apply.</summary>
        public virtual void AfterInitParam()
        {
            if (SelectIndex >= 0 && SelectIndex < CardParam.Count)
            {
                CardParam[SelectIndex].SetParamStatus();
            }
        }

        /// <summary>A register set of the card's current register groups.</summary>
        public virtual RegisterModel GetDefaultRegister()
        {
            List<Register> registers = new List<Register>();
            RegValueGroup[] groups = Card?.ConstData?.ChipRegisterGroups;
            for (int i = 0; groups != null && i < groups.Length; i++)
            {
                registers.Add(new Register { Index = i, R = groups[i]?.Red ?? 0, G = groups[i]?.Green ?? 0, B = groups[i]?.Blue ?? 0, V = groups[i]?.VRed ?? 0 });
            }
            return new RegisterModel { Registers = registers };
        }

        /// <summary>A new preset: the model, a copy of the selected preset's registers and a new capability.</summary>
        public virtual void AddItem(AddFrequencyModel addFrequencyModel)
        {
            FrequencyDefaults.Add(addFrequencyModel);
            Register.Add(CopyRegisterModel(SelectIndex));
            CardParam.Add(new T());
        }

        /// <summary>Removes the preset at index (nothing when out of range); the selection stays in range.</summary>
        public virtual void RemoveItem(int index)
        {
            if (index < 0 || index >= FrequencyDefaults.Count)
            {
                return;
            }
            FrequencyDefaults.RemoveAt(index);
            if (index < Register.Count)
            {
                Register.RemoveAt(index);
            }
            if (index < CardParam.Count)
            {
                CardParam[index].ClearReference();
                CardParam.RemoveAt(index);
            }
            if (SelectIndex >= FrequencyDefaults.Count)
            {
                SelectIndex = FrequencyDefaults.Count - 1;
            }
            else if (SelectIndex > index)
            {
                SelectIndex--;
            }
        }

        /// <summary>The selected preset takes the edited model and is recalculated for its frame rate.</summary>
        public virtual void EditItem(AddFrequencyModel addFrequencyModel)
        {
            if (SelectIndex < 0 || SelectIndex >= FrequencyDefaults.Count || addFrequencyModel == null)
            {
                return;
            }
            FrequencyDefaults[SelectIndex] = addFrequencyModel;
            if (SelectIndex < CardParam.Count)
            {
                CardParam[SelectIndex].Init(this, Register[SelectIndex].Registers, addFrequencyModel, false);
            }
        }

        /// <summary>A copy of the selected preset (same registers) under the given model.</summary>
        public virtual void CopyItem(AddFrequencyModel addFrequencyModel)
        {
            AddItem(addFrequencyModel);
        }

        /// <summary>The selected preset's frame rate changes; its capability is recalculated.</summary>
        public virtual void EditFrequency(AddFrequencyModel addFrequencyModel)
        {
            if (SelectIndex < 0 || SelectIndex >= FrequencyDefaults.Count || addFrequencyModel == null)
            {
                return;
            }
            FrequencyDefaults[SelectIndex].FrequencyType = addFrequencyModel.FrequencyType;
            FrequencyDefaults[SelectIndex].FixedValue = addFrequencyModel.FixedValue;
            FrequencyDefaults[SelectIndex].RangeValueMin = addFrequencyModel.RangeValueMin;
            FrequencyDefaults[SelectIndex].RangeValueMax = addFrequencyModel.RangeValueMax;
            if (SelectIndex < CardParam.Count)
            {
                CardParam[SelectIndex].UpdateCapability(addFrequencyModel.FixedValue);
            }
        }

        /// <summary>Every preset recalculated for its own frame rate.</summary>
        public virtual void UpdateAllPreinstallsParams()
        {
            for (int i = 0; i < CardParam.Count && i < FrequencyDefaults.Count; i++)
            {
                CardParam[i].UpdateCapability(FrequencyDefaults[i].FixedValue);
            }
        }

        /// <summary>A register of the selected preset changed: its capability is recalculated.</summary>
        public virtual void NotifyUpdateCapability(Register register)
        {
            if (SelectIndex >= 0 && SelectIndex < CardParam.Count)
            {
                CardParam[SelectIndex].UpdateCapability();
            }
        }

        /// <summary>Hook: a parameter common to all presets changed; the chip copies it into each.</summary>
        public virtual void SynAllFreParam(ReceiverParamEnum paramEnum)
        {
        }

        /// <summary>Hook: a global parameter changed.</summary>
        public virtual void UpdateGlobalParam(ReceiverParamEnum paramEnum)
        {
        }

        /// <summary>The card's register groups are copied into the selected preset's register set.</summary>
        public virtual void UpdateGrainSync()
        {
            global::ChipCommon.Helper.WriteRegisterHelper.SyncReceiverCardToRegisterData(Card?.ConstData, Register, SelectIndex);
        }

        /// <summary>The preset's register set (selected one for -1) written into the card's register groups.</summary>
        public virtual void SaveRegisterDataToReceiver(ReceiverCard receiverCard, int selectIndex = -1)
        {
            int index = selectIndex < 0 ? SelectIndex : selectIndex;
            if (receiverCard?.ConstData == null || index < 0 || index >= Register.Count || Register[index].Registers == null)
            {
                return;
            }
            List<Register> registers = Register[index].Registers;
            RegValueGroup[] groups = receiverCard.ConstData.ChipRegisterGroups;
            if (groups == null || groups.Length < registers.Count)
            {
                RegValueGroup[] grown = new RegValueGroup[registers.Count];
                for (int i = 0; i < grown.Length; i++)
                {
                    grown[i] = groups != null && i < groups.Length && groups[i] != null ? groups[i] : new RegValueGroup();
                }
                groups = grown;
                receiverCard.ConstData.ChipRegisterGroups = groups;
            }
            for (int i = 0; i < registers.Count; i++)
            {
                groups[i].Red = registers[i].R;
                groups[i].Green = registers[i].G;
                groups[i].Blue = registers[i].B;
                groups[i].VRed = registers[i].V;
            }
        }

        /// <summary>The selected preset's registers written into the card.</summary>
        public virtual void SyncRegisterDataToReceiver(ReceiverCard receiverCard)
        {
            SaveRegisterDataToReceiver(receiverCard, SelectIndex);
        }

        /// <summary>Each register takes its position in the set as index and shown address.</summary>
        public virtual void SyncRegisterAddressesForDisplay()
        {
            foreach (RegisterModel model in Register.Where(r => r?.Registers != null))
            {
                for (int i = 0; i < model.Registers.Count; i++)
                {
                    model.Registers[i].Index = i;
                    model.Registers[i].IndexMsg = "0x" + i.ToString("X2");
                }
            }
        }

        /// <summary>The public figures of the preset's capability (selected one without index), by name.</summary>
        public Dictionary<string, object> GetCurrentModelNCPParam()
        {
            return GetCurrentModelNCPParam(SelectIndex);
        }

        public Dictionary<string, object> GetCurrentModelNCPParam(int index)
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            if (index < 0 || index >= CardParam.Count || CardParam[index] == null)
            {
                return param;
            }
            foreach (var property in CardParam[index].GetType().GetProperties())
            {
                Type type = property.PropertyType;
                if (property.CanRead && property.GetIndexParameters().Length == 0 && (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)))
                {
                    param[property.Name] = property.GetValue(CardParam[index]);
                }
            }
            return param;
        }

        private RegisterModel CopyRegisterModel(int index)
        {
            if (index < 0 || index >= Register.Count || Register[index]?.Registers == null)
            {
                return GetDefaultRegister();
            }
            return new RegisterModel
            {
                Registers = Register[index].Registers.Select(r => new Register { Index = r.Index, IndexMsg = r.IndexMsg, R = r.R, G = r.G, B = r.B, V = r.V, IsScan02Reg = r.IsScan02Reg }).ToList()
            };
        }

        #endregion

        #region references

        /// <summary>Drops the views, the register views and the capabilities' references, so the chip can be collected.</summary>
        public void ClearReference()
        {
            ClearRegisterVMReferences();
            ClearCardParamReferences();
            ClearReferences();
        }

        /// <summary>The capabilities released and removed.</summary>
        public void ClearCapabilityBase()
        {
            ClearCardParamReferences();
            CardParam.Clear();
        }

        protected virtual void ClearReferences()
        {
            MainWindow = null;
            AddFrequency = null;
        }

        protected virtual void ClearCardParamReferences()
        {
            foreach (T param in CardParam.Where(p => p != null))
            {
                param.ClearReference();
            }
        }

        protected virtual void ClearRegisterVMReferences()
        {
            foreach (RegisterModel model in Register.Where(r => r != null))
            {
                model.ClearReference();
                model.UC_Resister = null;
            }
        }

        #endregion

        #region parameter blocks sent to the card

        /// <summary>Hook: the chip's bytes in the card's 02 parameter block.</summary>
        public virtual void IReplace02Address(ref byte[] data, bool isSmartMode = false)
        {
        }

        /// <summary>Hook: the chip's bytes in the card's CBB parameter block (04-BB800).</summary>
        public virtual void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
        {
        }

        /// <summary>Packages the chip sends itself; none by default.</summary>
        public virtual List<TSource> GetPackages<TSource>()
        {
            return new List<TSource>();
        }

        /// <summary>Hook: chip data read back from the card into the card model.</summary>
        public virtual void AnalysisChipRelatedData(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, ref ReceiverCard card)
        {
        }

        #endregion

        #region smart setting (IChipSmartSettingStepFactory)

        /// <summary>The steps in their order; channel choice comes after the RGB order when asked for.</summary>
        public virtual AutoSetStepType GetNextStep(AutoSetStepType curStep, bool IsChannel = false)
        {
            if (curStep == AutoSetStepType.RGBMapping && IsChannel)
            {
                return AutoSetStepType.ChannelChoice;
            }
            if (curStep == AutoSetStepType.ChannelChoice)
            {
                return AutoSetStepType.DataGroup;
            }
            return curStep < AutoSetStepType.Complete ? curStep + 1 : AutoSetStepType.Complete;
        }

        public virtual AutoSetStepType GetLastStep(AutoSetStepType curStep, bool IsChannel = false)
        {
            if (curStep == AutoSetStepType.DataGroup && IsChannel)
            {
                return AutoSetStepType.ChannelChoice;
            }
            if (curStep == AutoSetStepType.ChannelChoice)
            {
                return AutoSetStepType.RGBMapping;
            }
            return curStep > AutoSetStepType.ModuleInfo && curStep <= AutoSetStepType.Complete ? curStep - 1 : AutoSetStepType.ModuleInfo;
        }

        /// <summary>The module info can be taken when the card has at least one module.</summary>
        public virtual bool FilledModuleInfoToScanBoardProperty()
        {
            return Card?.ConstData?.CabinetConstructionInfo?.ModuleInfos?.Length > 0;
        }

        public virtual bool GetAutoStepOEShowHeigh(out int height)
        {
            height = 0;
            return false;
        }

        public virtual bool GetAutoStepRGBShowHeight(out int height)
        {
            height = 0;
            return false;
        }

        public virtual bool GetAutoStepDataGroupShowHeight(out int height)
        {
            height = 0;
            return false;
        }

        public virtual bool GetAutoStepScanTypeShowHeight(out int height)
        {
            height = 0;
            return false;
        }

        public virtual bool UpdateScanBoardParamAfterScanSetting(AutoSetStepParam param)
        {
            return param != null;
        }

        public virtual void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {
        }

        public virtual bool UpdateScanBoardParamAfterDataGroupSetting(AutoSetStepParam param)
        {
            return param != null;
        }

        public virtual bool UpdateScanBoardParamAfterDistributionFinish(AutoSetStepParam param)
        {
            return param != null;
        }

        public virtual List<TSource> GetPackagesEnterDistributePoint<TSource>()
        {
            return new List<TSource>();
        }

        /// <summary>A scan setting is supported when it names a scan count.</summary>
        public virtual bool IsSupportScanType(AutoSetStepParam param)
        {
            return param != null && (int)param.ScanType > 0;
        }

        public virtual void GetChannelColorSettingDataPackage(byte value)
        {
        }

        public virtual void SyncChannelColorSettingToExtendUI(byte value)
        {
        }

        #endregion

        #region members the ChipAbstract plug-ins (040 046 058) use

        /// <summary>Place of the edited preset: the model itself in FrequencyDefaults, else the selected preset; -1 when none.</summary>
        protected int FindSelectedFrequencyIndex(AddFrequencyModel addFrequencyModel)
        {
            int index = addFrequencyModel == null ? -1 : FrequencyDefaults.IndexOf(addFrequencyModel);
            if (index < 0 && SelectIndex >= 0 && SelectIndex < FrequencyDefaults.Count && SelectIndex < CardParam.Count)
            {
                index = SelectIndex;
            }
            return index < CardParam.Count ? index : -1;
        }

        /// <summary>The preset's register set (at index) written into the card.</summary>
        public virtual void SyncRegisterDataToReceiver(ReceiverCard receiverCard, int index)
        {
            SaveRegisterDataToReceiver(receiverCard, index);
        }

        /// <summary>A register set as the card's register bytes: 8 per register (R, G, B, V, 16 bits each, low byte first).</summary>
        protected static byte[] ChipRegValuesToBytes(List<Register> registers)
        {
            return ChipRegisterOperate.ChipRegValuesToBytes(registers?.Select(r => new RegValueGroup { Red = r?.R ?? 0, Green = r?.G ?? 0, Blue = r?.B ?? 0, VRed = r?.V ?? 0 }).ToList());
        }

        /// <summary>The card's register groups as its register bytes (8 per group, as above).</summary>
        protected static byte[] ChipRegValuesToBytes(RegValueGroup[] groups)
        {
            return ChipRegisterOperate.ChipRegValuesToBytes(groups?.ToList());
        }

        /// <summary>Boxes a package (PackageRequest or SelnoTor.Bin.Block) so GetPackages can cast it to its TSource.</summary>
        protected static object GetPackage<TSource>(TSource package)
        {
            return package;
        }

        /// <summary>Hook: chip data read back in the V2.1 layout.</summary>
        public virtual void AnalysisChipRelatedDataV2_1(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, ref ReceiverCard card)
        {
        }

        #endregion
    }
}
