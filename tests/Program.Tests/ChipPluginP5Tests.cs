using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ChipCommon.Enums;
using ChipCommon.Interfaces;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.Cabinet;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SelnoTor.Plugins.ChipCommon.Abstracts;
using Nova.SILayer.HardwareWrapper;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// P5 decoder-chip plug-ins (010 SM5368ND, 051 DP32020ND), each built as its own assembly in
    /// out/Resource/CodeChipLib/&lt;chip&gt;_Dic and loaded from there as CodeChipFactoryHelper loads it:
    /// their package bytes and RAM tables for two settings, the read-back and the cases their code checks.
    /// </summary>
    public class ChipPluginP5Tests
    {
        private static readonly Dictionary<string, Assembly> Loaded = new Dictionary<string, Assembly>();

        private static Assembly LoadDecoder(string chip) => ChipPlugin.LoadOnce(Loaded, chip, "CodeChipLib");

        private static readonly object CardLock = new object();

        /// <summary>A decoder chip made on a card of its own (the plug-ins take the global card when made).</summary>
        private static CodeChipAbstract NewChip(string chip, string typeName, ReceiverCard card)
        {
            Type type = LoadDecoder(chip).GetType(typeName);
            lock (CardLock)
            {
                ReceiverCard before = CommonConstValue.Instance.ReceiverCardInstance;
                CommonConstValue.Instance.ReceiverCardInstance = card;
                try
                {
                    return (CodeChipAbstract)Activator.CreateInstance(type);
                }
                finally
                {
                    CommonConstValue.Instance.ReceiverCardInstance = before;
                }
            }
        }

        private static ReceiverCard Card()
        {
            ReceiverCard card = new ReceiverCard();
            card.ConstData.CabinetConstructionInfo.ModuleInfos = new[] { new ModuleInfo { ScanType = (ModuleScanType)16 } };
            return card;
        }

        private static void Set(object chip, string property, object value)
        {
            chip.GetType().GetProperty(property).SetValue(chip, value);
        }

        private static object Get(object chip, string property)
        {
            return chip.GetType().GetProperty(property).GetValue(chip);
        }

        [Fact]
        public void Decoder_plug_ins_load_through_the_factory_from_their_folders()
        {
            // The program's folder is out/, where the plug-ins are built (Resource\CodeChipLib\<chip>_Dic).
            IDecodeChipCommon sm5368 = ChipCommon.Factory.CodeChipFactoryHelper.GetDecodeChip("Chip_SM5368ND");
            Assert.Equal("DecodeChip_SM5368ND.SM5368ND", sm5368.GetType().FullName);
            Assert.Equal("SM5368ND", sm5368.ChipPlugin.ChipName);
            IDecodeChipCommon dp32020 = ChipCommon.Factory.CodeChipFactoryHelper.GetDecodeChip("DP32020ND");
            Assert.IsAssignableFrom<IDecodeCbbInterface>(dp32020);
            // A decoder chip read back from its saved settings (the host keeps them as JSON).
            IDecodeChipCommon saved = ChipCommon.Factory.CodeChipFactoryHelper.GetChipByJson("{\"EliminatePotential\":7,\"ICSerialNumber\":3}", "SM5368ND");
            Assert.Equal(7, Get(saved, "EliminatePotential"));
            Assert.Equal(3, Get(saved, "ICSerialNumber"));
        }

        // ---- 010 SM5368ND ----

        private static CodeChipAbstract Sm5368(ReceiverCard card, int level, int enhance, int repeat, int chips)
        {
            CodeChipAbstract chip = NewChip("SM5368ND", "DecodeChip_SM5368ND.SM5368ND", card);
            Set(chip, "EliminatePotential", level);
            Set(chip, "ShadowEliminationEnhance", enhance);
            Set(chip, "RepeateDecodeEn", repeat);
            Set(chip, "ICSerialNumber", chips);
            return chip;
        }

        [Fact]
        public void Sm5368nd_is_a_decoder_plug_in_in_its_folder()
        {
            CodeChipAbstract chip = Sm5368(Card(), 11, 0, 0, 4);
            Assert.IsAssignableFrom<IDecodeChipCommon>(chip);
            Assert.IsAssignableFrom<ICommunication2>(chip);
            Assert.IsAssignableFrom<IDecodeCbbInterface>(chip);
            Assert.Equal("SM5368ND", chip.GetType().GetCustomAttributes(false).OfType<ChipCommon.Attributes.ChipPluginAttribute>().Single().ChipName);
        }

        [Fact]
        public void Sm5368nd_packages_for_two_settings()
        {
            // Level 11, no enhancement, repeat decoding on, 4 chips: AddressCapability (11-1)·4 = 0x28,
            // bad-point byte 5<<4 = 0x50, chip count 4-1 = 3; repeat count 4·8 = 32.
            ReceiverCard card = Card();
            CodeChipAbstract chip = Sm5368(card, 11, 0, 1, 4);
            List<PackageRequest> requests = ((ICommunication2)chip).GetPackages<PackageRequest>();
            Assert.Equal(new[] { 96, 217, 398 }, requests.Select(r => r.Offset));
            Assert.All(requests, r => Assert.Equal(160u, r.TagAddr));
            Assert.Equal(new byte[] { 0x50, 3, 0x28 }, requests.Select(r => r.DataFour.Single()));
            Assert.Equal(1, card.ConstData.DecodeParamCBB.BadPointRepeateDecodeEn);
            Assert.Equal(32, card.ConstData.DecodeParamCBB.BadPointDecodeRepeateCount);

            // Level 16, enhanced, repeat decoding off, 2 chips: 15·4 | 1<<1 = 0x3E, 0, 1; 2·8 = 16.
            card = Card();
            chip = Sm5368(card, 16, 1, 0, 2);
            List<SelnoTor.Bin.Block> blocks = ((ICommunication2)chip).GetPackages<SelnoTor.Bin.Block>();
            // The bin form: the 0x02000000 block plus the same offsets.
            Assert.Equal(new uint[] { 0x02000060, 0x020000D9, 0x0200018E }, blocks.Select(b => b.RegisterAddr));
            Assert.Equal(new byte[] { 0, 1, 0x3E }, blocks.Select(b => b.Data.Single()));
            Assert.Equal(0, card.ConstData.DecodeParamCBB.BadPointRepeateDecodeEn);
            Assert.Equal(16, card.ConstData.DecodeParamCBB.BadPointDecodeRepeateCount);

            // Another package type: no packages, the card's values still set.
            card = Card();
            chip = Sm5368(card, 16, 1, 1, 3);
            Assert.Empty(((ICommunication2)chip).GetPackages<string>());
            Assert.Equal(24, card.ConstData.DecodeParamCBB.BadPointDecodeRepeateCount);
        }

        [Fact]
        public void Sm5368nd_ram_table_for_two_settings()
        {
            // Entries 7-16 take bit 1: level-1 bits 3,2,1,0 in pairs, then the enhancement.
            // Level 11 (10 = 0b1010): entries 7,8 and 11,12 get bit 1 (0,1 -> 2,3), the others keep 0,1.
            ReceiverCard card = Card();
            card.Scanboard02Info.SendDataDisplay = new byte[512];
            card.ConstData.DecodeParamCBB.DecodeRamTableA = new char[15];
            IDecodeCbbInterface chip = (IDecodeCbbInterface)Sm5368(card, 11, 0, 0, 4);
            Assert.Null(chip.GetDecodeRamTable());
            string table = new string(card.ConstData.DecodeParamCBB.DecodeRamTableC);
            Assert.Equal(32, table.Length);
            // Entries from 26 on take the scan counts (ProcessArray); the chip's own entries are before.
            Assert.Equal("02301232301230101010123230", table.Substring(0, 26));
            Assert.Equal(1u, card.ConstData.DecodeParamCBB.TimingConfigMode);
            // Table C of 32 entries; table A starts at 32, table B at 32 + 15 rounded up to even, 48.
            Assert.Equal(32u, card.ConstData.DecodeParamCBB.ScanSwitchBaseAddr);
            Assert.Equal(48u, card.ConstData.DecodeParamCBB.FirstScanSwitchBaseAddr);
            Assert.Equal(new byte[] { 32, 0, 48, 0 }, card.Scanboard02Info.SendDataDisplay.Skip(212).Take(4));

            // Level 16 (15 = 0b1111), enhanced: every entry 7-16 gets bit 1.
            card = Card();
            chip = (IDecodeCbbInterface)Sm5368(card, 16, 1, 0, 4);
            chip.GetDecodeRamTable();
            Assert.Equal("02301232323232323010123230", new string(card.ConstData.DecodeParamCBB.DecodeRamTableC).Substring(0, 26));
            // No table A: both addresses are the length of table C.
            Assert.Equal(32u, card.ConstData.DecodeParamCBB.FirstScanSwitchBaseAddr);
        }

        [Fact]
        public void Sm5368nd_reads_its_bytes_back_and_ignores_a_short_block()
        {
            ReceiverCard card = Card();
            CodeChipAbstract chip = Sm5368(card, 11, 0, 0, 4);
            byte[] data = new byte[0x200];
            data[96] = 0x50;
            data[217] = 7;
            data[398] = 0x3E;
            ((IConvertChipReadDataFromScanBoard)chip).AnalysisChipRelatedData(new CabinetConvertHelper.RecviverCardReadParam { Address200Data = data }, ref card);
            // 0x3E: bit 1 enhancement, bits 2-5 level-1 = 15; high nibble 5 repeat on; 7+1 chips.
            Assert.Equal(1, Get(chip, "ShadowEliminationEnhance"));
            Assert.Equal(16, Get(chip, "EliminatePotential"));
            Assert.Equal(1, Get(chip, "RepeateDecodeEn"));
            Assert.Equal(8, Get(chip, "ICSerialNumber"));

            // Only a nibble of 5 means repeat decoding.
            data[96] = 0x40;
            ((IConvertChipReadDataFromScanBoard)chip).AnalysisChipRelatedData(new CabinetConvertHelper.RecviverCardReadParam { Address200Data = data }, ref card);
            Assert.Equal(0, Get(chip, "RepeateDecodeEn"));

            // Shorter than 0x200 bytes, or none: the settings stay.
            ((IConvertChipReadDataFromScanBoard)chip).AnalysisChipRelatedData(new CabinetConvertHelper.RecviverCardReadParam { Address200Data = new byte[0x1FF] }, ref card);
            ((IConvertChipReadDataFromScanBoard)chip).AnalysisChipRelatedData(null, ref card);
            Assert.Equal(16, Get(chip, "EliminatePotential"));
            Assert.Equal(8, Get(chip, "ICSerialNumber"));
        }

        // ---- 051 DP32020ND ----

        /// <summary>The chip as the host prepares it before a write (its lists), then the voltage and mode keys chosen.</summary>
        private static CodeChipAbstract Dp32020(ReceiverCard card, int voltageKey, int modeKey)
        {
            CodeChipAbstract chip = NewChip("DP32020ND", "DecodeChip_DP32020ND.DP32020ND", card);
            chip.InitParam(TransferState.AppBeforWrite);
            Set(chip, "BlankVoltage", new KeyAndValue { Key = voltageKey });
            Set(chip, "EliminationMode", new KeyAndValue { Key = modeKey });
            return chip;
        }

        [Fact]
        public void Dp32020nd_lists_start_at_2_75_V_normal_mode()
        {
            CodeChipAbstract chip = NewChip("DP32020ND", "DecodeChip_DP32020ND.DP32020ND", Card());
            chip.InitParam(TransferState.AppBeforWrite);
            var voltages = (System.Collections.IEnumerable)Get(chip, "BlankVoltage_ItemSourse");
            Assert.Equal(8, voltages.Cast<object>().Count());
            Assert.Equal(4, ((KeyAndValue)Get(chip, "BlankVoltage")).Key);
            Assert.Equal(0, ((KeyAndValue)Get(chip, "EliminationMode")).Key);
        }

        [Fact]
        public void Dp32020nd_package_byte_for_two_settings()
        {
            // Voltage key 4, normal mode: ((4&4)<<1) | (4&3) = 0x08, mode bit 2 clear.
            ReceiverCard card = Card();
            CodeChipAbstract chip = Dp32020(card, 4, 0);
            Set(chip, "ICSerialNumber", 4);
            PackageRequest request = ((ICommunication2)chip).GetPackages<PackageRequest>().Single();
            Assert.Equal(160u, request.TagAddr);
            Assert.Equal(398, request.Offset);
            Assert.Equal(new byte[] { 0x08 }, request.DataFour);
            Assert.Equal(0x08, card.ConstData.DecodeParam.CbbPublcDecodeParam);
            Assert.Equal(32, card.ConstData.DecodeParamCBB.BadPointDecodeRepeateCount);

            // Voltage key 5, open-circuit enhanced mode: 8 | 1 | 1<<2 = 0x0D, in the bin form at 0x0200018E.
            card = Card();
            chip = Dp32020(card, 5, 1);
            Set(chip, "ICSerialNumber", 6);
            SelnoTor.Bin.Block block = ((ICommunication2)chip).GetPackages<SelnoTor.Bin.Block>().Single();
            Assert.Equal(0x0200018Eu, block.RegisterAddr);
            Assert.Equal(new byte[] { 0x0D }, block.Data);
            Assert.Equal(48, card.ConstData.DecodeParamCBB.BadPointDecodeRepeateCount);
        }

        [Fact]
        public void Dp32020nd_without_its_lists_sends_zero_and_another_type_nothing()
        {
            // No InitParam: no voltage or mode chosen, GetDecodeParam logs and gives 0.
            ReceiverCard card = Card();
            CodeChipAbstract chip = NewChip("DP32020ND", "DecodeChip_DP32020ND.DP32020ND", card);
            Assert.Equal(new byte[] { 0 }, ((ICommunication2)chip).GetPackages<PackageRequest>().Single().DataFour);
            Assert.Empty(((ICommunication2)chip).GetPackages<PackageRequestV3Marker>());
            // A key absent from the list selects nothing.
            chip.InitParam(TransferState.AppBeforWrite);
            Set(chip, "BlankVoltage", new KeyAndValue { Key = 9 });
            Assert.Null(Get(chip, "BlankVoltage"));
        }

        private class PackageRequestV3Marker
        {
        }

        [Fact]
        public void Dp32020nd_ram_table_for_two_settings()
        {
            // Entries 8-15 take bit 0 in pairs: voltage bit 2, mode, voltage bit 1, voltage bit 0.
            // Key 4, mode 0: 8,9 -> 1,3; the others keep 0,2.
            ReceiverCard card = Card();
            IDecodeCbbInterface chip = (IDecodeCbbInterface)Dp32020(card, 4, 0);
            card.ConstData.DecodeParamCBB.DecodeRamTableA = new char[16];
            Assert.Null(chip.GetDecodeRamTable());
            string table = new string(card.ConstData.DecodeParamCBB.DecodeRamTableC);
            // Entry 0 takes the loop count (ProcessArray); entries 1-17 are the chip's.
            Assert.Equal("20202021302020208", table.Substring(1));
            Assert.Equal(18u, card.ConstData.DecodeParamCBB.ScanSwitchBaseAddr);
            Assert.Equal(34u, card.ConstData.DecodeParamCBB.FirstScanSwitchBaseAddr);

            // Key 5, mode 1: 8,9 and 10,11 and 14,15 -> 1,3; 12,13 keep 0,2.
            card = Card();
            chip = (IDecodeCbbInterface)Dp32020(card, 5, 1);
            chip.GetDecodeRamTable();
            Assert.Equal("20202021313021308", new string(card.ConstData.DecodeParamCBB.DecodeRamTableC).Substring(1));
            Assert.Equal(18u, card.ConstData.DecodeParamCBB.FirstScanSwitchBaseAddr);
        }

        [Fact]
        public void Dp32020nd_reads_its_bytes_back_and_ignores_short_blocks()
        {
            ReceiverCard card = Card();
            CodeChipAbstract chip = Dp32020(card, 4, 0);
            byte[] block200 = new byte[512];
            byte[] block372 = new byte[244];
            // 0x0D: mode bit 2 = 1; voltage (0x0D&3) | ((0x0D>>1)&4) = 5. 0x00,0x20: repeat off, 32 channels = 4 chips.
            // (Repeat decoding turning on enables the WPF count field of the page, which Mono lacks.)
            block200[398] = 0x0D;
            block372[242] = 0x00;
            block372[243] = 0x20;
            var read = new CabinetConvertHelper.RecviverCardReadParam { Address200Data = block200, Address3720ffset1280Data = block372 };
            ((IConvertChipReadDataFromScanBoard)chip).AnalysisChipRelatedData(read, ref card);
            Assert.Equal(1, ((KeyAndValue)Get(chip, "EliminationMode")).Key);
            Assert.Equal(5, ((KeyAndValue)Get(chip, "BlankVoltage")).Key);
            Assert.Equal(0, Get(chip, "RepeateDecodeEn"));
            Assert.Equal(4, Get(chip, "ICSerialNumber"));

            // 0x01,0x21: repeat off, 0x121 = 289 channels round up to 37 chips.
            block372[242] = 0x01;
            block372[243] = 0x21;
            ((IConvertChipReadDataFromScanBoard)chip).AnalysisChipRelatedData(read, ref card);
            Assert.Equal(0, Get(chip, "RepeateDecodeEn"));
            Assert.Equal(37, Get(chip, "ICSerialNumber"));

            // A block shorter than it reads (243 of the 0x372 block): nothing changes.
            read.Address3720ffset1280Data = new byte[243];
            block200[398] = 0;
            ((IConvertChipReadDataFromScanBoard)chip).AnalysisChipRelatedData(read, ref card);
            Assert.Equal(5, ((KeyAndValue)Get(chip, "BlankVoltage")).Key);
            Assert.Equal(37, Get(chip, "ICSerialNumber"));
        }

        // ---- 013 DP3378S (its Utils only: plug-in class, capability and view model wait, see README) ----

        private static MethodInfo Dp3378sHelper(string name)
        {
            Assembly assembly = ChipPlugin.LoadOnce(Loaded, "DP3378S");
            return assembly.GetType("Chip_DP3378S_Pro.Utils.Helper").GetMethod(name);
        }

        private static ReceiverCard Dp3378sCard(uint group24Red, uint group11VRed)
        {
            ReceiverCard card = Card();
            card.ConstData.ChipRegisterGroups = Enumerable.Range(0, 100).Select(i => new Nova.DMLayer.Object.RegValue.RegValueGroup()).ToArray();
            card.ConstData.ChipRegisterGroups[24].Red = group24Red;
            card.ConstData.ChipRegisterGroups[11].VRed = group11VRed;
            card.ConstData.CapabilityParam.ShiftUnitCount = 300;
            card.ConstData.CapabilityParam.DclkUnitCycle = 8;
            card.ConstData.CapabilityParam.DclkPhase = 4;
            card.ConstData.CapabilityParam.TotalGclkUintCountPerScan = 1074;
            card.ConstData.DecodeParamCBB.BlankTime = 2000;
            return card;
        }

        [Fact]
        public void Dp3378s_cbb_patch_for_two_register_settings()
        {
            MethodInfo patch = Dp3378sHelper("IReplacecbbData");

            // Group 24 Red bit 6 clear: 0x5D | K_ROW_EDGE 2 = 0x5F at 56 and 123; shift units 300 = 0x012C;
            // blank 2000 / DCLK cycle 8 = 250; group 11 VRed bits 15-14 zero: 0x08; 1074 = 0x0432; 8 - 4 = 4.
            byte[] data = new byte[1016];
            patch.Invoke(null, new object[] { data, Dp3378sCard(0, 0), 2 });
            Assert.Equal(new byte[] { 0x5F, 0x2C, 0x01, 0xFA, 0x00, 0x08, 0x32, 0x04, 0x5F, 0x04 },
                new[] { data[56], data[62], data[63], data[64], data[65], data[84], data[91], data[92], data[123], data[138] });

            // Bit 6 set: 0x1F, whose low nibble K_ROW_EDGE cannot change; bits 15-14 non-zero: 0x04.
            data = new byte[1016];
            patch.Invoke(null, new object[] { data, Dp3378sCard(0x40, 0xC000), 2 });
            Assert.Equal(new byte[] { 0x1F, 0x04, 0x1F }, new[] { data[56], data[84], data[123] });

            // A block shorter than 1016 bytes is left as it is.
            data = new byte[1015];
            patch.Invoke(null, new object[] { data, Dp3378sCard(0, 0), 2 });
            Assert.All(data, b => Assert.Equal(0, b));
        }

        [Fact]
        public void Dp3378s_channel_mode_sync_writes_group_3_and_refuses_without_a_setting()
        {
            MethodInfo sync = Dp3378sHelper("SyncChannelModeAfterSmartSet");
            ReceiverCard card = Dp3378sCard(0, 0);
            card.ConstData.ChipRegisterGroups[3].VRed = 0xABCD0000;
            var setting = new Nova.DMLayer.Object.ArrayOfDPChipsSetting.DPChipsSetting();
            // A given mode keeps its low 16 bits (65537 writes 1) in bits 15-0 of group 3 VRed.
            Assert.Equal(true, sync.Invoke(null, new object[] { card, setting, 65537 }));
            Assert.Equal(0xABCD0001u, card.ConstData.ChipRegisterGroups[3].VRed);
            Assert.Equal(false, sync.Invoke(null, new object[] { card, null, 1 }));
            // Too few register groups: the error is logged and false returned.
            card.ConstData.ChipRegisterGroups = new Nova.DMLayer.Object.RegValue.RegValueGroup[2];
            Assert.Equal(false, sync.Invoke(null, new object[] { card, setting, 1 }));
        }
    }
}
