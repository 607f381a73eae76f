using System.Drawing;

namespace Nova.Control
{
    /// <summary>
    /// One cell of a <see cref="RectangularGridLayout"/>: its key, its rectangle in layout pixels,
    /// the caller's object and its normal and selected styles.
    /// </summary>
    public class RectangularGridInfo
    {
        public string Key { get; set; }

        /// <summary>The cell in layout (unscaled) pixels.</summary>
        public Rectangle Region { get; set; }

        public object CustomObj { get; set; }

        public RectangularGridStyle Style { get; set; } = new RectangularGridStyle();

        public RectangularGridStyle SelectStyle { get; set; } = new RectangularGridStyle { BackColor = Color.Yellow };

        /// <summary>A cell with an empty rectangle cannot be hit, drawn or selected.</summary>
        public bool GridIsValid
        {
            get { return Region.Width > 0 && Region.Height > 0; }
        }

        /// <summary>Where the cell was last drawn, in the drawing panel's pixels (scaled, scrolled).</summary>
        public RectangleF DrawRegion { get; internal set; }
    }
}
