/*
 * Builds the file and folder paths the application reads and writes, in two kinds.
 * Expression-bodied properties are recomputed on every access from the user's roaming AppData
 * folder plus a product folder chosen by ConstValue.Instance.AppType, so they follow a later
 * change of AppType. The static readonly fields are computed once, in declaration order, when the
 * type is first used. Most of them point into the application's base directory (BASE_PATH) or
 * startup folder (PROGRAM_FATH). The few built on ApplicationDataNovaRoot keep whatever AppType
 * held at that moment. Members that end with a separator let callers append a file name by plain
 * concatenation; the others are full file paths or folders without one, and no member here creates
 * a folder.
 */
using Common.Log;
using System;
using System.Windows.Forms;
using Nova.SampleFrameWork.Utilities;
using System.IO;

namespace Common.Params
{
    /// <summary>
    /// 常用路径
    /// 
    /// </summary>
    public class ConstPathValue
    {
        /// <summary>
        /// This is read on every access, so each computed property below follows the current
        /// AppType. Only CreativePixels maps to "Nova CreativePixels"; every other product type,
        /// including the default CabinetTool, shares "SyveTra 2022".
        /// </summary>
        private static string NovaProductRootFolderName =>
            ConstValue.Instance.AppType == AppTypeEnum.CreativePixels ? "Nova CreativePixels" : "SyveTra 2022";

        /// <summary>
        /// Per-user roaming root for the current product, e.g. ...\AppData\Roaming\SyveTra 2022
        /// when AppType is CabinetTool. It has no trailing separator; APPDATA_PATH adds one for
        /// callers that append file names by plain concatenation.
        /// </summary>
        private static string ApplicationDataNovaRoot =>
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                NovaProductRootFolderName);

        /// <summary>
        /// Same pattern as ApplicationDataNovaRoot, but under the user's Documents folder
        /// (SpecialFolder.Personal) and without a trailing separator. MYDOCUMENT_PATH is its only
        /// user in this class and adds the separator.
        /// </summary>
        private static string MyDocumentsNovaRoot =>
            Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                NovaProductRootFolderName);

        #region AppData\CabinetTool
        /// <summary>
        /// AppData\Roaming\[软件名]\
        /// </summary>
        public static string APPDATA_PATH => ApplicationDataNovaRoot + Path.DirectorySeparatorChar;

        #region License
        /// <summary>
        /// AppData\Roaming\[软件名]\CabinetToolLisence\NovaCabinetLic\LicenseConfig.lic
        /// </summary>
        public static string LicenseConfigPath
            => Path.Combine(ApplicationDataNovaRoot, "CabinetToolLisence", "NovaCabinetLic", "LicenseConfig.lic");

        /// <summary>
        /// AppData\Roaming\[软件名]\CabinetToolLisence\NovaCabinetLic目录
        /// </summary>
        public static string LicenseConfigPathDic
            => Path.Combine(ApplicationDataNovaRoot, "CabinetToolLisence", "NovaCabinetLic") +
               Path.DirectorySeparatorChar;

        /// <summary>
        /// AppData\Roaming\[软件名]\EncryTemp
        /// </summary>
        public static string EncryTempDic
            => Path.Combine(ApplicationDataNovaRoot, "EncryTemp");

        /// <summary>
        /// AppData\Roaming\Nova CreativePixels\EncryTemp\ImageQuality.img
        /// </summary>
        public static string ImageQualityPath
            => Path.Combine(ApplicationDataNovaRoot, "EncryTemp", "ImageQuality.img");

        #endregion

        #region 模组
        /// <summary>
        /// 模组路径文件：AppData\Roaming\[软件名]\CabinetToolLibConfig\ModuleLib\ModuleFolder.txt
        /// </summary>
        public static string ModuleFolderPath
            => Path.Combine(ApplicationDataNovaRoot, "CabinetToolLibConfig", "ModuleLib", "ModuleFolder.txt");
        #endregion

        #region 柜体
        /// <summary>
        /// 柜体路径文件：AppData\Roaming\[软件名]\CabinetToolLibConfig\CabinetLib\CabinetLibFolder.txt
        /// </summary>
        public static string CabinteFolderPath
            => Path.Combine(ApplicationDataNovaRoot, "CabinetToolLibConfig", "CabinetLib", "CabinetLibFolder.txt");
        #endregion

        /// <summary>
        /// 柜体工具路径文件：AppData\Roaming\[软件名]\CabinetToolConfig.ini
        /// </summary>
        public static string CabinetToolConfigPath
            => Path.Combine(ApplicationDataNovaRoot, "CabinetToolConfig.ini");

        #region 异形柜体
        /// <summary>
        /// 异形柜体路径文件：AppData\Roaming\[软件名]\CabinetToolLibConfig\CabinetLib\CabinetLibIrRegularFolder.txt
        /// </summary>
        public static string CabinteIrRegularFolderPath
            => Path.Combine(
                ApplicationDataNovaRoot,
                "CabinetToolLibConfig", "CabinetLib", "CabinetLibIrRegularFolder.txt");
        #endregion

        #region 文件
        /// <summary>
        /// AppData\Roaming\[软件名]\CabinetToolLibConfig\CabinetLib\
        /// </summary>
        public static string CabinteFileReport
            => Path.Combine(
                ApplicationDataNovaRoot,
                "CabinetToolLibConfig", "CabinetLib") + Path.DirectorySeparatorChar;

        /// <summary>
        /// 语言文件
        /// AppData\Roaming\[软件名]\CabinetToolLibConfig\Lang.txt
        /// </summary>
        public static string LanguagePath =>
            Path.Combine(ApplicationDataNovaRoot, "CabinetToolLibConfig", "Lang.txt");
        #endregion

        /// <summary>
        /// AppData\Roaming\[软件名]\CabinetToolLibConfig\CabinetLibById\
        /// </summary>
        public static string CabinteFileByIdReport
            => Path.Combine(
                ApplicationDataNovaRoot,
                "CabinetToolLibConfig", "CabinetLibById") + Path.DirectorySeparatorChar;

        #region 创建屏
        /// <summary>
        /// 屏路径文件：AppData\Roaming\[Nova CreativePixels]\CabinetToolLibConfig\ScreenLib\ScreenFolder.txt
        /// </summary>
        public static string ScreenFolderPath
            => Path.Combine(
                ApplicationDataNovaRoot,
                "CabinetToolLibConfig", "ScreenLib",
                ConstValue.Instance.AppType == AppTypeEnum.CreativePixels ? "ScreenFolder.txt" : "StandardScreenFolder.txt");
        #endregion

        #region 监控日志

        /// <summary>
        /// X中心日志根目录：AppData\Roaming\CabinetTool_XCenter
        /// </summary>
        public static string XCenterLogRootPath
            => Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                ConstValue.Instance.AppType == AppTypeEnum.CreativePixels ? "CreativePixels_XCenter" : "CabinetTool_XCenter");

        /// <summary>
        /// X中心日志文件夹名：CabinetTool_XCenter
        /// </summary>
        public static string XCenterLogFoldName => ConstValue.Instance.AppType == AppTypeEnum.CreativePixels ? "CreativePixels_XCenter" : "CabinetTool_XCenter";
        #endregion

        #region
        /// <summary>
        /// 完美画质日志根目录
        /// </summary>
        public static string ImageQualityRootPath
            => Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                ConstValue.Instance.AppType == AppTypeEnum.CreativePixels ? "Nova CreativePixels" : "SyveTra 2022",
                "ImageEngineTemp");
        /// <summary>
        /// 完美画质日志文件夹名
        /// </summary>
        public static string ImageQualityLogFoldName => "ImageEngineLog";

        #endregion

        /// <summary>
        /// 命令配置文件保存路径 AppData\Roaming\[软件名]\Command\
        /// </summary>
        public static string CMDFilePath =>
            Path.Combine(ApplicationDataNovaRoot, "Command")
            + Path.DirectorySeparatorChar;

        /// <summary>
        /// 缓存提取Prgram.ini配置文件目录
        /// </summary>
        public static string PragramIniTempFilePath
            => Path.Combine(ApplicationDataNovaRoot, "CabToolTemp");
        #region 评估报告

        /// <summary>
        /// Ends with a separator, like CabinteFileReport and CabinteFileByIdReport, so a report
        /// file name can be appended directly. It shares their CabinetToolLibConfig parent under
        /// the current product root.
        /// </summary>
        public static string CabinteFileEvaluationReportPath
            => Path.Combine(
                   ApplicationDataNovaRoot,
                   "CabinetToolLibConfig", "EvaluationReport")
               + Path.DirectorySeparatorChar;
        #endregion
        #endregion

        //Documents\[软件名]\
        public static string MYDOCUMENT_PATH => MyDocumentsNovaRoot + Path.DirectorySeparatorChar;
        //AppData\Roaming\[软件名]\Temp\
        public static string TEMP_FOLDER =>
            Path.Combine(ApplicationDataNovaRoot, "Temp")
                + Path.DirectorySeparatorChar;
        //AppData\Roaming\[软件名]\ProgramTemp\
        public static string PROGRAM_FOLDER =>
            Path.Combine(ApplicationDataNovaRoot, "ProgramTemp")
            + Path.DirectorySeparatorChar;

        #region 临时文件
        /// <summary>
        /// Every temp path in this region is TEMP_FOLDER plus a name and is recomputed on each
        /// access. Example: with AppType CabinetTool, TEMP_OE_FILE is ...\AppData\Roaming\SyveTra
        /// 2022\Temp\TempOEFile.tmp. This entry names a directory and ends with a backslash.
        /// </summary>
        public static string SEND_FILE_DIRECTORY => TEMP_FOLDER + "tampFileData\\";
        /// <summary>
        /// Uses the same Config.xml name as CONFIG_FILENAME further down, placed in the per-product
        /// Temp folder and recomputed on each access.
        /// </summary>
        public static string CONFIG_FILE => TEMP_FOLDER + "\\Config.xml";
        /// <summary>
        /// The .tmp names below are fixed and only their folder varies with AppType. Two product
        /// types therefore write identical file names into separate Temp folders, for example
        /// ...\SyveTra 2022\Temp\ and ...\Nova CreativePixels\Temp\.
        /// </summary>
        public static string TEMP_OE_FILE => TEMP_FOLDER + "TempOEFile.tmp";
        /// <summary>
        /// The gamma temp files come in four sets of three: plain, Extend, 12-bit and 10-bit. In
        /// each set the first name carries no colour word and the other two add Green and Blue.
        /// </summary>
        public static string TEMP_GAMMA_FILE => TEMP_FOLDER + "TempGamma.tmp";
        public static string TEMP_GREEN_GAMMA_FILE => TEMP_FOLDER + "TempGreenGamma.tmp";
        public static string TEMP_BLUE_GAMMA_FILE => TEMP_FOLDER + "TempBlueGamma.tmp";
        public static string TEMP_EXTEND_GAMMA_FILE => TEMP_FOLDER + "TempExtendGamma.tmp";
        public static string TEMP_EXTEND_GREEN_GAMMA_FILE => TEMP_FOLDER + "TempExtendGreenGamma.tmp";
        public static string TEMP_EXTEND_BLUE_GAMMA_FILE => TEMP_FOLDER + "TempExtendBlueGamma.tmp";
        public static string TEMP_12BITGAMMA_FILE => TEMP_FOLDER + "Temp12BitGamma.tmp";
        public static string TEMP_GREEN_12BITGAMMA_FILE => TEMP_FOLDER + "TempGreen12BitGamma.tmp";
        public static string TEMP_BLUE_12BITGAMMA_FILE => TEMP_FOLDER + "TempBlue12BitGamma.tmp";
        public static string TEMP_10BITGAMMA_FILE => TEMP_FOLDER + "Temp10BitGamma.tmp";
        public static string TEMP_GREEN_10BITGAMMA_FILE => TEMP_FOLDER + "TempGreen10BitGamma.tmp";
        public static string TEMP_BLUE_10BITGAMMA_FILE => TEMP_FOLDER + "TempBlue10BitGamma.tmp";
        public static string TEMP_SCANNER_RUNLINE_FILE => TEMP_FOLDER + "TempScannerRunLine.tmp";
        /// <summary>
        /// Unlike the .tmp entries, this one has a .bin extension. All of these are names only:
        /// nothing in this class creates TEMP_FOLDER or checks that a file exists.
        /// </summary>
        public static string TEMP_BIN_FILE => TEMP_FOLDER + "temp.bin";
        #endregion

        /// <summary>
        /// Read once at type initialization. Static initializers run in textual order, so this must
        /// stay above every field that uses it; if it were declared later it would still be null
        /// when they ran. It is not readonly, and reassigning it afterwards would not update fields
        /// already built from it.
        /// </summary>
        private static string BASE_PATH = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Application.StartupPath is the Windows Forms folder of the running executable. The added
        /// backslash lets names such as CommonData\ be appended directly, and every
        /// PROGRAM_FATH-based field below relies on it.
        /// </summary>
        public static readonly string PROGRAM_FATH = Application.StartupPath + @"\";
        /// <summary>
        /// Built by plain concatenation onto the base directory, so the result does not depend on
        /// the process working directory.
        /// </summary>
        public static readonly string APPLICATION_CONFIG_FILE = BASE_PATH + "\\ToolConfig.ini";
        /// <summary>
        /// Path.Combine with a single argument returns that path as given, so this and the similar
        /// fields below amount to the concatenation inside the call. DogConfigPathTemp sits beside
        /// this file with a Temp_ prefix.
        /// </summary>
        public static readonly string DogConfigPath = Path.Combine(BASE_PATH + "\\Resource\\Config\\DogConfig.dog");
        public static readonly string DogConfigPathTemp = Path.Combine(BASE_PATH + "\\Resource\\Config\\Temp_DogConfig.dog");
        /// <summary>
        /// The blacklist pair uses the same Temp_ prefix convention as the dog config files. Both
        /// live in Resource\Config under BASE_PATH.
        /// </summary>
        public static readonly string LicenseBlackConfigPathTemp = Path.Combine(BASE_PATH + "\\Resource\\Config\\Temp_blackLics.xml");
        //AppData\Roaming
        public static readonly string SoftPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        /// <summary>
        /// Declared after SoftPath, but it only depends on BASE_PATH, which is already set by this
        /// point in initialization order.
        /// </summary>
        public static readonly string LicenseBlackConfigPath = Path.Combine(BASE_PATH + "\\Resource\\Config\\blackLics.xml");
        //AppData\Roaming\[软件名]\CabinetToolLisence\NovaCabinetLic\LicenseConfigTemp.lic
        public static readonly string LicenseConfigPathTemp = Path.Combine(ApplicationDataNovaRoot, "CabinetToolLisence", "NovaCabinetLic", "LicenseConfigTemp.lic");
        //AppData\Roaming\[软件名]\CabinetToolLisence\NovaCabinetLic\LicenseConfigBackUp.lic
        public static readonly string LicenseConfigPathBackUp = Path.Combine(ApplicationDataNovaRoot, "CabinetToolLisence", "NovaCabinetLic", "LicenseConfigBackUp.lic");
        /// <summary>
        /// Like LicenseConfigPathTemp and LicenseConfigPathBackUp above and the field below, this
        /// is a readonly field rather than a property, so it takes the product root once, when
        /// ConstPathValue is first touched. Example: if AppType is CabinetTool at that moment, it
        /// stays under ...\SyveTra 2022\CabinetToolLisence\NovaCabinetLic even after AppType
        /// becomes CreativePixels, while LicenseConfigPath moves to ...\Nova CreativePixels\....
        /// </summary>
        public static readonly string LicenseNoAuthConfigPath = Path.Combine(ApplicationDataNovaRoot, "CabinetToolLisence", "NovaCabinetLic", "LicenseConfigNoAuth.lic");
        /// <summary>
        /// Same folder as LicenseConfigPath, so LicenseConfigPathDic covers this file too as long
        /// as AppType has not changed since type initialization.
        /// </summary>
        public static readonly string LicenseConfigTempDownLoadPath = Path.Combine(ApplicationDataNovaRoot, "CabinetToolLisence", "NovaCabinetLic", "LicenseConfigTempDownLoad.lic");
        /// <summary>
        /// This and the NS card type file below are read from the install's Resource\Config folder
        /// and are shared by every user of the installation.
        /// </summary>
        public static readonly string ThresholdValueConfigPath = Path.Combine(BASE_PATH + "\\Resource\\Config\\ThresholdValue.xml");
        public static readonly string EqumentNSCardTypeXMLPath = Path.Combine(BASE_PATH + "\\Resource\\Config\\NSCardTypeXML.xml");
        /// <summary>
        /// This is resolved from the install folder BASE_PATH points to, so the process working
        /// directory does not affect it.
        /// </summary>
        public static readonly string PragramIniFileConfigPath = Path.Combine(BASE_PATH + "\\Resource\\ProgramLib");
        /// <summary>
        /// Must stay declared before CHIP_NEWRAMTABLE_FILENAME, which concatenates it during type
        /// initialization. If it were moved below, it would still be null there and that path would
        /// end in CommonData\ alone.
        /// </summary>
        public static readonly string RAM_TABLE_NAME_NEW = "NewRamTable.bin";
        /// <summary>
        /// Example: with the executable in C:\App, this becomes C:\App\CommonData\NewRamTable.bin.
        /// </summary>
        public static readonly string CHIP_NEWRAMTABLE_FILENAME = PROGRAM_FATH + "CommonData\\" + RAM_TABLE_NAME_NEW;
        //桌面
        public static readonly string DESKTOP_PATH = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
        /// <summary>
        /// The same ordering rule applies here: RAM_TABLE_NAME must precede CHIP_RAMTABLE_FILENAME,
        /// which is built from it on the next line.
        /// </summary>
        public static readonly string RAM_TABLE_NAME = "RamTable.bin";
        public static readonly string CHIP_RAMTABLE_FILENAME = PROGRAM_FATH + "CommonData\\" + RAM_TABLE_NAME;
        public static readonly string CONFIG_FILENAME = "Config.xml";
        /// <summary>
        /// The same CommonData folder that several neighbouring fields spell out inline. It ends
        /// with a backslash so a file name such as CONFIG_FILENAME can be appended.
        /// </summary>
        public static readonly string COMMONDATA_PATH = PROGRAM_FATH + @"CommonData\";
        public static readonly string NEW_OE_TABLE_NAME = "RamETable.bin";
        /// <summary>
        /// Relies on NEW_OE_TABLE_NAME having been assigned on the line above, following the same
        /// ordering rule as the RAM table fields.
        /// </summary>
        public static readonly string NEW_OE_DISCRIPTION_FILENAME = PROGRAM_FATH + @"CommonData\" + NEW_OE_TABLE_NAME;
        public static readonly string CabinetSolutionPath = Path.Combine(BASE_PATH + "\\Resource\\Config\\CabinetSolution.json");
        public static readonly string PermissionManagerPath = Path.Combine(BASE_PATH + "\\Resource\\Config\\FuncPermission.json");
        /// <summary>
        /// The four chip default tables live under Resource\CommonData, unlike the .bin files
        /// above, which sit in CommonData directly under the startup folder.
        /// </summary>
        public static readonly string CHIP_XM11920G_FILENAME = PROGRAM_FATH + @"Resource\CommonData\XM11920GDefault.csv";
        public static readonly string CHIP_XM11201G_FILENAME = PROGRAM_FATH + @"Resource\CommonData\XM11201GDefault.csv";
        public static readonly string CHIP_XM11202G_FILENAME = PROGRAM_FATH + @"Resource\CommonData\XM11202GDefault.csv";
        public static readonly string CHIP_XM10480G_FILENAME = PROGRAM_FATH + @"Resource\CommonData\XM10480GDefault.csv";
        /// <summary>
        /// A bare file name with no folder, like CONFIG_FILENAME and the table names; callers
        /// choose the directory.
        /// </summary>
        public static readonly string CHIPUSED_FILENAME = "ChipUsed.config";
        /// <summary>
        /// The image-quality engine executable is resolved under the startup folder; its working
        /// data goes to the per-user ImageEngineTemp folder given by ImageQualityRootPath.
        /// </summary>
        public static readonly string ImageQualityEngineExePath = PROGRAM_FATH + @"ImageQualityEngine\QualityAdjust.exe";
        /// <summary>
        /// The three colour coefficient files share CommonData under the startup folder,
        /// distinguished only by the _R, _G and _B suffixes.
        /// </summary>
        public static readonly string RED_GRAYCOEF_FILENAME = PROGRAM_FATH + @"CommonData\Coef_R.bin";
        public static readonly string GREEN_GRAYCOEF_FILENAME = PROGRAM_FATH + @"CommonData\Coef_G.bin";
        public static readonly string BLUE_GRAYCOEF_FILENAME = PROGRAM_FATH + @"CommonData\Coef_B.bin";
        public static readonly string MAGNITUDE_FILENAME = PROGRAM_FATH + @"CommonData\CaliLUTSubSecMagBits.bin";
        public static readonly string XM11202_DETECTPOINT_FILENAME = PROGRAM_FATH + @"CommonData\XM11202DetectData.bin";
        public static readonly string AsynDeviceFilePath = Path.Combine(BASE_PATH + "\\Resource\\Config\\HardwareInfo.xml");
        public static readonly string DefaultLicensePath = Path.Combine(BASE_PATH + "\\Resource\\Config\\LicenseConfig.lic");
        public static readonly string CabinetFilterParameterConfig = Path.Combine(BASE_PATH + "\\Resource\\Config\\CabinetFilterParameterConfig.json");
        /// <summary>
        /// Ends with a backslash so callers append a file name directly. MG20ResourceFilePath,
        /// ChipDLL and FormatBrushFolderPath follow the same convention.
        /// </summary>
        public static readonly string GrayGammaFilePath = Path.Combine(BASE_PATH + "\\Resource\\GrayGammaFile\\");
        /// <summary>
        /// MG20 resources are read from the startup folder here, while MG20OutputFilePath at the
        /// end points to ImageEngineTemp\MG20File under the per-user product root.
        /// </summary>
        public static readonly string MG20ResourceFilePath = PROGRAM_FATH + @"Resource\MG20File\";
        public static readonly string MGAlgorithmConfigFilePath = Path.Combine(BASE_PATH + "\\Resource\\Config\\MGAlgorithmConfig.xml");
        /// <summary>
        /// The receive-card function configs follow one naming pattern per card model, all in
        /// Resource\Config under BASE_PATH.
        /// </summary>
        public static readonly string A10sProReceiveCardFunctionsConfig = Path.Combine(BASE_PATH + "\\Resource\\Config\\A10sProReceiveCardFunctionsConfig.xml");
        public static readonly string A8sProReceiveCardFunctionsConfig = Path.Combine(BASE_PATH + "\\Resource\\Config\\A8sProReceiveCardFunctionsConfig.xml");
        public static readonly string A8sNReceiveCardFunctionsConfig = Path.Combine(BASE_PATH + "\\Resource\\Config\\A8sNReceiveCardFunctionsConfig.xml");
        public static readonly string A5sPlusReceiveCardFunctionsConfig = Path.Combine(BASE_PATH + "\\Resource\\Config\\A5sPlusProReceiveCardFunctionsConfig.xml");
        /// <summary>
        /// This is also resolved from BASE_PATH, like PragramIniFileConfigPath, not from the
        /// working directory.
        /// </summary>
        public static readonly string CountTimeConfig = Path.Combine(BASE_PATH + "\\Resource\\Config\\CountTimeConfig.xml");
        /// <summary>
        /// GrayBitFile.xls sits directly in the startup folder, while GrayBitConfigFileInfo on the
        /// next line adds a Config subfolder.
        /// </summary>
        public static readonly string GrayBitFileInfo = PROGRAM_FATH + "GrayBitFile.xls";
        public static readonly string GrayBitConfigFileInfo = PROGRAM_FATH + @"Config\GrayBitConfigFile.xml";
        public static readonly string ChipConfig = Path.Combine(BASE_PATH + "\\\\Resource\\\\Config\\\\ChipConfig.xml");
        public static readonly string ChipDLL = Path.Combine(BASE_PATH + "\\Resource\\ChipLib\\");
        /// <summary>
        /// The device, burn, gamma-correct, function and scan-board configs all resolve to fixed
        /// files in Resource\Config, computed once at type initialization.
        /// </summary>
        public static readonly string DeviceConfig = Path.Combine(BASE_PATH + "\\Resource\\Config\\DeviceConfig.xml");
        public static readonly string BurnConfig = Path.Combine(BASE_PATH + "\\Resource\\Config\\BurnConfig.xml");
        public static readonly string GammaCorrectConfig = Path.Combine(BASE_PATH + "\\Resource\\Config\\GammaCorrectConfig.xml");
        public static readonly string FuntionConfig = Path.Combine(BASE_PATH + "\\Resource\\Config\\FunctionConfig.xml");
        public static readonly string ScanBordInfoConfig = Path.Combine(BASE_PATH + "\\Resource\\Config\\ScanBordInfo.xml");

        #region 抄表

        /// <summary>
        /// A folder path ending in a backslash, resolved from BASE_PATH like the other resource
        /// folders.
        /// </summary>
        public static readonly string FormatBrushFolderPath = Path.Combine(BASE_PATH + "\\Resource\\FormatBrush\\");

        #endregion

        #region 文件地址
        /// <summary>
        /// AppData\Roaming\[软件名]\CabinetToolLibConfig\Config\
        /// </summary>
        public static string BurnConfigFilePath
            => Path.Combine(ApplicationDataNovaRoot, "CabinetToolLibConfig", "Config")
               + Path.DirectorySeparatorChar;
        /// <summary>
        /// AppData\Roaming\[软件名]\CabinetToolLibConfig\Config\AppConfig.xml
        /// </summary>
        public static string AppConfigFilepath => Path.Combine(BurnConfigFilePath, "AppConfig.xml");
        /// <summary>
        /// 完美画质精细灰度数据保存路径
        /// AppData\Roaming\[软件名]\ImageEngineTemp\TestData
        /// </summary>
        public static string FineGrayOutputFilePath => APPDATA_PATH + "ImageEngineTemp\\TestData";
        /// <summary>
        /// 完美画质Adv高阶算法数据保存路径
        /// AppData\Roaming\[软件名]\ImageEngineTemp\MG20File
        /// </summary>
        public static string MG20OutputFilePath => APPDATA_PATH + "ImageEngineTemp\\MG20File";
        #endregion
    }
}
