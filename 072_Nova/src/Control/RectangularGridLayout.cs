using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Nova.Control
{
    /// <summary>
    /// A zoomable, scrollable layout of rectangular cells (cabinets, modules). Cells are given in
    /// layout pixels and drawn scaled by <see cref="LengthForOnePixel"/>. Cells are selected by
    /// click, by dragging a selection frame, or toggled one by one with Ctrl held.
    /// </summary>
    public class RectangularGridLayout : UserControl
    {
        /// <summary>What the left button is doing; read and reset by hosts through reflection.</summary>
        private enum MouseOperateType
        {
            SelectGrid = 0,
            MoveSelectZone = 1,
            CtrlKeySelectGrid = 2,
            None = 255,
        }

        private sealed class DrawPanel : Panel
        {
            public DrawPanel()
            {
                DoubleBuffered = true;
                ResizeRedraw = true;
            }
        }

        private readonly DrawPanel bufferPanel_DrawZoon;
        private readonly HScrollBar hScrollBar_DrawZoon;
        private readonly VScrollBar vScrollBar_DrawZoon;
        private readonly List<RectangularGridInfo> _gridList = new List<RectangularGridInfo>();
        private readonly List<RectangularGridInfo> _selectedGrid = new List<RectangularGridInfo>();
        private MouseOperateType _mouseOperateType = MouseOperateType.None;
        private bool _isCtrlKeyDown;
        private Point _mouseDownPoint;
        private Point _mouseMovePoint;
        private RectangularGridInfo _focusGrid;
        private float _lengthForOnePixel = 1f;

        public RectangularGridLayout()
        {
            bufferPanel_DrawZoon = new DrawPanel { Dock = DockStyle.Fill, BackColor = Color.Transparent };
            hScrollBar_DrawZoon = new HScrollBar { Dock = DockStyle.Bottom, Visible = false };
            vScrollBar_DrawZoon = new VScrollBar { Dock = DockStyle.Right, Visible = false };
            Controls.Add(bufferPanel_DrawZoon);
            Controls.Add(hScrollBar_DrawZoon);
            Controls.Add(vScrollBar_DrawZoon);
            bufferPanel_DrawZoon.Paint += BufferPanel_DrawZoon_Paint;
            bufferPanel_DrawZoon.MouseDown += BufferPanel_DrawZoon_MouseDown;
            bufferPanel_DrawZoon.MouseMove += BufferPanel_DrawZoon_MouseMove;
            bufferPanel_DrawZoon.MouseUp += BufferPanel_DrawZoon_MouseUp;
            bufferPanel_DrawZoon.MouseDoubleClick += BufferPanel_DrawZoon_MouseDoubleClick;
            bufferPanel_DrawZoon.MouseLeave += (s, e) => { _focusGrid = null; bufferPanel_DrawZoon.Invalidate(); };
            bufferPanel_DrawZoon.Resize += (s, e) => UpdateScrollBars();
            hScrollBar_DrawZoon.ValueChanged += (s, e) => bufferPanel_DrawZoon.Invalidate();
            vScrollBar_DrawZoon.ValueChanged += (s, e) => bufferPanel_DrawZoon.Invalidate();
        }

        #region Properties

        public bool IsCanSelect { get; set; } = true;

        public bool IsCanSelectMoreGrid { get; set; } = true;

        /// <summary>Whether Ctrl+click toggles single cells in and out of the selection.</summary>
        public bool IsCtrlUse { get; set; } = true;

        public bool IsDrawFocusBackColor { get; set; } = true;

        public bool IsDrawFocusBoardLine { get; set; } = true;

        public bool IsDrawSelectedBackColor { get; set; } = true;

        public bool IsDrawSelectedBoardLine { get; set; } = true;

        public bool IsRightMouseClickToSelected { get; set; }

        /// <summary>Drawn pixels per layout pixel (the zoom).</summary>
        public float LengthForOnePixel
        {
            get { return _lengthForOnePixel; }
            set
            {
                if (value <= 0f || value == _lengthForOnePixel)
                {
                    return;
                }
                _lengthForOnePixel = value;
                UpdateScrollBars();
                InvalidateDrawArea();
            }
        }

        public float SelectedZoneBorderWidthByMove { get; set; } = 1f;

        public Color SelectedZoneColorByMove { get; set; } = Color.Red;

        /// <summary>Horizontal scroll offset in drawn pixels.</summary>
        public int HScrollPos
        {
            get { return hScrollBar_DrawZoon.Visible ? hScrollBar_DrawZoon.Value : 0; }
        }

        /// <summary>Vertical scroll offset in drawn pixels.</summary>
        public int VScrollPos
        {
            get { return vScrollBar_DrawZoon.Visible ? vScrollBar_DrawZoon.Value : 0; }
        }

        /// <summary>The selected cells, in the order they were selected.</summary>
        public List<RectangularGridInfo> SelectedGrid
        {
            get { return _selectedGrid; }
        }

        public List<string> SelectGridKeyList
        {
            get { return _selectedGrid.Select(g => g.Key).ToList(); }
        }

        #endregion

        #region Events

        public event RectangularGridMouseEventHandler GridMouseDoubleClick;

        public event RectangularGridMouseEventHandler GridMouseDown;

        public event RectangularGridMouseEventHandler GridMouseUp;

        public event EventHandler GridSelectionChanged;

        /// <summary>Raised after the cells are painted, with the drawing panel's graphics.</summary>
        public event PaintEventHandler AfterGridsPaint;

        #endregion

        #region Grid list

        public void AddRectangularGrid(RectangularGridInfo grid)
        {
            if (grid == null)
            {
                return;
            }
            _gridList.Add(grid);
            UpdateScrollBars();
        }

        public void ClearAllRectangularGrid()
        {
            _gridList.Clear();
            _focusGrid = null;
            bool hadSelection = _selectedGrid.Count > 0;
            _selectedGrid.Clear();
            UpdateScrollBars();
            InvalidateDrawArea();
            if (hadSelection)
            {
                OnGridSelectionChanged();
            }
        }

        /// <summary>Clears the selection (the cells stay).</summary>
        public void ClearAllSelectedInfo()
        {
            _mouseOperateType = MouseOperateType.None;
            if (_selectedGrid.Count == 0)
            {
                InvalidateDrawArea();
                return;
            }
            _selectedGrid.Clear();
            InvalidateDrawArea();
            OnGridSelectionChanged();
        }

        /// <summary>Selects exactly the cells whose keys are given (unknown keys are skipped).</summary>
        public void SetSelectedGridList(List<string> keyList)
        {
            _selectedGrid.Clear();
            if (keyList != null)
            {
                foreach (string key in keyList)
                {
                    RectangularGridInfo grid = _gridList.FirstOrDefault(g => g.Key == key);
                    if (grid != null && grid.GridIsValid && !_selectedGrid.Contains(grid))
                    {
                        _selectedGrid.Add(grid);
                    }
                }
            }
            InvalidateDrawArea();
            OnGridSelectionChanged();
        }

        public void InvalidateDrawArea()
        {
            bufferPanel_DrawZoon.Invalidate();
        }

        #endregion

        #region Drawing

        /// <summary>Paints one cell at its <see cref="RectangularGridInfo.DrawRegion"/>.</summary>
        protected virtual void DrawGrid(Graphics drawZoonGraphic, RectangularGridInfo curGird)
        {
            bool selected = _selectedGrid.Contains(curGird);
            RectangularGridStyle style = (selected ? curGird.SelectStyle : curGird.Style) ?? new RectangularGridStyle();
            RectangularGridStyle normal = curGird.Style ?? style;
            RectangleF r = curGird.DrawRegion;

            Color back = selected && IsDrawSelectedBackColor ? style.BackColor : normal.BackColor;
            if (curGird == _focusGrid && IsDrawFocusBackColor && !selected)
            {
                back = ControlPaint.Light(back);
            }
            using (Brush brush = new SolidBrush(back))
            {
                drawZoonGraphic.FillRectangle(brush, r);
            }

            RectangularGridStyle lineStyle = selected && IsDrawSelectedBoardLine ? style : normal;
            float lineWidth = Math.Max(1, lineStyle.BoardWidth);
            Color lineColor = lineStyle.BoardColor;
            if (curGird == _focusGrid && IsDrawFocusBoardLine)
            {
                lineColor = Color.Blue;
            }
            using (Pen pen = new Pen(lineColor, lineWidth))
            {
                drawZoonGraphic.DrawRectangle(pen, r.X, r.Y, Math.Max(1f, r.Width - 1f), Math.Max(1f, r.Height - 1f));
            }
        }

        private void BufferPanel_DrawZoon_Paint(object sender, PaintEventArgs e)
        {
            int scrollX = HScrollPos;
            int scrollY = VScrollPos;
            foreach (RectangularGridInfo grid in _gridList)
            {
                if (!grid.GridIsValid)
                {
                    continue;
                }
                grid.DrawRegion = new RectangleF(grid.Region.X * _lengthForOnePixel - scrollX,
                    grid.Region.Y * _lengthForOnePixel - scrollY,
                    grid.Region.Width * _lengthForOnePixel, grid.Region.Height * _lengthForOnePixel);
                if (grid.DrawRegion.IntersectsWith(e.ClipRectangle))
                {
                    DrawGrid(e.Graphics, grid);
                }
            }

            if (_mouseOperateType == MouseOperateType.MoveSelectZone)
            {
                using (Pen pen = new Pen(SelectedZoneColorByMove, SelectedZoneBorderWidthByMove))
                {
                    e.Graphics.DrawRectangle(pen, GetMoveZone());
                }
            }

            AfterGridsPaint?.Invoke(this, e);
        }

        #endregion

        #region Mouse

        private RectangularGridInfo HitTest(Point drawPoint)
        {
            // Later cells are drawn on top, so the hit test walks from the last one.
            PointF layoutPoint = new PointF((drawPoint.X + HScrollPos) / _lengthForOnePixel,
                (drawPoint.Y + VScrollPos) / _lengthForOnePixel);
            for (int i = _gridList.Count - 1; i >= 0; i--)
            {
                RectangularGridInfo grid = _gridList[i];
                if (grid.GridIsValid && ((RectangleF)grid.Region).Contains(layoutPoint))
                {
                    return grid;
                }
            }
            return null;
        }

        private Rectangle GetMoveZone()
        {
            return Rectangle.FromLTRB(Math.Min(_mouseDownPoint.X, _mouseMovePoint.X), Math.Min(_mouseDownPoint.Y, _mouseMovePoint.Y),
                Math.Max(_mouseDownPoint.X, _mouseMovePoint.X), Math.Max(_mouseDownPoint.Y, _mouseMovePoint.Y));
        }

        private void BufferPanel_DrawZoon_MouseDown(object sender, MouseEventArgs e)
        {
            bufferPanel_DrawZoon.Focus();
            RectangularGridInfo hit = HitTest(e.Location);
            GridMouseDown?.Invoke(this, new RectangularGridMouseEventArgs(e, hit));
            if (!IsCanSelect)
            {
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                _isCtrlKeyDown = (ModifierKeys & Keys.Control) == Keys.Control;
                _mouseDownPoint = e.Location;
                _mouseMovePoint = e.Location;
                if (_isCtrlKeyDown && IsCtrlUse && IsCanSelectMoreGrid)
                {
                    // Ctrl+click toggles the cell under the pointer and keeps the rest.
                    _mouseOperateType = MouseOperateType.CtrlKeySelectGrid;
                    if (hit != null)
                    {
                        if (!_selectedGrid.Remove(hit))
                        {
                            _selectedGrid.Add(hit);
                        }
                        InvalidateDrawArea();
                        OnGridSelectionChanged();
                    }
                }
                else
                {
                    _mouseOperateType = MouseOperateType.SelectGrid;
                }
            }
            else if (e.Button == MouseButtons.Right && IsRightMouseClickToSelected && hit != null && !_selectedGrid.Contains(hit))
            {
                SelectOnly(hit);
            }
        }

        private void BufferPanel_DrawZoon_MouseMove(object sender, MouseEventArgs e)
        {
            if (_mouseOperateType == MouseOperateType.SelectGrid && IsCanSelectMoreGrid
                && (Math.Abs(e.X - _mouseDownPoint.X) > 3 || Math.Abs(e.Y - _mouseDownPoint.Y) > 3))
            {
                _mouseOperateType = MouseOperateType.MoveSelectZone;
            }
            if (_mouseOperateType == MouseOperateType.MoveSelectZone)
            {
                _mouseMovePoint = e.Location;
                InvalidateDrawArea();
                return;
            }
            RectangularGridInfo hit = HitTest(e.Location);
            if (hit != _focusGrid)
            {
                _focusGrid = hit;
                InvalidateDrawArea();
            }
        }

        private void BufferPanel_DrawZoon_MouseUp(object sender, MouseEventArgs e)
        {
            RectangularGridInfo hit = HitTest(e.Location);
            GridMouseUp?.Invoke(this, new RectangularGridMouseEventArgs(e, hit));
            if (e.Button != MouseButtons.Left || !IsCanSelect)
            {
                return;
            }

            if (_mouseOperateType == MouseOperateType.MoveSelectZone)
            {
                // Every cell the frame touches becomes the selection.
                Rectangle zone = GetMoveZone();
                _selectedGrid.Clear();
                foreach (RectangularGridInfo grid in _gridList)
                {
                    if (grid.GridIsValid && grid.DrawRegion.IntersectsWith(zone))
                    {
                        _selectedGrid.Add(grid);
                    }
                }
                InvalidateDrawArea();
                OnGridSelectionChanged();
            }
            else if (_mouseOperateType == MouseOperateType.SelectGrid)
            {
                if (hit != null)
                {
                    SelectOnly(hit);
                }
                else
                {
                    ClearAllSelectedInfo();
                }
            }
            _mouseOperateType = MouseOperateType.None;
            _isCtrlKeyDown = false;
            InvalidateDrawArea();
        }

        private void BufferPanel_DrawZoon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            RectangularGridInfo hit = HitTest(e.Location);
            if (hit != null)
            {
                GridMouseDoubleClick?.Invoke(this, new RectangularGridMouseEventArgs(e, hit));
            }
        }

        private void SelectOnly(RectangularGridInfo grid)
        {
            _selectedGrid.Clear();
            _selectedGrid.Add(grid);
            InvalidateDrawArea();
            OnGridSelectionChanged();
        }

        private void OnGridSelectionChanged()
        {
            GridSelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        /// <summary>Shows a scroll bar wherever the scaled layout is larger than the panel.</summary>
        private void UpdateScrollBars()
        {
            int contentW = 0;
            int contentH = 0;
            foreach (RectangularGridInfo grid in _gridList)
            {
                contentW = Math.Max(contentW, (int)Math.Ceiling(grid.Region.Right * _lengthForOnePixel));
                contentH = Math.Max(contentH, (int)Math.Ceiling(grid.Region.Bottom * _lengthForOnePixel));
            }
            SetScrollBar(hScrollBar_DrawZoon, contentW, ClientSize.Width - (vScrollBar_DrawZoon.Visible ? vScrollBar_DrawZoon.Width : 0));
            SetScrollBar(vScrollBar_DrawZoon, contentH, ClientSize.Height - (hScrollBar_DrawZoon.Visible ? hScrollBar_DrawZoon.Height : 0));
        }

        private static void SetScrollBar(ScrollBar bar, int content, int view)
        {
            if (view <= 0 || content <= view)
            {
                bar.Value = 0;
                bar.Visible = false;
                return;
            }
            bar.Minimum = 0;
            bar.LargeChange = view;
            bar.SmallChange = Math.Max(1, view / 10);
            bar.Maximum = content;
            bar.Value = Math.Min(bar.Value, content - view + 1);
            bar.Visible = true;
        }
    }
}
