/*
 * Holds the KXRSL9838B register image as fifteen 16-bit fields in four groups, plus a two-word
 * RegisterArray. It moves that image between the fields, per-group little-endian byte arrays, a
 * scan board array of at least 512 bytes, and a special current-gain command. FromArray and
 * ToArray read and write each group at a fixed offset through the paired From and Get group-byte
 * methods. RegisterArray leaves only as the four bytes of GetCurrentGainSendCmds.
 * SetChipRegisterDefaultValue sets constant defaults, overlays values from a text file under the
 * application directory, then resets gains and output direction. Named views such as RZ_T1H,
 * RedGain and SignalOutputDirection read and write bit fields inside these same words.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// KXRS9838B芯片实例类
    /// </summary>
    [NeedReflect]
    public class ChipKXRSL9838BRGBVExtendProperty : ChipBaseExtendPropey,
        IFirstGroupRegistor, ISecondGroupRegistor, IThirdGroupRegistor, IFourthGroupRegistor,
        ISpecialGroupRegistor, ICurrentGainChip
    {
        /// <summary>
        /// Folder name joined to the application base directory in SetChipRegisterDefaultValue; the
        /// per-day config files live there.
        /// </summary>
        private const string CONFIG_DIR_NAME = "RZV2ConfigFile";

        #region 物理寄存器组
        /// <summary>
        /// 默认组长度
        /// </summary>
        public const int DefaultGroupLength = 1 * 16 + 3;

        /// <summary>
        /// Gains are 5-bit fields, so the 32 steps run from 0 to 31. The gain setters clamp to that
        /// range, and the default step is 8.
        /// </summary>
        public const int GainTotalSteps = 32;
        public const int DefaultGainStep = 8;
        /// <summary>
        /// Bit positions count across RegisterArray as one 32-bit value, with element 0 holding
        /// bits 0..15. Red spans bits 14..18 and so crosses into element 1, while green (9..13) and
        /// blue (4..8) stay inside element 0.
        /// </summary>
        public const int RedGainStartBit = 14;
        public const int RedGainEndBit = 18;
        public const int GreenGainStartBit = 9;
        public const int GreenGainEndBit = 13;
        public const int BlueGainStartBit = 4;
        public const int BlueGainEndBit = 8;
        /// <summary>
        /// Output direction occupies bits 0..3 of RegisterArray[0]. The values 5 and 2 are the
        /// codes that SignalOutputDirection writes.
        /// </summary>
        public const int SignalOutputDirectionStartBit = 0;
        public const int SignalOutputDirectionEndBit = 3;
        public const ushort SignalOutputDirectionRegisterDL = 5;
        public const ushort SignalOutputDirectionRegisterDR = 2;
        public const int REG_LENGTH = 2;
        public const int RegisterDataLen = 8;
        private const int ScannerCMDRegisterStartIndex = 0x2000000;

        #region 第一组参数

        #region P1、P2、P3

        /// <summary>
        /// 第一组寄存器值Byte0\1
        /// </summary>
        public UInt16 RedFirstReg1
        {
            get;
            set;
        }

        /// <summary>
        /// 第一组寄存器值Byte2\3
        /// </summary>
        public UInt16 GreenFirstReg1
        {
            get;
            set;
        }

        /// <summary>
        /// 第一组寄存器值Byte4\5
        /// </summary>
        public UInt16 BlueFirstReg1
        {
            get;
            set;
        }

        /// <summary>
        /// 第一组寄存器值Byte6\7
        /// </summary>
        public UInt16 VRedFirstReg1
        {
            get;
            set;
        }

        #endregion P1、P2、P3

        #endregion 第一组参数

        #region 第二组参数

        #region P1、P2、P3

        /// <summary>
        /// 第二组寄存器值Byte0\1
        /// </summary>
        public UInt16 RedFirstReg2
        {
            get;
            set;
        }

        /// <summary>
        /// 第二组寄存器值Byte2\3
        /// </summary>
        public UInt16 GreenFirstReg2
        {
            get;
            set;
        }

        /// <summary>
        /// 第二组寄存器值Byte4\5
        /// </summary>
        public UInt16 BlueFirstReg2
        {
            get;
            set;
        }

        /// <summary>
        /// 第二组寄存器值Byte6\7
        /// </summary>
        public UInt16 VRedFirstReg2
        {
            get;
            set;
        }

        #endregion P1、P2、P3

        #endregion 第二组参数

        #region 第三组参数

        #region P1、P2、P3

        /// <summary>
        /// 第三组寄存器值Byte0\1
        /// </summary>
        public UInt16 RedFirstReg3
        {
            get;
            set;
        }

        /// <summary>
        /// 第三组寄存器值Byte2\3
        /// </summary>
        public UInt16 GreenFirstReg3
        {
            get;
            set;
        }

        /// <summary>
        /// 第三组寄存器值Byte4\5
        /// </summary>
        public UInt16 BlueFirstReg3
        {
            get;
            set;
        }

        /// <summary>
        /// 第三组寄存器值Byte6\7
        /// </summary>
        public UInt16 VRedFirstReg3
        {
            get;
            set;
        }

        #endregion P1、P2、P3

        #endregion 第三组参数

        #region 第四组参数

        /// <summary>
        /// 第四组寄存器值Byte0\1
        /// </summary>
        public UInt16 RedFirstReg4
        {
            get;
            set;
        }

        /// <summary>
        /// 第四组寄存器值Byte2\3
        /// </summary>
        public UInt16 GreenFirstReg4
        {
            get;
            set;
        }

        /// <summary>
        /// 第四组寄存器值Byte4\5
        /// </summary>
        public UInt16 BlueFirstReg4
        {
            get;
            set;
        }

        #endregion 第四组参数

        /// <summary>
        /// These four properties are plain storage. CopyTo does not copy them and ToArray does not
        /// write them; only VCurrentGain is reached, through VRedGain.
        /// </summary>
        public UInt16 RCurrentGain
        {
            get;
            set;
        }

        public UInt16 GCurrentGain
        {
            get;
            set;
        }

        public UInt16 BCurrentGain
        {
            get;
            set;
        }

        public UInt16 VCurrentGain
        {
            get;
            set;
        }
        #endregion


        #region ctor
        /// <summary>
        /// Only the chip type is set here. The group fields start at zero and RegisterArray at two
        /// zero words until SetChipRegisterDefaultValue, FromArray or FromSpecialGroupBytes fills
        /// them.
        /// </summary>
        public ChipKXRSL9838BRGBVExtendProperty()
        {
            this.ChipType = new ChipType(ChipType.DefineChipCode.ChipKXRSL9838B, false);
        }
        public override bool IsUseNewModule
        {
            get
            {
                return true;
            }
        }

        #endregion 

        #region 三组寄存器

        /// <summary>
        /// Two 16-bit words that carry the gain and output-direction bit fields. The code here
        /// indexes elements 0 and 1, so an array assigned through the setter needs at least two
        /// elements.
        /// </summary>
        public UInt16[] RegisterArray { get; set; } = new ushort[2];

        #endregion

        #region 重载函数

        #region 拷贝自身参数
        /// <summary>
        /// Copies the fifteen group registers and RegisterArray into another instance of this type.
        /// Returns false for null or for any other type. The current-gain properties,
        /// GainMappingScale and the gain step table are not copied.
        /// </summary>
        public override bool CopyTo(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is ChipKXRSL9838BRGBVExtendProperty))
            {
                return false;
            }

            ChipKXRSL9838BRGBVExtendProperty extendProperty = (ChipKXRSL9838BRGBVExtendProperty)obj;

            #region 属性拷贝
            extendProperty.RedFirstReg1 = RedFirstReg1;
            extendProperty.GreenFirstReg1 = GreenFirstReg1;
            extendProperty.BlueFirstReg1 = BlueFirstReg1;
            extendProperty.VRedFirstReg1 = VRedFirstReg1;

            extendProperty.RedFirstReg2 = RedFirstReg2;
            extendProperty.GreenFirstReg2 = GreenFirstReg2;
            extendProperty.BlueFirstReg2 = BlueFirstReg2;
            extendProperty.VRedFirstReg2 = VRedFirstReg2;

            extendProperty.RedFirstReg3 = RedFirstReg3;
            extendProperty.GreenFirstReg3 = GreenFirstReg3;
            extendProperty.BlueFirstReg3 = BlueFirstReg3;
            extendProperty.VRedFirstReg3 = VRedFirstReg3;

            extendProperty.RedFirstReg4 = RedFirstReg4;
            extendProperty.GreenFirstReg4 = GreenFirstReg4;
            extendProperty.BlueFirstReg4 = BlueFirstReg4;

            // Copies the element values into the target's existing array instead of sharing the
            // reference, so later gain edits on one instance leave the other alone. The target
            // array must be at least as long as this one, or Array.Copy throws.
            Array.Copy(RegisterArray, extendProperty.RegisterArray, RegisterArray.Length);
            #endregion

            return true;
        }
        #endregion
        #region 拷贝
        /// <summary>
        /// 克隆函数
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Filled through CopyTo, so the clone carries exactly what CopyTo copies. Null is
            // returned only if CopyTo reports false.
            ChipKXRSL9838BRGBVExtendProperty extendProperty = new ChipKXRSL9838BRGBVExtendProperty();
            if (CopyTo(extendProperty))
            {
                return extendProperty;
            }

            return null;
        }
        #endregion
        #region IFirstGroupRegistor Members

        public int FirstDataLen
        {
            get { return 8; }
        }

        /// <summary>
        /// 第一组寄存器起始索引
        /// </summary>
        public int FirstStartIndex
        {
            // Group 1 reports ScannerCMDRegisterStartIndex as its start index, while the start
            // indexes of groups 2 to 4 are all 8.
            get { return ScannerCMDRegisterStartIndex; }
        }

        /// <summary>
        /// 第一组寄存器地址
        /// </summary>
        public int FirstRegisterAddr
        {
            // Byte offset of group 1 in the scan board array used by FromArray and ToArray. The
            // groups sit at 113 (third), 141 (first), 234 (second) and 245 (fourth), so the 8-,
            // 8-, 8- and 6-byte blocks do not overlap.
            get { return 141; }
        }

        /// <summary>
        /// 获取第一组寄存器的字节数组
        /// </summary>
        public byte[] GetFirstGroupBytes()
        {
            // Each word is written low byte first. For example, VRedFirstReg1 = 0x8000 becomes the
            // bytes 0x00, 0x80.
            byte[] registerBytes = new byte[8]
            {
                (byte)(RedFirstReg1),
                (byte)(RedFirstReg1 >> 8),
                (byte)(GreenFirstReg1),
                (byte)(GreenFirstReg1 >> 8),
                (byte)(BlueFirstReg1),
                (byte)(BlueFirstReg1 >> 8),
                (byte)(VRedFirstReg1),
                (byte)(VRedFirstReg1 >> 8),
             };
            return registerBytes;
        }

        /// <summary>
        /// 从数据流中构建出第一组参数
        /// </summary>
        public bool FromFirstGroupBytes(byte[] data)
        {
            // Needs at least 8 bytes and ignores any extra. On false, the fields keep their old
            // values.
            if (data == null || data.Length < 8)
            {
                return false;
            }

            // Decoding is little-endian, the inverse of GetFirstGroupBytes. For example, data[0] =
            // 0x10 and data[1] = 0x27 give 0x2710.
            RedFirstReg1 = (UInt16)(
                   (UInt16)(data[1] << 8) +
                   (UInt16)(data[0]));

            GreenFirstReg1 = (UInt16)(
                   (UInt16)(data[3] << 8) +
                   (UInt16)(data[2]));

            BlueFirstReg1 = (UInt16)(
                   (UInt16)(data[5] << 8) +
                   (UInt16)(data[4]));

            VRedFirstReg1 = (UInt16)(
                   (UInt16)(data[7] << 8) +
                   (UInt16)(data[6]));

            return true;
        }

        /// <summary>
        /// 获取第1组的寄存器设置命令
        /// </summary>
        /// <returns></returns>
        public RegisterCmdInfo GetFirstGroupCmdInfo()
        {
            // Returns null; group 1 builds no command object here.
            return null;
        }
        #endregion IFirstGroupRegistor Members

        #region ISecondGroupRegistor Members

        public int SecondDataLen
        {
            get { return 8; }
        }

        public int SecondStartIndex
        {
            get { return 8; }
        }

        /// <summary>
        /// 第二组寄存器地址
        /// </summary>
        public int SecondRegisterAddr
        {
            get { return 234; }
        }

        /// <summary>
        /// 获取第二组寄存器的字节数组
        /// </summary>
        public byte[] GetSecondGroupBytes()
        {
            // Uses the same low-byte-first layout as group 1. The defaults 0x001E, 0x2710, 0x032F
            // and 0xFFFF become 1E 00 10 27 2F 03 FF FF.
            byte[] registerBytes = new byte[8]
            {
                (byte)(RedFirstReg2),
                (byte)(RedFirstReg2 >> 8),
                (byte)(GreenFirstReg2),
                (byte)(GreenFirstReg2 >> 8),
                (byte)(BlueFirstReg2),
                (byte)(BlueFirstReg2 >> 8),
                (byte)(VRedFirstReg2),
                (byte)(VRedFirstReg2 >> 8),

             };
            return registerBytes;
        }

        /// <summary>
        /// 从数据流中构建出第二组参数
        /// </summary>
        public bool FromSecondGroupBytes(byte[] data)
        {
            // Same 8-byte minimum and little-endian decoding as group 1.
            if (data == null || data.Length < 8)
            {
                return false;
            }

            RedFirstReg2 = (UInt16)(
                   (UInt16)(data[1] << 8) +
                   (UInt16)(data[0]));

            GreenFirstReg2 = (UInt16)(
                   (UInt16)(data[3] << 8) +
                   (UInt16)(data[2]));

            BlueFirstReg2 = (UInt16)(
                   (UInt16)(data[5] << 8) +
                   (UInt16)(data[4]));

            VRedFirstReg2 = (UInt16)(
                   (UInt16)(data[7] << 8) +
                   (UInt16)(data[6]));
            return true;
        }

        /// <summary>
        /// 获取第2组的寄存器设置命令
        /// </summary>
        /// <returns></returns>
        public RegisterCmdInfo GetSecondGroupCmdInfo()
        {
            return null;
        }
        #endregion ISecondGroupRegistor Members

        #region IThirdGroupRegistor Members

        /// <summary>
        /// 第三组编程寄存器的长度
        /// </summary>
        public int ThirdDataLen
        {
            get { return 8; }
        }

        /// <summary>
        /// 第三组编程寄存器的起始索引
        /// </summary>
        public int ThirdDataStartIndex
        {
            get { return 8; }
        }

        /// <summary>
        /// 第三组寄存器地址
        /// </summary>
        public int ThirdRegisterAddr
        {
            get { return 113; }
        }

        /// <summary>
        /// 获取第三组寄存器的字节数组
        /// </summary>
        public byte[] GetThirdGroupBytes()
        {
            // Group 3 also carries the RZ timing views: bits 0..11 of RedFirstReg3 and
            // GreenFirstReg3, bits 0..14 of BlueFirstReg3, and bit 15 of VRedFirstReg3. Its bytes
            // therefore reflect whatever the config file set.
            byte[] registerBytes = new byte[8]
            {
                (byte)(RedFirstReg3),
                (byte)(RedFirstReg3 >> 8),
                (byte)(GreenFirstReg3),
                (byte)(GreenFirstReg3 >> 8),
                (byte)(BlueFirstReg3),
                (byte)(BlueFirstReg3 >> 8),
                (byte)(VRedFirstReg3),
                (byte)(VRedFirstReg3 >> 8),
             };
            return registerBytes;
        }

        /// <summary>
        /// 从数据流中构建出第三组参数
        /// </summary>
        public bool FromThirdGroupBytes(byte[] data)
        {
            if (data == null || data.Length < 8)
            {
                return false;
            }

            RedFirstReg3 = (UInt16)(
                   (UInt16)(data[1] << 8) +
                   (UInt16)(data[0]));

            GreenFirstReg3 = (UInt16)(
                   (UInt16)(data[3] << 8) +
                   (UInt16)(data[2]));

            BlueFirstReg3 = (UInt16)(
                   (UInt16)(data[5] << 8) +
                   (UInt16)(data[4]));

            VRedFirstReg3 = (UInt16)(
                   (UInt16)(data[7] << 8) +
                   (UInt16)(data[6]));
            return true;
        }

        /// <summary>
        /// 获取第3组的寄存器设置命令
        /// </summary>
        /// <returns></returns>
        public RegisterCmdInfo GetThirdGroupCmdInfo()
        {
            return null;
        }
        #endregion IThirdGroupRegistor Members

        #region IFourthGroupRegistor Members

        /// <summary>
        /// 第四组编程寄存器的长度
        /// </summary>
        public int FourthDataLen
        {
            // Group 4 has only three words, so its length is 6 rather than 8.
            get { return 6; }
        }

        /// <summary>
        /// 第四组编程寄存器的起始索引
        /// </summary>
        public int FourthStartIndex
        {
            get { return 8; }
        }

        /// <summary>
        /// 第四组寄存器地址
        /// </summary>
        public int FourthRegisterAddr
        {
            get { return 245; }
        }

        /// <summary>
        /// 获取第四组寄存器的字节数组
        /// </summary>
        public byte[] GetFourthGroupBytes()
        {
            // Six bytes: red, green and blue, each low byte first. There is no fourth word as in
            // groups 1 to 3.
            byte[] registerBytes = new byte[6]
            {
                (byte)(RedFirstReg4),
                (byte)(RedFirstReg4 >> 8),
                (byte)(GreenFirstReg4),
                (byte)(GreenFirstReg4 >> 8),
                (byte)(BlueFirstReg4),
                (byte)(BlueFirstReg4 >> 8),
             };
            return registerBytes;
        }

        /// <summary>
        /// 从数据流中构建出第四组参数
        /// </summary>
        public bool FromFourthGroupBytes(byte[] data)
        {
            // Accepts 6 or more bytes. FromArray passes an 8-byte buffer, and its last two bytes
            // are ignored.
            if (data == null || data.Length < 6)
            {
                return false;
            }

            RedFirstReg4 = (UInt16)((UInt16)(data[1] << 8) + (UInt16)(data[0]));

            GreenFirstReg4 = (UInt16)((UInt16)(data[3] << 8) + (UInt16)(data[2]));

            BlueFirstReg4 = (UInt16)((UInt16)(data[5] << 8) + (UInt16)(data[4]));

            return true;
        }

        /// <summary>
        /// 获取第4组的寄存器设置命令
        /// </summary>
        /// <returns></returns>
        public List<RegisterCmdInfo> GetFourthGroupCmdInfo()
        {
            // Returns null. The explicit IFourthGroupRegistor implementation at the end of the
            // class also returns null.
            return null;
        }
        #endregion IFourthGroupRegistor Members

        /// <summary>
        /// 红灯增益值
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int RedGain
        {
            get
            {
                // Red straddles bit 16, so the getter reassembles the value from two RegisterArray
                // words (see GetGain).
                return GetGain(RedGainStartBit, RedGainEndBit);
            }
            set
            {
                // The value is clamped to 0..31 before the cast, so 40 is stored as 31 and -3 as
                // 0. Nothing spills into the neighbouring green bits.
                SetGain(RedGainStartBit, RedGainEndBit, (UInt16)(Math.Max(0, Math.Min(31, value))));
            }
        }

        /// <summary>
        /// 绿灯增益值
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int GreenGain
        {
            get
            {
                return GetGain(GreenGainStartBit, GreenGainEndBit);
            }
            set
            {
                SetGain(GreenGainStartBit, GreenGainEndBit, (UInt16)(Math.Max(0, Math.Min(31, value))));
            }
        }

        /// <summary>
        /// 蓝灯增益值
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int BlueGain
        {
            get
            {
                return GetGain(BlueGainStartBit, BlueGainEndBit);
            }
            set
            {
                SetGain(BlueGainStartBit, BlueGainEndBit, (UInt16)(Math.Max(0, Math.Min(31, value))));
            }
        }

        /// <summary>
        /// Writes a gain into bits channelStartBit..channelEndBit of RegisterArray, viewed as one
        /// 32-bit value, and keeps every other bit. As called here, SetBitsValue takes the high
        /// bit, then the low bit, then the value.
        /// </summary>
        private void SetGain(UInt16 channelStartBit, UInt16 channelEndBit, UInt16 value)
        {
            int startIndex = (channelStartBit / 16);
            int endIndex = channelEndBit / 16;
            int array0StartBit = channelStartBit % 16; //Red-14 Green-9 Blue-4
            int array0EndBit = channelEndBit % 16;

            // 分布在两个元素
            if (endIndex != startIndex)
            {
                // The red case: start bit 14 leaves 2 bits (15..14) in element 0. The low 2 bits
                // of the value go there, and the rest shift into bits 0..2 of element 1. For the
                // default step 8, element 0 gets 0 and element 1 gets 2.
                int array0Max = 16 - array0StartBit;
                UInt16 max0Value = (UInt16)((1 << array0Max) - 1);
                UInt16 array0Value = (UInt16)(value & max0Value);
                UInt16 array1Value = (UInt16)(value >> array0Max);
                RegisterArray[startIndex] = RegisterArray[startIndex].SetBitsValue(15, (byte)array0StartBit, array0Value);
                RegisterArray[endIndex] = RegisterArray[endIndex].SetBitsValue((byte)array0EndBit, 0, array1Value);
            }
            // 分布在单个元素
            else
            {
                // For green and blue, start and end fall in the same word, so one write covers
                // bits 13..9 or 8..4.
                RegisterArray[startIndex] = RegisterArray[startIndex].SetBitsValue((byte)array0EndBit, (byte)array0StartBit, value);
            }
        }

        /// <summary>
        /// Mirrors SetGain. An end bit below the start bit returns 0 without reading the array.
        /// </summary>
        private UInt16 GetGain(UInt16 channelStartBit, UInt16 channelEndBit)
        {
            if (channelEndBit < channelStartBit)
            {
                return 0;
            }

            int startIndex = (channelStartBit / 16);
            int endIndex = channelEndBit / 16;
            int array0StartBit = channelStartBit % 16; //Red-14 Green-9 Blue-4
            int array0EndBit = channelEndBit % 16;

            // 分布在两个元素
            if (endIndex != startIndex)
            {
                int array0Max = 16 - array0StartBit;
                UInt16 array0Value = RegisterArray[startIndex].GetBitsValue(15, (byte)array0StartBit);
                UInt16 array1Value = RegisterArray[endIndex].GetBitsValue((byte)array0EndBit, 0);
                // Element 0 supplies the low bits, and element 1 is shifted up by the same count.
                // For example, bits 15..14 = 0 and bits 2..0 = 2 give 0 | (2 << 2) = 8.
                return (UInt16)(array0Value | (array1Value << array0Max));
            }
            else
            {
                return RegisterArray[startIndex].GetBitsValue((byte)array0EndBit, (byte)array0StartBit);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public int VRedGain
        {
            get
            {
                // Not backed by RegisterArray or any group field. It reads and writes VCurrentGain
                // only, so neither ToArray nor the special group bytes carry it.
                return VCurrentGain;
            }
            set
            {
                VCurrentGain = (ushort)value;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public bool IsNeedReadRegistorBeforeSendGain
        {
            // SetGain and SignalOutputDirection change only some bits of RegisterArray and keep
            // the rest. The words therefore have to hold the chip's current values before a gain
            // is sent.
            get { return true; }
        }

        [System.Xml.Serialization.XmlIgnore]
        public int GainMappingScale
        {
            get;
            set;
        }

        /// <summary>
        /// Built lazily on the first read of CurrentGainStepInfo. Setting the property to null
        /// makes the next read rebuild the default table.
        /// </summary>
        CurrentGainStepInfo _currentGainStepInfo = null;

        [System.Xml.Serialization.XmlIgnore]
        public CurrentGainStepInfo CurrentGainStepInfo
        {
            get
            {
                if (null == _currentGainStepInfo)
                    _currentGainStepInfo = CreateDefineCurrentGainStepInfo();
                return _currentGainStepInfo;
            }
            set
            {
                _currentGainStepInfo = value;
            }
        }

        /// <summary>
        /// Builds a linear 32-entry table keyed by step, where the register value equals the step
        /// and the gain is step/31. Step 0 is 0.0, step 8 is about 0.258, and step 31 is 1.0.
        /// </summary>
        CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            CurrentGainStepInfo currentGainStepInfo = new CurrentGainStepInfo();
            currentGainStepInfo.TotalStep = GainTotalSteps;
            for (int step = 0; step < currentGainStepInfo.TotalStep; step++)
            {
                RegistorGainMapping registorGainMapping = new RegistorGainMapping();
                registorGainMapping.RegistorValue = step;
                registorGainMapping.CurrentGain = step / (float)(currentGainStepInfo.TotalStep - 1);
                currentGainStepInfo.GainStepMapping.Add(step, registorGainMapping);
            }
            return currentGainStepInfo;
        }
        /// <summary>
        /// 由亮度增益获得对应的电流值
        /// </summary>
        /// <param name="resitanceValue"></param>
        /// <param name="currentGain"></param>
        /// <returns></returns>
        public float GetCurrentFromGain(float resitanceValue, float currentGain)
        {
            var result = 0.0f;

           
            // This works out to 14400 × gain ÷ resistance; for example, gain 0.5 at a resistance
            // of 1000 gives 7.2. A resistance of 0 yields an infinite or NaN float rather than an
            // exception.
            result = 0.6f * currentGain * 24f * 1000f / resitanceValue;
           

            return result;
        }
        /// <summary>
        /// 由电流获得对应的亮度增益
        /// </summary>
        /// <param name="resitanceValue"></param>
        /// <param name="current"></param>
        /// <returns></returns>
        public float GetGainFromCurrent(float resitanceValue, float current)
        {
            var result = 0.0f;
            // Nearly the inverse of GetCurrentFromGain: 7.2 × 1000 ÷ 14400.001 is about 0.5.
            result = current * resitanceValue / 14400.001f;
           
            return result;
        }
        /// <summary>
        /// 获取默认亮度增益（这里获取高增益的亮度增益，并同时获得此亮度所对应的默认增益档位和其HEX值）
        /// </summary>
        /// <param name="defaultStep"></param>
        /// <param name="registorValue"></param>
        /// <param name="currentGain"></param>
        public void GetDefaultGain(out int defaultStep, out int registorValue, out float currentGain)
        {
            defaultStep = 0;
            registorValue = 0;
            currentGain = 0.0f;

            // 32 / 4 = 8, the same step as DefaultGainStep. With the default table this returns
            // register value 8 and gain 8/31.
            defaultStep = GainTotalSteps / 4;

            RegistorGainMapping registorGainMapping = CurrentGainStepInfo.GainStepMapping[defaultStep];
            registorValue = registorGainMapping.RegistorValue;
            currentGain = registorGainMapping.CurrentGain;
        }
        /// <summary>
        /// 获取当前HEX值所对应的亮度档位、对应高增益的亮度增益、低增益亮度增益
        /// </summary>
        /// <param name="registorValue"></param>
        /// <param name="step"></param>
        /// <param name="currentGain"></param>
        public void GetStepCurrentGain(int registorValue, out int step, out float currentGain)
        {
            // The register value is used directly as the step. Values above TotalStep − 1 (31 by
            // default) are clamped, but values below zero are not.
            step = registorValue;
            if (step > CurrentGainStepInfo.TotalStep - 1)
            {
                step = CurrentGainStepInfo.TotalStep - 1;
            }

            currentGain = CurrentGainStepInfo.GainStepMapping[step].CurrentGain;
        }

        public void GetGainRange(out float maxGain, out float minGain)
        {
            maxGain = 0.0f;
            minGain = 0.0f;
            if (null != CurrentGainStepInfo)
            {
                var registorNum = CurrentGainStepInfo.TotalStep;

                // The minimum and maximum come from the first and last steps, which are 0.0 and
                // 1.0 in the default table.
                minGain = CurrentGainStepInfo.GainStepMapping[0].CurrentGain;
                maxGain = CurrentGainStepInfo.GainStepMapping[registorNum - 1].CurrentGain;
            }
        }

        public List<RegisterCmdInfo> GetCurrentGainSendCmds()
        {
            // A single command carries the four RegisterArray bytes from GetSpecialGroupBytes. Its
            // high address 0x1B00 with low address 0 lines up with SpecialRegisterAddr,
            // 0x1B000000.
            List<RegisterCmdInfo> registerCmdList = new List<RegisterCmdInfo>()
                {new RegisterCmdInfo() //驱动芯片新增电流设置
                {
                    Address = new RegisterAddress()
                    {
                        HightAddress = 0x1B00,
                        LowAddress = 0,
                    },
                    RegisterData = GetSpecialGroupBytes(),
                    RegisterType =RegisterGroupType.Special,
                    }
                };

            return registerCmdList;
        }

        #region 将编程寄存器转换到扫描板数据数组
        /// <summary>
        /// 从扫描板数组中读取到新的编程寄存器值
        /// </summary>
        /// <param name="data">扫描板数组</param>
        /// <param name="scanProperty">扫描板参数</param>
        public override bool FromArray(byte[] data, ref ScanBoardProperty scanProperty)
        {
            // Arrays shorter than 512 bytes are rejected before any field changes. After that,
            // each group is read from its fixed offset.
            if (data == null || data.Length < 512)
            {
                return false;
            }
            byte[] registerBuffer = new byte[8];
            //获取第一组参数
            Array.Copy(data, FirstRegisterAddr, registerBuffer, 0, 8);
            // Every buffer here is 8 bytes, so each group decoder accepts it; their return values
            // are not checked.
            FromFirstGroupBytes(registerBuffer);

            //获取第二组参数
            registerBuffer = new byte[8];
            Array.Copy(data, SecondRegisterAddr, registerBuffer, 0, 8);
            FromSecondGroupBytes(registerBuffer);

            //获取第三组参数
            registerBuffer = new byte[8];
            Array.Copy(data, ThirdRegisterAddr, registerBuffer, 0, 8);
            FromThirdGroupBytes(registerBuffer);

            //获取第四组参数
            registerBuffer = new byte[8];
            // Eight bytes are copied for group 4 although only the first six are decoded. Offset
            // 245 + 8 stays inside the 512-byte minimum.
            Array.Copy(data, FourthRegisterAddr, registerBuffer, 0, 8);
            FromFourthGroupBytes(registerBuffer);

            return true;
        }

        /// <summary>
        /// 将编程寄存器转换到扫描板数组中 
        /// </summary>
        /// <param name="data">扫描板数组</param>
        /// <param name="scanProperty">扫描板参数</param>
        public override bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            // Uses the same 512-byte minimum as FromArray. The array is changed in place and never
            // replaced, even though it is passed by ref.
            if (data == null || data.Length < 512)
            {
                return false;
            }
            // Byte 35 lies outside every group range (113..250), so none of the group writes below
            // overwrites it.
            data[35] = 0x0F;

            //第一组到第四组数据
            byte[] firstGroupBytes = GetFirstGroupBytes();
            if (firstGroupBytes != null && firstGroupBytes.Length != 0)
            {
                Array.Copy(firstGroupBytes, 0, data, FirstRegisterAddr, firstGroupBytes.Length);
            }

            byte[] secondGroupBytes = GetSecondGroupBytes();
            if (secondGroupBytes != null && secondGroupBytes.Length != 0)
            {
                Array.Copy(secondGroupBytes, 0, data, SecondRegisterAddr, secondGroupBytes.Length);
            }

            byte[] thirdGroupBytes = GetThirdGroupBytes();
            if (thirdGroupBytes != null && thirdGroupBytes.Length != 0)
            {
                Array.Copy(thirdGroupBytes, 0, data, ThirdRegisterAddr, thirdGroupBytes.Length);
            }

            byte[] fourthGroupBytes = GetFourthGroupBytes();
            if (fourthGroupBytes != null && fourthGroupBytes.Length != 0)
            {
                Array.Copy(fourthGroupBytes, 0, data, FourthRegisterAddr, fourthGroupBytes.Length);
            }

            // RegisterArray, which holds the gains and output direction, is not part of this
            // array. It reaches the chip only through GetCurrentGainSendCmds.
            return true;
        }
        #endregion

        #region 设置芯片内部默认值

        /// <summary>
        /// 设置芯片内部默认值，每个芯片不同
        /// </summary>
        public override void SetChipRegisterDefaultValue()
        {
            #region 第一组默认值
            // The group defaults are set first, so any field the config file does not mention
            // still has a known value.
            RedFirstReg1 = 0x0000;
            GreenFirstReg1 = 0x0000;
            BlueFirstReg1 = 0x0000;
            // 0x8000 sets bit 15, which OpenGainConfig reads as true.
            VRedFirstReg1 = 0x8000;
            #endregion

            #region 第二组默认值
            RedFirstReg2 = 0x001E;
            GreenFirstReg2 = 0x2710;
            BlueFirstReg2 = 0x032F;
            VRedFirstReg2 = 0xFFFF;
            #endregion

            #region 第三组默认值
            // 0x43 = 67, 0x25 = 37 and 0x68 = 104 match the default file's T1H, T0L and T0H
            // entries. Reading that file writes these same fields again through RZ_T1H, RZ_T0L and
            // RZ_T.
            RedFirstReg3 = 0x0043;
            GreenFirstReg3 = 0x0025;
            BlueFirstReg3 = 0x0068;
            VRedFirstReg3 = DefaultGroupLength;
            #endregion

            #region 第四组默认值
            RedFirstReg4 = 0x0000;
            GreenFirstReg4 = 0x0000;
            BlueFirstReg4 = 0x0000;
            #endregion

            #region 默认值
            // The file name carries the chip type and today's date, so each calendar day reads its
            // own file. A day without one reads the latest earlier day's file, so edits made to it
            // still hold; a default file is written only when there is none.
            String fileName = string.Format("{0}_{1:yyyyMMdd}.txt", ChipType, System.DateTime.Now);
            // Resolved against the application's base directory, not the current working
            // directory.
            String filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_DIR_NAME, fileName);
            String configDir = Path.GetDirectoryName(filePath);
            // Candidate files need today's name length, digits where the date goes, and an ordinal
            // sort before today's name. With a shared prefix, that means the latest earlier
            // yyyyMMdd is chosen. If the folder is missing, no search happens.
            if (!File.Exists(filePath) && Directory.Exists(configDir))
            {
                filePath = Directory.GetFiles(configDir, ChipType + "_*.txt")
                    .Where(f => Path.GetFileName(f).Length == fileName.Length && Path.GetFileName(f).Substring(fileName.Length - 12, 8).All(char.IsDigit) && string.CompareOrdinal(Path.GetFileName(f), fileName) < 0)
                    .OrderBy(f => f, StringComparer.Ordinal).LastOrDefault() ?? filePath;
            }
            // If a T1H or T0L value fails to parse, this call throws, and the gain and direction
            // assignments below do not run.
            LoadConfigFromFile(filePath);
            #endregion

            // These lines run after the file is read, so they replace any gain and direction
            // values it set. Every gain ends at step 8, and SignalOutputDirection at 0, which
            // writes code 0x05.
            RedGain = DefaultGainStep;
            GreenGain = DefaultGainStep;
            BlueGain = DefaultGainStep;
            SignalOutputDirection = 0;
        }

        /// <summary>
        /// 加载配置文件
        /// </summary>
        /// <param name="filePath"></param>
        private void LoadConfigFromFile(string filePath)
        {
            // Creates the folder if needed. The default file is written only when the chosen path
            // does not exist yet.
            var savePath = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(savePath))
            {
                Directory.CreateDirectory(savePath);
            }

            if (!File.Exists(filePath))
            {
                CreateDefaultConfigFile(filePath);
            }

            // The using block disposes the reader even when a parse throws.
            using (StreamReader sr = new StreamReader(filePath))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    // The key is the text before the first colon, and the value is the text
                    // between the first and second colons. Lines without a colon are skipped.
                    string[] keyValue = line.Split(':');
                    if (keyValue.Length < 2)
                        continue;

                    string key = keyValue[0].Trim();
                    string value = keyValue[1].Trim();

                    switch (key)
                    {
                        // T1H and T0L are parsed outside any try, so a bad value throws out of
                        // this method. The explicit decimal-to-ushort cast drops any fraction and
                        // throws when the whole part is outside 0..65535.
                        case ("T1H"):
                            {
                                SetExportExtendT1HVal((UInt16)decimal.Parse(value));
                                break;
                            }
                        case ("T0L"):
                            {
                                SetExportExtendT0LVal((UInt16)decimal.Parse(value));
                                break;
                            }
                        default:
                            {
                                // Every other key goes to SetExtendPropVal. Keys it does not know,
                                // such as ChipCode, Dot or T1L in the default file, change
                                // nothing.
                                SetExtendPropVal(key, value);
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a fixed list of key: value lines. When read back, only T1H, T0L,
        /// comboxBaudRateRZ_T, isOpenBaudRate, T0H and the three gain keys plus the direction key
        /// change anything. Errors are logged and swallowed, so after a failed write the
        /// StreamReader in LoadConfigFromFile finds no file and throws.
        /// </summary>
        public static void CreateDefaultConfigFile(string filePath)
        {
            try
            {
                var savePath = Path.GetDirectoryName(filePath);
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }

                StringBuilder content = new StringBuilder();
                content.AppendLine("ChipCode: 577");
                content.AppendLine("ChipName: KXRSL9838B");
                content.AppendLine("Color: 3");
                content.AppendLine("Dot: 16");
                content.AppendLine("comboxBaudRateRZ_T: 104");
                content.AppendLine("numericUpDownBaudRate: 104");
                content.AppendLine("isOpenBaudRate: False");
                content.AppendLine("OneSymbolPeriod: 104");
                content.AppendLine("T1H: 67");
                content.AppendLine("T1L: 37");
                content.AppendLine("ZeroSymbolPeriod: 104");
                content.AppendLine("T0H: 104");
                content.AppendLine("T0L: 37");
                content.AppendLine("hScrollBar_RGain: 8");
                content.AppendLine("hScrollBar_GGain: 8");
                content.AppendLine("hScrollBar_BGain: 8");
                content.AppendLine("comboBox_SignalOutputDirection: 0");

                File.WriteAllText(filePath, content.ToString());
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("创建DefaultConfigFile失败异常 >> " + ex.ToString());
            }
        }

        public void SetExportExtendT1HVal(UInt16 T1h)
        {
            // Goes through RZ_T1H, so the value lands in bits 0..11 of RedFirstReg3.
            RZ_T1H = T1h;
        }

        public void SetExportExtendT0LVal(UInt16 T0l)
        {
            RZ_T0L = T0l;
        }

        /// <summary>
        /// Parse and conversion errors for any key are caught and logged, so a bad line skips only
        /// that one setting.
        /// </summary>
        public void SetExtendPropVal(string key, string value)
        {
            try
            {
                switch (key)
                {
                    case ("comboxBaudRateRZ_T"):
                        {
                            // comboxBaudRateRZ_T and T0H both write RZ_T. T0H comes later in the
                            // default file, so its value is the one kept; both are 104 there.
                            // Values above 255 make this byte cast throw, and the error is logged.
                            RZ_T = (byte)decimal.Parse(value);
                            break;
                        }
                    case ("isOpenBaudRate"):
                        {
                            // Convert.ToBoolean accepts True or False in any letter case. Any
                            // other text throws and is logged.
                            Open_BTL =Convert.ToBoolean( value);
                            break;
                        }
                    case ("T0H"):
                        {
                            RZ_T = (UInt16)decimal.Parse(value);
                            break;
                        }
                    case ("isOpenCurrentConfig"):
                        {
                            break;
                        }
                    case ("hScrollBar_RGain"):
                        {
                            // The int cast drops any fraction, and RedGain then clamps the result
                            // to 0..31.
                            RedGain = (int)decimal.Parse(value);
                            break;
                        }
                    case ("hScrollBar_GGain"):
                        {
                            GreenGain = (int)decimal.Parse(value);
                            break;
                        }
                    case ("hScrollBar_BGain"):
                        {
                            BlueGain = (int)decimal.Parse(value);
                            break;
                        }
                    case ("comboBox_SignalOutputDirection"):
                        {
                            // Only 1 selects code 0x02. Any other number, including 2, is stored
                            // as 0x05.
                            SignalOutputDirection = (UInt16)decimal.Parse(value);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("ChipKXRSL9838BRGBVExtendProperty >> SetExtendPropVal >> " + ex.ToString());
            }
        }

        #endregion
        //驱动芯片新增电流设置
        #region 守四组寄存器

        public UInt16 RZ_T1H
        {
            get
            {
                // Bits 0..11 of RedFirstReg3. A write leaves the upper four bits of that word as
                // they are.
                return RedFirstReg3.GetBitsValue(11, 0);
            }
            set
            {
                RedFirstReg3 = RedFirstReg3.SetBitsValue(11, 0, value);
            }
        }
        public UInt16 RZ_T0L
        {
            get { return GreenFirstReg3.GetBitsValue(11, 0); }
            set { GreenFirstReg3 = GreenFirstReg3.SetBitsValue(11, 0, value); }
        }
        public UInt16 RZ_T
        {
            // Spans bits 0..14 of BlueFirstReg3; RedGainStartBit is used here only for its value,
            // 14. Bit 15 is kept.
            get { return BlueFirstReg3.GetBitsValue((byte)RedGainStartBit, 0); }
            set { BlueFirstReg3 = BlueFirstReg3.SetBitsValue((byte)RedGainStartBit, 0, value); }
        }
        public bool Open_BTL
        {
            // Bit 15 of VRedFirstReg3. The default of 19 leaves it clear, so Open_BTL is false
            // until the file sets isOpenBaudRate.
            get { return VRedFirstReg3.GetBitsValue(15, 15) == 0x01; }
            set { VRedFirstReg3 = VRedFirstReg3.SetBitsValue(15, 15, (ushort)(value ? 0x01 : 0x00)); }
        }
        public bool OpenGainConfig
        {
            // Bit 15 of VRedFirstReg1, which the 0x8000 default sets.
            get { return VRedFirstReg1.GetBitsValue(15, 15) > 0; }
            set { VRedFirstReg1 = VRedFirstReg1.SetBitsValue(15, 15, (ushort)(value ? 0x01 : 0x00)); }
        }
        public UInt16 SignalOutputDirection
        {
            get
            {
                // Reads bits 0..3 of RegisterArray[0]. Code 0x02 reads as 1, and every other code,
                // 0x05 included, reads as 0.
                var value = RegisterArray[0].GetBitsValue(3, 0);
                return (ushort)(value == 0x02 ? 1 : 0);
            }
            set
            {
                // 1 maps to 0x02 and any other value to 0x05, so a round trip turns 1 into 1 and 7
                // into 0. The gain bits above bit 3 are kept.
                var tmpValue = (value == 1 ? 0x02 : 0x05);
                RegisterArray[0] = RegisterArray[0].SetBitsValue(3, 0, (ushort)tmpValue);
            }
        }
        public int SpecialDataLen
        {
            // Two RegisterArray words of REG_LENGTH bytes each, which is 4 bytes.
            get { return 2 * REG_LENGTH; }
        }

        public uint SpecialRegisterAddr
        {
            get { return 0x1B000000u; }
        }
        /// <summary>
        ///  驱动芯片新增电流寄存器
        /// </summary>
        /// <returns></returns>

        public byte[] GetSpecialGroupBytes()
        {
            // Each word goes out low byte first. After SetChipRegisterDefaultValue, element 0 is
            // 0x1085 (green 8 << 9, blue 8 << 4, direction 5) and element 1 is 0x0002 (red's upper
            // bits). That gives the bytes 85 10 02 00.
            byte[] data = new byte[SpecialDataLen];
            for (int i = 0; i < 2; i++)
            {
                data[i * 2] = (byte)RegisterArray[i];
                data[i * 2 + 1] = (byte)(RegisterArray[i] >> 8);
            }
            return data;
        }

        public bool FromSpecialGroupBytes(byte[] data)
        {
            // Needs at least 4 bytes and rebuilds both words little-endian, the inverse of
            // GetSpecialGroupBytes. On false, RegisterArray is unchanged.
            if (data == null || data.Length < SpecialDataLen)
            {
                return false;
            }
            for (int i = 0; i < 2; i++)
            {
                RegisterArray[i] = (ushort)(data[i * 2] | (data[i * 2 + 1] << 8));
            }
            return true;
        }



        /// <summary>
        /// Calls made through an IFourthGroupRegistor reference reach this explicit implementation,
        /// not the public method of the same name. Both return null.
        /// </summary>
        List<RegisterCmdInfo> IFourthGroupRegistor.GetFourthGroupCmdInfo()
        {
            return null;
        }
        #endregion
        #endregion
    }
}
