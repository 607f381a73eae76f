/*
 * Compensation dimension, three-color or four-color, each with an alias sharing its value.
 */
namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models
{
    /// <summary>
    /// 多批次补偿的补偿维度。
    /// </summary>
    public enum MultiBatchMode
    {
        ThreeColor = 0, // 说明：三色补偿
        FourColor = 1,  // 说明：四色补偿
        Manual3Color = ThreeColor,
        Auto4Color = FourColor
    }
}
