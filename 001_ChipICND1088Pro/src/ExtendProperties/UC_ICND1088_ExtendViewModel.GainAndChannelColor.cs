/*
 * Maps chip settings shown in the UI onto register bit fields. Each setter records the new value,
 * sends a list of UCPropertyNotifyModel entries (register index, colour, bit range, value) through
 * UCPropertyNotify, and raises property change. The three current-gain setters also patch the
 * matching cached registers in _recieverConstData.ChipRegisterGroups, refresh a derived milliamp
 * string and, when SynAdjustEnable is on, copy the gain to the other two colours.
 * InitChannelRegSetting fills ChannelColorTuple and ChannelColorList and then picks the entry
 * stored in register 47. The ChannelColorSetting setter then uses the chosen tuple to update the
 * receiver card, write register 47 and rewrite the high bytes of registers 18 to 44.
 */
using ChipCommon.Model;
using GalaSoft.MvvmLight;
using ChipCommon.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections.ObjectModel;
using System.Linq;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
namespace Chip_ICND1088_Pro.ExtendProperties
{
    public partial class UC_ICND1088_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain, IChipPointDetect
    {
        /// <summary>
        /// Mode byte spread over three single-bit fields in the Blue column of registers 10, 13 and
        /// 16. Mode 0 clears all three, mode 1 sets only register 10 bit 5, and mode 2 sets all
        /// three. Any other value is still stored and raises PropertyChanged, but it sends no
        /// register notification because the list stays empty.
        /// </summary>
        public byte BEnergyMode
        {
            get
            {
                return _bEnergyMode;
            }
            set
            {
                if (_bEnergyMode == value)
                {
                    return;
                }
                _bEnergyMode = value;
                var list = new List<UCPropertyNotifyModel>();
                switch (_bEnergyMode)
                {
                    case 0:
                        //index 10 5-5
                        list.Add(new UCPropertyNotifyModel { Index = 10, RGBType = RGBType.Blue, StartBitIndex = 5, EndBitIndex = 5, Value = 0 });
                        //index 13 6-6
                        list.Add(new UCPropertyNotifyModel { Index = 13, RGBType = RGBType.Blue, StartBitIndex = 6, EndBitIndex = 6, Value = 0 });
                        //index 16 1-1
                        list.Add(new UCPropertyNotifyModel { Index = 16, RGBType = RGBType.Blue, StartBitIndex = 1, EndBitIndex = 1, Value = 0 });
                        break;
                    case 1:
                        //index 10 5-5
                        list.Add(new UCPropertyNotifyModel { Index = 10, RGBType = RGBType.Blue, StartBitIndex = 5, EndBitIndex = 5, Value = 1 });
                        //index 13 6-6
                        list.Add(new UCPropertyNotifyModel { Index = 13, RGBType = RGBType.Blue, StartBitIndex = 6, EndBitIndex = 6, Value = 0 });
                        //index 16 1-1
                        list.Add(new UCPropertyNotifyModel { Index = 16, RGBType = RGBType.Blue, StartBitIndex = 1, EndBitIndex = 1, Value = 0 });
                        break;
                    case 2:
                        //index 10 5-5
                        list.Add(new UCPropertyNotifyModel { Index = 10, RGBType = RGBType.Blue, StartBitIndex = 5, EndBitIndex = 5, Value = 1 });
                        //index 13 6-6
                        list.Add(new UCPropertyNotifyModel { Index = 13, RGBType = RGBType.Blue, StartBitIndex = 6, EndBitIndex = 6, Value = 1 });
                        //index 16 1-1
                        list.Add(new UCPropertyNotifyModel { Index = 16, RGBType = RGBType.Blue, StartBitIndex = 1, EndBitIndex = 1, Value = 1 });
                        break;
                    default:
                        break;
                }
                if (list.Count > 0)
                {
                    UCPropertyNotify?.Invoke(list);
                }
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Writes the whole byte (bits 7..0) of register 12 and bit 0 of register 5, both with
        /// RGBType.Other. Mode 0 gives 0x40 and 0, mode 1 gives 0x65 and 0, and mode 2 gives 0x40
        /// and 1. Values outside 0 to 2 are stored without any register notification.
        /// </summary>
        public byte LowGrayHighRefreshMode    //低灰高刷新率模式
        {
            get
            {
                return _lowGrayHighRefreshMode;
            }
            set
            {
                if (_lowGrayHighRefreshMode == value)
                {
                    return;
                }
                _lowGrayHighRefreshMode = value;
                var list = new List<UCPropertyNotifyModel>();
                switch (_lowGrayHighRefreshMode)
                {
                    case 0:
                        //index 12 7-0 
                        list.Add(new UCPropertyNotifyModel { Index = 12, RGBType = RGBType.Other, StartBitIndex = 7, EndBitIndex = 0, Value = 0x40 });
                        //index 5 0-0 
                        list.Add(new UCPropertyNotifyModel { Index = 5, RGBType = RGBType.Other, StartBitIndex = 0, EndBitIndex = 0, Value = 0x00 });
                        break;
                    case 1:
                        list.Add(new UCPropertyNotifyModel { Index = 12, RGBType = RGBType.Other, StartBitIndex = 7, EndBitIndex = 0, Value = 0x65 });
                        list.Add(new UCPropertyNotifyModel { Index = 5, RGBType = RGBType.Other, StartBitIndex = 0, EndBitIndex = 0, Value = 0x00 });
                        break;
                    case 2:
                        list.Add(new UCPropertyNotifyModel { Index = 12, RGBType = RGBType.Other, StartBitIndex = 7, EndBitIndex = 0, Value = 0x40 });
                        list.Add(new UCPropertyNotifyModel { Index = 5, RGBType = RGBType.Other, StartBitIndex = 0, EndBitIndex = 0, Value = 0x01 }); 
                        break;
                    default:
                        break;
                }
                if (list.Count > 0)
                {
                    UCPropertyNotify?.Invoke(list);
                }
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Toggles bit 1 of register 11, sending 1 for true and 0 for false. Only the notification
        /// is sent here; the cached register copy in _recieverConstData is not written by this
        /// setter.
        /// </summary>
        public bool RemoveBadPointEn
        {
            get
            {
                return _removeBadPointEn;
            }
            set
            {
                if (_removeBadPointEn == value)
                {
                    return;
                }
                _removeBadPointEn = value;
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>
                {
                   new UCPropertyNotifyModel { Index = 11, RGBType = RGBType.Other, StartBitIndex = 1, EndBitIndex = 1, Value = value ? 1 : 0 },
                });
                RaisePropertyChanged();
            }
        }

        // 坏点界面使用RB通道电流系数
        public ushort RBadCurrentGain
        {
            // These three properties hold no state of their own; reading or writing them goes
            // straight to the matching BadPoint*CurrentGain property.
            get => BadPointRCurrentGain;
            set => BadPointRCurrentGain = value;
        }
        
        // 坏点界面使用GG通道电流系数
        public ushort GBadCurrentGain
        {
            get => BadPointGCurrentGain;
            set => BadPointGCurrentGain = value;
        }
        
        // 坏点界面使用BG通道电流系数
        public ushort BBadCurrentGain
        {
            get => BadPointBCurrentGain;
            set => BadPointBCurrentGain = value;
        }

        /// <summary>
        /// Red gain is a 9-bit field split across two registers: bits 7..0 go to register 20 and
        /// bit 8 goes to bit 6 of register 19. Bits above bit 8 are dropped from both writes. For
        /// example, 300 (0x12C) sends 0x2C to register 20 and 1 to register 19.
        /// </summary>
        public ushort RCurrentGain
        {
            get
            {
                return _rCurrentGain;
            }
            set
            {
                if (value == _rCurrentGain)
                {
                    return;
                }
                // The backing field is assigned before the linked updates below. When GCurrentGain
                // or BCurrentGain set this property back to the same value, the equality guard
                // returns at once and the recursion ends.
                _rCurrentGain = value;
                //index 20 7-0
                //index 19 6-6
                var notify1 = new UCPropertyNotifyModel { Index = 20, RGBType = RGBType.Other, StartBitIndex = 7, EndBitIndex = 0, Value = (value & 0XFF) };
                var notify2 = new UCPropertyNotifyModel { Index = 19, RGBType = RGBType.Other, StartBitIndex = 6, EndBitIndex = 6, Value = (value >> 8) & 1 };
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>
                {
                    notify1,
                    notify2
                });
                
                // The notification carries RGBType.Other, while the cached copy is written to the
                // Red column of the same two register indices. This keeps the local register image
                // in step with what was sent.
                _recieverConstData.ChipRegisterGroups[20].Red = UIntOperation.SetBitsValue(_recieverConstData.ChipRegisterGroups[20].Red, 7, 0, (uint)(value & 0xFF));
                _recieverConstData.ChipRegisterGroups[19].Red = UIntOperation.SetBitsValue(_recieverConstData.ChipRegisterGroups[19].Red, 6, 6, (uint)((value >> 8) & 1));
                
                RaisePropertyChanged();
                
                // Derived current is 0.0625 mA per gain step, computed from the full ushort value.
                // For example, 300 gives 300 × 62.5 / 1000 = 18.75. Only the field is set here, so
                // RIoutValue needs its own change notification on the next line.
                _rIoutValue = value * 62.50 / 1000.0;
                RaisePropertyChanged("RIoutValue");

                // With linked adjustment on, setting R to 300 sets G to 300. G's own linked step
                // finds R already at 300 and returns, then sets B. The outer call's B assignment
                // then finds B already equal and returns.
                if (SynAdjustEnable)
                {
                    //联动修改 GCurrentGain  BCurrentGain
                    GCurrentGain = value;
                    BCurrentGain = value;
                }
            }
        }

        /// <summary>
        /// Same 9-bit split as RCurrentGain, using register 29 for bits 7..0, bit 6 of register 28
        /// for bit 8, and the Green column of the cached registers.
        /// </summary>
        public ushort GCurrentGain
        {
            get
            {
                return _gCurrentGain;
            }
            set
            {
                if (value == _gCurrentGain)
                {
                    return;
                }
                _gCurrentGain = value;
                //index 29 7-0
                //index 28 6-6
                var notify1 = new UCPropertyNotifyModel { Index = 29, RGBType = RGBType.Other, StartBitIndex = 7, EndBitIndex = 0, Value = (value & 0XFF) };
                var notify2 = new UCPropertyNotifyModel { Index = 28, RGBType = RGBType.Other, StartBitIndex = 6, EndBitIndex = 6, Value = (value >> 8) & 1 };
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>
                {
                    notify1,
                    notify2
                });
                
                _recieverConstData.ChipRegisterGroups[29].Green = UIntOperation.SetBitsValue(_recieverConstData.ChipRegisterGroups[29].Green, 7, 0, (uint)(value & 0xFF));
                _recieverConstData.ChipRegisterGroups[28].Green = UIntOperation.SetBitsValue(_recieverConstData.ChipRegisterGroups[28].Green, 6, 6, (uint)((value >> 8) & 1));
                
                RaisePropertyChanged();
                _gIoutValue = value * 62.50 / 1000.0;
                RaisePropertyChanged("GIoutValue");

                // The linked updates end through the equality guards, in the same way as traced
                // for RCurrentGain.
                if (SynAdjustEnable)
                {
                    //联动修改 RCurrentGain  BCurrentGain
                    RCurrentGain = value;
                    BCurrentGain = value;
                }
            }
        }

        /// <summary>
        /// Blue gain sends its low byte to register 38 and bit 8 to bit 6 of register 37, and
        /// caches both in the Blue column.
        /// </summary>
        public ushort BCurrentGain
        {
            get
            {
                return _bCurrentGain;
            }
            set
            {
                if (value == _bCurrentGain)
                {
                    return;
                }
                _bCurrentGain = value;
                //index 38 7-0
                //index 37 6-6
                var notify1 = new UCPropertyNotifyModel { Index = 38, RGBType = RGBType.Other, StartBitIndex = 7, EndBitIndex = 0, Value = (value & 0XFF) };
                var notify2 = new UCPropertyNotifyModel { Index = 37, RGBType = RGBType.Other, StartBitIndex = 6, EndBitIndex = 6, Value = (value >> 8) & 1 };
                UCPropertyNotify?.Invoke(new List<UCPropertyNotifyModel>
                {
                    notify1,
                    notify2
                });
                
                _recieverConstData.ChipRegisterGroups[38].Blue = UIntOperation.SetBitsValue(_recieverConstData.ChipRegisterGroups[38].Blue, 7, 0, (uint)(value & 0xFF));
                _recieverConstData.ChipRegisterGroups[37].Blue = UIntOperation.SetBitsValue(_recieverConstData.ChipRegisterGroups[37].Blue, 6, 6, (uint)((value >> 8) & 1));
                
                RaisePropertyChanged();
                _bIoutValue = value * 62.50 / 1000.0;
                RaisePropertyChanged("BIoutValue");

                if (SynAdjustEnable)
                {
                    //联动修改 RCurrentGain  GCurrentGain
                    RCurrentGain = value;
                    GCurrentGain = value;
                }
            }
        }

        /// <summary>
        /// Private switch that links the three gains; when true, each gain setter copies its value
        /// to the other two.
        /// </summary>
        bool SynAdjustEnable
        {
            get
            {
                return _synAdjustEnable;
            }
            set
            {
                if (_synAdjustEnable == value)
                {
                    return;
                }
                _synAdjustEnable = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Read-only UI text with two decimals, e.g. "18.75 mA". It only refreshes when a gain
        /// setter raises its name.
        /// </summary>
        public string RIoutValue
        {
            get
            {
                return $"{_rIoutValue:F2} mA";
            }
        }
        public string GIoutValue
        {
            get
            {
                return $"{_gIoutValue:F2} mA";
            }
        }
        public string BIoutValue
        {
            get
            {
                return $"{_bIoutValue:F2} mA";
            }
        }

        /// <summary>
        /// The setter raises change unconditionally, even when the same collection is assigned
        /// again.
        /// </summary>
        public ObservableCollection<ComboBoxDataSet> ChannelColorList
        {
            get
            {
                return _ChannelColorList;
            }
            set
            {
                this._ChannelColorList = value;
                this.RaisePropertyChanged("ChannelColorList");
            }
        }

        /// <summary>
        /// Data holds the channel number 1 to 18. ChannelColorTuple[channel - 1] supplies the
        /// parallel mode and the packed RGB word for that channel.
        /// </summary>
        public ComboBoxDataSet ChannelColorSetting
        {
            get { return _ChannelColorSetting; }
            set
            {
                // A rejected null leaves the previous selection untouched. The same happens to any
                // assignment made while RegisterList is still null.
                if (value == null || RegisterList == null) return; // 跳过null值和未初始化的寄存器列表
                // 判断是否与当前设置相同
                bool isSameAsExisting = _ChannelColorSetting != null &&
                                        Equals(_ChannelColorSetting.Data, value.Data);

                // The reference is stored before the checks below. An out-of-range channel
                // therefore still becomes the current selection, even though nothing is applied
                // for it.
                _ChannelColorSetting = value; // 无论是否相同都先更新引用
                // Re-selecting the same channel is skipped only after one selection has been fully
                // applied; until then, a repeat still writes everything.
                if (isSameAsExisting && _isChannelColorSettingApplied) return;


                // Convert.ToByte throws if Data cannot be converted or lies outside 0 to 255.
                byte channelNumber = Convert.ToByte(value.Data);
                int localIndex = channelNumber - 1;       // 通道号转换为从0开始的索引
                // The zero-based index is also the value written to register 47. Channel 1 is
                // stored as 0 and channel 18 as 17, and InitChannelRegSetting reverses this when
                // reading back.
                int listName = localIndex;

                // 索引越界检查
                if (localIndex < 0 || localIndex >= ChannelColorTuple.Count)
                {
                    // Channel 0 gives -1, and any number beyond the tuple count also fails here.
                    // No register or card data changes, although the selection reference was
                    // already replaced above.
                    Debug.WriteLine($"[ChannelColorSetting] 索引越界: channelNumber={channelNumber}, localIndex={localIndex}");
                    return;
                }

                var receiverCard = CommonConstValue.Instance.ReceiverCardInstance;
                // Item2 packs two bytes: the high byte goes to ParsePackedRgbCode and the low byte
                // becomes DataRGBCode. For channel 1, Item2 is 58596 = 0xE4E4, so both bytes are
                // 0xE4. For channel 13 it is 0xE4FF, giving 0xE4 and 0xFF.
                byte packedRgb = (byte)UShortOperation.GetBitsValue(ChannelColorTuple[localIndex].Item2, 15, 8);
                byte[] rgbOrder = ChannelColorRgbSyncHelper.ParsePackedRgbCode(packedRgb);

                // 将 DataRGBCode 和 ParallelMode 写入 CapabilityParam
                receiverCard.ConstData.CapabilityParam.ParallelMode = (byte)ChannelColorTuple[localIndex].Item1;
                receiverCard.ConstData.CapabilityParam.DataRGBCode  = (byte)UShortOperation.GetBitsValue(ChannelColorTuple[localIndex].Item2, 7, 0);

                // The helper gets the one-based channel number, while register 47 below gets the
                // zero-based index.
                ChannelColorRgbSyncHelper.SyncRgbOrderToAllModules(receiverCard, rgbOrder, channelNumber);

                // 发送属性通知
                var notify = Utils.NotifyModel(47, RGBType.All, 15, 0, (ushort)listName);
                Utils.NotifyModels(this, notify);
                // The high-byte rewrite sends its own separate notification list after the
                // register 47 notification.
                ApplyChannelColorSettingHighByteMapping(channelNumber);

                // The flag is set only at the end, so any early return above leaves the next
                // identical selection free to apply again.
                _isChannelColorSettingApplied = true;
                this.RaisePropertyChanged("ChannelColorSetting");
            }
        }

        /// <summary>
        /// Rewrites bits 15..8 of Red, Green and Blue in registers 18 to 44 for the chosen channel.
        /// It updates the cached register groups and sends one combined notification. Both the UI
        /// register list and the cached groups must reach index 44, otherwise nothing is written.
        /// </summary>
        private void ApplyChannelColorSettingHighByteMapping(byte channelNumber)
        {
            if (RegisterList == null || RegisterList.Count <= 44 || _recieverConstData?.ChipRegisterGroups == null
                || _recieverConstData.ChipRegisterGroups.Length <= 44)
            {
                return;
            }

            if (!TryGetChannelColorHighByteRule(channelNumber, out var rule))
            {
                return;
            }

            // Capacity 81 = 3 blocks × 9 registers × 3 colours, the exact number of entries added
            // below.
            var notifyList = new List<UCPropertyNotifyModel>(81);
            // Three consecutive blocks of nine registers, each starting from its own R/G/B triple
            // in the rule.
            ApplyChannelColorHighByteRange(notifyList, 18, 26, rule.R1, rule.G1, rule.B1);
            ApplyChannelColorHighByteRange(notifyList, 27, 35, rule.R2, rule.G2, rule.B2);
            ApplyChannelColorHighByteRange(notifyList, 36, 44, rule.R3, rule.G3, rule.B3);

            UCPropertyNotify?.Invoke(notifyList);
        }

        /// <summary>
        /// Returns the starting high bytes for each colour in each of the three register blocks. In
        /// every rule, each block's three starts are 0x20, 0x30 and 0x40 in some order. Channels 1
        /// to 12 each have their own arrangement, and channels 13 to 18 share one that repeats the
        /// same order in all blocks. Any other number returns false with a default rule, and the
        /// caller then writes nothing.
        /// </summary>
        private bool TryGetChannelColorHighByteRule(byte channelNumber, out ChannelColorHighByteRule rule)
        {
            switch (channelNumber)
            {
                case 11:
                    rule = new ChannelColorHighByteRule
                    {
                        R1 = 0x30, G1 = 0x20, B1 = 0x40,
                        R2 = 0x20, G2 = 0x40, B2 = 0x30,
                        R3 = 0x40, G3 = 0x30, B3 = 0x20
                    };
                    return true;
                case 12:
                    rule = new ChannelColorHighByteRule
                    {
                        R1 = 0x20, G1 = 0x30, B1 = 0x40,
                        R2 = 0x30, G2 = 0x40, B2 = 0x20,
                        R3 = 0x40, G3 = 0x20, B3 = 0x30
                    };
                    return true;
                case 8:
                    rule = new ChannelColorHighByteRule
                    {
                        R1 = 0x40, G1 = 0x20, B1 = 0x30,
                        R2 = 0x20, G2 = 0x30, B2 = 0x40,
                        R3 = 0x30, G3 = 0x40, B3 = 0x20
                    };
                    return true;
                case 7:
                    rule = new ChannelColorHighByteRule
                    {
                        R1 = 0x40, G1 = 0x30, B1 = 0x20,
                        R2 = 0x30, G2 = 0x20, B2 = 0x40,
                        R3 = 0x20, G3 = 0x40, B3 = 0x30
                    };
                    return true;
                case 10:
                    rule = new ChannelColorHighByteRule
                    {
                        R1 = 0x20, G1 = 0x40, B1 = 0x30,
                        R2 = 0x40, G2 = 0x30, B2 = 0x20,
                        R3 = 0x30, G3 = 0x20, B3 = 0x40
                    };
                    return true;
                case 9:
                    rule = new ChannelColorHighByteRule
                    {
                        R1 = 0x30, G1 = 0x40, B1 = 0x20,
                        R2 = 0x40, G2 = 0x20, B2 = 0x30,
                        R3 = 0x20, G3 = 0x30, B3 = 0x40
                    };
                    return true;
                case 4:
                    rule = new ChannelColorHighByteRule
                    {
                        R1 = 0x20, G1 = 0x30, B1 = 0x40,
                        R2 = 0x40, G2 = 0x20, B2 = 0x30,
                        R3 = 0x30, G3 = 0x40, B3 = 0x20
                    };
                    return true;
                case 3:
                    rule = new ChannelColorHighByteRule
                    {
                        R1 = 0x30, G1 = 0x20, B1 = 0x40,
                        R2 = 0x40, G2 = 0x30, B2 = 0x20,
                        R3 = 0x20, G3 = 0x40, B3 = 0x30
                    };
                    return true;
                case 6:
                    rule = new ChannelColorHighByteRule
                    {
                        R1 = 0x20, G1 = 0x40, B1 = 0x30,
                        R2 = 0x30, G2 = 0x20, B2 = 0x40,
                        R3 = 0x40, G3 = 0x30, B3 = 0x20
                    };
                    return true;
                case 5:
                    rule = new ChannelColorHighByteRule
                    {
                        R1 = 0x30, G1 = 0x40, B1 = 0x20,
                        R2 = 0x20, G2 = 0x30, B2 = 0x40,
                        R3 = 0x40, G3 = 0x20, B3 = 0x30
                    };
                    return true;
                case 1:
                    rule = new ChannelColorHighByteRule
                    {
                        R1 = 0x40, G1 = 0x20, B1 = 0x30,
                        R2 = 0x30, G2 = 0x40, B2 = 0x20,
                        R3 = 0x20, G3 = 0x30, B3 = 0x40
                    };
                    return true;
                case 2:
                    rule = new ChannelColorHighByteRule
                    {
                        R1 = 0x40, G1 = 0x30, B1 = 0x20,
                        R2 = 0x20, G2 = 0x40, B2 = 0x30,
                        R3 = 0x30, G3 = 0x20, B3 = 0x40
                    };
                    return true;
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                    rule = new ChannelColorHighByteRule
                    {
                        R1 = 0x20, G1 = 0x30, B1 = 0x40,
                        R2 = 0x20, G2 = 0x30, B2 = 0x40,
                        R3 = 0x20, G3 = 0x30, B3 = 0x40
                    };
                    return true;
                default:
                    rule = default;
                    return false;
            }
        }

        /// <summary>
        /// Walks startIndex to endIndex inclusive, giving each register the start high byte plus
        /// its offset in the block. For the range 18..26 with rStartHigh 0x30, register 18 gets
        /// 0x30 and register 26 gets 0x38. Starts of at most 0x40 and nine-register blocks keep
        /// every value within a byte.
        /// </summary>
        private void ApplyChannelColorHighByteRange(List<UCPropertyNotifyModel> notifyList, int startIndex, int endIndex, byte rStartHigh, byte gStartHigh, byte bStartHigh)
        {
            for (int index = startIndex; index <= endIndex; index++)
            {
                byte offset = (byte)(index - startIndex);
                byte rHigh = (byte)(rStartHigh + offset);
                byte gHigh = (byte)(gStartHigh + offset);
                byte bHigh = (byte)(bStartHigh + offset);

                // Only bits 15..8 are replaced; the low byte of each cached register is kept.
                _recieverConstData.ChipRegisterGroups[index].Red = UIntOperation.SetBitsValue(_recieverConstData.ChipRegisterGroups[index].Red, 15, 8, rHigh);
                _recieverConstData.ChipRegisterGroups[index].Green = UIntOperation.SetBitsValue(_recieverConstData.ChipRegisterGroups[index].Green, 15, 8, gHigh);
                _recieverConstData.ChipRegisterGroups[index].Blue = UIntOperation.SetBitsValue(_recieverConstData.ChipRegisterGroups[index].Blue, 15, 8, bHigh);

                // Each register adds three entries, one per colour, in the same order as the
                // cached writes.
                notifyList.Add(new UCPropertyNotifyModel { Index = index, RGBType = RGBType.Red, StartBitIndex = 15, EndBitIndex = 8, Value = rHigh });
                notifyList.Add(new UCPropertyNotifyModel { Index = index, RGBType = RGBType.Green, StartBitIndex = 15, EndBitIndex = 8, Value = gHigh });
                notifyList.Add(new UCPropertyNotifyModel { Index = index, RGBType = RGBType.Blue, StartBitIndex = 15, EndBitIndex = 8, Value = bHigh });
            }

        }

        /// <summary>
        /// Rebuilds the 18 channel options and their parameter tuples, publishes the list, then
        /// selects the option recorded in register 47. The list and the tuples are filled in the
        /// same order, so option Data n pairs with ChannelColorTuple[n - 1]. When RegisterList is
        /// null, the fallback assignment reaches the ChannelColorSetting setter, whose own null
        /// check ignores it.
        /// </summary>
        private void InitChannelRegSetting()
        {
            // Clearing first stops repeated calls from stacking a second set of tuples behind the
            // first.
            if (ChannelColorTuple.Count != 0)
            {
                ChannelColorTuple.Clear();
            }
            
            //数据通道选择列表
            var list = new ObservableCollection<ComboBoxDataSet>
            {
                new ComboBoxDataSet("1.【CH18-17-16】DATA_Rn:RGB、DATA_Gn:GBR、DATA_Bn:BRG", 1),
                new ComboBoxDataSet("2.【CH18-17-16】DATA_Rn:RBG、DATA_Gn:GRB、DATA_Bn:BGR", 2),
                new ComboBoxDataSet("3.【CH18-17-16】DATA_Rn:GRB、DATA_Gn:BGR、DATA_Bn:RBG", 3),
                new ComboBoxDataSet("4.【CH18-17-16】DATA_Rn:GBR、DATA_Gn:BRG、DATA_Bn:RGB", 4),
                new ComboBoxDataSet("5.【CH18-17-16】DATA_Rn:BRG、DATA_Gn:RGB、DATA_Bn:GBR", 5),
                new ComboBoxDataSet("6.【CH18-17-16】DATA_Rn:BGR、DATA_Gn:RBG、DATA_Bn:GRB", 6),
                new ComboBoxDataSet("7.【CH18-17-16】DATA_Rn:RGB、DATA_Gn:BRG、DATA_Bn:GBR", 7),
                new ComboBoxDataSet("8.【CH18-17-16】DATA_Rn:RBG、DATA_Gn:BGR、DATA_Bn:GRB", 8),
                new ComboBoxDataSet("9.【CH18-17-16】DATA_Rn:GRB、DATA_Gn:RBG、DATA_Bn:BGR", 9),
                new ComboBoxDataSet("10.【CH18-17-16】DATA_Rn:GBR、DATA_Gn:RGB、DATA_Bn:BRG", 10),
                new ComboBoxDataSet("11.【CH18-17-16】DATA_Rn:BRG、DATA_Gn:GBR、DATA_Bn:RGB", 11),
                new ComboBoxDataSet("12.【CH18-17-16】DATA_Rn:BGR、DATA_Gn:GRB、DATA_Bn:RBG", 12),
                new ComboBoxDataSet("13.【CH18-17-16】DATA_Rn:RRR、DATA_Gn:GGG、DATA_Bn:BBB", 13),
                new ComboBoxDataSet("14.【CH18-17-16】DATA_Rn:RRR、DATA_Gn:BBB、DATA_Bn:GGG", 14),
                new ComboBoxDataSet("15.【CH18-17-16】DATA_Rn:GGG、DATA_Gn:RRR、DATA_Bn:BBB", 15),
                new ComboBoxDataSet("16.【CH18-17-16】DATA_Rn:GGG、DATA_Gn:BBB、DATA_Bn:RRR", 16),
                new ComboBoxDataSet("17.【CH18-17-16】DATA_Rn:BBB、DATA_Gn:RRR、DATA_Bn:GGG", 17),
                new ComboBoxDataSet("18.【CH18-17-16】DATA_Rn:BBB、DATA_Gn:GGG、DATA_Bn:RRR", 18),
            };

            // Local helper. Its first argument becomes Item1, used as ParallelMode, and the second
            // becomes Item2, the packed word read by ChannelColorSetting.
            void AddChannel(int ParallelMode, ushort item2_1, ushort item3, ushort item4, ushort item5)
            {
                ChannelColorTuple.Add(new Tuple<int, ushort, ushort, ushort, ushort>(
                   ParallelMode,
                   item2_1,
                   item3,
                   item4,
                   item5
               ));
            }
            // Options 1 to 6 use parallel mode 1, and options 7 to 12 repeat the same six Item2
            // words with parallel mode 2. Options 1 and 7 therefore differ only in Item1.
            AddChannel(1, (ushort)58596, (ushort)0x1E18, (ushort)0x1E21, (ushort)0x1E06);
            AddChannel(1, (ushort)58584, (ushort)0x1E24, (ushort)0x1E09, (ushort)0x1E12);
            AddChannel(1, (ushort)58593, (ushort)0x1E09, (ushort)0x1E12, (ushort)0x1E24);
            AddChannel(1, (ushort)58569, (ushort)0x1E21, (ushort)0x1E06, (ushort)0x1E18);
            AddChannel(1, (ushort)58578, (ushort)0x1E06, (ushort)0x1E18, (ushort)0x1E21);
            AddChannel(1, (ushort)58566, (ushort)0x1E12, (ushort)0x1E24, (ushort)0x1E09);
            AddChannel(2, (ushort)58596, (ushort)0x1E18, (ushort)0x1E06, (ushort)0x1E21);
            AddChannel(2, (ushort)58584, (ushort)0x1E24, (ushort)0x1E12, (ushort)0x1E09);
            AddChannel(2, (ushort)58593, (ushort)0x1E09, (ushort)0x1E24, (ushort)0x1E12);
            AddChannel(2, (ushort)58569, (ushort)0x1E21, (ushort)0x1E18, (ushort)0x1E06);
            AddChannel(2, (ushort)58578, (ushort)0x1E06, (ushort)0x1E21, (ushort)0x1E18);
            AddChannel(2, (ushort)58566, (ushort)0x1E12, (ushort)0x1E09, (ushort)0x1E24);

            // Options 13 to 18 use parallel mode 3, and all of them have 0xFF as the low byte of
            // Item2.
            AddChannel(3, (ushort)0XE4FF, (ushort)0X0B18, (ushort)0X0B18, (ushort)0X0B18);
            AddChannel(3, (ushort)0XD8FF,    (ushort)0X0B18,   (ushort)0X0B18,  (ushort)0X0B18);
            AddChannel(3, (ushort)0XE1FF,  (ushort)0X0B18, (ushort)0X0B18, (ushort)0X0B18);
            AddChannel(3, (ushort)0XC9FF, (ushort)0X0B18, (ushort)0X0B18, (ushort)0X0B18);
            AddChannel(3, (ushort)0XD3FF, (ushort)0X0B18, (ushort)0X0B18, (ushort)0X0B18);
            AddChannel(3, (ushort)0XC7FF, (ushort)0X0B18, (ushort)0X0B18, (ushort)0X0B18);

            //触发ChannelColorList的属性通知
            ChannelColorList = list;
            // 从寄存器 47ch 读取当前值并自动选择对应通道
            if (RegisterList != null && RegisterList.Count > 47)
            {
                // GetBitsValue reads bits 15..0, but the byte cast keeps only the low 8 bits. For
                // example, a stored 0x000B becomes 11, which selects channel 12.
                var currentValue = (byte)UIntOperation.GetBitsValue(RegisterList[47].V, 15, 0);
                // A value of 18 or more falls back to the first option.
                if (currentValue < 18)
                {
                    // 寄存器值 0~17 对应通道号 1~18
                    byte expectedChannelNumber = (byte)(currentValue + 1);
                    // If no option carries the expected number, the first option is used instead.
                    ChannelColorSetting = ChannelColorList.FirstOrDefault(s => Convert.ToByte(s.Data) == expectedChannelNumber)
                        ?? ChannelColorList.FirstOrDefault();
                }
                else
                {
                    // 超出范围，回退到第一个
                    ChannelColorSetting = ChannelColorList.FirstOrDefault();
                }
            }
            else
            {
                // 寄存器列表不可用，安全回退
                ChannelColorSetting = ChannelColorList.FirstOrDefault();
            }
        }
    }
}
