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
    /// Picture pre-store: lists the screens of every port and the pre-store settings of the program
    /// configuration (one line each).
    /// </summary>
    public class FrmStoreSetting : ScreenListForm
    {
        private readonly ListBox _listSettings;

        public FrmStoreSetting()
            : base("Picture pre-store")
        {
            _listSettings = new ListBox { Name = "listBox_settings", Dock = DockStyle.Bottom, Height = 100 };
            Controls.Add(_listSettings);
            Load += (s, e) => OnLoadJob();
        }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        /// <summary>The pre-store settings of the program configuration, by key.</summary>
        public Dictionary<string, PicturePrestoreConfig> PicturePrestoreConfigDict { get; set; }

        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        public bool IsDemoMode { get; set; }

        /// <summary>Nothing is being stored: the window may be closed.</summary>
        public bool IsAllowCloseWin
        {
            get { return true; }
        }

        private void OnLoadJob()
        {
            FillScreenList(AllCommPortLedDisplayDic);
            _listSettings.Items.Clear();
            if (PicturePrestoreConfigDict != null)
            {
                foreach (string key in PicturePrestoreConfigDict.Keys)
                {
                    _listSettings.Items.Add(key);
                }
            }
        }
    }
}
