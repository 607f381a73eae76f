/*
 * Lists the screens that make up one combined display and counts them.
 */
using System.Collections.Generic;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>A combined display made of several screens.</summary>
    public class SupperDisplayInfo
    {
        public List<OneScreenInfoOfSupperDisplay> LedScreenInfoList { get; set; } = new List<OneScreenInfoOfSupperDisplay>();

        public int ScreenCount
        {
            // A null list, which the public setter allows, counts as zero screens rather than
            // throwing.
            get { return LedScreenInfoList == null ? 0 : LedScreenInfoList.Count; }
        }
    }
}
