namespace SyveTra.GigabitSystem.Common
{
    /// <summary>A screen of a combined display together with its layout.</summary>
    public class LedScreenInfo
    {
        public OneScreenInfoOfSupperDisplay screen;

        public ILEDDisplayInfo lEDDisplayInfo;
    }
}
