using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ChipCommon.Factory;
using ChipCommon.Interfaces;
using Common.Public.Enums;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.ChipManager;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SILayer.HardwareWrapper;
using ProtocalLibComomon;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The jobs of the plug-in classes of 001 (ICND1088), 017 (HX8066), 030 (CFD325S), 043 (ICND3065S_ND) and
    /// 062 (SM16380SK), now that 028 is in the
    /// build: the factory finds each in its folder by its [ChipPlugin] version; the chip's CBB
    /// blocks (SetRegisterBadPoint, IReplacecbbAddress) go out through SendScanBoardParameters to
    /// the controller stand-in as 028's smart send does (block to 0x02000800), and the stand-in
    /// then holds the chip's bytes; the length checks of their code.
    /// </summary>
    [Collection("XController")]
    public class ChipPluginJobsP1Tests : ChipPluginJobs
    {
        private const uint CbbAddress = 0x02000800;

        /// <summary>
        /// The card's driver-chip code, with a chip script (Resource/ChipJs/&lt;code&gt;.js, test data as in
        /// ChipPluginTests) that gives the base properties ReceiverCardOperate.ScanboardCbbData needs
        /// to build a CBB block; without one the block is empty.
        /// </summary>
        private const int TestChipCode = 4111;

        public ChipPluginJobsP1Tests(ControllerFixture fixture) : base(fixture)
        {
        }

        public override void Dispose()
        {
            File.Delete(Path.Combine(ChipManager.ScriptFolder, TestChipCode + ".js"));
            base.Dispose();
        }

        // ---- helpers ----

        /// <summary>
        /// A card as one read from a device has it: one module (RGB code 0,1,2,3, 16 scans, the test chip) whose
        /// arrays exist, 64 register groups, DCLK unit 8, GCLK unit 4, CBB blank time 100; made
        /// the shared card (CommonConstValue.ReceiverCardInstance) the plug-ins work on.
        /// </summary>
        private static ReceiverCard SharedCard()
        {
            var card = new ReceiverCard();
            var module = new ModuleInfo();
            card.ConstData.CabinetConstructionInfo.ModuleInfos = new[] { module };
            ChipPlugin.FillArrays(card);
            // The CBB blocks are the chip's to build: none yet.
            card.Scanboard02Info.SendDataDisplay = card.Scanboard02Info.SendDataPowerOn = null;
            card.Scanboard02Info.SendDataBadPoint = card.Scanboard02Info.SendDataPointDtect = null;
            module.RgbCode = new byte[] { 0, 1, 2, 3 };
            module.DriverChipType = TestChipCode;
            Directory.CreateDirectory(ChipManager.ScriptFolder);
            File.WriteAllText(Path.Combine(ChipManager.ScriptFolder, TestChipCode + ".js"),
                "function getBaseProp() { return { RegGroupCnt: 64, SupportCbb: true }; }\nfunction getXBitData() { return { xBitHighValidEn: 0 }; }");
            module.ScanType = (ModuleScanType)16;
            module.DataGroupCount = 1;
            module.ModuleGroupInfoArr = new[] { new ModuleGroupInfo { DataGroupInCabinet = 0 } };
            card.ConstData.ChipRegisterGroups = Enumerable.Range(0, 64).Select(i => new RegValueGroup()).ToArray();
            card.ConstData.CapabilityParam.DclkUnitCycle = 8;
            card.ConstData.CapabilityParam.GclkUnitCycle = 4;
            card.ConstData.DecodeParamCBB.BlankTime = 100;
            CommonConstValue.Instance.ReceiverCardInstance = card;
            return card;
        }

        /// <summary>The CBB block to the card as 028's SendScanBordSmartParam sends it; the stand-in's copy back.</summary>
        private byte[] SendAndHeld(byte[] block)
        {
            Assert.Equal(PackageResult.Success, Send(CbbAddress, block));
            return Held(CbbAddress, block.Length);
        }

        // ---- loading ----

        [Fact]
        public void Factory_finds_the_017_and_030_plugins_in_their_folders_by_their_versions()
        {
            Assert.True(ChipFactoryHelper.IsChipExists("HX8066", 0, false));
            Assert.True(ChipFactoryHelper.IsChipExists("CFD325S", 0, false));

            // 017 declares FreVerionEnum.Normal (V2.1), 030 FreVerionEnum.V3 (V3.0).
            Assembly hx8066 = ChipPlugin.Load("HX8066");
            Type chip = ChipFactoryHelper.RetrunFrequency(hx8066, FreVerionEnum.Ver_V2_1, null);
            Assert.Equal("Chip_HX8066_Pro.SupportFrequency2_1.Chip_HX8066", chip?.FullName);
            Assert.True(typeof(IChipCommon).IsAssignableFrom(chip));
            Assert.True(typeof(ICommonCbbInterface).IsAssignableFrom(chip));
            Assert.Null(ChipFactoryHelper.RetrunFrequency(hx8066, FreVerionEnum.Ver_V3_1, null));

            Assembly cfd325s = ChipPlugin.Load("CFD325S");
            chip = ChipFactoryHelper.RetrunFrequency(cfd325s, FreVerionEnum.Ver_V3_0, null);
            Assert.Equal("Chip_CFD325S_Pro.SupportFrequency.Chip_CFD325S", chip?.FullName);
            Assert.True(typeof(ICommunication2).IsAssignableFrom(chip));
            Assert.Null(ChipFactoryHelper.RetrunFrequency(cfd325s, FreVerionEnum.Ver_V2_1, null));

            // A chip whose folder holds no plug-in (003/008 are not built yet) is not found.
            Assert.False(ChipFactoryHelper.IsChipExists("ICND2167", 0, false));
            Assert.False(ChipFactoryHelper.IsChipExists("SM16519S", 0, false));
        }

        // ---- 017 HX8066 ----

        [Fact]
        public void Hx8066_bad_point_blocks_reach_the_controller_with_the_chip_bytes()
        {
            ReceiverCard card = SharedCard();
            var chip = (ICommonCbbInterface)ChipPlugin.CreateChip("HX8066", FreVerionEnum.Ver_V2_1);

            chip.SetRegisterBadPoint(false);

            // Three separate 1024-byte blocks, each with the chip's CBB bytes; byte 123 is the
            // control word: 0x10 display, 20 power-on only, 3 bad points.
            byte[] display = card.Scanboard02Info.SendDataDisplay;
            Assert.Equal(1024, display.Length);
            Assert.Equal(0x10, display[123]);
            Assert.Equal(20, card.Scanboard02Info.SendDataPowerOn[123]);
            Assert.Equal(3, card.Scanboard02Info.SendDataBadPoint[123]);
            Assert.NotNull(card.ConstData.ChipRegisterLatPower);
            Assert.NotNull(card.ConstData.ChipRegisterBadPoint);

            byte[] held = SendAndHeld(display);
            Assert.Equal(display, held);
            Assert.Equal(new byte[] { 0xE0, 0, 0xE0, 0, 0xE0, 0 }, held.Skip(8).Take(6).ToArray());
            Assert.Equal(0x01, held[134]);
            Assert.Equal(0x07, held[140]);
            Assert.Equal(0x55, held[170]);
            Assert.Equal(0x26, held[230]);
        }

        [Fact]
        public void Hx8066_short_blocks_are_left_as_they_are()
        {
            SharedCard();
            var chip = (ICommonCbbInterface)ChipPlugin.CreateChip("HX8066", FreVerionEnum.Ver_V2_1);

            byte[] cbb = new byte[1023];
            chip.IReplacecbbAddress(cbb, false);
            Assert.All(cbb, b => Assert.Equal(0, b));
            chip.IReplacecbbAddress(null, false);

            byte[] block02 = new byte[511];
            ((IReplace02Address)chip).IReplace02Address(ref block02, false);
            Assert.All(block02, b => Assert.Equal(0, b));
        }

        [Fact]
        public void Hx8066_02_block_marks_bad_point_removal_off()
        {
            SharedCard();
            var chip = (ICommonCbbInterface)ChipPlugin.CreateChip("HX8066", FreVerionEnum.Ver_V2_1);
            byte[] block02 = Enumerable.Repeat((byte)0xFF, 512).ToArray();

            ((IReplace02Address)chip).IReplace02Address(ref block02, false);

            // Removal switched off in the registers: 0x54 at 425; bit 7 of byte 473 cleared.
            Assert.Equal(0x54, block02[425]);
            Assert.Equal(0x7F, block02[473]);
        }

        // ---- 030 CFD325S ----

        [Fact]
        public void Cfd325s_bad_point_blocks_reach_the_controller_with_the_chip_bytes()
        {
            ReceiverCard card = SharedCard();
            var chip = (ICommonCbbInterface)ChipPlugin.CreateChip("CFD325S", FreVerionEnum.Ver_V3_0);

            chip.SetRegisterBadPoint(false);

            byte[] display = card.Scanboard02Info.SendDataDisplay;
            Assert.Equal(1024, display.Length);
            Assert.NotNull(card.Scanboard02Info.SendDataPowerOn);
            Assert.NotNull(card.Scanboard02Info.SendDataBadPoint);
            // The latch-power registers are a copy of the chip registers, not the same array.
            Assert.Equal(card.ConstData.ChipRegisterGroups.Length, card.ConstData.ChipRegisterLatPower.Length);
            Assert.NotSame(card.ConstData.ChipRegisterGroups, card.ConstData.ChipRegisterLatPower);

            byte[] held = SendAndHeld(display);
            Assert.Equal(display, held);
            // Fixed bytes of the chip: lat_power 4, start_lat 0xFF, 315 at 129, fug 1, output way 7.
            Assert.Equal(0x04, held[123]);
            Assert.Equal(0xFF, held[128]);
            Assert.Equal(new byte[] { 0x3B, 0x01 }, new[] { held[129], held[130] });
            Assert.Equal(0x01, held[134]);
            Assert.Equal(0x07, held[140]);
            // DCLK unit 8 at 133; blank time 100 / GCLK unit 4 = 25 at 93 and 105.
            Assert.Equal(8, held[133]);
            Assert.Equal(new byte[] { 25, 0 }, new[] { held[93], held[94] });
            Assert.Equal(new byte[] { 25, 0 }, new[] { held[105], held[106] });
            // Registers zero: refresh 0 and multiply 0 give 32·8·4 + 8 = 1032 (0x0408) at 117.
            Assert.Equal(new byte[] { 0x08, 0x04 }, new[] { held[117], held[118] });
        }

        [Fact]
        public void Cfd325s_short_blocks_are_left_as_they_are()
        {
            SharedCard();
            var chip = (ICommonCbbInterface)ChipPlugin.CreateChip("CFD325S", FreVerionEnum.Ver_V3_0);

            byte[] cbb = new byte[1023];
            chip.IReplacecbbAddress(cbb, false);
            Assert.All(cbb, b => Assert.Equal(0, b));

            byte[] block02 = new byte[511];
            ((IReplace02Address)chip).IReplace02Address(ref block02, false);
            Assert.All(block02, b => Assert.Equal(0, b));
            block02 = null;
            ((IReplace02Address)chip).IReplace02Address(ref block02, false);
            Assert.Null(block02);
        }

        // ---- 001 ICND1088 ----

        [Fact]
        public void Factory_finds_the_001_plugin_by_its_version()
        {
            Assert.True(ChipFactoryHelper.IsChipExists("ICND1088", 0, false));
            // 001 declares FreVerionEnum.V2_2, one of the names of V2.0.
            Assembly icnd1088 = ChipPlugin.Load("ICND1088");
            Type chip = ChipFactoryHelper.RetrunFrequency(icnd1088, FreVerionEnum.Ver_V2_0, null);
            Assert.Equal("Chip_ICND1088_Pro.SupportFrequency.Chip_ICND1088", chip?.FullName);
            Assert.True(typeof(ICommonCbbInterface).IsAssignableFrom(chip));
            Assert.Null(ChipFactoryHelper.RetrunFrequency(icnd1088, FreVerionEnum.Ver_V2_1, null));
        }

        [Fact]
        public void Icnd1088_bad_point_registers_and_blocks_reach_the_controller()
        {
            ReceiverCard card = SharedCard();
            var chip = (ICommonCbbInterface)ChipPlugin.CreateChip("ICND1088", FreVerionEnum.Ver_V2_0);

            chip.SetRegisterBadPoint(false);

            // The bad-point register set: telemetry off (0xAA) and flag erase (0x1AA) in R, G and B.
            RegValueGroup[] bad = card.ConstData.ChipRegisterBadPoint;
            Assert.Equal(0xAAu, bad[0].Red);
            Assert.Equal(0xAAu, bad[0].Blue);
            Assert.Equal(0x1AAu, bad[1].Green);
            Assert.Equal(new byte[] { 8, 10, 12, 18, 20, 22 }, card.ConstData.LatRamDisplay);
            // 128 point-detection entries, R/G/B 0x7280 + i.
            Assert.Equal(128, card.ConstData.ChipRegisterPointDetect.Length);
            Assert.Equal(0x7280u, card.ConstData.ChipRegisterPointDetect[0].Red);
            Assert.Equal(0x72FFu, card.ConstData.ChipRegisterPointDetect[127].Green);
            Assert.Equal(card.Scanboard02Info.SendDataBadPoint.Length, card.Scanboard02Info.SendDataPointDtect.Length);

            byte[] held = SendAndHeld(card.Scanboard02Info.SendDataDisplay);
            Assert.Equal(1024, held.Length);
            Assert.Equal(new byte[] { 0x55, 0, 0x55, 0, 0x55, 0 }, held.Skip(40).Take(6).ToArray());
            Assert.Equal(new byte[] { 0x55, 1, 0x55, 1, 0x55, 1 }, held.Skip(48).Take(6).ToArray());
            // DCLK count: blank time 100 over DCLK unit 8, rounded up.
            Assert.Equal(13, held[64]);
        }

        [Fact]
        public void Icnd1088_short_cbb_blocks_are_left_as_they_are()
        {
            SharedCard();
            var chip = (ICommonCbbInterface)ChipPlugin.CreateChip("ICND1088", FreVerionEnum.Ver_V2_0);
            byte[] cbb = new byte[1023];
            chip.IReplacecbbAddress(cbb, false);
            Assert.All(cbb, b => Assert.Equal(0, b));
        }
    
        // ---- 062 SM16380SK, 043 ICND3065S_ND ----

        [Fact]
        public void Sm16380sk_plugin_is_found_by_its_version_and_its_blocks_reach_the_controller()
        {
            ReceiverCard card = SharedCard();
            card.ConstData.ChipRegisterGroups[20].Red = 0x1234;
            var chip = (ICommonCbbInterface)ChipPlugin.CreateChip("SM16380SK", FreVerionEnum.Ver_V2_1);

            chip.SetRegisterBadPoint(false);

            // The power-on registers: group 0, power-on value 0x163F, group 24 with bit 7, the card's group 20.
            Assert.Equal(0x163Fu, card.ConstData.ChipRegisterLatPower[1].Red);
            Assert.Equal(0x1234u, card.ConstData.ChipRegisterLatPower[3].Red);
            Assert.NotNull(card.ConstData.LatRamBadPoint);
            byte[] held = SendAndHeld(card.Scanboard02Info.SendDataDisplay);
            Assert.Equal(1024, held.Length);
            // Short-circuit detect (G, B) at 0x08/0x10 and memory reset at 0x28.
            Assert.Equal(new byte[] { 0xAA, 0, 0xAA, 0, 0xAA, 0 }, held.Skip(0x08).Take(6).ToArray());
            Assert.Equal(new byte[] { 0xAA, 1, 0xAA, 1, 0xAA, 1 }, held.Skip(0x10).Take(6).ToArray());
            Assert.Equal(new byte[] { 0x55, 0, 0x55, 0, 0x55, 0 }, held.Skip(0x28).Take(6).ToArray());
        }

        [Fact]
        public void Icnd3065s_plugin_is_found_by_its_version_and_its_blocks_reach_the_controller()
        {
            Assert.True(ChipFactoryHelper.IsChipExists("ICND3065S_ND", 0, false));
            ReceiverCard card = SharedCard();
            card.ConstData.CapabilityParam.ShiftUnitCount = 300;
            // The chip's bad-point rows read register groups up to 67.
            card.ConstData.ChipRegisterGroups = Enumerable.Range(0, 68).Select(i => new RegValueGroup()).ToArray();
            var chip = (ICommonCbbInterface)ChipPlugin.CreateChip("ICND3065S_ND", FreVerionEnum.Ver_V2_1);

            chip.SetRegisterBadPoint(false);

            // The bad-point registers: 26 groups, with the fixed telemetry rows 170/426/85/341.
            Assert.Equal(26, card.ConstData.ChipRegisterBadPoint.Length);
            Assert.Equal(new short[] { 426, 426, 426, 0 }, card.Scanboard02Info.SecondConfigRegister);
            // Bad-point block: mode 0x1A at 56 and 123, blank time 100 over DCLK unit 8 rounded up = 13 at 64.
            byte[] bad = card.Scanboard02Info.SendDataBadPoint;
            Assert.Equal(new byte[] { 0x1A, 0x1A, 13, 1 }, new[] { bad[56], bad[123], bad[64], bad[134] });
            Assert.Equal(0x5B, card.Scanboard02Info.SendDataPowerOn[56]);

            byte[] held = SendAndHeld(card.Scanboard02Info.SendDataDisplay);
            // Display block: mode 91 at 56 and 123, shift units 300 (0x012C) at 62 and 76, 64 at 64, 7 at 140.
            Assert.Equal(new byte[] { 91, 0, 0, 0, 0, 0, 0x2C, 1, 64 }, held.Skip(56).Take(9).ToArray());
            Assert.Equal(new byte[] { 0x2C, 1 }, held.Skip(76).Take(2).ToArray());
            Assert.Equal(new byte[] { 91, 7 }, new[] { held[123], held[140] });

            // A block shorter than 1024 bytes is left as it is.
            byte[] cbb = new byte[1023];
            chip.IReplacecbbAddress(cbb, false);
            Assert.All(cbb, b => Assert.Equal(0, b));
        }

        // ---- 046 C8485 ----

        [Fact]
        public void C8485_bad_point_block_and_colour_preset_reach_the_controller()
        {
            ReceiverCard card = SharedCard();
            card.ConstData.CapabilityParam.ShiftUnitCount = 320;
            card.ConstData.CapabilityParam.RefNumPerVs = 12;
            card.ConstData.ChipRegisterGroups[1].Red = 0x0100;
            card.ConstData.ChipRegisterGroups[4].Red = 0x45; // PLLM 6, PLLN 2: 44 / ⌈6/2⌉ = 14
            var chip = (ICommonCbbInterface)ChipPlugin.CreateChip("C8485", FreVerionEnum.Ver_V2_1);

            chip.SetRegisterBadPoint(false);
            // Bad-point groups 0..2 are group 1 with bit 3 set; 3 and 4 group 1 as it is.
            Assert.Equal(new uint[] { 0x0108, 0x0108, 0x0108, 0x0100, 0x0100 }, card.ConstData.ChipRegisterBadPoint.Take(5).Select(g => g.Red).ToArray());
            byte[] held = SendAndHeld(card.Scanboard02Info.SendDataDisplay);
            // Mode 20 at 56, shift units 320 at 62 and 76, refreshes − 1 at 85, scans − 1 at 87,
            // blank 100/8 rounded up = 13 at 93, 14 at 95.
            Assert.Equal(new byte[] { 20, 64, 1, 64, 1, 11, 15, 13, 14, 7 }, new[] { held[56], held[62], held[63], held[76], held[77], held[85], held[87], held[93], held[95], held[140] });

            // Colour preset 2 (parallel mode 1, RGB code 216) writes groups 2 and 3 and sends the
            // register groups to 0x1B000000 and the two codes to 0x020008B8/9.
            chip.GetType().GetMethod("GetChannelColorSettingDataPackage").Invoke(chip, new object[] { (byte)2 });
            Assert.Equal(new byte[] { 0x92, 0x24 }, Held(0x1B000000 + 2 * 8, 2));
            Assert.Equal(new byte[] { 1, 0 }, Held(0x1B000000 + 3 * 8 + 6, 2)); // group 3 VRed: preset index 1
            Assert.Equal(new byte[] { 216, 1 }, Held(0x020008B8, 2));
            // Preset 0 (they run 1..18) is refused and changes nothing; a short CBB block is left alone.
            chip.GetType().GetMethod("GetChannelColorSettingDataPackage").Invoke(chip, new object[] { (byte)0 });
            Assert.Equal(1u, card.ConstData.ChipRegisterGroups[3].VRed);
            byte[] shortBlock = new byte[1023];
            chip.IReplacecbbAddress(shortBlock, false);
            Assert.All(shortBlock, b => Assert.Equal(0, b));
        }
    }
}
