/*
 * Keeps one chip's capability settings in step with a shared register list and the receiver card's
 * registers. The settings are DCLK, the PMN speed ratio, P, M, the refresh reference, gray Q and
 * the custom refresh rate. Most selection setters snap the incoming item to the entry with the
 * same Key, write it out through a Save method and then call UpdateCapability. UpdateCapability
 * runs the calculator, writes the row length and scan count registers, and refreshes derived
 * values and control error and enable states. Init must run before the setters can write, since
 * they return early without Registers or a receiver card. Switching language rebuilds the lists;
 * ClearReferences detaches that handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.Controls;
using Common.Params;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Log;
using Nova.SampleFrameWork.UI.Wpf.Controls;

namespace Chip_ICND1088_Pro.SupportFrequency
{
    [ChipChild("Chip_ICND1088_Pro.ViewModel.UC_ICND1088_Extend")]
    public class Chip_ICND1088_Capability : Chip_CapabilityBaseV2_1
    {
        /// <summary>
        /// Chip stays null until Init. UpdateCapability returns early on a null Chip, so nothing is
        /// calculated before Init.
        /// </summary>
        public Chip_ICND1088_Capability()
        {
            Chip = null;

            _caculator = new SupportFrequency2_1.Chip_ICND1088_Caculator();
            _receiverConstData = CommonConstValue.Instance.ReceiverCardInstance.ConstData;
            // Fixed speed table in which every row satisfies R = P / M and N is 1. For example,
            // 1.25 = 5 / 4, 3.5 = 7 / 2 and 12 = 12 / 1. Each R appears once, so a ratio
            // identifies exactly one P and M pair.
            pMNRStruct8Data = new[]
            {
                new PMNRStruct {R = 1.0F, P = 4, M = 4, N = 1},
                new PMNRStruct {R = 1.25F, P = 5, M = 4, N = 1},
                new PMNRStruct {R = 1.5F, P = 6, M = 4, N = 1},
                new PMNRStruct {R = 1.75F, P = 7, M = 4, N = 1},
                new PMNRStruct {R = 2.0F, P = 4, M = 2, N = 1},
                new PMNRStruct {R = 2.5F, P = 5, M = 2, N = 1},
                new PMNRStruct {R = 3.0F, P = 6, M = 2, N = 1},
                new PMNRStruct {R = 3.5F, P = 7, M = 2, N = 1},
                new PMNRStruct {R = 4.0F, P = 8, M = 2, N = 1},
                new PMNRStruct {R = 4.5F, P = 9, M = 2, N = 1},
                new PMNRStruct {R = 5.0F, P = 10, M = 2, N = 1},
                new PMNRStruct {R = 5.5F, P = 11, M = 2, N = 1},
                new PMNRStruct {R = 6.0F, P = 12, M = 2, N = 1},
                new PMNRStruct {R = 7.0F, P = 7, M = 1, N = 1},
                new PMNRStruct {R = 8.0F, P = 8, M = 1, N = 1},
                new PMNRStruct {R = 9.0F, P = 9, M = 1, N = 1},
                new PMNRStruct {R = 10.0F, P = 10, M = 1, N = 1},
                new PMNRStruct {R = 11.0F, P = 11, M = 1, N = 1},
                new PMNRStruct {R = 12.0F, P = 12, M = 1, N = 1}
            };
            // Created empty here because InitPMNList clears and refills this collection in place
            // rather than replacing it.
            pMN_ItemSourse = new ObservableCollection<KeyAndValue>();
            // The handler is removed before it is added, so building the same instance again never
            // leaves a duplicate subscription.
            ConstValue.SwitchLanguage -= UpdateLanguage;
            ConstValue.SwitchLanguage += UpdateLanguage;

        }

        /// <summary>
        /// Source of the row length, GCLK frequency string and minimum DCLK frequency used by
        /// UpdateCapability and SetControlRed.
        /// </summary>
        private readonly SupportFrequency2_1.Chip_ICND1088_Caculator _caculator;
        /// <summary>
        /// Read only for the BrightEfficiency &gt; 0 test in UpdateCapability; the displayed
        /// efficiency itself is taken from _receiverCard.
        /// </summary>
        private readonly ReceiverCardConstData _receiverConstData;

        #region SHIFT_UNIT指定常量

        public const byte SHIFT_UNIT_MIN = 4;
        public const byte SHIFT_UNIT_MAX = 64;

        #endregion SHIFT_UNIT指定常量

        /// <summary>
        /// Private table read by InitPMNList to build the list and by SavePMN to turn a selected
        /// ratio back into P and M.
        /// </summary>
        private readonly PMNRStruct[] pMNRStruct8Data;

        public PMNRStruct[] PMNRStruct8Data { get; set; }

        #region 字段

        #region N

        /// <summary>
        /// Filled with {1, 2, 4} on the first Init. The setter skips notification when the same
        /// collection instance is assigned again.
        /// </summary>
        private ObservableCollection<int> _n_ItemSourse;

        /// <summary>
        /// N
        /// </summary>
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

        #endregion

        #region 刷新参考

        /// <summary>
        /// Refresh reference choices. Key 4 (Value 255) is the custom entry, and only that entry
        /// lets the CustomRefreshRate field be edited.
        /// </summary>
        private ObservableCollection<KeyAndValue> _partNumPerRef_ItemSourse;

        /// <summary>
        /// 刷新参考
        /// </summary>
        public ObservableCollection<KeyAndValue> PartNumPerRef_ItemSourse
        {
            get { return _partNumPerRef_ItemSourse; }
            set
            {
                _partNumPerRef_ItemSourse = value;
                RaisePropertyChanged("PartNumPerRef_ItemSourse");
            }
        }

        #endregion

        #region 灰阶

        private ObservableCollection<KeyAndValue> _garyDataQ_ItemSourse;

        /// <summary>
        /// 灰阶
        /// </summary>
        public ObservableCollection<KeyAndValue> GaryDataQ_ItemSourse
        {
            get { return _garyDataQ_ItemSourse; }
            set
            {
                _garyDataQ_ItemSourse = value;
                RaisePropertyChanged("GaryDataQ_ItemSourse");
            }
        }

        #endregion

        #region M

        private ObservableCollection<KeyAndValue> _m_ItemSourse;

        /// <summary>
        /// M
        /// </summary>
        public ObservableCollection<KeyAndValue> M_ItemSourse
        {
            get { return _m_ItemSourse; }
            set
            {
                _m_ItemSourse = value;
                RaisePropertyChanged("M_ItemSourse");
            }
        }

        #endregion

        #region 灰阶

        /// <summary>
        /// Set from CapabilityParam.GrayDepth on every UpdateCapability; it notifies even when the
        /// value is unchanged.
        /// </summary>
        private int _grayDepth;

        /// <summary>
        /// 灰阶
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

        #endregion

        #region 18Bit下的灰阶级数

        /// <summary>
        /// 18Bit下的灰阶
        /// </summary>
        private int _grayDepth18Bit;

        /// <summary>
        /// 18Bit下的灰阶
        /// </summary>
        public int GrayDepth18Bit
        {
            // UpdateCapability passes this property's name to UpdateGrayDepthWith18Bit, which
            // fills it from GrayDepth.
            get { return _grayDepth18Bit; }
            set
            {
                if (_grayDepth18Bit == value) return;
                _grayDepth18Bit = value;
                RaisePropertyChanged("GrayDepth18Bit");
            }
        }

        #endregion

        #region DCLK

        private KeyAndValue _dclkClock;

        /// <summary>
        /// DCLK时钟
        /// </summary>
        public override KeyAndValue DclkClock
        {
            get { return _dclkClock; }
            set
            {
                // A null value, or a list that was never created, leaves the current selection
                // untouched. An empty list is rebuilt first so that the key lookup can succeed.
                if (value == null || DclkClock_ItemSourse == null) return;

                if (IsItemSourceNullOrEmpty(DclkClock_ItemSourse))
                {
                    InitDclkItemList();
                }

                // The stored item is the list's own entry with a matching Key, not the object
                // passed in. A key with no match stores null.
                _dclkClock = DclkClock_ItemSourse.FirstOrDefault(x => value.Key == x.Key);
                RaisePropertyChanged("DclkClock");
                SaveDclkFreq();
                // UpdatePMN rebuilds the PMN list and reselects the same ratio. That re-runs
                // SavePMN, so P and M are final before UpdateCapability runs below.
                UpdatePMN();
                InitDclkPhaseItemList();
                UpdateCapability();
                CapParamChangeComplete();


            }
        }

        #endregion

        private string _gclkFreq;

        public string GclkFreq
        {
            get { return _gclkFreq; }
            set
            {
                // UpdateCapability assigns this from the calculator. SaveGclk strips "MHz" and
                // stores the number as TargetGclk.
                _gclkFreq = value;
                RaisePropertyChanged("GclkFreq");
                SaveGclk();
                // Enable states are left alone while a send is in progress.
                if (!CommonConstValue.Instance.IsSending)
                {
                    SetControlEnable();
                }
            }
        }


        #region PMN

        private KeyAndValue pMN;

        /// <summary>
        /// 速度模式
        /// </summary>
        public KeyAndValue PMN
        {
            get { return pMN; }
            set
            {
                if (value == null || PMN_ItemSourse == null) return;

                // Keys 0 to 18 follow pMNRStruct8Data order and key 20 is the custom entry.
                // SavePMN uses the key to set the custom bit and, for table rows, P and M.
                pMN = PMN_ItemSourse.FirstOrDefault(x => value.Key == x.Key);
                RaisePropertyChanged("PMN");
                SavePMN();
                UpdateCapability();
            }
        }

        #endregion

        #region P

        private int _p;

        /// <summary>
        /// P
        /// </summary>
        public int P
        {
            get { return _p; }
            set
            {
                // The equality check keeps repeated assignments from SavePMN and UpdatePUI from
                // rewriting the registers and recalculating.
                if (_p == value) return;

                _p = value;
                RaisePropertyChanged("P");
                // Writes P into bits 6..2 of register 2 (green), both in the list and on the card.
                SaveP();
                UpdateCapability();
            }
        }

        #endregion

        #region M

        private KeyAndValue _m;

        /// <summary>
        /// M
        /// </summary>
        public KeyAndValue M
        {
            get { return _m; }
            set
            {
                if (value == null || M_ItemSourse == null)
                {
                    return;
                }
                // Snaps to the M list entry with the same Key (0, 1 or 2 for M = 1, 2, 4); SaveM
                // then encodes that key into register 2.
                _m = _m_ItemSourse.FirstOrDefault(x => x.Key == value.Key);
                RaisePropertyChanged("M");
                SaveM();
                UpdateCapability();
            }
        }

        #endregion

        public int Line2Col4Empty { get; set; }

        public int Line4Col4Empty { get; set; }

        #region 行刷新率

        private int _customRefreshRate;

        /// <summary>
        /// 行刷新率
        /// </summary>
        public int CustomRefreshRate
        {
            get { return _customRefreshRate; }
            set
            {
                // SaveCustomRefreshRate casts the value to byte. A value above 255 wraps, so 300
                // would be written as 44.
                if (_customRefreshRate == value) return;
                _customRefreshRate = value;
                RaisePropertyChanged("CustomRefreshRate");
                SaveCustomRefreshRate();
                UpdateCapability();
            }
        }

        #endregion

        #region PartNumPerRef Selected项

        private KeyAndValue _partNumPerRef;

        /// <summary>
        /// PartNumPerRef Selected项
        /// </summary>
        public KeyAndValue PartNumPerRef
        {
            get { return _partNumPerRef; }
            set
            {
                if (value == null || PartNumPerRef_ItemSourse == null) return;

                // A key with no list entry stores null. SavePartNumPerRef then returns without
                // writing anything.
                _partNumPerRef = _partNumPerRef_ItemSourse.FirstOrDefault(x => x.Key == value.Key);
                RaisePropertyChanged("PartNumPerRef");
                SavePartNumPerRef();
                UpdateCapability();
            }
        }

        #endregion

        #region 灰阶Q选项

        private KeyAndValue _garyDataQ;

        /// <summary>
        /// 灰阶Q选项
        /// </summary>
        public KeyAndValue GaryDataQ
        {
            get { return _garyDataQ; }
            set
            {
                if (value == null || GaryDataQ_ItemSourse == null) return;
                // Key 0 or 1 is written as bit 2 of register 5 (green) by SaveGaryDataQ.
                _garyDataQ = _garyDataQ_ItemSourse.FirstOrDefault(x => x.Key == value.Key);
                RaisePropertyChanged("GaryDataQ");
                SaveGaryDataQ();
                UpdateCapability();
            }
        }

        #endregion

        #endregion

        #region 速度模式列表初始化

        private ObservableCollection<KeyAndValue> pMN_ItemSourse;
        /// <summary>
        /// Chip object supplied to Init. RegisterUpdateCapability compares its ModeName with the
        /// card's selected chip, and UpdateCapability requires it to be non-null.
        /// </summary>
        private object Chip;

        public ObservableCollection<KeyAndValue> PMN_ItemSourse
        {
            get { return pMN_ItemSourse; }
            set
            {
                pMN_ItemSourse = value;
                RaisePropertyChanged("PMN_ItemSourse");
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// Once Chip is null, UpdateCapability and RegisterUpdateCapability return early, so a
        /// cleared instance stops writing registers.
        /// </summary>
        public void ClearReferences()
        {
            Chip = null;
            FrequencyModel = null;
            ConstValue.SwitchLanguage -= UpdateLanguage;
        }
        /// <summary>
        /// 初始化M列表数据
        /// </summary>
        private void InitMList()
        {
            // Keys map to M values 1, 2 and 4. The register field encodes M = 1 as 0 (and also
            // reads 1 as M = 1), M = 2 as 2 and M = 4 as 3.
            M_ItemSourse = new ObservableCollection<KeyAndValue>
            {
                new KeyAndValue {Key = 0, Value = 1, DispalyName = "1"},
                new KeyAndValue {Key = 1, Value = 2, DispalyName = "2"},
                new KeyAndValue {Key = 2, Value = 4, DispalyName = "4"}
            };
        }

        /// <summary>
        /// 初始化灰阶Q选项列表数据
        /// </summary>
        private void InitGaryDataQList()
        {
            // The Key is the raw bit value stored in register 5 bit 2, so the list order must
            // match the register encoding.
            GaryDataQ_ItemSourse = new ObservableCollection<KeyAndValue>
            {
                new KeyAndValue {Key = 0, Value = 1, DispalyName = "1"},
                new KeyAndValue {Key = 1, Value = 2, DispalyName = "2"}
            };
        }

        /// <summary>
        /// 初始化刷新参考下拉列表数据
        /// </summary>
        private void InitPartNumPerRefList()
        {
            // The Key goes into the low byte of register 4 (blue). For preset keys 0 to 3, the
            // Value (2 to 16) becomes the card's SubFields.
            PartNumPerRef_ItemSourse = new ObservableCollection<KeyAndValue>
            {
                new KeyAndValue {Key = 0, Value = 2, DispalyName = "2"},
                new KeyAndValue {Key = 1, Value = 4, DispalyName = "4"},
                new KeyAndValue {Key = 2, Value = 8, DispalyName = "8"},
                new KeyAndValue {Key = 3, Value = 16, DispalyName = "16"},
                new KeyAndValue
                {
                    Key = 4,
                    Value = 255,
                    DispalyName = LangStrResource.ModeBase.GetLangStrEx("自定义", "chip_Custom")
                },
            };
        }

        /// <summary>
        /// 初始化PMN列表数据
        /// </summary>
        private void InitPMNList()
        {
            // Refilled in place, so the collection instance stays the same and only its items
            // change; items from before the refill are no longer in the list.
            PMN_ItemSourse.Clear();
            for (int i = 0; i < pMNRStruct8Data.Length; i++)
            {
                PMN_ItemSourse.Add(new KeyAndValue
                {
                    Key = i,
                    Value = pMNRStruct8Data[i].R,
                    DispalyName = pMNRStruct8Data[i].R.ToString()
                });
            }

            // Key 20 is the custom marker tested by SavePMN. SetControlEnable instead checks for
            // Value 255 before enabling P and M.
            PMN_ItemSourse.Add(
                new KeyAndValue
                {
                    Key = 20,
                    Value = 255,
                    DispalyName = LangStrResource.ModeBase.GetLangStrEx("自定义", "chip_Custom")
                });
        }

        /// <summary>
        /// 更新灰阶Q选项
        /// </summary>
        private void UpdateGaryDataQ()
        {
            // 检查输入的参数是否为空,如果为空则返回不执行方法
            if (_receiverCard == null || Registers == null || Registers.Count <= 0 ||
                IsItemSourceNullOrEmpty(GaryDataQ_ItemSourse)) return;

            // 更新界面的显示
            var tmp = (byte)(UIntOperation.GetBitsValue(Registers[5].R, 2, 2));
            // Bit 2 of Registers[5].R gives 0 or 1, which matches a Key directly. The setter then
            // writes the same value back.
            GaryDataQ = GaryDataQ_ItemSourse.FirstOrDefault(x => x.Key == tmp);
        }

        /// <summary>
        /// 更新刷新参考下拉列表
        /// </summary>
        private void UpdatePartNumPerRef()
        {
            // 检查输入的参数是否为空,如果为空则返回不执行方法
            if (_receiverCard == null || Registers == null || Registers.Count <= 0 ||
                IsItemSourceNullOrEmpty(PartNumPerRef_ItemSourse))

                return;

            // 更新界面的显示
            var tmp = (byte)(UIntOperation.GetBitsValue(Registers[4].V, 7, 0));
            // The low byte of Registers[4].V is the reference key. Values above 4 match no entry,
            // and the null setter guard keeps the previous selection.
            PartNumPerRef = PartNumPerRef_ItemSourse.FirstOrDefault(x => x.Key == tmp);
            // The high byte of the same register holds the custom refresh rate.
            CustomRefreshRate = (byte)(UIntOperation.GetBitsValue(Registers[4].V, 15, 8));
        }

        /// <summary>
        /// 更新PMN下拉框
        /// </summary>
        private void UpdateSelectedPMN()
        {
            // M is loaded from the registers before the check, so a first Init can select it.
            UpdateMUI();
            // 检查输入的参数是否为空,如果为空则返回不执行方法
            if (_receiverCard == null || PMN_ItemSourse == null || Registers == null || Registers.Count <= 0 || M == null)
                return;

            // Bit 0 of register 6 set means custom speed mode, so the last entry (the custom item)
            // is selected.
            if (UIntOperation.GetBitsValue(Registers[6].V, 0, 0) == 1)
            {
                PMN = PMN_ItemSourse.LastOrDefault();
            }
            else
            {
                var isFind = false;
                // P comes from bits 6..2 with a floor of 1. This keeps the division below defined
                // when the field is zero.
                var p = (byte)Math.Max(UIntOperation.GetBitsValue(Registers[2].R, 6, 2), 1);


                UpdateMUI();
                var m = Convert.ToByte(M.DispalyName);
                // The ratio is truncated to three decimals. For example, P = 7 with M = 2 gives
                // 3.5 and selects key 7. P = 3 with M = 4 gives 0.75, which matches no row and
                // falls back to custom.
                var dr = Convert.ToSingle((int)(p * 1.0 / (m * 1.0) * 1000.0) / 1000.0);

                foreach (var kav in PMN_ItemSourse)
                {
                    // Both sides are scaled by 1000 for the comparison, so the custom entry's 255
                    // can match only a ratio of exactly 255.
                    if ((float.Parse(kav.Value.ToString()) * 1000f).Equals((int)(dr * 1000f)))
                    {
                        PMN = kav;
                        isFind = true;
                        break;
                    }
                }

                if (!isFind)
                {
                    PMN = PMN_ItemSourse.LastOrDefault();
                }
            }


        }

        /// <summary>
        /// Remembers the selected ratio before the list is rebuilt, because the rebuild replaces
        /// every item object.
        /// </summary>
        private void UpdatePMN()
        {
            // 检查输入的参数是否为空,如果为空则返回不执行方法
            if (_receiverCard == null ||
                PMN_ItemSourse == null || PMN == null)
                return;
            float currentR = float.Parse(PMN.Value.ToString());
            InitPMNList();
            // The custom entry matches a saved custom value through Value 255. Any other unmatched
            // ratio falls back to index 0, the 1.0 row.
            var kav1 = PMN_ItemSourse.FirstOrDefault(x => Convert.ToSingle(x.Value) == currentR);
            if (kav1 != null)
            { PMN = kav1; }
            else
            {
                PMN = PMN_ItemSourse[0];
            }
        }

        private void UpdatePUI()
        {
            // 检查输入的参数是否为空,如果为空则返回不执行方法
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
                return;

            // A zero P field is shown as 1, the same floor that UpdateSelectedPMN uses.
            P = (byte)Math.Max(UIntOperation.GetBitsValue(Registers[2].R, 6, 2), 1); // 更新界面的显示 
        }

        private void UpdateMUI()
        {
            // 检查输入的参数是否为空,如果为空则返回不执行方法
            if (_receiverCard == null || Registers == null || Registers.Count <= 0 ||
                IsItemSourceNullOrEmpty(M_ItemSourse))
                return;

            // 更新界面的显示
            var mUi = (byte)UIntOperation.GetBitsValue(Registers[2].R, 1, 0);
            // The two-bit field maps 0 or 1 to key 0 (M = 1), 2 to key 1 (M = 2) and 3 to key 2 (M
            // = 4).
            int mKey;
            if (mUi == 0 || mUi == 1)
            {

                mKey = 0;
            }
            else if (mUi == 2)
            {
                mKey = 1;
            }
            else
            {
                mKey = 2;
            }

            M = M_ItemSourse.FirstOrDefault(x => x.Key == mKey);
        }

        private void SaveM()
        {
            // 检查输入的参数是否为空,如果为空则返回不执行方法
            if (_receiverCard == null || Registers == null || Registers.Count <= 0 || M == null)
                return;

            // 保存界面的显示
            uint toBeWrite = 0;
            // This is the reverse of UpdateMUI: key 0 writes 0, key 1 writes 2 and key 2 writes 3,
            // into bits 1..0 of register 2 (green).
            if (M.Key == 0)
            {
                toBeWrite = 0;
            }
            else if (M.Key == 1)
            {
                toBeWrite = 2;
            }
            else
            {
                toBeWrite = 3;
            }

            // Each save writes to the local register list and to the receiver card, so the two
            // copies stay equal.
            WriteRegisterHelper.WriteRegister(Registers, RGBType.GREEN, 2, 1, 0, toBeWrite);
            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.GREEN, 2, 1, 0, toBeWrite);
        }

        /// <summary>
        /// 保存灰阶Q选项
        /// </summary>
        private void SaveGaryDataQ()
        {
            // 检查输入的参数是否为空,如果为空则返回不执行方法
            if (_receiverCard == null || Registers == null || Registers.Count <= 0 || GaryDataQ == null)
                return;

            // 保存界面的显示
            WriteRegisterHelper.WriteRegister(Registers, RGBType.GREEN, 5, 2, 2, (uint)GaryDataQ.Key);
            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.GREEN, 5, 2, 2, (uint)GaryDataQ.Key);
        }

        /// <summary>
        /// 保存刷新参考下拉列表项数据
        /// </summary>
        private void SavePartNumPerRef()
        {
            // 检查输入的参数是否为空,如果为空则返回不执行方法
            if (_receiverCard == null || Registers == null || Registers.Count <= 0 || PartNumPerRef == null)
                return;

            // 保存界面的显示
            WriteRegisterHelper.WriteRegister(Registers, RGBType.BLUE, 4, 7, 0, (uint)PartNumPerRef.Key);
            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.BLUE, 4, 7, 0, (uint)PartNumPerRef.Key);
            // Key 4 is custom; every other key is a preset subfield count.
            if (PartNumPerRef.Key != 4)
            {
                byte value = Convert.ToByte(PartNumPerRef.Value);
                _receiverCard.ConstData.CapabilityParam.SubFields = value;

                // The GCLK count for the preset goes into the low byte of register 4 (green), and
                // the card's SubFields is updated to match.
                byte GclkNum = ChipHelper.GetGclkNumBySubField(value);

                WriteRegisterHelper.WriteRegister(Registers, RGBType.GREEN, 4, 7, 0, (uint)GclkNum);
                WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.GREEN, 4, 7, 0, (uint)GclkNum);

                WriteRegisterHelper.WriteRegister(Registers, RGBType.GREEN, 4, 7, 0, (uint)GclkNum);
                WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.GREEN, 4, 7, 0, (uint)GclkNum);

                // The backing field is set directly and only notified, which skips the setter's
                // SaveCustomRefreshRate and UpdateCapability chain.
                if (_customRefreshRate != GclkNum)
                {
                    _customRefreshRate = GclkNum;
                    RaisePropertyChanged("CustomRefreshRate");
                }
            }
            else
            {
                // In custom mode, the low byte of register 4 (green) takes the user's
                // CustomRefreshRate instead of a looked-up count.
                WriteRegisterHelper.WriteRegister(Registers, RGBType.GREEN, 4, 7, 0, (uint)(byte)CustomRefreshRate);
                WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.GREEN, 4, 7, 0, (uint)(byte)CustomRefreshRate);
                WriteRegisterHelper.WriteRegister(Registers, RGBType.GREEN, 4, 7, 0, (uint)(byte)CustomRefreshRate);
                WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.GREEN, 4, 7, 0, (uint)(byte)CustomRefreshRate);
            }
        }

        private void SaveCustomRefreshRate()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
                return;

            // The high byte of register 4 (blue) always stores the custom rate, so
            // UpdatePartNumPerRef can restore it later.
            WriteRegisterHelper.WriteRegister(Registers, RGBType.BLUE, 4, 15, 8, (uint)(byte)CustomRefreshRate);
            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.BLUE, 4, 15, 8, (uint)(byte)CustomRefreshRate);
            // The check reads the low byte of Registers[4].V, the field UpdatePartNumPerRef reads
            // the reference key from. Key 4 (custom) also drives the green low byte.
            if (UIntOperation.GetBitsValue(Registers[4].V, 7, 0) == 4)
            {
                WriteRegisterHelper.WriteRegister(Registers, RGBType.GREEN, 4, 7, 0, (uint)(byte)CustomRefreshRate);
                WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.GREEN, 4, 7, 0, (uint)(byte)CustomRefreshRate);
                WriteRegisterHelper.WriteRegister(Registers, RGBType.GREEN, 4, 7, 0, (uint)(byte)CustomRefreshRate);
                WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.GREEN, 4, 7, 0, (uint)(byte)CustomRefreshRate);
            }

        }

        /// <summary>
        ///  保存PMN表
        /// </summary>
        private void SavePMN()
        {
            // 检查输入的参数是否为空,如果为空则返回不执行方法
            if (_receiverCard == null || PMN == null || Registers == null || Registers.Count <= 0 ||
                pMNRStruct8Data == null)
                return;

            // 保存界面的显示
            WriteRegisterHelper.WriteRegister(Registers, RGBType.BLUE, 6, 0, 0, (uint)(PMN.Key == 20 ? 1 : 0));
            // Register 6 bit 0 stores the custom flag: 1 for key 20, 0 for any table row.
            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.BLUE, 6, 0, 0, (uint)(PMN.Key == 20 ? 1 : 0));

            var customPmn = (Convert.ToInt32(PMN.Value) == 255);
            // A custom selection stops here, so P and M keep whatever values the user has entered.
            if (customPmn) return;

            byte p, m;
            // For example, R = 3.5 yields p = 7 and m = 2. Those are stored on the card, P becomes
            // 7 and M selects key 1.
            GetSelectPMN(pMNRStruct8Data, out p, out m);

            _receiverCard.ConstData.CapabilityParam.GclkFreqP = p;
            _receiverCard.ConstData.CapabilityParam.GclkFreqM = m;
            P = p;
            // Maps m to an M list key: 1 gives key 0, 2 gives key 1 and anything else gives key 2.
            int mKey;
            if (m == 1)
            {
                mKey = 0;
            }
            else if (m == 2)
            {
                mKey = 1;
            }
            else
            {
                mKey = 2;
            }

            M = M_ItemSourse.FirstOrDefault(x => x.Key == mKey);
        }

        /// <summary>
        /// Matches on R and the current PMN value, both truncated to thousandths. With no match, p
        /// and m keep their initial 0.
        /// </summary>
        private void GetSelectPMN(PMNRStruct[] PMNRs, out byte p, out byte m)
        {
            p = 0; m = 0;

            foreach (PMNRStruct pmnRs in PMNRs)
            {
                if (((int)(pmnRs.R * 1000) == (int)(float.Parse(PMN.Value.ToString()) * 1000)))
                {
                    p = pmnRs.P;
                    m = pmnRs.M;
                }
            }

        }

        /// <summary>
        /// 保存GCLK
        /// </summary>
        public void SaveGclk()
        {
            if (_receiverCard == null || DclkClock == null)
                return;
            if (_gclkFreq == null)
                return;
            // The selected DCLK item's Key is stored as GclkUnitCycle.
            _receiverCard.ConstData.CapabilityParam.GclkUnitCycle =
                    (uint)(DclkClock.Key);

            float gclkFreq;
            var gclkStr = _gclkFreq.Replace("MHz", "");
            // A string that does not parse leaves TargetGclk unchanged.
            if (float.TryParse(gclkStr, out gclkFreq))
                _receiverCard.ConstData.CapabilityParam.TargetGclk = gclkFreq;
        }

        private void SaveP()
        {
            // The list and the card are written independently, so either one can be updated when
            // the other is null.
            if (null != Registers)
            {
                WriteRegisterHelper.WriteRegister(Registers, RGBType.GREEN, 2, 6, 2, (uint)_p);
            }

            if (null != _receiverCard)
            {
                WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.GREEN, 2, 6, 2, (uint)_p);
            }
        }

        public override void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel, bool isFirst = true)
        {
            Registers = regs;
            Chip = chipTemp;
            FrequencyModel = frequencyModel;
            // isFirst = false keeps the existing lists and item objects and only reloads the UI
            // from the new registers.
            if (isFirst)
            {
                InitDclkItemList(); // 初始化DCLK下拉框
                InitDclkPhaseItemList(); // 初始化DCLK相位下拉框;
                InitMList(); //初始化M列表
                N_ItemSourse = new ObservableCollection<int> { 1, 2, 4 };
                InitPMNList(); //初始化PMN表
                InitPartNumPerRefList();
                InitGaryDataQList();
            }
            // Registers, Chip and FrequencyModel are assigned above first, so the setters fired
            // while reading registers can write and recalculate.
            UpdateReceiverCardToUIParam();
            UpdateCapability();

        }

        public override void SetScanCountToRegister(List<Register> registers, ushort index = 0, byte startBit = 5, byte endBit = 0)
        {
            // The overriding parameters are not passed on; the base call uses its own defaults.
            base.SetScanCountToRegister(registers);
        }

        public override void RegisterUpdateCapability(float vsfreq = -1)
        {
            // Skips the update when module information is missing, the frequency differs from the
            // model's FixedValue, a send is in progress, or chip parameters are being calculated.
            // The default vsfreq of -1 passes only when FixedValue is -1.
            if ((_receiverCard.ConstData.CabinetConstructionInfo == null ||
               _receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos == null ||
               vsfreq != FrequencyModel.FixedValue ||
               (CommonConstValue.Instance.IsSending )) || CommonConstValue.Instance.IsCaculateChipParam)
                return;
            // Continues only when the card's selected chip has the same ModeName as the chip given
            // to Init.
            var chip = _receiverCard.ChipList?[_receiverCard.SelectChipModelIndex] as IChipCommon;
            var currentChip = Chip as IChipCommon;
            if (chip == null || currentChip == null || chip.ModeName != currentChip.ModeName)
            {
                return;
            }

            this.SyncRegisterData();
            UpdateCapability();
        }

        public override AddFrequencyModel GetFrequencyModel()
        {
            // The cast assumes the currently selected chip is a Chip_ICND1088. This instance's
            // index in CardParam picks the matching FrequencyDefaults entry.
            var rev = (Chip_ICND1088)ChipCommon.ConstValue.NowSelectChipCommon;
            var currentChipIndex = rev.CardParam.IndexOf(this);

            if (currentChipIndex >= 0 && currentChipIndex < rev.FrequencyDefaults.Count)
            {
                return rev.FrequencyDefaults[currentChipIndex];
            }
            // Returns null when this instance is not in CardParam or has no matching default.
            return null;
        }

        public override void SaveUIParamToReceiverCard()
        {
            if (null == _receiverCard)
                return;

            base.SaveUIParamToReceiverCard();

            // SavePMN runs first so a preset ratio sets P and M. SaveP and SaveM then write them
            // explicitly, which also covers custom values.
            SavePMN();
            SaveP();
            SaveM();
            SaveGclk();

            // The reference is saved before the custom rate, and both can write the low byte of
            // register 4 (green).
            SavePartNumPerRef();
            SaveGaryDataQ();
            SaveCustomRefreshRate();
        }



        /// <summary>
        /// 更新界面显示,需要重写
        /// </summary>
        public override void UpdateReceiverCardToUIParam()
        {
            // PMN is read after the reference and Q. UpdateSelectedPMN loads M itself, and P and M
            // are then read again from the registers.
            UpdateGaryDataQ();
            UpdatePartNumPerRef();
            UpdateSelectedPMN();
            UpdatePUI();
            UpdateMUI();

            base.UpdateReceiverCardToUIParam();
        }

        /// <summary>
        /// 更新扫描卡屏幕容量信息
        /// </summary>
        /// <param name="vsfreq"></param>
        public override void UpdateCapability(float vsfreq = -1)
        {
            if (!(Chip != null && _receiverCard != null && Registers != null))
                return;


            // The frequency is 60 unless a FrequencyModel supplies FixedValue; any vsfreq other
            // than -1 overrides both.
            var freq = 60f;
            if (FrequencyModel != null)
            {
                freq = FrequencyModel.FixedValue;
            }
            if (!vsfreq.Equals(-1))
            {
                freq = vsfreq;
            }
            this._caculator.UpdateCapability<ModuleChipType>(_receiverCard, freq, false);

            var rowLen = _caculator.GetRow_LEN();

            // The row length is split across registers. For example, 677 (0x2A5) writes low byte
            // 0xA5 to register 3 (green) and 2 to bits 7..6 of register 0 (blue).
            var temp1 = (byte)(rowLen & 0xff);
            var temp2 = (byte)(rowLen >> 8);
            WriteRegisterHelper.WriteRegister(Registers, RGBType.BLUE, 0, 7, 6, temp2);
            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.BLUE, 0, 7, 6, temp2);
            WriteRegisterHelper.WriteRegister(Registers, RGBType.GREEN, 3, 7, 0, temp1);
            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.GREEN, 3, 7, 0, temp1);
            //扫描行数
            var scanAll = (byte)(_receiverCard.ConstData.CapabilityParam.RefNumPerVs - 1);
            WriteRegisterHelper.WriteRegister(Registers, RGBType.BLUE, 1, 7, 0, scanAll);
            WriteRegisterHelper.WriteReceiverRegister(_receiverCard, RGBType.BLUE, 1, 7, 0, scanAll);

            try
            {
                // For example, 32 refreshes per frame at 60 gives 1920.
                RefreshRate = (int)(_receiverCard.ConstData.CapabilityParam.RefNumPerVs * freq);

                if (DclkClock != null && DclkClock.Value != null)
                {
                    // The calculator receives 125 divided by DclkUnitCycle; a cycle of 5 passes
                    // 25.
                    GclkFreq = _caculator.GetGclkFreq(_receiverCard, 125 / (float)_receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
                }
                GrayDepth = (int)this._receiverCard.ConstData.CapabilityParam.GrayDepth;
                // Shown as a percentage with two decimals, so 0.8534 becomes 85.34.
                if (_receiverConstData.CapabilityParam.BrightEfficiency > 0)
                    BrightEfficiency =
                        decimal.Parse((_receiverCard.ConstData.CapabilityParam.BrightEfficiency * 100).ToString("f2"));
            }
            catch (DivideByZeroException ex)
            {
                // Only DivideByZeroException is caught and logged. The 18-bit gray depth and
                // control status below still run afterwards.
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "计算参数错误",
                    Content = "Function = UpdateCapability, Exception=" + ex.StackTrace
                });
            }


            UpdateGrayDepthWith18Bit("GrayDepth", "GrayDepth18Bit");

            SetControlStatus();
        }

        /// <summary>
        /// 设置控件状态
        /// </summary>
        public override void SetControlStatus()
        {
            // Control colouring and enabling are left untouched while a send is in progress.
            if (!CommonConstValue.Instance.IsSending)
            {
                SetControlRed();
                SetControlEnable();
            }
        }

        /// <summary>
        /// 设置控件是否直显
        /// </summary>
        public override void SetControlRed()
        {
            if (_receiverCard == null)
                return;
            var dclkControl = ExpandHelper.FindFrequencyControl("DclkClock", FreqyencyGroupEnum.Common) as NovaComboBox;
            var partNumPerRefControl =
                ExpandHelper.FindFrequencyControl("PartNumPerRef", FreqyencyGroupEnum.Common) as NovaComboBox;
            var customRefreshRateControl =
                ExpandHelper.FindFrequencyControl("CustomRefreshRate", FreqyencyGroupEnum.Common) as
                    NovaNumberField;

            if (partNumPerRefControl == null || customRefreshRateControl == null)
                return;

            // Takes the largest of the low bytes of the R, G and B channels of register 10 and
            // compares it with the low byte of group 5's Red value.
            var tempValue = Math.Max(Math.Max(UIntOperation.GetBitsValue(Registers[10].R, 7, 0), UIntOperation.GetBitsValue(Registers[10].G, 7, 0)), UIntOperation.GetBitsValue(Registers[10].B, 7, 0));

            // Whether group 5's VRed low byte equals 0x06 decides whether the reference control or
            // the custom refresh rate control gets the error flag.
            if (UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[5].VRed, 7, 0) != 0x06)
            {
                customRefreshRateControl.IsError = false;
                partNumPerRefControl.IsError =
                    tempValue > UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[5].Red, 7, 0);
            }
            if (UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[5].VRed, 7, 0) == 0x06)
            {
                partNumPerRefControl.IsError = false;
                customRefreshRateControl.IsError =
                    tempValue > UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[5].Red, 7, 0);
            }

            // A DclkUnitCycle of 5 gives 25 here. A result below 4 marks the DCLK control as an
            // error.
            var freq = 125F / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle;

            if (dclkControl != null && DclkClock != null && FrequencyModel != null)
            {
                var dclkMin = _caculator.GetDclkFreMin(_receiverCard, FrequencyModel.FixedValue);
                // Also flags an error when 125 divided by the selected DCLK key falls below the
                // calculator's minimum for the fixed frame frequency.
                dclkControl.IsError = 125F / DclkClock.Key < dclkMin || freq < 4;
            }

            var briEfficienceControl = ExpandHelper.FindFrequencyControl("BrightEfficiency", FreqyencyGroupEnum.Common) as NovaTextBlock;

            if (briEfficienceControl != null)
            {
                briEfficienceControl.IsError = BrightEfficiency > 100;
            }

            var pControl = ExpandHelper.FindFrequencyControl("P", FreqyencyGroupEnum.Common) as NovaNumberField;
            var mControl = ExpandHelper.FindFrequencyControl("M", FreqyencyGroupEnum.Common) as NovaComboBox;
            if (pControl != null && mControl != null && M != null)
            {
                int m = Convert.ToInt32(M.Value);
                // P and M are flagged together when freq × P / M leaves the 5 to 80 range. For
                // example, 25 × 8 / 2 = 100 is flagged.
                bool error = (freq * P / m > 80 || freq * P / m < 5);
                pControl.IsError = error;
                mControl.IsError = error;
            }
            // Notified even when no control is found, so bindings re-read P and M after this
            // check.
            RaisePropertyChanged("P");
            RaisePropertyChanged("M");

        }

        /// <summary>
        /// 设置控件是否可用
        /// </summary>
        public override void SetControlEnable()
        {
            if (_receiverCard == null || PMN == null)
                return;


            var lineStartTimeControl =
              ExpandHelper.FindFrequencyControl("LineStartTime", FreqyencyGroupEnum.Common) as NovaNumberField;
            // The line start time maximum is BlankTime divided by DclkUnitCycle, rounded up; 100 /
            // 6 gives 17.
            var changgeValue = (int)Math.Ceiling(_receiverCard.ConstData.DecodeParamCBB.BlankTime / (double)_receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
            if (lineStartTimeControl != null)
            {
                NovaNumFiledControlOperation.SetControlMaxValue(lineStartTimeControl, changgeValue);
            }

            var customRefreshRateControl =
                ExpandHelper.FindFrequencyControl("CustomRefreshRate", FreqyencyGroupEnum.Common) as
                    NovaNumberField;
            // Each missing control ends the method early, so the controls found later are left in
            // their current state.
            if (customRefreshRateControl == null || PartNumPerRef == null)
                return;

            var enable = (PartNumPerRef.Key == 4);
            NovaNumFiledControlOperation.SetControlEnableValue(customRefreshRateControl, enable);

            var pControl = ExpandHelper.FindFrequencyControl("P", FreqyencyGroupEnum.Common) as NovaNumberField;

            if (pControl == null)
                return;

            var mControl = ExpandHelper.FindFrequencyControl("M", FreqyencyGroupEnum.Common) as NovaComboBox;

            if (mControl == null)
                return;

            // P and M can be edited only for the custom speed entry (Value 255). Table rows set
            // them through SavePMN.
            var boolValue = Convert.ToInt32(PMN.Value) == 255;
            NovaNumFiledControlOperation.SetControlEnableValue(pControl, boolValue);
            ComboxControlOperation.SetControlEnableValue(mControl, boolValue);
        }

        /// <summary>
        /// 更新显示语言
        /// </summary>
        public override void UpdateLanguage()
        {
            // Returns when no selection exists yet; nothing is rebuilt before the first Init.
            if (_partNumPerRef == null || pMN == null || PartNumPerRef_ItemSourse == null ||
                        PMN_ItemSourse == null) return;

            InitPartNumPerRefList();
            // The backing fields are set directly and only notified. This reselects by Key in the
            // new lists without triggering saves or recalculation.
            _partNumPerRef = PartNumPerRef_ItemSourse.FirstOrDefault(x => x.Key == _partNumPerRef.Key);
            RaisePropertyChanged("PartNumPerRef");

            InitPMNList();
            pMN = PMN_ItemSourse.FirstOrDefault(x => x.Key == pMN.Key);
            RaisePropertyChanged("PMN");

        }

        #endregion
    }
}
