/*
 * Configures one driver-chip model for the receiver card: it patches scan-board packets, derives
 * clock and refresh limits, keeps per-frequency parameters in step and hands smart-setting steps
 * to SmartSetting. Packet methods fill or overwrite fixed byte offsets in buffers built by the
 * base class or ReceiverCardOperate, with PackageBuilder writing the chip-specific parts. Clock
 * limits come either from closed formulas or from a fresh Chip_CFD455J_ND_Caculator built from the
 * card. The receiver card held in _receiverCard is the shared state that nearly every method reads
 * or writes.
 */
using Singleton;
using ChipCommon;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Helper;
using ChipCommon.Instances;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Chip_CFD455J_ND_Pro.ExtendUI;
using Chip_CFD455J_ND_Pro.SupportFrequency2_1;
using Chip_CFD455J_ND_Pro.Utils;
using Common.Log;
using Common.Params;
using ConstValue = Common.Params.ConstValue;
using Common.Public.Enums;
using Common.SmartSetting.CommonData;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SILayer.HardwareWrapper;
using ScanBoardAccessor;
using System;
using System.Linq;
using Nova.SampleFrameWork.Common;
using LangStrResource;
using Nova.SelnoTor.Plugins.ChipCommon;

namespace Chip_CFD455J_ND_Pro.SupportFrequency3_1
{
    /// <summary>
    /// 芯电驱动配置实体
    /// </summary>
    [ChipPluginAttribute("CFD455J_ND",
        "1",
        true,
        "1.0.0.1",
        "222222",
        MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent",
        AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY3_1",
        UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCharp",
        VsFreqVersion = FreVerionEnum.ChipOldVersion)]

    public class Chip_CFD455J_ND : ChipAbstract3<Chip_CFD455J_ND_Capability>, ICommunication2, IConvertChipReadDataFromScanBoard, ICommonCbbInterface
    {
        /// <summary>
        /// Taken once in the constructor; if the shared ReceiverCardInstance is later replaced,
        /// this field still points to the earlier object, while GetAutoStepRGBShowHeight and
        /// IsSupportScanType read the shared instance directly.
        /// </summary>
        private ReceiverCard _receiverCard;

        public Chip_CFD455J_ND()
        {
            // The card the chip works on (its packages, bad points, smart setting), taken when made as
            // 025's and 030's plug-ins do; it was never assigned, so every package step failed on null.
            _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
        }

        protected override void ClearCardParamReferences()
        {
            // Each capability entry releases its own references before the base class clears the
            // collection-level ones.
            foreach (Chip_CFD455J_ND_Capability cardParam in CardParam)
            {
                cardParam.ClearReferences();
            }
            base.ClearCardParamReferences();
        }

        protected override void ClearRegisterVMReferences()
        {
            if (Register?.Count > 0)
            {
                foreach (RegisterModel register in Register)
                {
                    // The `as` cast skips registers whose control is missing or bound to another
                    // view model type.
                    UC_CFD455J_ND_ExtendViewModel viewModel = register.UC_Resister?.DataContext as UC_CFD455J_ND_ExtendViewModel;
                    viewModel?.ClearReferences();
                }
            }

            base.ClearRegisterVMReferences();
        }

        public override void AfterInitParam()
        {
            

            base.AfterInitParam();

            // Only the selected entry gets its status and decode range refreshed, and only when
            // the index is below the count.
            if (CardParam == null || SelectIndex >= CardParam.Count)
            {
                return;
            }

            CardParam[SelectIndex].SetParamStatus();
            CardParam[SelectIndex].UpdateDecodeParamRange();  


        }

        public override void IReplace02Address(ref byte[] data, bool isSmartMode = false)
        {
            base.IReplace02Address(ref data, isSmartMode);
            // The base class fills the buffer first; the two bytes below are overwritten only when
            // at least 512 bytes are present.
            if (data == null || data.Length < 512)
            {

                return;
            }
            // Chooses between two fixed byte patterns from the bits that GetBitsValue extracts
            // with arguments 4 and 4 from register group 1's Red value: 0b01011010 when they equal
            // 1, otherwise 0b01010100.
            data[425] = (byte)((UIntOperation.GetBitsValue(this._receiverCard.ConstData.ChipRegisterGroups[1].Red, 4, 4)) == 1 ? 0b01011010 : 0b01010100);

            data[493] = 0x01;



        }

        /// <summary>
        /// 根据通讯协议组帧接口，设置自动校正流程中需要下发给扫描板的显示数据
        /// </summary>
        /// <param name="data">要下发给扫描板的数据</param>
        /// <param name="isSmartMode"></param>
        public override void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
        {

            // Unlike IReplace02Address, the length check comes before the base call, so a short
            // buffer is left untouched by the base class as well.
            if (data == null || data.Length < 1024)
            {

                return;
            }


            base.IReplacecbbAddress(data, isSmartMode);
            PackageBuilder.IReplacecbbData(data, this._receiverCard);









        }


        /// <summary>
        /// Builds three packets in a fixed order: display, bad-point and power-on. Each
        /// ScanboardCbbData call reads the card's current register state, so the snapshot and
        /// bad-point register changes must happen between the calls exactly as ordered.
        /// </summary>
        public void SetRegisterBadPoint(bool isSmartMode = false)
        {


            _receiverCard.Scanboard02Info.SendDataDisplay = NormalSingleton<ReceiverCardOperate>.Instance
                .ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataDisplay, isSmartMode);


            // Snapshot copied with argument 4 before PackageBuilder changes the registers for the
            // bad-point packet.
            _receiverCard.ConstData.ChipRegisterBadPoint = WriteRegisterHelper.CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups, 4);


            PackageBuilder.SetBadPointRegiser(_receiverCard);

            _receiverCard.Scanboard02Info.SendDataBadPoint =
                        NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            // The bad-point packet is patched by IReplacecbbBadPoint, not by IReplacecbbAddress
            // like the other two.
            PackageBuilder.IReplacecbbBadPoint(_receiverCard.Scanboard02Info.SendDataBadPoint, _receiverCard);


            // Second snapshot, copied without the extra argument, taken after the bad-point
            // changes and before the power-on packet is built.
            _receiverCard.ConstData.ChipRegisterLatPower = WriteRegisterHelper.CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups);


            _receiverCard.Scanboard02Info.SendDataPowerOn = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataPowerOn, isSmartMode);


        }
        public override double GetRefeshVsFreMax()
        {




            double Tclk = 125.0000 / DclkFreMax;


            double Tvs = 0;

            if (_receiverCard.Scanboard02Info.DriverDclkMode != 3)
            {


                // Worked example: DclkFreMax 25, ShiftUnitPerScan 2, ScanNum 16, VsFrontporchNs 0
                // gives Tclk 5, bracket 47+2+512+32+2 = 595, Tvs = 5*8*595 = 23800 and a result of
                // 1e9/23800 = 42016.81.
                Tvs = Tclk * 8 * (47 + ShiftUnitPerScan + 16 * ScanNum * ShiftUnitPerScan + ScanNum * 2 + 2) + VsFrontporchNs;

            }
            else
            {
                // In DCLK mode 3 the clock term is halved, so the same example gives Tvs 11900 and
                // a result of 84033.61.
                Tvs = Tclk * 8 / 2 * (47 + ShiftUnitPerScan + 16 * ScanNum * ShiftUnitPerScan + ScanNum * 2 + 2) + VsFrontporchNs;


            }
            return Math.Round(Math.Pow(10, 9) / Tvs, 2);
        }
        public override double GetDclkFreMin()
        {

            // The rate passed in is GetMaxFrequency's.
            return GetDclkFreMin(GetMaxFrequency());
        }

        /// <summary>
        /// 获取需满足当前刷新率的最小时钟频率
        /// </summary>
        /// <param name="filedRate">当前刷新率</param>
        /// <returns></returns>
        public override double GetDclkFreMin(float filedRate)
        {
            // A new calculator is built from the card on every call, so the result reflects the
            // card's current state.
            Chip_CFD455J_ND_Caculator caculator = Chip_CFD455J_ND_Caculator.CreateInitialized(_receiverCard);
            double result = caculator.GetDclkFreMin(_receiverCard, filedRate);
            return result;
        }

        public override double GetDclkTMin()
        {

            float rate = GetMaxFrequency();
                                           //根据上面的刷新率和扫描块固件的行时间值，计算T码时钟频率（最大时钟频率）
            double result = GetDclkTMin(rate);


            return result;

        }

        /// <summary>
        /// 获取需满足当前刷新率的最小时钟频率
        /// </summary>
        /// <param name="filedRate">当前刷新率</param>
        /// <returns></returns>
        public override double GetDclkTMin(float filedRate)
        {
            Chip_CFD455J_ND_Caculator caculator = Chip_CFD455J_ND_Caculator.CreateInitialized(_receiverCard);
            double result = caculator.GetTDclkFreMin(_receiverCard, filedRate);
            // Side effect: the result, with its fraction dropped, is stored in the card's
            // TDclkFreMin byte.
            _receiverCard.ConstData.CapabilityParam.TDclkFreMin = (byte)(result);
            return result;
        }






        public override double GetGclkFreMin()
        {
            // The factor is 1/31, mirroring the 31 in GetGclkFreMax; a DclkFreMin of 3.1 gives
            // 0.1.
            double GclkFreMin = 0.03225806451612903 * DclkFreMin;

            return GclkFreMin;
        }

        public override double GetGclkFreMax()
        {
            double GclkFreMax = 31.00000 * DclkFreMax;

            return GclkFreMax;
        }

        public override void UpdateAllPreinstallsParams()
        {
            if (FrequencyDefaults == null)
                return;
            // The loop bound is FrequencyDefaults.Count, but CardParam is indexed, so CardParam
            // needs at least as many entries.
            for (int i = 0; i < FrequencyDefaults.Count; i++)
            {




                // Recomputed before each entry is saved so that the save and capability update see
                // the value from the card's current state.
                DclkFreMin = GetDclkFreMin();


                CardParam[i].SaveUIParamToReceiverCard();

                CardParam[i].UpdateCapability(CardParam[i].GetFrequencyModel().RangeValueMax);
            }
        }

        public override void UpdateGlobalParam(ReceiverParamEnum paramEnum)
        {
            try
            {
                switch (paramEnum)
                {
                    case ReceiverParamEnum.DclkFreMax://处理多级联，选择DCLK最大值（取最大刷新率最小的Dclk最大值）
                        // The smallest DclkClock key gives the largest value: keys 5 and 3 give
                        // 125/3 = 41.67 after F2 formatting. An empty CardParam makes Min throw,
                        // which is caught and logged below.
                        DclkFreMax = Convert.ToDouble((125f / (CardParam.Select(x => x.DclkClock.Key).Min())).ToString("F2"));
                        break;
                    case ReceiverParamEnum.BrightEfficiency: // 处理多级联，选择亮度最低的亮度值
                        BrightEfficiency = CardParam.Select(x => x.BrightEfficiency).Min();
                        break;
                    case ReceiverParamEnum.Max: // 当参数更新为全部时，处理多级联，分辨率最大值（125/dclk最小values），亮度最低值

                        // Same value as the DclkFreMax case, but rounded with Math.Round rather
                        // than through a formatted string.
                        DclkFreMax = Math.Round((double)(125f / (CardParam.Select(x => x.DclkClock.Key).Min())), 2);
                        BrightEfficiency = CardParam.Select(x => x.BrightEfficiency).Min();
                        break;
                }
            }
            catch (Exception e)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "CFD455J_ND场频3.0更新参数异常=>UpdateGlobalParam", Content = e.ToString(), ErrLevel = ErrLevel.ErrMgr });
            }
        }

        /// <summary>
        /// 获取要发送给扫描板PMN的原始数据。PMN数据是配置扫描块驱动芯片相关参数的关键数据
        /// </summary>
        /// <param name="receiverCard"></param>
        /// <returns></returns>
        public override byte[] GetPMNCongigData(ReceiverCard receiverCard)
        {
            Chip_CFD455J_ND_Caculator caculator = Chip_CFD455J_ND_Caculator.CreateInitialized(receiverCard);
            // TRfuDcyc is written over what the base class put at offsets 336 and 337.
            double data = caculator.GetTRfuDcyc();
            byte[] res = base.GetPMNCongigData(receiverCard);

            res[336] = (byte)(data);
            // Byte 336 gets the value and byte 337 the integer part shifted right by 8; a value of
            // 200 gives 200 and 0.
            res[337] = (byte)((((int)(data)) >> 8));



            return res;
        }

        /// <summary>
        /// 同步更新cardparam相同属性
        /// </summary>
        /// <param name="paramEnum"></param>
        public override void SynAllFreParam(ReceiverParamEnum paramEnum)
        {
            try
            {
                // While editing is in progress no synchronisation or save happens.
                if (ConstValue.Instance.IsEditing)
                {
                    return;
                }
                // Synchronises only when the card's selected chip model has this chip's ModeName;
                // a null card or chip list makes the chain null and the method returns.
                IChipCommon chipCommon = _receiverCard?.ChipList?[_receiverCard.SelectChipModelIndex] as IChipCommon;
                IChipCommon chip = this as IChipCommon;
                if (chipCommon == null || chip == null || chipCommon.ModeName != chip.ModeName)
                {
                    return;
                }
                switch (paramEnum)
                {
                    case ReceiverParamEnum.BlankTime://行消隐时间
                        // Each case copies the selected entry's value into every entry, the
                        // selected one included.
                        CardParam.ForEach(x => x.BlankTime = CardParam[SelectIndex].BlankTime);
                        break;
                    case ReceiverParamEnum.BalnkStartTimecbb://抽屉时间
                        CardParam.ForEach(x => x.BalnkStartTimecbb = CardParam[SelectIndex].BalnkStartTimecbb);
                        break;
                    case ReceiverParamEnum.RowChangPointEndLabCbb://行切换时间（换行时间）
                        CardParam.ForEach(x => x.RowChangPointEndLabCbb = CardParam[SelectIndex].RowChangPointEndLabCbb);
                        break;
                    case ReceiverParamEnum.RowCtrlEndCbb://行控制结束时间（行时间）
                        CardParam.ForEach(x => x.RowCtrlEndCbb = CardParam[SelectIndex].RowCtrlEndCbb);
                        break;
                    case ReceiverParamEnum.DclkDuty://Dclk占空比 
                        CardParam.ForEach(x => x.DclkDuty = CardParam[SelectIndex].DclkDuty);
                        break;
                    case ReceiverParamEnum.DclkPhase://Dclk相位
                        CardParam.ForEach(x => x.DclkPhase = CardParam[SelectIndex].DclkPhase);
                        break;
                }


                // Runs for every enum value, even those with no case above, so the selected entry
                // is always saved and its capability updated with -1.
                CardParam[SelectIndex].SaveUIParamToReceiverCard();
                CardParam[SelectIndex].UpdateCapability(-1);

            }
            catch (Exception e)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "CFD455J_ND场频3.0更新参数异常=>UpdateGlobalParam", Content = e.Message, ErrLevel = ErrLevel.ErrMgr });
            }
        }

        /// <summary>
        /// 填充扫描板模组相关信息
        /// </summary>
        /// <returns></returns>
        public override bool FilledModuleInfoToScanBoardProperty()
        {
            // The SmartSetting step runs only when the base step succeeds.
            if (!base.FilledModuleInfoToScanBoardProperty())
                return false;
            return SmartSetting.FilledModuleInfoToScanBoardProperty(_receiverCard);
        }

        /// <summary>
        /// 更新扫描板参数，使扫描板参数和 扫描板最大扫描数保持一致
        /// </summary>
        /// <param name="param">自动设置步骤参数</param>
        public override bool UpdateScanBoardParamAfterScanSetting(AutoSetStepParam param)
        {
            // The base result is ignored and this override always reports success.
            base.UpdateScanBoardParamAfterScanSetting(param);

            SmartSetting.UpdateScanBoardParamAfterScanSetting(_receiverCard);

            return true;
        }

        public override bool UpdateScanBoardParamAfterDistributionFinish(AutoSetStepParam param)
        {
            base.UpdateScanBoardParamAfterDistributionFinish(param);
            SmartSetting.UpdateScanBoardParamAfterDistributionFinish(_receiverCard);

            return true;
        }

        public override void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {


            base.UpdateScanParamBeforeReturnScanSetting(card);
            // SmartSetting receives the held _receiverCard, not the card passed in.
            SmartSetting.UpdateScanParamBeforeReturnScanSetting(_receiverCard);

        }

        public override bool GetAutoStepRGBShowHeight(out int height)
        {
            height = SmartSetting.GetMaxScanCount(CommonConstValue.Instance.ReceiverCardInstance);
            return true;
        }

        public override bool GetAutoStepDataGroupShowHeight(out int height)
        {
            // Data-group height is the same as the RGB height, the card's maximum scan count.
            return GetAutoStepRGBShowHeight(out height);
        }

        public override bool IsSupportScanType(AutoSetStepParam param)
        {
            int maxScanSupported = SmartSetting.GetMaxScanCount(CommonConstValue.Instance.ReceiverCardInstance);
            // A null parameter, or a scan type whose integer value exceeds the maximum scan count,
            // is rejected.
            if (param == null || (int)param.ScanType > maxScanSupported)
            {
                return false;
            }

            return true;
        }
    }
}
