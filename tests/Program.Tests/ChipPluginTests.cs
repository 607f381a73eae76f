/*
 * Two kinds of tests are here. The first loads the CFD325S chip plug-in assembly through
 * ChipPlugin, creates its calculator by reflection, runs it on cards built by ChipPlugin.Card, and
 * checks the capability figures against hand-worked formulas. The second uses a small TestChip
 * over the plug-in bases to check presets, register sets, adding and removing presets, and saving
 * registers into a card. Some tests share state: ChipWithPresets replaces the global
 * CommonConstValue.Instance.ReceiverCardInstance, and the chip-script tests write .js files into
 * ChipManager.ScriptFolder and delete them in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ChipCommon;
using ChipCommon.Enums;
using ChipCommon.Instances;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.ChipManager;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// A chip plug-in built as its own assembly (030 CFD325S in out/Resource/ChipLib/CFD325S_Dic)
    /// loaded as the factory loads it, and the rules of the plug-in bases.
    /// </summary>
    public class ChipPluginTests
    {
        /// <summary>
        /// Each test calls this again rather than keeping the assembly in a field.
        /// </summary>
        private static Assembly LoadCfd325s() => ChipPlugin.Load("CFD325S");

        /// <summary>A card as the reading code makes one: new, then its modules, register groups and timing filled.</summary>
        private static ReceiverCard Card() => ChipPlugin.Card(4, 8);

        private static IUpdateCapability Caculator(Assembly plugin)
        {
            // This GetType overload returns null for an unknown name, so a misspelt type name
            // shows up as an ArgumentNullException from CreateInstance, not a type-load error.
            Type type = plugin.GetType("Chip_CFD325S_Pro.SupportFrequency2_1.Chip_CFD325S_Caculator");
            // Passing true lets a non-public parameterless constructor be used.
            return (IUpdateCapability)Activator.CreateInstance(type, true);
        }

        [Fact]
        public void Cfd325s_calculator_gives_the_figures_of_its_formulas_at_60_and_120_Hz()
        {
            IUpdateCapability caculator = Caculator(LoadCfd325s());
            ReceiverCard card = Card();

            // Worked by hand (RefreshNum 0, GclkMultiply 0, DCLK mode 0 in the registers):
            // GCLKs per scan 32·2³·2² + 2³ = 1032; field ns/8 = 125·(1000/60 − 0.004 − 0.1)·1000,
            // less 21·8 + 16·8; refreshes = ⌊that / ((1032 + 32/8)·8·16 + 2·8)⌋ = 15;
            // total GCLK units ⌊(that/15 − 16)/(16·8) − 4⌋ = 1074; DCLK units
            // ⌊((125·(1000/60 − 0.1)·1000 − (16 + 351·4 + 2)·8)/16 − 16)/128⌋ = 1005;
            // efficiency 1024·16·15·8·8/(1000/60·10⁶) = 0.9437; max gamma 2^⌈log2(15·1024)⌉ − 1 = 16383, 14 bits.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 60f));
            var figures = card.ConstData.CapabilityParam;
            Assert.Equal(1032u, figures.GclkCountPerScan);
            Assert.Equal(15u, figures.RefNumPerVs);
            Assert.Equal(1074u, figures.TotalGclkUintCountPerScan);
            Assert.Equal(1005u, figures.TotalUnitCount);
            Assert.Equal(0.9437, figures.BrightEfficiency, 3);
            Assert.Equal(16383u, figures.MaxGamma);
            Assert.Equal(14u, figures.GrayDepth);

            // At 120 Hz half the field: 7 refreshes, 1143 GCLK units, 496 DCLK units, 0.8808, 8191, 13 bits.
            caculator.UpdateCapability<ModuleChipType>(card, 120f);
            Assert.Equal(7u, figures.RefNumPerVs);
            Assert.Equal(1143u, figures.TotalGclkUintCountPerScan);
            Assert.Equal(496u, figures.TotalUnitCount);
            Assert.Equal(0.8808, figures.BrightEfficiency, 3);
            Assert.Equal(8191u, figures.MaxGamma);
            Assert.Equal(13u, figures.GrayDepth);
        }

        [Fact]
        public void Cfd325s_calculator_takes_the_dclk_cycle_for_a_card_without_gclk_cycle()
        {
            // A card read without a GCLK cycle (0) is worked with the DCLK cycle (8), as Init does.
            ReceiverCard card = ChipPlugin.Card(4, 0);
            // This second card is the same except that its GCLK cycle is 8, so its results are the
            // reference for the first card.
            ReceiverCard same = ChipPlugin.Card(4, 8);
            Caculator(LoadCfd325s()).UpdateCapability<ModuleChipType>(card, 60f);
            Caculator(LoadCfd325s()).UpdateCapability<ModuleChipType>(same, 60f);
            Assert.Equal(15u, same.ConstData.CapabilityParam.RefNumPerVs);
            Assert.Equal(same.ConstData.CapabilityParam.RefNumPerVs, card.ConstData.CapabilityParam.RefNumPerVs);
            Assert.Equal(same.ConstData.CapabilityParam.TotalGclkUintCountPerScan, card.ConstData.CapabilityParam.TotalGclkUintCountPerScan);
        }

        [Fact]
        public void Cfd325s_calculator_refuses_a_call_without_frame_rate()
        {
            ReceiverCard card = Card();
            // UpdateCapability returns a nullable bool; with no frame rate it gives null rather
            // than false, and a fresh card keeps RefNumPerVs at 0.
            Assert.Null(Caculator(LoadCfd325s()).UpdateCapability<ModuleChipType>(card));
            Assert.Equal(0u, card.ConstData.CapabilityParam.RefNumPerVs);
        }

        [Fact]
        public void Cfd325s_refresh_setting_in_the_registers_changes_the_grey_clock_count()
        {
            ReceiverCard card = Card();
            // RefreshNum (register 0, bits 11..10) = 1 and GclkMultiply (register 2, bits 11..10) = 1:
            // 32·2²·2¹ + 2^(3−2+0) = 258 GCLKs per scan.
            card.ConstData.ChipRegisterGroups[0].Red = 1u << 10;
            card.ConstData.ChipRegisterGroups[2].Red = 1u << 10;
            Caculator(LoadCfd325s()).UpdateCapability<ModuleChipType>(card, 60f);
            // Worked: 32·2²·2¹ = 256, plus 2^(3−2+0) = 2, gives 258.
            Assert.Equal(258u, card.ConstData.CapabilityParam.GclkCountPerScan);
        }

        [Fact]
        public void Cfd325s_smart_setting_keeps_the_bds_shift_count_and_saves_the_scan_count_register()
        {
            Type smart = LoadCfd325s().GetType("Chip_CFD325S_Pro.Utils.SmartSetting");
            // The method is static, which is why Invoke is given a null target.
            MethodInfo fill = smart.GetMethod("FilledModuleInfoToScanBoardProperty");

            // A bare card with nothing filled in makes the method report false.
            Assert.False((bool)fill.Invoke(null, new object[] { new ReceiverCard() }));

            ReceiverCard card = Card();
            // Only the first module's driver type is switched to the BDS variant before filling.
            card.ConstData.CabinetConstructionInfo.ModuleInfos[0].ScreenDriverType = ModuleScreenDriverType.CFD328HC_BDS;
            Assert.True((bool)fill.Invoke(null, new object[] { card }));
            Assert.Equal(16, card.VarData.LogicalDataGroupCount);
            Assert.Equal(960u, card.ConstData.CapabilityParam.ShiftUnitCount);
            Assert.Equal(5, card.ConstData.CapabilityParam.AddrExtend);
            // ScanType − 1 = 15 in bits 9..6 of register 0, every colour.
            Assert.Equal(15u << 6, card.ConstData.ChipRegisterGroups[0].Red);
            Assert.Equal(15u << 6, card.ConstData.ChipRegisterGroups[0].VRed);
        }

        /// <summary>
        /// Records the frame rate each update ran at. The −1 default means the preset's FixedValue
        /// is used, or 0 when there is no FrequencyModel.
        /// </summary>
        public class TestCapability : Chip_CapabilityBaseV2_1
        {
            public float LastRate;

            public override void UpdateCapability(float vsfreq = -1f)
            {
                // Comparing with == is exact here because the default argument is the literal −1f.
                LastRate = vsfreq == -1f ? FrequencyModel?.FixedValue ?? 0 : vsfreq;
            }
        }

        /// <summary>
        /// Adds nothing, so the tests exercise ChipAbstract2 as it stands.
        /// </summary>
        public class TestChip : ChipAbstract2<TestCapability>
        {
        }

        private static TestChip ChipWithPresets(params float[] rates)
        {
            // The shared card is replaced before the chip is built and initialised, and later
            // tests read this same instance back.
            CommonConstValue.Instance.ReceiverCardInstance = Card();
            TestChip chip = new TestChip();
            // With no rates the list is empty, and InitParam supplies the single 60 Hz preset.
            chip.FrequencyDefaults = rates.Select(r => new AddFrequencyModel { FixedValue = r }).ToList();
            chip.InitParam(TransferState.Reset);
            return chip;
        }

        [Fact]
        public void Chip_base_builds_a_register_set_and_capability_per_preset()
        {
            TestChip chip = ChipWithPresets(60f, 120f);
            // There is one capability and one register set per preset, in preset order.
            Assert.Equal(2, chip.CardParam.Count);
            Assert.Equal(4, chip.Register[1].Registers.Count);
            // LastRate 120 shows the second capability was updated at its own preset's rate.
            Assert.Equal(120f, chip.CardParam[1].LastRate);

            // Without presets the chip gets one at 60 Hz.
            Assert.Equal(60f, ChipWithPresets().FrequencyDefaults.Single().FixedValue);
        }

        [Fact]
        public void Chip_base_added_preset_copies_the_selected_registers_and_removal_keeps_the_selection_in_range()
        {
            TestChip chip = ChipWithPresets(60f, 120f);
            chip.SelectIndex = 1;
            chip.Register[1].Registers[0].R = 0x1234;
            // The new preset's registers are copied from the selected set (index 1), not from set
            // 0.
            chip.AddItem(new AddFrequencyModel { FixedValue = 90f });
            Assert.Equal(3, chip.CardParam.Count);
            Assert.Equal(0x1234u, chip.Register[2].Registers[0].R);
            // The copy is a separate object, so editing one set does not change the other.
            Assert.NotSame(chip.Register[1].Registers[0], chip.Register[2].Registers[0]);

            // An index past the end removes nothing.
            chip.RemoveItem(7);
            Assert.Equal(3, chip.FrequencyDefaults.Count);

            chip.SelectIndex = 2;
            // Removing an entry before the selection moves the selection down from 2 to 1, so it
            // still points at the 90 Hz preset.
            chip.RemoveItem(0);
            Assert.Equal(1, chip.SelectIndex);
            Assert.Equal(new[] { 120f, 90f }, chip.FrequencyDefaults.Select(f => f.FixedValue));
        }

        [Fact]
        public void Chip_base_saves_the_selected_registers_into_the_card()
        {
            TestChip chip = ChipWithPresets(60f);
            chip.Register[0].Registers[3].G = 0xBEEF;
            ReceiverCard card = new ReceiverCard();
            // The selected set (index 0) is written into the card, and the G field lands in Green.
            chip.SaveRegisterDataToReceiver(card);
            Assert.Equal(4, card.ConstData.ChipRegisterGroups.Length);
            Assert.Equal(0xBEEFu, card.ConstData.ChipRegisterGroups[3].Green);
        }

        [Fact]
        public void Capability_update_by_default_recalculates_the_selected_preset_of_the_card_chip()
        {
            TestChip chip = ChipWithPresets(60f, 120f);
            ReceiverCard card = CommonConstValue.Instance.ReceiverCardInstance;
            // The capability update finds the chip through the card's ChipList.
            card.ChipList = new List<object> { chip };
            chip.SelectIndex = 1;
            // Worked: SelectIndex 1 means CardParam[1] is the one recalculated, at the given 75
            // rather than its 120 preset.
            Assert.Equal(true, new UpdateCapabilityByCharp().UpdateCapability<ModuleChipType>(card, 75f));
            Assert.Equal(75f, chip.CardParam[1].LastRate);
            // Without a frame rate nothing runs.
            Assert.Null(new UpdateCapabilityByCharp().UpdateCapability<ModuleChipType>(card));
        }

        [Fact]
        public void Decoder_ram_table_takes_the_changes_as_hex_digits()
        {
            // Each change (entry, bit, value) sets or clears one bit of an entry, as the decoder slices do.
            string table = CodeChipAbstract.DecodeScanboardData(new byte[] { 0, 2, 3, 0 }, new List<Tuple<int, int, int>> { Tuple.Create(1, 0, 1), Tuple.Create(2, 1, 0), Tuple.Create(9, 1, 1) });
            // Worked: entry 1 has bit 0 set, so 2 becomes 3; entry 2 has bit 1 cleared, so 3
            // becomes 1; entry 9 is past the four entries and changes nothing. The entries
            // {0,3,1,0} then read as the digits "0310".
            Assert.Equal("0310", table);
        }

        private static ModuleChipType ChipWithScript(int code, string script)
        {
            Directory.CreateDirectory(ChipManager.ScriptFolder);
            // The script file is named after the numeric chip code.
            File.WriteAllText(Path.Combine(ChipManager.ScriptFolder, code + ".js"), script);
            // C# allows casting any int to the enum, even one that has no named member.
            return (ModuleChipType)code;
        }

        [Fact]
        public void Smart_setting_reads_the_chip_base_properties_from_the_chip_script()
        {
            ChipWithScript(4097, "function getBaseProp() { return { RegGroupCnt: 4 }; }\nfunction getXBitData() { return { xBitHighValidEn: 0 }; }");
            ChipWithScript(4098, "function getBaseProp() { return { RegGroupCnt: 4 }; }\nfunction getXBitData() { return { xBitHighValidEn: 1 }; }");
            try
            {
                // The mapping is inverted: xBitHighValidEn 0 gives true, and 1 gives false.
                Assert.True(LCTDataContext.SmartSetHelper.GetChipBaseProperty(4097).HighOrLowEffective);
                Assert.False(LCTDataContext.SmartSetHelper.GetChipBaseProperty(4098).HighOrLowEffective);
                // A chip without a script gets the default properties.
                Assert.False(LCTDataContext.SmartSetHelper.GetChipBaseProperty(4099).HighOrLowEffective);
            }
            finally
            {
                // The scripts are deleted in finally so a failed assert does not leave them for
                // later tests.
                RemoveScripts(4097, 4098);
            }
        }

        [Fact]
        public void Chip_script_call_passes_arguments_and_answers_null_for_a_missing_function()
        {
            ModuleChipType chip = ChipWithScript(4100, "function scale(a, b) { return a * b; }\nfunction broken() { throw new Error('no'); }");
            try
            {
                // The script result comes back as a string, so 3·4 is compared as "12".
                Assert.Equal("12", ChipManager.Instance.CallToJs(chip, "scale", 3, 4));
                // A missing function, a throwing function, and a script without getBaseProp all
                // answer null.
                Assert.Null(ChipManager.Instance.CallToJs(chip, "getDclkRam"));
                Assert.Null(ChipManager.Instance.CallToJs(chip, "broken"));
                Assert.Null(ChipManager.Instance.GetChipBaseProp(chip));
            }
            finally
            {
                RemoveScripts(4100);
            }
        }

        private static void RemoveScripts(params int[] codes)
        {
            foreach (int code in codes)
            {
                File.Delete(Path.Combine(ChipManager.ScriptFolder, code + ".js"));
            }
        }
    }
}
