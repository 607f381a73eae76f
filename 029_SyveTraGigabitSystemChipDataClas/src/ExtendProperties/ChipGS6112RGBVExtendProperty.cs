/*
 * Holds the GS6112 per-colour extend settings for a scan board and translates them to and from the
 * board's parameter table and register bytes. Each of the four ChipGS6112ExtendProperty fields
 * carries a turning-point voltage. The static helpers pack blue, green and red into one 16-bit
 * word of 4-bit fields and unpack it again, with virtual red copying red. GetFirstGroupBytes and
 * BuildConfigRegisterBytes write that word repeatedly, while FromFirstGroupBytes,
 * FromConfigRegisterBytes and FromArray read only its first copy. FromArray and ToArray also move
 * the shift count through table bytes 50 and 51, and FromArray attaches this object to the board
 * property.
 */
using System;
using SyveTra.GigabitSystem.ChipDataClass.ChipCommonData;
using SyveTra.GigabitSystem.ChipDataClass.ChipInterface;
using SyveTra.GigabitSystem.Common;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace SyveTra.GigabitSystem.ChipDataClass.ExtendProperties
{

    [Export(typeof(ChipBaseExtendPropey))]
    public class ChipGS6112RGBVExtendProperty :ChipBaseExtendPropey,IFirstGroupRegistor
    {
        protected enum ColorType {Red = 0, Green, Blue, VRed }

        #region field
        /// <summary>
        /// These are public fields, not properties; CopyTo and the voltage helpers read and write
        /// these four instances.
        /// </summary>
        public ChipGS6112ExtendProperty RedProperty = new ChipGS6112ExtendProperty();
        public ChipGS6112ExtendProperty GreenProperty = new ChipGS6112ExtendProperty();
        public ChipGS6112ExtendProperty BlueProperty = new ChipGS6112ExtendProperty();
        public ChipGS6112ExtendProperty VRedProperty = new ChipGS6112ExtendProperty();
        /// <summary>
        /// The shift count is written by the scanner capability and stored little-endian in
        /// parameter table bytes 50 and 51.
        /// </summary>
        private int shifNum;
        private ScanType _scanType = ScanType.S1;
        private int _partNumPerRef = 1;
        private int _redGain = 255;
        private int _greenGain = 255;
        private int _blueGain = 255;
        private int _vRedGain = 255;
        private bool _isClearGhost = true;
        private bool _isSupportGhostClear = true;
        private bool _isStarSwipPoint = false;
        protected bool _lowAshOptimization = false;
        private bool _enhancedModeSwitch = true;
        private byte _enhancedMode = 0;
        private bool _usingBright = false;
        private bool _usingSpecialGamma = false;
        /// <summary>
        /// Length of the first register group, which is four copies of the two-byte voltage word.
        /// </summary>
        protected int DATA_LEN_FIRST_REG = 8;
        protected int _configDataStartIndex = 0;
        [XmlIgnore]
        public ScanType ScanType { get { return _scanType; } set { _scanType = value;} }
        #endregion

        #region property 

        public override byte ChipLibVersion
        {
            get
            {
                return 0;
            }
        }

        public override bool IsUseNewModule
        {
            get
            {
                return true;
            }
        }     

        #endregion

        #region function
        public ChipGS6112RGBVExtendProperty()
        {
            ChipType = ChipType.GS6112;
        }

        /// <summary>
        /// 不同芯片不一样
        /// </summary>
        /// <param name="scanBoardProperty"></param>
        /// <returns></returns>
        public override bool UpdateParamer(ScanBoardProperty scanBoardProperty)
        {
            // Takes scan type, ghost clearing, sub-field count, the four gains and the swap-point
            // flag from the board. The colour extends and their voltages are not touched here.
            this._scanType = scanBoardProperty.StandardLedModuleProp.ScanType;
            this._isClearGhost = scanBoardProperty.IsClearGhost;
            this._partNumPerRef = scanBoardProperty.SubFields;

            this._redGain = scanBoardProperty.RedGain;
            this._greenGain = scanBoardProperty.GreenGain;
            this._blueGain = scanBoardProperty.BlueGain;
            this._vRedGain = scanBoardProperty.VRedGain;
            this._isStarSwipPoint = scanBoardProperty.IsStarSwipPoint;

            return true;
        }

        /// <summary>
        /// Copies only the four colour extends into the target; the target's gains, flags and shift
        /// count stay as they were. Returns false for null or a different type, and false if any
        /// colour copy fails, though the remaining colours are still attempted.
        /// </summary>
        public override bool CopyTo(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (!(obj is ChipGS6112RGBVExtendProperty))
            {
                return false;
            }
            ChipGS6112RGBVExtendProperty extendProperty = (ChipGS6112RGBVExtendProperty)obj;

            bool res = true;

            if (!RedProperty.CopyTo(extendProperty.RedProperty)) 
            {
                res = false;
            }
            if (!GreenProperty.CopyTo(extendProperty.GreenProperty))
            {
                res = false;
            }
            if (!BlueProperty.CopyTo(extendProperty.BlueProperty))
            {
                res = false;
            }
            if (!VRedProperty.CopyTo(extendProperty.VRedProperty))
            {
                res = false;
            }

            return res;
        }

        public override object Clone()
        {
            ChipGS6112RGBVExtendProperty extendProperty = new ChipGS6112RGBVExtendProperty();
            // Returns null rather than a partial copy when any colour fails to copy.
            if (this.CopyTo(extendProperty))
            {
                return extendProperty;
            }
            return null;
        }

        public override bool FromArray(byte[] data, ref ScanBoardProperty scanProperty)
        {
            // The table must be exactly the maximum parameter table length; any other length
            // returns false with nothing changed.
            if (data.Length != MaxValueInfo.MAX_PARAMETER_TABLE_LEN)
            {
                return false;
            }

            byte[] firstData = null;

            firstData = new byte[DATA_LEN_FIRST_REG];
            // Copies the 8-byte first group starting at table address 0x8D and decodes the voltage
            // word from its first two bytes.
            Array.Copy(data, this.FirstRegisterAddr, firstData, 0, DATA_LEN_FIRST_REG);
            this.FromFirstGroupBytes(firstData);

            // The shift count is little-endian: bytes 0x40 and 0x01 at positions 50 and 51 give
            // 320.
            this.ShifNum = data[50] + (data[51] << 8);

            // Attaches this instance itself, so later changes to this object are visible through
            // the board property.
            scanProperty.ChipPropey = this;

            return true;
        }

        public override bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            if (data.Length != MaxValueInfo.MAX_PARAMETER_TABLE_LEN)
            {
                return false;
            }

            // Writes the first group back at 0x8D. ShifNum is cut to 16 bits, so 70000 would be
            // stored as 4464.
            Array.Copy(this.GetFirstGroupBytes(), 0, data, this.FirstRegisterAddr, DATA_LEN_FIRST_REG);

            data[50] = (byte)ShifNum;
            data[51] = (byte)(ShifNum >> 8);

            return true;
        }

        #endregion

        #region Serialize
        public int ShifNum
        {
            get { return shifNum; }
            set { shifNum = value; }
        }

        [XmlIgnore]
        public int RedGain
        {
            get
            {
                return _redGain;
            }
            set
            {
                _redGain = value;
            }
        }
        [XmlIgnore]
        public int GreenGain
        {
            get
            {
                return _greenGain;
            }
            set
            {
                _greenGain = value;
            }
        }
        [XmlIgnore]
        public int BlueGain
        {
            get
            {
                return _blueGain;
            }
            set
            {
                _blueGain = value;
            }
        }
        [XmlIgnore]
        public int VRedGain
        {
            get
            {
                return _vRedGain;
            }
            set
            {
                _vRedGain = value;
            }
        }
        [XmlIgnore]
        public bool IsStarSwipPoint
        {
            get
            {
                return _isStarSwipPoint;
            }
            set
            {
                _isStarSwipPoint = value;
            }
        }
        [XmlIgnore]
        public bool IsClearGhost
        {
            get
            {
                return _isClearGhost;
            }
            set
            {
                _isClearGhost = value;
            }
        }
        public bool IsSupportGhostClear
        {
            get
            {
                return _isSupportGhostClear;
            }
        }
        [XmlIgnore]
        public bool LowAshOptimization
        {
            get
            {
                return _lowAshOptimization;
            }
        }
        [XmlIgnore]
        public bool EnhancedModeSwitch
        {
            get
            {
                return _enhancedModeSwitch;
            }
            set
            {
                _enhancedModeSwitch = value;
            }
        }
        [XmlIgnore]
        public byte EnhancedMode
        {
            get
            {
                return _enhancedMode;
            }
            set
            {
                _enhancedMode = value;
            }
        }
        [XmlIgnore]
        public bool IsSupportReduceHighContrast { get { return false; } }
        [XmlIgnore]
        public bool IsSetUsingBright
        {
            get { return false; }
        }
        [XmlIgnore]
        public bool UsingBright
        {
            get
            {
                return _usingBright;
            }
            set
            {
                _usingBright = value;
            }
        }
        
        [XmlIgnore]
        public bool IsSetUsingSpecialGamma { get { return false; } }
        [XmlIgnore]
        public bool UsingSpecialGamma { get { return _usingSpecialGamma; } set { _usingSpecialGamma = value; } }

        [XmlIgnore]
        public bool IsSetShiftUnitNum { get { return false; } }

        [XmlIgnore]
        public bool IsSetNewTiming { get { return false; } }

        [XmlIgnore]
        public bool IsSupportDriverInterDeghostEnable { get { return false; } }

        [XmlIgnore]
        public bool IsSetReduceHighContrast
        {
            get { return false; }
        }

        [XmlIgnore]
        public int ConfigDataLen
        {
            get { return DATA_LEN_FIRST_REG ; }
        }

        [XmlIgnore]
        public int ConfigDataStartIndex
        {
            get { return _configDataStartIndex; }
        }

        /// <summary>
        /// 第一参数寄存器所在的起始地址
        /// </summary>
        [XmlIgnore]
        public int FirstRegisterAddr { get { return 0x8D;} }


        [JsonIgnore]
        public int FirstDataLen
        {
            get 
            {
                return DATA_LEN_FIRST_REG;
            }
        }

        [JsonIgnore]
        public int FirstStartIndex
        {
            get 
            {
                return 0x02000000;
            }
        }

        public static CurrentGainStepInfo CreateTurningPointVoltageGainStepInfo()
        {
            // Fifteen steps map register values 1 to 15 onto gains from 0.125 up to 1.0, stored as
            // fractions and keyed by step index 0 to 14.
            float[] stepArr = new float[] { 12.5f, 18.75f, 25f, 31.25f, 37.5f, 43.7f, 50f, 56.25f, 62.5f, 68.75f, 75f, 81.25f, 87.5f, 93.75f, 100f };
            var curInfo = new CurrentGainStepInfo();
            curInfo.TotalStep = stepArr.Length;
            for (int i = 0; i < stepArr.Length; i++)
            {
                var info = new RegistorGainMapping();
                info.RegistorValue = (byte)(i + 1);
                info.CurrentGain = stepArr[i] / 100F;
                curInfo.GainStepMapping.Add(i, info);
            }
            return curInfo;
        }

        public static int RegisterValueToScrollIndex(int registerValue)
        {
            // Clamps register values to scroll indices 0 to 14: 0 or 1 give 0, 15 or more give 14,
            // and 7 gives 6.
            if (registerValue <= 1)
            {
                return 0;
            }
            if (registerValue >= 15)
            {
                return 14;
            }
            return registerValue - 1;
        }

        public static ushort BuildTurningPointVoltageWord(int blue, int green, int red)
        {
            // Blue occupies bits 0 to 3, green 4 to 7 and red 8 to 11. Each value is masked to 4
            // bits, so 17 is stored as 1 and bits 12 to 15 are always zero.
            return (ushort)((blue & 0x0f) | ((green & 0x0f) << 4) | ((red & 0x0f) << 8));
        }

        public ushort BuildTurningPointVoltageWord()
        {
            return BuildTurningPointVoltageWord(
                this.BlueProperty.TurningPointVoltage,
                this.GreenProperty.TurningPointVoltage,
                this.RedProperty.TurningPointVoltage);
        }

        public static void ApplyTurningPointVoltageWord(
            ushort word,
            ChipGS6112ExtendProperty blue,
            ChipGS6112ExtendProperty green,
            ChipGS6112ExtendProperty red,
            ChipGS6112ExtendProperty vRed)
        {
            // Reverses the build: word 0x0953 yields blue 3, green 5 and red 9, and virtual red
            // also becomes 9 because it has no bits of its own.
            blue.TurningPointVoltage = word & 0x0f;
            green.TurningPointVoltage = (word >> 4) & 0x0f;
            red.TurningPointVoltage = (word >> 8) & 0x0f;
            vRed.TurningPointVoltage = red.TurningPointVoltage;
        }

        public void ApplyTurningPointVoltageWord(ushort word)
        {
            ApplyTurningPointVoltageWord(
                word,
                this.BlueProperty,
                this.GreenProperty,
                this.RedProperty,
                this.VRedProperty);
        }

        private static void WriteSyncedVoltageWord(byte[] data, ushort word)
        {
            byte low = (byte)(word & 0xff);
            byte high = (byte)((word >> 8) & 0xff);
            // Writes the word into bytes 0 to 7, low byte first, four times, so the buffer must
            // hold at least 8 bytes.
            for (int i = 0; i < 8; i += 2)
            {
                data[i] = low;
                data[i + 1] = high;
            }
        }


        public byte[] GetFirstGroupBytes()
        {
            byte[] data = new byte[DATA_LEN_FIRST_REG];

            WriteSyncedVoltageWord(data, BuildTurningPointVoltageWord());

            return data;
        }

        public bool FromFirstGroupBytes(byte[] data)
        {
            // Needs only the first two bytes; a longer buffer is accepted and the rest is ignored.
            if (data == null || data.Length < 2)
            {
                return false;
            }

            ushort value = (ushort)(data[0] | (data[1] << 8));
            ApplyTurningPointVoltageWord(value);
            return true;
        }

        /// <summary>
        /// 按逐芯片输出完整 11 字节寄存器。
        /// </summary>
        /// <param name="chipIdLow">芯片低位 ID</param>
        /// <returns>11 字节[chipId, 0xFF, 0xFF, 4 x 电压字]</returns>
        public byte[] BuildConfigRegisterBytes(byte chipIdLow)
        {
            // Uses the same word layout as the first group, preceded by the chip id and two 0xFF
            // bytes: 3 + 4 × 2 = 11 bytes.
            byte[] data = new byte[11];
            data[0] = chipIdLow;
            data[1] = 0xff;
            data[2] = 0xff;
            ushort syncedVoltageWord = BuildTurningPointVoltageWord();
            byte low = (byte)(syncedVoltageWord & 0xff);
            byte high = (byte)((syncedVoltageWord >> 8) & 0xff);
            for (int offset = 3; offset < 11; offset += 2)
            {
                data[offset] = low;
                data[offset + 1] = high;
            }
            return data;
        }

        /// <summary>
        /// 与 <see cref="BuildConfigRegisterBytes"/> 对称的解析，从备份的 11 字节寄存器读回 4 个 RGBV 拐点电压档位。
        /// </summary>
        public bool FromConfigRegisterBytes(byte[] data)
        {
            // Reads the word from bytes 3 and 4 only, so any buffer of five or more bytes is
            // accepted.
            if (data == null || data.Length < 5)
            {
                return false;
            }
            ushort value = (ushort)(data[3] | (data[4] << 8));
            ApplyTurningPointVoltageWord(value);
            return true;
        }

        private byte PartNumToMutiRate(int partNumPerRef)
        {
            byte mutiRate = 0;
            // Maps 1 or fewer parts to 0, 2 to 1, 3 to 2 and 4 to 3. Counts above 4 match no
            // branch and return 0.
            if (partNumPerRef <= 1)
            {
                mutiRate = 0;
            }
            else if (partNumPerRef <= 2)
            {
                mutiRate = 0x01;
            }
            else if (partNumPerRef <= 3)
            {
                mutiRate = 0x02;
            }
            else if (partNumPerRef <= 4)
            {
                mutiRate = 0x03;
            }

            return mutiRate;
        }

        public RegisterCmdInfo GetFirstGroupCmdInfo()
        {
            // No command info is provided for the first group, so callers receive null.
            return null;
        }

        #endregion
    }
}
