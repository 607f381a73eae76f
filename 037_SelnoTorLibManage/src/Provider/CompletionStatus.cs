/*
 * Operation outcome codes whose Description attributes hold the display text for each result.
 */
using System.ComponentModel;

namespace SelnoTor.LibManage.Provider
{
    public enum CompletionStatus : int
    {
        [Description("成功")]
        Succeed = 0,
        [Description("失败")]
        Failed = 1,
        [Description("重复")]
        Repetition = 2,
    }
}
