/*
 * Holds the MW1882 RGBV register image as sixteen 16-bit words in four groups (red, green, blue,
 * VRed per group), plus an eight-word special register array, and converts both to and from bytes.
 * FromArray and ToArray move each group as eight little-endian bytes at a fixed offset in a
 * scanner buffer of at least 512 bytes. The special array is serialised separately, through
 * GetSpecialGroupBytes and GetCurrentGainSendCmds. Named properties read and write bit fields of
 * the group words, and the gain properties chain through them: group-4 fields choose the array
 * word and the bits holding each colour's gain.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    [NeedReflect]
    public class ChipMW1882RGBVExtendProperty : ChipBaseExtendPropey, SyveTra.GigabitSystem.ChipDataClass.ChipInterface.IFirstGroupRegistor, SyveTra.GigabitSystem.ChipDataClass.ChipInterface.ISecondGroupRegistor, SyveTra.GigabitSystem.ChipDataClass.ChipInterface.IThirdGroupRegistor, SyveTra.GigabitSystem.ChipDataClass.ChipInterface.IFourthGroupRegistor, SyveTra.GigabitSystem.ChipDataClass.ChipInterface.ISpecialGroupRegistor, SyveTra.GigabitSystem.ChipDataClass.ChipInterface.ICurrentGainChip
    {
        /// <summary>
        /// Both constants equal the word count of RegisterArray; GetSpecialGroupBytes loops
        /// REG_LENGTH times and writes two bytes per word, which fills the 16 bytes of
        /// SpecialDataLen.
        /// </summary>
        public const int REG_LENGTH = 8;
        public const int RegistorDataLen = 8;
        /// <summary>
        /// Only FirstStartIndex returns this value; the second, third and fourth groups report 8.
        /// </summary>
        private const int ScannerCMDRegistorStartIndex = 0x2000000;
        public ushort[] RegisterArray
        {
            get => _registerArray;
            set
            {
                // Null or any length other than 8 throws ArgumentException, which keeps indexes
                // 0–7 valid for the gain properties and the special-group loops. The array is
                // stored by reference, so the caller's array and this object share it.
                if (value != null && value.Length == 8)
                {
                    _registerArray = value;
                }
                else
                {
                    throw new ArgumentException(string.Format("数组长度必须为 {0}", 8));
                }
            }
        }
        #region 属性
        /// <summary>
        /// Words are named &lt;colour&gt;FirstReg&lt;n&gt;, where n is the group number 1–4; each
        /// group serialises in the order red, green, blue, VRed.
        /// </summary>
        public ushort RedFirstReg1 { get; set; }
        public ushort GreenFirstReg1 { get; set; }
        /// <summary>
        /// 
        /// 第14位：Gclkn 开关，置 0 时 GCLKN 引脚输出低压，置 1 时 GCLKN 引脚输出 BCLK 信号。 （配色需要搭配白平衡）
        /// </summary>
        public ushort BlueFirstReg1 { get; set; }

        /// <summary>
        /// 一组寄存器中的第13/14/15位 与VRedReg1
        /// </summary>
        public ushort VRedFirstReg1 { get; set; }

        public ushort RedFirstReg2 { get; set; }
        public ushort GreenFirstReg2 { get; set; }
        public ushort BlueFirstReg2 { get; set; }

        public ushort VRedFirstReg2 { get; set; }

        public ushort RedFirstReg3 { get; set; }
        public ushort GreenFirstReg3 { get; set; }
        public ushort BlueFirstReg3 { get; set; }

        public ushort VRedFirstReg3 { get; set; }

        public ushort RedFirstReg4 { get; set; }
        public ushort GreenFirstReg4 { get; set; }

        /// <summary>
        /// 其中有15 位 Open_Soft_GAINConfig
        /// </summary>
        public ushort BlueFirstReg4 { get; set; }

        public ushort VRedFirstReg4 { get; set; }

        /// <summary>
        /// 红色通道电流增益
        /// </summary>
        public ushort RCurrentGain { get; set; }

        /// <summary>
        /// 绿色通道电流增益
        /// </summary>
        public ushort GCurrentGain { get; set; }

        /// <summary>
        /// 蓝色通道电流增益
        /// </summary>
        public ushort BCurrentGain { get; set; }

        /// <summary>
        /// Vred通道电流增益
        /// </summary>
        public ushort VCurrentGain { get; set; }

        public override bool IsUseNewModule { get { return true; } }

        #endregion

        #region 私有变量

        /// <summary>
        /// 芯片在PWM点UI中要展示的寄存器属性集合，以uint数组的形式保存
        /// </summary>
        private ushort[] _registerArray = new ushort[8];

        #endregion

        /// <summary>
        /// Every group word starts at 0 and RegisterArray at eight zeros until
        /// SetChipRegisterDefaultValue, FromArray or the byte methods fill them.
        /// </summary>
        public ChipMW1882RGBVExtendProperty()
        {
            base.ChipType = new ChipType(449, false);
        }

        public override bool CopyTo(object obj)
        {
            // For null or a different type, returns false and changes nothing.
            if (obj == null)
                return false;
            if (!(obj is ChipMW1882RGBVExtendProperty))
                return false;

            ChipMW1882RGBVExtendProperty target = (ChipMW1882RGBVExtendProperty)obj;
            // Only the sixteen group words and the register array are copied;
            // RCurrentGain–VCurrentGain, GainMappingScale and the cached groupLength keep the
            // target's own values.
            target.RedFirstReg1 = this.RedFirstReg1;
            target.GreenFirstReg1 = this.GreenFirstReg1;
            target.BlueFirstReg1 = this.BlueFirstReg1;
            target.VRedFirstReg1 = this.VRedFirstReg1;
            target.RedFirstReg2 = this.RedFirstReg2;
            target.GreenFirstReg2 = this.GreenFirstReg2;
            target.BlueFirstReg2 = this.BlueFirstReg2;
            target.VRedFirstReg2 = this.VRedFirstReg2;
            target.RedFirstReg3 = this.RedFirstReg3;
            target.GreenFirstReg3 = this.GreenFirstReg3;
            target.BlueFirstReg3 = this.BlueFirstReg3;
            target.VRedFirstReg3 = this.VRedFirstReg3;
            target.RedFirstReg4 = this.RedFirstReg4;
            target.GreenFirstReg4 = this.GreenFirstReg4;
            target.BlueFirstReg4 = this.BlueFirstReg4;
            target.VRedFirstReg4 = this.VRedFirstReg4;
            // This assigns a copy of the array, so each object keeps its own register array. A
            // gain write on either shows only in that one.
            target.RegisterArray = (ushort[])this.RegisterArray.Clone();
            return true;
        }

        public override object Clone()
        {
            // The new instance gets ChipType 449 from the constructor, then CopyTo fills its
            // registers; CopyTo accepts any ChipMW1882RGBVExtendProperty, so the copy is what
            // comes back.
            ChipMW1882RGBVExtendProperty clone = new ChipMW1882RGBVExtendProperty();
            if (CopyTo(clone))
                return clone;
            return null;
        }

        #region IFirstGroupRegistor Members

        /// <summary>
        /// 第一组寄存器的长度
        /// </summary>
        public int FirstDataLen
        {
            get
            {
                return 8;
            }
        }

        public int FirstStartIndex
        {
            get
            {
                return ScannerCMDRegistorStartIndex;
            }
        }

        public int FirstRegisterAddr
        {
            get
            {
                // Byte offset of group 1 in the scanner buffer, covering 0x8d–0x94. The other
                // groups sit at 0xea–0xf1, 0x71–0x78 and 0xf5–0xfc. The ranges do not overlap, and
                // all end below 0x100, well inside the 512-byte minimum.
                return 0x8d;
            }
        }
        /// <summary>
        /// 获取第一组寄存器的字节表征
        /// </summary>
        /// <returns></returns>
        public Byte[] GetFirstGroupBytes()
        {
            // Low byte first for each word, e.g. RedFirstReg1 = 0x0105 gives 0x05 then 0x01.
            Byte[] bytes = new Byte[]{
                                                (byte)(this.RedFirstReg1),
                                                (byte)(this.RedFirstReg1 >> 8),
                                                (byte)(this.GreenFirstReg1),
                                                (byte)(this.GreenFirstReg1 >> 8),
                                                (byte)(this.BlueFirstReg1),
                                                (byte)(this.BlueFirstReg1 >> 8),
                                                (byte)(this.VRedFirstReg1),
                                                (byte)(this.VRedFirstReg1 >> 8)
                                      };

            return bytes;
        }

        /// <summary>
        /// 将第一组寄存器的32位byte码转化成该对象的各参数
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public Boolean FromFirstGroupBytes(Byte[] data)
        {
            // Fewer than 8 bytes returns false with the words untouched; bytes after the eighth
            // are ignored.
            if (data == null || data.Length < 8)
                return false;

            // Reassembles each word from two little-endian bytes, e.g. 0xFF, 0x32 becomes 0x32FF.
            this.RedFirstReg1 = (ushort)(data[0] + (data[1] << 8));
            this.GreenFirstReg1 = (ushort)(data[2] + (data[3] << 8));
            this.BlueFirstReg1 = (ushort)(data[4] + (data[5] << 8));
            this.VRedFirstReg1 = (ushort)(data[6] + (data[7] << 8));
            return true;

        }

        public RegisterCmdInfo GetFirstGroupCmdInfo()
        {
            // Group command info is not available for this chip; register commands come from
            // GetCurrentGainSendCmds instead.
            throw new NotSupportedException();
        }

        #endregion

        #region ISecondGroupRegistorAndPreCurrent Members
        /// <summary>
        /// 第二组寄存器的长度
        /// </summary>
        public int SecondDataLen
        {
            get
            {
                return 8;
            }
        }

        public int SecondStartIndex
        {
            get
            {
                // Length and start index are both 8 for this group, as for groups 3 and 4.
                return 8;
            }
        }

        public int SecondRegisterAddr
        {
            get
            {
                return 0xea;
            }
        }

        public byte[] GetSecondGroupBytes()
        {
            Byte[] bytes = new Byte[]{
                                                (byte)(this.RedFirstReg2),
                                                (byte)(this.RedFirstReg2 >> 8),
                                                (byte)(this.GreenFirstReg2),
                                                (byte)(this.GreenFirstReg2 >> 8),
                                                (byte)(this.BlueFirstReg2),
                                                (byte)(this.BlueFirstReg2 >> 8),
                                                (byte)(this.VRedFirstReg2),
                                                (byte)(this.VRedFirstReg2 >> 8)
                                      };

            return bytes;

        }

        public Boolean FromSecondGroupBytes(Byte[] data)
        {
            // Same rule as the first group: fewer than 8 bytes or null returns false and leaves
            // the group-2 words as they were.
            if (data == null || data.Length < 8)
                return false;

            this.RedFirstReg2 = (ushort)(data[0] + (data[1] << 8));
            this.GreenFirstReg2 = (ushort)(data[2] + (data[3] << 8));
            this.BlueFirstReg2 = (ushort)(data[4] + (data[5] << 8));
            this.VRedFirstReg2 = (ushort)(data[6] + (data[7] << 8));
            return true;
        }

        public RegisterCmdInfo GetSecondGroupCmdInfo()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IThirdGroupRegistor Members
        /// <summary>
        /// 第三组寄存器的长度
        /// </summary>
        public int ThirdDataLen
        {
            get
            {
                return 8;
            }
        }

        public int ThirdDataStartIndex
        {
            get
            {
                return 8;
            }
        }

        public int ThirdRegisterAddr
        {
            get
            {
                return 0x71;
            }
        }
        /// <summary>
        /// 获取第三组寄存器的byte[]
        /// </summary>
        /// <returns></returns>
        public Byte[] GetThirdGroupBytes()
        {
            Byte[] bytes = new Byte[]{
                                                (byte)(this.RedFirstReg3),
                                                (byte)(this.RedFirstReg3 >> 8),
                                                (byte)(this.GreenFirstReg3),
                                                (byte)(this.GreenFirstReg3 >> 8),
                                                (byte)(this.BlueFirstReg3),
                                                (byte)(this.BlueFirstReg3 >> 8),
                                                (byte)(this.VRedFirstReg3),
                                                (byte)(this.VRedFirstReg3 >> 8)
                                      };

            return bytes;

        }
        /// <summary>
        /// 通过对第三组寄存器的byte[] 从新配置 该类相关寄存器属性
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public Boolean FromThirdGroupBytes(Byte[] data)
        {
            if (data == null || data.Length < 8)
                return false;

            // Group 3 holds RZ_T1L, RZ_T0L, RZ_T and the VRedFirstReg3 flags, so loading these
            // bytes changes all of those properties at once.
            this.RedFirstReg3 = (ushort)(data[0] + (data[1] << 8));
            this.GreenFirstReg3 = (ushort)(data[2] + (data[3] << 8));
            this.BlueFirstReg3 = (ushort)(data[4] + (data[5] << 8));
            this.VRedFirstReg3 = (ushort)(data[6] + (data[7] << 8));
            return true;


        }

        public RegisterCmdInfo GetThirdGroupCmdInfo()
        {
            throw new NotSupportedException();
        }
        #endregion

        #region IFourthGroupRegistor Members

        /// <summary>
        /// 第四组寄存器的长度
        /// </summary>
        public int FourthDataLen
        {
            get
            {
                return 8;
            }
        }

        public int FourthStartIndex
        {
            get
            {
                return 8;
            }
        }

        public int FourthRegisterAddr
        {
            get
            {
                return 0xf5;
            }
        }

        /// <summary>
        /// 获取第4组寄存器的byte[]
        /// </summary>
        /// <returns></returns>
        public Byte[] GetFourthGroupBytes()
        {
            Byte[] bytes = new Byte[]{
                                                (byte)(this.RedFirstReg4),
                                                (byte)(this.RedFirstReg4 >> 8),
                                                (byte)(this.GreenFirstReg4),
                                                (byte)(this.GreenFirstReg4 >> 8),
                                                (byte)(this.BlueFirstReg4),
                                                (byte)(this.BlueFirstReg4 >> 8),
                                                (byte)(this.VRedFirstReg4),
                                                (byte)(this.VRedFirstReg4 >> 8)
                                      };

            return bytes;
        }

        public Boolean FromFourthGroupBytes(byte[] data)
        {
            if (data == null || data.Length < 8)
                return false;

            this.RedFirstReg4 = (ushort)((data[0]) + (data[1] << 8));
            this.GreenFirstReg4 = (ushort)((data[2]) + (data[3] << 8));
            this.BlueFirstReg4 = (ushort)((data[4]) + (data[5] << 8));
            this.VRedFirstReg4 = (ushort)((data[6]) + (data[7] << 8));
            return true;

        }

        public List<SyveTra.GigabitSystem.ChipDataClass.ChipCommonData.RegisterCmdInfo> GetFourthGroupCmdInfo()
        {
            // Throws like the other group command methods; calls made through the
            // IFourthGroupRegistor interface reach the explicit implementation further down, which
            // also throws.
            throw new NotSupportedException();
        }

        #endregion

        #region ICommonCurrentChip Members

        /// <summary>
        /// 芯片的红色通道增益值
        /// </summary>
        [XmlIgnore]
        public int RedGain
        {
            get
            {
                // RedGainReg (0–7) picks the RegisterArray word, and REndBit/RStartBit give the
                // bit range within it. For example, with RedGainReg = 2, RStartBit = 0 and REndBit
                // = 4, the getter reads bits 4..0 of RegisterArray[2]. The cast to byte keeps only
                // the low 8 bits.
                return (byte)UShortOperation.GetBitsValue(this.RegisterArray[(int)RedGainReg], (byte)this.REndBit, (byte)this.RStartBit);
            }
            set
            {
                // Only the selected bits of the chosen word change. The group words are not
                // touched, so the new gain leaves the object only through GetSpecialGroupBytes or
                // GetCurrentGainSendCmds.
                this.RegisterArray[(int)RedGainReg] = UShortOperation.SetBitsValue(this.RegisterArray[(int)RedGainReg], (byte)this.REndBit, (byte)this.RStartBit, (ushort)value);
            }

        }

        /// <summary>
        /// 芯片的绿色通道增益值
        /// </summary>
        [XmlIgnore]
        public int GreenGain
        {
            get
            {
                // Same scheme with GreenGainReg, GEndBit and GStartBit; the three colours may
                // point at the same array word with different bit ranges.
                return (byte)UShortOperation.GetBitsValue(this.RegisterArray[(int)GreenGainReg], (byte)this.GEndBit, (byte)this.GStartBit);
            }
            set
            {
                this.RegisterArray[(int)GreenGainReg] = UShortOperation.SetBitsValue(this.RegisterArray[(int)GreenGainReg], (byte)this.GEndBit, (byte)this.GStartBit, (ushort)value);
            }

        }

        /// <summary>
        /// 芯片的蓝色通道增益值
        /// </summary>
        [XmlIgnore]
        public int BlueGain
        {
            get
            {
                // Blue uses BlueGainReg, and its end bit comes from BlueFirstReg4 rather than
                // GreenFirstReg4.
                return (byte)UShortOperation.GetBitsValue(this.RegisterArray[(int)BlueGainReg], (byte)this.BEndBit, (byte)this.BStartBit);
            }
            set
            {
                this.RegisterArray[(int)BlueGainReg] = UShortOperation.SetBitsValue(this.RegisterArray[(int)BlueGainReg], (byte)this.BEndBit, (byte)this.BStartBit, (ushort)value);
            }
        }

        /// <summary>
        /// 芯片的VRed通道增益值
        /// </summary>
        [XmlIgnore]
        public int VRedGain
        {
            get
            {
                // Unlike the other colours, VRed gain is stored in VCurrentGain and never in
                // RegisterArray, so it is not part of the special-group bytes; the setter
                // truncates to 16 bits.
                return this.VCurrentGain;
            }
            set
            {
                this.VCurrentGain = (ushort)value;
            }
        }

        /// <summary>
        /// 发送增益值时是否需要先读取寄存器，然后修改相应的bit位值
        /// </summary>
        [XmlIgnore]
        public bool IsNeedReadRegistorBeforeSendGain
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 映射时使用的缩放因子
        /// </summary>
        [XmlIgnore]
        public int GainMappingScale { get; set; }

        /// <summary>
        /// This field stays null until CurrentGainStepInfo is read or set. GetDefaultGain and
        /// GetStepCurrentGain read the property, which builds it.
        /// </summary>
        private CurrentGainStepInfo _currentGainStepInfo = null;

        /// <summary>
        /// 电流增益调节的步级信息
        /// </summary>
        [XmlIgnore]
        public CurrentGainStepInfo CurrentGainStepInfo
        {
            get
            {
                // Every read rebuilds the table from the current RStartBit/REndBit and replaces
                // the field, so a table assigned through the setter lasts only until the next
                // read.
                _currentGainStepInfo = CreateDefineCurrentGainStepInfo();
                return _currentGainStepInfo;
            }
            set
            {
                _currentGainStepInfo = value;
            }
        }

        /// <summary>
        /// 创建寄存器值及增益和恒流值映射关系表
        /// </summary>
        /// <returns></returns>
        private CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {

            CurrentGainStepInfo gainStep = new CurrentGainStepInfo();
            // The step count is 2^(red field width) + 1. With RStartBit 0 and REndBit 4 that is
            // 2^5 + 1 = 33; with both at 0, as after SetChipRegisterDefaultValue, it is 2^1 + 1 =
            // 3.
            gainStep.TotalStep = (Int32)(Math.Pow(2, this.REndBit - this.RStartBit + 1) + 1);
            for (int index = 0; index < gainStep.TotalStep; index++)
            {
                RegistorGainMapping mapping = new RegistorGainMapping();
                mapping.RegistorValue = index;
                // Gain rises linearly from 0 to 1; with 33 steps, index 16 maps to 16/32 = 0.5,
                // and with 3 steps the gains are 0, 0.5 and 1.
                mapping.CurrentGain = (Single)index / (Single)(gainStep.TotalStep - 1);

                // The key and the register value are the same number, which GetStepCurrentGain
                // relies on when it uses registorValue directly as the step.
                gainStep.GainStepMapping.Add(index, mapping);
            }
            return gainStep;

        }

        /// <summary>
        /// 从增益值换算电流值
        /// </summary>
        /// <param name="resitanceValue">电阻大小</param>
        /// <param name="currentGain">增益值</param>
        /// <returns>电流值</returns>
        public float GetCurrentFromGain(float resitanceValue, float currentGain)
        {

            float current = 0f;
            // 0.6 × 24 × 1000 = 14400, so current = 14400 × gain / resistance; gain 0.5 with
            // resistance 1000 gives 7.2.
            current = 0.6f * currentGain * 24.0f * 1000.0f / resitanceValue;
            return current;

        }

        /// <summary>
        /// 从电流值换算增益
        /// </summary>
        /// <param name="resitanceValue">电阻大小</param>
        /// <param name="current">恒流值</param>
        /// <returns>增益</returns>
        public float GetGainFromCurrent(float resitanceValue, float current)
        {
            float gain = 0f;
            // Inverse of GetCurrentFromGain with divisor 14400.001 instead of 14400; 7.2 × 1000 /
            // 14400.001 gives about 0.4999999, just under the original 0.5.
            gain = current * resitanceValue / 14400.001f;
            return gain;
        }

        /// <summary>
        /// 获取设置的默认的步级、寄存器值及与之相对应的电流增益值
        /// </summary>
        /// <param name="defalutStep">默认步级</param>
        /// <param name="registorValue">默认寄存器值</param>
        /// <param name="currentGain">默认电流增益值</param>
        public void GetDefaultGain(out int defalutStep, out int registorValue, out float currentGain)
        {
            defalutStep = 0;
            registorValue = 0;
            currentGain = 0f;

            // Step 27 exists only when the table has at least 28 steps. That needs a red field at
            // least 5 bits wide (2^5 + 1 = 33 steps); a shorter table gives its last step.
            CurrentGainStepInfo stepInfo = this.CurrentGainStepInfo;
            // With the default all-zero gain bit fields the table has 3 steps, so the step is
            // min(27, 2) = 2, giving register value 2 and gain 1.0.
            defalutStep = Math.Min(0x1b, stepInfo.TotalStep - 1);

            RegistorGainMapping mapping = stepInfo.GainStepMapping[defalutStep];
            registorValue = mapping.RegistorValue;
            currentGain = mapping.CurrentGain;


        }
        /// <summary>
        /// 获取芯片的编号及与之相对应的电流增益值
        /// </summary>
        /// <param name="registorValue">芯片的编号</param>
        /// <param name="step"></param>
        /// <param name="currentGain">芯片的编号与之相对应的电流增益值</param>
        public void GetStepCurrentGain(int registorValue, out int step, out float currentGain)
        {
            CurrentGainStepInfo stepInfo = this.CurrentGainStepInfo;
            // Register values above the top step are clamped to it, e.g. 5 on a 3-step table gives
            // step 2 and gain 1.0.
            step = registorValue;
            if (step > stepInfo.TotalStep - 1)
                step = stepInfo.TotalStep - 1;

            currentGain = stepInfo.GainStepMapping[step].CurrentGain;
        }
        /// <summary>
        /// 增益增益范围
        /// </summary>
        /// <param name="maxGain"></param>
        /// <param name="minGain"></param>
        public void GetGainRange(out float maxGain, out float minGain)
        {
            maxGain = 0;
            minGain = 0;

            // Reads the field, not the property, so both outputs stay 0 until CurrentGainStepInfo
            // has been read or assigned at least once. After a read, the range is the first and
            // last table entries, 0 and 1.
            if (this._currentGainStepInfo != null)
            {
                int totalStep = this._currentGainStepInfo.TotalStep;
                minGain = this._currentGainStepInfo.GainStepMapping[0].CurrentGain;
                maxGain = this._currentGainStepInfo.GainStepMapping[totalStep - 1].CurrentGain;
            }
        }



        public List<RegisterCmdInfo> GetCurrentGainSendCmds()
        {
            // A single command whose address halves 0x1b00 and 0x0000 form SpecialRegisterAddr
            // 0x1b000000. Its data is the register array as it is at call time.
            List<RegisterCmdInfo> cmds = new List<RegisterCmdInfo>()
            {
                new RegisterCmdInfo()
                {
                    Address = new RegisterAddress()
                    {
                         HightAddress = 0x1b00,
                         LowAddress = 0x0000
                    },
                    RegisterData = GetSpecialGroupBytes(),
                    RegisterType = RegisterGroupType.SpecialRegister
                }
            };
            return cmds;
        }

        #endregion


        public override bool FromArray(byte[] data, ref ScanBoardProperty scanProperty)
        {

            // A null buffer or one shorter than 512 bytes returns false before any group changes.
            if (data == null || data.Length < 512)
                return false;

            byte[] firstGroupArray = new byte[8];
            // Each group is copied into a fresh 8-byte array, so the From*GroupBytes length check
            // always passes and their results are not checked.
            Array.Copy(data, this.FirstRegisterAddr, firstGroupArray, 0, 8);
            FromFirstGroupBytes(firstGroupArray);

            byte[] secondGroupArray = new byte[8];
            Array.Copy(data, this.SecondRegisterAddr, secondGroupArray, 0, 8);
            FromSecondGroupBytes(secondGroupArray);


            byte[] thirdGroupArray = new byte[8];
            Array.Copy(data, this.ThirdRegisterAddr, thirdGroupArray, 0, 8);
            FromThirdGroupBytes(thirdGroupArray);

            byte[] fourthGroupArray = new byte[8];
            Array.Copy(data, this.FourthRegisterAddr, fourthGroupArray, 0, 8);
            FromFourthGroupBytes(fourthGroupArray);
            return true;
        }

        public override bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            if (data == null || data.Length < 512)
                return false;

            // Byte 0x23 is set to 0x0f on every successful call; it lies outside all four group
            // ranges, so no later copy overwrites it.
            data[0x23] = 0x0f;

            byte[] firstGroupByte = this.GetFirstGroupBytes();
            // The Get*GroupBytes methods always return 8 bytes, so each of these copies runs.
            if (firstGroupByte != null && firstGroupByte.Length > 0)
            {
                Array.Copy(firstGroupByte, 0, data, this.FirstRegisterAddr, firstGroupByte.Length);
            }

            byte[] secondGroupByte = this.GetSecondGroupBytes();
            if (secondGroupByte != null && secondGroupByte.Length > 0)
            {
                Array.Copy(secondGroupByte, 0, data, this.SecondRegisterAddr, secondGroupByte.Length);
            }


            byte[] thirdGroupByte = this.GetThirdGroupBytes();
            if (thirdGroupByte != null && thirdGroupByte.Length > 0)
            {
                Array.Copy(thirdGroupByte, 0, data, this.ThirdRegisterAddr, thirdGroupByte.Length);
            }


            byte[] fourthGroupByte = this.GetFourthGroupBytes();
            if (fourthGroupByte != null && fourthGroupByte.Length > 0)
            {
                Array.Copy(fourthGroupByte, 0, data, this.FourthRegisterAddr, fourthGroupByte.Length);
            }
            return true;
        }

        public override void SetChipRegisterDefaultValue()
        {
            // Default image. BlueFirstReg2 0x32FF holds nibbles 3, 2, F, F, the constants returned
            // by One–Four. VRedFirstReg2 0xFFFF gives the 15s of Five–Eight. The low byte 0x10 of
            // VRedFirstReg3 equals the groupLength default of 16. RedFirstReg4, GreenFirstReg4 and
            // BlueFirstReg4 are set to 0, so every gain selector and bit bound reads 0.
            RedFirstReg1 = 0x05;
            GreenFirstReg1 = 0x05;
            BlueFirstReg1 = 0x05;

            RedFirstReg2 = 0x00;
            GreenFirstReg2 = 0x00;
            BlueFirstReg2 = 0x32FF;
            VRedFirstReg2 = 0xFFFF;

            RedFirstReg3 = 0x0038;
            GreenFirstReg3 = 0x0017;
            BlueFirstReg3 = 0x0059;
            VRedFirstReg3 = 0x0010;

            RedFirstReg4 = 0x0000;
            GreenFirstReg4 = 0x0000;
            BlueFirstReg4 = 0x0000;
        }
        
        /// <summary>
        /// 每一行Scan数 1-128
        /// </summary>
        public ushort GroupLength
        {
            get
            {
                return groupLength;
            }
            set
            {

                // Compares with the cached groupLength, which FromThirdGroupBytes does not update;
                // a value equal to the cache leaves VRedFirstReg3 as it is.
                if (groupLength != value)
                {
                    groupLength = value;
                    // GroupLength shares VRedFirstReg3 with OpenGain (bit 14) and Open_BTL (bit
                    // 15); only bits 7..0 are written here.
                    this.VRedFirstReg3 = UShortOperation.SetBitsValue(this.VRedFirstReg3, 7, 0, value);
                }
            }
        }
        
        //小于1时 ，选择数字显示模式；大于1时，选择动态显示模式
        public ushort One
        {
            // The getter returns the constant 3 and does not read BlueFirstReg2; the setter writes
            // its bits 15..12. One–Four cover BlueFirstReg2 and Five–Eight cover VRedFirstReg2,
            // one nibble each from high to low.
            get { return 3; }
            set
            {
                BlueFirstReg2 = UShortOperation.SetBitsValue(BlueFirstReg2, 15, 12, value);
            }
        }
        public ushort Two
        {
            get { return 2; }
            set
            {
                BlueFirstReg2 = UShortOperation.SetBitsValue(BlueFirstReg2, 11, 8, value);
            }
        }
        public ushort Three
        {
            get { return 15; }
            set
            {
                BlueFirstReg2 = UShortOperation.SetBitsValue(BlueFirstReg2, 7, 4, value);
            }
        }
        public ushort Four
        {
            get { return 15; }
            set
            {
                BlueFirstReg2 = UShortOperation.SetBitsValue(BlueFirstReg2, 3, 0, value);
            }
        }
        public ushort Five
        {
            get { return 15; }
            set
            {
                VRedFirstReg2 = UShortOperation.SetBitsValue(VRedFirstReg2, 15, 12, value);
            }
        }
        public ushort Six
        {
            get { return 15; }
            set
            {
                VRedFirstReg2 = UShortOperation.SetBitsValue(VRedFirstReg2, 11, 8, value);
            }
        }
        public ushort Seven
        {
            get { return 15; }
            set
            {
                VRedFirstReg2 = UShortOperation.SetBitsValue(VRedFirstReg2, 7, 4, value);
            }
        }
        public ushort Eight
        {
            get { return 15; }
            set
            {
                VRedFirstReg2 = UShortOperation.SetBitsValue(VRedFirstReg2, 3, 0, value);
            }
        }
        public Boolean OpenGain//启动增益电流调整
        {
            get { return true; }
            set
            {
                // The setter writes bit 14 of VRedFirstReg3; the getter returns true without
                // reading the register.
                VRedFirstReg3 = UShortOperation.SetBitsValue(VRedFirstReg3, 14, 14, (value ? (ushort)0x1 : (ushort)0x0));
            }
        }
        public Boolean OpenGainConfig
        {
            // Bit 15 of BlueFirstReg4 is read and written here, so a loaded group-4 value is
            // reflected in this property.
            get { return UShortOperation.GetBitsValue(BlueFirstReg4, 15, 15) > 0; }
            set
            {
                BlueFirstReg4 = UShortOperation.SetBitsValue(BlueFirstReg4, 15, 15, (value ? (ushort)0x1 : (ushort)0x0));
            }
        }
        public ushort RedGainReg
        {
            get
            {
                // A 3-bit field reads 0–7, so it always indexes inside the 8-word RegisterArray.
                // Green uses bits 5..3 and blue bits 9..7 of the same word, and bit 6 is not used
                // by them.
                int value = UShortOperation.GetBitsValue(RedFirstReg4, 2, 0);
                return (ushort)value;
            }
            set
            {
                RedFirstReg4 = UShortOperation.SetBitsValue(RedFirstReg4, 2, 0, value);
            }
        }
        public ushort GreenGainReg
        {
            get
            {
                int value = UShortOperation.GetBitsValue(RedFirstReg4, 5, 3);
                return (ushort)value;
            }
            set
            {
                RedFirstReg4 = UShortOperation.SetBitsValue(RedFirstReg4, 5, 3, value);
            }
        }
        public ushort BlueGainReg
        {
            get
            {
                int value = UShortOperation.GetBitsValue(RedFirstReg4, 9, 7);
                return (ushort)value;
            }
            set
            {
                RedFirstReg4 = UShortOperation.SetBitsValue(RedFirstReg4, 9, 7, value);
            }
        }
        public ushort RStartBit
        {
            get
            {
                // RedFirstReg4 bits 15..12 give a 4-bit start position, 0–15, and REndBit gives
                // the end position. The width REndBit − RStartBit + 1 sets the size of the gain
                // step table.
                int value = UShortOperation.GetBitsValue(RedFirstReg4, 15, 12);
                return (ushort)value;
            }
            set
            {
                RedFirstReg4 = UShortOperation.SetBitsValue(RedFirstReg4, 15, 12, value);
            }
        }
        public ushort REndBit
        {
            get
            {
                // GreenFirstReg4 packs REndBit (3..0), GStartBit (7..4), GEndBit (11..8) and
                // BStartBit (15..12); BEndBit continues in bits 3..0 of BlueFirstReg4.
                int value = UShortOperation.GetBitsValue(GreenFirstReg4, 3, 0);
                return (ushort)value;
            }
            set
            {
                GreenFirstReg4 = UShortOperation.SetBitsValue(GreenFirstReg4, 3, 0, value);
            }
        }
        public ushort GStartBit
        {
            get
            {
                int value = UShortOperation.GetBitsValue(GreenFirstReg4, 7, 4);
                return (ushort)value;
            }
            set
            {
                GreenFirstReg4 = UShortOperation.SetBitsValue(GreenFirstReg4, 7, 4, value);
            }
        }
        public ushort GEndBit
        {
            get
            {
                int value = UShortOperation.GetBitsValue(GreenFirstReg4, 11, 8);
                return (ushort)value;
            }
            set
            {
                GreenFirstReg4 = UShortOperation.SetBitsValue(GreenFirstReg4, 11, 8, value);
            }
        }
        public ushort BStartBit
        {
            get
            {
                int value = UShortOperation.GetBitsValue(GreenFirstReg4, 15, 12);
                return (ushort)value;
            }
            set
            {
                GreenFirstReg4 = UShortOperation.SetBitsValue(GreenFirstReg4, 15, 12, value);
            }
        }
        public ushort BEndBit
        {
            get
            {
                int value = UShortOperation.GetBitsValue(BlueFirstReg4, 3, 0);
                return (ushort)value;
            }
            set
            {
                BlueFirstReg4 = UShortOperation.SetBitsValue(BlueFirstReg4, 3, 0, value);
            }
        }
        /// <summary>
        /// 内部行切换时间 0代表2拍（1拍50ns）
        /// </summary>
        public ushort RZ_T1L
        {
            get
            {
                // 12-bit field; the default RedFirstReg3 0x0038 reads 56, and RZ_T0L reads 23 from
                // the default 0x0017.
                return UShortOperation.GetBitsValue(RedFirstReg3, 11, 0);
            }
            set
            {
                RedFirstReg3 = UShortOperation.SetBitsValue(RedFirstReg3, 11, 0, value);
            }
        }
        /// <summary>
        /// 外部行切换时间  行切换后延时等待时间
        /// </summary>
        public ushort RZ_T0L
        {
            get
            {
                return UShortOperation.GetBitsValue(GreenFirstReg3, 11, 0);
            }
            set
            {
                GreenFirstReg3 = UShortOperation.SetBitsValue(GreenFirstReg3, 11, 0, value);
            }
        }
        /// <summary>
        /// 切换信号的极性选择：1-信号低有效切换 0-信号高有效切换
        /// </summary>
        public ushort RZ_T
        {
            get
            {
                // Covers bits 14..0 of BlueFirstReg3; bit 15 is outside the field and keeps its
                // value on write.
                return UShortOperation.GetBitsValue(BlueFirstReg3, 14, 0);
            }
            set
            {
                BlueFirstReg3 = UShortOperation.SetBitsValue(BlueFirstReg3, 14, 0, value);
            }
        }
        /// <summary>
        /// 预充电使能
        /// </summary>
        public Boolean Open_BTL
        {
            // Bit 15 of VRedFirstReg3; the default 0x0010 reads false.
            get { return UShortOperation.GetBitsValue(VRedFirstReg3, 15, 15) == 1; }
            set
            {
                VRedFirstReg3 = UShortOperation.SetBitsValue(VRedFirstReg3, 15, 15, (value ? (ushort)0x1 : (ushort)0x0));
            }
        }
        /// <summary>
        /// wisdom芯片待机模式：AO信号受到时钟边沿不正确的影响跳变，无论该位设置为何值，都会造成画面受到不确定信号的影响不显示请保证测试条件AO信号质量良好。蓝色组寄存器第5位
        /// </summary>
        public Boolean WisdomStandByMode
        {
            // BlueFirstReg4 also holds BEndBit (3..0), BreakpointTestMode (bit 4) and
            // OpenGainConfig (bit 15); each setter changes only its own bit.
            get { return UShortOperation.GetBitsValue(BlueFirstReg4, 5, 5) > 0; }
            set
            {
                BlueFirstReg4 = UShortOperation.SetBitsValue(BlueFirstReg4, 5, 5, (value ? (ushort)0x1 : (ushort)0x0));
            }
        }
        /// <summary>
        /// 开启断点检测模式
        /// </summary>
        public Boolean BreakpointTestMode
        {
            get { return UShortOperation.GetBitsValue(BlueFirstReg4, 4, 4) > 0; }
            set
            {
                BlueFirstReg4 = UShortOperation.SetBitsValue(BlueFirstReg4, 4, 4, (value ? (ushort)0x1 : (ushort)0x0));
            }
        }

        #region ISpecialGroupRegistor Members
        /// <summary>
        /// 特殊组寄存器的长度
        /// </summary>
        public int SpecialDataLen
        {
            // 8 words × 2 bytes.
            get { return 16; }
        }

        public uint SpecialRegisterAddr
        {
            get { return 0x1b000000; }
        }

        /// <summary>
        /// 获取特殊组寄存器的字节表征
        /// </summary>
        /// <returns></returns>
        public byte[] GetSpecialGroupBytes()
        {
            byte[] bytes = new byte[this.SpecialDataLen];
            for (int index = 0; index < REG_LENGTH; index++)
            {
                // Little-endian per word, e.g. RegisterArray[0] = 0x1234 gives bytes[0] = 0x34 and
                // bytes[1] = 0x12.
                bytes[index * 2] = (byte)RegisterArray[index];
                bytes[index * 2 + 1] = (byte)(RegisterArray[index] >> 8);
            }

            return bytes;
        }

        /// <summary>
        /// 将特殊组寄存器的byte码转化成该对象的各参数
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool FromSpecialGroupBytes(byte[] data)
        {
            // Needs at least 16 bytes. It writes into the existing array.
            if (data == null || data.Length < 16)
                return false;
            for (int i = 0; i < 8; i++)
            {
                // Inverse of GetSpecialGroupBytes; only the first 16 bytes are used.
                this.RegisterArray[i] = (ushort)(data[i * 2] | (data[i * 2 + 1] << 8));
            }
            return true;
        }
        #endregion
        List<RegisterCmdInfo> ChipInterface.IFourthGroupRegistor.GetFourthGroupCmdInfo()
        {
            throw new NotSupportedException();
        }

        #region 配置所属芯片的全局接口参数
        /// <summary>
        /// Starts at 16, matching the low byte of the default VRedFirstReg3, so setting GroupLength
        /// to 16 writes nothing.
        /// </summary>
        private ushort groupLength = 16;
        #endregion
    }
}
