/*
 * Tests the P4 chip capability calculators, each loaded from its own plug-in assembly. Each test
 * seeds chosen register groups on a fresh card, calls UpdateCapability with a frame rate, and
 * checks the figures written into card.ConstData.CapabilityParam against the hand-worked formulas
 * in the comments. The assemblies are cached in a static dictionary shared by every test, so a
 * chip's assembly is loaded once and reused. Calculator types are found by full name and made
 * through reflection. A last group of tests checks the factory's folder lookup and its choice of
 * plug-in class by frequency version.
 */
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
    /// Chip plug-ins of P4 (058 062 067 068 069 071), each built as its own assembly in
    /// out/Resource/ChipLib/&lt;chip&gt;_Dic and loaded from there the way ChipFactoryHelper loads it.
    /// </summary>
    public class ChipPluginP4Tests
    {
        /// <summary>
        /// This is the cache handed to ChipPlugin.LoadOnce, keyed by chip name; because it is
        /// static, every test in the class shares it.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, Assembly> Loaded = new System.Collections.Generic.Dictionary<string, Assembly>();

        /// <summary>The chip's plug-in assembly, loaded once (as the factory keeps what it loaded).</summary>
        private static Assembly LoadPlugin(string chip) => ChipPlugin.LoadOnce(Loaded, chip);

        /// <summary>
        /// The name Caculator is used as it stands. Assembly.GetType returns null for a name it
        /// does not find, and Activator.CreateInstance then throws, so a mistyped type name fails
        /// the test at this point instead of in an assertion.
        /// </summary>
        private static IUpdateCapability Caculator(string chip, string typeName)
        {
            // typeName must be the namespace-qualified full name, because the lookup runs on this
            // assembly alone.
            Type type = LoadPlugin(chip).GetType(typeName);
            // Passing true lets a non-public parameterless constructor be used. The cast throws if
            // the type does not implement IUpdateCapability.
            return (IUpdateCapability)Activator.CreateInstance(type, true);
        }

        /// <summary>
        /// A card as the reading code makes one: 16 scans, 8-cycle DCLK units, 320 shift units,
        /// blank preset 4 µs, blank time 32 (4 DCLK units), and <paramref name="groups"/> register groups.
        /// </summary>
        private static ReceiverCard Card(int groups = 32) => ChipPlugin.Card(groups, 8);

        // ---- 062 SM16380SK ----

        private static IUpdateCapability Sm16380sk() => Caculator("SM16380SK", "Chip_SM16380SK_Pro.SupportFrequency2_1.Chip_SM16380SK_Caculator");

        /// <summary>FreqDivFactorP 1 (÷2), GclkUnitCalcLow 2, CouplingOptimize2 1, GclkNumLines 64, RefreshNum 0 (64), LowGrayHighRef 2.</summary>
        private static ReceiverCard Sm16380skCard()
        {
            ReceiverCard card = Card();
            // (1 << 5) | 2 is 0x22: FreqDivFactorP code 1 from bit 5 up, and GclkUnitCalcLow 2 in
            // the low bits.
            card.ConstData.ChipRegisterGroups[0x05].Red = (1u << 5) | 2u;
            card.ConstData.ChipRegisterGroups[0x19].Red = 1u;
            // RefreshNum lives in group 0x1E, which stays 0 here; the refresh-code test sets it.
            card.ConstData.ChipRegisterGroups[0x1A].Red = 64u;
            card.ConstData.ChipRegisterGroups[0x1F].Red = 2u;
            return card;
        }

        [Fact]
        public void Sm16380sk_calculator_gives_the_figures_of_its_formulas_at_60_and_120_Hz()
        {
            IUpdateCapability caculator = Sm16380sk();
            ReceiverCard card = Sm16380skCard();

            // Worked by hand: GCLK units per scan ⌈(23·2/2 + 6 + 2)/2⌉ − 1 + 64·4/2 = 15 + 128 = 143;
            // RefreshNum 0 → 64 refreshes; max gamma 64·256/2 − 1 = 8191 → 13 bits;
            // per scan ⌊((125·(1000/60 − 0.004 − 0.1)·1000 − 40·8)/64 − 2·8)/16/8 − 4⌋ = ⌊248.56⌋;
            // per subfield ⌊((125·(1000/60 − 0.1)·1000 − (22 + 320·6)·8)/16 − 16)/128⌋ = ⌊1003.44⌋;
            // efficiency (256/2)·16·64·8·8/(1000/60·10⁶) = 0.50332.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 60f));
            // The 120 Hz assertions read through this same reference, so the test relies on the
            // calculator writing into the existing CapabilityParam rather than replacing it.
            var figures = card.ConstData.CapabilityParam;
            // The 320 comes from Card's setup; it is only checked here.
            Assert.Equal(320u, figures.ShiftUnitCount);
            Assert.Equal(143u, figures.GclkCountPerScan);
            Assert.Equal(64u, figures.RefNumPerVs);
            Assert.Equal(8191u, figures.MaxGamma);
            Assert.Equal(13u, figures.GrayDepth);
            // The int cast lets the worked value 248.56 compare as 248.
            Assert.Equal(248, (int)figures.TotalGclkUintCountPerScan);
            Assert.Equal(1003u, figures.TotalUnitCount);
            // With a precision of 4, xUnit rounds both values to four decimals, so the worked
            // 0.50332 and the computed 0.503316 both give 0.5033.
            Assert.Equal(0.50332, figures.BrightEfficiency, 4);

            // At 120 Hz the register figures stay; per scan ⌊121.41⌋, per subfield ⌊494.81⌋, efficiency doubles.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 120f));
            // The register figures do not depend on the frame rate, so the second call must leave
            // them as they were at 60 Hz.
            Assert.Equal(143u, figures.GclkCountPerScan);
            Assert.Equal(8191u, figures.MaxGamma);
            Assert.Equal(121, (int)figures.TotalGclkUintCountPerScan);
            Assert.Equal(494u, figures.TotalUnitCount);
            Assert.Equal(1.00663, figures.BrightEfficiency, 4);
        }

        [Fact]
        public void Sm16380sk_refresh_code_2_gives_32_refreshes_and_half_the_gamma()
        {
            ReceiverCard card = Sm16380skCard();
            // 2 << 6 is 128, which puts refresh code 2 into group 0x1E from bit 6 up.
            card.ConstData.ChipRegisterGroups[0x1E].Red = 2u << 6;
            // The return value is not checked here; only the figures written to the card are.
            Sm16380sk().UpdateCapability<ModuleChipType>(card, 60f);
            // 32·256/2 − 1 = 4095 → 12 bits.
            Assert.Equal(32u, card.ConstData.CapabilityParam.RefNumPerVs);
            Assert.Equal(4095u, card.ConstData.CapabilityParam.MaxGamma);
            // 4095 lies below 4096, so it needs 12 bits.
            Assert.Equal(12u, card.ConstData.CapabilityParam.GrayDepth);
        }

        [Fact]
        public void Sm16380sk_efficiency_keeps_the_fraction_of_a_divider_of_3()
        {
            ReceiverCard card = Sm16380skCard();
            // (2 << 5) | 2 changes only FreqDivFactorP, to code 2 (the divider of 3), and keeps
            // GclkUnitCalcLow at 2.
            card.ConstData.ChipRegisterGroups[0x05].Red = (2u << 5) | 2u;
            Sm16380sk().UpdateCapability<ModuleChipType>(card, 60f);
            // (256/3)·16·64·8·8/(1000/60·10⁶) = 0.33554 (a truncated 85 would give 0.33423).
            Assert.Equal(0.33554, card.ConstData.CapabilityParam.BrightEfficiency, 4);
        }

        [Fact]
        public void Sm16380sk_calculator_refuses_a_missing_or_non_positive_frame_rate()
        {
            ReceiverCard card = Sm16380skCard();
            // With no frame rate argument at all, the result is false; this differs from SM16239,
            // which gives null.
            Assert.Equal(false, Sm16380sk().UpdateCapability<ModuleChipType>(card));
            Assert.Equal(false, Sm16380sk().UpdateCapability<ModuleChipType>(card, 0f));
            Assert.Equal(false, Sm16380sk().UpdateCapability<ModuleChipType>(card, -60f));
            // A first argument that is not a ReceiverCard is also refused.
            Assert.Equal(false, Sm16380sk().UpdateCapability<ModuleChipType>("not a card", 60f));
            // RefNumPerVs is still 0 after the refused calls, so none of them wrote to the card.
            Assert.Equal(0u, card.ConstData.CapabilityParam.RefNumPerVs);
        }

        [Fact]
        public void Sm16380sk_registers_missing_from_the_card_read_as_zero_and_the_gamma_division_is_caught()
        {
            // Only 4 register groups: every field the calculator reads (0x05…0x1F) is 0, so
            // LowGrayHighRef 0 divides by zero: max gamma 0, 12 bits; GCLK units ⌈23·1/2 + 6⌉ − 0 + 0 = 18.
            ReceiverCard card = Card(4);
            // The calculator still reports success after catching the division by zero.
            Assert.Equal(true, Sm16380sk().UpdateCapability<ModuleChipType>(card, 60f));
            Assert.Equal(0u, card.ConstData.CapabilityParam.MaxGamma);
            Assert.Equal(12u, card.ConstData.CapabilityParam.GrayDepth);
            Assert.Equal(18u, card.ConstData.CapabilityParam.GclkCountPerScan);
        }

        // ---- 071 SM16239 ----

        private static IUpdateCapability Sm16239() => Caculator("SM16239", "Chip_SM16239_Pro.SupportFrequency2_1.Chip_SM16239_Caculator");

        /// <summary>WREG5: ratio code 1 (÷2), gray level 1 (256); WREG6 red n 3, m 2; WREG14 49 (50 refreshes); WREG31 divider 2.</summary>
        private static ReceiverCard Sm16239Card()
        {
            ReceiverCard card = Card();
            // (1 << 5) | (1 << 3) is 0x28: ratio code 1 from bit 5 and gray level code 1 from bit
            // 3.
            card.ConstData.ChipRegisterGroups[5].Red = (1u << 5) | (1u << 3);
            // In 0x32, the high nibble 3 is red's n and the low nibble 2 is red's m. Green and
            // blue keep 0, which is why they come to 133.
            card.ConstData.ChipRegisterGroups[6].Red = 0x32;
            // The register holds the refresh count minus one, so 49 gives 50.
            card.ConstData.ChipRegisterGroups[14].Red = 49;
            card.ConstData.ChipRegisterGroups[31].Red = 2;
            return card;
        }

        [Fact]
        public void Sm16239_calculator_gives_the_figures_of_its_formulas_at_60_and_120_Hz()
        {
            IUpdateCapability caculator = Sm16239();
            ReceiverCard card = Sm16239Card();

            // Worked by hand: GCLK units per scan = slowest channel ⌈(3 + 2 + 2)/2 + 256/2 + 4⌉ = 136
            // (green, blue ⌈1 + 128 + 4⌉ = 133); refreshes 49 + 1 = 50; max gamma 50·256/2 − 1 = 6399 → 13 bits;
            // per scan ⌊((125·(1000/60 − 0.004 − 0.1)·1000 − 40·8)/50 − 16)/16/8 − 4⌋ = ⌊319.31⌋;
            // per subfield ⌊((125·(1000/60 − 0.1)·1000 − (22 + 320·6)·8)/16 − 16)/128⌋ = ⌊1003.44⌋;
            // efficiency (256/2)·16·50·8·8/(1000/60·10⁶) = 0.393216.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 60f));
            var figures = card.ConstData.CapabilityParam;
            // Only red's WREG6 field is set, so red is the slowest channel and decides the 136.
            Assert.Equal(136u, figures.GclkCountPerScan);
            Assert.Equal(50u, figures.RefNumPerVs);
            Assert.Equal(6399u, figures.MaxGamma);
            Assert.Equal(13u, figures.GrayDepth);
            // 319.31 truncates to 319.
            Assert.Equal(319, (int)figures.TotalGclkUintCountPerScan);
            Assert.Equal(1003u, figures.TotalUnitCount);
            Assert.Equal(0.393216, figures.BrightEfficiency, 4);

            // At 120 Hz: per scan ⌊156.55⌋, per subfield ⌊494.81⌋, efficiency 0.786432.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 120f));
            // The register figures stay at 120 Hz; only the time-based figures change.
            Assert.Equal(136u, figures.GclkCountPerScan);
            Assert.Equal(156, (int)figures.TotalGclkUintCountPerScan);
            Assert.Equal(494u, figures.TotalUnitCount);
            Assert.Equal(0.786432, figures.BrightEfficiency, 4);
        }

        [Fact]
        public void Sm16239_calculator_refuses_a_call_without_frame_rate()
        {
            ReceiverCard card = Sm16239Card();
            // Unlike the other calculators in this class, this one answers null when the frame
            // rate is missing, not false.
            Assert.Null(Sm16239().UpdateCapability<ModuleChipType>(card));
            // The card stays unwritten, as with the other refusals.
            Assert.Equal(0u, card.ConstData.CapabilityParam.RefNumPerVs);
        }

        [Fact]
        public void Sm16239_divider_codes_other_than_2_and_4_divide_by_one()
        {
            ReceiverCard card = Sm16239Card();
            // Divider code 3 is neither 2 nor 4, so no division applies.
            card.ConstData.ChipRegisterGroups[31].Red = 3;
            Sm16239().UpdateCapability<ModuleChipType>(card, 60f);
            // 50·256 − 1 = 12799 → 14 bits.
            Assert.Equal(12799u, card.ConstData.CapabilityParam.MaxGamma);
            // 12799 lies between 8192 and 16383, so it needs 14 bits.
            Assert.Equal(14u, card.ConstData.CapabilityParam.GrayDepth);
        }

        // ---- 067 MBI5253_ND (calculator written for the part after 062/071) ----

        private static IUpdateCapability Mbi5253nd() => Caculator("MBI5253_ND", "Chip_MBI5253_ND_Pro.SupportFrequency2_1.Chip_MBI5253_ND_Caculator");

        [Fact]
        public void Mbi5253nd_calculator_gives_the_figures_of_its_formulas_at_60_and_120_Hz()
        {
            IUpdateCapability caculator = Mbi5253nd();
            // Every register group except the one set on the next line keeps its default of 0.
            ReceiverCard card = Card();
            card.ConstData.ChipRegisterGroups[0].Red = 1u << 7; // GrayDepth code 1: 13 bit

            // Worked by hand: 256 GCLKs + 4 blank units = 260 per scan; 2^(13−8) = 32 refreshes;
            // max gamma 2^13 − 1 = 8191; per scan ⌊((125·(1000/60 − 0.004 − 0.1)·1000 − 320)/32 − 16)/128 − 4⌋ = ⌊501.25⌋;
            // per subfield ⌊1003.44⌋ (as 062); efficiency 256·16·32·8·8/(1000/60·10⁶) = 0.503316.
            // The capability's third argument (a flag) is passed as it passes it.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 60f, false));
            var figures = card.ConstData.CapabilityParam;
            Assert.Equal(13u, figures.GrayDepth);
            Assert.Equal(260u, figures.GclkCountPerScan);
            Assert.Equal(32u, figures.RefNumPerVs);
            Assert.Equal(8191u, figures.MaxGamma);
            // Worked: 125·16.5627·1000 = 2070333.3; subtracting 320 gives 2070013.3; divided by 32
            // that is 64687.9; less 16 is 64671.9; divided by 128 that is 505.25; less 4 gives
            // 501.25.
            Assert.Equal(501, (int)figures.TotalGclkUintCountPerScan);
            Assert.Equal(1003u, figures.TotalUnitCount);
            Assert.Equal(0.503316, figures.BrightEfficiency, 4);

            // At 120 Hz: per scan ⌊(1028346.7/32 − 16)/128 − 4⌋ = ⌊246.94⌋, per subfield ⌊494.81⌋, efficiency doubles.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 120f, false));
            // The GCLK units per scan come from the registers alone, so they stay 260 at 120 Hz.
            Assert.Equal(260u, figures.GclkCountPerScan);
            Assert.Equal(246, (int)figures.TotalGclkUintCountPerScan);
            Assert.Equal(494u, figures.TotalUnitCount);
            Assert.Equal(1.006633, figures.BrightEfficiency, 4);
        }

        [Fact]
        public void Mbi5253nd_refresh_multipliers_and_gclk_multiplier_come_from_the_registers()
        {
            ReceiverCard card = Card();
            // Bit 7 stays clear, which selects GrayDepth code 0; bit 6 alone turns on the GCLK
            // multiplier.
            card.ConstData.ChipRegisterGroups[0].Red = 1u << 6;   // GclkMultiplier: 512 GCLKs; GrayDepth code 0: 14 bit
            card.ConstData.ChipRegisterGroups[1].Red = 1u << 10;  // RefershMult code 1: ×2
            card.ConstData.ChipRegisterGroups[1].Blue = 1u << 7;  // NTimesRefreshFun 1 + 1: ×2
            // This call omits the third flag argument, yet the assertions below show the figures
            // are still written.
            Mbi5253nd().UpdateCapability<ModuleChipType>(card, 60f);
            // 2^(14−8)·2·2 = 256 refreshes; 512 + 4 = 516 GCLK units; 16383.
            Assert.Equal(256u, card.ConstData.CapabilityParam.RefNumPerVs);
            Assert.Equal(516u, card.ConstData.CapabilityParam.GclkCountPerScan);
            // The maximum gamma follows only the 14-bit depth (2^14 − 1), not the refresh
            // multipliers.
            Assert.Equal(16383u, card.ConstData.CapabilityParam.MaxGamma);
        }

        [Fact]
        public void Mbi5253nd_calculator_refuses_a_missing_or_non_positive_frame_rate()
        {
            ReceiverCard card = Card();
            Assert.Equal(false, Mbi5253nd().UpdateCapability<ModuleChipType>(card));
            // A zero frame rate is refused even when the flag argument is given.
            Assert.Equal(false, Mbi5253nd().UpdateCapability<ModuleChipType>(card, 0f, false));
            Assert.Equal(0u, card.ConstData.CapabilityParam.RefNumPerVs);
        }

        // ---- Loading, as the program loads the plug-ins ----

        [Fact]
        public void P4_plugin_folders_are_found_by_the_factory_and_067_offers_its_V2_1_class()
        {
            // Each P4 chip name must resolve to a plug-in folder, as the factory looks it up.
            Assert.True(ChipCommon.Factory.ChipFactoryHelper.IsChipExists("SM16380SK", 0, false));
            Assert.True(ChipCommon.Factory.ChipFactoryHelper.IsChipExists("SM16239", 0, false));
            Assert.True(ChipCommon.Factory.ChipFactoryHelper.IsChipExists("MBI5253_ND", 0, false));

            // The factory picks the class by its [ChipPlugin] version: 067's plug-in answers V2.1 only.
            Assembly mbi5253 = LoadPlugin("MBI5253_ND");
            // RetrunFrequency returns the plug-in type that answers the given version, or null
            // when none does.
            Type chip = ChipCommon.Factory.ChipFactoryHelper.RetrunFrequency(mbi5253, Common.Public.Enums.FreVerionEnum.Ver_V2_1, null);
            // The chip class sits in namespace SupportFrequency, while its calculator sits in
            // SupportFrequency2_1. The ?. turns a null type into a failed Equal rather than an
            // exception.
            Assert.Equal("Chip_MBI5253_ND_Pro.SupportFrequency.Chip_MBI5253_ND", chip?.FullName);
            Assert.True(typeof(ChipCommon.Interfaces.IChipCommon).IsAssignableFrom(chip));
            // Asking for V3.1 must find no class.
            Assert.Null(ChipCommon.Factory.ChipFactoryHelper.RetrunFrequency(mbi5253, Common.Public.Enums.FreVerionEnum.Ver_V3_1, null));

            // 069's folder: its 2.1 class for V2.1.
            Assert.True(ChipCommon.Factory.ChipFactoryHelper.IsChipExists("MBI5264_ND", 0, false));
            // The type's namespace is Chip_MBI5264_Pro, without the _ND that the chip and folder
            // names carry.
            Type mbi5264 = ChipCommon.Factory.ChipFactoryHelper.RetrunFrequency(LoadPlugin("MBI5264_ND"), Common.Public.Enums.FreVerionEnum.Ver_V2_1, null);
            Assert.Equal("Chip_MBI5264_Pro.SupportFrequency2_1.Chip_MBI5264_ND", mbi5264?.FullName);
        }

        // ---- 069 MBI5264_ND (calculator written for the part's capability) ----

        private static IUpdateCapability Mbi5264nd() => Caculator("MBI5264_ND", "Chip_MBI5264_Pro.SupportFrequency2_1.Chip_MBI5264_ND_Caculator");

        /// <summary>Grey depth 16 − 2·(group 1 bit 14) = 14; PLL M 24, N 4, DIV code 3 (÷1): GCLK (125/8)·24/4 = 93.75 MHz.</summary>
        private static ReceiverCard Mbi5264ndCard()
        {
            ReceiverCard card = Card();
            card.ConstData.ChipRegisterGroups[1].Red = 1u << 14;
            // M sits from bit 7 up, N from bit 2, and DIV code 3 in the lowest bits. The GCLK
            // works out to (125/8)·24/4 = 15.625·6 = 93.75 MHz.
            card.ConstData.ChipRegisterGroups[12].Red = (24u << 7) | (4u << 2) | 3u;
            return card;
        }

        [Fact]
        public void Mbi5264nd_calculator_gives_the_figures_of_its_formulas_at_60_and_120_Hz()
        {
            IUpdateCapability caculator = Mbi5264nd();
            ReceiverCard card = Mbi5264ndCard();

            // Worked by hand: 2^(14−6) = 256 GCLKs per scan; refreshes ⌊(1000/60 − 0.004 − 0.1)·10⁶ ns · 93.75/1000
            // / (16·256)⌋ = ⌊379.09⌋; max gamma 2^14 − 1; per scan ⌊((2070333.3 − 320)/379 − 16)/128 − 4⌋ = ⌊38.55⌋;
            // per subfield ⌊1003.44⌋ (as 062); efficiency 379·16·256/(16666.67·93.75) = 0.993526.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 60f, false));
            var figures = card.ConstData.CapabilityParam;
            Assert.Equal(14u, figures.GrayDepth);
            Assert.Equal(256u, figures.GclkCountPerScan);
            // Unlike the other calculators, the refresh count here comes from the frame time and
            // the GCLK rate, not from a register, so it changes with the frame rate.
            Assert.Equal(379u, figures.RefNumPerVs);
            Assert.Equal(16383u, figures.MaxGamma);
            Assert.Equal(38, (int)figures.TotalGclkUintCountPerScan);
            Assert.Equal(1003u, figures.TotalUnitCount);
            // Worked: 379·4096 = 1552384, and 16666.67·93.75 = 1562500, so the ratio is 0.993526.
            Assert.Equal(0.993526, figures.BrightEfficiency, 4);

            // At 120 Hz: ⌊8.229333·10⁶·0.09375/4096⌋ = ⌊188.35⌋ refreshes; per scan ⌊(1028346.7/188 − 16)/128 − 4⌋ = ⌊38.61⌋;
            // per subfield ⌊494.81⌋; efficiency 188·4096/(8333.33·93.75) = 0.985661.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 120f, false));
            // Halving the frame rate's time budget roughly halves the refreshes, from 379 to 188.
            Assert.Equal(188u, figures.RefNumPerVs);
            // TotalGclkUintCountPerScan stays near 38 because the time per refresh hardly changes
            // when the refresh count follows the frame time.
            Assert.Equal(38, (int)figures.TotalGclkUintCountPerScan);
            Assert.Equal(494u, figures.TotalUnitCount);
            Assert.Equal(0.985661, figures.BrightEfficiency, 4);
        }

        [Fact]
        public void Mbi5264nd_extreme_pixel_mode_adds_a_grey_bit_and_the_divider_slows_the_gclk()
        {
            ReceiverCard card = Mbi5264ndCard();
            card.ConstData.ChipRegisterGroups[7].Red = 1u << 15;  // extreme pixels: 14 bit shows as 15
            card.ConstData.ChipRegisterGroups[7].Blue = 4u;       // 4 added GCLKs
            card.ConstData.ChipRegisterGroups[12].Red = (24u << 7) | (4u << 2) | 2u; // DIV 2: 46.875 MHz
            // The three changes act together: the extra grey bit and the 4 added GCLKs lengthen
            // each scan, and DIV 2 halves the GCLK rate.
            Mbi5264nd().UpdateCapability<ModuleChipType>(card, 60f);
            // 2^(15−6) + 4 = 516 GCLKs; ⌊16562666.7·0.046875/(16·516)⌋ = ⌊94.04⌋ refreshes; 2^15 − 1.
            Assert.Equal(15u, card.ConstData.CapabilityParam.GrayDepth);
            Assert.Equal(516u, card.ConstData.CapabilityParam.GclkCountPerScan);
            // Longer scans at half the GCLK rate leave 94 refreshes, against 379 with the base
            // card.
            Assert.Equal(94u, card.ConstData.CapabilityParam.RefNumPerVs);
            // 2^15 − 1 follows the displayed depth of 15, not the register's 14.
            Assert.Equal(32767u, card.ConstData.CapabilityParam.MaxGamma);
        }

        [Fact]
        public void Mbi5264nd_calculator_refuses_a_missing_or_non_positive_frame_rate()
        {
            ReceiverCard card = Mbi5264ndCard();
            Assert.Equal(false, Mbi5264nd().UpdateCapability<ModuleChipType>(card));
            // A negative rate is refused even when the flag argument is given.
            Assert.Equal(false, Mbi5264nd().UpdateCapability<ModuleChipType>(card, -1f, false));
            Assert.Equal(0u, card.ConstData.CapabilityParam.RefNumPerVs);
        }
    }
}
