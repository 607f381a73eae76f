using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ChipCommon;
using ChipCommon.Attributes;
using ChipCommon.Factory;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using ChipCommon.Enums;
using Common.Public.Enums;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.DMLayer.Object.XxController;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The chip framework (063): how the factory picks a plug-in class by its [ChipPlugin]
    /// version, how register writes land in the bits, and what happens when a chip or its
    /// plug-in is missing.
    /// </summary>
    public class ChipFrameworkTests
    {
        // Plug-in classes of this test assembly, as a chip plug-in dll would hold them; the
        // factory reads only their [ChipPlugin].
        [ChipPlugin("TESTCHIP", "1", true, "1.0.0.1", "test", VsFreqVersion = FreVerionEnum.Version2_1)]
        public class TestChipV21 { }

        [ChipPlugin("TESTCHIP", "1", true, "1.0.0.1", "test", VsFreqVersion = FreVerionEnum._VsFreV2_0)]
        public class TestChipV20 { }

        [Fact]
        public void Factory_picks_the_plugin_class_of_the_asked_version_whatever_its_spelling()
        {
            Type type = ChipFactoryHelper.RetrunFrequency(typeof(ChipFrameworkTests).Assembly, FreVerionEnum.Ver_V2_1, null);
            Assert.Equal(typeof(TestChipV21), type);
            Assert.Equal(typeof(TestChipV20), ChipFactoryHelper.RetrunFrequency(typeof(ChipFrameworkTests).Assembly, FreVerionEnum.Ver_V2_0, null));
        }

        [Fact]
        public void Factory_finds_no_class_for_a_version_no_plugin_offers()
        {
            Assert.Null(ChipFactoryHelper.RetrunFrequency(typeof(ChipFrameworkTests).Assembly, FreVerionEnum.Ver_V3_1, null));
        }

        [Fact]
        public void Unknown_chip_does_not_exist()
        {
            // (GetLastFrequencyVersion goes through IsSupportFreVersion, whose body names WPF
            // message boxes and so can't be compiled by Mono's JIT.)
            Assert.False(ChipFactoryHelper.IsChipExists("Chip_NOSUCHCHIP", 0, false));
        }

        [Fact]
        public void Catalogue_lists_the_built_plugins_and_the_factory_finds_each()
        {
            List<ChipConfig> drives = ArrayChipMarker.Instance.GetChipInfo();
            foreach (string name in new[] { "ICND1088", "HX8066", "CFD455J_ND", "CFD325S", "XM18160G", "DP3366s_CBB", "MBI5253_ND", "MBI5264_ND", "DP3378S", "ICND3065S_ND", "SM16380SK", "C8485", "DP3375S" })
            {
                ChipConfig chip = drives.Single(c => c.ChipName == "Chip_" + name);
                Assert.True(ChipFactoryHelper.IsChipExists(chip.ChipCode, chip.DriverTypePro), name);
                Assert.True(ChipFactoryHelper.IsChipExists(chip.ChipName, chip.ChipCode, false), name);
            }
            foreach (ChipConfig decoder in ArrayChipMarker.Instance.GetDecodeChipInfo().Where(c => c.ChipCode != 0))
            {
                Assert.NotNull(CodeChipFactoryHelper.GetDecodeChip(decoder.ChipName));
            }
            Assert.Equal(2, ArrayChipMarker.Instance.GetDecodeChipInfo().Count(c => c.ChipCode != 0));
            // A code the catalogue does not list is no chip.
            Assert.False(ChipFactoryHelper.IsChipExists(9999, 1));
        }

        [Fact]
        public void Plugin_folder_without_a_dll_gives_no_chip()
        {
            string folder = Path.Combine(ConstValue.CodeChipDllPath, "H5EMPTY_Dic");
            string driverFolder = Path.Combine(ConstValue.ChipDllPath, "H5EMPTY_Dic");
            Directory.CreateDirectory(folder);
            Directory.CreateDirectory(driverFolder);
            File.WriteAllText(Path.Combine(folder, "readme.txt"), "no plug-in here");
            File.WriteAllText(Path.Combine(driverFolder, "readme.txt"), "no plug-in here");
            try
            {
                Assert.Null(CodeChipFactoryHelper.GetDecodeChip("Chip_H5EMPTY"));
                Assert.False(ChipFactoryHelper.IsChipExists("Chip_H5EMPTY", 0, false));
            }
            finally
            {
                Directory.Delete(folder, true);
                Directory.Delete(driverFolder, true);
            }
        }

        [Fact]
        public void Register_write_sets_only_the_bit_field_of_the_chosen_colour()
        {
            List<Register> registers = new List<Register> { new Register { R = 0xFFFF, G = 0x0000 } };
            WriteRegisterHelper.WriteRegister(registers, RGBType.Red, 0, 7, 4, 0x3);
            WriteRegisterHelper.WriteRegister(registers, RGBType.GREEN, 0, 15, 8, 0xAB);
            Assert.Equal(0xFF3Fu, registers[0].R);
            Assert.Equal(0xAB00u, registers[0].G);
            // A field given low bit first is refused, as the helper documents.
            Assert.Null(WriteRegisterHelper.WriteRegister(registers, RGBType.B, 0, 0, 7, 1));
        }

        [Fact]
        public void Register_write_reaches_the_receiving_card_groups()
        {
            ReceiverCard card = new ReceiverCard();
            card.ConstData.ChipRegisterGroups = new[] { new RegValueGroup(), new RegValueGroup { VRed = 0x00F0 } };
            WriteRegisterHelper.WriteReceiverRegister(card, RGBType.V, 1, 3, 0, 0x5);
            Assert.Equal(0x00F5u, card.ConstData.ChipRegisterGroups[1].VRed);
        }

        // ---- 013 DP3378S's capability and 066's helpers through a loaded plug-in (the chip selected as ConstValue.NowSelectChipCommon) ----

        /// <summary>A card with one 16-scan module, DCLK cycle 8, 320 shift units, blank 32 ticks and 96 register groups.</summary>
        private static ReceiverCard PluginCard()
        {
            ReceiverCard card = new ReceiverCard();
            card.ConstData.CabinetConstructionInfo.ModuleInfos = new[] { new ModuleInfo { ScanType = (ModuleScanType)16 } };
            card.ConstData.ChipRegisterGroups = Enumerable.Range(0, 96).Select(i => new RegValueGroup()).ToArray();
            card.ConstData.CapabilityParam.DclkUnitCycle = 8;
            card.ConstData.CapabilityParam.ShiftUnitCount = 320;
            card.ConstData.CapabilityParam.BlankOptPreSet = 4;
            card.ConstData.DecodeParamCBB.BlankTime = 32;
            return card;
        }

        /// <summary>Runs the action with the chip of the plug-in folder (its class of the version) made and initialised on that card, as the selected chip.</summary>
        private static void WithPlugin(string chipName, FreVerionEnum version, ReceiverCard card, Action<IChipCommon> action)
        {
            ReceiverCard savedCard = CommonConstValue.Instance.ReceiverCardInstance;
            IChipCommon savedChip = ConstValue.NowSelectChipCommon;
            CommonConstValue.Instance.ReceiverCardInstance = card;
            try
            {
                string folder = Path.Combine(ConstValue.ChipDllPath, chipName + "_Dic");
                Type type = ChipFactoryHelper.RetrunFrequency(Assembly.Load(File.ReadAllBytes(Directory.GetFiles(folder, "*.dll").Single())), version, null);
                var chip = (IChipCommon)Activator.CreateInstance(type);
                chip.InitParam(TransferState.New);
                ConstValue.NowSelectChipCommon = chip;
                action(chip);
            }
            finally
            {
                ConstValue.NowSelectChipCommon = savedChip;
                CommonConstValue.Instance.ReceiverCardInstance = savedCard;
            }
        }

        [Fact]
        public void Dp3378s_capability_figures_for_two_frame_rates()
        {
            // The card of PluginCard: 256 GCLKs a line (the card names none), blank 32 ticks = 4 DCLKs.
            ReceiverCard card = PluginCard();
            WithPlugin("DP3378S", FreVerionEnum.Ver_V2_0, card, chip =>
            {
                dynamic capability = ((System.Collections.IList)chip.GetType().GetProperty("CardParam").GetValue(chip))[0];

                // 60 Hz: useful ticks 125·(16.667 − 0.004 − 0.1)·1000 − 320·8 = 2 067 773; one refresh
                // (256 + 4)·16·8 + 2·8 = 33 296 ticks: 62 refreshes, 3720 Hz; 62·256 = 15 872 levels: 14 bits;
                // efficiency 256·16·62·8·8 / 16.667·10⁶ = 97.52 %; 62 − 1 = 61 into group 1 bits 6..0.
                capability.UpdateCapability(60f);
                Assert.Equal(62u, card.ConstData.CapabilityParam.RefNumPerVs);
                Assert.Equal(3720, (int)capability.RefreshRate);
                Assert.Equal(14, (int)capability.GrayDepth);
                Assert.Equal(97.52, (double)capability.BrightEfficiency, 2);
                Assert.Equal(61u, card.ConstData.ChipRegisterGroups[1].Red & 0x7F);

                // 120 Hz: 1 026 107 ticks: 30 refreshes, 3600 Hz; 7680 levels: 13 bits; 94.37 %; 29.
                capability.UpdateCapability(120f);
                Assert.Equal(3600, (int)capability.RefreshRate);
                Assert.Equal(13, (int)capability.GrayDepth);
                Assert.Equal(94.37, (double)capability.BrightEfficiency, 2);
                Assert.Equal(29u, card.ConstData.ChipRegisterGroups[1].Red & 0x7F);
            });
        }

        [Fact]
        public void Gain_helper_sets_and_reads_the_selected_chips_gain_through_its_view_model()
        {
            WithPlugin("DP3378S", FreVerionEnum.Ver_V2_0, PluginCard(), chip =>
            {
                Assert.True(LCTDataContext.ChipGainHelper.SetGainInfo(new GainInfo { RGain = 40, GGain = 50, BGain = 60 }));
                GainInfo gain = LCTDataContext.ChipGainHelper.GetGainInfo();
                Assert.Equal(new uint[] { 40, 50, 60 }, new[] { gain.RGain, gain.GGain, gain.BGain });
                Assert.Equal(108, LCTDataContext.ChipGainHelper.CreateDefineCurrentGainStepInfo().TotalStep);
                Assert.Equal(63, LCTDataContext.ChipGainHelper.GetDefaultGain().RLevel);
            });
            // No chip selected: nothing to set.
            Assert.False(LCTDataContext.ChipGainHelper.SetGainInfo(new GainInfo()));
        }

        [Fact]
        public void Dp3378s_red_gray_level_above_the_maximum_is_written_to_the_registers_as_the_maximum()
        {
            WithPlugin("DP3378S", FreVerionEnum.Ver_V2_0, PluginCard(), chip =>
            {
                // The view model of the chip's editor, on the editor's registers (0-based as in the list).
                List<Register> registers = chip.Register[0].Registers;
                dynamic viewModel = chip.Register[0].UC_Resister.DataContext;
                // Maximum (16 + 1·128 + 1·256) / 4 = 100: register 2 R bits 6..0, 18 R bit 3, 22 R bits 7..5.
                registers[2].R = 16;
                registers[18].R = 0x08;
                registers[22].R = 0x20;
                Assert.Equal(100, (int)viewModel.MaxGrayLevel);

                // 300 is held at 100 = 0b1_100100: 36 in register 17 R bits 5..0, bit 6 in 20 R bit 3,
                // bits 7 and 8 (21 R bit 2, 22 R bit 4) clear.
                viewModel.GrayLevelR = 300;
                Assert.Equal(36u, registers[17].R & 0x3F);
                Assert.Equal(1u, (registers[20].R >> 3) & 1);
                Assert.Equal(0u, (registers[21].R >> 2) & 1);
                Assert.Equal(0u, (registers[22].R >> 4) & 1);
                Assert.Equal(100, (int)viewModel.GrayLevelR);
            });
        }

        [Fact]
        public void Point_detect_helper_finds_no_point_detection_in_a_chip_without_it()
        {
            // DP3378S's view model has no point detection: no parameters and no packages. (ICND1088's,
            // the one that has, cannot be initialised under Mono: see README.)
            WithPlugin("DP3378S", FreVerionEnum.Ver_V2_0, PluginCard(), chip =>
            {
                Assert.Null(LCTDataContext.ChipPointDetectHelper.GetPointDetectParameters());
                Assert.Empty(LCTDataContext.ChipPointDetectHelper.GetReadPackages());
            });
        }

        [Fact]
        public void Chips_version_helper_lists_the_catalogue_versions_of_a_chip()
        {
            ChipConfig chip = ArrayChipMarker.Instance.GetChipInfo().Single(c => c.ChipName == "Chip_DP3378S");
            chip.ChipVersion = new ChipVersion { ChipID = chip.ChipCode, Version = MainVersion.ScanCBB, SubVers = new List<SubVersionInfo> { new SubVersionInfo { Version = 1, Revision = 2, Notice = "no_such_notice" } } };
            try
            {
                ChipsVersionInfo info = LCTDataContext.ChipsVersionHelper.GetChipsVersionInfo(chip.ChipCode);
                Assert.True(info.IsSupport);
                ChipVersion version = Assert.Single(info.ChipsVersion);
                Assert.Equal(MainVersion.ScanCBB, version.Version);
                SubVersionInfo sub = Assert.Single(version.SubVers);
                Assert.Equal(new object[] { 1, 2, "" }, new object[] { sub.Version, sub.Revision, sub.Notice });
                // A code the catalogue does not list is not supported.
                Assert.False(LCTDataContext.ChipsVersionHelper.GetChipsVersionInfo(9999).IsSupport);
            }
            finally
            {
                chip.ChipVersion = null;
            }
        }
    }
}
