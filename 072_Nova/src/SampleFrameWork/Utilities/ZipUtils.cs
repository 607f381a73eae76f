using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>
    /// Zip archives held in memory as name → bytes (package entries, firmware packages, screen files).
    /// Entry names are kept as given (the package code uses '/' inside them).
    /// </summary>
    public static class ZipUtils
    {
        /// <summary>One entry of a screen archive.</summary>
        public class ScreenFileInfo
        {
            public string FileName { get; set; }
            public byte[] Data { get; set; }
        }

        /// <summary>Zips the entries (in their order); <paramref name="password"/> encrypts them when set.</summary>
        public static byte[] CompressionData(Dictionary<string, byte[]> files, string password, ZipType zipType, Encoding encode)
        {
            return Compress((files ?? new Dictionary<string, byte[]>()).Select(f => new KeyValuePair<string, byte[]>(f.Key, f.Value)), password, encode);
        }

        /// <summary>Reads every file entry of a zip; null when the data is not a readable zip.</summary>
        public static Dictionary<string, byte[]> DecompressionData(byte[] data, string password = null, Encoding encode = null)
        {
            var list = Decompress(data, password, encode);
            if (list == null)
            {
                return null;
            }
            var result = new Dictionary<string, byte[]>();
            foreach (var item in list)
            {
                // A name that appears twice in the archive keeps the later entry's data.
                result[item.Key] = item.Value;
            }
            return result;
        }

        public static byte[] CompressionScreenData(List<ScreenFileInfo> files, string password, int level, Encoding encode)
        {
            return Compress((files ?? new List<ScreenFileInfo>()).Select(f => new KeyValuePair<string, byte[]>(f.FileName, f.Data)), password, encode);
        }

        public static List<ScreenFileInfo> DecompressionScreenData(byte[] data, string password, Encoding encode)
        {
            // Null when the data is not a readable zip. Unlike DecompressionData, duplicate names
            // stay here as separate items.
            return Decompress(data, password, encode)?.Select(f => new ScreenFileInfo { FileName = f.Key, Data = f.Value }).ToList();
        }

        /// <summary>Extracts a zip file into a folder (created when missing); false when it cannot be read.</summary>
        public static bool UnZip(string zipFilePath, string targetFolder)
        {
            try
            {
                if (!File.Exists(zipFilePath))
                {
                    return false;
                }
                // No password is passed, so an archive with encrypted entries fails to read and
                // the result is false.
                var entries = Decompress(File.ReadAllBytes(zipFilePath), null, null);
                if (entries == null)
                {
                    return false;
                }
                WriteEntries(entries, targetFolder);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static byte[] Compress(IEnumerable<KeyValuePair<string, byte[]>> files, string password, Encoding encode)
        {
            using (var ms = new MemoryStream())
            {
                using (var zip = new ZipOutputStream(ms))
                {
                    // Disposing the zip stream leaves ms open; ms is disposed by its own using.
                    zip.IsStreamOwner = false;
                    if (!string.IsNullOrEmpty(password))
                    {
                        zip.Password = password;
                    }
                    foreach (var file in files)
                    {
                        // A null value is stored as an empty entry.
                        var data = file.Value ?? new byte[0];
                        // IsUnicodeText sets the UTF-8 name flag. With any encoding other than
                        // UTF-8, names are written without that flag.
                        var entry = new ZipEntry(file.Key) { DateTime = DateTime.Now, Size = data.Length, IsUnicodeText = encode == null || encode.CodePage == Encoding.UTF8.CodePage };
                        zip.PutNextEntry(entry);
                        zip.Write(data, 0, data.Length);
                        zip.CloseEntry();
                    }
                    // Writes the central directory before ms is read; without it the bytes are not
                    // a readable zip.
                    zip.Finish();
                }
                return ms.ToArray();
            }
        }

        /// <summary>Writes archive entries into a folder (created when missing); entries that would land outside it are skipped.</summary>
        internal static void WriteEntries(IEnumerable<KeyValuePair<string, byte[]>> entries, string targetFolder)
        {
            string root = Path.GetFullPath(targetFolder);
            Directory.CreateDirectory(root);
            foreach (var entry in entries)
            {
                // Backslashes become '/' so names split into folders either way. A rooted name or
                // one using ".." resolves outside root and is dropped by the check below.
                string path = Path.GetFullPath(Path.Combine(root, entry.Key.Replace('\\', '/')));
                // Comparing against root plus one separator keeps a sibling such as "out2" from
                // passing for "out". The match ignores case.
                if (!path.StartsWith(root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                // Entry names may contain folders, and they are created here as needed. An
                // existing file is overwritten.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllBytes(path, entry.Value);
            }
        }

        private static List<KeyValuePair<string, byte[]>> Decompress(byte[] data, string password, Encoding encode)
        {
            // Null or empty input is treated as unreadable rather than as an error.
            if (data == null || data.Length == 0)
            {
                return null;
            }
            try
            {
                var result = new List<KeyValuePair<string, byte[]>>();
                using (var ms = new MemoryStream(data))
                using (var zip = new ZipFile(ms))
                {
                    if (!string.IsNullOrEmpty(password))
                    {
                        zip.Password = password;
                    }
                    foreach (ZipEntry entry in zip)
                    {
                        // Directory entries are skipped, so only files appear in the result.
                        if (!entry.IsFile)
                        {
                            continue;
                        }
                        using (var s = zip.GetInputStream(entry))
                        using (var outMs = new MemoryStream())
                        {
                            s.CopyTo(outMs);
                            result.Add(new KeyValuePair<string, byte[]>(entry.Name, outMs.ToArray()));
                        }
                    }
                }
                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
