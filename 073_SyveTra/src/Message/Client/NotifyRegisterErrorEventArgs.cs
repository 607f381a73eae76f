using System;

namespace SyveTra.Message.Client
{
    /// <summary>
    /// Raised when the proxy loses or cannot get its registration with the device service.
    /// </summary>
    public class NotifyRegisterErrorEventArgs : EventArgs
    {
        public NotifyRegisterErrorEventArgs(string errInfo)
        {
            ErrInfo = errInfo;
        }

        public string ErrInfo { get; private set; }
    }
}
