/*
 * Decodes one chip register, identified by its one-based Index, into the properties of the DP3378S
 * extended view model. SetUCPropertyValue first refreshes a few values taken from fixed slots of
 * RegisterList, then switches on the zero-based register number. When colour temperature is on,
 * each register carries separate R, G and B fields, and each case updates all three channels. When
 * it is off, the red, green and blue settings sit in three blocks 0x1F registers apart, and each
 * case updates one channel. Several settings span two registers, so the case for either half
 * rebuilds the whole value by reading the other half from RegisterList, which must already hold
 * that partner's data.
 */
using ChipCommon;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Nova.SelnoTor.Plugins.ChipCommon.MVVM
{
    public partial class UC_DP3378S_ExtendViewModel : ViewModelBase, IUCPropertyNotify, IChipCurrentGain
    {
        /// <summary>
        /// Returns without changes when RegisterList or register is null, or when register.Index is
        /// below 1. Otherwise every call recomputes MaxGrayLevel, GammaSmoothnessLowSync and
        /// ColorTemperatureEnable from RegisterList before it decodes the incoming register, and a
        /// number with no case changes only those three values. RegisterList is always read up to
        /// position 24, and up to position 83 when colour temperature is off, so the list must be
        /// at least that long for the layout being decoded.
        /// </summary>
        public void SetUCPropertyValue(global::ChipCommon.Model.Register register)
        {
            // Index is one-based, so 0 or less does not name a register and is ignored.
            if (RegisterList == null || register == null || register.Index < 0x01)
                return;
            // MaxGrayLevel is an 11-bit count split across three registers. Bits 0–6 come from
            // RegisterList[2].R bits 6..0, bit 7 from RegisterList[18].R bit 3 (times 128), and
            // bits 8–10 from RegisterList[22].R bits 7..5 (times 256). The sum is then divided by
            // _chipSetting.K_PWMWIDTH. Example: fields 0x7F, 1 and 3 give 127 + 128 + 768 = 1023
            // before the division.
            MaxGrayLevel = (int)(RegisterList[2].R.GetBitsValue(6, 0) + RegisterList[18].R.GetBitsValue(3, 3) * 128 + RegisterList[22].R.GetBitsValue(7, 5) * 256) / _chipSetting.K_PWMWIDTH;
            // The same bit that case 0x10 decodes is read here from RegisterList[16], so the flag
            // is refreshed even when register 0x10 is not the one arriving.
            GammaSmoothnessLowSync = RegisterList[16].V.GetBitsValue(0, 0) == 1;
            // RegisterList[24].R bit 6 is the bit case 0x18 decodes. It is read before the switch
            // because it chooses which of the two register layouts below applies to this call.
            ColorTemperatureEnable = RegisterList[24].R.GetBitsValue(6, 6) == 1;
            // Case numbers are zero-based and match RegisterList positions: Index 1 decodes as
            // case 0x00, and case 0x03 finds its partner at RegisterList[0x15] (21).
            int index = register.Index - 1;

            // Every register here carries R, G and B fields, so each case decodes all three
            // channels from the one register.
            if (ColorTemperatureEnable)//开启色温
            {
                switch (index)
                {
                    case 0x00:
                        // GrayOptGradeEquals0 is set only by case 0x15, so until that register has
                        // been decoded the previous value decides. When the grade is not zero,
                        // smoothing counts as enabled regardless; when it is zero, a nonzero V
                        // bits 15..7 enables it.
                        if (!GrayOptGradeEquals0)//非灰阶0的寄存器
                            GammaSmoothEnableR = true;
                        else//灰阶0的寄存器
                            GammaSmoothEnableR = register.V.GetBitsValue(15, 7) > 0;
                        // The field is 9 bits wide but the byte cast keeps only the low 8 bits, so
                        // 300 (0x12C) is stored as 44 (0x2C). The level is stored whether or not
                        // smoothing is enabled.
                        RGammaSmoothingLevelToGrayLevelJumpingOptimization = (byte)register.V.GetBitsValue(15, 7);
                        break;
                    case 0x01:
                        // Same enable rule as case 0x00, applied to the green channel.
                        if (!GrayOptGradeEquals0)//非灰阶0的寄存器
                            GammaSmoothEnableG = true;
                        else//灰阶0的寄存器
                            GammaSmoothEnableG = register.V.GetBitsValue(15, 7) > 0;
                        GGammaSmoothingLevelToGrayLevelJumpingOptimization = (byte)register.V.GetBitsValue(15, 7);
                        break;
                    case 0x02:
                        // Only the red maximum output current is decoded here, as a 0–7 value from
                        // V bits 9..7.
                        MaxOutputCurrentR = (byte)register.V.GetBitsValue(9, 7);
                        break;
                    case 0x03:
                        if (RegisterList != null)
                        {
                            // Shadow elimination time is 6 bits: the low 4 come from this
                            // register's bits 3..0, and the high 2 from bits 5..4 of register
                            // 0x15, shifted left by 4. Example: low 10 and high 2 give 10 + 32 =
                            // 42. Case 0x15 rebuilds the same value from its side, so the result
                            // is complete once both registers are in RegisterList.
                            RShadowEliminationTime = (int)(register.R.GetBitsValue(3, 0) + (RegisterList[21].R.GetBitsValue(5, 4) << 4));
                            GShadowEliminationTime = (int)(register.G.GetBitsValue(3, 0) + (RegisterList[21].G.GetBitsValue(5, 4) << 4));
                            BShadowEliminationTime = (int)(register.B.GetBitsValue(3, 0) + (RegisterList[21].B.GetBitsValue(5, 4) << 4));
                        }
                        if (RegisterList != null)
                        {
                            // The moment uses the same split one nibble higher: bits 7..4 here
                            // form bits 0–3, and bits 7..6 of register 0x15 form bits 4–5.
                            // Example: 5 and 3 give 5 + 48 = 53.
                            RShadowEliminationMoment = (byte)(register.R.GetBitsValue(7, 4) + (RegisterList[21].R.GetBitsValue(7, 6) << 4));
                            GShadowEliminationMoment = (byte)(register.G.GetBitsValue(7, 4) + (RegisterList[21].G.GetBitsValue(7, 6) << 4));
                            BShadowEliminationMoment = (byte)(register.B.GetBitsValue(7, 4) + (RegisterList[21].B.GetBitsValue(7, 6) << 4));
                        }
                        break;
                    case 0x04:
                        // Bits 7..3 give each channel a 0–31 coupling coefficient.
                        CouplingCoefficientR = (byte)register.R.GetBitsValue(7, 3);
                        CouplingCoefficientG = (byte)register.G.GetBitsValue(7, 3);
                        CouplingCoefficientB = (byte)register.B.GetBitsValue(7, 3);
                        // Same enable rule as case 0x00, for blue, so this one register carries
                        // both the coupling coefficients and the blue smoothing level.
                        if (!GrayOptGradeEquals0)//非灰阶0的寄存器
                            GammaSmoothEnableB = true;
                        else//灰阶0的寄存器
                            GammaSmoothEnableB = register.V.GetBitsValue(15, 7) > 0;
                        BGammaSmoothingLevelToGrayLevelJumpingOptimization = (byte)register.V.GetBitsValue(15, 7);
                        break;
                    case 0x05:
                        // Ireferr and Iref read the same bit range 14..9, from the V field and the
                        // R field respectively.
                        Ireferr = (int)register.V.GetBitsValue(14, 9);
                        Iref = (byte)register.R.GetBitsValue(14, 9);
                        break;
                    case 0x06:
                        // RegValueToUICurrentValue converts each channel's low byte into the value
                        // shown in the UI. The layout used when colour temperature is off has no
                        // case 0x06, so these gains are decoded only in this branch.
                        RCurrentGain = RegValueToUICurrentValue((ushort)register.R.GetBitsValue(7, 0));
                        GCurrentGain = RegValueToUICurrentValue((ushort)register.G.GetBitsValue(7, 0));
                        BCurrentGain = RegValueToUICurrentValue((ushort)register.B.GetBitsValue(7, 0));
                        break;
                    case 0x07:
                        // V bit 15 is the external-resistor switch (0 or 1).
                        // IsExternalResistorItem is then chosen from IsExternalResistor_ItemSource
                        // by that key, and FirstOrDefault yields the default when no item has the
                        // key.
                        IsExternalResistor = (int)register.V.GetBitsValue(15, 15);
                        CoupledOptimization1R = (int)register.R.GetBitsValue(4, 0);
                        CoupledOptimization1G = (int)register.G.GetBitsValue(4, 0);
                        CoupledOptimization1B = (int)register.B.GetBitsValue(4, 0);
                        // V bits 7..0 give the red resistor gain. Registers 0x08 and 0x09 hold the
                        // green and blue gains in the same bits.
                        RResistorGain = (byte)register.V.GetBitsValue(7, 0);
                        IsExternalResistorItem = IsExternalResistor_ItemSource.FirstOrDefault(e => e.Key == IsExternalResistor);
                        if (RegisterList != null)
                        {
                            // Channel open speed is 3 bits: bit 2 comes from bit 2 of register
                            // 0x0A, and bits 0–1 from this register's bits 6..5. Example: 1 and 3
                            // give 4 + 3 = 7. Case 0x0A rebuilds the same value from its side.
                            RChannelOpenSpeed = (byte)((RegisterList[0x0A].R.GetBitsValue(2, 2) << 2) + register.R.GetBitsValue(6, 5));
                            GChannelOpenSpeed = (byte)((RegisterList[0x0A].G.GetBitsValue(2, 2) << 2) + register.G.GetBitsValue(6, 5));
                            BChannelOpenSpeed = (byte)((RegisterList[0x0A].B.GetBitsValue(2, 2) << 2) + register.B.GetBitsValue(6, 5));
                        }
                        break;
                    case 0x08:
                        // Register 0x08 packs several per-channel switches: bit 0 feeds
                        // LowGrayDisplayEnhance, bits 2..1 LowGreyPittingOptimization, bit 3
                        // CouplingOptimizationEnable, bit 4 ShadowEliminationLevelEnable, and bits
                        // 7..6 CouplingEnhanceMode.
                        LowGrayDisplayEnhanceR = (register.R.GetBitsValue(0, 0)) == 1;
                        LowGrayDisplayEnhanceG = (register.G.GetBitsValue(0, 0)) == 1;
                        LowGrayDisplayEnhanceB = (register.B.GetBitsValue(0, 0)) == 1;
                        RLowGreyPittingOptimization = (int)register.R.GetBitsValue(2, 1);
                        GLowGreyPittingOptimization = (int)register.G.GetBitsValue(2, 1);
                        BLowGreyPittingOptimization = (int)register.B.GetBitsValue(2, 1);
                        RShadowEliminationLevelEnable = register.R.GetBitsValue(4, 4) != 0;
                        GShadowEliminationLevelEnable = register.G.GetBitsValue(4, 4) != 0;
                        BShadowEliminationLevelEnable = register.B.GetBitsValue(4, 4) != 0;
                        CouplingOptimizationEnableR = register.R.GetBitsValue(3, 3) != 0;
                        CouplingOptimizationEnableG = register.G.GetBitsValue(3, 3) != 0;
                        CouplingOptimizationEnableB = register.B.GetBitsValue(3, 3) != 0;
                        CouplingEnhanceModeR = (int)register.R.GetBitsValue(7, 6);
                        CouplingEnhanceModeG = (int)register.G.GetBitsValue(7, 6);
                        CouplingEnhanceModeB = (int)register.B.GetBitsValue(7, 6);
                        LowGrayDisplayEnhanceR = (register.R.GetBitsValue(0, 0)) == 1;
                        LowGrayDisplayEnhanceG = (register.G.GetBitsValue(0, 0)) == 1;
                        LowGrayDisplayEnhanceB = (register.B.GetBitsValue(0, 0)) == 1;
                        // The V low byte here is the green resistor gain, matching RResistorGain
                        // in register 0x07.
                        GResistorGain = (byte)register.V.GetBitsValue(7, 0);
                        break;
                    case 0x09:
                        // Per channel, bits 7..5 give a 0–7 inflection-point grade and bits 4..0 a
                        // 0–31 shadow elimination level. V bits 7..0 are the blue resistor gain.
                        RConstantCurrentOutputInflectionPointGrade = (byte)register.R.GetBitsValue(7, 5);
                        GConstantCurrentOutputInflectionPointGrade = (byte)register.G.GetBitsValue(7, 5);
                        BConstantCurrentOutputInflectionPointGrade = (byte)register.B.GetBitsValue(7, 5);
                        RShadowEliminationLevel = (int)register.R.GetBitsValue(4, 0);
                        GShadowEliminationLevel = (int)register.G.GetBitsValue(4, 0);
                        BShadowEliminationLevel = (int)register.B.GetBitsValue(4, 0);
                        BResistorGain = (byte)register.V.GetBitsValue(7, 0);
                        break;
                    case 0x0A:
                        // Bits 5..4 encode black-screen energy saving: 0 means off, while 1–3 mean
                        // on at level temp - 1, which is 0–2.
                        int temp = (int)register.R.GetBitsValue(5, 4);
                        if (temp == 0)
                        {
                            // When off, the two enable flags are kept as opposites and the
                            // selection falls back to the item with key 0.
                            BlackScreenEnergySavingEnable = false;
                            BlackScreenEnergySavingContraryEnable = true;
                            BlackScreenEnergySaving = 0;
                            BlackScreenEnergySavingItem = BlackScreenEnergySaving_ItemSource.FirstOrDefault(e => e.Key == BlackScreenEnergySaving);
                        }
                        else
                        {
                            BlackScreenEnergySavingEnable = true;
                            BlackScreenEnergySavingContraryEnable = false;
                            // Example: temp 3 gives level 2 and selects the item whose Key is 2.
                            BlackScreenEnergySaving = temp - 1;
                            BlackScreenEnergySavingItem = BlackScreenEnergySaving_ItemSource.FirstOrDefault(e => e.Key == BlackScreenEnergySaving);
                        }
                        if (RegisterList != null)
                        {
                            // Bit 2 here is the high bit of the channel open speed; the low two
                            // bits come from register 0x07, as in case 0x07.
                            RChannelOpenSpeed = (byte)((register.R.GetBitsValue(2, 2) << 2) + RegisterList[0x07].R.GetBitsValue(6, 5));
                            GChannelOpenSpeed = (byte)((register.G.GetBitsValue(2, 2) << 2) + RegisterList[0x07].G.GetBitsValue(6, 5));
                            BChannelOpenSpeed = (byte)((register.B.GetBitsValue(2, 2) << 2) + RegisterList[0x07].B.GetBitsValue(6, 5));
                        }
                        if (RegisterList != null)
                        {
                            // Enhanced open speed is 2 bits: bit 0 from this register's bit 3, and
                            // bit 1 from register 0x0E bit 0. Example: 1 + (1 << 1) = 3. Case 0x0E
                            // rebuilds the same value from its side.
                            RChannelOpenSpeedEnhanced = (byte)(register.R.GetBitsValue(3, 3) + (RegisterList[0x0E].R.GetBitsValue(0, 0) << 1));
                            GChannelOpenSpeedEnhanced = (byte)(register.G.GetBitsValue(3, 3) + (RegisterList[0x0E].G.GetBitsValue(0, 0) << 1));
                            BChannelOpenSpeedEnhanced = (byte)(register.B.GetBitsValue(3, 3) + (RegisterList[0x0E].B.GetBitsValue(0, 0) << 1));
                        }
                        // R bit 1 is the failure-LED elimination switch.
                        FailureLEDEliminationEn = register.R.GetBitsValue(1, 1) == 1;
                        if (ListTransfer != null)
                        {
                            // The switch is copied to every panel in ListTransfer. Each entry's
                            // UC_Resister DataContext is cast directly to this view model type, so
                            // any other DataContext type makes the cast throw.
                            for (int i = 0; i < ListTransfer.Count; i++)
                            {
                                var panel = ListTransfer[i].UC_Resister;
                                UC_DP3378S_ExtendViewModel extendViewModel = (UC_DP3378S_ExtendViewModel)panel.DataContext;
                                extendViewModel.FailureLEDEliminationEn = FailureLEDEliminationEn;
                            }
                        }
                        break;
                    case 0x0B:
                        // Per channel, bits 7..6 give the coupling mode, bit 5 the optimisation
                        // grade enable, and bits 4..0 the 0–31 grade.
                        CouplingModeR = (byte)register.R.GetBitsValue(7, 6);
                        CouplingModeG = (byte)register.G.GetBitsValue(7, 6);
                        CouplingModeB = (byte)register.B.GetBitsValue(7, 6);
                        CouplingOptimizationGradeEnableG = register.G.GetBitsValue(5, 5) == 1;//耦合优化等级使能
                        CouplingOptimizationGradeEnableB = register.B.GetBitsValue(5, 5) == 1;//耦合优化等级使能
                        CouplingOptimizationGradeEnableR = register.R.GetBitsValue(5, 5) == 1;//耦合优化等级使能
                        CouplingOptimizationGradeR = (byte)register.R.GetBitsValue(4, 0);//耦合优化等级
                        CouplingOptimizationGradeG = (byte)register.G.GetBitsValue(4, 0);//耦合优化等级
                        CouplingOptimizationGradeB = (byte)register.B.GetBitsValue(4, 0);//耦合优化等级
                        break;
                    case 0x0C:
                        // Same layout as register 0x0B without the mode: bits 4..0 hold the level
                        // and bit 5 the enable.
                        CoupledOptimization2R = (byte)register.R.GetBitsValue(4, 0);//耦合优化2
                        CoupledOptimization2G = (byte)register.G.GetBitsValue(4, 0);//耦合优化2
                        CoupledOptimization2B = (byte)register.B.GetBitsValue(4, 0);//耦合优化2
                        CoupledOptimization2EnabledR = (register.R.GetBitsValue(5, 5) == 1);//耦合优化2使能
                        CoupledOptimization2EnabledG = (register.G.GetBitsValue(5, 5) == 1);//耦合优化2使能
                        CoupledOptimization2EnabledB = (register.B.GetBitsValue(5, 5) == 1);//耦合优化2使能
                        break;
                    case 0x0D:
                        // Registers 0x0D, 0x0E and 0x0F each hold one channel's inflection voltage
                        // value in V bits 7..5: red here, green in 0x0E and blue in 0x0F.
                        RInflectionVoltageErr = (byte)register.V.GetBitsValue(7, 5);
                        break;
                    case 0x0E:
                        if (RegisterList != null)
                        {
                            // Mirror of case 0x0A: bit 0 of this register becomes bit 1 of the
                            // enhanced open speed, and bit 3 of register 0x0A becomes bit 0.
                            RChannelOpenSpeedEnhanced = (byte)(RegisterList[0x0A].R.GetBitsValue(3, 3) + (register.R.GetBitsValue(0, 0) << 1));
                            GChannelOpenSpeedEnhanced = (byte)(RegisterList[0x0A].G.GetBitsValue(3, 3) + (register.G.GetBitsValue(0, 0) << 1));
                            BChannelOpenSpeedEnhanced = (byte)(RegisterList[0x0A].B.GetBitsValue(3, 3) + (register.B.GetBitsValue(0, 0) << 1));

                            GInflectionVoltageErr = (byte)register.V.GetBitsValue(7, 5);
                        }
                        break;
                    case 0x0F:
                        // Bit 7 is each channel's enable for coupled optimisation 1, whose 5-bit
                        // level sits in register 0x07 bits 4..0.
                        CoupledOptimization1EnableR = register.R.GetBitsValue(7, 7) == 1;
                        CoupledOptimization1EnableG = register.G.GetBitsValue(7, 7) == 1;
                        CoupledOptimization1EnableB = register.B.GetBitsValue(7, 7) == 1;

                        BInflectionVoltageErr = (byte)register.V.GetBitsValue(7, 5);
                        break;
                    case 0x10:
                        // The top of the method already set this flag from RegisterList[16]; this
                        // case overwrites it with the incoming register's bit.
                        GammaSmoothnessLowSync = register.V.GetBitsValue(0, 0) == 1;//Gamma映射平滑化低电平同步
                        break;
                    case 0x11:
                        // GrayLevel1 is a 6-bit value (0–63). GrayLevel2, 3 and 4 are single bits
                        // taken from registers 0x14, 0x15 and 0x16.
                        GrayLevelR1 = (int)register.R.GetBitsValue(5, 0);
                        GrayLevelG1 = (int)register.G.GetBitsValue(5, 0);
                        GrayLevelB1 = (int)register.B.GetBitsValue(5, 0);
                        break;
                    case 0x13:
                        if (RegisterList != null)
                        {
                            // Each channel's low byte is turned into a level by
                            // GetGammaSmoothingLow, together with that channel's STEP value.
                            RGammaSmoothingLevelLow = GetGammaSmoothingLow((byte)register.R.GetBitsValue(7, 0), STEPR);
                            GGammaSmoothingLevelLow = GetGammaSmoothingLow((byte)register.G.GetBitsValue(7, 0), STEPG);
                            BGammaSmoothingLevelLow = GetGammaSmoothingLow((byte)register.B.GetBitsValue(7, 0), STEPB);
                        }
                        break;
                    case 0x14:
                        GrayLevelR2 = (int)register.R.GetBitsValue(3, 3);
                        GrayLevelG2 = (int)register.G.GetBitsValue(3, 3);
                        GrayLevelB2 = (int)register.B.GetBitsValue(3, 3);
                        break;
                    case 0x15:
                        if (RegisterList != null)
                        {
                            // Mirror of case 0x03: this register supplies bits 4–5 of the time and
                            // of the moment, and register 0x03 supplies the low nibble. Both
                            // results stay within 0–63.
                            RShadowEliminationTime = (byte)((register.R.GetBitsValue(5, 4) << 4) + RegisterList[0x03].R.GetBitsValue(3, 0));
                            GShadowEliminationTime = (byte)((register.G.GetBitsValue(5, 4) << 4) + RegisterList[0x03].G.GetBitsValue(3, 0));
                            BShadowEliminationTime = (byte)((register.B.GetBitsValue(5, 4) << 4) + RegisterList[0x03].B.GetBitsValue(3, 0));
                        }
                        if (RegisterList != null)
                        {
                            RShadowEliminationMoment = (byte)((register.R.GetBitsValue(7, 6) << 4) + RegisterList[0x03].R.GetBitsValue(7, 4));
                            GShadowEliminationMoment = (byte)((register.G.GetBitsValue(7, 6) << 4) + RegisterList[0x03].G.GetBitsValue(7, 4));
                            BShadowEliminationMoment = (byte)((register.B.GetBitsValue(7, 6) << 4) + RegisterList[0x03].B.GetBitsValue(7, 4));
                        }
                        GrayLevelR3 = (int)register.R.GetBitsValue(2, 2);
                        GrayLevelG3 = (int)register.G.GetBitsValue(2, 2);
                        GrayLevelB3 = (int)register.B.GetBitsValue(2, 2);

                        // R bit 3 decides how cases 0x00, 0x01 and 0x04 derive the
                        // smoothing-enable flags. Those registers take on the new meaning only
                        // when they are decoded again after this one.
                        GrayOptGradeEquals0 = register.R.GetBitsValue(3, 3) == 0;
                        break;
                    case 0x16:
                        GrayLevelR4 = (int)register.R.GetBitsValue(4, 4);
                        GrayLevelG4 = (int)register.G.GetBitsValue(4, 4);
                        GrayLevelB4 = (int)register.B.GetBitsValue(4, 4);
                        break;
                    case 0x18://色温色阶使能，值=0时为色温关闭，值=1时为色温开启
                        // This changes the flag only for the next call, because this call's branch
                        // was already chosen from RegisterList[24].
                        ColorTemperatureEnable = register.R.GetBitsValue(6, 6) == 1;
                        break;
                    case 0x1E:
                        NoInterCurrentLimiting = (int)register.R.GetBitsValue(0, 0);
                        break;
                    case 0x32:
                        // Registers 0x32–0x34 hold the red, green and blue current gain values,
                        // one per register, in V bits 7..5 through 7..0.
                        RCurrentGainErr = (byte)register.V.GetBitsValue(7, 0);
                        break;
                    case 0x33:
                        GCurrentGainErr = (byte)register.V.GetBitsValue(7, 0);
                        break;
                    case 0x34:
                        BCurrentGainErr = (byte)register.V.GetBitsValue(7, 0);
                        break;
                    // Numbers without a case, such as 0x12 or 0x17, change nothing beyond the
                    // three values refreshed before the switch.
                    default:
                        break;
                }
            }
            else
            {
                // Here only the R field is decoded from registers 0x00–0x1E. Green and blue come
                // from the G and B fields of the same layout repeated at offsets 0x1F and 0x1F *
                // 2. Example: the green coupling coefficient is case 0x04 + 0x1F = 0x23, which is
                // register Index 36.
                switch (index)
                {
                    case 0x00:
                        // Cases 0x00, 0x01 and 0x04 are not repeated per block, so all three
                        // channels' smoothing levels still come from the base block.
                        if (!GrayOptGradeEquals0)//非灰阶0的寄存器
                            GammaSmoothEnableR = true;
                        else//灰阶0的寄存器
                            GammaSmoothEnableR = register.V.GetBitsValue(15, 7) > 0;
                        RGammaSmoothingLevelToGrayLevelJumpingOptimization = (byte)register.V.GetBitsValue(15, 7);
                        break;
                    case 0x01:
                        if (!GrayOptGradeEquals0)//非灰阶0的寄存器
                            GammaSmoothEnableG = true;
                        else//灰阶0的寄存器
                            GammaSmoothEnableG = register.V.GetBitsValue(15, 7) > 0;
                        GGammaSmoothingLevelToGrayLevelJumpingOptimization = (byte)register.V.GetBitsValue(15, 7);
                        break;
                    case 0x02:
                        MaxOutputCurrentR = (byte)register.V.GetBitsValue(9, 7);
                        break;
                    case 0x03:
                        // In this layout only, register 0x03's V field picks the channel colour
                        // item. Its low byte plus one is compared with each item's Data converted
                        // to a byte, so a low byte of 2 selects the item whose Data is 3. A low
                        // byte of 255 can match nothing, because 256 is outside the byte range.
                        ChannelColorSetting = ChannelColorList.FirstOrDefault(s => Convert.ToByte(s.Data) == ((byte)register.V.GetBitsValue(15, 0) + 1));

                        if (RegisterList != null)
                        {
                            // The partner is register 0x15 of the red block; green and blue use
                            // 0x15 + 0x1F and 0x15 + 0x1F * 2 in their own cases below.
                            RShadowEliminationTime = (int)(register.R.GetBitsValue(3, 0) + (RegisterList[0x15].R.GetBitsValue(5, 4) << 4));
                        }
                        if (RegisterList != null)
                        {
                            RShadowEliminationMoment = (byte)(register.R.GetBitsValue(7, 4) + (RegisterList[0x15].R.GetBitsValue(7, 6) << 4));
                        }
                        break;
                    case 0x04:
                        // Only the red coefficient is read here; green and blue come from 0x04 +
                        // 0x1F and 0x04 + 0x1F * 2.
                        CouplingCoefficientR = (byte)register.R.GetBitsValue(7, 3);
                        if (!GrayOptGradeEquals0)//非灰阶0的寄存器
                            GammaSmoothEnableB = true;
                        else//灰阶0的寄存器
                            GammaSmoothEnableB = register.V.GetBitsValue(15, 7) > 0;
                        BGammaSmoothingLevelToGrayLevelJumpingOptimization = (byte)register.V.GetBitsValue(15, 7);
                        break;
                    case 0x05:
                        Ireferr = (int)register.V.GetBitsValue(14, 9);
                        Iref = (byte)register.R.GetBitsValue(14, 9);
                        break;
                    case 0x07:
                        IsExternalResistor = (int)register.V.GetBitsValue(15, 15);
                        CoupledOptimization1R = (int)register.R.GetBitsValue(4, 0);
                        // The V-field values (resistor gains, Ireferr and Iref, inflection
                        // voltages, maximum output current) are decoded only from the base block.
                        RResistorGain = (byte)register.V.GetBitsValue(7, 0);
                        IsExternalResistorItem = IsExternalResistor_ItemSource.FirstOrDefault(e => e.Key == IsExternalResistor);
                        if (RegisterList != null)
                        {
                            RChannelOpenSpeed = (byte)((RegisterList[0x0A].R.GetBitsValue(2, 2) << 2) + register.R.GetBitsValue(6, 5));
                        }
                        break;
                    case 0x08:
                        LowGrayDisplayEnhanceR = (register.R.GetBitsValue(0, 0)) == 1;
                        RLowGreyPittingOptimization = (int)register.R.GetBitsValue(2, 1);
                        RShadowEliminationLevelEnable = register.R.GetBitsValue(4, 4) != 0;
                        CouplingOptimizationEnableR = register.R.GetBitsValue(3, 3) != 0;
                        CouplingEnhanceModeR = (int)register.R.GetBitsValue(7, 6);
                        LowGrayDisplayEnhanceR = (register.R.GetBitsValue(0, 0)) == 1;
                        GResistorGain = (byte)register.V.GetBitsValue(7, 0);
                        break;
                    case 0x09:
                        RConstantCurrentOutputInflectionPointGrade = (byte)register.R.GetBitsValue(7, 5);
                        RShadowEliminationLevel = (int)register.R.GetBitsValue(4, 0);
                        BResistorGain = (byte)register.V.GetBitsValue(7, 0);
                        break;
                    case 0x0A:
                        // Energy saving and the failure-LED switch come only from the red block's
                        // register 0x0A; 0x0A + 0x1F and 0x0A + 0x1F * 2 update only the open
                        // speeds.
                        int temp = (int)register.R.GetBitsValue(5, 4);
                        if (temp == 0)
                        {
                            BlackScreenEnergySavingEnable = false;
                            BlackScreenEnergySavingContraryEnable = true;
                            BlackScreenEnergySaving = 0;
                            BlackScreenEnergySavingItem = BlackScreenEnergySaving_ItemSource.FirstOrDefault(e => e.Key == BlackScreenEnergySaving);
                        }
                        else
                        {
                            BlackScreenEnergySavingEnable = true;
                            BlackScreenEnergySavingContraryEnable = false;
                            BlackScreenEnergySaving = temp - 1;
                            BlackScreenEnergySavingItem = BlackScreenEnergySaving_ItemSource.FirstOrDefault(e => e.Key == BlackScreenEnergySaving);
                        }
                        if (RegisterList != null)
                        {
                            // The open-speed partners stay inside the red block (0x07 and 0x0E),
                            // just as the G and B cases pair with registers in their own blocks.
                            RChannelOpenSpeed = (byte)((register.R.GetBitsValue(2, 2) << 2) + RegisterList[0x07].R.GetBitsValue(6, 5));
                            RChannelOpenSpeedEnhanced = (byte)(register.R.GetBitsValue(3, 3) + (RegisterList[0x0E].R.GetBitsValue(0, 0) << 1));
                        }
                        FailureLEDEliminationEn = register.R.GetBitsValue(1, 1) == 1;
                        // The switch is copied to each ListTransfer panel the same way as in the
                        // colour-temperature branch.
                        if (ListTransfer != null)
                        {
                            for (int i = 0; i < ListTransfer.Count; i++)
                            {
                                var panel = ListTransfer[i].UC_Resister;
                                UC_DP3378S_ExtendViewModel extendViewModel = (UC_DP3378S_ExtendViewModel)panel.DataContext;
                                extendViewModel.FailureLEDEliminationEn = FailureLEDEliminationEn;
                            }
                        }
                        break;
                    case 0x0B:
                        CouplingModeR = (byte)register.R.GetBitsValue(7, 6);
                        CouplingOptimizationGradeEnableR = register.R.GetBitsValue(5, 5) == 1;//耦合优化等级使能
                        CouplingOptimizationGradeR = (byte)register.R.GetBitsValue(4, 0);//耦合优化等级
                        break;
                    case 0x0C:
                        CoupledOptimization2R = (byte)register.R.GetBitsValue(4, 0);//耦合优化2
                        CoupledOptimization2EnabledR = (register.R.GetBitsValue(5, 5) == 1);//耦合优化2使能
                        break;
                    case 0x0D:
                        RInflectionVoltageErr = (byte)register.V.GetBitsValue(7, 5);
                        break;
                    case 0x0E:
                        if (RegisterList != null)
                        {
                            RChannelOpenSpeedEnhanced = (byte)(RegisterList[0x0A].R.GetBitsValue(3, 3) + (register.R.GetBitsValue(0, 0) << 1));
                            GInflectionVoltageErr = (byte)register.V.GetBitsValue(7, 5);
                        }
                        break;
                    case 0x0F:
                        CoupledOptimization1EnableR = register.R.GetBitsValue(7, 7) == 1;
                        BInflectionVoltageErr = (byte)register.V.GetBitsValue(7, 5);
                        break;
                    case 0x10:
                        GammaSmoothnessLowSync = register.V.GetBitsValue(0, 0) == 1;//Gamma映射平滑化低电平同步
                        break;
                    case 0x11:
                        GrayLevelR1 = (int)register.R.GetBitsValue(5, 0);
                        break;
                    case 0x13:
                        if (RegisterList != null)
                            RGammaSmoothingLevelLow = GetGammaSmoothingLow((byte)register.R.GetBitsValue(7, 0), STEPR);
                        break;
                    case 0x14:
                        GrayLevelR2 = (int)register.R.GetBitsValue(3, 3);
                        break;
                    case 0x15:
                        if (RegisterList != null)
                        {
                            // Red-block mirror of case 0x03.
                            RShadowEliminationTime = (byte)((register.R.GetBitsValue(5, 4) << 4) + RegisterList[0x03].R.GetBitsValue(3, 0));
                        }
                        if (RegisterList != null)
                        {
                            RShadowEliminationMoment = (byte)((register.R.GetBitsValue(7, 6) << 4) + RegisterList[0x03].R.GetBitsValue(7, 4));
                        }
                        GrayLevelR3 = (int)register.R.GetBitsValue(2, 2);
                        // Only the red block's register 0x15 sets GrayOptGradeEquals0; its G and B
                        // copies do not.
                        GrayOptGradeEquals0 = register.R.GetBitsValue(3, 3) == 0;
                        break;
                    case 0x16:
                        GrayLevelR4 = (int)register.R.GetBitsValue(4, 4);
                        break;
                    case 0x18://色温色阶使能，值=0时为色温关闭，值=1时为色温开启
                        // As in the other branch, this affects only the layout chosen on the next
                        // call.
                        ColorTemperatureEnable = register.R.GetBitsValue(6, 6) == 1;
                        break;
                    case 0x1E:
                        NoInterCurrentLimiting = (int)register.R.GetBitsValue(0, 0);
                        break;
                    // Green copy of register 0x03 (34). Its high bits come from 0x15 + 0x1F (52),
                    // not from the red block's 0x15.
                    case 0x03 + 0x1F:
                        if (RegisterList != null)
                        {
                            GShadowEliminationTime = (int)(register.G.GetBitsValue(3, 0) + (RegisterList[0x15 + 0x1F].G.GetBitsValue(5, 4) << 4));
                        }
                        if (RegisterList != null)
                        {
                            GShadowEliminationMoment = (byte)(register.G.GetBitsValue(7, 4) + (RegisterList[0x15 + 0x1F].G.GetBitsValue(7, 6) << 4));
                        }
                        break;
                    // Blue copy of register 0x03 (65). Its partner 0x15 + 0x1F * 2 (83) is the
                    // highest RegisterList position read in this method.
                    case 0x03 + 0x1F * 2:
                        if (RegisterList != null)
                        {
                            BShadowEliminationTime = (int)(register.B.GetBitsValue(3, 0) + (RegisterList[0x15 + 0x1F * 2].B.GetBitsValue(5, 4) << 4));
                        }
                        if (RegisterList != null)
                        {
                            BShadowEliminationMoment = (byte)(register.B.GetBitsValue(7, 4) + (RegisterList[0x15 + 0x1F * 2].B.GetBitsValue(7, 6) << 4));
                        }
                        break;

                    // Each block's copy of 0x04 carries only its own channel's coupling
                    // coefficient.
                    case 0x04 + 0x1F:
                        CouplingCoefficientG = (byte)register.G.GetBitsValue(7, 3);
                        break;
                    case 0x04 + 0x1F * 2:
                        CouplingCoefficientB = (byte)register.B.GetBitsValue(7, 3);
                        break;
                    case 0x07 + 0x1F:

                        // Green copy of register 0x07: only the 5-bit coupled optimisation level
                        // and the low two open-speed bits are read, while the high bit comes from
                        // 0x0A + 0x1F.
                        CoupledOptimization1G = (int)register.G.GetBitsValue(4, 0);
                        if (RegisterList != null)
                        {
                            GChannelOpenSpeed = (byte)((RegisterList[0x0A + 0x1F].G.GetBitsValue(2, 2) << 2) + register.G.GetBitsValue(6, 5));
                        }
                        break;
                    case 0x07 + 0x1F * 2:

                        // Blue copy of register 0x07, paired with 0x0A + 0x1F * 2 for the
                        // open-speed high bit.
                        CoupledOptimization1B = (int)register.B.GetBitsValue(4, 0);
                        if (RegisterList != null)
                        {
                            BChannelOpenSpeed = (byte)((RegisterList[0x0A + 0x1F * 2].B.GetBitsValue(2, 2) << 2) + register.B.GetBitsValue(6, 5));
                        }
                        break;
                    case 0x08 + 0x1F:
                        // Green copy of register 0x08 with the same bit layout; no resistor gain
                        // is read from it.
                        LowGrayDisplayEnhanceG = (register.G.GetBitsValue(0, 0)) == 1;
                        GLowGreyPittingOptimization = (int)register.G.GetBitsValue(2, 1);
                        GShadowEliminationLevelEnable = register.G.GetBitsValue(4, 4) != 0;
                        CouplingOptimizationEnableG = register.G.GetBitsValue(3, 3) != 0;
                        CouplingEnhanceModeG = (int)register.G.GetBitsValue(7, 6);
                        LowGrayDisplayEnhanceG = (register.G.GetBitsValue(0, 0)) == 1;
                        break;
                    case 0x08 + 0x1F * 2:
                        LowGrayDisplayEnhanceB = (register.B.GetBitsValue(0, 0)) == 1;
                        BLowGreyPittingOptimization = (int)register.B.GetBitsValue(2, 1);
                        BShadowEliminationLevelEnable = register.B.GetBitsValue(4, 4) != 0;
                        CouplingOptimizationEnableB = register.B.GetBitsValue(3, 3) != 0;
                        CouplingEnhanceModeB = (int)register.B.GetBitsValue(7, 6);
                        LowGrayDisplayEnhanceB = (register.B.GetBitsValue(0, 0)) == 1;
                        break;
                    case 0x09 + 0x1F:
                        // Green copy of register 0x09: the inflection-point grade and shadow
                        // elimination level only.
                        GConstantCurrentOutputInflectionPointGrade = (byte)register.G.GetBitsValue(7, 5);
                        GShadowEliminationLevel = (int)register.G.GetBitsValue(4, 0);
                        break;
                    case 0x09 + 0x1F * 2:
                        BConstantCurrentOutputInflectionPointGrade = (byte)register.B.GetBitsValue(7, 5);
                        BShadowEliminationLevel = (int)register.B.GetBitsValue(4, 0);
                        break;
                    // Green copy of 0x0A: only the open-speed high bit (bit 2) and the enhanced
                    // low bit (bit 3) are used, paired with 0x07 + 0x1F and 0x0E + 0x1F.
                    case 0x0A + 0x1F:
                        if (RegisterList != null)
                        {
                            GChannelOpenSpeed = (byte)((register.G.GetBitsValue(2, 2) << 2) + RegisterList[0x07 + 0x1F].G.GetBitsValue(6, 5));
                            GChannelOpenSpeedEnhanced = (byte)(register.G.GetBitsValue(3, 3) + (RegisterList[0x0E + 0x1F].G.GetBitsValue(0, 0) << 1));
                        }
                        break;
                    case 0x0A + 0x1F * 2:
                        if (RegisterList != null)
                        {
                            BChannelOpenSpeed = (byte)((register.B.GetBitsValue(2, 2) << 2) + RegisterList[0x07 + 0x1F * 2].B.GetBitsValue(6, 5));
                            BChannelOpenSpeedEnhanced = (byte)(register.B.GetBitsValue(3, 3) + (RegisterList[0x0E + 0x1F * 2].B.GetBitsValue(0, 0) << 1));
                        }
                        break;
                    case 0x0B + 0x1F:
                        CouplingModeG = (byte)register.G.GetBitsValue(7, 6);
                        CouplingOptimizationGradeEnableG = register.G.GetBitsValue(5, 5) == 1;//耦合优化等级使能
                        CouplingOptimizationGradeG = (byte)register.G.GetBitsValue(4, 0);//耦合优化等级
                        break;
                    case 0x0B + 0x1F * 2:
                        CouplingModeB = (byte)register.B.GetBitsValue(7, 6);
                        CouplingOptimizationGradeEnableB = register.B.GetBitsValue(5, 5) == 1;//耦合优化等级使能
                        CouplingOptimizationGradeB = (byte)register.B.GetBitsValue(4, 0);//耦合优化等级
                        break;
                    case 0x0C + 0x1F:
                        CoupledOptimization2G = (byte)register.G.GetBitsValue(4, 0);//耦合优化2
                        CoupledOptimization2EnabledG = (register.G.GetBitsValue(5, 5) == 1);//耦合优化2使能
                        break;
                    case 0x0C + 0x1F * 2:
                        CoupledOptimization2B = (byte)register.B.GetBitsValue(4, 0);//耦合优化2
                        CoupledOptimization2EnabledB = (register.B.GetBitsValue(5, 5) == 1);//耦合优化2使能
                        break;
                    case 0x0E + 0x1F:
                        if (RegisterList != null)
                        {
                            // Mirror of case 0x0A + 0x1F: bit 0 here becomes bit 1 of the green
                            // enhanced open speed.
                            GChannelOpenSpeedEnhanced = (byte)(RegisterList[0x0A + 0x1F].G.GetBitsValue(3, 3) + (register.G.GetBitsValue(0, 0) << 1));
                        }
                        break;
                    case 0x0E + 0x1F * 2:
                        if (RegisterList != null)
                        {
                            BChannelOpenSpeedEnhanced = (byte)(RegisterList[0x0A + 0x1F * 2].B.GetBitsValue(3, 3) + (register.B.GetBitsValue(0, 0) << 1));
                        }
                        break;
                    case 0x0F + 0x1F:
                        CoupledOptimization1EnableG = register.G.GetBitsValue(7, 7) == 1;
                        break;
                    case 0x0F + 0x1F * 2:
                        CoupledOptimization1EnableB = register.B.GetBitsValue(7, 7) == 1;
                        break;
                    case 0x11 + 0x1F:
                        GrayLevelG1 = (int)register.G.GetBitsValue(5, 0);
                        break;
                    case 0x11 + 0x1F * 2:
                        GrayLevelB1 = (int)register.B.GetBitsValue(5, 0);
                        break;
                    // 0x13 + 0x1F equals 0x32, the number of the red current gain register, so
                    // this one case decodes both the green gamma smoothing low level from G and
                    // RCurrentGainErr from V. C# forbids a repeated case label, so 0x32–0x34 are
                    // handled inside these cases in this branch.
                    case 0x13 + 0x1F:
                        if (RegisterList != null)
                            GGammaSmoothingLevelLow = GetGammaSmoothingLow((byte)register.G.GetBitsValue(7, 0), STEPG);
                        RCurrentGainErr = (byte)register.V.GetBitsValue(7, 0);
                        break;
                    case 0x13 + 0x1F * 2:
                        if (RegisterList != null)
                            BGammaSmoothingLevelLow = GetGammaSmoothingLow((byte)register.B.GetBitsValue(7, 0), STEPB);
                        break;
                    // 0x14 + 0x1F equals 0x33, so the green current gain value is decoded here
                    // alongside GrayLevelG2.
                    case 0x14 + 0x1F:
                        GrayLevelG2 = (int)register.G.GetBitsValue(3, 3);
                        GCurrentGainErr = (byte)register.V.GetBitsValue(7, 0);
                        break;
                    case 0x14 + 0x1F * 2:
                        GrayLevelB2 = (int)register.B.GetBitsValue(3, 3);
                        break;
                    // 0x15 + 0x1F equals 0x34. Besides the green half of time and moment and
                    // GrayLevelG3, this register yields BCurrentGainErr; it leaves
                    // GrayOptGradeEquals0 unchanged.
                    case 0x15 + 0x1F:
                        if (RegisterList != null)
                        {
                            GShadowEliminationTime = (byte)((register.G.GetBitsValue(5, 4) << 4) + RegisterList[0x03 + 0x1F].G.GetBitsValue(3, 0));
                        }
                        if (RegisterList != null)
                        {
                            GShadowEliminationMoment = (byte)((register.G.GetBitsValue(7, 6) << 4) + RegisterList[0x03 + 0x1F].G.GetBitsValue(7, 4));
                        }
                        GrayLevelG3 = (int)register.G.GetBitsValue(2, 2);
                        BCurrentGainErr = (byte)register.V.GetBitsValue(7, 0);
                        break;
                    // Blue copy of register 0x15 (83), paired with 0x03 + 0x1F * 2 for the low
                    // nibbles.
                    case 0x15 + 0x1F * 2:
                        if (RegisterList != null)
                        {
                            BShadowEliminationTime = (byte)((register.B.GetBitsValue(5, 4) << 4) + RegisterList[0x03 + 0x1F * 2].B.GetBitsValue(3, 0));
                        }
                        if (RegisterList != null)
                        {
                            BShadowEliminationMoment = (byte)((register.B.GetBitsValue(7, 6) << 4) + RegisterList[0x03 + 0x1F * 2].B.GetBitsValue(7, 4));
                        }
                        GrayLevelB3 = (int)register.B.GetBitsValue(2, 2);
                        break;
                    // The green and blue copies of 0x16 each hold a single GrayLevel4 bit in bit
                    // 4.
                    case 0x16 + 0x1F:
                        GrayLevelG4 = (int)register.G.GetBitsValue(4, 4);
                        break;
                    case 0x16 + 0x1F * 2:
                        GrayLevelB4 = (int)register.B.GetBitsValue(4, 4);
                        break;
                    // Any other number, including 0x06 in this layout, changes nothing beyond the
                    // three values refreshed at the top.
                    default:
                        break;
                }
            }
        }
    }
}
