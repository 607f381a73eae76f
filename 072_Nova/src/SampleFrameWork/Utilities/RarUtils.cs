using System;
using System.IO;
using Common.Log;
using SharpCompress.Archives;
using SharpCompress.Archives.Rar;
using SharpCompress.Common;

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>Unpacks RAR archives (firmware packages delivered as .rar).</summary>
    public static class RarUtils
    {
        /// <summary>
        /// Extracts every file entry into targetFolder, keeping the entries' folder paths and
        /// overwriting existing files. On any failure it logs and returns false; files already
        /// written are left in place.
        /// </summary>
        public static bool UnRar(string rarFilePath, string targetFolder)
        {
            try
            {
                Directory.CreateDirectory(targetFolder);
                using (var archive = RarArchive.Open(rarFilePath))
                {
                    foreach (var entry in archive.Entries)
                    {
                        if (!entry.IsDirectory)
                        {
                            entry.WriteToDirectory(targetFolder, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("RarUtils.UnRar", ex);
                return false;
            }
        }
    }
}
