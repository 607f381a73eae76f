/*
 * Declares how callers ask for the scan boards currently selected, either as one combined area or
 * as per-area mode information.
 */
using System.Collections.Generic;
using System.Drawing;

namespace SyveTra.GigabitSystem.UI.FourColorTopology
{
    /// <summary>
    /// Both methods return their results through out parameters, which C# requires every
    /// implementation to assign even when it returns false.
    /// </summary>
    public interface ISbSelected
    {
        /// <summary>
        /// 获取当前选中的所有扫描板的合集的坐标和尺寸
        /// </summary>
        /// <param name="selectPoint">坐标</param>
        /// <param name="selectSize">尺寸</param>
        /// <returns>true：有选中扫描板；false：没有选中扫描板</returns>
        bool GetAllSBSelectedAreaCoordinate(out Point selectPoint, out Size selectSize);

        /// <summary>
        /// 获取系统设置的各区域的模式信息
        /// </summary>
        bool GetAllSBSelectedAreaInfo(out List<ScanBoardSelectedAreaInfo> sbSelectedAreaInfoList);

    }
}
