/*
 * Gathers the shared state of a cabinet import: two lists of tuples, each a name plus two byte
 * arrays, split by whether the scan program name matched, and four lists of file names that
 * succeeded or failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace SelnoTor.LibManage.Models
{
    /// <summary>
    /// 箱体导入公共参数
    /// </summary>
    public class CabinetImportParams:IDisposable
    {
        /// <summary>
        /// 扫描程序名相同的文件
        /// </summary>
        public List<Tuple<string, byte[], byte[]>> DicSameName { get; set; } = new List<Tuple<string, byte[], byte[]>>();

        /// <summary>
        /// 扫描程序名不相同的文件
        /// </summary>
        public List<Tuple<string, byte[], byte[]>> DicNoSameName { get; set; } = new List<Tuple<string, byte[], byte[]>>();

        /// <summary>
        /// 导入成功的箱体库文件
        /// </summary>
        public List<string> ListImportSuccess { get; set; } = new List<string>();

        public List<string> ListImportScanSuccess { get; set; } = new List<string>();

        /// <summary>
        /// 导入失败的箱体库文件
        /// </summary>
        public List<string> ListImportFiled { get; set; } = new List<string>();
        public List<string> ListImportScanFailed { get; set; } = new List<string>();
        /// <summary>
        /// Clears each list and then sets it to null. After this any list property is null, so a
        /// later Add, or a second Dispose, throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            DicSameName.Clear();
            DicNoSameName.Clear();
            ListImportSuccess.Clear();
            ListImportScanSuccess.Clear();
            ListImportFiled.Clear();
            ListImportScanFailed.Clear();
            DicSameName = null;
            DicNoSameName = null;
            ListImportSuccess = null;
            ListImportScanSuccess = null;
            ListImportFiled = null;
            ListImportScanFailed = null;
        }

        /// <summary>
        /// Builds a new list of new tuples with cloned byte arrays, so editing the copy's bytes
        /// leaves the source untouched; strings are shared and null arrays stay null. Example:
        /// ("a", {1,2}, null) becomes ("a", a fresh {1,2}, null). A null names throws
        /// ArgumentNullException from Select.
        /// </summary>
        public List<Tuple<string, byte[], byte[]>> CloneName(List<Tuple<string, byte[], byte[]>> names)
        {
            return names.Select(item => new Tuple<string, byte[], byte[]>(item.Item1, (byte[])item.Item2?.Clone(), (byte[])item.Item3?.Clone())
          ).ToList();
        }
    }
}
