/*
 * Packs a library package's zip and its ini into one new zip at the output path. Both files are
 * read whole into memory, and each entry is named by its bare file name. Any exception is logged
 * and returns false instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Common.Log;
using Nova.SampleFrameWork.Utilities;
using ProgramInfo.Entity;

namespace SelnoTor.LibManage.ScanProvider
{
    /// <summary>
    /// Writes a library package out as one .image file (a zip holding the package's zip and ini).
    /// </summary>
    public class ExportOperation
    {
        private readonly List<ProgramFile> _scanFiles;

        public ExportOperation(List<ProgramFile> scanFiles)
        {
            _scanFiles = scanFiles ?? new List<ProgramFile>();
        }

        public bool ExportFile(ProgramFile programFile, string outFilePath)
        {
            try
            {
                // Both files must exist, so a package without its ini is not exported.
                if (programFile == null || !File.Exists(programFile.FilePath) || !File.Exists(programFile.FileIniPath))
                {
                    return false;
                }
                // If both paths share a file name, the duplicate key throws, and the catch turns
                // that into false.
                var entries = new Dictionary<string, byte[]>
                {
                    { Path.GetFileName(programFile.FilePath), File.ReadAllBytes(programFile.FilePath) },
                    { Path.GetFileName(programFile.FileIniPath), File.ReadAllBytes(programFile.FileIniPath) },
                };
                // An existing file at outFilePath is overwritten.
                File.WriteAllBytes(outFilePath, ZipUtils.CompressionData(entries, null, ZipType.Zip, Encoding.UTF8));
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ExportOperation.ExportFile", ex);
                return false;
            }
        }
    }
}
