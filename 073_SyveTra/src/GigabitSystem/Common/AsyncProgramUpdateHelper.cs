using System;
using System.Collections.Generic;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// The asynchronous devices (by the serial number of their first sending card) whose
    /// receiving-card programs are being updated, so that other jobs (monitoring, status
    /// polling) can leave them alone until the update has ended.
    /// </summary>
    public static class AsyncProgramUpdateHelper
    {
        private static readonly HashSet<string> _updating = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public static void StartScanBoardProgramUpdate(string senderSN)
        {
            if (string.IsNullOrEmpty(senderSN))
            {
                return;
            }
            lock (_updating)
            {
                _updating.Add(senderSN);
            }
        }

        public static void EndScanBoardProgramUpdate(string senderSN)
        {
            if (string.IsNullOrEmpty(senderSN))
            {
                return;
            }
            lock (_updating)
            {
                _updating.Remove(senderSN);
            }
        }

        /// <summary>Whether the device with this sending card serial number is being updated.</summary>
        public static bool IsScanBoardProgramUpdating(string senderSN)
        {
            lock (_updating)
            {
                return !string.IsNullOrEmpty(senderSN) && _updating.Contains(senderSN);
            }
        }
    }
}
