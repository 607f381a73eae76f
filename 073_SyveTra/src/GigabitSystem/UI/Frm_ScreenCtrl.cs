using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Assistant;
using SyveTra.GigabitSystem.Common;
using Nova.Resource.Language;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Picture control of the physical displays: lists every screen of each physical display (port,
    /// type, receiving cards, position) the main window hands over and shows the selected screen
    /// normal, black, frozen or with a test pattern, as 028's ProtocolLibV3Command writes them
    /// (0x02000100 black, 0x02000101 test pattern, 0x02000102 freeze); ReLoadUI shows the current
    /// list again.
    /// </summary>
    public class Frm_ScreenCtrl : ScreenListForm
    {
        private const uint BLACK_ADDR = 0x02000100;
        private const uint TEST_FRAME_ADDR = 0x02000101;
        private const uint LOCK_ADDR = 0x02000102;

        /// <summary>SendTestFrame's patterns: white, red, green, blue fields, grey scales, dots.</summary>
        private static readonly byte[] TestPatterns = { 1, 2, 3, 4, 16, 17, 18, 19, 20, 21, 22, 23, 24, 25 };

        private readonly ILCTServerBaseProxy _proxy;
        private readonly NSCardType _hwCardType;
        private readonly List<PhysicalDisplayInfo> _physicalDisplayInfoList;
        private readonly Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic;
        private readonly RadioButton _radioNormal = new RadioButton { Name = "radioButton_normal", Text = "Normal", AutoSize = true, Checked = true };
        private readonly RadioButton _radioBlack = new RadioButton { Name = "radioButton_black", Text = "Black", AutoSize = true };
        private readonly RadioButton _radioFreeze = new RadioButton { Name = "radioButton_freeze", Text = "Freeze", AutoSize = true };
        private readonly RadioButton _radioTest = new RadioButton { Name = "radioButton_test", Text = "Test pattern", AutoSize = true };
        private readonly ComboBox _comboPattern = new ComboBox { Name = "comboBox_pattern", DropDownStyle = ComboBoxStyle.DropDownList, Width = 60 };

        public Frm_ScreenCtrl(ILCTServerBaseProxy proxy, NSCardType hwCardType, List<PhysicalDisplayInfo> physicalDisplayInfoList, Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic)
            : base("Picture control")
        {
            _proxy = proxy;
            _hwCardType = hwCardType;
            _physicalDisplayInfoList = physicalDisplayInfoList;
            _senderRedundancyDic = senderRedundancyDic;
            PhysicalDisplayInfoList = physicalDisplayInfoList;
            foreach (byte pattern in TestPatterns)
            {
                _comboPattern.Items.Add(pattern);
            }
            _comboPattern.SelectedIndex = 0;
            Button apply = new Button { Name = "button_apply", Text = "Apply" };
            apply.Click += (s, e) => Apply();
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            panel.Controls.AddRange(new System.Windows.Forms.Control[] { _radioNormal, _radioBlack, _radioFreeze, _radioTest, _comboPattern, apply });
            Controls.Add(panel);
            ListScreens.SelectedIndexChanged += (s, e) => ReadState();
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>The physical displays shown; the main window replaces it when the screens change.</summary>
        public List<PhysicalDisplayInfo> PhysicalDisplayInfoList { get; set; }

        /// <summary>Shows PhysicalDisplayInfoList again.</summary>
        public void ReLoadUI()
        {
            FillScreenList(ScreensOf(PhysicalDisplayInfoList));
            if (ListScreens.Items.Count > 0)
            {
                ListScreens.Items[0].Selected = true;
            }
        }

        private void OnLoadJob()
        {
            ReLoadUI();
        }

        /// <summary>Shows the selected screen's state from its three bytes at 0x02000100.</summary>
        private void ReadState()
        {
            ReadSelectedScreen(_proxy, BLACK_ADDR, 3, "ReadScreenCtrl", data =>
            {
                int pattern = Array.IndexOf(TestPatterns, data[1]);
                _radioBlack.Checked = data[0] == 0xFF;
                _radioFreeze.Checked = data[0] != 0xFF && data[2] == 0xFF;
                _radioTest.Checked = data[0] != 0xFF && data[2] != 0xFF && pattern >= 0;
                _radioNormal.Checked = !_radioBlack.Checked && !_radioFreeze.Checked && !_radioTest.Checked;
                if (pattern >= 0)
                {
                    _comboPattern.SelectedIndex = pattern;
                }
            });
        }

        /// <summary>
        /// Normal clears the black, test pattern and freeze bytes (SendBlackTestFrame(false),
        /// SendNomalTestFrame, SendLockTestFrame(false)); black, freeze and a test pattern each
        /// write their own byte (0xFF, 0xFF, the pattern), as SendBlackTestFrame, SendLockTestFrame
        /// and SendTestFrame do.
        /// </summary>
        private void Apply()
        {
            List<ScannerAddr> scanners = SelectedScreenScanners(_senderRedundancyDic, false);
            if (_radioNormal.Checked)
            {
                Send(scanners, BLACK_ADDR, 0);
                Send(scanners, TEST_FRAME_ADDR, 0);
                Send(scanners, LOCK_ADDR, 0);
            }
            else if (_radioBlack.Checked)
            {
                Send(scanners, BLACK_ADDR, 0xFF);
            }
            else if (_radioFreeze.Checked)
            {
                Send(scanners, LOCK_ADDR, 0xFF);
            }
            else
            {
                Send(scanners, TEST_FRAME_ADDR, (byte)_comboPattern.SelectedItem);
            }
        }

        private void Send(List<ScannerAddr> scanners, uint address, byte value)
        {
            ScannerSender.SendAllScannerData(_proxy, scanners, new WriteDataStruct(address, new[] { value }, "ScreenCtrl", 1000));
        }
    }
}
