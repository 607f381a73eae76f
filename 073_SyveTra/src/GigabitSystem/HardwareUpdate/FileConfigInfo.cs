namespace SyveTra.GigabitSystem.HardwareUpdate
{
    /// <summary>
    /// One file of a firmware package: its name in the package, its label (MCU, FPGA...), version and remark.
    /// </summary>
    public class FileConfigInfo
    {
        public string FileName { get; set; }
        public string FileLabel { get; set; }
        public string Version { get; set; }
        public string Remark { get; set; }
    }
}
