using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Nova.Lct.Framework.Common.Config;
using SyveTra.GigabitSystem.Log;

namespace CloudBuryPointManager
{
    /// <summary>
    /// Sends usage reports (an event name and its property objects, as JSON) to the analytics
    /// service named by the setting "ShenceServerUrl". Without that setting, or when the service
    /// cannot be reached, the report is dropped (logged); reporting never disturbs the caller.
    /// </summary>
    public class ShenceDataReport
    {
        private static readonly ShenceDataReport TheInstance = new ShenceDataReport();

        public static ShenceDataReport GetInstance() => TheInstance;

        /// <summary>The JSON body a report is sent as: {"event": name, "properties": [...]}.</summary>
        public static string ToJson(string eventName, List<object> data)
        {
            return JsonConvert.SerializeObject(new { @event = eventName, properties = data ?? new List<object>() });
        }

        /// <summary>Queues the report on the thread pool; returns false when it is not sent at all (no service set).</summary>
        public bool DataReport(string eventName, List<object> data)
        {
            string url = Config.GetSetting("ShenceServerUrl");
            if (string.IsNullOrEmpty(url))
            {
                SystemLogCtrl.Debug("ShenceDataReport " + eventName + ": no analytics service set, not sent.");
                return false;
            }
            string body = ToJson(eventName, data);
            System.Threading.ThreadPool.QueueUserWorkItem(_ =>
            {
                try
                {
                    using (System.Net.WebClient client = new System.Net.WebClient())
                    {
                        client.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                        client.Encoding = System.Text.Encoding.UTF8;
                        client.UploadString(url, "POST", body);
                    }
                }
                catch (Exception ex)
                {
                    SystemLogCtrl.Info("ShenceDataReport " + eventName + " not sent: " + ex.Message);
                }
            });
            return true;
        }
    }
}
