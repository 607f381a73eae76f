namespace SyveTra.GigabitSystem.Common
{
    /// <summary>One screen inside a combined (super) display: its port, index and place.</summary>
    public class OneScreenInfoOfSupperDisplay
    {
        public string CommPortName { get; set; }

        /// <summary>Index of the screen among the screens configured on its port.</summary>
        public int ScreenIndex { get; set; }

        public int ScreenX { get; set; }

        public int ScreenY { get; set; }

        public int ScreenWidth { get; set; }

        public int ScreenHeight { get; set; }
    }
}
