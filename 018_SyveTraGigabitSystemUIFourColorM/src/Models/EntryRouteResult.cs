/*
 * Carries the outcome of entry routing: a route kind, an error message and the screens found, with
 * Fail as the shortcut for a failed result.
 */
using System.Collections.Generic;

namespace SyveTra.GigabitSystem.UI.FourColorMultiBatch.Models
{
    public class EntryRouteResult
    {
        public EntryRouteKind RouteKind { get; set; }

        public string ErrorMessage { get; set; }

        public List<ScreenCapabilityInfo> Screens { get; set; }

        public EntryRouteResult()
        {
            // Screens starts empty so callers can enumerate it without a null check.
            Screens = new List<ScreenCapabilityInfo>();
        }

        public static EntryRouteResult Fail(string message)
        {
            return new EntryRouteResult
            {
                RouteKind = EntryRouteKind.Failed,
                ErrorMessage = message
            };
        }
    }
}
