using SyveTra.GigabitSystem.HWConfigAccessor.SI.MarsServiceCommunication;

namespace SyveTra.GigabitSystem.HWConfigAccessor.PD
{
    /// <summary>
    /// The application's services as the hardware accessors see them: the main window hands it
    /// the adapter through which they reach the device service once its proxy is initialised.
    /// </summary>
    public class ApplicationService
    {
        private static readonly ApplicationService _instance = new ApplicationService();

        private ApplicationService()
        {
        }

        public static ApplicationService Instance()
        {
            return _instance;
        }

        /// <summary>The adapter in use; null until the main window sets it.</summary>
        public MarsServiceCommunicationWindowsMessageAdapter MarsServiceCommunicationAdapter { get; private set; }

        public void SetMarsServiceCommunicationAdapter(MarsServiceCommunicationWindowsMessageAdapter adapter)
        {
            MarsServiceCommunicationAdapter = adapter;
        }
    }
}
