/*
 * Checks the two halves of usage reporting. ShenceDataTransfer.TransferData raises a static event
 * that delivers each event to every subscriber, even when one throws. ShenceDataReport turns an
 * event into JSON and refuses to send when no service is set.
 */
using System.Collections;
using System.Collections.Generic;
using CloudBuryPointManager;
using Newtonsoft.Json.Linq;
using SyveTra.GigabitSystem.CloudServerManager;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// Usage events: windows hand them to the main window through ShenceDataTransfer, which sends
    /// them as JSON reports; no analytics service is set here, so nothing leaves the machine.
    /// </summary>
    [Collection("Controls and watchers")]
    public class UsageReportTests
    {
        [Fact]
        public void EventsReachEverySubscriberEvenAfterOneThrows()
        {
            List<string> got = new List<string>();
            ShenceDataTransfer.TransferDataHandler bad = (k, t) => throw new System.InvalidOperationException("x");
            // The throwing handler is added first, so the working one only runs if TransferData
            // goes on past the exception.
            ShenceDataTransfer.TransferDataHandler good = (k, t) => got.Add(k + ":" + t.Count);
            ShenceDataTransfer.TransferDataEvent += bad;
            ShenceDataTransfer.TransferDataEvent += good;
            try
            {
                // TransferData still returns true although a handler threw.
                Assert.True(ShenceDataTransfer.TransferData("Brightness", new Hashtable { { "value", 50 } }));
                // A null table reaches the handlers as an empty one, which is why the result is
                // "Monitor:0" rather than a NullReferenceException.
                Assert.True(ShenceDataTransfer.TransferData("Monitor", null));
            }
            finally
            {
                // The event is static, so both handlers are removed in finally, or they would
                // receive events raised by later tests.
                ShenceDataTransfer.TransferDataEvent -= bad;
                ShenceDataTransfer.TransferDataEvent -= good;
            }
            Assert.Equal(new[] { "Brightness:1", "Monitor:0" }, got);
        }

        [Fact]
        public void ReportsAreJsonAndNotSentWithoutAService()
        {
            // ToJson puts the event name under "event" and the object list under "properties",
            // with the object's properties as fields.
            JObject body = JObject.Parse(ShenceDataReport.ToJson("lct_start", new List<object> { new FixedConfig { MacVar = "00:11", ResultVar = "ok" } }));
            Assert.Equal("lct_start", (string)body["event"]);
            Assert.Equal("00:11", (string)body["properties"][0]["MacVar"]);
            // DataReport returns false without sending anything.
            Assert.False(ShenceDataReport.GetInstance().DataReport("lct_start", null));
        }
    }
}
