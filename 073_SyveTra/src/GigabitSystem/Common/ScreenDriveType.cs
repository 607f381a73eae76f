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
        /// <summary>Serial colours shifted one after the other (LS6850's capability); no code names its number: the next free one.</summary>
        Dc2 = 6,
        /// <summary>Common-anode screen (the GS6112 smart setting gives it 32-scan); no code names its number: the next free one.</summary>
        COMMON_ANODE = 7,
    }
}
