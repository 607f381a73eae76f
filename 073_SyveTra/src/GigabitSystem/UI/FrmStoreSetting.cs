using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Assistant;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Picture pre-store: lists the screens of every port and the pre-store settings of the program
    /// configuration (one line each), and sets which picture the selected screen shows at its
    /// byte 0x02000053 with 028's bits (ReceiverCardOperate.Scanboard02Data): PictureStatus in
    /// bits 0-1, NoDviPictureStatus (no DVI source) in bits 2-3, values 0-3; the other bits stay as
    /// read. Storing a picture into the cards has no means here (ProtocolLibV3Command.SendPreImage
    /// answers notSupport).
    /// </summary>
    public class FrmStoreSetting : ScreenListForm
    {
        private const uint PICTURE_STATUS_ADDR = 0x02000053;

        private readonly ListBox _listSettings;
        private readonly ComboBox _comboPicture = new ComboBox { Name = "comboBox_picture", DropDownStyle = ComboBoxStyle.DropDownList, Width = 50 };
        private readonly ComboBox _comboNoDviPicture = new ComboBox { Name = "comboBox_noDviPicture", DropDownStyle = ComboBoxStyle.DropDownList, Width = 50 };
        private byte _statusByte;

        public FrmStoreSetting()
            : base("Picture pre-store")
        {
            _listSettings = new ListBox { Name = "listBox_settings", Dock = DockStyle.Bottom, Height = 100 };
            Controls.Add(_listSettings);
            foreach (ComboBox combo in new[] { _comboPicture, _comboNoDviPicture })
            {
                combo.Items.AddRange(new object[] { 0, 1, 2, 3 });
                combo.SelectedIndex = 0;
            }
            Button apply = new Button { Name = "button_apply", Text = "Apply" };
            apply.Click += (s, e) => Apply();
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            panel.Controls.AddRange(new System.Windows.Forms.Control[] { new Label { Text = "Picture", AutoSize = true }, _comboPicture, new Label { Text = "Without DVI", AutoSize = true }, _comboNoDviPicture, apply });
            Controls.Add(panel);
            ListScreens.SelectedIndexChanged += (s, e) => ReadSelectedScreen(ServerProxy, PICTURE_STATUS_ADDR, 1, "ReadPictureStatus", data =>
            {
                _statusByte = data[0];
                _comboPicture.SelectedIndex = _statusByte & 0x03;
                _comboNoDviPicture.SelectedIndex = (_statusByte >> 2) & 0x03;
            });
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
            if (ListScreens.Items.Count > 0)
            {
                ListScreens.Items[0].Selected = true;
            }
            _listSettings.Items.Clear();
            if (PicturePrestoreConfigDict != null)
            {
                foreach (string key in PicturePrestoreConfigDict.Keys)
                {
                    _listSettings.Items.Add(key);
                }
            }
        }

        private void Apply()
        {
            byte value = (byte)((_statusByte & 0xF0) | _comboPicture.SelectedIndex | (_comboNoDviPicture.SelectedIndex << 2));
            ScannerSender.SendAllScannerData(ServerProxy, SelectedScreenScanners(null, false), new WriteDataStruct(PICTURE_STATUS_ADDR, new[] { value }, "SetPictureStatus", 1000)).Then(res =>
            {
                if (res.Count > 0 && res.All(r => r))
                {
                    _statusByte = value;
                }
            });
        }
    }
}
