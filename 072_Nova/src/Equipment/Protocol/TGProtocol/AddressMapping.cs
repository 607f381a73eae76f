namespace Nova.Equipment.Protocol.TGProtocol
{
    /// <summary>
    /// Register addresses (32 bits: high half the block, low half the offset) and lengths of the
    /// third-generation protocol, as TGProtocolParser and the program address them. "Sender"
    /// registers live in the sending card (device type 0), the others in the receiving cards.
    /// </summary>
    public static class AddressMapping
    {
        /// <summary>Receiving card: 512-byte capability block.</summary>
        public const uint ScannerCapabilityAddr = 0x02000000;

        /// <summary>Receiving card: driver-chip id, byte 12 of the capability block (0xFF: see DriverType2ByteAddr).</summary>
        public const uint DriverTypeAddr = ScannerCapabilityAddr + 12;

        public const int DriverTypeLength = 1;

        /// <summary>Receiving card: two-byte driver-chip id (low byte first), bytes 503-504 of the capability block.</summary>
        public const uint DriverType2ByteAddr = ScannerCapabilityAddr + 503;

        public const int DriverType2ByteLength = 2;

        /// <summary>Receiving card: IP number of the driver chip (LS chips, low byte first).</summary>
        public const uint ICNumberAddr = ScannerCapabilityAddr + 0xA0;

        public const int ICNumberLength = 2;

        /// <summary>Receiving card: global brightness, one byte (0-255), byte 1 of the 0x02000000 block where 028 writes it (SendNomalBright).</summary>
        public const uint GlobalBrightnessAddr = ScannerCapabilityAddr + 1;

        /// <summary>Receiving card: gate clock phase, one byte.</summary>
        public const uint GclkPhaseAddr = 0x01000020;

        /// <summary>Receiving card: gate clock high time (duty), one byte.</summary>
        public const uint GclkHighAddr = 0x01000021;

        /// <summary>Receiving card: sub-field count then sub-field part, one byte each.</summary>
        public const uint SubFieldAddr = 0x01000022;

        /// <summary>Receiving card: refresh multiple per vertical sync, one byte.</summary>
        public const uint RefNumPerVsAddr = 0x01000024;

        /// <summary>Receiving card: chip configuration register block.</summary>
        public const uint ConfigRegisterAddr = 0x1B000000;

        /// <summary>Receiving card: OE (blanking) table of the driver chip.</summary>
        public const uint Scanner_OEAddr = 0x36000000;

        /// <summary>Receiving card: the four colour (PM/DM) tables of the driver chip.</summary>
        public const uint Scanner_DMFirstAddr = 0x37000000;

        public const uint Scanner_DMSecondAddr = 0x37000400;

        public const uint Scanner_DMThirdAddr = 0x37000800;

        /// <summary>Room of the third table: up to the next one.</summary>
        public const int Scanner_DmThirdOccupancy = (int)(Scanner_DMWSPAddr - Scanner_DMThirdAddr);

        public const uint Scanner_DMWSPAddr = 0x37000C00;

        /// <summary>Receiving card: red, green and blue gamma tables.</summary>
        public const uint RedGammaTableAddr = 0x2A000000;

        public const uint GreenGammaTableAddr = 0x2A000200;

        public const uint BlueGammaTableAddr = 0x2A000400;

        /// <summary>Receiving card: a write stores the running parameters in the SPI flash.</summary>
        public const uint ParameterStore2SpiFlashAddr = 0x01000011;

        /// <summary>
        /// Distribution layer (device type 3): a write saves the distribution parameters. 028 writes the
        /// same address as the receiving card's direct-write mode switch (ProtocolLibV3Command.ScanBoardSend and .SmartParam).
        /// </summary>
        public const uint SaveDistributeParameterAddr = 0x010000C6;

        /// <summary>
        /// Sending card: a write saves the sending card's parameters. 028 gives the same address as the
        /// receiving card's apply register (SendFailureLEDEliminationSwitch.FailureEliminationRegisterApplyAddr).
        /// </summary>
        public const uint SaveSendCardsParametersAddr = 0x010000C1;

        /// <summary>Sending card: controller model id, two bytes, low byte first.</summary>
        public const uint ControllerModelIdAddr = 0x02000002;

        public const int ControllerModelIdLength = 2;

        /// <summary>
        /// Sending card: virtual (test) frame rate in Hz, two bytes, low byte first (chosen). 028 writes the
        /// same address on the receiving card for its smart-setting mode (ProtocolLibV3Command.SmartParam SetSmartMode).
        /// </summary>
        public const uint VirtualFrameRateAddr = 0x02000104;

        /// <summary>Sending card: enable-sync flag and the four total-data bytes (5 bytes).</summary>
        public const uint Sender_EnableSyncAndTotalDataAddr = 0x02000120;

        /// <summary>Sending card: master (1) or backup (0) flag, one byte per output port from port 0 (chosen).</summary>
        public const uint MasterPortFlagAddr = 0x020001DA;

        /// <summary>Sending card: a write makes the card count the receiving cards on its ports (chosen).</summary>
        public const uint ScanerCountCommandAddr = 0x02000300;

        /// <summary>
        /// Sending card: result of the count: 0x02, then per output port a flag (0 = nothing
        /// connected) and a two-byte count (low byte first), then 0xFF (chosen, with this layout).
        /// </summary>
        public const uint ScanerCountAddr = 0x02000310;

        /// <summary>Header, 16 ports of three bytes and the end mark.</summary>
        public const int ScanerCountLength = 1 + 16 * 3 + 1;

        /// <summary>Sending card of an asynchronous device: hardware monitoring settings (HWConfig layout).</summary>
        public const uint Sender_AsyncHWConfigAddr = 0x02100000;

        /// <summary>Sending card of an asynchronous device: data collection settings (AcquisitionConfig layout).</summary>
        public const uint Sender_AsyncAcquisitionConfigAddr = 0x02100400;
    }
}
