/*
 * Carries a login state change of an asynchronous device session, the new state and the device it
 * concerns, to OnAsyncDeviceLoginStateChange handlers.
 */
using System;

namespace Nova.Lct.Framework.Common
{
    public class AsyncDeviceLoginStateChangeEventArgs : EventArgs
    {
        public AsyncDeviceLoginStateChangeEventArgs(LoginState state, AsyncDeviceChangeInfo changeDeviceInfo)
        {
            State = state;
            ChangeDeviceInfo = changeDeviceInfo;
        }

        public LoginState State { get; private set; }

        /// <summary>
        /// On Logout or Disconnect this is the device held just before the session was cleared.
        /// </summary>
        public AsyncDeviceChangeInfo ChangeDeviceInfo { get; private set; }
    }
}
