using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Common.Log;
using Common.Public.Enums;
using Common.SmartSetting;
using Common.SmartSetting.CommonData;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ArrayOfDPChipsSetting;
using Nova.DMLayer.Object.Cabinet;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.MVVM;
using Nova.SampleFrameWork.Common;
using Nova.SILayer.HardwareWrapper;
using ScanBoardAccessor;
using ScanBoardAccessor.Opration;
using Chip_DP3378S_Pro.SupportFrequency2_1;
using ChipCommon;
using Chip_DP3378S_Pro.ExtendUI;
using Chip_DP3378S_Pro.Utils;
using Singleton;
using Helper = Chip_DP3378S_Pro.Utils.Helper;

namespace Chip_DP3378S_Pro.SupportFrequency
{
    /// <summary>
    /// Registration metadata for the plugin host; the UI and capability entries are "assembly,type"
    /// strings that name types to load by reflection.
    /// </summary>
    [ChipPluginAttribute(
         "DP3378S",
         "1",
         true,
         "1.0.0.1",
         "",
         MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll," +
                              "Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent",
         AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll," +
                                "Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY2",
         UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCharp",
         VsFreqVersion = FreVerionEnum.VDH_FrequencyWithoutVirtual_DP3378S
    )]
    public class Chip_DP3378S : ChipAbstract2<Chip_DP3378S_Capability>, ICommunication2, IConvertChipReadDataFromScanBoard,
        ICommonCbbInterface
    {
        #region 变量
        /// <summary>
        /// Receiver card captured at construction; nearly every instance method reads and writes
        /// its ConstData, so it must stay non-null until ClearReferences runs.
        /// </summary>
        private Nova.DMLayer.Object.ScanBoard.ReceiverCard _receiverCard;
        /// <summary>
        /// Chip setting captured at construction; its K_ROW_EDGE and the whole object are passed to
        /// the CBB helper and to the capability calculator.
        /// </summary>
        private DPChipsSetting _chipSetting;
        #endregion
        /// <summary>
        /// Returns the fixed value 2 whatever the card state is; it is separate from the
        /// VsFreqVersion enum given in the class attribute.
        /// </summary>
        public override float VsFreqVersion
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Both fields hold the singleton instances current at this moment; if CommonConstValue
        /// later points at a different receiver card, this object keeps the old one.
        /// </summary>
        public Chip_DP3378S()
        {
            _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
            _chipSetting = CommonConstValue.Instance.DPChipsSetting;
        }

        #region 芯片公共


        /// <summary>
        /// 清理引用，避免内存泄漏
        /// </summary>
        protected override void ClearReferences()
        {
            // 清理芯片特有的字段引用
            _receiverCard = null;
            // After these fields are nulled, any instance method that uses _receiverCard or
            // _chipSetting would throw, so this cleanup has to be the last call on the object.
            _chipSetting = null;

            // 调用基类的清理方法
            base.ClearReferences();
        }

        /// <summary>
        /// 清理 CardParam 中所有芯片能力对象的引用，避免内存泄漏
        /// </summary>
        protected override void ClearCardParamReferences()
        {
            // 遍历所有 CardParam，清理每个芯片能力对象的引用
            foreach (Chip_DP3378S_Capability capability in CardParam)
            {
                // Entries are cast to the chip's own capability type by the foreach; null entries
                // are skipped by the conditional call.
                capability?.ClearReferences();
            }

            // 调用基类的清理方法
            base.ClearCardParamReferences();
        }
        /// <summary>
        /// 清理 Register 中的 ViewModel 引用，避免内存泄漏
        /// </summary>
        protected override void ClearRegisterVMReferences()
        {

            // Null or empty Register collections are skipped. Only register models whose extension
            // UI DataContext is the DP3378S view model are cleared; other DataContexts are left
            // for the base cleanup.
            if (Register?.Count > 0)
            {
                foreach (RegisterModel regModel in Register)
                {
                    if (regModel.UC_Resister?.DataContext is UC_DP3378S_ExtendViewModel vm)
                    {
                        vm.ClearReferences();
                    }
                }
            }

            // 调用基类的清理方法
            base.ClearRegisterVMReferences();
        }

        /// <summary>
        /// 设置自发光02地址
        /// </summary>
        /// <param name="data">下发的数据</param>
        /// <param name="isSmartMode">智能设置模式</param>
        public override void IReplace02Address(ref byte[] data, bool isSmartMode = false)
        {
            // The base fills the common 02 bytes first, so the fixed chip bytes below overwrite
            // whatever it wrote at those offsets. Buffers shorter than 512 bytes are left with
            // only the base changes.
            base.IReplace02Address(ref data, isSmartMode);
            if (data == null || data.Length < 512) return;

            data[402] = 0x06;

            // Chooses between 0x55 and 0x54, two values that differ only in their lowest bit, from
            // the single-bit field (1,1) of register group 10's red value: 1 gives 0x55, anything
            // else gives 0x54.
            data[425] =
                (byte)(UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[10].Red, 1, 1) == 1 ? 0x55 : 0x54);
            data[493] = 0x1;
        }
        #endregion

        #region 芯片拓展实现

        #region 芯片重写方法

        /// <summary>
        /// 智能设置流程中插入芯片数据处理后，重新计算处理后所需的解码参数范围
        /// </summary>
        public override void AfterInitParam()
        {
            // The status is set, the decode range is recomputed, then the status is set again so
            // that the second call sees the updated range.
            CardParam[SelectIndex].SetParamStatus();
            CardParam[SelectIndex].UpdateDecodeParamRange();
            CardParam[(int)SelectIndex].SetParamStatus();
        }
        #region 方法
        /// <summary>
        /// 完成接收卡数据到UI的转换/完成UI数据到接收卡数据的转换
        /// </summary>
        public override void InitParam(TransferState transferState)
        {
            // ScanNum is refreshed on every transfer direction, from the first module's scan type,
            // before the switch uses it.
            base.InitParam(transferState);
            ScanNum = (uint)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;//智能设置的时候读入是通过ScanNum获取Grossary参数的
            switch (transferState)
            {
                case TransferState.ReceiverDataToUIParam:
                    // Loading from the card initializes only CardParam[0], with Register[0] and
                    // FrequencyDefaults[0], and then refreshes the presets and grain sync from the
                    // new values.
                    CardParam[0].Init(this, Register[0].Registers, FrequencyDefaults[0], true);
                    UpdateAllPreinstallsParams();
                    UpdateGrainSync();
                    break;
                case TransferState.ReceiverDataToInstallationParam:
                    UpdateAllPreinstallsParams();
                    break;
                case TransferState.UiParamToReceiverData:
                // Both UI and installation parameters are written the same way: raw registers
                // first, then the UI parameters, then capability with -1, and finally the status
                // refresh.
                case TransferState.InstallationParamToReceiverData:
                    //新增芯片后，必须重载该方法，因为由于不支持智能设置
                    SaveRegisterDataToReceiver(_receiverCard);
                    CardParam[SelectIndex].SaveUIParamToReceiverCard();
                    //该方法要特殊处理
                    CardParam[SelectIndex].UpdateCapability(-1);
                    CardParam[SelectIndex].SetParamStatus();
                    break;
                case TransferState.UiParamToReceiverDataForSmartSetting:
                    // VsFreMax takes the largest FixedValue among the frequency defaults, for
                    // example 60 from defaults of 20 and 60. A null or empty list gives 60,
                    // because the null-conditional comparison evaluates to false.
                    _receiverCard.ConstData.CabinetConstructionInfo.VsFreMax =
                        FrequencyDefaults?.Count > 0 ? FrequencyDefaults.Max(x => x.FixedValue) : 60;
                    // The smart-setting path uses SyncRegisterDataToReceiver instead of this
                    // class's SaveRegisterDataToReceiver override, so the DclkHighRatio
                    // calculation does not run here, and no status refresh follows.
                    SyncRegisterDataToReceiver(_receiverCard);
                    CardParam[SelectIndex].SaveUIParamToReceiverCard();
                    CardParam[SelectIndex].UpdateCapability(-1);
                    break;
            }
        }

        /// <summary>
        ///  重新生成一套新的寄存器model，代表UI界面的显示
        /// </summary>
        public override RegisterModel GetDefaultRegister()
        {
            // The new extension UI is created before the register loop because every Register's
            // ActionValue is bound to that UI's DataContext.
            var registerModel = new RegisterModel()
            {
                //注册拓展UI
                UC_Resister = new UC_DP3378S_Extend(),
                Registers = new List<Register>()
            };
            registerModel.Init();
            List<Register> registers = new List<Register>();
            //存在初始化寄存器时调用
            if (Register == null || Register.Count == 0)
            {
                // With no existing registers, one Register is built per register group on the
                // shared receiver card. Index and IndexMsg are 1-based, so group 0 shows as 1.
                for (int i = 0; i < CommonConstValue.Instance.ReceiverCardInstance.ConstData.ChipRegisterGroups.Length; i++)
                {
                    var regGroup = CommonConstValue.Instance.ReceiverCardInstance.ConstData.ChipRegisterGroups[i];
                    Register regModel = new Register();
                    if (registerModel.UC_Resister != null)
                    {
                        regModel.ActionValue =
                            ((IUCPropertyNotify)registerModel.UC_Resister.DataContext).SetUCPropertyValue;
                        regModel.Index = i + 1;
                        regModel.IndexMsg = (i + 1).ToString();
                        regModel.R = regGroup.Red;
                        regModel.G = regGroup.Green;
                        regModel.B = regGroup.Blue;
                        regModel.V = regGroup.VRed;
                        //DP3378S特有的功能
                        regModel.IsScan02Reg = true;
                        registerModel.AddRegister(regModel);
                        registers.Add(regModel);
                    }
                }
            }
            else
            {
                // With existing registers, only the R/G/B/V values of the currently selected
                // register model are copied into fresh Register objects; all other properties are
                // reset to this method's defaults.
                RegisterModel oldRegisterModel = Register[(int)SelectIndex];
                for (int i = 0; i < oldRegisterModel.Registers.Count; i++)
                {
                    Register regModel = oldRegisterModel.Registers[i];
                    Register newRegModel = new Register();
                    if (registerModel.UC_Resister != null)
                    {
                        newRegModel.ActionValue =
                            ((IUCPropertyNotify)registerModel.UC_Resister.DataContext).SetUCPropertyValue;
                        newRegModel.Index = i + 1;
                        newRegModel.IndexMsg = (i + 1).ToString();
                        newRegModel.R = regModel.R;
                        newRegModel.G = regModel.G;
                        newRegModel.B = regModel.B;
                        newRegModel.V = regModel.V;
                        //DP3378S特有的功能
                        newRegModel.IsScan02Reg = true;
                        registers.Add(newRegModel);
                        registerModel.AddRegister(newRegModel);
                    }
                }
            }

            // 智能设置期间：从 NextStepParamInstance 读取通道值并写入寄存器组
            // 确保 UI Register.Init()、UpdateChannelIndex 和设备最终应用都使用智能设置的通道值
            if (SmartSettingConstValue.Instance?.NextStepParamInstance != null
                && SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex > 0
                && !SmartSettingConstValue.Instance.NextStepParamInstance.IsSmartSettingCompleted
                && registers.Count > 24)
            {
                // Channels are 1-based in NextStepParamInstance and stored 0-based in register
                // group 3; for example, ChannelIndex 5 writes 4.
                byte targetChannel = SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex;
                int ssGroupIndex = targetChannel - 1;

                // 第3组（索引3）：低4位是通道索引
                if (registers.Count > 3)
                {
                    // SetBitsValue with the range 15..0 replaces the whole 16-bit V value of group
                    // 3 with the channel index.
                    registers[3].V = UIntOperation.SetBitsValue(registers[3].V, 15, 0, (UInt16)ssGroupIndex);
                }

                // 第25组（索引24）：自发光色坐标权重0 + 基准灰阶
                if (registers.Count > 24 && SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red > 0)
                {
                    // Group 24 takes the saved channel colour values and a fixed V of 0x18 (24).
                    // In the UI copy this only happens when the saved red value is non-zero.
                    registers[24].R = (UInt16)SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red;
                    registers[24].G = (UInt16)SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green;
                    registers[24].B = (UInt16)SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue;
                    registers[24].V = 0x18; // 基准灰阶 = 24
                }

                // 同步到设备数据（确保 Apply 时发送智能设置的通道）
                ReceiverCard rc = CommonConstValue.Instance.ReceiverCardInstance;
                // The same channel values are mirrored onto the receiver card so that the card
                // data matches the UI copy. Here they are written without the non-zero red check,
                // provided the card has more than 24 groups.
                if (rc?.ConstData?.ChipRegisterGroups != null && rc.ConstData.ChipRegisterGroups.Length > 24)
                {
                    rc.ConstData.ChipRegisterGroups[3].VRed = UIntOperation.SetBitsValue(
                        rc.ConstData.ChipRegisterGroups[3].VRed, 15, 0, (UInt16)ssGroupIndex);
                    rc.ConstData.ChipRegisterGroups[24].Red = (UInt16)SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red;
                    rc.ConstData.ChipRegisterGroups[24].Green = (UInt16)SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green;
                    rc.ConstData.ChipRegisterGroups[24].Blue = (UInt16)SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue;
                    rc.ConstData.ChipRegisterGroups[24].VRed = 0x18;
                }
            }

            ((IUCPropertyNotify)registerModel.UC_Resister.DataContext).SetAllRegisterToNormalMode(registers);

            // The returned model's registers have all been put into normal mode by the UI
            // DataContext, which has to implement IUCPropertyNotify or the cast above throws.
            return registerModel;

        }

        /// <summary>
        /// 设置CBB地址
        /// </summary>
        /// <param name="isSmartMode"> 是否添加智能设置数据包</param>
        public override void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
        {
            // Buffers shorter than 1024 bytes are returned unchanged, and in that case the base
            // patch is skipped too.
            if (data == null || data.Length < 1024) return;
            base.IReplacecbbAddress(data, isSmartMode);

            //设置GRB、TAG、BADPOINT
            Helper.IReplacecbbData(data, _receiverCard, _chipSetting.K_ROW_EDGE);
        }
        /// <summary>
        /// 芯片相关数据解析
        /// </summary>
        /// <param name="readScanBoardParam">读取的结果</param>
        /// <param name="card">接收卡数据</param>
        public override void AnalysisChipRelatedData(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, ref ReceiverCard card)
        {
            // Reading is delegated to the version 2.1 analysis. Blackfield is then taken from
            // BlankOptPreSet on the captured receiver card, but only when the passed card has
            // ConstData and CapabilityParam.
            AnalysisChipRelatedDataV2_1(readScanBoardParam, ref card);
            if (card != null && card.ConstData != null && card.ConstData.CapabilityParam != null)
            {
                Blackfield = (int)(_receiverCard.ConstData.CapabilityParam.BlankOptPreSet);
            }
        }
        /// <summary>
        /// 保存寄存器数据到接收卡，并计算DCLK高电平占比
        /// </summary>
        /// <param name="receiverCard">接收卡数据</param>
        public override void SaveRegisterDataToReceiver(ReceiverCard receiverCard, int selectIndex = -1)
        {
            // DclkHighRatio is an integer percentage truncated toward zero. For example, DclkHigh
            // 3 with DclkUnitCycle 8 gives 3 / 8 × 100 = 37.5, which is stored as 37.
            base.SaveRegisterDataToReceiver(receiverCard, selectIndex);
            receiverCard.ConstData.CapabilityParam.DclkHighRatio = (UInt32)((float)receiverCard.ConstData.CapabilityParam.DclkHigh *
                                                                            1.0f / receiverCard.ConstData.CapabilityParam.DclkUnitCycle * 100);
        }

        #endregion

        #endregion

        #region CBB相关
        /// <summary>
        /// 将CBB数据填充到接收卡中的Scanboard02Info属性中
        /// </summary>
        public void SetRegisterBadPoint(bool isSmartMode = false)
        {

            // The bad-point snapshot is taken before Helper.SetBadPointRegiser runs, so it holds
            // the register groups as they were on entry.
            _receiverCard.ConstData.ChipRegisterBadPoint = CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups);
            Helper.SetBadPointRegiser(_receiverCard);

            // Each package is built by its own ScanboardCbbData call and then patched. The
            // bad-point package receives the CBB patch twice, once here and once inside
            // IReplacecbbBadPoint, before byte 123 is set.
            _receiverCard.Scanboard02Info.SendDataDisplay =
                NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataDisplay);

            _receiverCard.Scanboard02Info.SendDataBadPoint =
                NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataBadPoint);
            IReplacecbbBadPoint(_receiverCard.Scanboard02Info.SendDataBadPoint);
            // The LatPower snapshot is taken last, after all the steps above have run.
            _receiverCard.ConstData.ChipRegisterLatPower = CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups);

        }


        /// <summary>
        /// Returns a new array of Clone() results, so replacing entries in the result does not
        /// touch the source array. An empty array gives an empty array; a null array or a null
        /// element throws.
        /// </summary>
        private static RegValueGroup[] CopyRegValueGroup(RegValueGroup[] regValueGroups)
        {
            var regValueGroups1 = new RegValueGroup[regValueGroups.Length];
            for (int i = 0; i < regValueGroups.Length; i++)
            {
                regValueGroups1[i] = regValueGroups[i].Clone();
            }

            return regValueGroups1;
        }

        /// <summary>
        /// 预设数据复位的时候下发的数据设置
        /// </summary>
        private void IReplacecbbBadPoint(byte[] data)
        {
            // The CBB patch runs first, so the value written to byte 123 here wins over anything
            // that patch put at that offset.
            IReplacecbbAddress(data);
            data[123] = 0x13;
        }
        #endregion


        #region 智能设置

        /// <summary>
        /// 该方法会在+1封包之后，自动索引前填充好模组参数前调用
        /// 主要设置恒流、温马模式下、时钟切换模式等情况的处理
        /// 相当于内存中模拟调用了Scanboard02Info.SendDataDisplay，赋值了smartSetCmd
        /// </summary>
        public override bool FilledModuleInfoToScanBoardProperty()
        {
            // The base step runs first; the chip-specific register and capability values below are
            // applied on top of its result.
            base.FilledModuleInfoToScanBoardProperty();
            // 智能设置期间：设置初始通道到寄存器组（确保接收卡先发送通道 1 的数据，匹配 PSGEN 期望值）
            if (SmartSettingConstValue.Instance.NextStepParamInstance != null
                && SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex > 0)
            {
                // 第25组（索引24）：自发光色坐标权重0（寄存器第288-303位）
                _receiverCard.ConstData.ChipRegisterGroups[24].Red = SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red;
                // Group 24 and group 3 are set directly on the card here. Unlike
                // GetDefaultRegister, group 3's VRed is assigned as a whole value rather than
                // through SetBitsValue.
                _receiverCard.ConstData.ChipRegisterGroups[24].Green = SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green;
                _receiverCard.ConstData.ChipRegisterGroups[24].Blue = SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue;
                _receiverCard.ConstData.ChipRegisterGroups[24].VRed = 0x18; // 基准灰阶 = 24

                // 第3组（索引3）：低4位为通道索引（寄存器51第0-3位）
                _receiverCard.ConstData.ChipRegisterGroups[3].VRed = (UInt16)(SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex - 1);

                // 同步到寄存器组（低3行编辑区）
                if (base.Register != null && base.Register.Count > 0
                    && base.Register[base.SelectIndex] != null
                    && base.Register[base.SelectIndex].Registers != null
                    && base.Register[base.SelectIndex].Registers.Count > 24)
                {
                    // The UI copy is updated only when the selected register model exists and has
                    // more than 24 registers, so that indexes 3 and 24 are valid.
                    base.Register[base.SelectIndex].Registers[3].V =
                        UIntOperation.SetBitsValue(base.Register[base.SelectIndex].Registers[3].V, 15, 0,
                            (UInt16)(SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex - 1));
                    base.Register[base.SelectIndex].Registers[24].R = SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red;
                    base.Register[base.SelectIndex].Registers[24].G = SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green;
                    base.Register[base.SelectIndex].Registers[24].B = SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue;
                    base.Register[base.SelectIndex].Registers[24].V = 0x18;
                }
            }

            // The first module's driver type chooses the layout: DP3378S gives
            // LogicalDataGroupCount 32 (0x20) and ShiftUnitCount 960 (0x3C0); any other type gives
            // 16 (0x10) and 320 (0x140).
            if (_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType == ModuleScreenDriverType.DP3378S)
            {

                //这里填充32
                _receiverCard.VarData.LogicalDataGroupCount = 0x20;
                _receiverCard.ConstData.CapabilityParam.ShiftUnitCount = 0x3C0;
            }
            else
            {

                _receiverCard.VarData.LogicalDataGroupCount = 0x10;
                _receiverCard.ConstData.CapabilityParam.ShiftUnitCount = 0x140;
            }
            // Marks smart setting as completed. Until UpdateScanBoardParamAfterDistributionFinish
            // clears the flag, GetDefaultRegister skips its channel override.
            SmartSettingConstValue.Instance.NextStepParamInstance.IsSmartSettingCompleted = true;
            // The first frequency default and the capability calculation both use 20 Hz at this
            // step. AddrExtend and RefNumPerVs are written after the calculation, so that it does
            // not overwrite them.
            FrequencyDefaults[0].FixedValue = 20;
            var vsCalculator = new Chip_DP3378S_Caculator();
            vsCalculator.UpdateCapability(_receiverCard, 20, false, _chipSetting);
            //地址复位设置5
            _receiverCard.ConstData.CapabilityParam.AddrExtend = 0x05;
            //将refNumPerVs赋值到传递参数
            CardParam[(int)SelectIndex].SynRefNumPerVsToReg(_receiverCard, Register[(int)SelectIndex].Registers);
            // The scan type is narrowed to a byte. Scan type N is written as N - 1 into the 6..0
            // field of the red, green and blue values of group 0; for example, scan type 32 writes
            // 31.
            var scantype = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;

            //reg0 该设置是将扫描模式默认写0x0，主要还需要将hardbit写1，这样后常亮方便，也就是将扫描模式写一样的扫描模式吧
            _receiverCard.ConstData.ChipRegisterGroups[0].Red = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[0].Red, 6, 0, (UInt16)(scantype - 1));
            _receiverCard.ConstData.ChipRegisterGroups[0].Green = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[0].Green, 6, 0, (UInt16)(scantype - 1));
            _receiverCard.ConstData.ChipRegisterGroups[0].Blue = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[0].Blue, 6, 0, (UInt16)(scantype - 1));
            return true;
        }

        /// <summary>
        /// 扫描设置最后根据需要再进行参数矫正
        /// </summary>
        public override bool UpdateScanBoardParamAfterScanSetting(AutoSetStepParam param)
        {
            // A channel given in the step parameter takes priority; when there is none, the
            // channel saved in NextStepParamInstance is applied instead.
            base.UpdateScanBoardParamAfterScanSetting(param);
            // 智能设置期间：设置当前步骤的通道到寄存器组（确保接收卡先发送当前通道数据，匹配 PSGEN 期望值）
            if (param != null && param.ChannelIndex > 0)
            {
                var ssGroupIndex = param.ChannelIndex - 1; // 通道序号 0-11

                _receiverCard.ConstData.ChipRegisterGroups[24].Red = param.ChannelReg_Red;
                _receiverCard.ConstData.ChipRegisterGroups[24].Green = param.ChannelReg_Green;
                _receiverCard.ConstData.ChipRegisterGroups[24].Blue = param.ChannelReg_Blue;
                _receiverCard.ConstData.ChipRegisterGroups[24].VRed = 0x18; // 基准灰阶 = 24

                // Here group 3 gets the channel through SetBitsValue over 15..0, while the
                // fallback branch below assigns the value directly.
                _receiverCard.ConstData.ChipRegisterGroups[3].VRed =
                    UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[3].VRed, 15, 0, (UInt16)ssGroupIndex);
            }
            else if (SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex > 0)
            {
                _receiverCard.ConstData.ChipRegisterGroups[24].Red = SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red;
                _receiverCard.ConstData.ChipRegisterGroups[24].Green = SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green;
                _receiverCard.ConstData.ChipRegisterGroups[24].Blue = SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue;
                _receiverCard.ConstData.ChipRegisterGroups[24].VRed = 0x18; // 基准灰阶 = 24

                _receiverCard.ConstData.ChipRegisterGroups[3].VRed = (UInt16)(SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex - 1);
            }
            // The capability is recalculated at 60 Hz. RefNumPerVs must be read only after this
            // call, because registers 13 and 1 are derived from it.
            FrequencyDefaults[0].FixedValue = 60;
            var vsCalculator = new Chip_DP3378S_Caculator();
            vsCalculator.UpdateCapability(_receiverCard, 60f, false, _chipSetting);
            // Register 0 is rewritten with scan type minus one after the recalculation, in the
            // same way as in FilledModuleInfoToScanBoardProperty.
            var scantype = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            //reg0 该设置是将扫描模式默认写0x0，主要还需要将hardbit写1，这样后常亮方便，也就是将扫描模式写一样的扫描模式吧
            _receiverCard.ConstData.ChipRegisterGroups[0].Red = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[0].Red, 6, 0, (UInt16)(scantype - 1));
            _receiverCard.ConstData.ChipRegisterGroups[0].Green = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[0].Green, 6, 0, (UInt16)(scantype - 1));
            _receiverCard.ConstData.ChipRegisterGroups[0].Blue = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[0].Blue, 6, 0, (UInt16)(scantype - 1));

            //reg13 与1
            var lineTimeGrey = (int)_receiverCard.ConstData.CapabilityParam.RefNumPerVs;
            // RefNumPerVs minus one is split into two parts: the value shifted right by 7 goes
            // into field 7..7 of register 13, and the low seven bits go into field 6..0 of
            // register 1. For example, 200 gives 199, which splits into 1 and 71.
            _receiverCard.ConstData.ChipRegisterGroups[13].Red = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[13].Red, 7, 7, (byte)((lineTimeGrey - 1) >> 7));
            _receiverCard.ConstData.ChipRegisterGroups[13].Green = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[13].Green, 7, 7, (byte)((lineTimeGrey - 1) >> 7));
            _receiverCard.ConstData.ChipRegisterGroups[13].Blue = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[13].Blue, 7, 7, (byte)((lineTimeGrey - 1) >> 7));
            //reg1
            _receiverCard.ConstData.ChipRegisterGroups[1].Red = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[1].Red, 6, 0, (byte)((lineTimeGrey - 1) & 0x7f));
            _receiverCard.ConstData.ChipRegisterGroups[1].Green = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[1].Green, 6, 0, (byte)((lineTimeGrey - 1) & 0x7f));
            _receiverCard.ConstData.ChipRegisterGroups[1].Blue = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[1].Blue, 6, 0, (byte)((lineTimeGrey - 1) & 0x7f));
            return true;
        }

        /// <summary>
        /// 智能设置表格填充完成后，需要重新更新相关表格
        /// </summary>
        public override bool UpdateScanBoardParamAfterDistributionFinish(AutoSetStepParam param)
        {
            // The distribution-finish step sets the first frequency default back to 60 Hz and
            // recalculates before updating registers 13 and 1.
            base.UpdateScanBoardParamAfterDistributionFinish(param);

            FrequencyDefaults[0].FixedValue = 60;
            var vsCalculator = new Chip_DP3378S_Caculator();
            vsCalculator.UpdateCapability(_receiverCard, 60f, false, _chipSetting);

            //reg13 该设置是为了刷新率显示使用
            var lineTimeGrey = (int)_receiverCard.ConstData.CapabilityParam.RefNumPerVs;
            // Register 13 and register 1 receive the same split of RefNumPerVs minus one as after
            // scan setting.
            _receiverCard.ConstData.ChipRegisterGroups[13].Red = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[13].Red, 7, 7, (byte)((lineTimeGrey - 1) >> 7));
            _receiverCard.ConstData.ChipRegisterGroups[13].Green = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[13].Green, 7, 7, (byte)((lineTimeGrey - 1) >> 7));
            _receiverCard.ConstData.ChipRegisterGroups[13].Blue = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[13].Blue, 7, 7, (byte)((lineTimeGrey - 1) >> 7));
            //reg1
            _receiverCard.ConstData.ChipRegisterGroups[1].Red = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[1].Red, 6, 0, (byte)((lineTimeGrey - 1) & 0x7f));
            _receiverCard.ConstData.ChipRegisterGroups[1].Green = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[1].Green, 6, 0, (byte)((lineTimeGrey - 1) & 0x7f));
            _receiverCard.ConstData.ChipRegisterGroups[1].Blue = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[1].Blue, 6, 0, (byte)((lineTimeGrey - 1) & 0x7f));
            //完成这些修改后，需要刷新新参数重新写入到Register[].Registers和Register[].UC_Resister.DataContext.SetRegister中
            CardParam[(int)SelectIndex].SetReg13Bit7To6();
            //智能设置完成，将智能设置的通道同步到手动设置
            Helper.SyncChannelModeAfterSmartSet(_receiverCard, _chipSetting);
            // 智能设置通道锁定：完成，恢复手动设置支持
            if (SmartSettingConstValue.Instance?.NextStepParamInstance != null)
            {
                // The completed flag is cleared here, after the channel mode has been synced to
                // manual setting, and the step is logged.
                SmartSettingConstValue.Instance.NextStepParamInstance.IsSmartSettingCompleted = false;
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Chip_DP3378S.UpdateScanBoardParamAfterDistributionFinish",
                    Content = "智能设置完成，通道设置已锁定，不再自动恢复",
                    ErrLevel = ErrLevel.Info,
                });
            }
            return true;
        }




        /// <summary>
        /// 返回扫描设置前，重新计算参数并更新相关寄存器
        /// </summary>
        /// <param name="card">接收卡数据</param>
        public override void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {
            // The capability is recalculated on the captured _receiverCard at 20 Hz; the card
            // parameter is passed only to the base method.
            base.UpdateScanParamBeforeReturnScanSetting(card);

            var vsCalculator = new Chip_DP3378S_Caculator();
            vsCalculator.UpdateCapability(_receiverCard, 20f, false, _chipSetting);
            // DataRGBCode and ParallelMode are read back from bytes 184 and 185 of the display
            // package, the same offsets that SyncChannelColorSettingToExtendUI writes.
            _receiverCard.ConstData.CapabilityParam.DataRGBCode = _receiverCard.Scanboard02Info.SendDataDisplay[184];
            _receiverCard.ConstData.CapabilityParam.ParallelMode = _receiverCard.Scanboard02Info.SendDataDisplay[185];
            // Register 0 is then rewritten with scan type minus one, and registers 13 and 1 with
            // the split of RefNumPerVs minus one, just as in the 60 Hz steps.
            var scantype = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            //reg0 该设置是将扫描模式默认写0x0，主要还需要将hardbit写1，这样后常亮方便，也就是将扫描模式写一样的扫描模式吧
            _receiverCard.ConstData.ChipRegisterGroups[0].Red = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[0].Red, 6, 0, (UInt16)(scantype - 1));
            _receiverCard.ConstData.ChipRegisterGroups[0].Green = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[0].Green, 6, 0, (UInt16)(scantype - 1));
            _receiverCard.ConstData.ChipRegisterGroups[0].Blue = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[0].Blue, 6, 0, (UInt16)(scantype - 1));

            //reg13 与1
            var lineTimeGrey = (int)_receiverCard.ConstData.CapabilityParam.RefNumPerVs;
            _receiverCard.ConstData.ChipRegisterGroups[13].Red = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[13].Red, 7, 7, (byte)((lineTimeGrey - 1) >> 7));
            _receiverCard.ConstData.ChipRegisterGroups[13].Green = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[13].Green, 7, 7, (byte)((lineTimeGrey - 1) >> 7));
            _receiverCard.ConstData.ChipRegisterGroups[13].Blue = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[13].Blue, 7, 7, (byte)((lineTimeGrey - 1) >> 7));
            //reg1
            _receiverCard.ConstData.ChipRegisterGroups[1].Red = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[1].Red, 6, 0, (byte)((lineTimeGrey - 1) & 0x7f));
            _receiverCard.ConstData.ChipRegisterGroups[1].Green = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[1].Green, 6, 0, (byte)((lineTimeGrey - 1) & 0x7f));
            _receiverCard.ConstData.ChipRegisterGroups[1].Blue = UIntOperation.SetBitsValue(
                _receiverCard.ConstData.ChipRegisterGroups[1].Blue, 6, 0, (byte)((lineTimeGrey - 1) & 0x7f));
        }

        #endregion
        #region 通道切换
        /// <summary>
        /// Writes R, G, B and the base value into register group 24 of the current singleton
        /// receiver card, not the card captured by an instance.
        /// </summary>
        public static void SetChipRegister(ushort R, ushort G, ushort B, ushort baseValue)
        {
            ReceiverCard receiverCardInstance = CommonConstValue.Instance.ReceiverCardInstance;
            receiverCardInstance.ConstData.ChipRegisterGroups[24].Red = R;
            receiverCardInstance.ConstData.ChipRegisterGroups[24].Green = G;
            receiverCardInstance.ConstData.ChipRegisterGroups[24].Blue = B;
            receiverCardInstance.ConstData.ChipRegisterGroups[24].VRed = baseValue;
        }
        /// <summary>
        /// Each row in the table holds a parallel mode, a packed code word, and the red, green and
        /// blue values for group 24. The channel number selects a row.
        /// </summary>
        public override void SyncChannelColorSettingToExtendUI(byte value)
        {
            List<Tuple<int, ushort, ushort, ushort, ushort>> tmpValue = new List<Tuple<int, ushort, ushort, ushort, ushort>>(18)
            {
                new Tuple<int, ushort, ushort, ushort, ushort>(1, 58596, 7704, 7713, 7686),
                new Tuple<int, ushort, ushort, ushort, ushort>(1, 58584, 7716, 7689, 7698),
                new Tuple<int, ushort, ushort, ushort, ushort>(1, 58593, 7689, 7698, 7716),
                new Tuple<int, ushort, ushort, ushort, ushort>(1, 58569, 7713, 7686, 7704),
                new Tuple<int, ushort, ushort, ushort, ushort>(1, 58578, 7686, 7704, 7713),
                new Tuple<int, ushort, ushort, ushort, ushort>(1, 58566, 7698, 7716, 7689),
                new Tuple<int, ushort, ushort, ushort, ushort>(2, 58596, 7704, 7686, 7713),
                new Tuple<int, ushort, ushort, ushort, ushort>(2, 58584, 7716, 7698, 7689),
                new Tuple<int, ushort, ushort, ushort, ushort>(2, 58593, 7689, 7716, 7698),
                new Tuple<int, ushort, ushort, ushort, ushort>(2, 58569, 7713, 7704, 7686),
                new Tuple<int, ushort, ushort, ushort, ushort>(2, 58578, 7686, 7713, 7704),
                new Tuple<int, ushort, ushort, ushort, ushort>(2, 58566, 7698, 7689, 7716),
                new Tuple<int, ushort, ushort, ushort, ushort>(3, 58623, 7744, 7765, 7786),
                new Tuple<int, ushort, ushort, ushort, ushort>(3, 55551, 7744, 7786, 7765),
                new Tuple<int, ushort, ushort, ushort, ushort>(3, 57855, 7765, 7744, 7786),
                new Tuple<int, ushort, ushort, ushort, ushort>(3, 51711, 7765, 7786, 7744),
                new Tuple<int, ushort, ushort, ushort, ushort>(3, 54015, 7786, 7744, 7765),
                new Tuple<int, ushort, ushort, ushort, ushort>(3, 50943, 7786, 7765, 7744),
            };
            // Channel value is 1-based: values 1 to 18 select rows 0 to 17. A value of 0 or above
            // 18 makes the List indexer throw ArgumentOutOfRangeException.
            int index = value - 1;
            var ok = tmpValue[index];

            // 直接获取接收卡实例
            ReceiverCard receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
            // The high byte of the packed word becomes ConcurrentRGBCode, and its low byte becomes
            // DataRGBCode; Item1 becomes ParallelMode.
            SmartSettingConstValue.Instance.NextStepParamInstance.ConcurrentRGBCode = (byte)UShortOperation.GetBitsValue(ok.Item2, 15, 8);
            receiverCard.ConstData.CapabilityParam.ParallelMode = (byte)ok.Item1;
            receiverCard.ConstData.CapabilityParam.DataRGBCode = (byte)UShortOperation.GetBitsValue(ok.Item2, 7, 0);

            SetChipRegister(ok.Item3, ok.Item4, ok.Item5, 0x18);

            //LatentImageEn
            receiverCard.ConstData.ChipRegisterGroups[3].VRed = UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[3].VRed, 15, 0, (UInt16)index);

            // 保存智能设置期间使用的通道和寄存器值，用于锁定恢复（与 OP126 颜色字节同步）
            SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex = value;
            SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Red = ok.Item3;
            SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Green = ok.Item4;
            SmartSettingConstValue.Instance.NextStepParamInstance.ChannelReg_Blue = ok.Item5;
            // Rows 12 to 17, which are channels 13 to 18, set field 6..6 of group 24's red value
            // to 1; the other rows set it to 0. This runs after SetChipRegister, so it modifies
            // the red value just written.
            bool isOk = index >= 12;
            receiverCard.ConstData.ChipRegisterGroups[24].Red = UIntOperation.SetBitsValue(
                  receiverCard.ConstData.ChipRegisterGroups[24].Red, 6, 6, (UInt16)(isOk ? 1 : 0));
            // The high byte is parsed into a per-colour code and applied to every module before
            // the package is rebuilt, so that the rebuilt package sees the new order.
            byte[] currentTypeRgbCode = ChannelColorRgbSyncHelper.ParsePackedRgbCode(
                (byte)UShortOperation.GetBitsValue(ok.Item2, 15, 8));
            ChannelColorRgbSyncHelper.SyncRgbOrderToAllModules(receiverCard, currentTypeRgbCode, value);
            //重新生成02
            receiverCard.Scanboard02Info.SendDataDisplay =
            NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(receiverCard, true);
            receiverCard.Scanboard02Info.SendDataDisplay[184] = receiverCard.ConstData.CapabilityParam.DataRGBCode;
            receiverCard.Scanboard02Info.SendDataDisplay[185] = receiverCard.ConstData.CapabilityParam.ParallelMode;
            // Four 2-bit codes from the first module's RgbCode are packed into one byte, with
            // entry 0 in the lowest bits. For example, codes {0,1,2,3} give 0 + 4 + 32 + 192 = 228
            // (0xE4). Byte 174 gets the same value.
            receiverCard.Scanboard02Info.SendDataDisplay[126] = (byte)((receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[0]) |
                (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[1] << 2) |
                (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[2] << 4) |
                (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[3] << 6));
            receiverCard.Scanboard02Info.SendDataDisplay[174] = (byte)((receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[0]) |
                (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[1] << 2) |
                (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[2] << 4) |
                (receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode[3] << 6));
            // The currently selected chip in ChipList patches its CBB addresses into the new
            // package. A selected chip that does not implement ICommonCbbInterface is skipped.
            if (receiverCard.ChipList != null && receiverCard.SelectChipModelIndex >= 0 && receiverCard.ChipList.Count > receiverCard.SelectChipModelIndex)
            {
                var ic = receiverCard.ChipList[receiverCard.SelectChipModelIndex] as ICommonCbbInterface;
                ic?.IReplacecbbAddress(receiverCard.Scanboard02Info.SendDataDisplay, false);
            }

            // Nothing is sent in this block. It only makes sure
            // SendScanBoardParameters.Instance.Param exists, trying SetCommand(null) if it is
            // missing, and logs each failure.
            try
            {
                var sendScanBoardParam = ScanBoardAccessor.SendScanBoardParameters.Instance;
                if (sendScanBoardParam == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Chip_DP3378S.SyncChannelColorSettingToExtendUI",
                        Content = "SendScanBoardParameters.Instance is null",
                        ErrLevel = ErrLevel.Error,
                    });
                    return;
                }

                // 使用之前保存的 SetChipRegisterBefore 包，确保 Param 不为 null
                if (sendScanBoardParam.Param == null)
                {
                    try
                    {
                        sendScanBoardParam.SetCommand(null);
                    }
                    catch (Exception e)
                    {
                        LogHelper.WriteLog(new MsgInfo()
                        {
                            Caption = "Chip_DP3378S.SyncChannelColorSettingToExtendUI",
                            Content = e.ToString(),
                            ErrLevel = ErrLevel.Error,
                        });
                    }
                }

                if (sendScanBoardParam.Param == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Chip_DP3378S.SyncChannelColorSettingToExtendUI",
                        Content = "SendScanBoardParameters.Instance.Param is null after SetCommand attempt",
                        ErrLevel = ErrLevel.Error,
                    });
                    return;
                }

                if (receiverCard?.ConstData == null)
                {
                    LogHelper.WriteLog(new MsgInfo()
                    {
                        Caption = "Chip_DP3378S.SyncChannelColorSettingToExtendUI",
                        Content = "receiverCard.ConstData is null",
                        ErrLevel = ErrLevel.Error,
                    });
                    return;
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "Chip_DP3378S.SyncChannelColorSettingToExtendUI",
                    Content = e.ToString(),
                    ErrLevel = ErrLevel.Error,
                });
            }
        }

        public override void GetChannelColorSettingDataPackage(byte value)
        {
            // The channel sync runs first, so the register groups and CapabilityParam that are
            // serialized and sent below already reflect the selected channel.
            ReceiverCard receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
            SyncChannelColorSettingToExtendUI(value);

            if (receiverCard.ConstData.ChipRegisterGroups != null)
            {
                // All register groups are serialized to bytes and sent as one smart-colour block.
                // An empty result is not sent.
                var dataRecChipRegister =
                    ScanBoardOperate.ChipRegValuesToBytes(receiverCard.ConstData.ChipRegisterGroups);
                if (dataRecChipRegister != null && dataRecChipRegister.Length > 0)
                {
                    ScanBoardAccessor.SendScanBoardParameters.Instance.Param.SendSmartColorEn(
                        dataRecChipRegister, 0x1B000000u);
                }
            }

            //发送配置信息
            if (receiverCard.ConstData.CapabilityParam != null)
            {
                //02数据包,发送接收卡原始配置，不用像bit一样，加上forceSingal
                ScanBoardAccessor.SendScanBoardParameters.Instance.Param.SendSmartColorEn(
                    new byte[] { receiverCard.ConstData.CapabilityParam.DataRGBCode },
                    0x020008B8u);
                // The four single bytes are sent separately. The low byte of each address equals
                // the display-package offset its value was read from or written to: 0xB8 = 184,
                // 0xB9 = 185, 0x7E = 126, 0xAE = 174.
                ScanBoardAccessor.SendScanBoardParameters.Instance.Param.SendSmartColorEn(
                    new byte[] { receiverCard.ConstData.CapabilityParam.ParallelMode },
                    0x020008B9u);
                ScanBoardAccessor.SendScanBoardParameters.Instance.Param.SendSmartColorEn(
                    new byte[] { receiverCard.Scanboard02Info.SendDataDisplay[126] },
                    0x0200087Eu);
                ScanBoardAccessor.SendScanBoardParameters.Instance.Param.SendSmartColorEn(
                    new byte[] { receiverCard.Scanboard02Info.SendDataDisplay[174] },
                    0x020008AEu);
            }
        }
        #endregion
        #endregion
    }
}
