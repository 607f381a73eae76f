/*
 * Base colors of four-color compensation, numbered 0 to 3 starting with White.
 */
namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models
{
    /// <summary>
    /// 四色补偿中的基色。
    /// </summary>
    public enum FourColorPrimary
    {
        White = 0,
        Red = 1,
        Green = 2,
        Blue = 3
    }
}
