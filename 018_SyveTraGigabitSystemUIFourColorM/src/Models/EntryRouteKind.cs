namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models
{
    /// <summary>
    /// 多批次补偿入口的路由分类。
    /// </summary>
    public enum EntryRouteKind
    {
        AllThreeColor = 0, // 说明：全部为三色
        AllFourColor = 1, // 说明：全部为四色
        Mixed = 2, // 说明：三色与四色混合
        /// <summary>
        /// Failed is a recognition result, not a mode; it has no MultiBatchMode counterpart.
        /// </summary>
        Failed = 3, // 说明：识别失败
        AutoRoute = AllFourColor,
        Select = Mixed
    }
}
