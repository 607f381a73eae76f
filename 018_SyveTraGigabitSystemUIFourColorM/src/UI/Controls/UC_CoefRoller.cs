/*
 * A vertical roller control that keeps an integer clamped to [Minimum, Maximum] and changes it in
 * steps of 32 from the mouse wheel, from Nudge, or from a vertical left-button drag, then paints a
 * rounded gradient body whose tick lines shift with a scroll offset. Once the handle exists, an
 * application-wide message filter catches wheel messages while the pointer is over the roller,
 * even if the control has no focus, as long as the target window is on the same form. A mouse-down
 * starts a drag, captures the mouse and installs a second filter that ends the drag on any
 * left-button release. EndDrag is the single exit that clears the drag state, removes that filter,
 * releases capture and raises DragEnded once. Only the user-input paths raise ValueChanged;
 * programmatic setters update the value silently.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.UI.Controls
{
    /// <summary>
    /// 自定义无边框滚轮控件。
    /// 支持鼠标滚轮和鼠标拖动调整数值，外观采用圆角矩形、蓝色渐变、滚动刻度线与中心高亮带。
    /// </summary>
    public class UC_CoefRoller : System.Windows.Forms.Control
    {
        /// <summary>
        /// Raised only by wheel, Nudge and drag steps; setting Value, calling SetValue, or changing
        /// Minimum or Maximum never raises it.
        /// </summary>
        public event EventHandler ValueChanged;
        /// <summary>
        /// Raised at most once per drag, when EndDrag(true) runs while a drag is active; a drag
        /// ended from OnMouseEnter does not raise it.
        /// </summary>
        public event EventHandler DragEnded;

        /// <summary>
        /// One step of value per wheel notch, Nudge or drag move; it also sets the tick shift per
        /// wheel step (32/8 = 4 px) and the drag threshold (32/6 = 5 px with integer division).
        /// </summary>
        private const int ValueStep = 32;
        private const int WmMouseWheel = 0x020A;
        private const int WmLButtonUp = 0x0202;
        private const int WmNclButtonUp = 0x00A2;

        private int _value;
        /// <summary>
        /// Scroll phase of the tick lines, kept in 0..11 by NormalizeOffset; painting uses its
        /// remainder by 10.
        /// </summary>
        private int _offsetY;
        private bool _dragging;
        private int _lastMouseY;
        /// <summary>
        /// Signed change made by the last tracked step, for example +32 or -32; untracked sets
        /// reset it to 0.
        /// </summary>
        private int _lastDelta;
        private WheelMessageFilter _wheelFilter;
        private DragReleaseMessageFilter _dragReleaseFilter;

        [Browsable(false)]
        public int LastDelta
        {
            get { return _lastDelta; }
        }

        private int _minimum = -65535;
        private int _maximum = 65535;

        public UC_CoefRoller()
        {
            // Selectable lets Focus() in OnMouseDown succeed, and the focus ring in OnPaint
            // depends on that; double buffering avoids flicker on the frequent Invalidate calls.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.Selectable |
                     ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Size = new Size(41, 180);
            MinimumSize = new Size(30, 80);
            TabStop = true;
            Cursor = Cursors.Hand;
            BackColor = Color.Transparent;
        }

        [DefaultValue(0)]
        public int Value
        {
            get { return _value; }
            set { SetValueCore(value, false, false); }
        }

        /// <summary>设置数值，不触发 ValueChanged 事件。</summary>
        public void SetValue(int value, bool trackDelta)
        {
            SetValueCore(value, trackDelta, false);
        }

        /// <summary>
        /// Clamps, then stores and repaints only on a real change. With the defaults, -70000
        /// becomes -65535. If Minimum is above Maximum, the second check wins and the value ends at
        /// Maximum.
        /// </summary>
        private void SetValueCore(int value, bool trackDelta, bool raiseChanged)
        {
            int v = value;
            if (v < _minimum)
            {
                v = _minimum;
            }
            if (v > _maximum)
            {
                v = _maximum;
            }
            int diff = v - _value;
            // With no change, a tracked call keeps the previous LastDelta, so a wheel step at the
            // limit still reports the last real step, while an untracked call clears it.
            if (diff == 0)
            {
                if (!trackDelta)
                {
                    _lastDelta = 0;
                }
                return;
            }
            _value = v;
            _lastDelta = trackDelta ? diff : 0;
            Invalidate();
            if (raiseChanged && ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        [DefaultValue(-65535)]
        public int Minimum
        {
            get { return _minimum; }
            set
            {
                _minimum = value;
                // Re-clamps the current value to the new bound without raising ValueChanged.
                SetValueCore(_value, false, false);
            }
        }

        [DefaultValue(65535)]
        public int Maximum
        {
            get { return _maximum; }
            set
            {
                _maximum = value;
                SetValueCore(_value, false, false);
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The guard keeps a second filter from being registered; OnHandleDestroyed removes the
            // filter and clears the field, so a recreated handle installs a fresh one.
            if (_wheelFilter == null)
            {
                _wheelFilter = new WheelMessageFilter(this);
                Application.AddMessageFilter(_wheelFilter);
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            // A drag still in progress when the handle goes away must drop its application-wide
            // filter, or the filter would outlive the window.
            UninstallDragReleaseFilter();
            if (_wheelFilter != null)
            {
                Application.RemoveMessageFilter(_wheelFilter);
                _wheelFilter = null;
            }
            base.OnHandleDestroyed(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // The button was released somewhere the control did not see, so the stale drag is
            // cleared silently, without DragEnded.
            if (_dragging && !IsLeftButtonDown())
            {
                EndDrag(false);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Leaving after a release that went unseen closes the drag and, unlike OnMouseEnter,
            // reports it.
            if (_dragging && !IsLeftButtonDown())
            {
                EndDrag(true);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            ApplyWheelDelta(e.Delta);
            // Marking the event handled keeps the wheel from also scrolling a parent container.
            // This path runs when the filter passed the message on, for example when the roller
            // has focus and the pointer is outside it.
            HandledMouseEventArgs h = e as HandledMouseEventArgs;
            if (h != null)
            {
                h.Handled = true;
            }
        }

        /// <summary>
        /// 由外部（如键盘微调）转发的步进命令使用。
        /// 返回 true 表示该控件接收并处理了步进，false 表示控件禁用/不可见或方向为 0。
        /// </summary>
        public bool Nudge(int direction)
        {
            // Only the sign of direction matters: 3 and 1 both give one step of +32.
            if (!Enabled || !Visible || direction == 0)
            {
                return false;
            }

            // direction>0 表示数值增大，与向上滚轮一致。
            return ApplyWheelDelta(direction > 0 ? 120 : -120);
        }

        /// <summary>
        /// The size of delta is ignored, so 120 and 240 both move one step of 32. The ticks shift 4
        /// px against the value direction: offset 2 with an upward step becomes -2 and normalizes
        /// to 10. It returns true even at a limit where the value does not change, so the wheel
        /// filter still consumes the message.
        /// </summary>
        private bool ApplyWheelDelta(int delta)
        {
            if (!Enabled || delta == 0)
            {
                return false;
            }

            // 向上滚：数字增加；向下滚相反。
            if (delta > 0)
            {
                _offsetY = NormalizeOffset(_offsetY - (ValueStep / 8));
                SetValueCore(_value + ValueStep, true, true);
            }
            else
            {
                _offsetY = NormalizeOffset(_offsetY + (ValueStep / 8));
                SetValueCore(_value - ValueStep, true, true);
            }
            Invalidate();
            return true;
        }

        private static int NormalizeOffset(int offset)
        {
            // C# % keeps the sign of the dividend, so -2 % 12 is -2 and the correction below turns
            // it into 10.
            int mod = offset % 12;
            if (mod < 0)
            {
                mod += 12;
            }
            return mod;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Enabled || e.Button != MouseButtons.Left)
            {
                return;
            }

            // Capture keeps MouseMove events arriving while the pointer is dragged outside the
            // control.
            Focus();
            _dragging = true;
            _lastMouseY = e.Y;
            Capture = true;
            InstallDragReleaseFilter();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!_dragging)
            {
                return;
            }

            // The release happened without a MouseUp reaching this control, so the drag is ended
            // and reported here.
            if (!IsLeftButtonDown())
            {
                EndDrag(true);
                return;
            }

            // At most one step per move event, whatever the distance. _lastMouseY advances only
            // when a step applies, so small moves add up: two moves of 3 px upward give dy = -6 on
            // the second and one +32 step.
            int dy = e.Y - _lastMouseY;
            if (Math.Abs(dy) >= ValueStep / 6)
            {
                // 鼠标上移 → 数值增加一步；鼠标下移 → 数值减少一步。
                int valueDelta = dy < 0 ? ValueStep : -ValueStep;
                SetValueCore(_value + valueDelta, true, true);
                _lastMouseY = e.Y;
                _offsetY = NormalizeOffset(_offsetY + dy);
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // EndDrag runs before base.OnMouseUp, so DragEnded fires before MouseUp handlers see
            // the release.
            if (e.Button == MouseButtons.Left)
            {
                EndDrag(true);
            }
            base.OnMouseUp(e);
        }

        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            base.OnMouseCaptureChanged(e);
            // Capture lost to another window while the button is already up ends the drag; while
            // the button is still held, OnMouseMove or the release filter handles it later.
            if (!Capture && _dragging && !IsLeftButtonDown())
            {
                EndDrag(true);
            }
        }

        private void EndDrag(bool raiseEnded)
        {
            // wasDragging makes repeated calls harmless: when the release filter ends the drag
            // first, the later OnMouseUp call finds it already cleared and raises nothing.
            bool wasDragging = _dragging;
            _dragging = false;
            UninstallDragReleaseFilter();
            // Releasing capture raises OnMouseCaptureChanged, which does nothing because _dragging
            // was cleared first.
            if (Capture)
            {
                Capture = false;
            }

            if (raiseEnded && wasDragging && DragEnded != null)
            {
                DragEnded(this, EventArgs.Empty);
            }
        }

        private void InstallDragReleaseFilter()
        {
            if (_dragReleaseFilter != null)
            {
                return;
            }
            _dragReleaseFilter = new DragReleaseMessageFilter(this);
            Application.AddMessageFilter(_dragReleaseFilter);
        }

        private void UninstallDragReleaseFilter()
        {
            if (_dragReleaseFilter == null)
            {
                return;
            }
            Application.RemoveMessageFilter(_dragReleaseFilter);
            _dragReleaseFilter = null;
        }

        private static bool IsLeftButtonDown()
        {
            // Reads the live button state from the system rather than from event arguments, so it
            // also sees releases that no event reported.
            return (System.Windows.Forms.Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // For the default 41x180 client area, width = max(22, min(37, 45)) = 37, height = 172,
            // left = 2, top = 4 and radius = 18, which gives a pill shape.
            int width = Math.Max(22, Math.Min(ClientSize.Width - 4, ClientSize.Height / 4));
            int height = Math.Max(48, ClientSize.Height - 8);
            int left = (ClientSize.Width - width) / 2;
            int top = (ClientSize.Height - height) / 2;
            Rectangle rect = new Rectangle(left, top, width, height);
            int radius = width / 2;

            using (GraphicsPath path = CreateRoundRect(rect, radius))
            {
                Color topColor = Enabled ? Color.FromArgb(210, 228, 245) : Color.FromArgb(220, 220, 220);
                Color middleColor = Enabled ? Color.FromArgb(150, 185, 220) : Color.FromArgb(190, 190, 190);
                Color bottomColor = Enabled ? Color.FromArgb(95, 140, 190) : Color.FromArgb(160, 160, 160);

                using (LinearGradientBrush brush = new LinearGradientBrush(rect, topColor, bottomColor, LinearGradientMode.Vertical))
                {
                    ColorBlend blend = new ColorBlend(3);
                    blend.Colors = new Color[] { topColor, middleColor, bottomColor };
                    blend.Positions = new float[] { 0.0f, 0.45f, 1.0f };
                    brush.InterpolationColors = blend;
                    g.FillPath(brush, path);
                }

                using (Pen borderPen = new Pen(Enabled ? Color.FromArgb(70, 130, 180) : Color.Gray, 1.2f))
                {
                    g.DrawPath(borderPen, path);
                }

                if (Focused && Enabled)
                {
                    using (Pen focusPen = new Pen(Color.DodgerBlue, 1.5f))
                    {
                        Rectangle focusRect = rect;
                        focusRect.Inflate(1, 1);
                        using (GraphicsPath focusPath = CreateRoundRect(focusRect, radius + 1))
                        {
                            g.DrawPath(focusPen, focusPath);
                        }
                    }
                }
            }

            // 随 _offsetY 滚动的横向刻度线。
            int inset = Math.Max(3, width / 5);
            const int lineSpacing = 10;
            int lineCount = Math.Max(6, (height - 16) / lineSpacing);
            using (Pen lightPen = new Pen(Color.FromArgb(180, 255, 255, 255), 1.2f))
            using (Pen shadowPen = new Pen(Color.FromArgb(90, 50, 80, 110), 1f))
            {
                for (int i = 0; i < lineCount; i++)
                {
                    int y = rect.Top + 10 + i * lineSpacing + _offsetY % lineSpacing;
                    if (y >= rect.Top + 8 && y <= rect.Bottom - 8)
                    {
                        g.DrawLine(shadowPen, rect.Left + inset, y + 1, rect.Right - inset, y + 1);
                        g.DrawLine(lightPen, rect.Left + inset, y, rect.Right - inset, y);
                    }
                }
            }

            // 中心高亮带。
            int bandHeight = Math.Max(10, height / 10);
            // The band is centered vertically in the body; for height 172 it is max(10, 17) = 17
            // px tall.
            Rectangle band = new Rectangle(rect.Left + 2, rect.Top + rect.Height / 2 - bandHeight / 2, rect.Width - 4, bandHeight);
            using (SolidBrush bandBrush = new SolidBrush(Color.FromArgb(70, 30, 144, 255)))
            {
                g.FillRectangle(bandBrush, band);
            }
            using (Pen bandPen = new Pen(Color.FromArgb(160, 30, 144, 255), 1f))
            {
                g.DrawLine(bandPen, band.Left, band.Top, band.Right, band.Top);
                g.DrawLine(bandPen, band.Left, band.Bottom, band.Right, band.Bottom);
            }
        }

        private static GraphicsPath CreateRoundRect(Rectangle r, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            // The arc diameter is capped by the smaller side, so a radius larger than half the
            // rectangle still closes into a valid shape.
            int d = Math.Min(radius * 2, Math.Min(r.Width, r.Height));
            path.AddArc(r.X, r.Y, d, d, 180.0f, 90.0f);
            path.AddArc(r.Right - d, r.Y, d, d, 270.0f, 90.0f);
            path.AddArc(r.Right - d, r.Bottom - d, d, d, 0.0f, 90.0f);
            path.AddArc(r.X, r.Bottom - d, d, d, 90.0f, 90.0f);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Focus changes repaint so the focus ring appears or disappears.
        /// </summary>
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            Invalidate();
        }

        private sealed class WheelMessageFilter : IMessageFilter
        {
            private readonly UC_CoefRoller _owner;

            public WheelMessageFilter(UC_CoefRoller owner)
            {
                _owner = owner;
            }

            public bool PreFilterMessage(ref System.Windows.Forms.Message m)
            {
                // Returning false passes the message on unchanged; true consumes it.
                if (m.Msg != WmMouseWheel || _owner == null || _owner.IsDisposed)
                {
                    return false;
                }
                if (!_owner.Enabled || !_owner.Visible || !_owner.IsHandleCreated)
                {
                    return false;
                }

                // Uses the current cursor position rather than the coordinates carried in the
                // message.
                Point screen = System.Windows.Forms.Control.MousePosition;
                if (!_owner.RectangleToScreen(_owner.ClientRectangle).Contains(screen))
                {
                    return false;
                }
                // A window of another form lying over the roller (a dialog, a popup) has the
                // wheel message, and keeps it.
                System.Windows.Forms.Control target = System.Windows.Forms.Control.FromChildHandle(m.HWnd);
                // FromChildHandle maps the window that received the wheel to its control. A null
                // result or a different form means the message is left to that window.
                if (target == null || target.FindForm() != _owner.FindForm())
                {
                    return false;
                }

                // The signed wheel delta sits in the high 16 bits of wParam; the short cast keeps
                // its sign, so a downward notch gives -120.
                int delta = (short)((m.WParam.ToInt64() >> 16) & 0xFFFF);
                return _owner.ApplyWheelDelta(delta);
            }
        }

        private sealed class DragReleaseMessageFilter : IMessageFilter
        {
            private readonly UC_CoefRoller _owner;

            public DragReleaseMessageFilter(UC_CoefRoller owner)
            {
                _owner = owner;
            }

            /// <summary>
            /// Always returns false, so the release still reaches its own window; it exists only to
            /// notice left-button releases on client or non-client areas anywhere in the
            /// application.
            /// </summary>
            public bool PreFilterMessage(ref System.Windows.Forms.Message m)
            {
                if (_owner == null || _owner.IsDisposed || !_owner._dragging)
                {
                    return false;
                }

                if (m.Msg != WmLButtonUp && m.Msg != WmNclButtonUp)
                {
                    return false;
                }

                _owner.EndDrag(true);
                return false;
            }
        }
    }
}
