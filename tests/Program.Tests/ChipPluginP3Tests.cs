using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ChipCommon.Interfaces;
using Common.Public.Enums;
using Common.SmartSetting.Interface;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Chip plug-ins 043 (ICND3065S_ND), each built as its own assembly in
    /// out/Resource/ChipLib/&lt;chip&gt;_Dic and loaded from there as the factory loads it.
    /// </summary>
    public class ChipPluginP3Tests
    {
        private static IUpdateCapability Icnd3065sCaculator()
        {
            Type type = ChipPlugin.Load("ICND3065S_ND").GetType("Chip_ICND3065S_ND_Pro.SupportFrequency2_1.Chip_ICND3065S_ND_Caculator");
            return (IUpdateCapability)Activator.CreateInstance(type, true);
        }

        /// <summary>
        /// A 32-scan card as the reading code makes one (modules, 64 register groups, timing), with
        /// the ICND3065S_ND registers the calculator reads: M = N = GMT = 1 (P/(M·N) = 1), 64 GCLK
        /// words per scan (group 5), TGP 64 (group 1, bits 6..0 = 63), Q = 1, no clock division.
        /// </summary>
        private static ReceiverCard Icnd3065sCard()
        {
            ReceiverCard card = new ReceiverCard();
            card.ConstData.CabinetConstructionInfo.ModuleInfos = new[] { new ModuleInfo { ScanType = (ModuleScanType)32 } };
            card.ConstData.ChipRegisterGroups = Enumerable.Range(0, 64).Select(i => new RegValueGroup()).ToArray();
            card.ConstData.CapabilityParam.DclkUnitCycle = 8;
            card.ConstData.CapabilityParam.ShiftUnitCount = 16;
            card.ConstData.CapabilityParam.BlankOptPreSet = 0;
            card.ConstData.DecodeParamCBB.BlankTime = 80;
            RegValueGroup[] regs = card.ConstData.ChipRegisterGroups;
            regs[1].Red = 63;   // TGP − 1
            regs[2].Red = 1;    // M
            regs[3].Red = 1;    // GMT
            regs[4].Red = 1;    // N
            regs[5].Red = 64;   // GCLK words per scan (×4)
            return card;
        }

        [Fact]
        public void Icnd3065s_calculator_gives_the_figures_of_its_formulas_at_60_and_120_Hz()
        {
            IUpdateCapability caculator = Icnd3065sCaculator();
            ReceiverCard card = Icnd3065sCard();

            // Worked by hand: field 1000/60 ms, wait 0.1 ms; blanking ⌈80/8⌉ = 10 units, line-open
            // 10 − (3 + ⌊4/1⌋) = 3. DCLK units per sub-field: 125·(16.667 − 0.1)·1000 = 2 070 833,
            // less (114 + 16·6 + 2)·8 = 1696, /32 scans − 16, /(16·8) = 505.
            // GCLK units per scan (red, the largest): ⌈(0 + 64·4 + 0 + 0 + 4)/1 + 1⌉ + 3 = 264.
            // Refreshes: (2 070 833 − 85·8) / ((264 + 3)·8·32 + 2·8) = 2 070 153 / 68 368 = 30.28 → 30.
            // GCLK units the field allows: (2 070 153/30 − 16)/32/8 − 3 = 266.49 → 266.
            // Efficiency (percent): 256·1·32·30·8·8 / (16.667·10⁶) · 100 = 94.37.
            // Grey: TGP 64 · 64 words · 4 · Q 1 · 1 = 16384 → max gamma 16383, 14 bits.
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 60f));
            var figures = card.ConstData.CapabilityParam;
            Assert.Equal(16u, figures.ShiftUnitCount);
            Assert.Equal(505u, figures.TotalUnitCount);
            Assert.Equal(264u, figures.GclkCountPerScan);
            Assert.Equal(30u, figures.RefNumPerVs);
            Assert.Equal(266u, figures.TotalGclkUintCountPerScan);
            Assert.Equal(94.37, figures.BrightEfficiency, 2);
            Assert.Equal(16383u, figures.MaxGamma);
            Assert.Equal(14u, figures.GrayDepth);
            Assert.Equal(8u, figures.GclkUnitCycle);

            // At 120 Hz, field 8.333 ms: 125·8.233·1000 = 1 029 167; sub-field units
            // ((1 029 167 − 1696)/32 − 16)/128 = 250.7 → 250; refreshes 1 028 487 / 68 368 = 15.04
            // → 15; GCLK units (1 028 487/15 − 16)/256 − 3 = 264.8 → 264; efficiency
            // 256·32·15·64 / 8.333·10⁶ · 100 = 94.37 (half the refreshes in half the field).
            caculator.UpdateCapability<ModuleChipType>(card, 120f);
            Assert.Equal(250u, figures.TotalUnitCount);
            Assert.Equal(15u, figures.RefNumPerVs);
            Assert.Equal(264u, figures.TotalGclkUintCountPerScan);
            Assert.Equal(94.37, figures.BrightEfficiency, 2);
        }

        [Fact]
        public void Icnd3065s_calculator_register_settings_change_the_figures()
        {
            IUpdateCapability caculator = Icnd3065sCaculator();

            // Stable-MU (group 54, bit 5) forces an even refresh count: 30 stays 30 at 60 Hz, and at
            // 50 Hz (field 20 ms) (125·19.9·1000 − 680)/68 368 = 36.37 → 36, even as well; at 55 Hz
            // (125·(18.182 − 0.1)·1000 − 680)/68 368 = 33.05 → 33, made 32.
            ReceiverCard card = Icnd3065sCard();
            card.ConstData.ChipRegisterGroups[54].Red = 1u << 5;
            caculator.UpdateCapability<ModuleChipType>(card, 55f);
            Assert.Equal(32u, card.ConstData.CapabilityParam.RefNumPerVs);

            // Halved-unit mode (group 6 VRed bit 2): ((2 070 833 − 848)/32 − 8)/64 = 1010.6 → 1010.
            card = Icnd3065sCard();
            card.ConstData.ChipRegisterGroups[6].VRed = 1u << 2;
            caculator.UpdateCapability<ModuleChipType>(card, 60f);
            Assert.Equal(1010u, card.ConstData.CapabilityParam.TotalUnitCount);

            // Clock division (group 6 bit 3) doubles the grey total: 32768 → 32767, 15 bits.
            card = Icnd3065sCard();
            card.ConstData.ChipRegisterGroups[6].Red = 1u << 3;
            caculator.UpdateCapability<ModuleChipType>(card, 60f);
            Assert.Equal(32767u, card.ConstData.CapabilityParam.MaxGamma);
            Assert.Equal(15u, card.ConstData.CapabilityParam.GrayDepth);
        }

        [Fact]
        public void Icnd3065s_calculator_refuses_missing_arguments_and_a_zero_m_or_n()
        {
            IUpdateCapability caculator = Icnd3065sCaculator();
            ReceiverCard card = Icnd3065sCard();

            // Without a frame rate nothing is computed.
            Assert.Null(caculator.UpdateCapability<ModuleChipType>(card));
            Assert.Equal(0u, card.ConstData.CapabilityParam.RefNumPerVs);

            // M = 0: the efficiency formula refuses (0), while P/(M·N) takes M as 1 for the rest.
            card.ConstData.ChipRegisterGroups[2].Red = 0;
            Assert.Equal(true, caculator.UpdateCapability<ModuleChipType>(card, 60f));
            Assert.Equal(0f, card.ConstData.CapabilityParam.BrightEfficiency);
            Assert.Equal(30u, card.ConstData.CapabilityParam.RefNumPerVs);
        }
    
        [Fact]
        public void Icnd3065s_smart_setting_step_recalculates_at_20_Hz_and_saves_the_scan_count()
        {
            ReceiverCard saved = CommonConstValue.Instance.ReceiverCardInstance;
            ReceiverCard card = Icnd3065sCard();
            CommonConstValue.Instance.ReceiverCardInstance = card;
            try
            {
                var chip = (IChipSmartSettingStepFactory)ChipPlugin.CreateChip("ICND3065S_ND", FreVerionEnum.Ver_V2_1);
                Assert.True(chip.FilledModuleInfoToScanBoardProperty());
                // At 20 Hz (field 50 ms): ⌊(125·49.9·1000 − 680)/68 368⌋ = 91 refreshes; 32 scans − 1 in register 0 bits 6..0.
                Assert.Equal(91u, card.ConstData.CapabilityParam.RefNumPerVs);
                Assert.Equal(31u, card.ConstData.ChipRegisterGroups[0].Red & 0x7F);
                Assert.Equal(31u, card.ConstData.ChipRegisterGroups[0].Blue & 0x7F);

                // A card without modules is refused.
                card.ConstData.CabinetConstructionInfo.ModuleInfos = new ModuleInfo[0];
                Assert.False(chip.FilledModuleInfoToScanBoardProperty());
            }
            finally
            {
                CommonConstValue.Instance.ReceiverCardInstance = saved;
            }
        }
    }
}
