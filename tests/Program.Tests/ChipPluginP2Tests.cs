using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ChipCommon.Interfaces;
using Common.Params;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Calculators of the chip plug-ins 022 (CFD455J_ND), 039 (XM18160G), 026 (DP3365SCBB) and
    /// 025 (DP3375S), each loaded from its own assembly in out/Resource/ChipLib/&lt;chip&gt;_Dic the
    /// way ChipFactoryHelper loads it.
    /// </summary>
    public class ChipPluginP2Tests
    {
        private static IUpdateCapability Caculator(string chip, string type)
        {
            return (IUpdateCapability)Activator.CreateInstance(ChipPlugin.Load(chip).GetType(type), true);
        }

        /// <summary>A card as the reading code makes one: 16 scans, 8-tick DCLK, 320 shift units, 4 µs blank preset, 32 ns blank.</summary>
        private static ReceiverCard Card(int registerGroups) => ChipPlugin.Card(registerGroups);

        private static void SetRgb(ReceiverCard card, int group, uint value)
        {
            RegValueGroup g = card.ConstData.ChipRegisterGroups[group];
            g.Red = value;
            g.Green = value;
            g.Blue = value;
        }

        // ---------------------------------------------------------------- 022 CFD455J_ND

        private const string Cfd455j = "Chip_CFD455J_ND_Pro.SupportFrequency2_1.Chip_CFD455J_ND_Caculator";

        [Fact]
        public void Cfd455j_calculator_gives_the_figures_of_its_formulas_at_60_and_120_Hz()
        {
            IUpdateCapability caculator = Caculator("CFD455J_ND", Cfd455j);
            ReceiverCard card = Card(6);

            // Worked by hand, all registers 0: M = N = 1, 2 sub-fields, no grey enhance, no low-grey optimize.
            // Field ticks 125·(1000/60 − 0.1)·1000 = 2 070 833; DCLK units ⌊((that − (47+320+2)·8)/16 − 16)/128⌋ = 1009.
            // GCLK units per scan ⌈520·N/M⌉ = 520; refreshes ⌊(125·(1000/60 − 0.004 − 0.1)·1000 − (16 + 40)·8)
            // / ((520 + 32/8)·16·8 + 16)⌋ = ⌊30.85⌋ = 30; GCLK units ⌊((2 069 885/30 − 16)/16/8) − 4⌋ = 534;
            // efficiency 512·16·30·8·8/(1000/60·10⁶) = 0.9437; grey max 30·512 − 1 = 15359 → 14 bits, 16383.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 60f));
            var figures = card.ConstData.CapabilityParam;
            Assert.Equal(320u, figures.ShiftUnitCount);
            Assert.Equal(1009u, figures.TotalUnitCount);
            Assert.Equal(520u, figures.GclkCountPerScan);
            Assert.Equal(30u, figures.RefNumPerVs);
            Assert.Equal(534u, figures.TotalGclkUintCountPerScan);
            Assert.Equal(0.9437, figures.BrightEfficiency, 3);
            Assert.Equal(14u, figures.GrayDepth);
            Assert.Equal(16383u, figures.MaxGamma);
            Assert.Equal(8u, figures.GclkUnitCycle);

            // At 120 Hz half the field: 500 DCLK units, ⌊15.33⌋ = 15 refreshes, 531 GCLK units,
            // the same efficiency, 15·512 − 1 = 7679 → 13 bits, 8191.
            caculator.UpdateCapability<ModuleChipType>(card, 120f);
            Assert.Equal(500u, figures.TotalUnitCount);
            Assert.Equal(15u, figures.RefNumPerVs);
            Assert.Equal(531u, figures.TotalGclkUintCountPerScan);
            Assert.Equal(0.9437, figures.BrightEfficiency, 3);
            Assert.Equal(13u, figures.GrayDepth);
            Assert.Equal(8191u, figures.MaxGamma);
        }

        [Fact]
        public void Cfd455j_pll_and_sub_field_registers_change_the_grey_clock_count()
        {
            ReceiverCard card = Card(6);
            // Register 4: M (bits 3..0) = 1 → M = 2, N (bits 7..6) = 2 → N = 3; register 0 bits 13..12 = 1 → 4 sub-fields.
            card.ConstData.ChipRegisterGroups[4].Red = 1u | (2u << 6);
            card.ConstData.ChipRegisterGroups[0].Red = 1u << 12;
            Caculator("CFD455J_ND", Cfd455j).UpdateCapability<ModuleChipType>(card, 60f);
            var figures = card.ConstData.CapabilityParam;
            // ⌈264·3/2⌉ = 396 GCLK units; MN40 ⌈40·3/2⌉ = 60, so refreshes ⌊(2 070 333 − (16 + 60)·8)
            // / ((396 + 4)·128 + 16)⌋ = 40. Bit 0 of register 4 is also the low-grey optimize flag:
            // the refreshes are kept even (40) and the grey max halved, (40·256 − 1)/2 = 5119 → 13 bits.
            Assert.Equal(396u, figures.GclkCountPerScan);
            Assert.Equal(40u, figures.RefNumPerVs);
            Assert.Equal(13u, figures.GrayDepth);
            Assert.Equal(8191u, figures.MaxGamma);
        }

        [Fact]
        public void Cfd455j_calculator_refuses_a_call_without_frame_rate_and_reads_no_registers_from_a_short_group_list()
        {
            IUpdateCapability caculator = Caculator("CFD455J_ND", Cfd455j);
            ReceiverCard card = Card(6);
            Assert.Null(caculator.UpdateCapability<ModuleChipType>(card));
            Assert.Equal(0u, card.ConstData.CapabilityParam.RefNumPerVs);

            // Fewer than six register groups: the PLL and sub-field fields are not read (M = N = 1, 2 sub-fields),
            // even where the groups present hold other values.
            ReceiverCard shortCard = Card(2);
            shortCard.ConstData.ChipRegisterGroups[0].Red = 3u << 12;
            caculator.UpdateCapability<ModuleChipType>(shortCard, 60f);
            Assert.Equal(520u, shortCard.ConstData.CapabilityParam.GclkCountPerScan);
            Assert.Equal(30u, shortCard.ConstData.CapabilityParam.RefNumPerVs);
        }

        // ---------------------------------------------------------------- 039 XM18160G

        private const string Xm18160g = "Chip_XM18160G_Pro.SupportFrequency2_1.Chip_XM18160G_Caculator";

        /// <summary>GCLK p = n = 4 (ratio 1), line GCLK register 255 (256 GCLKs), selected refresh register 61.</summary>
        private static ReceiverCard XmCard()
        {
            ReceiverCard card = Card(27);
            SetRgb(card, 2, 4);    // GclkP, group 3 bits 4..0
            SetRgb(card, 3, 4);    // GclkM (n), group 4 bits 6..0
            SetRgb(card, 6, 255);  // Line GCLK low 8 bits, group 7 (high 2 bits in group 6 stay 0)
            SetRgb(card, 9, 61);   // SelectedRefNumCount, group 10
            return card;
        }

        [Fact]
        public void Xm18160g_calculator_gives_the_figures_of_its_formulas_at_60_and_120_Hz()
        {
            IUpdateCapability caculator = Caculator("XM18160G", Xm18160g);
            ReceiverCard card = XmCard();

            // Worked by hand: field ticks 125·(1000/60 − 0.1)·1000 = 2 070 833; fixed part (110 + 320·5 + 2)·8 = 13 696;
            // DCLK units ⌊((2 070 833 − 13 696)/16 − 16)/(16·8)⌋ = 1004.
            // GCLK units per scan round((0 + 255 + 0)·4/4) = 255; refreshes (visible selection off)
            // ⌊(125·(1000/60 − 0.004 − 0.1)·1000 − 13 696)/((255 + 4)·8·16 + 16)⌋ = ⌊62.007⌋ = 62;
            // GCLK units ⌊(2 070 333 − 13 696 − 62·16 − 4·(16·62 + 1)·8)/((16·62 + 1)·8)⌋ = 254;
            // efficiency 256·1·16·62·8·8/(1000/60·10⁶) = 0.9752; grey max (61 + 1)·(255 − 10)·1 − 1 = 15189 → 14 bits.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 60f));
            var figures = card.ConstData.CapabilityParam;
            Assert.Equal(1004u, figures.TotalUnitCount);
            Assert.Equal(255u, figures.GclkCountPerScan);
            Assert.Equal(62u, figures.RefNumPerVs);
            Assert.Equal(254u, figures.TotalGclkUintCountPerScan);
            Assert.Equal(0.9752, figures.BrightEfficiency, 3);
            Assert.Equal(15189u, figures.MaxGamma);
            Assert.Equal(14u, figures.GrayDepth);
            Assert.Equal(8u, figures.GclkUnitCycle);

            // At 120 Hz: 495 DCLK units, ⌊30.60⌋ = 30 refreshes, 259 GCLK units, efficiency 0.9437;
            // the grey maximum follows the registers, not the frame rate.
            caculator.UpdateCapability<ModuleChipType>(card, 120f);
            Assert.Equal(495u, figures.TotalUnitCount);
            Assert.Equal(30u, figures.RefNumPerVs);
            Assert.Equal(259u, figures.TotalGclkUintCountPerScan);
            Assert.Equal(0.9437, figures.BrightEfficiency, 3);
            Assert.Equal(15189u, figures.MaxGamma);
        }

        [Fact]
        public void Xm18160g_visible_refresh_selection_is_used_within_the_maximum_and_falls_back_beyond_it()
        {
            IUpdateCapability caculator = Caculator("XM18160G", Xm18160g);
            ReceiverCard card = XmCard();
            card.ConstData.ChipRegisterGroups[0].Red = 1u << 10; // VisualRefreshRateSelect on
            SetRgb(card, 9, 39);                                  // 40 refreshes selected
            caculator.UpdateCapability<ModuleChipType>(card, 60f);
            var figures = card.ConstData.CapabilityParam;
            // 40 of at most 62: GCLK units ⌊(2 070 333 − 13 696 − 640 − 4·641·8)/(641·8)⌋ = 396,
            // efficiency 256·16·40·64/(1000/60·10⁶) = 0.6291, grey max 40·245 − 1 = 9799 → 14 bits.
            Assert.Equal(40u, figures.RefNumPerVs);
            Assert.Equal(396u, figures.TotalGclkUintCountPerScan);
            Assert.Equal(0.6291, figures.BrightEfficiency, 3);
            Assert.Equal(9799u, figures.MaxGamma);
            Assert.Equal(14u, figures.GrayDepth);

            // 100 selected is beyond the 62 that fit: the maximum is used.
            SetRgb(card, 9, 99);
            caculator.UpdateCapability<ModuleChipType>(card, 60f);
            Assert.Equal(62u, figures.RefNumPerVs);
        }

        [Fact]
        public void Xm18160g_p615_scan_card_gets_the_oe_extension_times()
        {
            bool before = ConstFunctionList.Instance.IsSupportScanP615;
            try
            {
                ConstFunctionList.Instance.IsSupportScanP615 = true;
                ReceiverCard card = XmCard();
                Caculator("XM18160G", Xm18160g).UpdateCapability<ModuleChipType>(card, 60f);
                // T1 = (2 070 833 − 21·8 − ((4 + 254)·8·16 + 16)·62)/(16·62·8) = 2.7955:
                // scan extension ⌊T1⌋·8 = 16, data extension ⌊0.7955·16⌋·8 = 96.
                Assert.Equal((ushort)16, card.ConstData.CapabilityParam.OeScanExternTime);
                Assert.Equal((ushort)96, card.ConstData.CapabilityParam.OeRefExternTime);
            }
            finally
            {
                ConstFunctionList.Instance.IsSupportScanP615 = before;
            }
        }

        [Fact]
        public void Xm18160g_calculator_refuses_a_call_without_frame_rate_and_a_zero_gclk_divider_gives_no_grey_clocks_per_scan()
        {
            IUpdateCapability caculator = Caculator("XM18160G", Xm18160g);
            ReceiverCard card = XmCard();
            Assert.Null(caculator.UpdateCapability<ModuleChipType>(card));
            Assert.Equal(0u, card.ConstData.CapabilityParam.RefNumPerVs);

            // n = 0 in the registers: the GCLK units per scan are 0, so only the 4 blank units of
            // each scan count and the refreshes reach the 128 cap.
            SetRgb(card, 3, 0);
            caculator.UpdateCapability<ModuleChipType>(card, 60f);
            Assert.Equal(0u, card.ConstData.CapabilityParam.GclkCountPerScan);
            Assert.Equal(128u, card.ConstData.CapabilityParam.RefNumPerVs);
        }
    
        [Fact]
        public void Xm18160g_smart_setting_fills_the_module_figures_and_writes_the_scan_count_register()
        {
            Type smart = ChipPlugin.Load("XM18160G").GetType("Chip_XM18160G_Pro.SmartSettings.Chip_XM18160G_AutoSetProperty");
            MethodInfo fill = smart.GetMethod("FilledModuleInfoToScanBoardProperty");

            ReceiverCard noModules = XmCard();
            noModules.ConstData.CabinetConstructionInfo.ModuleInfos = new ModuleInfo[0];
            Assert.False((bool)fill.Invoke(null, new object[] { noModules }));

            ReceiverCard card = XmCard();
            card.ConstData.CapabilityParam.ShiftUnitCount = 960;
            Assert.True((bool)fill.Invoke(null, new object[] { card }));
            Assert.Equal(16, card.VarData.LogicalDataGroupCount);
            Assert.Equal(320u, card.ConstData.CapabilityParam.ShiftUnitCount);
            Assert.Equal(5, card.ConstData.CapabilityParam.AddrExtend);
            // At 20 Hz ⌊(125·(50 − 0.104)·1000 − 13 696)/33 168⌋ = 187 refreshes fit: capped at 128.
            Assert.Equal(128u, card.ConstData.CapabilityParam.RefNumPerVs);
            // Scan count 16 in bits 5..0 of group 9, every colour and V.
            Assert.Equal(16u, card.ConstData.ChipRegisterGroups[8].Red);
            Assert.Equal(16u, card.ConstData.ChipRegisterGroups[8].VRed);
        }

        // ---------------------------------------------------------------- 026 DP3365SCBB, 025 DP3375S (Chip_DP_CaculatorBase)

        private const string Dp3365scbb = "Chip_DP3365SCBB_Pro.SupportFrequency2_1.Chip_DP3365SCBB_Caculator";
        private const string Dp3375s = "Chip_DP3375S_Pro.SupportFrequency2_1.Chip_DP3375S_Caculator";

        [Fact]
        public void Dp3365scbb_calculator_gives_the_figures_of_the_dp_formulas_at_60_and_120_Hz()
        {
            IUpdateCapability caculator = Caculator("DP3365SCBB", Dp3365scbb);
            ReceiverCard card = Card(0);

            // Worked by hand: 256 GCLKs per scan (the card names none), blank 32/8 = 4 DCLK cycles.
            // DCLK units ⌊((125·(1000/60 − 0.1)·1000 − 322·8)/16 − 16)/128⌋ = 1009;
            // useful ticks 125·(1000/60 − 0.004 − 0.1)·1000 − 320·8 = 2 067 773;
            // refreshes ⌊2 067 773/((256 + 4)·16·8 + 16)⌋ = ⌊62.10⌋ = 62; GCLK units ⌊(2 067 773/62 − 16)/16/8 − 4⌋ = 256;
            // efficiency 256·16·62·8·8/(1000/60·10⁶) = 0.9752; grey levels 62·256 = 15872 → 14 bits, max 15871.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 60f, false, null));
            var figures = card.ConstData.CapabilityParam;
            Assert.Equal(1009u, figures.TotalUnitCount);
            Assert.Equal(256u, figures.GclkCountPerScan);
            Assert.Equal(62u, figures.RefNumPerVs);
            Assert.Equal(256u, figures.TotalGclkUintCountPerScan);
            Assert.Equal(0.9752, figures.BrightEfficiency, 3);
            Assert.Equal(14u, figures.GrayDepth);
            Assert.Equal(15871u, figures.MaxGamma);

            // At 120 Hz: 501 DCLK units, ⌊30.82⌋ = 30 refreshes, ⌊(1 026 107/30 − 16)/128 − 4⌋ = 263 GCLK units,
            // efficiency 0.9437, 7680 levels → 13 bits, max 7679.
            caculator.UpdateCapability<ModuleChipType>(card, 120f, false, null);
            Assert.Equal(501u, figures.TotalUnitCount);
            Assert.Equal(30u, figures.RefNumPerVs);
            Assert.Equal(263u, figures.TotalGclkUintCountPerScan);
            Assert.Equal(0.9437, figures.BrightEfficiency, 3);
            Assert.Equal(13u, figures.GrayDepth);
            Assert.Equal(7679u, figures.MaxGamma);

            // Slowest DCLK for 60 Hz: 320 + 16·16·320 + 2·16 = 82 272 DCLKs in (1000/60 − 0.1)·10⁶ ns,
            // 1000/201.4 = 4.97 MHz (what 013's capability compares its DCLK choice with).
            MethodInfo dclkMin = caculator.GetType().GetMethod("GetDclkFreMin");
            Assert.Equal(4.97, (double)dclkMin.Invoke(caculator, new object[] { card, 60f }));
        }

        [Fact]
        public void Dp3375s_calculator_at_the_smart_setting_rates_20_as_the_plug_in_passes_it_and_60_Hz()
        {
            IUpdateCapability caculator = Caculator("DP3375S", Dp3375s);
            ReceiverCard card = Card(0);

            // Chip_DP3375S passes 20 as an int: ⌊(125·(50 − 0.104)·1000 − 2560)/33 296⌋ = ⌊187.24⌋ = 187 refreshes,
            // ⌊(6 234 440/187 − 16)/128 − 4⌋ = 256 GCLK units, 256·16·187·64/(50·10⁶) = 0.9804, 47 872 levels → 16 bits.
            Assert.Equal(true, caculator.UpdateCapability<bool>(card, 20, false, null));
            var figures = card.ConstData.CapabilityParam;
            Assert.Equal(187u, figures.RefNumPerVs);
            Assert.Equal(256u, figures.TotalGclkUintCountPerScan);
            Assert.Equal(0.9804, figures.BrightEfficiency, 3);
            Assert.Equal(16u, figures.GrayDepth);
            Assert.Equal(47871u, figures.MaxGamma);

            // At 60 Hz the figures of the DP3365SCBB case: 62 refreshes, 256 GCLK units, 14 bits.
            caculator.UpdateCapability<bool>(card, 60f, false, null);
            Assert.Equal(62u, figures.RefNumPerVs);
            Assert.Equal(256u, figures.TotalGclkUintCountPerScan);
            Assert.Equal(14u, figures.GrayDepth);
        }

        [Fact]
        public void Dp_calculator_refuses_a_frame_rate_out_of_range_or_a_card_without_modules()
        {
            IUpdateCapability caculator = Caculator("DP3365SCBB", Dp3365scbb);
            ReceiverCard card = Card(0);
            Assert.Null(caculator.UpdateCapability<ModuleChipType>(card));
            Assert.Null(caculator.UpdateCapability<ModuleChipType>(card, 0f, false, null));
            Assert.Null(caculator.UpdateCapability<ModuleChipType>(card, -60f, false, null));
            Assert.Equal(0u, card.ConstData.CapabilityParam.RefNumPerVs);

            ReceiverCard empty = Card(0);
            empty.ConstData.CabinetConstructionInfo.ModuleInfos = new ModuleInfo[0];
            Assert.Null(caculator.UpdateCapability<ModuleChipType>(empty, 60f, false, null));
        }

        [Fact]
        public void Dp_calculator_takes_the_cards_gclk_count_and_caps_the_refreshes_at_256()
        {
            IUpdateCapability caculator = Caculator("DP3375S", Dp3375s);
            ReceiverCard card = Card(0);
            // 64 GCLKs per scan named by the card at 20 Hz: ⌊6 234 440/((64 + 4)·128 + 16)⌋ = 714, stored as 256;
            // levels 256·64 = 16 384 → 14 bits.
            card.ConstData.CapabilityParam.GclkCountPerScan = 64;
            caculator.UpdateCapability<bool>(card, 20, false, null);
            Assert.Equal(64u, card.ConstData.CapabilityParam.GclkCountPerScan);
            Assert.Equal(256u, card.ConstData.CapabilityParam.RefNumPerVs);
            Assert.Equal(14u, card.ConstData.CapabilityParam.GrayDepth);
            Assert.Equal(16383u, card.ConstData.CapabilityParam.MaxGamma);
        }
    }
}
