/*
 * Builds the scanboard packets for the ICND3065S_ND chip and keeps its per-card frequency
 * parameters in step. The class patches base-generated 02 and cbb byte buffers at fixed offsets
 * with values taken from the receiver card's register groups and constants. SetRegisterBadPoint is
 * the entry point that creates the display, bad-point, point-detect and power-on packets in turn.
 * The smart-setting overrides call the base step and then the chip's AutoSetProperty helpers.
 * Every patch reads the one receiver card held in the field, so its ConstData must be filled
 * before these methods run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ChipCommon.Attributes;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.DMLayer.Object.ScanBoard;
using Common.Public.Enums;
using ChipCommon.Instances;
using Common.Log;
using ScanBoardAccessor;
using Nova.DMLayer.Object;
using ChipCommon.Enums;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.SmartSetting.CommonData;
using Nova.DMLayer.Object.ModuleFlash;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SILayer.HardwareWrapper;
using Common.Params;
using System.Windows.Controls;
using Common.Controls;
using Nova.SampleFrameWork.Common;


namespace Chip_ICND3065S_ND_Pro.SupportFrequency
{
    /// <summary>
    /// The UI and capability types are named as "dll,type" strings, so renaming or moving those
    /// classes means editing these strings as well.
    /// </summary>
    [ChipPlugin("ICND3065S_ND", "1", true, "1.0.0.1", "222222", MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent", AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY2", UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCharp", VsFreqVersion = FreVerionEnum.Ver2_1)]
    public class Chip_ICND3065S_ND : ChipAbstract2<Chip_ICND3065S_ND_Capability>, ICommunication2, IConvertChipReadDataFromScanBoard, ICommonCbbInterface
    {
        /// <summary>
        /// Holds the reference taken at construction, so the shared instance being replaced later
        /// is not seen here, while two smart-setting methods below read the shared instance
        /// directly.
        /// </summary>
        private ReceiverCard _receiverCard;

        public Chip_ICND3065S_ND() : base()
        {
            // Mended: the card was never assigned, so every chip step failed on it. Taken once from
            // the shared instance, as 025 and 030 do.
            _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
        }

        public override float VsFreqVersion
        {
            get { return 2f; }
        }

        protected override void ClearCardParamReferences()
        {
            // Each capability entry drops its own references before the base clearing runs.
            foreach(Chip_ICND3065S_ND_Capability ic in this.CardParam)
            {
                ic.ClearReferences();
            }
            base.ClearCardParamReferences();
        }

        protected override void ClearRegisterVMReferences()
        {
            // A null or empty Register list skips the loop, but the base clearing still runs.
            if(this.Register?.Count>0)
            {
                foreach(RegisterModel rm in this.Register)
                {
                    // Only registers whose control's DataContext is the extend view model are
                    // cleared; all others are passed over.
                    if(rm.UC_Resister?.DataContext is ExtendProperties.UC_ICND3065S_ND_ExtendViewModel r)
                    {
                        r.ClearReferences();
                    }
                }
            }
            base.ClearRegisterVMReferences();
        }

        public override void SynAllFreParam(ReceiverParamEnum paramEnum)
        {
            try
            {
                // While editing, nothing is copied, saved or recomputed, including the save and
                // update below.
                if (ConstValue.Instance.IsEditing)
                {
                    return;
                }
                switch (paramEnum)
                {
                    // Each case copies one field from the selected entry to every entry, the
                    // selected one included; any other enum value copies nothing but still reaches
                    // the save below.
                    case ReceiverParamEnum.BlankTimeCbb:
                        CardParam.ForEach(x => { x.BlankTime = CardParam[SelectIndex].BlankTime; });
                        break;
                    case ReceiverParamEnum.DeadTimeCbb:
                        CardParam.ForEach(x => { x.BalnkStartTimecbb = CardParam[SelectIndex].BalnkStartTimecbb; });
                        break;
                    case ReceiverParamEnum.RowChange_LampEndCbb:
                        CardParam.ForEach(x => { x.RowChangPointEndLabCbb = CardParam[SelectIndex].RowChangPointEndLabCbb; });
                        break;
                    case ReceiverParamEnum.RowCtrlEndCbb:
                        CardParam.ForEach(x => { x.RowCtrlEndCbb = CardParam[SelectIndex].RowCtrlEndCbb; });
                        break;
                }
                // Only the selected entry is written back to the card and has its capability
                // recomputed.
                CardParam[SelectIndex].SaveUIParamToReceiverCard();
                CardParam[SelectIndex].UpdateCapability();
            }
            catch (Exception ex)
            {
                // Any exception, for example from indexing CardParam with SelectIndex, is logged
                // with its message only and not rethrown.
                LogHelper.WriteLog(new MsgInfo() { Caption = "ICND3065S_ND场频2.1更新参数同步异常=>SynAllFreParam", Content = ex.Message, ErrLevel = ErrLevel.Error });
            }
        }

        /// <summary>
        /// EM299地址替换
        /// </summary>
        /// <param name="data"></param>
        public override void IReplace02Address(ref byte[] data, bool isSmartMode = false)
        {
            // The base patch runs first, so the two bytes below override whatever it wrote there;
            // a buffer shorter than 512 bytes still gets the base patch but not these.
            base.IReplace02Address(ref data, isSmartMode);
            if (data == null || data.Length < 512)
                return;
            // If bits (1,1) of group 20's Red value equal 1, offset 425 becomes 0x55, otherwise
            // 0x54.
            data[425] = (byte)((UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[20].Red, 1, 1) == 0x01) ? 0x55 : 0x54);
            // If bits (2,2) of group 6's VRed value are zero, offset 493 becomes 0x01, otherwise
            // 0x03.
            data[493] = (byte)((UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[6].VRed, 2, 2) == 0x0) ? 0x01 : 0x03);
        }

        public override void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
        {
            // Here the length check comes before the base call, so a buffer under 1024 bytes is
            // left untouched.
            if (data == null || data.Length < 1024)
                return;
            base.IReplacecbbAddress(data, isSmartMode);
            ChipHelper.IReplacecbbData(data, this._receiverCard);
        }


        #region 智能设置坏点检测上电

        /// <summary>
        /// Starts from the full cbb patch, then overwrites the bad-point fields.
        /// </summary>
        private void IReplacecbbBadPoint(byte[] data)
        {
            IReplacecbbAddress(data);
            data[56] = 0x1A;
            data[57] = 0x00;
            // Blank time in DCLK cycles, rounded up: BlankTime 100 with DclkUnitCycle 8 gives
            // 12.5, then 13, stored little-endian as 64=13, 65=0.
            int blanktime = (int)(Math.Ceiling((double)(this._receiverCard.ConstData.DecodeParamCBB.BlankTime) /
                                  this._receiverCard.ConstData.CapabilityParam.DclkUnitCycle));

            data[64] = (byte)(blanktime);
            data[65] = (byte)(blanktime >> 8);
            data[123] = 0x1A;
            data[134] = (byte)0x01;
        }

        public void SetRegisterBadPoint(bool isSmartMode = false)
        {
            // The register snapshot is stored before SetBadPointRegiser runs, and the four packets
            // are then built in order, each from its own ScanboardCbbData call.
            this._receiverCard.ConstData.ChipRegisterBadPoint = WriteRegisterHelper.CopyRegValueGroup(this._receiverCard.ConstData.ChipRegisterGroups, 26);
            ChipHelper.SetBadPointRegiser(this._receiverCard);

            this._receiverCard.Scanboard02Info.SendDataDisplay = ReceiverCardOperate.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(this._receiverCard.Scanboard02Info.SendDataDisplay);

            this._receiverCard.Scanboard02Info.SendDataBadPoint = ReceiverCardOperate.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbBadPoint(this._receiverCard.Scanboard02Info.SendDataBadPoint);
            this._receiverCard.Scanboard02Info.SendDataPointDtect = ReceiverCardOperate.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbPointDecot(this._receiverCard.Scanboard02Info.SendDataPointDtect);

            //设置上电寄存器并记录
            this._receiverCard.ConstData.ChipRegisterLatPower = WriteRegisterHelper.CopyRegValueGroup(this._receiverCard.ConstData.ChipRegisterGroups);

            this._receiverCard.Scanboard02Info.SendDataPowerOn = ReceiverCardOperate.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbPowerOn(this._receiverCard.Scanboard02Info.SendDataPowerOn);
        }


        private void IReplacecbbPowerOn(byte[] data)
        {
            IReplacecbbAddress(data);
            // Only bytes 56 and 57 differ from the plain cbb patch.
            data[56] = 0x5B;
            data[57] = 0x00;
        }


        private void IReplacecbbPointDecot(byte[] data)
        {
            // Builds on the bad-point packet, so blank time and bytes 123 and 134 carry over
            // before 56 and 57 are overwritten.
            IReplacecbbBadPoint(data);

            // The first module's scan type is used as rows per bus, so ModuleInfos must hold at
            // least one entry.
            int lineWidth = (int)(this._receiverCard).ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            ushort flashCount = 0;
            if ((this._receiverCard).ConstData.ModuleFlashInfo != null && (this._receiverCard).ConstData.ModuleFlashInfo.FlashMessages != null && (this._receiverCard).ConstData.ModuleFlashInfo.FlashMessages.Length > 0)
            {
                List<int> flashBusindexs = new List<int>();
                foreach (FlashMessageInfo fmInfo in (this._receiverCard).ConstData.ModuleFlashInfo.FlashMessages)
                {
                    // Counts distinct buses that have a flash module, leaving out bus 0xFF.
                    if (fmInfo.FlashExist && fmInfo.BusIndex != 0xFF && !flashBusindexs.Contains(fmInfo.BusIndex))
                    {
                        //总线不相等并且闪烁模组存在才添加
                        flashBusindexs.Add(fmInfo.BusIndex);
                    }
                }
                flashCount = (ushort)flashBusindexs.Count;
            }

            ushort autoCountShow = 0;
            if (flashCount > 0)
            {
                // For example, scan 32 across 3 buses gives 96; the value is capped at 2047, and
                // 2047 is also used when no bus is counted.
                autoCountShow = (ushort)(lineWidth * flashCount);
                if (autoCountShow > 2047)
                {
                    autoCountShow = 2047;
                }
            }
            else
            {
                autoCountShow = 2047;
            }
            // The low byte goes to offset 56 and the top three bits to offset 57: 96 gives 0x60,
            // 0x00, and 2047 gives 0xFF, 0x07.
            data[56] = (byte)(autoCountShow & 0xFF);
            data[57] = (byte)((autoCountShow >> 8) & 0x07);


            data[134] = (byte)0x01;
        }

        #endregion 智能设置坏点检测上电

        #region 智能设置相关

        public override bool FilledModuleInfoToScanBoardProperty()
        {
            // A failing base fill stops here, before the chip-specific fill.
            if (!base.FilledModuleInfoToScanBoardProperty())
            {
                return false;
            }

            return SmartSettings.Chip_ICND3065S_ND_AutoSetProperty.FilledModuleInfoToScanBoardProperty(this._receiverCard);
        }

        public override bool UpdateScanBoardParamAfterScanSetting(AutoSetStepParam param)
        {
            // The base result is ignored; true is returned whatever it reports.
            base.UpdateScanBoardParamAfterScanSetting(param);

            SmartSettings.Chip_ICND3065S_ND_AutoSetProperty.UpdateScanBoardParamAfterScanSetting(this._receiverCard);

            return true;
        }

        public override bool UpdateScanBoardParamAfterDistributionFinish(AutoSetStepParam param)
        {
            base.UpdateScanBoardParamAfterDistributionFinish(param);
            SmartSettings.Chip_ICND3065S_ND_AutoSetProperty.UpdateScanBoardParamAfterDistributionFinish(this._receiverCard);
            return true;
        }

        public override bool GetAutoStepRGBShowHeight(out int height)
        {
            // The height is the chip's maximum scan count for the shared card instance.
            height = SmartSettings.Chip_ICND3065S_ND_AutoSetProperty.GetMaxScanCount(CommonConstValue.Instance.ReceiverCardInstance);
            return true;
        }
        public override bool IsSupportScanType(AutoSetStepParam param)
        {
            int maxScanCount = SmartSettings.Chip_ICND3065S_ND_AutoSetProperty.GetMaxScanCount(CommonConstValue.Instance.ReceiverCardInstance);
            // A null param, or a scan type above the maximum, is rejected; a scan type equal to
            // the maximum is accepted.
            if (param == null || (int)param.ScanType > maxScanCount)
                return false;

            return true;
        }

        public override void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {
            // The card argument goes only to the base call; the chip helper is given the field's
            // card.
            base.UpdateScanParamBeforeReturnScanSetting(card);

            SmartSettings.Chip_ICND3065S_ND_AutoSetProperty.UpdateScanParamBeforeReturnScanSetting(this._receiverCard);
        }

        #endregion 智能设置相关
    }
}
