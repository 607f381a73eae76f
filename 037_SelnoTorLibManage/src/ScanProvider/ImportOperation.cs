/*
 * Copies firmware packages into the library folder and keeps the catalogue list in step with what
 * is on disk. Improt takes each path in turn: it checks for a name clash, runs FwPkgVerify, lets
 * CopyPackage place the zip and its ini in LibCommon.ScanFilePath, then has AddProgramFile build
 * the catalogue entry from the ini that IniOperation reads. ImportIniZip does the same last step
 * for pairs handed in as loose files, without verification. The list given to the constructor is
 * changed in place, so its other holders see the added and replaced entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using Common.Log;
using Nova.DMLayer.Object.ScanBoard;
using Nova.SampleFrameWork.Utilities;
using ProgramInfo.Entity;
using SelnoTor.LibManage.Models;
using SelnoTor.LibManage.Provider;

namespace SelnoTor.LibManage.ScanProvider
{
    /// <summary>
    /// Brings firmware packages into the firmware library (<see cref="LibCommon.ScanFilePath"/>):
    /// a zip with its same-named ini, or an .image holding both. Each package is checked with
    /// <see cref="FwPkgVerify"/> first; the catalogue list it is given is updated in place.
    /// </summary>
    public class ImportOperation
    {
        /// <summary>
        /// Entries are added here only through AddProgramFile, which first drops any entry of the
        /// same name.
        /// </summary>
        private readonly List<ProgramFile> _scanFiles;

        public ImportOperation(List<ProgramFile> scanFiles)
        {
            // A null list becomes a private empty one, so the caller sees none of the later
            // changes.
            _scanFiles = scanFiles ?? new List<ProgramFile>();
        }

        /// <summary>
        /// Imports packages. A package already in the library is an error when
        /// <paramref name="isCheckRepeat"/> is set and <paramref name="canExsit"/> is not;
        /// otherwise it is replaced. Stops at the first failure, with the reason in <paramref name="error"/>.
        /// </summary>
        public bool Improt(string[] fileName, out string error, bool canExsit = true, bool isCheckRepeat = true, string folderId = null)
        {
            error = string.Empty;
            if (fileName == null || fileName.Length == 0)
            {
                error = "没有要导入的文件";
                return false;
            }
            // Null or empty paths are skipped rather than failing the batch.
            foreach (var file in fileName.Where(f => !string.IsNullOrEmpty(f)))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                // The clash test is case-sensitive and uses the given file's own name. For an
                // .image that is the image's name, not the package inside it, which
                // JudgeImportFile resolves.
                if (isCheckRepeat && !canExsit && _scanFiles.Any(f => f.FileName == name))
                {
                    error = name + " 已存在";
                    return false;
                }
                // Nothing is written before verification passes. Packages earlier in the array
                // stay imported when a later one fails.
                var verify = FwPkgVerify.Verify(file, VerifyScene.ImageLibImport);
                if (!verify.Success)
                {
                    error = verify.Message;
                    return false;
                }
                // CopyPackage fills error itself.
                if (!CopyPackage(file, out string zipPath, out string iniPath, out error))
                {
                    return false;
                }
                // An entry of the same name is replaced, which is how an existing package is
                // overwritten when canExsit is true.
                AddProgramFile(zipPath, IniOperation.GetIniInfo(iniPath), folderId);
            }
            return true;
        }

        /// <summary>Imports zip + ini pairs given as separate files (paired by name).</summary>
        public void ImportIniZip(string[] files, string folderId = null)
        {
            // This path runs no verification, and the copies overwrite library files of the same
            // name.
            foreach (var zip in files.Where(f => string.Equals(Path.GetExtension(f), LibCommon.ZipExtension, StringComparison.OrdinalIgnoreCase)))
            {
                // Extensions match regardless of case but names must match exactly, so "A.zip"
                // pairs with "A.INI" but not with "a.ini".
                string ini = files.FirstOrDefault(f => string.Equals(Path.GetExtension(f), LibCommon.IniExtension, StringComparison.OrdinalIgnoreCase)
                    && Path.GetFileNameWithoutExtension(f) == Path.GetFileNameWithoutExtension(zip));
                // A zip without a partner ini is skipped silently.
                if (ini == null)
                {
                    continue;
                }
                Directory.CreateDirectory(LibCommon.ScanFilePath);
                string zipPath = Path.Combine(LibCommon.ScanFilePath, Path.GetFileName(zip));
                string iniPath = Path.Combine(LibCommon.ScanFilePath, Path.GetFileName(ini));
                File.Copy(zip, zipPath, true);
                File.Copy(ini, iniPath, true);
                AddProgramFile(zipPath, IniOperation.GetIniInfo(iniPath), folderId);
            }
        }

        /// <summary>
        /// Adds (or replaces, by name) the catalogue entry of a package already in the library
        /// folder; its ini sits beside it with the same name.
        /// </summary>
        public ProgramFile AddProgramFile(string zipPath, ScanCardIni iniInfo, string folderId)
        {
            string name = Path.GetFileNameWithoutExtension(zipPath);
            // Number is Count + 1 taken before a same-named entry is removed, so replacing one of
            // three entries gives it number 4 while the list stays at three. ModifyTime falls back
            // to the current time when the ini gives none.
            var file = new ProgramFile
            {
                Number = _scanFiles.Count + 1,
                FileName = name,
                FileType = ProgramFileType.接收卡程序,
                FileTypeStr = LangStrResource.ModeBase.GetLangStrEx("接收卡程序", "CabinetStr_ReceiveCarePro"),
                FilePath = zipPath,
                FileIniPath = Path.Combine(Path.GetDirectoryName(zipPath), name + LibCommon.IniExtension),
                IniInfo = iniInfo,
                FileModel = iniInfo?.basicInfo?.type,
                Version = iniInfo?.data?.dataVersion,
                ModifyTime = string.IsNullOrWhiteSpace(iniInfo?.time) ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : iniInfo.time,
                ChipSupports = iniInfo?.ChipSupports,
                FolderId = folderId,
            };
            _scanFiles.RemoveAll(f => f.FileName == name);
            _scanFiles.Add(file);
            return file;
        }

        /// <summary>The library entries as the programs a cabinet can be bound to.</summary>
        public ObservableCollection<Program> GetPrograms(List<ProgramFile> filesInfo)
        {
            var programs = new ObservableCollection<Program>();
            // A null argument lists this instance's own catalogue.
            foreach (var file in filesInfo ?? _scanFiles)
            {
                programs.Add(new Program
                {
                    ProgramName = file.FileName,
                    ProgramFilePath = file.FilePath,
                    ProgramIniFilePath = file.FileIniPath,
                    FileModel = file.FileModel,
                    Version = file.Version,
                    MCUVersion = file.MCUVersion,
                    MCUNote = file.MCUNote,
                    FPGAVersion = file.FPGAVersion,
                    FPGANote = file.FPGANote,
                    IniInfo = file.IniInfo,
                });
            }
            return programs;
        }

        /// <summary>
        /// Whether a package can be imported (not in the library yet); for an .image, the name of
        /// the package it holds.
        /// </summary>
        public bool JudgeImportFile(string file, out string imageRealName)
        {
            // For a plain zip the candidate name is simply its file name.
            imageRealName = Path.GetFileNameWithoutExtension(file);
            if (string.Equals(Path.GetExtension(file), LibCommon.ProgramExtension, StringComparison.OrdinalIgnoreCase) && File.Exists(file))
            {
                // An .image is unpacked in memory and the first zip entry inside names the
                // package; with no zip entry, the image's own name stands.
                var entries = ZipUtils.DecompressionData(File.ReadAllBytes(file), null, Encoding.UTF8);
                var zip = entries?.Keys.FirstOrDefault(k => string.Equals(Path.GetExtension(k), LibCommon.ZipExtension, StringComparison.OrdinalIgnoreCase));
                if (zip != null)
                {
                    imageRealName = Path.GetFileNameWithoutExtension(zip);
                }
            }
            string realName = imageRealName;
            // True means no catalogue entry carries that name, compared case-sensitively.
            return !_scanFiles.Any(f => f.FileName == realName);
        }

        /// <summary>Writes a verified package's zip and ini into the library folder.</summary>
        private static bool CopyPackage(string file, out string zipPath, out string iniPath, out string error)
        {
            error = string.Empty;
            zipPath = iniPath = null;
            Directory.CreateDirectory(LibCommon.ScanFilePath);
            if (string.Equals(Path.GetExtension(file), LibCommon.ProgramExtension, StringComparison.OrdinalIgnoreCase))
            {
                // The first zip entry and the first ini entry are taken, whatever their names.
                var entries = ZipUtils.DecompressionData(File.ReadAllBytes(file), null, Encoding.UTF8);
                var zip = entries?.FirstOrDefault(e => string.Equals(Path.GetExtension(e.Key), LibCommon.ZipExtension, StringComparison.OrdinalIgnoreCase));
                var ini = entries?.FirstOrDefault(e => string.Equals(Path.GetExtension(e.Key), LibCommon.IniExtension, StringComparison.OrdinalIgnoreCase));
                // The pairs are nullable because of the ?. operator. A key is null when the image
                // could not be unpacked or holds no matching entry, because the default pair has a
                // null key.
                if (zip?.Key == null || ini?.Key == null)
                {
                    error = "image 中没有成对的 zip 与 ini";
                    return false;
                }
                zipPath = Path.Combine(LibCommon.ScanFilePath, Path.GetFileName(zip.Value.Key));
                // The ini is stored under the zip's name so that AddProgramFile finds it beside
                // the zip. For example, entries "Fw.zip" and "cfg.ini" become Fw.zip and Fw.ini.
                iniPath = Path.Combine(LibCommon.ScanFilePath, Path.GetFileNameWithoutExtension(zip.Value.Key) + LibCommon.IniExtension);
                File.WriteAllBytes(zipPath, zip.Value.Value);
                File.WriteAllBytes(iniPath, ini.Value.Value);
                return true;
            }
            // For a bare zip, the ini must sit in the same folder as the source and share its base
            // name. Both copies overwrite library files of the same name.
            string sourceIni = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), Path.GetFileNameWithoutExtension(file) + LibCommon.IniExtension);
            if (!File.Exists(sourceIni))
            {
                error = "缺少同名 ini 文件";
                return false;
            }
            zipPath = Path.Combine(LibCommon.ScanFilePath, Path.GetFileName(file));
            iniPath = Path.Combine(LibCommon.ScanFilePath, Path.GetFileName(sourceIni));
            File.Copy(file, zipPath, true);
            File.Copy(sourceIni, iniPath, true);
            return true;
        }
    }
}
