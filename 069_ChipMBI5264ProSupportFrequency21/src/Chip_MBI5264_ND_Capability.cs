/*
 * Binds a chip's PWM and clock settings to bit fields in the receiver card's register groups and
 * in a separate register list, and recomputes the card's capability after each change. Init stores
 * the chip, the register list and the frequency model. On the first call it also builds the
 * dropdown sources and loads the UI values from the registers. Each setter writes its value
 * through a Save method and then calls UpdateCapability. UpdateCapability runs the calculator,
 * derives the refresh rate, brightness and GCLK text, and flags out-of-range controls. State is
 * shared through the singleton receiver card and the base class's _receiverCard. The dropdown
 * lists must exist before the DclkClock and PMN setters run, because those setters ignore values
 * while their list is null.
 */
using ChipCommon;
using ChipCommon.Attributes;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Chip_MBI5264_Pro.CommonClass;
using Common.Controls;
using Common.Log;
using Common.Params;
using GalaSoft.MvvmLight;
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

namespace Chip_MBI5264_Pro.SupportFrequency2_1
{
    /// <summary>
    /// GetFrequencyModel finds this instance's position in the selected chip's CardParam list and
    /// uses it to pick the matching entry in FrequencyDefaults.
    /// </summary>
    [ChipChild("Chip_MBI5264_Pro.UC_5264Drive")]
    public class Chip_MBI5264_ND_Capability :  Nova.SelnoTor.Plugins.ChipCommon.Abstracts.Chip_CapabilityBase
    {
        /// <summary>
        /// Most Save methods write through this card. ClearReferences sets it to null, and Init
        /// reads receiver.ConstData, so Init needs it to be non-null.
        /// </summary>
        private ReceiverCard receiver = CommonConstValue.Instance.ReceiverCardInstance;
        /// <summary>
        /// Init refreshes this from receiver.ConstData. UpdateCapability, ParamsValidation and
        /// GetGclkRate read the computed capability values through it.
        /// </summary>
        private ReceiverCardConstData receiverConstData = CommonConstValue.Instance.ReceiverCardInstance.ConstData;
        #region 构造函数
        public Chip_MBI5264_ND_Capability()
        {
            // Init replaces this with the chip passed in, so this value only matters before Init
            // runs.
            chip = ChipCommon.ConstValue.NowSelectChipCommon;
            // Removing the handler before adding it keeps UpdateLanguage registered at most once
            // for this instance.
            Common.Params.ConstValue.SwitchLanguage -= UpdateLanguage;
            Common.Params.ConstValue.SwitchLanguage += UpdateLanguage;
        }
        /// <summary>
        /// 清除类内的所有引用，防止界面多余创建时，无法销毁引用
        /// </summary>
        public void ClearReferences()
        {
            FrequencyModel = null;
            receiverConstData = null;
            receiver = null;
            Common.Params.ConstValue.SwitchLanguage -= this.UpdateLanguage;
            // Once chip is null, UpdateCapability and every Save method that checks chip return
            // early, so the instance stops writing registers.
            chip = null;
        }
        public override void Init(object chipTemp, List<Register> regs, AddFrequencyModel frequencyModel, bool isFirst = true)
        {
            chip = chipTemp;
            Registers = regs;
            FrequencyModel = frequencyModel;

            // Re-reads ConstData so that later calculations use the card's current data object.
            receiverConstData = receiver.ConstData;
            // Only the first call rebuilds the dropdown sources and loads the UI from the
            // registers. Later calls keep the current UI values and only refresh the PMN/GCLK
            // display and the capability.
            if (isFirst)
            {

                // These are the same bounds that SaveGrayDepth clamps to (13–16).
                this.GrayDepth_ItemSourse = new ObservableCollection<int>(new int[] { 13, 14, 15, 16 });
                PartNumPerRef_ItemSourse = new ObservableCollection<int>(new int[] { 1, 2 });
                Div_ItemSourse = new ObservableCollection<int>(new int[] {  1, 2, 4, 8 });
                // The DCLK list must exist before UpdateReceiverCardToUIParam runs, because
                // UpdateDclkClock returns early while the list is null.
                InitDclkItemList();
                InitDclkPhaseItemList();
                // On the first pass DclkClock is usually still null here, so this returns early.
                // The PMN list is then built when UpdateReceiverCardToUIParam assigns DclkClock
                // and its setter calls InitPMNList.
                InitPMNList();
                UpdateReceiverCardToUIParam();

            }
            // Picks the PMN entry from the M/N/Div bits of register 12. This needs PMN_ItemSourse
            // to be built.
            InitGclkStr();
            // -1 tells UpdateCapability to take the frame rate from FrequencyModel.FixedValue, or
            // 60 when there is no model.
            UpdateCapability(-1);
        }
        #endregion

        #region 外部引用
        /// <summary>
        /// 支持2.0和2.1的芯片列表
        /// </summary>
        public List<Register> Registers
        {
            get;
            set;
        }
        /// <summary>
        /// 刷新率模型
        /// </summary>
        public AddFrequencyModel FrequencyModel
        {
            get;
            set;
        }

        /// <summary>
        /// Filled by EachPmn with a copy of the preset table. UpdatePllNumControlState looks up M,
        /// N and DIV here by matching each entry's R to the selected PMN key.
        /// </summary>
        public PMNRStruct[] PMNRStructTypeData { get; set; }

        #endregion

        #region 高度相关的参数
        private object chip = null;

        /// <summary>
        /// Recomputed in UpdateCapability as RefNumPerVs × frame rate. For example, 32 × 60 gives
        /// this default of 1920.
        /// </summary>
        private int refreshRate = 1920;//刷新率
        private ObservableCollection<int> grayDepth_ItemSourse;//灰度下拉源
        private int grayEnable = 0;//灰度使能
        private int grayDepth = 0;//灰度
        /// <summary>
        /// The 18-bit value itself is capped by the maximum of GrayDepth_ItemSourse, not by this
        /// list.
        /// </summary>
        private ObservableCollection<int> grayDepth18Bit_ItemSourse = new ObservableCollection<int>(new int[] { 13, 14, 15, 16 });
        private int grayDepth18Bit = 0;//18位灰度
        /// <summary>
        /// Held as a percentage with two decimals, for example 87.50 for a fraction of 0.875.
        /// </summary>
        private decimal brightEfficiency = 0;//亮度占比
        private ObservableCollection<int> partNumPerRef_ItemSourse;//扫描行数
        private int partNumPerRef = 1;//扫描行数
        private ObservableCollection<KeyAndValue> dclkDclock_ItemSourse;//dclock
        private KeyAndValue dclkDclock = null;//dclock
        private int _dclkDuty = 50;//dclock
        private ObservableCollection<int> dclkPhase_ItemSourse;//dclock
        /// <summary>
        /// Passed by reference to BuildDclkPhaseItems whenever the phase list is rebuilt.
        /// </summary>
        private int dclkPhase = 2;//dclock
        private string gclkDclock = null;//gclock
        private ObservableCollection<KeyAndValue> _pMN_ItemSourse = null;//_pMN下拉
        private KeyAndValue pMN = null;//_pMN下拉

        /// <summary>
        /// The defaults for M, N and Div below are replaced once the UI is loaded from register 12.
        /// </summary>
        private int m = 2;
        private int n = 50;
        private int div = 1;
        private ObservableCollection<int> div_ItemSourse;
        private int addedGCLKNum = 1;

        #endregion

        #region 高度相关的方法和属性

        public int RefreshRate
        {
            get { return refreshRate; }
            set
            {
                refreshRate = value;
                RaisePropertyChanged("RefreshRate");
            }
        }
        /// <summary>
        /// 灰度下拉源
        /// </summary>
        public ObservableCollection<int> GrayDepth_ItemSourse
        {
            get { return grayDepth_ItemSourse; }
            set
            {
                grayDepth_ItemSourse = value;
                RaisePropertyChanged("GrayDepth_ItemSourse");
            }
        }
        public int GrayEnable
        {
            get
            {
                return grayEnable;
            }
            set
            {
                // Returning on an unchanged value avoids a register write and a capability
                // recalculation when a binding re-sends the same value.
                if (grayEnable == value)
                {
                    return;
                }
                grayEnable = value;
                // The bit must be saved before UpdateGrayByGrayEnable, because that method reads
                // bit 15 of register 7 back to correct the displayed gray depth.
                SaveGrayEnable();
                UpdateGrayByGrayEnable();

                UpdateCapability();
                RaisePropertyChanged("GrayEnable");
            }
        }
        public int GrayDepth
        {
            get
            {
                return grayDepth;
            }
            set
            {
                if (grayDepth == value)
                {
                    return;
                }
                grayDepth = value;
                // Updates the enabled state of the gray-enable checkbox first. SaveGrayDepth may
                // then clamp the field to 13–16 after the change has been announced.
                UpdateGrayDepthEnStatu();
                RaisePropertyChanged("GrayDepth");
                SaveGrayDepth();
                UpdateCapability();
            }
        }

        public ObservableCollection<int> GrayDepth18Bit_ItemSourse
        {
            get { return grayDepth18Bit_ItemSourse; }
            set
            {
                grayDepth18Bit_ItemSourse = value;
                RaisePropertyChanged("GrayDepth18Bit_ItemSourse");
            }
        }
        public int GrayDepth18Bit
        {
            get
            {
                return grayDepth18Bit;
            }
            set
            {
                if (grayDepth18Bit == value) return;
                grayDepth18Bit = value;
                RaisePropertyChanged("GrayDepth18Bit");
            }
        }

        /// <summary>
        /// 更新18bit设置
        /// </summary>
        /// <param name="realGrayDepth"></param>
        /// <param name="grayDepthWith18Bit"></param>
        public override void UpdateGrayDepthWith18BitCallBack(string realGrayDepth, string grayDepthWith18Bit)
        {
            // Returns when the 18-bit list is empty, but the cap below takes Max over
            // GrayDepth_ItemSourse, which must be non-empty.
            if (GrayDepth18Bit_ItemSourse == null || GrayDepth18Bit_ItemSourse.Count <= 0)
                return;
            // Adds DefaultGrayDepthIncrement and caps the result at the largest gray depth. With
            // depth 15 and an increment of 2, 17 exceeds 16, so 16 is used.
            GrayDepth18Bit = GrayDepth + DefaultGrayDepthIncrement > GrayDepth_ItemSourse.Max() ? GrayDepth_ItemSourse.Max() : GrayDepth + DefaultGrayDepthIncrement;
        }



        public decimal BrightEfficiency
        {
            get { return brightEfficiency; }
            set
            {
                // Rounds to two decimals by formatting with "f2" and parsing the text back. For
                // example, 87.456 becomes "87.46" and then 87.46.
                brightEfficiency = (decimal)float.Parse(value.ToString("f2"));
                RaisePropertyChanged("BrightEfficiency");
            }
        }
        /// <summary>
        /// 扫描行数
        /// </summary>
        public ObservableCollection<int> PartNumPerRef_ItemSourse
        {
            get { return partNumPerRef_ItemSourse; }
            set
            {
                partNumPerRef_ItemSourse = value;
                RaisePropertyChanged("PartNumPerRef_ItemSourse");
            }
        }
        public int PartNumPerRef
        {
            get
            {
                return partNumPerRef;
            }
            set
            {
                if (partNumPerRef == value)
                {
                    return;
                }
                // The bit stores the count minus one, so only 1 or 2 can round-trip through
                // SavePartNumPerRef and UpdateRefersh.
                partNumPerRef = value;
                RaisePropertyChanged("PartNumPerRef");
                SavePartNumPerRef();

                UpdateCapability();
            }
        }
        /// <summary>
        /// With Replace, deserialization assigns a new collection instead of adding items to the
        /// existing one.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(ObjectCreationHandling = Newtonsoft.Json.ObjectCreationHandling.Replace)]
        public ObservableCollection<KeyAndValue> DclkClock_ItemSourse
        {
            get { return dclkDclock_ItemSourse; }
            set
            {
                dclkDclock_ItemSourse = value;
                RaisePropertyChanged("DclkClock_ItemSourse");
            }
        }
        /// <summary>
        /// Dclock
        /// </summary>
        public KeyAndValue DclkClock
        {
            get { return dclkDclock; }
            set
            {
                if (value == null || DclkClock_ItemSourse == null) return;
                // Stores the list's own item with the same Key. When no item matches, the field
                // becomes null and SaveDclkClock then writes nothing.
                dclkDclock = DclkClock_ItemSourse.FirstOrDefault(x => value.Key == x.Key);


                // The phase list depends on the selected clock, so it is rebuilt before the value
                // is saved.
                InitDclkPhaseItemList();
                RaisePropertyChanged("DclkClock");
                SaveDclkClock();


                // InitPMNList must run before InitGclkStr. The PMN range depends on the DCLK
                // frequency, and InitGclkStr selects from that list.
                InitPMNList();
                InitGclkStr();
                UpdateCapability();

                // Tells the base class that the DCLK parameter has finished changing, passing the
                // refresh-ended token.
                CapParamChangeComplete(ChipCommon.Enums.ReceiverParamEnum.DclkClock, Common.Public.Enums.MessengerToken.RefreshEndChanged);

            }
        }
        [Newtonsoft.Json.JsonProperty(ObjectCreationHandling = Newtonsoft.Json.ObjectCreationHandling.Replace)]
        public ObservableCollection<int> DclkPahse_ItemSourse
        {
            get { return dclkPhase_ItemSourse; }
            set
            {
                dclkPhase_ItemSourse = value;
                RaisePropertyChanged("DclkPahse_ItemSourse");
            }
        }
        /// <summary>
        /// Dclock
        /// </summary>
        public int DclkPahse
        {
            get
            {
                return dclkPhase;
            }
            set
            {
                if (dclkPhase == value)
                {
                    return;
                }
                dclkPhase = value;
                RaisePropertyChanged("DclkPahse");
                SaveDclkPhase();
                UpdateCapability();
            }
        }

        public int DclkDuty
        {
            get
            {
                return _dclkDuty;
            }
            set
            {
                if (_dclkDuty == value)
                {
                    return;
                }
                _dclkDuty = value;
                RaisePropertyChanged("DclkDuty");
                SaveDclkDuty();
                UpdateCapability();
            }
        }

        public int Line1Col4Empty { get; set; }

        /// <summary>
        /// GCLKCLOCK
        /// </summary>
        public string GclkClock
        {
            get { return gclkDclock; }
            set
            {
                gclkDclock = value;
                RaisePropertyChanged("GclkClock");
            }
        }

        /// <summary>
        /// PMN下拉
        /// </summary>
        [Newtonsoft.Json.JsonProperty(ObjectCreationHandling = Newtonsoft.Json.ObjectCreationHandling.Replace)]
        public ObservableCollection<KeyAndValue> PMN_ItemSourse
        {
            get { return _pMN_ItemSourse; }
            set
            {
                _pMN_ItemSourse = value;
                RaisePropertyChanged("PMN_ItemSourse");
            }
        }
        /// <summary>
        /// PMN
        /// </summary>
        public KeyAndValue PMN
        {
            get { return pMN; }
            set
            {
                if (value == null || PMN_ItemSourse == null) return;
                // Matched by Key so the stored item belongs to the current list. SavePMN then
                // switches between custom and preset M/N/Div.
                pMN = PMN_ItemSourse.FirstOrDefault(x => value.Key == x.Key);
                RaisePropertyChanged("PMN");
                SavePMN();
                UpdateCapability();
            }
        }
        /// <summary>
        /// M
        /// </summary>
        public int M
        {
            get
            {
                return m;
            }
            set
            {
                if (m == value)
                {
                    return;
                }
                m = value;
                RaisePropertyChanged("M");
                SaveM();
                UpdateCapability();
            }
        }
        /// <summary>
        /// N
        /// </summary>
        public int N
        {
            get
            {
                return n;
            }
            set
            {
                if (n == value)
                {
                    return;
                }
                n = value;
                RaisePropertyChanged("N");
                SaveN();
                UpdateCapability();
            }
        }
        /// <summary>
        /// 分频系数
        /// </summary>
        public int Div
        {
            get
            {
                return div;
            }
            set
            {
                if (div == value)
                {
                    return;
                }
                div = value;
                RaisePropertyChanged("Div");
                SaveDiv();
                UpdateCapability();
            }
        }
        /// <summary>
        /// 分频系数下拉列表
        /// </summary>
        public ObservableCollection<int> Div_ItemSourse
        {
            get { return div_ItemSourse; }
            set
            {
                div_ItemSourse = value;
                RaisePropertyChanged("Div_ItemSourse");
            }
        }

        public int Line3Col1Empty { get; set; }

        public int Line3Col2Empty { get; set; }

        public int Line3Col3Empty { get; set; }

        public int AddedGCLKNum
        {
            get
            {
                return addedGCLKNum;
            }
            set
            {
                if (addedGCLKNum == value)
                {
                    return;
                }
                addedGCLKNum = value;
                RaisePropertyChanged("AddedGCLKNum");
                SaveAddedGclkNum();
                UpdateCapability();
            }
        }

        public int Line4Col2Empty { get; set; }

        public int Line4Col3Empty { get; set; }


        #endregion
        /// <summary>
        /// SaveDclkClock runs first because SaveDclkDuty computes DclkHigh from the DclkUnitCycle
        /// it sets. PMN and the SaveSelfTest bit are not written here.
        /// </summary>
        public override void SaveUIParamToReceiverCard()
        {
            SaveDclkClock();
            SaveDclkPhase();
            SaveDclkDuty();
            SaveGrayDepth();
            SavePartNumPerRef();
            SaveM();
            SaveN();
            SaveDiv();
            SaveAddedGclkNum();
            SaveGrayEnable();
        }


        /// <summary>
        /// 灰度级
        /// </summary>
        private void SaveGrayDepth()
        {
            // Only this Save method skips the chip and Registers check for the card write. The
            // register-list write further down keeps that check.
            if (receiver.ConstData == null)
            {
                return;
            }

            // Clamps the field itself, without a change notification, so a value outside 13–16 is
            // stored as the nearest bound.
            if (grayDepth < 13)
            {
                grayDepth = 13;
            }
            if (grayDepth > 16)
            {
                grayDepth = 16;
            }
            ushort temp = (ushort)grayDepth;
            // When gray enable is on, depths 15 and 16 are encoded as 14 and 15.
            // UpdateGrayValueByGrayEnable adds the 1 back when it reads them.
            if (GrayEnable > 0 && (GrayDepth == 15 || GrayDepth == 16))
            {
                temp--;
            }

            // The code is 3 − (depth − 13), which ranges from 0 to 3. For depth 14 the code is 2:
            // the low bit (written as register 0 bit 7) is 0 and the high bit (register 1 bit 14)
            // is 1. UpdateGrayDepth reverses this as 16 − (0 + 2) = 14.
            receiver.ConstData.ChipRegisterGroups[1].Red = UIntOperation.SetBitsValue(receiver.ConstData.ChipRegisterGroups[1].Red, 14, 14, (uint)(ushort)((3 - (temp - 13) & 2) >> 1));

            WriteRegisterHelper.WriteReceiverRegister(receiver, RGBType.Blue, 0, 7, 7, (ushort)((byte)((3 - (temp - 13)) & 1)));
            WriteRegisterHelper.WriteReceiverRegister(receiver, RGBType.Blue, 1, 14, 14, (ushort)((3 - (temp - 13) & 2) >> 1));

            if (chip != null && Registers != null)
            {
                WriteRegisterHelper.WriteRegister(Registers, RGBType.Blue, 0, 7, 7, (ushort)((byte)(3 - (temp - 13) & 1)));
                WriteRegisterHelper.WriteRegister(Registers, RGBType.Blue, 1, 14, 14, (ushort)((3 - (temp - 13) & 2) >> 1));
            }

            // Records the clamped depth for the capability calculator.
            receiver.ConstData.CapabilityParam.GrayDepth = (uint)GrayDepth;
        }
        /// <summary>
        /// 设置ScanNum
        /// </summary>
        private void SavePartNumPerRef()
        {
            if (receiver.ConstData == null || chip == null || Registers == null)
                return;

            //partNumPerRef_ItemSource的大小为2
            receiver.ConstData.CapabilityParam.SubFields = (uint)(byte)partNumPerRef;
            // Stores the count minus one: 1 is written as 0 and 2 as 1. UpdateRefersh adds 1 back.
            WriteRegisterHelper.WriteReceiverRegister(receiver, RGBType.Blue, 1, 10, 10, (ushort)(partNumPerRef - 1));

            if (chip != null && Registers != null)
            {
                WriteRegisterHelper.WriteRegister(Registers, RGBType.Blue, 1, 10, 10, (ushort)(partNumPerRef - 1));
            }
        }

        private void SaveDclkClock()
        {
            if (receiver.ConstData == null || DclkClock == null || Registers == null || Registers.Count <= 0)
                return;

            // The key is the divider i of the DCLK list, so the clock is 125/i MHz. The same key
            // fills bits 14..7 of Green register 0.
            receiver.ConstData.CapabilityParam.DclkUnitCycle = (uint)(DclkClock?.Key ?? 0);
            WriteRegisterHelper.WriteReceiverRegister(receiver, RGBType.Green, 0, 14, 7, (uint)(DclkClock?.Key ?? 0));
            WriteRegisterHelper.WriteRegister(Registers, RGBType.Green, 0, 14, 7, (uint)(DclkClock?.Key ?? 0));
        }

        private void SaveDclkPhase()
        {
            if (receiver.ConstData == null)
            {
                return;
            }
            receiver.ConstData.CapabilityParam.DclkPhase = (uint)DclkPahse;
        }

        private void SaveDclkDuty()
        {
            if (receiver == null || chip == null || Registers == null)
            {
                return;
            }
            byte tempDuty = (byte)DclkDuty;
            receiver.ConstData.CapabilityParam.DclkHighRatio = (uint)tempDuty;

            // High time = duty% × unit cycle. For example, 50 × 10 / 100 gives 5. Capping at the
            // cycle minus one keeps the high time below the full cycle, so 100% at cycle 10 gives
            // 9.
            byte tempDclkHigh = Convert.ToByte(tempDuty * receiver.ConstData.CapabilityParam.DclkUnitCycle / 100);
            tempDclkHigh = (byte)Math.Min(tempDclkHigh, receiver.ConstData.CapabilityParam.DclkUnitCycle - 1);
            receiver.ConstData.CapabilityParam.DclkHigh = (uint)tempDclkHigh;

            // The raw duty percentage goes into bits 6..0. UpdateDclkDuty reads Registers[0].V
            // bits 6..0 back.
            WriteRegisterHelper.WriteReceiverRegister(receiver, RGBType.Green, 0, 6, 0, (uint)DclkDuty);
            WriteRegisterHelper.WriteRegister(Registers, RGBType.Green, 0, 6, 0, (uint)DclkDuty);
        }

        private void SaveM()
        {
            if (receiver.ConstData == null || chip == null || Registers == null)
                return;

            // M occupies bits 13..7 of register 12, which is 7 bits wide (0–127). UpdatePwmM and
            // InitGclkStr read the same field.
            WriteRegisterHelper.WriteReceiverRegister(receiver, RGBType.Blue, 12, 13, 7, (uint)m);
            WriteRegisterHelper.WriteRegister(Registers, RGBType.Blue, 12, 13, 7, (uint)m);

            receiver.ConstData.CapabilityParam.GclkFreqM = (byte)m;
        }

        private void SaveN()
        {
            if (receiver.ConstData == null || chip == null || Registers == null)
                return;

            // N occupies bits 6..2 of register 12, which is 5 bits wide.
            WriteRegisterHelper.WriteReceiverRegister(receiver, RGBType.Blue, 12, 6, 2, (uint)n);
            WriteRegisterHelper.WriteRegister(Registers, RGBType.Blue, 12, 6, 2, (uint)n);

            receiver.ConstData.CapabilityParam.GclkFreqN = (byte)n;
        }

        private void SaveDiv()
        {
            if (receiver.ConstData == null || chip == null || Registers == null)
                return;

            // Encodes the divider as 3 − log2(Div): Div 1→3, 2→2, 4→1, 8→0. UpdatePwmDiv inverts
            // this with 2^(3 − code).
            byte div = (byte)(3 - Math.Log((double)Div, 2));

            WriteRegisterHelper.WriteReceiverRegister(receiver, RGBType.Blue, 12, 1, 0, (uint)div);
            WriteRegisterHelper.WriteRegister(Registers, RGBType.Blue, 12, 1, 0, (uint)div);

            receiver.ConstData.CapabilityParam.GclkFreqDIV = (byte)Div;
        }

        /// <summary>
        /// 保存松数-Swtichcnt
        /// </summary>
        private void SaveAddedGclkNum()
        {
            if (receiver.ConstData == null || chip == null || Registers == null)
                return;

            byte addedGclkNum = (byte)AddedGCLKNum;
            // Bits 4..0 of register 7 hold the count, giving a range of 0–31. UpdateHighGrayLevel
            // reads it back.
            WriteRegisterHelper.WriteReceiverRegister(receiver, RGBType.Blue, 7, 4, 0, addedGclkNum);
            WriteRegisterHelper.WriteRegister(Registers, RGBType.Blue, 7, 4, 0, addedGclkNum);
        }
        private void SaveGrayEnable()
        {
            if (receiver.ConstData == null || chip == null || Registers == null)
                return;

            uint value = (uint)GrayEnable;
            // Bit 15 of register 7. UpdateGrayEn and UpdateGrayValueByGrayEnable read this same
            // bit.
            WriteRegisterHelper.WriteReceiverRegister(receiver, RGBType.Blue, 7, 15, 15, value);
            WriteRegisterHelper.WriteRegister(Registers, RGBType.Blue, 7, 15, 15, value);
        }

        /// <summary>
        /// SaveReceiverCardPMN
        /// </summary>
        private void SavePMN()
        {
            if (receiver == null || PMN == null || chip == null || Registers == null || Registers.Count <= 0)
            {
                return;
            }

            // Key 255 is the custom entry that InitPMNList appends. Selecting it sets bit 13 of
            // group 1 and unlocks the M/N/Div controls. Any other key clears the bit and loads the
            // preset values.
            if (pMN.Key == 255)
            {
                SaveSelfTest(1);
                UpdatePllNumControlState(true);
            }
            else
            {
                SaveSelfTest(0);
                UpdatePllNumControlState(false);
            }
        }

        /// <summary>
        ///  (铜线光线)自测功能
        /// </summary>
        /// <param name="value"></param>
        private void SaveSelfTest(uint value)
        {
            // Needs at least two register groups, because group 1 is written.
            if (receiver == null || receiver.ConstData == null || receiver.ConstData.ChipRegisterGroups == null || receiver.ConstData.ChipRegisterGroups.Length <= 1)
            {
                return;
            }
            receiver.ConstData.ChipRegisterGroups[1].VRed = UIntOperation.SetBitsValue(receiver.ConstData.ChipRegisterGroups[1].VRed, 13, 13, value);
            if (chip != null && Registers != null && Registers.Count > 1)
            {
                // InitGclkStr reads this bit back: when it is 1, the custom PMN entry is selected.
                Registers[1].V = UIntOperation.SetBitsValue(Registers[1].V, 13, 13, value);
            }
        }

        #region 刷新率相关
        /// <summary>
        /// 更新容量
        /// </summary>
        public override void UpdateCapability(float vsfreq = -1)
        {
            // Precedence is an explicit vsfreq, then FrequencyModel.FixedValue, then this fallback
            // of 60.
            float realVsfreq = 60;//兼容CAPParam获取刷新率不正确的情况
            if (chip == null || _receiverCard == null || Registers == null)
            {
                return;
            }
            if (FrequencyModel != null)
            {
                realVsfreq = FrequencyModel.FixedValue;
            }
            if (!WriteRegisterHelper.ApproximatelyEqual(vsfreq, -1f))
            {
                realVsfreq = vsfreq;
            }

            Chip_MBI5264_ND_Caculator tempCacu = new Chip_MBI5264_ND_Caculator();

            // The calculator is handed the receiver card and the frame rate. BrightEfficiency and
            // RefNumPerVs are read from receiverConstData after this call.
            tempCacu.UpdateCapability<Nova.DMLayer.Common.ModuleChipType>(new object[] { receiver, realVsfreq, false });
            // Converts the fraction to a percentage: 0.875 becomes 87.5.
            BrightEfficiency = (decimal)(receiverConstData.CapabilityParam.BrightEfficiency * 100);//亮度效率


            // For example, 32 refreshes per frame at 60 Hz gives 1920.
            RefreshRate = (int)((float)(receiverConstData.CapabilityParam.RefNumPerVs) * (float)(realVsfreq));

            GclkClock = GetGclkRate();
            // Copied after GetGclkRate, which reads DclkUnitCycle for its own calculation.
            receiverConstData.CapabilityParam.GclkUnitCycle = receiverConstData.CapabilityParam.DclkUnitCycle;

            // Validation runs after the recalculation because it checks the newly computed
            // brightness and GCLK counts.
            ParamsValidation();
            UpdateGrayDepthWith18Bit("GrayDepth", "GrayDepth18Bit");
        }

        public override AddFrequencyModel GetFrequencyModel()
        {
            // Accepts the 3.0 chip type, and otherwise casts to this namespace's chip type. If the
            // selected chip is neither, that cast throws InvalidCastException.
            Chip_MBI5264_ND_Pro.SupportFrequency3_0.Chip_MBI5264_ND tempChip = ChipCommon.ConstValue.NowSelectChipCommon as Chip_MBI5264_ND_Pro.SupportFrequency3_0.Chip_MBI5264_ND;
            if (tempChip != null)
            {
                Chip_MBI5264_ND_Pro.SupportFrequency3_0.Chip_MBI5264_ND tempChipHD = (Chip_MBI5264_ND_Pro.SupportFrequency3_0.Chip_MBI5264_ND)ChipCommon.ConstValue.NowSelectChipCommon;
                int index = tempChipHD.CardParam.IndexOf(this);
                // If this instance is not in CardParam, or has no matching default, the result is
                // null.
                if (index < 0 || index >= tempChipHD.FrequencyDefaults.Count) return null;
                return tempChipHD.FrequencyDefaults[index];
            }
            else
            {
                Chip_MBI5264_ND tempChipHD = (Chip_MBI5264_ND)ChipCommon.ConstValue.NowSelectChipCommon;
                int index = tempChipHD.CardParam.IndexOf(this);
                if (index < 0 || index >= tempChipHD.FrequencyDefaults.Count) return null;
                return tempChipHD.FrequencyDefaults[index];
            }
        }
        #endregion


        #region 重新计算获取交互寄存器的值
        //芯片Control接口的重计算计算
        public override void SetScanCountToRegister(List<Register> registers, ushort index = 0, byte startBit = 5, byte endBit = 0)
        {
            if (registers == null || registers.Count < 1)
            {
                return;
            }
            // The scan count minus one is split across two registers. Its low 5 bits go to bits
            // 12..8 of register 0 and its bit 5 goes to bit 2 of register 6. For example, 64 scan
            // becomes 63, giving 0x1F and a high bit of 1.
            byte scancount = (byte)_receiverCard.ConstData.CabinetConstructionInfo.ModuleScanType;

            WriteRegisterHelper.WriteRegister(registers, RGBType.Blue, 0, 0x0C, 0x08, (byte)((scancount - 1) & 0x1F));
            WriteRegisterHelper.WriteRegister(registers, RGBType.Blue, 6, 2, 2, (byte)(((scancount - 1) & 0x20) >> 5));
        }
        //接收卡的重计算计算
        public override void RegisterUpdateCapability(float vsfreq = -1)
        {
            // 如果点击刷新率没有变化 直接return
            if (_receiverCard?.ConstData?.CabinetConstructionInfo?.ModuleInfos == null || vsfreq == FrequencyModel?.FixedValue)
            {
                // Uses an exact float comparison with the current FixedValue. UpdateCapability
                // below is then called without vsfreq, so it takes the rate from FrequencyModel or
                // 60.
                return;
            }
            //判断是否属于当前芯片
            var chipCommon = _receiverCard?.ChipList?[_receiverCard.SelectChipModelIndex] as IChipCommon;
            var chipCommon1 = this.chip as IChipCommon;
            // Compares mode names so that only the capability of the card's selected chip reacts.
            if (chipCommon == null || chipCommon1 == null || chipCommon.ModeName != chipCommon1.ModeName)
            {
                return;
            }
            // Syncs the register data before recalculating, so the calculation sees the current
            // register values.
            SyncRegisterData();
            UpdateCapability();
        }
        /// <summary>
        /// 保存之后的效验
        /// </summary>
        public override void SetControlStatus()
        {
            // Skips control updates while a send is in progress.
            if (!CommonConstValue.Instance.IsSending)
            {
                ParamsValidation();
                UpdateGrayDepthEnStatu();
            }
        }
        /// <summary>
        /// 参数有效性验证
        /// </summary>
        private void ParamsValidation()
        {
            //M N DCLOCK div Gclock；
            bool result = !ParamValidation();
            if (DclkClock == null || DclkClock.Key <= 0) return;

            // The DCLK frequency in MHz must lie between 2.5 and 12.5. Key 10 gives 12.5 and
            // passes, key 9 gives 13.9 and fails, and key 51 gives 2.45 and fails.
            float tempDClock = (float)(125.0) / dclkDclock.Key;
            //DCLK时钟周期
            NovaComboBox dclkTemp = ExpandHelper.FindFrequencyControl("DclkClock", ChipCommon.Enums.FreqyencyGroupEnum.PWM) as NovaComboBox;
            if (dclkTemp != null)
            {
                dclkTemp.IsError = tempDClock > 12.5 || tempDClock < 2.5;
                RaisePropertyChanged("DclkClock");
            }

            NovaNumberField temp2 = ExpandHelper.FindFrequencyControl("M", ChipCommon.Enums.FreqyencyGroupEnum.PWM) as NovaNumberField;
            if (temp2 != null)
            {
                temp2.IsError = result;
                RaisePropertyChanged("M");
            }
            NovaNumberField temp3 = ExpandHelper.FindFrequencyControl("N", ChipCommon.Enums.FreqyencyGroupEnum.PWM) as NovaNumberField;
            if (temp3 != null)
            {
                temp3.IsError = result;
                RaisePropertyChanged("N");
            }
            NovaComboBox temp4 = ExpandHelper.FindFrequencyControl("Div", ChipCommon.Enums.FreqyencyGroupEnum.PWM) as NovaComboBox;
            if (temp4 != null)
            {
                temp4.IsError = result;
                RaisePropertyChanged("Div");
            }
            NovaTextBlock temp5 = ExpandHelper.FindFrequencyControl("BrightEfficiency", ChipCommon.Enums.FreqyencyGroupEnum.PWM) as NovaTextBlock;
            if (temp5 != null)
            {
                // The brightness percentage is valid only in the range (0, 100].
                if (BrightEfficiency > 0 && BrightEfficiency <= 100)
                {
                    temp5.IsError = false;
                    RaisePropertyChanged("BrightEfficiency");
                }
                else
                {
                    temp5.IsError = true;
                    RaisePropertyChanged("BrightEfficiency");
                }

            }
            NovaTextBlock temp6 = ExpandHelper.FindFrequencyControl("GclkClock", ChipCommon.Enums.FreqyencyGroupEnum.PWM) as NovaTextBlock;
            if (temp6 != null)
            {
                // Flags the GCLK when the available GCLK units per scan are fewer than the GCLK
                // count the scan needs.
                temp6.IsError = receiverConstData.CapabilityParam.TotalGclkUintCountPerScan < receiverConstData.CapabilityParam.GclkCountPerScan;
                RaisePropertyChanged("GclkClock");
            }
        }

        public bool ParamValidation()
        {
            bool result = false;
            if (DclkClock == null || DclkClock.Key <= 0)
            { return result; }
            // This uses the DCLK frequency in MHz, 125 divided by the divider key.
            float dClockTemp = 125.0f / dclkDclock.Key;

            byte divNum = (byte)Div;
            if (N == 0 || Div == 0)
            {
                return false;
            }
            //DCLK时钟周期的10倍与N值比较——>DCLK时钟周期除以N/10
            if ((dClockTemp / N) * 10 > 20 || (dClockTemp / N) * 10 < 5)
            {
                return false;
            }
            float tempfCalcClock = (dClockTemp * M) / N;
            // The PLL range (60, 200) is checked only when Div is 1. For example, 12.5 × 60 / 10 =
            // 75 passes.
            if (divNum == 1 && (tempfCalcClock <= 60 || tempfCalcClock >= 200))//PLL
            {
                return false;
            }
            // The divided GCLK must not exceed 200 for any divider.
            float tempfCalcClockMax = (dClockTemp * M) / (N * (byte)Div);
            if (tempfCalcClockMax > 200)//GCLK
            {
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// UI界面展示参数
        /// </summary>
        public override void UpdateReceiverCardToUIParam()
        {
            // DclkClock is loaded first because its setter rebuilds the phase and PMN lists. The
            // setters below also write their values back through their Save methods.
            base.UpdateReceiverCardToUIParam();

            UpdateDclkClock();
            UpdateDclkPhase();
            UpdateDclkDuty();
            UpdateRefersh();
            UpdatePwmM();
            UpdatePwmN();

            UpdatePwmDiv();
            UpdateHighGrayLevel();

            // UpdateGrayDepth sets the field directly. UpdateGrayValueByGrayEnable then applies
            // the gray-enable correction after the bit is read.
            UpdateGrayDepth();
            UpdateGrayEn();

            UpdateGrayValueByGrayEnable();

            // Re-selects PMN so its display name matches the current language.
            UpdateLanguage();
        }

        private void UpdateDclkClock()
        {
            if (_receiverCard == null || DclkClock_ItemSourse == null)
            {
                return;
            }

            foreach (KeyAndValue item in DclkClock_ItemSourse)
            {
                // Matches the card's DclkUnitCycle against the divider keys.
                if (item.Key == Convert.ToInt32(_receiverCard.ConstData.CapabilityParam.DclkUnitCycle))
                {
                    DclkClock = item;
                    break;
                }
            }

            // When nothing matched and no clock was set before, falls back to the first item, key
            // 64 (1.95 MHz). A previously set clock is kept.
            if (DclkClock == null)
            {
                DclkClock = DclkClock_ItemSourse[0];
            }
        }
        private void UpdateDclkPhase()
        {
            if (_receiverCard == null || DclkPahse_ItemSourse == null || DclkPahse_ItemSourse.Count <= 0)
            {
                return;
            }
            // A stored phase above the last item of the list is replaced by that last item.
            if (_receiverCard.ConstData.CapabilityParam.DclkPhase > DclkPahse_ItemSourse[DclkPahse_ItemSourse.Count - 1])
            {
                DclkPahse = DclkPahse_ItemSourse[DclkPahse_ItemSourse.Count - 1];
            }
            else
            {
                DclkPahse = Convert.ToInt32(_receiverCard.ConstData.CapabilityParam.DclkPhase);
            }
        }
        private void UpdateDclkDuty()
        {
            if (Registers == null || Registers.Count <= 0)
            { return; }
            // The duty is read from the register list, not from the card's register groups.
            DclkDuty = (int)UIntOperation.GetBitsValue(Registers[0].V, 6, 0);
        }

        public void UpdateGrayDepthEnStatu()
        {
            NovaCheckBox tempGrayEnable = ExpandHelper.FindFrequencyControl("GrayEnable", ChipCommon.Enums.FreqyencyGroupEnum.PWM) as NovaCheckBox;
            if (tempGrayEnable != null)
            {
                // The checkbox is enabled while gray enable is on, or while the depth is 14 or 15
                // — the values that the enable bit shifts to 15 or 16.
                if (grayEnable > 0)
                {
                    tempGrayEnable.IsEnabled = true;
                }
                else
                {
                    if (grayDepth < 14 || grayDepth > 15)
                    {
                        tempGrayEnable.IsEnabled = false;
                    }
                    else
                    {
                        tempGrayEnable.IsEnabled = true;
                    }
                }

                RaisePropertyChanged("GrayEnable");
            }

            NovaComboBox tempGray = ExpandHelper.FindFrequencyControl("GrayDepth", ChipCommon.Enums.FreqyencyGroupEnum.PWM) as NovaComboBox;
            if (tempGray != null)
            {
                bool isUseTempGray;
                if (grayEnable > 0)
                {
                    // With gray enable on, depths 15 and 16 are stored shifted down by one, so the
                    // depth combo is locked.
                    if (GrayDepth == 15 || GrayDepth == 16)
                    {
                        isUseTempGray = false;
                    }
                    else
                    {
                        isUseTempGray = true;
                    }
                }
                else
                {
                    isUseTempGray = true;
                }
                ComboxControlOperation.SetControlEnableValue(tempGray, isUseTempGray);
                RaisePropertyChanged("GrayDepth");
            }
        }

        private void UpdateRefersh()
        {
            if (PartNumPerRef_ItemSourse == null || Registers == null || Registers.Count <= 1)
            { return; }
            // Adds 1 back to the stored bit. FirstOrDefault returns 0 when there is no match, and
            // since the list holds no 0, a 0 selects the first item.
            uint PartNumPerRef = UIntOperation.GetBitsValue(Registers[1].R, 10, 10) + 1;
            int value = PartNumPerRef_ItemSourse.FirstOrDefault(item => item == PartNumPerRef);
            if (value != 0)
            {
                this.PartNumPerRef = value;
            }
            else
            {
                this.PartNumPerRef = PartNumPerRef_ItemSourse[0];
            }
        }

        /// <summary>
        /// 更新M
        /// </summary>
        private void UpdatePwmM()
        {
            if (Registers == null || Registers.Count <= 12)
            { return; }
            // Assigning through the property also saves M and triggers a recalculation when the
            // value differs.
            M = (int)UIntOperation.GetBitsValue(Registers[12].R, 13, 7);
        }
        /// <summary>
        /// 更新N
        /// </summary>
        private void UpdatePwmN()
        {
            if (Registers == null || Registers.Count <= 12)
            { return; }
            N = (int)UIntOperation.GetBitsValue(Registers[12].R, 6, 2);
        }
        /// <summary>
        /// 更新Div
        /// </summary>
        private void UpdatePwmDiv()
        {
            if (Registers == null || Registers.Count <= 12)
            { return; }
            // Code 0..3 maps to Div 8, 4, 2, 1. A value that is not in the list gives 0, which
            // falls back to the first item.
            uint temp = (uint)Math.Pow(2, 3 - UIntOperation.GetBitsValue(Registers[12].R, 1, 0));
            Div = Div_ItemSourse.FirstOrDefault(item => item == (long)temp);
            if (Div == 0)
                Div = Div_ItemSourse[0];
        }
        /// <summary>
        /// 更新SwitchCnt 松数
        /// </summary>
        private void UpdateHighGrayLevel()
        {
            if (Registers == null || Registers.Count <= 7)
                return;
            AddedGCLKNum = (int)UIntOperation.GetBitsValue(Registers[7].R, 4, 0);
        }

        private void UpdateGrayEn()
        {
            if (Registers == null || Registers.Count <= 7)
            { return; }
            // Sets the field directly, skipping the setter's save and recalculation, because the
            // value comes from the register itself.
            grayEnable = (int)UIntOperation.GetBitsValue(Registers[7].R, 15, 15);
            RaisePropertyChanged("GrayEnable");
        }

        private void UpdateGrayDepth()
        {
            if (Registers == null || Registers.Count <= 1)
            { return; }
            uint temp = UIntOperation.GetBitsValue(Registers[0].R, 7, 7) + (UIntOperation.GetBitsValue(Registers[1].R, (byte)14, (byte)14) << 1);
            // This reverses the SaveGrayDepth encoding without the gray-enable correction.
            this.grayDepth = 16 - (int)temp;
            RaisePropertyChanged("GrayDepth");
        }

        public void UpdateGrayByGrayEnable()
        {
            // Skipped while editing is in progress.
            if (Common.Params.ConstValue.Instance.IsEditing)
                return;
            NovaComboBox tempGray = ExpandHelper.FindFrequencyControl("GrayDepth", ChipCommon.Enums.FreqyencyGroupEnum.PWM) as NovaComboBox;
            if (tempGray != null)
            {
                UpdateGrayValueByGrayEnable();
                // The depth combo stays enabled unless gray enable equals 1.
                ComboxControlOperation.SetControlEnableValue(tempGray, grayEnable != 1);
                RaisePropertyChanged("GrayDepth");
            }
        }
        public void UpdateGrayValueByGrayEnable()
        {
            // Requires more than 7 registers, because register 7 is read below.
            if (Registers == null || Registers.Count <= 7)
            { return; }
            // For example, low bit 0 and high bit 1 give 16 − 0 − 2 = 14. With the enable bit set,
            // this becomes 15.
            uint temp = 16 - UIntOperation.GetBitsValue(Registers[0].R, 7, 7) - (UIntOperation.GetBitsValue(Registers[1].R, (byte)14, (byte)14) << 1);

            grayDepth = (int)temp;
            if (UIntOperation.GetBitsValue(Registers[7].R, 15, 15) != 0)
            {
                //当极端像素存在的时候，且灰度级显示为14，15，这时候真实的灰度等级为 15，16。而其他情况下灰度值是正确的，不需要进行修正。

                if (temp == 14 || temp == 15)
                {
                    grayDepth = (int)temp + 1;
                }
            }
            RaisePropertyChanged("GrayDepth");

        }


        private void UpdatePllNumControlState(bool manusetOpen)
        {
            NovaNumberField temp = ExpandHelper.FindFrequencyControl("M", ChipCommon.Enums.FreqyencyGroupEnum.PWM) as NovaNumberField;
            if (temp != null)
            {
                NovaNumFiledControlOperation.SetControlEnableValue(temp, manusetOpen);
            }
            NovaNumberField temp1 = ExpandHelper.FindFrequencyControl("N", ChipCommon.Enums.FreqyencyGroupEnum.PWM) as NovaNumberField;
            if (temp1 != null)
            {
                NovaNumFiledControlOperation.SetControlEnableValue(temp1, manusetOpen);
            }
            NovaComboBox temp2 = ExpandHelper.FindFrequencyControl("Div", ChipCommon.Enums.FreqyencyGroupEnum.PWM) as NovaComboBox;
            if (temp2 != null)
            {
                ComboxControlOperation.SetControlEnableValue(temp2, manusetOpen);
            }

            // For a preset PMN, M, N and Div are loaded from the entry whose R matches the key. If
            // no entry matches, M = 60 and N = 4 are used. Each assignment saves and recalculates.
            if (!manusetOpen && PMNRStructTypeData != null && Div_ItemSourse != null)
            {
                PMNRStruct pmnstruectemp = PMNRStructTypeData.FirstOrDefault(item => WriteRegisterHelper.ApproximatelyEqual(item.R, pMN.Key));
                if (pmnstruectemp == null)
                {
                    pmnstruectemp = new PMNRStruct();
                    pmnstruectemp.M = 60;
                    pmnstruectemp.N = 4;
                }

                M = pmnstruectemp.M;
                N = pmnstruectemp.N;
                int value = Div_ItemSourse.FirstOrDefault(item => WriteRegisterHelper.ApproximatelyEqual(item, pmnstruectemp.DIV));
                // No matching divider gives 0, so 1 is used.
                if (value == 0)
                {
                    Div = 1;
                }
                else
                {
                    Div = value;
                }
            }
        }

        /// <summary>
        /// 切换界面语言
        /// </summary>
        public void UpdateLanguage()
        {
            // Does nothing until a PMN has been chosen. The rebuilt list holds new items, so the
            // selection is matched again by key.
            if (pMN == null || PartNumPerRef_ItemSourse == null || PMN_ItemSourse == null)
                return;
            InitPMNList();
            pMN = PMN_ItemSourse.FirstOrDefault(x => x.Key == pMN.Key);
            RaisePropertyChanged("PMN");
        }
        /// <summary>
        /// 初始化Dclk频率列表
        /// </summary>
        private void InitDclkItemList()
        {
            byte MIN_DCLOCK = 0x04;
            byte MAX_DCLOCK = 0x40;
            float fresult = 0.0f;
            string temp = null;
            List<KeyAndValue> list = new List<KeyAndValue>();
            List<string> dclkList = new List<string>();

            // Walks the dividers from 64 down to 4, giving frequencies 125/i from 1.95 MHz up to
            // 31.25 MHz. An entry is skipped when its two-decimal text duplicates an earlier one.
            for (int i = MAX_DCLOCK; i >= MIN_DCLOCK; --i)
            {
                fresult = 125.0f / i;

                temp = fresult.ToString("f2");
                if (!dclkList.Contains(temp))
                {
                    list.Add(new KeyAndValue { Key = i, Value = (uint)i, DispalyName = temp + " MHz" });
                    dclkList.Add(temp);
                }
            }

            DclkClock_ItemSourse = new ObservableCollection<KeyAndValue>(list);
        }
        /// <summary>
        /// 初始化DclkPhase频率列表
        /// </summary>
        private void InitDclkPhaseItemList()
        {
            DclkPahse_ItemSourse = BuildDclkPhaseItems(this.dclkDclock, 37, ref this.dclkPhase, "DclkPahse");
        }

        /// <summary>
        /// 初始化PMN
        /// </summary>
        private void InitPMNList()
        {
            if (DclkClock == null || float.Parse(DclkClock.Value.ToString()) <= 0)
            {
                return;
            }

            // At or below 8.33 MHz (divider 16 and up), keys 8–12 with the 4–8 table are used.
            // Divider 15 gives 8.333, which falls into the 1–6 branch.
            float fDclk = 125.0F / float.Parse(DclkClock.Value.ToString());
            if (fDclk <= 0)
                fDclk = 12.5f;
            if (fDclk <= 8.33)
            {
                EachPmn(8, 12, CommonFunc.PMNRStruct4to8Data);
            }
            else
            {
                EachPmn(1, 6, CommonFunc.PMNRStruct8to12Data);
            }
            // Appends the custom entry, key 255, after the numeric keys. InitGclkStr selects it as
            // the last item.
            PMN_ItemSourse.Add(new KeyAndValue { Key = 255, Value = 255, DispalyName = LangStrResource.ModeBase.GetLangStrEx("自定义", "chip_Custom") });
        }

        public void EachPmn(int start, int end, PMNRStruct[] PMNRStructtoData)
        {
            if (PMN_ItemSourse != null && PMN_ItemSourse.Count > 0)
            {
                // The list is cleared and then replaced by a new collection anyway, so a binding
                // that still holds the old collection sees it empty.
                PMN_ItemSourse.Clear();
            }

            List<KeyAndValue> listTemp = new List<KeyAndValue>();
            for (int i = start; i <= end; i++)
            {
                listTemp.Add(new KeyAndValue { Key = i, Value = i, DispalyName = i.ToString() });
            }
            PMN_ItemSourse = new ObservableCollection<KeyAndValue>(listTemp);
            // Copies the array, not its elements, so the PMNRStruct items are still shared with
            // the source table.
            PMNRStructTypeData = (PMNRStruct[])PMNRStructtoData.Clone();
        }

        /// <summary>
        /// 更新GclkClock下拉源(8bit)
        /// </summary>
        private void InitGclkStr()
        {
            if (receiver == null || PMN_ItemSourse == null || Registers == null || Registers.Count <= 0)
            {
                return;
            }

            // Register 12 is read here although the guard only requires a non-empty list.
            byte GclkM = (byte)UIntOperation.GetBitsValue(Registers[12].R, 13, 7);//GCLK频率乘
            byte GclkN = (byte)UIntOperation.GetBitsValue(Registers[12].R, 6, 2);//GCLK频除2
            byte GclkDiv = (byte)Math.Pow(2, 3 - UIntOperation.GetBitsValue(Registers[12].R, 1, 0));//GCLK频率除
            // The ratio M/(N × Div) is matched against the PMN keys. For example, M = 24, N = 4,
            // Div = 1 gives 6, which selects key 6.
            float fGclkFrq = GclkM * 1.0f / (GclkN * GclkDiv);

            uint pllManset = UIntOperation.GetBitsValue(Registers[1].V, 13, 13);
            // When the SaveSelfTest bit is set, or no key matches the ratio, the last entry
            // (custom) is chosen.
            if (pllManset == 1)
            {
                PMN = PMN_ItemSourse.LastOrDefault();
            }
            else
            {
                PMN = PMN_ItemSourse.FirstOrDefault(x => WriteRegisterHelper.ApproximatelyEqual(x.Key, fGclkFrq)) ?? PMN_ItemSourse.LastOrDefault();
            }

            // The custom entry shows the computed GCLK rate. The preset entries show their key.
            GclkClock = (PMN.Key == 255) ? GetGclkRate() : PMN.Key.ToString();
        }

        private String GetGclkRate()
        {
            if (receiverConstData == null)
            {
                return "0";
            }
            try
            {
                UInt32 fDclk = receiverConstData.CapabilityParam.DclkUnitCycle;
                byte GclkM = (byte)UIntOperation.GetBitsValue(receiverConstData.ChipRegisterGroups[12].Red, 13, 7);
                byte GclkN = (byte)UIntOperation.GetBitsValue(receiverConstData.ChipRegisterGroups[12].Red, 6, 2);
                byte GclkDiv = (byte)Math.Pow(2, 3 - UIntOperation.GetBitsValue(receiverConstData.ChipRegisterGroups[12].Red, 1, 0));
                // For example, unit cycle 10 gives 12.5 MHz. With M = 60, N = 10 and Div code 3
                // (divider 1), the GCLK is 75.0, shown as "75.00". The value is rounded to one
                // decimal and formatted with two.
                float fGclk = (float)Math.Round(((125.0f / (float)fDclk) * GclkM / (GclkN * GclkDiv)), 1);
                // Also stores the rate as the card's TargetGclk, which UpdateCapability refreshes
                // on every call.
                this._receiverCard.ConstData.CapabilityParam.TargetGclk = fGclk;
                return fGclk.ToString("F2");
            }
            catch (Exception ex)
            {
                // Any exception, such as a missing register group, is logged and the rate is shown
                // as "0".
                LogHelper.WriteLog("Chip_MBI5264_ND_Capability.GetGclkRate", ex);
                return "0";
            }
        }
    }
}
