using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Combined displays: lists the screens of every port and, below, the combined (super) displays
    /// with the number of screens each joins, and the serial number of each port's sending card.
    /// </summary>
    public class Frm_ConfigCombineDisplay : ScreenListForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;
        private readonly List<SupperDisplayInfo> _supperDisplayInfoList;
        private readonly Dictionary<string, string> _commPortSNDic;
        private readonly ListBox _listCombined;

        public Frm_ConfigCombineDisplay(ILCTServerBaseProxy proxy, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic, List<SupperDisplayInfo> supperDisplayInfoList, Dictionary<string, string> commPortSNDic)
            : base("Combined displays", 680, 460)
        {
            _proxy = proxy;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            _supperDisplayInfoList = supperDisplayInfoList;
            _commPortSNDic = commPortSNDic;

            _listCombined = new ListBox { Name = "listBox_combined", Dock = DockStyle.Bottom, Height = 110 };
            Controls.Add(_listCombined);
            Load += (s, e) => OnLoadJob();
        }

        private void OnLoadJob()
        {
            FillScreenList(_allCommPortLedDisplayDic);
            _listCombined.Items.Clear();
            if (_commPortSNDic != null)
            {
                foreach (KeyValuePair<string, string> port in _commPortSNDic)
                {
                    _listCombined.Items.Add(string.Format("{0}: SN {1}", port.Key, port.Value));
                }
            }
            if (_supperDisplayInfoList != null)
            {
                for (int i = 0; i < _supperDisplayInfoList.Count; i++)
                {
                    SupperDisplayInfo combined = _supperDisplayInfoList[i];
                    _listCombined.Items.Add(string.Format("Combined display {0}: {1} screens", i + 1, combined == null ? 0 : combined.ScreenCount));
                }
            }
        }
    }
}
