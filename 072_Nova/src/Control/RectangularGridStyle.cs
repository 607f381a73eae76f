using System.Drawing;

namespace Nova.Control
{
    /// <summary>
    /// How one cell of a <see cref="RectangularGridLayout"/> is painted: fill and border.
    /// </summary>
    public class RectangularGridStyle
    {
        public Color BackColor { get; set; } = Color.White;

        public Color BoardColor { get; set; } = Color.Gray;

        public int BoardWidth { get; set; } = 1;
    }
}
