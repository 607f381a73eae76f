using System;

namespace Nova.Message.Common
{
    /// <summary>
    /// Handed to a handler when a request is about to be sent (the counterpart of
    /// CompletePackageRequestEventArgs); the main window's handler takes nothing from it.
    /// </summary>
    public class BeginPackageRequestEventArgs : EventArgs
    {
    }
}
