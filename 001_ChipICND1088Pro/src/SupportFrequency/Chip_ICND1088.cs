/*
 * Ties a frequency-parameter chip plugin to one shared receiver card. It keeps the per-frequency
 * parameter entries (CardParam, backed by Register and FrequencyDefaults and indexed by
 * SelectIndex) in step with the card through init, add, copy, remove and cross-entry sync. It also
 * patches fixed byte offsets in the packets the card sends. SetRegisterBadPoint derives several
 * register sets and packets for point detection from the live register groups.
 * GetChannelColorSettingDataPackage maps a channel number to color codes, rewrites registers and
 * the display packet, and pushes them to the device. Most overrides call the base class first and
 * then add chip-specific work.
 */
using ConstValue = Common.Params.ConstValue;
using ChipCommon;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Params;
using Common.SmartSetting.CommonData;
using Common.SmartSetting.Interface;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.Cabinet;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SampleFrameWork.Common;
using Singleton;
using Nova.SampleFrameWork.UI;
using Nova.SILayer.HardwareWrapper;
using ScanBoardAccessor;
using ScanBoardAccessor.Opration;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Chip_ICND1088_Pro.ExtendProperties;
using Chip_ICND1088_DataCaculator = Chip_ICND1088_Pro.SupportFrequency2_1.Chip_ICND1088_Caculator;
using Nova.SelnoTor.Plugins.ChipCommon;
using Chip_ICND1088_Pro.SmartSettings;
using static Chip_ICND1088_Pro.SupportFrequency.Chip_ICND1088_Capability;
using ChipCommon.Attributes;
using Common.Public.Enums;

namespace Chip_ICND1088_Pro.SupportFrequency
{
    /// <summary>
    /// 实现离线开发需求定义的接口，实现对驱动IC待开发的厂家进行隔离；
    /// </summary>
    [ChipCommon.Attributes.ChipPlugin("ICND1088", "1", true,
   "1.0.0.1",
   "222222",
   MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent",
   AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY2",
   UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCharp",
   VsFreqVersion = FreVerionEnum.V2_2)]
    // 换IC时修改IC名称
    public partial class Chip_ICND1088 : ChipAbstract2<Chip_ICND1088_Capability>,
        ICommunication2,
        IConvertChipReadDataFromScanBoard,
        ICommonCbbInterface,
        IChipSmartSettingStepFactory
    {
        /// <summary>
        /// Reported as the numeric frequency-parameter version. It is a fixed 2 and does not depend
        /// on the VsFreqVersion value given in the plugin attribute.
        /// </summary>
        public override float VsFreqVersion => 2f;

        #region 属性


        /// <summary>
        /// 屏控
        /// </summary>
        private ReceiverCard _receiverCard;

        /// <summary>
        /// The card reference is read only once, here. If the shared instance is later replaced,
        /// this object keeps working on the earlier card. SetChipRegister and the channel color
        /// methods read the shared instance on every call instead.
        /// </summary>
        public Chip_ICND1088() : base()
        {
            // Mended: the card was never assigned, so every chip step failed on it. Taken once from
            // the shared instance, as 025 and 030 do.
            _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
        }


        /// <summary>
        /// Each entry releases its own references before the base clearing runs. CardParam is
        /// iterated directly, so the list must exist when this is called.
        /// </summary>
        protected override void ClearCardParamReferences()
        {
            foreach (var cp in CardParam)
            {
                cp.ClearReferences();
            }
            base.ClearCardParamReferences();
        }
        /// <summary>
        /// The null-conditional count check skips a null or empty Register list. Only registers
        /// whose control's DataContext is this chip's extended view model are cleared. A missing
        /// control or any other view model type is passed over, and then the base clearing runs.
        /// </summary>
        protected override void ClearRegisterVMReferences()
        {
            if (Register?.Count > 0)
            {
                foreach (var reg in Register)
                {
                    var vm = reg.UC_Resister?.DataContext as UC_ICND1088_ExtendViewModel;
                    vm?.ClearReferences();
                }
            }
            base.ClearRegisterVMReferences();
        }

        /// <summary>
        /// Backing value for Blackfield. The getter overwrites it from the card's BlankOptPreSet
        /// whenever the card, ConstData and CapabilityParam are all present. This field therefore
        /// keeps its own value only while that chain is incomplete.
        /// </summary>
        private int m_blackField;
        /// <summary>
        /// 消隐量默认值(通用参数，特有参数在每个场频参数实体有单独定义)
        /// </summary>
        public override int Blackfield
        {
            get
            {
                // Each read refreshes the cache from the card. A value set while the card chain
                // was missing is replaced by the card's value once the chain exists.
                if (_receiverCard != null && _receiverCard.ConstData != null && _receiverCard.ConstData.CapabilityParam != null)
                {
                    m_blackField = _receiverCard.ConstData.CapabilityParam.BlankOptPreSet;
                }
                return m_blackField;
            }
            set
            {
                m_blackField = value;
                // The change notification fires before the card is written. While the card chain
                // is present, a listener that reads Blackfield during the notification still gets
                // the card's previous value through the getter.
                RaisePropertyChanged("Blackfield");
                if (_receiverCard != null && _receiverCard.ConstData != null && _receiverCard.ConstData.CapabilityParam != null)
                {
                    // The card stores a ushort, so values outside 0–65535 are cut down in the
                    // default unchecked context: 70000 becomes 4464 and -1 becomes 65535. The next
                    // get returns that truncated value rather than the one assigned.
                    _receiverCard.ConstData.CapabilityParam.BlankOptPreSet = (ushort)m_blackField;
                }
                // Presets are recomputed after every assignment, even when the card chain is
                // missing and the value lives only in the cache.
                UpdateAllPreinstallsParams();
            }
        }

        #endregion

        /// <summary>
        /// 实现从UI界面获取数据获取屏控相应参数并保存到ScanBoardAccessor中相应的属性中
        /// </summary>
        public override void UpdateAllPreinstallsParams()
        {
            // Forwards unchanged to the base. Both the Blackfield setter and InitParam reach the
            // base preset update through this override.
            base.UpdateAllPreinstallsParams();
        }




        #region (需要特殊处理)所有场频同步updateGrain  4) 行表不一致处理
        public override void SynAllFreParam(ReceiverParamEnum paramEnum)
        {
            // Any exception, such as SelectIndex lying outside CardParam, is logged at high level
            // and swallowed. Callers never see a failure from this method.
            try
            {
                // While a parameter is being edited nothing is propagated. The other frequencies
                // keep their values until a call made after editing ends.
                if (ConstValue.Instance.IsEditing)
                {
                    return;
                }
                // Copies one field from the selected entry to every entry, the selected one
                // included. Example: three entries, SelectIndex 1 and BlankTime 5 on entry 1 leave
                // all three with BlankTime 5. Any other enum value does nothing.
                switch (paramEnum)
                {
                    case ReceiverParamEnum.消隐控制点:
                        // The selected entry is re-read inside the lambda for each element. When
                        // the loop reaches that entry it assigns the entry's own value back to
                        // itself, so the source value never changes mid-loop.
                        CardParam.ForEach(x => x.BlankTime = CardParam[SelectIndex].BlankTime);
                        break;
                    case ReceiverParamEnum.开消隐有效时:
                        CardParam.ForEach(x => x.BalnkStartTimecbb = CardParam[SelectIndex].BalnkStartTimecbb);
                        break;
                    case ReceiverParamEnum.行变换点结束:
                        CardParam.ForEach(x => x.RowChangPointEndLabCbb = CardParam[SelectIndex].RowChangPointEndLabCbb);
                        break;
                    case ReceiverParamEnum.行控制结束:
                        CardParam.ForEach(x => x.RowCtrlEndCbb = CardParam[SelectIndex].RowCtrlEndCbb);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog(new Common.Log.MsgInfo()
                {
                    Caption = "ICND1088场频2.1更新参数同步异常=>SynAllFreParam",
                    Content = ex.Message,
                    ErrLevel = Common.Log.ErrLevel.高
                });
            }
        }
        #endregion

        #region 02命令替换地址
        /// <summary>
        /// 说明：因产品需求屏控的属性存放顺序和IC的寄存器存放顺序不一致，需要替换到和芯片寄存器一致
        /// 也涉及到协议解析转换地址
        /// </summary>
        public override void IReplace02Address(ref byte[] data, bool isSmartMode = false)
        {
            // The base rewrite runs before the length check, so a null or short packet still
            // reaches the base. The chip-specific offsets below are written only for packets of at
            // least 512 bytes, which covers every offset used here.
            base.IReplace02Address(ref data, isSmartMode);
            if (data == null || data.Length < 512)
            {
                return;
            }
            // The shift unit count is recomputed from the card on every call and stored back into
            // CapabilityParam before it is copied out. This keeps the packet and the card's
            // capability data in agreement.
            var calculator = new Chip_ICND1088_DataCaculator();
            _receiverCard.ConstData.CapabilityParam.ShiftUnitCount = (uint)calculator.GetShiftUnitCount(_receiverCard);

            // Stored little-endian in two bytes: 0x0123 gives data[50] = 0x23 and data[51] = 0x01.
            // The shift binds tighter than the mask, and bits above the lower 16 are not carried
            // into the packet.
            data[50] = (byte)(_receiverCard.ConstData.CapabilityParam.ShiftUnitCount & 0xff);
            data[51] = (byte)(_receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8 & 0xff);

            // One register bit chooses between two fixed bytes. If bit 1 of register group 11's
            // Red word is set the byte is 0x55; if it is clear the byte is 0x54.
            data[425] = (byte)((_receiverCard.ConstData.ChipRegisterGroups[11].Red.GetBitsValue(1, 1) == 1) ? 0x55 : 0x54);

            // Written on every rewrite that passes the length check, whatever the card state.
            data[493] = 0x01;

        }
        #endregion

        /// <summary>
        /// 初始化屏控参数实体之后，直接需要更新屏控参数实体的值，在此处理
        /// </summary>
        public override void AfterInitParam()
        {
            // Only the selected entry has its status and decode range refreshed. All other entries
            // keep the state they had.
            CardParam[SelectIndex].SetParamStatus();
            CardParam[SelectIndex].UpdateDecodeParamRange();
        }

        #region 初始化屏控中场频参数
        public override void InitParam(TransferState transferState)
        {
            // The base initialisation runs first. ScanNum is then taken from the first module's
            // scan type, so the cabinet construction info must hold at least one module.
            base.InitParam(transferState);
            base.ScanNum = (uint)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;

            // Transfer states not listed here get only the base initialisation and the ScanNum
            // update.
            switch (transferState)
            {
                case TransferState.ImportFromFile:
                    // An imported file rebuilds only entry 0, from the first register set and the
                    // first frequency default. The flag passed here is true, as in AddItem, while
                    // CopyItem passes false.
                    CardParam[0].Init(this, Register[0].Registers, FrequencyDefaults[0], true);
                    UpdateAllPreinstallsParams();
                    base.UpdateGrainSync();
                    break;
                case TransferState.ReadFromScanbord:
                    // After reading from the scan board, the entries are not re-initialised; only
                    // the presets and the grain sync are refreshed.
                    UpdateAllPreinstallsParams();
                    base.UpdateGrainSync();
                    break;
                case TransferState.FitsStartup:
                case TransferState.RefreshDisplay:
                    // Startup and display refresh share this path, in a fixed order. Registers are
                    // saved to the card first; then the selected entry pushes its UI values,
                    // recomputes capability and refreshes its status.
                    SaveRegisterDataToReceiver(_receiverCard);
                    this.CardParam[this.SelectIndex].SaveUIParamToReceiverCard();
                    this.CardParam[this.SelectIndex].UpdateCapability();
                    this.CardParam[this.SelectIndex].SetParamStatus();

                    break;
                case TransferState.ReflashScanBoard:
                    {
                        // 仅按 FrequencyDefaults 刷新 FreMax，禁止读取 CardParam[i].FreMax（集合未构建或场频未算前为 0）
                        _receiverCard.ConstData.CabinetConstructionInfo.VsFreMax = FrequencyDefaults?.Count > 0
                            ? FrequencyDefaults.Max(x => x.FixedValue)
                            : 60f;
                    }
                    // This path uses the base sync instead of the save used at startup, and the
                    // selected entry's status is not refreshed afterwards. FreMax above becomes 60
                    // when there are no defaults, otherwise the largest FixedValue: defaults of 50
                    // and 120 give 120.
                    base.SyncRegisterDataToReceiver(_receiverCard);
                    this.CardParam[this.SelectIndex].SaveUIParamToReceiverCard();
                    this.CardParam[this.SelectIndex].UpdateCapability();
                    break;
            }
        }
        #endregion

        #region 增加场频(如果增加默认值不一样，需要重写， )


        public override void AddItem(AddFrequencyModel addFrequencyModel)
        {
            base.AddItem(addFrequencyModel);
            // The base appends the entry. It is then initialised from the selected entry's
            // registers and from the frequency default at the new position, so FrequencyDefaults
            // must already hold an element at CardParam.Count - 1. Example: with two entries and
            // SelectIndex 0, new entry 2 uses Register[0] and FrequencyDefaults[2].
            CardParam[CardParam.Count - 1].Init(this, Register[SelectIndex].Registers, FrequencyDefaults[CardParam.Count - 1], true);
            base.UpdateGrainSync();
        }

        #endregion

        #region 删除场频

        public override void RemoveItem(int index)
        {
            // The base receives the index even when it is negative. Only the grain sync is skipped
            // for a negative index.
            base.RemoveItem(index);
            if (index < 0) return;
            base.UpdateGrainSync();
        }

        #endregion

        #region 复刻

        public override void CopyItem(AddFrequencyModel addFrequencyModel)
        {
            base.CopyItem(addFrequencyModel);
            var capb = CardParam[CardParam.Count - 1];
            if (capb != null)
            {
                // Unlike AddItem, the copy is initialised from the registers at its own position
                // and from the passed model rather than a stored default. Capability is recomputed
                // for the model's FixedValue, and no grain sync follows. The null check guards
                // only the entry itself.
                capb.Init(this, Register[CardParam.Count - 1].Registers, addFrequencyModel, false);
                capb.UpdateCapability(addFrequencyModel.FixedValue);
            }
        }
        #endregion

        public override void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
        {
            // Here the length check runs before the base call. A null packet or one under 1024
            // bytes skips both the base rewrite and the chip data rewrite, whereas
            // IReplace02Address calls its base first.
            if (data == null || data.Length < 1024)
            {
                return;
            }
            base.IReplacecbbAddress(data, isSmartMode);
            // The chip data rewrite reads the card captured at construction, not the shared
            // instance.
            ChipHelper.IReplacecbbData(data, _receiverCard);
        }

        public override void NotifyUpdateCapability(Register register)
        {
            // Skipped while editing. SelectIndex must be valid for both CardParam and
            // FrequencyDefaults: the null test reads one list and the sent value comes from the
            // other.
            if (FrequencyDefaults != null
               && !ConstValue.Instance.IsEditing
               && CardParam[SelectIndex] != null
               )
            {
                // The selected default's FixedValue is broadcast through the MVVM Light messenger
                // under the UpdateCapability token. Whatever is registered for that token does the
                // actual update.
                Messenger.Default.Send(FrequencyDefaults[SelectIndex].FixedValue, MessengerToken.UpdateCapability);
            }
        }

        public override void AnalysisChipRelatedData(Nova.DMLayer.Object.Cabinet.CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, ref ReceiverCard card)
        {
            // Parsing is delegated to the 2.1 variant. The card is passed on by reference, so that
            // method may replace the caller's card object.
            AnalysisChipRelatedDataV2_1(readScanBoardParam, ref card);
        }

        public override void SaveRegisterDataToReceiver(ReceiverCard receiverCard, int selectIndex = -1)
        {
            // Forwards to the base. InitParam relies on this override on its startup and
            // display-refresh path.
            base.SaveRegisterDataToReceiver(receiverCard, selectIndex);
        }

        /// <summary>
        /// 设置ICND1088亮点检测需要的寄存器信息
        /// </summary>
        public void SetRegisterBadPoint(bool isSmartMode = false)
        {
            // Starts from a copy of the live register groups, so the display registers themselves
            // are not altered. Each SetSync call below overwrites all 16 bits (15 down to 0) of
            // one slot in that copy, for one channel or, with RBG, all three. Slots 0 to 46 are
            // written in order, many from live register values with a few bits changed.
            _receiverCard.ConstData.ChipRegisterBadPoint = ChipCommon.Helper.WriteRegisterHelper.CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups);
            //1前遥测使能关闭，后遥测使能关闭
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.RBG, 0, 15, 0, 0xAA);
            //遥测选择：擦除检测Flag0~Flag7
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.RBG, 1, 15, 0, 0x1AA);
            //增加亮度
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 2, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[11].Red, 4, 2, 7));
            // Slot 2 takes group 11 with bits 4..2 all set: a word of 0x0000 becomes 0x001C and
            // 0x0003 becomes 0x001F. The Red, Green and Blue words are each adjusted from their
            // own live value.
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 2, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[11].Green, 4, 2, 7));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 2, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[11].Blue, 4, 2, 7));

            //设置像素别转换
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 3, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[21].Red, 2, 2, 0));
            // Groups 18–26, 27–35 and 36–44 form three nine-register blocks, the same blocks
            // ApplyChannelColorHighByteRange rewrites. Slots 3, 4 and 5 take the register at
            // offset 3 of each block (21, 30, 39) with bit 2 cleared, so 0x0006 becomes 0x0002.
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 3, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[21].Green, 2, 2, 0));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 3, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[21].Blue, 2, 2, 0));
            //设置擦除行转换
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 4, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[30].Red, 2, 2, 0));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 4, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[30].Green, 2, 2, 0));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 4, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[30].Blue, 2, 2, 0));
            //设置控制行转换
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 5, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[39].Red, 2, 2, 0));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 5, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[39].Green, 2, 2, 0));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 5, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[39].Blue, 2, 2, 0));
            //配置生成定时器
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 6, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[0].Red, 7, 6, 0));
            // Slot 6 is group 0 with bits 7..6 cleared, slot 7 is group 3 with its whole low byte
            // cleared (0x12F4 becomes 0x1200), and slot 8 is group 17 with bit 3 set. Slots 42 and
            // 43 later hold groups 0 and 3 unchanged.
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 6, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[0].Green, 7, 6, 0));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 6, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[0].Blue, 7, 6, 0));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 7, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[3].Red, 7, 0, 0));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 7, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[3].Green, 7, 0, 0));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 7, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[3].Blue, 7, 0, 0));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 8, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[17].Red, 3, 3, 1));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 8, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[17].Green, 3, 3, 1));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 8, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[17].Blue, 3, 3, 1));

            //偶数行打开红蓝，奇数行打开绿色
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 9, 15, 0, UIntOperation.SetBitsValue(UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[45].Red, 0, 0, 1), 7, 7, 0));
            // Slot 9 sets bit 0 and clears bit 7 of group 45, and slot 30 does the opposite.
            // Example: a word of 0x0080 becomes 0x0001 in slot 9, and 0x0001 becomes 0x0080 in
            // slot 30.
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 9, 15, 0, UIntOperation.SetBitsValue(UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[45].Green, 0, 0, 1), 7, 7, 0));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 9, 15, 0, UIntOperation.SetBitsValue(UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[45].Blue, 0, 0, 1), 7, 7, 0));

            //配置行扫描高电平长度为3
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 10, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[46].Red, 3, 2, 3));
            // Slot 10 sets bits 3..2 of group 46 to 3, and slot 31 later clears the same bits. So
            // 0x0000 becomes 0x000C here, and 0x000F becomes 0x0003 in slot 31.
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 10, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[46].Green, 3, 2, 3));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 10, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[46].Blue, 3, 2, 3));

            //换行点
            ushort BitsValueOfHighRedEven = (ushort)_receiverCard.ConstData.ChipRegisterGroups[20].VRed.GetBitsValue(7, 0);//200-255
            // Each combined value joins the low byte of one VRed register with bit 6 of the VRed
            // register just before it, moved up to bit 8. Example: a group 20 VRed low byte of
            // 0x34 and group 19 VRed bit 6 set give 0x0134. The Green and Blue names refer to the
            // second and third blocks; all three values come from VRed words.
            ushort BitsValueOfHighRedOdd = (ushort)(_receiverCard.ConstData.ChipRegisterGroups[19].VRed.GetBitsValue(6, 6) << 8);//0-199
            ushort VRedValueEven = (ushort)(BitsValueOfHighRedEven | BitsValueOfHighRedOdd);
            ushort BitsValueOfHighGreenEven = (ushort)_receiverCard.ConstData.ChipRegisterGroups[29].VRed.GetBitsValue(7, 0);//200-255
            ushort BitsValueOfHighGreenOdd = (ushort)(_receiverCard.ConstData.ChipRegisterGroups[28].VRed.GetBitsValue(6, 6) << 8);//0-199
            ushort VGreenValueEven = (ushort)(BitsValueOfHighGreenEven | BitsValueOfHighGreenOdd);
            ushort BitsValueOfHighBlueEven = (ushort)_receiverCard.ConstData.ChipRegisterGroups[38].VRed.GetBitsValue(7, 0);//200-255
            ushort BitsValueOfHighBlueOdd = (ushort)(_receiverCard.ConstData.ChipRegisterGroups[37].VRed.GetBitsValue(6, 6) << 8);//0-199
            ushort VBlueValueEven = (ushort)(BitsValueOfHighBlueEven | BitsValueOfHighBlueOdd);
            // Slots 11–16 write those VRed-derived values into the Red, Green and Blue words. The
            // value shifted right by 8 goes into bit 6 of groups 19, 28 and 37, and the whole
            // value is passed for bits 7..0 of groups 20, 29 and 38; with 0x0134, bit 6 receives
            // 1. All three channels of a slot get the same value.
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 11, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[19].Red, 6, 6, (uint)(VRedValueEven >> 8)));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 11, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[19].Green, 6, 6, (uint)(VRedValueEven >> 8)));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 11, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[19].Blue, 6, 6, (uint)(VRedValueEven >> 8)));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 12, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[20].Red, 7, 0, VRedValueEven));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 12, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[20].Green, 7, 0, VRedValueEven));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 12, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[20].Blue, 7, 0, VRedValueEven));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 13, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[28].Red, 6, 6, (uint)(VGreenValueEven >> 8)));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 13, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[28].Green, 6, 6, (uint)(VGreenValueEven >> 8)));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 13, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[28].Blue, 6, 6, (uint)(VGreenValueEven >> 8)));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 14, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[29].Red, 7, 0, VGreenValueEven));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 14, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[29].Green, 7, 0, VGreenValueEven));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 14, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[29].Blue, 7, 0, VGreenValueEven));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 15, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[37].Red, 6, 6, (uint)(VBlueValueEven >> 8)));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 15, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[37].Green, 6, 6, (uint)(VBlueValueEven >> 8)));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 15, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[37].Blue, 6, 6, (uint)(VBlueValueEven >> 8)));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 16, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[38].Red, 7, 0, VBlueValueEven));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 16, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[38].Green, 7, 0, VBlueValueEven));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 16, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[38].Blue, 7, 0, VBlueValueEven));

            //color_sel
            ushort ColorSelRed = (ushort)_receiverCard.ConstData.ChipRegisterGroups[22].VRed.GetBitsValue(7, 4);
            // Slots 17–19 copy bits 7..4 of each block's VRed register (groups 22, 31, 40) into
            // bits 7..4 of that group's Red, Green and Blue words. For example, VRed 0x00A0 with
            // Red 0x0005 gives 0x00A5. Slots 39–41 later hold the unmodified words.
            ushort ColorSelGreen = (ushort)_receiverCard.ConstData.ChipRegisterGroups[31].VRed.GetBitsValue(7, 4);
            ushort ColorSelBlue = (ushort)_receiverCard.ConstData.ChipRegisterGroups[40].VRed.GetBitsValue(7, 4);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 17, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[22].Red, 7, 4, ColorSelRed));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 17, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[22].Green, 7, 4, ColorSelRed));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 17, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[22].Blue, 7, 4, ColorSelRed));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 18, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[31].Red, 7, 4, ColorSelGreen));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 18, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[31].Green, 7, 4, ColorSelGreen));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 18, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[31].Blue, 7, 4, ColorSelGreen));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 19, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[40].Red, 7, 4, ColorSelBlue));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 19, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[40].Green, 7, 4, ColorSelBlue));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 19, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[40].Blue, 7, 4, ColorSelBlue));

            //控制行取反，使换行点出现在快速检测的窗口范围内
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 20, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[14].Red, 7, 7, 1));
            // Slot 20 sets bit 7 of group 14 in every channel, and slot 32 clears that bit, so the
            // sequence carries both states.
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 20, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[14].Green, 7, 7, 1));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 20, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[14].Blue, 7, 7, 1));

            // Slots 21–29 hold fixed words in all three channels. Slots 21–24 and 26–29 carry the
            // same four-word run with slot 25 between them, and slots 0–1 and 45–46 reuse words
            // from that run.
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.RBG, 21, 15, 0, 0x55);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.RBG, 22, 15, 0, 0x155);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.RBG, 23, 15, 0, 0xAA);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.RBG, 24, 15, 0, 0x1AA);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.RBG, 25, 15, 0, 0xD1D);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.RBG, 26, 15, 0, 0x55);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.RBG, 27, 15, 0, 0x155);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.RBG, 28, 15, 0, 0xAA);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.RBG, 29, 15, 0, 0x1AA);

            //偶数行打开绿色，奇数行打开红蓝
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 30, 15, 0, UIntOperation.SetBitsValue(UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[45].Red, 0, 0, 0), 7, 7, 1));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 30, 15, 0, UIntOperation.SetBitsValue(UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[45].Green, 0, 0, 0), 7, 7, 1));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 30, 15, 0, UIntOperation.SetBitsValue(UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[45].Blue, 0, 0, 0), 7, 7, 1));

            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 31, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[46].Red, 3, 2, 0));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 31, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[46].Green, 3, 2, 0));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 31, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[46].Blue, 3, 2, 0));

            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 32, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[14].Red, 7, 7, 0));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 32, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[14].Green, 7, 7, 0));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 32, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[14].Blue, 7, 7, 0));

            // Slots 33–38 rebuild the line-change values from the live Red words of the same
            // groups instead of VRed. The Red channel keeps what it already holds, and the Green
            // and Blue channels of each slot receive the value read from Red.
            ushort LinePointHighRed = (ushort)_receiverCard.ConstData.ChipRegisterGroups[19].Red.GetBitsValue(6, 6);
            ushort LinePointHighGreen = (ushort)_receiverCard.ConstData.ChipRegisterGroups[28].Red.GetBitsValue(6, 6);
            ushort LinePointHighBlue = (ushort)_receiverCard.ConstData.ChipRegisterGroups[37].Red.GetBitsValue(6, 6);
            ushort LinePointLowRed = (ushort)_receiverCard.ConstData.ChipRegisterGroups[20].Red.GetBitsValue(7, 0);
            ushort LinePointLowGreen = (ushort)_receiverCard.ConstData.ChipRegisterGroups[29].Red.GetBitsValue(7, 0);
            ushort LinePointLowBlue = (ushort)_receiverCard.ConstData.ChipRegisterGroups[38].Red.GetBitsValue(7, 0);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 33, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[19].Red, 6, 6, LinePointHighRed));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 33, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[19].Green, 6, 6, LinePointHighRed));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 33, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[19].Blue, 6, 6, LinePointHighRed));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 34, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[20].Red, 7, 0, LinePointLowRed));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 34, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[20].Green, 7, 0, LinePointLowRed));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 34, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[20].Blue, 7, 0, LinePointLowRed));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 35, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[28].Red, 6, 6, LinePointHighGreen));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 35, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[28].Green, 6, 6, LinePointHighGreen));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 35, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[28].Blue, 6, 6, LinePointHighGreen));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 36, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[29].Red, 7, 0, LinePointLowGreen));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 36, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[29].Green, 7, 0, LinePointLowGreen));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 36, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[29].Blue, 7, 0, LinePointLowGreen));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 37, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[37].Red, 6, 6, LinePointHighBlue));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 37, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[37].Green, 6, 6, LinePointHighBlue));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 37, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[37].Blue, 6, 6, LinePointHighBlue));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 38, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[38].Red, 7, 0, LinePointLowBlue));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 38, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[38].Green, 7, 0, LinePointLowBlue));
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 38, 15, 0, UIntOperation.SetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[38].Blue, 7, 0, LinePointLowBlue));

            // Slots 39–43 hold the live words of groups 22, 31, 40, 0 and 3 unchanged, channel by
            // channel. They follow the altered versions of the same groups written earlier to
            // slots 17–19, 6 and 7.
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 39, 15, 0, _receiverCard.ConstData.ChipRegisterGroups[22].Red);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 39, 15, 0, _receiverCard.ConstData.ChipRegisterGroups[22].Green);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 39, 15, 0, _receiverCard.ConstData.ChipRegisterGroups[22].Blue);

            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 40, 15, 0, _receiverCard.ConstData.ChipRegisterGroups[31].Red);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 40, 15, 0, _receiverCard.ConstData.ChipRegisterGroups[31].Green);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 40, 15, 0, _receiverCard.ConstData.ChipRegisterGroups[31].Blue);

            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 41, 15, 0, _receiverCard.ConstData.ChipRegisterGroups[40].Red);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 41, 15, 0, _receiverCard.ConstData.ChipRegisterGroups[40].Green);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 41, 15, 0, _receiverCard.ConstData.ChipRegisterGroups[40].Blue);

            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 42, 15, 0, _receiverCard.ConstData.ChipRegisterGroups[0].Red);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 42, 15, 0, _receiverCard.ConstData.ChipRegisterGroups[0].Green);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 42, 15, 0, _receiverCard.ConstData.ChipRegisterGroups[0].Blue);

            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Red, 43, 15, 0, _receiverCard.ConstData.ChipRegisterGroups[3].Red);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Green, 43, 15, 0, _receiverCard.ConstData.ChipRegisterGroups[3].Green);
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.Blue, 43, 15, 0, _receiverCard.ConstData.ChipRegisterGroups[3].Blue);

            // Slots 44–46 end the sequence with fixed words in all three channels. Slots above 46
            // keep the values copied at the start.
            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.RBG, 44, 15, 0, 0xD02);

            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.RBG, 45, 15, 0, 0x55);

            ChipCommon.Helper.WriteRegisterHelper.SetSync(_receiverCard.ConstData.ChipRegisterBadPoint, RGBType.RBG, 46, 15, 0, 0x155);

            // The same six-byte table is assigned to three card properties, each as a new array,
            // so changing one array leaves the other two as they are.
            _receiverCard.ConstData.LatRamDisplay = new byte[6] { 8, 10, 12, 18, 20, 22 };
            _receiverCard.ConstData.LatRamBadPoint = new byte[6] { 8, 10, 12, 18, 20, 22 };
            _receiverCard.ConstData.LatRamPowerOn = new byte[6] { 8, 10, 12, 18, 20, 22 };

            //128*52
            _receiverCard.Scanboard02Info.SendDataDisplay = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataDisplay);
            _receiverCard.Scanboard02Info.SendDataBadPoint = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataBadPoint);


            //128*128
            _receiverCard.ConstData.ChipRegisterLatPower = ChipCommon.Helper.WriteRegisterHelper.CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups);
            _receiverCard.ConstData.ChipRegisterPointDetect = CopyRegValueGroup2(_receiverCard.ConstData.ChipRegisterGroups);

            // Each of the 128 slots has all 16 bits of all three channels set to 0x7280 plus its
            // index. Slot 0 gets 0x7280, slot 5 gets 0x7285 and slot 127 gets 0x72FF.
            for (Int32 i = 0; i < 128; i++)
            {
                SetSync(_receiverCard.ConstData.ChipRegisterPointDetect, RGBType.RBG, (UInt16)i, 15, 0, (UInt32)(0x7280 + i));
            }
            // An existing buffer is reused, and it must be at least as long as the bad-point
            // packet or Array.Copy throws. A new buffer is sized to match that packet exactly.
            if (this._receiverCard.Scanboard02Info.SendDataPointDtect == null)
            {
                this._receiverCard.Scanboard02Info.SendDataPointDtect = new byte[this._receiverCard.Scanboard02Info.SendDataBadPoint.Length];
            }
            // The point-detect packet starts as a byte-for-byte copy of the bad-point packet, so
            // that packet must be built first. Only the offsets patched next differ from it.
            Array.Copy(this._receiverCard.Scanboard02Info.SendDataBadPoint, this._receiverCard.Scanboard02Info.SendDataPointDtect, this._receiverCard.Scanboard02Info.SendDataBadPoint.Length);
            IReplacecbbPointDtect(_receiverCard.Scanboard02Info.SendDataPointDtect);
        }

        /// <summary>
        /// Patches fixed offsets of the point-detect packet in place, up to index 123, so the
        /// buffer needs at least 124 bytes. Byte pairs hold a low byte followed by a high byte.
        /// Column data comes from register group 4's live Red, Green and Blue words.
        /// </summary>
        private void IReplacecbbPointDtect(byte[] data)
        {
            // Offsets 8–15 become four pairs of 0xAA and 0x00. Offsets 16–23 in the next loop use
            // 0xAA with a high byte of 1.
            for (int k = 8; k < 8 + 8; k += 2)
            {
                data[k] = 0xAA;
                data[k + 1] = 0;
            }
            //CMD12 H(L)=1;
            for (int k = 16; k < 16 + 8; k += 2)
            {
                data[k] = 0xAA;
                data[k + 1] = 1;
            }

            UInt32 BitsValueOfCol0Red = _receiverCard.ConstData.ChipRegisterGroups[4].Red.GetBitsValue(7, 0);//低
            UInt32 BitsValueOfCol0Green = _receiverCard.ConstData.ChipRegisterGroups[4].Green.GetBitsValue(7, 0);//低
            UInt32 BitsValueOfCol0Blue = _receiverCard.ConstData.ChipRegisterGroups[4].Blue.GetBitsValue(7, 0);//低

            // The low and high bytes of group 4 are taken separately, so the two PIXEL writes can
            // change bit 2 of the low byte and leave the high byte as is.
            UInt32 BitsValueOfCol0RedHigh = _receiverCard.ConstData.ChipRegisterGroups[4].Red.GetBitsValue(15, 8);//高
            UInt32 BitsValueOfCol0GreenHigh = _receiverCard.ConstData.ChipRegisterGroups[4].Green.GetBitsValue(15, 8);//高
            UInt32 BitsValueOfCol0BlueHigh = _receiverCard.ConstData.ChipRegisterGroups[4].Blue.GetBitsValue(15, 8);//高

            //PIXELH(L)
            data[24] = (byte)(BitsValueOfCol0Red | 4);
            // Offsets 24–29 hold each channel's group 4 word with bit 2 forced on, and offsets
            // 48–53 hold the same words with bit 2 forced off. Example: a Red word of 0x1230 gives
            // 0x34, 0x12 here and 0x30, 0x12 at offsets 48–49.
            data[25] = (byte)BitsValueOfCol0RedHigh;
            data[26] = (byte)(BitsValueOfCol0Green | 4);
            data[27] = (byte)BitsValueOfCol0GreenHigh;
            data[28] = (byte)(BitsValueOfCol0Blue | 4);
            data[29] = (byte)BitsValueOfCol0BlueHigh;

            //擦除行，显示
            //2个寄存器值
            for (int k = 32; k < 32 + 8; k += 2)
            {
                // Offsets 32–39 become four pairs of 0xF1 and 0x00, and the next loop makes
                // offsets 40–47 four pairs of 0xF2 and 0x00.
                data[k] = 0xF1;
                data[k + 1] = 0;
            }
            //全消隐

            for (int k = 40; k < 40 + 8; k += 2)
            {
                data[k] = 0xF2;
                data[k + 1] = 0;
            }
            //PIXEL CLR H(L)
            data[48] = (byte)(BitsValueOfCol0Red.SetBitsValue(2, 2, 0));
            data[49] = (byte)BitsValueOfCol0RedHigh;
            data[50] = (byte)(BitsValueOfCol0Green.SetBitsValue(2, 2, 0));
            data[51] = (byte)BitsValueOfCol0GreenHigh;
            data[52] = (byte)(BitsValueOfCol0Blue.SetBitsValue(2, 2, 0));
            data[53] = (byte)BitsValueOfCol0BlueHigh;

            //LSBFIRST
            data[56] = 0xff;
            data[57] = 0x07;

            // Offset 123 is twice the first module's scan type, with both the type and the product
            // truncated to a byte. A scan type of 32 gives 64, while 200 gives 400, which wraps to
            // 144.
            byte ScanType = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            data[123] = (byte)(ScanType * 2);
        }

        /// <summary>
        /// Builds 128 slots, each holding its own Clone() result of the first group. Any other
        /// groups in the input are ignored, and the input must contain at least one group.
        /// </summary>
        private static RegValueGroup[] CopyRegValueGroup2(RegValueGroup[] regValueGroups)
        {
            RegValueGroup[] regValues = new RegValueGroup[128];
            for (int i = 0; i < 128; i++)
            {
                regValues[i] = regValueGroups[0].Clone();
            }
            return regValues;
        }

        /// <summary>
        /// Writes one bit range into slot index for the chosen channel. RBG writes the same range
        /// into Red, Green and Blue but leaves VRed alone, and any other RGBType changes nothing.
        /// startBit is the high end and endBit the low end, so 15 and 0 replace the whole 16-bit
        /// word. The index must lie within the array.
        /// </summary>
        private static void SetSync(RegValueGroup[] receiver, RGBType rGBType, UInt16 index, Byte startBit, Byte endBit, uint value)
        {
            switch (rGBType)
            {
                case RGBType.Red:
                    receiver[index].Red = receiver[index].Red.SetBitsValue(startBit, endBit, value);
                    break;
                case RGBType.Green:
                    receiver[index].Green = receiver[index].Green.SetBitsValue(startBit, endBit, value);
                    break;
                case RGBType.Blue:
                    receiver[index].Blue = receiver[index].Blue.SetBitsValue(startBit, endBit, value);
                    break;
                case RGBType.VRed:
                    receiver[index].VRed = receiver[index].VRed.SetBitsValue(startBit, endBit, value);
                    break;
                case RGBType.RBG:
                    receiver[index].Red = receiver[index].Red.SetBitsValue(startBit, endBit, value);
                    receiver[index].Green = receiver[index].Green.SetBitsValue(startBit, endBit, value);
                    receiver[index].Blue = receiver[index].Blue.SetBitsValue(startBit, endBit, value);
                    break;
            }
        }

        #region 初始化模组信息相关
        /// <summary>
        /// 从芯片定义属性填充模组信息到屏控属性。
        /// </summary>
        /// <returns></returns>
        public override bool FilledModuleInfoToScanBoardProperty()
        {
            // Short-circuits: if the base fill reports failure, the chip-specific fill is not
            // attempted and false is returned. Otherwise the result is whatever the chip-specific
            // fill returns.
            if (!base.FilledModuleInfoToScanBoardProperty())
            {
                return false;
            }
            return Chip_ICND1088_AutoSetProperty.FilledModuleInfoToScanBoardProperty(_receiverCard);
        }


        #endregion

        #region IChip - 行微调就绪

        /// <summary>
        /// 更新智能设定参数 再返回芯片模组
        /// </summary>
        public override bool UpdateScanBoardParamAfterScanSetting(AutoSetStepParam param)
        {
            // The base result is discarded. Once the chip-specific update on the captured card has
            // run, the method always reports success.
            base.UpdateScanBoardParamAfterScanSetting(param);
            Chip_ICND1088_AutoSetProperty.UpdateScanBoardParamAfterScanSetting(_receiverCard);
            return true;
        }

        #region IChip - 智能设定 - 捕获数据之后 分配值到智能设定的值 
        public override bool UpdateScanBoardParamAfterDistributionFinish(AutoSetStepParam param) 
        {
            // As in the scan-setting step, the base result is ignored and true is always returned
            // after the chip-specific distribution update.
            base.UpdateScanBoardParamAfterDistributionFinish(param);
            Chip_ICND1088_AutoSetProperty.UpdateScanBoardParamAfterDistributionFinish(_receiverCard);
            return true;
        }
        #endregion

        #endregion

        #region IChip Update 返回刷屏模式开始智能列调前 - 用于恢复寄存器和通道参数信息
        //返回刷屏模式开始智能设定前 - 用于恢复寄存器和通道参数信息
        public override void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {
            // The base receives the card passed in, while the chip-specific restore works on the
            // card captured at construction. When the two differ, the two steps act on different
            // objects.
            base.UpdateScanParamBeforeReturnScanSetting(card);
            Chip_ICND1088_AutoSetProperty.UpdateScanParamBeforeReturnScanSetting(_receiverCard); 
        }
        #endregion 

        public static void SetChipRegister(UInt16 R, UInt16 G, UInt16 B, byte index)
        {
            // Static, so it reads the shared card instance at call time rather than any chip's
            // captured card. Whole 16-bit words replace Red, Green and Blue; VRed is left
            // unchanged. index must lie inside the register group array.
            ReceiverCard card = CommonConstValue.Instance.ReceiverCardInstance;
            card.ConstData.ChipRegisterGroups[index].Red = R;
            card.ConstData.ChipRegisterGroups[index].Green = G;
            card.ConstData.ChipRegisterGroups[index].Blue = B;
        }

        #region 通道数颜色设置
        /// <summary>
        /// 获取通道数颜色设置数据包并同步到芯片寄存器
        /// </summary>
        /// <param name="value">通道数</param>
        public override void GetChannelColorSettingDataPackage(byte value)
        {
            // 定义行解析源并行模式和 DataRGBCode 值的映射表
            var channelMappings = new List<Tuple<int, ushort>>
            {
                // 行解析源并行模式 1
                new Tuple<int, ushort>(1, 0xE4E4),
                new Tuple<int, ushort>(1, 0xE4D8),
                new Tuple<int, ushort>(1, 0xE4E1),
                new Tuple<int, ushort>(1, 0xE4C9),
                new Tuple<int, ushort>(1, 0xE4D2),
                new Tuple<int, ushort>(1, 0xE4C6),
                
                // 行解析源并行模式 2
                new Tuple<int, ushort>(2, 0xE4E4),
                new Tuple<int, ushort>(2, 0xE4D8),
                new Tuple<int, ushort>(2, 0xE4E1),
                new Tuple<int, ushort>(2, 0xE4C9),
                new Tuple<int, ushort>(2, 0xE4D2),
                new Tuple<int, ushort>(2, 0xE4C6),
                
                // 行解析源颜色顺序修改
                new Tuple<int, ushort>(3, 0xE4FF), // 通道1
                new Tuple<int, ushort>(3, 0xD8FF), // 通道2
                new Tuple<int, ushort>(3, 0xE1FF), // 通道3
                new Tuple<int, ushort>(3, 0xC9FF), // 通道4
                new Tuple<int, ushort>(3, 0xD2FF), // 通道5
                new Tuple<int, ushort>(3, 0xC6FF), // 通道6
            };

            // Each table row pairs a parallel mode with a 16-bit code that is split below into a
            // high and a low byte. Channel numbers are 1-based: value 1 picks the first row and 18
            // the last. Value 0 gives -1 and anything above 18 lies past the table; both return
            // before any state changes.
            int index = value - 1;
            if (index < 0 || index >= channelMappings.Count)
            {
                return;
            }

            // Reads the shared card, not the captured one. A missing card or ConstData ends the
            // call before anything is written.
            var card = CommonConstValue.Instance.ReceiverCardInstance;
            
            if (card?.ConstData == null)
            {
                return;
            }

            // 更新 SmartSettingConstValue（存储发送的值）
            SmartSettingConstValue.Instance.NextStepParamInstance.ConcurrentRGBCode = (byte)channelMappings[index].Item2.GetBitsValue(15, 8);
            
            // 更新 CapabilityParam
            card.ConstData.CapabilityParam.ParallelMode = (byte)channelMappings[index].Item1;
            // The row's high byte goes to ConcurrentRGBCode and its low byte to DataRGBCode.
            // Example: value 14 selects (3, 0xD8FF), giving ParallelMode 3, DataRGBCode 0xFF and
            // ConcurrentRGBCode 0xD8. Value 2 selects (1, 0xE4D8), giving mode 1, DataRGBCode 0xD8
            // and ConcurrentRGBCode 0xE4.
            card.ConstData.CapabilityParam.DataRGBCode = (byte)channelMappings[index].Item2.GetBitsValue(7, 0);
            // Every accepted value from 1 to 18 has a high-byte rule, so registers 18–44 are
            // rewritten here, unless the card has fewer than 45 register groups.
            ApplyChannelColorSettingHighByteMapping(value);
            
            // 更新 ChipRegisterGroups[3].VRed
            card.ConstData.ChipRegisterGroups[3].VRed = card.ConstData.ChipRegisterGroups[3].VRed.SetBitsValue(15, 0, (ushort)index);
            
            // 同步 ChipRegisterGroups[47].VRed 字段
            if (card.ConstData.ChipRegisterGroups.Length > 47)
            {
                // Group 3's VRed always receives the 0-based index; group 47's receives it only
                // when the array has more than 47 groups. ChannelIndex below keeps the 1-based
                // value, so value 14 stores 13 in the registers and 14 in ChannelIndex.
                card.ConstData.ChipRegisterGroups[47].VRed = card.ConstData.ChipRegisterGroups[47].VRed.SetBitsValue(15, 0, (ushort)index);
            }
            
            // 同步 ChannelIndex
            SmartSettingConstValue.Instance.NextStepParamInstance.ChannelIndex = value;

            // The RGB order is parsed from the same high byte that went to ConcurrentRGBCode and
            // applied to every module. This happens before the packet bytes below read the first
            // module's RgbCode.
            byte[] rgbOrder = ChannelColorRgbSyncHelper.ParsePackedRgbCode((byte)channelMappings[index].Item2.GetBitsValue(15, 8));
            ChannelColorRgbSyncHelper.SyncRgbOrderToAllModules(card, rgbOrder, value);

            //同步到发送数据包
            card.Scanboard02Info.SendDataDisplay = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(card, isSmartMode: true);
            card.Scanboard02Info.SendDataDisplay[184] = card.ConstData.CapabilityParam.DataRGBCode;
            card.Scanboard02Info.SendDataDisplay[185] = card.ConstData.CapabilityParam.ParallelMode;
            var cm = card.ConstData.CabinetConstructionInfo?.ModuleInfos;
            if (cm != null && cm.Length > 0 && cm[0].RgbCode != null && cm[0].RgbCode.Length >= 4)
            {
                // Four 2-bit fields from the first module's RgbCode are packed low to high into
                // one byte, which is written to both offset 126 and offset 174. Example: codes {0,
                // 1, 2, 3} give 0 | 4 | 32 | 192 = 0xE4. A code above 3 spills into the next
                // field.
                card.Scanboard02Info.SendDataDisplay[126] = (byte)(cm[0].RgbCode[0] | (cm[0].RgbCode[1] << 2) | (cm[0].RgbCode[2] << 4) | (cm[0].RgbCode[3] << 6));
                card.Scanboard02Info.SendDataDisplay[174] = (byte)(cm[0].RgbCode[0] | (cm[0].RgbCode[1] << 2) | (cm[0].RgbCode[2] << 4) | (cm[0].RgbCode[3] << 6));
            }
            
            // 转换数据
            if (card.ChipList != null && card.SelectChipModelIndex >= 0 && 
                card.ChipList.Count > card.SelectChipModelIndex)
            {
                // The chip selected in the card's list, which need not be this instance, rewrites
                // the packet addresses. This happens only when the selection index is valid and
                // that chip implements ICommonCbbInterface.
                if (card.ChipList[card.SelectChipModelIndex] is ICommonCbbInterface chipInstance)
                {
                    chipInstance.IReplacecbbAddress(card.Scanboard02Info.SendDataDisplay, false);
                }
            }

            // Sending to the device is best effort. Each missing prerequisite returns with a debug
            // message, and any exception is logged at high level and written to debug output
            // without being rethrown. Register and packet changes made above stay in place even
            // when nothing is sent.
            try
            {
                // 发送颜色通道数设置到设备
                // 先检查 SendScanBoardParameters 的状态
                if (SendScanBoardParameters.Instance == null)
                {
                    Debug.WriteLine("[Chip_ICND1088] SendScanBoardParameters.Instance is null in GetChannelColorSettingDataPackage");
                    return;
                }
                
                // 确保 Command 已经被设置
                if (SendScanBoardParameters.Instance.Param == null)
                {
                    try
                    {
                        // SetCommand(null) is tried once when no parameter object exists. A
                        // failure is logged and does not stop the method; the check after it
                        // decides whether sending continues.
                        SendScanBoardParameters.Instance.SetCommand(null);
                    }
                    catch (Exception cmdEx)
                    {
                        Common.Log.LogHelper.WriteLog("Chip_ICND1088.GetChannelColorSettingDataPackage", cmdEx, Common.Log.ErrLevel.高, Common.Log.PathEnum.打拍);
                        Debug.WriteLine($"[Chip_ICND1088] Failed to call SetCommand: {cmdEx.Message}");
                    }
                }
                
                // 再次检查 Param 是否仍然为 null
                if (SendScanBoardParameters.Instance.Param == null)
                {
                    Debug.WriteLine("[Chip_ICND1088] SendScanBoardParameters.Instance.Param is null after SetCommand attempt");
                    return;
                }
                
                if (card?.ConstData == null)
                {
                    Debug.WriteLine("[Chip_ICND1088] receiverCard.ConstData is null");
                    return;
                }
                
                // 使用 ScanBoardOperate.ChipRegValuesToBytes 从 ChipRegisterGroups 转换为 byte 数组
                // 芯片寄存器数据地址为 0x1B000000
                if (card.ConstData.ChipRegisterGroups != null)
                {
                    // The whole register group array is converted and sent as one block. If the
                    // conversion returns null or nothing, no register block is sent, but the two
                    // single bytes below are still written.
                    byte[] smartColorBytes = ScanBoardOperate.ChipRegValuesToBytes(card.ConstData.ChipRegisterGroups);
                    if (smartColorBytes != null && smartColorBytes.Length > 0)
                    {
                        SendScanBoardParameters.Instance.Param.SendSmartColorEn(smartColorBytes, 0x1B000000);
                    }
                }
                
                // DataRGBCode 地址为 0x20008B8，ParallelMode 地址为 0x20008B9
                if (card.ConstData.CapabilityParam != null)
                {
                    // DataRGBCode and ParallelMode are each sent as one-byte writes, in that
                    // order, to adjacent addresses.
                    SendScanBoardParameters.Instance.Param.SendSmartColorEn(
                        new byte[] { card.ConstData.CapabilityParam.DataRGBCode }, 0x20008B8);
                    SendScanBoardParameters.Instance.Param.SendSmartColorEn(
                        new byte[] { card.ConstData.CapabilityParam.ParallelMode }, 0x20008B9);
                }
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog("Chip_ICND1088.GetChannelColorSettingDataPackage", ex, Common.Log.ErrLevel.高, Common.Log.PathEnum.打拍);
                Debug.WriteLine($"[Chip_ICND1088] Exception in GetChannelColorSettingDataPackage: {ex.Message}\n{ex.StackTrace}");
            }
        }

        /// <summary>
        /// 下发通道色序设置时同步修改扫描级联与3.3V数据高8位映射。
        /// </summary>
        private void ApplyChannelColorSettingHighByteMapping(byte channelNumber)
        {
            // Reads the shared card and needs at least 45 register groups, because the highest
            // register rewritten is 44. With fewer groups, or with no rule for the channel,
            // nothing changes.
            var card = CommonConstValue.Instance.ReceiverCardInstance;
            if (card.ConstData?.ChipRegisterGroups == null || card.ConstData.ChipRegisterGroups.Length <= 44)
            {
                return;
            }

            if (!TryGetChannelColorHighByteRule(channelNumber, out var rule))
            {
                return;
            }

            // The notification list is sized for 9 registers × 3 channels × 3 blocks = 81 entries
            // and is filled by the three range calls. Each call rewrites the high bytes of one
            // nine-register block with its own red, green and blue start values.
            var notifyList = new List<UCPropertyNotifyModel>(9 * 9);
            ApplyChannelColorHighByteRange(notifyList, 18, 26, rule.R1, rule.G1, rule.B1);
            ApplyChannelColorHighByteRange(notifyList, 27, 35, rule.R2, rule.G2, rule.B2);
            ApplyChannelColorHighByteRange(notifyList, 36, 44, rule.R3, rule.G3, rule.B3);
        }

        private bool TryGetChannelColorHighByteRule(byte channelNumber, out ChannelColorHighByteRule rule)
        {
            // Maps channel numbers 1–18 to start high bytes for the three blocks. For 1–12, each
            // block gives red, green and blue different starts from 0x20, 0x30 and 0x40, and
            // across the blocks each color takes each start once. 13–18 share one rule with the
            // same order in every block. Other values return false and leave rule at its default.
            rule = default;
            if (channelNumber == 0xB)
            {
                rule = new ChannelColorHighByteRule
                {
                    R1 = 0x30, G1 = 0x20, B1 = 0x40,
                    R2 = 0x20, G2 = 0x40, B2 = 0x30,
                    R3 = 0x40, G3 = 0x30, B3 = 0x20
                };
                return true;
            }

            if (channelNumber == 0xC)
            {
                rule = new ChannelColorHighByteRule
                {
                    R1 = 0x20, G1 = 0x30, B1 = 0x40,
                    R2 = 0x30, G2 = 0x40, B2 = 0x20,
                    R3 = 0x40, G3 = 0x20, B3 = 0x30
                };
                return true;
            }

            if (channelNumber == 0x8)
            {
                rule = new ChannelColorHighByteRule
                {
                    R1 = 0x40, G1 = 0x20, B1 = 0x30,
                    R2 = 0x20, G2 = 0x30, B2 = 0x40,
                    R3 = 0x30, G3 = 0x40, B3 = 0x20
                };
                return true;
            }

            if (channelNumber == 0x7)
            {
                rule = new ChannelColorHighByteRule
                {
                    R1 = 0x40, G1 = 0x30, B1 = 0x20,
                    R2 = 0x30, G2 = 0x20, B2 = 0x40,
                    R3 = 0x20, G3 = 0x40, B3 = 0x30
                };
                return true;
            }

            if (channelNumber == 0xA)
            {
                rule = new ChannelColorHighByteRule
                {
                    R1 = 0x20, G1 = 0x40, B1 = 0x30,
                    R2 = 0x40, G2 = 0x30, B2 = 0x20,
                    R3 = 0x30, G3 = 0x20, B3 = 0x40
                };
                return true;
            }

            if (channelNumber == 0x9)
            {
                rule = new ChannelColorHighByteRule
                {
                    R1 = 0x30, G1 = 0x40, B1 = 0x20,
                    R2 = 0x40, G2 = 0x20, B2 = 0x30,
                    R3 = 0x20, G3 = 0x30, B3 = 0x40
                };
                return true;
            }

            if (channelNumber == 0x4)
            {
                rule = new ChannelColorHighByteRule
                {
                    R1 = 0x20, G1 = 0x30, B1 = 0x40,
                    R2 = 0x40, G2 = 0x20, B2 = 0x30,
                    R3 = 0x30, G3 = 0x40, B3 = 0x20
                };
                return true;
            }

            if (channelNumber == 0x3)
            {
                rule = new ChannelColorHighByteRule
                {
                    R1 = 0x30, G1 = 0x20, B1 = 0x40,
                    R2 = 0x40, G2 = 0x30, B2 = 0x20,
                    R3 = 0x20, G3 = 0x40, B3 = 0x30
                };
                return true;
            }

            if (channelNumber == 0x6)
            {
                rule = new ChannelColorHighByteRule
                {
                    R1 = 0x20, G1 = 0x40, B1 = 0x30,
                    R2 = 0x30, G2 = 0x20, B2 = 0x40,
                    R3 = 0x40, G3 = 0x30, B3 = 0x20
                };
                return true;
            }

            if (channelNumber == 0x5)
            {
                rule = new ChannelColorHighByteRule
                {
                    R1 = 0x30, G1 = 0x40, B1 = 0x20,
                    R2 = 0x20, G2 = 0x30, B2 = 0x40,
                    R3 = 0x40, G3 = 0x20, B3 = 0x30
                };
                return true;
            }

            if (channelNumber == 0x1)
            {
                rule = new ChannelColorHighByteRule
                {
                    R1 = 0x40, G1 = 0x20, B1 = 0x30,
                    R2 = 0x30, G2 = 0x40, B2 = 0x20,
                    R3 = 0x20, G3 = 0x30, B3 = 0x40
                };
                return true;
            }

            if (channelNumber == 0x2)
            {
                rule = new ChannelColorHighByteRule
                {
                    R1 = 0x40, G1 = 0x30, B1 = 0x20,
                    R2 = 0x20, G2 = 0x40, B2 = 0x30,
                    R3 = 0x30, G3 = 0x20, B3 = 0x40
                };
                return true;
            }

            if (channelNumber >= 0xD && channelNumber <= 0x12)
            {
                rule = new ChannelColorHighByteRule
                {
                    R1 = 0x20, G1 = 0x30, B1 = 0x40,
                    R2 = 0x20, G2 = 0x30, B2 = 0x40,
                    R3 = 0x20, G3 = 0x30, B3 = 0x40
                };
                return true;
            }

            return false;
        }

        /// <summary>
        /// 批量覆盖指定寄存器区间的高 8 位，并同步缓存随后追加 UI 通知模型。
        /// </summary>
        private void ApplyChannelColorHighByteRange(List<UCPropertyNotifyModel> notifyList, int startIndex, int endIndex, byte rStartHigh, byte gStartHigh, byte bStartHigh)
        {
            // Walks registers startIndex to endIndex inclusive, giving each one the block's start
            // high byte plus its offset in the block while keeping the low byte. Example: a red
            // start of 0x20 over 18–26 gives 0x20 at 18, 0x21 at 19 and 0x28 at 26, so Red 0x0005
            // at 19 becomes 0x2105.
            var card = CommonConstValue.Instance.ReceiverCardInstance;
            for (int i = startIndex; i <= endIndex; i++)
            {
                byte groupOffset = (byte)(i - startIndex);
                // The starts are at most 0x40 and the offsets at most 8, so the byte sums stay
                // below 0x49 and never wrap.
                byte rHigh = (byte)(rStartHigh + groupOffset);
                byte gHigh = (byte)(gStartHigh + groupOffset);
                byte bHigh = (byte)(bStartHigh + groupOffset);

                card.ConstData.ChipRegisterGroups[i].Red = card.ConstData.ChipRegisterGroups[i].Red.SetBitsValue(15, 8, rHigh);
                card.ConstData.ChipRegisterGroups[i].Green = card.ConstData.ChipRegisterGroups[i].Green.SetBitsValue(15, 8, gHigh);
                card.ConstData.ChipRegisterGroups[i].Blue = card.ConstData.ChipRegisterGroups[i].Blue.SetBitsValue(15, 8, bHigh);

                // Three notify entries per register record the index, channel, bit range 15..8 and
                // the new high byte, which adds 27 entries per nine-register call.
                notifyList.Add(new UCPropertyNotifyModel
                {
                    Index = i,
                    RGBType = RGBType.Red,
                    StartBitIndex = 15,
                    EndBitIndex = 8,
                    Value = rHigh
                });
                notifyList.Add(new UCPropertyNotifyModel
                {
                    Index = i,
                    RGBType = RGBType.Green,
                    StartBitIndex = 15,
                    EndBitIndex = 8,
                    Value = gHigh
                });
                notifyList.Add(new UCPropertyNotifyModel
                {
                    Index = i,
                    RGBType = RGBType.Blue,
                    StartBitIndex = 15,
                    EndBitIndex = 8,
                    Value = bHigh
                });
            }
        }

        /// <summary>
        /// 通道数色序到高 8 位映射规则。
        /// </summary>
        private struct ChannelColorHighByteRule
        {
            /// <summary>
            /// R1, G1 and B1 are the start high bytes for registers 18–26, the 2 fields are for
            /// 27–35 and the 3 fields for 36–44. Each register's high byte is its block's start
            /// plus its offset within the block.
            /// </summary>
            public byte R1;
            public byte G1;
            public byte B1;
            public byte R2;
            public byte G2;
            public byte B2;
            public byte R3;
            public byte G3;
            public byte B3;
        }
        #endregion
    }

}
