/*
 * Holds one program set's name and its firmware file names and models as plain settable strings,
 * with no logic; each value stays null until set, so readers must allow for missing entries.
 */
namespace Nova.DMLayer.Object.Program
{
    /// <summary>
    /// File names and models of one program set (sender, receiving card, module).
    /// </summary>
    public class VersionInfo
    {
        public string Name { get; set; }
        public string SenderMCUFileName { get; set; }
        public string SenderFPGAFileName { get; set; }
        public string SenderAnotherFPGAFileName { get; set; }
        public string ScanBoardFPGAFileName { get; set; }
        public string ScanBoardModel { get; set; }
        public string SenderModel { get; set; }
        /// <summary>
        /// The module has only this MCU file name here, with no FPGA file or model of its own.
        /// </summary>
        public string ModuleMCUFileName { get; set; }
        public string ScanBoardMCUFileName { get; set; }
        public string ScanBoardMCUModel { get; set; }
        public string ScanBoardFontLib { get; set; }
    }
}
