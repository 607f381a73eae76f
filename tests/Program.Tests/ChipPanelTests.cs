/*
 * Covers the decoder and chip-property classes of several driver chips and their WinForms panels.
 * Lookups by decode type or chip code must return the expected parameter, property, info and panel
 * classes. Parameters written into a 512-byte card block with ToArray must come back with
 * FromArray, and capability figures are checked against hand-traced formulas at 60 and 120 Hz.
 * Panels are driven through private members by reflection. One test starts the device service as a
 * separate process through WithService, sends from a decoder panel and reads the byte back from
 * the card at that address.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LCT.DataManager.TGDataManager;
using LCT.Utils.Models;
using SyveTra.GigabitSystem.ChipDataClass;
using SyveTra.GigabitSystem.ChipMaker;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;
using SyveTra.Message.Client;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The WinForms chip slices (family S): the loaders find their classes, their data turn to
    /// the card's bytes and back, and their panels write to the device-service stand-in.
    /// </summary>
    [Collection("Device service")]
    public class ChipPanelTests
    {
        /// <summary>
        /// The panel that sends and the read that checks both use this port, so they address the
        /// same card position.
        /// </summary>
        private const string Port = "COM3";

        /// <summary>
        /// Each row pairs a decode type with the parameter class and the panel class its lookups
        /// must return; a null panel type means only the parameter lookup is checked for that
        /// decoder.
        /// </summary>
        [Theory]
        [InlineData(DecodeType.EnumDecTypeDP3202_ND, typeof(ChipDP32020NDDecodeParam), typeof(UC_DP32020NDDecode))]
        [InlineData(DecodeType.MBS7986, typeof(ChipMBS7986DecodeParam), typeof(UC_MBS7986Decode))]
        [InlineData(DecodeType.CFD2138SPC, typeof(ChipCFD2138SPCDecodeParam), null)]
        [InlineData(DecodeType.MBI5988ND, typeof(ChipMBI5988NDDecodeParam), null)]
        [InlineData(DecodeType.DP32019ND, typeof(ChipDP32019NDDecodeParam), typeof(UC_DP32019NDDecode))]
        [InlineData(DecodeType.ChipLS9716NDCommonT300, typeof(ChipLS9716NDCommonDecodeParam), typeof(UC_LS9716NDCommonDecode))]
        [InlineData(DecodeType.ICN2013, typeof(ChipIcn2013DecodeParam), typeof(UC_ICN2013Decode))]
        [InlineData(DecodeType.DECODE_TYPE_HX6016ND, typeof(ChipHX6016NDDecodeParam), typeof(UC_HX6016NDDecode))]
        public void LoadersFindTheDecoderClassesAndPanels(DecodeType decodeType, Type paramType, Type panelType)
        {
            // The parameter lookup must return exactly paramType; Assert.IsType rejects derived
            // types.
            Assert.IsType(paramType, ScanBoardProperty.GetDecodeChipParamByDecodeType(decodeType));
            // The panel lookup runs for every row, so it must not throw even where the panel type
            // is left unchecked.
            UserControl panel = ChipUIMaker.GetDecodeTypeBaseControl(decodeType);
            if (panelType != null)
            {
                Assert.IsType(panelType, panel);
            }
        }

        [Fact]
        public void DecoderParametersGoToTheCardsBlockAndBack()
        {
            ScanBoardProperty prop = new ScanBoardProperty();
            // One card and one block are shared by all three decoders, so later writes overwrite
            // earlier ones at the same offsets: byte 398 holds 0x0D after DP3202-0ND and 0x4A
            // after MBI5988ND.
            byte[] block = new byte[512];

            // DP3202-0ND: code 5 = 0b101 (bit 2 of the code to register bit 3, bits 1..0 stay), pattern bit 2.
            ChipDP32020NDDecodeParam dp = new ChipDP32020NDDecodeParam { BlankVoltage = 5, BlankPattern = true };
            Assert.True(dp.ToArray(prop, ref block));
            // 0x0D = 0b1101: code 5 keeps bit 0 and moves its bit 2 to bit 3, giving 0x09, and the
            // pattern adds bit 2 (0x04).
            Assert.Equal(0x0D, block[398]);
            ChipDP32020NDDecodeParam dpRead = new ChipDP32020NDDecodeParam();
            Assert.True(dpRead.FromArray(block, ref prop));
            Assert.Equal(5, dpRead.BlankVoltage);
            Assert.True(dpRead.BlankPattern);
            // The send list has a single entry, and its address 0x0200018E is where the service
            // test reads the 0x0D back.
            Assert.Equal(0x0200018Eu, dp.GetDecodeParamSendList().Single().Address.Address);

            // MBI5988ND: short-circuit elimination bit 6 and level 3 as 8-3 in bits 3..1 (0x4A),
            // over-heat bit 7 of byte 96, IC count 4 enabled by 5 in the high nibble (0x54).
            ChipMBI5988NDDecodeParam mbi = new ChipMBI5988NDDecodeParam { FirstRegValue = 0, SecondRegValue = 0, MY5988ICNumber = 0 };
            mbi.EliminateShortCircuit = true;
            mbi.EliminateShortCircuitLevel = 3;
            mbi.Overheating = true;
            mbi.ICNumber = 4;
            mbi.ICNumberEn = true;
            Assert.True(mbi.ToArray(prop, ref block));
            // Traced: 0x4A = 0x40 for the elimination bit plus (8 - 3 = 5) shifted left by one
            // (0x0A); 0x54 = 5 in the high nibble plus the IC count 4.
            Assert.Equal(new byte[] { 0x4A, 0x80, 0x54 }, new[] { block[398], block[96], block[217] });
            ChipMBI5988NDDecodeParam mbiRead = new ChipMBI5988NDDecodeParam();
            Assert.True(mbiRead.FromArray(block, ref prop));
            // Reading undoes the 8 - level encoding and the nibble split, giving back level 3 and
            // count 4.
            Assert.Equal(3, mbiRead.EliminateShortCircuitLevel);
            Assert.Equal(4, mbiRead.ICNumber);
            Assert.True(mbiRead.ICNumberEn && mbiRead.Overheating && mbiRead.EliminateShortCircuit);

            // HX6016ND: the register holds the level plus 7.
            ChipHX6016NDDecodeParam hx = new ChipHX6016NDDecodeParam { ShadowEliminationLevel = 16 };
            // Registor is derived as soon as the level is set: 16 + 7 = 23; FromArray must undo
            // the offset and return 16.
            Assert.Equal(23, hx.Registor);
            Assert.True(hx.ToArray(prop, ref block));
            ChipHX6016NDDecodeParam hxRead = new ChipHX6016NDDecodeParam();
            Assert.True(hxRead.FromArray(block, ref prop));
            Assert.Equal(16, hxRead.ShadowEliminationLevel);
        }

        [Fact]
        public void DecoderRamTableHoldsTheChipsTableBeforeTheRowTables()
        {
            ScanBoardProperty prop = new ScanBoardProperty();
            prop.StandardLedModuleProp.ScanType = (ScanType)16;
            // GetDecodeRamTable also writes the table base addresses into prop.DecodeParamCBB, so
            // the addresses are checked on the same card that built the table.
            byte[] ram = new ChipDP32020NDDecodeParam().GetDecodeRamTable(prop);
            // Table C of 18 entries, table A (16 lines) from 18, table B from 34.
            Assert.Equal(18u, prop.DecodeParamCBB.ScanSwitchBaseAddr);
            Assert.Equal(34u, prop.DecodeParamCBB.FirstScanSwitchBaseAddr);
            // Table C takes offsets 0..17 and table A takes 18..33, so the length of 35 leaves a
            // single byte at 34 where table B starts.
            Assert.Equal(35, ram.Length);
            // Offset 17 is the last entry of table C.
            Assert.Equal(0x8, ram[17]);
        }

        [Fact]
        public void DecoderParametersReadFromTheBlockGiveTheSameRamTable()
        {
            // Each call builds a new 1/16-scan card, because GetDecodeRamTable writes base
            // addresses into the card it receives; comparing tables built on separate cards keeps
            // one call's writes out of the other.
            Func<ScanBoardProperty> board = () =>
            {
                ScanBoardProperty prop = new ScanBoardProperty();
                prop.StandardLedModuleProp.ScanType = (ScanType)16;
                return prop;
            };
            // This card only carries the ToArray and FromArray calls, and both decoders share it
            // and the block.
            ScanBoardProperty unused = board();
            byte[] block = new byte[512];

            // MBS7986: sustain on and over-temperature off sit in byte 399, the blank voltage in 398.
            ChipMBS7986DecodeParam mbs = new ChipMBS7986DecodeParam { GhostLevelSustainEn = true, OvertemperatureProtectionEn = false, BlankVoltage = 2 };
            Assert.True(mbs.ToArray(unused, ref block));
            ChipMBS7986DecodeParam mbsRead = new ChipMBS7986DecodeParam();
            Assert.True(mbsRead.FromArray(block, ref unused));
            Assert.True(mbsRead.GhostLevelSustainEn);
            Assert.False(mbsRead.OvertemperatureProtectionEn);
            // The tables from the written object and the read-back object must match byte for
            // byte, so every field that shapes the table must survive the block.
            Assert.Equal(mbs.GetDecodeRamTable(board()), mbsRead.GetDecodeRamTable(board()));

            ChipDP32020NDDecodeParam dp = new ChipDP32020NDDecodeParam { BlankVoltage = 5, BlankPattern = true };
            Assert.True(dp.ToArray(unused, ref block));
            ChipDP32020NDDecodeParam dpRead = new ChipDP32020NDDecodeParam();
            Assert.True(dpRead.FromArray(block, ref unused));
            // The DP3202-0ND write overwrites byte 398 left by MBS7986 in the shared block; the
            // round trip must still hold for the new decoder.
            Assert.Equal(dp.GetDecodeRamTable(board()), dpRead.GetDecodeRamTable(board()));
        }

        [Fact]
        public void DecoderPanelSendReachesTheCards()
        {
            WithService(proxy =>
            {
                ScanBoardProperty prop = new ScanBoardProperty();
                prop.DecodeChipParamExtendProp = new ChipDP32020NDDecodeParam { BlankVoltage = 5, BlankPattern = true };
                using (UC_DP32020NDDecode panel = new UC_DP32020NDDecode())
                {
                    // Proxy, port and card are all assigned before CreateControl, so the panel's
                    // load sees them, and DoEvents lets that load run.
                    panel.ServerProxy = proxy;
                    panel.SelectedPortName = Port;
                    panel.ScanBdProp = prop;
                    panel.CreateControl();
                    Application.DoEvents();
                    ManualResetEvent done = new ManualResetEvent(false);
                    // The test waits up to 5 s on this event rather than assuming the send has
                    // ended when the click handler returns.
                    panel.SendCompleted += (s, e) => done.Set();
                    // The click handler is invoked by reflection, with the panel as sender, just
                    // as a button click would call it.
                    typeof(UC_DP32020NDDecode).GetMethod("Bt_Send_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(panel, new object[] { panel, EventArgs.Empty });
                    Assert.True(done.WaitOne(5000));
                }
                // Reads one byte at 0x0200018E from card 0 on output 0 of COM3; a value of 0x0D
                // there means BlankVoltage 5 and the pattern bit reached the card.
                byte[] read = MarsDataSend.ReceiveCommandByScanner(proxy, new ScanBoardPositionNew { SelectedPortName = Port, PortIndex = 0, ScanBdIndex = 0 }, 0x0200018E, "read", 1);
                Assert.Equal(new byte[] { 0x0D }, read);
            });
        }

        [Fact]
        public void DP32019PanelKeepsTheValuesOfABoardAssignedAfterLoad()
        {
            ScanBoardProperty first = new ScanBoardProperty();
            first.DecodeChipParamExtendProp = new ChipDP32019NDDecodeParam { BlankVoltage = 2, BlankPattern = false };
            ScanBoardProperty second = new ScanBoardProperty();
            second.DecodeChipParamExtendProp = new ChipDP32019NDDecodeParam { BlankVoltage = 5, BlankPattern = true };
            using (UC_DP32019NDDecode panel = new UC_DP32019NDDecode())
            {
                panel.ScanBdProp = first;
                panel.CreateControl();
                Application.DoEvents();
                // The first card is loaded when the handle is created, and the second replaces it
                // afterwards; saving must yield the second card's 5 and true, not the first card's
                // 2 and false.
                panel.ScanBdProp = second;
                // What the send button does before it sends.
                panel.SaveDecodeParam();
                ChipDP32019NDDecodeParam sent = (ChipDP32019NDDecodeParam)panel.ScanBdProp.DecodeChipParamExtendProp;
                Assert.Equal(5, sent.BlankVoltage);
                Assert.True(sent.BlankPattern);
            }
        }

        [Fact]
        public void HX8065ChipIsFoundAndItsCapabilityFollowsTheFrameRate()
        {
            // The chip codes are used as they stand; the assertions tie 473 to the HX8065 classes
            // and 456 to the HX8016H info.
            ChipType hx8065 = new ChipType(473, false);
            Assert.IsType<ChipHX8065RGBVExtendProperty>(ScanBoardProperty.GetChipPropeyByChipType(hx8065));
            ChipInfoBase info = ChipDataMaker.GetChipInfo(hx8065);
            Assert.IsType<ChipHX8065Info>(info);
            Assert.IsType<ChipHX8016HInfo>(ChipDataMaker.GetChipInfo(new ChipType(456, false)));

            // Shift units 0 make the shift term of the formula below 0 + 8.
            ScanBoardProperty prop = new ScanBoardProperty { DclkUnitCycle = 10, ShiftUnitNum = 0, SubFields = 4 };
            prop.StandardLedModuleProp.ScanType = (ScanType)16;
            prop.ChipPropey = ScanBoardProperty.GetChipPropeyByChipType(hx8065);

            // Units of a sub-field: (125 * (1000/f - 0.08) * 1000 / DCLK cycle - 49 - (shift + 8)) / (16 * scan).
            // 60 Hz: (2073333.3 / 10 - 57) / 256 = 809.67 → 809.
            Assert.True(info.ScanBdCap.UpdateParameters(prop, 60f));
            Assert.Equal(809, info.ScanBdCap.TotalUnitNumPerSubField);
            // UpdateParameters stores the figure on the capability and also copies it into the
            // card's TotalUnitNum.
            Assert.Equal(809, prop.TotalUnitNum);
            // 120 Hz: (1031666.7 / 10 - 57) / 256 = 402.77 → 402.
            Assert.True(info.ScanBdCap.UpdateParameters(prop, 120f));
            Assert.Equal(402, info.ScanBdCap.TotalUnitNumPerSubField);
            // Gray clocks of a scan: 1024 / sub-fields.
            Assert.Equal(256, prop.GclkNumPerScan);
        }

        [Fact]
        public void SM16399CapabilityFollowsTheFrameRate()
        {
            ChipType sm16399 = new ChipType(407, false);
            Assert.IsType<ChipSM16399RGBVExtendProperty>(ScanBoardProperty.GetChipPropeyByChipType(sm16399));
            ChipInfoBase info = Assert.IsType<ChipSM16399Info>(ChipDataMaker.GetChipInfo(sm16399));

            // An irregular card keeps its shift units (128); DCLK cycle 10 (M1 = 10), 1/16 scan, wait 0.1 ms.
            ScanBoardProperty prop = new ScanBoardProperty { DclkUnitCycle = 10, ShiftUnitNum = 128, IsIrRegular = true, SubFields = 4 };
            prop.StandardLedModuleProp.ScanType = (ScanType)16;
            prop.ChipPropey = ScanBoardProperty.GetChipPropeyByChipType(sm16399);
            // (((125 * (T - 0.1) * 1000 - (10 * 11 + (29 + 7 * 136 + 1) * 10)) / 16 - 21) / 16 - 11) / 10:
            // 60 Hz: ((2070833.3 - 9930) / 16 - 21) / 16 - 11 = 8038.09 → 803.
            Assert.True(info.ScanBdCap.UpdateParameters(prop, 60f));
            // The last division is by the DCLK cycle: 8038.09 / 10 = 803.8, truncated to 803; at
            // 120 Hz, 3969.08 / 10 gives 396.
            Assert.Equal(803, info.ScanBdCap.TotalUnitNumPerSubField);
            // 120 Hz: ((1029166.7 - 9930) / 16 - 21) / 16 - 11 = 3969.08 → 396.
            Assert.True(info.ScanBdCap.UpdateParameters(prop, 120f));
            Assert.Equal(396, info.ScanBdCap.TotalUnitNumPerSubField);
        }

        [Fact]
        public void CapabilityPanelsAreFoundAndShowTheFigures()
        {
            Assert.IsType<UC_Capability_ChipHX8016H>(ChipUIMaker.GetCapabilityControl(new ChipType(456, false)));
            // The lookup by chip code returns a panel that is never shown, so UpdateCapability is
            // called explicitly once the card and sender are set.
            UC_Capability_ChipHX8065 panel = Assert.IsType<UC_Capability_ChipHX8065>(ChipUIMaker.GetCapabilityControl(new ChipType(473, false)));
            ScanBoardProperty prop = new ScanBoardProperty { DclkUnitCycle = 10, SubFields = 4 };
            prop.StandardLedModuleProp.ScanType = (ScanType)16;
            prop.ChipPropey = ScanBoardProperty.GetChipPropeyByChipType(new ChipType(473, false));
            panel.ScanBdProperty = prop;
            panel.SenderProperty = new SenderProperty { FieldRate = 60f };
            panel.UpdateCapability();
            // The refresh rate shown is refreshes per frame times the frame rate.
            Assert.Equal(809, prop.TotalUnitNum);
            // TB_RefreshRate1 is a private designer field; its text must equal RefNumPerVs times
            // 60, as the capability left it.
            TextBox refreshRate = (TextBox)typeof(UC_Capability_ChipHX8065).GetField("TB_RefreshRate1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(panel);
            Assert.Equal((prop.RefNumPerVs * 60).ToString(), refreshRate.Text);
        }

        [Fact]
        public void CapabilityPanelsTakeTheFrameRateBeforeTheCard()
        {
            UC_Capability_ChipHX8016H hx8016h = Assert.IsType<UC_Capability_ChipHX8016H>(ChipUIMaker.GetCapabilityControl(new ChipType(456, false)));
            UC_Capability_ChipHX8065 hx8065 = Assert.IsType<UC_Capability_ChipHX8065>(ChipUIMaker.GetCapabilityControl(new ChipType(473, false)));
            // The sending card's frame rate may come before the receiving card's property.
            hx8016h.SenderProperty = new SenderProperty { FieldRate = 60f };
            hx8065.SenderProperty = new SenderProperty { FieldRate = 60f };
            ScanBoardProperty prop = new ScanBoardProperty { DclkUnitCycle = 10, SubFields = 4 };
            prop.StandardLedModuleProp.ScanType = (ScanType)16;
            prop.ChipPropey = ScanBoardProperty.GetChipPropeyByChipType(new ChipType(473, false));
            // The card arrives after the frame rate here; the 809 units traced for 60 Hz show that
            // the stored rate is used when the card is assigned.
            hx8065.ScanBdProperty = prop;
            Assert.Equal(809, prop.TotalUnitNum);
        }

        [Fact]
        public void HX8065FirstGroupGoesToTheCardsBlockAndBack()
        {
            ScanBoardProperty prop = new ScanBoardProperty();
            ChipHX8065RGBVExtendProperty chip = new ChipHX8065RGBVExtendProperty();
            chip.RedProperty.FirstRegValue = 0x1234;
            chip.GreenProperty.FirstRegValue = 0x0056;
            chip.BlueProperty.FirstRegValue = 0x0708;
            byte[] block = new byte[512];
            Assert.True(chip.ToArray(prop, ref block));
            // The first group at 0x8D: each channel's value, low byte first.
            Assert.Equal(new byte[] { 0x34, 0x12, 0x56, 0x00, 0x08, 0x07 }, block.Skip(0x8D).Take(6).ToArray());
            ChipHX8065RGBVExtendProperty read = new ChipHX8065RGBVExtendProperty();
            Assert.True(read.FromArray(block, ref prop));
            Assert.Equal(0x1234, read.RedProperty.FirstRegValue);
            Assert.Equal(0x0708, read.BlueProperty.FirstRegValue);
            // The clone is made from the read-back object, so its green value must be the one that
            // came through the block.
            ChipHX8065RGBVExtendProperty copy = (ChipHX8065RGBVExtendProperty)read.Clone();
            Assert.Equal(0x0056, copy.GreenProperty.FirstRegValue);
        }

        [Theory]
        [InlineData(573, typeof(ChipTA8028GRGBVExtendProperty))]
        [InlineData(449, typeof(ChipMW1882RGBVExtendProperty))]
        [InlineData(577, typeof(ChipKXRSL9838BRGBVExtendProperty))]
        public void RZChipPropertiesAreFoundAndTheirGroupsGoToTheBlockAndBack(int chipCode, Type propertyType)
        {
            // Defaults are written, read into a new instance and written again; equal blocks show
            // that every byte the class writes is also read back.
            ChipBaseExtendPropey chip = ScanBoardProperty.GetChipPropeyByChipType(new ChipType(chipCode, false));
            Assert.IsType(propertyType, chip);
            ScanBoardProperty prop = new ScanBoardProperty();
            byte[] block = new byte[512];
            Assert.True(chip.ToArray(prop, ref block));
            ChipBaseExtendPropey read = (ChipBaseExtendPropey)Activator.CreateInstance(propertyType);
            Assert.True(read.FromArray(block, ref prop));
            byte[] again = new byte[512];
            Assert.True(read.ToArray(prop, ref again));
            Assert.Equal(block, again);
        }

        [Fact]
        public void Mw1882GainSetOnACloneLeavesTheOriginalsGain()
        {
            // Red gain in bits 5..0 of register word 1.
            ChipMW1882RGBVExtendProperty original = new ChipMW1882RGBVExtendProperty { RedGainReg = 1, RStartBit = 0, REndBit = 5 };
            original.RedGain = 10;
            ChipMW1882RGBVExtendProperty clone = (ChipMW1882RGBVExtendProperty)original.Clone();
            // Setting the clone's gain to 40 must leave the original's 10, so the two objects must
            // not share the gain's storage.
            clone.RedGain = 40;
            Assert.Equal(40, clone.RedGain);
            Assert.Equal(10, original.RedGain);
        }

        [Fact]
        public void Mw1882DefaultGainIsStep27OrTheLastStepOfAShorterTable()
        {
            // Default bit fields: a red field of one bit, 3 steps.
            new ChipMW1882RGBVExtendProperty().GetDefaultGain(out int step, out int reg, out float gain);
            // With the default one-bit red field the table has 3 steps, so the default is its last
            // step, 2, with gain 1; GetStepCurrentGain also holds a request for step 5 at step 2.
            Assert.Equal(2, step);
            Assert.Equal(1f, gain);
            new ChipMW1882RGBVExtendProperty().GetStepCurrentGain(5, out step, out gain);
            Assert.Equal(2, step);
            // Red bits 4..0: 33 steps, step 27 at 27 / 32.
            new ChipMW1882RGBVExtendProperty { REndBit = 4 }.GetDefaultGain(out step, out reg, out gain);
            // With 33 steps, step 27 exists and is the default: register 27 and gain 27 / 32 =
            // 0.84375.
            Assert.Equal(27, reg);
            Assert.Equal(27f / 32f, gain);
        }

        internal static void WithService(Action<LCTServerMessageProxy> body)
        {
            // The service runs as its own process for the length of one body call and is always
            // stopped in the finally block.
            Process service = Process.Start(DeviceTests.ServicePath());
            LCTServerMessageProxy proxy = new LCTServerMessageProxy();
            try
            {
                proxy.Initalize();
                string version;
                Stopwatch watch = Stopwatch.StartNew();
                // Registration is retried every 300 ms for up to 15 s because the process has only
                // just been started; the loop stops at the first success.
                while (!proxy.Register("LCT", out version) && watch.ElapsedMilliseconds < 15000)
                {
                    Thread.Sleep(300);
                }
                // IsRegisted decides the outcome, so a timeout fails here before the body runs.
                Assert.True(proxy.IsRegisted);
                body(proxy);
            }
            finally
            {
                // The proxy is terminated before the process is killed, and WaitForExit allows up
                // to 5 s for the process to end before the next test starts its own service.
                proxy.Terminate();
                service.Kill();
                service.WaitForExit(5000);
            }
        }
    }
}
