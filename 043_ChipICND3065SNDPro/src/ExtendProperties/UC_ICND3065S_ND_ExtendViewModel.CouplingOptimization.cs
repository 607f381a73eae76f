/*
 * Exposes per-channel (red, green, blue) chip register settings to a WPF view and forwards every
 * accepted change as register bit-field writes. Each setter clamps the incoming value to its
 * field's width, returns early when the clamped value equals the stored one, and stores it. It
 * then builds a list of UCPropertyNotifyModel entries and passes the whole list to
 * UCPropertyNotify in one call. Each entry names a register index, a color channel, a high-to-low
 * bit range and the bits to place there. Values wider than one register field are split, with the
 * top bit or bits going to one register and the rest to another. RaisePropertyChanged runs last,
 * after the register notification, so bound controls re-read the clamped value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using ChipCommon.Interfaces;
using GalaSoft.MvvmLight;

namespace Chip_ICND3065S_ND_Pro.ExtendProperties
{
    public partial class UC_ICND3065S_ND_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
        #region P0

        #region P0-Reg07

        /// <summary>
        /// A 9-bit blue value whose upper limit also depends on GetMaxCouplingOptimization1B. Bit 8
        /// lands in register 7 bit 1, and bits 7..0 fill register 9.
        /// </summary>
        public ushort BCouplingOptimization1B
        {
            get { return _bCouplingOptimization1B; }
            set
            {
                // First cap to the 9-bit field width, so 0x1FF is the largest value that can ever
                // reach the registers.
                if (value > 0x1FF)
                {
                    value = 0x1FF;
                }
                // Then cap again by the computed maximum. The comparison is made as int, so a
                // maximum above 0x1FF leaves the first cap in force, while a lower maximum wins.
                // Example: input 0x1F0 with a maximum of 300 is stored as 300.
                var maxCouplingOptimization1B = GetMaxCouplingOptimization1B();
                if (value > maxCouplingOptimization1B)
                {
                    value = (ushort)maxCouplingOptimization1B;
                }
                // Compare only after both caps. A value that clamps to the current one sends no
                // register write and raises no change notification.
                if (_bCouplingOptimization1B == value)
                {
                    return;
                }
                _bCouplingOptimization1B = value;
                var list = new List<UCPropertyNotifyModel>();
                // Split the 9-bit value. Example: 0x1A5 gives (0x1A5 >> 8) & 1 = 1 for register 7
                // bit 1, and 0x1A5 & 0xFF = 0xA5 for all eight bits of register 9.
                list.Add(new UCPropertyNotifyModel { Index = 7, RGBType = RGBType.Blue, StartBitIndex = 1, EndBitIndex = 1, Value = (byte)((value >> 8) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 9, RGBType = RGBType.Blue, StartBitIndex = 7, EndBitIndex = 0, Value = (byte)(value & 0xFF) });
                // Both parts go out in one list, so a subscriber receives the high bit and the low
                // byte together. With no subscriber, nothing is sent, but the stored value and the
                // property notifications still change.
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => BCouplingOptimization1B);
                // 通知界面 "蓝色偶频耦合优化取值范围"  的最大值改变
                RaisePropertyChanged(() => MaxCouplingOptimization1B);
            }
        }

        /// <summary>
        /// Recomputed by GetMaxCouplingOptimization1B on every read rather than cached. The
        /// BCouplingOptimization1B setter raises a change for this property so that bindings read
        /// it again.
        /// </summary>
        public int MaxCouplingOptimization1B
        {
            get
            {
                return GetMaxCouplingOptimization1B();
            }
        }

        /// <summary>
        /// A three-state red setting, 0 to 2, encoded as two single-bit fields: an enable bit in
        /// register 16 bit 4 and a selector bit in register 6 bit 4.
        /// </summary>
        public byte RCouplingOptimization1Enhance
        {
            get { return _rCouplingOptimization1Enhance; }
            set
            {
                // Values above 2 are treated as 2, the highest state, rather than rejected.
                if (value > 2)
                {
                    value = 2;
                }
                if (_rCouplingOptimization1Enhance == value)
                {
                    return;
                }
                _rCouplingOptimization1Enhance = value;
                var list = new List<UCPropertyNotifyModel>();
                // Mapping: 0 gives enable 0 and selector 0; 1 gives enable 1 and selector 0; 2
                // gives enable 1 and selector 1. The selector is never sent as 1 while the enable
                // is 0.
                var enable = (byte)(value > 0 ? 1 : 0);
                var selectTrapezoid = (byte)(value == 2 ? 1 : 0);
                list.Add(new UCPropertyNotifyModel { Index = 16, RGBType = RGBType.Red, StartBitIndex = 4, EndBitIndex = 4, Value = enable });
                // Indexes 16 and 6 are written in decimal here, whereas later regions write
                // register indexes in hexadecimal.
                list.Add(new UCPropertyNotifyModel { Index = 6, RGBType = RGBType.Red, StartBitIndex = 4, EndBitIndex = 4, Value = selectTrapezoid });

                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => RCouplingOptimization1Enhance);
            }
        }

        /// <summary>
        /// The green counterpart of RCouplingOptimization1Enhance, with the same 0 to 2 encoding
        /// into register 16 bit 4 and register 6 bit 4. Only RGBType differs.
        /// </summary>
        public byte GCouplingOptimization1Enhance
        {
            get { return _gCouplingOptimization1Enhance; }
            set
            {
                if (value > 2)
                {
                    value = 2;
                }
                if (_gCouplingOptimization1Enhance == value)
                {
                    return;
                }
                _gCouplingOptimization1Enhance = value;
                var list = new List<UCPropertyNotifyModel>();
                var enable = (byte)(value > 0 ? 1 : 0);
                var selectTrapezoid = (byte)(value == 2 ? 1 : 0);
                list.Add(new UCPropertyNotifyModel { Index = 16, RGBType = RGBType.Green, StartBitIndex = 4, EndBitIndex = 4, Value = enable });
                list.Add(new UCPropertyNotifyModel { Index = 6, RGBType = RGBType.Green, StartBitIndex = 4, EndBitIndex = 4, Value = selectTrapezoid });

                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => GCouplingOptimization1Enhance);
            }
        }

        /// <summary>
        /// The blue counterpart of the same three-state encoding. Its entries differ from the red
        /// and green ones only by RGBType.
        /// </summary>
        public byte BCouplingOptimization1Enhance
        {
            get { return _bCouplingOptimization1Enhance; }
            set
            {
                if (value > 2)
                {
                    value = 2;
                }
                if (_bCouplingOptimization1Enhance == value)
                {
                    return;
                }
                _bCouplingOptimization1Enhance = value;
                var list = new List<UCPropertyNotifyModel>();
                var enable = (byte)(value > 0 ? 1 : 0);
                var selectTrapezoid = (byte)(value == 2 ? 1 : 0);
                list.Add(new UCPropertyNotifyModel { Index = 16, RGBType = RGBType.Blue, StartBitIndex = 4, EndBitIndex = 4, Value = enable });
                list.Add(new UCPropertyNotifyModel { Index = 6, RGBType = RGBType.Blue, StartBitIndex = 4, EndBitIndex = 4, Value = selectTrapezoid });

                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => BCouplingOptimization1Enhance);
            }
        }

        /// <summary>
        /// A 9-bit red value split across two registers: bit 8 goes to register 7 bit 2 and bits
        /// 7..0 go to register 8. Example: 0x100 sends 1 and 0x00, while 0x0FF sends 0 and 0xFF.
        /// </summary>
        public ushort RCouplingOptimization1EnhanceTime
        {
            get { return _rCouplingOptimization1EnhanceTime; }
            set
            {
                if (value > 0x1FF)
                {
                    value = 0x1FF;
                }
                if (_rCouplingOptimization1EnhanceTime == value)
                {
                    return;
                }
                _rCouplingOptimization1EnhanceTime = value;
                var list = new List<UCPropertyNotifyModel>();
                // Register 7 carries the high bits of several settings: bit 1 for
                // BCouplingOptimization1B, bit 2 for the enhance times, bit 3 for the coefficients
                // and bit 4 for the P0-Reg3C times. Each entry names only its own single bit.
                list.Add(new UCPropertyNotifyModel { Index = 7, RGBType = RGBType.Red, StartBitIndex = 2, EndBitIndex = 2, Value = (byte)((value >> 8) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 8, RGBType = RGBType.Red, StartBitIndex = 7, EndBitIndex = 0, Value = (byte)(value & 0xFF) });

                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => RCouplingOptimization1EnhanceTime);
            }
        }

        /// <summary>
        /// The green version of the 9-bit enhance time, with the same split into register 7 bit 2
        /// and register 8.
        /// </summary>
        public ushort GCouplingOptimization1EnhanceTime
        {
            get { return _gCouplingOptimization1EnhanceTime; }
            set
            {
                if (value > 0x1FF)
                {
                    value = 0x1FF;
                }
                if (_gCouplingOptimization1EnhanceTime == value)
                {
                    return;
                }
                _gCouplingOptimization1EnhanceTime = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 7, RGBType = RGBType.Green, StartBitIndex = 2, EndBitIndex = 2, Value = (byte)((value >> 8) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 8, RGBType = RGBType.Green, StartBitIndex = 7, EndBitIndex = 0, Value = (byte)(value & 0xFF) });

                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => GCouplingOptimization1EnhanceTime);
            }
        }

        /// <summary>
        /// The blue version of the 9-bit enhance time. Unlike BCouplingOptimization1B, it is capped
        /// only by the fixed 0x1FF limit.
        /// </summary>
        public ushort BCouplingOptimization1EnhanceTime
        {
            get { return _bCouplingOptimization1EnhanceTime; }
            set
            {
                if (value > 0x1FF)
                {
                    value = 0x1FF;
                }
                if (_bCouplingOptimization1EnhanceTime == value)
                {
                    return;
                }
                _bCouplingOptimization1EnhanceTime = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 7, RGBType = RGBType.Blue, StartBitIndex = 2, EndBitIndex = 2, Value = (byte)((value >> 8) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 8, RGBType = RGBType.Blue, StartBitIndex = 7, EndBitIndex = 0, Value = (byte)(value & 0xFF) });

                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => BCouplingOptimization1EnhanceTime);
            }
        }

        /// <summary>
        /// A 9-bit red coefficient. Bit 8 goes to register 7 bit 3 and the low byte goes to
        /// register 59, which is written in decimal.
        /// </summary>
        public ushort RCouplingOptimization1EnhanceCoefficient
        {
            get { return _rCouplingOptimization1EnhanceCoefficient; }
            set
            {
                // Inputs above 511 saturate at 511. Example: 600 becomes 0x1FF, which writes 1 to
                // the high bit and 0xFF to the low byte.
                if (value > 0x1FF)
                {
                    value = 0x1FF;
                }
                if (_rCouplingOptimization1EnhanceCoefficient == value)
                {
                    return;
                }
                _rCouplingOptimization1EnhanceCoefficient = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 7, RGBType = RGBType.Red, StartBitIndex = 3, EndBitIndex = 3, Value = (byte)((value >> 8) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 59, RGBType = RGBType.Red, StartBitIndex = 7, EndBitIndex = 0, Value = (byte)(value & 0xFF) });

                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => RCouplingOptimization1EnhanceCoefficient);
            }
        }

        /// <summary>
        /// The green coefficient, with the same split into register 7 bit 3 and register 59.
        /// </summary>
        public ushort GCouplingOptimization1EnhanceCoefficient
        {
            get { return _gCouplingOptimization1EnhanceCoefficient; }
            set
            {
                if (value > 0x1FF)
                {
                    value = 0x1FF;
                }
                if (_gCouplingOptimization1EnhanceCoefficient == value)
                {
                    return;
                }
                _gCouplingOptimization1EnhanceCoefficient = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 7, RGBType = RGBType.Green, StartBitIndex = 3, EndBitIndex = 3, Value = (byte)((value >> 8) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 59, RGBType = RGBType.Green, StartBitIndex = 7, EndBitIndex = 0, Value = (byte)(value & 0xFF) });

                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => GCouplingOptimization1EnhanceCoefficient);
            }
        }

        /// <summary>
        /// The blue coefficient, with the same split into register 7 bit 3 and register 59.
        /// </summary>
        public ushort BCouplingOptimization1EnhanceCoefficient
        {
            get { return _bCouplingOptimization1EnhanceCoefficient; }
            set
            {
                if (value > 0x1FF)
                {
                    value = 0x1FF;
                }
                if (_bCouplingOptimization1EnhanceCoefficient == value)
                {
                    return;
                }
                _bCouplingOptimization1EnhanceCoefficient = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 7, RGBType = RGBType.Blue, StartBitIndex = 3, EndBitIndex = 3, Value = (byte)((value >> 8) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 59, RGBType = RGBType.Blue, StartBitIndex = 7, EndBitIndex = 0, Value = (byte)(value & 0xFF) });

                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => BCouplingOptimization1EnhanceCoefficient);
            }
        }

        #endregion

        #region P0-Reg1D

        /// <summary>
        /// A single-bit red switch written to register 0x1D bit 5. True sends 1 and false sends 0,
        /// and setting the value it already holds sends nothing.
        /// </summary>
        public bool RCouplingOptimization2Enable
        {
            get { return _rCouplingOptimization2Enable; }
            set
            {
                if (_rCouplingOptimization2Enable == value)
                {
                    return;
                }
                _rCouplingOptimization2Enable = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 0x1D, RGBType = RGBType.Red, StartBitIndex = 5, EndBitIndex = 5, Value = value ? 1 : 0 });
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => RCouplingOptimization2Enable);
            }
        }

        /// <summary>
        /// The green version of the register 0x1D bit 5 switch.
        /// </summary>
        public bool GCouplingOptimization2Enable
        {
            get { return _gCouplingOptimization2Enable; }
            set
            {
                if (_gCouplingOptimization2Enable == value)
                {
                    return;
                }
                _gCouplingOptimization2Enable = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 0x1D, RGBType = RGBType.Green, StartBitIndex = 5, EndBitIndex = 5, Value = value ? 1 : 0 });
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => GCouplingOptimization2Enable);
            }
        }

        /// <summary>
        /// The blue version of the register 0x1D bit 5 switch.
        /// </summary>
        public bool BCouplingOptimization2Enable
        {
            get { return _bCouplingOptimization2Enable; }
            set
            {
                if (_bCouplingOptimization2Enable == value)
                {
                    return;
                }
                _bCouplingOptimization2Enable = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 0x1D, RGBType = RGBType.Blue, StartBitIndex = 5, EndBitIndex = 5, Value = value ? 1 : 0 });
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => BCouplingOptimization2Enable);
            }
        }
        #endregion

        #region P0-Reg29

        /// <summary>
        /// A 5-bit red value, 0 to 31, filling bits 6 down to 2 of register 0x29 in a single entry.
        /// </summary>
        public byte RCouplingOptimizationSecond
        {
            get { return _rCouplingOptimizationSecond; }
            set
            {
                // 31 is the largest value five bits can hold, matching the width of the 6..2
                // range.
                if (value > 31)
                {
                    value = 31;
                }
                if (value == _rCouplingOptimizationSecond)
                {
                    return;
                }

                _rCouplingOptimizationSecond = value;
                var list = new List<UCPropertyNotifyModel>();
                // The value is passed unshifted. As in the 7..0 low-byte entries, the start index
                // is the high bit and the end index is the low bit, and these give the field's
                // position in the register.
                list.Add(new UCPropertyNotifyModel { Index = 0x29, RGBType = RGBType.Red, StartBitIndex = 6, EndBitIndex = 2, Value = value });
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => RCouplingOptimizationSecond);
            }
        }

        /// <summary>
        /// The green version of the register 0x29 bits 6..2 field.
        /// </summary>
        public byte GCouplingOptimizationSecond
        {
            get { return _gCouplingOptimizationSecond; }
            set
            {
                if (value > 31)
                {
                    value = 31;
                }
                if (value == _gCouplingOptimizationSecond)
                {
                    return;
                }

                _gCouplingOptimizationSecond = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 0x29, RGBType = RGBType.Green, StartBitIndex = 6, EndBitIndex = 2, Value = value });
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => GCouplingOptimizationSecond);
            }
        }

        /// <summary>
        /// The blue version of the register 0x29 bits 6..2 field.
        /// </summary>
        public byte BCouplingOptimizationSecond
        {
            get { return _bCouplingOptimizationSecond; }
            set
            {
                if (value > 31)
                {
                    value = 31;
                }
                if (value == _bCouplingOptimizationSecond)
                {
                    return;
                }

                _bCouplingOptimizationSecond = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 0x29, RGBType = RGBType.Blue, StartBitIndex = 6, EndBitIndex = 2, Value = value });
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => BCouplingOptimizationSecond);
            }
        }

        #endregion

        #region P0-Reg3C

        /// <summary>
        /// A 9-bit red value. Bit 8 goes to register 0x7 bit 4 and the low byte goes to register
        /// 0x3C, following the same split as the P0-Reg07 values.
        /// </summary>
        public ushort RCouplingOptimization2EnhanceTime
        {
            get { return _rCouplingOptimization2EnhanceTime; }
            set
            {
                if (value > 0x1FF)
                {
                    value = 0x1FF;
                }
                if (_rCouplingOptimization2EnhanceTime == value)
                {
                    return;
                }
                _rCouplingOptimization2EnhanceTime = value;
                var list = new List<UCPropertyNotifyModel>();
                // Example: 0x1FF sends 1 to register 7 bit 4 and 0xFF to register 0x3C, while
                // 0x0A0 sends 0 and 0xA0.
                list.Add(new UCPropertyNotifyModel { Index = 0x7, RGBType = RGBType.Red, StartBitIndex = 4, EndBitIndex = 4, Value = (byte)((value >> 8) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 0x3C, RGBType = RGBType.Red, StartBitIndex = 7, EndBitIndex = 0, Value = (byte)(value & 0xFF) });

                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => RCouplingOptimization2EnhanceTime);
            }
        }

        /// <summary>
        /// The green version, split into register 0x7 bit 4 and register 0x3C.
        /// </summary>
        public ushort GCouplingOptimization2EnhanceTime
        {
            get { return _gCouplingOptimization2EnhanceTime; }
            set
            {
                if (value > 0x1FF)
                {
                    value = 0x1FF;
                }
                if (_gCouplingOptimization2EnhanceTime == value)
                {
                    return;
                }
                _gCouplingOptimization2EnhanceTime = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 0x7, RGBType = RGBType.Green, StartBitIndex = 4, EndBitIndex = 4, Value = (byte)((value >> 8) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 0x3C, RGBType = RGBType.Green, StartBitIndex = 7, EndBitIndex = 0, Value = (byte)(value & 0xFF) });

                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => GCouplingOptimization2EnhanceTime);
            }
        }

        /// <summary>
        /// The blue version, split into register 0x7 bit 4 and register 0x3C.
        /// </summary>
        public ushort BCouplingOptimization2EnhanceTime
        {
            get { return _bCouplingOptimization2EnhanceTime; }
            set
            {
                if (value > 0x1FF)
                {
                    value = 0x1FF;
                }
                if (_bCouplingOptimization2EnhanceTime == value)
                {
                    return;
                }
                _bCouplingOptimization2EnhanceTime = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 0x7, RGBType = RGBType.Blue, StartBitIndex = 4, EndBitIndex = 4, Value = (byte)((value >> 8) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 0X3C, RGBType = RGBType.Blue, StartBitIndex = 7, EndBitIndex = 0, Value = (byte)(value & 0xFF) });
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => BCouplingOptimization2EnhanceTime);
            }
        }
        #endregion

        #region P0-Reg1E

        /// <summary>
        /// A 3-bit red value, 0 to 7, split across two registers: bit 2 goes to register 0x1E bit
        /// 4, and bits 1..0 go to register 0x1B bits 7..6.
        /// </summary>
        public byte SelectedRSlowlyOpen
        {
            get
            {
                return _selectedRSlowlyOpen;
            }
            set
            {
                if (value < 0)
                    value = 0;
                // Values above 7 saturate at 7, the largest value three bits hold.
                if (value > 7)
                    value = 7;
                if (value == _selectedRSlowlyOpen)
                    return;
                _selectedRSlowlyOpen = value;
                var list = new List<UCPropertyNotifyModel>();
                // Example: 5 (binary 101) sends (5 >> 2) & 1 = 1 to register 0x1E, and 5 & 3 = 1
                // (binary 01) to the two-bit field of register 0x1B.
                list.Add(new UCPropertyNotifyModel { Index = 0x1E, RGBType = RGBType.Red, StartBitIndex = 4, EndBitIndex = 4, Value = (byte)((value >> 2) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 0x1B, RGBType = RGBType.Red, StartBitIndex = 7, EndBitIndex = 6, Value = (byte)((value & 0x03) & 0xFF) });
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => SelectedRSlowlyOpen);
            }
        }

        /// <summary>
        /// The green version of the 3-bit split into register 0x1E bit 4 and register 0x1B bits
        /// 7..6.
        /// </summary>
        public byte SelectedGSlowlyOpen
        {
            get
            {
                return _selectedGSlowlyOpen;
            }
            set
            {
                if (value < 0)
                    value = 0;
                if (value > 7)
                    value = 7;
                if (value == _selectedGSlowlyOpen)
                    return;
                _selectedGSlowlyOpen = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 0x1E, RGBType = RGBType.Green, StartBitIndex = 4, EndBitIndex = 4, Value = (byte)((value >> 2) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 0x1B, RGBType = RGBType.Green, StartBitIndex = 7, EndBitIndex = 6, Value = (byte)((value & 0x03) & 0xFF) });
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => SelectedGSlowlyOpen);
            }
        }

        /// <summary>
        /// The blue version of the 3-bit split into register 0x1E bit 4 and register 0x1B bits
        /// 7..6.
        /// </summary>
        public byte SelectedBSlowlyOpen
        {
            get
            {
                return _selectedBSlowlyOpen;
            }
            set
            {
                if (value < 0)
                    value = 0;
                if (value > 7)
                    value = 7;
                if (value == _selectedBSlowlyOpen)
                    return;
                _selectedBSlowlyOpen = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 0x1E, RGBType = RGBType.Blue, StartBitIndex = 4, EndBitIndex = 4, Value = (byte)((value >> 2) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 0x1B, RGBType = RGBType.Blue, StartBitIndex = 7, EndBitIndex = 6, Value = (byte)((value & 0x03) & 0xFF) });
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => SelectedBSlowlyOpen);
            }
        }


        #endregion

        #region P0-Reg1C

        /// <summary>
        /// A 3-bit red value, split like the P0-Reg1E values but into register 0x1C bit 5 and
        /// register 0x1B bits 3..2. Register 0x1B therefore carries two fields per channel, bits
        /// 7..6 and bits 3..2, and they do not overlap.
        /// </summary>
        public byte SelectedRKneeVoltage
        {
            get
            {
                return _selectedRKneeVoltage;
            }
            set
            {
                if (value < 0)
                    value = 0;
                if (value > 7)
                    value = 7;
                if (value == _selectedRKneeVoltage)
                    return;
                _selectedRKneeVoltage = value;
                var list = new List<UCPropertyNotifyModel>();
                // Example: 6 (binary 110) sends 1 to register 0x1C bit 5, and 6 & 3 = 2 (binary
                // 10) to register 0x1B bits 3..2.
                list.Add(new UCPropertyNotifyModel { Index = 0x1C, RGBType = RGBType.Red, StartBitIndex = 5, EndBitIndex = 5, Value = (byte)((value >> 2) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 0x1B, RGBType = RGBType.Red, StartBitIndex = 3, EndBitIndex = 2, Value = (byte)((value & 0x03) & 0xFF) });
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => SelectedRKneeVoltage);
            }
        }

        /// <summary>
        /// The green version of the split into register 0x1C bit 5 and register 0x1B bits 3..2.
        /// </summary>
        public byte SelectedGKneeVoltage
        {
            get
            {
                return _selectedGKneeVoltage;
            }
            set
            {
                if (value < 0)
                    value = 0;
                if (value > 7)
                    value = 7;
                if (value == _selectedGKneeVoltage)
                    return;
                _selectedGKneeVoltage = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 0x1C, RGBType = RGBType.Green, StartBitIndex = 5, EndBitIndex = 5, Value = (byte)((value >> 2) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 0x1B, RGBType = RGBType.Green, StartBitIndex = 3, EndBitIndex = 2, Value = (byte)((value & 0x03) & 0xFF) });
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => SelectedGKneeVoltage);
            }
        }

        /// <summary>
        /// The blue version of the split into register 0x1C bit 5 and register 0x1B bits 3..2.
        /// </summary>
        public byte SelectedBKneeVoltage
        {
            get
            {
                return _selectedBKneeVoltage;
            }
            set
            {
                if (value < 0)
                    value = 0;
                if (value > 7)
                    value = 7;
                if (value == _selectedBKneeVoltage)
                    return;
                _selectedBKneeVoltage = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 0x1C, RGBType = RGBType.Blue, StartBitIndex = 5, EndBitIndex = 5, Value = (byte)((value >> 2) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 0x1B, RGBType = RGBType.Blue, StartBitIndex = 3, EndBitIndex = 2, Value = (byte)((value & 0x03) & 0xFF) });
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => SelectedBKneeVoltage);
            }
        }
        #endregion

        #region P0-Reg18

        /// <summary>
        /// One switch covering all channels. It uses RGBType.RGBCominate instead of a single color,
        /// so one entry writes register 0x18 bit 4.
        /// </summary>
        public bool LowGrayHighRefresh
        {
            get { return _lowGrayHighRefresh; }
            set
            {
                if (_lowGrayHighRefresh == value)
                {
                    return;
                }
                _lowGrayHighRefresh = value;
                var list = new List<UCPropertyNotifyModel>();
                list.Add(new UCPropertyNotifyModel { Index = 0x18, RGBType = RGBType.RGBCominate, StartBitIndex = 4, EndBitIndex = 4, Value = value ? 1 : 0 });
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => LowGrayHighRefresh);
            }
        }


        #endregion
        #region P0-Reg0D

        /// <summary>
        /// A red-only setting kept in the view model as 0 to 29 but written to the chip with an
        /// offset of 2. The register therefore receives 2 to 31, while the getter returns the value
        /// without the offset.
        /// </summary>
        public byte RLowAshColorCompensation
        {
            get { return _rLowAshColorCompensation; }
            set
            {
                // 29 is the cap because 29 + 2 = 31 = 0x1F, the largest 5-bit register value.
                if (value > 29)
                {
                    value = 29;
                }
                if (value == _rLowAshColorCompensation)
                {
                    return;
                }
                _rLowAshColorCompensation = value;
                // The offset is added after the field is stored, so the field keeps the value as
                // set and only the outgoing bits carry the +2.
                var regValue = (byte)(value + 2);
                if (regValue > 0x1F)
                {
                    regValue = 0x1F;
                }
                var list = new List<UCPropertyNotifyModel>();
                // Split the 5-bit register value: bit 4 goes to register 0x0D bit 6, and bits 3..0
                // go to register 0x21. Example: 13 becomes 15, sending 0 and 0xF; 29 becomes 31,
                // sending 1 and 0xF.
                list.Add(new UCPropertyNotifyModel { Index = 0x0D, RGBType = RGBType.Red, StartBitIndex = 6, EndBitIndex = 6, Value = (byte)((regValue >> 4) & 0x01) });
                list.Add(new UCPropertyNotifyModel { Index = 0x21, RGBType = RGBType.Red, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(regValue & 0x0F) });
                UCPropertyNotify?.Invoke(list);

                RaisePropertyChanged(() => RLowAshColorCompensation);
            }
        }

        #endregion

        #endregion
    }
}
