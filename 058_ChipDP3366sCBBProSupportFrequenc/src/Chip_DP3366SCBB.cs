/*
 * Implements a chip plugin that keeps one capability object (CardParam) and one register set
 * (Register) for each preset vertical-sync frequency (FrequencyDefaults), all indexed alike, and
 * writes results into the shared receiver card taken from CommonConstValue at construction. UI
 * changes reach the card through InitParam, the Add, Edit, Remove and Copy item methods,
 * SynAllFreParam and the Blackfield setter, and they usually push a capability with
 * SaveUIParamToReceiverCard followed by UpdateCapability. GetPackages turns each preset into a
 * 2048-byte block of CBB image plus register bytes, then appends two fixed packages and any
 * color-gamut packages. The bad-point region builds mode-specific CBB images and register groups
 * for display, bad-point, point-detect and power-on use. The scan-setting hooks recompute
 * capability at fixed refresh rates and rewrite the scan-count register field.
 */
using ChipCommon;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Factory;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Log;
using Common.Params;
using Common.Public.Enums;
using GalaSoft.MvvmLight.Messaging;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ArrayOfDPChipsSetting;
using Nova.DMLayer.Object.Cabinet;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SampleFrameWork.Common;
using Singleton;
using Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation;
using Nova.SILayer.HardwareWrapper;
using SelnoTor.Bin;
using ScanBoardAccessor;
using System;
using System.Collections.Generic;
using System.Linq;
// Both ChipCommon and Common.Params hold a ConstValue; the editing flag this class reads is Common.Params'.
using ConstValue = Common.Params.ConstValue;

namespace Chip_DP3366sCBB_Pro.SupportFrequency
{
    /// <summary>
    /// Registers the plugin under its chip name and gives, as "dll,type" strings, the frequency
    /// content view, the add-frequency dialog and the capability updater to load, plus the 2.1
    /// frequency version.
    /// </summary>
    [ChipPlugin("DP3366s_CBB", "1", true, "1.0.0.1", "222222",
       MainFrmDllFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.CommonUI.UC_FrequencyContent",
       AddFrequencyFullName = "Nova.SelnoTor.Plugins.ChipCommonUI.dll,Nova.SelnoTor.Plugins.ChipCommon.AddFrequencyUIs.AddFrequency_CPNZSY2",
       UpdateCapabilityFullName = "ChipCommon.dll,ChipCommon.Instances.UpdateCapabilityByCharp",
       VsFreqVersion = FreVerionEnum.V2_1)]
    public class Chip_DP3366SCBB : ChipAbstract<Chip_DP3366SCBB_Capability>, ICommunication2, IConvertChipReadDataFromScanBoard, ICommonCbbInterface
    {
        /// <summary>
        /// Shared receiver card that nearly every method reads and mutates in place; only the
        /// Blackfield property checks it for null, so the other methods must not run after
        /// ClearReferences has cleared it.
        /// </summary>
        private ReceiverCard _receiverCard;
        /// <summary>
        /// Shared chip settings, passed to the capability calculator and read for the K_ROW_EDGE
        /// and K_OPEN_DET flags packed into CBB byte 183.
        /// </summary>
        private DPChipsSetting _chipSetting;
        public override float VsFreqVersion
        {
            get => 2;
        }
        public Chip_DP3366SCBB()
        {
            _receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
            _chipSetting = CommonConstValue.Instance.DPChipsSetting;
            // Subscribes on the SyncFrePar token so that a change to one shared parameter is
            // copied to every preset; ClearReferences unregisters with the same token and handler.
            Messenger.Default.Register<ReceiverParamEnum>(this, MessengerToken.SyncFrePar, SynAllFreParam);

        }

        /// <summary>
        /// Drops the card and setting references and detaches the messenger handler before the base
        /// cleanup runs.
        /// </summary>
        protected override void ClearReferences()
        {
            _receiverCard = null;
            _chipSetting = null;
            Messenger.Default.Unregister<ReceiverParamEnum>(this, MessengerToken.SyncFrePar, SynAllFreParam);
            base.ClearReferences();
        }

        /// <summary>
        /// Lets each capability release its own references before the base cleanup of the list
        /// runs.
        /// </summary>
        protected override void ClearCardParamReferences()
        {
            foreach (Chip_DP3366SCBB_Capability item in CardParam)
            {
                item.ClearReferences();
            }
            base.ClearCardParamReferences();
        }

        /// <summary>
        /// Only register models whose control has the extended view model as DataContext are
        /// cleared; null controls and other DataContext types are skipped by the as-cast and the ?.
        /// operators.
        /// </summary>
        protected override void ClearRegisterVMReferences()
        {
            if (Register?.Count > 0)
            {
                foreach (RegisterModel regModel in Register)
                {
                    Chip_DP3366sCBB_Pro.ViewModel.UC_DP3366SCBB_ExtendViewModel dataContext = regModel.UC_Resister?.DataContext as Chip_DP3366sCBB_Pro.ViewModel.UC_DP3366SCBB_ExtendViewModel;
                    dataContext?.ClearReferences();
                }
            }
            base.ClearRegisterVMReferences();
        }

        /// <summary>
        /// Cached blanking preset; the getter refreshes it from the card's BlankOptPreSet whenever
        /// the card chain exists, otherwise it returns the last value set.
        /// </summary>
        private int m_blackField = 0;
        /// <summary>
        /// 屏黑场 
        /// </summary>
        public int Blackfield
        {
            get
            {
                if (_receiverCard != null && _receiverCard.ConstData != null && _receiverCard.ConstData.CapabilityParam != null)
                {
                    m_blackField = _receiverCard.ConstData.CapabilityParam.BlankOptPreSet;
                }
                return m_blackField;
            }
            set
            {
                // The value is stored and announced before the card write, which truncates it to
                // ushort (70000 becomes 4464).
                m_blackField = value;
                RaisePropertyChanged("Blackfield");
                if (_receiverCard!= null && _receiverCard.ConstData!=null && _receiverCard.ConstData.CapabilityParam != null)
                {
                    _receiverCard.ConstData.CapabilityParam.BlankOptPreSet = (ushort)m_blackField;
                }

                // Every preset is re-saved, not only the selected one, so all frequency entries
                // carry the new blanking preset.
                UpdateAllPreinstallsParams();
            }
        }

        /// <summary>
        ///所有预装场更新参数
        /// </summary>
        private void UpdateAllPreinstallsParams()
        {
            // With no frequency list nothing happens; the loop runs to FrequencyDefaults.Count but
            // indexes CardParam, so CardParam must have at least that many entries.
            if (FrequencyDefaults == null)
            {
                return;
            }
            for (int i = 0; i < FrequencyDefaults.Count; i++)
            {
                CardParam[i].SaveUIParamToReceiverCard();
                CardParam[i].UpdateCapability();
            }
        }

        /// <summary>
        /// Patches three fixed bytes after the base fill, but only in buffers of at least 512
        /// bytes; null or shorter buffers are left as the base left them.
        /// </summary>
        public override void IReplace02Address(ref byte[] data,bool isSmartMode=false)
        {
            base.IReplace02Address(ref data, isSmartMode);
            if (data == null || data.Length < 512)
            {
                return;
            }
            data[402] = 6;
            // Bit 1 of register group 10's Red value picks 0x55 when set and 0x54 when clear.
            data[425] = (UIntOperationUtils.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[10].Red, 1, 1) == 1) ? (byte)0x55 : (byte)0x54;
            data[493] = 1;
        }

        /// <summary>
        /// Does nothing with an empty list or no selection; otherwise it refreshes the selected
        /// capability's parameter status, decode ranges and control states, in that order.
        /// </summary>
        public override void AfterInitParam()
        {
            if (CardParam == null||CardParam.Count==0 || SelectIndex < 0)
            {
                return;
            }
            CardParam[SelectIndex].SetParamStatus();
            CardParam[SelectIndex].UpdateDecodeParamRange();
            CardParam[SelectIndex].SetControlStatus();
        }

        /// <summary>
        /// Copies one shared parameter from the selected preset to every preset, then writes the
        /// selected preset to the card. It is skipped while the editing flag is set. Exceptions,
        /// such as an out-of-range SelectIndex, are logged and swallowed.
        /// </summary>
        public override void SynAllFreParam(ReceiverParamEnum paramEnum)
        {
            try
            {
                if (ConstValue.Instance.IsEditing)
                {
                    return;
                }
                // Enum values without a case copy nothing, but the selected preset is still saved
                // below.
                switch (paramEnum)
                {
                    case ReceiverParamEnum.BalnkTime:                       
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

                // Only the selected preset is written to the card here; the other presets are
                // changed in memory only.
                CardParam[SelectIndex].SaveUIParamToReceiverCard();
                CardParam[SelectIndex].UpdateCapability();


            }
            catch (Exception ee)
            {
                LogHelper.WriteLog(new MsgInfo() { Caption = "DP3366_ND场频2.1更新参数同步异常=>SynAllFreParam", Content = ee.Message, ErrLevel = default(ErrLevel) });
            }

        }

        /// <summary>
        /// The base runs first, then ScanNum comes from the first module's scan type, so
        /// ModuleInfos must hold at least one entry for every transfer state.
        /// </summary>
        public override void InitParam(TransferState transferState)
        {
            base.InitParam(transferState);
            ScanNum = (uint)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            switch (transferState)
            {
                case TransferState.Received:
                    // On receive only the first capability is initialized, against the first
                    // register set and first default, before all presets are re-saved and grain
                    // sync is refreshed.
                    CardParam[0].Init(this, Register[0].Registers, FrequencyDefaults[0]);
                    UpdateAllPreinstallsParams();
                    UpdateGrainSync();
                    break;
                case TransferState.New:

                    // Each register set whose low bytes of registers 17, 19 and 21 are all zero is
                    // seeded with 5, 10 and 15; a set with any nonzero byte keeps its values. The
                    // loop runs to CardParam.Count but indexes Register, so both lists must be as
                    // long.
                    for (int i = 0; i < CardParam.Count; i++)
                    {
                        if (UIntOperationUtils.GetBitsValue(Register[i].Registers[17].V, 7, 0) == 0 && UIntOperationUtils.GetBitsValue(Register[i].Registers[19].V, 7, 0) == 0 && UIntOperationUtils.GetBitsValue(Register[i].Registers[21].V, 7, 0) == 0)
                        {
                            Register[i].Registers[17].V = UIntOperationUtils.SetBitsValue(Register[i].Registers[17].V, 7, 0, 5);
                            Register[i].Registers[19].V = UIntOperationUtils.SetBitsValue(Register[i].Registers[19].V, 7, 0, 10);
                            Register[i].Registers[21].V = UIntOperationUtils.SetBitsValue(Register[i].Registers[21].V, 7, 0, 15);
                        }

                    }

                    UpdateAllPreinstallsParams();
                    UpdateGrainSync();
                    break;
                case TransferState.AddFrequency:
                case TransferState.UpdateParam:
                    // Register data goes to the card first, then the selected capability's UI
                    // parameters, then capability is recomputed and its status refreshed.
                    SaveRegisterDataToReceiver(_receiverCard);
                    CardParam[SelectIndex].SaveUIParamToReceiverCard();
                    CardParam[SelectIndex].UpdateCapability();
                    CardParam[SelectIndex].SetParamStatus();
                    break;
                case TransferState.NotifyUpdateCapability:
                    // VsFreMax becomes the highest preset FixedValue (presets of 60, 120 and 240
                    // give 240), or 60 when the list is null or empty; registers are synced only
                    // after the capability update.
                    _receiverCard.ConstData.CabinetConstructionInfo.VsFreMax = FrequencyDefaults?.Count > 0 ? FrequencyDefaults.Max(x => x.FixedValue) : 60;
                    CardParam[SelectIndex].SaveUIParamToReceiverCard();
                    CardParam[SelectIndex].UpdateCapability();
                    SyncRegisterDataToReceiver(_receiverCard);
                    break;
                // Applies the same zero check and seeding as the New case, but saves no presets
                // and does not refresh grain sync.
                case TransferState.RestoreVsModeToDefalut:
                    //恢复寄存器默认值
                    for (int i = 0; i < CardParam.Count; i++)
                    {
                        if (UIntOperationUtils.GetBitsValue(Register[i].Registers[17].V, 7, 0) == 0 && UIntOperationUtils.GetBitsValue(Register[i].Registers[19].V, 7, 0) == 0 && UIntOperationUtils.GetBitsValue(Register[i].Registers[21].V, 7, 0) == 0)
                        {
                            Register[i].Registers[17].V = UIntOperationUtils.SetBitsValue(Register[i].Registers[17].V, 7, 0, 5);
                            Register[i].Registers[19].V = UIntOperationUtils.SetBitsValue(Register[i].Registers[19].V, 7, 0, 10);
                            Register[i].Registers[21].V = UIntOperationUtils.SetBitsValue(Register[i].Registers[21].V, 7, 0, 15);
                        }
                    }
                    break;

            }
        }

        /// <summary>
        /// Broadcasts the selected preset's FixedValue on the UpdateVSValue token, unless there are
        /// no presets, an edit is in progress or the selected capability is null.
        /// </summary>
        public override void NotifyUpdateCapability(Register register)
        {
            if (FrequencyDefaults == null || ConstValue.Instance.IsEditing || CardParam[SelectIndex] == null)
            {
                return;
            }
            Messenger.Default.Send<float>(FrequencyDefaults[SelectIndex].FixedValue, MessengerToken.UpdateVSValue);
        }

        /// <summary>
        /// After the base appends, the new last capability is initialized with the register set at
        /// SelectIndex and the last frequency default, then grain sync is refreshed.
        /// </summary>
        public override void AddItem(AddFrequencyModel addFrequencyModel)
        {
            base.AddItem(addFrequencyModel);
            CardParam[CardParam.Count - 1].Init(this, Register[SelectIndex].Registers, FrequencyDefaults[CardParam.Count - 1]);
            UpdateGrainSync();
        }

        public override void EditItem(AddFrequencyModel addFrequencyModel)
        {
            // A negative index means the model matched no preset, so nothing is updated.
            int i = FindSelectedFrequencyIndex(addFrequencyModel);
            if (i < 0)
                return;
            CardParam[i].Update(_receiverCard, addFrequencyModel);
            UpdateGrainSync();
        }

        public override void RemoveItem(int index)
        {
            // The base removal runs even for a negative index; grain sync is refreshed only for
            // non-negative ones.
            base.RemoveItem(index);
            if (index < 0)
                return;
            UpdateGrainSync();
        }

        public override void CopyItem(AddFrequencyModel addFrequencyModel)
        {
            // After the base appends the copy, the new last item is re-initialized with its own
            // registers and the copied model, with false passed as the last flag, and its
            // capability is computed at the model's FixedValue.
            base.CopyItem(addFrequencyModel);
            ICapabilityBase item = CardParam[CardParam.Count - 1];
            if (item != null)
            {
                item.Init(this, CardParam[CardParam.Count - 1].Registers, addFrequencyModel, false);
                item.UpdateCapability(addFrequencyModel.FixedValue);
            }
        }

        public override List<TSource> GetPackages<TSource>()
        {
            OneMutiModePreciseGrayscaleCoef preciseGrayscaleCoefsInfo = null;
            // Gamut coefficients are looked up by the name of the card's selected chip mode; the
            // result stays null when there is no calibration info or no match.
            preciseGrayscaleCoefsInfo = _receiverCard.MutiModeCalibrationInfo?.PreciseGrayscaleCoefsList.Find(item => item.ModeName == _receiverCard.Modes[_receiverCard.SelectChipModelIndex]);
            List<PreciseGrayscaleCoef> preciseGrayscaleCoefs = preciseGrayscaleCoefsInfo?.PreciseGrayscaleCoefsList;
            List<TSource> pkgs = new List<TSource>();
            int sleepTime = 0;
            CommonConstValue.Instance.IsSending = true;
            // Each preset is first synced into the card by index, saved and recomputed, so the CBB
            // image taken below reflects that preset; presets without a frequency model are
            // skipped.
            for (int i = 0; i < CardParam.Count; i++)
            {
                Chip_DP3366SCBB_Capability capability = CardParam[i];
                AddFrequencyModel addFrequencyModel = capability.GetFrequencyModel();
                if (addFrequencyModel == null)
                    continue;
                float vsFre = addFrequencyModel.FixedValue;
                SyncRegisterDataToReceiver(_receiverCard, i);

                capability.SaveUIParamToReceiverCard();
                capability.UpdateCapability();
                // Block layout: bytes 0 to 1023 hold the CBB image, with its first up to 8 bytes
                // replaced by the preset header, and bytes 1024 to 2047 hold the register bytes,
                // each part cut at 1024.
                byte[] data = new byte[2048];
                byte[] head = capability.CbbHeadToArray(vsFre);
                byte[] cbb = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, false, null);
                IReplacecbbAddress(cbb);
                byte[] regs = ChipRegValuesToBytes(Register[i].Registers);
                // Each preset gets its own 8192-byte slot: preset 2 gives 16384, used as the
                // Offset of a PackageRequest or added to 0x37000000 for a block address of
                // 0x37004000.
                uint blockIndex = (uint)(i * 8192);
                Array.Copy(head, 0, cbb, 0, head.Length >= 8 ? 8 : head.Length);
                Array.Copy(cbb, 0, data, 0, cbb.Length >= (1024) ? (1024) : (cbb.Length));
                Array.Copy(regs, 0, data, 1024, regs.Length >= (1024) ? (1024) : (regs.Length));

                // TSource picks the package format; the cast goes through object because the
                // generic type is only known at run time.
                if (typeof(TSource) == typeof(PackageRequest))
                {
                    pkgs.Add((TSource)(object)GetPackage(new PackageRequest() { TagAddr = 169, DataFour = data, Offset = (int)blockIndex, SleepTime = sleepTime }));
                }
                else
                {
                    pkgs.Add((TSource)(object)GetPackage(SendPackage.GetBlock(data, 0x37000000 + blockIndex, sleepTime, 0, 0)));
                }
            }
            CommonConstValue.Instance.IsSending = true;

            //色域校正系数
            List<TSource> colorList = ImageEngineHelper.GetColorGamutPackageList<TSource>(preciseGrayscaleCoefs);
            // After all preset blocks come two fixed packages, one carrying 5 and one carrying 0
            // with a timeout and after-timeout delay, and then the gamut packages if any exist.
            if (typeof(TSource) == typeof(PackageRequest))
            {
                pkgs.Add((TSource)(object)GetPackage(new PackageRequest() { TagAddr = 160, DataFour = new byte[] { 5 }, Offset = 130 }));
                pkgs.Add((TSource)(object)GetPackage(new PackageRequest() { TagAddr = 163, DataFour = new byte[1] { 0 }, Offset = -1, Timeout = 2000, AfterTimeout = 100 }));
            }
            else
            {
                pkgs.Add((TSource)(object)GetPackage(SendPackage.GetBlock(new byte[] { 5 }, 0x02000082, 0, 0, 0)));
                pkgs.Add((TSource)(object)GetPackage(SendPackage.GetBlock(new byte[1] { 0 }, 0x010000C1, 0, 5000, 100)));
            }

            if (colorList?.Count > 0)
            {
                pkgs.AddRange(colorList);
            }

            return pkgs;
        }

        /// <summary>
        /// 设置CBB数据
        /// </summary>
        /// <param name="data"></param>
        public override void IReplacecbbAddress(byte[] data, bool isSmartMode = false)
        {
            // Buffers that are null or shorter than 1024 bytes are left untouched; otherwise the
            // base fills them first and the writes below override it. Multi-byte values are stored
            // low byte first, so a ShiftUnitCount of 960 gives 192 at byte 62 and 3 at byte 63.
            if (data == null || data.Length < 1024)
            {
                return;
            }
            base.IReplacecbbAddress(data,isSmartMode);
            data[56] = 42;
            data[62] = (byte)(_receiverCard.ConstData.CapabilityParam.ShiftUnitCount);
            data[63] = (byte)(_receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);
            // BlankTime divided by DclkUnitCycle is passed through Math.Ceiling and written as 16
            // bits at bytes 64 and 65; the same value is repeated at bytes 93 and 94 and at bytes
            // 105 and 106.
            data[64] = (byte)Math.Ceiling((double)(_receiverCard.ConstData.DecodeParamCBB.BlankTime / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle));
            data[65] = (byte)((uint)Math.Ceiling((double)(_receiverCard.ConstData.DecodeParamCBB.BlankTime / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle)) >> 8);
            data[76] = (byte)(_receiverCard.ConstData.CapabilityParam.ShiftUnitCount);
            data[77] = (byte)(_receiverCard.ConstData.CapabilityParam.ShiftUnitCount >> 8);
            // Bits 15 to 14 of register group 11's VRed give 8 when zero and 4 otherwise; the same
            // field drives the gain bits of byte 183.
            data[84] = UIntOperationUtils.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[11].VRed, 15, 14) == 0 ? (byte)8 : (byte)4;
            data[91] = (byte)(_receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan);
            data[92] = (byte)(_receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8);
            data[93] = (byte)Math.Ceiling((double)(_receiverCard.ConstData.DecodeParamCBB.BlankTime / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle));
            data[94] = (byte)((uint)Math.Ceiling((double)(_receiverCard.ConstData.DecodeParamCBB.BlankTime / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle)) >> 8);
            data[105] = (byte)Math.Ceiling((double)(_receiverCard.ConstData.DecodeParamCBB.BlankTime / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle));
            data[106] = (byte)((uint)Math.Ceiling((double)(_receiverCard.ConstData.DecodeParamCBB.BlankTime / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle)) >> 8);
            data[111] = (byte)(_receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan);
            data[112] = (byte)(_receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan >> 8);
            data[123] = 42;
            data[134] = 1;
            // DclkUnitCycle minus DclkPhase, stored as 16 bits.
            data[138] = (byte)(_receiverCard.ConstData.CapabilityParam.DclkUnitCycle - _receiverCard.ConstData.CapabilityParam.DclkPhase);
            data[139] = (byte)((_receiverCard.ConstData.CapabilityParam.DclkUnitCycle - _receiverCard.ConstData.CapabilityParam.DclkPhase) >> 8);
            data[140] = 7;
            data[162] = 0;
            data[163] = 0;
            data[169] = 1;
            data[161] = 0;
            // Bit 7 of group 13 Red times 128, plus bits 6 to 0 of group 1 Red, plus 1: a select
            // bit of 1 and an offset of 5 give 134, written as 134 and 0.
            ushort rD_OFFSET_SEL = (ushort)UIntOperationUtils.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[13].Red, 7, 7);
            ushort rD_OFFSET = (ushort)UIntOperationUtils.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[1].Red, 6, 0);
            ushort RD_0_7_VALUE = (ushort)((rD_OFFSET_SEL * 128) + rD_OFFSET + 1);
            data[181] = (byte)(RD_0_7_VALUE);
            data[182] = (byte)(RD_0_7_VALUE >> 8);
            // Maps the two-bit field 0 to 0 and 2 to 2; both 1 and 3 map to 1.
            byte OD_GAIN_2BIT = UIntOperationUtils.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[11].VRed, 15, 14) == 0 ? (byte)0 : (byte)1;
            OD_GAIN_2BIT = UIntOperationUtils.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[11].VRed, 15, 14) == 2 ? (byte)2 : OD_GAIN_2BIT;
            byte RMXPAT_EN_2BIT = 0;
            byte K_ROW_EDGE_1BIT = _chipSetting.K_ROW_EDGE == 0 ? (byte)0 : (byte)1;
            byte USE_ROW_CHANGE_1BIT = _chipSetting.K_OPEN_DET == 0 ? (byte)0 : (byte)1;
            // Packs bit 7 from K_OPEN_DET, bit 6 from K_ROW_EDGE, bits 5 to 4 as zero and the gain
            // in the low bits, plus 8; both flags set with gain 2 gives 128+64+2+8=202.
            data[183] = (byte)((USE_ROW_CHANGE_1BIT << 7) + (K_ROW_EDGE_1BIT << 6) + (RMXPAT_EN_2BIT << 4) + OD_GAIN_2BIT + 8);
            data[218] = 20;
            data[219] = 4;
        }

        /// <summary>
        /// 解析芯片的其他参数需要解析的数据
        /// </summary>
        public override void AnalysisChipRelatedData(CabinetConvertHelper.RecviverCardReadParam readScanBoardParam, ref ReceiverCard card)
        {
            // After the V2_1 parse, assigning Blackfield also raises change notification and
            // re-saves every preset through the setter.
            AnalysisChipRelatedDataV2_1(readScanBoardParam, ref card);
            if (card != null)
            {
                Blackfield = card.ConstData.CapabilityParam.BlankOptPreSet;
            }
        }

        public override void SaveRegisterDataToReceiver(ReceiverCard receiverCard, int selectIndex = -1)
        {
            base.SaveRegisterDataToReceiver(receiverCard, selectIndex);
            // Computed in float and truncated to uint: DclkHigh 3 with a unit cycle of 8 gives
            // 37.5, stored as 37.
            receiverCard.ConstData.CapabilityParam.DclkHighRatio = (uint)(((float)receiverCard.ConstData.CapabilityParam.DclkHigh * 1) / receiverCard.ConstData.CapabilityParam.DclkUnitCycle * 100);
        }

        #region 坏点检测命令缓存
        /// <summary>
        /// 设置所有的命令集合包括坏点检测
        /// </summary>
        public void SetRegisterBadPoint(bool isSmartMode = false)
        {
            // Bad-point registers are built first. Then four CBB images, for display, bad point,
            // point detect and power on, are each requested separately and patched for their mode.
            // Point-detect and power-on register groups come from the current groups.
            _receiverCard.ConstData.ChipRegisterBadPoint = GetBadPointRegisters();
            _receiverCard.Scanboard02Info.SendDataDisplay = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode, null);
            IReplacecbbAddress(_receiverCard.Scanboard02Info.SendDataDisplay);
            _receiverCard.Scanboard02Info.SendDataBadPoint = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode, null);
            IReplacecbbBadPoint(_receiverCard.Scanboard02Info.SendDataBadPoint);
            _receiverCard.Scanboard02Info.SendDataPointDtect = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode, null);
            IReplacecbbPointDetect(_receiverCard.Scanboard02Info.SendDataPointDtect);
            _receiverCard.ConstData.ChipRegisterPointDetect = GetChipRegisterPointDetect(_receiverCard.ConstData.ChipRegisterGroups);
            _receiverCard.Scanboard02Info.SendDataPowerOn = NormalSingleton<ReceiverCardOperate>.Instance.ScanboardCbbData(_receiverCard, isSmartMode, null);
            IReplacecbbPowerOn(_receiverCard.Scanboard02Info.SendDataPowerOn);
            _receiverCard.ConstData.ChipRegisterLatPower = DealPowerOnICReg(WriteRegisterHelper.CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups));
        }

        /// <summary>
        /// Clones every group except index 8 into an array of the input's length, so with 30 groups
        /// slots 0 to 28 hold clones and slot 29 stays null; a null input gives an empty array.
        /// </summary>
        public static RegValueGroup[] DealPowerOnICReg(RegValueGroup[] regValueGroups)
        {
            if (regValueGroups == null)
            {
                return new RegValueGroup[0];
            }
            RegValueGroup[] results = new RegValueGroup[regValueGroups.Length];
            int index = 0;
            for (int i = 0; i < regValueGroups.Length; i++)
            {
                if (i == 8)
                {
                    continue;
                }
                if (index >= results.Length)
                {
                    break;
                }
                results[index] = regValueGroups[i].Clone();
                index++;
            }
            return results;
        }

        /// <summary>
        /// Starts from the display patches and then overrides bytes 8 to 13 with three (0, 10)
        /// pairs and bytes 56, 57 and 123. For buffers under 1024 bytes the display patches are
        /// skipped but these writes still run, so the buffer needs at least 124 bytes.
        /// </summary>
        private void IReplacecbbPowerOn(byte[] sendDataPowerOn)
        {
            IReplacecbbAddress(sendDataPowerOn);
            sendDataPowerOn[8] = 0;
            sendDataPowerOn[9] = 10;
            sendDataPowerOn[10] = 0;
            sendDataPowerOn[11] = 10;
            sendDataPowerOn[12] = 0;
            sendDataPowerOn[13] = 10;
            sendDataPowerOn[56] = 41;
            sendDataPowerOn[57] = 0;
            sendDataPowerOn[123] = 41;
        }

        /// <summary>
        /// Clears bits 1 to 0 of byte 183 and keeps its other packed flags. When modules exist,
        /// bytes 56 and 57 are replaced by the first module's scan type, low byte first, so 32
        /// gives 32 and 0.
        /// </summary>
        private void IReplacecbbPointDetect(byte[] pointDetect)
        {
            IReplacecbbAddress(pointDetect);
            pointDetect[84] = 8;
            pointDetect[134] = 1;
            pointDetect[136] = 255;
            pointDetect[137] = 0;
            pointDetect[183] = ByteOperation.SetBitsValue(pointDetect[183], 1, 0, 0);
            if (_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos != null && _receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos.Length != 0)
            {
                ushort scanType = (ushort)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
                pointDetect[56] = (byte)(scanType);
                pointDetect[57] = (byte)(scanType >> 8);
            }
        }

        /// <summary>
        /// Clones every element, keeping all groups; unlike DealPowerOnICReg it has no null check.
        /// </summary>
        private static RegValueGroup[] CopyRegValueGroup(RegValueGroup[] regValueGroups)
        {
            RegValueGroup[] r = new RegValueGroup[regValueGroups.Length];
            for (int i = 0; i < regValueGroups.Length; i++)
            {
                r[i] = regValueGroups[i].Clone();
            }
            return r;
        }

        /// <summary>
        /// The display patches with byte 123 changed to 8.
        /// </summary>
        private void IReplacecbbBadPoint(byte[] data)
        {
            IReplacecbbAddress(data);
            data[123] = 8;
        }

        /// <summary>
        /// Builds eight groups from clones of the card's groups, so it needs at least 17 groups
        /// because index 16 is read.
        /// </summary>
        private RegValueGroup[] GetBadPointRegisters()
        {
            RegValueGroup[] regsT = CopyRegValueGroup(_receiverCard.ConstData.ChipRegisterGroups);
            RegValueGroup[] regsXtra = new RegValueGroup[8];

            // Entries 0 and 7 both come from group 16; entry 0 has bit 7 cleared in each color and
            // entry 7 is unchanged, while entry 1 is group 0 with bit 7 set.
            regsXtra[0] = regsT[16].Clone();
            regsXtra[0].Red = UIntOperationUtils.SetBitsValue(regsXtra[0].Red, 7, 7, 0);
            regsXtra[0].Green = UIntOperationUtils.SetBitsValue(regsXtra[0].Green, 7, 7, 0);
            regsXtra[0].Blue = UIntOperationUtils.SetBitsValue(regsXtra[0].Blue, 7, 7, 0);

            regsXtra[1] = regsT[0].Clone();
            regsXtra[1].Red = UIntOperationUtils.SetBitsValue(regsXtra[1].Red, 7, 7, 1);
            regsXtra[1].Green = UIntOperationUtils.SetBitsValue(regsXtra[1].Green, 7, 7, 1);
            regsXtra[1].Blue = UIntOperationUtils.SetBitsValue(regsXtra[1].Blue, 7, 7, 1);

            regsXtra[2] = regsT[1].Clone();
            // Clears bit 7, takes bits 6 to 0, subtracts 2 and writes the result over bits 7 to 0:
            // a Red of 0x85 gives 5-2=3 as the new low byte.
            uint GPOF_RED = UIntOperationUtils.GetBitsValue(UIntOperationUtils.SetBitsValue(regsXtra[2].Red, 7, 7, 0), 6, 0) - 2;
            regsXtra[2].Red = UIntOperationUtils.SetBitsValue(regsXtra[2].Red, 7, 0, GPOF_RED);
            uint GPOF_GREEN = UIntOperationUtils.GetBitsValue(UIntOperationUtils.SetBitsValue(regsXtra[2].Green, 7, 7, 0), 6, 0) - 2;
            regsXtra[2].Green = UIntOperationUtils.SetBitsValue(regsXtra[2].Green, 7, 0, GPOF_GREEN);
            uint GPOF_BLUE = UIntOperationUtils.GetBitsValue(UIntOperationUtils.SetBitsValue(regsXtra[2].Blue, 7, 7, 0), 6, 0) - 2;
            regsXtra[2].Blue = UIntOperationUtils.SetBitsValue(regsXtra[2].Blue, 7, 0, GPOF_BLUE);

            regsXtra[3] = regsT[9].Clone();
            // Entry 3 is group 9 with bits 7 to 5 of red, green and blue taken from VRed of groups
            // 13, 14 and 15 respectively.
            regsXtra[3].Red = UIntOperationUtils.SetBitsValue(regsXtra[3].Red, 7, 5, UIntOperationUtils.GetBitsValue(regsT[13].VRed, 7, 5));
            regsXtra[3].Green = UIntOperationUtils.SetBitsValue(regsXtra[3].Green, 7, 5, UIntOperationUtils.GetBitsValue(regsT[14].VRed, 7, 5));
            regsXtra[3].Blue = UIntOperationUtils.SetBitsValue(regsXtra[3].Blue, 7, 5, UIntOperationUtils.GetBitsValue(regsT[15].VRed, 7, 5));

            regsXtra[4] = regsT[6].Clone();
            // Entry 4 is group 6 with the low byte of each color taken from VRed of groups 2, 3
            // and 12.
            regsXtra[4].Red = UIntOperationUtils.SetBitsValue(regsXtra[4].Red, 7, 0, UIntOperationUtils.GetBitsValue(regsT[2].VRed, 7, 0));
            regsXtra[4].Green = UIntOperationUtils.SetBitsValue(regsXtra[4].Green, 7, 0, UIntOperationUtils.GetBitsValue(regsT[3].VRed, 7, 0));
            regsXtra[4].Blue = UIntOperationUtils.SetBitsValue(regsXtra[4].Blue, 7, 0, UIntOperationUtils.GetBitsValue(regsT[12].VRed, 7, 0));

            regsXtra[5] = regsT[10].Clone();
            // Entries 5 and 6 are both group 10, one with bit 0 set and one with bit 0 cleared in
            // every color.
            regsXtra[5].Red = UIntOperationUtils.SetBitsValue(regsXtra[5].Red, 0, 0, 1);
            regsXtra[5].Green = UIntOperationUtils.SetBitsValue(regsXtra[5].Green, 0, 0, 1);
            regsXtra[5].Blue = UIntOperationUtils.SetBitsValue(regsXtra[5].Blue, 0, 0, 1);

            regsXtra[6] = regsT[10].Clone();
            regsXtra[6].Red = UIntOperationUtils.SetBitsValue(regsXtra[6].Red, 0, 0, 0);
            regsXtra[6].Green = UIntOperationUtils.SetBitsValue(regsXtra[6].Green, 0, 0, 0);
            regsXtra[6].Blue = UIntOperationUtils.SetBitsValue(regsXtra[6].Blue, 0, 0, 0);

            regsXtra[7] = regsT[16].Clone();

            return regsXtra;
        }

        private RegValueGroup[] GetChipRegisterPointDetect(RegValueGroup[] regValueGroups)
        {
            RegValueGroup[] result;
            // Fewer than 30 groups, or none, returns null; otherwise group 29 with bit 2 set comes
            // first and group 16 with bit 2 cleared comes second.
            if (regValueGroups == null || regValueGroups.Length < 30)
            {
                return null;
            }
            result = new RegValueGroup[2];
            result[0] = regValueGroups[29].Clone();
            result[1] = regValueGroups[16].Clone();
            result[0].Red = UIntOperationUtils.SetBitsValue(result[0].Red, 2, 2, 1);
            result[0].Green = UIntOperationUtils.SetBitsValue(result[0].Green, 2, 2, 1);
            result[0].Blue = UIntOperationUtils.SetBitsValue(result[0].Blue, 2, 2, 1);
            result[1].Red = UIntOperationUtils.SetBitsValue(result[1].Red, 2, 2, 0);
            result[1].Green = UIntOperationUtils.SetBitsValue(result[1].Green, 2, 2, 0);
            result[1].Blue = UIntOperationUtils.SetBitsValue(result[1].Blue, 2, 2, 0);
            return result;
        }


        #endregion

        /// <summary>
        /// 根据具体的对象填充对应的对象
        /// </summary>
        /// <returns></returns>
        public override bool FilledModuleInfoToScanBoardProperty()
        {
            base.FilledModuleInfoToScanBoardProperty();
            // Only the first module's driver type is checked; sixteen-driver modules get 32
            // logical groups and 960 shift units, and all other modules get 16 and 320.
            if (_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType == ModuleScreenDriverType.SixteenDriver)
            {
                _receiverCard.VarData.LogicalDataGroupCount = 32; //带loop输出模式
                _receiverCard.ConstData.CapabilityParam.ShiftUnitCount = 960;
            }
            else
            {
                _receiverCard.VarData.LogicalDataGroupCount = 16; //不带loop输出模式
                _receiverCard.ConstData.CapabilityParam.ShiftUnitCount = 320;
            }
            //填充数据
            new SupportFrequency2_1.Chip_DP3366SCBB_Caculator().UpdateCapability<ModuleChipType>(_receiverCard, 20, false, _chipSetting);
            _receiverCard.ConstData.CapabilityParam.AddrExtend = 0x05;
            CardParam[0].SynRefNumPerVsToReg(_receiverCard, Register[0].Registers);
            return true;
        }

        /// <summary>
        /// 扫描设置完毕计算后触发一次
        /// </summary>
        /// <returns></returns>

        public override bool UpdateScanBoardParamAfterScanSetting(Common.SmartSetting.CommonData.AutoSetStepParam param)
        {
            // The capability is recomputed at 60 before the first register set is synced and the
            // scan count is written.
            base.UpdateScanBoardParamAfterScanSetting(param);
            //更新由扫描类型变成60hz的信号
            new SupportFrequency2_1.Chip_DP3366SCBB_Caculator().UpdateCapability<bool>(_receiverCard, 60f, false, _chipSetting);
            CardParam[0].SynRefNumPerVsToReg(_receiverCard, Register[0].Registers);
            //处理当扫数变化的时候进行更新
            byte scanNum = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            // Writes scan count minus one into bits 6 to 0 of the blue register at address 0x00,
            // so a 32-scan module gives 31.
            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.Blue, 0x00, 6, 0, scanNum - 1u);
            return true;
        }

        /// <summary>
        /// 扫描分配结束后触发一次
        /// </summary>
        /// <returns></returns>
        public override bool UpdateScanBoardParamAfterDistributionFinish(Common.SmartSetting.CommonData.AutoSetStepParam param)
        {
            base.UpdateScanBoardParamAfterDistributionFinish(param);
            //分配完之后更新为60hz
            new SupportFrequency2_1.Chip_DP3366SCBB_Caculator().UpdateCapability<bool>(_receiverCard, 60f, false, _chipSetting);
            CardParam[0].SynRefNumPerVsToReg(_receiverCard, Register[0].Registers);
            // Unlike the scan-setting hook, this one also calls SetReg13Bit7To6 on the first
            // capability after the sync.
            CardParam[0].SetReg13Bit7To6();
            //处理当扫数变化的时候进行更新
            byte scanNum = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.Blue, 0x00, 6, 0, scanNum - 1u);
            return true;
        }

        /// <summary>
        /// 在返回到扫描设置之前调用一次
        /// </summary>
        /// <param name="card"></param>
        public override void UpdateScanParamBeforeReturnScanSetting(ReceiverCard card)
        {
            // Recomputes at 20 rather than 60, then syncs the first register set and rewrites the
            // scan-count field as the other hooks do.
            base.UpdateScanParamBeforeReturnScanSetting(card);
            //更新刷新率为20hz
            new SupportFrequency2_1.Chip_DP3366SCBB_Caculator().UpdateCapability<bool>(_receiverCard, 20f, false, _chipSetting);
            CardParam[0].SynRefNumPerVsToReg(_receiverCard, Register[0].Registers);
            //处理当扫数变化的时候进行更新
            byte scanNum = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScanType;
            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.Blue, 0x00, 6, 0, scanNum - 1u);
        }
    }
}
