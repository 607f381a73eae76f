namespace BaseDataManager.Mode.ScanBorad
{
    /// <summary>Program versions of a receiving card: its FPGA and its MCU, each with the name the card gives it.</summary>
    public class ScanBoardCardVer
    {
        /// <summary>FPGA version as "a.b.c.d"; empty when it could not be read.</summary>
        public string FPGAVersion { get; set; } = string.Empty;

        /// <summary>Name of the FPGA program as the card reports it.</summary>
        public string FPGAName { get; set; } = string.Empty;

        /// <summary>MCU version as "a.b.c.d"; empty when it could not be read.</summary>
        public string MCUVersion { get; set; } = string.Empty;

        /// <summary>Name of the MCU program as the card reports it.</summary>
        public string MCUName { get; set; } = string.Empty;
    }
}
