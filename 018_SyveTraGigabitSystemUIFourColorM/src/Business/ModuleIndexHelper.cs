/*
 * Maps the selected rectangle inside a scan board to a module index. The board is treated as a
 * grid of moduleCols by moduleRows equal cells numbered column-major, so index = column × rows +
 * row. The result is 0xFF when there is no selection or the selection has the board's full size,
 * and 0 when the grid parameters are invalid or do not divide the board evenly.
 */
using System.Drawing;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Business
{
    /// <summary>
    /// 模块笛卡尔坐标索引：moduleIndex = moduleX × nModuleRows + moduleY。
    /// </summary>
    public static class ModuleIndexHelper
    {
        /// <summary>
        /// Only the first rectangle in SelectedRectInSB is used.
        /// </summary>
        public static int Resolve(
            SyveTra.GigabitSystem.UI.FourColorTopology.ScanBoardSelectedAreaInfo area,
            int moduleCols,
            int moduleRows)
        {
            if (area == null || area.ScanBoardInfo == null || area.SelectedRectInSB == null || area.SelectedRectInSB.Count <= 0)
            {
                return 0xFF;
            }

            ScanBoardRegionInfo sbInfo = area.ScanBoardInfo;
            Rectangle sbRect = area.SelectedRectInSB[0];
            // Only the size is compared, not the position, so a board-sized rectangle counts as
            // "whole board" wherever it sits.
            if (sbRect.Width == sbInfo.Width && sbRect.Height == sbInfo.Height)
            {
                return 0xFF;
            }

            if (moduleCols < 1 || moduleRows < 1)
            {
                return 0;
            }

            // For example, a width of 130 with 4 columns leaves a remainder, so the method returns
            // 0 instead of using unequal modules.
            if (sbInfo.Width % moduleCols != 0 || sbInfo.Height % moduleRows != 0)
            {
                return 0;
            }

            int moduleWidth = sbInfo.Width / moduleCols;
            int moduleHeight = sbInfo.Height / moduleRows;
            if (moduleWidth <= 0 || moduleHeight <= 0)
            {
                return 0;
            }

            // Columns form the outer loop and the first match wins. A match means the selection
            // equals a module, lies inside it, or encloses it. Example: a 128×64 board with 2
            // columns and 2 rows has 64×32 modules; the selection (64,32,64,32) matches mc=1, mr=1
            // and returns 1×2+1=3.
            for (int mc = 0; mc < moduleCols; mc++)
            {
                for (int mr = 0; mr < moduleRows; mr++)
                {
                    Rectangle moduleRect = new Rectangle(mc * moduleWidth, mr * moduleHeight, moduleWidth, moduleHeight);
                    if (sbRect.Equals(moduleRect) || moduleRect.Contains(sbRect) || sbRect.Contains(moduleRect))
                    {
                        return mc * moduleRows + mr;
                    }
                }
            }

            // This fallback handles a selection that crosses module borders without holding a
            // whole module. It uses the module under the selection's top-left corner, clamped into
            // the grid. Example: on the same grid, (70,10,20,30) matches nothing, so the column is
            // 70/64=1, the row is 10/32=0, and the index is 2.
            int fallbackCol = sbRect.X / moduleWidth;
            int fallbackRow = sbRect.Y / moduleHeight;
            if (fallbackCol < 0) fallbackCol = 0;
            if (fallbackRow < 0) fallbackRow = 0;
            if (fallbackCol >= moduleCols) fallbackCol = moduleCols - 1;
            if (fallbackRow >= moduleRows) fallbackRow = moduleRows - 1;

            return fallbackCol * moduleRows + fallbackRow;
        }
    }
}
