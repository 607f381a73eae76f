/*
 * Shows a borderless full-screen color window over the area of a physical screen or LED display
 * and hides it on request. Each ShowFullScreenColor overload resolves a location and size. ShowAt
 * then creates the window lazily through EnsureDisplayForm and EnsureCloseMenu and updates only
 * the bounds, color or visibility that changed. A right-click opens a one-item hide menu, and
 * Escape also hides. Both go through RequestUserClose, which hides the window and then raises
 * UserClosed. Dispose unhooks the handlers and releases the window and the menu.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using Nova.Windows.Forms;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Business
{
    public class ScreenColorDisplayService : IDisposable
    {
        /// <summary>
        /// Created on first show and recreated if it has been disposed. It is null after Dispose.
        /// </summary>
        private Nova.Windows.Forms.Frm_ColorZoneDisplay _frm;
        /// <summary>
        /// 色块窗右键「隐藏(&H)」菜单；与 <see cref="UserClosed"/> 配合使用。
        /// </summary>
        private ContextMenuStrip _closeMenu;
        private ToolStripMenuItem _closeItem;
        /// <summary>
        /// Stays at the built-in default until SetCloseMenuText receives a non-empty value.
        /// </summary>
        private string _closeMenuText = "Hide(&H)";

        /// <summary>说明：色块窗在用户通过右键菜单或 Escape 隐藏后触发。</summary>
        public event EventHandler UserClosed;

        public void SetCloseMenuText(string text)
        {
            // Null or empty input keeps the current text. "&amp;" becomes a single "&", which
            // WinForms treats as the mnemonic marker in menu text.
            if (!string.IsNullOrEmpty(text))
            {
                _closeMenuText = text.Replace("&amp;", "&");
            }

            if (string.IsNullOrEmpty(_closeMenuText))
            {
                _closeMenuText = "Hide(&H)";
            }

            // An existing item is updated at once. Otherwise EnsureCloseMenu picks up the stored
            // text when it builds the item.
            if (_closeItem != null)
            {
                _closeItem.Text = _closeMenuText;
            }
        }

        public void ShowFullScreenColor(PhysicalDisplayInfo phy, System.Drawing.Color color, bool useExtendScreen)
        {

            // A screen with no usable parts hides any window already shown instead of leaving an
            // old color on it.
            if (!TryGetPhysicalBounds(phy, out Rectangle bounds))
            {
                Hide();
                return;
            }

            ShowAt(bounds.Location, bounds.Size, color, useExtendScreen);
        }

        public void ShowFullScreenColor(ILEDDisplayInfo display, System.Drawing.Color color, bool useExtendScreen)
        {
            if (display == null)
            {
                Hide();
                return;
            }

            System.Drawing.Point start = display.GetScreenPosition();
            System.Drawing.Size screenSize = display.GetScreenSize();
            // Falls back first to the size without blanks, then to 800×600 when both sizes have a
            // zero or negative side.
            if (screenSize.Width <= 0 || screenSize.Height <= 0)
            {
                screenSize = display.GetScreenSizeNoBlank();
            }

            if (screenSize.Width <= 0 || screenSize.Height <= 0)
            {
                screenSize = new System.Drawing.Size(800, 600);
            }

            ShowAt(start, screenSize, color, useExtendScreen);
        }

        /// <summary>
        /// 合并物理屏各部分区域，得到其外接矩形。
        /// </summary>
        public static bool TryGetPhysicalBounds(PhysicalDisplayInfo phy, out Rectangle bounds)
        {
            bounds = Rectangle.Empty;
            var parts = HardwareScreenDisplayService.EnumerateScreenParts(phy);
            if (parts == null || parts.Count == 0)
            {
                return false;
            }

            bool hasRect = false;
            Rectangle merged = Rectangle.Empty;
            // Each part becomes a rectangle from its offset and size, and parts with a zero or
            // negative side are skipped. For example, parts at (0,0) 100×50 and (100,0) 100×50
            // merge to (0,0) 200×50.
            for (int i = 0; i < parts.Count; i++)
            {
                Size ps = parts[i].Size;
                if (ps.Width <= 0 || ps.Height <= 0)
                {
                    continue;
                }

                Rectangle r = new Rectangle(parts[i].Offset, ps);
                if (!hasRect)
                {
                    merged = r;
                    hasRect = true;
                }
                else
                {
                    merged = Rectangle.Union(merged, r);
                }
            }

            // False when every part was skipped or the union is degenerate. The caller then hides
            // the window.
            if (!hasRect || merged.Width <= 0 || merged.Height <= 0)
            {
                return false;
            }

            bounds = merged;
            return true;
        }

        private void ShowAt(Point start, Size screenSize, System.Drawing.Color color, bool useExtendScreen)
        {
            if (screenSize.Width <= 0 || screenSize.Height <= 0)
            {
                screenSize = new Size(800, 600);
            }

            // The shifted point is in virtual-screen coordinates, so the window is placed relative
            // to the right edge of the primary screen.
            if (useExtendScreen)
            {
                // Shifts right by the primary screen width; with a 1920-wide primary screen, a
                // start of (0,0) becomes (1920,0).
                start = new Point(start.X + Screen.PrimaryScreen.Bounds.Width, start.Y);
            }

            EnsureDisplayForm();

            bool wasVisible = _frm.Visible;
            // A hidden window always counts as moved, so it is repositioned before it is shown
            // again. Colors are compared by ToArgb, so a named color and an unnamed color with the
            // same ARGB count as equal.
            bool boundsChanged = !wasVisible || _frm.Location != start || _frm.Size != screenSize;
            bool colorChanged = _frm.BackColor.ToArgb() != color.ToArgb();
            if (!boundsChanged && !colorChanged)
            {
                // A visible window with the same bounds and color is left alone, without
                // repainting or clearing zones.
                return;
            }

            if (boundsChanged)
            {
                // Zones are cleared whenever the window moves, resizes or comes back from hidden.
                _frm.ClearAllZone();
                _frm.Location = start;
                _frm.Size = screenSize;
            }

            if (colorChanged)
            {
                _frm.BackColor = color;
            }

            // A newly shown window is activated and focused so that its KeyPreview KeyDown handler
            // can see Escape. Invalidate below covers only an already visible window.
            if (!wasVisible)
            {
                _frm.Show();
                _frm.Activate();
                _frm.Focus();
                return;
            }

            if (colorChanged || boundsChanged)
            {
                _frm.Invalidate();
            }
        }

        private void EnsureDisplayForm()
        {
            if (_frm != null && !_frm.IsDisposed)
            {
                return;
            }

            // Handlers are attached only when a new window is built, so each window gets them
            // once.
            _frm = new Nova.Windows.Forms.Frm_ColorZoneDisplay();
            _frm.IsShowFrmEdge = false;
            _frm.ShowInTaskbar = false;
            _frm.ShowIcon = false;
            _frm.KeyPreview = true;
            EnsureCloseMenu();
            _frm.MouseDown += OnDisplayFormMouseDown;
            _frm.KeyDown += OnDisplayFormKeyDown;
        }

        /// <summary>
        /// Built once and kept across window recreations. It is shown by OnDisplayFormMouseDown
        /// rather than assigned as the window's context menu.
        /// </summary>
        private void EnsureCloseMenu()
        {
            if (_closeMenu != null)
            {
                return;
            }

            _closeMenu = new ContextMenuStrip();
            _closeItem = new ToolStripMenuItem(
                string.IsNullOrEmpty(_closeMenuText) ? "Hide(&H)" : _closeMenuText);
            _closeItem.Click += OnCloseMenuClick;
            _closeMenu.Items.Add(_closeItem);
        }

        private void OnDisplayFormMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right || _frm == null || _frm.IsDisposed || _closeMenu == null)
            {
                return;
            }

            if (_closeItem != null)
            {
                // The item text is refreshed from _closeMenuText before every display.
                _closeItem.Text = string.IsNullOrEmpty(_closeMenuText) ? "Hide(&H)" : _closeMenuText;
            }

            // e.Location is relative to the window, so it is converted to screen coordinates for
            // ContextMenuStrip.Show.
            Point screenPos = _frm.PointToScreen(e.Location);
            _closeMenu.Show(screenPos);
        }

        private void OnDisplayFormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Marked handled so the key is not processed further.
                e.Handled = true;
                RequestUserClose();
            }
        }

        private void OnCloseMenuClick(object sender, EventArgs e)
        {
            RequestUserClose();
        }

        private void RequestUserClose()
        {
            // The window is hidden before UserClosed fires, so a subscriber that calls
            // ShowFullScreenColor again gets the window back.
            Hide();
            // Copied to a local so the null check and the call use the same delegate.
            EventHandler handler = UserClosed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Keeps the window for reuse and does not raise UserClosed.
        /// </summary>
        public void Hide()
        {
            if (_frm != null && !_frm.IsDisposed)
            {
                _frm.Hide();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the disposing path releases anything.
            if (!disposing)
            {
                return;
            }

            if (_frm != null && !_frm.IsDisposed)
            {
                _frm.MouseDown -= OnDisplayFormMouseDown;
                _frm.KeyDown -= OnDisplayFormKeyDown;
                _frm.Close();
                _frm.Dispose();
            }
            _frm = null;

            // The item is only unhooked and dropped here. Its menu is disposed just below.
            if (_closeItem != null)
            {
                _closeItem.Click -= OnCloseMenuClick;
                _closeItem = null;
            }

            if (_closeMenu != null)
            {
                _closeMenu.Dispose();
                _closeMenu = null;
            }
        }
    }
}
