using System;
using System.Collections;
using SyveTra.GigabitSystem.Log;

namespace SyveTra.GigabitSystem.CloudServerManager
{
    /// <summary>
    /// The hand-over of usage events ("bury points") from every window to the main window, which
    /// turns them into reports (FormMain.HandleShenceData): a window calls TransferData with the
    /// name of what was used and its details; every subscriber gets it, in order. A subscriber
    /// that throws is logged and does not stop the caller.
    /// </summary>
    public static class ShenceDataTransfer
    {
        public delegate void TransferDataHandler(string key, Hashtable tableData);

        public static event TransferDataHandler TransferDataEvent;

        /// <summary>Passes the event on; returns false when nobody listens.</summary>
        public static bool TransferData(string key, Hashtable tableData)
        {
            TransferDataHandler handlers = TransferDataEvent;
            if (handlers == null)
            {
                return false;
            }
            foreach (TransferDataHandler h in handlers.GetInvocationList())
            {
                try
                {
                    h(key, tableData ?? new Hashtable());
                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Error("ShenceDataTransfer " + key + ": " + ex.Message);
                }
            }
            return true;
        }
    }
}
