/*
 * Fits the SM16239 chip into the frequency-version 2.1 plugin framework through ChipAbstract2. It
 * sets up the per-frequency CardParam entries from Register and FrequencyDefaults according to the
 * transfer state, and copies shared timing values from the selected entry to every entry. It
 * patches chip-specific bytes into the scan board packets that the base class and PackageBuilder
 * build. Most methods read or rewrite the receiver card held in _receiverCard. The smart-setting
 * hooks call the base class first and then hand the card to SmartSetting. IsSupportScanType
 * narrows the accepted scan types by driver type.
 */
using System;
using System.Linq;
using System.Windows;
using ChipCommon.Enums;
using Chip_SM16239_Pro.ExtendProperties;
using Nova.DMLayer.Object;
using ChipCommon.Attributes;
using ChipCommon.Model;
using Nova.SILayer.HardwareWrapper;
using Chip_SM16239_Pro.Utils;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SampleFrameWork.Common;
using Common.Log;
using ChipCommon.Interfaces;

namespace Chip_SM16239_Pro.SupportFrequency
{
    [ChipPlugin("SM16239", "1", true, "1.0.0.1", "222222",
   MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent",
   AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY2",
   UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCSharp", VsFreqVersion = Common.Public.Enums.FreVerionEnum.FrequencyVersion_2_1
    )]
    public class Chip_SM16239 : ChipAbstract2<Chip_SM16239_Capability>, ICommunication2, IConvertChipReadDataFromScanBoard, ICommonCbbInterface
    {
        /// <summary>
        /// The receiver card whose ConstData and Scanboard02Info are read and rewritten below; most
        /// uses dereference it directly, with no null check.
        /// </summary>
        private ReceiverCard _receiverCard;
        public override float VsFreqVersion => 2f;

        /// <summary>
        /// Each CardParam entry drops its own references before the base class does its shared
        /// clearing.
        /// </summary>
        protected override void ClearCardParamReferences()
        {
            foreach (var item in CardParam)
            {
                item.ClearReferences();
            }
            base.ClearCardParamReferences();
        }
        /// <summary>
        /// Only registers whose UC_Resister view is bound to a UC_SM16239_ExtendViewModel get
        /// ClearReferences; other data contexts are skipped. A null or empty Register still reaches
        /// the base call.
        /// </summary>
        protected override void ClearRegisterVMReferences()
        {
            if (Register?.Count > 0)
            {
                foreach (var item in Register)
                {
                    if (item.UC_Resister?.DataContext is UC_SM16239_ExtendViewModel vm)
                    {
                        vm.ClearReferences();
                    }
                }
            }
            base.ClearRegisterVMReferences();
        }

        #region MOSDataConvert  SM16239

        /// <summary>
        /// 使用全局作用域的替换；项目的替换
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isSmartMode"></param>
        public override void IReplace02Address(ref byte[] data, bool isSmartMode = false)
        {
            // The base replacement runs first, so the chip bytes below are written after it at
            // those offsets.
            base.IReplace02Address(ref data, isSmartMode);
            // Packets that are null or shorter than 491 bytes keep only what the base replacement
            // wrote.
            if (data == null || data.Length < 491)
            {
                return;
            }

            data[260] = isSmartMode ? (byte)0x01 : (byte)0x00;

            // The field that GetBitsValue reads at positions 3,3 of register group 18's Red value
            // chooses byte 425: 0x55 when it equals 1, otherwise 0x54.
            data[425] = (UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[18].Red, 3, 3) == 1u ? (byte)0x55 : (byte)0x54);
            // Clears the top bit of byte 473 and keeps the low seven bits; for example, 0xC5
            // becomes 0x45.
            data[473] = (byte)(data[473] & 0x7F);
        }

        #endregion MOSDataConvert  SM16239

        /// <summary>
        /// Only the selected entry refreshes its status and decode ranges after initialisation.
        /// </summary>
        public override void AfterInitParam()
        {
            CardParam[SelectIndex].SetParamStatus();
            CardParam[SelectIndex].UpdateDecodeParamRange();
        }

        public override void InitParam(TransferState transferState)
        {
            base.InitParam(transferState);
            // ScanNum comes from the first module's scan type, so ModuleInfos must hold at least
            // one entry.
            ScanNum = (uint)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            switch (transferState)
            {
                case TransferState.Nomal:
                    // In the normal state only entry 0 is built, from register set 0 and default
                    // 0. The refresh-count default is applied only when parameters were not read
                    // from the scan board, so values that were read are not overwritten.
                    CardParam[0].Init(this, Register[0].Registers, FrequencyDefaults[0]);
                    if (!CommonConstValue.Instance.IsReadParamFromScan)
                    {
                        CardParam[0].ApplyRefNumPerVsDefault();
                    }
                    break;
                // The family state does nothing beyond the base initialisation.
                case TransferState.Family:
                    break;

                case TransferState.Serialization:
                case TransferState.PlugAndPlay:
                    // Serialization and plug-and-play push the selected entry's UI values into the
                    // card, recompute capability and then refresh status, in that order.
                    CardParam[SelectIndex].SaveUIParamToReceiverCard();
                    CardParam[SelectIndex].UpdateCapability();
                    CardParam[SelectIndex].SetParamStatus();
                    break;

                case TransferState.Test:
                    // VsFreMax becomes the largest FixedValue among the defaults, or 60 when the
                    // list is null or empty, before the values are saved and the registers are
                    // synced to the card.
                    _receiverCard.ConstData.CabinetConstructionInfo.VsFreMax = FrequencyDefaults?.Count > 0 ? FrequencyDefaults.Max(x => x.FixedValue) : 60;
                    CardParam[SelectIndex].SaveUIParamToReceiverCard();
                    CardParam[SelectIndex].UpdateCapability();
                    SyncRegisterDataToReceiver(_receiverCard);
                    break;
                default:
                    break;
            }
        }

        public override void AddItem(AddFrequencyModel addFrequencyModel)
        {
            base.AddItem(addFrequencyModel);

            // The base call appends the new entry, so the last index is used for both CardParam
            // and FrequencyDefaults. This needs the two lists to be the same length, and the new
            // entry takes the selected register set.
            CardParam[CardParam.Count - 1].Init(this, Register[SelectIndex].Registers, FrequencyDefaults[CardParam.Count - 1]);
            CardParam[CardParam.Count - 1].ApplyRefNumPerVsDefault();
            UpdateGrainSync();
        }

        public override void EditItem(AddFrequencyModel addFrequencyModel)
        {
            // A negative index means no entry matches the model, and nothing changes.
            var index = FindSelectedFrequencyIndex(addFrequencyModel);
            if (index < 0)
            {
                return;
            }
            CardParam[index].Update(_receiverCard, addFrequencyModel);
            UpdateGrainSync();
        }

        public override void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
        {
            // Unlike IReplace02Address, a short or null packet skips the base replacement too.
            if (data == null || data.Length < 1024)
                return;
            base.IReplacecbbAddress(data, isSmartMode);
            PackageBuilder.IReplacecbbData(data, _receiverCard);
        }

        /// <summary>
        /// Builds three packets in order. The bad-point register rewrite is stored first, so the
        /// display and bad-point packets generated next contain it; then the latch/power rewrite is
        /// stored before the power-on packet is generated.
        /// </summary>
        public void SetRegisterBadPoint(bool isSmartMode = false)
        {
            _receiverCard.ConstData.ChipRegisterBadPoint = PackageBuilder.ApplyBadPointRegisterRewrite(_receiverCard.ConstData.ChipRegisterGroups);
            _receiverCard.Scanboard02Info.SendDataDisplay = NormalSingleton<ScanBoardAccessor.ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataDisplay);
            _receiverCard.Scanboard02Info.SendDataBadPoint = NormalSingleton<ScanBoardAccessor.ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataBadPoint);

            //适配坏点功能：发送点屏命令时，同时发送正常的开机命令,最好通讯一次时开机数据发送
            _receiverCard.ConstData.ChipRegisterLatPower = PackageBuilder.ApplyLatPowerRegisterRewrite(_receiverCard.ConstData.ChipRegisterGroups);
            _receiverCard.Scanboard02Info.SendDataPowerOn = NormalSingleton<ScanBoardAccessor.ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbPowerOn(_receiverCard.Scanboard02Info.SendDataPowerOn);
        }

        /// <summary>
        /// Uses the same 1024-byte guard as IReplacecbbAddress, but applies the power-on patch
        /// instead of IReplacecbbData after the base address replacement.
        /// </summary>
        private void IReplacecbbPowerOn(byte[] data)
        {
            if (data == null || data.Length < 1024)
                return;
            base.IReplacecbbAddress(data);
            PackageBuilder.IReplacecbbPowerOn(data, _receiverCard);
        }

        public override void SynAllFreParam(ReceiverParamEnum paramEnum)
        {
            try
            {
                // While editing is in progress, nothing is copied or saved.
                if (Common.Params.ConstValue.Instance.IsEditing)
                {
                    return;
                }
                switch (paramEnum)
                {
                    case ReceiverParamEnum.BlankTime:
                        // Each case copies the selected entry's value into every entry, including
                        // the selected one.
                        CardParam.ForEach(x => x.BlankTime = CardParam[SelectIndex].BlankTime);
                        break;

                    case ReceiverParamEnum.ScanblanMaxStartTime:
                        CardParam.ForEach(x => x.BalnkStartTimecbb = CardParam[SelectIndex].BalnkStartTimecbb);
                        break;

                    case ReceiverParamEnum.PW1TimeRed:
                        CardParam.ForEach(x => x.RowChangPointEndLabCbb = CardParam[SelectIndex].RowChangPointEndLabCbb);
                        break;

                    case ReceiverParamEnum.ZMASK1TimeRed:
                        CardParam.ForEach(x => x.RowCtrlEndCbb = CardParam[SelectIndex].RowCtrlEndCbb);
                        break;
                }
                // Runs for any enum value, including those with no case above. Exceptions are
                // logged and not rethrown.
                CardParam[SelectIndex].SaveUIParamToReceiverCard();
                CardParam[SelectIndex].UpdateCapability();
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "SM16239场频2.1更新参数同步异常=>SynAllFreParam",
                    Content = ex.Message,
                    ErrLevel = ErrLevel.Exception
                });
            }
        }

        /// <summary>
        /// 更新方法重写
        /// </summary>
        public override bool FilledModuleInfoToScanBoardProperty()
        {
            // The base result is discarded, so only SmartSetting's result is returned; the two
            // overrides that follow behave the same way.
            base.FilledModuleInfoToScanBoardProperty();
            return SmartSetting.FilledModuleInfoToScanBoardProperty(_receiverCard);
        }

        public override bool UpdateScanBoardParamAfterScanSetting(Common.SmartSetting.CommonData.AutoSetStepParam param)
        {
            base.UpdateScanBoardParamAfterScanSetting(param);
            return SmartSetting.UpdateScanBoardParamAfterScanSetting(_receiverCard);
        }

        public override bool UpdateScanBoardParamAfterDistributionFinish(Common.SmartSetting.CommonData.AutoSetStepParam param)
        {
            base.UpdateScanBoardParamAfterDistributionFinish(param);
            return SmartSetting.UpdateScanBoardParamAfterDistributionFinish(_receiverCard);
        }

        public override void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {
            base.UpdateScanParamBeforeReturnScanSetting(card);
            // SmartSetting gets the held _receiverCard; the card argument goes only to the base
            // call.
            SmartSetting.UpdateScanParamBeforeReturnScanSetting(_receiverCard);
        }

        public override bool IsSupportScanType(Common.SmartSetting.CommonData.AutoSetStepParam param) 
        {
            if (!base.IsSupportScanType(param))
            {
                return false;
            }
            // Rejects scan types above 128. Driver type 4 needs more than 16, type 5 at most 16,
            // and types 6 and 7 at most 32; for example, type 4 rejects 16 and accepts 32.
            if ((int)param.ScanType > 128)
            {
                return false;
            }
            if (param.DriverTypePro == 4 && (int)param.ScanType <= 16)
            {
                return false;
            }
            if (param.DriverTypePro == 5 && (int)param.ScanType > 16)
            {
                return false;
            }
            if ((param.DriverTypePro == 6 || param.DriverTypePro == 7) && (int)param.ScanType > 32)
            {
                return false;
            }
            return true;
        }
    }
}
