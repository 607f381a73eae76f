/*
 * Carries the outcome of one verify call and is built through two factories: Ok for a pass, and
 * Fail for a failure with its code, message and optional detail.
 */
namespace SelnoTor.LibManage.Models
{
    /// <summary>
    /// Verify 的结构化结果。
    ///
    /// <para>Success=true 表示校验通过；Success=false 时按 <see cref="ErrorCode"/> 判定失败类型。</para>
    /// </summary>
    public sealed class FwVerifyResult
    {
        /// <summary>
        /// Has a public setter, so a result can still be changed after a factory has built it.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>仅 Success=false 时有意义 — 失败码枚举。引用 <see cref="VerifyResult"/>。</summary>
        public VerifyResult? ErrorCode { get; set; }

        /// <summary>校验场景。</summary>
        public VerifyScene Scene { get; set; }

        /// <summary>可读的报错文本。</summary>
        public string Message { get; set; }

        /// <summary>详细定位信息。</summary>
        public string Detail { get; set; }

        /// <summary>
        /// 校验得到的配置路径。
        /// </summary>
        public string ResolvedConfigPath { get; set; }

        /// <summary>
        /// Leaves ErrorCode, Message and Detail null; of the two factories, only this one can set
        /// ResolvedConfigPath.
        /// </summary>
        public static FwVerifyResult Ok(VerifyScene scene, string resolvedConfigPath = null)
        {
            return new FwVerifyResult
            {
                Success = true,
                Scene = scene,
                ResolvedConfigPath = resolvedConfigPath,
            };
        }

        /// <summary>
        /// Always sets ErrorCode, so a result from Fail has a non-null code, while
        /// ResolvedConfigPath stays null.
        /// </summary>
        public static FwVerifyResult Fail(VerifyScene scene, VerifyResult code, string message, string detail = null)
        {
            return new FwVerifyResult
            {
                Success = false,
                ErrorCode = code,
                Scene = scene,
                Message = message,
                Detail = detail,
            };
        }
    }
}
