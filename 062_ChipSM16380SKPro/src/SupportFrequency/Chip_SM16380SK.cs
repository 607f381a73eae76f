/*
 * Acts as the SM16380SK chip plugin for field-frequency version 2.1, and all of its work goes
 * through one shared receiver card held in `_receiverCard`. When a parameter changes, it copies
 * the selected frequency's value to every frequency entry, saves it, and recalculates capability.
 * It patches chip-specific values into the 02 and cbb packets after the base class fills them. It
 * builds the display, power-on and bad-point packets in a fixed order. It passes each
 * smart-setting step to `SmartSetting` after the base step, and on teardown it clears the
 * references held by each frequency parameter and each register view model.
 */
using System;
using Common.Log;
using Common.Params;
using ChipCommon.Attributes;
using Chip_SM16380SK_Pro.ExtendUI;
using ChipCommon.Enums;
using Chip_SM16380SK_Pro.Utils;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.Common;
using Nova.SILayer.HardwareWrapper;
using ScanBoardAccessor;

namespace Chip_SM16380SK_Pro.SupportFrequency
{
    /// <summary>
    /// SM16380SK 2.1机种扩展类
    /// </summary>
    [ChipPlugin("SM16380SK", "1", true, "1.0.0.1"
        ,""
        , MainFrmDllFullName = @"Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent"
        , AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY2"
        , UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCharp"
        , VsFreqVersion = Common.Public.Enums.FreVerionEnum.V2_1)]
    public class Chip_SM16380SK : ChipAbstract2<Chip_SM16380SK_Capability>, ICommunication2, IConvertChipReadDataFromScanBoard, ICommonCbbInterface
    {
        /// <summary>
        /// 扫描板卡说明
        /// </summary>
        private ReceiverCard _receiverCard;

        /// <summary>
        /// The card is read once, here, so every method below works on whichever object was the
        /// shared instance when the plugin was constructed.
        /// </summary>
        public Chip_SM16380SK() : base()
        {
            // Mended: the card was never assigned, so every chip step failed on it. Taken once from
            // the shared instance, as 025 and 030 do.
            _receiverCard = Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance;
        }

        /// <summary>
        /// 场频版本
        /// </summary>
        public override float VsFreqVersion
        { 
            // This constant matches the V2_1 frequency version declared in the plugin attribute.
            get{return 2.1f;}
        }

        /// <summary>
        /// 同步所有场频的参数
        /// </summary>
        /// <param name="paramEnum"></param>
        public override void SynAllFreParam(ReceiverParamEnum paramEnum)
        {
            try
            {
                // While a module is being edited, the method returns before copying, saving or
                // updating capability.
                if (ConstValue.Instance.IsEditing)
                {
                    return;//模组编辑的时候不用同步
                }
                // The value from the selected frequency is copied into every entry, including the
                // selected one. Enum values not listed here copy nothing, but they still reach the
                // save and capability update below.
                switch (paramEnum)
                {
                    case ReceiverParamEnum.BLANKTIME: //消隐宽度
                        {
                            CardParam.ForEach(x => x.BlankTime = CardParam[SelectIndex].BlankTime);
                            break;
                        }
                    case ReceiverParamEnum.CBBBALNKSTARTIME:
                        {
                            CardParam.ForEach(x => x.BalnkStartTimecbb = CardParam[SelectIndex].BalnkStartTimecbb);
                            break;
                        }
                    case ReceiverParamEnum.CBBLABTATAENDROWCHANGE:
                        {
                            CardParam.ForEach(x => x.RowChangPointEndLabCbb = CardParam[SelectIndex].RowChangPointEndLabCbb);
                            break;
                        }
                    case ReceiverParamEnum.CBBLABTATAENDROWCTRL:
                        {
                            CardParam.ForEach(x => x.RowCtrlEndCbb = CardParam[SelectIndex].RowCtrlEndCbb);
                            break;
                        }
                }
                // The save runs before `UpdateCapability`, so the recalculation works from the
                // values just written to the receiver card.
                CardParam[SelectIndex].SaveUIParamToReceiverCard();
                CardParam[SelectIndex].UpdateCapability(); 
            }
            catch (Exception exp)
            {
                // Any failure, such as `SelectIndex` being outside `CardParam`, is logged and
                // swallowed, so the caller never sees an exception.
                LogHelper.WriteLog(new MsgInfo { Caption = "SM16380SK场频2.1更新参数同步异常=>SynAllFreParam", Content = exp.ToString(), ErrLevel = ErrLevel.Error });
            }
        }

        public override void IReplace02Address(ref byte[] data, bool isSmartMode = false)
        {
            // A buffer shorter than 512 bytes is left untouched, and the base replacement is
            // skipped as well.
            if (data == null || data.Length < 512)
            {
                return;
            }
            // The base replacement runs first, so the chip-specific values written next take
            // precedence over it.
            base.IReplace02Address(ref data, isSmartMode);
            PackageBuilder.Replace02Data(data, _receiverCard);//替换变量
        }

        public override void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
        {
            // A buffer shorter than 1024 bytes is left unchanged. Because `SetRegisterBadPoint`
            // calls this, a short packet there skips the replacement silently.
            if (data == null || data.Length < 1024)
            {
                return;
            }
            base.IReplacecbbAddress(data, isSmartMode);
            PackageBuilder.ReplaceCbbData(data, _receiverCard);//替换变量
        }

        /// <summary>
        /// 设置坏点参数
        /// </summary>
        public void SetRegisterBadPoint(bool isSmartMode = false)
        {
            // Each of the three packets gets a fresh buffer, then the cbb address replacement,
            // then its own settings. The replacement calls pass the same isSmartMode.
            // _receiverCard must be set before calling.
            _receiverCard.Scanboard02Info.SendDataDisplay = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataDisplay, isSmartMode);
            // The display packet only gets its LatRam settings. Unlike the other two packets,
            // nothing is written into its buffer after the replacement.
            PackageBuilder.SetLatRamDisplay(_receiverCard);

            _receiverCard.Scanboard02Info.SendDataPowerOn = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataPowerOn, isSmartMode);
            // The power-on values are written into the buffer itself. LatRam and register settings
            // are then taken from the card.
            PackageBuilder.SetPowerOnParams(_receiverCard.Scanboard02Info.SendDataPowerOn);
            PackageBuilder.SetLatRamPowerOn(_receiverCard);
            PackageBuilder.SetPowerOnRegisters(_receiverCard);

            _receiverCard.Scanboard02Info.SendDataBadPoint = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataBadPoint, isSmartMode);
            // The bad-point parameters also need the card, not just the buffer, unlike the
            // power-on parameters.
            PackageBuilder.SetBadPointParams(_receiverCard.Scanboard02Info.SendDataBadPoint, _receiverCard);
            PackageBuilder.SetLatRamBadPoint(_receiverCard);
            PackageBuilder.SetBadPointRegisters(_receiverCard);
        }

        /// <summary>
        /// 生成并填充模组编辑模块信息列表
        /// </summary>
        public override bool FilledModuleInfoToScanBoardProperty()
        {
            // If the base fill fails, the chip-specific fill is never attempted.
            if (!base.FilledModuleInfoToScanBoardProperty())
            {
                return false;
            }
            return SmartSetting.FilledModuleInfoToScanBoardProperty(_receiverCard);
        }

        /// <summary>
        /// 扫描设置后执行的操作
        /// </summary>
        /// <param name="param">扫描设置参数</param>
        public override bool UpdateScanBoardParamAfterScanSetting(Common.SmartSetting.CommonData.AutoSetStepParam param)
        {
            // The base result is discarded. Only the chip step's result reaches the caller.
            base.UpdateScanBoardParamAfterScanSetting(param);
            return SmartSetting.UpdateScanBoardParamAfterScanSetting(_receiverCard);
        }

        /// <summary>
        /// 亮度校正完成后执行的操作
        /// </summary>
        /// <param name="param">智能调节参数</param>
        public override bool UpdateScanBoardParamAfterDistributionFinish(Common.SmartSetting.CommonData.AutoSetStepParam param)
        {
            base.UpdateScanBoardParamAfterDistributionFinish(param);
            return SmartSetting.UpdateScanBoardParamAfterDistributionFinish(_receiverCard);
        }

        /// <summary>
        /// 返回扫描设置界面前重新计算扫描参数
        /// </summary>
        public override void UpdateScanParamBeforeReturnScanSetting(Nova.DMLayer.Object.ScanBoard.ReceiverCard card)
        {
            base.UpdateScanParamBeforeReturnScanSetting(card);
            // The base step receives the card that was passed in, while the chip step always uses
            // the card held since construction.
            SmartSetting.UpdateScanParamBeforeReturnScanSetting(_receiverCard);
        }

        protected override void ClearCardParamReferences()
        {
            // Each frequency's parameter object clears its own references before the base class
            // does its cleanup.
            foreach (var item in CardParam)
            {
                item.ClearReferences();
            }
            base.ClearCardParamReferences();
        }

        protected override void ClearRegisterVMReferences()
        {
            // Null entries, and controls whose DataContext is not the extended view model, are
            // skipped. Only extended view models get `ClearReferences`.
            if (Register != null && Register.Count > 0)
            {
                foreach (var item in Register)
                {
                    if (item != null && item.UC_Resister != null)
                    {
                        UC_SM16380SK_ExtendViewModel extendVm = item.UC_Resister.DataContext as UC_SM16380SK_ExtendViewModel;
                        if (extendVm != null)
                        {
                            extendVm.ClearReferences();
                        }
                    }
                }
            }
            base.ClearRegisterVMReferences();
        }
    }
}
