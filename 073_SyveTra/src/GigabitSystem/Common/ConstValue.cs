using System;
using System.IO;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Paths, file names and program-wide values of the old WinForms stack. Folder values end
    /// with a backslash because callers append file names to them.
    /// </summary>
    public static class ConstValue
    {
        private static readonly string AppDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/') + "\\";

        /// <summary>Per-user settings folder (program config, Lang.txt, scan-board pages...).</summary>
        public static readonly string CONFIG_FOLDER =
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).TrimEnd('\\', '/') + "\\SyveTra\\";

        /// <summary>The program configuration file (<see cref="ProgramConfig"/>).</summary>
        public static readonly string APPLICATION_CONFIG_FILE = CONFIG_FOLDER + "ProgramConfig.xml";

        /// <summary>Saved scan-board (receiving card) page of the screen configuration.</summary>
        public static readonly string SCANNER_PAGE_CONFIG_FILE = CONFIG_FOLDER + "ScanBoardConfig\\ScanPageInfo.xml";

        public static readonly string External_Program_CONFIG_FILE = CONFIG_FOLDER + "ExternalProgram.xml";
        public static readonly string EMAIL_NOTIFY_CONFIG_FILE = CONFIG_FOLDER + "EMailNotifyConfig.xml";
        public static readonly string EMAIL_NOTIFY_LOG_PATH = CONFIG_FOLDER + "EMailNotifyLog\\";
        public static readonly string COMMONDATA_PATH = CONFIG_FOLDER + "CommonData\\";
        public static readonly string TEMP_FOLDER = Path.GetTempPath().TrimEnd('\\', '/') + "\\SyveTra\\";

        /// <summary>OE table file of the smart setting (as Common.Params.ConstPathValue.TEMP_OE_FILE).</summary>
        public static string TEMP_OE_FILE => TEMP_FOLDER + "TempOEFile.tmp";

        /// <summary>Red, green and blue gamma table files the LS panels send (as ConstPathValue's).</summary>
        public static string TEMP_GAMMA_FILE => TEMP_FOLDER + "TempGamma.tmp";
        public static string TEMP_GREEN_GAMMA_FILE => TEMP_FOLDER + "TempGreenGamma.tmp";
        public static string TEMP_BLUE_GAMMA_FILE => TEMP_FOLDER + "TempBlueGamma.tmp";
        public static readonly string MYDOCUMENT_PATH =
            Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments).TrimEnd('\\', '/') + "\\SyveTra\\";
        /// <summary>User-defined command files of the user-command menu.</summary>
        public static readonly string User_Defined = CONFIG_FOLDER + "UserDefined\\";
        public static readonly string TESTTOOLAPPDATA_PATH =
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData).TrimEnd('\\', '/') + "\\SyveTraTestTool";

        /// <summary>Test tool programs, relative to the program folder.</summary>
        public const string NEW_TESTTOOL_32_PATH = "\\TestTool\\x86\\TestTool.exe";
        public const string NEW_TESTTOOL_64_PATH = "\\TestTool\\x64\\TestTool.exe";

        public static readonly string CHIP_RAMTABLE_FILENAME = AppDir + "Resource\\ChipRamTable.xml";
        public static readonly string NEW_OE_DISCRIPTION_FILENAME = AppDir + "Resource\\OEDiscription.xml";

        /// <summary>Product name and version, read from Resource\CopyRight.xml at start.</summary>
        public static string _productName = string.Empty;
        public static string _productVersion = string.Empty;

        /// <summary>Current language (culture name such as zh-CN, en-US).</summary>
        public static string LangType { get; set; } = "zh-CN";

        /// <summary>Bit length of one calibration coefficient of the current driver chip.</summary>
        public static int CorrectionCoefsBitLength { get; set; } = 8;

        /// <summary>Language argument of the image-quality engine: "zh" for Chinese, else "en".</summary>
        public static string GetImageQualityEngineLang()
        {
            return LangType != null && LangType.StartsWith("zh", StringComparison.OrdinalIgnoreCase) ? "zh" : "en";
        }

        /// <summary>Label of the default cloud node for a language ("zh", "en"...).</summary>
        public static string GetNodeByLang(string language)
        {
            return string.Equals(language, "zh", StringComparison.OrdinalIgnoreCase) ? "中国" : "International";
        }
    }
}
