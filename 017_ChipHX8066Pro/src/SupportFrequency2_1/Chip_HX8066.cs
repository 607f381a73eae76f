/*
 * Adapts the shared chip plugin base to the HX8066 chip: it keeps the blank-field preset in step
 * with the receiver card, patches outgoing 02 and cbb packets, builds the display, power-on and
 * bad-point cbb packets, and parses version 2.1 read-back data into per-frequency settings. The
 * constructor takes one receiver card from the shared CommonConstValue instance, and most members
 * read or write that card's ConstData and Scanboard02Info. Smart-setting steps run the base
 * implementation first and then pass that card to the SmartSetting helpers. Read-back parsing
 * fills FrequencyDefaults, Register and CardParam together, using one frequency index for all
 * three.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using Chip_HX8066_Pro;

using Nova.SampleFrameWork.Common;
using ChipCommon.Attributes;
using Common.Public.Enums;
using ChipCommon.Interfaces;
using Chip_HX8066_Pro.ViewModel;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SILayer.HardwareWrapper;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using ScanBoardAccessor;
using Nova.DMLayer.Object;
using Chip_HX8066_Pro.Utils;
using Common.SmartSetting.CommonData;
using Nova.DMLayer.Object.ScanBoard;
using Common.SmartSetting;
using ChipCommon.Model;
using ChipCommon.Helper;
using Common.Params;
using ChipCommon.Enums;
using Nova.DMLayer.Object.CapabilityParam;
using Nova.DMLayer.Object.Cabinet;
using LangStrResource;

namespace Chip_HX8066_Pro.SupportFrequency2_1
{
    [ChipPluginAttribute("HX8066", "1", true, "1.0.0.1", "222222", MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent", AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY", UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCharp", VsFreqVersion = FreVerionEnum.Normal)]
    public class Chip_HX8066 : ChipAbstract2<Chip_HX8066_Capability>, ICommunication2, IConvertChipReadDataFromScanBoard, ICommonCbbInterface
    {
        private Nova.DMLayer.Object.ScanBoard.ReceiverCard _receiverCard;

        /// <summary>
        /// The card reference is read once here, so members using _receiverCard keep this card even
        /// if the shared instance is later replaced. GetAutoStepRGBShowHeight and IsSupportScanType
        /// read the shared instance afresh on each call.
        /// </summary>
        public Chip_HX8066() : base()
        {
            // Mended: the card was never assigned, so every chip step failed on it. Taken once from
            // the shared instance, as 025 and 030 do.
            _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
        }

        public override float VsFreqVersion { get { return 2; } }

        /// <summary>
        /// 清理CardParam中的所有页面的DataContext引用和事件订阅
        /// 防止通过静态 WeakEventManager 产生的内存泄漏
        /// </summary>
        protected override void ClearCardParamReferences()
        {
            // Each page parameter clears its own references before the base class runs its part of
            // the cleanup.
            foreach (var param in CardParam)
            {
                param.ClearReferences();
            }
            base.ClearCardParamReferences();
        }

        /// <summary>
        /// 清理Register中扩展页面VM的事件订阅
        /// 防止通过静态 WeakEventManager 产生的内存泄漏
        /// </summary>
        protected override void ClearRegisterVMReferences()
        {
            if (Register?.Count > 0)
            {
                // Only registers whose UC_Resister DataContext is a UC_HX8066_ExtendViewModel are
                // cleared. Other view models and null controls are skipped without error.
                foreach (ChipCommon.Model.RegisterModel regModel in Register)
                {
                    var vm = regModel.UC_Resister?.DataContext as UC_HX8066_ExtendViewModel;
                    vm?.ClearReferences();
                }
            }
            base.ClearRegisterVMReferences();
        }

        /// <summary>
        /// Backing value that is used only when the card has no CapabilityParam. Otherwise the
        /// card's BlankOptPreSet is the source of truth.
        /// </summary>
        private int _blackField;
        public override int Blackfield
        {
            get
            {
                // The getter reloads from the card on every read, so a preset changed directly on
                // the card wins over an earlier set.
                if (_receiverCard?.ConstData?.CapabilityParam != null)
                {
                    _blackField = _receiverCard.ConstData.CapabilityParam.BlankOptPreSet;
                }
                return _blackField;
            }
            set
            {
                _blackField = value;
                RaisePropertyChanged("Blackfield");
                if (_receiverCard?.ConstData?.CapabilityParam != null)
                {
                    // The cast to ushort keeps only the low 16 bits. For example, a value of 70000
                    // is stored as 4464.
                    _receiverCard.ConstData.CapabilityParam.BlankOptPreSet = (ushort)_blackField;
                }
                // Runs after the card is updated, so the preinstalled parameters are rebuilt from
                // the new preset.
                UpdateAllPreinstallsParams();
            }
        }

        /// <summary>
        /// 修改单个参数时进行通讯获取uilog
        /// </summary>
        /// <param name="paramEnum"></param>
        public override void SynAllFreParam(ReceiverParamEnum paramEnum)
        {
            try
            {
                // No syncing happens while editing is in progress.
                if (ConstValue.Instance.IsEditing)
                {
                    return;
                }
                // Syncing only happens when the chip selected on the card has the same mode name
                // as this chip. A different model, or a missing chip list or card, ends the method
                // here.
                ChipCommon.Interfaces.IChipCommon selectChipModel = _receiverCard?.ChipList?[_receiverCard.SelectChipModelIndex] as ChipCommon.Interfaces.IChipCommon;
                IChipCommon curChipModel = this as IChipCommon;
                //切换不同的ic型号，不需要同步参数
                if (selectChipModel == null || curChipModel == null || selectChipModel.ModeName != curChipModel.ModeName)
                {
                    return;
                }
                switch (paramEnum)
                {
                    case ReceiverParamEnum.BlankTime:
                        // Copies the selected entry's value to every frequency entry, including
                        // the selected one itself.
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
                    // BadPoint and any other value copy nothing, but they still fall through to
                    // the save and capability update below.
                    case ReceiverParamEnum.BadPoint:
                    default:
                        break;
                }
                // The selected entry is saved to the card and then its capability is updated. The
                // -1 argument is passed as it stands.
                CardParam[SelectIndex].SaveUIParamToReceiverCard();
                CardParam[SelectIndex].UpdateCapability(-1);
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown, so a failed sync leaves the entries
                // partly updated and the caller sees no error.
                Common.Log.LogHelper.WriteLog(new Common.Log.MsgInfo()
                { Caption = "Chip_HX8066.SynAllFreParam", Content = ex.ToString(), ErrLevel = Common.Log.ErrLevel.Error });
            }
        }

        public override void IReplace02Address(ref byte[] data, bool isSmartMode = false)
        {
            // The base replacement runs even for short buffers. Only the HX8066-specific bytes
            // below need at least 512 bytes.
            base.IReplace02Address(ref data, isSmartMode);
            if (data == null || data.Length < 512)
            {
                return;
            }
            // The bad-point removal register for the red channel is read and cast to a byte. Only
            // a value of exactly 1 counts as enabled.
            bool isRemoveBadPoint = (byte)RegisterAddressHelper.GetReceiveCardValue(_receiverCard, RegisterMapper.EnableRemoveBadPoint, RGBType.R) == 1;
            data[425] = isRemoveBadPoint ? (byte)0x55 : (byte)0x54; // 扫描参数里设置的点修正使能和视频数据里的寄存器地址是一个
            // Clears the top bit and keeps the other seven bits. For example, 0xC3 becomes 0x43.
            data[473] = (byte)(data[473] & 0x7F);
        }

        public override void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
        {
            // Unlike IReplace02Address, the length check here comes before the base call, so
            // buffers shorter than 1024 bytes get no replacement at all.
            if (data == null || data.Length < 1024)
            {
                return;
            }
            base.IReplacecbbAddress(data, isSmartMode);
            PackageBuilder.IReplacecbbData(data, _receiverCard);
        }

        /// <summary>
        /// 更新坏点信息 发送coffent包消息
        /// </summary>
        /// <param name="data"></param>
        private void UpdateCBBBadPointData(byte[] data)
        {
            // The control byte at 123 is written after the address replacement, so it is the last
            // value stored in that byte.
            IReplacecbbAddress(data);
            data[123] = 3;
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="data"></param>
        private void UpdateLatPowerData(byte[] data)
        {
            IReplacecbbAddress(data);
            data[123] = 20; // 0x7B上送Chavier控制字，清除所有数据，只上送power on
        }

        /// <summary>
        /// 打开点修正，设置坏点数据到0xDA中（coffent包）
        /// </summary>
        public void SetRegisterBadPoint(bool isSmartMode = false)
        {
            // Three cbb buffers are built in turn from the same card: display, power-on and
            // bad-point. Each one gets its own control byte, through IReplacecbbAddress,
            // UpdateLatPowerData or UpdateCBBBadPointData.
            _receiverCard.Scanboard02Info.SendDataDisplay = ReceiverCardOperate.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataDisplay);

            _receiverCard.Scanboard02Info.SendDataPowerOn = ReceiverCardOperate.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            UpdateLatPowerData(_receiverCard.Scanboard02Info.SendDataPowerOn);
            // The power-on and bad-point register sets are each rewritten from the card's
            // ChipRegisterGroups right after their packet is built.
            _receiverCard.ConstData.ChipRegisterLatPower = PackageBuilder.ApplyLatPowerRegisterRewrite(_receiverCard.ConstData.ChipRegisterGroups);

            _receiverCard.Scanboard02Info.SendDataBadPoint = ReceiverCardOperate.Instance.ScanboardCbbData(_receiverCard, isSmartMode);
            UpdateCBBBadPointData(_receiverCard.Scanboard02Info.SendDataBadPoint);
            _receiverCard.ConstData.ChipRegisterBadPoint = PackageBuilder.ApplyBadPointRegisterRewrite(_receiverCard.ConstData.ChipRegisterGroups);
        }

        public override void AnalysisChipRelatedDataV2_1(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, ref ReceiverCard card)
        {
            //智能屏2.1版本解析读取数据
            if (readScanBoardParam == null || card == null || readScanBoardParam.ChipAutoAdjustRefreshData == null || readScanBoardParam.ChipAutoAdjustRefreshData.Length < ConstValue.Instance.OneFrequencyDataLenghtOfV2_1)
            {
                return;
            }
            // This sets the blank preset from the card that was passed in, but the Blackfield
            // setter writes back to _receiverCard and refreshes the preinstalled parameters.
            Blackfield = card.ConstData.CapabilityParam.BlankOptPreSet;
            byte[] totalData = readScanBoardParam.ChipAutoAdjustRefreshData;
            if (card.MutiModeCalibrationInfo == null)
            {
                card.MutiModeCalibrationInfo = new MutiModeCalibrationInfo();
            }
            if (card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList == null)
            {
                card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList = new List<OneMutiModePreciseGrayscaleCoef>();
            }
            // Earlier coefficient modes on the card are dropped. At most one mode, named "Mode1",
            // is added after parsing.
            card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Clear();
            List<PreciseGrayscaleCoef> preciseGrayscaleCoefs = new List<PreciseGrayscaleCoef>();

            // The index only advances for frames whose head passes the check. Frames that fail are
            // skipped without using a FrequencyDefaults, Register or CardParam slot.
            int frequencyIndex = 0; //频率索引
            // Any trailing bytes shorter than one frequency block are ignored.
            for (int index = 0; index < totalData.Length / ConstValue.Instance.OneFrequencyDataLenghtOfV2_1; index++)
            {
                byte[] FreFrameData = new byte[ConstValue.Instance.OneFrequencyDataLenghtOfV2_1];
                byte[] RN480FrameData = new byte[8];
                byte[] RN13_0FrameData = new byte[1024];
                byte[] RN13_1FrameData = new byte[1024];
                byte[] RN15_0FrameData = new byte[2048];
                byte[] RN18_0FrameData = new byte[2048];
                byte[] RN18_1FrameData = new byte[2048];
                byte[] RN659FrameData = new byte[9];
                // Frame slices: 8 head bytes, two 1024-byte RN13 blocks, one 2048-byte RN15 block
                // and two 2048-byte RN18 blocks at offsets 0, 1024, 2048, 4096 and 6144. Together
                // these cover 8192 bytes from index*8192. RN659 is 9 bytes taken from offset 474
                // of the first RN13 block.
                Array.Copy(totalData, index * 8192, FreFrameData, 0, FreFrameData.Length);
                Array.Copy(FreFrameData, 0, RN480FrameData, 0, RN480FrameData.Length);
                Array.Copy(FreFrameData, 0, RN13_0FrameData, 0, 1024);
                Array.Copy(FreFrameData, 1024, RN13_1FrameData, 0, RN13_1FrameData.Length);
                Array.Copy(FreFrameData, 2048, RN15_0FrameData, 0, RN15_0FrameData.Length);
                Array.Copy(FreFrameData, 4096, RN18_0FrameData, 0, RN18_0FrameData.Length);
                Array.Copy(FreFrameData, 6144, RN18_1FrameData, 0, RN18_1FrameData.Length);
                Array.Copy(RN13_0FrameData, 474, RN659FrameData, 0, RN659FrameData.Length);
                if (!ReadScanBoardParamHelper.VertifyAutoFre2_1Head(RN480FrameData))
                {
                    continue;
                }
                //1.解析频率数据
                float fre = (int)(1.25e8f / (RN480FrameData[2] << 16 | RN480FrameData[1] << 8 | RN480FrameData[0]));
                //2.频率设置先设置，将所有数据写入到当前card的频率以及寄存器数据结构内
                if (FrequencyDefaults != null && FrequencyDefaults.Count > frequencyIndex)
                {
                    // A read-back frequency is stored as a fixed point with min, max and fixed
                    // value all equal. Existing slots are overwritten, and extra frequencies are
                    // handed to AddItem.
                    FrequencyDefaults[frequencyIndex].RangeValueMax = fre;
                    FrequencyDefaults[frequencyIndex].RangeValueMin = fre;
                    FrequencyDefaults[frequencyIndex].FrequencyType = FrequencyTypeEnum.FixedPoint;
                    FrequencyDefaults[frequencyIndex].FixedValue = fre;
                }
                else
                {
                    AddFrequencyModel newFrequency = new AddFrequencyModel();
                    newFrequency.RangeValueMax = fre;
                    newFrequency.RangeValueMin = fre;
                    newFrequency.FrequencyType = FrequencyTypeEnum.FixedPoint;
                    newFrequency.FixedValue = fre;
                    AddItem(newFrequency);
                }
                // Register[frequencyIndex], CardParam[frequencyIndex] and
                // FrequencyDefaults[frequencyIndex] must all exist for this index, or indexing
                // throws.
                ReadScanBoardParamHelper.ConvertRegisterData(RN13_1FrameData, Register[frequencyIndex].Registers);
                /**CBB数据 RN13[1*32+2:1023] = RN13[1*32+2:1023] - Key108:pwon_trcka_para, RN663和RN664默认值180 0,需要手动减去。 */
                ReceiverCardOperate.Instance.AddressCbbDataToScanBoard(RN13_0FrameData, ref card, false);
                // The card is updated before the page parameter is initialised, so Init sees the
                // registers and cbb data just parsed for this frequency.
                SaveRegisterDataToReceiver(card, frequencyIndex);
                var dependentCapItem = CardParam[frequencyIndex];
                dependentCapItem?.Init(this, Register[frequencyIndex].Registers, FrequencyDefaults[frequencyIndex], true);

                // HX8066 auto-refresh base conditions read back
                ApplyHx8066CbbReadbackOverrides(RN13_0FrameData, card);

                PreciseGrayscaleCoef preciseGrayscaleCoef = ReadScanBoardParamHelper.ConvertImageEngineData(FrequencyDefaults[frequencyIndex], RN15_0FrameData, RN18_0FrameData, RN18_1FrameData, RN659FrameData, readScanBoardParam.ColorGamutData);
                // Frequencies that produce no coefficient are left out, so the list may be shorter
                // than the number of parsed frequencies.
                if (preciseGrayscaleCoef != null)
                {
                    preciseGrayscaleCoefs.Add(preciseGrayscaleCoef);
                }
                frequencyIndex++;
            }
            if (preciseGrayscaleCoefs.Count > 0)
            {
                OneMutiModePreciseGrayscaleCoef preciseGrayscaleCoef = new OneMutiModePreciseGrayscaleCoef();
                preciseGrayscaleCoef.ModeName = "Mode1";
                preciseGrayscaleCoef.PreciseGrayscaleCoefsList = preciseGrayscaleCoefs;
                card.MutiModeCalibrationInfo.PreciseGrayscaleCoefsList.Add(preciseGrayscaleCoef);
            }
        }

        private const int ShiftUnitCountOffset = 62;
        private const int TotalGclkOffset = 91;

        /// <summary>
        /// HX8066 auto-refresh base conditions: override CapabilityParam ShiftUnitCount
        /// and TotalGclkUintCountPerScan from the scanboard CBB response frame.
        /// Offsets are relative to bodyData[0] (CBB frame after cutting 12-byte SendComInfo header).
        /// </summary>
        private static void ApplyHx8066CbbReadbackOverrides(byte[] bodyData, ReceiverCard card)
        {
            // Needs at least 93 bytes so the second byte at offset 92 exists. A card without
            // CapabilityParam is left unchanged.
            if (bodyData == null || bodyData.Length < TotalGclkOffset + 2 || card?.ConstData?.CapabilityParam == null)
            {
                return;
            }
            var cp = card.ConstData.CapabilityParam;
            // Both values are little-endian 16-bit reads. For example, bytes 0x20 and 0x01 give
            // 288.
            cp.ShiftUnitCount = (uint)(bodyData[ShiftUnitCountOffset] | bodyData[ShiftUnitCountOffset + 1] << 8);
            cp.TotalGclkUintCountPerScan = (ushort)(bodyData[TotalGclkOffset] | bodyData[TotalGclkOffset + 1] << 8);
        }

        public override bool FilledModuleInfoToScanBoardProperty()
        {
            // If the base step fails, the HX8066 helper is not called and false is returned.
            if (!base.FilledModuleInfoToScanBoardProperty())
            {
                return false;
            }
            return Chip_HX8066_Pro.Utils.SmartSetting.FilledModuleInfoToScanBoardProperty(_receiverCard);
        }

        /// <summary>
        /// 智能设屏完成后，更新扫描参数
        /// </summary>
        /// <param name="param">智能设屏配置参数，扫描参数以此为准</param>
        /// <returns></returns>
        public override bool UpdateScanBoardParamAfterScanSetting(AutoSetStepParam param)
        {
            // The base result is ignored. This method returns true once the helper has run.
            base.UpdateScanBoardParamAfterScanSetting(param);
            Chip_HX8066_Pro.Utils.SmartSetting.UpdateScanBoardParamAfterScanSetting(_receiverCard);
            return true;
        }

        /// <summary>
        /// 智能设屏-控制分布完成，更新扫描参数
        /// </summary>
        /// <param name="param">智能设屏首页选择的扫描类型等信息为准</param>
        /// <returns></returns>
        public override bool UpdateScanBoardParamAfterDistributionFinish(AutoSetStepParam param)
        {
            base.UpdateScanBoardParamAfterDistributionFinish(param);
            Chip_HX8066_Pro.Utils.SmartSetting.UpdateScanBoardParamAfterDistributionFinish(_receiverCard);
            return true;
        }

        public override void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {
            base.UpdateScanParamBeforeReturnScanSetting(card);
            Chip_HX8066_Pro.Utils.SmartSetting.UpdateScanParamBeforeReturnScanSetting(_receiverCard);
        }

        /// <summary>
        /// 获取当前可以支持的最新高度，给智能设屏使用，不能直接修改Card原始数据
        /// </summary>
        /// <param name="height"></param>
        /// <returns></returns>
        public override bool GetAutoStepRGBShowHeight(out int height)
        {
            // Reads the maximum scan count without changing the card, so smart setting can show a
            // height before anything is applied.
            height = Chip_HX8066_Pro.Utils.SmartSetting.GetMaxScanCount(CommonConstValue.Instance.ReceiverCardInstance);
            return true;
        }

        /// <summary>
        /// 选择扫描类型后，IC是否支持
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public override bool IsSupportScanType(AutoSetStepParam param)
        {
            //扫类型太大，超过默认支持的扫描类型
            int maxScanCount = Chip_HX8066_Pro.Utils.SmartSetting.GetMaxScanCount(CommonConstValue.Instance.ReceiverCardInstance);
            // A null param is rejected. A scan type equal to the maximum is still supported; for
            // example, with a maximum of 32, a value of 32 passes and 40 fails.
            if (param == null || (int)param.ScanType > maxScanCount)
            {
                return false;
            }

            return true;
        }
    }
}
