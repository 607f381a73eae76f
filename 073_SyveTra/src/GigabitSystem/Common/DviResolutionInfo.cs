namespace SyveTra.GigabitSystem.Common
{
    /// <summary>One video source resolution offered in the screen configuration.</summary>
    public class DviResolutionInfo
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public int FrameRate { get; set; } = 60;

        public override string ToString()
        {
            return Width + "x" + Height + "@" + FrameRate;
        }
    }
}
