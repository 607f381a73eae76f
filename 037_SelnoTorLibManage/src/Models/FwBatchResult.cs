/*
 * Summarizes a batch of per-package verify results; a package counts as passed only when its
 * Result exists and reports Success.
 */
using System.Collections.Generic;
using System.Linq;

namespace SelnoTor.LibManage.Models
{
    /// <summary>
    /// 批量 Verify / Import 的聚合结果。
    /// </summary>
    public sealed class FwBatchResult
    {
        public FwBatchResult(IList<FwBatchItem> items)
        {
            // A null list becomes an empty one; a non-null list is kept by reference, so later
            // changes to it show up in every count.
            Items = items ?? new List<FwBatchItem>();
        }

        /// <summary>每个压缩包一行。Item.Result.Success 反映该包是否通过 Verify。</summary>
        public IList<FwBatchItem> Items { get; }

        /// <summary>是否所有 Item 都通过。任意一个失败整批判定失败。</summary>
        public bool AllSuccess
        {
            // An empty batch counts as all-success, because All is true when there are no items.
            get { return Items.All(i => i.Result != null && i.Result.Success); }
        }

        public int Count => Items.Count;
        public int SuccessCount => Items.Count(i => i.Result != null && i.Result.Success);
        /// <summary>
        /// Example: three items, one passed, one failed and one with a null Result, give
        /// SuccessCount 1 and FailureCount 2.
        /// </summary>
        public int FailureCount => Items.Count - SuccessCount;

        /// <summary>返回第一个失败项。空集或全成功时返回 null。</summary>
        public FwBatchItem FirstFailed => Items.FirstOrDefault(i => i.Result == null || !i.Result.Success);
    }

    /// <summary>
    /// 单条批量项 — 压缩包路径及其 <see cref="FwVerifyResult"/>。
    /// </summary>
    public sealed class FwBatchItem
    {
        /// <summary>压缩包完整路径。</summary>
        public string PackagePath { get; set; }

        /// <summary>对应 Verify 结果。</summary>
        public FwVerifyResult Result { get; set; }
    }
}
