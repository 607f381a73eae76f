/*
 * Exposes per-channel tuning values as byte properties that mirror bit fields of the chip
 * settings, with a few bool wrappers for check boxes. Each setter follows the same path: it
 * ignores an unchanged value, stores the new one in its backing field, sends a list of
 * UCPropertyNotifyModel entries through UCPropertyNotify, and then raises property-changed for
 * data binding. Each entry names an Index, an RGBType and an inclusive bit span from StartBitIndex
 * down to EndBitIndex, and several properties write different spans of the same Index. The
 * energy-mode setters are the exception: they translate a small mode number into a pattern of
 * single bits spread over three Index values. No setter checks that the byte fits its span.
 */
using ChipCommon.Model;
using ChipCommon.Interfaces;
using GalaSoft.MvvmLight;
using System.Collections.Generic;

namespace Chip_ICND1088_Pro.ExtendProperties
{
    public partial class UC_ICND1088_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain, IChipPointDetect
    {
        /// <summary>
        /// Writes the upper nibble, bits 7 down to 4, of Index 0x2A under RGBType.B.
        /// BGradualTintCompensation3 sends the lower nibble of the same Index, so the two settings
        /// share one byte without overlapping. The span is four bits wide, so only 0 to 15 fit, but
        /// the setter forwards the whole byte without checking it.
        /// </summary>
        public byte BLowGrayTintCompensationLevel
        {
            get => _bLowGrayTintCompensationLevel;
            set
            {
                // Equal values return before anything is sent or raised, so assigning the current
                // value again never resends it. The same check stops a binding round-trip from
                // echoing the change back through UCPropertyNotify.
                if (_bLowGrayTintCompensationLevel == value)
                {
                    return;
                }
                // The field is stored before the notification, so a handler that reads the
                // property back during Invoke already sees the new value.
                _bLowGrayTintCompensationLevel = value;
                // With the null-conditional call and no subscriber, the change stays local: the
                // field and the UI update, but no model is sent. The list holds a single entry
                // here, so only this one bit span is described.
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x2A,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 4,
                        Value = value
                    }
                });
                // This runs after Invoke. If a handler throws, the field already holds the new
                // value but bound views are not told about it.
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Two-bit field, bits 2 and 1, of Index 0x19, so values 0 to 3 fit. The same Index also
        /// carries RCouplingOptimization1Fine in bits 7 to 4 and RCouplingOptimization2Enable in
        /// bit 3. None of the setters in this file writes bit 0 of that Index.
        /// </summary>
        public byte RCouplingAdjust
        {
            get => _rCouplingAdjust;
            set
            {
                if (_rCouplingAdjust == value)
                {
                    return;
                }
                _rCouplingAdjust = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x19,
                        RGBType = RGBType.B,
                        StartBitIndex = 2,
                        EndBitIndex = 1,
                        Value = value
                    }
                });
                RaisePropertyChanged();

            }
        }

        /// <summary>
        /// Green counterpart at Index 0x22, bits 2 to 1. In each R, G, B triple of Index-addressed
        /// settings here, the green Index is the red one plus 9 and the blue one is the red plus
        /// 0x12: for example 0x19, 0x22 and 0x2B. All three channels send RGBType.B, so only the
        /// Index tells them apart.
        /// </summary>
        public byte GCouplingAdjust
        {
            get => _gCouplingAdjust;
            set
            {
                if (_gCouplingAdjust == value)
                {
                    return;
                }
                _gCouplingAdjust = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x22,
                        RGBType = RGBType.B,
                        StartBitIndex = 2,
                        EndBitIndex = 1,
                        Value = value
                    }
                });
                RaisePropertyChanged();

            }
        }

        /// <summary>
        /// Blue counterpart at Index 0x2B, bits 2 to 1. Like the red and green versions, it shares
        /// that byte with the blue Fine nibble above it and the blue Enable bit in bit 3.
        /// </summary>
        public byte BCouplingAdjust
        {
            get => _bCouplingAdjust;
            set
            {
                if (_bCouplingAdjust == value)
                {
                    return;
                }
                _bCouplingAdjust = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x2B,
                        RGBType = RGBType.B,
                        StartBitIndex = 2,
                        EndBitIndex = 1,
                        Value = value
                    }
                });
                RaisePropertyChanged();

            }
        }

        /// <summary>
        /// Covers the full byte, bits 7 down to 0, of Index 0x12, so every byte value from 0 to 255
        /// fits. No other setter in this file writes to that Index.
        /// </summary>
        public byte RCouplingOptimization1
        {
            get => _rCouplingOptimization1;
            set
            {
                if (_rCouplingOptimization1 == value)
                {
                    return;
                }
                _rCouplingOptimization1 = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x12,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 0,
                        Value = value
                    }
                });
                RaisePropertyChanged();

            }
        }

        /// <summary>
        /// Green full-byte setting at Index 0x1B, which is 0x12 plus 9. All 256 values fit, and no
        /// other setter here touches this Index.
        /// </summary>
        public byte GCouplingOptimization1
        {
            get => _gCouplingOptimization1;
            set
            {
                if (_gCouplingOptimization1 == value)
                {
                    return;
                }
                _gCouplingOptimization1 = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x1B,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 0,
                        Value = value
                    }
                });
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Blue full-byte setting at Index 0x24, which is 0x12 plus 0x12. Like the red and green
        /// versions, it is the only writer of its Index in this file.
        /// </summary>
        public byte BCouplingOptimization1
        {
            get => _bCouplingOptimization1;
            set
            {
                if (_bCouplingOptimization1 == value)
                {
                    return;
                }
                _bCouplingOptimization1 = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x24,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 0,
                        Value = value
                    }
                });
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Upper nibble, bits 7 to 4, of Index 0x19, above RCouplingOptimization2Enable and
        /// RCouplingAdjust. Values 0 to 15 fit the span. A value such as 18 (binary 10010) needs
        /// five bits, and this setter passes it on unchanged.
        /// </summary>
        public byte RCouplingOptimization1Fine
        {
            get => _rCouplingOptimization1Fine;
            set
            {
                if (_rCouplingOptimization1Fine == value)
                {
                    return;
                }
                _rCouplingOptimization1Fine = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x19,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 4,
                        Value = value
                    }
                });
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Green Fine value in the upper nibble of Index 0x22, sharing that byte with
        /// GCouplingOptimization2Enable in bit 3 and GCouplingAdjust in bits 2 to 1.
        /// </summary>
        public byte GCouplingOptimization1Fine
        {
            get => _gCouplingOptimization1Fine;
            set
            {
                if (_gCouplingOptimization1Fine == value)
                {
                    return;
                }
                _gCouplingOptimization1Fine = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x22,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 4,
                        Value = value
                    }
                });
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Blue Fine value in the upper nibble of Index 0x2B. The nibble layout of that byte is the
        /// same as for the red and green Index.
        /// </summary>
        public byte BCouplingOptimization1Fine
        {
            get => _bCouplingOptimization1Fine;
            set
            {
                if (_bCouplingOptimization1Fine == value)
                {
                    return;
                }
                _bCouplingOptimization1Fine = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x2B,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 4,
                        Value = value
                    }
                });
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Lower nibble, bits 3 to 0, of Index 0x16, so values 0 to 15 fit. RDetectionVoltage sends
        /// the upper nibble of the same Index but tags it RGBType.RG instead of RGBType.B.
        /// </summary>
        public byte RCouplingOptimization2
        {
            get => _rCouplingOptimization2;
            set
            {
                if (_rCouplingOptimization2 == value)
                {
                    return;
                }
                _rCouplingOptimization2 = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x16,
                        RGBType = RGBType.B,
                        StartBitIndex = 3,
                        EndBitIndex = 0,
                        Value = value
                    }
                });
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Green lower nibble at Index 0x1F. GDetectionVoltage writes the upper nibble of that
        /// Index under RGBType.RG.
        /// </summary>
        public byte GCouplingOptimization2
        {
            get => _gCouplingOptimization2;
            set
            {
                if (_gCouplingOptimization2 == value)
                {
                    return;
                }
                _gCouplingOptimization2 = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x1F,
                        RGBType = RGBType.B,
                        StartBitIndex = 3,
                        EndBitIndex = 0,
                        Value = value
                    }
                });
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Blue lower nibble at Index 0x28. BDetectionVoltage writes the upper nibble of that Index
        /// under RGBType.RG.
        /// </summary>
        public byte BCouplingOptimization2
        {
            get => _bCouplingOptimization2;
            set
            {
                if (_bCouplingOptimization2 == value)
                {
                    return;
                }
                _bCouplingOptimization2 = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x28,
                        RGBType = RGBType.B,
                        StartBitIndex = 3,
                        EndBitIndex = 0,
                        Value = value
                    }
                });
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// One-bit flag in bit 3 of Index 0x19, between the Fine nibble above it and the Adjust
        /// bits below. The Checked wrapper only ever writes 0 or 1. A direct assignment of any
        /// other byte is stored and sent as it is.
        /// </summary>
        public byte RCouplingOptimization2Enable
        {
            get => _rCouplingOptimization2Enable;
            set
            {
                if (_rCouplingOptimization2Enable == value)
                {
                    return;
                }
                _rCouplingOptimization2Enable = value;
                // Value is read from the field that was just assigned. At this point it equals
                // value, so the entry matches what the other setters send.
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x19,
                        RGBType = RGBType.B,
                        StartBitIndex = 3,
                        EndBitIndex = 3,
                        Value = _rCouplingOptimization2Enable
                    }
                });
                RaisePropertyChanged();
                // The bool wrapper has no field of its own and derives its state from this byte.
                // Its change must therefore be raised here by name, or check boxes bound to it
                // would keep their old state.
                RaisePropertyChanged("RCouplingOptimization2EnableChecked");
            }
        }

        /// <summary>
        /// Green enable flag in bit 3 of Index 0x22. It works like the red one, including the extra
        /// notification for its bool wrapper.
        /// </summary>
        public byte GCouplingOptimization2Enable
        {
            get => _gCouplingOptimization2Enable;
            set
            {
                if (_gCouplingOptimization2Enable == value)
                {
                    return;
                }
                _gCouplingOptimization2Enable = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x22,
                        RGBType = RGBType.B,
                        StartBitIndex = 3,
                        EndBitIndex = 3,
                        Value = _gCouplingOptimization2Enable
                    }
                });
                RaisePropertyChanged();
                // Refreshes bindings to GCouplingOptimization2EnableChecked, which reads this
                // byte.
                RaisePropertyChanged("GCouplingOptimization2EnableChecked");
            }
        }

        /// <summary>
        /// Blue enable flag in bit 3 of Index 0x2B. It works like the red and green ones.
        /// </summary>
        public byte BCouplingOptimization2Enable
        {
            get => _bCouplingOptimization2Enable;
            set
            {
                if (_bCouplingOptimization2Enable == value)
                {
                    return;
                }
                _bCouplingOptimization2Enable = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x2B,
                        RGBType = RGBType.B,
                        StartBitIndex = 3,
                        EndBitIndex = 3,
                        Value = _bCouplingOptimization2Enable
                    }
                });
                RaisePropertyChanged();
                // Refreshes bindings to BCouplingOptimization2EnableChecked, which reads this
                // byte.
                RaisePropertyChanged("BCouplingOptimization2EnableChecked");
            }
        }

        /// <summary>
        /// Reads true only when the byte is exactly 1, so a stored 2 shows as unchecked. Writing
        /// goes through the byte setter: checking the box stores 1, sends bit 3, and raises both
        /// property names. Writing the state the box already has returns early in that setter.
        /// </summary>
        public bool RCouplingOptimization2EnableChecked
        {
            get => RCouplingOptimization2Enable == 1;
            set => RCouplingOptimization2Enable = value ? (byte)1 : (byte)0;
        }

        /// <summary>
        /// Bool view of GCouplingOptimization2Enable. True maps to 1 and false to 0, and any stored
        /// value other than 1 reads as false.
        /// </summary>
        public bool GCouplingOptimization2EnableChecked
        {
            get => GCouplingOptimization2Enable == 1;
            set => GCouplingOptimization2Enable = value ? (byte)1 : (byte)0;
        }

        /// <summary>
        /// Bool view of BCouplingOptimization2Enable, with the same mapping and the same early
        /// return when nothing changes.
        /// </summary>
        public bool BCouplingOptimization2EnableChecked
        {
            get => BCouplingOptimization2Enable == 1;
            set => BCouplingOptimization2Enable = value ? (byte)1 : (byte)0;
        }

        /// <summary>
        /// Three-bit span, bits 7 to 5, of Index 0x15, so values 0 to 7 fit. RChannelCloseSpeed
        /// uses bits 4 to 3 of the same Index, and bits 2 to 0 are not written by this file.
        /// </summary>
        public byte RChannelOpenSpeed
        {
            get => _rChannelOpenSpeed;
            set
            {
                if (_rChannelOpenSpeed == value)
                {
                    return;
                }
                _rChannelOpenSpeed = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x15,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 5,
                        Value = value
                    }
                });
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Green open speed in bits 7 to 5 of Index 0x1E, sharing that byte with
        /// GChannelCloseSpeed.
        /// </summary>
        public byte GChannelOpenSpeed
        {
            get => _gChannelOpenSpeed;
            set
            {
                if (_gChannelOpenSpeed == value)
                {
                    return;
                }
                _gChannelOpenSpeed = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x1E,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 5,
                        Value = value
                    }
                });
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Blue open speed in bits 7 to 5 of Index 0x27, sharing that byte with BChannelCloseSpeed.
        /// </summary>
        public byte BChannelOpenSpeed
        {
            get => _bChannelOpenSpeed;
            set
            {
                if (_bChannelOpenSpeed == value)
                {
                    return;
                }
                _bChannelOpenSpeed = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x27,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 5,
                        Value = value
                    }
                });
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Two bits, 4 and 3, of Index 0x15, directly below RChannelOpenSpeed, so values 0 to 3
        /// fit.
        /// </summary>
        public byte RChannelCloseSpeed
        {
            get => _rChannelCloseSpeed;
            set
            {
                if (_rChannelCloseSpeed == value)
                {
                    return;
                }
                _rChannelCloseSpeed = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x15,
                        RGBType = RGBType.B,
                        StartBitIndex = 4,
                        EndBitIndex = 3,
                        Value = value
                    }
                });
                RaisePropertyChanged();

            }
        }

        /// <summary>
        /// Green close speed in bits 4 to 3 of Index 0x1E. Values 0 to 3 fit.
        /// </summary>
        public byte GChannelCloseSpeed
        {
            get => _gChannelCloseSpeed;
            set
            {
                if (_gChannelCloseSpeed == value)
                {
                    return;
                }
                _gChannelCloseSpeed = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x1E,
                        RGBType = RGBType.B,
                        StartBitIndex = 4,
                        EndBitIndex = 3,
                        Value = value
                    }
                });
                RaisePropertyChanged();

            }
        }

        /// <summary>
        /// Blue close speed in bits 4 to 3 of Index 0x27. Values 0 to 3 fit.
        /// </summary>
        public byte BChannelCloseSpeed
        {
            get => _bChannelCloseSpeed;
            set
            {
                if (_bChannelCloseSpeed == value)
                {
                    return;
                }
                _bChannelCloseSpeed = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x27,
                        RGBType = RGBType.B,
                        StartBitIndex = 4,
                        EndBitIndex = 3,
                        Value = value
                    }
                });
                RaisePropertyChanged();

            }
        }

        /// <summary>
        /// A single setting with no red or green partner in this file. It writes two bits, 3 and 2,
        /// of Index 0xF under RGBType.B, so values 0 to 3 fit.
        /// </summary>
        public byte KneeVoltage
        {
            get => _kneeVoltage;
            set
            {
                if (_kneeVoltage == value)
                {
                    return;
                }
                _kneeVoltage = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0xF,
                        RGBType = RGBType.B,
                        StartBitIndex = 3,
                        EndBitIndex = 2,
                        Value = value
                    }
                });

                RaisePropertyChanged();

            }
        }

        /// <summary>
        /// Lower nibble, bits 3 to 0, of Index 0x17. RGradualTintCompensation2 fills the upper
        /// nibble of the same Index, so together the two cover the whole byte.
        /// </summary>
        public byte RGradualTintCompensation1
        {
            get => _rGradualTintCompensation1;
            set
            {
                if (_rGradualTintCompensation1 == value)
                {
                    return;
                }
                _rGradualTintCompensation1 = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x17,
                        RGBType = RGBType.B,
                        StartBitIndex = 3,
                        EndBitIndex = 0,
                        Value = value
                    }
                });

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Green lower nibble at Index 0x20, paired with GGradualTintCompensation2 in the upper
        /// nibble.
        /// </summary>
        public byte GGradualTintCompensation1
        {
            get => _gGradualTintCompensation1;
            set
            {
                if (_gGradualTintCompensation1 == value)
                {
                    return;
                }
                _gGradualTintCompensation1 = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x20,
                        RGBType = RGBType.B,
                        StartBitIndex = 3,
                        EndBitIndex = 0,
                        Value = value
                    }
                });

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Blue lower nibble at Index 0x29, paired with BGradualTintCompensation2 in the upper
        /// nibble.
        /// </summary>
        public byte BGradualTintCompensation1
        {
            get => _bGradualTintCompensation1;
            set
            {
                if (_bGradualTintCompensation1 == value)
                {
                    return;
                }
                _bGradualTintCompensation1 = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x29,
                        RGBType = RGBType.B,
                        StartBitIndex = 3,
                        EndBitIndex = 0,
                        Value = value
                    }
                });

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Upper nibble, bits 7 to 4, of Index 0x17, above RGradualTintCompensation1. Values 0 to
        /// 15 fit.
        /// </summary>
        public byte RGradualTintCompensation2
        {
            get => _rGradualTintCompensation2;
            set
            {
                if (_rGradualTintCompensation2 == value)
                {
                    return;
                }
                _rGradualTintCompensation2 = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x17,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 4,
                        Value = value
                    }
                });

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Green upper nibble at Index 0x20, above GGradualTintCompensation1.
        /// </summary>
        public byte GGradualTintCompensation2
        {
            get => _gGradualTintCompensation2;
            set
            {
                if (_gGradualTintCompensation2 == value)
                {
                    return;
                }
                _gGradualTintCompensation2 = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x20,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 4,
                        Value = value
                    }
                });

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Blue upper nibble at Index 0x29, above BGradualTintCompensation1.
        /// </summary>
        public byte BGradualTintCompensation2
        {
            get => _bGradualTintCompensation2;
            set
            {
                if (_bGradualTintCompensation2 == value)
                {
                    return;
                }
                _bGradualTintCompensation2 = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x29,
                        RGBType = RGBType.B,
                        StartBitIndex = 7,
                        EndBitIndex = 4,
                        Value = value
                    }
                });

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Lower nibble of Index 0x18. Of the red settings, only this one writes to that Index, so
        /// bits 7 to 4 are not sent from this file.
        /// </summary>
        public byte RGradualTintCompensation3
        {
            get => _rGradualTintCompensation3;
            set
            {
                if (_rGradualTintCompensation3 == value)
                {
                    return;
                }
                _rGradualTintCompensation3 = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x18,
                        RGBType = RGBType.B,
                        StartBitIndex = 3,
                        EndBitIndex = 0,
                        Value = value
                    }
                });

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Green lower nibble at Index 0x21. Its upper nibble is not written here.
        /// </summary>
        public byte GGradualTintCompensation3
        {
            get => _gGradualTintCompensation3;
            set
            {
                if (_gGradualTintCompensation3 == value)
                {
                    return;
                }
                _gGradualTintCompensation3 = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x21,
                        RGBType = RGBType.B,
                        StartBitIndex = 3,
                        EndBitIndex = 0,
                        Value = value
                    }
                });

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Blue lower nibble at Index 0x2A. It shares that byte with BLowGrayTintCompensationLevel
        /// in the upper nibble.
        /// </summary>
        public byte BGradualTintCompensation3
        {
            get => _bGradualTintCompensation3;
            set
            {
                if (_bGradualTintCompensation3 == value)
                {
                    return;
                }
                _bGradualTintCompensation3 = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x2A,
                        RGBType = RGBType.B,
                        StartBitIndex = 3,
                        EndBitIndex = 0,
                        Value = value
                    }
                });

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Upper nibble, bits 7 to 4, of Index 0x16, tagged RGBType.RG. RCouplingOptimization2
        /// writes the lower nibble of that Index under RGBType.B, so the two entries share the
        /// Index but not the RGBType.
        /// </summary>
        public byte RDetectionVoltage
        {
            get => _rDetectionVoltage;
            set
            {
                if (_rDetectionVoltage == value)
                {
                    return;
                }
                _rDetectionVoltage = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x16,
                        RGBType = RGBType.RG,
                        StartBitIndex = 7,
                        EndBitIndex = 4,
                        Value = value
                    }
                });

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Green detection value in the upper nibble of Index 0x1F, also tagged RGBType.RG.
        /// </summary>
        public byte GDetectionVoltage
        {
            get => _gDetectionVoltage;
            set
            {
                if (_gDetectionVoltage == value)
                {
                    return;
                }
                _gDetectionVoltage = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x1F,
                        RGBType = RGBType.RG,
                        StartBitIndex = 7,
                        EndBitIndex = 4,
                        Value = value
                    }
                });

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Blue detection value in the upper nibble of Index 0x28. Although the property is for
        /// blue, it is tagged RGBType.RG like the others in this group.
        /// </summary>
        public byte BDetectionVoltage
        {
            get => _bDetectionVoltage;
            set
            {
                if (_bDetectionVoltage == value)
                {
                    return;
                }
                _bDetectionVoltage = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel> {
                    new UCPropertyNotifyModel
                    {
                        Index = 0x28,
                        RGBType = RGBType.RG,
                        StartBitIndex = 7,
                        EndBitIndex = 4,
                        Value = value
                    }
                });

                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Unlike the other settings, this value is not written as a bit field. Instead it selects
        /// a pattern of three single bits, all tagged RGBType.R: bit 5 of Index 0xA, bit 6 of Index
        /// 0xD, and bit 1 of Index 0x10. Mode 0 clears all three bits, mode 1 sets only the bit at
        /// 0xA, and mode 2 sets all three.
        /// </summary>
        public byte REnergyMode
        {
            get => _rEnergyMode;
            set
            {
                if (_rEnergyMode == value)
                {
                    return;
                }
                _rEnergyMode = value;
                // The entries are collected for each case and sent as one list, so all three bits
                // go out in a single notification.
                var m = new List<UCPropertyNotifyModel>();
                switch (_rEnergyMode)
                {
                    case 0:
                        m.Add(new UCPropertyNotifyModel
                        {
                            Index = 0xA,
                            RGBType = RGBType.R,
                            StartBitIndex = 5,
                            EndBitIndex = 5,
                            Value = 0
                        });
                        m.Add(new UCPropertyNotifyModel
                        {

                            Index = 0xD,
                            RGBType = RGBType.R,
                            StartBitIndex = 6,
                            EndBitIndex = 6,
                            Value = 0

                        });
                        m.Add(new UCPropertyNotifyModel
                        {

                            Index = 0x10,
                            RGBType = RGBType.R,
                            StartBitIndex = 1,
                            EndBitIndex = 1,
                            Value = 0

                        });
                        break;

                    // Mode 1 differs from mode 0 only in the bit at 0xA. The bits at 0xD and 0x10
                    // are still written as 0, so leaving mode 2 clears them again.
                    case 1:
                        m.Add(new UCPropertyNotifyModel
                        {
                            Index = 0xA,
                            RGBType = RGBType.R,
                            StartBitIndex = 5,
                            EndBitIndex = 5,
                            Value = 1
                        });
                        m.Add(new UCPropertyNotifyModel
                        {

                            Index = 0xD,
                            RGBType = RGBType.R,
                            StartBitIndex = 6,
                            EndBitIndex = 6,
                            Value = 0

                        });
                        m.Add(new UCPropertyNotifyModel
                        {

                            Index = 0x10,
                            RGBType = RGBType.R,
                            StartBitIndex = 1,
                            EndBitIndex = 1,
                            Value = 0

                        });
                        break;

                    // Mode 2 sets all three bits to 1.
                    case 2:
                        m.Add(new UCPropertyNotifyModel
                        {
                            Index = 0xA,
                            RGBType = RGBType.R,
                            StartBitIndex = 5,
                            EndBitIndex = 5,
                            Value = 1
                        });
                        m.Add(new UCPropertyNotifyModel
                        {

                            Index = 0xD,
                            RGBType = RGBType.R,
                            StartBitIndex = 6,
                            EndBitIndex = 6,
                            Value = 1

                        });
                        m.Add(new UCPropertyNotifyModel
                        {

                            Index = 0x10,
                            RGBType = RGBType.R,
                            StartBitIndex = 1,
                            EndBitIndex = 1,
                            Value = 1

                        });
                        break;

                    // Any value above 2 adds no entries. The field still keeps that value, so
                    // after an assignment of 3 the getter returns 3 while nothing new is sent.
                    default:
                        break;

                }
                // This Count check is what turns an unmatched mode into a silent store.
                // RaisePropertyChanged still runs below, so the UI shows the stored number.
                if (m.Count > 0)
                {
                    UCPropertyNotify?.Invoke(m);

                }
                RaisePropertyChanged();

            }
        }

        /// <summary>
        /// Same three bits and the same mode-to-pattern table as REnergyMode, with RGBType.G in
        /// every entry. The two tables are written out separately, so changing one leaves the other
        /// as it is.
        /// </summary>
        public byte GEnergyMode
        {
            get => _gEnergyMode;
            set
            {
                if (_gEnergyMode == value)
                {
                    return;
                }
                _gEnergyMode = value;
                var m = new List<UCPropertyNotifyModel>();
                switch (_gEnergyMode)
                {
                    case 0:
                        m.Add(new UCPropertyNotifyModel
                        {
                            Index = 0xA,
                            RGBType = RGBType.G,
                            StartBitIndex = 5,
                            EndBitIndex = 5,
                            Value = 0
                        });
                        m.Add(new UCPropertyNotifyModel
                        {

                            Index = 0xD,
                            RGBType = RGBType.G,
                            StartBitIndex = 6,
                            EndBitIndex = 6,
                            Value = 0

                        });
                        m.Add(new UCPropertyNotifyModel
                        {

                            Index = 0x10,
                            RGBType = RGBType.G,
                            StartBitIndex = 1,
                            EndBitIndex = 1,
                            Value = 0

                        });
                        break;

                    // Mode 1 sets only bit 5 of Index 0xA and writes 0 to the other two bits.
                    case 1:
                        m.Add(new UCPropertyNotifyModel
                        {
                            Index = 0xA,
                            RGBType = RGBType.G,
                            StartBitIndex = 5,
                            EndBitIndex = 5,
                            Value = 1
                        });
                        m.Add(new UCPropertyNotifyModel
                        {

                            Index = 0xD,
                            RGBType = RGBType.G,
                            StartBitIndex = 6,
                            EndBitIndex = 6,
                            Value = 0

                        });
                        m.Add(new UCPropertyNotifyModel
                        {

                            Index = 0x10,
                            RGBType = RGBType.G,
                            StartBitIndex = 1,
                            EndBitIndex = 1,
                            Value = 0

                        });
                        break;

                    // Mode 2 sets all three green bits to 1.
                    case 2:
                        m.Add(new UCPropertyNotifyModel
                        {
                            Index = 0xA,
                            RGBType = RGBType.G,
                            StartBitIndex = 5,
                            EndBitIndex = 5,
                            Value = 1
                        });
                        m.Add(new UCPropertyNotifyModel
                        {

                            Index = 0xD,
                            RGBType = RGBType.G,
                            StartBitIndex = 6,
                            EndBitIndex = 6,
                            Value = 1

                        });
                        m.Add(new UCPropertyNotifyModel
                        {

                            Index = 0x10,
                            RGBType = RGBType.G,
                            StartBitIndex = 1,
                            EndBitIndex = 1,
                            Value = 1

                        });
                        break;

                    // Values above 2 leave the list empty, so the value is stored and raised but
                    // nothing is sent.
                    default:
                        break;

                }
                // Prevents an empty list from being sent for unmatched modes. Both energy-mode
                // setters use the same check.
                if (m.Count > 0)
                {
                    UCPropertyNotify?.Invoke(m);

                }
                RaisePropertyChanged();

            }
        }
    }
}
