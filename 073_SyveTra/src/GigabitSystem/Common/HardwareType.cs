namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Names of the device kinds the screen configuration treats specially, as NSCardType values
    /// (the main window compares its card type with them).
    /// </summary>
    public static class HardwareType
    {
        /// <summary>
        /// The system controller without a video input of its own: the advanced screen
        /// configuration gives it a fixed 60 Hz field rate and an unbounded (65535) graphics
        /// area. Of the system controllers (CustomTransform.IsSystemController) only the
        /// distributor, fed by another controller, is such a device.
        /// </summary>
        public const NSCardType LED_NPRO = NSCardType.Distibutor;

        /// <summary>The TV card, configured with one complex screen.</summary>
        public const NSCardType LED_TVCARD = NSCardType.TV;
    }
}
