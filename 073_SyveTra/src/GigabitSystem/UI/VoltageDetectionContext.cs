using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// What the voltage detection and black field dialogs work on: the device service and the
    /// sending card port selected when the menu was clicked.
    /// </summary>
    public class VoltageDetectionContext
    {
        public ILCTServerBaseProxy ServerProxy { get; set; }

        public string SelectedPortName { get; set; }
    }
}
