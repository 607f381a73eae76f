/*
 * Carries the data collection settings parsed from a monitor "acquisition|" line to
 * OnSendAcquisitionConfig handlers.
 */
using System;

namespace SyveTra.GigabitSystem.MonitorClientManager
{
    public class SendAcquisitionConfigEventArgs : EventArgs
    {
        public SendAcquisitionConfigEventArgs(AcquisitionConfigInfo configInfo)
        {
            ConfigInfo = configInfo;
        }

        public AcquisitionConfigInfo ConfigInfo { get; private set; }
    }
}
