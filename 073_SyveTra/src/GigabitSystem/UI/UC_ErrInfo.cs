using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// The main window's monitoring panel: a status line (monitoring valid or not, faults and
    /// alarms in total, redundancy in use) over the list of faults and alarms per screen. The main
    /// window feeds it with what the monitor program sends (MonitorClient.GetErrorMonitorDataEvent).
    /// </summary>
    public class UC_ErrInfo : UserControl
    {
        private readonly Label _labelStatus;
        private string _noDataText = "No monitoring data.";
        private string _invalidText = "Monitoring data is not valid.";
        private string _normalText = "Normal";
        private string _summaryFormat = "Faults: {0}  Alarms: {1}";
        private string _redundancyFormat = "Redundancy in use: {0}";

        public UC_ErrInfo()
        {
            Name = "UC_ErrInfo";
            OneErrInfoFrm = new Frm_OneErrInfo { Dock = DockStyle.Fill };
            _labelStatus = new Label { Name = "label_status", Dock = DockStyle.Top, Height = 40, Text = _noDataText };
            Controls.Add(OneErrInfoFrm);
            Controls.Add(_labelStatus);
        }

        /// <summary>The list of entries; its click event opens the monitor on that entry.</summary>
        public Frm_OneErrInfo OneErrInfoFrm { get; }

        /// <summary>Text of the status line.</summary>
        public string StatusText => _labelStatus.Text;

        /// <summary>
        /// Shows the monitor's data: only the kinds listed in allTypeInfo (all when it is null),
        /// nothing but a notice when validInfo says the data is not valid. All null clears the panel.
        /// </summary>
        public void UpdateCurErrInfo(List<MonitorErrInfo> faultInfos, List<MonitorErrInfo> alarmInfos, MonitorAllTypeInfo allTypeInfo,
            MonitorIsValidInfo validInfo, Dictionary<string, bool> redundantStateInfoDic)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => UpdateCurErrInfo(faultInfos, alarmInfos, allTypeInfo, validInfo, redundantStateInfoDic)));
                return;
            }
            if (faultInfos == null && alarmInfos == null && validInfo == null)
            {
                OneErrInfoFrm.ShowErrInfo(null, null);
                _labelStatus.Text = _noDataText;
                return;
            }
            if (validInfo != null && !validInfo.IsValid)
            {
                OneErrInfoFrm.ShowErrInfo(null, null);
                _labelStatus.Text = _invalidText;
                return;
            }
            List<MonitorErrInfo> faults = Filter(faultInfos, allTypeInfo);
            List<MonitorErrInfo> alarms = Filter(alarmInfos, allTypeInfo);
            OneErrInfoFrm.ShowErrInfo(faults, alarms);

            int faultCount = faults.Sum(f => f.Count);
            int alarmCount = alarms.Sum(a => a.Count);
            string text = faultCount == 0 && alarmCount == 0 ? _normalText : string.Format(_summaryFormat, faultCount, alarmCount);
            List<string> redundant = redundantStateInfoDic == null ? new List<string>()
                : redundantStateInfoDic.Where(p => p.Value).Select(p => p.Key).ToList();
            if (redundant.Count > 0)
            {
                text += "\n" + string.Format(_redundancyFormat, string.Join(", ", redundant));
            }
            _labelStatus.Text = text;
        }

        /// <summary>Takes the texts of the panel from the monitor-status language table (keys as the control texts).</summary>
        public void UpdateLanguge(Hashtable langTable)
        {
            if (langTable == null)
            {
                return;
            }
            _noDataText = Lookup(langTable, "NoData", _noDataText);
            _invalidText = Lookup(langTable, "Invalid", _invalidText);
            _normalText = Lookup(langTable, "Normal", _normalText);
            _summaryFormat = Lookup(langTable, "Summary", _summaryFormat);
            _redundancyFormat = Lookup(langTable, "Redundancy", _redundancyFormat);
            OneErrInfoFrm.FaultText = Lookup(langTable, "Fault", OneErrInfoFrm.FaultText);
            OneErrInfoFrm.AlarmText = Lookup(langTable, "Alarm", OneErrInfoFrm.AlarmText);
        }

        private static string Lookup(Hashtable table, string key, string fallback)
        {
            return table.ContainsKey(key) && table[key] is string s && s.Length > 0 ? s : fallback;
        }

        private static List<MonitorErrInfo> Filter(List<MonitorErrInfo> infos, MonitorAllTypeInfo allTypeInfo)
        {
            if (infos == null)
            {
                return new List<MonitorErrInfo>();
            }
            if (allTypeInfo == null || allTypeInfo.RefreshTypes == null || allTypeInfo.RefreshTypes.Count == 0)
            {
                return infos.Where(i => i != null).ToList();
            }
            return infos.Where(i => i != null && allTypeInfo.RefreshTypes.Contains(i.Type)).ToList();
        }
    }
}
