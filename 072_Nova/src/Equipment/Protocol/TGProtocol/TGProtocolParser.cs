/*
 * Builds the request objects of the third-generation protocol and decodes the bytes of completed
 * reads. Each public Set…/Write…/Read… method picks a register address from AddressMapping and a
 * device type, then hands them to one of the private builders Read, Write, Scanner or WriteFile.
 * Those builders stamp every request with SOURCE_ADDRESS and split the 32-bit register address
 * into a high and a low 16-bit half. The Parse… methods share ParseLittleEndian, so a multi-byte
 * register is read low byte first. Multi-byte values written from an int go through LittleEndian,
 * and single bytes from an int go through ToByte's range check.
 */
using System;
using Nova.Message.Common;

namespace Nova.Equipment.Protocol.TGProtocol
{
    /// <summary>
    /// Builds the third-generation protocol requests of the sending card and the receiving cards
    /// (handed to ILCTServerBaseProxy.SendRequest…), and parses the data of completed reads.
    /// Every Parse… returns false, with its out value 0, when the read carries fewer bytes than
    /// the register holds.
    /// </summary>
    public static class TGProtocolParser
    {
        /// <summary>Layer address of this program as requester.</summary>
        private const byte SOURCE_ADDRESS = 0xFE;

        /// <summary>
        /// Device-type codes passed as the deviceType of a request. They choose whether the sending
        /// card, the receiving cards or the distributor is addressed.
        /// </summary>
        private const byte DEVICE_SENDER = 0;
        private const byte DEVICE_SCANNER = 1;
        private const byte DEVICE_DISTRIBUTOR = 3;

        /// <summary>What the count command writes: start counting.</summary>
        private const byte START_COUNT = 0x01;

        #region Sending card

        /// <summary>Asks the sending card to count the receiving cards on its output ports.</summary>
        public static PackageRequestWriteData WriteSenderCardToGetScanerCount(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            // Writes the single byte START_COUNT to the count command register, addressed by port
            // and scan-board index. The count itself is fetched afterwards with
            // ReadScanerCountOfSenderCard.
            return Write(portName, senderIndex, DEVICE_SENDER, portIndex, scanBoardIndex, AddressMapping.ScanerCountCommandAddr, timeout, tag, isVerify,
                new[] { START_COUNT }, beforeSendHandler, completeHandler);
        }

        /// <summary>Reads the result of the count (layout: AddressMapping.ScanerCountAddr).</summary>
        public static PackageRequestReadData ReadScanerCountOfSenderCard(string portName, byte senderIndex, int timeout, string tag,
            EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            // Port and scan-board index are 0 here because the register sits on the sending card
            // itself. The reply carries ScanerCountLength bytes.
            return Read(portName, senderIndex, DEVICE_SENDER, 0, 0, AddressMapping.ScanerCountAddr, AddressMapping.ScanerCountLength, timeout, tag,
                beforeSendHandler, completeHandler);
        }

        /// <summary>Model id of the sending card (two bytes, low byte first).</summary>
        public static bool ParseControllerModelId(PackageRequestReadData request, out int modelId)
        {
            // For example, Data {0x34, 0x12} gives modelId 0x1234 (4660).
            return ParseLittleEndian(request, AddressMapping.ControllerModelIdLength, out modelId);
        }

        /// <summary>Sets the sending card's virtual (test) frame rate in Hz.</summary>
        public static PackageRequestWriteData SetVirtualFrameRate(string portName, byte senderIndex, int timeout, string tag, bool isVerify, int frameRate,
            EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            // The rate goes out as two little-endian bytes, so only 0 to 65535 fits. For example,
            // 60 becomes {0x3C, 0x00}. A negative value would otherwise be sent as its
            // two's-complement low bytes.
            if (frameRate < 0 || frameRate > ushort.MaxValue)
            {
                throw new ArgumentOutOfRangeException("frameRate");
            }
            return Write(portName, senderIndex, DEVICE_SENDER, 0, 0, AddressMapping.VirtualFrameRateAddr, timeout, tag, isVerify,
                LittleEndian(frameRate, 2), beforeSendHandler, completeHandler);
        }

        /// <summary>
        /// Marks output port portIndex as master (isMaster) or backup; with allPorts the flag is
        /// set for every port of the card. configName names the setting for the request's log.
        /// </summary>
        public static PackageRequestWriteData SetMasterOrSlave(string portName, byte senderIndex, int timeout, string tag, bool isVerify,
            int portIndex, bool isMaster, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler, bool allPorts, string configName)
        {
            // One flag byte per output port, stored consecutively from MasterPortFlagAddr.
            const int PORTS = 16;
            // portIndex is checked only for a single-port write; with allPorts it is ignored.
            if (!allPorts && (portIndex < 0 || portIndex >= PORTS))
            {
                throw new ArgumentOutOfRangeException("portIndex");
            }
            byte flag = isMaster ? (byte)1 : (byte)0;
            // With allPorts, 16 identical flag bytes cover the whole flag block in one write.
            // Otherwise a single byte is written.
            byte[] data = allPorts ? new byte[PORTS] : new byte[1];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = flag;
            }
            // A single-port write targets the port's own flag byte. For example, portIndex 3
            // writes at MasterPortFlagAddr + 3. An all-ports write starts at the block base.
            uint address = AddressMapping.MasterPortFlagAddr + (allPorts ? 0u : (uint)portIndex);
            // When tag is null or empty, configName becomes the request's tag.
            return Write(portName, senderIndex, DEVICE_SENDER, 0, 0, address, timeout, string.IsNullOrEmpty(tag) ? configName : tag, isVerify,
                data, beforeSendHandler, completeHandler);
        }

        /// <summary>Saves the sending card's parameters (value is the one command byte, 0 to save).</summary>
        public static PackageRequestWriteData SetSaveSendCardsParameters(string portName, byte senderIndex, int timeout, string tag, bool isVerify, int value,
            EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            // The (byte) cast keeps only the low 8 bits of value. For example, 256 would be sent
            // as 0.
            return Write(portName, senderIndex, DEVICE_SENDER, 0, 0, AddressMapping.SaveSendCardsParametersAddr, timeout, tag, isVerify,
                new[] { (byte)value }, beforeSendHandler, completeHandler);
        }

        /// <summary>Saves the distribution parameters of the addressed cards.</summary>
        public static PackageRequestWriteData SetSaveDistributeParameters(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, int value, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            // Unlike the other save commands, this write is addressed to DEVICE_DISTRIBUTOR
            // together with the given port and scan-board index.
            return Write(portName, senderIndex, DEVICE_DISTRIBUTOR, portIndex, scanBoardIndex, AddressMapping.SaveDistributeParameterAddr, timeout, tag, isVerify,
                new[] { (byte)value }, beforeSendHandler, completeHandler);
        }

        #endregion

        #region Receiving cards

        /// <summary>Stores the running parameters of the addressed receiving cards in their SPI flash.</summary>
        public static PackageRequestWriteData SetParameterStore2SpiFlash(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, int value, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            // Scanner is Write with DEVICE_SCANNER, so the command reaches the receiving cards
            // chosen by portIndex and scanBoardIndex. As elsewhere, value is cast to one byte.
            return Scanner(portName, senderIndex, portIndex, scanBoardIndex, AddressMapping.ParameterStore2SpiFlashAddr, timeout, tag, isVerify,
                new[] { (byte)value }, beforeSendHandler, completeHandler);
        }

        /// <summary>Reads the one-byte driver-chip id of a receiving card.</summary>
        public static PackageRequestReadData ReadDriverType(string portName, byte senderIndex, byte portIndex, int scanBoardIndex, int timeout, string tag,
            EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            // scanBoardIndex arrives as int here and the ushort cast keeps its low 16 bits. For
            // example, 65536 would address board 0.
            return Read(portName, senderIndex, DEVICE_SCANNER, portIndex, (ushort)scanBoardIndex, AddressMapping.DriverTypeAddr, AddressMapping.DriverTypeLength,
                timeout, tag, beforeSendHandler, completeHandler);
        }

        /// <summary>The one-byte driver-chip id (0xFF: the id is in the two-byte register).</summary>
        public static bool ParsDeviceType(PackageRequestReadData request, out int deviceType)
        {
            // When this yields 0xFF, the caller needs ReadDriverType2Byte and ParsDeviceType2Byte
            // for the real id.
            return ParseLittleEndian(request, AddressMapping.DriverTypeLength, out deviceType);
        }

        /// <summary>Reads the two-byte driver-chip id, for chips whose id does not fit in one byte.</summary>
        public static PackageRequestReadData ReadDriverType2Byte(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex, int timeout, string tag,
            EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            return Read(portName, senderIndex, DEVICE_SCANNER, portIndex, scanBoardIndex, AddressMapping.DriverType2ByteAddr, AddressMapping.DriverType2ByteLength,
                timeout, tag, beforeSendHandler, completeHandler);
        }

        /// <summary>
        /// Decodes the reply of ReadDriverType2Byte, low byte first. For example, {0x10, 0x01}
        /// gives 0x0110.
        /// </summary>
        public static bool ParsDeviceType2Byte(PackageRequestReadData request, out int deviceType)
        {
            return ParseLittleEndian(request, AddressMapping.DriverType2ByteLength, out deviceType);
        }

        /// <summary>Reads the IP number of the driver chip (LS chips).</summary>
        public static PackageRequestReadData ReadICNumber(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex, int timeout, string tag,
            EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            // The reply length is ICNumberLength, and ParseICNumber decodes the same number of
            // bytes.
            return Read(portName, senderIndex, DEVICE_SCANNER, portIndex, scanBoardIndex, AddressMapping.ICNumberAddr, AddressMapping.ICNumberLength,
                timeout, tag, beforeSendHandler, completeHandler);
        }

        /// <summary>
        /// Returns false when the reply of ReadICNumber is shorter than ICNumberLength.
        /// </summary>
        public static bool ParseICNumber(PackageRequestReadData request, out int icNumber)
        {
            return ParseLittleEndian(request, AddressMapping.ICNumberLength, out icNumber);
        }

        /// <summary>Global brightness of the addressed receiving cards (0-255).</summary>
        public static PackageRequestWriteData SetGlobalBrightness(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, byte brightness, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            // brightness is already a byte, so no range check is needed and 0 to 255 goes out
            // unchanged.
            return Scanner(portName, senderIndex, portIndex, scanBoardIndex, AddressMapping.GlobalBrightnessAddr, timeout, tag, isVerify,
                new[] { brightness }, beforeSendHandler, completeHandler);
        }

        /// <summary>Writes the chip configuration register block.</summary>
        public static PackageRequestWriteData SetConfigRegister(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, byte[] configRegister, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            // The whole configRegister array is written as given, with its length as the byte
            // count. A null array throws ArgumentNullException in Write.
            return Scanner(portName, senderIndex, portIndex, scanBoardIndex, AddressMapping.ConfigRegisterAddr, timeout, tag, isVerify,
                configRegister, beforeSendHandler, completeHandler);
        }

        /// <summary>
        /// Writes the phase as one byte; ToByte throws for values outside 0 to 255.
        /// </summary>
        public static PackageRequestWriteData SetGclkPhase(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, int phase, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            // ToByte is named with the parameter so the exception points at "phase".
            return Scanner(portName, senderIndex, portIndex, scanBoardIndex, AddressMapping.GclkPhaseAddr, timeout, tag, isVerify,
                new[] { ToByte(phase, "phase") }, beforeSendHandler, completeHandler);
        }

        /// <summary>
        /// Writes the high value as one byte at GclkHighAddr, after the same 0 to 255 check.
        /// </summary>
        public static PackageRequestWriteData SetGclkHigh(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, int high, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            return Scanner(portName, senderIndex, portIndex, scanBoardIndex, AddressMapping.GclkHighAddr, timeout, tag, isVerify,
                new[] { ToByte(high, "high") }, beforeSendHandler, completeHandler);
        }

        /// <summary>
        /// Sends two bytes: the sub-field count, range-checked, followed by one part byte.
        /// subFieldPart must hold at least one element, or the indexing throws before any request
        /// is built.
        /// </summary>
        public static PackageRequestWriteData SetSubField(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, int subFields, byte[] subFieldPart, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            // One part byte in the register: the card's first (the LS panels give every part the same bits).
            return Scanner(portName, senderIndex, portIndex, scanBoardIndex, AddressMapping.SubFieldAddr, timeout, tag, isVerify,
                new[] { ToByte(subFields, "subFields"), subFieldPart[0] }, beforeSendHandler, completeHandler);
        }

        /// <summary>
        /// One range-checked byte at RefNumPerVsAddr.
        /// </summary>
        public static PackageRequestWriteData SetRefNumPerVs(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, int refNumPerVs, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            return Scanner(portName, senderIndex, portIndex, scanBoardIndex, AddressMapping.RefNumPerVsAddr, timeout, tag, isVerify,
                new[] { ToByte(refNumPerVs, "refNumPerVs") }, beforeSendHandler, completeHandler);
        }

        /// <summary>
        /// The DM, WSP and OE setters below write their caller-built byte blocks verbatim to the
        /// receiving cards. Only a null block is rejected, in Write.
        /// </summary>
        public static PackageRequestWriteData SetScanner_DMFirst(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, byte[] data, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            return Scanner(portName, senderIndex, portIndex, scanBoardIndex, AddressMapping.Scanner_DMFirstAddr, timeout, tag, isVerify, data, beforeSendHandler, completeHandler);
        }

        public static PackageRequestWriteData SetScanner_DMSecond(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, byte[] data, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            return Scanner(portName, senderIndex, portIndex, scanBoardIndex, AddressMapping.Scanner_DMSecondAddr, timeout, tag, isVerify, data, beforeSendHandler, completeHandler);
        }

        public static PackageRequestWriteData SetScanner_DMThird(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, byte[] data, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            return Scanner(portName, senderIndex, portIndex, scanBoardIndex, AddressMapping.Scanner_DMThirdAddr, timeout, tag, isVerify, data, beforeSendHandler, completeHandler);
        }

        public static PackageRequestWriteData SetScanner_DMWSP(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, byte[] data, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            return Scanner(portName, senderIndex, portIndex, scanBoardIndex, AddressMapping.Scanner_DMWSPAddr, timeout, tag, isVerify, data, beforeSendHandler, completeHandler);
        }

        /// <summary>
        /// Same pattern as the DM setters, at Scanner_OEAddr.
        /// </summary>
        public static PackageRequestWriteData SetScanner_OE(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, byte[] data, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            return Scanner(portName, senderIndex, portIndex, scanBoardIndex, AddressMapping.Scanner_OEAddr, timeout, tag, isVerify, data, beforeSendHandler, completeHandler);
        }

        /// <summary>Writes the red gamma table from a file, at offset bytes into the table.</summary>
        public static PackageRequestWriteFile SetRedGammaTable(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, string fileName, int offset, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            // offset is added to the table's base address. For example, offset 256 writes from
            // RedGammaTableAddr + 256. The bytes come from fileName through
            // PackageRequestWriteFile.
            return WriteFile(portName, senderIndex, portIndex, scanBoardIndex, AddressMapping.RedGammaTableAddr + (uint)offset, timeout, tag, isVerify, fileName, beforeSendHandler, completeHandler);
        }

        /// <summary>
        /// Same as SetRedGammaTable, with the green table's base address.
        /// </summary>
        public static PackageRequestWriteFile SetGreenGammaTable(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, string fileName, int offset, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            return WriteFile(portName, senderIndex, portIndex, scanBoardIndex, AddressMapping.GreenGammaTableAddr + (uint)offset, timeout, tag, isVerify, fileName, beforeSendHandler, completeHandler);
        }

        /// <summary>
        /// Same as SetRedGammaTable, with the blue table's base address.
        /// </summary>
        public static PackageRequestWriteFile SetBlueGammaTable(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex,
            int timeout, string tag, bool isVerify, string fileName, int offset, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            return WriteFile(portName, senderIndex, portIndex, scanBoardIndex, AddressMapping.BlueGammaTableAddr + (uint)offset, timeout, tag, isVerify, fileName, beforeSendHandler, completeHandler);
        }

        #endregion

        /// <summary>
        /// Shared builder for every read. For example, address 0x02000010 is sent as high half
        /// 0x0200 and low half 0x0010. length is the number of bytes requested, which the Parse…
        /// methods later check against.
        /// </summary>
        private static PackageRequestReadData Read(string portName, byte senderIndex, byte deviceType, byte portIndex, ushort scanBoardIndex, uint address, int length,
            int timeout, string tag, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            return new PackageRequestReadData(portName, SOURCE_ADDRESS, senderIndex, deviceType, portIndex, scanBoardIndex,
                (ushort)(address >> 16), (ushort)address, 0, timeout, tag, length, beforeSendHandler, completeHandler);
        }

        /// <summary>
        /// Shorthand used by the receiving-card setters, fixing the device type to DEVICE_SCANNER.
        /// </summary>
        private static PackageRequestWriteData Scanner(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex, uint address,
            int timeout, string tag, bool isVerify, byte[] data, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            return Write(portName, senderIndex, DEVICE_SCANNER, portIndex, scanBoardIndex, address, timeout, tag, isVerify, data, beforeSendHandler, completeHandler);
        }

        /// <summary>
        /// Shared builder for every data write. The byte count given to the request is taken from
        /// data.Length, so callers never pass a length.
        /// </summary>
        private static PackageRequestWriteData Write(string portName, byte senderIndex, byte deviceType, byte portIndex, ushort scanBoardIndex, uint address,
            int timeout, string tag, bool isVerify, byte[] data, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            // Rejected here so every setter fails before a request exists. An empty array is
            // accepted and produces a zero-length write.
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }
            return new PackageRequestWriteData(portName, SOURCE_ADDRESS, senderIndex, deviceType, portIndex, scanBoardIndex,
                (ushort)(address >> 16), (ushort)address, 0, timeout, tag, isVerify, data, data.Length, beforeSendHandler, completeHandler);
        }

        /// <summary>
        /// Unlike Write, the device type is fixed to DEVICE_SCANNER and no data length is passed;
        /// the file supplies the contents.
        /// </summary>
        private static PackageRequestWriteFile WriteFile(string portName, byte senderIndex, byte portIndex, ushort scanBoardIndex, uint address,
            int timeout, string tag, bool isVerify, string fileName, EventHandler beforeSendHandler, CompletePackageRequestEventHandler completeHandler)
        {
            return new PackageRequestWriteFile(portName, SOURCE_ADDRESS, senderIndex, DEVICE_SCANNER, portIndex, scanBoardIndex,
                (ushort)(address >> 16), (ushort)address, 0, timeout, tag, isVerify, fileName, beforeSendHandler, completeHandler);
        }

        /// <summary>
        /// value is reset first so every false return leaves it 0. Bytes beyond length in Data are
        /// ignored.
        /// </summary>
        private static bool ParseLittleEndian(PackageRequestReadData request, int length, out int value)
        {
            value = 0;
            if (request == null || request.Data == null || request.Data.Length < length)
            {
                return false;
            }
            // Walks from the highest byte down, shifting the result left 8 bits each step. For
            // example, {0x34, 0x12} with length 2 gives 0x12 at i = 1, then 0x1234 at i = 0.
            for (int i = length - 1; i >= 0; i--)
            {
                value = (value << 8) | request.Data[i];
            }
            return true;
        }

        /// <summary>
        /// Low byte first, each byte taking the next 8 bits of value. Bits above length bytes are
        /// dropped, which is why SetVirtualFrameRate range-checks first.
        /// </summary>
        private static byte[] LittleEndian(int value, int length)
        {
            byte[] bytes = new byte[length];
            for (int i = 0; i < length; i++)
            {
                bytes[i] = (byte)(value >> (8 * i));
            }
            return bytes;
        }

        /// <summary>
        /// Guards every int written as one byte, naming the offending parameter in the exception.
        /// Without it, the cast would silently wrap; for example, 300 would become 44.
        /// </summary>
        private static byte ToByte(int value, string name)
        {
            if (value < 0 || value > byte.MaxValue)
            {
                throw new ArgumentOutOfRangeException(name);
            }
            return (byte)value;
        }
    }
}
