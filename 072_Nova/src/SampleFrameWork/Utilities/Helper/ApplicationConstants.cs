using System;
using System.IO;

namespace Nova.SampleFrameWork.Utilities.Helper
{
    /// <summary>Files and folders of the program, relative to its folder.</summary>
    public static class ApplicationConstants
    {
        /// <summary>The chip catalogue (root element ArrayOfChipConfig: driver and decoder chips by marker and series).</summary>
        public static readonly string ChipConfig = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Resource", "ChipLib", "ChipConfig.xml");

        /// <summary>Name of a firmware package's file list (DataPackage XML).</summary>
        public static readonly string CONFIG_FILENAME = "Config.xml";

        /// <summary>Name of the LCT dictionary a firmware package may carry beside its files.</summary>
        public static readonly string LCTDICTIONARY_FILENAME = "LCTDictionary.xml";

        /// <summary>Work folder where firmware packages are unpacked to read their Config.xml.</summary>
        public static readonly string TEMP_CONFIG_FILE = Path.Combine(Path.GetTempPath(), "NovaGigabitController", "FwConfigTemp");

        /// <summary>Work folder where imported firmware archives are unpacked.</summary>
        public static readonly string PROGRAM_IMPORT_FOLDER = Path.Combine(Path.GetTempPath(), "NovaGigabitController", "ProgramImport");
    }
}
