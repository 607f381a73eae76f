/*
 * Exposes per-channel colour compensation settings as bindable properties and turns each change
 * into register bit-field edits for a chip. Every setter follows the same path. It caps the input,
 * returns early when the value is unchanged, and stores the value in its backing field. It then
 * builds a list of UCPropertyNotifyModel entries naming a register index, a colour channel and a
 * bit span, passes the list to the UCPropertyNotify delegate, and finally raises PropertyChanged.
 * The field is updated before the delegate runs, so a handler reading the property already sees
 * the new value.
 */
using ChipCommon.Interfaces;
using GalaSoft.MvvmLight;
using System.Collections.Generic;

namespace Chip_ICND3065S_ND_Pro.ExtendProperties
{
    public partial class UC_ICND3065S_ND_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
        #region 长灭补色
        /// <summary>
        /// Green long-off colour compensation, accepted as 0..29 and written to the chip as a
        /// five-bit number offset by 2.
        /// </summary>
        public byte GLowAshColorCompensation
        {
            get { return _gLowAshColorCompensation; }
            set
            {
                // Values are capped before the equality test, so setting 35 while 29 is stored
                // caps to 29 and returns early with no notification.
                if (value > 29)
                    value = 29;

                // Skipping unchanged values stops repeated binding writes from resending identical
                // register edits.
                if (value == _gLowAshColorCompensation)
                    return;

                // The backing field keeps the user-facing 0..29 value, not the offset register
                // value, so the getter never returns the +2 form.
                _gLowAshColorCompensation = value;


                // Adding 2 maps the accepted range 0..29 onto register values 2..31, which fit in
                // five bits; for example, value 20 gives 22, binary 10110.
                byte regVal = (byte)(value + 2);
                if (regVal > 31)
                    regVal = 31;

                // A fresh list is built on every change so that both halves of the five-bit number
                // reach the handler together in one call.
                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                // Bit 4 of the register value goes to the single bit 6 of index 13, since
                // StartBitIndex equals EndBitIndex; for 22, (22 >> 4) & 1 is 1.
                modelList.Add(new UCPropertyNotifyModel { Index = 13, RGBType = RGBType.RGB_G, StartBitIndex = 6, EndBitIndex = 6, Value = (byte)((regVal >> 4) & 0x01) });
                // The low four bits go to bits 3..0 of index 33, with StartBitIndex naming the
                // high end; for 22, 22 & 0x0f is 6, and 1 << 4 | 6 rebuilds 22.
                modelList.Add(new UCPropertyNotifyModel { Index = 33, RGBType = RGBType.RGB_G, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(regVal & 0x0f) });
                // With no subscriber the null-conditional call sends nothing, but the field has
                // already changed and PropertyChanged is still raised.
                UCPropertyNotify?.Invoke(modelList);

                // Raised only after the register edits have been handed off, and only on a real
                // change.
                RaisePropertyChanged("GLowAshColorCompensation");
            }
        }

        /// <summary>
        /// Blue counterpart of the green setting: the same cap, offset, register indices and bit
        /// spans, distinguished only by RGBType.RGB_B.
        /// </summary>
        public byte BLowAshColorCompensation
        {
            get { return _bLowAshColorCompensation; }
            set
            {
                if (value > 29)
                    value = 29;

                if (value == _bLowAshColorCompensation)
                    return;

                _bLowAshColorCompensation = value;


                byte regVal = (byte)(value + 2);
                if (regVal > 31)
                    regVal = 31;

                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                // For example, value 5 gives register value 7, so this bit is 0 and the nibble
                // below is 7.
                modelList.Add(new UCPropertyNotifyModel { Index = 13, RGBType = RGBType.RGB_B, StartBitIndex = 6, EndBitIndex = 6, Value = (byte)((regVal >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 33, RGBType = RGBType.RGB_B, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(regVal & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("BLowAshColorCompensation");
            }
        }

        #endregion


        #region 低灰阶补偿

        /// <summary>
        /// A single on/off switch that applies to all channels at once through RGBType.RGB_All.
        /// </summary>
        public bool LowGrayStepCompensationEnable
        {
            get { return _lowGrayStepCompensationEnable; }
            set
            {
                if (_lowGrayStepCompensationEnable == value)
                    return;

                _lowGrayStepCompensationEnable = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                // true is written as 1 and false as 0 into bit 3 of index 38; no capping is needed
                // for a bool.
                modelList.Add(new UCPropertyNotifyModel { Index = 38, RGBType = RGBType.RGB_All, StartBitIndex = 3, EndBitIndex = 3, Value = value ? 1 : 0 });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("LowGrayStepCompensationEnable");
            }
        }

        /// <summary>
        /// Red level 1 of the low-gray-step compensation, a five-bit value from 0 to 31 written
        /// without any offset.
        /// </summary>
        public byte RLowGrayStepCompensationLevel1
        {
            get { return _rLowGrayStepCompensationLevel1; }
            set
            {
                // The cap of 31 matters because the encoding below keeps only bit 4 and the low
                // nibble; an uncapped 40 (101000) would be sent as bit 0 and nibble 8, that is 8.
                if (value > 31)
                    value = 31;

                if (_rLowGrayStepCompensationLevel1 == value)
                    return;

                _rLowGrayStepCompensationLevel1 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                // Bit 4 of the level goes to bit 3 of index 46; for 19, (19 >> 4) & 1 is 1.
                modelList.Add(new UCPropertyNotifyModel { Index = 46, RGBType = RGBType.RGB_R, StartBitIndex = 3, EndBitIndex = 3, Value = (byte)((value >> 4) & 0x01) });
                // The low nibble goes to bits 3..0 of index 55; for 19 that is 3, so the two
                // entries together carry 16 + 3.
                modelList.Add(new UCPropertyNotifyModel { Index = 55, RGBType = RGBType.RGB_R, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("RLowGrayStepCompensationLevel1");
            }
        }

        /// <summary>
        /// Green level 1 uses the same indices 46 and 55 and the same bit spans as red; only
        /// RGBType.RGB_G tells the entries apart.
        /// </summary>
        public byte GLowGrayStepCompensationLevel1
        {
            get { return _gLowGrayStepCompensationLevel1; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_gLowGrayStepCompensationLevel1 == value)
                    return;

                _gLowGrayStepCompensationLevel1 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 46, RGBType = RGBType.RGB_G, StartBitIndex = 3, EndBitIndex = 3, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 55, RGBType = RGBType.RGB_G, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("GLowGrayStepCompensationLevel1");
            }
        }

        /// <summary>
        /// Blue level 1 shares the red and green register layout, tagged RGBType.RGB_B.
        /// </summary>
        public byte BLowGrayStepCompensationLevel1
        {
            get { return _bLowGrayStepCompensationLevel1; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_bLowGrayStepCompensationLevel1 == value)
                    return;

                _bLowGrayStepCompensationLevel1 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 46, RGBType = RGBType.RGB_B, StartBitIndex = 3, EndBitIndex = 3, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 55, RGBType = RGBType.RGB_B, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("BLowGrayStepCompensationLevel1");
            }
        }

        /// <summary>
        /// Level 2 uses the upper halves of the same two indices as level 1, bit 7 of index 46 and
        /// bits 7..4 of index 55, so the two levels occupy disjoint bit spans.
        /// </summary>
        public byte RLowGrayStepCompensationLevel2
        {
            get { return _rLowGrayStepCompensationLevel2; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_rLowGrayStepCompensationLevel2 == value)
                    return;

                _rLowGrayStepCompensationLevel2 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 46, RGBType = RGBType.RGB_R, StartBitIndex = 7, EndBitIndex = 7, Value = (byte)((value >> 4) & 0x01) });
                // The nibble is still value & 0x0f (0..15) and is not shifted, because the bit
                // span 7..4 tells the receiver where to place it; for 26, bit 7 gets 1 and bits
                // 7..4 get 10.
                modelList.Add(new UCPropertyNotifyModel { Index = 55, RGBType = RGBType.RGB_R, StartBitIndex = 7, EndBitIndex = 4, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("RLowGrayStepCompensationLevel2");
            }
        }

        /// <summary>
        /// Green level 2, with the same upper-half layout at indices 46 and 55.
        /// </summary>
        public byte GLowGrayStepCompensationLevel2
        {
            get { return _gLowGrayStepCompensationLevel2; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_gLowGrayStepCompensationLevel2 == value)
                    return;

                _gLowGrayStepCompensationLevel2 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 46, RGBType = RGBType.RGB_G, StartBitIndex = 7, EndBitIndex = 7, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 55, RGBType = RGBType.RGB_G, StartBitIndex = 7, EndBitIndex = 4, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("GLowGrayStepCompensationLevel2");
            }
        }

        /// <summary>
        /// Blue level 2, with the same upper-half layout at indices 46 and 55.
        /// </summary>
        public byte BLowGrayStepCompensationLevel2
        {
            get { return _bLowGrayStepCompensationLevel2; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_bLowGrayStepCompensationLevel2 == value)
                    return;

                _bLowGrayStepCompensationLevel2 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 46, RGBType = RGBType.RGB_B, StartBitIndex = 7, EndBitIndex = 7, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 55, RGBType = RGBType.RGB_B, StartBitIndex = 7, EndBitIndex = 4, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("BLowGrayStepCompensationLevel2");
            }
        }


        /// <summary>
        /// Level 3 moves to the next pair of indices: its high bit goes to bit 3 of index 47 and
        /// its nibble to bits 3..0 of index 56.
        /// </summary>
        public byte RLowGrayStepCompensationLevel3
        {
            get { return _rLowGrayStepCompensationLevel3; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_rLowGrayStepCompensationLevel3 == value)
                    return;

                _rLowGrayStepCompensationLevel3 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 47, RGBType = RGBType.RGB_R, StartBitIndex = 3, EndBitIndex = 3, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 56, RGBType = RGBType.RGB_R, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("RLowGrayStepCompensationLevel3");
            }
        }

        /// <summary>
        /// Green level 3, written to the same spans of indices 47 and 56 as red.
        /// </summary>
        public byte GLowGrayStepCompensationLevel3
        {
            get { return _gLowGrayStepCompensationLevel3; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_gLowGrayStepCompensationLevel3 == value)
                    return;

                _gLowGrayStepCompensationLevel3 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 47, RGBType = RGBType.RGB_G, StartBitIndex = 3, EndBitIndex = 3, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 56, RGBType = RGBType.RGB_G, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("GLowGrayStepCompensationLevel3");
            }
        }

        /// <summary>
        /// Blue level 3, written to the same spans of indices 47 and 56.
        /// </summary>
        public byte BLowGrayStepCompensationLevel3
        {
            get { return _bLowGrayStepCompensationLevel3; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_bLowGrayStepCompensationLevel3 == value)
                    return;

                _bLowGrayStepCompensationLevel3 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 47, RGBType = RGBType.RGB_B, StartBitIndex = 3, EndBitIndex = 3, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 56, RGBType = RGBType.RGB_B, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("BLowGrayStepCompensationLevel3");
            }
        }

        /// <summary>
        /// Level 4 fills the upper halves of indices 47 and 56, bit 7 and bits 7..4, next to level
        /// 3.
        /// </summary>
        public byte RLowGrayStepCompensationLevel4
        {
            get { return _rLowGrayStepCompensationLevel4; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_rLowGrayStepCompensationLevel4 == value)
                    return;

                _rLowGrayStepCompensationLevel4 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                // For 31, bit 7 of index 47 gets 1 and bits 7..4 of index 56 get 15.
                modelList.Add(new UCPropertyNotifyModel { Index = 47, RGBType = RGBType.RGB_R, StartBitIndex = 7, EndBitIndex = 7, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 56, RGBType = RGBType.RGB_R, StartBitIndex = 7, EndBitIndex = 4, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("RLowGrayStepCompensationLevel4");
            }
        }

        /// <summary>
        /// Green level 4, using the same upper spans of indices 47 and 56.
        /// </summary>
        public byte GLowGrayStepCompensationLevel4
        {
            get { return _gLowGrayStepCompensationLevel4; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_gLowGrayStepCompensationLevel4 == value)
                    return;

                _gLowGrayStepCompensationLevel4 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 47, RGBType = RGBType.RGB_G, StartBitIndex = 7, EndBitIndex = 7, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 56, RGBType = RGBType.RGB_G, StartBitIndex = 7, EndBitIndex = 4, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("GLowGrayStepCompensationLevel4");
            }
        }

        /// <summary>
        /// Blue level 4, using the same upper spans of indices 47 and 56.
        /// </summary>
        public byte BLowGrayStepCompensationLevel4
        {
            get { return _bLowGrayStepCompensationLevel4; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_bLowGrayStepCompensationLevel4 == value)
                    return;

                _bLowGrayStepCompensationLevel4 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 47, RGBType = RGBType.RGB_B, StartBitIndex = 7, EndBitIndex = 7, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 56, RGBType = RGBType.RGB_B, StartBitIndex = 7, EndBitIndex = 4, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("BLowGrayStepCompensationLevel4");
            }
        }

        /// <summary>
        /// Level 5 places its high bit at bit 3 of index 48 and its nibble at bits 3..0 of index
        /// 57.
        /// </summary>
        public byte RLowGrayStepCompensationLevel5
        {
            get { return _rLowGrayStepCompensationLevel5; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_rLowGrayStepCompensationLevel5 == value)
                    return;

                _rLowGrayStepCompensationLevel5 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 48, RGBType = RGBType.RGB_R, StartBitIndex = 3, EndBitIndex = 3, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 57, RGBType = RGBType.RGB_R, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("RLowGrayStepCompensationLevel5");
            }
        }

        /// <summary>
        /// Green level 5, using indices 48 and 57 like red.
        /// </summary>
        public byte GLowGrayStepCompensationLevel5
        {
            get { return _gLowGrayStepCompensationLevel5; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_gLowGrayStepCompensationLevel5 == value)
                    return;

                _gLowGrayStepCompensationLevel5 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 48, RGBType = RGBType.RGB_G, StartBitIndex = 3, EndBitIndex = 3, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 57, RGBType = RGBType.RGB_G, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("GLowGrayStepCompensationLevel5");
            }
        }

        /// <summary>
        /// Blue level 5, using indices 48 and 57 like red.
        /// </summary>
        public byte BLowGrayStepCompensationLevel5
        {
            get { return _bLowGrayStepCompensationLevel5; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_bLowGrayStepCompensationLevel5 == value)
                    return;

                _bLowGrayStepCompensationLevel5 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 48, RGBType = RGBType.RGB_B, StartBitIndex = 3, EndBitIndex = 3, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 57, RGBType = RGBType.RGB_B, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("BLowGrayStepCompensationLevel5");
            }
        }

        /// <summary>
        /// Level 6 takes bit 7 of index 48 for its high bit, but its nibble goes to bits 3..0 of
        /// index 62 rather than to an upper half of index 57.
        /// </summary>
        public byte RLowGrayStepCompensationLevel6
        {
            get { return _rLowGrayStepCompensationLevel6; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_rLowGrayStepCompensationLevel6 == value)
                    return;

                _rLowGrayStepCompensationLevel6 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 48, RGBType = RGBType.RGB_R, StartBitIndex = 7, EndBitIndex = 7, Value = (byte)((value >> 4) & 0x01) });
                // For 17, bit 7 of index 48 gets 1 and bits 3..0 of index 62 get 1.
                modelList.Add(new UCPropertyNotifyModel { Index = 62, RGBType = RGBType.RGB_R, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("RLowGrayStepCompensationLevel6");
            }
        }

        /// <summary>
        /// Green level 6, split across index 48 bit 7 and index 62 bits 3..0.
        /// </summary>
        public byte GLowGrayStepCompensationLevel6
        {
            get { return _gLowGrayStepCompensationLevel6; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_gLowGrayStepCompensationLevel6 == value)
                    return;

                _gLowGrayStepCompensationLevel6 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 48, RGBType = RGBType.RGB_G, StartBitIndex = 7, EndBitIndex = 7, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 62, RGBType = RGBType.RGB_G, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("GLowGrayStepCompensationLevel6");
            }
        }

        /// <summary>
        /// Blue level 6, split across index 48 bit 7 and index 62 bits 3..0.
        /// </summary>
        public byte BLowGrayStepCompensationLevel6
        {
            get { return _bLowGrayStepCompensationLevel6; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_bLowGrayStepCompensationLevel6 == value)
                    return;

                _bLowGrayStepCompensationLevel6 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 48, RGBType = RGBType.RGB_B, StartBitIndex = 7, EndBitIndex = 7, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 62, RGBType = RGBType.RGB_B, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("BLowGrayStepCompensationLevel6");
            }
        }

        /// <summary>
        /// Level 7 puts its high bit at bit 3 of index 49 and its nibble at bits 7..4 of index 62,
        /// so it shares index 62 with level 6 in the other half.
        /// </summary>
        public byte RLowGrayStepCompensationLevel7
        {
            get { return _rLowGrayStepCompensationLevel7; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_rLowGrayStepCompensationLevel7 == value)
                    return;

                _rLowGrayStepCompensationLevel7 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 49, RGBType = RGBType.RGB_R, StartBitIndex = 3, EndBitIndex = 3, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 62, RGBType = RGBType.RGB_R, StartBitIndex = 7, EndBitIndex = 4, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("RLowGrayStepCompensationLevel7");
            }
        }

        /// <summary>
        /// Green level 7, using index 49 bit 3 and index 62 bits 7..4.
        /// </summary>
        public byte GLowGrayStepCompensationLevel7
        {
            get { return _gLowGrayStepCompensationLevel7; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_gLowGrayStepCompensationLevel7 == value)
                    return;

                _gLowGrayStepCompensationLevel7 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 49, RGBType = RGBType.RGB_G, StartBitIndex = 3, EndBitIndex = 3, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 62, RGBType = RGBType.RGB_G, StartBitIndex = 7, EndBitIndex = 4, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("GLowGrayStepCompensationLevel7");
            }
        }

        /// <summary>
        /// Blue level 7, using index 49 bit 3 and index 62 bits 7..4.
        /// </summary>
        public byte BLowGrayStepCompensationLevel7
        {
            get { return _bLowGrayStepCompensationLevel7; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_bLowGrayStepCompensationLevel7 == value)
                    return;

                _bLowGrayStepCompensationLevel7 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 49, RGBType = RGBType.RGB_B, StartBitIndex = 3, EndBitIndex = 3, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 62, RGBType = RGBType.RGB_B, StartBitIndex = 7, EndBitIndex = 4, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("BLowGrayStepCompensationLevel7");
            }
        }

        /// <summary>
        /// Level 8 puts its high bit at bit 7 of index 49, next to level 7, and its nibble at bits
        /// 3..0 of index 63.
        /// </summary>
        public byte RLowGrayStepCompensationLevel8
        {
            get { return _rLowGrayStepCompensationLevel8; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_rLowGrayStepCompensationLevel8 == value)
                    return;

                _rLowGrayStepCompensationLevel8 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 49, RGBType = RGBType.RGB_R, StartBitIndex = 7, EndBitIndex = 7, Value = (byte)((value >> 4) & 0x01) });
                // For 12, bit 7 of index 49 gets 0 and bits 3..0 of index 63 get 12.
                modelList.Add(new UCPropertyNotifyModel { Index = 63, RGBType = RGBType.RGB_R, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("RLowGrayStepCompensationLevel8");
            }
        }

        /// <summary>
        /// Green level 8, using index 49 bit 7 and index 63 bits 3..0 like red.
        /// </summary>
        public byte GLowGrayStepCompensationLevel8
        {
            get { return _gLowGrayStepCompensationLevel8; }
            set
            {
                if (value > 31)
                    value = 31;

                if (_gLowGrayStepCompensationLevel8 == value)
                    return;

                _gLowGrayStepCompensationLevel8 = value;


                List<UCPropertyNotifyModel> modelList = new List<UCPropertyNotifyModel>();
                modelList.Add(new UCPropertyNotifyModel { Index = 49, RGBType = RGBType.RGB_G, StartBitIndex = 7, EndBitIndex = 7, Value = (byte)((value >> 4) & 0x01) });
                modelList.Add(new UCPropertyNotifyModel { Index = 63, RGBType = RGBType.RGB_G, StartBitIndex = 3, EndBitIndex = 0, Value = (byte)(value & 0x0f) });
                UCPropertyNotify?.Invoke(modelList);

                RaisePropertyChanged("GLowGrayStepCompensationLevel8");
            }
        }
        #endregion


    }
}
