/*
 * Models one driver chip's configuration as four parallel channel register sets (Red, Green, Blue,
 * VRed). Each set is a ChipHX8016HExtendProperty holding a RegisterArray of 16-bit registers, a
 * FirstRegValue, and gain and wait-time values. The bit-field properties read from Red, or from
 * VRed for a few, and write the same field into Red, Green and Blue so the colour channels stay in
 * step. The registers leave the object in three byte forms: a 776-byte special group sent at high
 * address 6912, an 8-byte first group placed into the scan-board parameter table at offset 141,
 * and fixed point-detect command payloads. Current gain uses a 128-step table in which the step
 * equals the register value, and CopyTo and Clone duplicate the whole configuration.
 */
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;
using SyveTra.GigabitSystem.DataClass;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using System;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    [NeedReflectAttribute]
    public class ChipHX8016HRGBVExtendProperty : ChipBaseExtendPropey, ISpecialGroupRegistor, ICurrentGainChip, ISupportPointDetect, IFirstGroupRegistor
    {
        private const int RegistorDataLen = 8;
        /// <summary>
        /// Number of registers per channel that the special-group methods pack and parse; at 8
        /// bytes per register index this fills bytes 0 to 127.
        /// </summary>
        public readonly int REG_LENGTH = 16;
        /// <summary>
        /// Each channel keeps its own register array; most setters below write Red, Green and Blue
        /// together while most getters read only Red, so Red acts as the representative copy.
        /// </summary>
        public ChipHX8016HExtendProperty RedProperty { get; set; } = new ChipHX8016HExtendProperty();
        public ChipHX8016HExtendProperty GreenProperty { get; set; } = new ChipHX8016HExtendProperty();
        public ChipHX8016HExtendProperty BlueProperty { get; set; } = new ChipHX8016HExtendProperty();
        /// <summary>
        /// Within this class VRed is written only by IsAdvancedMode, WaitTimes, OpenDetection,
        /// VRedGain, CopyTo and the byte parsers; the bulk colour setters and
        /// SetChipRegisterDefaultValue leave it alone.
        /// </summary>
        public ChipHX8016HExtendProperty VRedProperty { get; set; } = new ChipHX8016HExtendProperty();


        /// <summary>
        /// Cached scan type; the getter returns this field instead of decoding register 0, so
        /// registers loaded from bytes do not change what ScanType reports.
        /// </summary>
        private byte _scanType = 16;

        /// <summary>
        /// 驱动芯片的 Scan Type
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public byte ScanType
        {
            get
            {
                return _scanType;
            }
            set
            {
                _scanType = value;

                // Register 0 holds scan type minus one in four bits: 16 gives 15 (0x0F) and 8
                // gives 7, while 20 gives 19 & 0x0F = 3 and 0 gives 0x0F.
                byte addrValue = (byte)((_scanType - 1) & 0x0F);

                // Bits 3..0 of register 0 are set on the three colour channels only; on VRed, bit
                // 0 of register 0 is the IsAdvancedMode flag instead.
                RedProperty.RegisterArray[0] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[0], 3, 0, addrValue);
                GreenProperty.RegisterArray[0] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[0], 3, 0, addrValue);
                BlueProperty.RegisterArray[0] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[0], 3, 0, addrValue);
            }
        }

        /// <summary>
        /// 是否开启预充电模式（进入Advance模式）
        /// 
        /// 说明：verify操作下发给驱动芯片的指令中会使用到该标志
        /// </summary>
        public bool IsAdvancedMode
        {
            get
            {
                // Bit 0 of VRed register 0, separate from IsAdvancedsMode, which uses bit 0 of
                // register 3 on the colour channels.
                int advModeFlag = UShortOperation.GetBitsValue(VRedProperty.RegisterArray[0], 0, 0);
                return advModeFlag > 0;
            }
            set
            {
                // Only VRed is written, because on Red, Green and Blue bit 0 of register 0 belongs
                // to the scan-type field.
                VRedProperty.RegisterArray[0] = UShortOperation.SetBitsValue(VRedProperty.RegisterArray[0], 0, 0, (value ? (ushort)1 : (ushort)0));
            }
        }

        /// <summary>
        /// 仅 VRed 芯片使用(暂时不使用，依然保持使用常规波的方式来进入)
        /// </summary>
        public byte WaitTimes
        {
            get
            {
                // Passes straight through to the VRed channel; the colour channels keep their own
                // WaitTime values.
                return VRedProperty.WaitTime;
            }
            set
            {
                VRedProperty.WaitTime = value;
            }
        }

        /// <summary>
        /// Distinct from IsAdvancedMode: this flag is stored in bit 0 of register 3 of Red, Green
        /// and Blue, and the getter consults Red only.
        /// </summary>
        public bool IsAdvancedsMode
        {
            get
            {
                int advModeFlag = UShortOperation.GetBitsValue(RedProperty.RegisterArray[3], 0, 0);
                return advModeFlag > 0;
            }
            set
            {
                RedProperty.RegisterArray[3] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[3], 0, 0, (value ? (ushort)1 : (ushort)0));
                GreenProperty.RegisterArray[3] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[3], 0, 0, (value ? (ushort)1 : (ushort)0));
                BlueProperty.RegisterArray[3] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[3], 0, 0, (value ? (ushort)1 : (ushort)0));
            }
        }

        /// <summary>
        /// Read-only view of bits 4..0 of Red register 1 (range 0 to 31); with the default 0x185 it
        /// reads 5.
        /// </summary>
        public int Reg0x01_4_0
        {
            get
            {
                return UShortOperation.GetBitsValue(RedProperty.RegisterArray[1], 4, 0);
            }
        }

        /// <summary>
        /// Full low byte (bits 7..0) of register 11, so the default 0xB40 reads 64;
        /// GetPointDetectRegistorCmdInfo also derives one payload from Red register 11.
        /// </summary>
        public int RefNumPerVsToReg_0x0B
        {
            get
            {
                return UShortOperation.GetBitsValue(RedProperty.RegisterArray[11], 7, 0);
            }
            set
            {
                RedProperty.RegisterArray[11] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[11], 7, 0, (ushort)value);
                GreenProperty.RegisterArray[11] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[11], 7, 0, (ushort)value);
                BlueProperty.RegisterArray[11] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[11], 7, 0, (ushort)value);
            }
        }

        /// <summary>
        /// Two-bit exponent stored in bits 3..2 of register 4 and exposed as 1, 2, 4 or 8; the
        /// default 0x43D holds code 3, so SubField reads 8.
        /// </summary>
        public byte SubField
        {
            get
            {
                //0 - 1, 1 - 2, 2 - 4, 3 - 8
                return (byte)Math.Pow(2, UShortOperation.GetBitsValue(RedProperty.RegisterArray[4], 3, 2));
            }
            set
            {
                byte bitValue = 0;

                // Only 1, 2 and 4 have their own codes; every other input, including 8, 0 or 3, is
                // stored as code 3 and reads back as 8.
                if (value == 1)
                {
                    bitValue = 0;
                }
                else if (value == 2)
                {
                    bitValue = 1;
                }
                else if (value == 4)
                {
                    bitValue = 2;
                }
                else
                {
                    bitValue = 3;
                }

                RedProperty.RegisterArray[4] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[4], 3, 2, bitValue);
                GreenProperty.RegisterArray[4] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[4], 3, 2, bitValue);
                BlueProperty.RegisterArray[4] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[4], 3, 2, bitValue);
            }
        }

        /// <summary>
        /// 灰度深度
        /// </summary>
        public byte GrayDepth
        {
            get
            {
                // The default register 0 value 0xCF has bits 7..6 equal to 11, so GrayDepth reads
                // 16 - 3 = 13.
                byte value = (byte)(UShortOperation.GetBitsValue(RedProperty.RegisterArray[0], 7, 6)); // 00->16, 01->15, 10->14, 11->13
                return (byte)(16 - value);
            }
            set
            {
                byte ivalue = value;

                // Clamped to 13..16 before encoding, because the two-bit field can represent only
                // four depths.
                if (ivalue < 13)
                {
                    ivalue = 13; //小于13进入13的配置
                }
                if (ivalue > 16)
                {
                    ivalue = 16; //大于16进入16的配置
                }

                // Encodes 3 - (depth - 13): 16 becomes 0, 15 becomes 1, 14 becomes 2 and 13
                // becomes 3, the inverse of the getter's 16 - code.
                RedProperty.RegisterArray[0] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[0], 7, 6, (byte)((3 - (ivalue - 13)) & 0x03));
                GreenProperty.RegisterArray[0] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[0], 7, 6, (byte)((3 - (ivalue - 13)) & 0x03));
                BlueProperty.RegisterArray[0] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[0], 7, 6, (byte)((3 - (ivalue - 13)) & 0x03));
            }
        }

        /// <summary>
        /// Always reports true for this chip type.
        /// </summary>
        public override bool IsUseNewModule
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// 776 bytes are the 768-byte register area plus the 8-byte first group that
        /// GetSpecialGroupBytes appends at offset 768.
        /// </summary>
        public int SpecialDataLen
        {
            get
            {
                return 776;
            }
        }

        /// <summary>
        /// The high word matches HightAddress 6912 in the gain and point-detect commands, and the
        /// low word matches their base address of 0.
        /// </summary>
        public uint SpecialRegisterAddr
        {
            get
            {
                //6912*65536+0
                return 452984832;
            }
        }

        /// <summary>
        /// The getter reads only VRed register 4 bit 2, but the setter also mirrors the flag into
        /// bit 1 of register 12 on the colour channels, which GetAddNewGroupBytes packs.
        /// </summary>
        public bool OpenDetection
        {
            get
            {
                return UShortOperation.GetBitsValue(VRedProperty.RegisterArray[4], 2, 2) == 1;
            }

            set
            {
                // This VRed bit is the one the getter reads back.
                VRedProperty.RegisterArray[4] = UShortOperation.SetBitsValue(VRedProperty.RegisterArray[4], 2, 2, (ushort)(value ? 1 : 0));

                RedProperty.RegisterArray[12] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[12], 1, 1, (ushort)(value ? 1 : 0));
                GreenProperty.RegisterArray[12] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[12], 1, 1, (ushort)(value ? 1 : 0));
                BlueProperty.RegisterArray[12] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[12], 1, 1, (ushort)(value ? 1 : 0));
            }
        }


        /// <summary>
        ///使用小电流模式生效,普通模式
        /// </summary>
        public bool IsOpenSmallCurrentMode
        {
            get
            {
                // Inverted flag: true means bit 7 of register 2 is 0, and because the default
                // 0x2BF has bit 7 set, small-current mode starts off.
                return UShortOperation.GetBitsValue(RedProperty.RegisterArray[2], 7, 7) == 0;
            }

            set
            {
                // Writes 0 to enable and 1 to disable on all three colour channels.
                RedProperty.RegisterArray[2] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[2], 7, 7, (ushort)(value ? 0 : 1));
                GreenProperty.RegisterArray[2] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[2], 7, 7, (ushort)(value ? 0 : 1));
                BlueProperty.RegisterArray[2] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[2], 7, 7, (ushort)(value ? 0 : 1));
            }
        }

        /// <summary>
        /// 黑屏自动关断模式使能
        /// </summary>
        public bool BlackScreenAutomaticShutdownMode
        {
            get
            {
                // Bit 0 of register 7; the default 0x74C leaves it cleared, so the mode starts
                // disabled.
                return UShortOperation.GetBitsValue(RedProperty.RegisterArray[7], 0, 0) == 1;
            }

            set
            {
                RedProperty.RegisterArray[7] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[7], 0, 0, (ushort)(value ? 1 : 0));
                GreenProperty.RegisterArray[7] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[7], 0, 0, (ushort)(value ? 1 : 0));
                BlueProperty.RegisterArray[7] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[7], 0, 0, (ushort)(value ? 1 : 0));
            }
        }

        /// <summary>
        /// 门部导通时间
        /// </summary>
        public byte M
        {
            // Bits 7..6 of register 8; the default 0x852 holds code 1 there, so M reads 2.
            get
            {
                //0 - 1, 1 - 2, 2 - 4, 3 - 8
                return (byte)Math.Pow(2, UShortOperation.GetBitsValue(RedProperty.RegisterArray[8], 7, 6));
            }
            set
            {
                byte bitValue = 0;

                // Values other than 1, 2 and 4 all fall into code 3, which reads back as 8.
                if (value == 1)
                {
                    bitValue = 0;
                }
                else if (value == 2)
                {
                    bitValue = 1;
                }
                else if (value == 4)
                {
                    bitValue = 2;
                }
                else
                {
                    bitValue = 3;
                }

                // M, N and P share register 8, and each setter changes only its own bit range.
                RedProperty.RegisterArray[8] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[8], 7, 6, bitValue);
                GreenProperty.RegisterArray[8] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[8], 7, 6, bitValue);
                BlueProperty.RegisterArray[8] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[8], 7, 6, bitValue);
            }
        }

        /// <summary>
        /// 保护开通时间
        /// </summary>
        public byte N
        {
            // Bits 5..4 of register 8; the default 0x852 holds code 1 there, so N reads 2.
            get
            {
                //0 - 1, 1 - 2, 2 - 4, 3 - 8
                return (byte)Math.Pow(2, UShortOperation.GetBitsValue(RedProperty.RegisterArray[8], 5, 4));
            }
            set
            {
                byte bitValue = 0;

                // Same mapping as M: any value other than 1, 2 or 4 becomes code 3.
                if (value == 1)
                {
                    bitValue = 0;
                }
                else if (value == 2)
                {
                    bitValue = 1;
                }
                else if (value == 4)
                {
                    bitValue = 2;
                }
                else
                {
                    bitValue = 3;
                }

                RedProperty.RegisterArray[8] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[8], 5, 4, bitValue);
                GreenProperty.RegisterArray[8] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[8], 5, 4, bitValue);
                BlueProperty.RegisterArray[8] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[8], 5, 4, bitValue);
            }
        }


        /// <summary>
        /// 保护延时开通时间
        /// </summary>
        public byte P
        {
            get
            {
                // Three bits (3..1) of register 8 store P minus 9, so P spans 9 to 16; the default
                // 0x852 holds code 1, giving 10.
                return (byte)(9 + UShortOperation.GetBitsValue(RedProperty.RegisterArray[8], 3, 1));
            }
            set
            {
                // Expects 9 to 16 so that value - 9 fits the three-bit field; for example, 12 is
                // stored as 3.
                RedProperty.RegisterArray[8] = UShortOperation.SetBitsValue(RedProperty.RegisterArray[8], 3, 1, (ushort)(value - 9));
                GreenProperty.RegisterArray[8] = UShortOperation.SetBitsValue(GreenProperty.RegisterArray[8], 3, 1, (ushort)(value - 9));
                BlueProperty.RegisterArray[8] = UShortOperation.SetBitsValue(BlueProperty.RegisterArray[8], 3, 1, (ushort)(value - 9));
            }
        }

        #region registor

        /// <summary>
        /// Builds the 128-step gain table and the point-detect settings; register defaults are not
        /// set in this constructor body.
        /// </summary>
        public ChipHX8016HRGBVExtendProperty()
            : base()
        {
            ChipType = new ChipType(456, false);
            _currentGainStepInfo = CreateDefineCurrentGainStepInfo();
            // Point detection is configured against the third register group and requires a
            // register write before detecting.
            PointDetectParameter = new ChipInterface.PointDetectParameter
            {
                DetectType = DetectPointType.GrayLight,
                IsUseThreshold = false,
                Threshold = ThresholdType.Gray,
                ThresholdGradeCount = 0,
                ConfigGroupType = ChipCommonData.RegisterGroupType.ThirdGroupReg,
                IsNeedConfigRegister = true
            };
            IsNeedConfigureReg = true;
        }

        public bool IsNeedConfigureReg { get; set; }

        /// <summary>
        /// Returns false for null or for any other type; otherwise it copies the derived settings
        /// through the target's setters and then copies each channel, returning true only when all
        /// four channel copies succeed.
        /// </summary>
        public override bool CopyTo(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is ChipHX8016HRGBVExtendProperty))
            {
                return false;
            }

            ChipHX8016HRGBVExtendProperty other = (ChipHX8016HRGBVExtendProperty)obj;

            // Routing these values through the setters re-encodes them into the target's colour
            // registers; ScanType needs its own copy because its getter reads a field rather than
            // the registers.
            other.GrayDepth = this.GrayDepth;
            other.ScanType = this.ScanType;

            other.P = this.P;
            other.M = this.M;
            other.N = this.N;

            other.SubField = this.SubField;



            // The && chain short-circuits: once one channel copy fails, the later channels are not
            // copied and false is returned.
            if (RedProperty.CopyTo(other.RedProperty) && GreenProperty.CopyTo(other.GreenProperty) &&
                BlueProperty.CopyTo(other.BlueProperty) && VRedProperty.CopyTo(other.VRedProperty))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null rather than a partly copied object when CopyTo fails.
        /// </summary>
        public override object Clone()
        {
            ChipHX8016HRGBVExtendProperty newHX8016HRGBVExtendProperty = new ChipHX8016HRGBVExtendProperty();

            if (CopyTo(newHX8016HRGBVExtendProperty))
            {
                return newHX8016HRGBVExtendProperty;
            }

            return null;
        }

        /// <summary>
        /// Writes fixed waveform timing bytes into the scan-board parameter table, sets the board's
        /// drive-clock mode fields, and finally copies the 8-byte first group to FirstRegisterAddr.
        /// </summary>
        public override bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            // Rejects a null table or one shorter than 120 bytes and leaves it unchanged.
            if (data == null || data.Length < 120) //data参数的长度不足，直接返回
            {
                return false;
            }

            data[0x23] = 0x23; //同步信号宽度                         
            // The only byte taken from scanProperty; every other byte written here is a constant.
            data[0x3b] = (byte)scanProperty.SubFields; //分场系数                                
            
            data[0x8D] = 0xF0; //门部信号的上升时间 T1                   
            data[0x8E] = 0xF2; //门部信号的下降时间 T2                   
            data[0x8F] = 0xF0; //保护信号的上升时间 T3                   
            data[0x90] = 0xF2; //保护信号的下降时间 T4                   
            data[0x91] = 0xF0; //保护信号的延时上升时间 T5                
            data[0x92] = 0xF2; //保护信号的延时下降时间 T6                
            data[0x93] = 0x3C; //CLK上升时间，控制扫描驱动芯片输出波形     
            data[0x94] = 0x00;
            
            data[0x71] = 0xE0; //CLK使能时间，控制扫描驱动芯片输出波形     
            data[0x72] = 0x00;
            data[0x73] = 0xE0; //CLK使能时间，控制扫描驱动芯片输出波形     
            data[0x74] = 0x00;
            data[0x75] = 0xE0; //CLK使能时间，控制扫描驱动芯片输出波形     
            data[0x76] = 0x00;
            
            data[0xEA] = (byte)0x08; //k K rows时刻出门部波   
            data[0xEB] = 0xF3;
            data[0xEC] = 0x08; //m m列CLK且数据锁存后出门部波                      
            data[0xED] = 0xF3;
            data[0xEE] = 0x08; //n n列CLK且LE_10拉高后保护波                      
            data[0xEF] = 0xF3;

            data[0xF5] = 0; //n n列CLK且LE_10拉高后保护波                      
            data[0xF6] = 0xF3;
            data[0xF7] = 0; //n n列CLK且LE_10拉高后保护波                      
            data[0xF8] = 0xF3;
            data[0xF9] = 0; //n n列CLK且LE_10拉高后保护波                      
            data[0xFA] = 0xF3;
            
            data[0x158] = 0; //门电平宽度 
            data[0x159] = 0xF2;
            data[0x15A] = 0; //门电平宽度 
            data[0x15B] = 0xF2;
            data[0x15C] = 0; //门电平宽度 
            data[0x15D] = 0xF2;

            data[0x1C7] = 0x05; //PCLK指定周期                                               
            
            // Changes the passed scanProperty as a side effect, in addition to the byte table.
            scanProperty.DrivedDclkMode = 0x00;
            scanProperty.DrivedDclkModeContinuation = 0x01;
            
            data[0x1ED] = 0x01; //设置pixel clock inverter功能使能，反向pixel clock，上升沿取数据
            // This copy runs after the timing constants: 0x8D equals FirstRegisterAddr (141), so
            // the 8 bytes copied here land on 0x8D..0x94 and take precedence over the values
            // written there.
            byte[] dataArray = GetFirstGroupBytes();            
            
            if (dataArray != null && dataArray.Length > 0)
            {
                Array.Copy(dataArray, 0, data, FirstRegisterAddr, dataArray.Length);
            }

            return true;
        }

        /// <summary>
        /// Requires exactly the full parameter-table length, then parses only the 8 first-group
        /// bytes at offset 141; scanProperty is neither read nor changed.
        /// </summary>
        public override bool FromArray(byte[] data, ref ScanBoardProperty scanProperty)
        {
            if (data.Length != MaxValueInfo.MAX_PARAMETER_TABLE_LEN)
            {
                return false;
            }

            byte[] firstStart = new byte[8];

            Array.Copy(data, FirstRegisterAddr, firstStart, 0, 8);

            FromFirstGroupBytes(firstStart);
            return true;
        }

        /// <summary>
        /// Loads defaults into registers 0..15 and FirstRegValue of Red, Green and Blue only,
        /// leaving VRed as it is; the high nibble of each value equals its register index, from
        /// 0x185 for register 1 to 0xF00 for register 15.
        /// </summary>
        public override void SetChipRegisterDefaultValue()
        {
            RedProperty.RegisterArray[0] = 0xCF;
            GreenProperty.RegisterArray[0] = 0xCF;
            BlueProperty.RegisterArray[0] = 0xCF;

            RedProperty.RegisterArray[1] = 0x185;
            GreenProperty.RegisterArray[1] = 0x185;
            BlueProperty.RegisterArray[1] = 0x185;

            RedProperty.RegisterArray[2] = 0x2BF;
            GreenProperty.RegisterArray[2] = 0x2BF;
            BlueProperty.RegisterArray[2] = 0x2BF;

            RedProperty.RegisterArray[3] = 0x3A0;
            GreenProperty.RegisterArray[3] = 0x3A0;
            BlueProperty.RegisterArray[3] = 0x3A0;

            RedProperty.RegisterArray[4] = 0x43D;
            GreenProperty.RegisterArray[4] = 0x43D;
            BlueProperty.RegisterArray[4] = 0x43D;

            RedProperty.RegisterArray[5] = 0x5AE;
            GreenProperty.RegisterArray[5] = 0x5AE;
            BlueProperty.RegisterArray[5] = 0x5AE;

            RedProperty.RegisterArray[6] = 0x60D;
            GreenProperty.RegisterArray[6] = 0x60D;
            BlueProperty.RegisterArray[6] = 0x60D;

            RedProperty.RegisterArray[7] = 0x74C;
            GreenProperty.RegisterArray[7] = 0x74C;
            BlueProperty.RegisterArray[7] = 0x74C;

            RedProperty.RegisterArray[8] = 0x852;
            GreenProperty.RegisterArray[8] = 0x852;
            BlueProperty.RegisterArray[8] = 0x852;

            RedProperty.RegisterArray[9] = 0x901;
            GreenProperty.RegisterArray[9] = 0x901;
            BlueProperty.RegisterArray[9] = 0x901;

            RedProperty.RegisterArray[10] = 0xA00;
            GreenProperty.RegisterArray[10] = 0xA00;
            BlueProperty.RegisterArray[10] = 0xA00;

            // FirstRegValue is kept apart from RegisterArray and travels through the first-group
            // bytes rather than through registers 0..15.
            RedProperty.FirstRegValue = 0x23A;
            GreenProperty.FirstRegValue = 0x23A;
            BlueProperty.FirstRegValue = 0x23A;

            RedProperty.RegisterArray[0x0B] = 0xB40;
            GreenProperty.RegisterArray[0x0B] = 0xB40;
            BlueProperty.RegisterArray[0x0B] = 0xB40;

            RedProperty.RegisterArray[0x0C] = 0xC00;
            GreenProperty.RegisterArray[0x0C] = 0xC00;
            BlueProperty.RegisterArray[0x0C] = 0xC00;

            RedProperty.RegisterArray[0x0D] = 0xD00;
            GreenProperty.RegisterArray[0x0D] = 0xD00;
            BlueProperty.RegisterArray[0x0D] = 0xD00;

            RedProperty.RegisterArray[0x0E] = 0xE00;
            GreenProperty.RegisterArray[0x0E] = 0xE00;
            BlueProperty.RegisterArray[0x0E] = 0xE00;

            RedProperty.RegisterArray[0x0F] = 0xF00;
            GreenProperty.RegisterArray[0x0F] = 0xF00;
            BlueProperty.RegisterArray[0x0F] = 0xF00;
        }
        /// <summary>
        /// Packs registers 0..15 as one 8-byte block per register index, holding Red, Green, Blue
        /// and VRed as little-endian pairs, so register 11 starts at byte 88; bytes 128..767 stay
        /// zero.
        /// </summary>
        public byte[] GetSpecialGroupBytes()
        {
            byte[] specialGroup = new byte[776];

            for (int i = 0; i < REG_LENGTH; ++i)
            {
                specialGroup[i*8] = (byte)RedProperty.RegisterArray[i];
                specialGroup[i*8 + 1] = (byte)(RedProperty.RegisterArray[i] >> 8);

                specialGroup[i * 8 + 2] = (byte)GreenProperty.RegisterArray[i];
                specialGroup[i * 8 + 3] = (byte)(GreenProperty.RegisterArray[i] >> 8);

                specialGroup[i * 8 + 4] = (byte)BlueProperty.RegisterArray[i];
                specialGroup[i * 8 + 5] = (byte)(BlueProperty.RegisterArray[i] >> 8);

                specialGroup[i * 8 + 6] = (byte)VRedProperty.RegisterArray[i];
                specialGroup[i * 8 + 7] = (byte)(VRedProperty.RegisterArray[i] >> 8);
            }

            // Appends the first group at byte 768; the point-detect command aimed at low address
            // 768 targets this same slot.
            byte[] firstGroup = GetFirstGroupBytes();
            for (int i = 0; i < firstGroup.Length; i++)
            {
                specialGroup[768 + i] = firstGroup[i];
            }

            return specialGroup;
        }

        /// <summary>
        /// Inverse of the register part of GetSpecialGroupBytes: it reads bytes 0..127 back into
        /// all four channels but does not parse the first group at 768, so FirstRegValue stays
        /// untouched. Input shorter than 776 bytes returns false and changes nothing.
        /// </summary>
        public bool FromSpecialGroupBytes(byte[] data)
        {
            if (data == null || data.Length < 776)
            {
                return false;
            }

            for (int i = 0; i < REG_LENGTH; ++i)
            {
                // Low byte first, so bytes 0x85 and 0x01 rebuild 0x0185.
                RedProperty.RegisterArray[i] = (ushort)(data[i*8] | (data[i*8 + 1] << 8));
                GreenProperty.RegisterArray[i] = (ushort)(data[i * 8 + 2] | (data[i * 8 + 3] << 8));
                BlueProperty.RegisterArray[i] = (ushort)(data[i * 8 + 4] | (data[i * 8 + 5] << 8));
                VRedProperty.RegisterArray[i] = (ushort)(data[i * 8 + 6] | (data[i * 8 + 7] << 8));
            }

            return true;
        }

        #endregion registor

        #region current gain Property Interface

        [System.Xml.Serialization.XmlIgnore]
        public int GainMappingScale { get; set; } = 0;

        /// <summary>
        /// The gain setters narrow the int to a byte, so only 0..255 is kept intact; the built-in
        /// table uses register values 0..127.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public int RedGain
        {
            get
            {
                return RedProperty.CurrentGain;
            }
            set
            {
                RedProperty.CurrentGain = (byte)value;
            }
        }


        [System.Xml.Serialization.XmlIgnore]
        public int GreenGain
        {
            get
            {
                return GreenProperty.CurrentGain;
            }
            set
            {
                GreenProperty.CurrentGain = (byte)value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public int BlueGain
        {
            get
            {
                return BlueProperty.CurrentGain;
            }
            set
            {
                BlueProperty.CurrentGain = (byte)value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public int VRedGain
        {
            get
            {
                return VRedProperty.CurrentGain;
            }
            set
            {
                VRedProperty.CurrentGain = (byte)value;
            }
        }


        [System.Xml.Serialization.XmlIgnore]
        public bool IsNeedReadRegistorBeforeSendGain
        {
            // Always true for this chip.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Created by the constructor and replaceable through CurrentGainStepInfo; every gain
        /// lookup below goes through this object.
        /// </summary>
        private CurrentGainStepInfo _currentGainStepInfo = null;

        [System.Xml.Serialization.XmlIgnore]
        public CurrentGainStepInfo CurrentGainStepInfo
        {
            get
            {
                return _currentGainStepInfo;
            }
            set
            {
                _currentGainStepInfo = value;
            }
        }

        /// <summary>
        /// 定义一个默认的梯度表和梯度值
        /// </summary>
        /// <returns></returns>
        private CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            // Step i maps to register value i and gain i * 0.015748031 (about 2/127), so step 0
            // gives 0, step 66 about 1.039 and step 127 about 2.0.
            CurrentGainStepInfo gainStepInfo = new CurrentGainStepInfo();

            gainStepInfo.TotalStep = 128; //如果档位数为 100 则0到99 100档是不使用的


            for (int i = 0; i < gainStepInfo.TotalStep; i++)
            {
                RegistorGainMapping gainMap = new RegistorGainMapping();

                gainMap.RegistorValue = i;
                gainMap.CurrentGain = i * 0.015748031f; //128个档位

                gainStepInfo.GainStepMapping.Add(i, gainMap);
            }

            gainStepInfo.TotalStep = 128;

            return gainStepInfo;
        }


        /// <summary>
        /// Equivalent to 14400 * gain / resistance, so gain 1.0 with resistance 1000 gives 14.4; a
        /// zero resistance yields infinity or NaN under float arithmetic.
        /// </summary>
        public float GetCurrentFromGain(float resitanceValue, float currentGain)
        {
            float curretValue = 0;

            curretValue = 0.6f * currentGain * 24.0f * 1000.0f / resitanceValue;

            return curretValue;
        }

        public float GetGainFromCurrent(float resitanceValue, float current)
        {
            float curretValue = 0;

            // Approximate inverse of GetCurrentFromGain using 14400.001, so current 14.4 with
            // resistance 1000 gives about 1.0.
            curretValue = (current * resitanceValue) / 14400.001f;

            return curretValue;
        }

        public void GetDefaultGain(out int defalutStep, out int registorValue, out float currentGain)
        {
            // The default step is fixed at 66, which in the built-in table is register 66 with
            // gain about 1.039; the direct index means any replacement table must contain key 66.
            defalutStep = 66;
            RegistorGainMapping relation = _currentGainStepInfo.GainStepMapping[defalutStep];
            registorValue = relation.RegistorValue;
            currentGain = relation.CurrentGain;
        }

        /// <summary>
        /// 通过寄存器的值获取当前的所在的步，和当前的电流增益
        /// </summary>
        /// <param name="registorValue"></param>
        /// <param name="currentGain"></param>
        /// <returns></returns>
        public void GetStepCurrentGain(int registorValue, out int step, out float currentGain)
        {
            // First assumes the step equals the register value, which holds for the built-in
            // table, then scans for an entry whose RegistorValue matches so that a replaced table
            // with other mappings still resolves; the initial direct lookup requires registorValue
            // to be a key.
            step = registorValue;
            currentGain = _currentGainStepInfo.GainStepMapping[step].CurrentGain;

            foreach (var item in _currentGainStepInfo.GainStepMapping)
            {
                if (item.Value.RegistorValue == registorValue)
                {
                    step = item.Key;
                    currentGain = item.Value.CurrentGain;
                    break;
                }
            }
        }

        public void GetGainRange(out float maxGain, out float minGain)
        {
            maxGain = 0;
            minGain = 0;

            // Returns 0 and 0 when no table is set; otherwise it takes the gains at step 0 and
            // step TotalStep - 1, which are 0 and about 2.0 in the built-in table.
            if (_currentGainStepInfo != null)
            {
                int stepCount = _currentGainStepInfo.TotalStep;

                //只要获取最大值和最小值
                minGain = _currentGainStepInfo.GainStepMapping[0].CurrentGain;
                maxGain = _currentGainStepInfo.GainStepMapping[stepCount - 1].CurrentGain;
            }

            return;
        }

        /// <summary>
        /// GetCurrentGainSendCmds
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<ChipCommonData.RegisterCmdInfo> GetCurrentGainSendCmds()
        {
            // One command carries the whole special group, meaning all 16 registers of the four
            // channels plus the first group, to 6912:0, which matches SpecialRegisterAddr.
            System.Collections.Generic.List<ChipCommonData.RegisterCmdInfo> sendCmds = new System.Collections.Generic.List<ChipCommonData.RegisterCmdInfo>();

            var cmd = new ChipCommonData.RegisterCmdInfo()
            {
                RegisterType = ChipCommonData.RegisterGroupType.SpecialRegGroup,
                RegisterData = GetSpecialGroupBytes(),
                Address = new RegisterAddress
                {
                    HightAddress = 6912,
                    LowAddress = 0,
                }

            };

            sendCmds.Add(cmd);
            return sendCmds;
        }

        public System.Collections.Generic.List<ScanParamRegisterReadCmd> GetCurrentGainReadCmds()
        {
            // Returns null rather than an empty list, so callers have to check for null.
            return null;
        }

        #endregion current gain Property Interface

        #region first group parameter

        public int FirstDataLen
        {
            get
            {
                // Matches the 8-byte length that GetFirstGroupBytes produces and
                // FromFirstGroupBytes requires.
                return 8;
            }
        }

        public int FirstStartIndex
        {
            get
            {
                // Equals 512 * 65536; the high word 512 is the one used by the parameter-table
                // point-detect commands.
                return 33554432;
            }
        }

        public int FirstRegisterAddr
        {
            get
            {
                // 0x23 * 4 + 1 = 141, used both as the ToArray/FromArray offset and as the
                // LowAddress of the FirstGroupReg point-detect command.
                return (0x23 * 4 + 1);
            }
        }

        /// <summary>
        /// 从输入的字节中解析出第一组数据的各个参数值
        /// </summary>
        /// <param name="data">第一组寄存器输入的字节</param>
        /// <returns>是否解析成功</returns>
        public bool FromFirstGroupBytes(byte[] data)
        {
            if (data == null || data.Length < FirstDataLen)
            {
                return false;
            }
            // Each channel is read little-endian, and all eight bytes are used, including the VRed
            // high byte that GetFirstGroupBytes always sends as zero.
            RedProperty.FirstRegValue = (ushort)((ushort)(data[0]) + ((ushort)(data[1]) << 8));
            GreenProperty.FirstRegValue = (ushort)((ushort)(data[2]) + ((ushort)(data[3]) << 8));
            BlueProperty.FirstRegValue = (ushort)((ushort)(data[4]) + ((ushort)(data[5]) << 8));
            VRedProperty.FirstRegValue = (ushort)((ushort)(data[6]) + ((ushort)(data[7]) << 8));
            return true;
        }

        public byte[] GetFirstGroupBytes()
        {
            // VRed's high byte is sent as 0x00, so a round trip through these bytes drops the
            // upper 8 bits of VRed's FirstRegValue.
            byte[] data = new byte[] {
            (byte)RedProperty.FirstRegValue,
            (byte)(RedProperty.FirstRegValue >> 8),
            (byte)GreenProperty.FirstRegValue,
            (byte)(GreenProperty.FirstRegValue >> 8),
            (byte)BlueProperty.FirstRegValue,
            (byte)(BlueProperty.FirstRegValue >> 8),
            (byte)VRedProperty.FirstRegValue,
            0x00,
        };
            return data;
        }

        public byte[] GetAddNewGroupBytes()
        {
            // Uses the same little-endian 8-byte layout as the first group but for register 12,
            // which holds the OpenDetection bit 1 on the colour channels; unlike the first group,
            // it keeps VRed's high byte.
            byte[] data = new byte[] {
            (byte)RedProperty.RegisterArray[12],
            (byte)(RedProperty.RegisterArray[12] >> 8),
            (byte)GreenProperty.RegisterArray[12],
            (byte)(GreenProperty.RegisterArray[12] >> 8),
            (byte)BlueProperty.RegisterArray[12],
            (byte)(BlueProperty.RegisterArray[12] >> 8),
            (byte)VRedProperty.RegisterArray[12],
            (byte)(VRedProperty.RegisterArray[12] >> 8),
            };
            return data;
        }

        #endregion first group parameter

        #region 坏点检测

        public int ErrRedGain
        {
            get
            {
                // Error gains are narrowed to ushort in the setters, and this class exposes no
                // VRed error-gain accessor.
                return RedProperty.ErrorCurrentGain;
            }
            set
            {
                RedProperty.ErrorCurrentGain = (ushort)value;
            }
        }

        public int ErrGreenGain
        {
            get
            {
                return GreenProperty.ErrorCurrentGain;
            }
            set
            {
                GreenProperty.ErrorCurrentGain = (ushort)value;
            }
        }

        public int ErrBlueGain
        {
            get
            {
                return BlueProperty.ErrorCurrentGain;
            }
            set
            {
                BlueProperty.ErrorCurrentGain = (ushort)value;
            }
        }

        /// <summary>
        /// 坏点检测的参数
        /// </summary>
        public PointDetectParameter PointDetectParameter { get; set; }


        /// <summary>
        /// 获取坏点检测的寄存器命令
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<ChipCommonData.RegisterCmdInfo> GetPointDetectRegistorCmdInfo()
        {
            // Six write commands: three go to the special group at 6912 (768 is the first-group
            // slot, 776 the byte after it, 88 the register-11 block), and three go to the
            // parameter table at 512 with low addresses 141, 234 (0xEA) and 245 (0xF5), the same
            // offsets ToArray fills.
            System.Collections.Generic.List<ChipCommonData.RegisterCmdInfo> sendCmds = new System.Collections.Generic.List<ChipCommonData.RegisterCmdInfo> {
            new ChipCommonData.RegisterCmdInfo()
            {
                // Payload (0x02, 0x3A) gives 0x023A per colour channel, the same value
                // SetChipRegisterDefaultValue assigns to FirstRegValue; the third command keeps
                // the low byte of Red register 11 with bit 2 forced on and uses 0x0C as the high
                // byte.
                Address = new RegisterAddress
                {
                    HightAddress = 6912,
                    LowAddress = 768,
                },
                RegisterData = GetPointDetectRegData(0x02, 0x3A),
                RegisterType = ChipCommonData.RegisterGroupType.SpecialRegGroup,
            },

            new ChipCommonData.RegisterCmdInfo()
            {
                Address = new RegisterAddress
                {
                    HightAddress = 6912,
                    LowAddress = 776,
                },
                RegisterData = GetPointDetectRegData(0x0C, 0x04),
                RegisterType = ChipCommonData.RegisterGroupType.SpecialRegGroup,
            },

            new ChipCommonData.RegisterCmdInfo()
            {
                Address = new RegisterAddress
                {
                    HightAddress = 6912,
                    LowAddress = 88,
                },
                RegisterData = GetPointDetectRegData(0x0C, (byte)(RedProperty.RegisterArray[11] | 0x0004)),
                RegisterType = ChipCommonData.RegisterGroupType.SpecialRegGroup,
            },

            new ChipCommonData.RegisterCmdInfo()
            {
                Address = new RegisterAddress
                {
                    HightAddress = 512,
                    LowAddress = 141,
                },
                RegisterData = GetPointDetectRegData(0x00, 0xE0),
                RegisterType = ChipCommonData.RegisterGroupType.FirstGroupReg,
            },

            new ChipCommonData.RegisterCmdInfo()
            {
                Address = new RegisterAddress
                {
                    HightAddress = 512,
                    LowAddress = 234,
                },
                RegisterData = GetPointDetectRegData(0x00, 0xE1),
                RegisterType = ChipCommonData.RegisterGroupType.SecondGroupReg,
            },
            new ChipCommonData.RegisterCmdInfo()
            {
                Address = new RegisterAddress
                {
                    HightAddress = 512,
                    LowAddress = 245,
                },
                RegisterData = GetPointDetectRegData(0x02, 0x0c),
                RegisterType = ChipCommonData.RegisterGroupType.ForthGroupReg,
            },
        };

            return sendCmds;
        }

        /// <summary>
        /// 获取坏点检测的数据
        /// </summary>
        /// <param name="high"></param>
        /// <param name="low"></param>
        /// <returns></returns>
        private byte[] GetPointDetectRegData(byte high, byte low)
        {
            // Repeats low, high for Red, Green and Blue in bytes 0..5 and leaves the VRed pair in
            // bytes 6..7 at zero, so (0x0C, 0x04) yields 04 0C 04 0C 04 0C 00 00.
            byte[] data = new byte[8];

            for (var i = 0; i < 6; i += 2)
            {
                data[i] = low;
                data[i + 1] = high;
            }

            return data;
        }

        /// <summary>
        /// 赋值坏点检测的读寄存器命令
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<ScanParamRegisterReadCmd> GetPointDetectRegistorReadCmds()
        {
            // Five read commands mirror the first five write addresses, and the ForthGroupReg
            // write at 512:245 has no read counterpart; each read covers 8 bytes, one 16-bit slot
            // per channel.
            System.Collections.Generic.List<ScanParamRegisterReadCmd> readCmds = new System.Collections.Generic.List<ScanParamRegisterReadCmd>
            {
                new ScanParamRegisterReadCmd()
                {
                    ReadParamDataLength =  8,//8位的第一数组数据
                    Address = new RegisterAddress()
                    {
                        HightAddress = 6912,
                        LowAddress = 768,
                    },
                    RegisterType = ChipCommonData.RegisterGroupType.SpecialRegGroup,
                },

                new ScanParamRegisterReadCmd()
                {
                    ReadParamDataLength =  8,
                    Address = new RegisterAddress()
                    {
                        HightAddress = 6912,
                        LowAddress = 776,
                    },
                    RegisterType = ChipCommonData.RegisterGroupType.SpecialRegGroup,
                },

                new ScanParamRegisterReadCmd()
                {
                    ReadParamDataLength =  8,
                    Address = new RegisterAddress()
                    {
                        HightAddress = 6912,
                        LowAddress = 88,
                    },
                    RegisterType = ChipCommonData.RegisterGroupType.SpecialRegGroup,
                },

                new ScanParamRegisterReadCmd()
                {
                    ReadParamDataLength =  8,
                    Address = new RegisterAddress()
                    {
                        HightAddress = 512,
                        LowAddress = 141,
                    },
                    RegisterType = ChipCommonData.RegisterGroupType.FirstGroupReg,
                },

                new ScanParamRegisterReadCmd()
                {
                    ReadParamDataLength =  8,
                    Address = new RegisterAddress()
                    {
                        HightAddress = 512,
                        LowAddress = 234,
                    },
                    RegisterType = ChipCommonData.RegisterGroupType.SecondGroupReg,
                }
            };

            return readCmds;
        }
        #endregion 坏点检测
    }
}
