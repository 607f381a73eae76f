/*
 * Holds the coefficients of a scan board's selected area and of single modules, and draws the
 * labels of a grid of cabinets. SelectedAreaCoefs derives its on-screen rectangle from the
 * in-board rectangle plus the board's screen position. It does this both when constructed and
 * after binary deserialization, so the derived fields match the stored ones either way.
 * scanBDInfoArea lets the base layout draw each cell first, then writes a centred text label on
 * top of it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Control;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI.FourColorTopology
{
    /// <summary>
    /// 选中箱体系数数据结构
    /// </summary>
    [Serializable]
    public class SelectedAreaCoefs : System.Runtime.Serialization.IDeserializationCallback
    {
        /// <summary>
        /// 扫描板
        /// </summary>
        public ScanBoardRegionInfo ScanBdInfo;
        /// <summary>
        /// 扫描板上选中的区域
        /// </summary>
        public Rectangle SelectedRectInScanBd;
        /// <summary>
        /// 选中箱体在屏幕区域
        /// </summary>
        public Rectangle SelectedRectInScreen;
        /// <summary>
        /// 选中的扫描板在屏幕上的位置
        /// </summary>
        public Point SelectedSbPosInScreen;
        /// <summary>
        /// 选中扫描板的校正系数
        /// </summary>
        public ushort[] SelectedRectCoefs;
        /// <summary>
        /// 该扫描板系数为空的区域位置
        /// </summary>
        public List<Point> EmptyCoefsPoint;

        /// <summary>
        /// Takes the wrapper's rectangle when one is passed; otherwise an empty value falls back to
        /// SelectedRectInScreen, and a non-empty value is kept.
        /// </summary>
        public Rectangle AreaRect { get; set; }

        /// <summary>
        /// 当前选中区域的模组模块系数的数据结构
        /// </summary>
        public List<ModuleInfoCoef> ModuleInfoCoefs { get; set; }

        /// <summary>
        /// The optional wrapper lets a caller supply AreaRect directly instead of having it default
        /// to the computed screen rectangle.
        /// </summary>
        public SelectedAreaCoefs(ScanBoardRegionInfo scanBdInfo, Rectangle selectedRectInSb, Point selectedSbPosInScreen,
            ushort[] selectedRectCoefs, List<Point> emptyCoefsPoint, AreaRectWrapper areaRectWrapper = null)
        {
            ScanBdInfo = scanBdInfo;
            SelectedRectInScanBd = selectedRectInSb;
            SelectedSbPosInScreen = selectedSbPosInScreen;
            SelectedRectCoefs = selectedRectCoefs;
            EmptyCoefsPoint = emptyCoefsPoint;
            // Must stay after the assignments above, because it reads SelectedRectInScanBd and
            // SelectedSbPosInScreen.
            NormalizeGeometry(areaRectWrapper);
        }

        /// <summary>
        /// The formatter calls this after the object graph is rebuilt. It recomputes the screen
        /// rectangle from the stored parts and swaps null collections for empty ones.
        /// </summary>
        void System.Runtime.Serialization.IDeserializationCallback.OnDeserialization(object sender)
        {
            // A null wrapper keeps a deserialized non-empty AreaRect and fills in only an empty
            // one.
            NormalizeGeometry(null);

            if (SelectedRectCoefs == null)
            {
                SelectedRectCoefs = new ushort[0];
            }

            if (EmptyCoefsPoint == null)
            {
                EmptyCoefsPoint = new List<Point>();
            }
        }
        private void NormalizeGeometry(AreaRectWrapper areaRectWrapper)
        {
            // Offsets the board-relative rectangle by the board position; for example (16,0,64,32)
            // on a board at (128,64) gives (144,64,64,32).
            SelectedRectInScreen = new Rectangle(SelectedRectInScanBd.X + SelectedSbPosInScreen.X,
                SelectedRectInScanBd.Y + SelectedSbPosInScreen.Y,
                SelectedRectInScanBd.Width, SelectedRectInScanBd.Height);

            // A supplied wrapper wins even when its rectangle is empty.
            if (areaRectWrapper != null)
            {
                AreaRect = areaRectWrapper.areaRect;
            }
            else if (AreaRect.IsEmpty)
            {
                // Rectangle.IsEmpty is true only when X, Y, Width and Height are all zero.
                AreaRect = SelectedRectInScreen;
            }
        }
    }

    /// <summary>
    /// 模组校正系数数据
    /// </summary>
    [Serializable]
    public class ModuleInfoCoef
    {
        /// <summary>
        /// 模组在扫描板的区域
        /// </summary>
        public Rectangle SelectedModuleInScanBd { get; set; }
        /// <summary>
        /// 模组ID
        /// </summary>
        public string ModuleId { get; set; }
        /// <summary>
        /// 模组校正系数（系数数组）
        /// </summary>
        public ushort[] SelectedModuleCoefs { get; set; }
        /// <summary>
        /// 模组解析可靠性标志
        /// </summary>
        public bool IsParseSuccess { get; set; }
        /// <summary>
        /// 模组标识符
        /// </summary>
        public int ModuleIndex { get; set; }
    }

    /// <summary>
    /// 模组上传校正系数
    /// </summary>
    public class ModuleCoefUploadInfo
    {
        /// <summary>
        /// 起始地址
        /// </summary>
        public int BaseAddr { get; set; }
        /// <summary>
        /// 校正数据数组
        /// </summary>
        public ushort[] CoefArray { get; set; }
        /// <summary>
        /// 单个校正点数据字节长度
        /// </summary>
        public int SinglePointByteLength { get; set; }
    }

    /// <summary>
    /// Grid layout whose cells may carry a ScanBDAreaInfo or a ScreenSelectAreaInfo in CustomObj.
    /// </summary>
    public class scanBDInfoArea : RectangularGridLayout
    {
        /// <summary>
        /// 获取或设置一个值指示是否绘制箱体的MRV_ID
        /// </summary>
        public static bool IsDrawMrvID { get; set; }

        /// <summary>
        /// 获取或设置一个值指示是否绘制网格的行列号
        /// </summary>
        public bool IsDrawGridNum { get; set; } = true;

        public static string RowIndex { get; set; } = "行号";

        public static string ColIndex { get; set; } = "列号";

        /// <summary>
        /// The base grid is drawn first, so the label text ends up painted over it.
        /// </summary>
        protected override void DrawGrid(Graphics drawZoonGraphic, RectangularGridInfo curGird)
        {
            base.DrawGrid(drawZoonGraphic, curGird);
            // With numbering off, only the base drawing remains.
            if (!IsDrawGridNum)
            {
                return;
            }
            string strCellValue = "";
            if (curGird.CustomObj is ScanBDAreaInfo)
            {
                ScanBDAreaInfo ScanBDinfo = (ScanBDAreaInfo)curGird.CustomObj;
                // IsDrawMrvID is static, so it switches the ID line for every instance at once;
                // "\r\n" pushes the coordinates onto a second line.
                if (ScanBDinfo.ScanBDinfo.IsHasMrvID && IsDrawMrvID)
                {
                    strCellValue = string.Format("ID:{0}\r\n", ScanBDinfo.ScanBDinfo.MrvID);
                }
                // Indexes are stored zero-based and shown one-based; RowIndex 0 and ColumnIndex 2
                // give "(1,3)".
                strCellValue += "(" + (ScanBDinfo.RowIndex + 1).ToString() + "," + (ScanBDinfo.ColumnIndex + 1).ToString() + ")";
            }
            else if (curGird.CustomObj is ScreenSelectAreaInfo)
            {
                ScreenSelectAreaInfo scanBDinfo = (ScreenSelectAreaInfo)curGird.CustomObj;

                if (scanBDinfo.ScanBDInfo.IsHasMrvID && IsDrawMrvID)
                {
                    strCellValue = string.Format("ID:{0}\r\n", scanBDinfo.ScanBDInfo.MrvID);
                }
                strCellValue += "(" + (scanBDinfo.ScanBDRowIndex + 1).ToString() + "," + (scanBDinfo.ScanBDColIndex + 1).ToString() + ")";
            }
            else
            {
                // Any other cell object is labelled with its own ToString text.
                strCellValue = curGird.CustomObj.ToString();
            }

            StringFormat style = new StringFormat();
            style.Alignment = StringAlignment.Center;
            style.LineAlignment = StringAlignment.Center;
            // Font size is 10 multiplied by the layout's LengthForOnePixel, so the text scales
            // with the drawing zoom.
            System.Drawing.Font font1 = new System.Drawing.Font(this.Font.FontFamily.Name, 10f * LengthForOnePixel);
            System.Drawing.Brush bruTextColor = new SolidBrush(Color.Black);
            drawZoonGraphic.DrawString(strCellValue, font1, bruTextColor, new RectangleF(curGird.DrawRegion.X, curGird.DrawRegion.Y, curGird.DrawRegion.Width, curGird.DrawRegion.Height), style);

            // A new font and brush are created on each call and released here once the text is
            // drawn.
            font1.Dispose();
            bruTextColor.Dispose();
        }
    }
}
