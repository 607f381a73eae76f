/*
 * Library file operations. GetModulesInfo scans module files and keeps a cache keyed by path and
 * last-write time. It reuses cached LEDModuleObject entries when both match, and otherwise reloads
 * the file through JsonFileOperation, caching only modules whose Status is Normal. Other methods
 * copy bundled demo and ScreenLib resources into user-writable folders and wipe the library
 * folders. CopyCabinetToolScreenLib is guarded by a marker file written after a full copy, so
 * later calls do nothing. The cache lists are static and shared by every caller in the process.
 */
using Common.Log;
using Common.Public.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.Module;
using Nova.DMLayer.Object.ScanBoard;
using SelnoTor.LibManage.Provider;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SelnoTor.LibManage
{
    /// <summary>
    /// Every member is static; the class holds no instance state.
    /// </summary>
    public class LibAccessor
    {
        #region 普通模组 - Common

        /// <summary>
        /// Each tuple holds the file path, the parsed module and the file's LastWriteTime at the
        /// moment it was parsed. At most one entry per path is kept, because the older entry is
        /// removed before a new one is added.
        /// </summary>
        static List<Tuple<string, LEDModuleObject, DateTime>> lastFile = new List<Tuple<string, LEDModuleObject, DateTime>>();
        public static List<LEDModuleObject> LedList = new List<LEDModuleObject>();
        /// <summary>
        /// 获取灯板信息
        /// </summary>
        /// <param name="filesInfo"></param>
        /// <returns></returns>
        public static bool GetModulesInfo(out List<LEDModuleObject> filesInfo)
        {
            //关于判断
            //lastFile 由FilePath LedModuleInfo Times组成的Tuple集合
            //1.判断文件是否能正确读取，不能成功则不放入公共集合里
            //2.1.如果选中的FilePath在lastFile中存在，取出lastFile中的文件
            //2.2. 如果选中的FilePath在lastFile中不存在，读取文件放入lastFile集合和公共集合中,如果FilePath对应lastFile，重新刷新lastFile里的文件
            Common.Log.LogHelper.WriteLog("LibAccessor.GetModulesInfo", "GetModulesInfo_start", ErrLevel.DEBUG);
            // Searches the configured module folder and all subfolders for files ending in
            // ModuleExtension. If that folder does not exist, Directory.GetFiles throws and the
            // exception leaves this method.
            string[] files = Directory.GetFiles(LibFileConfig.GetInstance().GetFileConfig().ModuleFilePath, "*" + LibCommon.ModuleExtension, SearchOption.AllDirectories);
            if (files?.Length > 0)
            {
                Common.Log.LogHelper.WriteLog("LibAccessor.GetModulesInfo", "GetModulesInfo : files?.Length > 0", ErrLevel.DEBUG);
                filesInfo = new List<LEDModuleObject>();
                for (int i = 0; i < files.Length; i++)
                {
                    //正常情况应该从lastFile 中取数据
                    //第一：取出在lastFile中没有的配置文件,加入到lastFile 
                    //第二：取出Times相同 路径相同 的moudle配置文件 加入已检测结果集中
                    var fileInfo = new FileInfo(files[i]);
                    // A cache hit needs both the same path and the same LastWriteTime. Editing a
                    // file changes its timestamp, so it is parsed again.
                    var lastFileCache = lastFile.FirstOrDefault(x => x.Item1 == files[i] && x.Item3 == fileInfo.LastWriteTime);
                    if (lastFileCache != null)
                    {
                        //检测已完成
                        filesInfo.Add(lastFileCache.Item2);
                    }
                    else
                    {
                        //需要重新检测文件是否合法
                        var info = new LEDModuleObject();
                        // A file that fails to load, or whose Status is not Normal, is left out of
                        // the result and not cached, so it is re-read on every call.
                        var result = JsonFileOperation.LoadConfigFile(files[i], ref info);
                        if (result)
                        {
                            if (info.Status == ModuleStatusType.Normal)
                            {
                                filesInfo.Add(info);
                                //清除已存在的
                                var item = lastFile.FirstOrDefault(x => x.Item1 == files[i]);
                                if (item != null)
                                    lastFile.Remove(item);
                                //添加到最后检测的集合中
                                lastFile.Add(new Tuple<string, LEDModuleObject, DateTime>(files[i], info, fileInfo.LastWriteTime));
                            }
                        }
                    }
                }
                // Sorts ascending by ModifyTime, so the result order does not depend on the order
                // the directory returns files in.
                filesInfo = filesInfo.OrderBy(c => c.ModifyTime).ToList();

            }
            else
            {
                filesInfo = new List<LEDModuleObject>();
            }
            // Always returns true; an empty folder gives an empty list.
            return true;
        }

        #endregion


        #region DemoLibSystem

        /// <summary>
        /// Copies the demo files first, then writes the current library config back and saves it,
        /// so the config file exists on disk after initialization.
        /// </summary>
        public static void InitDemoLibSystem()
        {

            ImportDemoFiles();

            LibraryInfo libraryInfo = LibFileConfig.GetInstance().GetFileConfig();
            LibFileConfig.GetInstance().SetFileConfig(libraryInfo);
            LibFileConfig.GetInstance().SaveLibConfigFile();
        }

        private static void ImportDemoFiles()
        {
            Common.Log.LogHelper.WriteLog("LibAccessor.ImportDemoFiles", "ImportDemoFiles_start", ErrLevel.DEBUG);

            if (Directory.Exists(LibCommon.DemoFiles))
            {
                // The entries include directories as well as files. A directory entry only causes
                // its parent folder to be created, while files are copied with overwrite.
                string[] dbInfo = Directory.GetFileSystemEntries(LibCommon.DemoFiles, "*", SearchOption.AllDirectories);
                foreach (var item in dbInfo)
                {
                    // Maps a source path to its destination by text replacement. For example, with
                    // DemoFiles "C:\A\Demo" and Defaultpath "D:\Lib", the file
                    // "C:\A\Demo\x\y.json" becomes "D:\Lib\x\y.json".
                    string strPath = item.Replace(LibCommon.DemoFiles, LibCommon.Defaultpath);
                    if (!Directory.Exists(Path.GetDirectoryName(strPath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(strPath));
                    }
                    if (File.Exists(item))
                    {
                        File.Copy(item, strPath, true);
                    }
                }
            }

            Common.Log.LogHelper.WriteLog("LibAccessor.ImportDemoFiles", "ImportDemoFiles_end", ErrLevel.DEBUG);
        }

        #endregion
        /// <summary>将安装包内「异形屏等 ScreenLib」资源复制到用户可写根目录，与程序 bin 下是否恰好有 Config、启动路径是否一致无关。</summary>
        /// <returns>复制的文件个数；已复制过、资源目录缺失或异常时为 0</returns>
        public static int CopyCabinetToolScreenLib()
        {
            Common.Log.LogHelper.WriteLog("LibAccessor.CopyCabinetToolScreenLib", "CopyCabinetToolScreenLib_start", ErrLevel.DEBUG);
            int copied = 0;
            try
            {
                string destFull = LibCommon.ScreenLibpath;
                // Trailing separators are trimmed so GetDirectoryName returns the parent of the
                // ScreenLib folder rather than the folder itself. For example, "D:\Cfg\ScreenLib\"
                // becomes "D:\Cfg\ScreenLib", whose parent is "D:\Cfg"; the marker file sits
                // beside the folder.
                string destFull2 = Path.GetFullPath(destFull.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                string parent = Path.GetDirectoryName(destFull2);
                // A drive root has no parent, so the marker then goes into the destination folder
                // itself.
                if (string.IsNullOrEmpty(parent))
                    parent = destFull2;
                string flagPath = Path.Combine(parent, "CreativePixels.ScreenLib.bootstrap.done");
                if (File.Exists(flagPath))
                    return 0;

                string src = LibCommon.OldScreenLibPath;
                // No marker is written in this case, so the next call checks the source folder
                // again.
                if (!Directory.Exists(src))
                {
                    Common.Log.LogHelper.WriteLog(new MsgInfo
                    {
                        Caption = "异形屏 ScreenLib",
                        Content = "未复制：安装包内 ScreenLib 目录不存在 (" + src + ")，下次仍会尝试引导。",
                        ErrLevel = ErrLevel.DEBUG
                    });
                    return 0;
                }

                if (!Directory.Exists(destFull))
                    Directory.CreateDirectory(destFull);

                // The trailing separator makes MakeRelativeUri treat src as a directory. With base
                // "C:\App\ScreenLib\", the file "C:\App\ScreenLib\a\b.txt" becomes "a/b.txt" and
                // then "a\b.txt". Without the separator, the result would begin with "ScreenLib/".
                string baseUriString = Path.GetFullPath(src);
                if (!baseUriString.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                    baseUriString += Path.DirectorySeparatorChar;
                var baseUri = new Uri(baseUriString);

                foreach (string file in Directory.EnumerateFiles(src, "*", SearchOption.AllDirectories))
                {
                    var fileUri = new Uri(Path.GetFullPath(file));
                    // UnescapeDataString turns URI escapes such as %20 back into the original
                    // characters before the path is rebuilt.
                    string relativePath = Uri.UnescapeDataString(baseUri.MakeRelativeUri(fileUri).ToString())
                        .Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
                    string dest = Path.GetFullPath(Path.Combine(destFull, relativePath));
                    string dir = Path.GetDirectoryName(dest);
                    if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                    File.Copy(file, dest, true);
                    copied++;
                }

                Common.Log.LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "异形屏 ScreenLib",
                    Content = string.Format("已从程序资源复制 {0} 个文件到用户配置 ScreenLib ({1})", copied, destFull),
                    ErrLevel = ErrLevel.DEBUG
                });

                // The marker is written only after every file has copied. An exception part way
                // through skips it, so a later call copies everything again. The flag writer
                // catches its own errors, so the count is still returned if the marker cannot be
                // written.
                WriteCreativePixelsBootstrapFlag(flagPath);
                return copied;
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "异形屏 ScreenLib",
                    Content = "复制 ScreenLib 时异常: " + ex.Message,
                    ErrLevel = ErrLevel.ERROR
                });
                return 0;
            }
        }

        /// <summary>
        /// Writes the current UTC time in round-trip "o" format. Only the file's existence is
        /// checked by CopyCabinetToolScreenLib.
        /// </summary>
        private static void WriteCreativePixelsBootstrapFlag(string flagPath)
        {
            Common.Log.LogHelper.WriteLog("LibAccessor.WriteCreativePixelsBootstrapFlag", "WriteCreativePixelsBootstrapFlag_start", ErrLevel.DEBUG);
            try
            {
                string dir = Path.GetDirectoryName(flagPath);
                if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                File.WriteAllText(flagPath, DateTime.UtcNow.ToString("o"), Encoding.UTF8);
                Common.Log.LogHelper.WriteLog("LibAccessor.WriteCreativePixelsBootstrapFlag", "WriteCreativePixelsBootstrapFlag_end", ErrLevel.DEBUG);
            }
            catch (Exception ex)
            {
                Common.Log.LogHelper.WriteLog(new MsgInfo
                {
                    Caption = "异形屏 ScreenLib",
                    Content = "写入首启标记失败（下次仍会尝试复制）: " + ex.Message,
                    ErrLevel = ErrLevel.ERROR
                });
            }
        }

        /// <summary>
        /// Deletes the default library folder and the temporary folder recursively, then clears
        /// both caches through LibListOperate. It returns true whenever it completes, and
        /// exceptions from the deletions are not caught.
        /// </summary>
        public static bool ClerAllLibFile()
        {
            DeleteDirectory(LibCommon.Defaultpath);
            DeleteDirectory(LibCommon.EncryTempFolder);
            LibListOperate.ClearCache(true, true);
            return true;
        }

        /// <summary>
        /// Creates the folder if needed and sets its attributes to Hidden. Hidden is assigned on
        /// its own, replacing other flags, and an existing folder is checked by exact equality with
        /// Hidden. Errors are logged and reported as false.
        /// </summary>
        private static bool CreateDirectory(string tempDirPath)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(tempDirPath);
                if (!directoryInfo.Exists)
                {
                    directoryInfo.Create();
                    directoryInfo.Attributes = FileAttributes.Hidden;
                }
                else if (!(directoryInfo.Attributes == FileAttributes.Hidden))
                {
                    directoryInfo.Attributes = FileAttributes.Hidden;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog( "LibAccessor.CreateDirectory", ex, ErrLevel.ERROR, PathEnum.CoolingFanLib);
                return false;
            }
        }

        private static void DeleteDirectory(string tempDirPath)
        {
            // Does nothing when the folder is missing; otherwise it deletes the folder with all
            // its contents.
            if (Directory.Exists(tempDirPath))
            {
                Directory.Delete(tempDirPath, true);
            }
        }
    }
}
