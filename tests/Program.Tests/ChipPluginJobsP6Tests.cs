using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ChipCommon.Factory;
using ChipCommon.Interfaces;
using Common.SmartSetting.CommonData;
using Common.SmartSetting.Interface;
using Common.Public.Enums;
using ChipCommon.Enums;
using Nova.DMLayer.Object;
using Nova.DMLayer.Object.ScanBoard;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The P6 plug-in (025 DP3375S), loaded from its own assembly in out/Resource/ChipLib/DP3375S_Dic
    /// as ChipFactoryHelper loads it: its capability figures for two frame rates worked by hand, its
    /// packages sent through SendScanBoardParameters to the controller stand-in, which then holds the
    /// bytes. The smart-setting channel choice it makes is dropped afterwards.
    /// </summary>
    [Collection("XController")]
    public class ChipPluginJobsP6Tests : ChipPluginJobs
    {
        private static readonly Dictionary<string, Assembly> Loaded = new Dictionary<string, Assembly>();

        public ChipPluginJobsP6Tests(ControllerFixture fixture) : base(fixture)
        {
            ChipPluginJobsP4Tests.WriteScript();
        }

        public override void Dispose()
        {
            System.IO.File.Delete(ChipPluginJobsP4Tests.ScriptPath);
            SmartSettingConstValue.Instance.NextStepParamInstance = new AutoSetStepParam();
            base.Dispose();
        }

        /// <summary>The plug-in the factory picks for the version, made on the card as the shared card, its presets initialised for a new screen.</summary>
        private static IChipCommon NewChip(string chip, FreVerionEnum version, ReceiverCard card)
        {
            Assert.True(ChipFactoryHelper.IsChipExists(chip, 0, false));
            CommonConstValue.Instance.ReceiverCardInstance = card;
            Type type = ChipFactoryHelper.RetrunFrequency(ChipPlugin.LoadOnce(Loaded, chip), version, null);
            var plugin = (IChipCommon)Activator.CreateInstance(type);
            plugin.InitParam(TransferState.New);
            return plugin;
        }

        /// <summary>The first preset's capability recalculated for the frame rate: its refresh rate, the card's refreshes per frame.</summary>
        private static int[] Refresh(IChipCommon chip, ReceiverCard card, float frameRate)
        {
            object capability = ((System.Collections.IList)chip.GetType().GetProperty("CardParam").GetValue(chip))[0];
            capability.GetType().GetMethod("UpdateCapability").Invoke(capability, new object[] { frameRate });
            return new[] { (int)capability.GetType().GetProperty("RefreshRate").GetValue(capability), (int)card.ConstData.CapabilityParam.RefNumPerVs };
        }

        // ---- 025 DP3375S ----

        [Fact]
        public void Dp3375s_capability_counts_refreshes_per_frame_for_60_and_120_Hz()
        {
            ReceiverCard card = ChipPluginJobsP4Tests.Card();
            IChipCommon chip = NewChip("DP3375S", FreVerionEnum.Ver_V2_0, card);
            // 16 scans, DCLK 8, 320 shift units, blank 32/8 = 4, preset 4 µs, 256 GCLKs: a refresh takes
            // (256 + 4)·16·8 + 2·8 = 33296 ticks. 60 Hz: ⌊(125·(16.667 − 0.004 − 0.1)·1000 − 2560)/33296⌋ = 62;
            // 120 Hz: ⌊(125·(8.333 − 0.104)·1000 − 2560)/33296⌋ = 30.
            Assert.Equal(new[] { 62 * 60, 62 }, Refresh(chip, card, 60));
            Assert.Equal(new[] { 30 * 120, 30 }, Refresh(chip, card, 120));
        }

        [Fact]
        public void Dp3375s_channel_choice_reaches_the_controller()
        {
            ReceiverCard card = ChipPluginJobsP4Tests.Card();
            IChipCommon chip = NewChip("DP3375S", FreVerionEnum.Ver_V2_0, card);
            // Channel 2: parallel depth 2, data RGB code 0xD8, register 25 = 0x1E24 / 0x1E09 / 0x1E12.
            chip.GetType().GetMethod("GetChannelColorSettingDataPackage").Invoke(chip, new object[] { (byte)2 });
            Assert.Equal(new byte[] { 0xD8, 1 }, Held(0x020008B8, 2));
            Assert.Equal(new byte[] { 0x24, 0x1E, 0x09, 0x1E, 0x12, 0x1E }, Held(0x1B000000 + 24 * 8, 6));
            Assert.Equal(1u, card.ConstData.ChipRegisterGroups[3].VRed);
        }

        [Fact]
        public void Dp3375s_02_patch_follows_group_10_bit_1_and_leaves_a_short_block()
        {
            ReceiverCard card = ChipPluginJobsP4Tests.Card();
            var patch = (IReplace02Address)NewChip("DP3375S", FreVerionEnum.Ver_V2_0, card);
            byte[] block = new byte[512];
            patch.IReplace02Address(ref block);
            Assert.Equal(new byte[] { 6, 84, 1 }, new[] { block[402], block[425], block[493] });
            card.ConstData.ChipRegisterGroups[10].Red = 0x2;
            patch.IReplace02Address(ref block);
            Assert.Equal(85, block[425]);
            byte[] shortBlock = new byte[511];
            patch.IReplace02Address(ref shortBlock);
            Assert.Equal(0, shortBlock[402]);
        }

        [Fact]
        public void Dp3375s_smart_setting_end_keeps_the_60_Hz_refresh_count_less_one_in_groups_13_and_1()
        {
            ReceiverCard card = ChipPluginJobsP4Tests.Card();
            IChipCommon chip = NewChip("DP3375S", FreVerionEnum.Ver_V2_0, card);
            Assert.True(((IChipSmartSettingStepFactory)chip).UpdateScanBoardParamAfterDistributionFinish(new AutoSetStepParam()));
            // 62 refreshes at 60 Hz (as above): 61 = bit 7 of group 13 clear, group 1 bits 6..0 = 61.
            Assert.Equal(62u, card.ConstData.CapabilityParam.RefNumPerVs);
            Assert.Equal(61u, card.ConstData.ChipRegisterGroups[1].Red & 0x7F);
            Assert.Equal(0u, card.ConstData.ChipRegisterGroups[13].Red & 0x80);
        }

        [Fact]
        public void Dp3375s_module_step_without_a_next_step_parameter_still_stores_the_refresh_count()
        {
            ReceiverCard card = ChipPluginJobsP4Tests.Card();
            IChipCommon chip = NewChip("DP3375S", FreVerionEnum.Ver_V2_0, card);
            SmartSettingConstValue.Instance.NextStepParamInstance = null;
            Assert.True(((IChipSmartSettingStepFactory)chip).FilledModuleInfoToScanBoardProperty());
            uint refresh = card.ConstData.CapabilityParam.RefNumPerVs;
            Assert.Equal(refresh - 1, ((card.ConstData.ChipRegisterGroups[13].Red >> 7) & 1) * 128 + (card.ConstData.ChipRegisterGroups[1].Red & 0x7F));
        }

        [Fact]
        public void Dp3375s_blank_preset_comes_from_the_card_read_back()
        {
            IChipCommon chip = NewChip("DP3375S", FreVerionEnum.Ver_V2_0, ChipPluginJobsP4Tests.Card());
            ReceiverCard read = ChipPluginJobsP4Tests.Card();
            read.ConstData.CapabilityParam.BlankOptPreSet = 9;
            ((IConvertChipReadDataFromScanBoard)chip).AnalysisChipRelatedData(new Nova.DMLayer.Object.Cabinet.CabinetConvertHelper.RecviverCardReadParam(), ref read);
            Assert.Equal(9, chip.GetType().GetProperty("Blackfield").GetValue(chip));
        }
    }
}
