/*
 * Implements the ICND3065_ND chip plugin for the V3_1 frequency scheme. It derives dot-clock,
 * grey-clock and refresh limits from scan and cycle parameters, and patches 512- and 1024-byte
 * scan-board command buffers with chip-specific bytes. It also recommends a grey depth for a
 * target field rate and keeps parameters consistent across every CardParam entry. CardParam is
 * indexed by the same positions as FrequencyDefaults, with SelectIndex marking the active entry.
 * Register data and command buffers come from _receiverCard.ConstData and Scanboard02Info.
 * Auto-set steps run the base step first, then Chip_ICND3065_ND_AutoSetProperty.
 */
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Chip_ICND3065_ND_Pro.SmartSettings;
using Chip_ICND3065_ND_Pro.SupportFrequency;
using Common.Log;
using Common.Params;
using Common.Public.Enums;
using Common.SmartSetting.CommonData;
using Nova.DMLayer.Object.Cabinet;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SampleFrameWork.Common;
using Nova.SILayer.HardwareWrapper;
using ScanBoardAccessor;
using System;
using System.Collections.Generic;
using System.Linq;
using Nova.SelnoTor.Plugins.ChipCommon;


namespace Chip_ICND3065_ND_Pro.SupportFrequencyV3_1
{
    [ChipPlugin("ICND3065_ND", "1", true, "1.0.0.1", "222222", MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll," + "Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent",
      AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY3_1",
      UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCharp", VsFreqVersion = FreVerionEnum.V3_1)]
    public class Chip_ICND3065_ND : ChipAbstract3<Chip_ICND3065_ND_Capability>, ICommunication2, IConvertChipReadDataFromScanBoard, ICommonCbbInterface
    {
        #region Members

        /// <summary>
        /// Source of register groups, decode parameters and capability values, and the holder of
        /// the three generated command buffers.
        /// </summary>
        private ReceiverCard _receiverCard;
        private const int VsyncDcyc = 6;
        private const int PreConfgDcyc = 43;
        private const int EndDcyc = 2;
        private const int ChangeLDcyc = 2; 

        #endregion
        #region 高效推荐方法

        /// <summary>
        /// 清理卡参数的引用
        /// </summary>
        protected override void ClearCardParamReferences()
        {
            // Each card parameter clears its own references before the base cleanup runs.
            foreach (var item in CardParam)
                item.ClearReferences();
            base.ClearCardParamReferences();
        }

 /// <summary>
        /// 清理寄存器VM引用
        /// </summary>
        protected override void ClearRegisterVMReferences()
        {

            // A null Register makes the comparison false, so nothing is visited.
            if(Register?.Count>0)
            {
                foreach(RegisterModel plugin in Register)
                {
                    // Only controls bound to the ICND3065_ND extend view model are cleared; other
                    // data contexts are skipped.
                    if (plugin.UC_Resister?.DataContext is ExtendProperties.UC_ICND3065_ND_ExtendViewModel vm)
                        vm.ClearReferences();
                }
            }
           
                base.ClearRegisterVMReferences();
        }
 public override void IReplace02Address(ref byte[] data, bool isSmartMode = false)
        {
            // Buffers shorter than 512 bytes are left untouched, and the base patch is skipped as
            // well.
            if (data == null || data.Length < 512)
                return;
            base.IReplace02Address(ref data, isSmartMode);

            // Offsets are written as 512 minus k, giving bytes 260, 425 and 493. Byte 260 is set
            // only in smart mode; otherwise it keeps the base value.
            if (isSmartMode)
                data[512 - 252] = 1;
            // Byte 425 becomes 0x55 when UIntOperation.GetBitsValue(Red of register group 16, 1,
            // 1) returns 1, else 0x54.
            data[512 - 87] = (byte)(UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[16].Red, 1, 1) == 1
                    ? 0x55
                    : 0x54);
            data[512 - 19] = 1;
        }
 
      

        public override void AfterInitParam()
        {
            base.AfterInitParam();
            // Status is set, the decode ranges are recomputed, then status is set again, so the
            // final status reflects the updated ranges.
            CardParam[SelectIndex].SetParamStatus();
            CardParam[SelectIndex].UpdateDecodeParamRange();
            CardParam[SelectIndex].SetParamStatus();
        }

        #endregion

        /// <summary>
        /// 将CBB的数据进行替换
        /// </summary>
        /// <param name="data">地址为02的512B数据</param>
        /// <param name="isSmartMode">是否为智能设置模式，智能设置模式下，需要将发光显示参数替换</param>
        public override void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
        {
            // Buffers under 1024 bytes are ignored. The base patch runs first, so ChipHelper's
            // writes win wherever both touch the same byte.
            if (data == null || data.Length < 1024)
                return;

            base.IReplacecbbAddress(data, isSmartMode);
            ChipHelper.IReplacecbbData(data, _receiverCard);
        }

        /// <summary>
        /// 坏点02命令替换
        /// </summary>
        public void IReplacecbbBadPoint(byte[] data, bool isSmartMode = false)
        {
            // The smart-mode flag is not passed on, so the bad-point buffer always gets the
            // non-smart patch.
            IReplacecbbAddress(data);
            //消隐时间替换
            int blankCycle = (int) (Math.Ceiling(Convert.ToDouble(_receiverCard.ConstData.DecodeParamCBB.BlankTime) /
                                                 _receiverCard.ConstData.CapabilityParam.DclkUnitCycle));
            data[256 - 192] = (byte) blankCycle;
            data[257 - 192] = (byte) (blankCycle >> 8);
            // Byte 123 (315 − 192) is set to 0x12.
            data[315 - 192] = 0x12;
        }

        /// <summary>
        /// 上电02命令替换
        /// </summary>
        public void IReplacecbbPowerOn(byte[] data, bool isSmartMode = false)
        {
            IReplacecbbAddress(data);
            // The offset works out to byte 56.
            data[512 + 56 - 512] = 0x5C; //normal pwm step
        }

        public void SetRegisterBadPoint(bool isSmartMode = false)
        {
            // Order matters here. The bad-point register copy and SetBadPointRegiser run before
            // the bad-point buffer is built, and ChipRegisterLatPower is copied before the
            // power-on buffer is built. Each buffer comes from its own ScanboardCbbData call and
            // is then patched.
            _receiverCard.ConstData.ChipRegisterBadPoint =
                WriteRegisterHelper.CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups,
                    18);
            ChipHelper.SetBadPointRegiser(_receiverCard);
            //初始化02命令
            _receiverCard.Scanboard02Info.SendDataDisplay =
                NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataDisplay, isSmartMode);
            _receiverCard.Scanboard02Info.SendDataBadPoint =
                NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard,isSmartMode);
            IReplacecbbBadPoint(_receiverCard.Scanboard02Info.SendDataBadPoint);

            _receiverCard.ConstData.ChipRegisterLatPower =
                WriteRegisterHelper.CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups);
            _receiverCard.Scanboard02Info.SendDataPowerOn =
                NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbPowerOn(_receiverCard.Scanboard02Info.SendDataPowerOn);
        }

        /// <summary>
        /// 选择在某个场数下进行推荐
        /// </summary>
        /// <param name="targetFieldRate">指定的场频</param>
        /// <returns>true:推荐成功</returns>
        public override bool RefNumSelectFreDerive(float targetFieldRate)
        {
            // Each call starts from a fresh config. The early false return leaves it with its
            // defaults.
            _sampleConfig = new SampleConfig();

            // These are the default fixed rates that also appear in SpecialFreList, in
            // FrequencyDefaults order. The last one is the starting rate, and an empty list ends
            // with false.
            List<float> capList = FrequencyDefaults.Select(x => x.FixedValue).Where(x => SpecialFreList.Contains(x)).ToList();
            if (capList == null || capList.Count == 0)
                return false;
            float maxRef = capList[capList.Count - 1];
            // IndexOf finds the first default with that rate, and that position selects the
            // CardParam whose grey depth is the starting point.
            var index = FrequencyDefaults.Select(x => x.FixedValue).ToList().IndexOf(maxRef);
            //根据抽帧频率参数对CabinetParam进行更新，目的是与扫描板同步，保证扫描板进入扫描设置时UI与扫描板数据一致
            CardParam[index].SaveUIParamToReceiverCard();
            int grayDepth = CardParam[index].GrayDepth;
            // Each step up SpecialFreList costs one grey-depth bit, and one more bit is dropped if
            // the reached rate overshoots the target. For example, with list [60,120,240], start
            // 60 and target 200, the result is depth −3; with target 120 it is −1. A target above
            // the last list value stops at the last list value.
            while (maxRef < targetFieldRate && SpecialFreList.IndexOf(maxRef) < SpecialFreList.Count - 1)
            {
                grayDepth = grayDepth - 1;
                int i = SpecialFreList.IndexOf(maxRef);
                maxRef = SpecialFreList[i + 1];
            }

            if (maxRef > targetFieldRate)
                grayDepth = grayDepth - 1;
            _sampleConfig.GrayDepth = grayDepth;

            // A target that is itself a special rate succeeds with only the grey depth set. Any
            // other target is handed to PMNFind along with the rate reached.
            if (SpecialFreList.Contains(targetFieldRate))
                return true;
            else
                return PMNFind(maxRef, targetFieldRate);
        }
        /// <summary>
        /// 根据PMN选择更新原始场频的像素时钟场数灰度
        /// </summary>
        public override void UpdatePMNToSelectFreq(SampleConfig sample, int index)
        {
            // A null sample changes nothing.
            if (sample == null)
                return;

            // The clock becomes the first item whose Key equals DclkUnitcycle, or the default
            // entry if none matches.
            CardParam[index].DclkClock = CardParam[index].DclkClock_ItemSourse.FirstOrDefault(x => x.Key == sample.DclkUnitcycle);
            CardParam[index].GrayDepth = sample.GrayDepth;
            // RefNumPerVs is clamped to the range 16–128 on the sample only. This happens after
            // the CardParam assignments, so the clamped value is not written to CardParam here.
            if (sample.RefNumPerVs < 16)
            {
                sample.RefNumPerVs = 16;
            }

            if (sample.RefNumPerVs > 128)
            {
                sample.RefNumPerVs = 128;
            }
        }
        public override void AnalysisChipRelatedData(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, ref ReceiverCard card)
        {
            AnalysisChipRelatedDataV3_1(readScanBoardParam, ref card);
        }
        /// <summary>
        /// 更新所有的参数
        /// </summary>
        public override void UpdateAllPreinstallsParams()
        {
            if (FrequencyDefaults == null) return;
            for (int i = 0; i < FrequencyDefaults.Count; i++)
            {
                // DclkFreMin is refreshed on every pass. Through GetDclkTMin, this also rewrites
                // TDclkFreMin on _receiverCard.
                DclkFreMin = GetDclkFreMin();
                CardParam[i].SaveUIParamToReceiverCard();
                var frequencyModel = CardParam[i].GetFrequencyModel();
                // Each entry saves its UI values first, so the frequency model it reads reflects
                // them when the capability is updated from RangeValueMax.
                CardParam[i].UpdateCapability(frequencyModel.RangeValueMax);
            }
        }
        #region 更新时钟，更新

        /// <summary>
        /// 获取刷新率的最大值
        /// </summary>
        public override double GetRefeshVsFreMax()
        {
            // This is 1e9 ns divided by the frame length: cycle count × (125 / DclkFreMax × 8)
            // plus VsFrontporchNs, rounded to 2 decimals. For example, DclkFreMax 25 gives 40 per
            // cycle. The configuration term here is ConfgDcyc × 5, whereas GetDclkTMin uses
            // ConfgDcyc.
            return Math.Round(Math.Pow(10, 9) / (125.0 / DclkFreMax * 8 * (49 + ConfgDcyc * 5 + 16 * ScanNum * DataOutDcyc + ScanNum * 2 + 2) + VsFrontporchNs), 2);
        }

        /// <summary>
        /// 点频上限计算
        /// </summary>
        public override double GetDclkFreMin()
        {
            float posRef = GetMaxFrequency();
            double dclkTMin = GetDclkTMin(posRef);
            // The result is 1000 / (8 × dclkTMin): a dclkTMin of 250.49 gives 0.5.
            return Math.Round(1 / (dclkTMin * 8) * 1000, 2);
        }

        /// <summary>
        /// 点频上限计算
        /// </summary>
        public override double GetDclkFreMin(float filedRate)
        {
            // Non-positive rates fall back to 60.
            if (filedRate <= 0)
                filedRate = 60;
            double dclkTMin = GetDclkTMin(filedRate);
            return Math.Round(1 / (dclkTMin * 8) * 1000, 2);
        }

        /// <summary>
        /// 灰度更新的计算公式
        /// </summary>
        public override double GetDclkTMin()
        {
            float posRef = GetMaxFrequency();
            var dclkTMin = GetDclkTMin(posRef);
            return dclkTMin;
        }

        /// <summary>
        /// 灰度更新的计算公式
        /// </summary>
        public override double GetDclkTMin(float filedRate)
        {
            if (filedRate <= 0)
                filedRate = 60;
            // The frame time 1e9/rate, minus the front porch, is spread over 49 + ConfgDcyc +
            // 16·ScanNum·DataOutDcyc + 2·ScanNum + 2 cycles, then divided by 8. For example, with
            // rate 60, porch 0, ConfgDcyc 10, ScanNum 32 and DataOutDcyc 16, the count is 8317 and
            // the result is about 250.49.
            var dclkTMin = ((Math.Pow(10, 9) / filedRate - VsFrontporchNs) /
                            (49 + ConfgDcyc + 16 * ScanNum * DataOutDcyc + ScanNum * 2 + 2)) / 8;
            // As a side effect, the truncated value (250 in that example) is stored as
            // TDclkFreMin.
            _receiverCard.ConstData.CapabilityParam.TDclkFreMin = (uint)dclkTMin;
            return dclkTMin;
        }

        /// <summary>
        /// gclk最小值计算
        /// </summary>
        public override double GetGclkFreMin()
        {
            return DclkFreMin / 124.0;
        }

        /// <summary>
        /// gclk最大值计算
        /// </summary>
        public override double GetGclkFreMax()
        {
            // The value is 31 × DclkFreMax, capped at 120: 3 gives 93, and 5 gives 120.
            return 31.0 * DclkFreMax > 120.0 ? 120.0 : 31.0 * DclkFreMax;
        }

        public override void UpdateGlobalParam(ReceiverParamEnum paramEnum)
        {
            try
            {
                switch (paramEnum)
                {
                    case ReceiverParamEnum.DclkClock:
                        // The smallest DclkClock key across all entries sets the maximum: key 5
                        // gives 25.0. An empty CardParam makes Min throw, which the catch logs.
                        DclkFreMax = Math.Round(125.0f / CardParam.Select(x => x.DclkClock.Key).Min(), 1);
                        break;
                    case ReceiverParamEnum.BrightEfficiency:
                        {
                            BrightEfficiency = CardParam.Select(x => x.BrightEfficiency).Min();
                            break;
                        }
                    case ReceiverParamEnum.All:
                        DclkFreMax = Math.Round(125.0f / CardParam.Select(x => x.DclkClock.Key).Min(), 1);
                        BrightEfficiency = CardParam.Select(x => x.BrightEfficiency).Min();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so values set before the failure stay as
                // they are.
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "ICND3065_ND场频3.0更新参数异常=>UpdateGlobalParam",
                    Content = ex.Message,
                    ErrLevel = ErrLevel.Error
                });
            }
        }
      
        /// <summary>
        /// 同步所有场频参数（方便智能优化后，设置状态才能正确，默认设置无需设置此数据）
        /// </summary>
        public override void SynAllFreParam(ReceiverParamEnum paramEnum)
        {
            try
            {
                // While editing is in progress, no value is propagated.
                if (ConstValue.Instance.IsEditing)
                {
                    return;
                }

                switch (paramEnum)
                {
                    case ReceiverParamEnum.BlankTime:
                        // The selected entry's value is copied to every entry, including itself.
                        CardParam.ForEach(x =>x.BlankTime=CardParam[SelectIndex].BlankTime); //消隐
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
                    case ReceiverParamEnum.DclkDuty:
                        CardParam.ForEach(x => x.DclkDuty = CardParam[SelectIndex].DclkDuty);
                        break;
                    case ReceiverParamEnum.DclkPhase:
                        CardParam.ForEach(x => x.DclkPhase = CardParam[SelectIndex].DclkPhase);
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog( new MsgInfo()
                {
                    Caption = "ICND3065_ND场频3.0更新参数异常=>UpdateGlobalParam",
                    Content = ex.Message,
                    ErrLevel = ErrLevel.Error
                });
            }
        }

        /// <summary>
        /// 颗粒参数离开的时候通知列表更新所有理论电流值
        /// </summary>
        public override void UpdateGrainSync()
        {
            // Because Register is passed by reference, every control's view model ends up sharing
            // the same list.
            if (Register == null) return;
            //因为传递的泛型是引用，无需重新赋值对象
            for (int i = 0; i < Register.Count; i++)
            {
                var model = Register[i];
                if (model.UC_Resister != null)
                {
                    (model.UC_Resister.DataContext as IChipCurrentGain).ListTransfer = Register;
                }
            }
        }

        #endregion
        #region 自动设置方法

        public override bool FilledModuleInfoToScanBoardProperty()
        {
            // If the base step fails, the chip-specific fill is skipped.
            if (!base.FilledModuleInfoToScanBoardProperty())
                return false;
            return Chip_ICND3065_ND_AutoSetProperty.FilledModuleInfoToScanBoardProperty(_receiverCard);
        }

        public override bool UpdateScanBoardParamAfterScanSetting(AutoSetStepParam param)
        {
            // The base result is not checked; this method returns true.
            base.UpdateScanBoardParamAfterScanSetting(param);
            Chip_ICND3065_ND_AutoSetProperty.UpdateScanBoardParamAfterScanSetting(_receiverCard);
            return true;
        }

        public override bool UpdateScanBoardParamAfterDistributionFinish(AutoSetStepParam param)
        {
            base.UpdateScanBoardParamAfterDistributionFinish(param);
            Chip_ICND3065_ND_AutoSetProperty.UpdateScanBoardParamAfterDistributionFinish(_receiverCard);
            return true;
        }
        public override void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {
            base.UpdateScanParamBeforeReturnScanSetting(card);
            // The base step runs on the card argument, and the chip adjustments then run on
            // _receiverCard.
            Chip_ICND3065_ND_AutoSetProperty.UpdateScanParamBeforeReturnScanSetting(_receiverCard);
        }
        #endregion
    }
}
