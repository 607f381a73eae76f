/*
 * Defines the cabinet tool's on-disk layout: file extensions, library, backup, temp and firmware
 * folders. Nearly all of them are built by string concatenation onto UserAppDataProductRoot, which
 * picks one of two product folders under the roaming AppData folder by checking
 * ConstValue.Instance.AppType on every read. Maintenance routines sit alongside the paths. They
 * clear temp folders, create firmware folders, rotate startup backups of the cabinet library
 * config files into numbered slots 1 to 10, restore the newest usable slot through a temp-file
 * write, and move files out of subfolders of the by-ID cabinet library into its root. The
 * remaining classes are data holders for library descriptions, with CopyTo methods that copy their
 * values into another instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common.Log;
using Common.Params;

namespace SelnoTor.LibManage
{
    /// <summary>
    /// 文件库的基本信息
    /// </summary>
    public class LibCommon
    {
        /// <summary>
        /// 箱体文件后缀
        /// </summary>
        public static readonly string CabinetExtension = ".rcfgx2";
        /// <summary>
        /// 模组文件后缀
        /// </summary>
        public static readonly string ModuleExtension = ".module2";
        /// <summary>
        /// LCT模组文件后缀
        /// </summary>
        public static readonly string LCTModuleExtension = ".module";
        /// <summary>
        /// 程序文件后缀
        /// </summary>
        public static readonly string ProgramExtension = ".image";
        /// <summary>
        /// Ini后缀
        /// </summary>
        public static readonly string IniExtension = ".ini";
        /// <summary>
        /// Zip文件后缀
        /// </summary>
        public static readonly string ZipExtension = ".zip";
        /// <summary>
        /// Rar文件后缀
        /// </summary>
        public static readonly string RarExtension = ".rar";
        /// <summary>
        /// XML文件后缀
        /// </summary>
        public static readonly string XMLExtension = ".xml";
        /// <summary>
        /// TXT文件后缀
        /// </summary>
        public static readonly string TxtExtension = ".txt";
        /// <summary>
        /// PixExtension文件后缀
        /// </summary>
        public static readonly string PixExtension = ".pix";

        /// <summary>
        /// bin文件后缀
        /// </summary>
        public static readonly string BinExtension = ".bin";

        /// <summary>
        /// 当前产品在用户AppData下的根目录
        /// </summary>
        public static string UserAppDataProductRoot
        {
            // Evaluated on every read, so this property and every path built on it follow the
            // AppType current at the moment of the call; a path string a caller stored earlier
            // keeps the folder of the AppType at that time. Both branches end with a backslash,
            // which the derived properties rely on when they append folder names by plain
            // concatenation, e.g. <AppData> + product folder + "CabinetToolLibConfig\ScreenLib\".
            get
            {
                // The Creative app type gets its own product folder; any other AppType value falls
                // to the else branch.
                if (ConstValue.Instance.AppType == AppTypeEnum.Creative)
                {
                    return SoftPath + "\\Nova CreativePixels\\";
                }
                else
                {
                    return SoftPath + "\\SyveTra 2022\\";
                }
            }
        }

        /// <summary>
        /// 库文件文件夹名称
        /// </summary>
        public static string Defaultpath
        {
            get
            {
                if (ConstValue.Instance.AppType == AppTypeEnum.Creative)
                {
                    return  UserAppDataProductRoot + "CabinetToolLibConfig";
                }
                else
                {
                    return UserAppDataProductRoot + "CabinetToolLibConfig";
                }
            }
        }

        /// <summary>
        /// 文件库的默认路径
        /// </summary>
        /// <remarks>
        /// 解压到appData程序路径下
        /// </remarks>
        public static string DefaultLibpath
        {
            // Same folder as Defaultpath with Lib\ appended and a trailing backslash, so file
            // names can be concatenated directly.
            get
            {
                return UserAppDataProductRoot + "CabinetToolLibConfig\\Lib\\";
            }
        }

        /// <summary>
        /// Resolved once when the type is initialised. Static field initialisers run in textual
        /// order, so SoftPath must stay above CabinetLibByIdBackupPath, which reads it, and
        /// AppProgram must stay above DemoFiles; the properties read it lazily and are unaffected
        /// by order. It has no trailing separator, hence the leading backslash in the product
        /// folder names.
        /// </summary>
        public static readonly string SoftPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        /// <summary>
        /// 文件配置文件
        /// </summary>
        public static readonly string DefaultLibFile = "libConfig.xml";

        /// <summary>
        /// 屏体文件后缀
        /// </summary>
        public static string ScreenExtension
        {
            // Uses the same AppType test as the product root, so the two app types get two
            // different screen file extensions.
            get
            {
                if (ConstValue.Instance.AppType == AppTypeEnum.Creative)
                {
                    return ".cdscr";
                }
                else
                {
                    return ".sdscr";
                }
            }
        }

        /// <summary>
        /// 箱体库默认路径（其他平台的备用）
        /// </summary>
        public static string DefaultCabinetLibpath
        {
            get
            {
                // Cabinet library folder: the first backup rotation copies CabinetlibConfig.xml,
                // CabinetLibFolder.txt and CabinetLibIrRegularFolder.txt from here, and
                // LibraryInfo.CabinetXMLConfig and CabinetFilePath point into it.
                return UserAppDataProductRoot + "CabinetToolLibConfig\\CabinetLib\\";
            }
        }

        /// <summary>
        /// 箱体库备份文件夹（启动时若箱体库文件存在则备份，最多10份，同名文件覆盖）
        /// </summary>
        /// <remarks>
        /// 与箱体库同级：…\CabinetToolLibConfig\CabinetLib_backup
        /// </remarks>
        public static string DefaultCabinetLibBackupPath
        {
            // Sibling of the cabinet library folder, not inside it. RotateBackupConfigFiles writes
            // the numbered slot folders 1 to 10 and a backup_index.txt here.
            // TryRestoreFolderConfigFromBackup reads only this root, so the by-ID library's
            // separate backup folder is never a restore source.
            get
            {
                return UserAppDataProductRoot + "CabinetToolLibConfig\\CabinetLib_backup\\";
            }
        }

        /// <summary>
        /// 扁平存储：<see cref="CabinetLibByIdPath"/> 下直接放文件 = 文件编码 + <see cref="CabinetExtension"/> / <see cref="ModuleExtension"/>。
        /// 主文件名与 <see cref="Nova.DMLayer.Object.CabinetInfo.FileID"/>、底层 <see cref="Nova.SampleFrameWork.Utilities.NcfPackageUtils.CabinetInfoOption.FilePath"/> 一致。
        /// 旧结构可为 <see cref="CabinetLibByIdPath"/>\编码\编码.rcfgx2，由 <see cref="TempFlattenCabinetLibByIdSubfoldersOnStartup"/> 启动时挪平到根目录。
        /// </summary>
        public static string CabinetLibByIdPath
        {
            // CabinetMainFileExistsForId probes this root directly for id + CabinetExtension,
            // while GetCabinetStorageDirectoryForId and EnsureEmptyCabinetFolderById still build
            // per-ID subfolders beneath it; TempFlattenCabinetLibByIdSubfoldersOnStartup moves
            // files from any such subfolder up into this root.
            get
            {
                return UserAppDataProductRoot + "CabinetToolLibConfig\\CabinetLibById\\";
            }
        }

        /// <summary>
        /// 按ID箱体库配置文件的备份目录
        /// </summary>
        public static string CabinetLibByIdBackupPath = SoftPath + "\\SyveTra 2022\\CabinetToolLibConfig\\CabinetLibById\\backup\\";

        /// <summary>
        /// 异形箱体库默认路径
        /// </summary>
        public static string CabinetLibIrrPath
        {
            get
            {
                return UserAppDataProductRoot + "CabinetToolLibConfig\\CabinetLibIrr\\";
            }
        }

        /// <summary>
        /// 箱体库配置文件(带ID)
        /// </summary>
        public static string DefaultCabinetLibFile = "CabinetlibConfig.xml";

        /// <summary>
        /// 箱体库文件夹配置文件
        /// </summary>
        public static readonly string CabinetLibFolderConfigFile = "CabinetLibFolder.txt";

        /// <summary>
        /// 异形箱体库文件夹配置文件
        /// </summary>
        public static readonly string CabinetLibIrRegularFolderConfigFile = "CabinetLibIrRegularFolder.txt";

        /// <summary>
        /// 箱体库历史文件配置文件
        /// </summary>
        public static string DefaultCabinetLibHisFile = "CabinetlibHisConfig.xml";

        /// <summary>
		/// 箱体库历史文件夹默认路径
		/// </summary>
		public static string DefaultCabinetLibHispath
        {
            get
            {
                return UserAppDataProductRoot + "CabinetToolLibConfig\\CabinetHisLib\\";
            }
        }

        /// <summary>
        /// 箱体库configXML根节点名称
        /// </summary>
        public static string CabinetXMLName = "CabinetlibConfig";

        /// <summary>
        /// Root node name for the module library config XML, returned by LibraryInfo.ModuleXMLName.
        /// Like the other non-readonly names in this class it can be reassigned at run time, and
        /// every reader then sees the new value.
        /// </summary>
        public static string ModuleXMLName = "ModuleLibConfig";

        /// <summary>
        /// 模组库默认路径
        /// </summary>
        public static string DefaultModuleLibpath
        {
            get
            {
                return UserAppDataProductRoot + "CabinetToolLibConfig\\ModuleLib\\";
            }
        }

        /// <summary>
        /// 模组库默认配置文件
        /// </summary>
        public static string DefaultModuleLibFile = "ModuleLibConfig.xml";

        /// <summary>
        /// Absolute path fixed at type initialisation under Program Files (x86), independent of
        /// AppType and of the AppData root.
        /// </summary>
        public static readonly string DefaultCoexVMPVerFilePath = @"C:\Program Files (x86)\TalreRex\Coex VMP\Bin\Ver.ini";

        /// <summary>
        /// Lives beside CabinetToolLibConfig under the product root rather than inside it, so the
        /// backup and flatten routines never touch the license file.
        /// </summary>
        public static string DefaultLicenseFilePath
        {
            get
            {
                return UserAppDataProductRoot + "CabinetToolLisence\\CybeNex\\LicenseConfig.lic";
            }
        }

        /// <summary>
        /// 屏体库默认路径
        /// </summary>
        public static string ScreenLibpath
        {
            get
            {
                return UserAppDataProductRoot + "CabinetToolLibConfig\\ScreenLib\\";
            }
        }

        /// <summary>
        /// 屏体库配置文件
        /// </summary>
        public static string DefaultScreenLibFile
        {
            // Switches on the same AppType test as ScreenXMLName, so the file name and the XML
            // root node name always change together; LibraryInfo.ScreenXMLConfig joins this name
            // to ScreenLibpath.
            get
            {
                if (ConstValue.Instance.AppType == AppTypeEnum.Creative)
                {
                    return "ScreenLibConfig.xml";
                }
                else
                {
                    return "StandardScreenLibConfig.xml";
                }
            }
        }

        /// <summary>
        /// 屏体库configXML根节点名称
        /// </summary>
        public static string ScreenXMLName
        {
            get
            {
                if (ConstValue.Instance.AppType == AppTypeEnum.Creative)
                {
                    return "ScreenLibConfig";
                }
                else
                {
                    return "StandardScreenLibConfig";
                }
            }
        }

        /// <summary>
        /// 校正文件证书库默认路径
        /// </summary>
        public static string DefaultCorrFileLibDir
        {
            get
            {
                return UserAppDataProductRoot + "CabinetToolLibConfig\\CorrFileLib\\";
            }
        }

        /// <summary>
        /// 校正文件证书库配置文件
        /// </summary>
        public static string DefaultCorrFileLibFile = "CorrFileLibConfig.xml";

        /// <summary>
        /// 出厂包文件库默认路径
        /// </summary>
        public static string DefaultPackageLibDir
        {
            get
            {
                return UserAppDataProductRoot + "CabinetToolLibConfig\\PackageLib\\";
            }
        }

        /// <summary>
        /// 出厂包文件库配置文件
        /// </summary>
        public static string DefaultPackagebFile = "PackageConfig.xml";

        /// <summary>
        /// 默认程序路径
        /// </summary>
        public static readonly string AppProgram = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// 默认素材库路径
        /// </summary>
        public static readonly string DemoFiles = AppProgram + "Resource\\CabinetToolLibConfig";

        /// <summary>
        /// 临时文件夹
        /// </summary>
        public static string TempFolder
        {
            get
            {
                // Parent of ScreenTempFolder, so ClearTempFile also empties and removes the screen
                // temp folder along with any other subfolder.
                return UserAppDataProductRoot + "CabToolTemp\\";
            }
        }

        /// <summary>
        /// 清除临时文件
        /// </summary>
        public static void ClearTempFile()
        {
            // Failures are handled at two levels. A file or folder that cannot be removed is
            // logged and skipped so the rest are still processed, while an error listing the
            // folder is caught by the outer handler and logged. Nothing is thrown to the caller,
            // and TempFolder itself is kept; only its content is removed.
            try
            {
                // 1) 目录确保存在
                if (!Directory.Exists(TempFolder))
                {
                    Directory.CreateDirectory(TempFolder);
                    // A freshly created folder is empty, so there is nothing to delete.
                    return;
                }

                // 2) 先删所有文件（含只读 / 隐藏等任意属性）
                var files = Directory.GetFiles(TempFolder, "*", SearchOption.AllDirectories);
                // Files go before folders, and their attributes are reset first, because a
                // read-only file makes a recursive Directory.Delete fail; File.Delete after
                // SetAttributes(Normal) removes such entries.
                foreach (var file in files)
                {
                    try
                    {
                        File.SetAttributes(file, FileAttributes.Normal);  // 清除只读、隐藏等属性
                        File.Delete(file);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog(new MsgInfo
                        {
                            Caption = "LibCommon.ClearTempFile",
                            Content = "删除临时文件失败，Path=" + file + ", Error=" + ex.Message,
                            ErrLevel = ErrLevel.Error
                        });
                    }
                }

                // 3) 再按「层级由深到浅」排序，先删子目录、再删父目录
                var dirs = Directory.GetDirectories(TempFolder, "*", SearchOption.AllDirectories);

                // 深度优先：路径更长的先删
                Array.Sort(dirs, (a, b) => b.Length.CompareTo(a.Length));

                // A child path always contains its parent's path plus a separator and a name, so
                // sorting by length descending puts every child before its parent, e.g. Temp\a\b
                // before Temp\a. The recursive flag lets a folder go even if it still holds
                // entries the file pass did not reach.
                foreach (var dir in dirs)
                {
                    try
                    {
                        Directory.Delete(dir, true);     // 已被删空的目录这里可直接删除
                    }
                    catch (Exception ex)
                    {
                        LogHelper.WriteLog(new MsgInfo
                        {
                            Caption = "LibCommon.ClearTempFile",
                            Content = "删除临时目录失败，Path=" + dir + ", Error=" + ex.Message,
                            ErrLevel = ErrLevel.Error
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "LibCommon.ClearTempFile",
                    Content = "清除文件时异常 " + ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
            }
        }

        /// <summary>
        /// 屏体库的临时文件夹
        /// </summary>
        public static string ScreenTempFolder
        {
            get
            {
                return UserAppDataProductRoot + "CabToolTemp\\ScreenTemp";
            }
        }

        /// <summary>
        /// 清除屏体库的临时文件
        /// </summary>
        public static void ClearScreenTempFile()
        {
            // Unlike ClearTempFile, nothing here is wrapped in a try block. A locked file or
            // missing permission raises from File.Delete to the caller and stops the loop at that
            // file. Only files are deleted; subfolders are kept and file attributes are not reset.
            if (!System.IO.Directory.Exists(ScreenTempFolder))
            {
                System.IO.Directory.CreateDirectory(ScreenTempFolder);
            }
            string[] files = System.IO.Directory.GetFiles(ScreenTempFolder + "\\", ".", SearchOption.AllDirectories);
            if (files != null && files.Length > 0)
            {
                foreach (string item in files)
                {
                    File.Delete(item);
                }
            }
        }

        public static string NcpTempFolder
        {
            get
            {
                return UserAppDataProductRoot + "NcpTemp\\";
            }
        }
        /// <summary>
        /// Nested inside NcpTempFolder; ClearNCPTempFile lists only top-level files, so files
        /// placed here survive that clear.
        /// </summary>
        public static string NcpUploadFailedFolder
        {
            get
            {
                return NcpTempFolder + "FailedUpload\\";
            }
        }
        public static string NcpCabInfoTempFolder
        {
            get
            {
                return UserAppDataProductRoot + "NcpCabInfoTemp\\";
            }
        }
        /// <summary>
        /// 清除NCP的临时文件
        /// </summary>
        public static void ClearNCPTempFile()
        {
            // Deletes only the files directly in NcpTempFolder, because GetFiles without a search
            // option does not descend into subfolders. Exceptions from File.Delete are not caught
            // and reach the caller.
            if (!System.IO.Directory.Exists(NcpTempFolder))
            {
                System.IO.Directory.CreateDirectory(NcpTempFolder);
            }
            string[] files = System.IO.Directory.GetFiles(NcpTempFolder);
            if (files != null && files.Length > 0)
            {
                foreach (string item in files)
                {
                    File.Delete(item);
                }
            }
        }

        /// <summary>
        /// 功能界面下载程序文件路径   App\CabinetToolLibConfig\ProgramFile\
        /// </summary>
        public static string ProgramFilePath
        {
            get
            {
                // Root for downloaded firmware: the scan and MCU firmware folders and the program
                // file config files below all sit inside it.
                return UserAppDataProductRoot + "CabinetToolLibConfig\\ProgramFile\\";
            }
        }

        /// <summary>
        /// 扫描卡固件路径
        /// </summary>
        public static string ScanFilePath
        {
            get
            {
                // ScanFilePath and MCUFilePath are subfolders of ProgramFilePath;
                // InitProgaramFilePath creates both, and Directory.CreateDirectory also creates
                // ProgramFile itself when it is missing.
                return ProgramFilePath + "Scan\\";
            }
        }

        /// <summary>
        /// 模块卡固件路径
        /// </summary>
        public static string MCUFilePath
        {
            get
            {
                return ProgramFilePath + "MCU\\";
            }
        }

        #region 固件管理
        /// <summary>
        /// 程序文件配置文件
        /// </summary>
        public static string ScanFileConfigFile = "ProgramFileConfig.xml";

        /// <summary>
        /// 程序文件配置文件节点名
        /// </summary>
        public static string ScanFileConfigName = "ProgramFileConfig";

        /// <summary>
        /// 程序文件临时文件夹
        /// </summary>
        public static string ScanFileConfigPathTemp
        {
            get
            {
                // A separate Temp folder directly under the product root, not inside CabToolTemp,
                // so ClearTempFile leaves it alone.
                return UserAppDataProductRoot + "Temp\\";
            }
        }

        /// <summary>
        /// 程序文件配置文件路径
        /// </summary>
        public static string ScanFileConfigPath
        {
            get
            {
                // Path.Combine accepts ProgramFilePath with its trailing backslash, giving
                // ...\ProgramFile\ProgramFileConfig.xml.
                return System.IO.Path.Combine(ProgramFilePath, ScanFileConfigFile);
            }
        }

        public static string ScanFileFolderConfigFile = "ProgramFileFolderConfig.txt";
        public static string ScanFileFolderConfigName = "ProgramFileFolderConfig";
        public static string ScanFileFolderConfigPath
        {
            get { return System.IO.Path.Combine(ProgramFilePath, ScanFileFolderConfigFile); }
        }
        public static string UpdateCfgXMLFile
        {
            get
            {
                return ScanFilePath + "cfg.xml";//App\CabinetToolLibConfig\ProgramFile\Scan\cfg.xml
            }
        }
        #endregion

        public static readonly bool EnableEncry = true;

        public static string EncryTempFolder
        {
            get
            {
                // Under the product root beside the other temp folders but outside CabToolTemp, so
                // ClearTempFile does not clear it.
                return UserAppDataProductRoot + "EncryTemp\\";
            }
        }

        /// <summary>
        /// NCP描述模板文件路径
        /// </summary>
        public static string TemConfigpath
        {
            get
            {
                return UserAppDataProductRoot + "TemConfig\\NCPDescription\\description.xml";
            }
        }

        //老屏体库压缩文件存放路径
        public static string OldScreenLibPath
        {
            get
            {
                // Built from SoftPath with the non-Creative product folder written out literally,
                // so unlike ScreenLibpath it does not follow AppType; it also has no trailing
                // backslash.
                return SoftPath + "\\SyveTra 2022\\CabinetToolLibConfig\\ScreenLib";
            }
        }

        #region NCP目录重命名管理
        /// <summary>
        /// NCP目录重命名设置文件路径
        /// </summary>
        public static readonly string ManufacturerPath = System.IO.Path.Combine(Environment.CurrentDirectory, "manufacturer.json");
        public static string NCP_NAMERULE_PATH
        {
            get
            {
                return UserAppDataProductRoot + "CabinetToolLibConfig\\NCPNameRule\\";
            }
        }
        /// <summary>
        /// NCP_NAMERULE_PATH ends with a backslash, so the setting file name is concatenated
        /// directly.
        /// </summary>
        public static string NCP_NAMERULE_SETTINGFILE
        {
            get
            {
                return NCP_NAMERULE_PATH + "NCPNameRuleSetting.json";
            }
        }
        public static string NcpNameRuleFile
        {
            get
            {
                // Shares the TemConfig\NCPDescription folder with the description template in
                // TemConfigpath, outside CabinetToolLibConfig.
                return UserAppDataProductRoot + "TemConfig\\NCPDescription\\NcpNameRule.xml";
            }
        }
        #endregion

        #region 生产测试
        /// <summary>
        /// BasicTests的json和config文件存放路径
        /// </summary>
        public static string BASIC_TESTS_PATH
        {
            get
            {
                return UserAppDataProductRoot + "CabinetToolLibConfig\\BasicTestConfig\\";
            }
        }

        /// <summary>
        /// 生产测试的临时文件夹
        /// </summary>
        public static string BASICTESTS_TEMP
        {
            get
            {
                // The test config folder lives inside CabinetToolLibConfig, while this temp folder
                // sits directly under the product root, outside CabToolTemp, so ClearTempFile does
                // not empty it.
                return UserAppDataProductRoot + "BasicTestTemp\\";
            }
        }
        #endregion

        #region 校正数据管理
        /// <summary>
        /// CalibrationLinear的json文件存放路径
        /// </summary>
        public static string CALIBRATIONACCESS_LINEAR_PATH
        {
            get
            {
                return UserAppDataProductRoot + "CabinetToolLibConfig\\CalibrationLinearConfig\\";
            }
        }

        /// <summary>
        /// CalibrationLinear的临时文件夹
        /// </summary>
        public static string CALIBRATIONLINEAR_TEMP
        {
            get
            {
                // Same split as for basic tests: configs inside CabinetToolLibConfig, temp data in
                // its own folder under the product root; the colour-coupling pair below follows
                // the same layout.
                return UserAppDataProductRoot + "CalibrationLinearTemp\\";
            }
        }

        /// <summary>
        /// CalibrationColorCoupling的json文件存放路径
        /// </summary>
        public static string CALIBRATIONACCESS_COLORCOUPLING_PATH
        {
            get
            {
                return UserAppDataProductRoot + "CabinetToolLibConfig\\CalibrationColorCouplingConfig\\";
            }
        }

        /// <summary>
        /// CalibrationColorCoupling的临时文件夹
        /// </summary>
        public static string CALIBRATIONCOLORCOUPLING_TEMP
        {
            get
            {
                return UserAppDataProductRoot + "CalibrationColorCouplingTemp\\";
            }
        }
        #endregion


        #region 箱体库调试文档
        /// <summary>
        /// 箱体库调试文档配置
        /// </summary>
        public static readonly string DebugDocConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resource\Config\DebugDocConfig.xml");

        /// <summary>
        /// 箱体库调试文档
        /// </summary>
        public static readonly string DebugDoc_BoxPdfFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resource\Help\{lang}\Cabinet\{DebugDoc_DebugDocFile}.pdf");
        #endregion


        /// <summary>
        /// 获取文件路径的信息
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        public static List<FileInformation> GetFileInfo(string[] files)
        {
            // A null or empty array returns null, not an empty list, so callers must check for
            // null. Each path is split with the System.IO.Path helpers; e.g. D:\lib\a.rcfgx2 gives
            // FileSuffix .rcfgx2, FolderStr D:\lib\ (a backslash is appended to the directory
            // name), FileName a, and FullPath unchanged. Entries keep the input order, and
            // duplicates are not removed.
            if (files != null && files.Length > 0)
            {
                List<FileInformation> fileinfo = new List<FileInformation>();
                for (int i = 0; i < files.Length; i++)
                {
                    FileInformation fileInformation = new FileInformation();
                    fileInformation.FileSuffix = System.IO.Path.GetExtension(files[i]);
                    fileInformation.FolderStr = System.IO.Path.GetDirectoryName(files[i]) + "\\";
                    fileInformation.FileName = System.IO.Path.GetFileNameWithoutExtension(files[i]);
                    fileInformation.FullPath = files[i];
                    fileinfo.Add(fileInformation);
                }
                return fileinfo;
            }
            else
                return null;
        }

        public static void InitProgaramFilePath()
        {
            // Each folder is checked on its own, so an existing Scan folder does not keep the MCU
            // folder from being created.
            if (!System.IO.Directory.Exists(ScanFilePath))
            {
                System.IO.Directory.CreateDirectory(ScanFilePath);
            }

            // 模块卡固件上传目录，固件上传功能使用前未创建时会导致写入失败
            if (!System.IO.Directory.Exists(MCUFilePath))
            {
                System.IO.Directory.CreateDirectory(MCUFilePath);
            }
        }

        /// <summary>
        /// 箱体库备份文件夹最大数量等于 10
        /// </summary>
        private const int CabinetLibConfigBackupMaxCount = 10;

        /// <summary>
        /// 从 CabinetLib_backup\1～10 中读取最新备份内容并恢复到目标路径。
        /// </summary>
        /// <param name="configFileName"></param>
        /// <param name="targetFilePath"></param>
        /// <param name="restoredSlot"></param>
        /// <param name="restoredContent"></param>
        /// <returns></returns>
        public static bool TryRestoreFolderConfigFromBackup(string configFileName, string targetFilePath, out int restoredSlot, out string restoredContent)
        {
            // Both outputs are set before any check, so every false return leaves restoredSlot 0
            // and restoredContent null; they are filled only after the write has succeeded.
            restoredSlot = 0;
            restoredContent = null;

            if (string.IsNullOrWhiteSpace(configFileName) || string.IsNullOrWhiteSpace(targetFilePath))
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "LibCommon.TryRestoreFolderConfigFromBackup",
                    Content = "参数无效，跳过恢复。configFileName=" + configFileName + ", targetFilePath=" + targetFilePath,
                    ErrLevel = ErrLevel.Warning
                });
                return false;
            }

            string backupRootDirectory = DefaultCabinetLibBackupPath;
            // Only DefaultCabinetLibBackupPath is searched, whatever configFileName is; the same
            // file name is looked up inside each numbered slot folder.
            if (!Directory.Exists(backupRootDirectory))
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "LibCommon.TryRestoreFolderConfigFromBackup",
                    Content = "备份目录不存在，无法恢复。Path=" + backupRootDirectory + ", Config=" + configFileName,
                    ErrLevel = ErrLevel.Warning
                });
                return false;
            }

            string newestBackupContent = null;
            int newestSlot = 0;
            DateTime newestWriteTimeUtc = DateTime.MinValue;

            // Scans every slot from 1 to 10 rather than following backup_index.txt, and keeps the
            // candidate with the latest LastWriteTimeUtc. Empty or whitespace-only files are
            // skipped, as are files that fail to read, which are logged before the scan continues.
            // The strict greater-than keeps the lower slot when two times are equal: slots 3 and 7
            // with the same time give slot 3.
            for (int slotIndex = 1; slotIndex <= CabinetLibConfigBackupMaxCount; slotIndex++)
            {
                string backupFilePath = Path.Combine(backupRootDirectory, slotIndex.ToString(), configFileName);
                if (!File.Exists(backupFilePath))
                {
                    continue;
                }

                try
                {
                    FileInfo fileInfo = new FileInfo(backupFilePath);
                    if (fileInfo.Length <= 0)
                    {
                        LogHelper.WriteLog(new MsgInfo
                        {
                            Caption = "LibCommon.TryRestoreFolderConfigFromBackup",
                            Content = string.Format("跳过空备份。Slot={0}, Path={1}", slotIndex, backupFilePath),
                            ErrLevel = ErrLevel.Debug
                        });
                        continue;
                    }

                    string backupContent = File.ReadAllText(backupFilePath, System.Text.Encoding.UTF8);
                    if (string.IsNullOrWhiteSpace(backupContent))
                    {
                        continue;
                    }

                    if (fileInfo.LastWriteTimeUtc > newestWriteTimeUtc)
                    {
                        newestWriteTimeUtc = fileInfo.LastWriteTimeUtc;
                        newestBackupContent = backupContent;
                        newestSlot = slotIndex;
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "LibCommon.TryRestoreFolderConfigFromBackup",
                        Content = string.Format("读取备份失败。Slot={0}, Path={1}, Error={2}", slotIndex, backupFilePath, ex.Message),
                        ErrLevel = ErrLevel.Warning
                    });
                }
            }

            // Reached when no slot held the file, every copy was empty, or every read failed.
            if (string.IsNullOrWhiteSpace(newestBackupContent))
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "LibCommon.TryRestoreFolderConfigFromBackup",
                    Content = "未找到可用备份。Config=" + configFileName + ", BackupRoot=" + backupRootDirectory,
                    ErrLevel = ErrLevel.Warning
                });
                return false;
            }

            try
            {
                // The target folder is created first because the write puts its temp file beside
                // the target, and File.Move needs an existing folder. Any failure in this block is
                // logged and turned into a false return.
                string targetDirectory = Path.GetDirectoryName(targetFilePath);
                if (!string.IsNullOrEmpty(targetDirectory) && !Directory.Exists(targetDirectory))
                {
                    Directory.CreateDirectory(targetDirectory);
                }

                WriteTextFileAtomically(targetFilePath, newestBackupContent, "LibCommon.TryRestoreFolderConfigFromBackup");
                restoredSlot = newestSlot;
                restoredContent = newestBackupContent;

                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "LibCommon.TryRestoreFolderConfigFromBackup",
                    Content = string.Format("已从备份恢复。Config={0}, Slot={1}, Target={2}, Length={3}",
                        configFileName, newestSlot, targetFilePath, newestBackupContent.Length),
                    ErrLevel = ErrLevel.Debug
                });

                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "LibCommon.TryRestoreFolderConfigFromBackup",
                    Content = string.Format("写入恢复文件失败。Target={0}, Slot={1}, Error={2}", targetFilePath, newestSlot, ex.Message),
                    ErrLevel = ErrLevel.Error
                });
                return false;
            }
        }

        /// <summary>
        /// 先写入临时文件，再替换原文件，避免保存过程中形成空文件或半截文件。
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="content"></param>
        /// <param name="logCaption"></param>
        internal static void WriteTextFileAtomically(string filePath, string content, string logCaption)
        {
            // The temp name sits in the target's folder and carries a GUID in N format (32 hex
            // digits, no dashes), e.g. CabinetlibConfig.xml.tmp.<32 hex>. Concurrent writers
            // therefore never share a temp file, and File.Replace works within one volume.
            string tempFilePath = filePath + ".tmp." + Guid.NewGuid().ToString("N");

            try
            {
                File.WriteAllText(tempFilePath, content, System.Text.Encoding.UTF8);
                // File.Replace requires the destination to exist, so a missing target takes the
                // File.Move path instead; passing null as the backup name keeps no copy of the
                // replaced file.
                if (File.Exists(filePath))
                {
                    File.Replace(tempFilePath, filePath, null);
                }
                else
                {
                    File.Move(tempFilePath, filePath);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("LibCommon.WriteTextFileAtomically", ex, ErrLevel.Error, PathEnum.Debug);
                // On any failure the temp file is removed if present and the original exception is
                // rethrown after logging, so callers such as TryRestoreFolderConfigFromBackup see
                // the failure. A failing cleanup is only logged and does not replace that
                // exception.
                try
                {
                    if (File.Exists(tempFilePath))
                    {
                        File.Delete(tempFilePath);
                    }
                }
                catch (Exception cleanupEx)
                {
                    LogHelper.WriteLog("LibCommon.WriteTextFileAtomically", cleanupEx, ErrLevel.Error, PathEnum.Debug);
                }
                throw;
            }
        }

        /// <summary>
        /// 在每次工具启动时处理箱体库备份文件夹，备份目录为 CabinetLib_backup\1～10 循环使用，满10则从1覆盖
        /// </summary>
        public static void BackupCabinetLibConfigOnStartup()
        {
            // The two rotations are independent: each uses its own backup root, index file and
            // slot numbers, and an error in the first is caught inside RotateBackupConfigFiles, so
            // the second still runs. This first one covers three files in the cabinet library
            // folder.
            RotateBackupConfigFiles(
                DefaultCabinetLibpath,
                DefaultCabinetLibBackupPath,
                new string[] { DefaultCabinetLibFile, CabinetLibFolderConfigFile, CabinetLibIrRegularFolderConfigFile },
                "LibCommon.BackupCabinetLibConfigOnStartup",
                "箱体库配置文件已备份到");

            // The backup root CabinetLibByIdBackupPath is a field built once from SoftPath with
            // the non-Creative product folder, so it does not follow AppType; its path ends in
            // CabinetLibById\backup\. Only the by-ID CabinetlibConfig.xml is copied.
            RotateBackupConfigFiles(
                CabinetLibByIdPath,
                CabinetLibByIdBackupPath,
                new string[] { DefaultCabinetLibFile },
                "LibCommon.BackupCabinetLibByIdConfigOnStartup",
                "CabinetLibById 配置文件已备份到");
        }
        
        /// <summary>
        /// 备份目录为 backupRootDirectory下的 1～<see cref="CabinetLibConfigBackupMaxCount"/>，写满 <see cref="CabinetLibConfigBackupMaxCount"/> 后从 1 覆盖
        /// </summary>
        /// <param name="sourceDirectory"></param>
        /// <param name="backupRootDirectory"></param>
        /// <param name="configFileNames"></param>
        /// <param name="logCaption"></param>
        /// <param name="successMessagePrefix"></param>
        private static void RotateBackupConfigFiles(string sourceDirectory, string backupRootDirectory, string[] configFileNames, string logCaption, string successMessagePrefix)
        {
            try
            {
                // When none of the listed files exist, e.g. on a fresh install, no slot is written
                // and the index is not advanced.
                bool needBackup = false;
                foreach (string fileName in configFileNames)
                {
                    if (File.Exists(Path.Combine(sourceDirectory, fileName)))
                    {
                        needBackup = true;
                        break;
                    }
                }

                if (!needBackup)
                {
                    return;
                }

                if (!Directory.Exists(backupRootDirectory))
                {
                    Directory.CreateDirectory(backupRootDirectory);
                }

                string indexFilePath = Path.Combine(backupRootDirectory, "backup_index.txt");
                int currentIndex = 1;
                if (File.Exists(indexFilePath))
                {
                    // A non-numeric index makes TryParse set currentIndex to 0, which the range
                    // check turns into 1, as it does for values outside 1 to 10 such as 11 or -2.
                    int.TryParse(File.ReadAllText(indexFilePath).Trim(), out currentIndex);
                    if (currentIndex < 1 || currentIndex > CabinetLibConfigBackupMaxCount)
                    {
                        currentIndex = 1;
                    }
                }

                string targetDirectory = Path.Combine(backupRootDirectory, currentIndex.ToString());
                if (!Directory.Exists(targetDirectory))
                {
                    Directory.CreateDirectory(targetDirectory);
                }

                // Copies overwrite what the slot held from an earlier round, but a file now
                // missing from the source is not removed from the slot, so one slot can mix files
                // from different rounds.
                foreach (string fileName in configFileNames)
                {
                    string sourceFilePath = Path.Combine(sourceDirectory, fileName);
                    if (File.Exists(sourceFilePath))
                    {
                        string targetFilePath = Path.Combine(targetDirectory, fileName);
                        File.Copy(sourceFilePath, targetFilePath, true);
                    }
                }

                // Advances cyclically: 1 gives 2, 9 gives (9 % 10) + 1 = 10, 10 gives (10 % 10) +
                // 1 = 1. The index is written only after all copies succeed; if a copy throws, the
                // catch logs it and the next startup reuses the same slot.
                int nextIndex = (currentIndex % CabinetLibConfigBackupMaxCount) + 1;
                File.WriteAllText(indexFilePath, nextIndex.ToString());

                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = logCaption,
                    Content = successMessagePrefix + " " + targetDirectory,
                    ErrLevel = ErrLevel.Debug
                });
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo { Caption = logCaption, Content = ex.ToString(), ErrLevel = ErrLevel.Error });
            }
        }
        /// <summary>
        /// Same steps as ClearNCPTempFile applied to NcpCabInfoTempFolder, a separate folder under
        /// the product root rather than inside NcpTempFolder: create it if missing, delete
        /// top-level files only, and let any delete failure propagate.
        /// </summary>
        public static void ClearNCPCabInfoTempFile()
        {
            if (!System.IO.Directory.Exists(NcpCabInfoTempFolder))
            {
                System.IO.Directory.CreateDirectory(NcpCabInfoTempFolder);
            }
            string[] files = System.IO.Directory.GetFiles(NcpCabInfoTempFolder);
            if (files != null && files.Length > 0)
            {
                foreach (string item in files)
                {
                    File.Delete(item);
                }
            }
        }

        /// <summary>
        /// 箱体库等「按库 ID」主文件所在目录：无文件名则为 <see cref="CabinetLibByIdPath"/> 根（扁平存储）。
        /// 形参名仍为 fileId，实为箱体 / 模组在配置中的 <b>FileID</b>（通常与文件主名 = 编码 = 箱体名 一致）。
        /// 扁平模式下磁盘命名即为 <c>文件名 + 扩展名</c>（如 id.rcfgx2），规则见底层 NcpPackageUtils.GetCabinetInfoOptionByFileId。
        /// </summary>
        public static string GetCabinetStorageDirectoryForId(string fileId)
        {
            // A blank id returns the library root with trailing separators trimmed, e.g.
            // ...\CabinetLibById; any other id is appended as one folder name, e.g. ABC gives
            // ...\CabinetLibById\ABC.
            if (string.IsNullOrWhiteSpace(fileId))
            {
                return CabinetLibByIdPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            }

            // 保留旧签名语义（按 ID 解析目录）；当前扁平存储下正式主文件仍落在库根目录。
            return Path.Combine(CabinetLibByIdPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), fileId);
        }

        /// <summary>
        /// 确保按 ID 解析出的存储目录存在。
        /// </summary>
        public static void EnsureEmptyCabinetFolderById(string fileId)
        {
            // Blank ids return without creating anything, so the library root is never created
            // here. The subfolder created below is one that
            // TempFlattenCabinetLibByIdSubfoldersOnStartup deletes on the next startup if it still
            // holds no files.
            if (string.IsNullOrWhiteSpace(fileId))
            {
                return;
            }

            string dir = GetCabinetStorageDirectoryForId(fileId);
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        /// <summary>
        /// 判断主文件是否存在：扁平存储下直接探测根目录下 id + <see cref="CabinetExtension"/>。
        /// </summary>
        public static bool CabinetMainFileExistsForId(string fileId)
        {
            if (string.IsNullOrWhiteSpace(fileId))
            {
                return false;
            }

            // Checks only the flat root, so a file still inside a per-ID subfolder is not found
            // until the startup flatten moves it; e.g. id ABC probes
            // ...\CabinetLibById\ABC.rcfgx2.
            string mainFile = fileId + CabinetExtension;
            return File.Exists(Path.Combine(CabinetLibByIdPath, mainFile));
        }

        /// <summary>
        /// 若旧版在 <see cref="CabinetLibByIdPath"/> 下存在子文件夹内保存了文件，将文件移到根目录。
        /// 移动时若目标已存在则跳过该文件并打日志。
        /// </summary>
        public static void TempFlattenCabinetLibByIdSubfoldersOnStartup()
        {
            try
            {
                if (!Directory.Exists(CabinetLibByIdPath))
                {
                    return;
                }

                // Only top-level subfolders are walked, but each one's files are gathered from
                // every nesting depth and moved by file name alone, so nested structure is
                // discarded. If two subfolders hold the same file name, the one moved first stays
                // and the later one is skipped by the existence check.
                foreach (string subDir in Directory.GetDirectories(CabinetLibByIdPath))
                {
                    // Each subfolder has its own try block, so a failing move logs the error,
                    // abandons the rest of that subfolder along with its deletion, and continues
                    // with the next subfolder.
                    try
                    {
                        string[] files = Directory.GetFiles(subDir, "*", SearchOption.AllDirectories);
                        foreach (string src in files)
                        {
                            string name = Path.GetFileName(src);
                            string dest = Path.Combine(CabinetLibByIdPath, name);

                            // 若已经在根目录（路径相同），跳过，避免无意义覆盖或误删同一文件。
                            if (string.Equals(Path.GetFullPath(src), Path.GetFullPath(dest), StringComparison.OrdinalIgnoreCase))
                            {
                                continue;
                            }

                            if (File.Exists(dest))
                            {
                                // 已有同名：为安全起见不覆盖。
                                LogHelper.WriteLog(new MsgInfo
                                {
                                    Caption = "LibCommon.TempFlattenCabinetLibByIdSubfoldersOnStartup",
                                    Content = "跳过：根目录已存在同名文件，无法移回。src=" + src,
                                    ErrLevel = ErrLevel.Warning
                                });
                                continue;
                            }

                            File.Move(src, dest);
                        }

                        // Recount after moving: skipped files keep the subfolder alive and are
                        // reported in the log; when no file is left, the recursive delete also
                        // removes any empty nested folders.
                        string[] left = Directory.GetFiles(subDir, "*", SearchOption.AllDirectories);
                        if (left.Length == 0)
                        {
                            Directory.Delete(subDir, true);
                        }
                        else
                        {
                            LogHelper.WriteLog(new MsgInfo
                            {
                                Caption = "LibCommon.TempFlattenCabinetLibByIdSubfoldersOnStartup",
                                Content = string.Format("子目录未删除（仍有 {0} 个文件未迁出）：{1}", left.Length, subDir),
                                ErrLevel = ErrLevel.Warning
                            });
                        }
                    }
                    catch (Exception exSub)
                    {
                        LogHelper.WriteLog(new MsgInfo
                        {
                            Caption = "LibCommon.TempFlattenCabinetLibByIdSubfoldersOnStartup",
                            Content = string.Format("处理子目录失败 {0}：{1}", subDir, exSub),
                            ErrLevel = ErrLevel.Error
                        });
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "LibCommon.TempFlattenCabinetLibByIdSubfoldersOnStartup",
                    Content = ex.ToString(),
                    ErrLevel = ErrLevel.Error
                });
            }
        }
    }

    /// <summary>
    /// 库文件配置文件描述
    /// </summary>
    public class LibraryInfo : ICopy
    {
        /// <summary>
        /// 版本
        /// </summary>
        public string Vision { get; set; } = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// 文件库的路径
        /// </summary>
        public string LibPath
        {
            get
            {
                return LibCommon.DefaultLibpath + LibCommon.DefaultLibFile;
            }
        }

        /// <summary>
        /// 箱体文件存放根路径
        /// </summary>
        public string CabinetFilePath
        {
            get
            {
                return LibCommon.DefaultCabinetLibpath;
            }
        }

        /// <summary>
        /// 箱体文件报表存放根路径（与箱体库根同路径）
        /// </summary>
        public string CabinetReportPath
        {
            get
            {
                return LibCommon.DefaultCabinetLibpath;
            }
        }


        /// <summary>
        /// 箱体文件存放根路径（扁平：直接放置Id.rcfgx2）
        /// </summary>
        public string CabinetFileByIdPath
        {
            get
            {
                return LibCommon.CabinetLibByIdPath;
            }
        }

        /// <summary>
        /// 模组文件存放根路径
        /// </summary>
        public string ModuleFilePath
        {
            get
            {
                return LibCommon.DefaultModuleLibpath;
            }
        }

        /// <summary>
        /// 箱体文件库config.xml
        /// </summary>
        public string CabinetXMLConfig
        {
            get
            {
                return LibCommon.DefaultCabinetLibpath + LibCommon.DefaultCabinetLibFile;
            }
        }

        /// <summary>
        /// 箱体文件库config.xml（带ID）
        /// </summary>
        public string CabinetByIdXMLConfig
        {
            get
            {
                // Same file name as the regular cabinet config, placed in the flat by-ID root;
                // BackupCabinetLibConfigOnStartup backs up this file in its own rotation.
                return  LibCommon.CabinetLibByIdPath + LibCommon.DefaultCabinetLibFile;
            }
        }

        /// <summary>
        /// 箱体库configXML根节点名称
        /// </summary>
        public string CabinetXMLName
        {
            get
            {
                return LibCommon.CabinetXMLName;
            }
        }

        /// <summary>
        /// 模组文件库config.xml
        /// </summary>
        public string ModuleXMLConfig
        {
            get
            {
                return LibCommon.DefaultModuleLibpath + LibCommon.DefaultModuleLibFile;
            }
        }

        /// <summary>
        /// 模组库configXML根节点名称
        /// </summary>
        public string ModuleXMLName
        {
            get
            {
                return LibCommon.ModuleXMLName;
            }
        }

        /// <summary>
        /// 固件库文件存放根路径,库文件路径 + 箱体文件编码 + 固件文件编码 + 固件文件
        /// </summary>
        public string ProgramFilePath
        {
            get
            {
                return LibCommon.ProgramFilePath;
            }
        }

        /// <summary>
        /// 屏体存放根路径
        /// </summary>
        public string ScreenFilePath
        {
            get
            {
                return LibCommon.ScreenLibpath;
            }
        }

        /// <summary>
        /// 屏体库config.xml
        /// </summary>
        public string ScreenXMLConfig
        {
            get
            {
                // Reads the AppType-dependent file name at each call, so the result follows the
                // current AppType.
                return LibCommon.ScreenLibpath + LibCommon.DefaultScreenLibFile;
            }
        }

        /// <summary>
        /// 屏体库configXML根节点名称
        /// </summary>
        public string ScreenXMLName
        {
            get
            {
                return LibCommon.ScreenXMLName;
            }
        }

        /// <summary>
        /// Only Vision is copied, because every other member is a read-only property computed from
        /// LibCommon on each read. Null or an object of another type returns false and changes
        /// nothing. Vision starts as the executing assembly's version string.
        /// </summary>
        public bool CopyTo(object obj)
        {
            if (obj == null)
                return false;
            if (obj is LibraryInfo == false)
                return false;
            var data = (LibraryInfo)obj;
            data.Vision = this.Vision;

            return true;
        }
    }

    /// <summary>
    /// 箱体库文件
    /// </summary>
    public class CabinetLibInfos
    {
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// 版本
        /// </summary>
        public string LibVision { get; set; } = "1.0.0.0";

        /// <summary>
        /// 库数量
        /// </summary>
        public int LibCount { get; set; }

        /// <summary>
        /// Defaults to Cabinet here and to Module in ModuleLibInfos. LibCount is a separate
        /// property that this class does not keep equal to LibList.Count, and LibList starts as
        /// null.
        /// </summary>
        public LibraryType libraryType { get; set; } = LibraryType.Cabinet;

        /// <summary>
        /// 箱体数据
        /// </summary>
        public List<CabinetLibInfo> LibList { get; set; }
    }

    /// <summary>
    /// 箱体库文件属性描述
    /// </summary>
    public class CabinetLibInfo
    {
        /// <summary>
        /// When passed to CabinetMainFileExistsForId, the file probed is FileID + .rcfgx2 in the
        /// flat by-ID root.
        /// </summary>
        public string FileID { get; set; }

        /// <summary>
        /// 箱体库名字
        /// </summary>
        public string CabinetName { get; set; }

        /// <summary>
        /// 箱体类型
        /// </summary>
        public string CabinetType { get; set; }

        /// <summary>
        /// 接收卡类型
        /// </summary>
        public string ReceiveCardType { get; set; }

        /// <summary>
        /// 程序文件名称
        /// </summary>
        public string ProgramName { get; set; }

        /// <summary>
        /// 主控固件版本
        /// </summary>
        public string MCUVersion { get; set; }

        /// <summary>
        /// 主控备注
        /// </summary>
        public string MCUNote { get; set; }

        /// <summary>
        /// FPGA固件版本
        /// </summary>
        public string FPGAVersion { get; set; }

        /// <summary>
        /// FPGA备注
        /// </summary>
        public string FPGANote { get; set; }

        /// <summary>
        /// 宽度
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// 高度
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// 是否异形箱体
        /// </summary>
        public bool IsIrRegular { get; set; } = false;

        /// <summary>
        /// 模组文件夹名
        /// </summary>
        public string FolderId { get; set; }

        /// <summary>
        /// 报告文件名称
        /// </summary>
        public string CabinetReport { get; set; }

        /// <summary>
        /// 厂商
        /// </summary>
        public string Manufacturer { get; set; }

        /// <summary>
        /// 客户订单号
        /// </summary>
        public string ClientOrderNo { get; set; }

        /// <summary>
        /// 修正版本(1.0.0)
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 驱动芯片
        /// </summary>
        public string DriverChip { get; set; }

        /// <summary>
        /// 驱动芯片版本
        /// </summary>
        public string DriverChipVersion { get; set; }

        /// <summary>
        ///译码芯片
        /// </summary>
        public string DecodeChip { get; set; }

        /// <summary>
        /// 扫描数
        /// </summary>
        public byte ScanCount { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime ModifyTime { get; set; }

        /// <summary>
        /// 文件状态
        /// </summary>
        public Nova.DMLayer.Object.CabinetPropertySet.CabinetFileStatus State { get; set; }

        public Nova.SampleFrameWork.Utilities.NcfPackageUtils.CabinetFileStatusNew NewState { get; set; }

        /// <summary>
        /// 文件状态信息
        /// </summary>
        public string StateInfo { get; set; }

        public string LibJsonStr { get; set; }

        /// <summary>
        /// 修正次数
        /// </summary>
        public int AmendmentNum { get; set; }

        /// <summary>
        /// 发布编号
        /// </summary>
        public string NCPPublishNum { get; set; }

        /// <summary>
        /// 模组个数
        /// </summary>
        public int ModuleNumber { get; set; }

        /// <summary>
        /// 数据传输方向（0：上下数据流，1：左右数据流）
        /// </summary>
        public Nova.DMLayer.Common.ModuleDataDirectionType DataDirectionType { get; set; }

        /// <summary>
        /// 数据组数（用于上下数据流的13D和24D显示）
        /// </summary>
        public int DataGroupNumber { get; set; }

        /// <summary>
        /// 模组驱动方式 1-4态、2-6态 3-4态半周期 4-6态半周期
        /// </summary>
        public Nova.DMLayer.Common.ModuleScreenDriverType ScreenDriverType { get; set; }

        /// <summary>
        /// Assigns every property the class declares to the target; reference-typed values are
        /// shared, not cloned. Null or an object of another type returns false. A property added to
        /// the class must be added here as well, or copies will keep the target's old value for it.
        /// </summary>
        public bool CopyTo(object obj)
        {
            if (obj == null) return false;
            if (obj is CabinetLibInfo == false) return false;
            var data = (CabinetLibInfo)obj;
            data.CabinetName = this.CabinetName;
            data.CabinetType = this.CabinetType;
            data.ReceiveCardType = this.ReceiveCardType;
            data.ProgramName = this.ProgramName;
            data.DecodeChip = this.DecodeChip;
            data.DriverChip = this.DriverChip;
            data.DriverChipVersion = this.DriverChipVersion;
            data.Height = this.Height;
            data.FolderId = this.FolderId;
            data.LibJsonStr = this.LibJsonStr;
            data.ModifyTime = this.ModifyTime;
            data.ScanCount = this.ScanCount;
            data.State = this.State;
            data.NewState = this.NewState;
            data.Width = this.Width;
            data.AmendmentNum = this.AmendmentNum;
            data.Version = this.Version;
            data.CabinetReport = this.CabinetReport;
            data.Manufacturer = this.Manufacturer;
            data.ClientOrderNo = this.ClientOrderNo;
            data.FolderId = this.FolderId;
            data.StateInfo = this.StateInfo;
            data.MCUVersion = this.MCUVersion;
            data.MCUNote = this.MCUNote;
            data.FPGAVersion = this.FPGAVersion;
            data.FPGANote = this.FPGANote;
            data.NCPPublishNum = this.NCPPublishNum;
            data.FileID = this.FileID;
            data.IsIrRegular = this.IsIrRegular;
            data.DataDirectionType = this.DataDirectionType;
            data.DataGroupNumber = this.DataGroupNumber;
            data.ModuleNumber = this.ModuleNumber;
            data.ScreenDriverType = this.ScreenDriverType;
            return true;
        }

        /// <summary>
        /// Returns CabinetName as is, so an entry without a name gives null.
        /// </summary>
        public override string ToString()
        {
            return this.CabinetName;
        }
    }

    /// <summary>
    /// 模组库信息集合
    /// </summary>
    public class ModuleLibInfos
    {
        /// <summary>
        /// 公司名称
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// 版本
        /// </summary>
        public string LibVision { get; set; } = "1.0.0.0";

        /// <summary>
        /// Defaults to Module, where CabinetLibInfos defaults to Cabinet; LibList starts as null
        /// until assigned.
        /// </summary>
        public LibraryType libraryType { get; set; } = LibraryType.Module;

        /// <summary>
        /// 模组文件信息列表
        /// </summary>
        public List<ModuleLibInfo> LibList { get; set; }
    }
}
