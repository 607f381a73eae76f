/*
 * Carries the hardware monitoring settings parsed from a monitor "hwconfig|" line to
 * OnSendHWConfig handlers.
 */
using System;

namespace SyveTra.GigabitSystem.MonitorClientManager
{
    public class SendHWConfigEventArgs : EventArgs
    {
        public SendHWConfigEventArgs(HWConfigInfo configInfo)
        {
            ConfigInfo = configInfo;
        }

        public HWConfigInfo ConfigInfo { get; private set; }
    }
}
