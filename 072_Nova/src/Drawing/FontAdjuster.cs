using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Nova.Drawing
{
    /// <summary>
    /// Keeps the font of the attached windows in step with the program's font setting:
    /// a window attached gets the current font, and <see cref="UpdateFont"/> changes them all.
    /// </summary>
    public class FontAdjuster
    {
        private readonly List<System.Windows.Forms.Control> _attached = new List<System.Windows.Forms.Control>();
        private Font _font;

        /// <summary>Attaches a window; it takes the current font and is forgotten when disposed.</summary>
        public void Attach(System.Windows.Forms.Control control)
        {
            if (control == null || _attached.Contains(control))
            {
                return;
            }
            _attached.Add(control);
            control.Disposed += (s, e) => _attached.Remove(control);
            if (_font != null)
            {
                control.Font = _font;
            }
        }

        /// <summary>Sets the font of every attached window that is still open.</summary>
        public void UpdateFont(Font font)
        {
            if (font == null)
            {
                return;
            }
            _font = font;
            foreach (System.Windows.Forms.Control control in _attached.ToArray())
            {
                if (!control.IsDisposed)
                {
                    control.Font = font;
                }
            }
        }
    }
}
