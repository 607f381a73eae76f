/*
 * Decodes the chip's per-register R, G, B and V values into this view model's bindable properties,
 * and implements the current-gain and point-detect interfaces. SetAllRegisterToNormalMode stores
 * the whole register list first, then passes each register through SetUCPropertyValue, which uses
 * Index minus one to choose which bit fields to read. Some settings span two registers and are
 * rebuilt by reading the partner entry from RegisterList by position. Others are split across
 * registers into private fields and then merged by update helpers. Bad-point enable, detection
 * voltage and channel selection are also pushed into the view model of every control in
 * ListTransfer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ChipCommon.Interfaces;
using GalaSoft.MvvmLight;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ChipCommonData;
using Nova.DMLayer.Object.DetectPoint;
using Nova.DMLayer.Object.DetectPointConfig;
using Nova.DMLayer.Object.XxController;
using Nova.SelnoTor.Plugins.ChipCommon;
using ThirdGenProtocolLib;

namespace Chip_ICND1088_Pro.ExtendProperties
{
    public partial class UC_ICND1088_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain, IChipPointDetect
    {
        /// <summary>
        /// 根据寄存器的值更新界面属性
        /// </summary>
        /// <param name="register"></param>
        public void SetUCPropertyValue(ChipCommon.Model.Register register)
        {
            // Register indexes are 1-based, so anything below 1 is ignored. RegisterList must
            // already be assigned, because several cases read partner registers from it.
            if (RegisterList == null || register == null || register.Index < 1) return;
            // Switching on Index minus one lets the case labels match positions in RegisterList.
            // The cross-register cases depend on that, since they read a partner entry such as
            // RegisterList[20] by list position.
            switch (register.Index - 1)
            {
                // Positions 0, 2, 3 and 4 are matched but carry no UI fields here. Unlisted
                // positions fall through the switch and change nothing.
                case 0:
                    break;

                case 2:
                    break;

                case 3:
                    break;

                case 4:
                    break;

                case 5:
                    // In each GetBitsValue call, the first bit argument is the upper bit and the
                    // second the lower bit. Bits 6..5 give a two-bit value from 0 to 3; for
                    // example, R = 0x60 yields 3.
                    RLowGrayUniformity2 = (byte)UIntOperation.GetBitsValue(register.R, 6, 5);
                    GLowGrayUniformity2 = (byte)UIntOperation.GetBitsValue(register.G, 6, 5);
                    BLowGrayUniformity2 = (byte)UIntOperation.GetBitsValue(register.B, 6, 5);
                    RPhotoAliasingOptimization = UIntOperation.GetBitsValue(register.R, 4, 4) == 1;
                    GPhotoAliasingOptimization = UIntOperation.GetBitsValue(register.G, 4, 4) == 1;
                    BPhotoAliasingOptimization = UIntOperation.GetBitsValue(register.B, 4, 4) == 1;
                    // Only bit 0 is kept in a field here. The low-gray high-refresh mode is built
                    // from this bit together with the full byte from position 12.
                    _rLowGrayHighRefreshBit0 = (int)UIntOperation.GetBitsValue(register.R, 0, 0);
                    _gLowGrayHighRefreshBit0 = (int)UIntOperation.GetBitsValue(register.G, 0, 0);
                    _bLowGrayHighRefreshBit0 = (int)UIntOperation.GetBitsValue(register.B, 0, 0);
                    // The mode is recomputed whenever either part changes, so the result reflects
                    // whichever of positions 5 and 12 was decoded most recently.
                    UpdateLowGrayHighRefreshModeFromRegs();
                    break;

                case 10:
                    // Blanking level is the low nibble, from 0 to 15, read separately for each
                    // colour channel.
                    RBlankingLevel = (byte)UIntOperation.GetBitsValue(register.R, 3, 0);
                    GBlankingLevel = (byte)UIntOperation.GetBitsValue(register.G, 3, 0);
                    BBlankingLevel = (byte)UIntOperation.GetBitsValue(register.B, 3, 0);
                    // Energy mode is assembled from three single bits: bit 5 here, bit 6 at
                    // position 13 and bit 1 at position 16. Each is cached per channel so the mode
                    // can be recombined when any one of them arrives.
                    _rEnergyBitA = (int)UIntOperation.GetBitsValue(register.R, 5, 5);
                    _gEnergyBitA = (int)UIntOperation.GetBitsValue(register.G, 5, 5);
                    _bEnergyBitA = (int)UIntOperation.GetBitsValue(register.B, 5, 5);
                    // Called in each of the three energy cases, because the registers may arrive
                    // in any order.
                    UpdateEnergyModeFromBits();
                    break;

                case 11:
                    // Only the R value is read for this flag, from bit 1. The same flag is used
                    // for all channels.
                    RemoveBadPointEn = UIntOperation.GetBitsValue(register.R, 1, 1) == 1;
                    //对消隐使能进行同步
                    if (ListTransfer != null)
                    {
                        // The decoded flag is copied into every control in ListTransfer so that
                        // all of them show the same enable state.
                        for (var i = 0; i < ListTransfer.Count; i++)
                        {
                            var uc = ListTransfer[i].UC_Resister;
                            // Each entry's DataContext is treated as this same view model type,
                            // and the property is set on it directly.
                            var context = (UC_ICND1088_ExtendViewModel)uc.DataContext;
                            context.RemoveBadPointEn = RemoveBadPointEn;
                        }
                    }
                    break;

                case 12:
                    // Position 12 supplies a whole byte per channel, which is combined with the
                    // bit cached at position 5.
                    _rLowGrayHighRefreshReg12 = (int)UIntOperation.GetBitsValue(register.R, 7, 0);
                    _gLowGrayHighRefreshReg12 = (int)UIntOperation.GetBitsValue(register.G, 7, 0);
                    _bLowGrayHighRefreshReg12 = (int)UIntOperation.GetBitsValue(register.B, 7, 0);
                    UpdateLowGrayHighRefreshModeFromRegs();
                    break;

                case 13:
                    // Second of the three energy bits, taken from bit 6 of each channel.
                    _rEnergyBitB = (int)UIntOperation.GetBitsValue(register.R, 6, 6);
                    _gEnergyBitB = (int)UIntOperation.GetBitsValue(register.G, 6, 6);
                    _bEnergyBitB = (int)UIntOperation.GetBitsValue(register.B, 6, 6);
                    UpdateEnergyModeFromBits();
                    break;

                case 15:
                    // Knee voltage is read only from R bits 3..2, a value from 0 to 3, and is
                    // shared by all channels.
                    KneeVoltage = (byte)UIntOperation.GetBitsValue(register.R, 3, 2);
                    break;

                case 16:
                    // Third energy bit, taken from bit 1 of each channel.
                    _rEnergyBitC = (int)UIntOperation.GetBitsValue(register.R, 1, 1);
                    _gEnergyBitC = (int)UIntOperation.GetBitsValue(register.G, 1, 1);
                    _bEnergyBitC = (int)UIntOperation.GetBitsValue(register.B, 1, 1);
                    UpdateEnergyModeFromBits();
                    break;

                case 18:
                    // Each channel has its own block of registers, nine positions apart: R starts
                    // at 18, G at 27 and B at 36. Each block reads only its own colour field.
                    RCouplingOptimization1 = (byte)UIntOperation.GetBitsValue(register.R, 7, 0);
                    break;

                case 27:
                    GCouplingOptimization1 = (byte)UIntOperation.GetBitsValue(register.G, 7, 0);
                    break;

                case 36:
                    BCouplingOptimization1 = (byte)UIntOperation.GetBitsValue(register.B, 7, 0);
                    break;

                case 19: //实测出来的 Red 通道 Current Gain 
                    // Current gain is nine bits. The low byte comes from position 20 and the high
                    // bit from bit 6 of this register, so the partner is read from RegisterList
                    // whichever of the two is being decoded.
                    var rLow2 = (ushort)UIntOperation.GetBitsValue(RegisterList[20].R, 7, 0);
                    var rLow1 = (ushort)UIntOperation.GetBitsValue(RegisterList[20].V, 7, 0);
                    // Shifting bit 6 left by 8 places it as bit 8 of the gain. For example, a set
                    // bit with low byte 0xE0 (224) gives 256 | 224 = 480.
                    var rHigh = (ushort)((UIntOperation.GetBitsValue(register.R, 6, 6)) << 8);
                    var rHigh1 = (ushort)((UIntOperation.GetBitsValue(register.V, 6, 6)) << 8);
                    // The R field builds the normal current gain. The V field of the same pair
                    // builds the bad-point correction gain.
                    RCurrentGain = (ushort)(rLow2 | rHigh);
                    // The bad-point assignment is passed as a delegate, so
                    // SetBadPointGainFromRegister decides whether and how the backing field is
                    // written.
                    SetBadPointGainFromRegister(() => _badPointRCurrentGain = (ushort)(rLow1 | rHigh1));
                    // Bits 5..0 of the same register hold a separate six-bit value, from 0 to 63.
                    // They share the register with the gain's high bit 6.
                    RFirstDarkCompensationTime = (byte)UIntOperation.GetBitsValue(register.R, 5, 0);
                    break;

                case 28:
                    GFirstDarkCompensationTime = (byte)UIntOperation.GetBitsValue(register.G, 5, 0);
                    // Green mirrors red with a nine-position offset. The high bit is at position
                    // 28 and the low byte at position 29, in the G and V fields.
                    var gLow = (ushort)UIntOperation.GetBitsValue(RegisterList[29].G, 7, 0);
                    var gHigh = (ushort)((UIntOperation.GetBitsValue(register.G, 6, 6)) << 8);
                    GCurrentGain = (ushort)(gLow | gHigh);
                    var gLow1 = (ushort)UIntOperation.GetBitsValue(RegisterList[29].V, 7, 0);
                    var gHigh1 = (ushort)((UIntOperation.GetBitsValue(register.V, 6, 6)) << 8);
                    SetBadPointGainFromRegister(() => _badPointGCurrentGain = (ushort)(gLow1 | gHigh1));
                    break;

                case 37:
                    BFirstDarkCompensationTime = (byte)UIntOperation.GetBitsValue(register.B, 5, 0);
                    // Blue uses positions 37 and 38 in the same layout, reading the B and V
                    // fields.
                    var bLow = (ushort)UIntOperation.GetBitsValue(RegisterList[38].B, 7, 0);
                    var bLow1 = (ushort)UIntOperation.GetBitsValue(RegisterList[38].V, 7, 0);
                    var bHigh = (ushort)((UIntOperation.GetBitsValue(register.B, 6, 6)) << 8);
                    var bHigh1 = (ushort)((UIntOperation.GetBitsValue(register.V, 6, 6)) << 8);
                    BCurrentGain = (ushort)(bLow | bHigh);
                    SetBadPointGainFromRegister(() => _badPointBCurrentGain = (ushort)(bLow1 | bHigh1));
                    break;

                case 20: //实测出来的 Red 通道 Current Gain 
                    // This is the low-byte half of the red gain pair. The high bit is fetched from
                    // RegisterList[19], so the gain stays correct whichever register of the pair
                    // changes.
                    var rLow2_ = (ushort)UIntOperation.GetBitsValue(register.R, 7, 0);
                    var rLow1_ = (ushort)UIntOperation.GetBitsValue(register.V, 7, 0);
                    var rHigh_ = (ushort)((UIntOperation.GetBitsValue(RegisterList[19].R, 6, 6)) << 8);
                    var rHigh1_ = (ushort)((UIntOperation.GetBitsValue(RegisterList[19].V, 6, 6)) << 8);
                    RCurrentGain = (ushort)(rLow2_ | rHigh_);
                    SetBadPointGainFromRegister(() => _badPointRCurrentGain = (ushort)(rLow1_ | rHigh1_));
                    break;

                case 21:
                    // Open speed is three bits (7..5, range 0 to 7) and close speed is two bits
                    // (4..3, range 0 to 3), both in one byte.
                    RChannelOpenSpeed = (byte)UIntOperation.GetBitsValue(register.R, 7, 5);
                    RChannelCloseSpeed = (byte)UIntOperation.GetBitsValue(register.R, 4, 3);
                    break;

                case 29: //实测出来的 Green 通道 Current Gain 
                    // This is the low-byte half of the green pair. The high bit comes from
                    // RegisterList[28], in both the G and V fields.
                    var gLow_ = (ushort)UIntOperation.GetBitsValue(register.G, 7, 0);
                    var gHigh_ = (ushort)((UIntOperation.GetBitsValue(RegisterList[28].G, 6, 6)) << 8);
                    GCurrentGain = (ushort)(gLow_ | gHigh_);
                    var gLowV = (ushort)UIntOperation.GetBitsValue(register.V, 7, 0);
                    var gHighV = (ushort)((UIntOperation.GetBitsValue(RegisterList[28].V, 6, 6)) << 8);
                    SetBadPointGainFromRegister(() => _badPointGCurrentGain = (ushort)(gLowV | gHighV));
                    break;

                case 30:
                    GChannelOpenSpeed = (byte)UIntOperation.GetBitsValue(register.G, 7, 5);
                    GChannelCloseSpeed = (byte)UIntOperation.GetBitsValue(register.G, 4, 3);
                    break;

                case 39:
                    BChannelOpenSpeed = (byte)UIntOperation.GetBitsValue(register.B, 7, 5);
                    BChannelCloseSpeed = (byte)UIntOperation.GetBitsValue(register.B, 4, 3);
                    break;

                case 22:
                    RFirstDarkCompensationLevel = (byte)UIntOperation.GetBitsValue(register.R, 7, 4);
                    // Detection voltage comes from the V field's high nibble, not from the colour
                    // field.
                    RDetectionVoltage = (byte)UIntOperation.GetBitsValue(register.V, 7, 4);
                    // As with bad-point enable, the decoded detection voltage is copied into every
                    // control in ListTransfer.
                    if (ListTransfer != null)
                    {
                        for (var i = 0; i < ListTransfer.Count; i++)
                        {
                            var uc = ListTransfer[i].UC_Resister;
                            var context = (UC_ICND1088_ExtendViewModel)uc.DataContext;
                            context.RDetectionVoltage = RDetectionVoltage;
                        }
                    }
                    // The low nibble of the same R byte holds coupling optimization 2, and the
                    // high nibble holds the dark-compensation level.
                    RCouplingOptimization2 = (byte)UIntOperation.GetBitsValue(register.R, 3, 0);
                    break;

                case 31:
                    GFirstDarkCompensationLevel = (byte)UIntOperation.GetBitsValue(register.G, 7, 4);
                    // Green detection voltage is decoded and shared with every control in
                    // ListTransfer, the same way as red.
                    GDetectionVoltage = (byte)UIntOperation.GetBitsValue(register.V, 7, 4);
                    if (ListTransfer != null)
                    {
                        for (var i = 0; i < ListTransfer.Count; i++)
                        {
                            var uc = ListTransfer[i].UC_Resister;
                            var context = (UC_ICND1088_ExtendViewModel)uc.DataContext;
                            context.GDetectionVoltage = GDetectionVoltage;
                        }
                    }
                    GCouplingOptimization2 = (byte)UIntOperation.GetBitsValue(register.G, 3, 0);
                    break;

                case 40:
                    // Blue follows the same split: high nibble for the level, V high nibble for
                    // the voltage, and low nibble for coupling optimization 2.
                    BFirstDarkCompensationLevel = (byte)UIntOperation.GetBitsValue(register.B, 7, 4);
                    BDetectionVoltage = (byte)UIntOperation.GetBitsValue(register.V, 7, 4);
                    if (ListTransfer != null)
                    {
                        for (var i = 0; i < ListTransfer.Count; i++)
                        {
                            var uc = ListTransfer[i].UC_Resister;
                            var context = (UC_ICND1088_ExtendViewModel)uc.DataContext;
                            context.BDetectionVoltage = BDetectionVoltage;
                        }
                    }
                    BCouplingOptimization2 = (byte)UIntOperation.GetBitsValue(register.B, 3, 0);
                    break;

                case 23:
                    // Each byte holds two four-bit compensation values: the low nibble is value 1
                    // and the high nibble is value 2.
                    RGradualTintCompensation1 = (byte)UIntOperation.GetBitsValue(register.R, 3, 0);
                    RGradualTintCompensation2 = (byte)UIntOperation.GetBitsValue(register.R, 7, 4);
                    break;

                case 32:
                    GGradualTintCompensation1 = (byte)UIntOperation.GetBitsValue(register.G, 3, 0);
                    GGradualTintCompensation2 = (byte)UIntOperation.GetBitsValue(register.G, 7, 4);
                    break;

                case 41:
                    BGradualTintCompensation1 = (byte)UIntOperation.GetBitsValue(register.B, 3, 0);
                    BGradualTintCompensation2 = (byte)UIntOperation.GetBitsValue(register.B, 7, 4);
                    break;

                case 24:
                    // The low nibble continues the gradual tint series as value 3, and the high
                    // nibble is the low-gray tint level.
                    RGradualTintCompensation3 = (byte)UIntOperation.GetBitsValue(register.R, 3, 0);
                    RLowGrayTintCompensationLevel = (byte)UIntOperation.GetBitsValue(register.R, 7, 4);
                    break;

                case 33:
                    GGradualTintCompensation3 = (byte)UIntOperation.GetBitsValue(register.G, 3, 0);
                    GLowGrayTintCompensationLevel = (byte)UIntOperation.GetBitsValue(register.G, 7, 4);
                    break;

                case 42:
                    BGradualTintCompensation3 = (byte)UIntOperation.GetBitsValue(register.B, 3, 0);
                    BLowGrayTintCompensationLevel = (byte)UIntOperation.GetBitsValue(register.B, 7, 4);
                    break;

                case 25:
                    // One byte is split three ways: bits 7..4 hold the fine value, bit 3 the
                    // enable, and bits 2..1 the adjust value from 0 to 3.
                    RCouplingOptimization1Fine = (byte)UIntOperation.GetBitsValue(register.R, 7, 4);
                    RCouplingAdjust = (byte)UIntOperation.GetBitsValue(register.R, 2, 1);
                    RCouplingOptimization2Enable = (byte)UIntOperation.GetBitsValue(register.R, 3, 3);
                    break;

                case 34:
                    GCouplingOptimization1Fine = (byte)UIntOperation.GetBitsValue(register.G, 7, 4);
                    GCouplingAdjust = (byte)UIntOperation.GetBitsValue(register.G, 2, 1);
                    GCouplingOptimization2Enable = (byte)UIntOperation.GetBitsValue(register.G, 3, 3);
                    break;

                case 43:
                    BCouplingOptimization1Fine = (byte)UIntOperation.GetBitsValue(register.B, 7, 4);
                    BCouplingAdjust = (byte)UIntOperation.GetBitsValue(register.B, 2, 1);
                    BCouplingOptimization2Enable = (byte)UIntOperation.GetBitsValue(register.B, 3, 3);
                    break;

            // The channel number is stored 0-based in V, while list items' Data is 1-based. For
            // example, V = 0 selects the item whose Data is 1, and V = 17 selects Data 18. An
            // unmatched or out-of-range number falls back to the first item, or to null when there
            // is no list.
            case 47:
                // 根据第48个寄存器的值(索引47)更新UI_R通道选择的下拉框
                byte channelNumber = (byte)UIntOperation.GetBitsValue(register.V, 15, 0);
                
                // 验证范围并更新
                if (channelNumber <= 17 && ChannelColorList != null)
                {
                    // Adding 1 converts the register's 0-based number to the 1-based Data used by
                    // the list items.
                    byte syncChannelNumber = (byte)(channelNumber + 1);
                    // If no item matches, FirstOrDefault on the whole list gives the first item.
                    // This can still be null if the list is empty.
                    ChannelColorSetting = ChannelColorList.FirstOrDefault(s => Convert.ToByte(s.Data) == syncChannelNumber)
                                ?? ChannelColorList.FirstOrDefault(); // 如果找不到则默认第一个
                }
                else
                {
                    // 超出范围时默认第一个
                    ChannelColorSetting = ChannelColorList != null ? ChannelColorList.FirstOrDefault() : null;
                }
                
                // 同步到同一层级的其他UC控件
                if (ListTransfer != null)
                {
                    // The resulting selection, including null, is copied into every control in
                    // ListTransfer, whichever branch set it.
                    for (var i = 0; i < ListTransfer.Count; i++)
                    {
                        var uc = ListTransfer[i].UC_Resister;
                        var context = (UC_ICND1088_ExtendViewModel)uc.DataContext;
                        context.ChannelColorSetting = ChannelColorSetting;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// 当CC通讯对客户端每个控件的Register 寄存器状态更新时，更新Register
        /// </summary>
        /// <param name="registers"></param>
        public void SetAllRegisterToNormalMode(List<ChipCommon.Model.Register> registers)
        {
            // Lists with fewer than 6 registers are ignored entirely, and RegisterList keeps its
            // previous value.
            if (registers == null || registers.Count < 6) return;
            // RegisterList is assigned before the loop so that cases reading a partner register
            // find the new values, not the old list.
            RegisterList = registers;
            // Registers are decoded in list order. For pairs such as 19 and 20, the second pass
            // recomputes the gain with both halves from the new list.
            foreach (var register in registers)
            {
                SetUCPropertyValue(register);
            }

            //判断是否要初始化通道相关的集合
            if (ChannelColorList == null || ChannelColorList.Count == 0)
            {
                // When the channel list was empty during the loop, position 47 could only pick
                // null or nothing. The list is built here instead.
                InitChannelRegSetting(); // 默认添加 18 种颜色分组通道的相关说明
            }
            else if (RegisterList != null && RegisterList.Count > 47)
            {
                // 根据第48个寄存器的值(索引47)初始化UI_R通道选择的下拉框
                byte initChannelNumber = (byte)UIntOperation.GetBitsValue(RegisterList[47].V, 15, 0);
                
                // 验证范围并初始化
                if (initChannelNumber <= 17)
                {
                    // This repeats the position-47 lookup once the list exists. An out-of-range
                    // value leaves ChannelColorSetting as the loop's case 47 left it, and no
                    // ListTransfer sync happens on this path.
                    byte initSyncChannelNumber = (byte)(initChannelNumber + 1);
                    ChannelColorSetting = ChannelColorList.FirstOrDefault(s => Convert.ToByte(s.Data) == initSyncChannelNumber)
                                ?? ChannelColorList.FirstOrDefault(); // 如果找不到则默认第一个
                }
            }
        }

        /// <summary>
        /// 不再调用
        /// </summary>
        public void UpdateDataFromRecvcard()
        {
        }

        /// <summary>
        /// A null argument is ignored. Otherwise the object is kept and reused by GetGainInfo,
        /// which modifies that same instance.
        /// </summary>
        public void SetGainInfo(GainInfo gainInfo)
        {
            if (gainInfo == null)
                return;
            // Current gains are set before the bad-point check, so the copied defaults use the new
            // values.
            _gainInfo = gainInfo;
            SynAdjustEnable = _gainInfo.IsSynAdjust;
            // 先设置当前Gain值
            RCurrentGain = (ushort)_gainInfo.RGain;
            GCurrentGain = (ushort)_gainInfo.GGain;
            BCurrentGain = (ushort)_gainInfo.BGain;
            
            // 然后在判断是否需要设置坏点修正Gain，如果_gainInfo里面的坏点Gain值都为0，那么给初始化值
            if (_badPointRCurrentGain == 0 && _badPointGCurrentGain == 0 && _badPointBCurrentGain == 0)
            {
                // The bad-point values are copied only when all three backing fields are still
                // zero, meaning no register has supplied them. Values decoded earlier from V
                // fields are left unchanged.
                BadPointSynAdjustEnable = true;
                BadPointRCurrentGain = RCurrentGain;
                BadPointGCurrentGain = GCurrentGain;
                BadPointBCurrentGain = BCurrentGain;
            }
        }

        /// <summary>
        /// Returns the same instance previously passed to SetGainInfo, updated in place. A new one
        /// is created only if none was ever set.
        /// </summary>
        public GainInfo GetGainInfo()
        {
            if (_gainInfo == null)
            {
                // Lazy creation ensures the method never returns null.
                _gainInfo = new GainInfo();
            }
            // Only the sync flag and the three current gains are written back. Other members of
            // the stored object keep whatever the caller supplied.
            _gainInfo.IsSynAdjust = SynAdjustEnable;
            
            // 注意：接口需要返回生成码流时的实际值，所以应该返回当前值而不是坏点修正Gain值
            _gainInfo.RGain = RCurrentGain;
            _gainInfo.GGain = GCurrentGain;
            _gainInfo.BGain = BCurrentGain;
            return _gainInfo;
        }

        /// <summary>
        /// The setter raises change notification so bound views refresh when a new step table is
        /// assigned.
        /// </summary>
        public CurrentGainStepInfo GainStepInfo
        {
            get
            {
                return _gainStepInfo;
            }

            set
            {
                _gainStepInfo = value;
                this.RaisePropertyChanged("GainStepInfo");
            }
        }

        public CurrentGainStepInfo CreateDefineCurrentGainStepInfo()
        {
            // Builds a linear table with keys 0 through 480 inclusive, which is 481 entries.
            CurrentGainStepInfo currentGainStepInfo = new CurrentGainStepInfo();
            // The loop uses <=, so the register value 480 is included as the last step.
            currentGainStepInfo.TotalStep = 480;
            for (int i = 0; i <= currentGainStepInfo.TotalStep; i++)
            {
                RegistorGainMapping mapping = new RegistorGainMapping();
                mapping.RegistorValue = i;
                // The gain is the register value divided by 480. For example, 240 maps to 0.5 and
                // 480 maps to 1.0. The float cast prevents integer division, which would make
                // every step except the last zero.
                mapping.CurrentGain = (float)i / 480;
                currentGainStepInfo.GainStepMapping.Add(i, mapping);
            }
            return currentGainStepInfo;
        }

        public CurrentGainStepInfo GetGainStepInfo()
        {
            return GainStepInfo;
        }

        /// <summary>
        /// A new object with the same level, 124, for all three channels is returned on each call.
        /// </summary>
        public DefaultGain GetDefaultGain()
        {
            DefaultGain defaultGain = new DefaultGain();
            defaultGain.RLevel = 124;
            defaultGain.GLevel = 124;
            defaultGain.BLevel = 124;
            return defaultGain;
        }


        public DetectPointConfigParam GetPointDetectParameters()
        {
            // The chip type is read from _recieverConstData and cast to ModuleChipType, so that
            // data must be loaded before this is called.
            return ChipPointDetectDefaults.CreateScanCbbPointDetectConfig((ModuleChipType)_recieverConstData.CabinetConstructionInfo.ModuleDriverChipType);

        }

        public IList<PackageRequestV3> GetSendPackages(DetectPointConfigParam detectPointConfig)
        {
            // The configuration argument is not used. A new empty list is returned on every call.
            return new List<PackageRequestV3>();
        }

        public IList<PackageRequestV3> GetReadPackages()
        {
            // A new empty list is returned on every call, so there are no read packages to send.
            return new List<PackageRequestV3>();
        }
        


        #region - AAutUICmd

        /// <summary>
        /// 默认参数设置命令
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand BtnDefaultParamCmd
        {
            get
            {
                // The command is created once, on first access, and cached.
                if (_btnDefaultParamCmd == null)
                {
                    // The lambda reads RegisterList when the command runs, not when it is created,
                    // so it always uses the most recently assigned list.
                    _btnDefaultParamCmd = new GalaSoft.MvvmLight.Command.RelayCommand(
                        () => { OnBtnDefaultParamCmd(RegisterList); });
                }
                return _btnDefaultParamCmd;
            }
        }

        #endregion
    }
}
