using System;
using System.Collections.Generic;
using Nova.DMLayer.Object.ScanBoard;
using ProtocalLibComomon;
using ScanBoardAccessor;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Receiving-card parameters through SendScanBoardParameters as the program joins it: the
    /// selected controller card, SetCommand choosing the accessor for it, then Param / ParamRead,
    /// checked against the bytes the controller stand-in holds.
    /// </summary>
    [Collection("XController")]
    public class ScanBoardParamTests : IDisposable
    {
        /// <summary>
        /// Every Held read and every memory seed uses this cabinet; it matches the Id of the card
        /// selected in the constructor.
        /// </summary>
        private const ulong CabinetId = 1;

        private readonly ControllerFixture _fixture;

        public ScanBoardParamTests(ControllerFixture fixture)
        {
            _fixture = fixture;
            ControllerFixture.Register(fixture.Server.Port);
            // The fixture is shared across the collection, so this flag is reset to false for
            // every test here rather than inherited.
            _fixture.Server.AnswerBadBase64 = false;
            SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode = EquipmentConnectionMode.XControllerConnect;
            SelectedEquipmentManager.Instance.IsPortMode = false;
            SelectedEquipmentManager.Instance.IsMultiCard = false;
            var card = Card(CabinetId, 0);
            SelectedEquipmentManager.Instance.SelectedEquipmentList = new List<AbstractEquipment> { card };
            // SetCommand must come after the selection change, because Param and ParamRead are
            // chosen for the card passed here.
            SendScanBoardParameters.Instance.SetCommand(card);
        }

        public void Dispose()
        {
            SelectedEquipmentManager.Instance.SelectedEquipmentList = new List<AbstractEquipment>();
            SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode = EquipmentConnectionMode.Offline;
        }

        private static MxControllerEquipment Card(ulong id, uint index)
        {
            var card = new MxControllerEquipment { Id = id, IpAddress = ControllerFixture.Ip, OutputId = 0, Index = index };
            card.CabinetInfo.OutputCardID = 1;
            return card;
        }

        private byte[] Held(uint address, int length)
        {
            return _fixture.Server.Memory.Read(CabinetId, address, length);
        }

        /// <summary>A card with one module whose register arrays exist (zeros), as a card read from a file has them.</summary>
        private static ReceiverCard NewCard()
        {
            var card = new ReceiverCard();
            card.ConstData.CabinetConstructionInfo.ModuleInfos = new[] { new Nova.DMLayer.Object.CabinetConstruction.ModuleInfo() };
            // Only the module, its 02 info and the capability parameters are filled. Any writable
            // array property still null gets a 64-element array of zeros, so the image conversions
            // have storage to read from and write to.
            foreach (object part in new object[] { card.ConstData.CabinetConstructionInfo.ModuleInfos[0], card.Scanboard02Info, card.ConstData.CapabilityParam })
            {
                foreach (var property in part.GetType().GetProperties())
                {
                    // Arrays that are already set are left as they are, so values assigned by the
                    // constructors survive.
                    if (property.CanWrite && property.PropertyType.IsArray && property.GetValue(part) == null)
                    {
                        property.SetValue(part, Array.CreateInstance(property.PropertyType.GetElementType(), 64));
                    }
                }
            }
            return card;
        }

        /// <summary>
        /// This expression-bodied property is re-read on every use, so after a later SetCommand it
        /// returns the new card's command object.
        /// </summary>
        private static IParamCommand Param => SendScanBoardParameters.Instance.Param;

        [Fact]
        public void Brightness_WritesTwelveBitsOverTwoRegisters()
        {
            // The bin upload goes to licensed cabinets only (as in NetworkTests).
            EquipmentAuthorizingService.Instance.HadAuthorizeCount = 1;
            // The count is reset in finally, so a failed send cannot leave later tests running
            // with an authorised cabinet.
            try
            {
                Assert.Equal(PackageResult.Success, Param.SendNomalBright(70f));
            }
            finally
            {
                EquipmentAuthorizingService.Instance.HadAuthorizeCount = 0;
            }
            Assert.Equal(new byte[] { 0xB3 }, Held(0x02000001, 1));
            Assert.Equal(new byte[] { 0x20 }, Held(0x020001E6, 1));
        }

        [Fact]
        public void TestFrameAndBlackScreen_WriteTheirRegisters()
        {
            // The test-frame value is written unchanged to 0x02000101, and the black screen writes
            // 0xFF at the address just before it.
            Assert.Equal(PackageResult.Success, Param.SendTestFrame(0x12));
            Assert.Equal(new byte[] { 0x12 }, Held(0x02000101, 1));
            Assert.Equal(PackageResult.Success, Param.SendBlackTestFrame(true));
            Assert.Equal(new byte[] { 0xFF }, Held(0x02000100, 1));
        }

        [Fact]
        public void FrameRate_IsWrittenInEighthsThenApplied()
        {
            // SendFrequency's result is not checked, so only memory is asserted: a byte at
            // 0x0200010C followed by three bytes at 0x0200010D.
            Param.SendFrequency(60);
            Assert.Equal(new byte[] { 0x05 }, Held(0x0200010C, 1));
            Assert.Equal(new byte[] { 8, 0, 0 }, Held(0x0200010D, 3));
        }

        [Fact]
        public void ChipRegisters_GoToTheirOffsetAbove0x1B000000()
        {
            // The offset is added to the chip-register base: 0x1B000000 + 0x40 = 0x1B000040.
            Assert.Equal(PackageResult.Success, Param.SendChipRegisterData(new byte[] { 1, 2, 3 }, 0x40));
            Assert.Equal(new byte[] { 1, 2, 3 }, Held(0x1B000040, 3));
        }

        [Fact]
        public void RegisterResetAndSolidify_WriteTheCommandRegisters()
        {
            Assert.Equal(PackageResult.Success, Param.SendRegisterResetCommand(new byte[] { 1 }));
            Assert.Equal(new byte[] { 1 }, Held(0x01000090, 1));
            // Given explicit data, SolidParam writes that byte to 0x01000011, the same address
            // that ends the image-engine Block list.
            Assert.Equal(PackageResult.Success, Param.SolidParam(data: new byte[] { 0x05 }));
            Assert.Equal(new byte[] { 0x05 }, Held(0x01000011, 1));
        }

        [Fact]
        public void FunctionListAndVideoSource_AreReadFromTheCard()
        {
            // Marker bytes at the first and last of the 0x40 bytes make a read that is short or
            // shifted fail the comparison.
            var functions = new byte[0x40];
            functions[0] = 0xA5;
            functions[0x3F] = 0x5A;
            _fixture.Server.Memory.Write(CabinetId, 0x02000220, functions);
            // The video source format is the single byte seeded at 0x02000107.
            _fixture.Server.Memory.Write(CabinetId, 0x02000107, new byte[] { 3 });

            var read = SendScanBoardParameters.Instance.ParamRead.ReadFunctionList();
            Assert.Equal(PackageResult.Success, read.Item1);
            Assert.Equal(functions, read.Item2);
            Assert.Equal(new byte[] { 3 }, SendScanBoardParameters.Instance.ParamRead.ReadVideoSourceFormat().Data);
        }

        [Fact]
        public void ReceiverCardOperate_CapabilityAndCbbImagesRoundTrip()
        {
            // NewCard is used so that every register array exists. The 02 image is 512 bytes long,
            // with the module's columns and rows at bytes 10 and 11.
            var card = NewCard();
            var module = card.ConstData.CabinetConstructionInfo.ModuleInfos[0];
            module.DriverChipType = 0x21;
            module.PixelCols = 64;
            module.PixelRows = 32;
            card.ConstData.CapabilityParam.RefNumPerVs = 300;
            byte[] image = ReceiverCardOperate.Instance.Scanboard02Data(card);
            Assert.Equal(512, image.Length);
            Assert.Equal(new byte[] { 64, 32 }, new[] { image[10], image[11] });
            Assert.Equal(new byte[] { 0x2C, 0x02 }, new[] { image[0x27], image[0x28] });

            var back = NewCard();
            // Parsing the image into a fresh card restores the refresh count of 300, showing that
            // the field survives the round trip.
            ReceiverCardOperate.Instance.Address200DataToScanBoard(image, ref back);
            Assert.Equal(300, (int)back.ConstData.CapabilityParam.RefNumPerVs);

            // The 1024-byte CBB image, for a chip whose script gives its base properties.
            ChipPluginJobsP4Tests.WriteScript();
            // The script from ChipPluginJobsP4Tests gives the chip its base properties. It is
            // deleted in finally, even if an assert fails.
            try
            {
                var cbbCard = ChipPluginJobsP4Tests.Card();
                cbbCard.ConstData.CapabilityParam.RefNumPerVs = 300;
                cbbCard.ConstData.CapabilityParam.BlankOptPreSet = 0x0123;
                cbbCard.ConstData.DecodeParamCBB.LoopStart0 = 0x0456;
                byte[] cbb = ReceiverCardOperate.Instance.ScanboardCbbData(cbbCard);
                Assert.Equal(1024, cbb.Length);
                var cbbBack = ChipPluginJobsP4Tests.Card();
                ReceiverCardOperate.Instance.AddressCbbDataToScanBoard(cbb, ref cbbBack);
                Assert.Equal(300u, cbbBack.ConstData.CapabilityParam.RefNumPerVs);
                // DclkUnitCycle is not set in this test, so the 8 read back is whatever
                // ChipPluginJobsP4Tests.Card supplies, carried through the image.
                Assert.Equal(8u, cbbBack.ConstData.CapabilityParam.DclkUnitCycle);
                Assert.Equal(0x0123, (int)cbbBack.ConstData.CapabilityParam.BlankOptPreSet);
                Assert.Equal(0x0456u, cbbBack.ConstData.DecodeParamCBB.LoopStart0);
            }
            finally
            {
                System.IO.File.Delete(ChipPluginJobsP4Tests.ScriptPath);
            }
        }

        [Fact]
        public void ReceiverCardOperate_CbbImage_FillsACardWithoutRegisterArrays()
        {
            ChipPluginJobsP4Tests.WriteScript();
            try
            {
                var card = ChipPluginJobsP4Tests.Card();
                card.Scanboard02Info.DataTimeCntNumReg = new ushort[] { 1, 2, 3 };
                byte[] cbb = ReceiverCardOperate.Instance.ScanboardCbbData(card);
                var back = ChipPluginJobsP4Tests.Card();
                // The target starts with this array null, so the parser has to create the array
                // rather than copy into it; all three values come back intact.
                back.Scanboard02Info.DataTimeCntNumReg = null;
                ReceiverCardOperate.Instance.AddressCbbDataToScanBoard(cbb, ref back);
                Assert.Equal(new ushort[] { 1, 2, 3 }, back.Scanboard02Info.DataTimeCntNumReg);
            }
            finally
            {
                System.IO.File.Delete(ChipPluginJobsP4Tests.ScriptPath);
            }
        }

        [Fact]
        public void ReceiverCardOperate_SubFieldLightTime_KeepsItsHighByte()
        {
            var card = NewCard();
            card.ConstData.CabinetConstructionInfo.ModuleInfos[0].DriverChipType = 0x21;
            // 0x1234 goes out little-endian at bytes 324 and 325, and the high byte 0x12 has to
            // survive the read back.
            card.ConstData.CapabilityParam.AutoLightTimePerSubFieldNew = 0x1234;
            byte[] image = ReceiverCardOperate.Instance.Scanboard02Data(card);
            Assert.Equal(new byte[] { 0x34, 0x12 }, new[] { image[324], image[325] });

            var back = NewCard();
            ReceiverCardOperate.Instance.Address200DataToScanBoard(image, ref back);
            Assert.Equal(0x1234, (int)back.ConstData.CapabilityParam.AutoLightTimePerSubFieldNew);
        }

        [Fact]
        public void SoftwareSpace_OfACardWithoutACabinetName_KeepsThePhyTemperatureFlag()
        {
            // A null cabinet name must not stop the rest of the space being converted; the flag
            // value 5 lands at byte 377 and converts back.
            var space = new Nova.DMLayer.Object.ScanBoard.Mode.NcPSoftSpaceMode { CabinetName = null, IsRvCardPhyTemperatureMonitor = 5 };
            byte[] data = ScanBoardAccessor.Opration.CovertOperate.ConvertSpacetoData(space);
            Assert.Equal(5, data[377]);
            Assert.Equal(5, ScanBoardAccessor.Opration.CovertOperate.ConvertDataToNcpSpace(data).IsRvCardPhyTemperatureMonitor);
        }

        [Fact]
        public void ProgramVersions_AreReadFromTheVersionBlocks()
        {
            var fpga = new byte[256];
            // Bytes 4 to 7 are the version parts, and each is printed in lowercase hex joined by
            // dots, so 0xA becomes "a" and 0x1F becomes "1f". The note text starts at byte 8.
            fpga[4] = 1; fpga[5] = 0xA; fpga[6] = 0; fpga[7] = 0x1F;
            System.Text.Encoding.ASCII.GetBytes("FPGA").CopyTo(fpga, 8);
            var mcu = new byte[256];
            mcu[4] = 2; mcu[5] = 3; mcu[6] = 4; mcu[7] = 5;
            // The FPGA and MCU blocks sit at separate bases. ReadProgramVerInfo writes its results
            // onto the card object passed to it.
            _fixture.Server.Memory.Write(CabinetId, 0x08000000, fpga);
            _fixture.Server.Memory.Write(CabinetId, 0x09000000, mcu);

            var card = (MxControllerEquipment)SelectedEquipmentManager.Instance.SelectedEquipmentList[0];
            Assert.True(SendScanBoardParameters.Instance.ParamRead.ReadProgramVerInfo(card));
            Assert.Equal("1.a.0.1f", card.FPGAVersion);
            Assert.Equal("FPGA", card.FPGANote);
            Assert.Equal("2.3.4.5", card.MCUVersion);
        }

        [Fact]
        public void ScanBoardSend_WithoutAChipModel_ReturnsErrorAndSendsNothing()
        {
            // The shared card is saved and replaced with one that has no chip model, then put back
            // in finally so other tests see the original.
            var before = Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance;
            Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance = NewCard();
            try
            {
                var command = (ProtocolLibV3Command)Param;
                // With no chip model, the send fails and nothing is queued, leaving binPackAge
                // empty.
                Assert.Equal(PackageResult.Error, command.SendScanBord());
                Assert.Empty(command.binPackAge);
            }
            finally
            {
                Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance = before;
            }
        }

        [Fact]
        public void GammaTable18BitV2_ToACardThatIsNotOnTheController_ReportsTheFailure()
        {
            var before = Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance;
            Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance = NewCard();
            try
            {
                var missing = new List<AbstractEquipment> { Card(9, 7) };
                Assert.NotEqual(PackageResult.Success, ((ProtocolLibV3Command)Param).Set18BitV2GammaTable(NewCard(), false, missing));
            }
            finally
            {
                Nova.DMLayer.Object.CommonConstValue.Instance.ReceiverCardInstance = before;
            }
        }

        [Fact]
        public void CardThatIsNotOnTheController_FailsTheWrite()
        {
            // This test replaces the selection and the command; the constructor of the next test
            // sets both again.
            var missing = Card(9, 7);
            SelectedEquipmentManager.Instance.SelectedEquipmentList = new List<AbstractEquipment> { missing };
            SendScanBoardParameters.Instance.SetCommand(missing);
            Assert.NotEqual(PackageResult.Success, Param.SendChipRegisterData(new byte[] { 9 }, 0));
            // A write with a timeout then polls the card, which never answers.
            Assert.NotEqual(PackageResult.Success, Param.SolidParam(data: new byte[] { 0x05 }));
        }
    }
}
