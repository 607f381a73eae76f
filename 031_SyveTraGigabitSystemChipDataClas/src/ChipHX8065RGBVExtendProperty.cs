/*
 * Maps named settings of a chip onto packed bit fields in the 16-bit registers of four channel
 * objects: red, green, blue and a fourth set called VRed. Each one is a ChipHX8065ExtendProperty.
 * Most setters write the same field into the red, green and blue register at one index, while the
 * getters read only the red copy, so the colours stay equal only when changed through these
 * properties. The channel arrays are serialized into a 776-byte special group and an 8-byte first
 * group. The gain and point-detect command builders send these to fixed addresses. ToArray and
 * FromArray move only the first group through the parameter table.
 */
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Xml.Serialization;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// Register data lives in the four channel objects; the only register-related value kept on
    /// this class itself is the cached scan type in _scanType.
    /// </summary>
    [NeedReflect]
    public class ChipHX8065RGBVExtendProperty : ChipBaseExtendPropey, ISpecialGroupRegistor, ICurrentGainChip, ISupportPointDetect, IFirstGroupRegistor
    {
        private const int RegistorDataLen = 8;

        #region 通用成员

        #region 寄存器赋值

        /// <summary>
        /// 获取或设置扫描类型
        /// </summary>
        [XmlIgnore]
        public byte ScanType
        {
            // Returns the cached _scanType rather than decoding register 0x00, so after
            // FromSpecialGroupBytes or SetChipRegisterDefaultValue it still reports the last value
            // assigned here (64 on a new instance).
            get => _scanType;
            set
            {
                _scanType = value;
                // The field stores ScanType minus one masked to six bits: 64 gives 63 (0x3F) and
                // 32 gives 31; 65 wraps to 0, and 0 gives 63 because the int result -1 is masked.
                byte cntOfLineDataDriBits5 = (byte)((_scanType - 1) & 0x3F);
                // Bits 5..0 of register 0x00 are written in all three colour channels; bits 7..6
                // of the same register hold the GrayDepth mode.
                RedProperty.RegisterArray[0x00] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[0x00], 5, 0, cntOfLineDataDriBits5);
                GreenProperty.RegisterArray[0x00] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[0x00], 5, 0, cntOfLineDataDriBits5);
                BlueProperty.RegisterArray[0x00] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[0x00], 5, 0, cntOfLineDataDriBits5);
            }
        }

        /// <summary>
        /// 获取或设置是否选用F版本模式(即高级模式)
        /// </summary>        
        public bool IsAdvancedMode
        {
            // Advanced mode is bit 0 of register 0x00 in the VRed channel only; the colour
            // channels are not read or written.
            get => UShortOperation.GetBitsValue(VRedProperty.RegisterArray[0x00], 0, 0) > 0;
            set => VRedProperty.RegisterArray[0x00] = UShortOperation.SetBitsValue(VRedProperty.RegisterArray[0x00], 0, 0, (ushort)(value ? 1 : 0));
        }

        
        /// <summary>
        /// 获取或设置等待时间
        /// </summary>
        public byte WaitTimes
        {
            // Delegates to the VRed channel's WaitTime; no colour channel carries this value.
            get => VRedProperty.WaitTime;
            set => VRedProperty.WaitTime = value;
        }

        /// <summary>
        /// 获取或设置灰阶刷新亮度等级
        /// </summary>  
        public byte Reg_LowGrayHighBrushLevel
        {
            get
            {
                // Bits 4..3 of red register 0x0A hold an exponent, so the level is 2 to that
                // power: fields 0..3 give 1, 2, 4 or 8.
                byte temp = (byte)UShortOperation.GetBitsValue(RedProperty.RegisterArray[0x0A], 4, 3);
                return (byte)Math.Pow(2, temp);

            }
            set
            {
                // The base-2 logarithm is truncated, so only powers of two round-trip: 8 becomes
                // field 3, while 6 (log about 2.58) becomes 2 and reads back as 4.
                byte temp = (byte)(Math.Log(value, 2));
                RedProperty.RegisterArray[0x0A] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[0x0A], 4, 3, temp);
                GreenProperty.RegisterArray[0x0A] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[0x0A], 4, 3, temp);
                BlueProperty.RegisterArray[0x0A] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[0x0A], 4, 3, temp);
            }
        }
       

        /// <summary>
        /// 获取REG_0x01的bit[4:0]
        /// </summary>
        public int Reg0x01_4_0
        {
            // Read-only view of bits 4..0 of the red register 0x01; after
            // SetChipRegisterDefaultValue red, green and blue hold different values here (6, 3 and
            // 2).
            get => UShortOperation.GetBitsValue(RedProperty.RegisterArray[0x01], 4, 0);
        }

        /// <summary>
        /// 获取或设置SC周期,即 REF_NUM_PER_VS = 寄存器值 + 4
        /// </summary>
        public int RefNumPerVsToReg_0x0B
        {
            // Raw byte in bits 7..0 of red register 0x0B; the default 0xB48 gives 72, i.e. a
            // period of 76.
            get => UShortOperation.GetBitsValue(RedProperty.RegisterArray[0x0B], 7, 0);
            set
            {
                RedProperty.RegisterArray[0x0B] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[0x0B], 7, 0, (ushort)value);
                GreenProperty.RegisterArray[0x0B] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[0x0B], 7, 0, (ushort)value);
                BlueProperty.RegisterArray[0x0B] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[0x0B], 7, 0, (ushort)value);
            }
        }

        /// <summary>
        /// 获取或设置子场数
        /// </summary>
        public byte SubField
        {
            get
            {
                // Bits 3..2 of red register 0x04 select the count: 2 means 4, 3 means 8, and both
                // 0 and 1 mean 16. The default 0x41E has 3 there, so a default chip reads 8.
                byte mode = (byte)UShortOperation.GetBitsValue(RedProperty.RegisterArray[0x04], 3, 2);
                if (mode == 2)
                    return 4;
                else if (mode == 3)
                    return 8;
                else
                    return 16;
            }
            set
            {
                // Any value other than 4 or 8, including 16, 0 or 5, writes mode 0 and therefore
                // reads back as 16.
                byte mode;
                if (value == 4)
                    mode = 0x2;
                else if (value == 8)
                    mode = 0x3;
                else
                    mode = 0x0;
                RedProperty.RegisterArray[0x04] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[0x04], 3, 2, mode);
                GreenProperty.RegisterArray[0x04] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[0x04], 3, 2, mode);
                BlueProperty.RegisterArray[0x04] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[0x04], 3, 2, mode);
            }
        }

        /// <summary>
        /// 获取或设置灰度级别
        /// </summary>
        public byte GrayDepth
        {
            get
            {
                // Bits 7..6 of red register 0x00 encode the depth out of order: 0→12, 1→11, 2→14,
                // 3→13. The default 0xBF has 2 there, so a default chip reports 14.
                byte pwm_mode = (byte)UShortOperation.GetBitsValue(RedProperty.RegisterArray[0x00], 7, 6);
                byte pwmType = 0;
                switch (pwm_mode)
                {
                    case 0:
                        pwmType = 12;
                        break;
                    case 1:
                        pwmType = 11;
                        break;
                    case 2:
                        pwmType = 14;
                        break;
                    default:
                        pwmType = 13;
                        break;
                }

                return pwmType;
            }
            set
            {
                byte grayDepth = value;
                // Requests are clamped to 11..14 before encoding, so 8 becomes 11 and 16 becomes
                // 14; after clamping only 13 reaches the default branch.
                if (grayDepth < 11)
                {
                    grayDepth = 11;
                }
                if (grayDepth > 14)
                {
                    grayDepth = 14;
                }
                byte mode = 0;
                switch (grayDepth)
                {
                    case 12:
                        mode = 0x00;
                        break;
                    case 11:
                        mode = 0x01;
                        break;
                    case 14:
                        mode = 0x02;
                        break;
                    default:
                        mode = 0x03;
                        break;
                }
                RedProperty.RegisterArray[0x00] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[0x00], 7, 6, mode);
                GreenProperty.RegisterArray[0x00] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[0x00], 7, 6, mode);
                BlueProperty.RegisterArray[0x00] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[0x00], 7, 6, mode);
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// 是否使用新模块
        /// </summary>
        public override bool IsUseNewModule => true;

        /// <summary>
        /// Number of registers per channel (indices 0x00 to 0x0F) that GetSpecialGroupBytes and
        /// FromSpecialGroupBytes pack.
        /// </summary>
        public readonly int REG_LENGTH = 16;

        #region 实例化寄存器相关属性

        /// <summary>
        /// Each channel object owns its own RegisterArray, FirstRegValue and gains; the setters are
        /// public, so a replaced object becomes the one every property here reads and writes.
        /// </summary>
        public ChipHX8065ExtendProperty RedProperty { get; set; } = new ChipHX8065ExtendProperty();
        public ChipHX8065ExtendProperty GreenProperty { get; set; } = new ChipHX8065ExtendProperty();
        public ChipHX8065ExtendProperty BlueProperty { get; set; } = new ChipHX8065ExtendProperty();
        /// <summary>
        /// Packed as the fourth channel in every byte layout, but among the register properties
        /// above only IsAdvancedMode, WaitTimes and OpenDetection use it.
        /// </summary>
        public ChipHX8065ExtendProperty VRedProperty { get; set; } = new ChipHX8065ExtendProperty();
        #endregion

        [XmlIgnore]
        public int GainMappingScale { get; set; } = 0;
       
        /// <summary>
        /// 构造函数,获得芯片的类型
        /// </summary>
        public ChipHX8065RGBVExtendProperty()
        {
           
            // The gain table is built here because GetDefaultGain, GetStepCurrentGain and
            // GetGainRange index into it; this constructor does not itself call
            // SetChipRegisterDefaultValue.
            ChipType = new ChipType(473, false);

            CurrentGainStepInfo = CreateDefineCurrentGainStepInfo();
            PointDetectParameter = new PointDetectParameter 
            {
                DetectType = DetectPointType.OpenShort,
                IsUseThreshold = false,
                Threshold = ThresholdType.None,
                ThresholdGradeCount = 0,
                ConfigGroupType = RegisterGroupType.G3GroupReg,
                IsNeedConfigRegister =true
            };
            IsNeedConfigureReg = true;
        }

        #region 行扫变量
        /// <summary>
        /// 获取行扫参数的分辨率最大值
        /// </summary>
        private byte _scanType = 64;
        #endregion

        #region 二次元模式参数
        /// <summary>
        /// 获取或设置灰阶刷新因子
        /// </summary>
        public byte M
        {
            // M is 2 raised to bits 7..6 of red register 0x08, so it is 1, 2, 4 or 8; the default
            // 0x842 gives 2.
            get => (byte)Math.Pow(2, (byte)UShortOperation.GetBitsValue(RedProperty.RegisterArray[0x08], 7, 6));
            set
            {
                // 1, 2 and 4 map to fields 0, 1 and 2; anything else, including 8 and 3, maps to
                // field 3 and reads back as 8.
                byte mTemp;
                if (value == 1)
                {
                    mTemp = 0x00;
                }
                else if (value == 2)
                {
                    mTemp = 0x01;
                }
                else if (value == 4)
                {
                    mTemp = 0x02;
                }
                else
                {
                    mTemp = 0x03;
                }
                RedProperty.RegisterArray[0x08] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[0x08], 7, 6, mTemp);
                GreenProperty.RegisterArray[0x08] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[0x08], 7, 6, mTemp);
                BlueProperty.RegisterArray[0x08] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[0x08], 7, 6, mTemp);
            }
        }

        /// <summary>
        /// 获取或设置目标DC
        /// </summary>
        public byte N
        {
            // N uses bits 5..4 of the same register 0x08 with the same power-of-two encoding; the
            // default 0x842 gives 1.
            get => (byte)Math.Pow(2, (byte)UShortOperation.GetBitsValue(RedProperty.RegisterArray[0x08], 5, 4));
            set
            {
                byte nTemp;
                if (value == 1)
                {
                    nTemp = 0x00;
                }
                else if (value == 2)
                {
                    nTemp = 0x01;
                }
                else if (value == 4)
                {
                    nTemp = 0x02;
                }
                else
                {
                    nTemp = 0x03;
                }
                RedProperty.RegisterArray[0x08] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[0x08], 5, 4, nTemp);
                GreenProperty.RegisterArray[0x08] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[0x08], 5, 4, nTemp);
                BlueProperty.RegisterArray[0x08] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[0x08], 5, 4, nTemp);
            }
        }

        /// <summary>
        /// 获取或设置实际DC
        /// </summary>
        public byte P
        {
            // P is stored as an offset from 9 in bits 3..1 of red register 0x08, giving 9..16; the
            // default 0x842 holds 1 there, so P reads 10.
            get => (byte)(9 + UShortOperation.GetBitsValue(RedProperty.RegisterArray[0x08], 3, 1));
            set
            {
                // Writes the value minus 9 into each colour channel, e.g. P = 12 stores 3.
                RedProperty.RegisterArray[0x08] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[0x08], 3, 1, (ushort)(value - 9));
                GreenProperty.RegisterArray[0x08] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[0x08], 3, 1, (ushort)(value - 9));
                BlueProperty.RegisterArray[0x08] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[0x08], 3, 1, (ushort)(value - 9));
            }
        }
        #endregion
        #region 特殊组寄存器配置的参数

        /// <summary>
        /// 获取或设置是否开启点检测
        /// </summary>
        public bool OpenDetection
        {
            // The getter checks only bit 2 of VRed register 0x04, while the setter also copies the
            // flag into bit 1 of register 0x0C in red, green and blue. Changing those 0x0C bits
            // directly does not change what this returns.
            get => UShortOperation.GetBitsValue(VRedProperty.RegisterArray[0x04], 2, 2) == 0x01;
            set
            {
                VRedProperty.RegisterArray[0x04] = UShortOperation.SetBitsValue(VRedProperty.RegisterArray[0x04], 2, 2, (ushort)(value ? 1 : 0));
                RedProperty.RegisterArray[0x0C] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[0x0C], 1, 1, (ushort)(value ? 1 : 0));
                GreenProperty.RegisterArray[0x0C] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[0x0C], 1, 1, (ushort)(value ? 1 : 0));
                BlueProperty.RegisterArray[0x0C] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[0x0C], 1, 1, (ushort)(value ? 1 : 0));
            }
        }

        /// <summary>
        /// 获取或设置是否开启小电流模式
        /// </summary>
        public bool IsOpenSmallCurrentMode
        {
            // Inverted flag: bit 7 of red register 0x02 cleared means the mode is on. The default
            // 0x2BF has bit 7 set, so it starts off.
            get => UShortOperation.GetBitsValue(RedProperty.RegisterArray[0x02], 7, 7) == 0x00;
            set
            {
                RedProperty.RegisterArray[0x02] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[0x02], 7, 7, (ushort)(value ? 0 : 1));
                GreenProperty.RegisterArray[0x02] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[0x02], 7, 7, (ushort)(value ? 0 : 1));
                BlueProperty.RegisterArray[0x02] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[0x02], 7, 7, (ushort)(value ? 0 : 1));
            }
        }

        /// <summary>
        ///获取或设置消隐模式
        /// </summary>
        public bool BlackScreenAutomaticShutdownMode
        {
            // Bit 0 of register 0x07, read from red and written to all three colours; the defaults
            // 0x776, 0x772 and 0x770 all leave it clear.
            get => UShortOperation.GetBitsValue(RedProperty.RegisterArray[0x07], 0, 0) == 1;
            set
            {
                RedProperty.RegisterArray[0x07] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[0x07], 0, 0, (ushort)(value ? 1 : 0));
                GreenProperty.RegisterArray[0x07] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[0x07], 0, 0, (ushort)(value ? 1 : 0));
                BlueProperty.RegisterArray[0x07] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[0x07], 0, 0, (ushort)(value ? 1 : 0));
            }
        }
        #endregion

        #region 隐藏属性
        public bool IsNeedConfigureReg { get; set; }


        #endregion

        #region 复制属性
        /// <summary>
        /// 复制属性值
        /// </summary>
        /// <param name="obj">目标属性</param>
        /// <returns>是否复制成功</returns>
        public override bool CopyTo(object obj)
        {
            // Null or any other type returns false before anything on the target is written.
            if (obj == null)
            {
                return false;
            }

            if (!(obj is ChipHX8065RGBVExtendProperty))
            {
                return false;
            }

            ChipHX8065RGBVExtendProperty property = (ChipHX8065RGBVExtendProperty)obj;
            // These setters write into the target's register arrays. ScanType must be copied
            // explicitly because its value lives in this class's _scanType field, not in a channel
            // object.
            property.GrayDepth = GrayDepth;
            property.ScanType = ScanType;
            property.P = P;
            property.M = M;
            property.N = N;
            property.SubField = SubField;

            // The channel copies run in order with short-circuit &&, so if one returns false the
            // later channels are not copied and the target keeps the property values already set.
            if (RedProperty.CopyTo(property.RedProperty)
                && GreenProperty.CopyTo(property.GreenProperty)
                && BlueProperty.CopyTo(property.BlueProperty)
                && VRedProperty.CopyTo(property.VRedProperty))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 克隆属性值
        /// </summary>
        /// <returns>芯片通用属性</returns>
        public override object Clone()
        {
            // The new instance is filled through CopyTo; if that returns false the caller gets
            // null, not a partly filled clone.
            ChipHX8065RGBVExtendProperty property = new ChipHX8065RGBVExtendProperty();

            if (CopyTo(property))
            {
                return property;
            }

            return null;
        }
        #endregion

        #region 转换数组/属性
        /// <summary>
        /// 将属性值转换为发送的数组
        /// </summary>
        /// <param name="scanProperty">扫描属性</param>
        /// <param name="data">存储属性值的数组</param>
        /// <returns>是否转换成功</returns>
        public override bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            // The buffer must exist and hold at least 120 bytes; otherwise false is returned and
            // nothing is written.
            if (data == null
                || data.Length < 120)
            {
                return false;
            }

            data[0x23] = 0x23;

            // The sub-field byte comes from scanProperty.SubFields, not from this chip's SubField
            // property.
            data[0x3B] = (byte)scanProperty.SubFields;

            // These constants at 0x8D..0x94 are overwritten by the final first-group copy, because
            // FirstRegisterAddr is 141 (0x8D) and that block is 8 bytes long.
            data[0x8D] = 0XF0;
            data[0x8E] = 0xF2;
            data[0x8F] = 0xF0;
            data[0x90] = 0xF2;
            data[0x91] = 0xF0;
            data[0x92] = 0xF2;
            data[0x93] = 0x3C;
            data[0x94] = 0x00;

            data[0x71] = 0xE0;
            data[0x72] = 0x00;
            data[0x73] = 0xE0;
            data[0x74] = 0x00;
            data[0x75] = 0xE0;
            data[0x76] = 0x00;

            data[0xEA] = 0x08;
            data[0xEB] = 0XF3;
            data[0xEC] = 0x08;
            data[0xED] = 0XF3;
            data[0xEE] = 0x08;
            data[0xEF] = 0XF3;

            data[0xF5] = 0x00;
            data[0xF6] = 0XF3;
            data[0xF7] = 0x00;
            data[0xF8] = 0XF3;
            data[0xF9] = 0x00;
            data[0xFA] = 0XF3;

            data[0x158] = 0x00;
            data[0x159] = 0XF2;
            data[0x15A] = 0x00;
            data[0x15B] = 0XF2;
            data[0x15C] = 0x00;
            data[0x15D] = 0XF2;
            data[0x1A9] = 0x05;
            // Besides the byte table, the clock mode fields of scanProperty are set here.
            scanProperty.DrivedDclkMode = 0x00;
            scanProperty.DrivedDclkModeContinuation = 0x01;
            data[0x1ED] = 0x01;
            // GetFirstGroupBytes returns 8 bytes, so this copy runs and places each channel's
            // FirstRegValue, little-endian, at 0x8D..0x94.
            byte[] data_0x8DTo0x94 = this.GetFirstGroupBytes();
            if (data_0x8DTo0x94 != null && data_0x8DTo0x94.Length > 0)
                Array.Copy(data_0x8DTo0x94, 0, data, FirstRegisterAddr, data_0x8DTo0x94.Length);
            return true;
        }
        /// <summary>
        /// 通过数组设置属性值
        /// </summary>
        /// <param name="data">数组类型属性值</param>
        /// <param name="scanProperty">扫描属性</param>
        /// <returns>是否转换成功</returns>
        public override bool FromArray(byte[] data, ref ScanBoardProperty scanProperty)
        {
            // Only a table of exactly MaxValueInfo.MAX_PARAMETER_TABLE_LEN bytes is accepted;
            // scanProperty is neither read nor changed.
            if (!(data.Length == MaxValueInfo.MAX_PARAMETER_TABLE_LEN))
                return false;           
            // Only the 8 bytes at offset 141 are read back, mirroring the last step of ToArray. A
            // round trip through ToArray and FromArray restores just the four FirstRegValue words.
            byte[] group2Data = new byte[FirstDataLen];
            Array.Copy(data, FirstRegisterAddr, group2Data, 0, FirstDataLen);
            FromFirstGroupBytes(group2Data);           
            return true;
        }
        #endregion

        #region 设置默认值
        /// <summary>
        /// 芯片内的所有寄存器恢复到默认值
        /// </summary>
        public override void SetChipRegisterDefaultValue()
        {
            //B_LINE
            RedProperty.RegisterArray[0x00] = 0xBF;
            // Each default carries its register index in bits 11..8 (0x0BF for 0x00 up to 0xF00
            // for 0x0F). Only red, green and blue are assigned; VRed keeps what it held. 0xBF
            // decodes to GrayDepth 14 and a scan field of 63, matching the initial ScanType of 64.
            GreenProperty.RegisterArray[0x00] = 0xBF;
            BlueProperty.RegisterArray[0x00] = 0xBF;
            //C_LINE
            RedProperty.RegisterArray[0x01] = 0x186;
            // Green and blue differ from red in registers 0x01, 0x06 and 0x07, and blue also in
            // 0x04, so the colour channels are not identical after defaults.
            GreenProperty.RegisterArray[0x01] = 0x183;
            BlueProperty.RegisterArray[0x01] = 0x182;
            //4_LINE
            RedProperty.RegisterArray[0x02] = 0x2BF;
            GreenProperty.RegisterArray[0x02] = 0x2BF;
            BlueProperty.RegisterArray[0x02] = 0x2BF;
            //3_LINE
            RedProperty.RegisterArray[0x03] = 0x398;
            GreenProperty.RegisterArray[0x03] = 0x398;
            BlueProperty.RegisterArray[0x03] = 0x398;
            //2_LINE
            RedProperty.RegisterArray[0x04] = 0x41E;
            GreenProperty.RegisterArray[0x04] = 0x41E;
            // 0x43E differs from 0x41E only in bit 5; bits 3..2 are 3 in both, so SubField reads 8
            // either way.
            BlueProperty.RegisterArray[0x04] = 0x43E;
            //5_LINE
            RedProperty.RegisterArray[0x05] = 0x5AE;
            GreenProperty.RegisterArray[0x05] = 0x5AE;
            BlueProperty.RegisterArray[0x05] = 0x5AE;
            //6_LINE
            RedProperty.RegisterArray[0x06] = 0x61F;
            GreenProperty.RegisterArray[0x06] = 0x61C;
            BlueProperty.RegisterArray[0x06] = 0x61A;
            //7_LINE
            RedProperty.RegisterArray[0x07] = 0x776;
            GreenProperty.RegisterArray[0x07] = 0x772;
            BlueProperty.RegisterArray[0x07] = 0x770;
            //8_LINE
            RedProperty.RegisterArray[0x08] = 0x842;
            GreenProperty.RegisterArray[0x08] = 0x842;
            BlueProperty.RegisterArray[0x08] = 0x842;
            //9_LINE
            RedProperty.RegisterArray[0x09] = 0x903;
            GreenProperty.RegisterArray[0x09] = 0x903;
            BlueProperty.RegisterArray[0x09] = 0x903;
            //A_LINE
            RedProperty.RegisterArray[0x0A] = 0xA00;
            GreenProperty.RegisterArray[0x0A] = 0xA00;
            BlueProperty.RegisterArray[0x0A] = 0xA00;
            // FirstRegValue is the word GetFirstGroupBytes serializes; 0x23A becomes bytes 0x3A,
            // 0x02 for each colour.
            RedProperty.FirstRegValue = 0x23A;
            GreenProperty.FirstRegValue = 0x23A;
            BlueProperty.FirstRegValue = 0x23A;
            //B_LINE
            RedProperty.RegisterArray[0x0B] = 0xB48;
            GreenProperty.RegisterArray[0x0B] = 0xB48;
            BlueProperty.RegisterArray[0x0B] = 0xB48;
            //C_LINE
            RedProperty.RegisterArray[0x0C] = 0xC00;
            // 0xC00 leaves bit 1 of register 0x0C clear, so detection is off in the colour
            // channels after defaults.
            GreenProperty.RegisterArray[0x0C] = 0xC00;
            BlueProperty.RegisterArray[0x0C] = 0xC00;
            //D_LINE
            RedProperty.RegisterArray[0x0D] = 0xD00;
            GreenProperty.RegisterArray[0x0D] = 0xD00;
            BlueProperty.RegisterArray[0x0D] = 0xD00;
            //E_LINE
            RedProperty.RegisterArray[0x0E] = 0xE00;
            GreenProperty.RegisterArray[0x0E] = 0xE00;
            BlueProperty.RegisterArray[0x0E] = 0xE00;
            //F_LINE
            RedProperty.RegisterArray[0x0F] = 0xF00;
            GreenProperty.RegisterArray[0x0F] = 0xF00;
            BlueProperty.RegisterArray[0x0F] = 0xF00;
        }
        #endregion

        #region 恒流控制
        /// <summary>
        /// 获取特殊组寄存器,返回数据,转换为byte[]
        /// </summary>
        /// <returns></returns>
        public byte[] GetSpecialGroupBytes()
        {
            // Register i of every channel occupies the 8 bytes from i*8 as little-endian red,
            // green, blue and VRed words. The 16 registers fill bytes 0..127, bytes 128..0x2FF
            // stay zero, and the first group goes at 0x300. Example: red register 0x01 = 0x186
            // gives buffer[8] = 0x86, buffer[9] = 0x01.
            byte[] buffer = new byte[SpecialDataLen];
            for (int i = 0; i < REG_LENGTH; i++)
            {
                buffer[i * 8 + 0] = (byte)RedProperty.RegisterArray[i];
                buffer[i * 8 + 1] = (byte)(RedProperty.RegisterArray[i] >> 8);
                buffer[i * 8 + 2] = (byte)GreenProperty.RegisterArray[i];
                buffer[i * 8 + 3] = (byte)(GreenProperty.RegisterArray[i] >> 8);
                buffer[i * 8 + 4] = (byte)BlueProperty.RegisterArray[i];
                buffer[i * 8 + 5] = (byte)(BlueProperty.RegisterArray[i] >> 8);
                buffer[i * 8 + 6] = (byte)VRedProperty.RegisterArray[i];
                buffer[i * 8 + 7] = (byte)(VRedProperty.RegisterArray[i] >> 8);
            }
            // The 8 first-group bytes at 0x300 end exactly at SpecialDataLen, 0x300 + 8 = 776.
            byte[] newGroupData = GetFirstGroupBytes();
            for (int i = 0; i < newGroupData.Length; i++)
            {
                buffer[0x300 + i] = newGroupData[i];
            }
            
            return buffer;
        }
        /// <summary>
        /// Reverses only the 128-byte register part of GetSpecialGroupBytes; the block at 0x300 is
        /// not read, so FirstRegValue is unchanged. Null or short input returns false before
        /// anything is written.
        /// </summary>
        public bool FromSpecialGroupBytes(byte[] data)
        {
            if (data == null || data.Length < SpecialDataLen)
            {
                return false;
            }
            for (int i = 0; i < REG_LENGTH; i++)
            {
                RedProperty.RegisterArray[i] = (ushort)(data[i * 8 + 0] | (data[i * 8 + 1] << 8));
                GreenProperty.RegisterArray[i] = (ushort)(data[i * 8 + 2] | (data[i * 8 + 3] << 8));
                BlueProperty.RegisterArray[i] = (ushort)(data[i * 8 + 4] | (data[i * 8 + 5] << 8));
                VRedProperty.RegisterArray[i] = (ushort)(data[i * 8 + 6] | (data[i * 8 + 7] << 8));
            }
            return true;
        }
        /// <summary>
        /// 芯片的配置寄存器长度
        /// </summary>
        public int SpecialDataLen => 776;


        /// <summary>
        /// Same address GetCurrentGainSendCmds uses: high word 0x1B00, low word 0x0000.
        /// </summary>
        public uint SpecialRegisterAddr => 0x1B000000;

        /// <summary>
        /// Gains are stored on the channels as bytes; the setter's cast keeps only the low 8 bits
        /// in the default unchecked context, so 300 is stored as 44. The green, blue and VRed gains
        /// below work the same way.
        /// </summary>
        [XmlIgnore]
        public int RedGain
        {
            get => RedProperty.CurrentGain;
            set => RedProperty.CurrentGain = (byte)value;
        }

        [XmlIgnore]
        public int GreenGain
        {
            get => GreenProperty.CurrentGain;
            set => GreenProperty.CurrentGain = (byte)value;
        }

        [XmlIgnore]
        public int BlueGain
        {
            get => BlueProperty.CurrentGain;
            set => BlueProperty.CurrentGain = (byte)value;
        }
        [XmlIgnore]
        public int VRedGain
        {
            get => VRedProperty.CurrentGain;
            set => VRedProperty.CurrentGain = (byte)value;
        }

        [XmlIgnore]
        public bool IsNeedReadRegistorBeforeSendGain => true;

        [XmlIgnore]
        public CurrentGainStepInfo CurrentGainStepInfo { get; set; }

        /// <summary>
        /// 动态生成一个电流增益的步进信息表
        /// </summary>
        /// <returns></returns>
        private CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            // Builds 128 steps whose register value equals the key and whose gain is the step
            // divided by 63.5: step 0 is 0.0, step 66 about 1.039, step 127 exactly 2.0.
            CurrentGainStepInfo stepInfo = new CurrentGainStepInfo();
            stepInfo.TotalStep = 0x80;
            for (int i = 0; i < stepInfo.TotalStep; i++)
            {
                RegistorGainMapping mapping = new RegistorGainMapping();
                mapping.RegistorValue = i;
                mapping.CurrentGain = i * (1.0f / 63.5f);
                stepInfo.GainStepMapping.Add(i, mapping);
            }
            stepInfo.TotalStep = 0x80;
            return stepInfo;
        }
        /// <summary>
        /// 通过增益和电阻值到电流密度的算法
        /// </summary>
        /// <param name="resitanceValue">电阻值,单位欧姆</param>
        /// <param name="currentGain">增益,无单位</param>
        /// <returns>电流密度:单位都是毫安</returns>
        public float GetCurrentFromGain(float resitanceValue, float currentGain)
        {
            float current = 0;

            // Since 0.6 × 24 × 1000 = 14400, current in mA is 14400 × gain / resistance; gain 1.0
            // at 1000 Ω gives 14.4 mA. A resistance of 0 gives infinity from float division, not
            // an exception.
            current = 0.6f * currentGain * 24f * 1000f / resitanceValue;
            return current;
        }
        /// <summary>
        /// 根据电阻值到电流密度值到计算增益步进值
        /// </summary>
        /// <param name="resitanceValue">电阻值,单位欧姆</param>
        /// <param name="current">电流密度,单位毫安</param>
        /// <returns>增益值</returns>
        public float GetGainFromCurrent(float resitanceValue, float current)
        {
            float gain = 0;
            // Inverse of GetCurrentFromGain: 14.4 mA at 1000 Ω gives 14.4 × 1000 / 14400 = 1.0.
            gain = current * resitanceValue / (0.6f * 24f * 1000f);

            return gain;
        }

        /// <summary>
        /// 提供默认的增益值设置
        /// </summary>
        /// <param name="defalutStep">增益步进值</param>
        /// <param name="registorValue">寄存器值</param>
        /// <param name="currentGain">电流实际增益值</param>
        public void GetDefaultGain(out int defalutStep, out int registorValue, out float currentGain)
        {
            // Step 66 is looked up in the current table; with the table built in the constructor
            // it gives register value 66 and gain 66 / 63.5 ≈ 1.039.
            defalutStep = 66;

            RegistorGainMapping mapping = this.CurrentGainStepInfo.GainStepMapping[defalutStep];
            registorValue = mapping.RegistorValue;
            currentGain = mapping.CurrentGain;
        }
        /// <summary>
        /// 通过增益寄存器倒算增益步进,返回增益步进值,和计算出来的实际增益值
        /// </summary>
        /// <param name="registorValue">增益寄存器值</param>
        /// <param name="step">增益步进值</param>
        /// <param name="currentGain">实际增益值</param>
        public void GetStepCurrentGain(int registorValue, out int step, out float currentGain)
        {
            // The register value is first used directly as the key, so a value that is not a key
            // fails in that lookup before the search runs. With the constructor's identity table
            // the loop then finds the same entry again.
            step = registorValue;
            currentGain = CurrentGainStepInfo.GainStepMapping[step].CurrentGain;
            foreach (KeyValuePair<int, RegistorGainMapping> item in CurrentGainStepInfo.GainStepMapping)
            {
                if (item.Value.RegistorValue == registorValue)
                {
                    step = item.Key;
                    currentGain = item.Value.CurrentGain;
                    break;
                }
            }
        }
        /// <summary>
        /// 获取增益范围
        /// </summary>
        /// <param name="maxGain">最大增益步进值</param>
        /// <param name="minGain">最小增益步进值</param>
        public void GetGainRange(out float maxGain, out float minGain)
        {
            // Both outputs stay 0 when no table is set; otherwise the first and last steps are
            // used, 0.0 and 127 / 63.5 = 2.0 for the default table.
            maxGain = 0;
            minGain = 0;
            if (CurrentGainStepInfo != null)
            {
                int step = CurrentGainStepInfo.TotalStep;
                minGain = CurrentGainStepInfo.GainStepMapping[0].CurrentGain;
                maxGain = CurrentGainStepInfo.GainStepMapping[step - 1].CurrentGain;
            }
        }
        /// <summary>
        /// 获取配置电流增益命令
        /// </summary>
        /// <returns></returns>
        public List<RegisterCmdInfo> GetCurrentGainSendCmds()
        {
            // One command sends the whole 776-byte special group, so every register of all four
            // channels plus the first group goes out together.
            List<RegisterCmdInfo> cmdLst = new List<RegisterCmdInfo>();
            RegisterCmdInfo regCmdInfo = new RegisterCmdInfo()
            {
                RegisterType = RegisterGroupType.SpecialGroupReg,
                RegisterData = GetSpecialGroupBytes(),
                Address = new RegisterAddress()
                {
                    HightAddress = 0x1B00,
                    LowAddress = 0x0000
                }
            };
            cmdLst.Add(regCmdInfo);
            return cmdLst;
        }

        /// <summary>
        /// 获取电流增益读取命令
        /// </summary>
        /// <returns></returns>
        public List<ScanParamRegisterReadCmd> GetCurrentGainReadCmds()
        {
            // Returns null rather than an empty list, so callers have to check before iterating.
            return null;
        }
        #endregion

        #region 首屏与视频区切换
        /// <summary>
        /// 获取第二组寄存器长度
        /// </summary>
        public int FirstDataLen { get => 8; }

        /// <summary>
        /// 获取第二组寄存器下发的起始地址
        /// </summary>
        public int FirstStartIndex => 0x2000000;

        /// <summary>
        /// 141 is 0x8D, the block ToArray overwrites and FromArray reads; the G1 point-detect
        /// command uses the same low address.
        /// </summary>
        public int FirstRegisterAddr => 141;


        /// <summary>
        /// Expects GetFirstGroupBytes' layout: four little-endian words in red, green, blue, VRed
        /// order, so bytes 0x3A, 0x02 give 0x023A. Adding the shifted high byte equals OR because
        /// the bytes never overlap. Null or short input returns false without changes.
        /// </summary>
        public bool FromFirstGroupBytes(byte[] data)
        {
            if (data == null || data.Length < FirstDataLen)
            {
                return false;
            }
            RedProperty.FirstRegValue = (ushort)(data[0] + (data[1] << 8));
            GreenProperty.FirstRegValue = (ushort)(data[2] + (data[3] << 8));
            BlueProperty.FirstRegValue = (ushort)(data[4] + (data[5] << 8));
            VRedProperty.FirstRegValue = (ushort)(data[6] + (data[7] << 8));
            return true;
        }

        /// <summary>
        /// 获取默认的第二组寄存器值
        /// </summary>
        /// <returns></returns>
        public byte[] GetFirstGroupBytes()
        {
            // Each channel's FirstRegValue is written as two little-endian bytes.
            // Passing this array through FromFirstGroupBytes restores all four values.
            byte[] regData = new byte[8]
            {
                (byte)RedProperty.FirstRegValue,
                (byte)(RedProperty.FirstRegValue >> 8),
                (byte)GreenProperty.FirstRegValue,
                (byte)(GreenProperty.FirstRegValue >> 8),
                (byte)BlueProperty.FirstRegValue,
                (byte)(BlueProperty.FirstRegValue >> 8),
                (byte)VRedProperty.FirstRegValue,
                (byte)(VRedProperty.FirstRegValue >> 8)
            };
            return regData;
        }
        /// <summary>
        /// 获取添加的超低灰的参数c_line reg
        /// </summary>
        /// <returns></returns>
        public byte[] GetAddNewGroupBytes ()
        {
            // Same four-word layout as GetFirstGroupBytes, taken from register 0x0C, whose bit 1
            // OpenDetection sets; the default 0xC00 gives bytes 0x00, 0x0C per colour.
            byte[] regData = new byte[8]
            {
                (byte)RedProperty.RegisterArray[0x0C],
                (byte)(RedProperty.RegisterArray[0x0C] >> 8),
                (byte)GreenProperty.RegisterArray[0x0C],
                (byte)(GreenProperty.RegisterArray[0x0C] >> 8),
                (byte)BlueProperty.RegisterArray[0x0C],
                (byte)(BlueProperty.RegisterArray[0x0C] >> 8),
                (byte)VRedProperty.RegisterArray[0x0C],
                (byte)(VRedProperty.RegisterArray[0x0C] >> 8)
            };
            return regData;
        }

        #endregion

        #region 错误恒流控制
        /// <summary>
        /// 获取或设置红色数据错误时的恒流电流值
        /// </summary>
        public int ErrRedGain
        {
            // The error gains are narrowed with an unchecked ushort cast, so -1 is stored as
            // 65535.
            get => RedProperty.ErrorCurrentGain;
            set => RedProperty.ErrorCurrentGain = (ushort)value;
        }

        /// <summary>
        /// 获取或设置绿色数据错误时的恒流电流值
        /// </summary>
        public int ErrGreenGain
        {
            get => GreenProperty.ErrorCurrentGain;
            set => GreenProperty.ErrorCurrentGain = (ushort)value;
        }

        /// <summary>
        /// 获取或设置蓝色数据错误时的恒流电流值
        /// </summary>
        public int ErrBlueGain
        {
            get => BlueProperty.ErrorCurrentGain;
            set => BlueProperty.ErrorCurrentGain = (ushort)value;
        }
        #endregion

        #region 点检测相关
        /// <summary>
        /// Set in the constructor to open/short detection without threshold, with G3 as the
        /// configuration group.
        /// </summary>
        public PointDetectParameter PointDetectParameter { get; set; }
        /// <summary>
        /// 获取设置寄存器和分组号
        /// </summary>

        public List<RegisterCmdInfo> GetPointDetectRegistorCmdInfo()
        {
            // Six writes in order: special-group words at 0x300 and 0x308, the special-group slot
            // at 0x58, then G1 at 141 (0x8D), G2 at 234 (0xEA) and G4 at 245 (0xF5). 0x58 is 11 ×
            // 8, the slot of register 0x0B in the GetSpecialGroupBytes layout. Its data is the low
            // byte of red register 0x0B with bit 2 set, under high byte 0x0C, so the default 0xB48
            // yields the word 0x0C4C.
            List<RegisterCmdInfo> cmdList = new List<RegisterCmdInfo> 
            {
                 new RegisterCmdInfo
                {
                    // Data (0x02, 0x3A) expands to the word 0x023A in red, green and blue, the
                    // value SetChipRegisterDefaultValue gives each colour's FirstRegValue.
                    Address = new RegisterAddress
                    {
                        HightAddress=0x1B00,
                        LowAddress = 0x300
                    },
                      RegisterData = this.GetPointDetectRegData(0x02,0x3A),
                    RegisterType = RegisterGroupType.SpecialGroupReg
                },
                new RegisterCmdInfo //带数情况下将REG_0x788设置为0x0c04
                {
                    Address = new RegisterAddress
                    {
                        HightAddress=0x1B00,
                        LowAddress = 0x308
                    },
                      RegisterData =this.GetPointDetectRegData(0x0C,0x04),
                    RegisterType = RegisterGroupType.SpecialGroupReg
                },
                new RegisterCmdInfo
                {
                    Address = new RegisterAddress
                    {
                        HightAddress=0x1B00,
                        LowAddress = 0x58
                    },
                    RegisterData = this.GetPointDetectRegData(0x0C,(byte)(this.RedProperty .RegisterArray [0x0B]|0x04)),
                    RegisterType = RegisterGroupType.SpecialGroupReg
                },
                new RegisterCmdInfo
                {
                    Address = new RegisterAddress
                    {
                        HightAddress=0x200,
                        LowAddress = 141
                    },
                    RegisterData = this.GetPointDetectRegData(0x00,0xE0),
                    RegisterType = RegisterGroupType.G1GroupReg
                },
                new RegisterCmdInfo
                {
                    Address = new RegisterAddress
                    {
                        HightAddress=0x0200,
                        LowAddress = 234
                    },
                         RegisterData = this.GetPointDetectRegData(0x00,0xE1),
                    RegisterType = RegisterGroupType.G2GroupReg
                },
                new RegisterCmdInfo
                {
                    Address = new RegisterAddress
                    {
                        HightAddress=0x0200,
                        LowAddress = 245
                    },
                         RegisterData =this.GetPointDetectRegData(0x02,0x0C),
                    RegisterType = RegisterGroupType.G4GroupReg
                },
            };
            return cmdList;
        }
        /// <summary>
        /// Repeats (low, high) three times, so the red, green and blue words equal high × 256 +
        /// low, while bytes 6 and 7, the VRed slot, stay zero. Example: (0x0C, 0x04) gives 04 0C 04
        /// 0C 04 0C 00 00.
        /// </summary>
        private byte[] GetPointDetectRegData(byte high,byte low)
        {
            byte[] regDat = new byte[8];
            for (int i = 0; i < 6; i+=2)
            {
                regDat[i]=low;
                regDat[i+1]=high;
            }
            return regDat;
        }
        /// <summary>
        /// 获取设置寄存器和分组号
        /// </summary>
        /// <returns></returns>
        public List<ScanParamRegisterReadCmd> GetPointDetectRegistorReadCmds()
        {
            // Five 8-byte reads at the addresses of the first five write commands in
            // GetPointDetectRegistorCmdInfo; the G4 address 245 is written there but has no read
            // here.
            List<ScanParamRegisterReadCmd> cmdList = new List<ScanParamRegisterReadCmd>
            {
                new ScanParamRegisterReadCmd//读取 0x780~0x787
                {
                    ReadParamDataLength=8,
                    Address = new RegisterAddress
                    {
                        HightAddress=0x1B00,
                        LowAddress = 0x300
                    },
                    RegisterType = RegisterGroupType.SpecialGroupReg
                },
                new ScanParamRegisterReadCmd//读取 0x788~0x78f
                {
                     ReadParamDataLength=8,
                    Address = new RegisterAddress
                    {
                        HightAddress=0x1B00,
                        LowAddress = 0x308
                    },
                    RegisterType = RegisterGroupType.SpecialGroupReg
                },
                new ScanParamRegisterReadCmd//读取 0x158~0x15f
                {
                     ReadParamDataLength=8,
                    Address = new RegisterAddress
                    {
                        HightAddress=0x1B00,
                        LowAddress = 0x58
                    },
                    RegisterType = RegisterGroupType.SpecialGroupReg
                },
                new ScanParamRegisterReadCmd//读取 0x8d~0x94
                {
                    ReadParamDataLength=8,
                    Address = new RegisterAddress
                    {
                        HightAddress=0x0200,
                        LowAddress = 141
                    },
                    RegisterType = RegisterGroupType.G1GroupReg
                },
                new ScanParamRegisterReadCmd//读取 0xEA~0xF1
                {
                        ReadParamDataLength=8,
                    Address = new RegisterAddress
                    {
                        HightAddress=0x0200,
                        LowAddress = 234
                    },
                    RegisterType =RegisterGroupType.G2GroupReg
                }
            };
            return cmdList;
        }
        #endregion
        
    }
}
