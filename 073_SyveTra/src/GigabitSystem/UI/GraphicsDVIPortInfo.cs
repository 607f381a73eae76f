namespace SyveTra.GigabitSystem.UI
{
    /// <summary>The graphics output feeding the sending cards: its DVI port grid and picture size.</summary>
    public class GraphicsDVIPortInfo
    {
        public int DviPortCols { get; set; }

        public int DviPortRows { get; set; }

        public ushort GraphicsWidth { get; set; }

        public ushort GraphicsHeight { get; set; }
    }
}
