namespace SyveTra.GigabitSystem.Common
{
    /// <summary>How a screen's LEDs are driven; decides the brightness interface (smart mode) of a chip.</summary>
    public enum ScreenDriveType
    {
        COMMON = 0,
        ConstantCurrentSerial = 1,
        Dc = 2,
        ThroughMind = 3,
        LUMINOUSTUBE = 4,
        Other = 5,
    }
}
