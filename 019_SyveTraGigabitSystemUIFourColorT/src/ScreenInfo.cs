using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI.FourColorTopology
{
    /// <summary>
    /// 选屏类型枚举
    /// </summary>
    public enum ScreenSelectType
    {
        /// <summary>
        /// Cabinet is 0, so an unassigned ScreenSelectType field defaults to Cabinet.
        /// </summary>
        Cabinet,
        Module,
        /// <summary>
        /// Mix has value 2, which is Pixel in DisplayMode, so casting between the two enums does
        /// not map names.
        /// </summary>
        Mix,
    }

    /// <summary>
    /// 显示模式枚举
    /// </summary>
    public enum DisplayMode
    {
        /// <summary>
        /// 屏体模式
        /// </summary>
        Cabinet,
        /// <summary>
        /// 模组模式
        /// </summary>
        Module,
        /// <summary>
        /// 像素模式
        /// </summary>
        Pixel,
    }
    /// <summary>
    /// 显示颜色
    /// </summary>
    public enum DisplayColor
    {
        /// <summary>
        /// 白色
        /// </summary>
        White,
        /// <summary>
        /// 红色
        /// </summary>
        Red,
        /// <summary>
        /// 绿色
        /// </summary>
        Lime,
        /// <summary>
        /// 蓝色
        /// </summary>
        Blue,
        /// <summary>
        /// 黄色
        /// </summary>
        Yellow,
        /// <summary>
        /// 青色
        /// </summary>
        Cyan,
        /// <summary>
        /// 品红
        /// </summary>
        Magenta,
    }
}
