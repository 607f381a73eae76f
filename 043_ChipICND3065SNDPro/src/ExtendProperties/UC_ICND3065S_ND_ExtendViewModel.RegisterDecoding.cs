/*
 * Decodes one chip register write into this view model's bound settings. SetUCPropertyValue turns
 * the 1-based register.Index into a case position and pulls bit fields out of the incoming R, G, B
 * or V values with UIntOperation.GetBitsValue. Where a setting spans two or three registers, the
 * rest of its bits come from RegisterList at the partner's position, so a write to any of those
 * registers recomputes the whole value. Most settings are kept per colour channel. A few results
 * are pushed to the view models behind each ListTransfer entry, and a few are written to backing
 * fields with hand-raised RaisePropertyChanged calls instead of going through their setters.
 */
using ChipCommon.Interfaces;
using ChipCommon.Model;
using GalaSoft.MvvmLight;
using Nova.SelnoTor.Plugins.ChipCommon;
using System;

namespace Chip_ICND3065S_ND_Pro.ExtendProperties
{
    public partial class UC_ICND3065S_ND_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
        /// <summary>
        /// Entry point for one register update. Results go to this instance's properties, and for
        /// cases 0, 2, 3, 4 and 20 also to every view model reached through ListTransfer. Paired
        /// cases mirror each other: the half held by this register is read from the register
        /// argument and the other half from RegisterList. The decoded value therefore comes out the
        /// same whichever register arrives last, as long as RegisterList already holds the partner
        /// register's current value.
        /// </summary>
        public void SetUCPropertyValue(Register register)
        {
           // Index is 1-based, so an Index of 0 or below is rejected here before it can become a
           // negative case position. None of these early returns resets anything, so previously
           // decoded properties keep their values.
           if(register==null|| register.Index < 1 || RegisterList == null) { return; }
            // This runs before the switch on every call, so MaxCoupling follows RegisterList[5]
            // even when another register changed. It is skipped while RegisterList holds fewer
            // than six entries. Cases 2 and 3 read RegisterList[3] and RegisterList[2] without
            // their own count check.
            if (RegisterList.Count > 5)
                MaxCoupling = (int)UIntOperation.GetBitsValue(RegisterList[5].R, 7, 0);
            // The switch uses the 0-based position, and RegisterList is indexed by the same
            // number. Case 6 reads its partner from RegisterList[16] and case 16 reads
            // RegisterList[6], so a register and its list entry share one number. Positions
            // without a case label, such as 1 or 15, change nothing except the MaxCoupling line
            // above.
            int index = register.Index - 1;
            switch (index)
            {
                case 0:
                    
                    // GetBitsValue(value, high, low) is used throughout as an inclusive bit range
                    // shifted down to bit 0. (x, 7, 0) is the whole byte and (x, 4, 4) a single
                    // bit worth 0 or 1, which is why results are shifted and ORed directly.
                    // Position 0 carries two flags in V: bit 0 here and bit 1 for
                    // SynAdjustEnableErr, so V = 2 gives false and true.
                    SynAdjustEnable = UIntOperation.GetBitsValue(register.V, 0, 0) != 0;
                    SynAdjustEnableErr = UIntOperation.GetBitsValue(register.V, 1, 1) != 0;
                    // Only the error flag is copied to the other view models, and SynAdjustEnable
                    // stays local. Each entry's UC_Resister must have a
                    // UC_ICND3065S_ND_ExtendViewModel as its DataContext, or the explicit cast
                    // throws InvalidCastException.
                    if (ListTransfer != null)
                    {
                        for (int i = 0; i < ListTransfer.Count; i++)
                        {
                            var ucr = ListTransfer[i].UC_Resister;
                            var dc = (UC_ICND3065S_ND_ExtendViewModel)ucr.DataContext;
                            dc.SynAdjustEnableErr = SynAdjustEnableErr;
                        }
                    }
                    break;
                case 2:
                    // Verification mode is on when bit 7 of R is set at either position 2 or
                    // position 3. The incoming value of this register is ORed with
                    // RegisterList[3], so clearing bit 7 here still leaves the mode on while
                    // position 3 has it set. Unlike the per-channel cases, RCurrentGainErr takes
                    // the full V byte, 0 to 255.
                    CurrentVerificationMode = (UIntOperation.GetBitsValue(register.R, 7, 7) > 0 || UIntOperation.GetBitsValue(RegisterList[3].R, 7, 7) != 0);
                    RCurrentGainErr = (byte)UIntOperation.GetBitsValue(register.V, 7, 0);               
                    // Pushes RCurrentGainErr to every ListTransfer view model, under the same
                    // DataContext cast rule as case 0.
                    if (ListTransfer != null)
                    {
                        for (int i = 0; i < ListTransfer.Count; i++)
                        {
                            var ucr = ListTransfer[i].UC_Resister;
                            var dc = (UC_ICND3065S_ND_ExtendViewModel)ucr.DataContext;
                            dc.RCurrentGainErr = RCurrentGainErr;
                        }
                    }
                    break;
                case 3:
                    // Mirror of case 2: this register's bit 7 is ORed with bit 7 of
                    // RegisterList[2].R, and GCurrentGainErr takes all eight bits of V.
                    CurrentVerificationMode = (UIntOperation.GetBitsValue(register.R, 7, 7) > 0 || UIntOperation.GetBitsValue(RegisterList[2].R, 7, 7) != 0);
                    GCurrentGainErr = (byte)UIntOperation.GetBitsValue(register.V, 7, 0);
                    if (ListTransfer != null)
                    {
                        for (int i = 0; i < ListTransfer.Count; i++)
                        {
                            var ucr = ListTransfer[i].UC_Resister;
                            var dc = (UC_ICND3065S_ND_ExtendViewModel)ucr.DataContext;
                            dc.GCurrentGainErr = GCurrentGainErr;
                        }
                    }
                    break;
                case 4:
                    // BCurrentGainErr takes the whole V byte. This position leaves
                    // CurrentVerificationMode alone, because that flag depends only on positions 2
                    // and 3.
                    BCurrentGainErr = (byte)UIntOperation.GetBitsValue(register.V, 7, 0);
                    if (ListTransfer != null)
                    {
                        for (int i = 0; i < ListTransfer.Count; i++)
                        {
                            var ucr = ListTransfer[i].UC_Resister;
                            var dc = (UC_ICND3065S_ND_ExtendViewModel)ucr.DataContext;
                            dc.BCurrentGainErr = BCurrentGainErr;
                        }
                    }
                    break;
                case 5:
                    // The line before the switch has already set MaxCoupling from RegisterList[5],
                    // so this assignment decides the result. When the two differ, the incoming
                    // register's value wins over the list entry. The field is the whole R byte, 0
                    // to 255.
                    MaxCoupling = (int)UIntOperation.GetBitsValue(register.R, 7, 0);
                    break;
                case 6:
                    // Coupling optimisation 1 enhance is a three-state value per channel, built
                    // from bit 4 of this register and bit 4 of RegisterList[16]. Position 16's bit
                    // acts as the gate: clear gives 0 whatever this register holds. When it is
                    // set, the result is 1 if this register's bit is clear and 2 if both are set.
                    // Case 16 computes the same value from the other side.
                    if (RegisterList != null && RegisterList.Count > 16)
                    {
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 4, 4);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 4, 4);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 4, 4);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[16].R, 4, 4);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[16].G, 4, 4);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[16].B, 4, 4);
                        // Example for R: RegisterList[16].R = 0x10 and register.R = 0x00 give r2 =
                        // 1 and r = 0, so rresult = 1. With register.R = 0x10 the result becomes
                        // 2.
                        byte rresult = (byte)(r2 > 0 ? (r > 0 ? 2 : 1) : 0);
                        byte gresult = (byte)(g2 > 0 ? (g > 0 ? 2 : 1) : 0);
                        byte bresult = (byte)(b2 > 0 ? (b > 0 ? 2 : 1) : 0);
                        RCouplingOptimization1Enhance = rresult;
                        GCouplingOptimization1Enhance = gresult;
                        BCouplingOptimization1Enhance = bresult;
                    }
                    break;
                case 7:
                    // Position 7 holds bit 8 of five 9-bit per-channel values whose low bytes live
                    // at positions 10, 9, 8, 59 and 60. Each block has its own length guard. With
                    // an 11-entry RegisterList, for example, the first three values update and the
                    // two built with positions 59 and 60 are skipped.
                    if (RegisterList != null && RegisterList.Count > 10)
                    {
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 0, 0);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 0, 0);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 0, 0);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[10].R, 7, 0);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[10].G, 7, 0);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[10].B, 7, 0);
                        // Bit 0 of this register becomes bit 8. Example: register.R bit 0 = 1 and
                        // RegisterList[10].R = 0x34 (52) give (1 << 8) | 52 = 308, and the range
                        // is 0 to 511.
                        ushort rresult = (ushort)((r << 8) | r2);
                        ushort gresult = (ushort)((g << 8) | g2);
                        ushort bresult = (ushort)((b << 8) | b2);
                        RCouplingOptimization1A = rresult;
                        GCouplingOptimization1A = gresult;
                        BCouplingOptimization1A = bresult;
                    }
                    if (RegisterList != null && RegisterList.Count > 9)
                    {
                        // Bit 1 pairs with position 9 for the per-channel 1B values. This is the
                        // reverse of case 9, which takes the low byte from its own register and
                        // bit 8 from RegisterList[7] bit 1.
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 1, 1);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 1, 1);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 1, 1);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[9].R, 7, 0);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[9].G, 7, 0);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[9].B, 7, 0);
                        ushort rresult = (ushort)((r << 8) | r2);
                        ushort gresult = (ushort)((g << 8) | g2);
                        ushort bresult = (ushort)((b << 8) | b2);
                        RCouplingOptimization1B = rresult;
                        GCouplingOptimization1B = gresult;
                        BCouplingOptimization1B = bresult;
                    }
                    if (RegisterList != null && RegisterList.Count > 8)
                    {
                        // Bit 2 pairs with position 8, and case 8 rebuilds the same EnhanceTime
                        // value from the other side.
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 2, 2);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 2, 2);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 2, 2);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[8].R, 7, 0);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[8].G, 7, 0);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[8].B, 7, 0);
                        ushort rresult = (ushort)((r << 8) | r2);
                        ushort gresult = (ushort)((g << 8) | g2);
                        ushort bresult = (ushort)((b << 8) | b2);
                        RCouplingOptimization1EnhanceTime = rresult;
                        GCouplingOptimization1EnhanceTime = gresult;
                        BCouplingOptimization1EnhanceTime = bresult;
                    }
                    if (RegisterList != null && RegisterList.Count > 59)
                    {
                        // Bit 3 pairs with position 59, whose case reads RegisterList[7] bit 3
                        // back as bit 8.
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 3, 3);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 3, 3);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 3, 3);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[59].R, 7, 0);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[59].G, 7, 0);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[59].B, 7, 0);
                        ushort rresult = (ushort)((r << 8) | r2);
                        ushort gresult = (ushort)((g << 8) | g2);
                        ushort bresult = (ushort)((b << 8) | b2);
                        RCouplingOptimization1EnhanceCoefficient = rresult;
                        GCouplingOptimization1EnhanceCoefficient = gresult;
                        BCouplingOptimization1EnhanceCoefficient = bresult;
                    }
                    if (RegisterList != null && RegisterList.Count > 60)
                    {
                        // Bit 4 pairs with position 60 for the coupling optimisation 2 enhance
                        // time.
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 4, 4);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 4, 4);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 4, 4);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[60].R, 7, 0);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[60].G, 7, 0);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[60].B, 7, 0);
                        ushort rresult = (ushort)((r << 8) | r2);
                        ushort gresult = (ushort)((g << 8) | g2);
                        ushort bresult = (ushort)((b << 8) | b2);
                        RCouplingOptimization2EnhanceTime = rresult;
                        GCouplingOptimization2EnhanceTime = gresult;
                        BCouplingOptimization2EnhanceTime = bresult;
                    }
                    // The bool CouplingOptimization1B is separate from the per-channel
                    // RCouplingOptimization1B values above. It reads only R bit 5, ignores G and
                    // B, and is set even when every length guard above failed.
                    CouplingOptimization1B=UIntOperation.GetBitsValue(register.R,5,5)!=0;
                    break;
                case 8:
                    // Here this register supplies the low byte and RegisterList[7] bit 2 supplies
                    // bit 8. Example: register.G = 0xFF with bit 2 set in RegisterList[7].G gives
                    // (1 << 8) | 255 = 511.
                    if (RegisterList != null && RegisterList.Count > 7) {
                       byte r= (byte)UIntOperation.GetBitsValue(register.R, 7, 0);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 7, 0);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 7, 0);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[7].R, 2, 2);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[7].G, 2, 2);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[7].B, 2, 2);
                        ushort rresult=(ushort)((r2<<8)|r);
                        ushort gresult = (ushort)((g2 << 8) | g);
                        ushort bresult = (ushort)((b2 << 8) | b);
                        RCouplingOptimization1EnhanceTime = rresult;
                        GCouplingOptimization1EnhanceTime = gresult;
                        BCouplingOptimization1EnhanceTime = bresult;
                    }
                    break;
                case 9:
                    if (RegisterList != null && RegisterList.Count > 9)
                    {
                        
                            // Same layout as case 8, taking bit 1 of RegisterList[7]. The result
                            // matches the 1B value that case 7 builds from the opposite side.
                            byte r = (byte)UIntOperation.GetBitsValue(register.R, 7, 0);
                            byte g = (byte)UIntOperation.GetBitsValue(register.G, 7, 0);
                            byte b = (byte)UIntOperation.GetBitsValue(register.B, 7, 0);
                            var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[7].R, 1, 1);
                            var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[7].G, 1, 1);
                            var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[7].B, 1, 1);
                            ushort rresult = (ushort)((r2 << 8) | r);
                            ushort gresult = (ushort)((g2 << 8) | g);
                            ushort bresult = (ushort)((b2 << 8) | b);
                            RCouplingOptimization1B = rresult;
                            GCouplingOptimization1B = gresult;
                            BCouplingOptimization1B = bresult;
                        
                    }  
                    break;
                case 10:
                    if (RegisterList != null && RegisterList.Count > 7)
                    {

                        // Bit 0 of RegisterList[7] becomes bit 8 of the 1A values, matching the
                        // first block of case 7.
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 7, 0);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 7, 0);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 7, 0);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[7].R, 0, 0);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[7].G, 0, 0);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[7].B, 0, 0);
                        ushort rresult = (ushort)((r2 << 8) | r);
                        ushort gresult = (ushort)((g2 << 8) | g);
                        ushort bresult = (ushort)((b2 << 8) | b);
                        RCouplingOptimization1A = rresult;
                        GCouplingOptimization1A = gresult;
                        BCouplingOptimization1A = bresult;

                    }
                    break;
                case 11:               
                    // Shadow elimination time is the raw low five bits, 0 to 31, with no
                    // inversion. Compare case 28, where the shadow elimination level of the same
                    // width is stored inverted.
                    RShadowEliminationTime = (byte)UIntOperation.GetBitsValue(register.R, 4, 0);
                    GShadowEliminationTime = (byte)UIntOperation.GetBitsValue(register.G, 4, 0);
                    BShadowEliminationTime = (byte)UIntOperation.GetBitsValue(register.B, 4, 0);
                    break;
                case 12:
                    // The compensation time is a 6-bit value split across one byte: bit 7 supplies
                    // bit 5, and bits 4 to 0 supply bits 4 to 0, skipping bits 6 and 5. Example: R
                    // = 0x93 has bit 7 = 1 and bits 4..0 = 19, so the result is 32 + 19 = 51. The
                    // maximum is 63.
                    byte rCompensationTime = (byte)((UIntOperation.GetBitsValue(register.R,7,7)<<5)| UIntOperation.GetBitsValue(register.R, 4, 0));
                    byte gCompensationTime = (byte)((UIntOperation.GetBitsValue(register.G,7,7) << 5) | UIntOperation.GetBitsValue(register.G, 4, 0));
                    byte bCompensationTime = (byte)((UIntOperation.GetBitsValue(register.B,7,7) << 5) | UIntOperation.GetBitsValue(register.B, 4, 0));
                    RLowGrayFirstLineDarkCompsentionTime = rCompensationTime;
                    GLowGrayFirstLineDarkCompsentionTime = gCompensationTime;
                    BLowGrayFirstLineDarkCompsentionTime = bCompensationTime;
                    break;
                case 13:
                    // Low ash colour compensation is a 5-bit raw value: bit 6 of this register
                    // sits above the low nibble of RegisterList[33], and the result is stored
                    // minus 2. Raw 0 and 1 both clamp to 0 through the ternary instead of wrapping
                    // in the byte cast. Example: bit 6 set and nibble 3 give 19, stored as 17.
                    // Case 33 mirrors this.
                    if (RegisterList != null && RegisterList.Count > 33)
                    {
                        byte r = (byte)UIntOperation.GetBitsValue(RegisterList[33].R, 3, 0);
                        byte g = (byte)UIntOperation.GetBitsValue(RegisterList[33].G, 3, 0);
                        byte b = (byte)UIntOperation.GetBitsValue(RegisterList[33].B, 3, 0);
                        byte r2 = (byte)UIntOperation.GetBitsValue(register.R, 6, 6);
                        byte g2 = (byte)UIntOperation.GetBitsValue(register.G, 6, 6);
                        byte b2 = (byte)UIntOperation.GetBitsValue(register.B, 6, 6);
                        byte rresult = (byte)((r2 << 4) | r);
                        byte gresult = (byte)((g2 << 4) | g);
                        byte bresult = (byte)((b2 << 4) | b);
                        RLowAshColorCompensation = (byte)(rresult >= 2 ? rresult - 2 : 0);
                        GLowAshColorCompensation = (byte)(gresult >= 2 ? gresult - 2 : 0);
                        BLowAshColorCompensation = (byte)(bresult >= 2 ? bresult - 2 : 0);
                    }
                    break;
                case 14:
                    // LowAshUniformity is a 5-bit value spread over two registers and uses only
                    // the R channel. R bit 5 here becomes bit 4, R bits 7..6 become bits 3..2, and
                    // RegisterList[21].R bits 1..0 fill bits 1..0. The stored value is one more
                    // than the raw field, so it ranges 1 to 32.
                    if (RegisterList != null && RegisterList.Count > 21)
                    {
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 5, 5);
                        byte r2 = (byte)UIntOperation.GetBitsValue(register.R, 7, 6);
                        byte r3 = (byte)UIntOperation.GetBitsValue(RegisterList[21].R, 1, 0);

                        // Example: bit 5 = 1, bits 7..6 = 2 and list bits 1..0 = 3 give 16 + 8 + 3
                        // = 27, stored as 28.
                        byte rresult = (byte)((r << 4) | (r2 << 2) | r3);
                        LowAshUniformity = (byte)(rresult + 1);
                    }
                    break;
                case 16:
                    // Counterpart of case 6: bit 4 here is the gate, and bit 4 of RegisterList[6]
                    // is the second level, giving 0, 1 or 2 per channel. Both this case and case 6
                    // need a list of at least 17 entries before anything updates.
                    if (RegisterList != null && RegisterList.Count > 16)
                    {
                         byte r= (byte)UIntOperation.GetBitsValue(register.R, 4, 4);
                        byte g= (byte)UIntOperation.GetBitsValue(register.G, 4, 4);
                        byte b= (byte)UIntOperation.GetBitsValue(register.B, 4, 4);
                        var r2= (byte)UIntOperation.GetBitsValue(RegisterList[6].R, 4, 4);
                        var g2= (byte)UIntOperation.GetBitsValue(RegisterList[6].G, 4, 4);
                        var b2= (byte)UIntOperation.GetBitsValue(RegisterList[6].B, 4, 4);
                        byte rresult= (byte)(r > 0 ? (r2 > 0 ? 2 : 1) : 0);
                        byte gresult = (byte)(g > 0 ? (g2 > 0 ? 2 : 1) : 0);
                        byte bresult = (byte)(b > 0 ? (b2 > 0 ? 2 : 1) : 0);
                        RCouplingOptimization1Enhance = rresult;
                        GCouplingOptimization1Enhance = gresult;
                        BCouplingOptimization1Enhance = bresult;
                    }
                    break;
                case 17:
                    // Black screen energy saving is decided per channel only when bits 4 and 2 at
                    // position 17 are both set. Otherwise the selected value is left as it was,
                    // not reset. With the gate open, bit 6 at position 42 selects 2, else bit 5 at
                    // position 61 selects 1, else 0. Cases 42 and 61 apply the same rule, taking
                    // their own register from the incoming value.
                    if (RegisterList != null && RegisterList.Count > 61)
                    {
                        byte r1 = (byte)UIntOperation.GetBitsValue(register.R, 4, 4);
                        byte r2= (byte)UIntOperation.GetBitsValue(register.R, 2, 2);
                        byte g1 = (byte)UIntOperation.GetBitsValue(register.G, 4, 4);
                        byte g2 = (byte)UIntOperation.GetBitsValue(register.G, 2, 2);
                        byte b1 = (byte)UIntOperation.GetBitsValue(register.B, 4, 4);
                        byte b2 = (byte)UIntOperation.GetBitsValue(register.B, 2, 2);
                        byte r3 = (byte)UIntOperation.GetBitsValue(RegisterList[42].R, 6, 6);
                        byte g3 = (byte)UIntOperation.GetBitsValue(RegisterList[42].G, 6, 6);
                        byte b3 = (byte)UIntOperation.GetBitsValue(RegisterList[42].B, 6, 6);
                        byte r4 = (byte)UIntOperation.GetBitsValue(RegisterList[61].R, 5, 5);
                        byte g4 = (byte)UIntOperation.GetBitsValue(RegisterList[61].G, 5, 5);
                        byte b4 = (byte)UIntOperation.GetBitsValue(RegisterList[61].B, 5, 5);
                        // Example: R bits 4 and 2 set, RegisterList[42].R bit 6 clear and
                        // RegisterList[61].R bit 5 set select 1. Setting bit 6 at position 42
                        // would select 2 whatever position 61 holds.
                        if (r1 == 1 && r2 == 1)
                        {
                            if (r3 == 1)
                                SelectedRBlackScreenEnergySaving = 2;
                            else if (r4 == 1)
                                SelectedRBlackScreenEnergySaving = 1;
                            else
                                SelectedRBlackScreenEnergySaving = 0;
                        }
                        if (g1 == 1 && g2 == 1)
                        {
                            if (g3 == 1)
                                SelectedGBlackScreenEnergySaving = 2;
                            else if (g4 == 1)
                                SelectedGBlackScreenEnergySaving = 1;
                            else
                                SelectedGBlackScreenEnergySaving = 0;
                        }
                        if (b1 == 1 && b2 == 1)
                        {
                            if (b3 == 1)
                                SelectedBBlackScreenEnergySaving = 2;
                            else if (b4 == 1)
                                SelectedBBlackScreenEnergySaving = 1;
                            else
                                SelectedBBlackScreenEnergySaving = 0;
                        }
                    }
                    break;
                case 20:
                    // Failure LED elimination reads only R bit 1 and is copied to every
                    // ListTransfer view model, with the same DataContext cast rule as case 0.
                    FailureLEDEliminationEn = UIntOperation.GetBitsValue(register.R, 1, 1) != 0;
                    if (ListTransfer != null)
                    {
                        for (int i = 0; i < ListTransfer.Count; i++)
                        {
                         var ucr= ListTransfer[i].UC_Resister;
                            var dc = (UC_ICND3065S_ND_ExtendViewModel)ucr.DataContext;
                            dc.FailureLEDEliminationEn = FailureLEDEliminationEn;
                        }
                    }
                    break;
                case 21:
                    // Counterpart of case 14 with the roles swapped. This register's R bits 1..0
                    // form the low bits, and RegisterList[14].R contributes bit 5 as bit 4 and
                    // bits 7..6 as bits 3..2. The same plus-one offset applies, so both sides
                    // agree.
                    if (RegisterList != null && RegisterList.Count > 14)
                    {
                        byte r1 = (byte)UIntOperation.GetBitsValue(register.R, 1, 0);
                        byte r2 = (byte)UIntOperation.GetBitsValue(RegisterList[14].R, 5, 5);
                        byte r3 = (byte)UIntOperation.GetBitsValue(RegisterList[14].R, 7, 6);

                        byte rresult = (byte)((r2 << 4) | (r3 << 2) | r1);
                        LowAshUniformity = (byte)(rresult + 1);
                    }
                    break;
                case 24:
                    // Only R bit 4 is read; the G and B parts of this register are ignored.
                    LowGrayHighRefresh = UIntOperation.GetBitsValue(register.R, 4, 4) != 0;
                    break;
                case 23:
                   
                    // One byte holds two fields: bits 6..2 give a 5-bit compensation (0 to 31) and
                    // bits 1..0 a 2-bit fine tuning (0 to 3). Example: R = 0x5B (0101 1011) gives
                    // compensation 22 and fine tuning 3.
                    RLowGrayFirstLineDarkCompsention = (byte)UIntOperation.GetBitsValue(register.R, 6, 2);
                    GLowGrayFirstLineDarkCompsention = (byte)UIntOperation.GetBitsValue(register.G, 6, 2);
                    BLowGrayFirstLineDarkCompsention = (byte)UIntOperation.GetBitsValue(register.B, 6, 2);
                    RLowGrayFirstLineDarkCompsentionFineTuning = (byte)UIntOperation.GetBitsValue(register.R, 1, 0);
                    GLowGrayFirstLineDarkCompsentionFineTuning = (byte)UIntOperation.GetBitsValue(register.G, 1, 0);
                    BLowGrayFirstLineDarkCompsentionFineTuning = (byte)UIntOperation.GetBitsValue(register.B, 1, 0);
                    break;
                case 26:
                     // Each channel's current gain is its full byte passed through
                     // RegValueToCurrentGain. The raw bytes stay in locals because the option
                     // lookup below matches on the raw register value, not on the converted gain.
                     byte rIgainValue = (byte)UIntOperation.GetBitsValue(register.R, 7, 0);
                    byte gIgainValue = (byte)UIntOperation.GetBitsValue(register.G, 7, 0);
                    byte bIgainValue = (byte)UIntOperation.GetBitsValue(register.B, 7, 0);
                    RCurrentGain = RegValueToCurrentGain(rIgainValue);
                    GCurrentGain = RegValueToCurrentGain(gIgainValue);
                    BCurrentGain = RegValueToCurrentGain(bIgainValue);
                    
                    // 外阻模式下，更新选项索引以匹配寄存器值
                    if (IsInternalResistorMode && InternalResistorModeOptions != null)
                    {                       
                        // 查找匹配的R Igain选项索引
                        for (int i = 0; i < InternalResistorModeOptions.Count; i++)
                        {
                            // The first option whose IgainValue equals the raw byte wins. If none
                            // matches, the index keeps its previous value and no notification is
                            // raised. The backing field is written directly, so the
                            // RInternalResistorOptionIndex setter is not invoked. The
                            // notifications for the index and the Vctrl range derived from it are
                            // raised by hand instead.
                            if (InternalResistorModeOptions[i].IgainValue == rIgainValue)
                            {
                                _rInternalResistorOptionIndex = i;
                                RaisePropertyChanged(nameof(RInternalResistorOptionIndex));
                                RaisePropertyChanged(nameof(RVctrlMin));
                                RaisePropertyChanged(nameof(RVctrlMax));
                                break;
                            }
                        }
                        
                        // 查找匹配的G Igain选项索引
                        for (int i = 0; i < InternalResistorModeOptions.Count; i++)
                        {
                            // Same lookup for G, independent of the R result, so each channel can
                            // land on a different option, or on none.
                            if (InternalResistorModeOptions[i].IgainValue == gIgainValue)
                            {
                                _gInternalResistorOptionIndex = i;
                                RaisePropertyChanged(nameof(GInternalResistorOptionIndex));
                                RaisePropertyChanged(nameof(GVctrlMin));
                                RaisePropertyChanged(nameof(GVctrlMax));
                                break;
                            }
                        }
                        
                        // 查找匹配的B Igain选项索引
                        for (int i = 0; i < InternalResistorModeOptions.Count; i++)
                        {
                            if (InternalResistorModeOptions[i].IgainValue == bIgainValue)
                            {
                                _bInternalResistorOptionIndex = i;
                                RaisePropertyChanged(nameof(BInternalResistorOptionIndex));
                                RaisePropertyChanged(nameof(BVctrlMin));
                                RaisePropertyChanged(nameof(BVctrlMax));
                                break;
                            }
                        }
                    }
                    break;
                case 27:
                    // Slow open is a 3-bit value, 0 to 7: bit 4 of RegisterList[30] becomes bit 2,
                    // and bits 7..6 of this register become bits 1..0. Example: the list bit set
                    // and bits 7..6 = 1 give 4 + 1 = 5. Case 30 builds the same value from the
                    // opposite side.
                    if (RegisterList != null && RegisterList.Count > 30) {
                       byte r= (byte)UIntOperation.GetBitsValue(register.R, 7, 6);
                        byte g= (byte)UIntOperation.GetBitsValue(register.G, 7, 6);
                        byte b= (byte)UIntOperation.GetBitsValue(register.B, 7, 6);
                        byte r2= (byte)UIntOperation.GetBitsValue(RegisterList[30].R, 4, 4);
                        byte g2= (byte)UIntOperation.GetBitsValue(RegisterList[30].G, 4, 4);
                        byte b2= (byte)UIntOperation.GetBitsValue(RegisterList[30].B, 4, 4);
                        byte rReuslt = (byte)((r2<<2)|r);
                        byte gReuslt = (byte)((g2 << 2) | g);
                        byte bReuslt = (byte)((b2 << 2) | b);
                        SelectedRSlowlyOpen = rReuslt;
                        SelectedGSlowlyOpen = gReuslt;
                        SelectedBSlowlyOpen = bReuslt;
                    }
                    if (RegisterList != null && RegisterList.Count > 30)
                    {
                        // Knee voltage, also 0 to 7, takes bits 3..2 of this register as its low
                        // bits and bit 5 of RegisterList[28] as bit 2. This mirrors case 28.
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 3, 2);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 3, 2);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 3, 2);
                        byte r2 = (byte)UIntOperation.GetBitsValue(RegisterList[28].R, 5, 5);
                        byte g2 = (byte)UIntOperation.GetBitsValue(RegisterList[28].G, 5, 5);
                        byte b2 = (byte)UIntOperation.GetBitsValue(RegisterList[28].B, 5, 5);
                        byte rReuslt = (byte)((r2 << 2) | r);
                        byte gReuslt = (byte)((g2 << 2) | g);
                        byte bReuslt = (byte)((b2 << 2) | b);
                        SelectedRKneeVoltage = rReuslt;
                        SelectedGKneeVoltage = gReuslt;
                        SelectedBKneeVoltage = bReuslt;
                    }
                    break;
                case 28:
                    // Shadow elimination level is stored inverted as 31 minus the 5-bit field, so
                    // raw 0 shows 31 and raw 31 shows 0. The field never exceeds 31, so the uint
                    // subtraction cannot wrap.
                    RShadowEliminationLevel = (byte)(31u - UIntOperation.GetBitsValue(register.R, 4, 0));
                    GShadowEliminationLevel = (byte)(31u - UIntOperation.GetBitsValue(register.G, 4, 0));
                    BShadowEliminationLevel = (byte)(31u - UIntOperation.GetBitsValue(register.B, 4, 0));

                    // Knee voltage counterpart of case 27: bit 5 here becomes bit 2, and
                    // RegisterList[27] bits 3..2 become the low bits. Example: bit 5 set and bits
                    // 3..2 = 2 give 4 + 2 = 6.
                    if (RegisterList != null && RegisterList.Count > 28) {
                     byte r= (byte)UIntOperation.GetBitsValue(register.R, 5, 5);
                        byte g= (byte)UIntOperation.GetBitsValue(register.G, 5, 5);
                        byte b= (byte)UIntOperation.GetBitsValue(register.B, 5, 5);
                        byte r2= (byte)UIntOperation.GetBitsValue(RegisterList[27].R, 3, 2);
                        byte g2= (byte)UIntOperation.GetBitsValue(RegisterList[27].G, 3, 2);
                        byte b2= (byte)UIntOperation.GetBitsValue(RegisterList[27].B, 3, 2);
                        byte rReuslt = (byte)((r << 2) | r2);
                        byte gReuslt = (byte)((g << 2) | g2);
                        byte bReuslt = (byte)((b << 2) | b2);
                        SelectedRKneeVoltage = rReuslt;
                        SelectedGKneeVoltage = gReuslt;
                        SelectedBKneeVoltage = bReuslt;
                    }
                    break;
                case 29:
                    // Each channel has its own enable at bit 5 of its byte.
                    RCouplingOptimization2Enable = UIntOperation.GetBitsValue(register.R, 5, 5) != 0;
                    GCouplingOptimization2Enable = UIntOperation.GetBitsValue(register.G, 5, 5) != 0;
                    BCouplingOptimization2Enable = UIntOperation.GetBitsValue(register.B, 5, 5) != 0;
                    break;
                case 30:
                    // The CouplingEnhanced flags read bit 6 and are set before the length check.
                    // They update even with a short list, while the slow open value below does
                    // not.
                    RCouplingEnhanced = UIntOperation.GetBitsValue(register.R, 6, 6) != 0;
                    GCouplingEnhanced = UIntOperation.GetBitsValue(register.G, 6, 6) != 0;
                    BCouplingEnhanced = UIntOperation.GetBitsValue(register.B, 6, 6) != 0;
                    if (RegisterList != null && RegisterList.Count > 27) {
                        byte r= (byte)UIntOperation.GetBitsValue(register.R, 4, 4);
                        byte g= (byte)UIntOperation.GetBitsValue(register.G, 4, 4);
                        byte b= (byte)UIntOperation.GetBitsValue(register.B, 4, 4);
                        byte r2= (byte)UIntOperation.GetBitsValue(RegisterList[27].R, 7, 6);
                        byte g2= (byte)UIntOperation.GetBitsValue(RegisterList[27].G, 7, 6);
                        byte b2= (byte)UIntOperation.GetBitsValue(RegisterList[27].B, 7, 6);
                        byte rReuslt = (byte)((r << 2) | r2);
                        byte gReuslt = (byte)((g << 2) | g2);
                        byte bReuslt = (byte)((b << 2) | b2);
                        SelectedRSlowlyOpen = rReuslt;
                        SelectedGSlowlyOpen = gReuslt;
                        SelectedBSlowlyOpen = bReuslt;
                    }
                    break;
                case 31:
                    if (RegisterList != null && RegisterList.Count > 40)
                    {
                        // While _isUpdatingResistorMode is set, position-31 writes are ignored
                        // entirely, so the mode is not decoded again from the register during that
                        // time. This method only reads the flag and never changes it.
                        if (_isUpdatingResistorMode)
                        {
                            break;
                        }
                        
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 3, 3);
                        byte r2 = (byte)UIntOperation.GetBitsValue(RegisterList[40].R, 6, 6);
                        // Mode 1 needs both R bit 3 of this register and R bit 6 of
                        // RegisterList[40]; any other combination gives 0. Only the R channel is
                        // consulted.
                        int newResistorMode = (r == 1 && r2 == 1) ? 1 : 0;
                        
                        // 更新内部字段，避免触发属性更新的副作用
                        if (newResistorMode != _resistorMode)
                        {
                            // Notifications go out only when the mode actually changes, for
                            // ResistorMode and for the three properties derived from it.
                            _resistorMode = newResistorMode;
                            RaisePropertyChanged(nameof(ResistorMode));
                            RaisePropertyChanged(nameof(IsExternalResistorMode));
                            RaisePropertyChanged(nameof(IsInternalResistorMode));
                            RaisePropertyChanged(nameof(IsInternalResistorEnabled));
                            
                            // 当切换到外阻模式时，根据寄存器值更新选项索引
                            if (newResistorMode == 1 && RegisterList != null && RegisterList.Count > 26 && InternalResistorModeOptions != null)
                            {
                                // This runs only on a transition into mode 1, not on repeated
                                // mode-1 writes. It also needs RegisterList to have more than 26
                                // entries and the options list to exist.
                                UpdateInternalResistorOptionIndexFromRegister();
                            }
                        }
                    }
                    break;
                case 33:
                    // Mirror of case 13: this register's low nibble and bit 6 of RegisterList[13]
                    // form the raw 5-bit value. It is stored minus 2, with raw 0 and 1 clamped to
                    // 0.
                    if (RegisterList != null && RegisterList.Count > 13) {
                        byte r= (byte)UIntOperation.GetBitsValue(register.R, 3, 0);
                        byte g= (byte)UIntOperation.GetBitsValue(register.G, 3, 0);
                        byte b= (byte)UIntOperation.GetBitsValue(register.B, 3, 0);
                        byte r2= (byte)UIntOperation.GetBitsValue(RegisterList[13].R, 6, 6);
                        byte g2= (byte)UIntOperation.GetBitsValue(RegisterList[13].G, 6, 6);
                        byte b2= (byte)UIntOperation.GetBitsValue(RegisterList[13].B, 6, 6);
                        byte rresult = (byte)((r2 << 4) | r);
                        byte gresult = (byte)((g2 << 4) | g);
                        byte bresult = (byte)((b2 << 4) | b);
                        RLowAshColorCompensation = (byte)(rresult >= 2 ? rresult - 2 : 0);
                        GLowAshColorCompensation = (byte)(gresult >= 2 ? gresult - 2 : 0);
                        BLowAshColorCompensation = (byte)(bresult >= 2 ? bresult - 2 : 0);
                    }
                    break;
                case 34:
                    // Each channel's enhanced flag is bit 3 of its own byte.
                    RFirstLineDarkCompsentionEnhanced = (byte)UIntOperation.GetBitsValue(register.R,3,3)>0;
                    GFirstLineDarkCompsentionEnhanced= (byte)UIntOperation.GetBitsValue(register.G, 3, 3)>0;
                    BFirstLineDarkCompsentionEnhanced= (byte)UIntOperation.GetBitsValue(register.B, 3, 3)>0;
                    break;               
                case 38:// 每一帧低灰阶步长补偿做新增属性
                    LowGrayStepCompensationEnable = UIntOperation.GetBitsValue(register.R, 3, 3) != 0;//设置每帧低灰预补偿-register.R/3/3
                    break;
                case 40:
                    if (RegisterList != null && RegisterList.Count > 31 && RegisterList.Count > 41)
                    {
                        // Vctrl is an 8-bit value per channel: bits 5..0 come from this register
                        // and bits 1..0 of RegisterList[41] become bits 7..6. Example: low bits
                        // 0x2A (42) and upper bits 1 give 64 + 42 = 106.
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 6, 6); // Vctrl[10]
                        byte r2 = (byte)UIntOperation.GetBitsValue(RegisterList[31].R, 3, 3); // Vctrl_Enable[3]
                        byte rVctrl_LowerBits = (byte)UIntOperation.GetBitsValue(register.R, 5, 0);
                        byte gVctrl_LowerBits = (byte)UIntOperation.GetBitsValue(register.G, 5, 0);
                        byte bVctrl_LowerBits = (byte)UIntOperation.GetBitsValue(register.B, 5, 0);
                        byte r3 = (byte)UIntOperation.GetBitsValue(RegisterList[41].R, 1, 0); // Vctrl[1:0]
                        byte g3 = (byte)UIntOperation.GetBitsValue(RegisterList[41].G, 1, 0);
                        byte b3 = (byte)UIntOperation.GetBitsValue(RegisterList[41].B, 1, 0);

                         // The backing fields are written directly, so the Vctrl setters are not
                         // invoked. RaisePropertyChanged is raised by hand for each Vctrl and for
                         // the matching IoutValue, so bound views read both again.
                         _rVctrl = (byte) ((r3 << 6) | rVctrl_LowerBits);
                         _gVctrl = (byte) ((g3 << 6) | gVctrl_LowerBits);
                         _bVctrl = (byte) ((b3 << 6) | bVctrl_LowerBits);
                         RaisePropertyChanged(nameof(RVctrl));
                         RaisePropertyChanged(nameof(GVctrl));
                         RaisePropertyChanged(nameof(BVctrl));
                         RaisePropertyChanged(nameof(RIoutValue));
                         RaisePropertyChanged(nameof(GIoutValue));
                         RaisePropertyChanged(nameof(BIoutValue));
                    }
                    break;
                case 41:
                    // The second coupling optimisation value is bits 6..2 (0 to 31) and is set
                    // without any length check. The Vctrl part below needs more than 40 entries.
                    RCouplingOptimizationSecond = (byte)UIntOperation.GetBitsValue(register.R, 6, 2);
                    GCouplingOptimizationSecond = (byte)UIntOperation.GetBitsValue(register.G, 6, 2);
                    BCouplingOptimizationSecond = (byte)UIntOperation.GetBitsValue(register.B, 6, 2);
                    
                    if (RegisterList != null && RegisterList.Count > 40)
                    {
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 1, 0); // Vctrl[1:0]
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 1, 0);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 1, 0);
                        byte r2 = (byte)UIntOperation.GetBitsValue(RegisterList[40].R, 5, 0);// Vctrl[lower_bits]
                        byte g2 = (byte)UIntOperation.GetBitsValue(RegisterList[40].G, 5, 0);
                        byte b2 = (byte)UIntOperation.GetBitsValue(RegisterList[40].B, 5, 0);
                        
                        // Same Vctrl assembly as case 40, seen from the other side: this
                        // register's bits 1..0 become bits 7..6 and RegisterList[40] bits 5..0
                        // fill the rest. A write to either position refreshes all three channels.
                        _rVctrl = (byte) ((r << 6) | r2);
                        _gVctrl = (byte) ((g << 6) | g2);
                        _bVctrl = (byte) ((b << 6) | b2);
                        RaisePropertyChanged(nameof(RVctrl));
                        RaisePropertyChanged(nameof(GVctrl));
                        RaisePropertyChanged(nameof(BVctrl));
                        RaisePropertyChanged(nameof(RIoutValue));
                        RaisePropertyChanged(nameof(GIoutValue));
                        RaisePropertyChanged(nameof(BIoutValue));
                    }
                    break;
                case 42:
                    // Black screen energy saving from position 42's side. Bit 6 of this register
                    // is the top-priority choice, while the gate at position 17 and the fallback
                    // bit at position 61 are read from the list. Channels whose gate is closed
                    // keep their value.
                    if (RegisterList != null && RegisterList.Count > 61) {
                        byte r = (byte)UIntOperation.GetBitsValue(RegisterList[17].R, 4, 4);
                        byte r2= (byte)UIntOperation.GetBitsValue(RegisterList[17].R, 2, 2);
                        byte g = (byte)UIntOperation.GetBitsValue(RegisterList[17].G, 4, 4);
                        byte g2= (byte)UIntOperation.GetBitsValue(RegisterList[17].G, 2, 2);
                        byte b = (byte)UIntOperation.GetBitsValue(RegisterList[17].B, 4, 4);
                        byte b2= (byte)UIntOperation.GetBitsValue(RegisterList[17].B, 2, 2);
                        byte r3= (byte)UIntOperation.GetBitsValue(register.R, 6, 6);
                        byte g3= (byte)UIntOperation.GetBitsValue(register.G, 6, 6);
                        byte b3= (byte)UIntOperation.GetBitsValue(register.B, 6, 6);
                        byte r4= (byte)UIntOperation.GetBitsValue(RegisterList[61].R, 5, 5);
                        byte g4= (byte)UIntOperation.GetBitsValue(RegisterList[61].G, 5, 5);
                        byte b4= (byte)UIntOperation.GetBitsValue(RegisterList[61].B, 5, 5);
                        if (r == 1 && r2 == 1)
                        {
                            if (r3 == 1)
                                SelectedRBlackScreenEnergySaving = 2;
                            else if (r4 == 1)
                                SelectedRBlackScreenEnergySaving = 1;
                            else
                                SelectedRBlackScreenEnergySaving = 0;
                        }
                        if (g == 1 && g2 == 1)
                        {
                            if (g3 == 1)
                                SelectedGBlackScreenEnergySaving = 2;
                            else if (g4 == 1)
                                SelectedGBlackScreenEnergySaving = 1;
                            else
                                SelectedGBlackScreenEnergySaving = 0;
                        }
                        if (b == 1 && b2 == 1)
                        {
                            if (b3 == 1)
                                SelectedBBlackScreenEnergySaving = 2;
                            else if (b4 == 1)
                                SelectedBBlackScreenEnergySaving = 1;
                            else
                                SelectedBBlackScreenEnergySaving = 0;
                        }
                    }
                    break;
                case 46:
                    // Low gray step compensation levels are 5-bit values, 0 to 31, with bit 4 in
                    // one register and the low nibble in another. Here bit 3 of this register sits
                    // above the low nibble of RegisterList[55] for level 1, and bit 7 sits above
                    // its high nibble for level 2.
                    if (RegisterList != null && RegisterList.Count > 55)
                    {
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 3, 3);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 3, 3);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 3, 3);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[55].R, 3, 0);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[55].G, 3, 0);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[55].B, 3, 0);
                        // Example: bit 3 set and RegisterList[55].R low nibble 0xA give 16 + 10 =
                        // 26.
                        RLowGrayStepCompensationLevel1 = (byte)((r << 4) | r2);
                        GLowGrayStepCompensationLevel1 = (byte)((g << 4) | g2);
                        BLowGrayStepCompensationLevel1 = (byte)((b << 4) | b2);

                        byte r3 = (byte)UIntOperation.GetBitsValue(register.R, 7, 7);
                        byte g3 = (byte)UIntOperation.GetBitsValue(register.G, 7, 7);
                        byte b3 = (byte)UIntOperation.GetBitsValue(register.B, 7, 7);
                        var r4 = (byte)UIntOperation.GetBitsValue(RegisterList[55].R, 7, 4);
                        var g4 = (byte)UIntOperation.GetBitsValue(RegisterList[55].G, 7, 4);
                        var b4 = (byte)UIntOperation.GetBitsValue(RegisterList[55].B, 7, 4);
                        RLowGrayStepCompensationLevel2 = (byte)((r3 << 4) | r4);
                        GLowGrayStepCompensationLevel2 = (byte)((g3 << 4) | g4);
                        BLowGrayStepCompensationLevel2 = (byte)((b3 << 4) | b4);

                    }
                    break;
                case 47:
                    // Levels 3 and 4 follow the same pattern with position 56: bit 3 over the low
                    // nibble, bit 7 over the high nibble.
                    if (RegisterList != null && RegisterList.Count > 56)
                    {
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 3, 3);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 3, 3);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 3, 3);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[56].R, 3, 0);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[56].G, 3, 0);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[56].B, 3, 0);
                        RLowGrayStepCompensationLevel3 = (byte)((r << 4) | r2);
                        GLowGrayStepCompensationLevel3 = (byte)((g << 4) | g2);
                        BLowGrayStepCompensationLevel3 = (byte)((b << 4) | b2);

                        byte r3 = (byte)UIntOperation.GetBitsValue(register.R, 7, 7);
                        byte g3 = (byte)UIntOperation.GetBitsValue(register.G, 7, 7);
                        byte b3 = (byte)UIntOperation.GetBitsValue(register.B, 7, 7);
                        var r4 = (byte)UIntOperation.GetBitsValue(RegisterList[56].R, 7, 4);
                        var g4 = (byte)UIntOperation.GetBitsValue(RegisterList[56].G, 7, 4);
                        var b4 = (byte)UIntOperation.GetBitsValue(RegisterList[56].B, 7, 4);
                        RLowGrayStepCompensationLevel4 = (byte)((r3 << 4) | r4);
                        GLowGrayStepCompensationLevel4 = (byte)((g3 << 4) | g4);
                        BLowGrayStepCompensationLevel4 = (byte)((b3 << 4) | b4);
                    }                       
                    break;
                case 48:
                    // Level 5 pairs bit 3 with the low nibble of position 57. Level 6 pairs bit 7
                    // with the low nibble of position 62, not of position 57.
                    if (RegisterList != null && RegisterList.Count > 62)
                    {
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 3, 3);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 3, 3);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 3, 3);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[57].R, 3, 0);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[57].G, 3, 0);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[57].B, 3, 0);
                        RLowGrayStepCompensationLevel5 = (byte)((r << 4) | r2);
                        GLowGrayStepCompensationLevel5 = (byte)((g << 4) | g2);
                        BLowGrayStepCompensationLevel5 = (byte)((b << 4) | b2);

                        byte r3 = (byte)UIntOperation.GetBitsValue(register.R, 7, 7);
                        byte g3 = (byte)UIntOperation.GetBitsValue(register.G, 7, 7);
                        byte b3 = (byte)UIntOperation.GetBitsValue(register.B, 7, 7);
                        var r4 = (byte)UIntOperation.GetBitsValue(RegisterList[62].R, 3, 0);
                        var g4 = (byte)UIntOperation.GetBitsValue(RegisterList[62].G, 3, 0);
                        var b4 = (byte)UIntOperation.GetBitsValue(RegisterList[62].B, 3, 0);
                        RLowGrayStepCompensationLevel6 = (byte)((r3 << 4) | r4);
                        GLowGrayStepCompensationLevel6 = (byte)((g3 << 4) | g4);
                        BLowGrayStepCompensationLevel6 = (byte)((b3 << 4) | b4);
                    }
                    break;
                case 49:
                    // Level 7 takes the high nibble of position 62 under bit 3, and level 8 the
                    // low nibble of position 63 under bit 7.
                    if (RegisterList != null && RegisterList.Count > 63)
                    {
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 3, 3);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 3, 3);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 3, 3);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[62].R, 7, 4);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[62].G, 7, 4);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[62].B, 7, 4);
                        RLowGrayStepCompensationLevel7 = (byte)((r << 4) | r2);
                        GLowGrayStepCompensationLevel7 = (byte)((g << 4) | g2);
                        BLowGrayStepCompensationLevel7 = (byte)((b << 4) | b2);

                        byte r3 = (byte)UIntOperation.GetBitsValue(register.R, 7, 7);
                        byte g3 = (byte)UIntOperation.GetBitsValue(register.G, 7, 7);
                        byte b3 = (byte)UIntOperation.GetBitsValue(register.B, 7, 7);
                        var r4 = (byte)UIntOperation.GetBitsValue(RegisterList[63].R, 3, 0);
                        var g4 = (byte)UIntOperation.GetBitsValue(RegisterList[63].G, 3, 0);
                        var b4 = (byte)UIntOperation.GetBitsValue(RegisterList[63].B, 3, 0);
                        RLowGrayStepCompensationLevel8 = (byte)((r3 << 4) | r4);
                        GLowGrayStepCompensationLevel8 = (byte)((g3 << 4) | g4);
                        BLowGrayStepCompensationLevel8 = (byte)((b3 << 4) | b4);

                    }
                    break;
                case 50:
                    // Level 9 ends the chain, with bit 3 here over the high nibble of position 63.
                    // Bit 7 of this register is not read.
                    if (RegisterList != null && RegisterList.Count > 63)
                    {
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 3, 3);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 3, 3);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 3, 3);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[63].R, 7, 4);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[63].G, 7, 4);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[63].B, 7, 4);
                        RLowGrayStepCompensationLevel9 = (byte)((r << 4) | r2);
                        GLowGrayStepCompensationLevel9 = (byte)((g << 4) | g2);
                        BLowGrayStepCompensationLevel9 = (byte)((b << 4) | b2);
                    }
                    break;
                case 55:
                    // Counterpart of case 46: this register supplies both nibbles and
                    // RegisterList[46] the top bits, bit 3 for level 1 and bit 7 for level 2. The
                    // levels come out the same whichever of the two registers changed last.
                    if (RegisterList != null && RegisterList.Count > 46)
                    {
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 3, 0);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 3, 0);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 3, 0);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[46].R, 3, 3);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[46].G, 3, 3);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[46].B, 3, 3);
                        RLowGrayStepCompensationLevel1 = (byte)((r2 << 4) | r);
                        GLowGrayStepCompensationLevel1 = (byte)((g2 << 4) | g);
                        BLowGrayStepCompensationLevel1 = (byte)((b2 << 4) | b);

                        byte r3 = (byte)UIntOperation.GetBitsValue(register.R, 7, 4);
                        byte g3 = (byte)UIntOperation.GetBitsValue(register.G, 7, 4);
                        byte b3 = (byte)UIntOperation.GetBitsValue(register.B, 7, 4);
                        var r4 = (byte)UIntOperation.GetBitsValue(RegisterList[46].R, 7, 7);
                        var g4 = (byte)UIntOperation.GetBitsValue(RegisterList[46].G, 7, 7);
                        var b4 = (byte)UIntOperation.GetBitsValue(RegisterList[46].B, 7, 7);
                        RLowGrayStepCompensationLevel2 = (byte)((r4 << 4) | r3);
                        GLowGrayStepCompensationLevel2 = (byte)((g4 << 4) | g3);
                        BLowGrayStepCompensationLevel2 = (byte)((b4 << 4) | b3);
                    }
                    break;
                case 56:
                    // Counterpart of case 47 for levels 3 and 4, with top bits 3 and 7 of
                    // RegisterList[47].
                    if (RegisterList != null && RegisterList.Count > 47)
                    {
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 3, 0);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 3, 0);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 3, 0);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[47].R, 3, 3);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[47].G, 3, 3);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[47].B, 3, 3);
                        RLowGrayStepCompensationLevel3 = (byte)((r2 << 4) | r);
                        GLowGrayStepCompensationLevel3 = (byte)((g2 << 4) | g);
                        BLowGrayStepCompensationLevel3 = (byte)((b2 << 4) | b);

                        byte r3 = (byte)UIntOperation.GetBitsValue(register.R, 7, 4);
                        byte g3 = (byte)UIntOperation.GetBitsValue(register.G, 7, 4);
                        byte b3 = (byte)UIntOperation.GetBitsValue(register.B, 7, 4);
                        var r4 = (byte)UIntOperation.GetBitsValue(RegisterList[47].R, 7, 7);
                        var g4 = (byte)UIntOperation.GetBitsValue(RegisterList[47].G, 7, 7);
                        var b4 = (byte)UIntOperation.GetBitsValue(RegisterList[47].B, 7, 7);
                        RLowGrayStepCompensationLevel4 = (byte)((r4 << 4) | r3);
                        GLowGrayStepCompensationLevel4 = (byte)((g4 << 4) | g3);
                        BLowGrayStepCompensationLevel4 = (byte)((b4 << 4) | b3);
                    }
                    break;
                case 57:
                    // Only the low nibble of this register is decoded, into level 5 with bit 3 of
                    // RegisterList[48]. Level 6 is rebuilt from positions 48 and 62 instead.
                    if (RegisterList != null && RegisterList.Count > 48)
                    {
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 3, 0);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 3, 0);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 3, 0);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[48].R, 3, 3);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[48].G, 3, 3);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[48].B, 3, 3);
                        RLowGrayStepCompensationLevel5 = (byte)((r2 << 4) | r);
                        GLowGrayStepCompensationLevel5 = (byte)((g2 << 4) | g);
                        BLowGrayStepCompensationLevel5 = (byte)((b2 << 4) | b);
                    }
                    break;
                case 59:
                    if (RegisterList != null && RegisterList.Count > 7)
                    {
                        // The low byte of the 1 enhance coefficient comes from this register and
                        // bit 8 from RegisterList[7] bit 3, giving 0 to 511. This mirrors the
                        // fourth block of case 7.
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 7, 0);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 7, 0);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 7, 0);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[7].R, 3, 3);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[7].G, 3, 3);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[7].B, 3, 3);
                        ushort rresult = (ushort)((r2 << 8) | r);
                        ushort gresult = (ushort)((g2 << 8) | g);
                        ushort bresult = (ushort)((b2 << 8) | b);
                        RCouplingOptimization1EnhanceCoefficient = rresult;
                        GCouplingOptimization1EnhanceCoefficient = gresult;
                        BCouplingOptimization1EnhanceCoefficient = bresult;
                    }
                    break;
                case 60:
                    if (RegisterList != null && RegisterList.Count > 7)
                    {
                        // The low byte of the coupling optimisation 2 enhance time comes from this
                        // register and bit 8 from RegisterList[7] bit 4, mirroring the last block
                        // of case 7.
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 7, 0);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 7, 0);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 7, 0);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[7].R, 4, 4);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[7].G, 4, 4);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[7].B, 4, 4);
                        ushort rresult = (ushort)((r2 << 8) | r);
                        ushort gresult = (ushort)((g2 << 8) | g);
                        ushort bresult = (ushort)((b2 << 8) | b);
                        RCouplingOptimization2EnhanceTime = rresult;
                        GCouplingOptimization2EnhanceTime = gresult;
                        BCouplingOptimization2EnhanceTime = bresult;
                    }
                    break;
                case 61:
                    // Same three-way rule as cases 17 and 42, with this register's bit 5 as the
                    // lowest-priority choice. It selects 1 only when the gate at position 17 is
                    // open and bit 6 at position 42 is clear.
                    if (RegisterList != null && RegisterList.Count > 42)
                    {
                        byte r1 = (byte)UIntOperation.GetBitsValue(RegisterList[17].R, 4, 4);
                        byte r2 = (byte)UIntOperation.GetBitsValue(RegisterList[17].R, 2, 2);
                        byte g1 = (byte)UIntOperation.GetBitsValue(RegisterList[17].G, 4, 4);
                        byte g2 = (byte)UIntOperation.GetBitsValue(RegisterList[17].G, 2, 2);
                        byte b1 = (byte)UIntOperation.GetBitsValue(RegisterList[17].B, 4, 4);
                        byte b2 = (byte)UIntOperation.GetBitsValue(RegisterList[17].B, 2, 2);
                        byte r3 = (byte)UIntOperation.GetBitsValue(RegisterList[42].R, 6, 6);
                        byte g3 = (byte)UIntOperation.GetBitsValue(RegisterList[42].G, 6, 6);
                        byte b3 = (byte)UIntOperation.GetBitsValue(RegisterList[42].B, 6, 6);
                        byte r4 = (byte)UIntOperation.GetBitsValue(register.R, 5, 5);
                        byte g4 = (byte)UIntOperation.GetBitsValue(register.G, 5, 5);
                        byte b4 = (byte)UIntOperation.GetBitsValue(register.B, 5, 5);
                        if (r1 == 1 && r2 == 1)
                        {
                            if (r3 == 1)
                                SelectedRBlackScreenEnergySaving = 2;
                            else if (r4 == 1)
                                SelectedRBlackScreenEnergySaving = 1;
                            else
                                SelectedRBlackScreenEnergySaving = 0;
                        }
                        if (g1 == 1 && g2 == 1)
                        {
                            if (g3 == 1)
                                SelectedGBlackScreenEnergySaving = 2;
                            else if (g4 == 1)
                                SelectedGBlackScreenEnergySaving = 1;
                            else
                                SelectedGBlackScreenEnergySaving = 0;
                        }
                        if (b1 == 1 && b2 == 1)
                        {
                            if (b3 == 1)
                                SelectedBBlackScreenEnergySaving = 2;
                            else if (b4 == 1)
                                SelectedBBlackScreenEnergySaving = 1;
                            else
                                SelectedBBlackScreenEnergySaving = 0;
                        }
                    }
                    break;
                case 62:
                    if (RegisterList != null && RegisterList.Count > 49)
                    {
                        // Levels 6 and 7 come from this register's nibbles: the low nibble under
                        // RegisterList[48] bit 7 and the high nibble under RegisterList[49] bit 3.
                        // This matches cases 48 and 49.
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 3, 0);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 3, 0);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 3, 0);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[48].R, 7, 7);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[48].G, 7, 7);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[48].B, 7, 7);
                        RLowGrayStepCompensationLevel6 = (byte)((r2 << 4) | r);
                        GLowGrayStepCompensationLevel6 = (byte)((g2 << 4) | g);
                        BLowGrayStepCompensationLevel6 = (byte)((b2 << 4) | b);

                        byte r3 = (byte)UIntOperation.GetBitsValue(register.R, 7, 4);
                        byte g3 = (byte)UIntOperation.GetBitsValue(register.G, 7, 4);
                        byte b3 = (byte)UIntOperation.GetBitsValue(register.B, 7, 4);
                        var r4 = (byte)UIntOperation.GetBitsValue(RegisterList[49].R, 3, 3);
                        var g4 = (byte)UIntOperation.GetBitsValue(RegisterList[49].G, 3, 3);
                        var b4 = (byte)UIntOperation.GetBitsValue(RegisterList[49].B, 3, 3);
                        RLowGrayStepCompensationLevel7 = (byte)((r4 << 4) | r3);
                        GLowGrayStepCompensationLevel7 = (byte)((g4 << 4) | g3);
                        BLowGrayStepCompensationLevel7 = (byte)((b4 << 4) | b3);
                    }
                    break;
                case 63:
                    if (RegisterList != null && RegisterList.Count > 50)
                    {
                        // Levels 8 and 9: the low nibble under RegisterList[49] bit 7 and the high
                        // nibble under RegisterList[50] bit 3, matching cases 49 and 50.
                        byte r = (byte)UIntOperation.GetBitsValue(register.R, 3, 0);
                        byte g = (byte)UIntOperation.GetBitsValue(register.G, 3, 0);
                        byte b = (byte)UIntOperation.GetBitsValue(register.B, 3, 0);
                        var r2 = (byte)UIntOperation.GetBitsValue(RegisterList[49].R, 7, 7);
                        var g2 = (byte)UIntOperation.GetBitsValue(RegisterList[49].G, 7, 7);
                        var b2 = (byte)UIntOperation.GetBitsValue(RegisterList[49].B, 7, 7);
                        RLowGrayStepCompensationLevel8 = (byte)((r2 << 4) | r);
                        GLowGrayStepCompensationLevel8 = (byte)((g2 << 4) | g);
                        BLowGrayStepCompensationLevel8= (byte)((b2 << 4) | b);

                        byte r3 = (byte)UIntOperation.GetBitsValue(register.R, 7, 4);
                        byte g3 = (byte)UIntOperation.GetBitsValue(register.G, 7, 4);
                        byte b3 = (byte)UIntOperation.GetBitsValue(register.B, 7, 4);
                        var r4 = (byte)UIntOperation.GetBitsValue(RegisterList[50].R, 3, 3);
                        var g4 = (byte)UIntOperation.GetBitsValue(RegisterList[50].G, 3, 3);
                        var b4 = (byte)UIntOperation.GetBitsValue(RegisterList[50].B, 3, 3);
                        RLowGrayStepCompensationLevel9 = (byte)((r4 << 4) | r3);
                        GLowGrayStepCompensationLevel9 = (byte)((g4 << 4) | g3);
                        BLowGrayStepCompensationLevel9 = (byte)((b4 << 4) | b3);
                    }
                    break;
                case 82:
                    // Current correction reads the 2-bit field at bits 5..4 of each channel.
                    byte r5 = (byte)UIntOperation.GetBitsValue(register.R, 5, 4);
                    byte g5 = (byte)UIntOperation.GetBitsValue(register.G, 5, 4);
                    byte b5 = (byte)UIntOperation.GetBitsValue(register.B, 5, 4);
                    // Field values 1, 2 and 3 select 0, 1 and 2, and value 0 also selects 0, so
                    // raw 0 and raw 1 give the same selection. Example: G bits 5..4 = 3 gives 2.
                    SelectedRCurrentCorrection = (byte)((r5 >= 1 && r5 <= 3) ? r5 - 1 : 0);
                    SelectedGCurrentCorrection = (byte)((g5 >= 1 && g5 <= 3) ? g5 - 1 : 0);
                    SelectedBCurrentCorrection = (byte)((b5 >= 1 && b5 <= 3) ? b5 - 1 : 0);
                    break;
            }
        }
    }
}
