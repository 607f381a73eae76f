using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using ProtocalLibComomon;
using ScanBoardAccessor;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// P3b plug-in pieces that came in with 028: 067's ChipHelper (MBI5253_ND: CBB block, bad-point
    /// and power-on registers) and 062's PackageBuilder (SM16380SK: 02/CBB blocks, LatRAM images,
    /// power-on registers), each from its plug-in assembly in out/Resource/ChipLib/&lt;chip&gt;_Dic as
    /// the factory loads it; their register bytes sent through SendScanBoardParameters to the
    /// XController stand-in, which then holds them.
    /// </summary>
    [Collection("XController")]
    public class ChipPluginJobsP3Tests : ChipPluginJobs
    {
        public ChipPluginJobsP3Tests(ControllerFixture fixture) : base(fixture)
        {
        }

        /// <summary>
        /// Builds a card with one default module and the given number of zeroed register groups.
        /// Its bad-point and power-on arrays are left null, which the bare-card checks rely on. The
        /// count matters to the helpers: SM16380SK builds its power-on block from a 26-group card
        /// but not from a 24-group one.
        /// </summary>
        private static ReceiverCard Card(int registerGroups)
        {
            var card = new ReceiverCard();
            card.ConstData.CabinetConstructionInfo.ModuleInfos = new[] { new ModuleInfo() };
            card.ConstData.ChipRegisterGroups = Enumerable.Range(0, registerGroups).Select(i => new RegValueGroup()).ToArray();
            return card;
        }

        /// <summary>
        /// Joins the rows in order, so three 8-byte bad-point rows become one 24-byte buffer.
        /// </summary>
        private static byte[] Flatten(IEnumerable<byte[]> parts) => parts.SelectMany(p => p).ToArray();

        // ---- 067 MBI5253_ND: ChipHelper ----

        [Fact]
        public void Mbi5253nd_cbb_block_takes_the_cards_timing_and_a_short_block_is_left_alone()
        {
            // throwOnError true makes a missing type fail here, not as a null later in Call.
            Type helper = ChipPlugin.Load("MBI5253_ND").GetType("Chip_MBI5253_ND_Pro.ChipHelper", true);
            ReceiverCard card = Card(8);
            var cap = card.ConstData.CapabilityParam;
            cap.ShiftUnitCount = 0x0123;
            cap.GclkUnitCycle = 8;
            cap.GclkHigh = 3;
            cap.GclkPhase = 2;
            cap.DclkUnitCycle = 10;
            cap.DclkPhase = 3;
            cap.GradualTransitionOptimizationH = 4;
            cap.GradualTransitionOptimizationL = 2;
            cap.TotalGclkUintCountPerScan = 70;
            cap.GclkCountPerScan = 64;
            cap.LowAshCompensationOne = 5;
            card.ConstData.DecodeParamCBB.BlankTime = 100;

            // The 0xEE fill tells bytes the helper left alone apart from bytes it wrote as zero.
            byte[] block = Enumerable.Repeat((byte)0xEE, 1024).ToArray();
            ChipPlugin.Call(helper, "IReplacecbbData", block, card);
            Assert.Equal(7, block[56]);
            // Shift units 0x0123 go low byte first, so 0x23 comes before 0x01, here and again at
            // 76.
            Assert.Equal(new byte[] { 0x23, 0x01 }, block.Skip(62).Take(2).ToArray());
            // Blank time 100 over GCLK unit 8 = 12.5, rounded up to 13.
            Assert.Equal(new byte[] { 13, 0 }, block.Skip(64).Take(2).ToArray());
            Assert.Equal(new byte[] { 0x23, 0x01 }, block.Skip(76).Take(2).ToArray());
            // GCLK multiplier bit (group 0 bit 6) clear: 256 GCLKs a scan.
            Assert.Equal(new byte[] { 0x00, 0x01 }, block.Skip(91).Take(2).ToArray());
            Assert.Equal(new byte[] { 13, 0 }, block.Skip(93).Take(2).ToArray());
            // Ton_G = H + L + (70 - 64) * 8 = 54.
            Assert.Equal(new byte[] { 54, 0 }, block.Skip(95).Take(2).ToArray());
            Assert.Equal(new byte[] { 5, 0 }, block.Skip(97).Take(2).ToArray());
            Assert.Equal(new byte[] { 6, 0 }, block.Skip(113).Take(2).ToArray());
            Assert.Equal(new byte[] { 4, 0 }, block.Skip(119).Take(2).ToArray());
            Assert.Equal(6, block[123]);
            Assert.Equal(1, block[134]);
            Assert.Equal(new byte[] { 7, 0 }, block.Skip(138).Take(2).ToArray());
            Assert.Equal(7, block[140]);
            Assert.Equal(new byte[] { 8, 3, 2 }, block.Skip(159).Take(3).ToArray());
            Assert.All(block.Skip(164).Take(6), b => Assert.Equal(0, b));
            // Bytes the helper does not own keep their value.
            Assert.Equal(0xEE, block[57]);

            // GCLK multiplier set: 512 GCLKs a scan; a GCLK count above the total clamps the extension at 0.
            card.ConstData.ChipRegisterGroups[0].Red = 0x40;
            // With 80 GCLKs against a total of 70, (70 − 80) × 8 would be −80. It is clamped to 0,
            // so Ton_G at 95 is just H + L = 4 + 2 = 6.
            cap.GclkCountPerScan = 80;
            ChipPlugin.Call(helper, "IReplacecbbData", block, card);
            Assert.Equal(new byte[] { 0x00, 0x02 }, block.Skip(91).Take(2).ToArray());
            Assert.Equal(new byte[] { 6, 0 }, block.Skip(95).Take(2).ToArray());

            // 1015 bytes is under the length the helper patches, so every byte keeps 0xEE. The
            // null call after it only has to return without throwing.
            byte[] shortBlock = Enumerable.Repeat((byte)0xEE, 1015).ToArray();
            ChipPlugin.Call(helper, "IReplacecbbData", shortBlock, card);
            Assert.All(shortBlock, b => Assert.Equal(0xEE, b));
            ChipPlugin.Call(helper, "IReplacecbbData", null, card);
        }

        [Fact]
        public void Mbi5253nd_bad_point_registers_reach_the_stand_in_and_empty_blocks_are_left_alone()
        {
            Type helper = ChipPlugin.Load("MBI5253_ND").GetType("Chip_MBI5253_ND_Pro.ChipHelper", true);
            ReceiverCard card = Card(8);
            // Chosen to show the bit rules on real values: 0x0105 | 0x2000 = 0x2105, 0x8123 →
            // 0x0123, 0xFFFF → 0x7FFF and 0x8000 → 0x0000.
            card.ConstData.ChipRegisterGroups[0] = new RegValueGroup { Red = 0x0105, Green = 0x0001, Blue = 0x2002 };
            card.ConstData.ChipRegisterGroups[2] = new RegValueGroup { Red = 0x8123, Green = 0x7FFF, Blue = 0xFFFF };
            card.ConstData.ChipRegisterGroups[3] = new RegValueGroup { Red = 0x8000, Green = 0x0456, Blue = 0x1234 };
            // GetBadPoint takes no card, so it sees this one only through the global instance.
            CommonConstValue.Instance.ReceiverCardInstance = card;

            // One row per group 0, 2 and 3; group 1 is not among them. Each row is red, green and
            // blue low byte first, then two zero bytes.
            var points = (List<byte[]>)ChipPlugin.Call(helper, "GetBadPoint");
            Assert.Equal(3, points.Count);
            // Group 0 gets bit 13 (FailureLEDEliminationEn); groups 2 and 3 lose bit 15.
            Assert.Equal(new byte[] { 0x05, 0x21, 0x01, 0x20, 0x02, 0x20, 0, 0 }, points[0]);
            Assert.Equal(new byte[] { 0x23, 0x01, 0xFF, 0x7F, 0xFF, 0x7F, 0, 0 }, points[1]);
            Assert.Equal(new byte[] { 0x00, 0x00, 0x56, 0x04, 0x34, 0x12, 0, 0 }, points[2]);

            // The register bytes go out through SendScanBoardParameters to the chip-register block.
            byte[] data = Flatten(points);
            Assert.Equal(PackageResult.Success, SendScanBoardParameters.Instance.Param.SendChipRegisterData(data, 0x80));
            Assert.Equal(data, Held(0x1B000080, data.Length));

            // The bad-point block takes them as register groups, in the order 0, 2, 3.
            card.ConstData.ChipRegisterBadPoint = Enumerable.Range(0, 3).Select(i => new RegValueGroup()).ToArray();
            ChipPlugin.Call(helper, "SetBadPointRegiser", card);
            Assert.Equal(0x2105u, card.ConstData.ChipRegisterBadPoint[0].Red);
            Assert.Equal(0x0123u, card.ConstData.ChipRegisterBadPoint[1].Red);
            Assert.Equal(0x1234u, card.ConstData.ChipRegisterBadPoint[2].Blue);

            // No bad-point or power-on block: nothing is written and nothing fails.
            ReceiverCard bare = Card(8);
            ChipPlugin.Call(helper, "SetBadPointRegiser", bare);
            ChipPlugin.Call(helper, "SetPowerOnRegister", bare);
            Assert.Null(bare.ConstData.ChipRegisterBadPoint);
            Assert.Null(bare.ConstData.ChipRegisterLatPower);
            // Wrapping null in an object array passes it as the one card argument, not as a null
            // argument list.
            ChipPlugin.Call(helper, "SetBadPointRegiser", new object[] { null });
        }

        [Fact]
        public void Mbi5253nd_view_model_loads_each_channels_gain_while_sync_is_on()
        {
            object vm = ChipPlugin.Create("MBI5253_ND", "Chip_MBI5253_ND_Pro.ViewModel.UC_MBI5253_ND_ExtendViewModel");
            Type type = vm.GetType();
            // The global card is saved and restored in finally, so a failure here does not leave
            // other tests with this card.
            ReceiverCard before = CommonConstValue.Instance.ReceiverCardInstance;
            CommonConstValue.Instance.ReceiverCardInstance = Card(8);
            try
            {
                type.GetProperty("SynAdjustEnable").SetValue(vm, true);
                // Register 0 bits 5:0 hold the current gain of each channel.
                type.GetProperty("RegisterList").SetValue(vm, new List<ChipCommon.Model.Register> { new ChipCommon.Model.Register { Index = 1, R = 10, G = 20, B = 30 } });
                // The argument carries only Index 1, so the gains 10, 20 and 30 asserted below
                // come from the RegisterList entry with that index.
                type.GetMethod("SetUCPropertyValue").Invoke(vm, new object[] { new ChipCommon.Model.Register { Index = 1 } });
                Assert.Equal((ushort)10, type.GetProperty("RCurrentGain").GetValue(vm));
                Assert.Equal((ushort)20, type.GetProperty("GCurrentGain").GetValue(vm));
                Assert.Equal((ushort)30, type.GetProperty("BCurrentGain").GetValue(vm));
                Assert.True((bool)type.GetProperty("SynAdjustEnable").GetValue(vm));
            }
            finally
            {
                CommonConstValue.Instance.ReceiverCardInstance = before;
            }
        }

        // ---- 062 SM16380SK: PackageBuilder ----

        [Fact]
        public void Sm16380sk_latram_images_and_power_on_registers_are_built_and_sent_to_the_stand_in()
        {
            Type builder = ChipPlugin.Load("SM16380SK").GetType("Chip_SM16380SK_Pro.Utils.PackageBuilder", true);
            // Each group holds its own index in all three colours, so a value in an output shows
            // which group it came from. For example, power[4].Red = 1 is group 1.
            ReceiverCard card = Card(26);
            for (int i = 0; i < 26; i++)
            {
                card.ConstData.ChipRegisterGroups[i] = new RegValueGroup { Red = (uint)i, Green = (uint)i, Blue = (uint)i };
            }

            ChipPlugin.Call(builder, "SetLatRamDisplay", card);
            ChipPlugin.Call(builder, "SetLatRamPowerOn", card);
            ChipPlugin.Call(builder, "SetLatRamBadPoint", card);
            Assert.Equal(new byte[] { 8, 10, 12, 18, 20, 22 }, card.ConstData.LatRamDisplay.Take(6).ToArray());
            Assert.Equal(20, card.ConstData.LatRamPowerOn.Length);
            Assert.NotNull(card.ConstData.LatRamBadPoint);

            ChipPlugin.Call(builder, "SetPowerOnRegisters", card);
            RegValueGroup[] power = card.ConstData.ChipRegisterLatPower;
            // Groups 0, 20 (power-on value 0x163F), 24 (bit 7 set), the card's own group 20, then the rest.
            Assert.Equal(27, power.Length);
            Assert.Equal(0u, power[0].Red);
            Assert.Equal(0x163Fu, power[1].Red);
            Assert.Equal(0x163Fu, power[1].VRed);
            Assert.Equal(24u | 0x80u, power[2].Red);
            Assert.Equal(20u, power[3].Red);
            Assert.Equal(1u, power[4].Red);
            // The card's own groups are not changed.
            Assert.Equal(20u, card.ConstData.ChipRegisterGroups[20].Red);

            // The LatRAM display image goes out through SendScanBoardParameters and the stand-in holds it.
            byte[] image = card.ConstData.LatRamDisplay;
            Assert.Equal(PackageResult.Success, SendScanBoardParameters.Instance.Param.SendChipRegisterData(image, 0x200));
            Assert.Equal(image, Held(0x1B000200, image.Length));

            // Too few register groups: no power-on block; no card: nothing built.
            ReceiverCard small = Card(24);
            ChipPlugin.Call(builder, "SetPowerOnRegisters", small);
            Assert.Null(small.ConstData.ChipRegisterLatPower);
            ChipPlugin.Call(builder, "SetLatRamDisplay", new object[] { null });
        }

        [Fact]
        public void Sm16380sk_blocks_below_their_length_are_left_alone()
        {
            Type builder = ChipPlugin.Load("SM16380SK").GetType("Chip_SM16380SK_Pro.Utils.PackageBuilder", true);
            ReceiverCard card = Card(26);
            card.ConstData.CapabilityParam.DclkUnitCycle = 8;

            byte[] cbb = Enumerable.Repeat((byte)0xEE, 1024).ToArray();
            ChipPlugin.Call(builder, "ReplaceCbbData", cbb, card);
            // LED open-circuit detect parameters at 0x20 and memory reset at 0x28/0x30.
            Assert.Equal(new byte[] { 0x00, 0xF0, 0x00, 0xF0, 0x00, 0xF0 }, cbb.Skip(0x20).Take(6).ToArray());
            Assert.Equal(new byte[] { 0x55, 0x00, 0x55, 0x00, 0x55, 0x00 }, cbb.Skip(0x28).Take(6).ToArray());
            Assert.Equal(new byte[] { 0x55, 0x01, 0x55, 0x01, 0x55, 0x01 }, cbb.Skip(0x30).Take(6).ToArray());

            // 100 bytes is short for both ReplaceCbbData and Replace02Data, so the 0xEE bytes
            // stay. SetPowerOnParams gets its own 37-byte copy and only has to return without
            // throwing.
            byte[] shortCbb = Enumerable.Repeat((byte)0xEE, 100).ToArray();
            ChipPlugin.Call(builder, "ReplaceCbbData", shortCbb, card);
            ChipPlugin.Call(builder, "Replace02Data", shortCbb, card);
            ChipPlugin.Call(builder, "SetPowerOnParams", shortCbb.Take(37).ToArray());
            Assert.All(shortCbb, b => Assert.Equal(0xEE, b));
            ChipPlugin.Call(builder, "ReplaceCbbData", null, card);
        }

        // ---- 056 ICND3069_ND: ChipHelper (with the calculator piece written after 043) ----

        [Fact]
        public void Icnd3069nd_cbb_line_open_units_follow_PMN_and_bad_point_rows_reach_the_stand_in()
        {
            Type helper = ChipPlugin.Load("ICND3069_ND").GetType("Chip_ICND3069_ND_Pro.ChipHelper", true);
            ReceiverCard card = Card(40);
            card.ConstData.CapabilityParam.DclkUnitCycle = 8;
            card.ConstData.DecodeParamCBB.BlankTime = 100;
            card.ConstData.ChipRegisterGroups[3].Red = 8; // P 8
            card.ConstData.ChipRegisterGroups[2].Red = 2; // M 2, N code 0 counts as 1: PMN 4
            // The same zeroed block is reused for all three calls, and each call rewrites byte 93
            // with the figure for the current P and N codes.
            byte[] block = new byte[1024];
            ChipPlugin.Call(helper, "IReplacecbbData", block, card);
            // ⌈100/8⌉ = 13 less 3 + ⌊4/4⌋ = 9 line-open units, at 93 and 105.
            Assert.Equal(new byte[] { 9, 0, 9, 0 }, new[] { block[93], block[94], block[105], block[106] });
            // N code 3 counts as 4: PMN 1, 13 − 7 = 6.
            card.ConstData.ChipRegisterGroups[4].Red = 3;
            ChipPlugin.Call(helper, "IReplacecbbData", block, card);
            Assert.Equal(6, block[93]);
            // P 0: no line-open time left, the floor of 2.
            card.ConstData.ChipRegisterGroups[3].Red = 0;
            ChipPlugin.Call(helper, "IReplacecbbData", block, card);
            Assert.Equal(2, block[93]);

            card.ConstData.ChipRegisterGroups[38].Red = 0xF0;
            // GetBadPoint reads the global card, so it must be set after group 38 changes and
            // before the call.
            CommonConstValue.Instance.ReceiverCardInstance = card;
            var rows = (List<byte[]>)ChipPlugin.Call(helper, "GetBadPoint");
            // 18 rows are expected. Rows 8 and 14 both start from group 38's low byte: 0xF0 | 0x04
            // = 0xF4, then 0xF0 with bit 2 clear.
            Assert.Equal(18, rows.Count);
            // Group 38's low byte with bit 2 set, then cleared.
            Assert.Equal(new byte[] { 0xF4, 0x2D }, rows[8].Take(2).ToArray());
            Assert.Equal(new byte[] { 0xF0, 0x2D }, rows[14].Take(2).ToArray());
            byte[] data = Flatten(rows);
            // This uses the same 0x80 offset as the MBI5253_ND test. Tests in the collection run
            // one at a time, so this write replaces whatever an earlier test left at 0x1B000080.
            Assert.Equal(PackageResult.Success, SendScanBoardParameters.Instance.Param.SendChipRegisterData(data, 0x80));
            Assert.Equal(data, Held(0x1B000080, data.Length));
        }
    }
}
