/*
 * Checks external firmware paths before import. Paths are narrowed to those with the zip or
 * program-image extension, deduplicated, and passed to FwPkgVerify.VerifyAll with the
 * undeclared-file check switched on. Each failed package is logged with its file name, error code
 * and detail, and the caller receives a single localized error message instead of per-file
 * results.
 */
using LangStrResource;
using SelnoTor.LibManage.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Log;

namespace SelnoTor.LibManage.Provider
{
    /// <summary>
    /// 导入固件包入口：校验外部固件包路径（.zip / .image），
    /// 校验未通过时即标记为拒绝
    /// <see cref="FwPkgVerify"/>
    /// </summary>
    public static class FwImportCheck
    {
        /// <summary>判断扩展名正确性</summary>
        public static bool IsFwPath(string path)
        {
            // Blank paths are never firmware; both sides are lowercased, so the extension match
            // ignores case.
            if (string.IsNullOrWhiteSpace(path))
                return false;
            var ext = Path.GetExtension(path).ToLowerInvariant();
            return ext == LibCommon.ZipExtension.ToLowerInvariant() ||
                   ext == LibCommon.ProgramExtension.ToLowerInvariant();
        }

        /// <summary>单个路径校验</summary>
        public static bool TryPath(string path, VerifyScene scene, out string errorMessage)
        {
            return TryPaths(new[] { path }, scene, out errorMessage);
        }

        /// <summary>外部固件路径（程序参数、文件列表增量等）</summary>
        public static bool TryPaths(IEnumerable<string> paths, VerifyScene scene, out string errorMessage)
        {
            errorMessage = string.Empty;
            if (paths == null)
                return true;
            // Blank and non-firmware paths are dropped silently, and exact duplicates are removed
            // (Distinct is case-sensitive). A null input, or nothing left after filtering, passes
            // with an empty message.
            var list = paths.Where(p => !string.IsNullOrWhiteSpace(p) && IsFwPath(p)).Distinct().ToList();
            if (list.Count == 0)
                return true;

            // The third argument turns on the check that rejects files in the package folder that
            // Config does not declare.
            var batch = FwPkgVerify.VerifyAll(list, scene, true);
            if (batch.AllSuccess)
                return true;

            foreach (var item in batch.Items)
            {
                var r = item.Result;
                // Null results and successes are skipped, and every other failure gets its own log
                // line. A path with no file-name part is logged in full.
                if (r == null || r.Success)
                    continue;
                var fileLabel = Path.GetFileName(item.PackagePath);
                if (string.IsNullOrEmpty(fileLabel))
                    fileLabel = item.PackagePath;
                LogHelper.WriteLog(
                    "FwImportCheck",
                    string.Format("[{0}] 固件包校验失败 程序名称={1} ErrorCode={2} Message={3} Detail={4}",
                        scene,
                        fileLabel,
                        r.ErrorCode,
                        r.Message,
                        r.Detail),
                    ErrLevel.Web);
            }

            errorMessage = ModeBase.
                GetLangStrEx("接收卡固件格式错误", "CabinetStr_ImportFirmwarePackageError");
            return false;
        }
    }
}
