/*
 * Exposes the SM16239 chip's frequency settings (gray depth, clock divider, refresh count, lines
 * per GCLK and gray level / high reference) as bindable properties, each backed by a bit field in
 * the receiver card's chip register groups. Changing a property writes its bits through
 * SaveValueToreceiverCardAndRegisters into the card's red, green and blue copies and into the
 * selected chip register set, then recomputes capability with the shared calculator. Loading runs
 * the other way: UpdateReceiverCardToUIParam reads the red copy of each register and assigns the
 * properties, and their setters write the values back and rebuild dependent option lists. The
 * refresh count drives register 14, bits 7..6 of register 30, the allowed gray/reference options
 * and bits 7..6 of register 1, so these values are kept in step. Init with isFirst true builds the
 * option lists, and loading needs them to exist.
 */
using Chip_SM16239_Pro.SupportFrequency2_1;
using ChipCommon;
using ChipCommon.Attributes;
using ChipCommon.Enums;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using LangStrResource;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.UI.Wpf.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Chip_SM16239_Pro.SupportFrequency
{
    //该属性需要，未删除
    [ChipChild("Chip_SM16239_Pro.ExtendProperties.UC_SM16239_Extend")]
    public class Chip_SM16239_Capability : Nova.SelnoTor.Plugins.ChipCommon.Abstracts.Chip_CapabilityBaseV2_1
    {
        /// <summary>
        /// Chip whose selected register set mirrors every register write; when it is null, only the
        /// receiver card is updated.
        /// </summary>
        private Chip_SM16239 Chip = null;
        private readonly Chip_SM16239_Pro.SupportFrequency2_1.Chip_SM16239_Caculator _caculator = new Chip_SM16239_Pro.SupportFrequency2_1.Chip_SM16239_Caculator();
        /// <summary>
        /// Taken once when the object is built; every Save/Update helper returns early while it is
        /// null, which is the state ClearReferences leaves.
        /// </summary>
        private ReceiverCard receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
        private int _grayDepth = 14;

        /// <summary>
        /// 刷新灰度深度
        /// </summary>
        public int GrayDepth
        {
            get { return _grayDepth; }
            set
            {
                // Skipping an unchanged value stops UpdateCapability's reassignment from raising a
                // change event each time capability is recomputed.
                if (_grayDepth == value)
                    return;

                _grayDepth = value;
                SaveGrayDepth();
                RaisePropertyChanged("GrayDepth");
            }
        }

        private void SaveGrayDepth()
        {
            if (receiverCard == null)
                return;

            // Stored only in the capability parameters; gray depth has no register bits here.
            receiverCard.ConstData.CapabilityParam.GrayDepth = (uint)_grayDepth;
        }

        public int Line2Col4Empty { get; set; }

        private decimal _gclkClock = 0;
        /// <summary>
        /// GCLK时钟
        /// </summary>
        public decimal GclkClock
        {
            get
            {
                return _gclkClock;
            }
            set
            {
                _gclkClock = value;
                RaisePropertyChanged("GclkClock");
            }
        }

        /// <summary>
        /// Derives the displayed GCLK clock from the DCLK unit cycle and the divider, e.g.
        /// DclkUnitCycle 5 gives 125 / 5 = 25 and FreqDivFactorP 2 gives 50.00.
        /// </summary>
        private void UpdateGclkClock()
        {
            if (receiverCard == null)
                return;

            float dclkClock = 125.0f / (float)receiverCard.ConstData.CapabilityParam.DclkUnitCycle;

            // Formatting with "f2" and parsing back rounds the float to two decimals before it
            // becomes a decimal.
            GclkClock = decimal.Parse((dclkClock * ((float)FreqDivFactorP)).ToString("f2"));

            // The cast to byte truncates, e.g. 125 / 50 = 2.5 is stored as 2.
            receiverCard.ConstData.CapabilityParam.GclkUnitCycle = (byte)(125.0f / (dclkClock * FreqDivFactorP));
        }

        private ObservableCollection<int> _freqDivFactorP_ItemSourse;

        /// <summary>
        /// 时钟分频系数
        /// </summary>
        private void InitFreqDivFactorPItemSourse()
        {
            if (FreqDivFactorP_ItemSourse != null)
                FreqDivFactorP_ItemSourse.Clear();

            var itemSourse = new List<int>();

            // Values 1 to 8 match the three-bit field of register 5, which stores the factor minus
            // one (0 to 7).
            for (var i = 1; i <= 8; i++)
            {
                itemSourse.Add(i);
            }

            FreqDivFactorP_ItemSourse = new ObservableCollection<int>(itemSourse);
        }

        public ObservableCollection<int> FreqDivFactorP_ItemSourse
        {
            get { return _freqDivFactorP_ItemSourse; }
            set
            {
                _freqDivFactorP_ItemSourse = value;
                RaisePropertyChanged("FreqDivFactorP_ItemSourse");
            }
        }

        private int _freqDivFactorP = 1;

        public int FreqDivFactorP
        {
            get { return _freqDivFactorP; }
            set
            {
                if (_freqDivFactorP == value)
                    return;

                _freqDivFactorP = value;

                RaisePropertyChanged("FreqDivFactorP");

                // Register bits are saved first, so the clock and capability recalculation that
                // follows see the new divider.
                SavePLLN();
                UpdateGclkClock();
                UpdateCapability();
            }

        }

        private void SavePLLN()
        {
            // Writes FreqDivFactorP - 1 into bits 7..5 of register 5, e.g. factor 4 is stored as
            // 3.
            SaveValueToreceiverCardAndRegisters(5, 7, 5, (byte)(FreqDivFactorP - 1));
        }

        private void UpdateFreqDivFactorP()
        {
            if (receiverCard == null)
                return;

            foreach (var i in this.FreqDivFactorP_ItemSourse)
            {
                // Matches the item equal to the red register's bits 7..5 plus one, e.g. stored 3
                // selects factor 4.
                if (i == UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[5].Red, 7, 5) + 1)
                {
                    FreqDivFactorP = i;
                    RaisePropertyChanged("FreqDivFactorP");
                    break;
                }
            }

            if (FreqDivFactorP == 0)
            {
                FreqDivFactorP = FreqDivFactorP_ItemSourse[0];
                RaisePropertyChanged("FreqDivFactorP");
            }
        }


        public int Line3Col3Empty { get; set; }

        public int Line3Col4Empty { get; set; }

        /// <summary>
        /// Default 64 maps to register value 63 and high bits 0, which offers gray/reference
        /// options 1 and 2.
        /// </summary>
        private int _refreshNum = 64;
        public int RefreshNum
        {
            get
            {
                return _refreshNum;
            }
            set
            {
                if (_refreshNum == value)
                    return;

                _refreshNum = value;

                RaisePropertyChanged("RefreshNum");

                // Order matters: registers are saved with the current gray/reference choice, then
                // the option list is rebuilt for the new count, and UpdateLowGrayHighRefLab
                // re-reads register 31 and falls back to the first option if the stored one is no
                // longer offered.
                SaveRefreshNum();
                InitLowGrayHighRefItemSourse();
                UpdateLowGrayHighRefLab();
                UpdateCapability();
            }

        }


        /// <summary>
        /// 刷新次数转换为寄存器值（刷新次数减1，限制在 0~255）
        /// </summary>
        private static byte RefreshNumToReg10(int refreshNum)
        {
            // Stored as count minus one and clamped, e.g. 64 becomes 63, 300 becomes 255, and 0
            // becomes 0.
            var reg10 = refreshNum - 1;
            if (reg10 > byte.MaxValue)
            {
                return System.Byte.MaxValue;
            }
            if (reg10 < 0)
            {
                return 0;
            }

            return (byte)reg10;
        }

        /// <summary>
        /// Buckets the register value into two bits: 255 gives 1, 127 to 254 give 3, 63 to 126 give
        /// 0, and below 63 gives 2.
        /// </summary>
        private static byte MapReg10ToReg20HighBits(int reg10)
        {
            if (reg10 >= byte.MaxValue)
                return 1;
            if (reg10 >= 127)
                return 3;
            if (reg10 >= 63)
                return 0;

            return 2;
        }

        /// <summary>
        /// Converts the refresh bucket code into the register-1 reference value according to the
        /// gray/reference choice, e.g. bucket 3 yields 3 for choice 1, 0 for choice 2 and 2 for any
        /// other choice.
        /// </summary>
        private void ApplyReg03FromTnCode(byte tnCode)
        {
            var type = LowGrayHighRefLab;
            if (type == 1)
            {
                RefLowGrayHighRef = tnCode;
            }
            else if (type == 2)
            {
                // Choice 2 remaps 0 to 2, 3 to 0 and 1 to 3; code 2 passes through unchanged.
                switch (tnCode)
                {
                    case 0:
                        RefLowGrayHighRef = 2;
                        break;
                    case 3:
                        RefLowGrayHighRef = 0;
                        break;
                    case 1:
                        RefLowGrayHighRef = 3;
                        break;
                    default:
                        RefLowGrayHighRef = tnCode;
                        break;
                }
            }
            else
            {
                // Any choice other than 1 or 2 remaps 3 to 2 and 1 to 0; codes 0 and 2 pass
                // through.
                switch (tnCode)
                {
                    case 3:
                        RefLowGrayHighRef = 2;
                        break;
                    case 1:
                        RefLowGrayHighRef = 0;
                        break;
                    default:
                        RefLowGrayHighRef = tnCode;
                        break;
                }
            }
        }

        private void SaveRefreshNum()
        {
            //刷新次数类似寄存器10
            var reg10ByteValue = RefreshNumToReg10(RefreshNum);
            // Register 14 takes the whole byte (bits 7..0).
            SaveValueToreceiverCardAndRegisters(14, 7, 0, reg10ByteValue);

            var regHighbits = MapReg10ToReg20HighBits(reg10ByteValue);

            // The bucket code goes into bits 7..6 of register 30.
            SaveValueToreceiverCardAndRegisters(30, 7, 6, regHighbits);

            // Assigning RefLowGrayHighRef writes bits 7..6 of register 1 through its setter.
            ApplyReg03FromTnCode(regHighbits);
        }

        /// <summary>
        /// Register 14 holds the count minus one, so a stored 63 reads as 64; going through the
        /// setter re-saves the dependent registers only when the value differs.
        /// </summary>
        private void UpdateRefreshNum()
        {
            if (receiverCard == null)
                return;

            //加1后赋值
            RefreshNum = (int)UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[14].Red, 7, 0) + 1;
            RaisePropertyChanged("RefreshNum");
        }

        private ObservableCollection<int> _gclkNumLines_ItemSourse;

        /// <summary>
        /// GCLK时间内的线次
        /// </summary>
        private void InitGclkNumLinesItemSourse()
        {
            if (GclkNumLines_ItemSourse != null)
                GclkNumLines_ItemSourse.Clear();

            // The four choices correspond to register codes 0 to 3 of register 5 bits 4..3.
            GclkNumLines_ItemSourse = new ObservableCollection<int>(new List<int>() { 128, 256, 512, 1024 });
        }

        public ObservableCollection<int> GclkNumLines_ItemSourse
        {
            get { return _gclkNumLines_ItemSourse; }
            set
            {
                _gclkNumLines_ItemSourse = value;
                RaisePropertyChanged("GclkNumLines_ItemSourse");
            }
        }

        private int _gclkNumLines = 128;
        public int GclkNumLines
        {
            get
            {
                return _gclkNumLines;
            }
            set
            {
                // Any value outside 128/256/512/1024 is treated as 128 before comparison, e.g. 500
                // stores as 128.
                var gclkNumLinesVal = NormalizeLineScanGray(value);
                if (_gclkNumLines == gclkNumLinesVal)
                    return;

                _gclkNumLines = gclkNumLinesVal;
                RaisePropertyChanged("GclkNumLines");

                SaveLineGclkTime();
                UpdateCapability();
            }
        }

        /// <summary>
        /// 行灰阶：128 / 256 / 512 / 1024
        /// </summary>
        private static int NormalizeLineScanGray(int value)
        {
            switch (value)
            {
                case 128:
                case 256:
                case 512:
                case 1024:
                    return value;
                default:
                    return 128;
            }
        }

        /// <summary>
        /// Maps 128, 256, 512 and 1024 to codes 0 to 3; MapRegBitsToLineScanGray is its inverse,
        /// with unknown codes read as 128.
        /// </summary>
        private static byte MapLineScanGrayToRegBits(int gray)
        {
            switch (NormalizeLineScanGray(gray))
            {
                case 256:
                    return 1;
                case 512:
                    return 2;
                case 1024:
                    return 3;
                default:
                    return 0;
            }
        }

        private static int MapRegBitsToLineScanGray(uint bits)
        {
            switch (bits)
            {
                case 1:
                    return 256;
                case 2:
                    return 512;
                case 3:
                    return 1024;
                default:
                    return 128;
            }
        }

        private void SaveLineGclkTime()
        {
            // Writes the two-bit code into bits 4..3 of register 5, sharing that register with the
            // divider bits 7..5.
            SaveValueToreceiverCardAndRegisters(5, 4, 3, MapLineScanGrayToRegBits(GclkNumLines));
        }

        /// <summary>
        /// 线次
        /// </summary>
        private void UpdateGclkNumLines()
        {
            if (receiverCard == null)
                return;

            InitGclkNumLinesItemSourse();//手动初始化解决问题

            // Reads the red channel's bits 4..3, e.g. code 2 selects 512.
            GclkNumLines = MapRegBitsToLineScanGray(UIntOperation.GetBitsValue(receiverCard.ConstData.ChipRegisterGroups[5].Red, 4, 3));
            RaisePropertyChanged("GclkNumLines");
        }

        #region 灰平 - 高参考
        private ObservableCollection<int> _lowGrayHighRefLab_ItemSourse;

        /// <summary>
        /// 灰平-高参考lab
        /// </summary>
        private void InitLowGrayHighRefItemSourse()
        {
            // Offered choices depend on the refresh bucket: bucket 0 gives 1 and 2, bucket 2 gives
            // only 1, and buckets 1 and 3 give 1, 2 and 4; e.g. RefreshNum 32 gives register value
            // 31, bucket 2, choice 1 only.
            var hf = MapReg10ToReg20HighBits(RefreshNumToReg10(RefreshNum));
            List<int> itemSourse;
            switch (hf)
            {
                case 0: itemSourse = new List<int> { 1, 2 }; break;
                case 2: itemSourse = new List<int> { 1 }; break;
                default:
                    itemSourse = new List<int> { 1, 2, 4 };
                    break;
            }
            if (LowGrayHighRefLab_ItemSourse != null)
                LowGrayHighRefLab_ItemSourse.Clear();

            LowGrayHighRefLab_ItemSourse = new ObservableCollection<int>(itemSourse);
        }

        public ObservableCollection<int> LowGrayHighRefLab_ItemSourse
        {
            get { return _lowGrayHighRefLab_ItemSourse; }
            set
            {
                _lowGrayHighRefLab_ItemSourse = value;
                RaisePropertyChanged("LowGrayHighRefLab_ItemSourse");
            }
        }

        private int _lowGrayHighRefLab = 1;
        public int LowGrayHighRefLab
        {
            get
            {
                return _lowGrayHighRefLab;
            }
            set
            {
                int val = value;
                if (_lowGrayHighRefLab == val)
                    return;

                _lowGrayHighRefLab = val;
                RaisePropertyChanged("LowGrayHighRefLab");

                // After saving, the GCLK clock and capability are recalculated with the new
                // choice.
                SaveLowGrayHighRef();
                UpdateGclkClock();
                UpdateCapability();
            }
        }

        /// <summary>
        /// 保存灰平-高参考：寄存器31 [2:0]，并按刷新次数更新寄存器1 [7:6]。
        /// </summary>
        private void SaveLowGrayHighRef()
        {
            var type = LowGrayHighRefLab;
            // The choice value itself is stored in bits 2..0 of register 31.
            SaveValueToreceiverCardAndRegisters(31, 2, 0, (byte)type);

            // Register 1 depends on both the refresh bucket and this choice, so it is recomputed
            // here as well as in SaveRefreshNum.
            var reg10 = RefreshNumToReg10(RefreshNum);
            var data = MapReg10ToReg20HighBits(reg10);
            ApplyReg03FromTnCode(data);
        }

        private void UpdateLowGrayHighRefLab()
        {
            if (receiverCard == null)
                return;

            InitLowGrayHighRefItemSourse();//手动初始化解决问题

            // Reads the stored choice from the red channel of register 31 bits 2..0; a stored
            // value not in the current list is replaced by the first offered choice.
            var type = (int)UIntOperation.GetBitsValue(_receiverCard.ConstData.ChipRegisterGroups[31].Red, 2, 0);
            if (LowGrayHighRefLab_ItemSourse != null && LowGrayHighRefLab_ItemSourse.Count > 0
                && !LowGrayHighRefLab_ItemSourse.Contains(type))
            {
                type = LowGrayHighRefLab_ItemSourse[0];
            }
            LowGrayHighRefLab = type;
            RaisePropertyChanged("LowGrayHighRefLab");
        }

        #endregion

        public int Line4Col4Empty { get; set; }

        /// <summary>
        /// Derived only through ApplyReg03FromTnCode; its setter writes bits 7..6 of register 1 and
        /// recalculates capability.
        /// </summary>
        private int _refLowGrayHighRef = 0;

        public int RefLowGrayHighRef
        {
            get
            {
                return _refLowGrayHighRef;
            }
            set
            {
                if (_refLowGrayHighRef == value)
                    return;

                _refLowGrayHighRef = value;

                SaveRefLowGrayHighRef();

                UpdateCapability();
            }
        }

        private void SaveRefLowGrayHighRef()
        {
            SaveValueToreceiverCardAndRegisters(1, 7, 6, (byte)_refLowGrayHighRef);
        }


        /// <summary>
        /// index selects the register group, and index1 and index2 are passed through as the bit
        /// bounds, with every caller here giving the higher bit first (e.g. 7 then 5).
        /// </summary>
        private void SaveValueToreceiverCardAndRegisters(int index, byte index1, byte index2, byte value)
        {
            if (receiverCard == null)
                return;

            // The same bits are set in all three color copies, while the read paths in this class
            // use only Red.
            receiverCard.ConstData.ChipRegisterGroups[index].Red = UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[index].Red, index1, index2, value);
            receiverCard.ConstData.ChipRegisterGroups[index].Green = UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[index].Green, index1, index2, value);
            receiverCard.ConstData.ChipRegisterGroups[index].Blue = UIntOperation.SetBitsValue(receiverCard.ConstData.ChipRegisterGroups[index].Blue, index1, index2, value);

            //同步更新芯片寄存器集合中的寄存器值
            if (Chip == null)
                return;

            // The chip mirror is updated only when its selected register set holds entries.
            if (Chip.Register[Chip.SelectIndex].Registers != null && Chip.Register[Chip.SelectIndex].Registers.Count > 0)
            {
                Chip.Register[Chip.SelectIndex].Registers[index].R
                    = UIntOperation.SetBitsValue(Chip.Register[Chip.SelectIndex].Registers[index].R, index1, index2, value);
                Chip.Register[Chip.SelectIndex].Registers[index].G
                    = UIntOperation.SetBitsValue(Chip.Register[Chip.SelectIndex].Registers[index].G, index1, index2, value);
                Chip.Register[Chip.SelectIndex].Registers[index].B
                    = UIntOperation.SetBitsValue(Chip.Register[Chip.SelectIndex].Registers[index].B, index1, index2, value);
            }
        }


        public override void SetControlRed()
        {
            // Controls are looked up by property name in the display-parameter group; any not
            // found are simply skipped.
            var ctlRefreshNum = ExpandHelper.FindFrequencyControl("RefreshNum", FreqyencyGroupEnum.DisplayParam) as Common.Controls.NovaNumberField;

            var ctlDclkClock = ExpandHelper.FindFrequencyControl("DclkClock", FreqyencyGroupEnum.DisplayParam) as NovaComboBox;

            var ctlBrightEfficiency = ExpandHelper.FindFrequencyControl("BrightEfficiency", FreqyencyGroupEnum.DisplayParam) as NovaTextBlock;

            if (_receiverCard == null)
                return;

            //数据有错误
            if (ctlRefreshNum != null)
            {
                // Flags the refresh count when the scan's GCLK count exceeds the total GCLK units
                // available per scan.
                ctlRefreshNum.IsError = _receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan < _receiverCard.ConstData.CapabilityParam.GclkCountPerScan;
            }

            if (ctlBrightEfficiency != null)
            {
                // Brightness efficiency is a percentage and is flagged outside 0 to 100.
                ctlBrightEfficiency.IsError = BrightEfficiency > 100 || BrightEfficiency < 0 ? true : false;
            }

            if (ctlDclkClock != null && DclkClock != null && FrequencyModel != null)
            {
                var freqMin = _caculator.GetDclkFreMin(_receiverCard, this.FrequencyModel.FixedValue);
                // Flags the DCLK choice when 125 divided by its key falls below the calculator's
                // minimum for the model's fixed frequency.
                ctlDclkClock.IsError = 125.0f / DclkClock.Key < (float)freqMin;
            }
        }

        /// <summary>
        /// Writes the calculator's default refresh count for the model frequency (60 when there is
        /// no model) to register 0x0E, which is register 14, bits 7..0, then reloads RefreshNum
        /// from it.
        /// </summary>
        public void ApplyRefNumPerVsDefault()
        {
            float vsH = FrequencyModel != null ? FrequencyModel.FixedValue : 60f;
            var caculator = new Chip_SM16239_Pro.SupportFrequency2_1.Chip_SM16239_Caculator();
            WriteRegisterHelper.WriteReceiverRegister(
                _receiverCard,
                RGBType.RGB,
                0x0E,
                7,
                0,
                (uint)caculator.GetRefNumPerVsDefault(_receiverCard, vsH));
            // The reload goes through the RefreshNum setter, so registers 30 and 1 and the option
            // list follow the new count.
            UpdateRefreshNum();
        }

        public override void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel, bool isFirst = true)
        {
            Chip = (Chip_SM16239)chipTemp;
            Registers = regs;
            FrequencyModel = frequencyModel;

            // Option lists must exist before loading, since UpdateFreqDivFactorP iterates its list
            // and UpdateGclkNumLines and UpdateLowGrayHighRefLab rebuild theirs.
            if (isFirst)
            {
                InitDclkItemList();
                InitDclkPhaseItemList();
                InitFreqDivFactorPItemSourse();
                InitGclkNumLinesItemSourse();
                InitLowGrayHighRefItemSourse();
            }

            // Loads the property values from the card registers, then recomputes capability from
            // them.
            UpdateReceiverCardToUIParam();

            UpdateCapability();
        }

        public void Update(ReceiverCard receiver, AddFrequencyModel model)
        {
            // Rebinds to the currently selected chip before reloading the registers.
            Chip = (Chip_SM16239)ConstValue.NowSelectChipCommon;
            FrequencyModel = model;

            UpdateReceiverCardToUIParam();

            UpdateCapability();
        }

        public override void UpdateReceiverCardToUIParam()
        {
            // Gray/reference is loaded before the refresh count, so a changed count's save uses
            // the stored choice; the GCLK clock is derived after the divider is read.
            base.UpdateReceiverCardToUIParam();

            UpdateLowGrayHighRefLab();
            UpdateRefreshNum();
            UpdateFreqDivFactorP();
            UpdateGclkClock();
            UpdateGclkNumLines();
        }

        public override void SaveUIParamToReceiverCard()
        {
            base.SaveUIParamToReceiverCard();

            // Writes every register-backed property back to the card; register 1 is recomputed by
            // both of the first two calls.
            SaveLowGrayHighRef();
            SaveRefreshNum();
            SavePLLN();
            SaveLineGclkTime();
            SaveGrayDepth();
        }

        public override AddFrequencyModel GetFrequencyModel()
        {
            var chip = (Chip_SM16239)ConstValue.NowSelectChipCommon;
            // Locates this instance in the chip's capability list and returns the frequency
            // default at the same position, or null when absent.
            var index = chip.CardParam.IndexOf(this);
            if (index < 0)
                return null;

            return chip.FrequencyDefaults[index];
        }

        /// <summary>
        /// 将扫描数写入寄存器
        /// </summary>
        public override void SetScanCountToRegister(List<Register> registers, ushort index = 0, byte startBit = 5, byte endBit = 0)
        {
            if (registers == null || registers.Count < 1)
                return;
            // Writes the module scan type minus one into bits 5..0 of register 0, e.g. a scan type
            // of 16 stores 15.
            var count = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleScanType - 1;
            WriteRegisterHelper.SaveRegister(_receiverCard, registers, RGBType.RGB, 0, 5, 0, (uint)count);
        }

        /// <summary>
        /// 计算能力
        /// </summary>
        public override void UpdateCapability(float vsfreq = -1)
        {
            // Frequency precedence: a positive vsfreq argument, then the model's fixed value, then
            // 60; with no chip the calculator is always given 60.
            float tempFresh = 60;
            if (FrequencyModel != null)
            {
                tempFresh = FrequencyModel.FixedValue;
            }
            if (receiverCard == null)
                return;
            if (vsfreq > 0)
            {
                tempFresh = vsfreq;
            }
            var vsFreq = this.Chip == null ? 60 : tempFresh;
            _caculator.UpdateCapability<ModuleChipType>(new object[] { receiverCard, vsFreq, false });
            // Refresh rate is refreshes per frame times the frame frequency, e.g. 8 times 60 gives
            // 480.
            RefreshRate = (int)(receiverCard.ConstData.CapabilityParam.RefNumPerVs * tempFresh);
            // The calculator's fraction is shown as a percentage, e.g. 0.85 becomes 85.
            BrightEfficiency = (decimal)(receiverCard.ConstData.CapabilityParam.BrightEfficiency * 100);
            // Taking gray depth from the calculator result overrides whatever the user entered.
            GrayDepth = (int)receiverCard.ConstData.CapabilityParam.GrayDepth;//灰度深度以实际为准
            UpdateGclkClock();
            SetControlStatus();
        }

        /// <summary>
        /// 设置控件状态
        /// </summary>
        public override void SetControlStatus()
        {
            // Error marking is suspended while a send is in progress.
            if (!CommonConstValue.Instance.IsSending)
                SetControlRed();
        }

        /// <summary>
        /// 寄存器刷新重新计算资料，供能力计算参照
        /// </summary>
        /// <param name="vsfreq"></param>
        public override void RegisterUpdateCapability(float vsfreq = -1)
        {

            // Recalculates only when the cabinet has module info, the frequency matches this
            // instance's model and the card's selected chip has the same mode name as this one.
            if (_receiverCard.ConstData.CabinetConstructionInfo == null || _receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos == null)
                return;
            if (vsfreq != FrequencyModel.FixedValue)
                return;
            var chipNow = _receiverCard.ChipList?[_receiverCard.SelectChipModelIndex] as ChipCommon.Interfaces.IChipCommon;
            var chipTemp = Chip as ChipCommon.Interfaces.IChipCommon;
            if (chipNow == null || chipTemp == null || chipNow.ModeName != chipTemp.ModeName)
                return;
            // Register data is synced before capability is recomputed, so the calculation uses the
            // refreshed registers.
            SyncRegisterData();
            UpdateCapability();
        }

        public void ClearReferences()
        {
            // After this, the save and update helpers that check receiverCard do nothing.
            receiverCard = null;
            Chip = null;
            FrequencyModel = null;
        }

    }
}
