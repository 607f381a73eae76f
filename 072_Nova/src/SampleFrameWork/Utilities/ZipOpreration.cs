using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Common.Log;

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>
    /// Zip files on disk: packs files into an archive (entry names relative to a base folder) and
    /// unpacks an archive into a folder.
    /// </summary>
    public static class ZipOpreration
    {
        public static bool CompressFile(string[] files, string baseFolder, string outFilePath)
        {
            try
            {
                var entries = new Dictionary<string, byte[]>();
                // The root ends in exactly one separator, so "C:\pkg" does not match
                // "C:\pkg2\a.bin". A null base folder means the current directory.
                string root = Path.GetFullPath(baseFolder ?? ".").TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                foreach (var file in files ?? new string[0])
                {
                    string full = Path.GetFullPath(file);
                    // Files under the base folder keep their relative path. Any other file gets
                    // its bare file name, so two such files with one name collide and the later
                    // one wins.
                    string name = full.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? full.Substring(root.Length) : Path.GetFileName(full);
                    entries[name.Replace('\\', '/')] = File.ReadAllBytes(full);
                }
                File.WriteAllBytes(outFilePath, ZipUtils.CompressionData(entries, null, ZipType.Zip, Encoding.UTF8));
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ZipOpreration.CompressFile", ex);
                return false;
            }
        }

        /// <summary>
        /// password may be null or empty for an unencrypted archive. Returns false when the file
        /// cannot be read as a zip.
        /// </summary>
        public static bool DecompressFile(string zipFilePath, string outFolder, string password)
        {
            try
            {
                var entries = ZipUtils.DecompressionData(File.ReadAllBytes(zipFilePath), password, Encoding.UTF8);
                if (entries == null)
                {
                    return false;
                }
                ZipUtils.WriteEntries(entries, outFolder);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ZipOpreration.DecompressFile", ex);
                return false;
            }
        }
    }
}
