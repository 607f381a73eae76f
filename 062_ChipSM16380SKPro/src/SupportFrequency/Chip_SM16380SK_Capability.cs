/*
 * Exposes one chip's receiver-card frequency settings to a WPF page: the clock divider
 * coefficient, refresh count, low-gray high-refresh, row-scan gray scale and the DCLK choices.
 * Init stores the registers, chip and frequency model, builds the option lists on the first call,
 * then reads registers into the bindable properties and recomputes capability. Setting a property
 * writes its register for R, G and B through RegisterAddressHelper, then calls UpdateCapability.
 * UpdateCapability runs the calculator, derives refresh rate, brightness efficiency, GCLK
 * frequency and gray depth, and flags controls red. Refresh count and low-gray high-refresh are
 * coupled: the refresh code limits which low-gray values are allowed, and both feed one combined
 * register.
 */
using System;
using System.Collections.Generic;
using ChipCommon.Attributes;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Params;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using Nova.SampleFrameWork.UI.Wpf.Controls;
using System.Collections.ObjectModel;
using ChipCommon.Enums;
using Chip_SM16380SK_Pro.SupportFrequency2_1;
using Chip_SM16380SK_Pro.Utils;

namespace Chip_SM16380SK_Pro.SupportFrequency
{
    #region Oe6成,【新增控制卡UI】2_1_7_1

    /// <summary>
    /// The attribute names an extended UI control by its full type name string.
    /// </summary>
    [ChipChild("Chip_SM16380SK_Pro.ExtendUI.UC_SM16380SK_Extend")]
    public class Chip_SM16380SK_Capability : Chip_CapabilityBaseV2_1
    {
        /// <summary>
        /// Defaults apply until Init reads the registers: coefficient 5, refresh 64, row-scan 32,
        /// low-gray 1. The option lists stay empty until Init runs with isFirst set.
        /// </summary>
        public Chip_SM16380SK_Capability()
        {
            _chip = null;
            _caculator = new Chip_SM16380SK_Caculator();

            _freqCoeff = 5;
            _freqCoeff_ItemSourse = new ObservableCollection<int>();

            _refreshNum = 64;
            _refreshNum_ItemSourse = new ObservableCollection<int>();

            _rowScanGrayScale = 32;

            _lowGrayHighRefresh = 1;
            _lowGrayHighRefresh_ItemSourse = new ObservableCollection<int>();

            // Removing the handler before adding it keeps this instance subscribed at most once.
            // ClearReferences removes it again.
            Common.Params.ConstValue.SwitchLanguage -= UpdateLanguage;
            Common.Params.ConstValue.SwitchLanguage += UpdateLanguage;
        }

        #region private field

        /// <summary>
        /// Set by Init and cleared by ClearReferences. UpdateCapability only checks it for null.
        /// </summary>
        private object _chip;

        private readonly Chip_SM16380SK_Caculator _caculator;

        private int _grayDepth;
        private int _grayDepth18Bit;

        /// <summary>
        /// User-facing coefficient from 1 to 8. The divider register stores it minus one.
        /// </summary>
        private int _freqCoeff;
        private ObservableCollection<int> _freqCoeff_ItemSourse;

        private float _gclkFreq;

        /// <summary>
        /// Refresh count from 32, 64 or 128. GetRefreshNumRegCode turns these into register codes
        /// 2, 0 and 3.
        /// </summary>
        private int _refreshNum;
        private ObservableCollection<int> _refreshNum_ItemSourse;

        /// <summary>
        /// Row-scan gray scale. It is clamped to 8..128 when read from the register, and
        /// SaveLineGclkTime also derives a range code from it.
        /// </summary>
        private byte _rowScanGrayScale;

        private int _lowGrayHighRefresh;
        private ObservableCollection<int> _lowGrayHighRefresh_ItemSourse;

        #endregion

        #region public method

        /// <summary>
        /// After this call UpdateCapability returns at once, because _chip is null, until Init runs
        /// again.
        /// </summary>
        public void ClearReferences()
        {
            _chip = null;
            FrequencyModel = null;
            Common.Params.ConstValue.SwitchLanguage -= UpdateLanguage;
        }


        /// <summary>
        /// Empty, since this class has no language-dependent text to refresh.
        /// </summary>
        public override void UpdateLanguage()
        {

        }

        #endregion

        #region public attribute

        /// <summary>
        ///  灰度级数 ---用于数据列表展示
        /// </summary>
        public int GrayDepth
        {
            get { return _grayDepth; }
            set { SetProperty(ref _grayDepth, value, "GrayDepth"); }
        }

        /// <summary>
        /// Filled alongside GrayDepth in UpdateCapability, which passes both property names to the
        /// base helper.
        /// </summary>
        public int GrayDepth18Bit
        {
            get { return _grayDepth18Bit; }
            set { SetProperty(ref _grayDepth18Bit, value, "GrayDepth18Bit"); }
        }

        /// <summary>
        /// GCLK频率
        /// </summary>
        public float GclkFreq
        {
            get { return _gclkFreq; }
            set { SetProperty(ref _gclkFreq, value, "GclkFreq"); }
        }

        /// <summary>
        /// 系数
        /// </summary>
        public int FreqCoeff
        {
            get { return _freqCoeff; }
            set
            {
                // The callback writes the divider register and then recomputes capability.
                // Assigning the property from UpdateFreqCoeffFromRegister therefore writes the
                // register back as well.
                SetProperty(ref _freqCoeff, value, "FreqCoeff", () =>
                {
                    SaveFreqDivFactorP();
                    UpdateCapability();
                });
            }
        }

        public ObservableCollection<int> FreqCoeff_ItemSourse
        {
            get { return _freqCoeff_ItemSourse; }
            set { SetProperty(ref _freqCoeff_ItemSourse, value, "FreqCoeff_ItemSourse"); }
        }

        public int RefreshNum
        {
            get { return _refreshNum; }
            set
            {
                // Order matters. Save the new refresh code, which also rewrites the combined
                // register. Then rebuild the allowed low-gray list for that code and re-apply the
                // current low-gray value, which falls back to the first item if not allowed.
                // Example: switching to 32 leaves the list {1}, so a low-gray of 4 becomes 1.
                SetProperty(ref _refreshNum, value, "RefreshNum", () =>
                {
                    SaveRefreshNum();
                    InitLowGrayHighRefreshItemSourse();
                    UpdateLowGrayHighRefreshFromSource();
                    UpdateCapability();
                });
            }
        }

        public ObservableCollection<int> RefreshNum_ItemSourse
        {
            get { return _refreshNum_ItemSourse; }
            set { SetProperty(ref _refreshNum_ItemSourse, value, "RefreshNum_ItemSourse"); }
        }

        /// <summary>
        /// 行扫描灰阶
        /// </summary>
        public byte RowScanGrayScale
        {
            get { return _rowScanGrayScale; }
            set
            {
                // Saving writes both the line GCLK count and its derived range code.
                SetProperty(ref _rowScanGrayScale, value, "RowScanGrayScale", () =>
                {
                    SaveLineGclkTime();
                    UpdateCapability();
                });
            }
        }

        /// <summary>
        /// 低灰高刷
        /// </summary>
        public int LowGrayHighRefresh
        {
            get { return _lowGrayHighRefresh; }
            set
            {
                // Saving also rewrites the combined refresh/low-gray register using the current
                // refresh code.
                SetProperty(ref _lowGrayHighRefresh, value, "LowGrayHighRefresh", () =>
                {
                    SaveLowGrayHighRef();
                    UpdateCapability();
                });
            }
        }

        public ObservableCollection<int> LowGrayHighRefresh_ItemSourse
        {
            get { return _lowGrayHighRefresh_ItemSourse; }
            set { SetProperty(ref _lowGrayHighRefresh_ItemSourse, value, "LowGrayHighRefresh_ItemSourse"); }
        }

        /// <summary>
        /// 2-4线-奇数行，第4列空
        /// </summary>
        public int Line2Col4Empty { get; set; }

        /// <summary>
        /// 3线#奇数*行，第3列空
        /// </summary>
        public int Line3Col3Empty { get; set; }

        /// <summary>
        /// 3线#奇数*行，第4列空
        /// </summary>
        public int Line3Col4Empty { get; set; }

        /// <summary>
        /// 4线-奇数行,第4列空
        /// </summary>
        public int Line4Col4Empty { get; set; }

        #endregion

        #region public overrides
        /// <summary>
        /// 初始化列表资源
        /// </summary>
        public override void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel,
            bool isFirst = true)
        {
            // Registers is assigned first because every later read and save step uses it.
            Registers = regs;
            _chip = chipTemp;
            FrequencyModel = frequencyModel;

            // Option lists are built only on the first Init; later calls reuse them and only
            // re-read registers.
            if (isFirst)
            {
                InitDclkItemList();
                InitDclkPhaseItemList();
                InitFreqCoeffItemSourse();
                InitRefreshNumItemSourse();
                InitLowGrayHighRefreshItemSourse();
            }

            // Reading the registers assigns properties whose callbacks save and recompute. The
            // final UpdateCapability then recomputes once more with all values in place.
            UpdateReceiverCardToUIParam();
            UpdateCapability();
        }

        /// <summary>
        /// Dclk下拉项：125MHz按64~4分频，低于2MHz的不列出
        /// </summary>
        public override void InitDclkItemList()
        {
            DclkClock_ItemSourse.Clear();

            // Divisors run from 64 down to 4 against a 125 MHz base.
            byte maxDclkCode = 4; //最大值对应的register value = 4
            byte minDclkCode = 64; //最小值对应的register value = 64
            List<KeyAndValue> list = new List<KeyAndValue>();//list返回用来存dclk下拉项值
            List<string> listStr = new List<string>();//listStr用来存上面list对应的显示名称
            // Trace: 125/64 = 1.95 and 125/63 = 1.98 are skipped as below 2 MHz. 125/62 = 2.016
            // gives "2.02", and 125/4 gives "31.25". The key is the divisor, and text already
            // listed is not added twice.
            for (int i = minDclkCode; i >= maxDclkCode; i--)
            {
                float a_dclk = 125.0f / i;//dclk=125/divFactor;
                if (a_dclk < 2) continue;//低于2M的跳过
                var sa_dclk = a_dclk.ToString("f2");
                if (!listStr.Contains(sa_dclk))//查重
                {
                    list.Add(new KeyAndValue { Key = i, Value = sa_dclk, DispalyName = sa_dclk + " MHz" });//存入dclk下拉项
                    listStr.Add(sa_dclk);
                }
            }

            // The list is replaced with a new collection rather than filled item by item.
            DclkClock_ItemSourse = new ObservableCollection<KeyAndValue>(list);
        }

        private void InitFreqCoeffItemSourse()
        {
            var ys = new List<int>();

            // Coefficients 1 through 8 in ascending order.
            for (int i = 1; i <= 8; i++)
            {
                ys.Add(i);
            }

            FreqCoeff_ItemSourse = new ObservableCollection<int>(ys);
        }

        private void InitRefreshNumItemSourse()
        {
            RefreshNum_ItemSourse = new ObservableCollection<int>(new List<int> { 32, 64, 128 });
        }

        private void InitLowGrayHighRefreshItemSourse()
        {
            var ys = new List<int>();

            // Uses the current _refreshNum, so the refresh count must already be set before this
            // runs.
            var refCode = GetRefreshNumRegCode(_refreshNum);

            // Code 0 (refresh 64) allows 1 and 2. Code 2 (refresh 32) allows only 1. Any other
            // code (refresh 128) allows 1, 2 and 4.
            switch (refCode)
            {
                case 0:
                    ys.Add(1);
                    ys.Add(2);
                    break;
                case 2:
                    ys.Add(1);
                    break;
                default:
                    ys.Add(1);
                    ys.Add(2);
                    ys.Add(4);
                    break;
            }

            LowGrayHighRefresh_ItemSourse = new ObservableCollection<int>(ys);
        }

        /// <summary>
        /// 更新页面UI参数
        /// </summary> 
        public override void UpdateReceiverCardToUIParam()
        {
            base.UpdateReceiverCardToUIParam();

            // Without a receiver card or registers there is nothing to read, so the properties
            // keep their current values.
            if (_receiverCard == null || Registers == null) return;

            // The refresh count is read before the low-gray list is rebuilt, and the list before
            // the low-gray value, because that value is checked against the list.
            UpdateFreqCoeffFromRegister();
            UpdateRefreshNumFromRegister();
            InitLowGrayHighRefreshItemSourse();
            UpdateLowGrayHighRefreshFromRegister();
            UpdateRowScanGrayScaleFromRegister();
            UpdateGclkFreq();
        }

        private void UpdateFreqCoeffFromRegister()
        {
            // The register holds coefficient minus one, so a stored 4 reads as 5. A result outside
            // 1..8 falls back to the first item, 1.
            var v = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.FreqDivFactorP, RGBType.R) + 1;

            if (FreqCoeff_ItemSourse != null && FreqCoeff_ItemSourse.Contains(v))
            {
                FreqCoeff = v;
            }
            else if (FreqCoeff_ItemSourse != null && FreqCoeff_ItemSourse.Count > 0)
            {
                FreqCoeff = FreqCoeff_ItemSourse[0];
            }
        }

        private void UpdateRefreshNumFromRegister()
        {
            var regVal = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.RefreshNum, RGBType.R);

            int refreshNum;
            // Code 0 maps to 64 and code 2 to 32. Every other code, including 3, maps to 128.
            switch (regVal)
            {
                case 0:
                    refreshNum = 64;
                    break;
                case 2:
                    refreshNum = 32;
                    break;
                default:
                    refreshNum = 128;
                    break;
            }

            if (RefreshNum_ItemSourse != null && RefreshNum_ItemSourse.Contains(refreshNum))
            {
                RefreshNum = refreshNum;
            }
            else if (RefreshNum_ItemSourse != null && RefreshNum_ItemSourse.Count > 0)
            {
                RefreshNum = RefreshNum_ItemSourse[0];
            }
        }

        private void UpdateLowGrayHighRefreshFromRegister()
        {
            var regVal = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.LowGrayHighRef, RGBType.R);

            int val;
            // Register values 2 and 4 pass through unchanged. Anything else, including 0 and 1,
            // reads as 1.
            switch (regVal)
            {
                case 2:
                    val = 2;
                    break;
                case 4:
                    val = 4;
                    break;
                default:
                    val = 1;
                    break;
            }

            ApplyLowGrayHighRefreshValue(val);
        }

        private void UpdateLowGrayHighRefreshFromSource()
        {
            ApplyLowGrayHighRefreshValue(_lowGrayHighRefresh);
        }

        /// <summary>
        /// With no allowed values the property is left unchanged. Otherwise a disallowed value is
        /// replaced by the first allowed one.
        /// </summary>
        private void ApplyLowGrayHighRefreshValue(int value)
        {
            if (LowGrayHighRefresh_ItemSourse == null || LowGrayHighRefresh_ItemSourse.Count == 0)
            {
                return;
            }

            if (LowGrayHighRefresh_ItemSourse.Contains(value))
            {
                LowGrayHighRefresh = value;
            }
            else
            {
                LowGrayHighRefresh = LowGrayHighRefresh_ItemSourse[0];
            }
        }

        private void UpdateRowScanGrayScaleFromRegister()
        {
            var regVal = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.GclkNumLines, RGBType.R);

            // Clamps to 8..128 before the byte cast. A stored 200 reads as 128, and 3 reads as 8.
            if (regVal < 8) regVal = 8;
            if (regVal > 128) regVal = 128;

            RowScanGrayScale = (byte)regVal;
        }


        public override void SaveUIParamToReceiverCard()
        {
            base.SaveUIParamToReceiverCard();

            // Writes all four setting groups after the base class saves its own.
            SaveFreqDivFactorP();
            SaveRefreshNum();
            SaveLowGrayHighRef();
            SaveLineGclkTime();
        }

        private void SaveFreqDivFactorP()
        {
            // A coefficient of zero or less writes nothing. Otherwise, for example, 5 is stored as
            // 4 in R, G and B.
            if (_receiverCard == null || Registers == null || _freqCoeff <= 0) return;

            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.FreqDivFactorP, RGBType.R,
                (uint)(_freqCoeff - 1));
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.FreqDivFactorP, RGBType.G,
                (uint)(_freqCoeff - 1));
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.FreqDivFactorP, RGBType.B,
                (uint)(_freqCoeff - 1));
        }

        private void SaveRefreshNum()
        {
            if (_receiverCard == null || Registers == null) return;

            var refCode = GetRefreshNumRegCode(_refreshNum);

            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.RefreshNum, RGBType.R, refCode);
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.RefreshNum, RGBType.G, refCode);
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.RefreshNum, RGBType.B, refCode);

            // The combined register depends on the new refresh code, so it is rewritten after the
            // code itself.
            UpdateRefLowGrayHighRef(refCode);
        }

        private void SaveLowGrayHighRef()
        {
            if (_receiverCard == null || Registers == null) return;

            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.LowGrayHighRef, RGBType.R, (uint)_lowGrayHighRefresh);
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.LowGrayHighRef, RGBType.G, (uint)_lowGrayHighRefresh);
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.LowGrayHighRef, RGBType.B, (uint)_lowGrayHighRefresh);

            // Uses the current refresh code so the combined register matches the new low-gray
            // value.
            UpdateRefLowGrayHighRef(GetRefreshNumRegCode(_refreshNum));
        }

        private void SaveLineGclkTime()
        {
            if (_receiverCard == null || Registers == null) return;

            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.GclkNumLines, RGBType.R, _rowScanGrayScale);
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.GclkNumLines, RGBType.G, _rowScanGrayScale);
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.GclkNumLines, RGBType.B, _rowScanGrayScale);

            byte range;
            // Range codes: 17–32 gives 1, 33–64 gives 2, 65–128 gives 3. Anything else, such as
            // 8–16, gives 0. Example: the default 32 gives 1.
            if (_rowScanGrayScale >= 17 && _rowScanGrayScale <= 32) range = 1;
            else if (_rowScanGrayScale >= 33 && _rowScanGrayScale <= 64) range = 2;
            else if (_rowScanGrayScale >= 65 && _rowScanGrayScale <= 128) range = 3;
            else range = 0;

            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.LineGclkRange, RGBType.R, range);
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.LineGclkRange, RGBType.G, range);
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.LineGclkRange, RGBType.B, range);
        }

        private void UpdateRefLowGrayHighRef(byte refreshCode)
        {
            int value;
            // Refresh code 2 (32) always writes 2. Code 0 (64) writes 2 when low-gray is 2,
            // otherwise 0. Other codes (128) map low-gray 1 to 3, 2 to 0 and anything else, such
            // as 4, to 2. One write covers RGB together.
            if (refreshCode == 2)
            {
                value = 2;
            }
            else if (refreshCode == 0)
            {
                value = _lowGrayHighRefresh == 2 ? 2 : 0;
            }
            else
            {
                switch (_lowGrayHighRefresh)
                {
                    case 1:
                        value = 3;
                        break;
                    case 2:
                        value = 0;
                        break;
                    default:
                        value = 2;
                        break;
                }
            }

            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.RefLowGrayHighRef, RGBType.RGB, (uint)value);
        }

        /// <summary>
        /// Inverse of the mapping in UpdateRefreshNumFromRegister: 32 gives 2 and 64 gives 0. Any
        /// other count, such as 128, gives 3.
        /// </summary>
        private static byte GetRefreshNumRegCode(int refreshNum)
        {
            switch (refreshNum)
            {
                case 32:
                    return 2;
                case 64:
                    return 0;
                default:
                    return 3;
            }
        }

        private void UpdateGclkFreq()
        {
            // Trace: DclkUnitCycle 5 gives a DCLK of 25 MHz. With coefficient 5, GclkFreq is
            // 125.00 and GclkUnitCycle is 125/125 = 1. The byte cast truncates any fraction.
            if (_receiverCard == null || _freqCoeff <= 0) return;

            var dclkFreq = 125.0f / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            GclkFreq = float.Parse((dclkFreq * _freqCoeff).ToString("f2"));
            _receiverCard.ConstData.CapabilityParam.GclkUnitCycle = (byte)(125.0f / (dclkFreq * _freqCoeff));
        }

        public override void SetScanCountToRegister(List<Register> registers, ushort index = 0, byte startBit = 5, byte endBit = 0)
        {
            if (registers == null || registers.Count < 1) return;
            // The scan type minus one is written to the ScanCount register across RGB.
            var value = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleScanType - 1;

            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.ScanCount, RGBType.RGB, (uint)value);
        }

        /// <summary>
        ///     得到频率能力
        /// </summary>
        public override ChipCommon.Model.AddFrequencyModel GetFrequencyModel()
        {
            // Returns null when no chip is selected, and throws when the selected chip is not an
            // SM16380SK.
            if (ChipCommon.ConstValue.NowSelectChipCommon == null)
            {
                return null;
            }

            var chip = ChipCommon.ConstValue.NowSelectChipCommon as Chip_SM16380SK;
            if (chip == null)
            {
                throw new InvalidOperationException(
                    string.Format("Unsupported chip type: {0}", ChipCommon.ConstValue.NowSelectChipCommon.GetType()));
            }

            // This object's position in the chip's CardParam list picks the matching default
            // frequency model. A position out of range gives null.
            var index = chip.CardParam.IndexOf(this);
            if (index < 0 || index >= chip.FrequencyDefaults.Count) return null;
            return chip.FrequencyDefaults[index];
        }

        #endregion



        #region public 修改避免空参函数

        public override void UpdateCapability(float vsfreq = -1)
        {
            if (_chip == null || _receiverCard == null || Registers == null) return;

            // A vsfreq of -1 means no value was passed. The frequency model's fixed value is used
            // instead, or 60 when there is no model.
            float actualVsfreq = vsfreq != -1 ? vsfreq
                : FrequencyModel != null ? FrequencyModel.FixedValue
                : 60f;

            _caculator.UpdateCapability<ModuleChipType>(_receiverCard, actualVsfreq, false);

            // Refreshes per Vs times the Vs frequency, truncated. For example, 32 at 60 Hz gives
            // 1920.
            RefreshRate =
                (int)(_receiverCard.ConstData.CapabilityParam.RefNumPerVs * actualVsfreq);
            // The calculator's efficiency fraction is scaled to a percentage, so 0.85 becomes 85.
            BrightEfficiency =
                (decimal)(_receiverCard.ConstData.CapabilityParam.BrightEfficiency * 100);

            UpdateGclkFreq();

            GrayDepth = (int)_receiverCard.ConstData.CapabilityParam.GrayDepth;
            UpdateGrayDepthWith18Bit(nameof(GrayDepth), nameof(GrayDepth18Bit));

            SetControlStatus();
        }

        /// <summary>
        /// 仅未发送时更改控件背景色
        /// </summary>
        public override void SetControlStatus()
        {
            // While sending, control colours are left as they are.
            if (!CommonConstValue.Instance.IsSending)
            {
                SetControlRed();
            }
        }

        /// <summary>
        /// 超出频率能力的控件标红
        /// </summary>
        public override void SetControlRed()
        {
            // Controls are found by their bound property name in group 3. Any that are missing
            // come back null and are skipped.
            var bright = ExpandHelper.FindFrequencyControl(nameof(BrightEfficiency), FreqyencyGroupEnum.Grp_3) as NovaTextBlock;

            var gc = ExpandHelper.FindFrequencyControl(nameof(GclkFreq), FreqyencyGroupEnum.Grp_3) as NovaTextBlock;

            var dclk = ExpandHelper.FindFrequencyControl(nameof(DclkClock), FreqyencyGroupEnum.Grp_3) as NovaComboBox;

            if (gc != null)
            {
                // GCLK is marked red when the total GCLK units per scan are fewer than the GCLK
                // count needed per scan.
                gc.IsError = _receiverCard.ConstData.CapabilityParam.TotalGclkUintCountPerScan
                             < _receiverCard.ConstData.CapabilityParam.GclkCountPerScan;
            }

            if (bright != null)
            {
                bright.IsError = BrightEfficiency > 100 || BrightEfficiency < 0;
            }

            if (dclk != null && DclkClock != null && FrequencyModel != null)
            {
                double dclkMin = _caculator.GetDclkFreMin(_receiverCard, FrequencyModel.FixedValue);
                // DCLK is marked red when 125 divided by the chosen divisor is below the
                // calculator's minimum at the fixed frequency. For example, divisor 62 gives 2.016
                // MHz.
                dclk.IsError = (125.0f / DclkClock.Key) < dclkMin;
            }
        }

        /// <summary>
        /// Each of these helpers performs the same steps as the matching property's change
        /// callback.
        /// </summary>
        private void OnFreqCoeffChanged() { SaveFreqDivFactorP(); UpdateCapability(); }
        private void OnRefreshNumChanged() { SaveRefreshNum(); InitLowGrayHighRefreshItemSourse(); UpdateLowGrayHighRefreshFromSource(); UpdateCapability(); }
        private void OnRowScanGrayChanged() { SaveLineGclkTime(); UpdateCapability(); }
        private void OnLowGrayRefChanged() { SaveLowGrayHighRef(); UpdateCapability(); }
        #endregion
    }

    #endregion
}
