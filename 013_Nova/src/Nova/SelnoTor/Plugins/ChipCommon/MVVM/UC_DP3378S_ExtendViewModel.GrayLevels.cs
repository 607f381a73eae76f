/*
 * Maps DP3378S settings on the view model to bit fields of the register list and back: external
 * resistance and current gain, low-gray enhancement, gray level, black-screen energy saving and
 * channel open speed. Many setters skip unchanged values, build UCPropertyNotifyModel entries that
 * name a register index, a colour channel and a bit range, and hand them to UCPropertyNotify. The
 * read paths take bit fields straight from RegisterList. ColorTemperatureEnable picks the layout:
 * when set, each colour uses its own channel of shared registers; when clear, green and blue use
 * blocks placed 31 and 62 registers after red's (6, 37, 68; 9, 40, 71; 17, 48, 79). The save
 * methods compute a gain, turn it into two register values through an external calculation, and
 * write those into RegisterList directly.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Log;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Nova.DMLayer.Common;
using Nova.SampleFrameWork.Common;
using Nova.SampleFrameWork.UI.Wpf;
using ThirdGenProtocolLib;

namespace Nova.SelnoTor.Plugins.ChipCommon.MVVM
{
    public partial class UC_DP3378S_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {

        /// <summary>
        /// Stores a resistance as an integer part and three decimal digits across two registers.
        /// reg1 holds the integer part in bits 7..0 and the tenths in bits 15..8; reg2 holds the
        /// hundredths in bits 7..0 and the thousandths in bits 15..8. For 2.345 the fraction rounds
        /// to 345, which gives fields 2, 3, 4 and 5. ReadResistanceFromVirtualRegisters reverses
        /// the split.
        /// </summary>
        private void UpdateResistanceVirtualRegisters(RGBType rgbType, int reg1, int reg2, float resistancevalue)
        {
            // Nothing is reported when RegisterList is null or empty, even though the split itself
            // never reads the list.
            if (RegisterList == null || RegisterList.Count <= 0)
            {
                return;
            }
            int int_part = (int)resistancevalue;
            // Scales the fraction to thousandths. Math.Round absorbs float error, such as 344.99
            // instead of 345, before the digits are taken.
            int thousand_part = (int)Math.Round(resistancevalue * 1000 % 1000);
            int hundred_part = thousand_part / 100;
            int ten_part = (thousand_part / 10) % 10;
            int unit_part = thousand_part % 10;
            List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
            list.Add(new UCPropertyNotifyModel() { Index = reg1, RGBType = rgbType, StartBitIndex = 7, EndBitIndex = 0, Value = int_part });
            list.Add(new UCPropertyNotifyModel() { Index = reg1, RGBType = rgbType, StartBitIndex = 15, EndBitIndex = 8, Value = hundred_part });
            list.Add(new UCPropertyNotifyModel() { Index = reg2, RGBType = rgbType, StartBitIndex = 7, EndBitIndex = 0, Value = ten_part });
            list.Add(new UCPropertyNotifyModel() { Index = reg2, RGBType = rgbType, StartBitIndex = 15, EndBitIndex = 8, Value = unit_part });
            // One call carries all four fields, so listeners receive the whole value together.
            UCPropertyNotify?.Invoke(list);
        }

        /// <summary>
        /// Rebuilds a resistance from the V channel of two registers laid out as
        /// UpdateResistanceVirtualRegisters writes them. Fields 2, 3, 4 and 5 give 2 + 0.3 + 0.04 +
        /// 0.005 = 2.345, within float rounding. Returns 0 when RegisterList is null or empty.
        /// </summary>
        private float ReadResistanceFromVirtualRegisters(int reg1,int reg2)
        {
            if (RegisterList == null || RegisterList.Count <= 0)
            {
                return 0;
            }
            int int_part = (int)(UIntOperation.GetBitsValue(RegisterList[reg1].V, 7, 0));
            int hundred_part = (int)(UIntOperation.GetBitsValue(RegisterList[reg1].V, 15, 8));
            int ten_part = (int)(UIntOperation.GetBitsValue(RegisterList[reg2].V, 7, 0));
            int unit_part = (int)(UIntOperation.GetBitsValue(RegisterList[reg2].V, 15, 8));

            float resistanceValue = int_part + hundred_part * 0.1f + ten_part * 0.01f + unit_part * 0.001f;
            return resistanceValue;
        }

        /// <summary>
        /// 保存外部电阻 红
        /// </summary>
        private void SaveResistanceRed()
        {
            if (RegisterList == null || RegisterList.Count <= 0)
            {
                return;
            }
            // The inflection point level, bits 7..5 of register 9 on the red channel, is an input
            // to the register calculation. Red reads it from register 9 in both modes.
            byte inflectPointLevel = (byte)UIntOperation.GetBitsValue(RegisterList[9].R, 7, 5);
            int register08 = 0;
            int register0f = 0;
            // Gain is 18.6 / resistance * resistor gain * 0.01, shown in mA with two decimals. A
            // resistance of 2.0 with a gain of 100 gives 18.6 / 2 * 100 * 0.01 = 9.30 mA. A zero
            // resistance gives an infinite double, not an exception.
            double gaincacl = (18.6 / RResistance) * RResistorGain * 0.01;
            RCurOutput = gaincacl.ToString("f2") + "mA";

            // Fills register08 and register0f. If the calculation throws, both stay 0 and zeros
            // are written below.
            CallDllToReg(ref register08, ref register0f, gaincacl, inflectPointLevel);
            //彩温电位计二合一的寄存器
            if (ColorTemperatureEnable)
            {
                // With colour temperature on, only the red channel of registers 6 and 13 changes.
                // Green and blue keep the values their own save methods wrote.
                RegisterList[6].R = UIntOperation.SetBitsValue(RegisterList[6].R, 7, 0, (uint)(byte)register08);
                RegisterList[13].R = UIntOperation.SetBitsValue(RegisterList[13].R, 4, 0, (uint)(byte)register0f);
            }
            else
            {
                // Otherwise red's result fills all three channels of registers 6 and 13. The low
                // byte of register08 goes to bits 7..0, and register0f goes to bits 4..0.
                RegisterList[6].R = UIntOperation.SetBitsValue(RegisterList[6].R, 7, 0, (uint)(byte)register08);
                RegisterList[6].G = UIntOperation.SetBitsValue(RegisterList[6].G, 7, 0, (uint)(byte)register08);
                RegisterList[6].B = UIntOperation.SetBitsValue(RegisterList[6].B, 7, 0, (uint)(byte)register08);
                RegisterList[13].R = UIntOperation.SetBitsValue(RegisterList[13].R, 4, 0, (uint)(byte)register0f);
                RegisterList[13].G = UIntOperation.SetBitsValue(RegisterList[13].G, 4, 0, (uint)(byte)register0f);
                RegisterList[13].B = UIntOperation.SetBitsValue(RegisterList[13].B, 4, 0, (uint)(byte)register0f);
            }

        }

        /// <summary>
        /// 保存外部电阻 绿
        /// </summary>
        private void SaveResistanceGreen()
        {
            if (RegisterList == null || RegisterList.Count <= 0)
            {
                return;
            }
            int register08 = 0;
            int register0f = 0;
            // Uses the same gain formula as red, with the green resistance and the green resistor
            // gain.
            double gaincacl = (18.6 / GResistance) * GResistorGain * 0.01;
            GCurOutput = gaincacl.ToString("f2") + "mA";
            if (ColorTemperatureEnable)
            {
                // With colour temperature on, green shares registers 6, 9 and 13 with red but uses
                // their G channel.
                byte inflectPointLevel = (byte)UIntOperation.GetBitsValue(RegisterList[9].G, 7, 5);
                CallDllToReg(ref register08, ref register0f, gaincacl, inflectPointLevel);
                RegisterList[6].G = UIntOperation.SetBitsValue(RegisterList[6].G, 7, 0, (uint)(byte)register08);
                RegisterList[13].G = UIntOperation.SetBitsValue(RegisterList[13].G, 4, 0, (uint)(byte)register0f);
            }
            else
            {
                // Otherwise green uses its own block, 31 registers above red's: the inflection
                // level comes from register 40, and the results fill all channels of registers 37
                // and 44.
                byte inflectPointLevel = (byte)UIntOperation.GetBitsValue(RegisterList[40].G, 7, 5);
                CallDllToReg(ref register08, ref register0f, gaincacl, inflectPointLevel);
                RegisterList[37].R = UIntOperation.SetBitsValue(RegisterList[37].R, 7, 0, (uint)(byte)register08);
                RegisterList[37].G = UIntOperation.SetBitsValue(RegisterList[37].G, 7, 0, (uint)(byte)register08);
                RegisterList[37].B = UIntOperation.SetBitsValue(RegisterList[37].B, 7, 0, (uint)(byte)register08);
                RegisterList[44].R = UIntOperation.SetBitsValue(RegisterList[44].R, 4, 0, (uint)(byte)register0f);
                RegisterList[44].G = UIntOperation.SetBitsValue(RegisterList[44].G, 4, 0, (uint)(byte)register0f);
                RegisterList[44].B = UIntOperation.SetBitsValue(RegisterList[44].B, 4, 0, (uint)(byte)register0f);
            }
        }

        /// <summary>
        /// 保存外部电阻 蓝
        /// </summary>
        private void SaveResistanceBlue()
        {
            if (RegisterList == null || RegisterList.Count <= 0)
            {
                return;
            }
            int register08 = 0;
            int register0f = 0;
            // Uses the same gain formula as red, with the blue resistance and the blue resistor
            // gain.
            double gaincacl = (18.6 / BResistance) * BResistorGain * 0.01;
            BCurOutput = gaincacl.ToString("f2") + "mA";
            if (ColorTemperatureEnable)
            {
                // With colour temperature on, blue uses the B channel of the shared registers 6, 9
                // and 13.
                byte inflectPointLevel = (byte)UIntOperation.GetBitsValue(RegisterList[9].B, 7, 5);
                CallDllToReg(ref register08, ref register0f, gaincacl, inflectPointLevel);
                RegisterList[6].B = UIntOperation.SetBitsValue(RegisterList[6].B, 7, 0, (uint)(byte)register08);
                RegisterList[13].B = UIntOperation.SetBitsValue(RegisterList[13].B, 4, 0, (uint)(byte)register0f);
            }
            else
            {
                // Otherwise blue uses the block 62 registers above red's: the inflection level
                // comes from register 71, and the results fill all channels of registers 68 and
                // 75.
                byte inflectPointLevel = (byte)UIntOperation.GetBitsValue(RegisterList[71].B, 7, 5);
                CallDllToReg(ref register08, ref register0f, gaincacl, inflectPointLevel);
                RegisterList[68].R = UIntOperation.SetBitsValue(RegisterList[68].R, 7, 0, (uint)(byte)register08);
                RegisterList[68].G = UIntOperation.SetBitsValue(RegisterList[68].G, 7, 0, (uint)(byte)register08);
                RegisterList[68].B = UIntOperation.SetBitsValue(RegisterList[68].B, 7, 0, (uint)(byte)register08);
                RegisterList[75].R = UIntOperation.SetBitsValue(RegisterList[75].R, 4, 0, (uint)(byte)register0f);
                RegisterList[75].G = UIntOperation.SetBitsValue(RegisterList[75].G, 4, 0, (uint)(byte)register0f);
                RegisterList[75].B = UIntOperation.SetBitsValue(RegisterList[75].B, 4, 0, (uint)(byte)register0f);
            }
        }

        /// <summary>
        /// Calls IGAIN_REG_CALCULATION with the chip name "DP3378S", the gain and the inflection
        /// level, and receives the two register values by ref. Any exception is logged at Error
        /// level and swallowed, so reg08 and reg0f keep the values the caller passed in.
        /// </summary>
        private void CallDllToReg(ref int reg08, ref int reg0f, double gaincacl, byte inflectPointLevel)
        {
            try
            {
                IGAIN_REG_CALCULATION(ref reg08, ref reg0f, "DP3378S", gaincacl, inflectPointLevel);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo()
                {
                    Caption = "UC_DP3378S_ExtendViewModel.CallDllToReg",
                    Content = $"调用德普excel_dll IGAIN_REG_CALCULATION失败, ex = {ex}",
                    ErrLevel = ErrLevel.Error
                });
            }
        }

        /// <summary>
        /// 调用读U盘中的寄存器值 需要刷新UI
        /// </summary>
        private void UpDataIsExternalResistor(List<global::ChipCommon.Model.Register> registers)
        {
            // Current gains are refreshed from the registers argument only when IsExternalResistor
            // is 0. Each 8-bit field is turned into a UI value by RegValueToUICurrentValue.
            if (IsExternalResistor == 0)
            {
                if (ColorTemperatureEnable)
                {
                    RCurrentGain = RegValueToUICurrentValue((ushort)UIntOperation.GetBitsValue(registers[6].R, 7, 0));
                    GCurrentGain = RegValueToUICurrentValue((ushort)UIntOperation.GetBitsValue(registers[6].G, 7, 0));
                    BCurrentGain = RegValueToUICurrentValue((ushort)UIntOperation.GetBitsValue(registers[6].B, 7, 0));
                }
                else
                {
                    // Without colour temperature, each colour reads its own block: red from 6,
                    // green from 37, blue from 68.
                    RCurrentGain = RegValueToUICurrentValue((ushort)UIntOperation.GetBitsValue(registers[6].R, 7, 0));
                    GCurrentGain = RegValueToUICurrentValue((ushort)UIntOperation.GetBitsValue(registers[37].G, 7, 0));
                    BCurrentGain = RegValueToUICurrentValue((ushort)UIntOperation.GetBitsValue(registers[68].B, 7, 0));
                }
            }

            // Resistances come from RegisterList through ReadResistanceFromVirtualRegisters, not
            // from the registers argument. The resistor gains below read the low byte of the V
            // channel of the argument's registers 7, 8 and 9.
            RResistance = ReadResistanceFromVirtualRegisters(17, 18);
            GResistance = ReadResistanceFromVirtualRegisters(19, 20);
            BResistance = ReadResistanceFromVirtualRegisters(21, 22);
            RResistorGain = (byte)UIntOperation.GetBitsValue(registers[7].V, 7, 0);
            GResistorGain = (byte)UIntOperation.GetBitsValue(registers[8].V, 7, 0);
            BResistorGain = (byte)UIntOperation.GetBitsValue(registers[9].V, 7, 0);
        }

        /// <summary>
        /// Maps a UI current value to a register value in four segments, each ending at a 64-step
        /// boundary: 0..38 to 25..63, 39..70 to 96..127, 71..91 to 171..191, and 92 upward to 240
        /// upward. UI 50 falls in the second segment and gives 50 + 57 = 107.
        /// </summary>
        private static ushort UICurrentValueToRegValue(ushort current)
        {
            if (current <= 38)
                return (ushort)(current + 25);
            else if (current <= 70)
                return (ushort)(current + 57);
            else if (current <= 91)
                return (ushort)(current + 100);
            else
                return (ushort)(current + 148);
        }

        /// <summary>
        /// Reverses UICurrentValueToRegValue, choosing the offset by register range: 0..63,
        /// 64..127, 128..191, and above. Register 107 gives 107 - 57 = 50.
        /// </summary>
        private static ushort RegValueToUICurrentValue(ushort current)
        {
            if (current <= 63)
                return (ushort)(current - 25);
            else if (current <= 127)
                return (ushort)(current - 57);
            else if (current <= 191)
                return (ushort)(current - 100);
            else
                return (ushort)(current - 148);
        }

        /// <summary>
        /// Red low-gray enhancement flag. The last argument is the register red uses when colour
        /// temperature is off; green uses 39 and blue uses 70.
        /// </summary>
        public bool LowGrayDisplayEnhanceR
        {
            get { return _lowGrayDisplayEnhanceR; }
            set
            {
                if (value == _lowGrayDisplayEnhanceR)
                {
                    return;
                }
                _lowGrayDisplayEnhanceR = value;
                UpdateRegister(RGBType.R, value, 8);
                RaisePropertyChanged("LowGrayDisplayEnhanceR");
            }
        }

        public bool LowGrayDisplayEnhanceG
        {
            get { return _lowGrayDisplayEnhanceG; }
            set
            {
                if (value == _lowGrayDisplayEnhanceG)
                {
                    return;
                }
                _lowGrayDisplayEnhanceG = value;
                UpdateRegister(RGBType.G, value, 39);
                RaisePropertyChanged("LowGrayDisplayEnhanceG");
            }
        }

        public bool LowGrayDisplayEnhanceB
        {
            get { return _lowGrayDisplayEnhanceB; }
            set
            {
                if (value == _lowGrayDisplayEnhanceB)
                {
                    return;
                }
                _lowGrayDisplayEnhanceB = value;
                UpdateRegister(RGBType.B, value, 70);
                RaisePropertyChanged("LowGrayDisplayEnhanceB");
            }
        }

        /// <summary>
        /// Sends bit 0 of one register, as 1 for true and 0 for false. With colour temperature on,
        /// this is register 8 in the given channel. Otherwise it is the colour's own register,
        /// step, on all three channels at once, so each colour owns a whole register.
        /// </summary>
        private void UpdateRegister(RGBType rgbType, bool value, int step)
        {
            List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>();
            if (ColorTemperatureEnable)
            {
                list.Add(new UCPropertyNotifyModel() { Index = 8, RGBType = rgbType, StartBitIndex = 0, EndBitIndex = 0, Value = value ? 1 : 0 });
            }
            else
            {
                list.Add(new UCPropertyNotifyModel() { Index = step, RGBType = RGBType.RGB, StartBitIndex = 0, EndBitIndex = 0, Value = value ? 1 : 0 });
            }
            UCPropertyNotify?.Invoke(list);
        }

        /// <summary>
        /// Has no unchanged-value check, so every assignment clamps and splits again. The limit
        /// test uses the cached _maxGrayLevel, while the cap itself comes from the MaxGrayLevel
        /// getter, which recomputes from the registers. Negative values are not clamped.
        /// </summary>
        public int GrayLevelR
        {
            get { return _grayLevelR; }
            set
            {
                _grayLevelR = value;
                if (_grayLevelR > this._maxGrayLevel)
                {
                    _grayLevelR = MaxGrayLevel;
                }
                // The level is split into fields of registers 17, 20, 21 and 22. Bits 5..0 go
                // first, then bits 6, 7 and 8, each as the lowest bit of a shifted value. For 300
                // the parts are 44, 4, 2 and 1, whose lowest bits are 0, 0 and 1. Each part setter
                // skips unchanged values, so only changed fields are reported. The clamped level
                // is split from a local copy, because each part setter rebuilds _grayLevelR from
                // the registers.
                int level = _grayLevelR;
                GrayLevelR1 = (byte)(level & 0x3f);
                GrayLevelR2 = (byte)(level >> 6);
                GrayLevelR3 = (byte)(level >> 7);
                GrayLevelR4 = (byte)(level >> 8);
                RaisePropertyChanged("GrayLevelR");

            }
        }
        /// <summary>
        /// Sets bits 5..0 of the red gray level. The second RegisterSetting argument, 17, is the
        /// same for every colour, while the last argument (17, 48, 79 for R, G, B) matches the
        /// registers SetGrayLevel reads in each mode. After reporting, the setter rebuilds
        /// _grayLevelR from RegisterList and raises GrayLevelR, not GrayLevelR1.
        /// </summary>
        public int GrayLevelR1
        {
            get { return _grayLevelR1; }
            set
            {
                if (_grayLevelR1 == value) return;
                _grayLevelR1 = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 17, RGBType.R, 5, 0, 17));
                SetGrayLevel(RGBType.R);
                RaisePropertyChanged("GrayLevelR");
            }
        }
        /// <summary>
        /// Bit 6 of the level, sent to bit 3 of register 20. The last argument is 51 for green and
        /// 82 for blue.
        /// </summary>
        public int GrayLevelR2
        {
            get { return _grayLevelR2; }
            set
            {
                if (_grayLevelR2 == value) return;
                _grayLevelR2 = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 20, RGBType.R, 3, 3, 20));
                SetGrayLevel(RGBType.R);
                RaisePropertyChanged("GrayLevelR");
            }
        }
        /// <summary>
        /// Bit 7 of the level, sent to bit 2 of register 21. The last argument is 52 for green and
        /// 83 for blue.
        /// </summary>
        public int GrayLevelR3
        {
            get { return _grayLevelR3; }
            set
            {
                if (_grayLevelR3 == value) return;
                _grayLevelR3 = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 21, RGBType.R, 2, 2, 21));
                SetGrayLevel(RGBType.R);
                RaisePropertyChanged("GrayLevelR");
            }
        }
        /// <summary>
        /// Bit 8 of the level, sent to bit 4 of register 22. The last argument is 53 for green and
        /// 84 for blue.
        /// </summary>
        public int GrayLevelR4
        {
            get { return _grayLevelR4; }
            set
            {
                if (_grayLevelR4 == value) return;
                _grayLevelR4 = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 22, RGBType.R, 4, 4, 22));
                SetGrayLevel(RGBType.R);
                RaisePropertyChanged("GrayLevelR");
            }
        }

        /// <summary>
        /// Clamps and splits the same way as GrayLevelR, except that both the limit test and the
        /// cap use the MaxGrayLevel getter.
        /// </summary>
        public int GrayLevelG
        {
            get { return _grayLevelG; }
            set
            {
                _grayLevelG = value;
                if (_grayLevelG > this.MaxGrayLevel)
                {
                    _grayLevelG = MaxGrayLevel;
                }
                int level = _grayLevelG;
                GrayLevelG1 = (byte)(level & 0x3f);
                GrayLevelG2 = (byte)(level >> 6);
                GrayLevelG3 = (byte)(level >> 7);
                GrayLevelG4 = (byte)(level >> 8);
                RaisePropertyChanged("GrayLevelG");
            }
        }
        /// <summary>
        /// Green parts use the same bit fields as red. Their last RegisterSetting arguments are 48,
        /// 51, 52 and 53.
        /// </summary>
        public int GrayLevelG1
        {
            get { return _grayLevelG1; }
            set
            {
                if (_grayLevelG1 == value) return;
                _grayLevelG1 = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 17, RGBType.G, 5, 0, 48));
                SetGrayLevel(RGBType.G);
                RaisePropertyChanged("GrayLevelG");
            }
        }
        public int GrayLevelG2
        {
            get { return _grayLevelG2; }
            set
            {
                if (_grayLevelG2 == value) return;
                _grayLevelG2 = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 20, RGBType.G, 3, 3, 51));
                SetGrayLevel(RGBType.G);
                RaisePropertyChanged("GrayLevelG");
            }
        }
        public int GrayLevelG3
        {
            get { return _grayLevelG3; }
            set
            {
                if (_grayLevelG3 == value) return;
                _grayLevelG3 = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 21, RGBType.G, 2, 2, 52));
                SetGrayLevel(RGBType.G);
                RaisePropertyChanged("GrayLevelG");
            }
        }
        public int GrayLevelG4
        {
            get { return _grayLevelG4; }
            set
            {
                if (_grayLevelG4 == value) return;
                _grayLevelG4 = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 22, RGBType.G, 4, 4, 53));
                SetGrayLevel(RGBType.G);
                RaisePropertyChanged("GrayLevelG");
            }
        }

        /// <summary>
        /// Works like GrayLevelG, for the blue channel.
        /// </summary>
        public int GrayLevelB
        {
            get { return _grayLevelB; }
            set
            {
                _grayLevelB = value;
                if (_grayLevelB > this.MaxGrayLevel)
                {
                    _grayLevelB = MaxGrayLevel;
                }
                int level = _grayLevelB;
                GrayLevelB1 = (byte)(level & 0x3f);
                GrayLevelB2 = (byte)(level >> 6);
                GrayLevelB3 = (byte)(level >> 7);
                GrayLevelB4 = (byte)(level >> 8);
                RaisePropertyChanged("GrayLevelB");
            }
        }
        /// <summary>
        /// Blue parts use the same bit fields as red. Their last RegisterSetting arguments are 79,
        /// 82, 83 and 84.
        /// </summary>
        public int GrayLevelB1
        {
            get { return _grayLevelB1; }
            set
            {
                if (_grayLevelB1 == value) return;
                _grayLevelB1 = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 17, RGBType.B, 5, 0, 79));
                SetGrayLevel(RGBType.B);
                RaisePropertyChanged("GrayLevelB");
            }
        }
        public int GrayLevelB2
        {
            get { return _grayLevelB2; }
            set
            {
                if (_grayLevelB2 == value) return;
                _grayLevelB2 = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 20, RGBType.B, 3, 3, 82));
                SetGrayLevel(RGBType.B);
                RaisePropertyChanged("GrayLevelB");
            }
        }
        public int GrayLevelB3
        {
            get { return _grayLevelB3; }
            set
            {
                if (_grayLevelB3 == value) return;
                _grayLevelB3 = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 21, RGBType.B, 2, 2, 83));
                SetGrayLevel(RGBType.B);
                RaisePropertyChanged("GrayLevelB");
            }
        }
        public int GrayLevelB4
        {
            get { return _grayLevelB4; }
            set
            {
                if (_grayLevelB4 == value) return;
                _grayLevelB4 = value;
                UCPropertyNotify?.Invoke(RegisterSetting(value, 22, RGBType.B, 4, 4, 84));
                RaisePropertyChanged("GrayLevelB");
            }
        }
        /// <summary>
        /// Rebuilds one colour's cached level from RegisterList as field + bit * 64 + bit * 128 +
        /// bit * 256. Fields 44, 0, 0 and 1 give 44 + 256 = 300. Only the backing field changes;
        /// the callers raise the notification.
        /// </summary>
        private void SetGrayLevel(RGBType rGBType)
        {
            switch (rGBType)
            {
                // Red always reads registers 17, 20, 21 and 22, since those are its registers in
                // both modes.
                case RGBType.R:
                    _grayLevelR = (int)(UIntOperation.GetBitsValue(RegisterList[17].R, 5, 0) +
                                         UIntOperation.GetBitsValue(RegisterList[20].R, 3, 3) * 64 +
                                         UIntOperation.GetBitsValue(RegisterList[21].R, 2, 2) * 128 +
                                         UIntOperation.GetBitsValue(RegisterList[22].R, 2, 2) * 256);
                    break;
                case RGBType.G:
                    // Green reads the G channel of the shared registers when colour temperature is
                    // on, and its own block 48, 51, 52, 53 when it is off.
                    if (ColorTemperatureEnable)
                    {
                        _grayLevelG = (int)(UIntOperation.GetBitsValue(RegisterList[17].G, 5, 0) +
                                             UIntOperation.GetBitsValue(RegisterList[20].G, 3, 3) * 64 +
                                             UIntOperation.GetBitsValue(RegisterList[21].G, 2, 2) * 128 +
                                             UIntOperation.GetBitsValue(RegisterList[22].G, 2, 2) * 256);
                    }
                    else
                    {
                        _grayLevelG = (int)(UIntOperation.GetBitsValue(RegisterList[48].G, 5, 0) +
                                             UIntOperation.GetBitsValue(RegisterList[51].G, 3, 3) * 64 +
                                             UIntOperation.GetBitsValue(RegisterList[52].G, 2, 2) * 128 +
                                             UIntOperation.GetBitsValue(RegisterList[53].G, 2, 2) * 256);
                    }
                    break;
                case RGBType.B:
                    // Blue switches the same way, between the shared registers and its own block
                    // 79, 82, 83, 84.
                    if (ColorTemperatureEnable)
                    {
                        _grayLevelB = (int)(UIntOperation.GetBitsValue(RegisterList[17].B, 5, 0) +
                                             UIntOperation.GetBitsValue(RegisterList[20].B, 3, 3) * 64 +
                                             UIntOperation.GetBitsValue(RegisterList[21].B, 2, 2) * 128 +
                                             UIntOperation.GetBitsValue(RegisterList[22].B, 2, 2) * 256);
                    }
                    else
                    {
                        _grayLevelB = (int)(UIntOperation.GetBitsValue(RegisterList[79].B, 5, 0) +
                                             UIntOperation.GetBitsValue(RegisterList[82].B, 3, 3) * 64 +
                                             UIntOperation.GetBitsValue(RegisterList[83].B, 2, 2) * 128 +
                                             UIntOperation.GetBitsValue(RegisterList[84].B, 2, 2) * 256);
                    }
                    break;
            }
        }

        /// <summary>
        /// The getter recomputes from the red channel: bits 6..0 of register 2, plus bit 3 of
        /// register 18 with weight 128, plus bits 7..5 of register 22 with weight 256, then integer
        /// division by 4. Fields 100, 1 and 2 give (100 + 128 + 512) / 4 = 185, and the largest
        /// possible result is 2047 / 4 = 511. A value set through the setter lasts only until the
        /// next read, which overwrites _maxGrayLevel.
        /// </summary>
        public int MaxGrayLevel
        {
            get
            {
                _maxGrayLevel =
                    (int)(UIntOperation.GetBitsValue(RegisterList[2].R, 6, 0) + UIntOperation.GetBitsValue(RegisterList[18].R, 3, 3) * 128 + UIntOperation.GetBitsValue(RegisterList[22].R, 7, 5) * 256) / 4;
                return _maxGrayLevel;
            }
            set
            {
                _maxGrayLevel = value;
                RaisePropertyChanged("MaxGrayLevel");
            }
        }

        /// <summary>
        /// Toggling the flag sends the level field again; turning it off writes 0.
        /// </summary>
        public bool BlackScreenEnergySavingEnable
        {
            get { return _blackScreenEnergySavingEnable; }
            set
            {
                if (value == this._blackScreenEnergySavingEnable)
                {
                    return;
                }
                _blackScreenEnergySavingEnable = value;
                UpdateBlackScreenEnergySaving();
                RaisePropertyChanged("BlackScreenEnergySavingEnable");
            }
        }
        /// <summary>
        /// Only stores the flag and notifies; no register is written here.
        /// </summary>
        public bool BlackScreenEnergySavingContraryEnable
        {
            get { return _blackScreenEnergySavingContraryEnable; }
            set
            {
                if (value == this._blackScreenEnergySavingContraryEnable)
                {
                    return;
                }
                _blackScreenEnergySavingContraryEnable = value;
                RaisePropertyChanged("BlackScreenEnergySavingContraryEnable");
            }

        }
        /// <summary>
        /// The level reaches the register only through UpdateBlackScreenEnergySaving, so changing
        /// it while the feature is disabled still writes 0.
        /// </summary>
        public int BlackScreenEnergySaving
        {
            get { return _blackScreenEnergySaving; }
            set
            {
                if (value == _blackScreenEnergySaving) return;
                _blackScreenEnergySaving = value;
                UpdateBlackScreenEnergySaving();
                RaisePropertyChanged("BlackScreenEnergySaving");
            }

        }
        /// <summary>
        /// Writes bits 5..4 of register 10 on all channels: 0 when disabled, otherwise level + 1,
        /// so level 0 becomes 1 and level 2 becomes 3. The same index 10 appears with bit 2 and bit
        /// 3 in the open-speed methods below.
        /// </summary>
        private void UpdateBlackScreenEnergySaving()
        {
            List<UCPropertyNotifyModel> list = new List<UCPropertyNotifyModel>()
            {
                new UCPropertyNotifyModel(){Index=10,RGBType=RGBType.RGB,StartBitIndex=5,EndBitIndex=4,Value= BlackScreenEnergySavingEnable?(BlackScreenEnergySaving+1):0 },
            };
            UCPropertyNotify?.Invoke(list);
        }

        /// <summary>
        /// Null is ignored. The stored item is the source entry with the same Key, or null if none
        /// matches. The key also becomes BlackScreenEnergySaving, which writes the register when it
        /// changes.
        /// </summary>
        public KeyAndValue BlackScreenEnergySavingItem
        {
            get { return _BlackScreenEnergySavingItem; }
            set
            {
                if (value == null) return;
                _BlackScreenEnergySavingItem = BlackScreenEnergySaving_ItemSource.FirstOrDefault(x => value.Key == x.Key);
                BlackScreenEnergySaving = value.Key;
                RaisePropertyChanged("BlackScreenEnergySavingItem");
            }
        }
        public ObservableCollection<KeyAndValue> BlackScreenEnergySaving_ItemSource
        {
            get { return _blackScreenEnergySaving_ItemSource; }
            set
            {
                _blackScreenEnergySaving_ItemSource = value;
                RaisePropertyChanged("BlackScreenEnergySaving_ItemSource");
            }
        }

        /// <summary>
        /// Open speed for red. 10 and 7 are the last RegisterSetting arguments for the high and low
        /// parts; green uses 41/38 and blue uses 72/69.
        /// </summary>
        public int RChannelOpenSpeed
        {
            get { return _rChannelOpenSpeed; }
            set
            {
                if (value == _rChannelOpenSpeed) return;
                _rChannelOpenSpeed = value;
                UpdateChannelOpenSpeedRegister(RGBType.R, value, 10, 7);
                RaisePropertyChanged("RChannelOpenSpeed");
            }
        }
        public int GChannelOpenSpeed
        {
            get { return _gChannelOpenSpeed; }
            set
            {
                if (value == _gChannelOpenSpeed) return;
                _gChannelOpenSpeed = value;
                UpdateChannelOpenSpeedRegister(RGBType.G, value, 41, 38);
                RaisePropertyChanged("GChannelOpenSpeed");
            }
        }
        public int BChannelOpenSpeed
        {
            get { return _bChannelOpenSpeed; }
            set
            {
                if (value == _bChannelOpenSpeed) return;
                _bChannelOpenSpeed = value;
                UpdateChannelOpenSpeedRegister(RGBType.B, value, 72, 69);
                RaisePropertyChanged("BChannelOpenSpeed");
            }
        }
        /// <summary>
        /// Values outside 0..3 are ignored without a notification, since only two bits are stored.
        /// </summary>
        public int RChannelOpenSpeedEnhanced
        {
            get { return _rChannelOpenSpeedEnhanced; }
            set
            {
                if (value < 0 || value > 3)
                {
                    return;
                }
                if (value == _rChannelOpenSpeedEnhanced)
                {
                    return;
                }
                _rChannelOpenSpeedEnhanced = value;
                UpdateChannelOpenSpeedEnhancedRegister(RGBType.R, value, 14, 10);
                RaisePropertyChanged("RChannelOpenSpeedEnhanced");
            }
        }
        public int GChannelOpenSpeedEnhanced
        {
            get { return _gChannelOpenSpeedEnhanced; }
            set
            {
                if (value < 0 || value > 3)
                {
                    return;
                }
                if (value == _gChannelOpenSpeedEnhanced)
                {
                    return;
                }
                _gChannelOpenSpeedEnhanced = value;
                UpdateChannelOpenSpeedEnhancedRegister(RGBType.G, value, 45, 41);
                RaisePropertyChanged("GChannelOpenSpeedEnhanced");
            }
        }
        public int BChannelOpenSpeedEnhanced
        {
            get { return _bChannelOpenSpeedEnhanced; }
            set
            {
                if (value < 0 || value > 3)
                {
                    return;
                }
                if (value == _bChannelOpenSpeedEnhanced)
                {
                    return;
                }
                _bChannelOpenSpeedEnhanced = value;
                UpdateChannelOpenSpeedEnhancedRegister(RGBType.B, value, 76, 72);
                RaisePropertyChanged("BChannelOpenSpeedEnhanced");
            }
        }
        /// <summary>
        /// 通道开通速度
        /// </summary>
        private void UpdateChannelOpenSpeedRegister(RGBType rgbType, int regSet, int regIndexHigh, int regIndexLow)
        {
            // Splits a 3-bit speed: bit 2 goes to bit 2 of register 10, and bits 1..0 go to bits
            // 6..5 of register 7. Speed 6 gives high 1 and low 2. The two parts go out in two
            // separate notifications, high first.
            byte highValue = (byte)((regSet / 4) & 0x1);
            byte lowValue = (byte)(regSet & 0x3);

            UCPropertyNotify?.Invoke(RegisterSetting(highValue, 10, rgbType, 2, 2, regIndexHigh));
            UCPropertyNotify?.Invoke(RegisterSetting(lowValue, 7, rgbType, 6, 5, regIndexLow));
        }
        private void UpdateChannelOpenSpeedEnhancedRegister(RGBType rgbType, int regSet, int regIndexHigh, int regIndexLow)
        {
            // Splits a 0..3 value: bit 1 goes to bit 0 of register 14, and bit 0 goes to bit 3 of
            // register 10. Value 2 gives high 1 and low 0. The last arguments overlap the
            // open-speed ones (41 for green, 72 for blue), each with a different bit range.
            byte highValue = (byte)((regSet / 2) & 0x1);
            byte lowValue = (byte)(regSet & 0x1);

            UCPropertyNotify?.Invoke(RegisterSetting(highValue, 14, rgbType, 0, 0, regIndexHigh));
            UCPropertyNotify?.Invoke(RegisterSetting(lowValue, 10, rgbType, 3, 3, regIndexLow));
        }
    }
}
