/*
 * Holds the register image of one RGB chip as fifteen 16-bit register words in four groups, plus
 * an eight-word RegisterArray (128 bits). Most named properties are bit-field views into those
 * words, so setting one rewrites part of a register word. FromArray and ToArray move the four
 * groups to and from a buffer of at least 512 bytes at fixed byte offsets. GetSpecialGroupBytes
 * packs RegisterArray into a 16-byte block with zero padding for the send command.
 * SetChipRegisterDefaultValue loads hard-coded register values and then a dated text config file,
 * whose keys are dispatched to the properties. It then copies the gain values and signal-output
 * bits into RegisterArray at bit positions that are themselves configurable.
 */
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.DataClass;
using SyveTra.GigabitSystem.ProtocolEnum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;
using System.Xml.Serialization;
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// RGB恒压芯片
    /// </summary>
    [NeedReflect]
    public class ChipTA8028GRGBVExtendProperty : ChipBaseExtendPropey, IFirstGroupRegistor, ISecondGroupRegistor, IThirdGroupRegistor, IFourthGroupRegistor, ISpecialGroupRegistor
    {
        #region 配置文件相关
        /// <summary>
        /// Subfolder of the application base directory that holds the dated config files read by
        /// SetChipRegisterDefaultValue; LoadConfigFromFile creates it when absent.
        /// </summary>
        private const string CONFIG_DIR_NAME = "RZV2ConfigFile";
        #endregion
        #region IFirstGroupRegistor
        /// <summary>
        /// First group, serialized in this order as 8 little-endian bytes. RedFirstReg1 holds
        /// SignalOutputEnable (bit 15) and SignalOutputDirection (bit 14). GreenFirstReg1 holds
        /// GEndBit (15..8) and SignalOutputEnableBit (7..0). BlueFirstReg1 holds BStartBit and
        /// SignalOutputDirectionBit. VRedFirstReg1 holds OpenGainConfig (bit 15) and BEndBit
        /// (7..0).
        /// </summary>
        public ushort RedFirstReg1 { set; get; }
        public ushort GreenFirstReg1 { set; get; }
        public ushort BlueFirstReg1 { set; get; }
        public ushort VRedFirstReg1 { set; get; }

        /// <summary>
        /// Second group: Tall1 and Tall2 use all 16 bits of RedFirstReg2 and GreenFirstReg2, while
        /// One to Four and Five to Eight are 4-bit nibbles of BlueFirstReg2 and VRedFirstReg2.
        /// </summary>
        public ushort RedFirstReg2 { set; get; }
        public ushort GreenFirstReg2 { set; get; }
        public ushort BlueFirstReg2 { set; get; }
        public ushort VRedFirstReg2 { set; get; }

        /// <summary>
        /// Third group: bits 11..0 of RedFirstReg3 and GreenFirstReg3 are RZ_T1H and RZ_T0L, and
        /// bits 14..0 of BlueFirstReg3 are RZ_T. VRedFirstReg3 packs GroupLength (7..0), OpenGain
        /// (14) and Open_BTL (15).
        /// </summary>
        public ushort RedFirstReg3 { set; get; }
        public ushort GreenFirstReg3 { set; get; }
        public ushort BlueFirstReg3 { set; get; }
        public ushort VRedFirstReg3 { set; get; }

        /// <summary>
        /// Fourth group has only three words (6 bytes). They carry the three 8-bit gain register
        /// values and the start and end bit positions of the red and green gain fields inside
        /// RegisterArray.
        /// </summary>
        public ushort RedFirstReg4 { set; get; }
        public ushort GreenFirstReg4 { set; get; }
        public ushort BlueFirstReg4 { set; get; }

        /// <summary>
        /// Word count of RegisterArray. GetSpecialGroupBytes, FromSpecialGroupBytes and the bit
        /// helpers all bound their loops or indices by it, so 8 words give 128 addressable bits.
        /// </summary>
        public const Int32 REG_LENGTH = 8;
        public const int RegisterDataLen = 8;
        /// <summary>
        /// 红电流寄存器
        /// </summary>
        public ushort RCurrentGain { set; get; }
        /// <summary>
        /// 绿电流寄存器
        /// </summary>
        public ushort GCurrentGain { set; get; }
        /// <summary>
        /// 蓝电流寄存器
        /// </summary>
        public ushort BCurrentGain { set; get; }
        /// <summary>
        /// V电流寄存器
        /// </summary>
        public ushort VCurrentGain { set; get; }

        public override bool IsUseNewModule => true;

        /// <summary>
        /// Setting ChipType here also fixes the prefix of the config file names searched by
        /// SetChipRegisterDefaultValue. The same number appears as ChipCode in the default config
        /// text.
        /// </summary>
        public ChipTA8028GRGBVExtendProperty()
        {
            ChipType = new ChipType(573, false);
        }

        /// <summary>
        /// 拷贝寄存器
        /// </summary>
        /// <param name="obj">拷贝到目标</param>
        /// <returns>成功返回真，失败返回假</returns>
        public override bool CopyTo(Object obj)
        {
            // A null target or a target of another type is rejected before anything is written, so
            // a false result leaves the target untouched.
            if (null == obj) return false;
            if (!(obj is ChipTA8028GRGBVExtendProperty)) return false;
            ChipTA8028GRGBVExtendProperty bigRegister = (ChipTA8028GRGBVExtendProperty)obj;

            // All bit-field properties (gain bit ranges, timing, signal output) are views into
            // these register words, so copying the words carries them over as well.
            bigRegister.RedFirstReg1 = RedFirstReg1;
            bigRegister.GreenFirstReg1 = GreenFirstReg1;
            bigRegister.BlueFirstReg1 = BlueFirstReg1;
            bigRegister.VRedFirstReg1 = VRedFirstReg1;

            bigRegister.RedFirstReg2 = RedFirstReg2;
            bigRegister.GreenFirstReg2 = GreenFirstReg2;
            bigRegister.BlueFirstReg2 = BlueFirstReg2;
            bigRegister.VRedFirstReg2 = VRedFirstReg2;

            bigRegister.RedFirstReg3 = RedFirstReg3;
            bigRegister.GreenFirstReg3 = GreenFirstReg3;
            bigRegister.BlueFirstReg3 = BlueFirstReg3;
            bigRegister.VRedFirstReg3 = VRedFirstReg3;

            bigRegister.RedFirstReg4 = RedFirstReg4;
            bigRegister.GreenFirstReg4 = GreenFirstReg4;
            bigRegister.BlueFirstReg4 = BlueFirstReg4;
            // Copies as many words as the source array has into the target's existing array,
            // rather than sharing the array reference, so later edits to one instance do not show
            // in the other.
            Array.Copy(RegisterArray, bigRegister.RegisterArray, RegisterArray.Length);

            //上述工作完成，返回正确
            return true;
        }

        /// <summary>
        /// 克隆，复制寄存器
        /// </summary>
        /// <returns>返回复制之后的目标或者NULL</returns>
        /// <remarks>返回NULL有可能失败</remarks>
        public override Object Clone()
        {
            // The constructor sets ChipType first. CopyTo then overwrites only the registers, so
            // the clone keeps the ChipType that the constructor gave it.
            Object obj = new ChipTA8028GRGBVExtendProperty();

            // The target is a freshly built instance of the same type, so CopyTo's type check
            // passes and the null branch below is not reached here.
            if (CopyTo(obj))
            {
                return obj;
            }

            return null;
        }

        #region IFirstGroupRegistor
        public int FirstDataLen { get { return 8; } }
        /// <summary>
        /// 2 &lt;&lt; 24 evaluates to 33554432 (0x02000000).
        /// </summary>
        public int FirstStartIndex { get { return ScannerCMDRegisterStartIndex; } }

        /// <summary>
        /// Besides being reported through the interface, this value is used directly as the byte
        /// offset into the 512-byte buffer in FromArray and ToArray. 0x8D is 141, so the group
        /// occupies bytes 141..148.
        /// </summary>
        public int FirstRegisterAddr { get { return 0x8D; } }

        private const int ScannerCMDRegisterStartIndex = 2 << 24;
        /// <summary>
        /// 128 bits addressed by bit index: word = index / 16, bit = index % 16. The gain fields,
        /// the signal-output bits and the dataGridView rows from the config file all write here.
        /// </summary>
        public ushort[] RegisterArray { get; set; } = new ushort[REG_LENGTH];
        /// <summary>
        /// Little-endian, low byte first for each word. For example, RedFirstReg1 = 0x8005 becomes
        /// 0x05, 0x80.
        /// </summary>
        public byte[] GetFirstGroupBytes()
        {
            var bytes = new byte[]
                {
                    (byte)RedFirstReg1, (byte)(RedFirstReg1 >> 8),
                    (byte)GreenFirstReg1, (byte)(GreenFirstReg1 >> 8),
                    (byte)BlueFirstReg1, (byte)(BlueFirstReg1 >> 8),
                    (byte)VRedFirstReg1, (byte)(VRedFirstReg1 >> 8)
                };
            return bytes;
        }

        /// <summary>
        /// Inverse of GetFirstGroupBytes. A null input or one shorter than 8 bytes returns false
        /// with no register changed; extra bytes beyond 8 are ignored.
        /// </summary>
        public bool FromFirstGroupBytes(byte[] data)
        {
            if (data == null || data.Length < 8)
            {
                return false;
            }
            // Low byte plus high byte shifted left 8, e.g. data[0]=0x05 and data[1]=0x80 give
            // 0x8005.
            RedFirstReg1 = (ushort)(data[0] + (data[1] << 8));
            GreenFirstReg1 = (ushort)(data[2] + (data[3] << 8));
            BlueFirstReg1 = (ushort)(data[4] + (data[5] << 8));
            VRedFirstReg1 = (ushort)(data[6] + (data[7] << 8));
            return true;
        }

        public RegisterCmdInfo GetFirstGroupCmdInfo()
        {
            return null;
        }
        #endregion

        #region ISecondGroupRegistor

        public int SecondDataLen { get { return 8; } }
        public int SecondStartIndex { get { return 0x08; } }

        /// <summary>
        /// 0xEA is byte offset 234, so this group spans bytes 234..241 of the buffer.
        /// </summary>
        public int SecondRegisterAddr { get { return 0xea; } }

        public byte[] GetSecondGroupBytes()
        {
            var bytes = new byte[]
                {
                    (byte)RedFirstReg2, (byte)(RedFirstReg2 >> 8),
                    (byte)GreenFirstReg2, (byte)(GreenFirstReg2 >> 8),
                    (byte)BlueFirstReg2, (byte)(BlueFirstReg2 >> 8),
                    (byte)VRedFirstReg2, (byte)(VRedFirstReg2 >> 8)
                };
            return bytes;
        }

        public bool FromSecondGroupBytes(byte[] data)
        {
            if (data == null || data.Length < 8)
            {
                return false;
            }
            RedFirstReg2 = (ushort)(data[0] + (data[1] << 8));
            GreenFirstReg2 = (ushort)(data[2] + (data[3] << 8));
            BlueFirstReg2 = (ushort)(data[4] + (data[5] << 8));
            VRedFirstReg2 = (ushort)(data[6] + (data[7] << 8));
            return true;
        }

        public RegisterCmdInfo GetSecondGroupCmdInfo()
        {
            return null;
        }
        #endregion

        #region IThirdGroupRegistor

        public int ThirdDataLen { get { return 8; } }
        public int ThirdDataStartIndex { get { return 0x08; } }

        /// <summary>
        /// 0x71 is byte offset 113, so this group spans bytes 113..120 and lies below the first
        /// group's 141.
        /// </summary>
        public int ThirdRegisterAddr { get { return 0x71; } }

        public byte[] GetThirdGroupBytes()
        {
            var bytes = new byte[]
                {
                    (byte)RedFirstReg3, (byte)(RedFirstReg3 >> 8),
                    (byte)GreenFirstReg3, (byte)(GreenFirstReg3 >> 8),
                    (byte)BlueFirstReg3, (byte)(BlueFirstReg3 >> 8),
                    (byte)VRedFirstReg3, (byte)(VRedFirstReg3 >> 8)
                };
            return bytes;
        }

        public bool FromThirdGroupBytes(byte[] data)
        {
            if (data == null || data.Length < 8)
            {
                return false;
            }
            RedFirstReg3 = (ushort)(data[0] + (data[1] << 8));
            GreenFirstReg3 = (ushort)(data[2] + (data[3] << 8));
            BlueFirstReg3 = (ushort)(data[4] + (data[5] << 8));
            VRedFirstReg3 = (ushort)(data[6] + (data[7] << 8));
            return true;
        }

        public RegisterCmdInfo GetThirdGroupCmdInfo()
        {
            return null;
        }
        #endregion

        #region IFourthGroupRegistor

        /// <summary>
        /// Only three words, so 6 bytes. With offset 0xF5 (245) the group spans bytes 245..250.
        /// </summary>
        public int FourthDataLen => 6;
        public int FourthStartIndex => 0x8;
        public int FourthRegisterAddr => 0xF5;

        public byte[] GetFourthGroupBytes()
        {
            var bytes = new byte[]
             {
                    (byte)RedFirstReg4, (byte)(RedFirstReg4 >> 8),
                    (byte)GreenFirstReg4, (byte)(GreenFirstReg4 >> 8),
                    (byte)BlueFirstReg4, (byte)(BlueFirstReg4 >> 8)
             };
            return bytes;
        }

        /// <summary>
        /// Requires only 6 bytes. FromArray hands it an 8-byte buffer, and the last two bytes are
        /// ignored.
        /// </summary>
        public bool FromFourthGroupBytes(byte[] data)
        {
            if (data == null || data.Length < 6)
            {
                return false;
            }


            RedFirstReg4 = (ushort)(data[0] + (data[1] << 8));
            GreenFirstReg4 = (ushort)(data[2] + (data[3] << 8));
            BlueFirstReg4 = (ushort)(data[4] + (data[5] << 8));
            return true;
        }

        public List<RegisterCmdInfo> GetFourthGroupCmdInfo()
        {
            return null;
        }
        #endregion

        /// <summary>
        /// 红增益值
        /// </summary>
        [XmlIgnore]
        public ushort RedGain
        {
            // Not a stored register. It reads and writes the bits RStartBit..REndBit of
            // RegisterArray, so its meaning moves whenever those bit positions change. XmlIgnore
            // keeps it out of XML serialization, since the underlying words already carry it.
            get => GetGain(RStartBit, REndBit);
            set => SetGain(RStartBit, REndBit, value);
        }

        /// <summary>
        ///绿增益值
        /// </summary>
        [XmlIgnore]
        public ushort GreenGain
        {
            get => GetGain(GStartBit, GEndBit);
            set => SetGain(GStartBit, GEndBit, value);
        }

        /// <summary>
        /// 蓝增益值
        /// </summary>
        [XmlIgnore]
        public ushort BlueGain
        {
            get => GetGain(BStartBit, BEndBit);
            set => SetGain(BStartBit, BEndBit, value);
        }
        /// <summary>
        /// Writes value into the bit range channelStartBit..channelEndBit of RegisterArray,
        /// numbered across words (bit 16 is bit 0 of word 1). It splits the value over two words
        /// when the range crosses a 16-bit boundary. The word index comes from dividing by 16, so
        /// the start must lie inside the 8-word array.
        /// </summary>
        private void SetGain(ushort channelStartBit, ushort channelEndBit, ushort value)
        {
            int startHighBit = channelStartBit / 16;
            int endHighBit = channelEndBit / 16;
            // Cross-word example, range 12..19. Find16MultipleMinusOne(19) is 15, so the whole
            // value is passed for bits 15..12 of word 0. valueMaskLowBit is 15-12+1 = 4. Mask is
            // 2^8-1 = 0xFF. For value 0x5A, value2 = 0x5A >> 4 = 5 goes into bits 3..0 of word 1.
            if (endHighBit != startHighBit)
            {
                RegisterArray[startHighBit] = UShortOperation.SetBitsValue(RegisterArray[startHighBit],
                    (byte)(Find16MultipleMinusOne(channelEndBit) - (Find16MultipleMinusOne(channelEndBit) / 16 * 16)),
                    (byte)(channelStartBit - (channelStartBit / 16 * 16)),
                    value);
                // 获取valueMask的低16-startLowBit + 1位
                ushort valueMaskLowBit =
                    (ushort)(Find16MultipleMinusOne(channelEndBit) - (Find16MultipleMinusOne(channelEndBit) / 16 * 16) - (channelStartBit - (channelStartBit / 16 * 16)) + 1);
                // Math.Pow returns a double; subtracting 1 and casting gives a mask of
                // (end-start+1) ones, e.g. 8 bits give 255.
                ushort Mask = (ushort)(Math.Pow(2, (channelEndBit - (channelStartBit)) + 1) - 1);
                var value2 = (ushort)((Mask & value) >> valueMaskLowBit);
                // FindClosestTo16Multiple always returns a multiple of 16, so % 16 is 0 and the
                // upper part of the value always starts at bit 0 of the next word.
                RegisterArray[startHighBit + 1] = UShortOperation.SetBitsValue(RegisterArray[startHighBit + 1],
                    (byte)(channelEndBit - (channelEndBit / 16 * 16)),
                    (byte)(FindClosestTo16Multiple(channelEndBit) % 16),
                    value2);
            }
            else
            {
                // Same-word case with the default green range 16..20: word 1, high bit 20-16 = 4,
                // low bit 16-16 = 0, so the value lands in bits 4..0 of RegisterArray[1].
                RegisterArray[startHighBit] = UShortOperation.SetBitsValue(RegisterArray[startHighBit],
                    (byte)(channelEndBit - (channelEndBit / 16 * 16)),
                    (byte)(channelStartBit - (channelStartBit / 16 * 16)),
                    value);
            }
        }
        /// <summary>
        /// Reads the bit range channelStartBit..channelEndBit back out of RegisterArray, mirroring
        /// SetGain. It joins two words when the range crosses a 16-bit boundary.
        /// </summary>
        private ushort GetGain(ushort channelStartBit, ushort channelEndBit)
        {
            // An inverted range (end below start) yields 0 instead of reading anything.
            if (channelEndBit < channelStartBit)
            {
                return 0;
            }

            int startHighBit = channelStartBit / 16;
            int endHighBit = channelEndBit / 16;
            int startLowBit = channelStartBit % 16;
            int endLowBit = channelEndBit % 16;
            ushort gain;
            // Example, range 12..19: value1 is bits 15..12 of word 0 and value2 is bits 3..0 of
            // word 1, shifted left by 16-12 = 4. With word 0 = 0xA000 and word 1 = 0x0005 the gain
            // is 0x5A.
            if (endHighBit != startHighBit)
            {
                int valueLowBit = 16 - startLowBit;
                ushort value1 = UShortOperation.GetBitsValue(RegisterArray[startHighBit], 15, (byte)startLowBit);
                ushort value2 = UShortOperation.GetBitsValue(RegisterArray[endHighBit], (byte)endLowBit, 0);
                gain = (ushort)(value1 | (value2 << valueLowBit));
            }
            else
            {
                gain = UShortOperation.GetBitsValue(RegisterArray[startHighBit], (byte)endLowBit, (byte)startLowBit);
            }
            // Keeps only the range's width. The default red range 0..4 is 5 bits, so the mask is
            // (1 << 5) - 1 = 0x1F. A range of 16 or more bits is returned unmasked.
            int valueBit = (channelEndBit - channelStartBit) + 1;
            if (valueBit >= 16)
            {
                return gain;
            }

            // 与操作，相当于清零的操作，值之前需要清零
            return (ushort)(gain & ((1 << valueBit) - 1));
        }
        /// <summary>
        /// 取最接近的16的倍数
        /// </summary>
        /// <returns></returns>
        public static int FindClosestTo16Multiple(int number)
        {
            // Rounds to the nearer multiple of 16, with ties going down: 19 gives 16, 25 gives 32,
            // and 24 (8 from each) gives 16.
            int lowerDivisibleBy16 = number / 16 * 16;
            int upperDivisibleBy16 = lowerDivisibleBy16 + 16;

            int disToLower = Math.Abs(number - lowerDivisibleBy16);
            int disToUpper = Math.Abs(number - upperDivisibleBy16);

            // 判断返回较小值还是较大值
            if (disToLower <= disToUpper)
            {
                return lowerDivisibleBy16;
            }
            else
            {
                return upperDivisibleBy16;
            }
        }
        /// <summary>
        /// 取不大于该数的16的倍数再减1
        /// </summary>
        /// <returns></returns>
        public static int Find16MultipleMinusOne(int number)
        {
            // Examples: 19 and 16 both give 15, 35 gives 31, and any value below 16 gives -1.
            int lowerDivisibleBy16 = number / 16 * 16;

            return lowerDivisibleBy16 - 1;
        }
        /// <summary>
        /// V增益值
        /// </summary>
        [XmlIgnore]
        public int VRedGain
        {
            // Plain alias of VCurrentGain. Setting it casts the int to ushort, which keeps only
            // the low 16 bits, so 65537 becomes 1.
            get => VCurrentGain;
            set
            {
                VCurrentGain = (ushort)value;
            }
        }
        #endregion

        #region ChipInterface
        [XmlIgnore]
        public bool IsNeedReadRegistorBeforeSendGain => true;
        [XmlIgnore]
        public int GainMappingScale { get; set; }
        /// <summary>
        /// Cache behind CurrentGainStepInfo. It is filled on first read and is not rebuilt when the
        /// bit range changes later.
        /// </summary>
        CurrentGainStepInfo _currentGainStepInfo = null;
        [XmlIgnore]
        public CurrentGainStepInfo CurrentGainStepInfo
        {
            // The table is built from RStartBit/REndBit as they are at the first read. Assigning
            // null forces a rebuild on the next read, and assigning a table replaces it outright.
            get => _currentGainStepInfo ??= CreateDefineCurrentGainStepInfo();
            set => _currentGainStepInfo = value;
        }
        /// <summary>
        /// Builds one entry per value the red gain field can hold, mapping register value i to the
        /// fraction i/(TotalStep-1). Only the red range is used, so green and blue share the same
        /// scale.
        /// </summary>
        private CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            CurrentGainStepInfo gainStepInfo = new CurrentGainStepInfo();
            // The default red range 0..4 gives 2^5 = 32 steps. An inverted range gives a negative
            // exponent, Math.Pow returns less than 1, the cast yields 0, and the table stays
            // empty.
            gainStepInfo.TotalStep = (int)Math.Pow(2, REndBit - RStartBit + 1);
            for (int i = 0; i < gainStepInfo.TotalStep; i++)
            {
                RegistorGainMapping mapping = new RegistorGainMapping();
                mapping.RegistorValue = i;
                // With 32 steps, step 0 maps to 0, step 31 to 1.0 and step 16 to 16/31 ≈ 0.516.
                mapping.CurrentGain = (float)i / (gainStepInfo.TotalStep - 1);
                gainStepInfo.GainStepMapping.Add(i, mapping);
            }
            return gainStepInfo;
        }
        /// <summary>
        /// Example: gain 0.5 with resistance 1000 gives 0.6*0.5*24*1000/1000 = 7.2. A resistance of
        /// 0 yields infinity or NaN rather than throwing, since this is float division.
        /// </summary>
        public float GetCurrentFromGain(float resitanceValue, float currentGain)
        {
            float current = 0;

            current = 0.6f * currentGain * 24 * 1000 / resitanceValue;
            return current;
        }

        public float GetGainFromCurrent(float resitanceValue, float current)
        {
            float currentGain = 0;
            // Near-inverse of GetCurrentFromGain, whose constant is 0.6*24*1000 = 14400. Current
            // 7.2 with resistance 1000 gives about 0.5 back.
            currentGain = current * resitanceValue / 14400.001f;
            return currentGain;
        }

        public void GetDefaultGain(out int defaultStep, out int registorValue, out float currentGain)
        {
            defaultStep = 0;
            registorValue = 0;
            currentGain = 0f;
            defaultStep = 27;
            // Reads the property, which builds the table if needed. Step 27 needs at least 28
            // steps; with 32 steps it maps to 27/31 ≈
            // 0.871.
            RegistorGainMapping mapping = CurrentGainStepInfo.GainStepMapping[defaultStep];
            registorValue = mapping.RegistorValue;
            currentGain = mapping.CurrentGain;
        }

        public void GetStepCurrentGain(int registorValue, out int step, out float currentGain)
        {
            // Values above the last step are clamped to it, e.g. 40 becomes 31 with 32 steps. Only
            // the upper end is clamped. Like GetDefaultGain, this builds the table if needed.
            step = registorValue;
            if (step > CurrentGainStepInfo.TotalStep - 1)
            {
                step = CurrentGainStepInfo.TotalStep - 1;
            }
            currentGain = CurrentGainStepInfo.GainStepMapping[step].CurrentGain;
        }
        public void GetGainRange(out float maxGain, out float minGain)
        {
            maxGain = 0f;
            minGain = 0f;
            // Reads only the cached field and does not trigger the lazy build. If
            // CurrentGainStepInfo was never read, both outputs stay 0. With the default 32-step
            // table it gives min 0 and max 1.
            if (_currentGainStepInfo != null)
            {
                int totalStep = _currentGainStepInfo.TotalStep;
                minGain = _currentGainStepInfo.GainStepMapping[0].CurrentGain;
                maxGain = _currentGainStepInfo.GainStepMapping[totalStep - 1].CurrentGain;
            }
        }
        public List<RegisterCmdInfo> GetCurrentGainSendCmds()
        {
            // One command that writes the packed RegisterArray (16 bytes from
            // GetSpecialGroupBytes) directly. The high/low address pair here corresponds to
            // SpecialRegisterAddr 0x1B000000. The bytes are taken at call time, so RegisterArray
            // must be up to date first.
            var ccs = new List<RegisterCmdInfo>()
            {
                new RegisterCmdInfo()
                {
                    //直接写数据
                    Address = new RegisterAddress()
                    {
                        HightAddress = 0x1B00,
                        LowAddress = 0x00
                    },
                    RegisterData = GetSpecialGroupBytes(),
                    RegisterType = RegisterGroupType.SpecialGroup1
                },
            };
            return ccs;
        }

        /// <summary>
        /// Fills the four register groups from a raw buffer, reading each at its group address used
        /// as a byte offset. RegisterArray is not read from this buffer.
        /// </summary>
        public override bool FromArray(byte[] data, ref ScanBoardProperty scanProperty)
        {
            // The buffer must hold at least 512 bytes. The highest read reaches byte 252 (offset
            // 0xF5 plus 8), so every copy stays in range.
            if (data == null || data.Length < 512)
            {
                return false;
            }
            //加载文件
            var regBuffer = new byte[8];
            Array.Copy(data, FirstRegisterAddr, regBuffer, 0, 8);
            //加载文件
            FromFirstGroupBytes(regBuffer);
            //加载文件
            var regBuffer2 = new byte[8];
            Array.Copy(data, SecondRegisterAddr, regBuffer2, 0, 8);
            //加载文件
            FromSecondGroupBytes(regBuffer2);
            var regBuffer3 = new byte[8];
            Array.Copy(data, ThirdRegisterAddr, regBuffer3, 0, 8);
            //加载文件
            FromThirdGroupBytes(regBuffer3);
            var regBuffer4 = new byte[8];
            // Eight bytes are copied for uniform handling, but FromFourthGroupBytes uses only the
            // first six (245..250).
            Array.Copy(data, FourthRegisterAddr, regBuffer4, 0, 8);
            //加载文件
            FromFourthGroupBytes(regBuffer4);
            // Each decoder receives an 8-byte buffer, so none of them reject it, and the method
            // reports success whenever the length check passed.
            return true;
        }
        /// <summary>
        /// Writes the four groups into an existing buffer of at least 512 bytes at their group
        /// offsets. Bytes outside those ranges are left as they were, except the byte at 35 below.
        /// </summary>
        public override bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            if (data == null || data.Length < 512)
            {
                return false;
            }
            // This fixed byte at offset 35 is overwritten on every call, before the groups are
            // written.
            data[35] = 0x0f;
            var regBuffer = GetFirstGroupBytes();
            // The group getters always return freshly built non-empty arrays, so these checks
            // never skip a copy here.
            if (regBuffer != null && regBuffer.Length != 0)
            {
                //保存数据
                Array.Copy(regBuffer, 0, data, FirstRegisterAddr, regBuffer.Length);
            }
            var regBuffer2 = GetSecondGroupBytes();
            if (regBuffer2 != null && regBuffer2.Length != 0)
            {
                //保存数据
                Array.Copy(regBuffer2, 0, data, SecondRegisterAddr, regBuffer2.Length);
            }
            var regBuffer3 = GetThirdGroupBytes();
            if (regBuffer3 != null && regBuffer3.Length != 0)
            {
                //保存数据
                Array.Copy(regBuffer3, 0, data, ThirdRegisterAddr, regBuffer3.Length);
            }
            var regBuffer4 = GetFourthGroupBytes();
            if (regBuffer4 != null && regBuffer4.Length != 0)
            {
                //保存数据
                Array.Copy(regBuffer4, 0, data, FourthRegisterAddr, regBuffer4.Length);
            }
            return true;
        }

        /// <summary>
        /// 从文件中设置不同的寄存器参数
        /// </summary>
        public override void SetChipRegisterDefaultValue()
        {
            // Traced through the bit-field properties, these defaults match the default config
            // file. 0x8005 sets SignalOutputEnable. 0x1406 gives GEndBit 0x14 = 20 and
            // SignalOutputEnableBit 6. 0x2005 gives BStartBit 32 and direction bit 5. 0x8024 gives
            // OpenGainConfig and BEndBit 36. 0x34, 0x1A and 0x4E are RZ_T1H 52, RZ_T0L 26 and RZ_T
            // 78. 0x1004 gives GStartBit 16 and REndBit 4.
            RedFirstReg1 = 0x8005;
            GreenFirstReg1 = 0x1406;
            BlueFirstReg1 = 0x2005;
            VRedFirstReg1 = 0x8024;
            RedFirstReg2 = 0x0000;
            GreenFirstReg2 = 0x0000;
            BlueFirstReg2 = 0x3FFF;
            VRedFirstReg2 = 0xFFFF;
            RedFirstReg3 = 0x0034;
            GreenFirstReg3 = 0x001A;
            BlueFirstReg3 = 0x004E;
            RedFirstReg4 = 0x0000;
            GreenFirstReg4 = 0x0000;
            BlueFirstReg4 = 0x1004;

            // There is one file per day: ChipType followed by today's date as yyyyMMdd. A day
            // without its own file reads the latest earlier day's file, so edits made to it still
            // hold; a default file is written only when there is none.
            string configFileName = string.Format("{0}_{1:yyyyMMdd}.txt", ChipType, DateTime.Now);
            // The name is resolved under the application base directory, not the current working
            // directory.
            string strPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CONFIG_DIR_NAME, configFileName);
            string configDir = Path.GetDirectoryName(strPath);
            if (!File.Exists(strPath) && Directory.Exists(configDir))
            {
                // configFileName.Length - 12 is where the 8 date digits start, because ".txt"
                // takes 4 characters. Ordinal comparison of equal-length names sorts yyyyMMdd
                // dates chronologically, so LastOrDefault picks the latest day before today.
                strPath = Directory.GetFiles(configDir, ChipType + "_*.txt")
                    .Where(f => Path.GetFileName(f).Length == configFileName.Length && Path.GetFileName(f).Substring(configFileName.Length - 12, 8).All(char.IsDigit) && string.CompareOrdinal(Path.GetFileName(f), configFileName) < 0)
                    .OrderBy(f => f, StringComparer.Ordinal).LastOrDefault() ?? strPath;
            }
            // File values override the defaults above key by key. Keys the file does not mention
            // keep the hard-coded register values.
            LoadConfigFromFile(strPath);
            // Done after loading, so the file's bit ranges are already in place. This copies each
            // 8-bit gain register value into its range of RegisterArray, over whatever the
            // dataGridView rows put there. With the defaults, red 0 clears bits 4..0 of word 0.
            RedGain = RedGainReg;
            GreenGain = GreenGainReg;
            BlueGain = BlueGainReg;
            // Repeated at the end because the signal-output setters ran during loading, possibly
            // before their bit-position keys were read. This pass uses the final positions: with
            // defaults, bit 6 and bit 5 of RegisterArray[0].
            ApplySignalOutputToRegisterArray();
        }
        #endregion

        #region common
        /// <summary>
        /// Reads a "key: value" text file line by line and applies each pair in file order. A key
        /// that appears twice ends with its last value. If the file is missing, a default one is
        /// written first.
        /// </summary>
        private void LoadConfigFromFile(string filePath)
        {
            // 确保配置文件存在
            string directoryPath = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }

            // CreateDefaultConfigFile only logs a failure. If the write fails, the file is still
            // absent and opening it for reading then throws out of this method.
            if (!File.Exists(filePath))
            {
                // 如果文件不存在，创建一个默认的配置文件
                CreateDefaultConfigFile(filePath);
            }

            // 读取配置文件
            using (StreamReader reader = new StreamReader(filePath))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Only the text before the first colon is the key and only the part between
                    // the first and second colons is the value. A line with no colon, such as a
                    // blank line, is skipped.
                    string[] keyValue = line.Split(':');
                    if (keyValue.Length < 2)
                        continue; // 跳过无效行

                    string key = keyValue[0].Trim();
                    string value = keyValue[1].Trim();

                    switch (key)
                    {
                        // T1H and T0L are parsed outside SetExtendPropVal, but like every other
                        // key a bad value is caught, logged and skipped. decimal.Parse follows the
                        // current culture, and the ushort cast drops any fraction, e.g. 52.9 gives 52.
                        case ("T1H"):
                            try { SetExportExtendT1HVal((ushort)decimal.Parse(value)); }
                            catch (Exception ex) { SystemLogCtrl.Error("ChipTA8028GRGBVExtendProperty >> LoadConfigFromFile >> " + ex.ToString()); }
                            break;
                        case ("T0L"):
                            try { SetExportExtendT0LVal((ushort)decimal.Parse(value)); }
                            catch (Exception ex) { SystemLogCtrl.Error("ChipTA8028GRGBVExtendProperty >> LoadConfigFromFile >> " + ex.ToString()); }
                            break;
                        default:

                            // All other keys go through SetExtendPropVal, which catches and logs
                            // its own parse errors, so one bad line does not stop the rest of the
                            // file.
                            SetExtendPropVal(key, value);
                            break;
                    }

                }
            }
        }
        // 创建包含所有必需属性的默认配置文件的方法
        public static void CreateDefaultConfigFile(string filePath)
        {
            // Writes the full default key set to filePath, creating its directory if needed. Any
            // I/O error is logged instead of thrown.
            try
            {

                string directoryPath = Path.GetDirectoryName(filePath);
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }

                StringBuilder defaultConfig = new StringBuilder();
                // The ChipCode, ChipName, Color, Dot, numericUpDownBaudRate, OneSymbolPeriod, T1L
                // and ZeroSymbolPeriod keys have no case in SetExtendPropVal. They fall through to
                // the dataGridView handler, which ignores them.
                defaultConfig.AppendLine("ChipCode: 573");
                defaultConfig.AppendLine("ChipName: TA8028G");
                defaultConfig.AppendLine("Color: 3");
                defaultConfig.AppendLine("Dot: 16");
                defaultConfig.AppendLine("comboxBaudRateRZ_T: 78");
                defaultConfig.AppendLine("numericUpDownBaudRate: 78");
                defaultConfig.AppendLine("isOpenBaudRate: False");
                defaultConfig.AppendLine("OneSymbolPeriod: 78");
                defaultConfig.AppendLine("T1H: 52");
                defaultConfig.AppendLine("T1L: 26");
                defaultConfig.AppendLine("ZeroSymbolPeriod: 78");
                defaultConfig.AppendLine("T0H: 78");
                defaultConfig.AppendLine("T0L: 26");
                defaultConfig.AppendLine("numericUpDown_TAll1: 9");
                defaultConfig.AppendLine("numericUpDown_TAll2: 36");
                defaultConfig.AppendLine("numericUpDown_groupLen: 64");
                defaultConfig.AppendLine("DataSeqTextBox_one: 3");
                defaultConfig.AppendLine("DataSeqTextBox_two: 6");
                defaultConfig.AppendLine("DataSeqTextBox_three: 2");
                defaultConfig.AppendLine("DataSeqTextBox_four: F");
                defaultConfig.AppendLine("DataSeqTextBox_five: F");
                defaultConfig.AppendLine("DataSeqTextBox_six: F");
                defaultConfig.AppendLine("DataSeqTextBox_seven: F");
                defaultConfig.AppendLine("DataSeqTextBox_eight: F");
                defaultConfig.AppendLine("isOpenCurrentConfig: 1");
                // Gain register values start at 0. SetChipRegisterDefaultValue later copies them
                // into RegisterArray.
                defaultConfig.AppendLine("numericUpDown_RedGainReg: 0");
                defaultConfig.AppendLine("numericUpDown_GreenGainReg: 0");
                defaultConfig.AppendLine("numericUpDown_BlueGainReg: 0");
                // Red, green and blue gains occupy bits 0..4, 16..20 and 32..36, so each lies
                // within a single word of RegisterArray (words 0, 1 and 2).
                defaultConfig.AppendLine("numericUpDown_REndBit: 4");
                defaultConfig.AppendLine("numericUpDown_GEndBit: 20");
                defaultConfig.AppendLine("numericUpDown_BEndBit: 36");
                defaultConfig.AppendLine("numericUpDown_RStartBit: 0");
                defaultConfig.AppendLine("numericUpDown_GStartBit: 16");
                defaultConfig.AppendLine("numericUpDown_BStartBit: 32");

                // Enables signal output at RegisterArray bit 6, with direction 0 at bit 5. Both
                // lie in word 0, outside the red gain bits 0..4.
                defaultConfig.AppendLine("checkBox_SignalOutputEnable: 1");
                defaultConfig.AppendLine("comboBox_SignalOutputDirection: 0");
                defaultConfig.AppendLine("numericUpDown_SignalOutputEnableBit: 6");
                defaultConfig.AppendLine("numericUpDown_SignalOutputDirectionBit: 5");

                // Hex bytes for RegisterArray words 0..5. Row 0, for example, becomes 0x0840 once
                // both of its lines are applied.
                defaultConfig.AppendLine("dataGridView_RegistorList_0_HighByte: 08");
                defaultConfig.AppendLine("dataGridView_RegistorList_0_LowByte: 40");
                defaultConfig.AppendLine("dataGridView_RegistorList_1_HighByte: 09");
                defaultConfig.AppendLine("dataGridView_RegistorList_1_LowByte: 00");
                defaultConfig.AppendLine("dataGridView_RegistorList_2_HighByte: 0A");
                defaultConfig.AppendLine("dataGridView_RegistorList_2_LowByte: 80");
                defaultConfig.AppendLine("dataGridView_RegistorList_3_HighByte: 0B");
                defaultConfig.AppendLine("dataGridView_RegistorList_3_LowByte: 80");
                defaultConfig.AppendLine("dataGridView_RegistorList_4_HighByte: 00");
                defaultConfig.AppendLine("dataGridView_RegistorList_4_LowByte: 00");
                defaultConfig.AppendLine("dataGridView_RegistorList_5_HighByte: 00");
                defaultConfig.AppendLine("dataGridView_RegistorList_5_LowByte: 00");

                // Replaces any existing file at that path.
                File.WriteAllText(filePath, defaultConfig.ToString());
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("创建DefaultConfigFile失败异常 >> " + ex.ToString());
            }
        }
        /// <summary>
        /// Stores into RZ_T1H, which keeps bits 11..0 of RedFirstReg3.
        /// </summary>
        public void SetExportExtendT1HVal(ushort T1h)
        {
            ///最终是给芯片的RZ_T1H
            RZ_T1H = T1h;
        }
        public void SetExportExtendT0LVal(ushort T0l)
        {
            RZ_T0L = T0l;
        }
        /// <summary>
        /// Maps one config key to the property it sets, parsing the value as decimal, hexadecimal
        /// or boolean as the key requires. Unknown keys are passed on to
        /// DealWithDataGridViewRegistorList. Any parse exception is logged and that key is skipped.
        /// </summary>
        public void SetExtendPropVal(string key, string value)
        {
            try
            {
                switch (key)
                {
                    // The byte cast keeps only the low 8 bits, so 300 becomes 44 before it is
                    // stored into RZ_T.
                    case "comboxBaudRateRZ_T":
                        RZ_T = (byte)decimal.Parse(value);
                        break;
                    case "isOpenBaudRate":
                        Open_BTL = Convert.ToBoolean(value);
                        break;
                    // T0H writes the same RZ_T field as comboxBaudRateRZ_T, so whichever of the
                    // two comes later in the file wins. The default file gives both 78.
                    case "T0H":
                        RZ_T = (ushort)decimal.Parse(value);
                        break;
                    case "numericUpDown_TAll1":
                        Tall1 = (ushort)decimal.Parse(value);
                        break;
                    case "numericUpDown_TAll2":
                        Tall2 = (ushort)decimal.Parse(value);
                        break;
                    case "numericUpDown_groupLen":
                        GroupLength = (ushort)decimal.Parse(value);
                        break;
                    // These sequence values are parsed as hexadecimal, so "F" gives 15. Each one
                    // lands in a 4-bit nibble of BlueFirstReg2 or VRedFirstReg2.
                    case "DataSeqTextBox_one":
                        One = (ushort)Convert.ToInt32(value, 16);
                        break;
                    case "DataSeqTextBox_two":
                        Two = (ushort)Convert.ToInt32(value, 16);
                        break;
                    case "DataSeqTextBox_three":
                        Three = (ushort)Convert.ToInt32(value, 16);
                        break;
                    case "DataSeqTextBox_four":
                        Four = (ushort)Convert.ToInt32(value, 16);
                        break;
                    case "DataSeqTextBox_five":
                        Five = (ushort)Convert.ToInt32(value, 16);
                        break;
                    case "DataSeqTextBox_six":
                        Six = (ushort)Convert.ToInt32(value, 16);
                        break;
                    case "DataSeqTextBox_seven":
                        Seven = (ushort)Convert.ToInt32(value, 16);
                        break;
                    case "DataSeqTextBox_eight":
                        Eight = (ushort)Convert.ToInt32(value, 16);
                        break;
                    // Only the integer 1 enables the flag. "0", "2" and the like disable it, and a
                    // non-integer text throws and is logged.
                    case "isOpenCurrentConfig":
                        OpenGainConfig = int.Parse(value) == 1;
                        break;
                    case "numericUpDown_RedGainReg":
                        RedGainReg = (ushort)decimal.Parse(value);
                        break;
                    case "numericUpDown_GreenGainReg":
                        GreenGainReg = (ushort)decimal.Parse(value);
                        break;
                    case "numericUpDown_BlueGainReg":
                        BlueGainReg = (ushort)decimal.Parse(value);
                        break;
                    // The bit-range keys change only the fourth and first group words.
                    // RegisterArray is rewritten with these ranges only when the gain setters run
                    // afterwards in SetChipRegisterDefaultValue.
                    case "numericUpDown_REndBit":
                        REndBit = (ushort)decimal.Parse(value);
                        break;
                    case "numericUpDown_GEndBit":
                        GEndBit = (ushort)decimal.Parse(value);
                        break;
                    case "numericUpDown_BEndBit":
                        BEndBit = (ushort)decimal.Parse(value);
                        break;
                    case "numericUpDown_RStartBit":
                        RStartBit = (ushort)decimal.Parse(value);
                        break;
                    case "numericUpDown_GStartBit":
                        GStartBit = (ushort)decimal.Parse(value);
                        break;
                    case "numericUpDown_BStartBit":
                        BStartBit = (ushort)decimal.Parse(value);
                        break;
                    // The signal-output setters call ApplySignalOutputToRegisterArray at once,
                    // using the bit positions loaded so far. A bit written at an old position is
                    // not cleared when the position changes later.
                    case "checkBox_SignalOutputEnable":
                        SignalOutputEnable = int.Parse(value) == 1;
                        break;
                    case "comboBox_SignalOutputDirection":
                        SignalOutputDirection = (ushort)decimal.Parse(value);
                        break;
                    case "numericUpDown_SignalOutputEnableBit":
                        SignalOutputEnableBit = (ushort)decimal.Parse(value);
                        break;
                    case "numericUpDown_SignalOutputDirectionBit":
                        SignalOutputDirectionBit = (ushort)decimal.Parse(value);
                        break;
                    default:
                        DealWithDataGridViewRegistorList(key, value);
                        break;
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("ChipTA8028GRGBVExtendProperty >> SetExtendPropVal >> " + ex.ToString());
            }
        }
        /// <summary>
        /// Handles keys of the form dataGridView_RegistorList_&lt;row&gt;_&lt;HighByte|LowByte&gt;
        /// with a hex value. Each one replaces one byte of RegisterArray[row] and leaves the other
        /// byte unchanged.
        /// </summary>
        public void DealWithDataGridViewRegistorList(string key, string value)
        {
            if (key.StartsWith("dataGridView_RegistorList_"))
            {
                // 提取行索引和列名
                string[] parts = key.Split('_');
                if (parts.Length < 4)
                {
                    return;
                }


                if (!int.TryParse(parts[2], out int rowIndex))
                {
                    return;
                }

                string columnName = parts[3];
                // Only rows 0..5 are accepted, so words 6 and 7 cannot be set from the file. Other
                // row numbers are ignored.
                if (rowIndex >= 0 && rowIndex < 6)
                {
                    int tempNum1 = 0;
                    int tempNum2 = 0;
                    ushort orginData = RegisterArray[rowIndex];
                    // Example for row 0 = 0x0000: HighByte "08" gives 0x0800, and a later LowByte
                    // "40" gives 0x0840. The order of the two lines does not matter. Non-hex text
                    // throws, and the caller logs it.
                    if (columnName == "HighByte" && !string.IsNullOrEmpty(value))
                    {
                        tempNum1 = Convert.ToInt32(value, 16);
                        RegisterArray[rowIndex] = (ushort)(((tempNum1 & 0xFF) << 8) | ((orginData) & 0xFF));
                    }
                    else if (columnName == "LowByte" && !string.IsNullOrEmpty(value))
                    {
                        tempNum2 = Convert.ToInt32(value, 16);
                        RegisterArray[rowIndex] = (ushort)((orginData & 0xFF00) | (tempNum2 & 0xFF));
                    }
                }
            }
        }

        /// <summary>
        /// 发送总长度
        /// </summary>
        public ushort GroupLength
        {
            // Bits 7..0 of VRedFirstReg3, which shares that word with OpenGain (bit 14) and
            // Open_BTL (bit 15).
            get
            {
                int nValue = UShortOperation.GetBitsValue(VRedFirstReg3, 7, 0);
                return (ushort)nValue;
            }
            set
            {

                VRedFirstReg3 = UShortOperation.SetBitsValue(VRedFirstReg3, 7, 0, value);

            }
        }

        /// <summary>
        /// 0码低电平
        /// </summary>
        public ushort Tall2
        {
            // Spans all 16 bits of GreenFirstReg2, so setting it replaces the whole word.
            get { int nValue = UShortOperation.GetBitsValue(GreenFirstReg2, (byte)(15), 0); return (ushort)nValue; }
            set
            {
                GreenFirstReg2 = UShortOperation.SetBitsValue(GreenFirstReg2, (byte)(15), 0, value);
            }
        }

        /// <summary>
        /// 插入码高电平
        /// </summary>
        public ushort Tall1
        {
            get { int nValue = UShortOperation.GetBitsValue(RedFirstReg2, (byte)(15), 0); return (ushort)nValue; }
            set
            {
                RedFirstReg2 = UShortOperation.SetBitsValue(RedFirstReg2, (byte)(15), 0, (ushort)value);
            }
        }

        /// <summary>
        /// One 的模式 一共包含128bit数据标志。
        /// </summary>
        public ushort One
        {
            // The eight sequence values are 4-bit nibbles, from the high nibble to the low one:
            // One to Four in BlueFirstReg2, Five to Eight in VRedFirstReg2. The default 3,6,2,F
            // with F,F,F,F gives 0x362F and 0xFFFF.
            get { int nValue = UShortOperation.GetBitsValue(BlueFirstReg2, (byte)(15), 12); return (ushort)nValue; }
            set
            {
                BlueFirstReg2 = UShortOperation.SetBitsValue(BlueFirstReg2, (byte)(15), 12, value);
            }
        }

        public ushort Two
        {
            get { int nValue = UShortOperation.GetBitsValue(BlueFirstReg2, (byte)(11), 8); return (ushort)nValue; }
            set
            {
                BlueFirstReg2 = UShortOperation.SetBitsValue(BlueFirstReg2, (byte)(11), 8, value);
            }
        }

        public ushort Three
        {
            get { int nValue = UShortOperation.GetBitsValue(BlueFirstReg2, (byte)(7), 4); return (ushort)nValue; }
            set
            {
                BlueFirstReg2 = UShortOperation.SetBitsValue(BlueFirstReg2, (byte)(7), 4, value);
            }
        }

        public ushort Four
        {
            get { int nValue = UShortOperation.GetBitsValue(BlueFirstReg2, (byte)(3), 0); return (ushort)nValue; }
            set
            {
                BlueFirstReg2 = UShortOperation.SetBitsValue(BlueFirstReg2, (byte)(3), 0, value);
            }
        }

        public ushort Five
        {
            get { int nValue = UShortOperation.GetBitsValue(VRedFirstReg2, (byte)(15), 12); return (ushort)nValue; }
            set
            {
                VRedFirstReg2 = UShortOperation.SetBitsValue(VRedFirstReg2, (byte)(15), 12, value);
            }
        }

        public ushort Six
        {
            get { int nValue = UShortOperation.GetBitsValue(VRedFirstReg2, (byte)(11), 8); return (ushort)nValue; }
            set
            {
                VRedFirstReg2 = UShortOperation.SetBitsValue(VRedFirstReg2, (byte)(11), 8, value);
            }
        }

        public ushort Seven
        {
            get { int nValue = UShortOperation.GetBitsValue(VRedFirstReg2, (byte)(7), 4); return (ushort)nValue; }
            set
            {
                VRedFirstReg2 = UShortOperation.SetBitsValue(VRedFirstReg2, (byte)(7), 4, value);
            }
        }

        public ushort Eight
        {
            get { int nValue = UShortOperation.GetBitsValue(VRedFirstReg2, (byte)(3), 0); return (ushort)nValue; }
            set
            {
                VRedFirstReg2 = UShortOperation.SetBitsValue(VRedFirstReg2, (byte)(3), 0, value);
            }
        }
        /// <summary>
        /// Bit 14 of VRedFirstReg3, next to Open_BTL at bit 15.
        /// </summary>
        public bool OpenGain
        {
            get { return UShortOperation.GetBitsValue(VRedFirstReg3, 14, 14) > 0; }
            set { VRedFirstReg3 = UShortOperation.SetBitsValue(VRedFirstReg3, 14, 14, (ushort)(value ? 1 : 0)); }
        }

        /// <summary>
        /// Bit 15 of VRedFirstReg1, the same word whose low byte holds BEndBit.
        /// </summary>
        public bool OpenGainConfig
        {
            get { return UShortOperation.GetBitsValue(VRedFirstReg1, 15, 15) > 0; }
            set { VRedFirstReg1 = UShortOperation.SetBitsValue(VRedFirstReg1, 15, 15, (ushort)(value ? 1 : 0)); }
        }

        /// <summary>
        /// 红增益调节值
        /// </summary>
        public ushort RedGainReg
        {
            // Red and green gain register values share RedFirstReg4, in the low and high byte
            // respectively.
            get
            {
                int nValue = UShortOperation.GetBitsValue(RedFirstReg4, (byte)(7), 0);
                return (ushort)nValue;
            }
            set
            {
                RedFirstReg4 = UShortOperation.SetBitsValue(RedFirstReg4, (byte)(7), 0, value);
            }
        }

        /// <summary>
        /// 绿增益调节值
        /// </summary>
        public ushort GreenGainReg
        {
            get
            {
                int nValue = UShortOperation.GetBitsValue(RedFirstReg4, (byte)(15), 8);
                return (ushort)nValue;
            }
            set
            {
                RedFirstReg4 = UShortOperation.SetBitsValue(RedFirstReg4, (byte)(15), 8, value);
            }
        }

        /// <summary>
        /// 蓝增益调节值
        /// </summary>
        public ushort BlueGainReg
        {
            get
            {
                int nValue = UShortOperation.GetBitsValue(GreenFirstReg4, (byte)(7), 0);
                return (ushort)nValue;
            }
            set
            {
                GreenFirstReg4 = UShortOperation.SetBitsValue(GreenFirstReg4, (byte)(7), 0, value);
            }
        }

        /// <summary>
        /// 红增益开始位置
        /// </summary>
        public ushort RStartBit
        {
            // The high byte of GreenFirstReg4, whose low byte is BlueGainReg. Changing it also
            // changes the size of the step table only if that table has not been built yet.
            get
            {
                int nValue = UShortOperation.GetBitsValue(GreenFirstReg4, (byte)(15), 8);
                return (ushort)nValue;
            }
            set
            {
                GreenFirstReg4 = UShortOperation.SetBitsValue(GreenFirstReg4, (byte)(15), 8, value);
            }
        }

        /// <summary>
        /// 红增益结束位置
        /// </summary>
        public ushort REndBit
        {
            // Together with RStartBit, this also sets the number of gain steps:
            // 2^(REndBit-RStartBit+1).
            get
            {
                int nValue = UShortOperation.GetBitsValue(BlueFirstReg4, (byte)(7), 0);
                return (ushort)nValue;
            }
            set
            {
                BlueFirstReg4 = UShortOperation.SetBitsValue(BlueFirstReg4, (byte)(7), 0, value);
            }
        }

        /// <summary>
        /// 绿增益开始位置
        /// </summary>
        public ushort GStartBit
        {
            get
            {
                int nValue = UShortOperation.GetBitsValue(BlueFirstReg4, (byte)(15), 8);
                return (ushort)nValue;
            }
            set
            {
                BlueFirstReg4 = UShortOperation.SetBitsValue(BlueFirstReg4, (byte)(15), 8, value);
            }
        }

        /// <summary>
        /// 绿增益结束位置
        /// </summary>
        public ushort GEndBit
        {
            // The high byte of GreenFirstReg1. The low byte is SignalOutputEnableBit.
            get
            {
                int nValue = UShortOperation.GetBitsValue(GreenFirstReg1, (byte)(15), 8);
                return (ushort)nValue;
            }
            set
            {
                GreenFirstReg1 = UShortOperation.SetBitsValue(GreenFirstReg1, (byte)(15), 8, value);
            }
        }

        /// <summary>
        /// 蓝增益开始位置
        /// </summary>
        public ushort BStartBit
        {
            // The high byte of BlueFirstReg1. The low byte is SignalOutputDirectionBit.
            get
            {
                int nValue = UShortOperation.GetBitsValue(BlueFirstReg1, (byte)(15), 8);
                return (ushort)nValue;
            }
            set
            {
                BlueFirstReg1 = UShortOperation.SetBitsValue(BlueFirstReg1, (byte)(15), 8, value);
            }
        }

        /// <summary>
        /// 蓝增益结束位置
        /// </summary>
        public ushort BEndBit
        {
            get
            {
                int nValue = UShortOperation.GetBitsValue(VRedFirstReg1, (byte)(7), 0);
                return (ushort)nValue;
            }
            set
            {
                VRedFirstReg1 = UShortOperation.SetBitsValue(VRedFirstReg1, (byte)(7), 0, value);
            }
        }

        /// <summary>
        /// Bits 11..0 of RedFirstReg3, set from the T1H config key. The default 52 equals 0x34, the
        /// default word value.
        /// </summary>
        public ushort RZ_T1H
        {
            get
            {
                ushort nValue = UShortOperation.GetBitsValue(RedFirstReg3, 11, 0);
                return nValue;
            }
            set { RedFirstReg3 = UShortOperation.SetBitsValue(RedFirstReg3, 11, 0, value); }
        }

        public ushort RZ_T0L
        {
            get { return UShortOperation.GetBitsValue(GreenFirstReg3, 11, 0); }
            set { GreenFirstReg3 = UShortOperation.SetBitsValue(GreenFirstReg3, 11, 0, value); }
        }

        /// <summary>
        /// Fifteen bits (14..0) of BlueFirstReg3. Both the comboxBaudRateRZ_T and T0H keys write
        /// it.
        /// </summary>
        public ushort RZ_T
        {
            get { return UShortOperation.GetBitsValue(BlueFirstReg3, 14, 0); }
            set { BlueFirstReg3 = UShortOperation.SetBitsValue(BlueFirstReg3, 14, 0, value); }
        }

        /// <summary>
        /// Bit 15 of VRedFirstReg3. Set from the isOpenBaudRate key through Convert.ToBoolean, so
        /// the text must be "True" or "False".
        /// </summary>
        public bool Open_BTL
        {
            get { return UShortOperation.GetBitsValue(VRedFirstReg3, 15, 15) == 1; }
            set { VRedFirstReg3 = UShortOperation.SetBitsValue(VRedFirstReg3, 15, 15, (ushort)(value ? 1 : 0)); }
        }

        /// <summary>
        /// Besides storing bit 15 of RedFirstReg1, the setter immediately mirrors the flag into
        /// RegisterArray at SignalOutputEnableBit.
        /// </summary>
        public bool SignalOutputEnable
        {
            get => UShortOperation.GetBitsValue(RedFirstReg1, 15, 15) == 1;
            set
            {
                RedFirstReg1 = UShortOperation.SetBitsValue(RedFirstReg1, 15, 15, (ushort)(value ? 1 : 0));
                ApplySignalOutputToRegisterArray();
            }
        }

        public ushort SignalOutputDirection
        {
            get => UShortOperation.GetBitsValue(RedFirstReg1, 14, 14);
            set
            {
                RedFirstReg1 = UShortOperation.SetBitsValue(RedFirstReg1, 14, 14, value);
                ApplySignalOutputToRegisterArray();
            }
        }

        /// <summary>
        /// Moving the position writes the current flag at the new bit. The bit at the old position
        /// keeps its value.
        /// </summary>
        public ushort SignalOutputEnableBit
        {
            get => UShortOperation.GetBitsValue(GreenFirstReg1, 7, 0);
            set
            {
                GreenFirstReg1 = UShortOperation.SetBitsValue(GreenFirstReg1, 7, 0, value);
                ApplySignalOutputToRegisterArray();
            }
        }

        public ushort SignalOutputDirectionBit
        {
            get => UShortOperation.GetBitsValue(BlueFirstReg1, 7, 0);
            set
            {
                BlueFirstReg1 = UShortOperation.SetBitsValue(BlueFirstReg1, 7, 0, value);
                ApplySignalOutputToRegisterArray();
            }
        }

        /// <summary>
        /// Copies the two signal-output settings from the first-group registers into RegisterArray.
        /// Positions beyond bit 127 are ignored by SetRegisterArrayBit.
        /// </summary>
        public void ApplySignalOutputToRegisterArray()
        {
            //根据指定bitIndex第几位，判断RegisterArray中第几个ushort，根据余数确定具体那一位，进行赋值
            //如bitIndex = 17,则17 / 16 = 1(余1)，为RegisterArray[1]中的第二位进行赋值
            //如bitIndex = 47,则47 / 16 = 2(余15)，为RegisterArray[2]中的第十六位进行赋值
            SetRegisterArrayBit(SignalOutputEnableBit, (ushort)(SignalOutputEnable ? 1 : 0));
            SetRegisterArrayBit(SignalOutputDirectionBit, SignalOutputDirection);
        }
        /// <summary>
        /// Reverse of the gain and signal-output copying: it reads RegisterArray back into the
        /// register words, e.g. after RegisterArray was filled by FromSpecialGroupBytes.
        /// </summary>
        public void SyncLinkedParamsFromRegisterArray()
        {
            // 增益通道
            RedGainReg = RedGain;
            GreenGainReg = GreenGain;
            BlueGainReg = BlueGain;

            // 信号输出
            ushort enable = GetRegisterArrayBit(SignalOutputEnableBit);
            // Writes RedFirstReg1 directly instead of using the SignalOutputEnable/Direction
            // setters. This avoids their immediate write back into RegisterArray.
            RedFirstReg1 = UShortOperation.SetBitsValue(RedFirstReg1, 15, 15, enable);
            ushort direction = GetRegisterArrayBit(SignalOutputDirectionBit);
            RedFirstReg1 = UShortOperation.SetBitsValue(RedFirstReg1, 14, 14, direction);
        }

        //根据bitIndex获取RegisterArray中对应的bit值
        public ushort GetRegisterArrayBit(ushort bitIndex)
        {
            // Bit 17, for example, is word 1, offset 1. Because bitIndex is unsigned, only the
            // upper bound can fail.
            int index = bitIndex / 16;     // 计算在 RegisterArray 中的索引（第几个ushort）,rank：ushort排名
            // Indices 128 and above read as 0 instead of throwing.
            if (index < 0 || index >= RegisterArray.Length)
                return 0;
            byte offset = (byte)(bitIndex % 16); // 计算在 ushort 内的位偏移量（第几位）
            return UShortOperation.GetBitsValue(RegisterArray[index], offset, offset);
        }
        //根据bitIndex设置对RegisterArray中对应的bit值
        private void SetRegisterArrayBit(ushort bitIndex, ushort value)
        {
            // Indices 128 and above are ignored silently, so the array is never enlarged.
            int index = bitIndex / 16;     // 计算在 RegisterArray 中的索引（第几个ushort）
            if (index < 0 || index >= RegisterArray.Length)
                return;
            byte offset = (byte)(bitIndex % 16); // 计算在 ushort 内的位偏移量（第几位）
            RegisterArray[index] = UShortOperation.SetBitsValue(RegisterArray[index], offset, offset, value);
        }
        #endregion
        #region ISpecialGroupRegistor

        /// <summary>
        /// 特殊寄存器数组长度
        /// </summary>
        public int SpecialDataLen => 16;

        /// <summary>
        /// The same address that GetCurrentGainSendCmds expresses as high 0x1B00 and low 0x00.
        /// </summary>
        public uint SpecialRegisterAddr => 0x1B000000;

        /// <summary>
        /// 每3个寄存器之后插入一个值为0的寄存器。
        /// </summary>
        public byte[] GetSpecialGroupBytes()
        {
            // Fills eight 2-byte slots, low byte first. Words 0,1,2 go to slots 0..2, slot 3 is
            // zero, words 3,4,5 go to slots 4..6, and slot 7 is zero. The slots are then full, so
            // words 6 and 7 are never sent.
            byte[] data = new byte[SpecialDataLen];
            for (int i = 0, j = 0; j < REG_LENGTH && i < 8; j++)
            {
                data[i * 2] = (byte)(RegisterArray[j]);
                data[i * 2 + 1] = (byte)(RegisterArray[j] >> 8);
                i++;
                // A zero slot follows every third word while space remains. After word 5, i is 7,
                // so the second zero fills slot 7.
                if ((j + 1) % 3 == 0 && i < 8)
                {
                    data[i * 2] = 0;
                    data[i * 2 + 1] = 0;
                    i++;
                }
            }
            return data;
        }

        /// <summary>
        /// Inverse of GetSpecialGroupBytes. It fills words 0..5 from slots 0..2 and 4..6 and skips
        /// the zero slots. Words 6 and 7 keep their previous values, and a null or short input
        /// returns false with nothing changed.
        /// </summary>
        public bool FromSpecialGroupBytes(byte[] data)
        {
            if (data == null || data.Length < SpecialDataLen)
            {
                return false;
            }
            for (int i = 0, j = 0; j < REG_LENGTH && i < 8; j++)
            {
                // Each word is the low byte plus the high byte shifted left 8, e.g. 0x40, 0x08
                // gives 0x0840.
                RegisterArray[j] = (ushort)(data[i * 2] | data[i * 2 + 1] << 8);
                i++;
                if ((j + 1) % 3 == 0 && i < 8)
                {
                    i++;
                }
            }
            return true;
        }
        #endregion
    }
}
