using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ChipCommon.Enums;
using ChipCommon.Factory;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Public.Enums;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.ChipManager;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SILayer.HardwareWrapper;
using ProtocalLibComomon;
using SelnoTor.Bin;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Jobs of the P4b chip parts (058 DP3366s_CBB, 061 CFD335B_ND), each loaded from its own
    /// assembly in out/Resource/ChipLib/&lt;chip&gt;_Dic as ChipFactoryHelper loads it; their packages go
    /// out through SendScanBoardParameters to the controller stand-in, which then holds the bytes.
    /// </summary>
    [Collection("XController")]
    public class ChipPluginJobsP4Tests : ChipPluginJobs
    {
        private static readonly Dictionary<string, Assembly> Loaded = new Dictionary<string, Assembly>();

        public ChipPluginJobsP4Tests(ControllerFixture fixture) : base(fixture)
        {
            WriteScript();
        }

        /// <summary>
        /// The card's driver chip gets a chip script (as ChipManager reads one beside the program),
        /// so that 028 builds its CBB block for it.
        /// </summary>
        internal static void WriteScript()
        {
            Directory.CreateDirectory(ChipManager.ScriptFolder);
            File.WriteAllText(ScriptPath, "function getBaseProp() { return { RegGroupCnt: 32 }; }\nfunction getXBitData() { return { xBitHighValidEn: 0 }; }");
        }

        private const int ChipCode = 4401;

        internal static string ScriptPath => Path.Combine(ChipManager.ScriptFolder, ChipCode + ".js");

        public override void Dispose()
        {
            File.Delete(ScriptPath);
            base.Dispose();
        }

        private static Assembly LoadPlugin(string chip) => ChipPlugin.LoadOnce(Loaded, chip);

        /// <summary>
        /// A card as the reading code makes one: one 16-scan module, 8-cycle DCLK units, 320 shift
        /// units, blank preset 4 µs, blank time 32, 32 register groups (zeros) and its block arrays.
        /// </summary>
        internal static ReceiverCard Card()
        {
            var card = ChipPlugin.Card(32);
            ChipPlugin.FillArrays(card);
            card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType = ChipCode;
            card.ConstData.ChipRegisterBadPoint = new RegValueGroup[0];
            return card;
        }

        /// <summary>Sends a block as the host's SetSetp1 does: its data to its register address.</summary>
        private static PackageResult Send(Block block) => Send(block.RegisterAddr, block.Data);

        // ---- 058 DP3366s_CBB ----

        internal const string Dp3366 = "DP3366s_CBB";

        /// <summary>The plug-in made as the factory makes it, on a card that is the shared receiving card, its presets initialised as for a new screen.</summary>
        internal static IChipCommon NewDp3366(ReceiverCard card)
        {
            CommonConstValue.Instance.ReceiverCardInstance = card;
            Type type = ChipFactoryHelper.RetrunFrequency(LoadPlugin(Dp3366), FreVerionEnum.Ver_V2_1, null);
            var chip = (IChipCommon)Activator.CreateInstance(type);
            chip.InitParam(TransferState.New);
            return chip;
        }

        [Fact]
        public void Dp3366_factory_finds_the_plugin_by_its_2_1_version_only()
        {
            Assert.True(ChipFactoryHelper.IsChipExists(Dp3366, 0, false));
            Type type = ChipFactoryHelper.RetrunFrequency(LoadPlugin(Dp3366), FreVerionEnum.Ver_V2_1, null);
            Assert.Equal("Chip_DP3366sCBB_Pro.SupportFrequency.Chip_DP3366SCBB", type.FullName);
            Assert.True(typeof(ICommunication2).IsAssignableFrom(type));
            Assert.True(typeof(ICommonCbbInterface).IsAssignableFrom(type));
            Assert.Null(ChipFactoryHelper.RetrunFrequency(LoadPlugin(Dp3366), FreVerionEnum.Ver_V3_1, null));
        }

        [Fact]
        public void Dp3366_packages_reach_the_controller_with_the_preset_block_and_the_apply_commands()
        {
            ReceiverCard card = Card();
            card.ConstData.ChipRegisterGroups[5].Red = 0x1234;
            card.ConstData.ChipRegisterGroups[5].Green = 0x5678;
            IChipCommon chip = NewDp3366(card);
            List<Block> blocks = ((ICommunication2)chip).GetPackages<Block>();

            // One 2048-byte block per preset (one 60 Hz preset), then 5 → 0x02000082 and the apply 0x010000C1.
            Assert.Equal(new uint[] { 0x37000000, 0x02000082, 0x010000C1 }, blocks.Take(3).Select(b => b.RegisterAddr).ToArray());
            byte[] preset = blocks[0].Data;
            Assert.Equal(2048, preset.Length);
            // The CBB half as IReplacecbbAddress patches it.
            Assert.Equal(42, preset[56]);
            Assert.Equal(42, preset[123]);
            Assert.Equal(7, preset[140]);
            Assert.Equal(new byte[] { 20, 4 }, new[] { preset[218], preset[219] });
            Assert.Equal(card.ConstData.CapabilityParam.ShiftUnitCount, (uint)(preset[62] | preset[63] << 8));
            Assert.Equal((uint)card.ConstData.CapabilityParam.TotalGclkUintCountPerScan, (uint)(preset[91] | preset[92] << 8));
            // Blank 32 in 8-cycle DCLK units: 4.
            Assert.Equal(4, preset[64]);
            // Bytes 181/182: refreshes per frame, from group 13 bit 7 and group 1 bits 6..0 (count − 1), where the capability put them.
            uint refresh = card.ConstData.CapabilityParam.RefNumPerVs;
            Assert.InRange(refresh, 1u, 256u);
            Assert.Equal(refresh, (uint)(preset[181] | preset[182] << 8));
            // Byte 183: no open detection, no row edge, OD gain 0, bit 3 always set.
            Assert.Equal(8, preset[183]);
            // The register half (8 bytes per register: R, G, B, V): the preset's registers, taken from the card.
            Assert.Equal(new byte[] { 0x34, 0x12, 0x78, 0x56 }, preset.Skip(1024 + 5 * 8).Take(4).ToArray());

            foreach (Block block in blocks.Take(2))
            {
                Assert.Equal(PackageResult.Success, Send(block));
            }
            Assert.Equal(preset, Held(0x37000000, 2048));
            Assert.Equal(new byte[] { 5 }, Held(0x02000082, 1));
        }

        [Fact]
        public void Dp3366_second_preset_lands_8192_bytes_further_with_its_own_registers()
        {
            ReceiverCard card = Card();
            IChipCommon chip = NewDp3366(card);
            chip.AddItem(new AddFrequencyModel { FrequencyType = FrequencyTypeEnum.Fixed, FixedValue = 120f });
            List<Block> blocks = ((ICommunication2)chip).GetPackages<Block>();
            Assert.Equal(new uint[] { 0x37000000, 0x37002000 }, blocks.Take(2).Select(b => b.RegisterAddr).ToArray());
            Assert.Equal(PackageResult.Success, Send(blocks[1]));
            Assert.Equal(blocks[1].Data, Held(0x37002000, 2048));
            // The 120 Hz preset has fewer refreshes per frame than the 60 Hz one.
            uint at60 = (uint)(blocks[0].Data[181] | blocks[0].Data[182] << 8);
            uint at120 = (uint)(blocks[1].Data[181] | blocks[1].Data[182] << 8);
            Assert.True(at120 < at60, at120 + " < " + at60);
        }

        [Fact]
        public void Dp3366_cbb_patch_leaves_short_blocks_and_patches_the_bad_point_blocks()
        {
            ReceiverCard card = Card();
            IChipCommon chip = NewDp3366(card);
            var cbb = (ICommonCbbInterface)chip;

            // A block shorter than 1024 bytes is left as it is.
            byte[] shortBlock = new byte[512];
            cbb.IReplacecbbAddress(shortBlock);
            Assert.All(shortBlock, b => Assert.Equal(0, b));
            cbb.IReplacecbbAddress(null);

            card.ConstData.ChipRegisterGroups[16].Red = 0x84;
            cbb.SetRegisterBadPoint();
            Assert.Equal(8, card.Scanboard02Info.SendDataBadPoint[123]);
            Assert.Equal(42, card.Scanboard02Info.SendDataDisplay[123]);
            // Point detect: byte 84 = 8, and bytes 56/57 the module's scan type.
            Assert.Equal(8, card.Scanboard02Info.SendDataPointDtect[84]);
            Assert.Equal(new byte[] { 16, 0 }, new[] { card.Scanboard02Info.SendDataPointDtect[56], card.Scanboard02Info.SendDataPointDtect[57] });
            Assert.Equal(41, card.Scanboard02Info.SendDataPowerOn[56]);
            // Bad-point registers: entry 0 is group 16 with bit 7 cleared, entry 7 group 16 as it is.
            Assert.Equal(8, card.ConstData.ChipRegisterBadPoint.Length);
            Assert.Equal(0x04u, card.ConstData.ChipRegisterBadPoint[0].Red);
            Assert.Equal(0x84u, card.ConstData.ChipRegisterBadPoint[7].Red);
            // Point-detect registers: group 29 with bit 2 set, group 16 with it cleared.
            Assert.Equal(new uint[] { 0x04, 0x80 }, card.ConstData.ChipRegisterPointDetect.Select(g => g.Red).ToArray());
            // Power-on: every group but 8, the last slot left empty.
            Assert.Equal(32, card.ConstData.ChipRegisterLatPower.Length);
            Assert.Null(card.ConstData.ChipRegisterLatPower[31]);

            // The bad-point block goes out like the display block.
            Assert.Equal(PackageResult.Success, Send(new Block { RegisterAddr = 0x37100000, Data = card.Scanboard02Info.SendDataBadPoint }));
            Assert.Equal(card.Scanboard02Info.SendDataBadPoint, Held(0x37100000, card.Scanboard02Info.SendDataBadPoint.Length));
        }

        [Fact]
        public void Dp3366_cbb_patch_writes_a_blank_time_of_256_units_or_more_with_its_high_byte()
        {
            ReceiverCard card = Card();
            var cbb = (ICommonCbbInterface)NewDp3366(card);
            // Blank 4000 in 8-cycle DCLK units: 500 = 0x01F4, low byte first at 64, 93 and 105.
            card.ConstData.DecodeParamCBB.BlankTime = 4000;
            byte[] block = new byte[1024];
            cbb.IReplacecbbAddress(block);
            Assert.Equal(new byte[] { 0xF4, 0x01, 0xF4, 0x01, 0xF4, 0x01 }, new[] { block[64], block[65], block[93], block[94], block[105], block[106] });
        }

        [Fact]
        public void Dp3366_smart_setting_module_step_sets_20_Hz_figures_and_their_refresh_registers()
        {
            ReceiverCard card = Card();
            IChipCommon chip = NewDp3366(card);
            // The step runs the calculator at 20 Hz (passed as an int) and keeps the refresh count in the registers.
            Assert.True(((Common.SmartSetting.Interface.IChipSmartSettingStepFactory)chip).FilledModuleInfoToScanBoardProperty());
            Assert.Equal(16, (int)card.VarData.LogicalDataGroupCount);
            Assert.Equal(5, (int)card.ConstData.CapabilityParam.AddrExtend);
            uint refresh = card.ConstData.CapabilityParam.RefNumPerVs;
            Assert.InRange(refresh, 1u, 256u);
            uint stored = ((card.ConstData.ChipRegisterGroups[13].Red >> 7) & 1) * 128 + (card.ConstData.ChipRegisterGroups[1].Red & 0x7F) + 1;
            Assert.Equal(refresh, stored);
        }

        // ---- 061 CFD335B_ND ----

        private static PackageResult SetBadPointRegiserAndSend(ReceiverCard card)
        {
            Type helper = LoadPlugin("CFD335B_ND").GetType("Chip_CFD335B_ND_Pro.ChipHelper", true);
            return (PackageResult)helper.GetMethod("SetBadPointRegiserAndSend", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { card });
        }

        [Fact]
        public void Cfd335b_bad_point_registers_reach_the_controller_at_0x37204C00()
        {
            ReceiverCard card = Card();
            card.ConstData.ChipRegisterGroups = new[]
            {
                new RegValueGroup { Red = 0x11, Green = 0x22, Blue = 0x33, VRed = 0x44 },
                new RegValueGroup { Red = 0x01, Green = 0x0F, Blue = 0xFF08 },
            };
            Assert.Equal(PackageResult.Success, SetBadPointRegiserAndSend(card));

            // Three copies (red, green, blue targets) of the 2 groups, 8 bytes each: 48 bytes.
            // Group 1: bit 3 set on the target colour, cleared on the others; bit 4 set on all.
            byte[] expected =
            {
                0x11, 0, 0x22, 0, 0x33, 0, 0x44, 0,   0x19, 0, 0x17, 0, 0x10, 0xFF, 0, 0,
                0x11, 0, 0x22, 0, 0x33, 0, 0x44, 0,   0x11, 0, 0x1F, 0, 0x10, 0xFF, 0, 0,
                0x11, 0, 0x22, 0, 0x33, 0, 0x44, 0,   0x11, 0, 0x17, 0, 0x18, 0xFF, 0, 0,
            };
            Assert.Equal(expected, Held(0x37204C00, 48));
            Assert.Equal(6, card.ConstData.ChipRegisterBadPoint.Length);
            // The card's own groups stay as they were.
            Assert.Equal(0x01u, card.ConstData.ChipRegisterGroups[1].Red);
        }

        [Fact]
        public void Cfd335b_refuses_a_card_without_register_arrays_and_sends_nothing()
        {
            Fixture.Server.Memory.Write(CabinetId, 0x37204C00, new byte[8]);
            Assert.Equal(PackageResult.ParametersError, SetBadPointRegiserAndSend(null));
            ReceiverCard card = Card();
            card.ConstData.ChipRegisterBadPoint = null;
            Assert.Equal(PackageResult.ParametersError, SetBadPointRegiserAndSend(card));
            card = Card();
            card.ConstData.ChipRegisterGroups = null;
            Assert.Equal(PackageResult.ParametersError, SetBadPointRegiserAndSend(card));
            Assert.Equal(new byte[8], Held(0x37204C00, 8));
        }
    }
}
