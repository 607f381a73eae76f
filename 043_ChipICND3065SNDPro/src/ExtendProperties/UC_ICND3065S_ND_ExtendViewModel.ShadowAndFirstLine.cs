/*
 * Exposes per-channel (R, G, B) chip settings as bindable properties. Each setter clamps the
 * incoming value and stores it in a backing field. It then describes where that value goes as a
 * list of UCPropertyNotifyModel entries (register Index, channel, high and low bit, value), hands
 * the list to the UCPropertyNotify callback when one is attached, and raises PropertyChanged. Wide
 * values are split across several bit fields in one list so the subscriber receives all pieces of
 * one setting together. MaxCoupling is re-read from RegisterList on every get and bounds the four
 * coupling-optimization setters shown here.
 */
using System;
using System.Collections.Generic;
using ChipCommon;
using ChipCommon.Interfaces;
using GalaSoft.MvvmLight;
using Nova.SelnoTor.Plugins.ChipCommon;

namespace Chip_ICND3065S_ND_Pro.ExtendProperties
{
    public partial class UC_ICND3065S_ND_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
        #region R
        /// <summary>
        /// The level is stored as entered but written inverted (31 - value) into bits 4..0 of
        /// register 0x1c for R. For example, level 10 writes 21, level 0 writes 31 and level 31
        /// writes 0.
        /// </summary>
        public byte RShadowEliminationLevel
        {
            get { return _rShadowEliminationLevel; }
            set
            {
                // The equality check sees the unclamped input. So setting 40 while the field
                // already holds 31 still sends a notification and raises PropertyChanged.
                if (value == _rShadowEliminationLevel) return;
                // Bits 4..0 hold five bits, so 31 is the largest value that fits.
                if (value > 31) value = 31;
                _rShadowEliminationLevel = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                      new UCPropertyNotifyModel() { Index = 0x1c, RGBType = RGBType.R, StartBitIndex = 4, EndBitIndex = 0, Value = 31-value },
                };
                // With no subscriber, no register data leaves this class, but the field and the
                // bound UI still update.
                UCPropertyNotify?.Invoke(propertyNotify);

                // MvvmLight fills in the calling property's name when none is passed.
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same layout as the R level (register 0x1c, bits 4..0, inverted), tagged for the G
        /// channel.
        /// </summary>
        public byte GShadowEliminationLevel
        {
            get { return _gShadowEliminationLevel; }
            set
            {
                if (value == _gShadowEliminationLevel) return;
                if (value > 31) value = 31;
                _gShadowEliminationLevel = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x1c, RGBType = RGBType.G, StartBitIndex = 4, EndBitIndex = 0, Value = 31-value },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same inverted layout as the R level, tagged for the B channel.
        /// </summary>
        public byte BShadowEliminationLevel
        {
            get { return _bShadowEliminationLevel; }
            set
            {
                if (value == _bShadowEliminationLevel) return;
                if (value > 31) value = 31;
                _bShadowEliminationLevel = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x1c, RGBType = RGBType.B, StartBitIndex = 4, EndBitIndex = 0, Value = 31-value },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Unlike the level, the time is written as is, not inverted, into bits 4..0 of register
        /// 0x0B for R. Range 0..31.
        /// </summary>
        public byte RShadowEliminationTime
        {
            get { return _rShadowEliminationTime; }
            set
            {
                if (value == _rShadowEliminationTime) return;
                if (value > 31) value = 31;
                _rShadowEliminationTime = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x0B, RGBType = RGBType.R, StartBitIndex = 4, EndBitIndex = 0, Value = value },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same as the R time (register 0x0B, bits 4..0), tagged for G.
        /// </summary>
        public byte GShadowEliminationTime
        {
            get { return _gShadowEliminationTime; }
            set
            {
                if (value == _gShadowEliminationTime) return;
                if (value > 31) value = 31;
                _gShadowEliminationTime = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x0B, RGBType = RGBType.G, StartBitIndex = 4, EndBitIndex = 0, Value = value },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same as the R time, tagged for B.
        /// </summary>
        public byte BShadowEliminationTime
        {
            get { return _bShadowEliminationTime; }
            set
            {
                if (value == _bShadowEliminationTime) return;
                if (value > 31) value = 31;
                _bShadowEliminationTime = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x0B, RGBType = RGBType.B, StartBitIndex = 4, EndBitIndex = 0, Value = value },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Not per channel: the UI range 1..32 becomes a 5-bit level 0..31 split over three fields.
        /// For example, 20 gives level 19 (10011b): bit 4 = 1 goes to register 0x0E bit 5, bits
        /// 3..2 = 0 go to 0x0E bits 7..6, and bits 1..0 = 3 go to 0x15 bits 1..0. 32 gives level
        /// 31, so every field gets its maximum.
        /// </summary>
        public byte LowAshUniformity
        {
            get => _lowAshUniformity;
            set
            {
                // The comparison runs before clamping. Setting 0 while the field holds 1 therefore
                // still re-sends the same register data.
                if (value == _lowAshUniformity) return;
                if (value < 1)
                {
                    value = 1;
                }
                else if (value > 32)
                {
                    value = 32;
                }
                _lowAshUniformity = value;
                // Safe because value is at least 1 after clamping, so level never wraps below 0.
                var level = (byte)(value - 1);
                // In C#, shift binds tighter than &, so this reads (level >> 4) & 1.
                var upperBitValue = (byte)(level >> 4 & 1);
                var middleBitValue = (byte)(level >> 2 & 3);
                var lowBitValue = (byte)(level & 3);
                // RGBType.None marks fields shared by all channels. All three pieces go out in one
                // list so the subscriber can apply them together.
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x0E, RGBType = RGBType.None, StartBitIndex = 5, EndBitIndex = 5, Value = (int)upperBitValue },
                    new UCPropertyNotifyModel() { Index = 0x0E, RGBType = RGBType.None, StartBitIndex = 7, EndBitIndex = 6, Value = (int)middleBitValue },
                    new UCPropertyNotifyModel() { Index = 0x15, RGBType = RGBType.None, StartBitIndex = 1, EndBitIndex = 0, Value = (int)lowBitValue },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }
        #endregion

        #region 低灰
        /// <summary>
        /// Writes 1..31 into bits 6..2 of register 0x17 for R. Input 0 becomes 1, and input above
        /// 31 becomes 31. There is no early return on an unchanged value, so every assignment
        /// notifies the subscriber and raises PropertyChanged, even when the value is the same.
        /// </summary>
        public byte RLowGrayFirstLineDarkCompsention
        {
            get { return _rLowGrayFirstLineDarkCompsention; }
            set
            {
                // The lower bound of 1 means zero can never be written through this setter.
                if (value < 1) value = 1;
                if (value > 31) value = 31;
                _rLowGrayFirstLineDarkCompsention = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x17, RGBType = RGBType.R, StartBitIndex = 6, EndBitIndex = 2, Value = value },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same rules as the R compensation (1..31 into 0x17 bits 6..2, no early return), tagged
        /// for G.
        /// </summary>
        public byte GLowGrayFirstLineDarkCompsention
        {
            get { return _gLowGrayFirstLineDarkCompsention; }
            set
            {
                if (value < 1) value = 1;
                if (value > 31) value = 31;
                _gLowGrayFirstLineDarkCompsention = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x17, RGBType = RGBType.G, StartBitIndex = 6, EndBitIndex = 2, Value = value },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same rules as the R compensation, tagged for B.
        /// </summary>
        public byte BLowGrayFirstLineDarkCompsention
        {
            get { return _bLowGrayFirstLineDarkCompsention; }
            set
            {
                if (value < 1) value = 1;
                if (value > 31) value = 31;
                _bLowGrayFirstLineDarkCompsention = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x17, RGBType = RGBType.B, StartBitIndex = 6, EndBitIndex = 2, Value = value },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Fine tuning takes the two low bits (1..0) of register 0x17, next to the coarse
        /// compensation in bits 6..2. Together they span bits 6..0 of that register for R.
        /// </summary>
        public byte RLowGrayFirstLineDarkCompsentionFineTuning
        {
            get { return _rLowGrayFirstLineDarkCompsentionFineTuning; }
            set
            {
                // Clamping first lets values that clamp to the stored one (for example 5 when 3 is
                // held) return early without notifying.
                if (value > 3) value = 3;
                if (value == _rLowGrayFirstLineDarkCompsentionFineTuning) return;

                _rLowGrayFirstLineDarkCompsentionFineTuning = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x17, RGBType = RGBType.R, StartBitIndex = 1, EndBitIndex = 0, Value = value },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same as the R fine tuning (0..3 into 0x17 bits 1..0), tagged for G.
        /// </summary>
        public byte GLowGrayFirstLineDarkCompsentionFineTuning
        {
            get { return _gLowGrayFirstLineDarkCompsentionFineTuning; }
            set
            {
                if (value > 3) value = 3;
                if (value == _gLowGrayFirstLineDarkCompsentionFineTuning) return;

                _gLowGrayFirstLineDarkCompsentionFineTuning = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x17, RGBType = RGBType.G, StartBitIndex = 1, EndBitIndex = 0, Value = value },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same as the R fine tuning, tagged for B.
        /// </summary>
        public byte BLowGrayFirstLineDarkCompsentionFineTuning
        {
            get { return _bLowGrayFirstLineDarkCompsentionFineTuning; }
            set
            {
                if (value > 3) value = 3;
                if (value == _bLowGrayFirstLineDarkCompsentionFineTuning) return;

                _bLowGrayFirstLineDarkCompsentionFineTuning = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x17, RGBType = RGBType.B, StartBitIndex = 1, EndBitIndex = 0, Value = value },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// A 6-bit time 0..63 is split within register 0x0C. The low five bits go to bits 4..0 and
        /// bit 5 goes to bit 7, leaving bits 6..5 untouched. For example, 45 (101101b) sends 13 to
        /// bits 4..0 and 1 to bit 7.
        /// </summary>
        public byte RLowGrayFirstLineDarkCompsentionTime
        {
            get
            {
                return _rLowGrayFirstLineDarkCompsentionTime;
            }
            set
            {
                // 63 is the largest value the five low bits plus the one high bit can carry.
                if (value > 63) value = 63;
                if (value == _rLowGrayFirstLineDarkCompsentionTime) return;

                _rLowGrayFirstLineDarkCompsentionTime = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x0C, RGBType = RGBType.R, StartBitIndex = 4, EndBitIndex = 0, Value = (byte)(value & 31) },
                    new UCPropertyNotifyModel() { Index = 0x0C, RGBType = RGBType.R, StartBitIndex = 7, EndBitIndex = 7, Value = (byte)((value>>5)&1) },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same split as the R time (0x0C bits 4..0 plus bit 7), tagged for G.
        /// </summary>
        public byte GLowGrayFirstLineDarkCompsentionTime
        {
            get
            {
                return _gLowGrayFirstLineDarkCompsentionTime;
            }
            set
            {
                if (value > 63) value = 63;
                if (value == _gLowGrayFirstLineDarkCompsentionTime) return;

                _gLowGrayFirstLineDarkCompsentionTime = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x0C, RGBType = RGBType.G, StartBitIndex = 4, EndBitIndex = 0, Value = (byte)(value & 31) },
                    new UCPropertyNotifyModel() { Index = 0x0C, RGBType = RGBType.G, StartBitIndex = 7, EndBitIndex = 7, Value = (byte)((value>>5)&1) },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same split as the R time, tagged for B.
        /// </summary>
        public byte BLowGrayFirstLineDarkCompsentionTime
        {
            get
            {
                return _bLowGrayFirstLineDarkCompsentionTime;
            }
            set
            {
                if (value > 63) value = 63;
                if (value == _bLowGrayFirstLineDarkCompsentionTime) return;

                _bLowGrayFirstLineDarkCompsentionTime = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x0C, RGBType = RGBType.B, StartBitIndex = 4, EndBitIndex = 0, Value = (byte)(value & 31) },
                    new UCPropertyNotifyModel() { Index = 0x0C, RGBType = RGBType.B, StartBitIndex = 7, EndBitIndex = 7, Value = (byte)((value>>5)&1) },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }


        /// <summary>
        /// The flag is sent as 1 or 0 in bit 3 of register 0x22 for R. The early return means only
        /// real changes are sent.
        /// </summary>
        public bool RFirstLineDarkCompsentionEnhanced
        {
            get => _rFirstLineDarkCompsentionEnhanced;
            set
            {
                if (_rFirstLineDarkCompsentionEnhanced == value) return;

                _rFirstLineDarkCompsentionEnhanced = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x22, RGBType = RGBType.R, StartBitIndex = 3, EndBitIndex = 3, Value = value?1:0 },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same as the R flag (0x22 bit 3), tagged for G.
        /// </summary>
        public bool GFirstLineDarkCompsentionEnhanced
        {
            get => _gFirstLineDarkCompsentionEnhanced;
            set
            {
                if (_gFirstLineDarkCompsentionEnhanced == value) return;

                _gFirstLineDarkCompsentionEnhanced = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x22, RGBType = RGBType.G, StartBitIndex = 3, EndBitIndex = 3, Value = value?1:0 },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same as the R flag, tagged for B.
        /// </summary>
        public bool BFirstLineDarkCompsentionEnhanced
        {
            get => _bFirstLineDarkCompsentionEnhanced;
            set
            {
                if (_bFirstLineDarkCompsentionEnhanced == value) return;

                _bFirstLineDarkCompsentionEnhanced = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x22, RGBType = RGBType.B, StartBitIndex = 3, EndBitIndex = 3, Value = value?1:0 },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The coupling flag is sent as 1 or 0 in bit 6 of register 0x1e for R.
        /// </summary>
        public bool RCouplingEnhanced
        {
            get => _rCouplingEnhanced;
            set
            {
                if (_rCouplingEnhanced == value) return;

                _rCouplingEnhanced = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x1e, RGBType = RGBType.R, StartBitIndex = 6, EndBitIndex = 6, Value = value?1:0 },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same as the R coupling flag (0x1e bit 6), tagged for G.
        /// </summary>
        public bool GCouplingEnhanced
        {
            get => _gCouplingEnhanced;
            set
            {
                if (_gCouplingEnhanced == value) return;

                _gCouplingEnhanced = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x1e, RGBType = RGBType.G, StartBitIndex = 6, EndBitIndex = 6, Value = value?1:0 },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Same as the R coupling flag, tagged for B.
        /// </summary>
        public bool BCouplingEnhanced
        {
            get => _bCouplingEnhanced;
            set
            {
                if (_bCouplingEnhanced == value) return;

                _bCouplingEnhanced = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                   new UCPropertyNotifyModel() { Index = 0x1e, RGBType = RGBType.B, StartBitIndex = 6, EndBitIndex = 6, Value = value?1:0 },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }
        #endregion

        /// <summary>
        /// Each get reads bits 7..0 of the R entry of RegisterList[0x05] and overwrites
        /// _maxCoupling. A value assigned through the setter is therefore replaced by the register
        /// content on the next read. The setter mainly serves to raise change notifications for
        /// MaxCoupling and the limits derived from it.
        /// </summary>
        public int MaxCoupling
        {
            get
            {
                // RegisterList must already hold an entry at 0x05 whenever this getter runs, which
                // includes every call to GetMaxCouplingOptimization1A.
                _maxCoupling = (int)UIntOperation.GetBitsValue(RegisterList[0x05].R, 7, 0);
                return _maxCoupling;
            }
            set
            {
                _maxCoupling = value;

                // Explicit names are passed so bindings to the derived limits refresh along with
                // MaxCoupling itself.
                RaisePropertyChanged("MaxCoupling");
                RaisePropertyChanged("MaxCouplingOptimization1A");
                RaisePropertyChanged("MaxCouplingOptimization1B");
            }
        }
        /// <summary>
        /// The coupling-optimization limit is twice MaxCoupling, capped at 511, the largest 9-bit
        /// value. For example, 200 gives 400 and 300 gives 600, capped to 511. If MaxCoupling stays
        /// within one byte (0..255), doubling gives at most 510.
        /// </summary>
        private int GetMaxCouplingOptimization1A()
        {
            // The arithmetic is done in int, so doubling cannot overflow the byte range before the
            // cap is applied.
            int tmp = MaxCoupling * 2;            
            return tmp > 511 ? 511 : tmp;
        }
        #region R
        /// <summary>
        /// Computed on each read from the current register content. It has no backing field.
        /// </summary>
        public int MaxCouplingOptimization1A => GetMaxCouplingOptimization1A();

        /// <summary>
        /// Clamped first to 511 and then to the live limit from MaxCoupling. The 9-bit value is
        /// then split: bit 8 goes to register 0x07 bit 0 and the low byte to register 0x0A, both
        /// for R. For example, 300 (0x12C) sends 1 and 44. The limit is checked only when setting,
        /// so a later drop in MaxCoupling does not re-clamp a stored value.
        /// </summary>
        public ushort RCouplingOptimization1A
        {
            get => _rCouplingOptimization1A;
            set
            {
                if (value > 511) value = 511;
                // Reads RegisterList each time, so the bound follows whatever the register
                // currently holds.
                int max = GetMaxCouplingOptimization1A();
                if (value > max)
                {
                    // The cast is lossless because max never exceeds 511.
                    value = (ushort)max;
                }
                if (_rCouplingOptimization1A == value) return;

                _rCouplingOptimization1A = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x07, RGBType = RGBType.R, StartBitIndex = 0, EndBitIndex = 0, Value = (byte)(value>>8&1) },
                    new UCPropertyNotifyModel() { Index = 0x0A, RGBType = RGBType.R, StartBitIndex = 7, EndBitIndex = 0, Value = (byte)(value&255) },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
                // Raising the limit's name lets the UI re-read the current maximum after every
                // accepted change.
                RaisePropertyChanged("MaxCouplingOptimization1A");
            }
        }

        /// <summary>
        /// Same clamping and 9-bit split as the R value (0x07 bit 0 and 0x0A), tagged for G.
        /// </summary>
        public ushort GCouplingOptimization1A
        {
            get => _gCouplingOptimization1A;
            set
            {
                if (value > 511) value = 511;
                int max = GetMaxCouplingOptimization1A();
                if (value > max)
                {
                    value = (ushort)max;
                }
                if (_gCouplingOptimization1A == value) return;

                _gCouplingOptimization1A = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                     new UCPropertyNotifyModel() { Index = 0x07, RGBType = RGBType.G, StartBitIndex = 0, EndBitIndex = 0, Value = (byte)(value>>8&1) },
                    new UCPropertyNotifyModel() { Index = 0x0A, RGBType = RGBType.G, StartBitIndex = 7, EndBitIndex = 0, Value = (byte)(value&255) },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
                RaisePropertyChanged("MaxCouplingOptimization1A");
            }
        }

        /// <summary>
        /// Same clamping and 9-bit split as the R value, tagged for B.
        /// </summary>
        public ushort BCouplingOptimization1A
        {
            get => _bCouplingOptimization1A;
            set
            {
                if (value > 511) value = 511;
                int max = GetMaxCouplingOptimization1A();
                if (value > max)
                {
                    value = (ushort)max;
                }
                if (_bCouplingOptimization1A == value) return;

                _bCouplingOptimization1A = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x07, RGBType = RGBType.B, StartBitIndex = 0, EndBitIndex = 0, Value = (byte)(value>>8&1) },
                    new UCPropertyNotifyModel() { Index = 0x0A, RGBType = RGBType.B, StartBitIndex = 7, EndBitIndex = 0, Value = (byte)(value&255) },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
                RaisePropertyChanged("MaxCouplingOptimization1A");
            }
        }

        /// <summary>
        /// A single shared enable, sent as 1 or 0 in bit 5 of register 0x07 with RGBType.None.
        /// </summary>
        public bool CouplingOptimization1B
        {
            get => _couplingOptimization1B;
            set
            {
                if (_couplingOptimization1B == value) return;

                _couplingOptimization1B = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x07, RGBType = RGBType.None, StartBitIndex = 5, EndBitIndex = 5, Value =value ?1:0},
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Returns the same bound as the 1A values: twice MaxCoupling, capped at 511.
        /// </summary>
        private int GetMaxCouplingOptimization1B()
        {
            int tmp = GetMaxCouplingOptimization1A();
            
            return tmp;
        }

        /// <summary>
        /// Same clamping as 1A, but the high bit goes to register 0x07 bit 1 and the low byte to
        /// register 0x09, both for R. Register 0x07 thus carries the 1A high bit in bit 0, the 1B
        /// high bit in bit 1 and the 1B enable in bit 5.
        /// </summary>
        public ushort RCouplingOptimization1B
        {
            get => _rCouplingOptimization1B;
            set
            {
                // 511 is the top of the 9-bit range formed by one high bit plus the low byte.
                if (value > 511) value = 511;
                int max = GetMaxCouplingOptimization1B();
                if (value > max)
                {
                    value = (ushort)max;
                }
                if (_rCouplingOptimization1B == value) return;

                _rCouplingOptimization1B = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x07, RGBType = RGBType.R, StartBitIndex = 1, EndBitIndex = 1, Value = (byte)(value>>8&1) },
                    new UCPropertyNotifyModel() { Index = 0x09, RGBType = RGBType.R, StartBitIndex = 7, EndBitIndex = 0, Value = (byte)(value&255) },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
                // Notifies the limit's name so bindings to the 1B maximum re-read it after an
                // accepted change.
                RaisePropertyChanged("MaxCouplingOptimization1B");
            }
        }

        /// <summary>
        /// Same clamping and split as the R 1B value (0x07 bit 1 and 0x09), tagged for G.
        /// </summary>
        public ushort GCouplingOptimization1B
        {
            get => _gCouplingOptimization1B;
            set
            {
                if (value > 511) value = 511;
                int max = GetMaxCouplingOptimization1B();
                if (value > max)
                {
                    value = (ushort)max;
                }
                if (_gCouplingOptimization1B == value) return;

                _gCouplingOptimization1B = value;
                var propertyNotify = new List<UCPropertyNotifyModel>()
                {
                    new UCPropertyNotifyModel() { Index = 0x07, RGBType = RGBType.G, StartBitIndex = 1, EndBitIndex = 1, Value = (byte)(value>>8&1) },
                    new UCPropertyNotifyModel() { Index = 0x09, RGBType = RGBType.G, StartBitIndex = 7, EndBitIndex = 0, Value = (byte)(value&255) },
                };
                UCPropertyNotify?.Invoke(propertyNotify);
                RaisePropertyChanged();
                RaisePropertyChanged("MaxCouplingOptimization1B");
            }
        }
        #endregion
    }
}
