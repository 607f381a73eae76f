/*
 * Holds an integer rectangle as its left, top, right and bottom edges.
 */
namespace Commom.Helper
{
    public struct Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
