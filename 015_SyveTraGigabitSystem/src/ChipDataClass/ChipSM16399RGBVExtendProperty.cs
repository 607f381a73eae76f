//ChipSM16399RGBV
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;
using SyveTra.GigabitSystem.Common;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyveTra.GigabitSystem.ChipDataClass
{
    /// <summary>
    /// ChipSM16399扩展属性
    /// </summary>
    [NeedReflect]
    public class ChipSM16399RGBVExtendProperty : ChipBaseExtendPropey, ChipInterface.ISpecialGroupRegistor, ChipInterface.ICurrentGainChip
    {

        /// <summary>
        /// 移除坏点的寄存器开始个数
        /// </summary>
        public const int REGREMOVEBADPOINTSLENGTH = 7;

        /// <summary>
        /// 获取获取特殊寄存器组长
        /// </summary>
        public readonly int REG_LENGTH = 37;

        /// <summary>
        /// 红色
        /// </summary>
        public ChipSM16399ExtendProperty RedProperty { get; set; } = new ChipSM16399ExtendProperty();

        /// <summary>
        /// 绿色
        /// </summary>
        public ChipSM16399ExtendProperty GreenProperty { get; set; } = new ChipSM16399ExtendProperty();

        /// <summary>
        /// 蓝色
        /// </summary>
        public ChipSM16399ExtendProperty BlueProperty { get; set; } = new ChipSM16399ExtendProperty();

        /// <summary>
        /// 虚拟
        /// </summary>
        public ChipSM16399ExtendProperty VRedProperty { get; set; } = new ChipSM16399ExtendProperty();

        /// <summary>
        /// 灰度映射的比例
        /// </summary>
        public int GainMappingScale { get; set; } = 0;

        /// <summary>
        /// 电流系数信息
        /// </summary>
        private CurrentGainStepInfo _currentGainStepInfo = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ChipSM16399RGBVExtendProperty()
        {
            // Uses the chip type number 407, the same one the SM16399 chip info class reports, so
            // the info class and this property object agree on which chip they describe.
            ChipType = new ChipType(407, false);
            // The gain table is built here because GetDefaultGain, GetStepCurrentGain and
            // GetGainRange read the field directly instead of going through the
            // CurrentGainStepInfo property.
            _currentGainStepInfo = CreateDefineCurrentGainStepInfo();
        }

        /// <summary>
        /// 获取特殊寄存器组地址
        /// </summary>
        public uint SpecialRegisterAddr => 0x1B000000;

        /// <summary>
        /// 获取特殊寄存器组的字节长度
        /// </summary>
        public int SpecialDataLen => REG_LENGTH * 8;

        /// <summary>
        /// 启用16399扩展属性变更后
        /// 仅使用24399大模块
        /// </summary>
        public override bool IsUseNewModule => true;

        /// <summary>
        /// 获取芯片配置库的当前版本
        /// </summary>
        public override byte ChipLibVersion => 0;

        /// <summary>
        /// 获取或设置芯片的扫描方式
        /// </summary>
        [XmlIgnore]
        public byte ScanType
        {
            // The scan type is stored minus one in bits 5..0 of register 0. The default 0x023F
            // holds 0x3F = 63, so it reads as 64.
            get { return (byte)(RedProperty.RegisterArray[0].GetBitsValue(5, 0) + 1); }
            set
            {
                // This is the inverse of the getter: 64 is written as 63. SetRegValue writes the
                // same bits into the red, green and blue registers, so every color holds the same
                // value.
                byte val = (byte)(value - 1);
                SetRegValue(0, 5, 0, val);
            }
        }

        /// <summary>
        /// 获取或设置PWM刷新模式  01暗 11亮
        /// </summary>
        public byte LowGrayHigh
        {
            get
            {
                // Reads the 3-bit field in bits 2..0 of register 31 from the blue set. The default
                // 0x2201 gives 1.
                byte ret = (byte)BlueProperty.RegisterArray[31].GetBitsValue(2, 0);
                // A stored 0 is reported as 1. ToArray divides by this value, so the division
                // there never has a zero divisor.
                if (ret == 0)
                    ret = 1;
                return ret;
            }
            // The value is written unchanged, so writing 0 stores 0 but the getter still reads it
            // back as 1.
            set => SetRegValue(31, 2, 0, value);
        }

        /// <summary>
        /// 获取或设置低灰变亮使能
        /// </summary>
        public bool LowGrayHighEn
        {
            // Bit 3 of register 17. ToArray sends this flag as 0x55 or 0x00 at byte 0x15E.
            get => BlueProperty.RegisterArray[17].GetBitsValue(3, 3) == 1;
            set => SetRegValue(17, 3, 3, value ? 1 : 0);
        }

        /// <summary>
        /// 获取或设置智能模式值
        /// </summary>
        public byte SmartValue
        {
            // Takes the whole low byte of register 1. The default 0x037F gives 127, and ToArray
            // sends it plus one.
            get => (byte)BlueProperty.RegisterArray[1].GetBitsValue(7, 0);
            set => SetRegValue(1, 7, 0, value);
        }

        /// <summary>
        /// 获取或设置PWM点亮周期
        /// </summary>
        public byte LittlePeriodCount
        {
            // Low byte of register 30. ToArray multiplies it into the refresh value. The default
            // 0x2000 gives 0.
            get => (byte)BlueProperty.RegisterArray[30].GetBitsValue(7, 0);
            set => SetRegValue(30, 7, 0, value);
        }

        /// <summary>
        /// 获取或设置电源电压为18.5时，是否使用自定义的gclk频率参数
        /// </summary>
        public bool SetGclkFreqPByMySelfToConfigfile
        {
            // Bit 1 of register 1 in the virtual set. The default 0x0300 leaves it clear, so it
            // reads false.
            get => VRedProperty.RegisterArray[1].GetBitsValue(1, 1) == 1;
            set
            {
                // Written straight to the virtual set because SetRegValue only touches red, green
                // and blue. Only bit 1 changes, so the advanced-mode flag in bit 0 is kept.
                VRedProperty.RegisterArray[1] = VRedProperty.RegisterArray[1].SetBitsValue(1, 1, (byte)(value ? 1 : 0));
            }
        }

        /// <summary>
        /// 获取或设置刷新倍数P1
        /// </summary>
        public byte RefreshMagnificationP1
        {
            get
            {
                // Bits 4..0 of register 2, with 0 mapped to 1. The default 0x0401 gives 1.
                byte ret = (byte)BlueProperty.RegisterArray[2].GetBitsValue(4, 0);
                if (ret == 0)
                    ret = 1;
                return ret;
            }
            // Written unchanged, so a 0 is stored but reads back as 1.
            set => SetRegValue(2, 4, 0, value);
        }

        /// <summary>
        /// 获取或设置刷新倍数P2
        /// </summary>
        public byte RefreshMagnificationP2
        {
            get
            {
                // Bits 4..0 of register 3. The default 0x0563 gives 0x63 & 0x1F = 3.
                byte ret = (byte)BlueProperty.RegisterArray[3].GetBitsValue(4, 0);
                if (ret == 0)
                    ret = 1;
                return ret;
            }
            set => SetRegValue(3, 4, 0, value);
        }

        /// <summary>
        /// 获取或设置刷新倍数P3
        /// </summary>
        public byte RefreshMagnificationP3
        {
            get
            {
                // A 2-bit code in bits 1..0 of register 4. Codes 0 and 1 read as 1, code 2 as 2,
                // and code 3 as 4.
                byte ret = (byte)BlueProperty.RegisterArray[4].GetBitsValue(1, 0);
                if (ret == 0 || ret == 1)
                    ret = 1;
                else if (ret == 3)
                    ret = 4;
                return ret;
            }
            set
            {
                int v = value;
                // The inverse mapping writes 4 as code 3, and 1 and 2 go in directly, so the
                // values 1, 2 and 4 round-trip.
                if (value == 4)
                {
                    v = 3;
                }
                SetRegValue(4, 1, 0, v);
            }
        }

        /// <summary>
        /// 获取或设置刷新倍数R
        /// </summary>
        public byte RefreshMagnificationR
        {
            get
            {
                // Bits 3..2 of register 4, stored minus one, so the range is 1..4. The field
                // shares register 4 with P3 but uses different bits. The default 0x0601 gives 0,
                // which reads as 1.
                byte ret = (byte)(BlueProperty.RegisterArray[4].GetBitsValue(3, 2) + 1);
                return ret;
            }
            // A value of 1 is written as code 0.
            set => SetRegValue(4, 3, 2, value - 1);
        }

        /// <summary>
        /// 获取或设置行扫描灰度级数
        /// </summary>
        public int LineScanGrayScale
        {
            get
            {
                // The low byte of register 6 counts in units of 4. The default 0x0820 holds 0x20 =
                // 32, which reads as 128. The largest result is 255 × 4 = 1020, which fits the
                // ushort cast.
                int ret = BlueProperty.RegisterArray[6].GetBitsValue(7, 0);
                ret *= 4;
                return (ushort)ret;
            }
            set
            {
                int v = value;
                // Integer division truncates, so setting 130 stores 32 and reads back as 128.
                v /= 4;
                SetRegValue(6, 7, 0, v);
            }
        }

        /// <summary>
        /// 获取或设置是否是新模式
        /// </summary>
        public bool IsAdvancedMode
        {
            get
            {
                // Bit 0 of virtual register 1. That register also holds the gclk flag in bit 1,
                // and each setter changes only its own bit.
                return VRedProperty.RegisterArray[1].GetBitsValue(0, 0) > 0;
            }

            set
            {
                VRedProperty.RegisterArray[1] = VRedProperty.RegisterArray[1].SetBitsValue(0, 0, (byte)(value ? 1 : 0));
            }
        }

        /// <summary>
        /// 开路检测功能
        /// </summary>
        public bool OpenCircuitCheckEnable
        {
            get
            {
                // Reports true only when bit 3 of register 18 and bit 5 of register 17 are both
                // set. In the blue defaults, 0x1422 and 0x1303, both bits are clear.
                return BlueProperty.RegisterArray[18].GetBitsValue(3, 3) == 1 && BlueProperty.RegisterArray[17].GetBitsValue(5, 5) == 1;
            }
            set
            {
                // Both bits get the same state in all three colors, so the getter reads true right
                // after it is set to true.
                SetRegValue(18, 3, 3, value ? 1 : 0);
                SetRegValue(17, 5, 5, value ? 1 : 0);
            }
        }

        /// <summary>
        /// 智能节能开关
        /// </summary>
        public bool SmartEnergySaving
        {
            // Two bits of register 9 work in opposite sense: "on" means bit 5 = 1 and bit 4 = 0.
            // The default 0x0B1C has bit 5 clear and bit 4 set, so it reads off.
            get => BlueProperty.RegisterArray[9].GetBitsValue(5, 5) == 1 && BlueProperty.RegisterArray[9].GetBitsValue(4, 4) == 0;
            set
            {
                SetRegValue(9, 5, 5, value ? 1 : 0);
                SetRegValue(9, 4, 4, value ? 0 : 1);
            }
        }

        /// <summary>
        /// 休眠模式
        /// </summary>
        public bool SleepMode
        {
            // Sleep means bit 7 of register 8 is clear and bit 6 of register 16 is set. The
            // default 0x0A82 has bit 7 set, so it reads false. ToArray sends this flag as 0x55 or
            // 0x00 at byte 0x15F.
            get => BlueProperty.RegisterArray[8].GetBitsValue(7, 7) == 0 && BlueProperty.RegisterArray[16].GetBitsValue(6, 6) == 1;
            set
            {
                // Bit 7 is stored inverted: enabling sleep clears it.
                SetRegValue(8, 7, 7, value ? 0 : 1);
                SetRegValue(16, 6, 6, value ? 1 : 0);
            }
        }

        /// <summary>
        /// 拍照优化
        /// </summary>
        public bool TakePhotosOptimization
        {
            // Bit 4 of register 17. ToArray sends this flag as 0x5A or 0x00 at byte 0x168.
            get => BlueProperty.RegisterArray[17].GetBitsValue(4, 4) == 1;
            set => SetRegValue(17, 4, 4, value ? 1 : 0);
        }

        /// <summary>
        /// 获取或设置红色电流系数
        /// </summary>
        [XmlIgnore]
        public int RedGain
        {
            get { return RedProperty.Gain; }
            set
            {
                // The byte cast keeps only the low 8 bits, so 300 is stored as 44. The same holds
                // for the other three gain setters.
                RedProperty.Gain = (byte)value;
            }
        }

        /// <summary>
        /// 获取或设置绿色电流系数
        /// </summary>
        [XmlIgnore]
        public int GreenGain
        {
            get { return GreenProperty.Gain; }
            set
            {
                GreenProperty.Gain = (byte)value;
            }
        }

        /// <summary>
        /// 获取或设置蓝色电流系数
        /// </summary>
        [XmlIgnore]
        public int BlueGain
        {
            get { return BlueProperty.Gain; }
            set
            {
                BlueProperty.Gain = (byte)value;
            }
        }

        /// <summary>
        /// 获取或设置虚拟色电流系数
        /// </summary>
        [XmlIgnore]
        public int VRedGain
        {
            get { return VRedProperty.Gain; }
            set
            {
                VRedProperty.Gain = (byte)value;
            }
        }

        /// <summary>
        /// 灰度信息
        /// </summary>
        [XmlIgnore]
        public CurrentGainStepInfo CurrentGainStepInfo
        {
            get
            {
                // Each read rebuilds the default table and stores it in the field, so a table
                // assigned through the setter is replaced the next time the property is read.
                _currentGainStepInfo = CreateDefineCurrentGainStepInfo();
                return _currentGainStepInfo;
            }
            set
            {
                // An assigned table is what GetDefaultGain, GetStepCurrentGain and GetGainRange
                // use until the getter runs again.
                _currentGainStepInfo = value;
            }
        }

        /// <summary>
        /// 创建灰度信息
        /// </summary>
        /// <returns></returns>
        private CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            CurrentGainStepInfo ret = new CurrentGainStepInfo();
            // 64 steps, keyed 0..63. Each step's register value equals its key.
            ret.TotalStep = 64;
            float value1 = 1;
            float value2 = 1;
            float value3 = 1;
            for (int i = 0; i < ret.TotalStep; i++)
            {
                RegistorGainMapping gainMapping = new RegistorGainMapping();
                // First factor: steps 0..31 are scaled by a quarter, and steps 32..63 by 1.
                if (i < 32)
                {
                    value1 = 0.25f;
                }
                else
                {
                    value1 = 1f;
                }

                // Second factor is 0.5 for steps 0..15 and 32..47, that is, whenever bit 4 of i is
                // clear, and 1 otherwise.
                if (i < 16 || (48 > i && i > 31))
                {
                    value2 = 0.5f;
                }
                else
                {
                    value2 = 1;
                }

                // Third factor comes from the low 4 bits: 1 + n/16, which runs from 1 to 1.9375.
                value3 = (float)(1 + (float)(i & 0x0F) / 16.0);

                // Worked values: i = 0 gives 0.25 × 0.5 × 1 = 0.125; i = 40 gives 1 × 0.5 × 1.5 =
                // 0.75; i = 63 gives 1 × 1 × 1.9375 = 1.9375. The gain rises with each step, for
                // example from 0.2421875 at step 15 to 0.25 at step 16.
                gainMapping.CurrentGain = value1 * value2 * value3;
                gainMapping.RegistorValue = i;

                ret.GainStepMapping.Add(i, gainMapping);
            }
            return ret;
        }

        /// <summary>
        /// 根据电阻值和电流系数换算电流值
        /// </summary>
        /// <param name="resitanceValue">电阻值 千欧姆</param>
        /// <param name="currentGain">设定的电流系数</param>
        /// <returns>电流值 mA</returns>
        public float GetCurrentFromGain(float resitanceValue, float currentGain)
        {
            float ret = 0;
            // The formula is 0.6 × gain × 24000 / resistance. For example, gain 0.75 and
            // resistance 20 give 0.6 × 0.75 × 24000 / 20 = 540. Float division by a zero
            // resistance gives infinity rather than throwing.
            ret = 0.6f * currentGain * 24 * 1000 / resitanceValue;
            return ret;
        }

        /// <summary>
        /// 根据电阻值和电流值换算电流系数
        /// </summary>
        /// <param name="resitanceValue">电阻值 千欧姆</param>
        /// <param name="current">电流值 mA</param>
        /// <returns>电流系数</returns>
        public float GetGainFromCurrent(float resitanceValue, float current)
        {
            float ret = 0;
            // This is the inverse of GetCurrentFromGain: 540 × 20 / 14400 = 0.75.
            ret = current * resitanceValue / (0.6f * 24 * 1000);
            return ret;
        }

        /// <summary>
        /// 获取默认的电流灰度系数，用于设置设备缺省值
        /// </summary>
        /// <param name="defalutStep">默认的倍数index</param>
        /// <param name="registorValue">默认的倍数index对应的寄存器值</param>
        /// <param name="currentGain">默认的倍数index对应的电流系数</param>
        public void GetDefaultGain(out int defalutStep, out int registorValue, out float currentGain)
        {
            // In the default table, step 40 has register value 40 and gain 0.75.
            defalutStep = 40;
            RegistorGainMapping rgm = _currentGainStepInfo.GainStepMapping[defalutStep];
            registorValue = rgm.RegistorValue;
            currentGain = rgm.CurrentGain;
        }

        /// <summary>
        /// 根据寄存器值获取描述中的step和电流系数
        /// </summary>
        /// <param name="registorValue">寄存器值</param>
        /// <param name="step">索引</param>
        /// <param name="currentGain">获取到的电流值</param>
        public void GetStepCurrentGain(int registorValue, out int step, out float currentGain)
        {
            // The register value is used as the step index and clamped to 63 at the top, so 70
            // becomes 63.
            step = registorValue;
            if (step > _currentGainStepInfo.TotalStep - 1)
            {
                step = _currentGainStepInfo.TotalStep - 1;
            }
            currentGain = _currentGainStepInfo.GainStepMapping[step].CurrentGain;
            // A table entry whose register value matches overrides the clamped result. In the
            // default table each value from 0 to 63 matches its own key, so only larger values
            // keep step 63 with gain 1.9375.
            foreach (KeyValuePair<int, RegistorGainMapping> pair in _currentGainStepInfo.GainStepMapping)
            {
                if (pair.Value.RegistorValue == registorValue)
                {
                    step = pair.Key;
                    currentGain = pair.Value.CurrentGain;
                    break;
                }
            }

        }


        /// <summary>
        /// 获取电流系数范围
        /// </summary>
        /// <param name="maxGain">最大倍数</param>
        /// <param name="minGain">最小倍数</param>
        public void GetGainRange(out float maxGain, out float minGain)
        {
            maxGain = 0;
            minGain = 0;
            // With no table, both outputs stay 0.
            if (_currentGainStepInfo != null)
            {
                int num = _currentGainStepInfo.TotalStep;
                // Reads the first and last keys. In the default table these give 0.125 and 1.9375.
                minGain = _currentGainStepInfo.GainStepMapping[0].CurrentGain;
                maxGain = _currentGainStepInfo.GainStepMapping[num - 1].CurrentGain;
            }
        }

        /// <summary>
        /// 获取当前倍数下设置特殊寄存器组的命令
        /// </summary>
        /// <returns>命令集</returns>
        public List<ChipCommonData.RegisterCmdInfo> GetCurrentGainSendCmds()
        {
            // 根据修改值发送特殊寄存器组
            List<ChipCommonData.RegisterCmdInfo> cmds = new List<ChipCommonData.RegisterCmdInfo>();
            // One command carries all 296 bytes of the special group. The address halves 0x1B00
            // and 0x0000 together form SpecialRegisterAddr, 0x1B000000.
            ChipCommonData.RegisterCmdInfo cmdinfo_1 = new ChipCommonData.RegisterCmdInfo()
            {
                RegisterType = ChipCommonData.RegisterGroupType.SpecialRegisterGroup,
                RegisterData = this.GetSpecialGroupBytes(),
                Address = new RegisterAddress()
                {
                    HightAddress = 0x1B00,
                    LowAddress = 0x0000
                }
            };
            cmds.Add(cmdinfo_1);

            return cmds;
        }

        /// <summary>
        /// 获取或设置错误系数R
        /// </summary>
        public int ErrRedGain
        {
            get
            {
                // Low byte of red FirstRegValue, which is separate from RegisterArray. The default
                // 0x1620 gives 0x20 = 32.
                return RedProperty.FirstRegValue.GetBitsValue(7, 0);
            }
            set
            {
                // Only bits 7..0 are replaced, so the high byte 0x16 from the defaults is kept.
                RedProperty.FirstRegValue = RedProperty.FirstRegValue.SetBitsValue(7, 0, (ushort)value);
            }
        }

        /// <summary>
        /// 获取或设置错误系数G
        /// </summary>
        public int ErrGreenGain
        {
            get
            {
                return GreenProperty.FirstRegValue.GetBitsValue(7, 0);
            }
            set
            {
                GreenProperty.FirstRegValue = GreenProperty.FirstRegValue.SetBitsValue(7, 0, (ushort)value);
            }
        }

        /// <summary>
        /// 获取或设置错误系数B
        /// </summary>
        public int ErrBlueGain
        {
            get
            {
                return BlueProperty.FirstRegValue.GetBitsValue(7, 0);
            }
            set
            {
                BlueProperty.FirstRegValue = BlueProperty.FirstRegValue.SetBitsValue(7, 0, (ushort)value);
            }
        }

        /// <summary>
        /// 扩展属性Copy
        /// </summary>
        /// <param name="obj">目标对象</param>
        /// <returns>true：成功、false：失败</returns>
        public override bool CopyTo(object obj)
        {
            // A null or mismatched target returns false and is left untouched.
            if (obj == null)
            {
                return false;
            }

            if (!(obj is ChipSM16399RGBVExtendProperty))
            {
                return false;
            }

            ChipSM16399RGBVExtendProperty temp = (ChipSM16399RGBVExtendProperty)obj;

            // 基本参数
            temp.ScanType = ScanType;
            // Each assignment goes through the target's setters, so every register field is
            // written into the target's red, green and blue sets.
            temp.LittlePeriodCount = LittlePeriodCount;
            temp.LowGrayHighEn = LowGrayHighEn;
            temp.LowGrayHigh = LowGrayHigh;
            temp.SmartValue = SmartValue;
            temp.RefreshMagnificationP1 = RefreshMagnificationP1;
            temp.RefreshMagnificationP2 = RefreshMagnificationP2;
            temp.RefreshMagnificationP3 = RefreshMagnificationP3;
            temp.RefreshMagnificationR = RefreshMagnificationR;
            temp.LineScanGrayScale = LineScanGrayScale;
            // This flag is written into the target's virtual register 1.
            temp.SetGclkFreqPByMySelfToConfigfile = SetGclkFreqPByMySelfToConfigfile;

            // 扩展参数
            temp.ErrRedGain = ErrRedGain;
            temp.ErrGreenGain = ErrGreenGain;
            temp.ErrBlueGain = ErrBlueGain;
            // The color copies run in the order red, green, blue, virtual. Because of &&, a
            // failing copy skips the ones after it and returns false.
            return RedProperty.CopyTo(temp.RedProperty) && GreenProperty.CopyTo(temp.GreenProperty)
                && BlueProperty.CopyTo(temp.BlueProperty) && VRedProperty.CopyTo(temp.VRedProperty);
        }

        /// <summary>
        /// 扩展属性Copy
        /// </summary>
        /// <returns>克隆体</returns>
        public override object Clone()
        {
            // The new instance builds its own gain table in its constructor.
            ChipSM16399RGBVExtendProperty temp = new ChipSM16399RGBVExtendProperty();

            // If the copy fails, null is returned rather than a partly filled object.
            if (CopyTo(temp))
            {
                return temp;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 转换为数据数组
        /// 用于发送
        /// </summary>
        /// <param name="scanProperty">扫描板属性</param>
        /// <param name="data">输出数组</param>
        /// <returns>
        /// true：成功
        /// false：失败
        /// </returns>
        public override bool ToArray(ScanBoardProperty scanProperty, ref byte[] data)
        {
            // Computed before the length check, using integer division. For example, 128 × 4 / 1 =
            // 512. LowGrayHigh never reads 0, so the divisor is never zero.
            int gtRefreshConfig = this.LineScanGrayScale * this.LittlePeriodCount / this.LowGrayHigh;
            // The F0reg and F5reg bytes below come from this new instance, not from this object's
            // properties.
            ChipSM16399RGBVExtendProperty sm16399Prop = new ChipSM16399RGBVExtendProperty();

            // The buffer needs at least 512 bytes. The highest index written below is 0x168 = 360.
            if (data == null || data.Length < 512)
            {
                return false;
            }

            // The fixed 0x03 matches the DriverFunction value that the SM16399 chip info class
            // returns.
            data[35] = 0x03;

            //自定义灰度参数组0-5
            int gtPluseTD3Index = 0x8D; // 141
            // Writes three pairs at bytes 141, 143 and 145, each 0xAA followed by 0x00.
            for (int i = 0; i < 6; i += 2)
            {
                data[gtPluseTD3Index + i] = 0xAA;
                data[gtPluseTD3Index + i + 1] = 0x00;
            }
            //自定义灰度参数组6-11
            gtPluseTD3Index = 0xEA; // 234
            // Writes three pairs at bytes 234, 236 and 238, each 0xAA followed by 0x01.
            for (int i = 0; i < 6; i += 2)
            {
                data[gtPluseTD3Index + i] = 0xAA;
                data[gtPluseTD3Index + i + 1] = 0x01;
            }
            // Each color's F0reg byte is followed by the constant 0xF0, filling bytes 245..250.
            data[0xF5] = sm16399Prop.RedProperty.F0reg;   //245
            data[0xF6] = 0xF0;                          //246
            data[0xF7] = sm16399Prop.GreenProperty.F0reg; //247
            data[0xF8] = 0xF0;                          //248
            data[0xF9] = sm16399Prop.BlueProperty.F0reg;  //249
            data[0xFA] = 0xF0;                          //250

            // The low byte goes first: 512 puts 0x00 at 0x5D and 0x02 at 0x5E. Any bits above 16
            // are dropped.
            data[0x5D] = (byte)gtRefreshConfig;
            data[0x5E] = (byte)(gtRefreshConfig >> 8);

            data[0x158] = sm16399Prop.RedProperty.F5reg;  //344
            data[0x159] = 0xF5;                         //345
            data[0x15A] = sm16399Prop.GreenProperty.F5reg;//346
            data[0x15B] = 0xF5;                         //347
            data[0x15C] = sm16399Prop.GreenProperty.F5reg;//348
            data[0x15D] = 0xF5;                         //349

            // Flags are encoded as 0x55 for on and 0x00 for off.
            data[0x15E] = (byte)(this.LowGrayHighEn ? 0x55 : 0x00);    //350
            data[0x15F] = (byte)(this.SleepMode ? 0x55 : 0x00);        //351

            // The byte cast wraps 255 + 1 to 0. The default 127 is sent as 128.
            data[0x164] = (byte)(this.SmartValue + 1);                    //356 
            data[0x168] = (byte)(this.TakePhotosOptimization ? 0x5A : 0x00);//360

            return true;
        }

        /// <summary>
        /// 从数据数组转换为类
        /// 用于读取
        /// </summary>
        /// <param name="data">数组</param>
        /// <returns>
        /// true：成功
        /// false：失败
        /// </returns>
        public override bool FromArray(byte[] data, ref ScanBoardProperty scanProperty)
        {
            // Only the length is checked. No bytes are parsed, and scanProperty is left as it was.
            if (!(data.Length == MaxValueInfo.MAX_PARAMETER_TABLE_LEN))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 获取特殊寄存器组
        /// </summary>
        /// <returns>特殊字节组</returns>
        public byte[] GetSpecialGroupBytes()
        {
            // 注意，redProprety存放的是数据
            // GreenProperty存放的是偏移数据
            // BlueProperty存放的电流系数
            // VRedProperty存放的是虚拟红色，用于做其他用途
            byte[] ret = new byte[REG_LENGTH * 8];

            // Each register i takes 8 bytes: the red, green, blue and virtual ushorts, each low
            // byte first. Register 1 fills bytes 8..15, and 37 registers make 296 bytes.
            for (int i = 0; i < REG_LENGTH; i++)
            {
                ret[i * 8] = (byte)(RedProperty.RegisterArray[i]);
                ret[i * 8 + 1] = (byte)(RedProperty.RegisterArray[i] >> 8);

                ret[i * 8 + 2] = (byte)(GreenProperty.RegisterArray[i]);
                ret[i * 8 + 3] = (byte)(GreenProperty.RegisterArray[i] >> 8);

                ret[i * 8 + 4] = (byte)(BlueProperty.RegisterArray[i]);
                ret[i * 8 + 5] = (byte)(BlueProperty.RegisterArray[i] >> 8);

                ret[i * 8 + 6] = (byte)(VRedProperty.RegisterArray[i]);
                ret[i * 8 + 7] = (byte)(VRedProperty.RegisterArray[i] >> 8);
            }

            return ret;
        }

        /// <summary>
        /// 从特殊寄存器组解析到类
        /// </summary>
        /// <param name="data">特殊寄存器组字节</param>
        /// <returns>true：成功）false：失败</returns>
        public bool FromSpecialGroupBytes(byte[] data)
        {
            // Shorter input is rejected. Bytes beyond 296 are ignored.
            if (data == null || data.Length < REG_LENGTH * 8)
            {
                return false;
            }

            for (int i = 0; i < REG_LENGTH; i++)
            {
                // Rebuilds each ushort with its low byte first, the inverse of
                // GetSpecialGroupBytes, so a round trip restores all four arrays.
                RedProperty.RegisterArray[i] = (ushort)((data[i * 8]) | (data[i * 8 + 1] << 8));
                GreenProperty.RegisterArray[i] = (ushort)((data[i * 8 + 2]) | (data[i * 8 + 3] << 8));
                BlueProperty.RegisterArray[i] = (ushort)((data[i * 8 + 4]) | (data[i * 8 + 5] << 8));
                VRedProperty.RegisterArray[i] = (ushort)((data[i * 8 + 6]) | (data[i * 8 + 7] << 8));
            }

            return true;
        }

        /// <summary>
        /// 将类里的参数赋值到寄存器数组
        /// </summary>
        /// <param name="index">寄存器数组的索引</param>
        /// <param name="lIndex">从哪一位开始设置，包括此位</param>
        /// <param name="rIndex">从哪一位结束设置，包括此位</param>
        /// <param name="value">要设置的值</param>
        private void SetRegValue(int index, byte lIndex, byte rIndex, int value)
        {
            // The virtual set is never written here, so its flags change only through direct
            // writes to VRedProperty.
            RedProperty.RegisterArray[index] = RedProperty.RegisterArray[index].SetBitsValue(lIndex, rIndex, (ushort)value);
            GreenProperty.RegisterArray[index] = GreenProperty.RegisterArray[index].SetBitsValue(lIndex, rIndex, (ushort)value);
            BlueProperty.RegisterArray[index] = BlueProperty.RegisterArray[index].SetBitsValue(lIndex, rIndex, (ushort)value);
        }

        /// <summary>
        /// 获取特殊组的字节
        /// </summary>
        /// <param name="index">0-19</param>
        /// <returns>字节数组</returns>
        public byte[] GetGroupBytes(int index)
        {
            // Returns 6 bytes for one register: red, green and blue, each low byte first. The
            // virtual set is left out, and the index is not range-checked here.
            byte[] ret = new byte[6];
            ret[0] = (byte)(RedProperty.RegisterArray[index]);
            ret[1] = (byte)(RedProperty.RegisterArray[index] >> 8);
            ret[2] = (byte)(GreenProperty.RegisterArray[index]);
            ret[3] = (byte)(GreenProperty.RegisterArray[index] >> 8);
            ret[4] = (byte)(BlueProperty.RegisterArray[index]);
            ret[5] = (byte)(BlueProperty.RegisterArray[index] >> 8);

            return ret;
        }


        /// <summary>
        /// 设置寄存器默认值
        /// </summary>
        public override void SetChipRegisterDefaultValue()
        {
            // Sets defaults for registers 0..36 in order. The property setters change only bits
            // within the low byte, so the high byte set here survives later edits. Calls with
            // three values give per-color defaults, as for register 5.
            SetRegDefaultValue(0, 0x023F);
            SetRegDefaultValue(1, 0x037F);
            SetRegDefaultValue(2, 0x0401);
            SetRegDefaultValue(3, 0x0563);
            SetRegDefaultValue(4, 0x0601);
            SetRegDefaultValue(5, 0x0702, 0x070C, 0x0719);
            SetRegDefaultValue(6, 0x0820);
            SetRegDefaultValue(7, 0x0998, 0x0998, 0x09D8);
            SetRegDefaultValue(8, 0x0A82);
            SetRegDefaultValue(9, 0x0B1C);
            SetRegDefaultValue(10, 0x0C0A, 0x0C32, 0x0C67);
            SetRegDefaultValue(11, 0x0D04);
            SetRegDefaultValue(12, 0x0E05);
            SetRegDefaultValue(13, 0x0FCC);
            SetRegDefaultValue(14, 0x1000);
            SetRegDefaultValue(15, 0x1104, 0x111E, 0x1150);
            SetRegDefaultValue(16, 0x1200);
            SetRegDefaultValue(17, 0x1303, 0x1302, 0x1303);
            SetRegDefaultValue(18, 0x1414, 0x1412, 0x1422);
            SetRegDefaultValue(19, 0x1500);
            SetRegDefaultValue(20, 0x1668);
            SetRegDefaultValue(21, 0x1700);
            SetRegDefaultValue(22, 0x1821, 0x1831, 0x1842);
            SetRegDefaultValue(23, 0x192C, 0x192A, 0x191A);
            SetRegDefaultValue(24, 0x1A08, 0x1A06, 0x1A05);
            SetRegDefaultValue(25, 0x1B04, 0x1B03, 0x1B03);
            SetRegDefaultValue(26, 0x1C24, 0x1C23, 0x1C23);
            SetRegDefaultValue(27, 0x1DAC, 0x1DAA, 0x1DAA);
            SetRegDefaultValue(28, 0x1E00);
            SetRegDefaultValue(29, 0x1F04);
            SetRegDefaultValue(30, 0x2000);
            SetRegDefaultValue(31, 0x2201);
            SetRegDefaultValue(32, 0x8000);
            SetRegDefaultValue(33, 0x8100);
            SetRegDefaultValue(34, 0x8200);
            SetRegDefaultValue(35, 0xF003);
            SetRegDefaultValue(36, 0xF500);

            // Only register 1 of the virtual set gets a default here. The value 0x0300 leaves both
            // the advanced-mode and gclk flags clear.
            VRedProperty.RegisterArray[1] = 0x0300;
            // With FirstRegValue 0x1620, each error gain reads as 32.
            RedProperty.FirstRegValue = 0x1620;
            GreenProperty.FirstRegValue = 0x1620;
            BlueProperty.FirstRegValue = 0x1620;
        }

        /// <summary>
        /// 设置48P级联芯片寄存器的值（三色相同）
        /// </summary>
        /// <param name="index">索引</param>
        /// <param name="val">值</param>
        public void SetRegDefaultValue(int index, ushort val)
        {
            // Neither overload writes the virtual set.
            RedProperty.RegisterArray[index] = val;
            GreenProperty.RegisterArray[index] = val;
            BlueProperty.RegisterArray[index] = val;
        }

        /// <summary>
        /// 设置48P级联芯片寄存器的值
        /// </summary>
        /// <param name="index">索引</param>
        /// <param name="redRegValue">红色值</param>
        /// <param name="greenRegValue">绿色值</param>
        /// <param name="blueRegValue">蓝色值</param>
        public void SetRegDefaultValue(int index, ushort redRegValue, ushort greenRegValue, ushort blueRegValue)
        {
            RedProperty.RegisterArray[index] = redRegValue;
            GreenProperty.RegisterArray[index] = greenRegValue;
            BlueProperty.RegisterArray[index] = blueRegValue;
        }
    }
}
