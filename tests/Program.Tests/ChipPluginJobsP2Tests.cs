using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ChipCommon.Factory;
using Common.Public.Enums;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.RegValue;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SILayer.HardwareWrapper;
using ProtocalLibComomon;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The jobs of the plug-in classes of 022 (CFD455J_ND) and 039 (XM18160G), loaded from their
    /// own assemblies in out/Resource/ChipLib/&lt;chip&gt;_Dic: found by the factory by version, their
    /// CBB block patch sent through SendScanBoardParameters to the controller stand-in, and the
    /// cases their code checks.
    /// </summary>
    [Collection("XController")]
    public class ChipPluginJobsP2Tests : ChipPluginJobs
    {
        private const uint CbbBlock = 0x02000800;

        public ChipPluginJobsP2Tests(ControllerFixture fixture) : base(fixture)
        {
        }

        /// <summary>A card with one 16-scan module and six zero register groups, made the global card the plug-in takes when made.</summary>
        private static ReceiverCard UseCard(uint shiftUnits, uint gclkUnits)
        {
            var card = new ReceiverCard();
            card.ConstData.CabinetConstructionInfo.ModuleInfos = new[] { new ModuleInfo { ScanType = (Nova.DMLayer.Common.ModuleScanType)16 } };
            card.ConstData.ChipRegisterGroups = Enumerable.Range(0, 6).Select(i => new RegValueGroup()).ToArray();
            card.ConstData.CapabilityParam.DclkUnitCycle = 8;
            card.ConstData.CapabilityParam.ShiftUnitCount = shiftUnits;
            card.ConstData.CapabilityParam.TotalGclkUintCountPerScan = gclkUnits;
            card.ConstData.DecodeParamCBB.BlankTime = 32;
            CommonConstValue.Instance.ReceiverCardInstance = card;
            return card;
        }

        private static ICommonCbbInterface NewChip(string chip, FreVerionEnum version)
        {
            return (ICommonCbbInterface)ChipPlugin.CreateChip(chip, version);
        }

        [Fact]
        public void Plugins_are_found_in_their_folders_by_their_framework_version()
        {
            Assert.True(ChipFactoryHelper.IsChipExists("CFD455J_ND", 0, false));
            Assert.True(ChipFactoryHelper.IsChipExists("XM18160G", 0, false));

            // IsSupportFreVersion asks RetrunFrequency the same question; it names WPF's message box, which
            // Mono cannot load, so the question is put to RetrunFrequency directly.
            // The factory picks the class by its [ChipPlugin] version: 022's 2.1 class (FreVerion_3 = V2.1),
            // 039's (VERSION_TWENTY_ONE = V2.1).
            Assembly cfd455j = ChipPlugin.Load("CFD455J_ND");
            Assert.Equal("Chip_CFD455J_ND_Pro.SupportFrequency2_1.Chip_CFD455J_ND", ChipFactoryHelper.RetrunFrequency(cfd455j, FreVerionEnum.Ver_V2_1, null)?.FullName);
            Assembly xm18160g = ChipPlugin.Load("XM18160G");
            Type xm = ChipFactoryHelper.RetrunFrequency(xm18160g, FreVerionEnum.Ver_V2_1, null);
            Assert.Equal("Chip_XM18160G_Pro.SupportFrequency.Chip_XM18160G", xm?.FullName);
            Assert.True(typeof(ChipCommon.Interfaces.IChipCommon).IsAssignableFrom(xm));

            // 022's 3.1 class answers V3.1 (ChipOldVersion). The factory would reach it only after scanning
            // past the WPF view types, whose attributes Mono (no WPF) cannot load, so its mark is read here.
            var plugin3 = (ChipCommon.Attributes.ChipPluginAttribute)cfd455j.GetType("Chip_CFD455J_ND_Pro.SupportFrequency3_1.Chip_CFD455J_ND")
                .GetCustomAttributes(typeof(ChipCommon.Attributes.ChipPluginAttribute), false).Single();
            Assert.Equal(FreVerionEnum.Ver_V3_1, plugin3.VsFreqVersion);
            Assert.Equal("CFD455J_ND", plugin3.ChipName);
        }

        [Fact]
        public void Cfd455j_cbb_patch_reaches_the_card_through_SendScanBoardParameters()
        {
            UseCard(960, 534);
            ICommonCbbInterface chip = NewChip("CFD455J_ND", FreVerionEnum.Ver_V2_1);
            var block = new byte[1024];
            chip.IReplacecbbAddress(block);
            // PackageBuilder.IReplacecbbData: shift units 960 (0x03C0) low byte first at 62, 64, 76 and 78;
            // GCLK units per scan 534 (0x0216) at 91; blank time ⌈32 / 8⌉ = 4 at 93.
            Assert.Equal(new byte[] { 0xC0, 0x03, 0xC0, 0x03 }, block.Skip(62).Take(4).ToArray());
            Assert.Equal(new byte[] { 0xC0, 0x03, 0xC0, 0x03 }, block.Skip(76).Take(4).ToArray());
            Assert.Equal(new byte[] { 0x16, 0x02, 0x04, 0x00 }, block.Skip(91).Take(4).ToArray());

            Assert.Equal(PackageResult.Success, Send(CbbBlock, block));
            Assert.Equal(block, Held(CbbBlock, 1024));
        }

        [Fact]
        public void Bad_point_blocks_of_a_chip_without_script_data_stay_empty()
        {
            ReceiverCard card = UseCard(960, 534);
            // The card's arrays as a card read from a file has them (ReceiverCardOperate packs them).
            foreach (object part in new object[] { card.ConstData.CabinetConstructionInfo.ModuleInfos[0], card.Scanboard02Info, card.ConstData.CapabilityParam })
            {
                foreach (var property in part.GetType().GetProperties())
                {
                    if (property.CanWrite && property.PropertyType.IsArray && property.GetValue(part) == null)
                    {
                        property.SetValue(part, Array.CreateInstance(property.PropertyType.GetElementType(), 64));
                    }
                }
            }
            // No chip script is in the repository, so ReceiverCardOperate gives empty CBB blocks: the
            // plug-ins leave them empty (their length checks) and still take their register copies.
            foreach (var name in new[] { "CFD455J_ND", "XM18160G" })
            {
                ICommonCbbInterface chip = NewChip(name, FreVerionEnum.Ver_V2_1);
                chip.SetRegisterBadPoint(false);
                Assert.Empty(card.Scanboard02Info.SendDataDisplay);
                Assert.Empty(card.Scanboard02Info.SendDataBadPoint);
                Assert.Empty(card.Scanboard02Info.SendDataPowerOn);
                Assert.NotNull(card.ConstData.ChipRegisterLatPower);
            }
            // 022 takes four groups for the bad points.
            NewChip("CFD455J_ND", FreVerionEnum.Ver_V2_1).SetRegisterBadPoint(false);
            Assert.Equal(4, card.ConstData.ChipRegisterBadPoint.Length);
        }

        [Fact]
        public void Xm18160g_cbb_patch_reaches_the_card_through_SendScanBoardParameters()
        {
            UseCard(300, 0x0123);
            ICommonCbbInterface chip = NewChip("XM18160G", FreVerionEnum.Ver_V2_1);
            var block = new byte[1024];
            chip.IReplacecbbAddress(block);
            // ChipHelper.IReplacecbbData: the scan K constants, shift units 300 (0x012C) at 0x3E and 0x4C,
            // GCLK units 0x0123 at 0x5B.
            Assert.Equal(new byte[] { 0x70, 0xFE, 0x70, 0xFE, 0x70, 0xFE }, block.Skip(0x08).Take(6).ToArray());
            Assert.Equal(new byte[] { 0x61, 0xFF }, block.Skip(0x10).Take(2).ToArray());
            Assert.Equal(new byte[] { 0x2C, 0x01 }, block.Skip(0x3E).Take(2).ToArray());
            Assert.Equal(new byte[] { 0x2C, 0x01 }, block.Skip(0x4C).Take(2).ToArray());
            Assert.Equal(new byte[] { 0x23, 0x01 }, block.Skip(0x5B).Take(2).ToArray());

            Assert.Equal(PackageResult.Success, Send(CbbBlock, block));
            Assert.Equal(block.Take(0xB8).ToArray(), Held(CbbBlock, 0xB8));
        }

        [Fact]
        public void Short_blocks_are_left_alone_and_a_chip_without_a_folder_is_not_found()
        {
            UseCard(960, 534);
            // Both plug-ins patch the CBB block only when it has its full 1024 bytes.
            foreach (var chip in new[] { NewChip("CFD455J_ND", FreVerionEnum.Ver_V2_1), NewChip("XM18160G", FreVerionEnum.Ver_V2_1) })
            {
                var shortBlock = new byte[1023];
                chip.IReplacecbbAddress(shortBlock);
                Assert.All(shortBlock, b => Assert.Equal(0, b));
                chip.IReplacecbbAddress(null);
            }
            // A chip without a folder is not found.
            Assert.False(ChipFactoryHelper.IsChipExists("NO_SUCH_CHIP", 0, false));
        }
    }
}
