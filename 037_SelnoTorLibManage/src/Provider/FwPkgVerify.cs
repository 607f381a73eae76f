/*
 * Validates an imported firmware package and returns an FwVerifyResult describing the first stage
 * that fails. Verify checks the path, existence and size, then dispatches by extension. A zip goes
 * straight to content checking, while an image is opened as a zip archive whose single zip/ini
 * pair is unpacked, and the inner zip is written to a temporary file for the same check. Content
 * checking extracts into a unique temporary folder, deserializes the config file and requires
 * every declared file to be inside the package folder, optionally rejecting undeclared ones.
 * Temporary files are removed in finally blocks; VerifyAll runs Verify for each path.
 */
using Common.Log;
using Commom.Helper;
using Nova.DMLayer.Common;
using SyveTra.GigabitSystem.HardwareUpdate;
using Nova.SampleFrameWork.Utilities;
using ApplicationConstants = Nova.SampleFrameWork.Utilities.Helper.ApplicationConstants;
using SelnoTor.LibManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace SelnoTor.LibManage.Provider
{
    /// <summary>
    /// 导入固件包的统一校验入口（单个校验与 <see cref="VerifyAll"/> 批量校验）：
    /// 解压→Config 反序列化→包目录同名物理文件→（可选）包目录孤儿文件
    /// </summary>
    public static class FwPkgVerify
    {
        // 估算解压所需磁盘空间的下限（字节）
        private const long MinFreeSpaceFloorBytes = 64L * 1024 * 1024;  // 最低空闲
        // 估算 UnzipOverheadBytes 解压日志等额外量
        private const long UnzipOverheadBytes = 32L * 1024 * 1024;
        // 按 ZIP 体积放大系数（粗估）
        private const int UnzipSizeMultiplier = 3;

        // 外层 程序固件 zip/image
        private const long MaxOuterPackageFileBytes = 1024L * 1024 * 1024;
        // 内层 zip 源文件
        private const long MaxInnerZipPayloadBytes = 1024L * 1024 * 1024;
        // 解压后总大小（防 zip-bomb）
        private const long MaxImageDecompressedPayloadBytes = 1024L * 1024 * 1024 * 3 / 2;
        /// <summary>
        /// These comparison keys are lowercased once, so every name match in this class compares
        /// lowercased strings and ignores case.
        /// </summary>
        private static readonly string ConfigFileNameLower = ApplicationConstants.CONFIG_FILENAME.ToLowerInvariant();
        private static readonly string LCTConfigFileNameLower = ApplicationConstants.LCTDICTIONARY_FILENAME.ToLowerInvariant();
        private static readonly string ZipExtLower = LibCommon.ZipExtension.ToLowerInvariant();
        private static readonly string ImageExtLower = LibCommon.ProgramExtension.ToLowerInvariant();
        private static readonly string IniExtLower = LibCommon.IniExtension.ToLowerInvariant();
        private static readonly string DatExtLower = ".dat";

        /// <summary>按文件单独校验，批量查询用</summary>
        public static FwVerifyResult Verify(string packagePath, VerifyScene scene, bool verifyOrphanBinaries = true)
        {
            // Checks run in the order path, existence, size, extension, and each failure returns
            // at once with its own code. A missing file is therefore reported before an oversized
            // or unsupported one.
            if (string.IsNullOrWhiteSpace(packagePath))
                return FwVerifyResult.Fail(scene, VerifyResult.InvalidPackagePath, "固件包路径为空", packagePath);

            string full;
            // GetFullPath throws for malformed paths. That exception is logged and reported as an
            // invalid path rather than passed on.
            try { full = Path.GetFullPath(packagePath); }
            catch (Exception ex) {
                LogHelper.WriteLog("FwPkgVerify", ex, ErrLevel.Web, PathEnum.Base);
                return FwVerifyResult.Fail(scene, VerifyResult.InvalidPackagePath, "固件包路径无效", packagePath);
            }

            if (!File.Exists(full))
                return FwVerifyResult.Fail(scene, VerifyResult.InvalidPackagePath, "固件包不存在或不可访问", full);

            // Size is checked before any reading or extraction, so an oversized file never reaches
            // memory or disk work.
            if (!CheckSize(full, out var sizeDetail))
                return FwVerifyResult.Fail(scene, VerifyResult.InvalidPackagePath, "固件包体积无效或超过上限", sizeDetail);

            var ext = Path.GetExtension(full).ToLowerInvariant();
            // Only the extension picks the route. Content is examined later by ZipMagic or
            // ParseImage, so a renamed file fails at one of those steps.
            if (ext == ZipExtLower)
                return VerifyZipPackageContent(full, scene, verifyOrphanBinaries);
            if (ext == ImageExtLower)
                return VerifyImage(full, scene, verifyOrphanBinaries);

            return FwVerifyResult.Fail(scene, VerifyResult.InvalidPackagePath, "仅支持 .zip 或 .image 固件包", full);
        }

        /// <summary>仅 zip；布局校验与 Verify 相同</summary>
        public static FwVerifyResult VerifyZip(string zipPath, VerifyScene scene, bool verifyOrphanBinaries = true) => Verify(zipPath, scene, verifyOrphanBinaries);

        /// <summary>批量校验，保留逐项结果</summary>
        public static FwBatchResult VerifyAll(IEnumerable<string> packagePaths, VerifyScene scene, bool verifyOrphanBinaries = true)
        {
            // Returns one item per input, in input order. Null or blank entries are stored with an
            // empty path and fail on their own. A null sequence gives an empty batch, and a
            // failing package does not stop the loop.
            var items = new List<FwBatchItem>();
            if (packagePaths == null) return new FwBatchResult(items);
            foreach (var p in packagePaths)
            {
                var r = Verify(p, scene, verifyOrphanBinaries);
                items.Add(new FwBatchItem { PackagePath = p ?? string.Empty, Result = r });
            }
            return new FwBatchResult(items);
        }

        /// .image：读取 → 解压 → 内层 .zip 校验
        private static FwVerifyResult VerifyImage(string fullImagePath, VerifyScene scene, bool verifyOrphanBinaries)
        {
            // 在固件解压工作目录处理 image 内层 zip
            var workRoot = NormDir(ApplicationConstants.TEMP_CONFIG_FILE);
            // The inner zip gets a GUID-based name in the shared work folder, so parallel
            // verifications use distinct files. The finally block deletes it on every exit;
            // DelFile does nothing if the file was never written.
            var innerTempZip = Path.Combine(workRoot, "_fwInner_" + Guid.NewGuid().ToString("N") + LibCommon.ZipExtension);
            try
            {
                try { if (!Directory.Exists(workRoot)) Directory.CreateDirectory(workRoot); }
                catch (Exception ex) {
                    LogHelper.WriteLog("FwPkgVerify", ex, ErrLevel.Web, PathEnum.Base);
                    return FwVerifyResult.Fail(scene,
                        VerifyResult.UnpackFailed, "无法创建临时目录", workRoot); }

                byte[] imageBytes;
                // The whole image is read into memory. CheckSize has already capped it at 1 GiB
                // (1,073,741,824 bytes).
                try { imageBytes = File.ReadAllBytes(fullImagePath); }
                catch (Exception ex) {
                    LogHelper.WriteLog("FwPkgVerify", ex, ErrLevel.Web, PathEnum.Base);
                    return FwVerifyResult.Fail(scene,
                        VerifyResult.InvalidPackagePath, "无法读取 .image 文件", ex.Message); }

                // ParseImage reads the image as a zip archive and hands back only the inner zip's
                // bytes. The paired ini is required there but not used here.
                if (!ParseImage(imageBytes, out var innerZip, out var imgDetail))
                    return FwVerifyResult.Fail(scene, VerifyResult.InvalidImagePackage, ".image 包无效", imgDetail);

                // 磁盘：内层 zip + 解压估算
                var needIm = (long)innerZip.Length;
                // The disk need is the inner zip written to disk plus its extraction estimate. For
                // a 100 MiB inner zip that is 100 + (300 + 32) = 432 MiB. On overflow the need is
                // set to long.MaxValue / 4.
                try { needIm = checked(needIm + SpaceForZipLen(innerZip.Length)); }
                catch (OverflowException ex) { LogHelper.WriteLog("ImageVerifyProvider.VerifyImage", ex, ErrLevel.Web,
                        PathEnum.Base); needIm = long.MaxValue / 4; }

                if (!HasDisk(workRoot, needIm, out var diskDetail))
                    return FwVerifyResult.Fail(scene,
                        VerifyResult.DiskSpaceError, "磁盘可用空间不足", diskDetail);

                try { File.WriteAllBytes(innerTempZip, innerZip); }
                catch (Exception ex) {
                    LogHelper.WriteLog("FwPkgVerify", ex, ErrLevel.Web, PathEnum.Base);
                    return FwVerifyResult.Fail(scene,
                        VerifyResult.UnpackFailed, "无法写入临时固件 zip", ex.Message); }

                // The written bytes are checked for a ZIP signature, because ParseImage matched
                // only the entry name's extension, not its content.
                if (!ZipMagic(innerTempZip))
                    return FwVerifyResult.Fail(scene,
                        VerifyResult.InvalidImagePackage, ".image 内层 zip 不是有效的 ZIP", fullImagePath);

                // VerifyZipPackageContent repeats the signature and disk checks on the temporary
                // file and extracts it into its own folder. The image route therefore ends with
                // exactly the same layout checks as a plain zip.
                return VerifyZipPackageContent(innerTempZip, scene, verifyOrphanBinaries);
            }
            catch (Exception ex) {
                LogHelper.WriteLog("FwPkgVerify", ex, ErrLevel.Web, PathEnum.Base);
                return FwVerifyResult.Fail(scene,
                VerifyResult.UnpackFailed, ".image 固件包校验过程异常", ex.Message); }
            finally { DelFile(innerTempZip); }
        }

        /// 从 .image 解出的字典中取出内层 zip 字节（须与同名 ini 成对）
        private static bool ParseImage(byte[] imageBytes, out byte[] zipBytes, out string detail)
        {
            // Outputs start null, so early failures leave zipBytes null.
            zipBytes = null;
            detail = null;
            if (imageBytes == null || imageBytes.Length == 0)
            {
                detail = "文件为空";
                return false;
            }

            // Entries are inflated here with a running total, so the decompressed cap stops the
            // read as soon as it is passed rather than after the whole payload is in memory.
            Dictionary<string, byte[]> outer = null;
            // The running total spans all entries. With two 1 GiB entries, reading stops partway
            // through the second as soon as the sum passes 1,610,612,736 bytes (1.5 GiB), and the
            // chunk that crosses the limit is never buffered.
            long inflated = 0;
            try
            {
                using (var zip = new ZipFile(new MemoryStream(imageBytes)))
                {
                    outer = new Dictionary<string, byte[]>();
                    var buffer = new byte[81920];
                    foreach (ZipEntry entry in zip)
                    {
                        // Directory entries carry no data and are skipped.
                        if (!entry.IsFile)
                            continue;
                        using (var s = zip.GetInputStream(entry))
                        using (var ms = new MemoryStream())
                        {
                            int n;
                            while ((n = s.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                inflated += n;
                                if (inflated > MaxImageDecompressedPayloadBytes)
                                {
                                    detail = ".image 解压后总体积超过安全上限";
                                    return false;
                                }
                                ms.Write(buffer, 0, n);
                            }
                            // Entries are keyed by their archive name, so a repeated name
                            // overwrites the earlier bytes.
                            outer[entry.Name] = ms.ToArray();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any exception while opening or reading discards the partial results. It is
                // reported as the cannot-decompress-or-empty failure below.
                outer = null;
            }

            if (outer == null || outer.Count == 0)
            {
                detail = "无法解压 .image 或内容为空";
                return false;
            }

            // Sums the buffered entry sizes again with overflow checking, then applies the same
            // 1.5 GiB cap to the final total.
            long outerSum = 0;
            foreach (var kv in outer)
            {
                if (kv.Value == null)
                    continue;
                try
                {
                    outerSum = checked(outerSum + kv.Value.Length);
                }
                catch (OverflowException ex)
                {
                    LogHelper.WriteLog("ImageVerifyProvider.ParseImage", ex, ErrLevel.Web, PathEnum.Base);
                    detail = ".image 解压后数据体积异常";
                    return false;
                }
            }

            if (outerSum > MaxImageDecompressedPayloadBytes)
            {
                detail = ".image 解压后总体积超过安全上限";
                return false;
            }

            // With more than one entry, only .ini and .zip names are kept, so other files in the
            // image are ignored. A lone entry is not filtered and fails the count check. Exactly
            // two must remain: {fw.zip, fw.ini, notes.txt} passes on to the name checks, while
            // {fw.zip, fw.ini, b.zip} fails.
            var entryNames = outer.Keys.ToList();
            if (entryNames.Count > 1)
                entryNames = entryNames.FindAll(
                    c => Path.GetExtension(c).ToLowerInvariant() == IniExtLower || Path.GetExtension(c).ToLowerInvariant() ==
                    ZipExtLower);
            if (entryNames.Count != 2)
            {
                detail = "内层应恰好包含 1 个 .zip 与 1 个 .ini";
                return false;
            }

            string nameLeft = entryNames[0];
            string nameRight = entryNames[1];
            // Base names are compared ignoring case, and GetFileNameWithoutExtension drops folder
            // parts. So "A/Fw.zip" pairs with "b/fw.INI".
            if (Path.GetFileNameWithoutExtension(nameLeft).ToLowerInvariant()
                != Path.GetFileNameWithoutExtension(nameRight).ToLowerInvariant())
            {
                detail = ".zip 与 .ini 主文件名须一致";
                return false;
            }

            var ext1 = Path.GetExtension(nameLeft).ToLowerInvariant();
            var ext2 = Path.GetExtension(nameRight).ToLowerInvariant();
            // Two entries could both be .zip, or both .ini, with the same base name in different
            // folders. That is why the one-of-each pairing is checked explicitly.
            var matchZipIni = ext1 == ZipExtLower && ext2 == IniExtLower || ext2 == ZipExtLower && ext1 == IniExtLower;
            if (!matchZipIni)
            {
                detail = "内层须为一对 .zip 与 .ini";
                return false;
            }

            string zipEntry = ext1 == ZipExtLower ? nameLeft : nameRight;
            // The case-insensitive lookup returns the key as stored. An empty inner zip is
            // rejected before the 1 GiB cap on the inner zip is applied.
            var zipKey = DicKeyCi(outer, zipEntry);
            if (zipKey == null || !outer.TryGetValue(zipKey, out zipBytes) || zipBytes == null || zipBytes.Length == 0)
            {
                detail = "内层 .zip 数据为空";
                return false;
            }

            if (zipBytes.Length > MaxInnerZipPayloadBytes)
            {
                detail = "内层 .zip 超过允许大小";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works on a zip file already on disk. The steps are signature check, disk estimate,
        /// extraction to a GUID-named folder under the work root, then config lookup,
        /// deserialization and per-file checks. The first failing step returns its result. The
        /// finally block removes the extraction folder on every exit, and any unexpected exception
        /// becomes an UnpackFailed result.
        /// </summary>
        private static FwVerifyResult VerifyZipPackageContent(string fullZipPath, VerifyScene scene, bool verifyOrphanBinaries)
        {
            if (!ZipMagic(fullZipPath))
                return FwVerifyResult.Fail(scene,
                    VerifyResult.NotZipFormat, "文件不是有效的 ZIP 或已损坏", fullZipPath);

            // The disk need is estimated from the zip size before the work folder exists. For
            // example, a 10 MiB zip gives 30 + 32 = 62 MiB, which is raised to the 64 MiB floor.
            var needDisk = SpaceForFile(fullZipPath);
            var workRoot = NormDir(ApplicationConstants.TEMP_CONFIG_FILE);
            var tempDir = Path.Combine(workRoot, "_fwVerify_" + Guid.NewGuid().ToString("N"));
            try
            {
                try { if (!Directory.Exists(workRoot)) Directory.CreateDirectory(workRoot); }
                catch (Exception ex) {
                    LogHelper.WriteLog("FwPkgVerify", ex, ErrLevel.Web, PathEnum.Base);
                    return FwVerifyResult.Fail(scene,
                    VerifyResult.UnpackFailed, "无法创建临时目录", workRoot); }

                // 可提前判断磁盘空间
                if (!HasDisk(workRoot, needDisk, out var diskDetail))
                    return FwVerifyResult.Fail(scene,
                    VerifyResult.DiskSpaceError, "磁盘可用空间不足", diskDetail);

                // Created only after the disk check passes. DelDir in the finally block does
                // nothing if an earlier return left the folder uncreated.
                Directory.CreateDirectory(tempDir);

                if (!ZipUtils.UnZip(fullZipPath, tempDir))
                    return FwVerifyResult.Fail(scene,
                    VerifyResult.UnpackFailed, "解压固件包失败", tempDir);

                // The config may sit at the extraction root or one folder level down. Its folder
                // becomes the package root for every later path check.
                if (!FindConfig(tempDir, out var cfgFile, out var detail))
                    return FwVerifyResult.Fail(scene,
                        VerifyResult.MissConfigFile, "未找到 Config.xml", detail);

                var dataPackage = new DataPackage();
                // DeSerializeData fills the pre-built instance through ref. A parse exception is
                // logged and reported as ConfigCannotDeserialize.
                try { XmlHelper.DeSerializeData<DataPackage>(cfgFile, ref dataPackage); }
                catch (Exception ex) {
                    LogHelper.WriteLog("FwPkgVerify", ex, ErrLevel.Web, PathEnum.Base);
                    return FwVerifyResult.Fail(scene,
                    VerifyResult.ConfigCannotDeserialize, "Config.xml 无法解析", ex.Message); }

                // A config that declares no files is rejected, so an empty package cannot pass.
                if (dataPackage.FileConfigInfoList == null || dataPackage.FileConfigInfoList.Count == 0)
                    return FwVerifyResult.Fail(scene,
                        VerifyResult.NotFoundLogicFile, "Config 中未包含任何文件配置项", cfgFile);

                var root = Path.GetDirectoryName(cfgFile);
                if (string.IsNullOrEmpty(root))
                    return FwVerifyResult.Fail(scene,
                        VerifyResult.MissConfigFile, "无法确定 Config.xml 所在目录", cfgFile);

                // Config 中声明的每一个文件都必须在包目录（Config.xml 同级）下同名物理存在
                foreach (var x in dataPackage.FileConfigInfoList)
                {
                    // Blank entries are skipped rather than failed, and forward slashes become the
                    // platform separator. Rooted or "../" names are caught by InRoot, because
                    // Path.Combine returns a rooted second part unchanged.
                    if (x == null || string.IsNullOrWhiteSpace(x.FileName))
                        continue;
                    var rel = x.FileName.Replace('/', Path.DirectorySeparatorChar);
                    var resolved = Path.Combine(root, rel);
                    if (!InRoot(root, resolved))
                        return FwVerifyResult.Fail(scene,
                        VerifyResult.NotFoundPhysicalFile, "Config 中文件路径超出固件包目录", x.FileName);

                    // The first declared file that is absent ends the check. Only the file-name
                    // part is matched ignoring case; the folder part must exist as written.
                    if (!FileCi(resolved))
                        return FwVerifyResult.Fail(scene, VerifyResult.NotFoundPhysicalFile, "Config 中声明的固件文件在包内不存在", x.FileName);
                }

                if (verifyOrphanBinaries)
                {
                    // Allowed names are the declared file names cut to their last path part and
                    // lowercased. A declared "bin/a.bin" therefore also permits a top-level
                    // "a.bin".
                    var allowed = new HashSet<string>(
                        dataPackage.FileConfigInfoList
                            .Where(x => x != null && !string.IsNullOrWhiteSpace(x.FileName))
                            .Select(x => Path.GetFileName(x.FileName.Trim().Replace('/', Path.DirectorySeparatorChar)).ToLowerInvariant()));

                    // Only files directly in the package root are examined; subfolders are not
                    // enumerated.
                    foreach (var f in Directory.EnumerateFiles(root))
                    {
                        var bn = Path.GetFileName(f).ToLowerInvariant();
                        if (allowed.Contains(bn))
                            continue;
                        // The first file that is neither declared nor an allowed extra fails, and
                        // its lowercased name is given as the detail.
                        if (IsAllowedExtraFirmwarePackageFile(bn))
                            continue;
                        return FwVerifyResult.Fail(scene,
                        VerifyResult.NotFoundLogicFile, "包内存在未在 Config 中声明的固件文件", bn);
                    }
                }

                return FwVerifyResult.Ok(scene, cfgFile);
            }
            catch (Exception ex) { LogHelper.WriteLog("FwPkgVerify", ex, ErrLevel.Web, PathEnum.Base);
                return FwVerifyResult.Fail(scene,
                    VerifyResult.UnpackFailed, "固件包校验过程异常", ex.Message); }
            finally { DelDir(tempDir); }
        }

        // ---------- 包体积 ----------

        /// <summary>zip / image 文件体积检查</summary>
        private static bool CheckSize(string fullPath, out string detail)
        {
            // Accepts files up to MaxOuterPackageFileBytes, 1 GiB (1,073,741,824 bytes); a file
            // exactly at the limit passes. FileInfo errors, such as the file vanishing after the
            // existence check, are logged and their message returned as the detail.
            detail = null;
            try
            {
                long len = new FileInfo(fullPath).Length;
                if (len < 0)
                {
                    detail = "无法读取文件大小";
                    return false;
                }

                if (len > MaxOuterPackageFileBytes)
                {
                    detail = string.Format("文件大小 {0} 字节，上限 {1} 字节", len, MaxOuterPackageFileBytes);
                    return false;
                }

                return true;
            }
            catch (Exception ex) { LogHelper.WriteLog("ImageVerifyProvider.CheckSize", ex, ErrLevel.Web, PathEnum.Base); detail = ex.Message;
                return false; }
        }

        // ---------- 路径与磁盘 ----------

        /// <summary>candidatePath 落在 packageRootDirectory 之下才返回 true</summary>
        private static bool InRoot(string packageRootDirectory, string candidatePath)
        {
            // Both paths go through GetFullPath, so ".." segments are resolved before comparing.
            // The target must equal the root or start with root plus a separator. With root
            // C:\pkg, C:\pkg\a.bin passes, while C:\pkg2\a.bin and C:\pkg\..\a.bin (which becomes
            // C:\a.bin) fail. Comparison is on lowercased strings.
            if (string.IsNullOrEmpty(packageRootDirectory) || string.IsNullOrEmpty(candidatePath))
                return false;
            try
            {
                var root = Path.GetFullPath(packageRootDirectory)
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                var target = Path.GetFullPath(candidatePath);
                if (string.IsNullOrEmpty(root))
                    return false;
                var rs = root.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar).ToLowerInvariant();
                var ts = target.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar).ToLowerInvariant();
                var prefix = rs + Path.DirectorySeparatorChar;
                if (ts == rs)
                    return true;
                return ts.StartsWith(prefix, StringComparison.Ordinal);
            }
            catch (Exception ex) { LogHelper.WriteLog("ImageVerifyProvider.InRoot", ex, ErrLevel.Web, PathEnum.Base);
                return false; }
        }

        /// <summary>包内另外允许保留的说明文件、ini/dat，Config 里不一定登记。</summary>
        private static bool IsAllowedExtraFirmwarePackageFile(string fileNameLower)
        {
            // Expects a name that is already lowercased. It accepts the config file, the
            // LCTDICTIONARY_FILENAME file, any .ini or .dat, and names that are exactly "readme"
            // or start with "readme.", such as readme.txt. "readme_old.txt" does not match.
            if (string.IsNullOrEmpty(fileNameLower))
                return false;
            if (fileNameLower == ConfigFileNameLower)
                return true;
            if (fileNameLower == LCTConfigFileNameLower)
                return true;
            var ext = Path.GetExtension(fileNameLower).ToLowerInvariant();
            if (ext == IniExtLower || ext == DatExtLower)
                return true;
            if (fileNameLower == "readme" || fileNameLower.StartsWith("readme.", StringComparison.Ordinal))
                return true;
            return false;
        }

        /// <summary>
        /// Returns the work folder as a full path without a trailing separator. A blank path, or
        /// one that GetFullPath rejects, falls back to the system temp folder, so callers always
        /// receive a directory path.
        /// </summary>
        private static string NormDir(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
            {
                return Path.GetTempPath()
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            }

            try
            {
                return Path.GetFullPath(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            }
            catch (Exception ex) { LogHelper.WriteLog("ImageVerifyProvider.NormDir", ex, ErrLevel.Web, PathEnum.Base);
                return Path.GetTempPath()
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); }
        }

        /// <summary>
        /// Sizes the estimate from the zip file's length. If the length cannot be read, only the 64
        /// MiB floor (67,108,864 bytes) is returned.
        /// </summary>
        private static long SpaceForFile(string zipFullPath)
        {
            try
            {
                return SpaceForZipLen(new FileInfo(zipFullPath).Length);
            }
            catch (Exception ex) { LogHelper.WriteLog("ImageVerifyProvider.SpaceForFile", ex, ErrLevel.Web, PathEnum.Base);
                return MinFreeSpaceFloorBytes; }
        }

        /// <summary>
        /// The estimate is zip length × 3 + 32 MiB, never below 64 MiB. For 100 MiB that is 300 +
        /// 32 = 332 MiB; for 10 MiB it is 62 MiB, raised to 64. Negative lengths return the floor,
        /// and an overflow in either step substitutes long.MaxValue / 4.
        /// </summary>
        private static long SpaceForZipLen(long zipLen)
        {
            if (zipLen < 0)
                return MinFreeSpaceFloorBytes;
            long overflowRatio;
            try
            {
                overflowRatio = checked(zipLen * UnzipSizeMultiplier);
            }
            catch (OverflowException ex)
            {
                LogHelper.WriteLog("ImageVerifyProvider.SpaceForZipLen", ex, ErrLevel.Web, PathEnum.Base);
                overflowRatio = long.MaxValue / 4;
            }

            long est;
            try
            {
                est = checked(overflowRatio + UnzipOverheadBytes);
            }
            catch (OverflowException ex)
            {
                LogHelper.WriteLog("ImageVerifyProvider.SpaceForZipLen", ex, ErrLevel.Web, PathEnum.Base);
                est = long.MaxValue / 4;
            }

            return Math.Max(est, MinFreeSpaceFloorBytes);
        }

        /// <summary>
        /// Searches the extraction root first, then each immediate subfolder in enumeration order,
        /// and returns the first match; deeper folders are never searched. On failure, detail holds
        /// the exception message or the searched root.
        /// </summary>
        private static bool FindConfig(string extractRoot, out string configPath, out string detail)
        {
            detail = null;
            configPath = ConfigCi(extractRoot);
            if (!string.IsNullOrEmpty(configPath))
                return true;
            string[] subs;
            try { subs = Directory.GetDirectories(extractRoot); }
            catch (Exception ex) {
                LogHelper.WriteLog("ImageVerifyProvider.FindConfig", ex, ErrLevel.Web, PathEnum.Base);
                detail = ex.Message;
                configPath = null;
                return false; }

            if (subs != null)
            {
                foreach (var sd in subs)
                {
                    configPath = ConfigCi(sd);
                    if (!string.IsNullOrEmpty(configPath))
                        return true;
                }
            }

            detail = extractRoot;
            configPath = null;
            return false;
        }

        /// <summary>
        /// Reads the first four bytes and accepts only the standard ZIP signatures for a local file
        /// header, an end-of-central-directory record (an empty archive) and a spanning marker.
        /// Files shorter than four bytes, unreadable files and any other leading bytes return
        /// false.
        /// </summary>
        private static bool ZipMagic(string path)
        {
            try
            {
                using (var fs = File.OpenRead(path))
                {
                    if (fs.Length < 4)
                        return false;
                    var b = new byte[4];
                    if (fs.Read(b, 0, 4) != 4)
                        return false;
                    if (b[0] == 0x50 && b[1] == 0x4B && b[2] == 0x03 && b[3] == 0x04)
                        return true;
                    if (b[0] == 0x50 && b[1] == 0x4B && b[2] == 0x05 && b[3] == 0x06)
                        return true;
                    if (b[0] == 0x50 && b[1] == 0x4B && b[2] == 0x07 && b[3] == 0x08)
                        return true;
                    return false;
                }
            }
            catch (Exception ex) {
                LogHelper.WriteLog("ImageVerifyProvider.ZipMagic", ex, ErrLevel.Web, PathEnum.Base);
                return false; }
        }

        /// <summary>无法查询磁盘时返回 true（磁盘检查容错）</summary>
        private static bool HasDisk(string pathForDrive, long minBytes, out string detail)
        {
            // Fails only for a drive that is not ready (detail is its root) or free space below
            // minBytes. A path with no root, or any exception while querying (logged at Debug),
            // returns true. On a shortage, detail gives the root, the available bytes and the
            // required bytes.
            detail = null;
            try
            {
                var root = Path.GetPathRoot(Path.GetFullPath(pathForDrive));
                if (string.IsNullOrEmpty(root))
                    return true;
                var d = new DriveInfo(root);
                if (!d.IsReady)
                {
                    detail = root;
                    return false;
                }

                if (d.AvailableFreeSpace < minBytes)
                {
                    detail = string.Format("{0} 可用 {1} 字节，需要约 {2} 字节", root, d.AvailableFreeSpace, minBytes);
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("FwPkgVerify.HasDisk", ex, ErrLevel.Debug, PathEnum.Base);
                return true;
            }
        }

        /// <summary>
        /// Deletes recursively. Failures are logged at Debug and swallowed, so cleanup in a finally
        /// block cannot replace the verification result with an exception.
        /// </summary>
        private static void DelDir(string dir)
        {
            if (string.IsNullOrEmpty(dir) || !Directory.Exists(dir))
                return;
            try
            {
                Directory.Delete(dir, true);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("FwPkgVerify.DelDir", ex, ErrLevel.Debug, PathEnum.Base);
            }
        }

        /// <summary>
        /// Follows the DelDir contract for a single file: a missing path is ignored and delete
        /// errors are only logged.
        /// </summary>
        private static void DelFile(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                return;
            try
            {
                File.Delete(filePath);
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("FwPkgVerify.DelFile", ex, ErrLevel.Debug, PathEnum.Base);
            }
        }

        /// <summary>
        /// A linear, case-insensitive search that returns the key as stored, so the caller can
        /// index the case-sensitive dictionary. When keys differ only by case, the first in
        /// enumeration order wins. A null dictionary, an empty key or no match returns null.
        /// </summary>
        private static string DicKeyCi(Dictionary<string, byte[]> dic, string key)
        {
            if (dic == null || string.IsNullOrEmpty(key))
                return null;
            var want = key.ToLowerInvariant();
            foreach (var k in dic.Keys)
            {
                if (k != null && k.ToLowerInvariant() == want)
                    return k;
            }

            return null;
        }

        /// <summary>
        /// Returns the full path of the first file in the folder whose name equals the config file
        /// name, ignoring case. A missing folder or an enumeration error gives null.
        /// </summary>
        private static string ConfigCi(string directory)
        {
            if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
                return null;
            try
            {
                foreach (var f in Directory.EnumerateFiles(directory))
                {
                    if (Path.GetFileName(f).ToLowerInvariant() == ConfigFileNameLower)
                        return f;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ImageVerifyProvider.ConfigCi", ex, ErrLevel.Web, PathEnum.Base);
                return null;
            }

            return null;
        }

        /// 单文件存在性（文件名大小写不敏感）
        private static bool FileCi(string path)
        {
            // Tries the exact path first, then scans the parent folder for a name that is equal
            // ignoring case. If the parent folder cannot be enumerated, the result is false.
            if (string.IsNullOrEmpty(path))
                return false;
            if (File.Exists(path))
                return true;
            try
            {
                var dir = Path.GetDirectoryName(path);
                var name = Path.GetFileName(path);
                if (string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(name))
                    return false;
                var want = name.ToLowerInvariant();
                foreach (var f in Directory.EnumerateFiles(dir))
                {
                    if (Path.GetFileName(f).ToLowerInvariant() == want)
                        return true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("ImageVerifyProvider.FileCi", ex, ErrLevel.Web, PathEnum.Base);
                return false;
            }

            return false;
        }
    }
}
