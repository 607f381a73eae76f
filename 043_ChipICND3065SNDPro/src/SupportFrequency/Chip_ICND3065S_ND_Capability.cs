/*
 * Connects one chip's parameter panel to its registers. Each bound setter writes its field to two
 * stores: the local Registers list through WriteRegister and the receiver card through
 * WriteReceiverRegister. It then calls UpdateCapability, which runs the calculator, writes the
 * derived refresh-count and gray-depth bits, refreshes RefreshRate, GclkFreq and GrayDepth, and
 * last marks controls red or disabled. Init must run before any of this: UpdateCapability returns
 * at once while Chip or Registers is null, and the first Init call builds the option lists that
 * UpdateReceiverCardToUIParam uses to map register fields back to selections. A language-switch
 * handler rebuilds the localized lists by key until ClearReferences detaches it.
 */
using System;
using Chip_ICND3065S_ND_Pro.SupportFrequency2_1;
using ChipCommon.Helper;
using ChipCommon.Model;
using ChipCommon.Interfaces;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using Common.Params;
using Common.Public.Enums;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.SelnoTor.Plugins;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.UI.Wpf.Controls;
using System.Windows;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.Controls;
using Common.Log;
using Nova.DMLayer.Object.ScanBoard;

namespace Chip_ICND3065S_ND_Pro.SupportFrequency
{
    [ChipChild("Chip_ICND3065S_ND_Pro.ViewModel.UC_ICND3065S_ND_Extend")]
    public class Chip_ICND3065S_ND_Capability : Chip_CapabilityBaseV2_1
    {
        #region 常量

        public const byte SHIFT_UNIT_MIN = 4;
        public const byte SHIFT_UNIT_MAX = 64;
        #endregion

        #region 字段

        private ObservableCollection<KeyAndValue> drivedDclkMode_ItemSourse;

        private ObservableCollection<int> _n_ItemSourse;

        public PMNRStruct[] PMNRStruct8Data { get; set; }

        public PMNRStruct[] PMNRStruct16Data { get; set; }
        public PMNRStruct[] PMNRStruct30Data { get; set; }

        private ObservableCollection<KeyAndValue> _partNumPerRef_ItemSourse;
        private ObservableCollection<int> _grayDataQ_ItemSourse;

        private int _grayDepth;
        private int _grayDepth18Bit;

        private KeyAndValue _dclkClock;

        private KeyAndValue drivedDclkMode;
        private string _gclkFreq;
        private KeyAndValue pMN;
        private int _p;
        private int _m;
        private int _n;
        private KeyAndValue _partNumPerRef;
        private int _customRefreshRate;
        private int _grayDataQ;
        private int _grayEnhance;
        private int _frameInsertMode;
        private object Chip;
        /// <summary>
        /// The calculator holds results between calls: UpdateCapability reads LittleRefNumPerVs
        /// right after calling its UpdateCapability, and SetControlRed asks it for the DCLK minimum
        /// and the GCLK figures.
        /// </summary>
        private readonly Chip_ICND3065S_ND_Caculator _caculator;
        private readonly ReceiverCardConstData _receiverConstData;
        /// <summary>
        /// Preset divider tables, one for each DCLK range that InitPMNList and SavePMN choose
        /// between: below 8, up to 16, and above 16. Every row keeps R = P / (M × N); for example P
        /// = 7, M = 1, N = 4 gives 1.75. Rows rise by R, and each row's index becomes its PMN item
        /// key.
        /// </summary>
        private readonly PMNRStruct[] pMNRStruct8Data;
        private readonly PMNRStruct[] pMNRStruct16Data;
        private readonly PMNRStruct[] pMNRStruct30Data;

        #endregion

        #region 属性

        /// <summary>
        /// Chip starts null, so UpdateCapability does nothing until Init supplies a chip.
        /// PMN_ItemSourse is created empty so that InitPMNList can clear and refill the same
        /// collection later.
        /// </summary>
        public Chip_ICND3065S_ND_Capability()
        {
            Chip = null;
            _caculator = new Chip_ICND3065S_ND_Caculator();
            _receiverConstData = CommonConstValue.Instance.ReceiverCardInstance.ConstData;

            //PMNRStruct8Data
            pMNRStruct8Data = new PMNRStruct[]
            {
                new PMNRStruct { R = 1.75F, P = 7, M = 1, N = 4 },
                new PMNRStruct { R = 2F, P = 8, M = 1, N = 4 },
                new PMNRStruct { R = 2.5F, P = 10, M = 1, N = 4 },
                new PMNRStruct { R = 3F, P = 12, M = 1, N = 4 },
                new PMNRStruct { R = 3.5F, P = 7, M = 1, N = 2 },
                new PMNRStruct { R = 4F, P = 8, M = 1, N = 2 },
                new PMNRStruct { R = 4.5F, P = 9, M = 1, N = 2 },
                new PMNRStruct { R = 5F, P = 10, M = 1, N = 2 },
                new PMNRStruct { R = 5.5F, P = 11, M = 1, N = 2 },
                new PMNRStruct { R = 6F, P = 12, M = 1, N = 2 },
                new PMNRStruct { R = 7F, P = 7, M = 1, N = 1 },
                new PMNRStruct { R = 8F, P = 8, M = 1, N = 1 },
                new PMNRStruct { R = 9F, P = 9, M = 1, N = 1 },
                new PMNRStruct { R = 10F, P = 10, M = 1, N = 1 }
            };

            //PMNRStruct16Data
            pMNRStruct16Data = new PMNRStruct[]
            {
                new PMNRStruct { R = 1F, P = 8, M = 2, N = 4 },
                new PMNRStruct { R = 1.25F, P = 10, M = 2, N = 4 },
                new PMNRStruct { R = 1.5F, P = 12, M = 2, N = 4 },
                new PMNRStruct { R = 1.75F, P = 7, M = 2, N = 2 },
                new PMNRStruct { R = 2F, P = 8, M = 2, N = 2 },
                new PMNRStruct { R = 2.5F, P = 10, M = 2, N = 2 },
                new PMNRStruct { R = 3F, P = 12, M = 2, N = 2 },
                new PMNRStruct { R = 3.5F, P = 7, M = 2, N = 1 },
                new PMNRStruct { R = 4F, P = 8, M = 2, N = 1 },
                new PMNRStruct { R = 4.5F, P = 9, M = 2, N = 1 },
                new PMNRStruct { R = 5F, P = 10, M = 2, N = 1 },
                new PMNRStruct { R = 5.5F, P = 11, M = 2, N = 1 },
                new PMNRStruct { R = 6F, P = 12, M = 2, N = 1 },
                new PMNRStruct { R = 6.5F, P = 13, M = 2, N = 1 },
                new PMNRStruct { R = 7F, P = 7, M = 1, N = 1 }
            };

            //PMNRStruct30Data
            pMNRStruct30Data = new PMNRStruct[]
            {
                new PMNRStruct { R = 0.5F, P = 4, M = 2, N = 4 },
                new PMNRStruct { R = 0.625F, P = 5, M = 2, N = 4 },
                new PMNRStruct { R = 0.75F, P = 6, M = 2, N = 4 },
                new PMNRStruct { R = 1F, P = 4, M = 2, N = 2 },
                new PMNRStruct { R = 1.25F, P = 5, M = 2, N = 2 },
                new PMNRStruct { R = 1.5F, P = 6, M = 2, N = 2 },
                new PMNRStruct { R = 2F, P = 4, M = 2, N = 1 },
                new PMNRStruct { R = 2.5F, P = 5, M = 2, N = 1 },
                new PMNRStruct { R = 3F, P = 6, M = 2, N = 1 },
                new PMNRStruct { R = 3.5F, P = 7, M = 2, N = 1 },
                new PMNRStruct { R = 4F, P = 8, M = 2, N = 1 },
                new PMNRStruct { R = 4.5F, P = 9, M = 2, N = 1 },
                new PMNRStruct { R = 5F, P = 10, M = 2, N = 1 }
            };

            pMN_ItemSourse = new ObservableCollection<KeyAndValue>();

            // Removing the handler before adding it keeps at most one subscription for this
            // instance. The event keeps the object reachable until ClearReferences removes the
            // handler.
            ConstValue.SwitchLanguage -= UpdateLanguage;
            ConstValue.SwitchLanguage += UpdateLanguage;
        }
        /// <summary>
        /// After this call UpdateCapability returns at once, because Chip is null again. The
        /// instance also stops reacting to language switches.
        /// </summary>
        public void ClearReferences()
        {
            Chip = null;
            FrequencyModel = null;

            ConstValue.SwitchLanguage -= UpdateLanguage;
        }

        public ObservableCollection<KeyAndValue> DrivedDclkMode_ItemSourse
        {
            get { return drivedDclkMode_ItemSourse; }
            set
            {
                drivedDclkMode_ItemSourse = value;
                RaisePropertyChanged("DrivedDclkMode_ItemSourse");
            }
        }

        public ObservableCollection<KeyAndValue> PMN_ItemSourse
        {
            get { return pMN_ItemSourse; }
            set
            {
                pMN_ItemSourse = value;
                RaisePropertyChanged("PMN_ItemSourse");
            }
        }

        private ObservableCollection<KeyAndValue> pMN_ItemSourse;

        public ObservableCollection<int> N_ItemSourse
        {
            get { return _n_ItemSourse; }
            set
            {
                if (_n_ItemSourse == value) return;
                _n_ItemSourse = value;
                RaisePropertyChanged("N_ItemSourse");
            }
        }

        public ObservableCollection<KeyAndValue> PartNumPerRef_ItemSourse
        {
            get => _partNumPerRef_ItemSourse;
            set
            {
                _partNumPerRef_ItemSourse = value;
                RaisePropertyChanged("PartNumPerRef_ItemSourse");
            }
        }

        public ObservableCollection<int> GrayDataQ_ItemSourse
        {
            get => _grayDataQ_ItemSourse;
            set
            {
                _grayDataQ_ItemSourse = value;
                RaisePropertyChanged("GrayDataQ_ItemSourse");
            }
        }

        /// <summary>
        /// 色深度位宽
        /// </summary>
        public int GrayDepth
        {
            get { return _grayDepth; }
            set
            {
                _grayDepth = value;
                RaisePropertyChanged("GrayDepth");
            }
        }

        /// <summary>
        /// 灰度位宽(18bit),没有增强电路
        /// </summary>
        public int GrayDepth18Bit
        {
            get { return _grayDepth18Bit; }
            set
            {
                if (_grayDepth18Bit == value) return;
                _grayDepth18Bit = value;
                RaisePropertyChanged("GrayDepth18Bit");
            }
        }

        public override KeyAndValue DclkClock
        {
            get
            {
                return _dclkClock;
            }
            set
            {
                // A null value or a missing list is ignored. An empty list is rebuilt first so the
                // key lookup has entries to search, and a key that is not in the list stores null.
                // There is no equality check, so picking the current DCLK again reruns the whole
                // chain below.
                if (value == null || DclkClock_ItemSourse == null) return;

                if (IsItemSourceNullOrEmpty(DclkClock_ItemSourse))
                {
                    InitDclkItemList();
                }

                _dclkClock = DclkClock_ItemSourse.FirstOrDefault(x => value.Key == x.Key);

                RaisePropertyChanged("DclkClock");

                SaveDclkFreq();

                // This call must come after the assignment above, because InitPMNList reads
                // DclkClock.Value to pick a table. UpdatePMN rebuilds the preset list for the new
                // DCLK range and keeps the current ratio when that range offers it.
                UpdatePMN();
                InitDclkPhaseItemList();

                UpdateCapability();
                CapParamChangeComplete(ReceiverParamEnum.DclkClock, MessengerToken.RefreshEndChanged);
            }
        }

        public KeyAndValue DrivedDclkMode
        {
            get
            {
                return drivedDclkMode;
            }
            set
            {
                // Re-picking the mode that is already selected (same key) returns here, so the
                // DCLK reset below happens only on a real change.
                if (value == null || DrivedDclkMode_ItemSourse == null || (drivedDclkMode != null && drivedDclkMode.Key == value.Key)) return;
                drivedDclkMode = DrivedDclkMode_ItemSourse.FirstOrDefault(x => x.Key == value.Key);
                RaisePropertyChanged("DrivedDclkMode");
                SaveDrivedDclkMode();

                // The DCLK list is rebuilt after the mode is saved. The current DclkUnitCycle
                // stays selected if the new list has that key; otherwise key 10 is chosen. If key
                // 10 is missing too, the DclkClock setter ignores the null and the old entry
                // stays. Each assignment runs the DclkClock setter with its own save and
                // recompute, so UpdateCapability runs again below.
                InitDclkItemList();
                //设置DCLK
                if (DclkClock_ItemSourse.FirstOrDefault(x => x.Key == _receiverCard.ConstData.CapabilityParam.DclkUnitCycle) == null)
                {
                    DclkClock = DclkClock_ItemSourse.FirstOrDefault(x => x.Key == 10);
                }
                else
                {
                    DclkClock = DclkClock_ItemSourse.FirstOrDefault(x => x.Key == _receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
                }

                UpdateCapability();
                CapParamChangeComplete(ReceiverParamEnum.DrivedDclkMode, MessengerToken.UpdateDriverDclkMode);
            }
        }
        public string GclkFreq
        {
            get
            {
                return _gclkFreq;
            }
            set
            {
                _gclkFreq = value;
                RaisePropertyChanged("GclkFreq");

                // SaveGclk stores the DCLK key and the MHz figure parsed from this text.
                // UpdateCapability is what assigns this property, and the setter does not call
                // UpdateCapability back, so no loop forms.
                SaveGclk();

                //保存到板卡上会导致红框问题
                if (!CommonConstValue.Instance.IsSending)
                {
                    SetControlEnable();
                }
            }
        }

        public KeyAndValue PMN
        {
            get
            {
                return pMN;
            }
            set
            {
                // There is no equality check, so choosing the same entry again still runs SavePMN.
                // For a preset, SavePMN assigns P, M and N, and each of them that changes runs
                // UpdateCapability. One selection can therefore recompute up to four times.
                if (value == null || PMN_ItemSourse == null) return;
                pMN = PMN_ItemSourse.FirstOrDefault(x => value.Key == x.Key);
                RaisePropertyChanged("PMN");
                SavePMN();

                UpdateCapability();
            }
        }

        public int Line3Col3Empty { get; set; }
        public int Line3Col4Empty { get; set; }


        public int P
        {
            get { return _p; }
            set
            {
                // The equality check keeps the repeated assignments from SavePMN and UpdatePUI
                // from rewriting field 0x03 and recomputing when nothing changed.
                if (_p == value) return;
                _p = value;
                RaisePropertyChanged("P");

                SaveP();

                UpdateCapability();
            }
        }

        public int M
        {
            get { return _m; }
            set
            {
                if (_m == value) return;

                _m = value;
                RaisePropertyChanged("M");

                SaveM();

                UpdateCapability();
            }
        }

        public int N
        {
            get { return _n; }
            set
            {
                // N comes from N_ItemSourse (1, 2 or 4). SaveN stores it as log2(N) + 1.
                if (_n == value) return;

                _n = value;
                RaisePropertyChanged("N");

                SaveN();

                UpdateCapability();
            }
        }


        public int Line4Col4Empty { get; set; }

        public KeyAndValue PartNumPerRef
        {
            get { return _partNumPerRef; }
            set
            {
                // The stored entry is the list's own instance found by key, so the combo box
                // always holds one of its items. There is no equality check: re-selecting reruns
                // the save and the recompute.
                if (value == null || PartNumPerRef_ItemSourse == null) return;

                _partNumPerRef = _partNumPerRef_ItemSourse.FirstOrDefault(x => value.Key == x.Key);
                RaisePropertyChanged("PartNumPerRef");

                SavePartNumPerRef();

                UpdateCapability();
            }
        }

        public int CustomRefreshRate
        {
            get => _customRefreshRate;
            set
            {
                // SaveCustomRefreshRate writes only the low 8 bits of this value.
                if (_customRefreshRate == value) return;

                _customRefreshRate = value;
                RaisePropertyChanged("CustomRefreshRate");

                SaveCustomRefreshRate();

                UpdateCapability();
            }
        }

        public int GrayDataQ
        {
            get { return _grayDataQ; }
            set
            {
                // A value equal to the current one returns early. A value outside 1, 2, 4 and 8 is
                // stored as 0, because FirstOrDefault on an int collection returns 0 when nothing
                // matches.
                if (value == _grayDataQ || GrayDataQ_ItemSourse == null) return;

                _grayDataQ = GrayDataQ_ItemSourse.FirstOrDefault(x => x == value);
                RaisePropertyChanged("GrayDataQ");

                SaveGrayDataQ();

                UpdateCapability();
            }
        }

        public int GrayEnhance
        {
            get { return _grayEnhance; }
            set
            {
                if (_grayEnhance == value) return;

                // At a gray depth of 18, enhancement is held at 0. A request to turn it on is
                // dropped, a nonzero stored value is cleared and written back as 0, and no
                // recompute follows.
                if (GrayDepth == 18)
                {
                    if (_grayEnhance != 0)
                    {
                        _grayEnhance = 0;
                        RaisePropertyChanged("GrayEnhance");

                        SaveGrayEnhance(0);
                    }
                    return;
                }

                _grayEnhance = value;
                RaisePropertyChanged("GrayEnhance");

                SaveGrayEnhance(value);

                UpdateCapability();
            }
        }
        public int FrameInsertMode
        {
            get { return _frameInsertMode; }
            set
            {
                // The equality check also ends recursion. UpdateCapability calls
                // UpdateInsertFrame, which assigns this property, and an unchanged value returns
                // here instead of recomputing again.
                if (_frameInsertMode == value) return;
                _frameInsertMode = value;
                RaisePropertyChanged("FrameInsertMode");

                SaveFrameInsertMode(value);

                UpdateCapability();
            }
        }

        public int Line6Col2Empty { get; set; }
        public int Line6Col3Empty { get; set; }
        public int Line6Col4Empty { get; set; }
        #endregion

        #region 方法

        /// <summary>
        /// Registers, Chip and FrequencyModel are stored before anything else, because
        /// UpdateCapability and every Save and Update helper check them. The lists are built only
        /// when isFirst is true. The DCLK list is built before the PMN list because InitPMNList
        /// adds nothing while DclkClock is null.
        /// </summary>
        public override void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel, bool isFirst = true)
        {
            Registers = regs;
            Chip = chipTemp;
            FrequencyModel = frequencyModel;

            if (isFirst)
            {
                InitDrivedDclkModeList();

                InitDclkItemList();

                InitDclkPhaseItemList();

                InitNItemList();

                InitPMNList();

                InitPartNumPerRefList();
                InitGrayDataQList();
            }

            // Register values are loaded into the properties before the recompute. Their setters
            // write the values back, so the calculator sees the values that were just read.
            UpdateReceiverCardToUIParam();
            UpdateCapability();
        }

        public override void SetScanCountToRegister(List<Register> registers, ushort index = 0, byte startBit = 5, byte endBit = 0)
        {
            // The arguments are ignored: the scan count always goes to index 0, bits 6 to 0. That
            // field is one bit wider than the default 5-to-0 range in this signature.
            base.SetScanCountToRegister(registers, 0, 6, 0);
        }

        public override void RegisterUpdateCapability(float vsfreq = -1)
        {
            // Recomputes only for the frame rate this capability owns, when the cabinet has module
            // data, and while no send or chip calculation is running. The default vsfreq of -1
            // returns here unless FixedValue is itself -1.
            if (_receiverCard.ConstData.CabinetConstructionInfo == null
                || _receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos == null
                || vsfreq != FrequencyModel.FixedValue
                || CommonConstValue.Instance.IsSending
                || CommonConstValue.Instance.IsCaculateChipParam
                )
            {
                return;
            }

            // Register syncs for a different chip model are skipped. The recompute runs only when
            // the card's selected chip has the same mode name as this capability's chip.
            var receiverChip = _receiverCard.ChipList?[_receiverCard.SelectChipModelIndex] as IChipCommon;
            var thisChip = Chip as IChipCommon;
            if (receiverChip == null
                || thisChip == null)
            {
                return;
            }

            if (receiverChip.ModeName != thisChip.ModeName)
            {
                return;
            }

            SyncRegisterData();

            UpdateCapability();
        }

        public override AddFrequencyModel GetFrequencyModel()
        {
            var chip = ChipCommon.ConstValue.NowSelectChipCommon as Chip_ICND3065S_ND;
            // CardParam and FrequencyDefaults are treated as parallel lists: this capability's
            // position in one gives its frequency model in the other. An index that is absent or
            // out of range returns null.
            int index = chip.CardParam.IndexOf(this);
            if (index < 0 || index >= chip.FrequencyDefaults.Count) return null;
            return chip.FrequencyDefaults[index];
        }

        public override void SaveUIParamToReceiverCard()
        {
            if (_receiverCard == null) return;

            // SavePMN runs before SaveP, SaveM and SaveN. For a preset it first loads the table
            // triple into P, M and N, and the next three calls write those values again. For the
            // custom entry, the user's P, M and N are written unchanged.
            base.SaveUIParamToReceiverCard();
            SaveDrivedDclkMode();
            SaveGrayDataQ();
            SaveFrameInsertMode(FrameInsertMode);
            SaveGrayEnhance(GrayEnhance);

            SavePMN();
            SaveP();
            SaveM();
            SaveN();
            SaveGclk();
            SavePartNumPerRef();
            SaveCustomRefreshRate();
        }

        public override void UpdateReceiverCardToUIParam()
        {
            // UpdateSelectedPMN runs before the P, M and N readers. Choosing a preset makes
            // SavePMN rewrite fields 0x02 to 0x04 from the table, and the readers then load those
            // rewritten values. A register triple with the same ratio but other factors is
            // replaced by the table's triple.
            UpdatePartNumPerRef();

            UpdateSelectedPMN();
            UpdatePUI();
            UpdateMUI();
            UpdateNUI();

            UpdateDrivedDclkMode();
            UpdateGrayDataQ();
            UpdateFrameInsertMode();
            UpdateGrayEnhance();

            base.UpdateReceiverCardToUIParam();
        }

        public override void UpdateCapability(float vsfreq = -1)
        {
            // The frame rate is 60 by default, then FrequencyModel.FixedValue when a model is set,
            // then any explicit vsfreq argument; -1 means no argument.
            float vsFreq = 60;
            if (!(Chip != null && _receiverCard != null && Registers != null)) return;
            if (FrequencyModel != null)
            {
                vsFreq = FrequencyModel.FixedValue;
            }

            if (vsfreq != -1)
            {
                vsFreq = vsfreq;
            }
            _caculator.UpdateCapability<ModuleChipType>(_receiverCard, vsFreq, false);
            uint c = (uint)_caculator.LittleRefNumPerVs;

            byte overflow;
            byte temp;
            // The count is split into bit 7 of address 0x00 and bits 6 to 0 of address 0x01, and
            // saturates at 255. For example, 200 gives overflow 1 and 72, 100 gives 0 and 100, and
            // 300 is clamped to 1 and 127.
            if (c >= 0xFF)
            {
                overflow = 1;
                temp = 0x7F;
            }
            else
            {
                overflow = (byte)((c >> 7) & 0x01);
                temp = (byte)(c & 0x7F);
            }

            // Each field goes to both stores so the local register list and the receiver card stay
            // in step. Bit 7 of address 0x01 in the BYTE2 channel is cleared on every recompute.
            WriteRegisterHelper.WriteRegister(Registers, RGBType.RGB, 0x00, 7, 7, overflow);

            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.RGB, 0x00, 7, 7, overflow);

            WriteRegisterHelper.WriteRegister(Registers, RGBType.RGB, 0x01, 6, 0, temp);


            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.RGB, 0x01, 6, 0, temp);
            WriteRegisterHelper.WriteRegister(Registers, RGBType.BYTE2, 0x01, 7, 7, 0);


            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.BYTE2, 0x01, 7, 7, 0);

            try
            {
                // RefreshRate is the refresh count per frame times the frame rate, truncated to
                // int; for example 32 × 60 gives 1920. UpdateInsertFrame divides it by the frame
                // rate again.
                uint grayUpdate = _receiverCard.ConstData.ChipRegisterGroups[54].Red.GetBitsValue(5, 5);
                if (grayUpdate == 1)
                {
                    RefreshRate = (int)(_receiverCard.ConstData.CapabilityParam.RefNumPerVs * vsFreq);
                }
                else
                {
                    RefreshRate = (int)(_receiverCard.ConstData.CapabilityParam.RefNumPerVs * vsFreq);
                }

                if (DclkClock != null && DclkClock.Value != null)
                {
                    // The calculator gets 125 divided by the DCLK unit cycle; for example, a cycle
                    // of 10 passes 12.5.
                    GclkFreq = _caculator.GetGclkFreq(_receiverCard, 125f / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
                }

                GrayDepth = (int)_receiverCard.ConstData.CapabilityParam.GrayDepth;

                // Bit 3 of address 0x19 is 0 for depths up to 16 and 1 above, so 16 writes 0 and
                // 18 writes 1.
                uint depth = GrayDepth <= 16 ? (uint)0 : 1;
                WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.RGB, 0x19, 3, 3, depth);
                WriteRegisterHelper.WriteRegister(Registers, RGBType.RGB, 0x19, 3, 3, depth);


                if (_receiverConstData.CapabilityParam.BrightEfficiency > 0)
                {
                    // The value is rounded to two decimals through text before it becomes a
                    // decimal; for example 97.456 becomes 97.46.
                    BrightEfficiency = decimal.Parse(_receiverCard.ConstData.CapabilityParam.BrightEfficiency.ToString("f2"));
                }
            }
            catch (DivideByZeroException ex)
            {
                // Only DivideByZeroException is caught and logged. Any other exception from this
                // block propagates, and the insert-frame and control updates below are then
                // skipped.
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "计算参数错误",
                    Content = "Function = UpdateCapability, Exception=" + ex.StackTrace,
                    ErrLevel = default(ErrLevel)
                });
            }

            // These steps run after RefreshRate and GrayDepth are settled, because
            // UpdateInsertFrame reads the first and SetControlStatus judges the final values.
            UpdateInsertFrame();

            this.UpdateGrayDepthWith18Bit("GrayDepth", "GrayDepth18Bit");

            SetControlStatus();
        }

        public override void SetControlStatus()
        {
            // During a send the control marks are left as they are.
            if (CommonConstValue.Instance.IsSending) return;
            SetControlRed();
            SetControlEnable();
        }

        public override void SetControlEnable()
        {
            if (_receiverCard == null || PMN == null)
                return;

            var control0 = "LineStartTime".FindFrequencyControl(FreqyencyGroupEnum.ChipParams) as NovaNumberField;
            // The line start time is capped at BlankTime divided by the unit cycle, rounded up;
            // for example 100 / 8 = 12.5 gives 13.
            int maxLineStartTime = (int)Math.Ceiling((double)_receiverCard.ConstData.DecodeParamCBB.BlankTime / (int)_receiverCard.ConstData.CapabilityParam.DclkUnitCycle);

            if (control0 != null)
            {
                control0.SetControlMaxValue(maxLineStartTime);
            }

            var control1 = "CustomRefreshRate".FindFrequencyControl(FreqyencyGroupEnum.ChipParams) as NovaNumberField;
            // Each missing control or selection ends the method, so the steps after it are
            // skipped. For example, without the CustomRefreshRate field, P, M and N keep their
            // enabled state.
            if (control1 == null || PartNumPerRef == null)
                return;

            var result1 = PartNumPerRef.Key == 6 ? true : false;
            control1.SetControlEnableValue(result1);

            var control2 = "P".FindFrequencyControl(FreqyencyGroupEnum.ChipParams) as NovaNumberField;
            if (control2 == null)
                return;

            var control3 = "M".FindFrequencyControl(FreqyencyGroupEnum.ChipParams) as NovaNumberField;
            if (control3 == null)
                return;

            var control4 = "N".FindFrequencyControl(FreqyencyGroupEnum.ChipParams) as NovaComboBox;
            if (control4 == null)
                return;

            // P, M and N can be edited only while the custom PMN entry (value 255) is selected; a
            // preset sets them itself in SavePMN.
            var result2 = Convert.ToInt32(PMN.Value) == 255;
            control2.SetControlEnableValue(result2);
            control3.SetControlEnableValue(result2);
            control4.SetControlEnableValue(result2);
        }

        /// <summary>
        /// For Uodate UI method
        /// </summary>
        private void InitPartNumPerRefList()
        {
            // Keys 0 to 5 stand for 2 to the power of the key (1 to 32 parts). Key 6 is the custom
            // choice, which SavePartNumPerRef, SaveCustomRefreshRate and SetControlRed test for,
            // and which enables the CustomRefreshRate field.
            PartNumPerRef_ItemSourse = new ObservableCollection<KeyAndValue>
            {
                new KeyAndValue {Key = 0, Value = 1, DispalyName = "1"},
                new KeyAndValue {Key = 1, Value = 2, DispalyName = "2"},
                new KeyAndValue {Key = 2, Value = 4, DispalyName = "4"},
                new KeyAndValue {Key = 3, Value = 8, DispalyName = "8"},
                new KeyAndValue {Key = 4, Value = 16, DispalyName = "16"},
                new KeyAndValue {Key = 5, Value = 32, DispalyName = "32"},
                new KeyAndValue {Key = 6, Value = 255, DispalyName = LangStrResource.ModeBase.GetLangStrEx("自定义", "chip_Custom")},
            };
        }

        /// <summary>
        /// For Uodate UI method
        /// </summary>
        private void InitGrayDataQList()
        {
            // Powers of two only, so log2 of the choice fits the 2-bit field that SaveGrayDataQ
            // writes.
            GrayDataQ_ItemSourse = new ObservableCollection<int>
            {
                1,2,4,8
            };
        }

        /// <summary>
        /// For Uodate UI method
        /// </summary>
        private void InitDrivedDclkModeList()
        {
            ObservableCollection<KeyAndValue> TemSource = new ObservableCollection<KeyAndValue>
            {
                new KeyAndValue {Key = 0, Value = (int)0, DispalyName = LangStrResource.ModeBase.GetLangStrEx("单沿", "chip_SingleEdge")},
                new KeyAndValue {Key = 1, Value = (int)1, DispalyName = LangStrResource.ModeBase.GetLangStrEx("双沿", "chip_DoubleEdge")}
            };
            DrivedDclkMode_ItemSourse = new ObservableCollection<KeyAndValue>(TemSource);

            //设置默认值
            if (DrivedDclkMode == null)
            {
                // The backing field is set directly and the selected key is kept, so rebuilding
                // this list for a language switch neither writes address 0x06 nor recomputes.
                drivedDclkMode = DrivedDclkMode_ItemSourse[0];
            }
            else
            {
                drivedDclkMode = DrivedDclkMode_ItemSourse.FirstOrDefault(r => r.Key == DrivedDclkMode.Key);
            }

            RaisePropertyChanged("DrivedDclkMode");
        }

        /// <summary>
        /// For Uodate UI method
        /// </summary>
        private void InitNItemList()
        {
            // Every 2-bit N field maps to one of these through UpdateNUI, so the lookup there
            // always finds an entry.
            N_ItemSourse = new ObservableCollection<int>
            {
                1,2,4
            };
        }

        /// <summary>
        /// For Uodate UI method
        /// </summary>
        private void InitPMNList()
        {
            // The table is chosen from the current DCLK value. A non-positive value is treated as
            // 12.5, which picks the middle table; for example 6 picks the first table and 20 picks
            // the last.
            if (DclkClock == null)
                return;

            float dclkC = float.Parse(DclkClock.Value.ToString());
            if (dclkC <= 0)
            {
                dclkC = 12.5f;
            }

            // The collection is reused rather than replaced, so the current pMN object is no
            // longer in it afterwards; UpdatePMN and UpdateLanguage reselect by value or key.
            PMN_ItemSourse.Clear();

            if (dclkC < 8)
            {
                for (int i = 0; i < pMNRStruct8Data.Length; i++)
                {
                    PMN_ItemSourse.Add(new KeyAndValue
                    {
                        Key = i,
                        Value = pMNRStruct8Data[i].R,
                        DispalyName = pMNRStruct8Data[i].R.ToString()
                    });
                }
            }
            else if (dclkC <= 16)
            {
                for (int i = 0; i < pMNRStruct16Data.Length; i++)
                {
                    PMN_ItemSourse.Add(new KeyAndValue
                    {
                        Key = i,
                        Value = pMNRStruct16Data[i].R,
                        DispalyName = pMNRStruct16Data[i].R.ToString()
                    });
                }
            }
            else
            {
                for (int i = 0; i < pMNRStruct30Data.Length; i++)
                {
                    PMN_ItemSourse.Add(new KeyAndValue
                    {
                        Key = i,
                        Value = pMNRStruct30Data[i].R,
                        DispalyName = pMNRStruct30Data[i].R.ToString()
                    });
                }
            }

            // The custom entry always comes last. Its key 20 lies above every table index (the
            // largest is 14), and SavePMN and SetControlEnable test its value 255.
            PMN_ItemSourse.Add(new KeyAndValue
            {
                Key = 20,
                Value = 255,
                DispalyName = LangStrResource.ModeBase.GetLangStrEx("自定义", "chip_Custom"),
            });
        }

        private void UpdateDrivedDclkMode()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0 || IsItemSourceNullOrEmpty(DrivedDclkMode_ItemSourse))
                return;

            // Reads bit 2 of address 6 in the V channel, which is the bit SaveDrivedDclkMode
            // writes through BYTE3.
            uint value = Registers[6].V.GetBitsValue(2, 2);
            DrivedDclkMode = DrivedDclkMode_ItemSourse.FirstOrDefault(x => x.Key == value);
        }

        private void UpdatePartNumPerRef()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0 || IsItemSourceNullOrEmpty(PartNumPerRef_ItemSourse))
                return;

            // The low byte of the V channel at address 5 holds the partition key written by
            // SavePartNumPerRef. The high byte holds the custom refresh count.
            var GclkNum = (byte)Registers[5].V.GetBitsValue(7, 0);
            var customRefresh = (byte)Registers[5].V.GetBitsValue(15, 8);
            if (GclkNum == 0 && customRefresh == 0)
            {
                //说明是自动
                var defaultVolue = (byte)Registers[5].R.GetBitsValue(7, 0);
                // Both bytes are zero, so the selection comes from the red channel's GCLK count:
                // the count becomes the custom rate and is converted to a partition key. A count
                // with no matching key falls back to the custom entry.
                if (defaultVolue > 0)
                {
                    CustomRefreshRate = defaultVolue;
                    byte subFieldKey = ChipHelper.GetSubFieldByGclkNum(defaultVolue);
                    PartNumPerRef = PartNumPerRef_ItemSourse.FirstOrDefault(x => x.Key == subFieldKey);
                    if (PartNumPerRef == null)
                    {
                        PartNumPerRef = PartNumPerRef_ItemSourse.FirstOrDefault(x => x.Key == 6);
                    }
                }
                else
                {
                    //取默认值
                    CustomRefreshRate = 64;
                    // With no GCLK count either, the defaults are a custom rate of 64 and
                    // partition key 2 (4 parts).
                    PartNumPerRef = PartNumPerRef_ItemSourse.FirstOrDefault(x => x.Key == 2);
                }
            }
            else
            {
                // A key with no entry gives null, which the setter ignores, so the previous entry
                // stays. The custom rate is assigned after the selection, so the register's high
                // byte replaces the count that SavePartNumPerRef has just derived.
                PartNumPerRef = PartNumPerRef_ItemSourse.FirstOrDefault(x => x.Key == GclkNum);
                CustomRefreshRate = customRefresh;
            }
        }

        private void UpdateGrayDataQ()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0 || IsItemSourceNullOrEmpty(GrayDataQ_ItemSourse))
                return;

            // Address 0x26, which SaveGrayDataQ writes, is index 38. The 2-bit field maps back as
            // 2 to the power of the field: 0 to 1, 3 to 8.
            uint data = Registers[38].R.GetBitsValue(1, 0);
            GrayDataQ = GrayDataQ_ItemSourse.FirstOrDefault(x => x == Math.Pow(2.0, data));
        }

        private void UpdateFrameInsertMode()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0) return;
            // Address 0x36, which SaveFrameInsertMode writes, is index 54.
            FrameInsertMode = (int)Registers[54].R.GetBitsValue(5, 5);
        }

        private void UpdateInsertFrame()
        {
            var temp = "FrameInsertMode".FindFrequencyControl(FreqyencyGroupEnum.ChipParams) as NovaCheckBox;
            // The ratio is the refresh count per frame. Above 256, frame insertion is forced on
            // and its checkbox is locked; for example 15420 / 60 = 257 forces it. Otherwise the
            // checkbox is enabled and the mode is reloaded from bit 5 of index 54.
            if ((RefreshRate / (FrequencyModel != null ? FrequencyModel.FixedValue : 60)) > 256)
            {
                if (temp != null)
                    temp.IsEnabled = false;
                FrameInsertMode = 1;
                SaveFrameInsertMode(1);
            }
            else
            {
                if (temp != null)
                    temp.IsEnabled = true;
                FrameInsertMode = (int)Registers[54].R.GetBitsValue(5, 5);
            }
        }

        private void UpdateGrayEnhance()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0) return;
            // Goes through the GrayEnhance setter, so at a depth of 18 a stored 1 is turned into 0
            // and written back.
            GrayEnhance = (int)Registers[6].R.GetBitsValue(3, 3);
        }

        private void UpdateGrayEnhanceStatus()
        {
            // Keeps the GrayEnhance checkbox in line with the depth: at 18 bits it clears a set
            // value without recomputing and disables the box; at any other depth it enables the
            // box.
            NovaCheckBox temp = "GrayEnhance".FindFrequencyControl(FreqyencyGroupEnum.ChipParams) as NovaCheckBox;
            if (temp == null) return;

            if (GrayDepth == 18)
            {
                if (_grayEnhance != 0)
                {
                    _grayEnhance = 0;
                    RaisePropertyChanged("GrayEnhance");
                    SaveGrayEnhance(0);
                }

                temp.IsEnabled = false;
                return;
            }
            temp.IsEnabled = true;
        }

        private void UpdateSelectedPMN()
        {
            if (_receiverCard == null || PMN_ItemSourse == null || Registers == null || Registers.Count <= 0) return;

            // Bit 0 of address 6 in the V channel marks the custom PMN; SavePMN sets it for key
            // 20. When it is set, the last entry, the custom one, is chosen.
            uint customer = Registers[6].V.GetBitsValue(0, 0);
            if (customer == 1)
            {
                PMN = PMN_ItemSourse.LastOrDefault();
                return;
            }
            else
            {
                bool result = false;

                byte P = (byte)Registers[3].R.GetBitsValue(4, 0);
                byte M = (byte)Registers[2].R.GetBitsValue(4, 0);
                byte N = (byte)Registers[4].R.GetBitsValue(1, 0);

                byte freq_N = ChipHelper.RegValueToGclkFreqN(N);
                // The ratio P / (M × divisor) is truncated to three decimals; for example P = 7, M
                // = 1 and a divisor of 2 give 3.5. This matches the R = P / (M × N) rule of the
                // tables.
                float rvalue = Convert.ToSingle((int)((P * 1.0) / (M * freq_N * 1.0) * 1000) / 1000.0);

                foreach (var item in PMN_ItemSourse)
                {
                    // Entries are compared in thousandths, so 3.5 matches as 3500. A ratio with no
                    // entry in the current table falls back to the custom entry.
                    if ((float.Parse(item.Value.ToString()) * 1000).Equals((int)(rvalue * 1000)))
                    {
                        PMN = item;
                        result = true;

                        break;
                    }
                }

                if (!result)
                {
                    PMN = PMN_ItemSourse.LastOrDefault();
                }
            }
        }

        /// <summary>
        /// 根据DCLK更新时钟分频系数
        /// </summary>
        private void UpdatePMN()
        {
            if (_receiverCard == null || PMN_ItemSourse == null || PMN == null)
                return;

            // The current ratio is read before the list is rebuilt. When the new table has the
            // same R (1.75 is in both of the first two tables) it stays selected; when it does not
            // (0.5 exists only in the last table) the first entry is taken. Custom survives
            // because 255 is always present.
            float currentR = float.Parse(PMN.Value.ToString());
            InitPMNList();

            var temp = PMN_ItemSourse.FirstOrDefault(x => Convert.ToSingle(x.Value) == currentR);
            if (temp != null)
            {
                PMN = temp;
            }
            else
            {
                PMN = PMN_ItemSourse[0];
            }
        }

        /// <summary>
        /// 更新P系数
        /// </summary>
        private void UpdatePUI()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
                return;

            // A zero field is shown as 1. The same floor applies to M below, so a cleared register
            // never shows M = 0, which SetControlRed would mark as an error.
            P = (int)Math.Max(Registers[3].R.GetBitsValue(4, 0), 1);
        }

        /// <summary>
        /// 更新M系数
        /// </summary>
        private void UpdateMUI()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
                return;

            M = (int)Math.Max(Registers[2].R.GetBitsValue(4, 0), 1);
        }

        /// <summary>
        /// 更新N系数
        /// </summary>
        private void UpdateNUI()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
                return;

            // Inverse of SaveN: a field of 3 gives 2 to the power of 2, which is 4. Field values 0
            // and 1 both give 1, because a negative exponent is clamped to 0.
            int temp = (int)Registers[4].R.GetBitsValue(1, 0) - 1;
            if (temp < 0) temp = 0;

            if (N_ItemSourse == null)
                return;

            N = N_ItemSourse.FirstOrDefault(x => x == (int)Math.Pow(2, temp));
        }

        private void SavePartNumPerRef()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
                return;

            // The key is stored first; it is the value that UpdatePartNumPerRef and
            // SaveCustomRefreshRate read back from the V channel.
            WriteRegisterHelper.WriteRegister(Registers, RGBType.BYTE3, 0x05, 7, 0, (uint)PartNumPerRef.Key);


            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.BYTE3, 0x05, 7, 0, (uint)PartNumPerRef.Key);

            if (PartNumPerRef.Key != 6)
            {
                //需要保存GclkNum和更新customRefreshRate
                byte volue = Convert.ToByte(PartNumPerRef.Value);

                // For a preset, the part count (1 to 32) becomes SubFields, and the helper's GCLK
                // count for it is written to both the red-channel low byte and the V-channel high
                // byte.
                _receiverCard.ConstData.CapabilityParam.SubFields = volue;

                byte RefNumPerVs = ChipHelper.GetGclkNumBySubField(volue);

                WriteRegisterHelper.WriteRegister(Registers, RGBType.RGB, 0x05, 7, 0, RefNumPerVs);

                WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.RGB, 0x05, 7, 0, RefNumPerVs);
                WriteRegisterHelper.WriteRegister(Registers, RGBType.BYTE3, 0x05, 15, 8, RefNumPerVs);

                WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.BYTE3, 0x05, 15, 8, RefNumPerVs);

                if (_customRefreshRate != RefNumPerVs)
                {
                    // The field is updated directly and the change is announced, so the
                    // CustomRefreshRate setter's save and recompute do not run a second time.
                    _customRefreshRate = RefNumPerVs;
                    RaisePropertyChanged("CustomRefreshRate");
                }
            }
            else
            {
                // For the custom key only the red-channel low byte takes the user's count; the
                // V-channel high byte is left to SaveCustomRefreshRate.
                WriteRegisterHelper.WriteRegister(Registers, RGBType.RGB, 0x05, 7, 0, (byte)CustomRefreshRate);


                WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.RGB, 0x05, 7, 0, (byte)CustomRefreshRate);
            }
        }

        private void SaveDrivedDclkMode()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0 || DrivedDclkMode == null)
                return;

            WriteRegisterHelper.WriteRegister(Registers, RGBType.BYTE3, 0x06, 2, 2, (byte)DrivedDclkMode.Key);


            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.BYTE3, 0x06, 2, 2, (byte)DrivedDclkMode.Key);
        }

        private void SaveGrayDataQ()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
                return;

            // Stores log2 of the choice: 1, 2, 4 and 8 become 0, 1, 2 and 3.
            uint GrayQudu = (uint)Math.Log(GrayDataQ, 2);
            WriteRegisterHelper.WriteRegister(Registers, RGBType.RGB, 0x26, 1, 0, GrayQudu);


            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.RGB, 0x26, 1, 0, GrayQudu);
        }

        private void SaveFrameInsertMode(int value)
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
                return;

            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.RGB, 0x36, 5, 5, (uint)value);

            WriteRegisterHelper.WriteRegister(Registers, RGBType.RGB, 0x36, 5, 5, (uint)value);
        }

        private void SaveGrayEnhance(int value)
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
                return;

            // Refuses to set enhancement at a depth of 18; writing 0 is still allowed.
            if (GrayDepth == 18 && value == 1)
                return;

            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.RGB, 0x06, 3, 3, (uint)value);

            WriteRegisterHelper.WriteRegister(Registers, RGBType.RGB, 0x06, 3, 3, (uint)value);
        }

        private void SaveCustomRefreshRate()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
                return;

            // The byte cast keeps only the low 8 bits, so 300 would be stored as 44. When the
            // stored partition key is 6 (custom), the red-channel low byte gets the same count.
            WriteRegisterHelper.WriteRegister(Registers, RGBType.BYTE3, 0x05, 15, 8, (byte)CustomRefreshRate);


            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.BYTE3, 0x05, 15, 8, (byte)CustomRefreshRate);

            //是不是自定义刷新率
            if (Registers[5].V.GetBitsValue(7, 0) == 6)
            {

                WriteRegisterHelper.WriteRegister(Registers, RGBType.RGB, 0x05, 7, 0, (byte)CustomRefreshRate);

                WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.RGB, 0x05, 7, 0, (byte)CustomRefreshRate);
            }
        }

        private void SavePMN()
        {
            if (_receiverCard == null || PMN == null || Registers == null || Registers.Count <= 0 ||
                pMNRStruct8Data == null ||
                pMNRStruct16Data == null ||
                pMNRStruct30Data == null
                )
                return;

            // Bit 0 of address 6 is 1 only for the custom entry (key 20); UpdateSelectedPMN reads
            // it back from the V channel.
            WriteRegisterHelper.WriteRegister(Registers, RGBType.BYTE3, 0x06, 0, 0,
                (byte)((PMN.Key == 20) ? 1 : 0));

            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.BYTE3, 0x06, 0, 0,
                (byte)((PMN.Key == 20) ? 1 : 0));

            // For the custom entry the user's P, M and N stay as they are.
            if (Convert.ToInt32(PMN.Value) == 255)
                return;

            byte p, m, n;
            // The table is chosen from 125 / DclkUnitCycle with the same limits as InitPMNList: a
            // cycle of 10 gives 12.5 and the middle table, 25 gives 5 and the first.
            float clockPeriod = 125f / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            n = 1;

            if (clockPeriod < 8)
            {
                GetSelectPMN(pMNRStruct8Data, out p, out m, out n);
            }
            else if (clockPeriod <= 16)
            {
                GetSelectPMN(pMNRStruct16Data, out p, out m, out n);
            }
            else
            {
                GetSelectPMN(pMNRStruct30Data, out p, out m, out n);
            }

            _receiverCard.ConstData.CapabilityParam.GclkFreqP = p;
            _receiverCard.ConstData.CapabilityParam.GclkFreqM = m;
            _receiverCard.ConstData.CapabilityParam.GclkFreqN = n;

            P = p;
            M = m;
            N = n;

            // SaveN runs again so that field 0x04 is written even when N already equalled n and
            // its setter returned early.
            SaveN();
        }

        private void GetSelectPMN(PMNRStruct[] PMNRs, out byte p, out byte m, out byte n)
        {
            p = 0;
            m = 0;
            n = 1;

            foreach (var pmn in PMNRs)
            {
                // The stored R is matched in thousandths. With no match, the outputs stay 0, 0 and
                // 1.
                if ((int)(pmn.R * 1000) == (int)(float.Parse(PMN.Value.ToString()) * 1000))
                {
                    p = pmn.P;
                    m = pmn.M;
                    n = pmn.N;
                    break;
                }
            }
        }

        public void SaveGclk()
        {
            // The DCLK key becomes GclkUnitCycle. The MHz suffix is stripped before parsing, so
            // "12.5MHz" stores 12.5; text that does not parse leaves TargetGclk unchanged.
            if (_receiverCard == null || DclkClock == null || _gclkFreq == null)
                return;

            _receiverCard.ConstData.CapabilityParam.GclkUnitCycle = (uint)DclkClock.Key;
            string stra = _gclkFreq.Replace("MHz", "");
            float targetGclk;
            if (float.TryParse(stra, out targetGclk))
            {
                _receiverCard.ConstData.CapabilityParam.TargetGclk = targetGclk;
            }
        }

        private void SaveP()
        {
            if (Registers != null)
                WriteRegisterHelper.WriteRegister(Registers, RGBType.RGB, 0x03, 4, 0, (uint)_p);
            if (_receiverCard != null)
                WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.RGB, 0x03, 4, 0, (uint)_p);
        }

        private void SaveM()
        {
            if (Registers != null && Registers.Count > 0)
                WriteRegisterHelper.WriteRegister(Registers, RGBType.RGB, 0x02, 4, 0, (uint)_m);
            if (_receiverCard != null)
                WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.RGB, 0x02, 4, 0, (uint)_m);
        }

        private void SaveN()
        {
            // N of 1, 2 and 4 is stored as 1, 2 and 3; UpdateNUI reverses this.
            uint nn = (uint)Math.Log(N, 2) + 1;
            if (Registers != null)
                WriteRegisterHelper.WriteRegister(Registers, RGBType.RGB, 0x04, 1, 0, nn);
            if (_receiverCard != null)
                WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.RGB, 0x04, 1, 0, nn);
        }

        public override void SetControlRed()
        {
            if (_receiverCard == null) return;


            var control0 = "DclkClock".FindFrequencyControl(FreqyencyGroupEnum.ChipParams) as NovaComboBox;
            var control1 = "PartNumPerRef".FindFrequencyControl(FreqyencyGroupEnum.ChipParams) as NovaComboBox;
            var customRefreshRate = "CustomRefreshRate".FindFrequencyControl(FreqyencyGroupEnum.ChipParams) as NovaNumberField;
            if (control1 == null || customRefreshRate == null)
                return;

            byte Dclk_red = (byte)Registers[7].R.GetBitsValue(0, 0);
            byte Dclk_green = (byte)Registers[7].G.GetBitsValue(0, 0);
            byte Dclk_blue = (byte)Registers[7].B.GetBitsValue(0, 0);

            byte Share_red = (byte)Registers[10].R.GetBitsValue(7, 0);
            byte Share_green = (byte)Registers[10].G.GetBitsValue(7, 0);
            byte Share_blue = (byte)Registers[10].B.GetBitsValue(7, 0);

            // Each channel forms a 9-bit value: bit 0 of index 7 is the high bit and index 10 is
            // the low byte. For example, a bit of 1 with 0x20 gives 288. The largest of the three
            // is checked.
            ushort DclkMax = (ushort)((Dclk_red << 8) | Share_red);
            ushort DclkMin = (ushort)((Dclk_green << 8) | Share_green);
            ushort DclkClkMax = (ushort)((Dclk_blue << 8) | Share_blue);

            ushort DclkDataMax = Math.Max(Math.Max(DclkMax, DclkMin), DclkClkMax);

            if (Registers == null || Registers.Count <= 5)
                return;

            byte shift_red = (byte)Registers[5].R.GetBitsValue(7, 0);

            // Compared against twice the red-channel byte at index 5; for example 288 is over 2 ×
            // 100 and counts as an error. The GCLK check below uses bit 1 of index 7 with index 9
            // in the same way.
            bool result0 = DclkDataMax > shift_red * 2;

            if (Registers.Count <= 9)
                return;

            byte Gclk0_red = (byte)Registers[7].R.GetBitsValue(1, 1);
            byte Gclk0_green = (byte)Registers[7].G.GetBitsValue(1, 1);
            byte Gclk0_blue = (byte)Registers[7].B.GetBitsValue(1, 1);
            byte Gclk0_UnitCountRed = (byte)Registers[9].R.GetBitsValue(7, 0);
            byte Gclk0_UnitCountGreen = (byte)Registers[9].G.GetBitsValue(7, 0);
            byte Gclk0_UnitCountBlue = (byte)Registers[9].B.GetBitsValue(7, 0);


            ushort GclkMax = (ushort)((Gclk0_red << 8) | Gclk0_UnitCountRed);
            ushort GclkMin = (ushort)((Gclk0_green << 8) | Gclk0_UnitCountGreen);
            ushort GclkClkMax = (ushort)((Gclk0_blue << 8) | Gclk0_UnitCountBlue);

            ushort GclkDataMax = Math.Max(Math.Max(GclkMax, GclkMin), GclkClkMax);

            bool result1 = GclkDataMax > shift_red * 2;

            bool flag = result0 | result1;

            // When the partition key is 6 (custom), the error shows on the CustomRefreshRate
            // field; otherwise it shows on the partition combo box. The other one is cleared.
            bool isCustomRefresh = Registers[5].V.GetBitsValue(7, 0) == 6;
            if (isCustomRefresh)
            {
                control1.IsError = false;
                customRefreshRate.IsError = flag;
            }
            else
            {
                customRefreshRate.IsError = false;
                control1.IsError = flag;
            }

            float clockPeriod = 125f / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle;

            if (control0 != null && DclkClock != null && FrequencyModel != null)
            {
                double min = _caculator.GetDclkFreMin(_receiverCard, FrequencyModel.FixedValue);
                // The DCLK box turns red when 125 divided by the chosen key falls below the
                // calculator's minimum for the frame rate.
                control0.IsError = (125f / DclkClock.Key) < min;
            }

            var control2 = "BrightEfficiency".FindFrequencyControl(FreqyencyGroupEnum.ChipParams) as NovaTextBlock;
            if (control2 != null)
            {
                control2.IsError = BrightEfficiency > 100 ? true : false;
            }

            uint GclkCountPerVsPerLine = _receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan;
            int dirverG = (int)_receiverCard.ConstData.CapabilityParam.GclkCountPerScan;

            // 行时序小于一个dirverG(扫描板中为8个点时与Dclk的关系)
            bool isCError = GclkCountPerVsPerLine < dirverG;

            var tempP = "P".FindFrequencyControl(FreqyencyGroupEnum.ChipParams) as NovaNumberField;
            var tempM = "M".FindFrequencyControl(FreqyencyGroupEnum.ChipParams) as NovaNumberField;
            // Take a cycle of 10 (125 / 10 = 12.5): P = 8, M = 2 gives 50, which is inside the
            // 7-to-90 range, and 12.5 / 2 = 6.25, which is inside 1 to 10. P = 1, M = 2 gives
            // 6.25, so both fields turn red. M = 0 marks both.
            bool isFrequencyError = false;
            if (tempP != null && tempM != null)
            {
                if (M != 0)
                {
                    float dclkTemp = clockPeriod * P / M;
                    isFrequencyError = dclkTemp <= 7 || dclkTemp >= 90;
                    tempP.IsError = isFrequencyError || isCError;
                    tempM.IsError = (clockPeriod / M > 10 || clockPeriod / M < 1) || isFrequencyError || isCError;
                }
                else
                {
                    tempP.IsError = true;
                    tempM.IsError = true;
                }
            }
            RaisePropertyChanged("P");
            RaisePropertyChanged("M");

            if (DclkClock != null && DclkClock.Value != null)
            {
                float num = _caculator.GetGclkFreqNum(_receiverCard, 125f / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
                // The gray-data box turns red once the calculator's GCLK figure reaches 400.
                bool isGrayQSpeedError = (num < 400) ? false : true;

                var temp = "GrayDataQ".FindFrequencyControl(FreqyencyGroupEnum.ChipParams) as NovaComboBox;
                if (temp != null)
                {
                    temp.IsError = isGrayQSpeedError;
                }
            }

            var gclkFreq = "GclkFreq".FindFrequencyControl(FreqyencyGroupEnum.ChipParams) as NovaTextBlock;
            if (gclkFreq != null)
            {
                // The GCLK text turns red when the line timing error above holds.
                gclkFreq.IsError = isCError;
            }
        }

        public override void UpdateLanguage()
        {
            // Runs only when every selection and list exists. The lists are rebuilt with names in
            // the new language, and each selection is found again by key in its new items. Backing
            // fields are set directly, so no register is written and nothing is recomputed.
            if (_partNumPerRef == null || pMN == null || PartNumPerRef_ItemSourse == null
                || PMN_ItemSourse == null || DrivedDclkMode_ItemSourse == null) return;

            InitDrivedDclkModeList();
            drivedDclkMode = DrivedDclkMode_ItemSourse.FirstOrDefault(x => x.Key == drivedDclkMode.Key);
            RaisePropertyChanged("DrivedDclkMode");

            InitPartNumPerRefList();
            _partNumPerRef = PartNumPerRef_ItemSourse.FirstOrDefault(x => x.Key == _partNumPerRef.Key);
            RaisePropertyChanged("PartNumPerRef");
            InitPMNList();
            pMN = PMN_ItemSourse.FirstOrDefault(x => x.Key == pMN.Key);
            RaisePropertyChanged("PMN");
        }
        #endregion

    }
}
