/*
 * Implements the CFD455J_ND chip plug-in on top of ChipAbstract2. It works on one receiver card,
 * which it takes from CommonConstValue.Instance when it is constructed. SynAllFreParam copies one
 * setting from the selected card parameter to every card parameter, then saves and refreshes
 * capability for the selected one. The two replace methods patch scan-board packet buffers after
 * the base class has filled them. SetRegisterBadPoint uses those methods to build the display,
 * bad-point and power-on packets, in that order. Each smart-setting hook runs the base step first
 * and then the matching Utils.SmartSetting step on the same card.
 */
using Singleton;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using Common.Log;
using Common.Params;
using Common.Public.Enums;
using Common.SmartSetting.CommonData;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.Common;
using Nova.SILayer.HardwareWrapper;
using ScanBoardAccessor;
using System;
using ChipCommon.Helper;
using Chip_CFD455J_ND_Pro.Utils;

namespace Chip_CFD455J_ND_Pro.SupportFrequency2_1
{
    [ChipPlugin("CFD455J_ND", "1", true, "1.0.0.1", "222222", MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent", AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY2", UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCharp"
    , VsFreqVersion = FreVerionEnum.FreVerion_3)]
    public class Chip_CFD455J_ND : ChipAbstract2<Chip_CFD455J_ND_Capability>, ICommunication2, IConvertChipReadDataFromScanBoard, ICommonCbbInterface
    {
        /// <summary>
        /// Every package and smart-setting method below dereferences this card without a null
        /// check, so it must be set before any of them runs.
        /// </summary>
        private ReceiverCard _receiverCard;

        public Chip_CFD455J_ND()
        {
            // The card the chip works on (its packages, bad points, smart setting), taken when made as
            // 025's and 030's plug-ins do; it was never assigned, so every package step failed on null.
            _receiverCard = Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance;
        }
        public override float VsFreqVersion => 2;

        /// <summary>
        /// Releases the references held by each card parameter before letting the base class clear
        /// its own state.
        /// </summary>
        protected override void ClearCardParamReferences()
        {
            foreach (var cardparam in CardParam)
            {
                cardparam.ClearReferences();
            }

            base.ClearCardParamReferences();
        }

        protected override void ClearRegisterVMReferences()
        {
            // A null Register makes the comparison false, so the loop is skipped, but
            // base.ClearRegisterVMReferences still runs.
            if (Register?.Count > 0)
            {
                foreach (var register in Register)
                {
                    // Only view models of the extend type are cleared; a null UC_Resister or any
                    // other DataContext is passed over.
                    if (register.UC_Resister?.DataContext is ExtendUI.UC_CFD455J_ND_ExtendViewModel uC_CFD455J_ND_ExtendViewModel)
                    {
                        uC_CFD455J_ND_ExtendViewModel.ClearReferences();
                    }
                }
            }
            base.ClearRegisterVMReferences();

        }
        /// <summary>
        /// Copies the field named by paramEnum from CardParam[SelectIndex] to every entry. The
        /// selected entry also assigns the value to itself. Any exception, such as a SelectIndex
        /// outside CardParam, is logged and not rethrown.
        /// </summary>
        public override void SynAllFreParam(ReceiverParamEnum paramEnum)
        {
            try
            {
                // While editing, the method returns before both the copy and the save, so nothing
                // changes.
                if (ConstValue.Instance.IsEditing) return;
                switch (paramEnum)
                {
                    case ReceiverParamEnum.BlankTime: //设置行尾空时间默认值
                        CardParam.ForEach(x => x.BlankTime = CardParam[SelectIndex].BlankTime);
                        break;
                    case ReceiverParamEnum.Blank_Start_Time://早消隐开始时间
                        CardParam.ForEach(x => x.BalnkStartTimecbb = CardParam[SelectIndex].BalnkStartTimecbb);
                        break;
                    case ReceiverParamEnum.ChangPointEndCtrlByRow://行末点切换控制(按行控制）
                        CardParam.ForEach(x => x.RowChangPointEndLabCbb = CardParam[SelectIndex].RowChangPointEndLabCbb);
                        break;
                    case ReceiverParamEnum.RowCtrlEnd://行尾控制
                        CardParam.ForEach(x => x.RowCtrlEndCbb = CardParam[SelectIndex].RowCtrlEndCbb);
                        break;
                }
                // This runs for every paramEnum, including values with no case above. Only the
                // selected entry is written back to the receiver card and has its capability
                // recomputed.
                CardParam[SelectIndex].SaveUIParamToReceiverCard();
                CardParam[SelectIndex].UpdateCapability();
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "CFD455J_ND场频2.1更新参数同步异常=>SynAllFreParam", Content = ex.Message });
            }
        }
        /// <summary>
        /// The base class fills the buffer first, and then two bytes are overwritten. A null
        /// buffer, or one shorter than 512, is left as the base class left it.
        /// </summary>
        public override void IReplace02Address(ref byte[] data,
            bool isSmartMode = false)
        {
            base.IReplace02Address(ref data,isSmartMode);
            if (data == null || data.Length < 512)
            {
                return;
            }
            // Reads the 4-bit field at offset 4 of the red value in register group 1. If it equals
            // 1, 0x5A is written; any other value, including 0, gives 0x54. This requires at least
            // two register groups.
            data[425] = (byte)((
                UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups
                    [1].Red, 4, 4) == 1)
                ? 0x5A
                : 0x54);
            data[493] = 0x01;
        }
        /// <summary>
        /// Unlike IReplace02Address, the length check comes before the base call. A null buffer, or
        /// one shorter than 1024, gets neither base nor plug-in patching.
        /// </summary>
        public override void IReplacecbbAddress(byte[] data,
            bool isSmartMode = false)
        {
            if (data == null || data.Length < 1024)
            {
                return;
            }
             base.IReplacecbbAddress(data, isSmartMode);
            // Runs after the base patch, so where both write the same byte, the PackageBuilder
            // value is the one kept.
            Utils.PackageBuilder.IReplacecbbData(data, _receiverCard);
        }

        /// <summary>
        /// Builds three scan-board packets on the card in this order: display, bad-point and
        /// power-on. Each packet is built by ScanboardCbbData from the card as it stands at that
        /// step.
        /// </summary>
        public void SetRegisterBadPoint(bool isSmartMode = false)
        {
            //校正前，需要先设置所有0xbb， 0x02
            _receiverCard.Scanboard02Info.SendDataDisplay =
                NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(
                    _receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataDisplay,
                isSmartMode);

            // Copies the register groups, passing 4 to the copy, into ChipRegisterBadPoint.
            // SetBadPointRegiser then runs before the bad-point packet is built.
            _receiverCard.ConstData.ChipRegisterBadPoint =
                WriteRegisterHelper.CopyRegValueGroup(
                    _receiverCard.ConstData.ChipRegisterGroups, 4);
            PackageBuilder.SetBadPointRegiser(_receiverCard);
            _receiverCard.Scanboard02Info.SendDataBadPoint =
                NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(
                    _receiverCard, isSmartMode);
            // The bad-point packet is patched through PackageBuilder.IReplacecbbBadPoint. It does
            // not go through IReplacecbbAddress, so neither the base patch nor the 1024-byte check
            // applies to it.
            PackageBuilder.IReplacecbbBadPoint(
                _receiverCard.Scanboard02Info.SendDataBadPoint, _receiverCard);

            // Copies the register groups without a count argument, unlike the bad-point copy
            // above.
            _receiverCard.ConstData.ChipRegisterLatPower =
                WriteRegisterHelper.CopyRegValueGroup(
                    _receiverCard.ConstData.ChipRegisterGroups);
            _receiverCard.Scanboard02Info.SendDataPowerOn =
                NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(
                    _receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataPowerOn,
                isSmartMode);
        }

        #region 智能搭建接口获取模组信息
        /// <summary>
        /// 9.获取对应模组信息
        /// </summary>
        /// <returns></returns>
        public override bool FilledModuleInfoToScanBoardProperty()
        {
            // When the base step fails, the plug-in step is skipped and false is returned.
            if (!base.FilledModuleInfoToScanBoardProperty())
            {
                return false;
            }
            return Utils.SmartSetting.FilledModuleInfoToScanBoardProperty(_receiverCard);
        }
        #endregion

        #region 智能搭建自行设置相关


        /// <summary>
        /// 1. 更新扫描设置参数(可选)
        /// 功能描述：可根据项目智能搭建染屏的情况，动态调整相关参数(如eeprom参数等相关参数)
        /// 在扫描设置染屏成功后触发
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public override bool UpdateScanBoardParamAfterScanSetting(
            AutoSetStepParam param)
        {
            // The base result is not checked, and true is returned once the helper finishes.
            base.UpdateScanBoardParamAfterScanSetting(param);
            Utils.SmartSetting.UpdateScanBoardParamAfterScanSetting(_receiverCard);
            return true;
        }

        /// <summary>
        /// 4. 分配后更新扫描设置参数(可选)
        /// 功能描述：可根据项目智能搭建最后的情况，动态调整相关参数(如eeprom参数等相关参数)
        /// 在下发正式分配参数成功后触发
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public override bool UpdateScanBoardParamAfterDistributionFinish(
            AutoSetStepParam param)
        {
            // As in the scan-setting hook, the base result is not checked and the method returns
            // true.
            base.UpdateScanBoardParamAfterDistributionFinish(param);
            Utils.SmartSetting.UpdateScanBoardParamAfterDistributionFinish(
                  _receiverCard);
            return true;
        }

        /// <summary>
        /// 3.根据智能搭建结果调整扫描参数(可选)
        /// 功能描述：可根据项目智能搭建最后的情况，动态调整相关参数(如eeprom参数等相关参数)
        /// 返回扫描设置读取数据成功后触发
        /// </summary>
        /// <param name="card"></param>
        public override void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {
            // The base receives the card argument, while the helper receives the plug-in's own
            // _receiverCard.
            base.UpdateScanParamBeforeReturnScanSetting(card);
            Utils.SmartSetting.UpdateScanParamBeforeReturnScanSetting(
                  _receiverCard);
        }
        #endregion
    }
}
