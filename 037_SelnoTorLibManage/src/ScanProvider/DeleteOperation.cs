using System;
using System.Collections.Generic;
using System.IO;
using Common.Log;
using ProgramInfo.Entity;

namespace SelnoTor.LibManage.ScanProvider
{
    /// <summary>
    /// Removes packages from the firmware library: the zip, its ini and the catalogue entry.
    /// </summary>
    public class DeleteOperation
    {
        private readonly List<ProgramFile> _scanFiles;

        public DeleteOperation(List<ProgramFile> scanFiles)
        {
            _scanFiles = scanFiles ?? new List<ProgramFile>();
        }

        /// <summary>Deletes each package given by its zip path; false when one could not be deleted.</summary>
        public bool DeleteFile(List<string> filesPath)
        {
            bool ok = true;
            foreach (var path in filesPath ?? new List<string>())
            {
                try
                {
                    string ini = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + LibCommon.IniExtension);
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    if (File.Exists(ini))
                    {
                        File.Delete(ini);
                    }
                    _scanFiles.RemoveAll(f => string.Equals(f.FilePath, path, StringComparison.OrdinalIgnoreCase));
                }
                catch (Exception ex)
                {
                    LogHelper.WriteLog("DeleteOperation.DeleteFile", ex);
                    ok = false;
                }
            }
            return ok;
        }
    }
}
