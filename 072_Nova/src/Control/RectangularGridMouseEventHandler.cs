/*
 * Signature for handlers of mouse events on a rectangular grid.
 */
namespace Nova.Control
{
    public delegate void RectangularGridMouseEventHandler(object sender, RectangularGridMouseEventArgs e);
}
