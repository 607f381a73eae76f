using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ChipCommon.Interfaces;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Chip plug-ins 001 (ICND1088) and 017 (HX8066), each its own assembly in
    /// out/Resource/ChipLib/&lt;chip&gt;_Dic, loaded as the factory loads it; their calculators
    /// worked by hand for two frame rates, and the limits their code checks.
    /// </summary>
    public class ChipPluginP1Tests
    {
        /// <summary>
        /// A card as the reading code makes one: 16 scans, DCLK unit 8, CBB blank time 32,
        /// 4 µs blank preset, one module whose single data group carries <paramref name="points"/> points.
        /// </summary>
        private static ReceiverCard Card(int registerGroups, int points)
        {
            ReceiverCard card = new ReceiverCard();
            card.ConstData.CabinetConstructionInfo.ModuleInfos = new[]
            {
                new ModuleInfo
                {
                    ScanType = (ModuleScanType)16,
                    DataGroupCount = 1,
                    TotalPointInTable = points,
                    ModuleGroupInfoArr = new[] { new ModuleGroupInfo { DataGroupInCabinet = 0 } },
                },
            };
            card.ConstData.ChipRegisterGroups = Enumerable.Range(0, registerGroups).Select(i => new RegValueGroup()).ToArray();
            card.ConstData.CapabilityParam.DclkUnitCycle = 8;
            card.ConstData.CapabilityParam.BlankOptPreSet = 4;
            card.ConstData.DecodeParamCBB.BlankTime = 32;
            return card;
        }

        // ---- 001 ICND1088 ----

        private const string Icnd1088Caculator = "Chip_ICND1088_Pro.SupportFrequency2_1.Chip_ICND1088_Caculator";

        /// <summary>
        /// Registers: N 4 and RIN 2 (group 2: r = 4/2 = 2), DCS1 add 32 (group 4), wait 6 (group 6),
        /// load 4 (group 8), colour widths R 10 / G 12 / B 8 (groups 19, 28, 37); 96 points per group.
        /// </summary>
        private static ReceiverCard Icnd1088Card()
        {
            ReceiverCard card = Card(38, 96);
            RegValueGroup[] regs = card.ConstData.ChipRegisterGroups;
            regs[2].Red = (4u << 2) | 2u;
            regs[4].Red = 32;
            regs[6].Red = 6;
            regs[8].Red = 4;
            regs[19].Red = 10;
            regs[28].Red = 12;
            regs[37].Red = 8;
            return card;
        }

        [Fact]
        public void Icnd1088_calculator_gives_the_figures_of_its_formulas_at_60_and_120_Hz()
        {
            IUpdateCapability caculator = (IUpdateCapability)ChipPlugin.Create("ICND1088", Icnd1088Caculator);
            ReceiverCard card = Icnd1088Card();

            // Worked by hand at 60 Hz (field 16.667 ms, wait 0.1 ms, 16 scans, DCLK 8, r 2):
            // shift units ⌈96/6/3⌉·16 = 96; units per sub-field ⌊((125·16566.7 − (56 + 5·96)·8)/16 − 16)/128⌋ = 1008;
            // GCLK units per scan max over colours of (4 + w + 32·4 + 4·2 + 6)/2 + 4 → green (12) = 83;
            // load count max(32/8 − (3 + 4/2), 2) = 2; refreshes ⌊(2070833 − 22·8)/((83 + 2)·8·16)⌋ = 190;
            // GCLK units ⌊2070657/190/16/8 − 2⌋ − 2 = 81; efficiency (32·4/2)·16·190·8·8/(16.667·10⁶) = 0.7471;
            // max gamma 190·32·4·1 − 1 = 24319: 15 bits; GCLK unit cycle = DCLK unit cycle.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 60f));
            var figures = card.ConstData.CapabilityParam;
            Assert.Equal(96u, figures.ShiftUnitCount);
            Assert.Equal(1008u, figures.TotalUnitCount);
            Assert.Equal(83u, figures.GclkCountPerScan);
            Assert.Equal(190u, figures.RefNumPerVs);
            Assert.Equal(81u, (uint)figures.TotalGclkUintCountPerScan);
            Assert.Equal(0.7471, figures.BrightEfficiency, 3);
            Assert.Equal(24319u, figures.MaxGamma);
            Assert.Equal(15u, figures.GrayDepth);
            Assert.Equal(8u, figures.GclkUnitCycle);

            // At 120 Hz: 500 units, 94 refreshes, ⌊1028991/94/16/8 − 2⌋ − 2 = 81 GCLK units,
            // efficiency 64·16·94·64/(8.333·10⁶) = 0.7392, max gamma 94·128 − 1 = 12031: 14 bits.
            caculator.UpdateCapability<ModuleChipType>(card, 120f);
            Assert.Equal(500u, figures.TotalUnitCount);
            Assert.Equal(83u, figures.GclkCountPerScan);
            Assert.Equal(94u, figures.RefNumPerVs);
            Assert.Equal(81u, (uint)figures.TotalGclkUintCountPerScan);
            Assert.Equal(0.7392, figures.BrightEfficiency, 3);
            Assert.Equal(12031u, figures.MaxGamma);
            Assert.Equal(14u, figures.GrayDepth);
        }

        [Fact]
        public void Icnd1088_low_frame_rate_caps_refreshes_at_256_and_gamma_at_its_interval()
        {
            IUpdateCapability caculator = (IUpdateCapability)ChipPlugin.Create("ICND1088", Icnd1088Caculator);
            ReceiverCard card = Icnd1088Card();

            // 10 Hz would fit ⌊(125·99.9·1000 − 176)/10880⌋ = 1147 refreshes: held to 256,
            // max gamma 256·128·1 − 1 = 32767 (15 bits).
            caculator.UpdateCapability<ModuleChipType>(card, 10f);
            Assert.Equal(256u, card.ConstData.CapabilityParam.RefNumPerVs);
            Assert.Equal(32767u, card.ConstData.CapabilityParam.MaxGamma);
            Assert.Equal(15u, card.ConstData.CapabilityParam.GrayDepth);

            // Interval bit (group 5 bit 2) doubles it: 256·128·2 − 1 = 65535, 16 bits.
            card.ConstData.ChipRegisterGroups[5].Red = 1u << 2;
            caculator.UpdateCapability<ModuleChipType>(card, 10f);
            Assert.Equal(65535u, card.ConstData.CapabilityParam.MaxGamma);
            Assert.Equal(16u, card.ConstData.CapabilityParam.GrayDepth);
        }

        [Fact]
        public void Icnd1088_minimum_dclk_takes_a_missing_frame_rate_as_60_Hz()
        {
            object caculator = ChipPlugin.Create("ICND1088", Icnd1088Caculator);
            ReceiverCard card = Icnd1088Card();
            ((IUpdateCapability)caculator).UpdateCapability<ModuleChipType>(card, 60f);
            MethodInfo dclkMin = caculator.GetType().GetMethod("GetDclkFreMin", new[] { typeof(ReceiverCard), typeof(float) });

            double at60 = (double)dclkMin.Invoke(caculator, new object[] { card, 60f });
            // (10⁹/60 − 4000)/(54 + 5·96 + 18·16·96 + 16·2 + 2)/8 = 73.82; 1000/(73.82·8) = 1.69 MHz.
            Assert.Equal(1.69, at60, 2);
            Assert.Equal(at60, (double)dclkMin.Invoke(caculator, new object[] { card, 0f }));
            Assert.Equal(at60, (double)dclkMin.Invoke(caculator, new object[] { card, -5f }));
        }

        // ---- 017 HX8066 ----

        private const string Hx8066Caculator = "Chip_HX8066_Pro.SupportFrequency2_1.Chip_HX8066_Caculator";

        /// <summary>
        /// Registers: M 1, N 1, P 1 in group 8 (M 2, N 2, P 10: R = 10/4 = 2.5), refresh multiplier
        /// code 1 (×2) in group 4, phase adjust 3 in group 1; 250 points per group.
        /// </summary>
        private static ReceiverCard Hx8066Card()
        {
            ReceiverCard card = Card(16, 250);
            RegValueGroup[] regs = card.ConstData.ChipRegisterGroups;
            regs[8].Red = (1u << 6) | (1u << 4) | (1u << 1);
            regs[4].Red = 1u << 2;
            regs[1].Red = 3;
            return card;
        }

        [Fact]
        public void Hx8066_calculator_gives_the_figures_of_its_formulas_at_60_and_120_Hz()
        {
            IUpdateCapability caculator = (IUpdateCapability)ChipPlugin.Create("HX8066", Hx8066Caculator);
            ReceiverCard card = Hx8066Card();

            // Worked by hand at 60 Hz (field 16.667 ms, wait 0.1 ms, preset 0.004 ms, 16 scans, DCLK 8,
            // 16 channels): shift units ⌊250/16⌋·16 = 240; units per sub-field
            // ⌊((125·16566.7 − (48 + 240 + 2)·8)/16 − 16)/(16·8)⌋ = 1009; blank units ⌈32/8⌉ = 4;
            // GCLK units per scan ⌊(24 + 2·3 + 1024/2)/2.5 + 4⌋ = 220;
            // refreshes ⌊(125·16562.7 − (16 + 220 + 2)·8)/(220·8·16 + 2·8)⌋ = 73 (register 11 is 0, not valid);
            // GCLK units ⌊(2070333 − 18·8 − 73·16 − 4·(16·73 + 1)·8)/((16·73 + 1)·8)⌋ = 217;
            // efficiency 512·0.4·16·73·8·8/(16.667·10⁶) = 0.9186; max gamma 512·73 − 1 = 37375: 16 bits.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 60f));
            var figures = card.ConstData.CapabilityParam;
            Assert.Equal(8u, figures.GclkUnitCycle);
            Assert.Equal(240u, figures.ShiftUnitCount);
            Assert.Equal(1009u, figures.TotalUnitCount);
            Assert.Equal(220u, figures.GclkCountPerScan);
            Assert.Equal(73u, figures.RefNumPerVs);
            Assert.Equal(217u, (uint)figures.TotalGclkUintCountPerScan);
            Assert.Equal(0.9186, figures.BrightEfficiency, 3);
            Assert.Equal(37375u, figures.MaxGamma);
            Assert.Equal(16u, figures.GrayDepth);

            // At 120 Hz: 501 units, 36 refreshes, ⌊(1028667 − 144 − 576 − 4·4616)/4616⌋ = 218 GCLK units,
            // efficiency 0.9060, max gamma 512·36 − 1 = 18431: 15 bits, written to register 0 bits 7..6 as 16 − 15 = 1.
            caculator.UpdateCapability<ModuleChipType>(card, 120f);
            Assert.Equal(501u, figures.TotalUnitCount);
            Assert.Equal(36u, figures.RefNumPerVs);
            Assert.Equal(218u, (uint)figures.TotalGclkUintCountPerScan);
            Assert.Equal(0.9060, figures.BrightEfficiency, 3);
            Assert.Equal(18431u, figures.MaxGamma);
            Assert.Equal(15u, figures.GrayDepth);
            Assert.Equal(1u, (card.ConstData.ChipRegisterGroups[0].Red >> 6) & 3u);
        }

        [Fact]
        public void Hx8066_refresh_count_in_register_11_is_taken_only_within_3_and_the_computed_limit()
        {
            IUpdateCapability caculator = (IUpdateCapability)ChipPlugin.Create("HX8066", Hx8066Caculator);
            ReceiverCard card = Hx8066Card();
            var figures = card.ConstData.CapabilityParam;

            // 50 lies within 3..73: it is the card's refresh count, max gamma 512·50 − 1 = 25599.
            card.ConstData.ChipRegisterGroups[11].Red = 50;
            caculator.UpdateCapability<ModuleChipType>(card, 60f);
            Assert.Equal(50u, figures.RefNumPerVs);
            Assert.Equal(25599u, figures.MaxGamma);

            // 200 is above the limit and 2 below the minimum: the computed 73 stands.
            foreach (uint stored in new uint[] { 200, 2 })
            {
                card.ConstData.ChipRegisterGroups[11].Red = stored;
                caculator.UpdateCapability<ModuleChipType>(card, 60f);
                Assert.Equal(73u, figures.RefNumPerVs);
            }
        }

        [Fact]
        public void Hx8066_calculator_refuses_a_call_without_frame_rate_and_a_rate_too_high_for_one_refresh()
        {
            IUpdateCapability caculator = (IUpdateCapability)ChipPlugin.Create("HX8066", Hx8066Caculator);
            ReceiverCard card = Hx8066Card();
            Assert.Null(caculator.UpdateCapability<ModuleChipType>(card));
            Assert.Equal(0u, card.ConstData.CapabilityParam.RefNumPerVs);

            // At 5000 Hz the field (0.2 ms) leaves ⌊(125·96 − 1904)/28176⌋ = 0 refreshes:
            // no GCLK units, no efficiency, no gamma.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 5000f));
            var figures = card.ConstData.CapabilityParam;
            Assert.Equal(0u, figures.RefNumPerVs);
            Assert.Equal(0u, (uint)figures.TotalGclkUintCountPerScan);
            Assert.Equal(0f, figures.BrightEfficiency);
            Assert.Equal(0u, figures.MaxGamma);
        }
    
        [Fact]
        public void Icnd1088_cbb_block_takes_the_calculated_figures_and_a_short_block_is_left_alone()
        {
            Assembly plugin = ChipPlugin.Load("ICND1088");
            ReceiverCard card = Icnd1088Card();
            ((IUpdateCapability)Activator.CreateInstance(plugin.GetType(Icnd1088Caculator, true), true)).UpdateCapability<ModuleChipType>(card, 60f);
            Type helper = plugin.GetType("Chip_ICND1088_Pro.ChipHelper", true);

            byte[] block = new byte[1016];
            ChipPlugin.Call(helper, "IReplacecbbData", block, card);
            // Shift units 96 (offsets 62, 76), blank units ⌈32/8⌉ = 4 (64, 117), GCLK units 81 (91, 111),
            // line-open units max(4 − (3 + 4/2), 2) = 2 (93, 105), DCG offset ⌈1/1·40⌉ = 40 (95),
            // data delay 8 − 0 = 8 (138), indicator width 96·5 + 54 = 534 = 0x216 with bit 15 set (179, 180).
            Assert.Equal(new byte[] { 96, 0, 4, 0 }, block.Skip(62).Take(4).ToArray());
            Assert.Equal(96, block[76]);
            Assert.Equal(new byte[] { 81, 0, 2, 0, 40, 0 }, block.Skip(91).Take(6).ToArray());
            Assert.Equal(2, block[105]);
            Assert.Equal(81, block[111]);
            Assert.Equal(4, block[117]);
            Assert.Equal(8, block[138]);
            Assert.Equal(new byte[] { 0x16, 0x82 }, block.Skip(179).Take(2).ToArray());
            Assert.Equal(1, block[217]);

            byte[] shortBlock = new byte[1015];
            ChipPlugin.Call(helper, "IReplacecbbData", shortBlock, card);
            Assert.All(shortBlock, b => Assert.Equal(0, b));
        }

        [Fact]
        public void Hx8066_cbb_block_takes_the_calculated_figures_and_a_short_block_is_left_alone()
        {
            Assembly plugin = ChipPlugin.Load("HX8066");
            ReceiverCard card = Hx8066Card();
            card.ConstData.CabinetConstructionInfo.ModuleInfos[0].RgbCode = new byte[] { 0, 1, 2, 3 };
            ((IUpdateCapability)Activator.CreateInstance(plugin.GetType(Hx8066Caculator, true), true)).UpdateCapability<ModuleChipType>(card, 60f);
            Type builder = plugin.GetType("Chip_HX8066_Pro.Utils.PackageBuilder", true);

            byte[] block = new byte[1016];
            ChipPlugin.Call(builder, "IReplacecbbData", block, card);
            // Shift units 240 (62, 76), blank units 4 (64, 78, 93, 105), GCLK units 217 (91, 111),
            // refreshes 73 (141: register 11 holds no valid count), colour codes 0|1<<2|2<<4|3<<6 = 0xE4 (174).
            Assert.Equal(new byte[] { 240, 0, 4, 0 }, block.Skip(62).Take(4).ToArray());
            Assert.Equal(new byte[] { 240, 0, 4, 0 }, block.Skip(76).Take(4).ToArray());
            Assert.Equal(new byte[] { 217, 0, 4, 0 }, block.Skip(91).Take(4).ToArray());
            Assert.Equal(4, block[105]);
            Assert.Equal(217, block[111]);
            Assert.Equal(73, block[141]);
            Assert.Equal(0xE4, block[174]);

            // A valid count stored in register 11 goes to the block instead.
            card.ConstData.ChipRegisterGroups[11].Red = 50;
            ChipPlugin.Call(builder, "IReplacecbbData", block, card);
            Assert.Equal(50, block[141]);

            byte[] shortBlock = new byte[1015];
            ChipPlugin.Call(builder, "IReplacecbbData", shortBlock, card);
            Assert.All(shortBlock, b => Assert.Equal(0, b));
        }

        [Fact]
        public void Hx8066_bad_point_registers_take_the_gains_of_groups_2_to_4_or_the_default()
        {
            Type builder = ChipPlugin.Load("HX8066").GetType("Chip_HX8066_Pro.Utils.PackageBuilder", true);
            MethodInfo rewrite = builder.GetMethod("ApplyBadPointRegisterRewrite");

            RegValueGroup[] normal = Enumerable.Range(0, 16).Select(i => new RegValueGroup()).ToArray();
            normal[2].VRed = 0x1A5;
            normal[3].VRed = 7;
            normal[4].VRed = 63;
            var rows = (RegValueGroup[])rewrite.Invoke(null, new object[] { normal });
            // Enable bit 9 with the low 6 bits of each gain: 512|0x25, 512|7, 512|63; then the two fixed rows.
            Assert.Equal(new uint[] { 549, 519, 575, 0 }, new[] { rows[0].Red, rows[0].Green, rows[0].Blue, rows[0].VRed });
            Assert.Equal(3076u, rows[1].Red);
            Assert.Equal(3074u, rows[2].Blue);

            // Fewer than 5 groups: gain 19 (0x213 = 531); none: no table.
            rows = (RegValueGroup[])rewrite.Invoke(null, new object[] { normal.Take(4).ToArray() });
            Assert.Equal(531u, rows[0].Red);
            Assert.Null(rewrite.Invoke(null, new object[] { new RegValueGroup[0] }));
        }

        [Fact]
        public void Hx8066_smart_setting_fills_the_driver_defaults_recalculates_at_20_Hz_and_saves_the_scan_count()
        {
            Type smart = ChipPlugin.Load("HX8066").GetType("Chip_HX8066_Pro.Utils.SmartSetting", true);
            MethodInfo fill = smart.GetMethod("FilledModuleInfoToScanBoardProperty");

            Assert.False((bool)fill.Invoke(null, new object[] { new ReceiverCard() }));

            ReceiverCard card = Hx8066Card();
            Assert.True((bool)fill.Invoke(null, new object[] { card }));
            Assert.Equal(16, card.VarData.LogicalDataGroupCount);
            Assert.Equal(5, card.ConstData.CapabilityParam.AddrExtend);
            // The calculation at 20 Hz replaces the 320 default by the module's 240 shift units and
            // fits ⌊(125·49896 − 1904)/28176⌋ = 221 refreshes.
            Assert.Equal(240u, card.ConstData.CapabilityParam.ShiftUnitCount);
            Assert.Equal(221u, card.ConstData.CapabilityParam.RefNumPerVs);
            // ScanType − 1 = 15 in bits 5..0 of register 0, every colour.
            Assert.Equal(15u, card.ConstData.ChipRegisterGroups[0].Red & 0x3F);
            Assert.Equal(15u, card.ConstData.ChipRegisterGroups[0].VRed & 0x3F);

            ReceiverCard serial = Hx8066Card();
            serial.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType = ModuleScreenDriverType.SeriseDriver_DataScan;
            fill.Invoke(null, new object[] { serial });
            Assert.Equal(32, serial.VarData.LogicalDataGroupCount);
        }
    }
}
