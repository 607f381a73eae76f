using System;
using System.Collections.Generic;
using System.Reflection;
using ChipCommon.Factory;
using ChipCommon.Interfaces;
using Common.Public.Enums;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ScanBoard;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Chip plug-ins brought in from the leftover parts (046 ...), each built as its own assembly in
    /// out/Resource/ChipLib/&lt;chip&gt;_Dic and loaded from there the way ChipFactoryHelper loads it.
    /// </summary>
    public class ChipPluginP6Tests
    {
        private static readonly Dictionary<string, Assembly> Loaded = new Dictionary<string, Assembly>();

        private static IUpdateCapability Caculator(string chip, string typeName)
        {
            return (IUpdateCapability)Activator.CreateInstance(ChipPlugin.LoadOnce(Loaded, chip).GetType(typeName, true), true);
        }

        // ---- 046 C8485 (calculator written for the part after 022, its register-compatible sibling) ----

        [Fact]
        public void C8485_is_found_by_the_factory_and_its_calculator_gives_the_figures_at_60_and_3840_Hz()
        {
            Assert.True(ChipFactoryHelper.IsChipExists("C8485", 0, false));
            Type chip = ChipFactoryHelper.RetrunFrequency(ChipPlugin.LoadOnce(Loaded, "C8485"), FreVerionEnum.Ver_V2_1, null);
            Assert.Equal("Chip_C8485_Pro.SupportFrequency.Chip_C8485", chip?.FullName);

            IUpdateCapability caculator = Caculator("C8485", "Chip_C8485_Pro.SupportFrequency2_1.Chip_C8485_Caculator");
            ReceiverCard card = ChipPlugin.Card(8);
            card.ConstData.ChipRegisterGroups[4].Red = 1; // PLL M 2, N 1: K = N/M = 0.5; sub-field 2
            // Worked by hand: GCLKs ⌈0.5·512⌉ = 256, units ⌈0.5·520⌉ = 260; row overhead (16 + 20)·8;
            // refreshes ⌊(125·(1000/60 − 0.004 − 0.1)·1000 − 288)/((260 + 4)·16·8 + 16)⌋ = ⌊61.2⌋;
            // per scan ⌊(2070045.3/61 − 16)/128 − 4⌋ = 260; per subfield ⌊1009.6⌋;
            // 61·512 − 1 = 31231 → 15 bit; efficiency 256·16·61·8·8/(1000/60·10⁶) = 0.959447.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 60f, false));
            var figures = card.ConstData.CapabilityParam;
            Assert.Equal(260u, figures.GclkCountPerScan);
            Assert.Equal(61u, figures.RefNumPerVs);
            Assert.Equal(260, (int)figures.TotalGclkUintCountPerScan);
            Assert.Equal(1009u, figures.TotalUnitCount);
            Assert.Equal(15u, figures.GrayDepth);
            Assert.Equal(32767u, figures.MaxGamma);
            Assert.Equal(0.959447, figures.BrightEfficiency, 4);

            // At 3840 Hz with sub-field 16 (group 0 bits 13..12 = 3): 32 GCLKs, 36 units, 3 refreshes,
            // per scan ⌊46.0⌋, per subfield ⌊8.2⌋; 3·64 − 1 = 191 is below the 11-bit floor.
            card.ConstData.ChipRegisterGroups[0].Red = 3u << 12;
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 3840f, false));
            Assert.Equal(36u, figures.GclkCountPerScan);
            Assert.Equal(3u, figures.RefNumPerVs);
            Assert.Equal(46, (int)figures.TotalGclkUintCountPerScan);
            Assert.Equal(8u, figures.TotalUnitCount);
            Assert.Equal(11u, figures.GrayDepth);
            Assert.Equal(2047u, figures.MaxGamma);
            Assert.Equal(0.377487, figures.BrightEfficiency, 4);

            // A frame rate of 0 or none is refused and leaves the figures.
            Assert.Equal(false, caculator.UpdateCapability<ModuleChipType>(card, 0f));
            Assert.Equal(false, caculator.UpdateCapability<ModuleChipType>(card));
            Assert.Equal(3u, figures.RefNumPerVs);
        }
    }
}
