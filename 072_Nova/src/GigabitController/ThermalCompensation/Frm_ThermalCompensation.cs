using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.DMLayer.Object.TemperatureCalibration;
using Nova.Resource.Language;
using Nova.SILayer.CommunicationProtocol;
using SyveTra.GigabitSystem.Assistant;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;

namespace Nova.GigabitController.ThermalCompensation
{
    /// <summary>
    /// Thermal compensation: lists the screens of every port (or, without those, the selected
    /// port's screens) whose brightness is compensated for cabinet temperature. The chosen
    /// screen's switch is read from its first receiving card's capability block and shown; Apply
    /// writes the switch byte to every card of the screen as 028's SendThermal does (0x51 on,
    /// 0x50 off, the card's low-grey bit 0x02 kept).
    /// </summary>
    public class Frm_ThermalCompensation : ScreenListForm
    {
        /// <summary>The capability block (read whole, as 028 hands it to TemperatureCalibrationInfo) and its switch byte.</summary>
        private const uint CapabilityAddr = ThirdGenerationAddressMappingScanBoard.ScannerCapabilityParamAddr;
        private const int CapabilityLength = ThirdGenerationAddressMappingScanBoard.ScannerCapabilityParamOccupancy;
        private const uint SwitchAddr = CapabilityAddr + TemperatureCalibrationInfo.SwitchOffset;

        private readonly CheckBox _checkThermal;
        private readonly Button _buttonApply;
        private Dictionary<string, List<ILEDDisplayInfo>> _displays;
        private byte _lowGrey;

        public Frm_ThermalCompensation()
            : base("Thermal compensation")
        {
            FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            _checkThermal = new CheckBox { Name = "checkBox_thermal", Text = "Thermal compensation", AutoSize = true, Enabled = false };
            _buttonApply = new Button { Name = "button_apply", Text = "Apply", Width = 80, Enabled = false };
            _buttonApply.Click += (s, e) => SendSwitch();
            bottom.Controls.AddRange(new System.Windows.Forms.Control[] { _checkThermal, _buttonApply });
            Controls.Add(bottom);
            ListScreens.SelectedIndexChanged += (s, e) => ReadSwitch();
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>The screens of the selected port.</summary>
        public List<ILEDDisplayInfo> LEDDisplayInfo { get; set; }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        private void OnLoadJob()
        {
            Dictionary<string, List<ILEDDisplayInfo>> displays = AllCommPortLedDisplayDic;
            if ((displays == null || displays.Count == 0) && LEDDisplayInfo != null)
            {
                displays = new Dictionary<string, List<ILEDDisplayInfo>> { { string.Empty, LEDDisplayInfo } };
            }
            _displays = displays;
            FillScreenList(displays);
            if (ListScreens.Items.Count > 0)
            {
                ListScreens.Items[0].Selected = true;
            }
        }

        /// <summary>The screen of a row: its port and its place in that port's list (the row's screen number).</summary>
        private ILEDDisplayInfo ScreenOf(ListViewItem item)
        {
            return _displays[item.Text][int.Parse(item.SubItems[1].Text) - 1];
        }

        private void ReadSwitch()
        {
            _checkThermal.Enabled = _buttonApply.Enabled = false;
            if (ListScreens.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = ListScreens.SelectedItems[0];
            List<ScannerAddr> scanners = ScreenScanners.GetScreenAllPort(item.Text, ScreenOf(item), null, true);
            ScannerReader.ReadAllScannerData(ServerProxy, scanners, new ReadDataStruct(CapabilityAddr, CapabilityLength, "ReadThermalSwitch", 1000)).Then(res =>
            {
                Nova.Message.Common.PackageRequestReadData read = res.Find(r => r.Data != null && r.Data.Length == CapabilityLength);
                if (read == null || IsDisposed)
                {
                    return;
                }
                TemperatureCalibrationInfo info = new TemperatureCalibrationInfo();
                info.BytesToTemperatureCalibrationInfo(read.Data);
                BeginInvoke((Action)(() =>
                {
                    _lowGrey = (byte)(info.ThermaCalEn & 0x02);
                    _checkThermal.Checked = info.IsThermaCalEn;
                    _checkThermal.Enabled = _buttonApply.Enabled = item.Selected;
                }));
            });
        }

        private void SendSwitch()
        {
            ListViewItem item = ListScreens.SelectedItems[0];
            byte value = (byte)((_checkThermal.Checked ? 0x51 : 0x50) | _lowGrey);
            List<ScannerAddr> scanners = ScreenScanners.GetScreenAllPort(item.Text, ScreenOf(item), null, false);
            ScannerSender.SendAllScannerData(ServerProxy, scanners, new WriteDataStruct(SwitchAddr, new[] { value }, "SetThermalSwitch", 1000));
        }
    }
}
