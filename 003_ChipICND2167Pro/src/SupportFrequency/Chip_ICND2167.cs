/*
 * Adapts the ICND2167 driver chip to the frequency-plugin framework. It keeps a black-field preset
 * in step with the receiver card and copies one parameter of the selected frequency entry to every
 * entry. It patches fixed byte offsets in scan-board packets after the base class and ChipHelper
 * have filled them, and builds the bad-point, power-on and point-detect packets with their
 * register sets. It passes smart-setting steps on to Chip_ICND2167_AutoSetProperty. Nearly all
 * state is shared through _receiverCard.ConstData and _receiverCard.Scanboard02Info, which these
 * methods read and overwrite in place.
 */
using System;
using Common.Log;
using Common.Params;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Chip_ICND2167_Pro.ExtendProperties;
using Nova.SelnoTor.Plugins.ChipCommon.Model;
using Nova.SelnoTor.Plugins.ChipCommon.SupportFrequency;
using Nova.SelnoTor.Plugins.ChipCommon.UIs;
using Nova.SampleFrameWork.Common;
using Common.Public.Enums;
using GalaSoft.MvvmLight;
using ChipCommon.Attributes;
using ChipCommon.Helper;
using ChipCommon.Enums;
using Common.SmartSetting.CommonData;
using Chip_ICND2167_Pro.SmartSettings;
using HardwareInterface;
using Nova.SILayer.HardwareWrapper;
using ChipCommon.Interfaces;
using ScanBoardAccessor;

namespace Chip_ICND2167_Pro.SupportFrequency
{
    [ChipPlugin("ICND2167", "1", true, "1.0.0.1", "222222",
        MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent",
        AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY2",
        UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCharp",
        VsFreqVersion = FreVerionEnum.All_HaveChecked)]
    public class Chip_ICND2167 : ChipAbstract2<Chip_ICND2167_Capability>, ICommunication2,
        IConvertChipReadDataFromScanBoard, ICommonCbbInterface
    {
        /// <summary>
        /// Receiver card whose ConstData and Scanboard02Info almost every method here reads or
        /// writes; only Blackfield tests it and its ConstData and CapabilityParam for null before
        /// use.
        /// </summary>
        private ReceiverCard _receiverCard;
        /// <summary>
        /// Last black-field value seen, returned when no card capability data is available.
        /// </summary>
        private int m_blackField;//黑场值
        /// <summary>
        /// 每颗芯片场频版本的版本标识
        /// </summary>
        public override float VsFreqVersion => 2.0f;

        #region 黑场
        public virtual int Blackfield
        {
            get
            {
                // When the card data exists, the card's BlankOptPreSet wins and also refreshes the
                // field, so a value set while no card was attached is replaced on the next read.
                if (null != _receiverCard && null != _receiverCard.ConstData && null != _receiverCard.ConstData.CapabilityParam)
                {
                    m_blackField = _receiverCard.ConstData.CapabilityParam.BlankOptPreSet;
                }
                
                return m_blackField;
            }
            set
            {
                // The field is written before the card, so the value survives when no card is
                // attached.
                m_blackField = value;
                RaisePropertyChanged("Blackfield");
                if (null != _receiverCard && null != _receiverCard.ConstData && null != _receiverCard.ConstData.CapabilityParam)
                {
                    // The cast to ushort keeps only the low 16 bits, e.g. -1 becomes 65535 and
                    // 70000 becomes 4464.
                    _receiverCard.ConstData.CapabilityParam.BlankOptPreSet = (ushort)m_blackField;
                }               
               
                // Runs after the card is updated, so the preinstall refresh sees the new preset.
                UpdateAllPreinstallsParams();
            }
        }
        #endregion
        #region implement abstract function

        /// <summary>
        /// 清除场频能力集合对象的引用
        /// </summary>
        protected override void ClearCardParamReferences()
        {
            // Each capability entry drops its own references before the base class clears the
            // collection itself.
            foreach (var item in CardParam)
            {
                item.ClearReferences();
            }
            base.ClearCardParamReferences();
        }

        /// <summary>
        /// 清除芯片寄存器集合的引用
        /// </summary>
        protected override void ClearRegisterVMReferences()
        {
            if (Register?.Count > 0)
            {
                // Only entries whose control's DataContext is a UC_ICND2167_ExtendViewModel are
                // cleared; other entries, or entries with no control, are skipped without error.
                foreach (var item in Register)
                {
                    (item.UC_Resister?.DataContext as UC_ICND2167_ExtendViewModel)?.ClearReferences();
                }
            }
            base.ClearRegisterVMReferences();
        }

        /// <summary>
        /// 将当前选中场频的参数同步到所有场频
        /// </summary>
        /// <param name="paramEnum">参数类型</param>

        public override void SynAllFreParam(ReceiverParamEnum paramEnum)
        {
            try
            {
                //如果在编辑状态。就不复制
                if (ConstValue.Instance.IsEditing)
                {
                    return;
                }
                // The selected entry is copied onto every entry, itself included. Any other enum
                // value copies nothing, but the selected entry is still saved and its capability
                // updated below.
                switch (paramEnum)
                {
                    case ReceiverParamEnum.BlankTime:
                        CardParam.ForEach(x => x.BlankTime = CardParam[SelectIndex].BlankTime);
                        break;
                    case ReceiverParamEnum.BalnkStartTimecbb:
                        CardParam.ForEach(x => x.BalnkStartTimecbb = CardParam[SelectIndex].BalnkStartTimecbb);
                        break;
                    case ReceiverParamEnum.RowChangPointEndLabCbb:
                        CardParam.ForEach(x => x.RowChangPointEndLabCbb = CardParam[SelectIndex].RowChangPointEndLabCbb);
                        break;
                    case ReceiverParamEnum.RowCtrlEndCbb:
                        CardParam.ForEach(x => x.RowCtrlEndCbb = CardParam[SelectIndex].RowCtrlEndCbb);
                        break;
                }
                // Only the selected entry is saved to the card and recalculated; the others get
                // the copied value but are not saved here.
                CardParam[SelectIndex].SaveUIParamToReceiverCard();
                CardParam[SelectIndex].UpdateCapability();
            }
            catch (Exception ex)
            {
                // Every failure, such as a SelectIndex outside CardParam, is logged at Debug level
                // and swallowed, so the caller never sees it.
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "ICND2167场频2.1更新参数同步异常=>SynAllFreParam",
                    Content = ex.Message,
                    ErrLevel = ErrLevel.Debug
                });
            }
        }


        public override void IReplace02Address(ref Byte[] data, bool isSmartMode = false)
        {

            // The base class fills the packet first; the lines below only overwrite single bytes
            // on top of its output.
            base.IReplace02Address(ref data, isSmartMode);

            // Packets shorter than 512 bytes keep only the base-class content.
            if (data == null || data.Length < 512)
            {
                return;
            }


            // This loop runs once, for index 425 only.
            for (int i = 425; i < 426; ++i)
            {
                // Bit 1 of register group 11's Red value decides the byte: 1 gives 0x55 and 0
                // gives 0x54, two values that differ only in bit 0.
                data[i] = UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[11].Red, (byte)1, (byte)1) == 0x01 ? (byte)0x55 : (byte)0x54;
            }

            data[493] = 0x01;

            if (data.Length > 473)
            {
                // Clears the top bit of byte 473 and keeps the other seven, e.g. 0xC3 becomes
                // 0x43.
                data[473] = (byte)(data[473] & 0x7F);
            }
        }


        /// <summary>
        /// 填充cbb数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="isSmartMode"></param>
        public override void IReplacecbbAddress(Byte[] data, bool isSmartMode = false)
        {
            // The size check comes before the base call, so a null or short buffer is left
            // completely untouched.
            if (data == null || data.Length < 1024)
            {
                return;
            }
            base.IReplacecbbAddress(data, isSmartMode);
            //填充cbb数据
            ChipHelper.IReplacecbbData(data, _receiverCard);
        }
        /// <summary>
        /// Patches a cbb packet for bad-point mode: the normal cbb fill, then the blank time and
        /// the byte at 0x7B.
        /// </summary>
        private void IReplacecbbBadPoint(Byte[] data)
        {
            IReplacecbbAddress(data);
            // Blank time is rounded up to whole DCLK unit cycles, e.g. BlankTime 1000 with
            // DclkUnitCycle 3 gives ceil(333.3) = 334.
            int blankTime = (int)(Math.Ceiling(_receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)_receiverCard.ConstData.CapabilityParam.DclkUnitCycle));
            // Stored little-endian in 0x40/0x41; 334 (0x014E) becomes 0x4E then 0x01.
            data[0x40] = (byte)(blankTime);
            data[0x40 + 1] = (byte)(blankTime >> 8);
            data[0x7B] = 0x20 + 0x01;
        }

        /// <summary>
        /// Power-on variant: the normal cbb fill, then fixed values in 0x38/0x39 and 0x7B.
        /// </summary>
        private void IReplacecbbPowerOn(Byte[] data)
        {
            IReplacecbbAddress(data);
            data[0x38] = 0x40;
            data[0x38 + 1] = 0x00;
            data[0x7B] = 0x40;
        }

        private void IReplacecbbPointDetect(Byte[] data)
        {
            // Starts from the bad-point packet, so the blank time at 0x40/0x41 is kept, while 0x7B
            // is overwritten further down.
            IReplacecbbBadPoint(data);

            // Six 8-byte patterns fill offsets 8 to 55 in sequence, each written over whatever the
            // cbb fill left there.
            var pointDecectFirst = new byte[8] { 0xAA, 0x00, 0xAA, 0x00, 0xAA, 0x00, 0xAA, 0x00 };
            Array.Copy(pointDecectFirst, 0, data, 8, pointDecectFirst.Length);

            var pointDecectSecond = new byte[8] { 0xAA, 0x01, 0xAA, 0x01, 0xAA, 0x01, 0xAA, 0x01 };
            Array.Copy(pointDecectSecond, 0, data, 16, pointDecectSecond.Length);

            var pointDecectThird = new byte[8] { 0x55, 0x00, 0x55, 0x00, 0x55, 0x00, 0x55, 0x00 };
            Array.Copy(pointDecectThird, 0, data, 24, pointDecectThird.Length);


            var pointDecectFourth = new byte[8] { 0xF1, 0x00, 0xF1, 0x00, 0xF1, 0x00, 0xF1, 0x00 };
            Array.Copy(pointDecectFourth, 0, data, 32, pointDecectFourth.Length);


            var pointDecectFifth = new byte[8] { 0xF2, 0x00, 0xF2, 0x00, 0xF2, 0x00, 0xF2, 0x00 };
            Array.Copy(pointDecectFifth, 0, data, 40, pointDecectFifth.Length);


            var pointDecectSixth = new byte[8] { 0x55, 0x01, 0x55, 0x01, 0x55, 0x01, 0x55, 0x01 };
            Array.Copy(pointDecectSixth, 0, data, 48, pointDecectSixth.Length);

            var scanCount = ChipHelper.GetScanCount(_receiverCard);
            var busCount = ChipHelper.GetBusNumber(_receiverCard);
            // The 16-bit count at 0x38/0x39 is scan count times bus count, little-endian, e.g. 32
            // x 4 = 128 gives 0x80, 0x00. With no bus count it falls back to 255 and 7, which is
            // 0x07FF = 2047.
            if (busCount > 0)
            {
                data[0x38] = (byte)(scanCount * busCount);
                data[0x38 + 1] = (byte)((scanCount * busCount) >> 8);
            }
            else
            {
                data[0x38] = 255;
                data[0x38 + 1] = 7;
            }
            // Only the low byte is kept, e.g. scan count 32 gives 64 and 200 gives 144.
            data[0x7B] = (byte)(scanCount * 2);

        }

        /// <summary>
        /// Builds four packets in order: display, bad point, power on and point detect. Each
        /// register set it needs is stored on the card before the ScanboardCbbData call that makes
        /// the matching packet, and each packet is then patched by its own IReplacecbb method.
        /// </summary>
        public void SetRegisterBadPoint(bool isSmartMode = false)
        {
            _receiverCard.ConstData.ChipRegisterBadPoint =
              WriteRegisterHelper.CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups);

            // This runs before the display packet is built, so the display packet is generated
            // after the bad-point register change.
            ChipHelper.SetBadPointRegiser(_receiverCard);

            _receiverCard.Scanboard02Info.SendDataDisplay = ReceiverCardOperate.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataDisplay);

            _receiverCard.Scanboard02Info.SendDataBadPoint =
                ReceiverCardOperate.Instance.ScanboardCbbData(_receiverCard, isSmartMode);

            IReplacecbbBadPoint(_receiverCard.Scanboard02Info.SendDataBadPoint);

            // The power-on register set is built from a fresh copy of ChipRegisterGroups, not from
            // the bad-point copy.
            _receiverCard.ConstData.ChipRegisterLatPower =
               DealPowerOnICReg(WriteRegisterHelper.CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups));

            _receiverCard.Scanboard02Info.SendDataPowerOn =
                ReceiverCardOperate.Instance.ScanboardCbbData(_receiverCard, isSmartMode);

            IReplacecbbPowerOn(_receiverCard.Scanboard02Info.SendDataPowerOn);

            _receiverCard.ConstData.ChipRegisterPointDetect = ChipHelper.GetPointDetectRegGroups();

            _receiverCard.Scanboard02Info.SendDataPointDtect =
            ReceiverCardOperate.Instance.ScanboardCbbData(_receiverCard, isSmartMode);

            IReplacecbbPointDetect(_receiverCard.Scanboard02Info.SendDataPointDtect);

        }

        /// <summary>
        /// Needs exactly 60 register groups and otherwise returns an empty array. It returns 64
        /// groups: groups 10, 17, 19 and 21 with a chosen bit set come first, the other 56 groups
        /// follow in their original order, and the same four groups with that bit cleared come
        /// last.
        /// </summary>
        private RegValueGroup[] DealPowerOnICReg(RegValueGroup[] regValueGroups)
        {
            if (regValueGroups == null || regValueGroups.Length != 60)
            {
                return new RegValueGroup[0];
            }

            // Index i of this array chooses the register placed at slot i and at slot 60+i of the
            // result.
            var index = new int[] { 10, 17, 19, 21 };

            RegValueGroup[] pw = new RegValueGroup[64];
            int fast_index;

            for (int i = 0; i < 4; ++i)
            {
                int fast = index[i];

                //设置快电值
                pw[i] = regValueGroups[fast].Clone();
                // Each register gets SetBitsValue on a single-bit range with value 1 in all three
                // colour channels: bit 5 for group 10, bit 1 for 17, bit 7 for 19 and bit 2 for
                // 21.
                switch (fast)
                {
                    case 10:
                        pw[i].Red = UIntOperation.SetBitsValue(pw[i].Red, 5, 5, 1);
                        pw[i].Green = UIntOperation.SetBitsValue(pw[i].Green, 5, 5, 1);
                        pw[i].Blue = UIntOperation.SetBitsValue(pw[i].Blue, 5, 5, 1);
                        break;
                    case 17:
                        pw[i].Red = UIntOperation.SetBitsValue(pw[i].Red, 1, 1, 1);
                        pw[i].Green = UIntOperation.SetBitsValue(pw[i].Green, 1, 1, 1);
                        pw[i].Blue = UIntOperation.SetBitsValue(pw[i].Blue, 1, 1, 1);
                        break;
                    case 19:
                        pw[i].Red = UIntOperation.SetBitsValue(pw[i].Red, 7, 7, 1);
                        pw[i].Green = UIntOperation.SetBitsValue(pw[i].Green, 7, 7, 1);
                        pw[i].Blue = UIntOperation.SetBitsValue(pw[i].Blue, 7, 7, 1);
                        break;
                    case 21:
                        pw[i].Red = UIntOperation.SetBitsValue(pw[i].Red, 2, 2, 1);
                        pw[i].Green = UIntOperation.SetBitsValue(pw[i].Green, 2, 2, 1);
                        pw[i].Blue = UIntOperation.SetBitsValue(pw[i].Blue, 2, 2, 1);
                        break;
                }
            }


            // The remaining groups start right after the four modified ones.
            fast_index = 0x04;

            // 生成上电IC寄存器数据
            for (int i = 0; i < 60; ++i)
            {
                // Skips the four special groups, so exactly 56 groups fill slots 4 to 59.
                if (Array.IndexOf(index, i) == -1)
                {
                    pw[fast_index++] = regValueGroups[i].Clone();
                }
            }

            for (int i = 0; i < 4; ++i)
            {
                int fast = index[i];
                // The same four groups are cloned again from the input, not from slots 0 to 3, and
                // the same bits are written as 0.
                pw[60 + i] = regValueGroups[fast].Clone();
                int ii = 60 + i;
                switch (fast)
                {
                    case 10:
                        pw[ii].Red = UIntOperation.SetBitsValue(pw[ii].Red, 5, 5, 0);
                        pw[ii].Green = UIntOperation.SetBitsValue(pw[ii].Green, 5, 5, 0);
                        pw[ii].Blue = UIntOperation.SetBitsValue(pw[ii].Blue, 5, 5, 0);
                        break;
                    case 17:
                        pw[ii].Red = UIntOperation.SetBitsValue(pw[ii].Red, 1, 1, 0);
                        pw[ii].Green = UIntOperation.SetBitsValue(pw[ii].Green, 1, 1, 0);
                        pw[ii].Blue = UIntOperation.SetBitsValue(pw[ii].Blue, 1, 1, 0);
                        break;
                    case 19:
                        pw[ii].Red = UIntOperation.SetBitsValue(pw[ii].Red, 7, 7, 0);
                        pw[ii].Green = UIntOperation.SetBitsValue(pw[ii].Green, 7, 7, 0);
                        pw[ii].Blue = UIntOperation.SetBitsValue(pw[ii].Blue, 7, 7, 0);
                        break;
                    case 21:
                        pw[ii].Red = UIntOperation.SetBitsValue(pw[ii].Red, 2, 2, 0);
                        pw[ii].Green = UIntOperation.SetBitsValue(pw[ii].Green, 2, 2, 0);
                        pw[ii].Blue = UIntOperation.SetBitsValue(pw[ii].Blue, 2, 2, 0);
                        break;
                }
            }

            return pw;

        }



        #region 父类抽象方法

        public override bool FilledModuleInfoToScanBoardProperty()
        {
            // Stops as soon as the base fill fails, so the chip-specific fill runs only after a
            // successful base fill.
            if (!base.FilledModuleInfoToScanBoardProperty())
                return false;

            return Chip_ICND2167_AutoSetProperty.FilledModuleInfoToScanBoardProperty(_receiverCard);
        }

        //当发完扫描设置设置的包之后 调用
        public override bool UpdateScanBoardParamAfterScanSetting(Common.SmartSetting.CommonData.AutoSetStepParam param)
        {
            // The base result is ignored, and the method returns true whatever either call does.
            base.UpdateScanBoardParamAfterScanSetting(param);
            Chip_ICND2167_AutoSetProperty.UpdateScanBoardParamAfterScanSetting(_receiverCard);
            return true;
        }

        //当所有下发显示相关都完成的时候调用
        public override bool UpdateScanBoardParamAfterDistributionFinish(Common.SmartSetting.CommonData.AutoSetStepParam param)
        {
            base.UpdateScanBoardParamAfterDistributionFinish(param);
            Chip_ICND2167_AutoSetProperty.UpdateScanBoardParamAfterDistributionFinish(_receiverCard);
            return true;
        }

        public override bool GetAutoStepRGBShowHeight(out int height)
        {
            // Reads the global receiver card instance instead of _receiverCard; the height is the
            // maximum scan count.
            height = Chip_ICND2167_AutoSetProperty.GetMaxScanCount(CommonConstValue.Instance.ReceiverCardInstance);
            return true;
        }

        public override bool IsSupportScanType(Common.SmartSetting.CommonData.AutoSetStepParam param)
        {
            var maxType = Chip_ICND2167_AutoSetProperty.GetMaxScanCount(CommonConstValue.Instance.ReceiverCardInstance);
            // A null step, or a scan type whose integer value exceeds the maximum scan count, is
            // rejected, e.g. maximum 16 with a ScanType value of 32 returns false.
            if (param == null || ((int)param.ScanType) > maxType)
            {
                return false;
            }
            return true;
        }

        public override void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {
            base.UpdateScanParamBeforeReturnScanSetting(card);
            // The base call gets the card passed in, but the chip helper gets the _receiverCard
            // field.
            Chip_ICND2167_AutoSetProperty.UpdateScanParamBeforeReturnScanSetting(_receiverCard);
        }

        #endregion
        #endregion
    }
}
