namespace SI.ControllerMode.Equipment
{
    /// <summary>
    /// A receiving card's program versions as ProtocolLibV3ReadCommand reads them: FPGA from
    /// 0x08000000 and MCU from 0x09000000, bytes 4-7 the version ("1.a.0.1f"), bytes 8-127 the
    /// note; OutputId and Index say which card.
    /// </summary>
    public class ProgramVerInfo
    {
        public int OutputId { get; set; }

        public int Index { get; set; }

        public string FPGAVersion { get; set; }

        public string FPGANote { get; set; }

        public string MCUVersion { get; set; }

        public string MCUNote { get; set; }
    }
}
