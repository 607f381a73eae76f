/*
 * Holds one receiver card's capability settings for this chip and keeps them in step, in both
 * directions, with the card's register list. Init stores the registers, chip and frequency model,
 * builds the combo-box lists on the first call, copies register values into the properties, and
 * then recalculates. The M, N, PartNumPerRef, gray-enhancement and low-gray setters each write
 * their register through a Save method and then call UpdateCapability, and they return early when
 * the value is unchanged. UpdateCapability derives refresh rate, GCLK, gray depth and brightness
 * efficiency, then SetControlStatus marks out-of-range controls and may force flags off.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using Chip_CFD455J_ND_Pro.Utils;
using ChipCommon.Attributes;
using ChipCommon.Interfaces;
using Common.Log;
using GalaSoft.MvvmLight;
using Newtonsoft.Json;
using Nova.DMLayer.Common;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using ChipCommon;
using ChipCommon.Enums;
using ChipCommon.Helper;
using ChipCommon.Model;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Common;
using Nova.SampleFrameWork.UI.Wpf.Controls;

namespace Chip_CFD455J_ND_Pro.SupportFrequency2_1
{
    /// <summary>
    /// Chip_CFD455J_ND能力类
    /// </summary>
    [ChipChildAttribute("Chip_CFD455J_ND_Pro.ExtendUI.UC_CFD455J_ND_Extend")]
    public class Chip_CFD455J_ND_Capability : Nova.SelnoTor.Plugins.ChipCommon.Abstracts.Chip_CapabilityBaseV2_1
    {
        /// <summary>
        /// Chip object passed to Init. UpdateCapability returns at once while this is null, so
        /// nothing is calculated before Init or after ClearReferences.
        /// </summary>
        private object Chip = null;

        /// <summary>
        ///  This Capability Caculator
        /// </summary>
        private readonly Chip_CFD455J_ND_Caculator _caculator = new Chip_CFD455J_ND_Caculator();

        /// <summary>
        /// 扫描板常量数据
        /// </summary>
        private readonly ReceiverCardConstData _receiverConstData = CommonConstValue.Instance.ReceiverCardInstance.ConstData;

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public Chip_CFD455J_ND_Capability()
        {
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void ClearReferences()
        {
            // After these references are cleared, UpdateCapability does nothing until Init
            // supplies a chip again.
            Chip = null;
            FrequencyModel = null;
        }

        /// <summary>
        /// Option list for the M combo box, filled with 1 to 16 by InitMItemList.
        /// </summary>
        private ObservableCollection<int> _m_ItemSourse;

        /// <summary>
        /// M的下拉列表
        /// </summary>
        public ObservableCollection<int> M_ItemSourse
        {
            get { return _m_ItemSourse; }
            set
            {
                // This is a reference comparison, so assigning the same collection instance again
                // raises no change notification.
                if (_m_ItemSourse == value)
                {
                    return;
                }

                _m_ItemSourse = value;
                RaisePropertyChanged("M_ItemSourse");
            }
        }

        /// <summary>
        /// Option list for the N combo box, filled with 1 to 4 by InitNItemList.
        /// </summary>
        private ObservableCollection<int> _n_ItemSourse;

        /// <summary>
        /// N的下拉列表
        /// </summary>
        public ObservableCollection<int> N_ItemSourse
        {
            get { return _n_ItemSourse; }
            set
            {
                if (_n_ItemSourse == value)
                {
                    return;
                }

                _n_ItemSourse = value;
                RaisePropertyChanged("N_ItemSourse");
            }
        }

        /// <summary>
        /// Option list for PartNumPerRef, holding the powers of two 2, 4, 8 and 16.
        /// </summary>
        private ObservableCollection<int> _partNumPerRef_ItemSourse;

        /// <summary>
        /// PartNumPerRef下拉列表
        /// </summary>
        public ObservableCollection<int> PartNumPerRef_ItemSourse
        {
            get => _partNumPerRef_ItemSourse;
            // Unlike the M and N lists, this setter has no equality check, so every assignment
            // raises a notification.
            set
            {
                _partNumPerRef_ItemSourse = value;
                RaisePropertyChanged("PartNumPerRef_ItemSourse");
            }
        }

        /// <summary>
        /// Refreshed from the card's calculated capability in UpdateCapability. UpdateGrayDepth
        /// then checks this value and writes it to the gray-depth register.
        /// </summary>
        private int _grayDepth;

        /// <summary>
        /// 灰度级数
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
        /// Named as the target property in the UpdateGrayDepthWith18Bit call at the end of
        /// UpdateCapability, alongside GrayDepth.
        /// </summary>
        private int _grayDepth18Bit;

        /// <summary>
        /// 18BIT灰度级数
        /// </summary>
        public int GrayDepth18Bit
        {
            get { return _grayDepth18Bit; }
            set
            {
                if (_grayDepth18Bit == value)
                    return;
                _grayDepth18Bit = value;
                RaisePropertyChanged("GrayDepth18Bit");
            }
        }

        /// <summary>
        /// 占位
        /// </summary>
        public int Line2Col4Empty { get; set; }

        /// <summary>
        /// Frequency text produced by the calculator. SaveGclk strips the "MHz" suffix before
        /// parsing, so "10.4MHz" becomes 10.4.
        /// </summary>
        private string _gclkFreq;

        /// <summary>
        /// Gclk
        /// </summary>
        public string GclkFreq
        {
            get { return _gclkFreq; }
            set
            {
                _gclkFreq = value;
                RaisePropertyChanged("GclkFreq");
                // Every assignment, including the one made during UpdateCapability, pushes the
                // DCLK unit cycle and the parsed target GCLK into the card parameters.
                SaveGclk();
            }
        }

        /// <summary>
        /// The register stores M minus one, so choosing M = 4 writes 3 and a register value of 3
        /// reads back as 4.
        /// </summary>
        private int _m;

        /// <summary>
        /// PWM_Locked_Freq_M
        /// </summary>
        public int M
        {
            get { return _m; }
            set
            {
                if (_m == value)
                {
                    return;
                }

                // The register is saved before UpdateCapability so that the recalculation sees the
                // new value.
                _m = value;
                RaisePropertyChanged("M");
                SaveM();
                UpdateCapability();
            }
        }

        /// <summary>
        /// Same off-by-one encoding as M: N from 1 to 4 is stored as 0 to 3.
        /// </summary>
        private int _n;

        /// <summary>
        /// PWM_Locked_Freq_N
        /// </summary>
        public int N
        {
            get { return _n; }
            set
            {
                if (_n == value)
                {
                    return;
                }

                _n = value;
                RaisePropertyChanged("N");
                SaveN();
                UpdateCapability();
            }
        }

        /// <summary>
        /// 行3列4占位
        /// </summary>
        public int Line3Col4Empty { get; set; }

        private int _partNumPerRef;

        /// <summary>
        /// PartNumPerRef
        /// </summary>
        public int PartNumPerRef
        {
            get { return _partNumPerRef; }
            set
            {
                // Assignments made before the option list exists, which is before Init runs with
                // isFirst, are dropped without any effect.
                if (value == _partNumPerRef || PartNumPerRef_ItemSourse == null)
                {
                    return;
                }

                // Only values found in the list are kept. Any other value, for example 6, is
                // stored as 0 by FirstOrDefault.
                _partNumPerRef = PartNumPerRef_ItemSourse.FirstOrDefault(x => x == value);
                RaisePropertyChanged("PartNumPerRef");
                SavePartNumPerRef();
                UpdateCapability();
            }
        }

        /// <summary>
        /// Flag holding 0 or 1. When it is 1, UpdateGrayDepth and SetControlEnable count one bit
        /// less of gray depth.
        /// </summary>
        private int _grayEnhacedMode;

        /// <summary>
        /// 灰度增强
        /// </summary>
        public int GrayEnhacedMode
        {
            get
            {
                return _grayEnhacedMode;
            }
            set
            {
                if (_grayEnhacedMode == value)
                {
                    return;
                }
                _grayEnhacedMode = value;
                RaisePropertyChanged("GrayEnhacedMode");
                SaveGrayEhanced();
                UpdateCapability();
            }
        }

        /// <summary>
        /// Flag holding 0 or 1, kept in the B channel of its register, whereas M, N, PartNumPerRef
        /// and gray enhancement use the G channel.
        /// </summary>
        private int _lowGrayOptimize;

        /// <summary>
        /// 低灰优化
        /// </summary>
        public int LowGrayOptimize
        {
            get
            {
                return _lowGrayOptimize;
            }
            set
            {
                if (_lowGrayOptimize == value)
                {
                    return;
                }
                _lowGrayOptimize = value;
                RaisePropertyChanged("LowGrayOptimize");
                SaveLowGrayOptimize();
                UpdateCapability();
            }
        }
        /// <summary>
        /// 占位
        /// </summary>
        public int Line4Col4Empty { get; set; }

        /// <summary>
        /// 初始化PartNumPerRef下拉列表
        /// </summary>
        private void InitPartNumPerRefList()
        {
            // These are the only counts the register encoding in UpdatePartNumPerRef and
            // SavePartNumPerRef maps to, fields 0 to 3.
            PartNumPerRef_ItemSourse = new ObservableCollection<int>(new int[] { 2, 4, 8, 16 });
        }

        /// <summary>
        /// 初始化N列表
        /// </summary>
        private void InitNItemList()
        {
            N_ItemSourse = new ObservableCollection<int>(new int[] { 1, 2, 3, 4 });
        }

        /// <summary>
        /// 初始化M列表
        /// </summary>
        private void InitMItemList()
        {
            M_ItemSourse = new ObservableCollection<int>();
            // Adds the values 1 to 16 inclusive, matching the 4-bit range of the register after
            // its minus-one offset.
            for (int i = 1; i < 17; i++)
            {
                M_ItemSourse.Add(i);
            }

        }

        /// <summary>
        /// 更新扫描板参数 PartNumPerRef
        /// </summary>
        private void UpdatePartNumPerRef()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0
                || IsItemSourceNullOrEmpty(PartNumPerRef_ItemSourse))
            {
                return;
            }
            // The register holds log2(count) minus one. A field value of 2 gives 2^3 = 8, and 0
            // gives 2; an out-of-list result becomes 0.
            int temp = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.PartNumPerRef);
            byte tmp = (byte)Math.Pow(2, temp + 1);
            // Assigning through the property runs its setter, so a changed value is saved back and
            // triggers a recalculation.
            PartNumPerRef = PartNumPerRef_ItemSourse.FirstOrDefault(x => x == tmp);
        }

        /// <summary>
        /// 更新M
        /// </summary>
        private void UpdateMUI()
        {
            // Guards on the first module info rather than on the M list, which only exists after
            // Init with isFirst.
            if (_receiverCard == null || Registers == null || Registers.Count <= 0
                || _receiverCard.ConstData.CabinetConstructionInfo.ModuleInfos[0] == null)
            {
                return;
            }
            // Adding one reverses the minus-one offset applied in SaveM. Results outside 1 to 16
            // become 0 through FirstOrDefault.
            int m = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.M) + 1;
            M = M_ItemSourse.FirstOrDefault(x => x == m);
        }

        /// <summary>
        /// 更新N
        /// </summary>
        private void UpdateNUI()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0
                || N_ItemSourse == null)
            {
                return;
            }
            // Adds one to reverse SaveN's offset. A register value of 0 selects N = 1.
            int value = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.N) + 1;
            N = N_ItemSourse.FirstOrDefault(x => x == value);
        }

        /// <summary>
        /// 更新灰度增强 GrayEnhaced
        /// </summary>
        private void UpdateGrayEhanced()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
            {
                return;
            }
            // Uses the raw register value with no list lookup, unlike M, N and PartNumPerRef.
            GrayEnhacedMode = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.GrayEhanced);
        }

        /// <summary>
        /// 更新低灰优化 LowGrayOptimize
        /// </summary>
        private void UpdateLowGrayOptimize()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
            {
                return;
            }
            // Reads the B channel, which is the same channel SaveLowGrayOptimize writes.
            LowGrayOptimize = RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.LowGrayOptimize, RGBType.B);
        }

        /// <summary>
        /// 保存扫描板参数PartNumPerRef
        /// </summary>
        private void SavePartNumPerRef()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
            {
                return;
            }
            // SubFields receives the plain count, for example 8, while the register receives the
            // encoded exponent log2(8) - 1 = 2.
            _receiverCard.ConstData.CapabilityParam.SubFields = (uint)_partNumPerRef;
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.PartNumPerRef, RGBType.G, (uint)Math.Log(PartNumPerRef, 2) - 1);
        }

        /// <summary>
        /// 保存Gclk参数
        /// </summary>
        public void SaveGclk()
        {
            // Requires a DCLK selection from the base class and a non-null frequency text.
            if (_receiverCard == null || DclkClock == null || _gclkFreq == null)
            {
                return;
            }
            // The selected DclkClock key is the unit cycle. SetControlRed divides 125 by the same
            // key.
            _receiverCard.ConstData.CapabilityParam.GclkUnitCycle = (uint)DclkClock.Key;
            // If the stripped text does not parse, TargetGclk keeps its previous value while the
            // unit cycle is still updated.
            string value = _gclkFreq.Replace("MHz", "");
            if (float.TryParse(value, out float gclkTmp))
            {
                _receiverCard.ConstData.CapabilityParam.TargetGclk = gclkTmp;
            }
        }

        /// <summary>
        /// 保存扫描板参数M
        /// </summary>
        private void SaveM()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
            {
                return;
            }
            // Writes M minus one to the G channel, so M = 16 writes 15.
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.M, RGBType.G, (uint)(_m - 1));
        }

        /// <summary>
        /// 保存扫描板参数N
        /// </summary>
        private void SaveN()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
            {
                return;
            }
            // Writes N minus one to the G channel.
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.N, RGBType.G, (uint)(_n - 1));
        }

        /// <summary>
        /// 保存扫描板参数灰度增强
        /// </summary>
        private void SaveGrayEhanced()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
            {
                return;
            }

            // Writes the enhancement flag unchanged to the G channel.
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.GrayEhanced, RGBType.G, (uint)GrayEnhacedMode);
        }

        /// <summary>
        /// 保存扫描板参数低灰优化
        /// </summary>
        private void SaveLowGrayOptimize()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
            {
                return;
            }
            // Writes the flag to the B channel, the same channel UpdateLowGrayOptimize reads.
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.LowGrayOptimize, RGBType.B, (uint)LowGrayOptimize);
        }


        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="chipTemp">芯片</param>
        /// <param name="regs">寄存器组</param>
        /// <param name="frequencyModel">频率模型</param>
        /// <param name="isFirst">是否首次初始化下拉列表</param>
        public override void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel, bool isFirst = true)
        {
            // The references are stored first because every Update and Save helper returns early
            // while Registers is null.
            Registers = regs;
            Chip = chipTemp;
            FrequencyModel = frequencyModel;
            // Calls with isFirst false keep the existing option lists and the items already
            // selected in the UI.
            if (isFirst)
            {
                // 初始化下拉列表
                InitDclkItemList();
                InitDclkPhaseItemList();
                InitNItemList();
                InitMItemList();
                InitPartNumPerRefList();
            }
            
            // 将界面赋值
            UpdateReceiverCardToUIParam();
            // A final recalculation once all register values are loaded. Each setter that changed
            // during loading has already recalculated once.
            UpdateCapability();
        }

        /// <summary>
        /// 设置扫描板寄存器值
        /// 设置扫描板ScanCount
        /// </summary>
        /// <param name="registers">寄存器</param>
        /// <param name="index">扫描板序号</param>
        /// <param name="startBit">开始位</param>
        /// <param name="endBit">结束位</param>
        public override void SetScanCountToRegister(List<Register> registers, ushort index = 0, byte startBit = 5, byte endBit = 0)
        {
            // Checks the registers parameter, while the save below writes to the Registers
            // property.
            if (_receiverCard == null || registers == null || registers.Count <= 0)
            {
                return;
            }
            // Stores the scan type minus one, masked to six bits. A value of 32 writes 31, and 0
            // wraps to 63.
            int temp = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleScanType;
            byte value = (byte)((temp - 1) & 0x3F);

            // 将值保存到RegisterModel
            RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.ScanCount, RGBType.G, value);
        }

        /// <summary>
        /// 获取默认频率
        /// </summary>
        /// <returns>频率控件值</returns>
        public override AddFrequencyModel GetFrequencyModel()
        {
            int index;
            // The selected chip's type decides which class's lists are searched. This capability's
            // position in CardParam indexes the FrequencyDefaults list.
            if (ChipCommon.ConstValue.NowSelectChipCommon is SupportFrequency3_1.Chip_CFD455J_ND)
            {
                Chip_CFD455J_ND_Pro.SupportFrequency3_1.Chip_CFD455J_ND curr =
                (Chip_CFD455J_ND_Pro.SupportFrequency3_1.Chip_CFD455J_ND)ChipCommon.ConstValue.NowSelectChipCommon;
                index = curr.CardParam.IndexOf(this);
                // Returns null when this capability is not in CardParam or there are fewer
                // defaults than cards.
                if (index < 0 || index >= curr.FrequencyDefaults.Count)
                {
                    return null;
                }

                return curr.FrequencyDefaults[index];
            }

            // Any other selected chip must be this version's Chip_CFD455J_ND, because the explicit
            // cast requires it.
            Chip_CFD455J_ND curr1 =
                (Chip_CFD455J_ND)ChipCommon.ConstValue.NowSelectChipCommon;
            index = curr1.CardParam.IndexOf(this);
            if (index < 0 || index >= curr1.FrequencyDefaults.Count)
            {
                return null;
            }

            return curr1.FrequencyDefaults[index];
        }

        /// <summary>
        /// 保存界面参数到扫描板对象
        /// </summary>
        public override void SaveUIParamToReceiverCard()
        {
            if (_receiverCard == null)
            {
                return;
            }
            // The base class saves its parameters first, then the chip-specific registers and GCLK
            // settings are written.
            base.SaveUIParamToReceiverCard();

            SaveM();
            SaveN();
            SaveGclk();
            SavePartNumPerRef();
            SaveGrayEhanced();
        }

        /// <summary>
        /// 使用扫描板属性更新界面
        /// </summary>
        public override void UpdateReceiverCardToUIParam()
        {
            // PartNumPerRef is read first, then M, N and the two gray flags. Each goes through its
            // setter; the base class values are refreshed last.
            UpdatePartNumPerRef();
            UpdateMUI();
            UpdateNUI();
            UpdateGrayEhanced();
            UpdateLowGrayOptimize();
            base.UpdateReceiverCardToUIParam();
        }

        /// <summary>
        /// 更新界面上的参数(灰度级数，频率，行周期)
        /// <param name="vsfreq">刷新率</param>
        /// </summary>
        public override void UpdateCapability(float vsfreq = -1)
        {
            // Frame rate defaults to 60. The frequency model's fixed value overrides it, and a
            // vsfreq argument other than -1 overrides both.
            float cardVsFreq = 60;
            if (Chip == null || _receiverCard == null || Registers == null)
            {
                return;
            }

            if (FrequencyModel != null)
            {
                cardVsFreq = FrequencyModel.FixedValue;
            }

            if (vsfreq != -1)
            {
                cardVsFreq = vsfreq;
            }

            // 由寄存器更新到扫描板
            _caculator.UpdateCapability<ModuleChipType>(_receiverCard, cardVsFreq, false);

            try
            {
                // This flag is raised while the derived properties are assigned. The DivideByZero
                // handler clears it as well as the normal path.
                CommonConstValue.Instance.IsCaculateChipParam = true;
                // Refresh rate is refreshes per frame times frame rate, so 16 refreshes per frame
                // at 60 gives 960.
                RefreshRate = (int)(_receiverCard.ConstData.CapabilityParam.RefNumPerVs * cardVsFreq);
                // The DCLK frequency passed in is 125 divided by the unit cycle, so a unit cycle
                // of 5 gives 25.
                GclkFreq = _caculator.GetGclkFreq(_receiverCard, 125.0f / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle);
                GrayDepth = (int)_receiverCard.ConstData.CapabilityParam.GrayDepth;
                if (_receiverConstData.CapabilityParam.BrightEfficiency > 0)
                {
                    // Converts the efficiency fraction to a percent with two decimals, so 0.8567
                    // becomes 85.67.
                    BrightEfficiency = decimal.Parse((_receiverCard.ConstData.CapabilityParam.BrightEfficiency * 100).ToString("f2"));
                }
                CommonConstValue.Instance.IsCaculateChipParam = false;
            }
            catch (DivideByZeroException divE)
            {
                // 异常一般是 PART_NUM_PER_REF 值为0导致计算出问题
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "Chip_CFD455J_ND_Capability.UpdateCapability",
                    Content = "计算参数错误, Exception=" + divE.StackTrace,
                    ErrLevel = ErrLevel.Error
                });
                CommonConstValue.Instance.IsCaculateChipParam = false;
            }

            // Runs after the try block, so it also runs when the calculation failed and GrayDepth
            // kept its old value.
            this.UpdateGrayDepthWith18Bit("GrayDepth", "GrayDepth18Bit");
            SetControlStatus();
        }

        /// <summary>
        /// 设置控件状态（高亮提示此处参数不合理）
        /// </summary>
        public override void SetControlStatus()
        {
            // No highlighting or forced changes are made while sending is in progress.
            if (CommonConstValue.Instance.IsSending)
            {
                return;
            }
            // UpdateGrayDepth returns false for an out-of-range depth, which turns the error
            // highlight on. It also writes the gray-depth register as a side effect.
            SetGrayDepthControlRead(!UpdateGrayDepth());
            SetControlRed();
            SetControlEnable();
        }

        /// <summary>
        ///  由寄存器更新界面能力Capability
        /// </summary>
        public override void RegisterUpdateCapability(float vsfreq = -1)
        {
            // This chip only logs here and does not calculate capability from registers.
            LogHelper.WriteLog(new MsgInfo
            {
                Caption = "CFD455J_ND RegisterUpdateCapability无需实现",
                Content = "返回默认值0",
                ErrLevel = ErrLevel.Info
            });

            // 本构架下未实现该接口由寄存器计算界面能力，其他芯片类请一定要注意实现
        }
        /// <summary>
        /// Checks GrayDepth against the range allowed for the current PartNumPerRef, clamps it, and
        /// writes the register. For example, count 4, depth 15 and enhancement on gives 14, which
        /// is valid and writes 16 - 14 = 2. Count 16 with depth 16 is invalid, clamps to 14 and
        /// writes 0.
        /// </summary>
        private bool UpdateGrayDepth()
        {
            if (_receiverCard == null || Registers == null || Registers.Count <= 0)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "灰度级数爆红寄存器为空",
                    Content = "Function = UpdateGrayDepth",
                    ErrLevel = ErrLevel.Warning
                });
                return false;
            }
            int realGrayDepth;
            // Enhancement accounts for one bit, so the limits below are checked against depth
            // minus one.
            realGrayDepth = GrayEnhacedMode == 1 ? GrayDepth - 1 : GrayDepth;
            // The card keeps the unadjusted GrayDepth, not the enhancement-reduced value.
            _receiverCard.ConstData.CapabilityParam.GrayDepth = (uint)GrayDepth;
            bool result;
            // Counts 2 and 4 allow 13 to 16 bits. Counts 8 and 16 allow up to 14 bits with no
            // lower bound.
            if (_partNumPerRef < 8)
            {
                result = realGrayDepth <= 16 && realGrayDepth >= 13;
                realGrayDepth = realGrayDepth > 16 ? 16 : realGrayDepth;
                realGrayDepth = realGrayDepth < 13 ? 13 : realGrayDepth;
                RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.GrayDepth, RGBType.G, (uint)(16 - realGrayDepth));
            }
            else
            {
                result = realGrayDepth <= 14;
                realGrayDepth = realGrayDepth > 14 ? 14 : realGrayDepth;
                RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.GrayDepth, RGBType.G, (uint)(14 - realGrayDepth));
            }
            return result;
        }

        /// <summary>
        /// 设置灰度级数是否只读
        /// </summary>
        /// <param name="isRead">只读</param>
        private void SetGrayDepthControlRead(bool isRead)
        {
            // The control is looked up by name in group G2. If it is not found, no highlight is
            // set.
            NovaTextBlock nudGrayDepth = ExpandHelper.FindFrequencyControl("GrayDepth", FreqyencyGroupEnum.G2) as NovaTextBlock;
            if (_receiverCard == null || nudGrayDepth == null)
            {
                return;
            }

            nudGrayDepth.IsError = isRead;
        }
        /// <summary>
        /// 设置频率控件状态（高亮提示此处参数不合理）
        /// </summary>
        public override void SetControlRed()
        {
            if (_receiverCard == null)
            {
                return;
            }
            // 设置Nclk 
            NovaComboBox cmbDclkClock = ExpandHelper.FindFrequencyControl("DclkClock", FreqyencyGroupEnum.G2) as NovaComboBox;
            // The current DCLK frequency comes from the card's unit cycle, while the check below
            // uses the pending combo selection.
            float nclkCurr = 125.0f / _receiverCard.ConstData.CapabilityParam.DclkUnitCycle;
            if (cmbDclkClock != null && DclkClock != null && FrequencyModel != null)
            {
                double nclkMin = _caculator.GetDclkFreMin(_receiverCard, FrequencyModel.FixedValue);
                // Turns red when the selected clock, 125 divided by its key, is below the minimum
                // the calculator gives for the model's frame rate.
                cmbDclkClock.IsError = (125.0f / DclkClock.Key) < nclkMin;
            }

            NovaTextBlock txtBrightEfficiency = ExpandHelper.FindFrequencyControl("BrightEfficiency", FreqyencyGroupEnum.G2) as NovaTextBlock;
            if (txtBrightEfficiency != null)
            {
                // An efficiency above 100 percent is flagged.
                txtBrightEfficiency.IsError = BrightEfficiency > 100;
            }

            NovaComboBox cmbM = ExpandHelper.FindFrequencyControl("M", FreqyencyGroupEnum.G2) as NovaComboBox;
            NovaComboBox cmbN = ExpandHelper.FindFrequencyControl("N", FreqyencyGroupEnum.G2) as NovaComboBox;
            if (cmbM != null && cmbN != null)
            {
                // The product of the current DCLK frequency and M, divided by N, must lie between
                // 2 and 120. For example, 25 * 4 / 1 = 100 passes, while 25 * 16 / 2 = 200 marks
                // both boxes.
                cmbM.IsError = nclkCurr * M / N > 120 || nclkCurr * M / N < 2;
                cmbN.IsError = nclkCurr * M / N > 120 || nclkCurr * M / N < 2;
            }

            // Notifies "P" and "M" again so that bound views re-read them after their error state
            // changes.
            RaisePropertyChanged("P");
            RaisePropertyChanged("M");
        }
        /// <summary>
        /// 设置控件状态
        /// </summary>
        public override void SetControlEnable()
        {
            NovaComboBox cmbM = ExpandHelper.FindFrequencyControl("M", FreqyencyGroupEnum.G2) as NovaComboBox;
            NovaComboBox cmbN = ExpandHelper.FindFrequencyControl("N", FreqyencyGroupEnum.G2) as NovaComboBox;
            NovaCheckBox cbGrayEhanced = ExpandHelper.FindFrequencyControl("GrayEnhacedMode", FreqyencyGroupEnum.G2) as NovaCheckBox;
            NovaCheckBox cbLowGrayOptimize = ExpandHelper.FindFrequencyControl("LowGrayOptimize", FreqyencyGroupEnum.G2) as NovaCheckBox;
  
            if (_receiverCard==null || cmbM == null || cmbN == null || cbGrayEhanced == null)
            {
                return;
            }
            // For example, a real depth of 15 with enhancement on gives a shown depth of 14, and
            // with low-gray optimization on that becomes 15.
            int realGrayDepth = _caculator.GetRealGrayDepth(_receiverCard);
           int GrayShowDepth = GrayEnhacedMode == 1 ? realGrayDepth - 1 : realGrayDepth;
            int preLowGrayDepth = LowGrayOptimize == 1 ? GrayShowDepth + 1 : GrayShowDepth;
            // && binds tighter than ||, so each line is one PartNumPerRef range paired with its
            // own limit.
            if (_partNumPerRef < 8 && GrayShowDepth >= 16
             || _partNumPerRef >= 8 && GrayShowDepth >= 14 )
            {
                // Forcing the flag off runs its setter, which saves and re-enters
                // UpdateCapability. The nested pass finds the flag already 0, so the recursion
                // stops.
                GrayEnhacedMode = 0;
                cbGrayEhanced.IsEnabled = false;
            }
            else
            {
                cbGrayEhanced.IsEnabled = true;
            }
            // Low-gray optimization is disabled at 13 bits or fewer for counts 2 and 4, and at 11
            // bits or fewer for counts 8 and 16.
            if (_partNumPerRef < 8 && preLowGrayDepth <= 13
             || _partNumPerRef >= 8 && preLowGrayDepth <= 11)
            {
                // Like the enhancement flag, this setter saves and recalculates once, then makes
                // no further change because the value is already 0.
                LowGrayOptimize = 0;
                cbLowGrayOptimize.IsEnabled = false;
            }
            else
            {
                cbLowGrayOptimize.IsEnabled = true;
            }
        }
    
        /// <summary>DCLK duty setting: the DclkDcuty field of the chip's registers (as 067's capability holds its DclkDuty).</summary>
        public int DclkDuty
        {
            // Reads all RGB channels of the DclkDcuty register on every get. There is no backing
            // field.
            get => RegisterAddressHelper.GetRegisterValue(Registers, RegisterMapper.DclkDcuty, RGBType.RGB);
            set
            {
                // Compares against the current register value, so each set reads the register
                // before it writes.
                if (Registers == null || DclkDuty == value) return;
                RegisterAddressHelper.SaveRegisterAndRecValue(_receiverCard, Registers, RegisterMapper.DclkDcuty, RGBType.RGB, (uint)value);
                RaisePropertyChanged(nameof(DclkDuty));
            }
        }
}
}
