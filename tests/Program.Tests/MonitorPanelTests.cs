/*
 * Feeds UC_ErrInfo the monitor program's JSON and checks which entries and which status text it
 * shows. Feed deserializes the JSON into LCTMainMonitorData, and it converts RefreshTypeInfo and
 * ValidInfo through a JSON round trip into the types UpdateCurErrInfo takes. The tests then read
 * OneErrInfoFrm and StatusText.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Nova.Monitoring.Common;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The main window's monitoring panel, fed with the JSON the monitor program sends, as
    /// FormMain.TestToolAndMonitor parses it.
    /// </summary>
    [Collection("Controls and watchers")]
    public class MonitorPanelTests
    {
        /// <summary>
        /// Faults are 3 on a receiving card and 1 on a fan (type 5). Alarms are 0 on a receiving
        /// card and 2 for temperature (type 7). Only types 2 and 7 are refreshed. COM3 is redundant
        /// and COM4 is not.
        /// </summary>
        private const string MonitorJson = @"{
            ""FaultMonitorInfos"": [ { ""DisplayName"": ""COM3-1"", ""Type"": 2, ""TypeName"": ""Receiving card"", ""Count"": 3 },
                                     { ""DisplayName"": ""COM3-2"", ""Type"": 5, ""TypeName"": ""Fan"", ""Count"": 1 } ],
            ""AlarmMonitorInfos"": [ { ""DisplayName"": ""COM3-1"", ""Type"": 2, ""TypeName"": ""Receiving card"", ""Count"": 0 },
                                     { ""DisplayName"": ""COM3-1"", ""Type"": 7, ""TypeName"": ""Temperature"", ""Count"": 2 } ],
            ""RefreshTypeInfo"": { ""RefreshTypes"": [ 2, 7 ] },
            ""ValidInfo"": { ""IsValid"": true },
            ""RedundantStateInfoDic"": { ""COM3"": true, ""COM4"": false } }";

        private static (UC_ErrInfo panel, LCTMainMonitorData data) Feed(string json)
        {
            LCTMainMonitorData data = JsonConvert.DeserializeObject<LCTMainMonitorData>(json);
            MonitorAllTypeInfo types = JsonConvert.DeserializeObject<MonitorAllTypeInfo>(JsonConvert.SerializeObject(data.RefreshTypeInfo));
            MonitorIsValidInfo valid = JsonConvert.DeserializeObject<MonitorIsValidInfo>(JsonConvert.SerializeObject(data.ValidInfo));
            UC_ErrInfo panel = new UC_ErrInfo();
            panel.UpdateCurErrInfo(data.FaultMonitorInfos, data.AlarmMonitorInfos, types, valid, data.RedundantStateInfoDic);
            return (panel, data);
        }

        [Fact]
        public void ShowsOnlyRefreshedKindsWithCountsAndRedundancy()
        {
            var (panel, _) = Feed(MonitorJson);
            // The fan (type 5) is not refreshed, the zero-count alarm is left out.
            Assert.Equal(2, panel.OneErrInfoFrm.Count);
            // Faults 3, the fan's 1 left out because type 5 is not refreshed; alarms 0 + 2 = 2.
            Assert.Contains("Faults: 3  Alarms: 2", panel.StatusText);
            Assert.Contains("COM3", panel.StatusText);
            // COM4 maps to false in RedundantStateInfoDic, so it is not listed.
            Assert.DoesNotContain("COM4", panel.StatusText);
        }

        [Fact]
        public void ClickingAnEntryNamesTheScreenAndTheMonitorView()
        {
            var (panel, _) = Feed(MonitorJson);
            string name = null;
            MonitorDisplayType type = default(MonitorDisplayType);
            panel.OneErrInfoFrm.ClickFaultOrAlarmInfoEvent += (n, t) => { name = n; type = t; };
            // Index 1 is the second entry, the temperature alarm on COM3-1, type 7.
            panel.OneErrInfoFrm.ClickEntry(1);
            Assert.Equal("COM3-1", name);
            Assert.Equal(7, (int)type);
        }

        [Fact]
        public void InvalidOrMissingDataClearsThePanel()
        {
            var (panel, data) = Feed(MonitorJson);
            // Invalid data clears the panel even though fault and alarm lists are still passed.
            panel.UpdateCurErrInfo(data.FaultMonitorInfos, data.AlarmMonitorInfos, null, new MonitorIsValidInfo { IsValid = false }, null);
            Assert.Equal(0, panel.OneErrInfoFrm.Count);
            Assert.Equal("Monitoring data is not valid.", panel.StatusText);
            // All-null input gives a different message from invalid data.
            panel.UpdateCurErrInfo(null, null, null, null, null);
            Assert.Equal(0, panel.OneErrInfoFrm.Count);
            Assert.Equal("No monitoring data.", panel.StatusText);
        }
    }
}
