using System;
using System.Windows.Forms;

namespace Nova.Control
{
    /// <summary>
    /// A mouse event on a <see cref="RectangularGridLayout"/>: the original mouse arguments and the
    /// cell under the pointer (null over empty space).
    /// </summary>
    public class RectangularGridMouseEventArgs : EventArgs
    {
        public RectangularGridMouseEventArgs(MouseEventArgs baseMouseEventArgs, RectangularGridInfo gridInfo)
        {
            BaseMouseEventArgs = baseMouseEventArgs;
            GridInfo = gridInfo;
        }

        public MouseEventArgs BaseMouseEventArgs { get; private set; }

        public RectangularGridInfo GridInfo { get; private set; }
    }
}
