using System.IO;
using Nova.SampleFrameWork.Utilities;

namespace Nova.DMLayer.Object.ScanBoard
{
    /// <summary>
    /// The firmware a cabinet file is bound to: its package and ini in the firmware library and
    /// what the ini says.
    /// </summary>
    public class Program
    {
        /// <summary>Package name without extension (the library entry's FileName).</summary>
        public string ProgramName { get; set; }
        public string ProgramFilePath { get; set; }
        public string ProgramIniFilePath { get; set; }
        public string FileModel { get; set; }
        public string Version { get; set; }
        public string MCUVersion { get; set; }
        public string MCUNote { get; set; }
        public string FPGAVersion { get; set; }
        public string FPGANote { get; set; }
        public ScanCardIni IniInfo { get; set; }

        /// <summary>Package file name with its extension, as stored in a package (unless set, as when
        /// read from a card: the name of the firmware file).</summary>
        public string ProgramNameWithExtension
        {
            get => _programNameWithExtension ?? ProgramName + (string.IsNullOrEmpty(ProgramFilePath) ? ".zip" : Path.GetExtension(ProgramFilePath));
            set => _programNameWithExtension = value;
        }
        private string _programNameWithExtension;

        public string FileTypeStr { get; set; }
        public int Number { get; set; }
        public string PrograTime { get; set; }
    }
}
