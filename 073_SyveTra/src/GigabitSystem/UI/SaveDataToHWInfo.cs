namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// What the configuration windows changed and the main window still has to save to the
    /// hardware (it asks on closing when either is set).
    /// </summary>
    public class SaveDataToHWInfo
    {
        /// <summary>Screen (receiving card) configuration changed.</summary>
        public bool IsSaveScreenInfo { get; set; }

        /// <summary>Brightness or display adjustment changed.</summary>
        public bool IsSaveBrightAdjustInfo { get; set; }
    }
}
