using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// The list of the UC_ErrInfo panel: one line per screen and monitored item with its fault or
    /// alarm count; clicking a line raises ClickFaultOrAlarmInfoEvent with the screen and the view.
    /// </summary>
    public class Frm_OneErrInfo : UserControl
    {
        private readonly ListView _list;

        public Frm_OneErrInfo()
        {
            _list = new ListView { Name = "listView_errInfo", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, MultiSelect = false };
            _list.Columns.Add("Screen", 120);
            _list.Columns.Add("Item", 120);
            _list.Columns.Add("Kind", 70);
            _list.Columns.Add("Count", 60);
            _list.ItemActivate += (s, e) => OnItemClick();
            _list.Click += (s, e) => OnItemClick();
            Controls.Add(_list);
        }

        public event ClickFaultOrAlarmInfoEventHandler ClickFaultOrAlarmInfoEvent;

        /// <summary>Text of "fault" and "alarm" in the list.</summary>
        public string FaultText { get; set; } = "Fault";

        public string AlarmText { get; set; } = "Alarm";

        /// <summary>The entries shown, faults first.</summary>
        public int Count => _list.Items.Count;

        /// <summary>Replaces the entries by the faults and alarms given (entries without count are left out).</summary>
        public void ShowErrInfo(IEnumerable<MonitorErrInfo> faults, IEnumerable<MonitorErrInfo> alarms)
        {
            _list.BeginUpdate();
            _list.Items.Clear();
            Add(faults, FaultText, Color.Red);
            Add(alarms, AlarmText, Color.DarkOrange);
            _list.EndUpdate();
        }

        /// <summary>Raises the click event for the entry at the index (as a click on that line does).</summary>
        public void ClickEntry(int index)
        {
            if (index < 0 || index >= _list.Items.Count)
            {
                return;
            }
            MonitorErrInfo info = (MonitorErrInfo)_list.Items[index].Tag;
            ClickFaultOrAlarmInfoEvent?.Invoke(info.DisplayName, info.Type);
        }

        private void Add(IEnumerable<MonitorErrInfo> infos, string kind, Color color)
        {
            if (infos == null)
            {
                return;
            }
            foreach (MonitorErrInfo info in infos)
            {
                if (info == null || info.Count <= 0)
                {
                    continue;
                }
                ListViewItem item = new ListViewItem(new[] { info.DisplayName ?? string.Empty, string.IsNullOrEmpty(info.TypeName) ? info.Type.ToString() : info.TypeName, kind, info.Count.ToString() })
                {
                    ForeColor = color,
                    Tag = info
                };
                _list.Items.Add(item);
            }
        }

        private void OnItemClick()
        {
            if (_list.SelectedIndices.Count > 0)
            {
                ClickEntry(_list.SelectedIndices[0]);
            }
        }
    }
}
