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
            FillScreenList(displays);
            if (ListScreens.Items.Count > 0)
            {
                ListScreens.Items[0].Selected = true;
            }
        }

        private void ReadSwitch()
        {
            _checkThermal.Enabled = _buttonApply.Enabled = false;
            ReadSelectedScreen(ServerProxy, CapabilityAddr, CapabilityLength, "ReadThermalSwitch", data =>
            {
                TemperatureCalibrationInfo info = new TemperatureCalibrationInfo();
                info.BytesToTemperatureCalibrationInfo(data);
                _lowGrey = (byte)(info.ThermaCalEn & 0x02);
                _checkThermal.Checked = info.IsThermaCalEn;
                _checkThermal.Enabled = _buttonApply.Enabled = true;
            });
        }

        private void SendSwitch()
        {
            byte value = (byte)((_checkThermal.Checked ? 0x51 : 0x50) | _lowGrey);
            ScannerSender.SendAllScannerData(ServerProxy, SelectedScreenScanners(null, false), new WriteDataStruct(SwitchAddr, new[] { value }, "SetThermalSwitch", 1000));
        }
    }
}
