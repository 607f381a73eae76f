/*
 * Operation is a lazily created single instance that acts as the one entry point to the program
 * library. Creating it, and calling Reload, loads the folder tree and then the files of the first
 * folder. Most public methods wrap a new ImportOperation, ExportOperation or DeleteOperation
 * around fileOp.ScanFiles, so they all read and change the same shared file list. ImportProgram
 * unpacks archives and chooses which path to import, SaveProgramData writes received bytes while
 * refusing names that resolve outside the target folder, and UpdateScanFileConfigFile merges newly
 * scanned files into the saved configuration.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Common.Log;
using SelnoTor.LibManage.ScanProvider;
using ProgramInfo.Entity;
using Newtonsoft.Json;
using System.Linq;
using Common.Public.Models;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Utilities;
using ApplicationConstants = Nova.SampleFrameWork.Utilities.Helper.ApplicationConstants;
using LangStrResource;
using NovaMessageBoxImage = Controls.MessageBox.NovaMessageBoxImage;
using NovaMessageBox = Controls.MessageBox.NovaMessageBox;

namespace SelnoTor.LibManage.ScanProvider
{
    /// <summary>
    /// 对外统一入口
    /// </summary>
    public class Operation
    {
        /// <summary>
        /// The order matters: paths are set up before folders load, and folders load before
        /// fileOp.Load because it takes the first child folder's Id; with no folders, null is
        /// passed.
        /// </summary>
        private Operation()
        {
            LibCommon.InitProgaramFilePath();
            FolderOp.Load();
            fileOp.Load(FolderOp.Folders.Children.ElementAtOrDefault(0)?.Id);
        }
        /// <summary>
        /// 文件操作
        /// </summary>
        public FileOperation fileOp { get; set; } = new FileOperation();
        /// <summary>
        /// 文件夹操作
        /// </summary>
        public FolderOperation FolderOp { get; private set; } = new FolderOperation();

        private static readonly object syncRoot = new object();
        private static Operation instance = null;

        /// <summary>
        /// Double-checked locking: the lock is taken only while no instance exists, and the second
        /// null check stops two threads from each building one.
        /// </summary>
        public static Operation GetInstance()
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new Operation();
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// 导入文件
        /// </summary>
        public bool Improt(string[] fileName, out string error, bool canExsit = true, bool isCheckRepeat = true, string folderId = null)
        {
            var import = new ImportOperation(fileOp.ScanFiles);
            return import.Improt(fileName, out error, canExsit, isCheckRepeat, folderId);
        }
        /// <summary>
        /// 多文件导入
        /// </summary>
        public bool ImprotMultiFiles(string[] fileName, out string error, bool canExsit = true, bool isCheckRepeat = true, string folderId = null) 
        { 
            // Same call as Improt; all arguments are forwarded unchanged.
            var import = new ImportOperation(fileOp.ScanFiles);
          return import.Improt(fileName, out error, canExsit, isCheckRepeat, folderId);
        }
        /// <summary>
        /// filesNormal has one slot per input and is filled from the front, so skipped inputs leave
        /// trailing nulls; for inputs a.zip (empty after extraction) and b.image the result is
        /// [b.image, null].
        /// </summary>
        public void ImportProgram(string[] fileNames, out string[] filesNormal)
        { 
          LogHelper.WriteLog(new MsgInfo { Caption = "箱体编辑-ImportProgram start", ErrLevel = ErrLevel.Leve_3 }); 
            int index = 0;
            filesNormal = new string[fileNames.Length];
            for (int i = 0; i < fileNames.Length; i++) 
            { 
               // Each archive is extracted into PROGRAM_IMPORT_FOLDER under its own base name.
               string unZipRarFolderPath = Path.Combine(ApplicationConstants.PROGRAM_IMPORT_FOLDER, Path.GetFileNameWithoutExtension(fileNames[i])); 
               // Suffix matching is case-sensitive, and a name that ends in neither .rar nor .zip
               // is passed through untouched.
               if (fileNames[i].EndsWith(".rar")) 
               { RarUtils.UnRar(fileNames[i], unZipRarFolderPath); } 
               else if (fileNames[i].EndsWith(".zip")) 
               { ZipUtils.UnZip(fileNames[i], unZipRarFolderPath); }
               if (fileNames[i].EndsWith(".zip") || fileNames[i].EndsWith(".rar")) 
               {
                    string[] files = Directory.GetFiles(unZipRarFolderPath); 
                  // If the archive root holds no files, only the first subdirectory is searched,
                  // one level deep; with no subdirectories either, the entry is logged and
                  // skipped.
                  if (files.Length == 0) 
                  { string[] dircFiles = Directory.GetDirectories(unZipRarFolderPath); 
                      if (dircFiles == null || dircFiles.Length == 0) 
                      { LogHelper.WriteLog(new MsgInfo { Content = "导入程序库files为空" }); continue; 
                      } 
                      else if (files.Length == 0 && dircFiles.Length != 0) 
                          files = Directory.GetFiles(dircFiles[0]); 
                  } 
                 // An .ini among the files means the archive path itself is kept; otherwise the
                 // whole extracted tree is searched for an .image file, and if none is found
                 // nothing is added.
                 string iniFile = null; iniFile = files.FirstOrDefault(r => r.EndsWith(".ini"));
                  if (iniFile == null) 
                  { 
                      string searchFile = FindImageFilesRecursively(unZipRarFolderPath); 
                      if (searchFile != null) 
                          filesNormal[index++] = searchFile; 
                  } 
                  else { filesNormal[index++] = fileNames[i]; } 
              } 
              else 
              { 
                  filesNormal[index++] = fileNames[i]; 
              }
            } 
            LogHelper.WriteLog(new MsgInfo { Caption = "箱体编辑-ImportProgram end", ErrLevel = ErrLevel.Leve_3 }); 
        }

        /// <summary>
        /// 递归查找所有文件夹中的image文件
        /// </summary>
        /// <param name="directoryPath">要搜索的目录路径</param>
        private string FindImageFilesRecursively(string directoryPath)
        {
            // Depth-first: an .image file in the current directory wins before any subdirectory is
            // entered. An exception inside one subdirectory shows an error box and returns null
            // for that branch only, and the caller goes on with the next sibling.
            try
            {
                //搜索当前目录中的image文件
                var imageFiles = Directory.GetFiles(directoryPath, "*.image");

                if (imageFiles.Length > 0)
                {
                    return imageFiles[0];
                }

                // 递归搜索子目录
                var subDirectories = Directory.GetDirectories(directoryPath);
                foreach (var subDir in subDirectories)
                {
                    var imageFile = FindImageFilesRecursively(subDir);
                    if (!string.IsNullOrEmpty(imageFile))
                        return imageFile;
                }
            }
            catch (Exception ex)
            {
                NovaMessageBox.Show(ModeBase.GetResource("Import_Fail", "导入失败:"), NovaMessageBoxImage.Error);
                LogHelper.WriteLog(new MsgInfo { Content = "导入失败+" + ex.Message + " + " + ex.StackTrace });
                return null;
            }
            return null;
        }
        public void ImprotIniZip(string[] files, string folderId = null)
        {
            var import = new ImportOperation(fileOp.ScanFiles);
            // Only the first file's base name is checked against existing FileName values, and a
            // match skips the whole import silently; files must be non-empty because First is
            // called on it.
            if (fileOp.ScanFiles.Any(r => r.FileName == Path.GetFileNameWithoutExtension(files.First())))
                return;
            import.ImportIniZip(files, folderId);
        }

        public ObservableCollection<Program> GetPrograms(List<ProgramFile> filesInfo)
        {
            var import = new ImportOperation(fileOp.ScanFiles);
            return import.GetPrograms(filesInfo);
        }
        /// <summary>
        /// 返回当前文件夹下的点亮程序（__点亮程序__）
        /// </summary>
        /// <returns></returns>
        public string GetMarkProgram()
        {
            var file = fileOp.MarkProgram;

            return file;
        }
        /// <summary>
        /// 重新加载
        /// </summary>
        public void Reload()
        {
            // Same order as the constructor: folders first, then files of the first folder.
            FolderOp.Load();
            fileOp.Load(FolderOp.Folders.Children.ElementAtOrDefault(0)?.Id);
        }

        public bool JudgeImportFile(string file, out string imageRealName)
        {
            var import = new ImportOperation(fileOp.ScanFiles);
            return import.JudgeImportFile(file, out imageRealName);
        }

        /// <summary>
        /// 程序库导入保存
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="hsFile"></param>
        /// <param name="dirFullName"></param>
        public void SaveProgramData(Dictionary<string, byte[]> dic, HashSet<string> hsFile, string dirFullName, out List<string> listImportSuccess, out List<string> listImportFaild)
        {
            listImportSuccess = new List<string>();
            listImportFaild = new List<string>();
            // Only names found both in hsFile and as keys of dic are handled; names missing from
            // dic go into neither result list.
            foreach (var item in hsFile.Where(p => dic.ContainsKey(p)))
            {
                var imageFilePath = Path.Combine(dirFullName, item);
                // A name such as "..\x.image" resolves outside dirFullName and is recorded as
                // failed instead of being written.
                if (!IsPathInsideFolder(dirFullName, imageFilePath))
                {
                    listImportFaild.Add(item);
                    continue;
                }
                // An existing file is overwritten, and write exceptions are not caught here.
                File.WriteAllBytes(imageFilePath, dic[item]);
                listImportSuccess.Add(item);
                // The companion archive is found by base name, so "sub/p1.image" looks for
                // "p1.zip"; having no directory part, it is written directly in dirFullName and
                // registered with the ini data read from the image file.
                string zipName = Path.GetFileNameWithoutExtension(item) + ".zip";
                string zipPath = Path.Combine(dirFullName, zipName);
                if (dic.ContainsKey(zipName))
                {
                    File.WriteAllBytes(zipPath, dic[zipName]);
                    var import = new ImportOperation(fileOp.ScanFiles);
                    import.AddProgramFile(zipPath, IniOperation.GetIniInfo(imageFilePath), null);
                }
            }
        }
        private static bool IsPathInsideFolder(string folder, string path)
        {
            // An empty folder means the current directory. The separator is appended so that
            // "C:\lib" does not count "C:\library\x" as inside; the comparison ignores case.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseFull += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// 导出程序到指定路径
        /// </summary>
        /// <param name="programFile"></param>
        /// <param name="outFilePath"></param>
        public bool ExportFile(ProgramFile programFile, string outFilePath)
        {
            var export = new ExportOperation(fileOp.ScanFiles);
            return export.ExportFile(programFile, outFilePath);
        }
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="filesPath"></param>
        public bool DeleteFile(List<string> filesPath)
        {
            var delete = new DeleteOperation(fileOp.ScanFiles);
            return delete.DeleteFile(filesPath);
        }
        /// <summary>
        /// 更新扫描文件配置文件
        /// </summary>
        public void UpdateScanFileConfigFile()
        {
            // Loads the saved configuration, appends every scanned file whose FileName is not
            // already in LibList, and saves the result through fileOp; GetInstance() here returns
            // this same object.
            var programFiles = new ProgramInfo.Entity.ProgramFiles();
            XmlOperation.LoadConfigFile<ProgramInfo.Entity.ProgramFiles>(LibCommon.ScanFileConfigPath, ref programFiles);
            ObservableCollection<ProgramFile> coll = new ObservableCollection<ProgramFile>();
            //添加新增的程序库文件
            var files = GetInstance().fileOp.ScanFiles;
            if (files?.Count > 0)
            {
                foreach (var file in files)
                {
                    if (programFiles.LibList.FirstOrDefault(r => r.FileName == file.FileName) != null)
                        continue;
                    coll.Add(file);
                }
            }
            programFiles.LibList.AddRange(coll);
            GetInstance().fileOp.UpdateProgramFileConfig(programFiles);
        }
    }
}
