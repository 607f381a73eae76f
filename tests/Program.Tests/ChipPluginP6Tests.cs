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

        // ---- 046 C8485 (calculator written for the part after 030/067) ----

        [Fact]
        public void C8485_is_found_by_the_factory_and_its_calculator_gives_the_figures_at_60_and_3840_Hz()
        {
            Assert.True(ChipFactoryHelper.IsChipExists("C8485", 0, false));
            Type chip = ChipFactoryHelper.RetrunFrequency(ChipPlugin.LoadOnce(Loaded, "C8485"), FreVerionEnum.Ver_V2_1, null);
            Assert.Equal("Chip_C8485_Pro.SupportFrequency.Chip_C8485", chip?.FullName);

            IUpdateCapability caculator = Caculator("C8485", "Chip_C8485_Pro.SupportFrequency2_1.Chip_C8485_Caculator");
            ReceiverCard card = ChipPlugin.Card(8);
            card.ConstData.ChipRegisterGroups[4].Red = 1; // PLLM 2, PLLN 1: GCLK cycle 8 / 2 = 4
            // Worked by hand: useful time 125·(1000/60 − 0.004 − 0.1)·1000 − 21·8 − 16·4 = 2070101.3;
            // a scan 256·4 + 4 blank units·8 = 1056; refreshes ⌊2070101.3/(1056·16 + 16)⌋ = 122;
            // per scan ⌊((2070101.3/122 − 16)/16 − 32)/4⌋ = 256; per subfield ⌊1003.44⌋ (as 067);
            // 122·256 steps → 2^15 − 1; efficiency 256·16·122·8·4/(1000/60·10⁶) = 0.959447.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 60f, false));
            var figures = card.ConstData.CapabilityParam;
            Assert.Equal(260u, figures.GclkCountPerScan);
            Assert.Equal(122u, figures.RefNumPerVs);
            Assert.Equal(256, (int)figures.TotalGclkUintCountPerScan);
            Assert.Equal(1003u, figures.TotalUnitCount);
            Assert.Equal(32767u, figures.MaxGamma);
            Assert.Equal(15u, figures.GrayDepth);
            Assert.Equal(0.959447, figures.BrightEfficiency, 4);

            // At 3840 Hz one refresh fits: per scan ⌊293.6⌋, per subfield ⌊2.08⌋, 256 steps → 8 bit.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 3840f, false));
            Assert.Equal(1u, figures.RefNumPerVs);
            Assert.Equal(293, (int)figures.TotalGclkUintCountPerScan);
            Assert.Equal(2u, figures.TotalUnitCount);
            Assert.Equal(255u, figures.MaxGamma);
            Assert.Equal(8u, figures.GrayDepth);
            Assert.Equal(0.503316, figures.BrightEfficiency, 4);

            // A frame rate of 0 or none is refused and leaves the figures.
            Assert.Equal(false, caculator.UpdateCapability<ModuleChipType>(card, 0f));
            Assert.Equal(false, caculator.UpdateCapability<ModuleChipType>(card));
            Assert.Equal(1u, figures.RefNumPerVs);
        }
    }
}
