/*
 * Tracks the chosen indexes and derives count-based flags from them; Count treats a null list as
 * zero, so the flags stay false instead of throwing.
 */
using System.Collections.Generic;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models
{
    public class SelectionState
    {
        public List<int> SelectedIndexes { get; set; }

        public SelectionState()
        {
            SelectedIndexes = new List<int>();
        }

        public int Count => SelectedIndexes?.Count ?? 0;
        public bool HasSelection => Count > 0;
        public bool IsSingle => Count == 1;
        public bool IsMultiple => Count > 1;
    }
}
