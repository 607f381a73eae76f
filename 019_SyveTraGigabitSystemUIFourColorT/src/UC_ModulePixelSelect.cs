/*
 * Provides a control that draws one cabinet scaled to fit its panel, with the module grid over it,
 * and turns left-button drags into selected rectangles measured in cabinet pixels. SetDisplayMode
 * must come first, because it alone sets the cabinet size; until then nothing is drawn, no drag
 * starts and no module is found. In module mode a drag selects the grid cells it touches, and Ctrl
 * toggles cells in or out; in pixel mode it selects the dragged rectangle itself. Selection
 * changes are reported as copies through SelectedRegionsChangedEvent, and changes of module size
 * or mode clear the list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SyveTra.CorrectionProtocol;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI.FourColorTopology
{
    /// <summary>
    /// Shows one cabinet split into modules (or pixels) and lets the user pick modules or pixel
    /// areas in it. Selected regions are rectangles in the cabinet's own pixels.
    /// </summary>
    public class UC_ModulePixelSelect : UserControl
    {
        private readonly Panel panel_Tool;
        private readonly RadioButton radioButton_Module;
        private readonly RadioButton radioButton_Pixel;
        private readonly Button button_Exit;
        private readonly Panel panel_Draw;
        /// <summary>
        /// Selected rectangles in cabinet pixel coordinates: clipped grid cells in module mode,
        /// dragged areas in pixel mode. A change of mode, module size or cabinet clears the list.
        /// </summary>
        private readonly List<Rectangle> _selectedRegions = new List<Rectangle>();
        /// <summary>
        /// Grid cell size. The ModuleSize setter keeps both sides positive, which ModulesIn needs
        /// so that its loops step through the cabinet.
        /// </summary>
        private Size _moduleSize = new Size(16, 16);
        /// <summary>
        /// Empty until SetDisplayMode is called. While it is empty, painting and dragging are
        /// skipped and ModulesIn finds nothing.
        /// </summary>
        private Size _cabinetSize = Size.Empty;
        private DisplayMode _displayMode = DisplayMode.Module;
        /// <summary>
        /// When false, SetDisplayMode falls back to module mode and the Pixel radio is disabled.
        /// </summary>
        private bool _isPixelModeEnabled = true;
        /// <summary>
        /// When false, a module drag keeps only one cell.
        /// </summary>
        private bool _isMultModEnabled = true;
        private bool _isDragging;
        /// <summary>
        /// Drag ends are kept in panel coordinates and converted to cabinet pixels only on mouse
        /// up.
        /// </summary>
        private Point _dragStart;
        private Point _dragEnd;

        public UC_ModulePixelSelect()
        {
            panel_Tool = new Panel { Dock = DockStyle.Top, Height = 28 };
            radioButton_Module = new RadioButton { Text = "Module", Checked = true, AutoSize = true, Location = new Point(4, 5) };
            radioButton_Pixel = new RadioButton { Text = "Pixel", AutoSize = true, Location = new Point(84, 5) };
            button_Exit = new Button { Text = "Exit", Dock = DockStyle.Right, Width = 60 };
            panel_Tool.Controls.Add(radioButton_Module);
            panel_Tool.Controls.Add(radioButton_Pixel);
            panel_Tool.Controls.Add(button_Exit);
            panel_Draw = new DoubleBufferedPanel { Dock = DockStyle.Fill };
            // The Fill panel is added before the Top panel. WinForms docks later-added controls
            // first, so the tool bar takes its 28 pixels and the drawing panel fills the rest.
            Controls.Add(panel_Draw);
            Controls.Add(panel_Tool);

            // Each radio's handler acts only when that radio becomes checked, so a switch runs
            // ChangeDisplayMode once.
            radioButton_Module.CheckedChanged += (s, e) => { if (radioButton_Module.Checked) { ChangeDisplayMode(DisplayMode.Module); } };
            radioButton_Pixel.CheckedChanged += (s, e) => { if (radioButton_Pixel.Checked) { ChangeDisplayMode(DisplayMode.Pixel); } };
            button_Exit.Click += (s, e) => ExitEvent?.Invoke(this, EventArgs.Empty);
            panel_Draw.Paint += Panel_Draw_Paint;
            panel_Draw.MouseDown += Panel_Draw_MouseDown;
            panel_Draw.MouseMove += Panel_Draw_MouseMove;
            panel_Draw.MouseUp += Panel_Draw_MouseUp;
        }

        /// <summary>
        /// Buffered drawing keeps the rubber band from flickering while each mouse move invalidates
        /// the panel. ResizeRedraw repaints on resize, because the scale depends on the client
        /// size.
        /// </summary>
        private sealed class DoubleBufferedPanel : Panel
        {
            public DoubleBufferedPanel()
            {
                DoubleBuffered = true;
                ResizeRedraw = true;
            }
        }

        public event SelectedRegionsChangedEventHandler SelectedRegionsChangedEvent;

        public event EventHandler ExitEvent;

        public event DisplayModeChangedEventHandler DisplayModeChangedEvent;

        public event ModGroupSizeChangedEventHandler ModGroupSizeChanged;

        /// <summary>The cabinet being edited.</summary>
        public ScanBoardRegionInfo ScanBoardInfo { get; set; }

        public ScreenOperationMode ScreenOperationMode { get; set; }

        /// <summary>Width and height of one module in pixels.</summary>
        public Size ModuleSize
        {
            get { return _moduleSize; }
            set
            {
                // Non-positive sides are refused, since a zero step would never end the loops in
                // ModulesIn. An unchanged size raises nothing.
                if (value.Width <= 0 || value.Height <= 0 || value == _moduleSize)
                {
                    return;
                }
                _moduleSize = value;
                // The old cells no longer match the new grid, so the selection is dropped.
                _selectedRegions.Clear();
                panel_Draw.Invalidate();
                ModGroupSizeChanged?.Invoke(this, new ModGroupSizeChangedEventArgs(_moduleSize));
            }
        }

        public void SetModuleValue(int w, int h)
        {
            ModuleSize = new Size(w, h);
        }

        public void SetScreenOperationMode(ScreenOperationMode screenOperationMode)
        {
            ScreenOperationMode = screenOperationMode;
        }

        /// <summary>Shows or hides the module/pixel switch.</summary>
        public void ModuleUISetting(bool isEnable)
        {
            panel_Tool.Visible = isEnable;
        }

        public void EnablePixelMode(bool enable)
        {
            _isPixelModeEnabled = enable;
            radioButton_Pixel.Enabled = enable;
            // Leaving pixel mode goes through the Module radio, whose handler clears the selection
            // and raises the mode and selection events.
            if (!enable && _displayMode == DisplayMode.Pixel)
            {
                radioButton_Module.Checked = true;
            }
        }

        /// <summary>Whether more than one module can be selected at once.</summary>
        public void EnableMultMod(bool enable)
        {
            _isMultModEnabled = enable;
        }

        /// <summary>Starts editing a cabinet of the given pixel size in the given mode; the selection is cleared.</summary>
        public void SetDisplayMode(DisplayMode displayMode, Size cabinetSize)
        {
            _cabinetSize = cabinetSize;
            // A Pixel request becomes Module while pixel mode is disabled.
            _displayMode = displayMode == DisplayMode.Pixel && _isPixelModeEnabled ? DisplayMode.Pixel : DisplayMode.Module;
            // The field is set before the radios, so their handlers find the mode unchanged and
            // return early. This call therefore clears the selection without raising any event.
            radioButton_Pixel.Checked = _displayMode == DisplayMode.Pixel;
            radioButton_Module.Checked = _displayMode == DisplayMode.Module;
            _selectedRegions.Clear();
            panel_Draw.Invalidate();
        }

        /// <summary>Selects every module that the rectangle (cabinet pixels) touches.</summary>
        public void SetModulesSelected(Rectangle selRect)
        {
            // Example with 16 x 16 modules: the rectangle (10, 10, 10, 10) covers pixels 10 to 19
            // in both directions, so it touches the four cells at (0,0), (16,0), (0,16) and
            // (16,16).
            _selectedRegions.Clear();
            _selectedRegions.AddRange(ModulesIn(selRect));
            panel_Draw.Invalidate();
            OnSelectedRegionsChanged();
        }

        public void GetSelectRegions(out List<Rectangle> selectedRegions)
        {
            // Returns a copy, so the caller can change the list without touching the selection.
            selectedRegions = new List<Rectangle>(_selectedRegions);
        }

        private void ChangeDisplayMode(DisplayMode mode)
        {
            if (mode == _displayMode)
            {
                return;
            }
            _displayMode = mode;
            _selectedRegions.Clear();
            panel_Draw.Invalidate();
            // DisplayModeChangedEvent is raised before the emptied selection is reported.
            DisplayModeChangedEvent?.Invoke(this, new DisplayModeChangedEventArgs(mode));
            OnSelectedRegionsChanged();
        }

        private void OnSelectedRegionsChanged()
        {
            // Listeners get a copy of the list, not the field itself.
            SelectedRegionsChangedEvent?.Invoke(this, new SelectedRegionsChangedEventArgs(new List<Rectangle>(_selectedRegions)));
        }

        /// <summary>Module rectangles (clipped to the cabinet) that touch the given rectangle.</summary>
        private List<Rectangle> ModulesIn(Rectangle area)
        {
            List<Rectangle> modules = new List<Rectangle>();
            Rectangle cabinet = new Rectangle(Point.Empty, _cabinetSize);
            // Cells are listed row by row, top to bottom and left to right. For a cabinet 40
            // pixels wide with 16-pixel modules, the columns start at 0, 16 and 32, and the last
            // one is clipped to 8 pixels wide.
            for (int y = 0; y < _cabinetSize.Height; y += _moduleSize.Height)
            {
                for (int x = 0; x < _cabinetSize.Width; x += _moduleSize.Width)
                {
                    Rectangle module = Rectangle.Intersect(new Rectangle(x, y, _moduleSize.Width, _moduleSize.Height), cabinet);
                    // IntersectsWith needs a shared interior, so a cell that only touches the edge
                    // of the area is not included.
                    if (module.IntersectsWith(area))
                    {
                        modules.Add(module);
                    }
                }
            }
            return modules;
        }

        /// <summary>Pixels of the drawing per cabinet pixel, so the cabinet fits the panel.</summary>
        private float Scale
        {
            get
            {
                if (_cabinetSize.Width <= 0 || _cabinetSize.Height <= 0)
                {
                    return 1f;
                }
                // Taking 1 pixel from each side leaves room for the outline drawn on the cabinet's
                // right and bottom edges. The smaller ratio keeps the aspect, and the 0.01 floor
                // keeps the scale positive on a tiny panel. Example: a 321 x 161 panel and a 160 x
                // 80 cabinet give min(2, 2) = 2.
                return Math.Max(0.01f, Math.Min((panel_Draw.ClientSize.Width - 1) / (float)_cabinetSize.Width,
                    (panel_Draw.ClientSize.Height - 1) / (float)_cabinetSize.Height));
            }
        }

        private Point ToCabinet(Point drawPoint)
        {
            float scale = Scale;
            // Truncates to a cabinet pixel and clamps it into 0..size-1, so a drag that ends
            // outside the cabinet lands on its border. With scale 2, panel point (33, 7) maps to
            // (16, 3).
            return new Point(Math.Max(0, Math.Min(_cabinetSize.Width - 1, (int)(drawPoint.X / scale))),
                Math.Max(0, Math.Min(_cabinetSize.Height - 1, (int)(drawPoint.Y / scale))));
        }

        private RectangleF ToDraw(Rectangle r)
        {
            float scale = Scale;
            return new RectangleF(r.X * scale, r.Y * scale, r.Width * scale, r.Height * scale);
        }

        private void Panel_Draw_Paint(object sender, PaintEventArgs e)
        {
            if (_cabinetSize.Width <= 0 || _cabinetSize.Height <= 0)
            {
                return;
            }
            // Drawing order: the whole cabinet in pink, then the selected regions in yellow, then
            // the grid lines over both.
            e.Graphics.FillRectangle(Brushes.Pink, ToDraw(new Rectangle(Point.Empty, _cabinetSize)));
            foreach (Rectangle r in _selectedRegions)
            {
                e.Graphics.FillRectangle(Brushes.Yellow, ToDraw(r));
            }
            using (Pen pen = new Pen(Color.FromArgb(160, 160, 160)))
            {
                foreach (Rectangle module in ModulesIn(new Rectangle(Point.Empty, _cabinetSize)))
                {
                    RectangleF r = ToDraw(module);
                    e.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width, r.Height);
                }
            }
            // The rubber band is drawn in raw panel coordinates, since the drag points are not
            // converted until mouse up.
            if (_isDragging)
            {
                using (Pen pen = new Pen(Color.Red, 2f))
                {
                    e.Graphics.DrawRectangle(pen, Rectangle.FromLTRB(Math.Min(_dragStart.X, _dragEnd.X), Math.Min(_dragStart.Y, _dragEnd.Y),
                        Math.Max(_dragStart.X, _dragEnd.X), Math.Max(_dragStart.Y, _dragEnd.Y)));
                }
            }
        }

        private void Panel_Draw_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag, and only once a cabinet size is set.
            if (e.Button != MouseButtons.Left || _cabinetSize.IsEmpty)
            {
                return;
            }
            _isDragging = true;
            _dragStart = e.Location;
            _dragEnd = e.Location;
        }

        private void Panel_Draw_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isDragging)
            {
                _dragEnd = e.Location;
                panel_Draw.Invalidate();
            }
        }

        private void Panel_Draw_MouseUp(object sender, MouseEventArgs e)
        {
            if (!_isDragging)
            {
                return;
            }
            _isDragging = false;
            Point a = ToCabinet(_dragStart);
            Point b = ToCabinet(e.Location);
            // The +1 makes the area include both end pixels, so a click without moving gives a 1 x
            // 1 area, which selects the cell under it.
            Rectangle area = Rectangle.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X) + 1, Math.Max(a.Y, b.Y) + 1);
            // Ctrl keeps the current selection and adds to it; without Ctrl, the selection is
            // replaced.
            bool add = (ModifierKeys & Keys.Control) == Keys.Control;
            if (!add)
            {
                _selectedRegions.Clear();
            }
            if (_displayMode == DisplayMode.Pixel)
            {
                // A pixel selection is the dragged rectangle itself.
                _selectedRegions.Add(area);
            }
            else
            {
                List<Rectangle> modules = ModulesIn(area);
                // With multi-select off, only the first cell in row order is kept, which is the
                // top-left cell of the area. The selection is cleared even when Ctrl is held.
                if (!_isMultModEnabled && modules.Count > 1)
                {
                    modules = modules.GetRange(0, 1);
                    _selectedRegions.Clear();
                }
                foreach (Rectangle module in modules)
                {
                    // With Ctrl, a cell already selected is removed and a cell not yet selected is
                    // added, so Ctrl toggles. Without Ctrl the list is empty, Remove finds
                    // nothing, and every cell is added.
                    if (!_selectedRegions.Remove(module) || !add)
                    {
                        _selectedRegions.Add(module);
                    }
                }
            }
            // Redrawing also clears the rubber band, since _isDragging is now false.
            panel_Draw.Invalidate();
            OnSelectedRegionsChanged();
        }
    }
}
