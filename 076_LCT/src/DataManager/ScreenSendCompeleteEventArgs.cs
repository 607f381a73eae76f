using System;

namespace LCT.DataManager
{
    /// <summary>End of a screen send started by ScreenManager.SendScreen.</summary>
    public class ScreenSendCompeleteEventArgs : EventArgs
    {
        public ScreenSendCompeleteEventArgs(CompeleteResult result)
        {
            Result = result;
        }

        public CompeleteResult Result { get; }
    }
}
