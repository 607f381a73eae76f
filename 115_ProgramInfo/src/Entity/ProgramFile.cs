using System.Collections.Generic;
using System.Xml.Serialization;
using Nova.SampleFrameWork.Utilities;

namespace ProgramInfo.Entity
{
    /// <summary>
    /// One firmware package of the library: the zip and its ini, with what they say (model,
    /// versions, supported chips) and the folder it is sorted into.
    /// </summary>
    public class ProgramFile
    {
        public int Number { get; set; }
        public string FileName { get; set; }
        public ProgramFileType FileType { get; set; }
        public string FileTypeStr { get; set; }
        public string FilePath { get; set; }
        public string FileIniPath { get; set; }
        public string FileModel { get; set; }
        public string ModifyTime { get; set; }
        public string Version { get; set; }
        public string FolderId { get; set; }
        public string MCUVersion { get; set; }
        public string MCUNote { get; set; }
        public string FPGAVersion { get; set; }
        public string FPGANote { get; set; }

        /// <summary>Read again from the ini on every load, so not kept in the catalogue.</summary>
        [XmlIgnore]
        public ScanCardIni IniInfo { get; set; }

        /// <summary>Read again from the ini on every load, so not kept in the catalogue.</summary>
        [XmlIgnore]
        public List<IniChipInfo> ChipSupports { get; set; }
    }
}
