using System.Collections.Generic;

namespace CloudBuryPointManager.Command
{
    /// <summary>Operation reports of the main window (same service and form as ShenceDataReport).</summary>
    public static class ShenceCommand
    {
        public static bool SendMessageBySC(string eventName, List<object> data)
        {
            return ShenceDataReport.GetInstance().DataReport(eventName, data);
        }
    }
}
