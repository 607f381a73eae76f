/*
 * Drives the data accessors with PackageRequestV3 packages against the controller fixture's
 * server, and runs the scanner poll on the same cards. The constructor puts the process-wide
 * SelectedEquipmentManager into XController connect mode, with one selected card, no port mode, no
 * multi-card mode and well-formed replies. Dispose clears the selection and returns it to offline.
 * Because the singleton state is shared, tests in the XController collection run one after
 * another.
 */
using System;
using System.Collections.Generic;
using ProtocalLibComomon;
using ProtocalLibComomon.Logic;
using SI.ControllerMode;
using SI.ControllerMode.Equipment;
using ThirdGenProtocolLib;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// 038's accessors and 050's scanner poll, sending PackageRequestV3 packages to the
    /// controller stand-in in the connection modes 028 selects.
    /// </summary>
    [Collection("XController")]
    public class ProtocolTests : IDisposable
    {
        private readonly ControllerFixture _fixture;

        public ProtocolTests(ControllerFixture fixture)
        {
            _fixture = fixture;
            // Register is handed the fixture server's port before any request in the test is sent.
            ControllerFixture.Register(fixture.Server.Port);
            _fixture.Server.AnswerBadBase64 = false;
            SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode = EquipmentConnectionMode.XControllerConnect;
            SelectedEquipmentManager.Instance.IsPortMode = false;
            SelectedEquipmentManager.Instance.IsMultiCard = false;
            SelectedEquipmentManager.Instance.SelectedEquipmentList = new List<AbstractEquipment> { Card(1, 0) };
        }

        public void Dispose()
        {
            _fixture.Server.AnswerBadBase64 = false;
            SelectedEquipmentManager.Instance.SelectedEquipmentList = new List<AbstractEquipment>();
            SelectedEquipmentManager.Instance.IsPortMode = false;
            SelectedEquipmentManager.Instance.SelectedEquipmentConnectionMode = EquipmentConnectionMode.Offline;
        }

        /// <summary>
        /// Every card sits at the fixture's IP on output 0 with output card ID 1; only id and index
        /// vary, and the test below uses 9/7 as a card that never answers.
        /// </summary>
        private static MxControllerEquipment Card(ulong id, uint index)
        {
            var card = new MxControllerEquipment { Id = id, IpAddress = ControllerFixture.Ip, OutputId = 0, Index = index };
            card.CabinetInfo.OutputCardID = 1;
            return card;
        }

        /// <summary>
        /// Writes three bytes, then reads the same address and length back, so a passing read shows
        /// the write reached the server. The poll on the selected card must then report it present.
        /// </summary>
        [Fact]
        public void DataAccessor_TcpClient_SendsPackage_AndPollSeesTheCard()
        {
            var package = new PackageRequestV3 { ScanboardAddr = 0x1B000200, DataThree = new byte[] { 5, 6, 7 }, Timeout = 100 };

            Assert.Equal(PackageResult.Success, DataAccessor.Instance.SendData(package));

            PackageReadResult read = DataAccessor.Instance.ReadData(new PackageRequestV3 { ScanboardAddr = 0x1B000200, Length = 3 });
            Assert.Equal(PackageResult.Success, read.State);
            Assert.Equal(new byte[] { 5, 6, 7 }, read.Data);
            Assert.True(PollingScannerLogic.Instance.CheckOneScannerState(1, 10, 10, SelectedEquipmentManager.Instance.SelectedEquipmentList[0]));
        }

        [Fact]
        public void DataAccessor_CardThatNeverAnswers_FailsAndPollGivesUp()
        {
            MxControllerEquipment missing = Card(9, 7);

            // The explicit list holding only the unanswered card is sent to instead of the
            // selected one, and the result is CommunicationError rather than an exception.
            PackageResult result = DataAccessor.Instance.SendData(new PackageRequestV3 { ScanboardAddr = 0x1B000000, DataThree = new byte[] { 1 } }, false, new List<AbstractEquipment> { missing });

            Assert.Equal(PackageResult.CommunicationError, result);
            Assert.False(PollingScannerLogic.Instance.CheckOneScannerState(2, 10, 10, missing));
        }

        [Fact]
        public void DataAccessor_ReplyThatIsNotBase64_Throws()
        {
            // Dispose resets this flag, so later tests get well-formed replies again.
            _fixture.Server.AnswerBadBase64 = true;

            Assert.Throws<FormatException>(() => DataAccessor.Instance.ReadData(new PackageRequestV3 { ScanboardAddr = 0x02000000, Length = 4 }));
        }

        /// <summary>
        /// In port mode the request goes out as a bin package, and the bytes are checked straight
        /// in the server memory of card 1 at the same address.
        /// </summary>
        [Fact]
        public void DataAccessor_PortMode_SendsTheRequestAsBinPackage()
        {
            SelectedEquipmentManager.Instance.IsPortMode = true;
            // HadAuthorizeCount is set to -1 for the send and put back to 0 in finally, because
            // the authorising singleton outlives the test.
            EquipmentAuthorizingService.Instance.HadAuthorizeCount = -1;
            try
            {
                var package = new PackageRequestV3 { ScanboardAddr = 0x1B000300, DataThree = new byte[] { 0xA5, 0x5A } };

                Assert.Equal(PackageResult.Success, DataAccessor.Instance.SendData(package));
                Assert.Equal(new byte[] { 0xA5, 0x5A }, _fixture.Server.Memory.Read(1, 0x1B000300, 2));
            }
            finally
            {
                EquipmentAuthorizingService.Instance.HadAuthorizeCount = 0;
            }
        }

        [Fact]
        public void DataAccessorMutiCard_SecondMode_WritesAndReadsTheSubCard()
        {
            // A fresh multi-card accessor, not the DataAccessor singleton, sends 4 bytes and reads
            // them back at the same address.
            var accessor = new DataAccessorMutiCard();
            var package = new PackageRequestV3 { ScanboardAddr = 0x1B000400, DataThree = new byte[] { 1, 2, 3, 4 } };

            Assert.Equal(PackageResult.Success, accessor.SendData(package));
            PackageReadResult read = accessor.ReadData(new PackageRequestV3 { ScanboardAddr = 0x1B000400, Length = 4 });

            Assert.Equal(PackageResult.Success, read.State);
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, read.Data);
        }

        [Fact]
        public void DataAccessor_OtherPackageTypes_AreNotSupported()
        {
            // A package of any type other than PackageRequestV3 is answered ProtocolUnSupported
            // rather than sent.
            Assert.Equal(PackageResult.ProtocolUnSupported, DataAccessor.Instance.SendData(new OtherPackage()));
        }

        private class OtherPackage : IPackage
        {
        }
    }
}
