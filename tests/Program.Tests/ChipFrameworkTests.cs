using System;
using System.Collections.Generic;
using System.IO;
using ChipCommon;
using ChipCommon.Attributes;
using ChipCommon.Factory;
using ChipCommon.Helper;
using ChipCommon.Interfaces;
using ChipCommon.Model;
using Common.Public.Enums;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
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
        public void Plugin_folder_without_a_dll_gives_no_decoder_chip()
        {
            string folder = Path.Combine(ConstValue.CodeChipDllPath, "H5EMPTY_Dic");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "readme.txt"), "no plug-in here");
            try
            {
                Assert.Null(CodeChipFactoryHelper.GetDecodeChip("Chip_H5EMPTY"));
            }
            finally
            {
                Directory.Delete(folder, true);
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
    }
}
