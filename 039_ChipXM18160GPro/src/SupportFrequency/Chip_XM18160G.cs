/*
 * Drives the XM18160G chip plug-in: it keeps one receiver card, taken when the object is built,
 * and most steps read or write that card's register data, UI parameters and scan-board packages.
 * Frequency table rows in CardParam are saved to the card one at a time, and the selected row is
 * written last. Changes to some shared parameters are copied from the selected row to every row.
 * Outgoing packages pass through the base replacement methods first and are then patched at fixed
 * byte offsets. Auto-set hooks run the base step and then Chip_XM18160G_AutoSetProperty on the
 * same card.
 */
using Singleton;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Log;
using Common.Params;
using Common.Public.Enums;
using Common.SmartSetting.CommonData;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.Common;
using Nova.SILayer.HardwareWrapper;
using ScanBoardAccessor;
using System;
using System.Linq;
using Thread = System.Threading.Thread;
using Chip_XM18160G_Pro.ExtendProperties;
using Chip_XM18160G_Pro.Utils;
using Chip_XM18160G_Pro.SupportFrequency;
using LangStrResource;
using Chip_XM18160G_Pro.SmartSettings;

namespace Chip_XM18160G_Pro.SupportFrequency
{
    [ChipPlugin("XM18160G", "1", true, "1.0.0.1", "222222", MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent", AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY2", UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCharp", VsFreqVersion = FreVerionEnum.VERSION_TWENTY_ONE)]
    public class Chip_XM18160G : ChipAbstract2<Chip_XM18160G_Capability>, ICommunication2, IConvertChipReadDataFromScanBoard, ICommonCbbInterface
    {
        /// <summary>
        /// Card shared by every package, bad-point and auto-set step below; it is read once in the
        /// constructor and not replaced afterwards.
        /// </summary>
        private ReceiverCard _receiverCard;

        public Chip_XM18160G()
        {
            // The card the chip works on (its packages, bad points, smart setting), taken when made as
            // 025's and 030's plug-ins do; it was never assigned, so every package step failed on null.
            _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
        }

        public override float VsFreqVersion
        {
            get
            {
                return 2.0f;
            }
        }

        protected override void ClearCardParamReferences()
        {
           
            // Each row's references are cleared before the base class clears its own.
            foreach (var param in CardParam)
            {
                param.ClearReferences();
            }
            base.ClearCardParamReferences();
        }

        protected override void ClearRegisterVMReferences()
        {
            // The null-conditional skips a null or empty register list, and registers whose
            // control is null or whose DataContext is another view model type are passed over.
            if (Register?.Count > 0)
            {
                foreach (RegisterModel register in Register)
                {
                    if (register.UC_Resister?.DataContext is UC_XM18160G_ExtendViewModel registerVM)
                    {
                        registerVM.ClearReferences();
                    }
                }
            }
            base.ClearRegisterVMReferences();
        }




        /// <summary>
        /// 回写表格的OE、OEN等参数
        /// </summary>
        public override void UpdateAllPreinstallsParams()
        {
            if (FrequencyDefaults == null)
            {
                return;
            }

            // 回写过程会直接修改CardParam中的OEN、OE值，还会直接影响UI参数
            for (int i = 0; i < FrequencyDefaults.Count; i++)
            {
                // Writing row i's register data to the card comes before its capability update and
                // UI save, so each row is applied on top of its own register values.
                SaveRegisterDataToReceiver(_receiverCard, i);
                var temp = CardParam[i];
                if (temp != null)
                {
                    temp.UpdateCapability(FrequencyDefaults[i].FixedValue);
                    temp.SaveUIParamToReceiverCard();
                }
            }


            // The loop leaves the card holding the last row, so the selected row is applied again
            // to become the final state; the index is clamped, e.g. SelectIndex 5 with 3 rows
            // gives 2.
            var index = Math.Min(this.SelectIndex, this.CardParam.Count - 1);
            SaveRegisterDataToReceiver(_receiverCard, index);
            var curTemp = CardParam[index];
            if (curTemp != null)
            {
                curTemp.UpdateCapability(FrequencyDefaults[index].FixedValue);
                curTemp.SaveUIParamToReceiverCard();
            }
        }

        
        public override void SynAllFreParam(ReceiverParamEnum paramEnum)
        {
            try
            {
                // While editing, nothing is copied or saved.
                if (ConstValue.Instance.IsEditing)
                {
                    return;
                }

                else
                {

                    // Only these four parameters are copied from the selected row to all rows; any
                    // other value copies nothing but still saves the selected row below.
                    switch (paramEnum)
                    {
                        case ReceiverParamEnum.BLANK_TIME:
                            CardParam.ForEach(x => x.BlankTime = CardParam[SelectIndex].BlankTime);
                            break;
                        case ReceiverParamEnum.BLANK_STAR_TIMECBB:
                            CardParam.ForEach(x => x.BalnkStartTimecbb = CardParam[SelectIndex].BalnkStartTimecbb);
                            break;
                        case ReceiverParamEnum.ROW_MASK_END_LABE:
                            CardParam.ForEach(x => x.RowChangPointEndLabCbb = CardParam[SelectIndex].RowChangPointEndLabCbb);
                            break;
                        case ReceiverParamEnum.ROW_MASK_END:
                            CardParam.ForEach(x => x.RowCtrlEndCbb = CardParam[SelectIndex].RowCtrlEndCbb);
                            break;


                       
                    }
                }

                // The selected row is saved to the card and its capability is recalculated with -1
                // in place of a fixed value.
                CardParam[SelectIndex].SaveUIParamToReceiverCard();
                CardParam[SelectIndex].UpdateCapability(-1);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so callers see no failure.
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "XM18160G场频2.1更新参数同步异常=>SynAllFreParam",
                    Content = ex.Message,
                    ErrLevel = ErrLevel.Nomal
                });
            }
        }



        /// <summary>
        /// 用于将芯片的特定命令替换为地址0x02报文
        /// </summary>
        /// <param name="data">报文</param>
        public override void IReplace02Address(ref byte[] data, bool isSmartMode = false)
        {
            base.IReplace02Address(ref data, isSmartMode);
            // The length check comes after the base call, so a short or null block has still had
            // the base replacement applied.
            if (data == null || data.Length < 512)
                return;
            // Byte 425 follows the card's FailureLEDEliminationEn register read for all colours:
            // 0x55 when it equals 1, otherwise 0x54.
            data[425] = (byte)(Nova.SelnoTor.Plugins.ChipCommon.Helper.RegisterAddressHelper.GetReceiveCardValue(this._receiverCard, RegisterMapper.FailureLEDEliminationEn, RGBType.ALL) == 1 ? 0x55 : 0x54);
            data[493] = 0x1;
        }


        public override void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
        {
            // The check comes before the base call, so blocks shorter than 1024 bytes are returned
            // untouched by both the base and ChipHelper.
            if (data is null || data.Length < 1024)
                return;
            base.IReplacecbbAddress(data, isSmartMode);
            ChipHelper.IReplacecbbData(data, this._receiverCard);
        }

        private void IReplacecbbBadPoint(byte[] data)
        {
            // An empty block (ReceiverCardOperate gives one for a chip without script data) is left
            // as it is, as IReplacecbbAddress leaves it.
            if (data is null || data.Length < 1024) return;
            IReplacecbbAddress(data);
            // The scan type is taken from the first module only and halved with integer division,
            // e.g. 32 gives 16 in byte 56.
            var scanTyep = (byte)(int)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            data[56] = (byte)(scanTyep / 2);
            // Example: DclkUnitCycle 25 gives 400000/25 = 16000, /8 = 2000, so bytes 64 and 65
            // hold 0xD0 and 0x07 in little-endian order; anything above 16 bits is dropped.
            int temp = (int)Math.Ceiling(400000f / (float)_receiverCard.ConstData.CapabilityParam.DclkUnitCycle / 8.0f);
            data[64] = (byte)temp;
            data[65] = (byte)(temp >> 8);
            // These bytes are written after IReplacecbbAddress, so they overwrite whatever that
            // call put there.
            data[123] = 0x01;
            data[134] = 0x1;
        }

        private void IReplacecbbPowerOn(byte[] data)
        {
            // An empty block is left as it is, as IReplacecbbAddress leaves it.
            if (data is null || data.Length < 1024) return;
            IReplacecbbAddress(data);
            // Written after IReplacecbbAddress, so this value wins over the common replacement at
            // byte 123.
            data[123] = 0x3F;
        }

        public void SetRegisterBadPoint(bool isSmartMode = false)
        {
            // The bad-point register set is copied from the card's register groups before
            // ChipHelper adjusts it and before any block is generated.
            this._receiverCard.ConstData.ChipRegisterBadPoint = ChipCommon.Helper.WriteRegisterHelper.CopyRegValueGroup(this._receiverCard.ConstData.ChipRegisterGroups, 1);
            ChipHelper.SetBadPointRegiser(this._receiverCard);
            // Three blocks are generated in turn, display, bad point and power-on, and each is
            // patched by its own replacement method straight after it is made.
            this._receiverCard.Scanboard02Info.SendDataDisplay = (byte[])NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(this._receiverCard, isSmartMode, new double?());
            IReplacecbbAddress(this._receiverCard.Scanboard02Info.SendDataDisplay);
            this._receiverCard.Scanboard02Info.SendDataBadPoint = (byte[])NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(this._receiverCard, isSmartMode, new double?());
            IReplacecbbBadPoint(this._receiverCard.Scanboard02Info.SendDataBadPoint);
            // The lat-power groups are built just before the power-on block is generated, after
            // the display and bad-point blocks already exist.
            this._receiverCard.ConstData.ChipRegisterLatPower = ChipHelper.BuildLatPowerRegisterGroups(this._receiverCard.ConstData.ChipRegisterGroups);
            this._receiverCard.Scanboard02Info.SendDataPowerOn = (byte[])NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(this._receiverCard, isSmartMode, new double?());
            IReplacecbbPowerOn(this._receiverCard.Scanboard02Info.SendDataPowerOn);
        }

        public override bool FilledModuleInfoToScanBoardProperty()
        {
            // The chip-specific fill runs only when the base fill succeeds.
            var baseResult = base.FilledModuleInfoToScanBoardProperty();
            if (!baseResult)
            {
                return false;
            }

            return Chip_XM18160G_AutoSetProperty.FilledModuleInfoToScanBoardProperty(_receiverCard);
        }


        public override bool UpdateScanBoardParamAfterScanSetting(AutoSetStepParam param)
        {
            // The base result is ignored; this step always reports true.
            base.UpdateScanBoardParamAfterScanSetting(param);
            Chip_XM18160G_AutoSetProperty.UpdateScanBoardParamAfterScanSetting(_receiverCard);
            return true;
        }

        public override bool UpdateScanBoardParamAfterDistributionFinish(AutoSetStepParam param)
        {
            // As above, the base result is ignored and true is returned.
            base.UpdateScanBoardParamAfterDistributionFinish(param);
            Chip_XM18160G_AutoSetProperty.UpdateScanBoardParamAfterDistributionFinish(_receiverCard);
            return true;
        }

        //获取自动设置RGB点校正高度
        public override bool GetAutoStepRGBShowHeight(out int height)
        {
            // The card is read from the shared instance at call time rather than from the field.
            height = Chip_XM18160G_AutoSetProperty.GetMaxScanCount(CommonConstValue.Instance.ReceiverCardInstance);
            return true;
        }

        public override bool IsSupportScanType(AutoSetStepParam param)
        {
            var maxType = Chip_XM18160G_AutoSetProperty.GetMaxScanCount(CommonConstValue.Instance.ReceiverCardInstance);

            // A null parameter or a scan type above the chip's maximum is refused, e.g. maximum 32
            // and scan type 64 gives false.
            if (param == null || ((int)param.ScanType) > maxType)
            {
                return false;
            }

            return true;
        }

        public override void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {
            // The base update runs on the card passed in, but the chip-specific update uses the
            // card held in the field.
            base.UpdateScanParamBeforeReturnScanSetting(card);
            Chip_XM18160G_AutoSetProperty.UpdateScanParamBeforeReturnScanSetting(_receiverCard);
        }
    }
}
