/*
 * Reads and writes module voltage detection and threshold bytes in the receiving cards' software
 * space for the sending-card port chosen in the base grid. Selecting a row runs Read, which
 * disables Save and asynchronously reads the software space of card (port, 0, 0, 0). Its callback
 * marshals to the UI thread with BeginInvoke, where ShowThreshold decodes the bytes into two check
 * boxes and six numeric fields. ShowThreshold enables Save only when the data belongs to the port
 * still selected. Save encodes the fields and sends two writes under the selected port's broadcast
 * address: one byte at 333 and seven bytes from 342.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Nova.DMLayer.Object.ScanBoard.Mode;
using Nova.GigabitController;
using Nova.SILayer.CommunicationProtocol;
using SyveTra.GigabitSystem.Assistant;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Voltage detection settings: lists the sending cards of the device service in the context,
    /// the selected port marked. The chosen sending card's first receiving card's software space
    /// is read and its module voltage detection (byte 333) and thresholds (byte 342 = 5 on, 343-348)
    /// shown as 028's CovertOperate writes and ProtocolLibV3ReadCommand reads them; Save writes
    /// those bytes back to every receiving card of the sending card.
    /// </summary>
    public class Frm_VoltageDetectionSet : SenderListForm
    {
        private const int VoltageSupportOffset = 333;
        private const int ThresholdOffset = 342;
        /// <summary>
        /// Value written for a switch that is on; Save writes 0 for off. When reading, any value
        /// other than 5 shows the box unchecked.
        /// </summary>
        private const byte On = 5;

        private readonly VoltageDetectionContext _context;
        private readonly CheckBox _checkVoltage;
        private readonly CheckBox _checkThreshold;
        /// <summary>
        /// Fixed order: indexes 0-1 are voltages and 2-5 are temperatures. The constructor,
        /// ShowThreshold and Save all index by it.
        /// </summary>
        private readonly NumericUpDown[] _values = new NumericUpDown[6];
        private readonly Button _buttonSave;

        public Frm_VoltageDetectionSet(VoltageDetectionContext context)
            : base("Voltage detection", null, 640, 480)
        {
            _context = context;
            FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 96 };
            _checkVoltage = new CheckBox { Name = "checkBox_voltage", Text = "Module voltage detection", AutoSize = true };
            _checkThreshold = new CheckBox { Name = "checkBox_threshold", Text = "Module thresholds", AutoSize = true };
            bottom.Controls.Add(_checkVoltage);
            bottom.Controls.Add(_checkThreshold);
            // Each string serves as both the field's control-name suffix and its visible label.
            string[] names = { "VoltageFaultMin", "VoltageFaultMax", "TempFaultMin", "TempFaultMax", "TempWarnMin", "TempWarnMax" };
            for (int i = 0; i < _values.Length; i++)
            {
                // Voltages in tenths of a volt up to 25.5 V; temperatures -127..127 °C.
                _values[i] = i < 2
                    ? new NumericUpDown { Name = "numericUpDown_" + names[i], DecimalPlaces = 1, Increment = 0.1M, Maximum = 25.5M, Width = 60 }
                    : new NumericUpDown { Name = "numericUpDown_" + names[i], Minimum = -127, Maximum = 127, Width = 60 };
                bottom.Controls.Add(new Label { Text = names[i], AutoSize = true });
                bottom.Controls.Add(_values[i]);
            }
            // Starts disabled and is only enabled by ShowThreshold, so saving is not offered
            // before values were loaded for a port.
            _buttonSave = new Button { Name = "button_save", Text = "Save", Width = 80, Enabled = false };
            _buttonSave.Click += (s, e) => Save();
            bottom.Controls.Add(_buttonSave);
            Controls.Add(bottom);
            // Every selection change starts a new read, including the changes OnLoadJob makes
            // while marking the port's row.
            GridSenders.SelectionChanged += (s, e) => Read();
        }

        protected override void OnLoadJob()
        {
            // A null context passes a null proxy to FillSenderList.
            FillSenderList(_context == null ? null : _context.ServerProxy);
            if (_context != null && !string.IsNullOrEmpty(_context.SelectedPortName))
            {
                foreach (DataGridViewRow row in GridSenders.Rows)
                {
                    // Rows whose first cell does not equal the port name are deselected.
                    row.Selected = Equals(row.Cells[0].Value, _context.SelectedPortName);
                }
            }
        }

        private string SelectedPort
        {
            // Takes the row of the first selected cell and reads its first column. Null when
            // nothing is selected or that cell does not hold a string.
            get { return GridSenders.SelectedCells.Count == 0 ? null : GridSenders.Rows[GridSenders.SelectedCells[0].RowIndex].Cells[0].Value as string; }
        }

        private void Read()
        {
            // Disabled first so a Save enabled for the previous port does not outlive a new
            // selection whose read fails.
            _buttonSave.Enabled = false;
            string port = SelectedPort;
            if (port == null || _context == null || Disposing)
            {
                return;
            }
            // The first receiving card of the sending card's first output port.
            List<ScannerAddr> card = new List<ScannerAddr> { new ScannerAddr(port, 0, 0, 0) };
            // Reads the whole software space in one request, and the continuation may run off the
            // UI thread.
            ScannerReader.ReadAllScannerData(_context.ServerProxy, card, new ReadDataStruct(ThirdGenerationAddressMappingScanBoard.SoftWareSpaceAddr, ThirdGenerationAddressMappingScanBoard.SoftWareSpaceOccupancy, "ReadModuleThreshold", 1000)).Then(res =>
            {
                byte[] data = res.Count == 0 ? null : res[0].Data;
                // An empty result, a missing buffer or one of another length is dropped, which
                // also keeps the fixed offsets below inside the array. A closed form is skipped
                // because BeginInvoke needs a live handle.
                if (data == null || data.Length != ThirdGenerationAddressMappingScanBoard.SoftWareSpaceOccupancy || !IsHandleCreated || IsDisposed)
                {
                    return;
                }
                // The port the read was made for travels along so ShowThreshold can tell whether
                // the selection changed meanwhile.
                BeginInvoke((Action)(() => ShowThreshold(data, port)));
            });
        }

        private void ShowThreshold(byte[] data, string port)
        {
            _checkVoltage.Checked = data[VoltageSupportOffset] == On;
            _checkThreshold.Checked = data[ThresholdOffset] == On;
            // As ProtocolLibV3ReadCommand reads them: tenths of a volt, sign (128) and magnitude.
            ModuleThreshodeParam threshold = new ModuleThreshodeParam
            {
                VoltageFaultMinVal = (double)(data[343] / 10.0M),
                VoltageFaultMaxVal = (double)(data[344] / 10.0M),
                TempFaultMinVal = data[345] >= 128 ? (int)-(data[345] - 128) : data[345],
                TempFaultMaxVal = data[346] >= 128 ? (int)-(data[346] - 128) : data[346],
                TempWarnMinVal = data[347] >= 128 ? (int)-(data[347] - 128) : data[347],
                TempWarnMaxVal = data[348] >= 128 ? (int)-(data[348] - 128) : data[348],
            };
            // Worked example: byte 343 = 125 gives 12.5 V; byte 345 = 138 gives -(138 - 128) = -10
            // °C, while 100 gives 100 °C.
            decimal[] values = { (decimal)threshold.VoltageFaultMinVal, (decimal)threshold.VoltageFaultMaxVal, threshold.TempFaultMinVal, threshold.TempFaultMaxVal, threshold.TempWarnMinVal, threshold.TempWarnMaxVal };
            for (int i = 0; i < values.Length; i++)
            {
                // Clamped into each field's Minimum..Maximum because NumericUpDown.Value rejects
                // values outside that range.
                _values[i].Value = Math.Max(_values[i].Minimum, Math.Min(_values[i].Maximum, values[i]));
            }
            // A reply for a port that is no longer selected fills the fields but leaves Save
            // disabled.
            _buttonSave.Enabled = port == SelectedPort;
        }

        private void Save()
        {
            ModuleThreshodeParam threshold = new ModuleThreshodeParam
            {
                VoltageFaultMinVal = (double)_values[0].Value,
                VoltageFaultMaxVal = (double)_values[1].Value,
                TempFaultMinVal = (int)_values[2].Value,
                TempFaultMaxVal = (int)_values[3].Value,
                TempWarnMinVal = (int)_values[4].Value,
                TempWarnMaxVal = (int)_values[5].Value,
            };
            // As CovertOperate writes them: byte 342 the switch, then 343-348.
            byte[] thresholdData =
            {
                _checkThreshold.Checked ? On : (byte)0,
                (byte)((threshold.VoltageFaultMinVal) * 10),
                (byte)(threshold.VoltageFaultMaxVal * 10),
                (byte)(threshold.TempFaultMinVal < 0 ? 0 - threshold.TempFaultMinVal + 128 : threshold.TempFaultMinVal),
                (byte)(threshold.TempFaultMaxVal < 0 ? 0 - threshold.TempFaultMaxVal + 128 : threshold.TempFaultMaxVal),
                (byte)(threshold.TempWarnMinVal < 0 ? 0 - threshold.TempWarnMinVal + 128 : threshold.TempWarnMinVal),
                (byte)(threshold.TempWarnMaxVal < 0 ? 0 - threshold.TempWarnMaxVal + 128 : threshold.TempWarnMaxVal),
            };
            // Only these bytes: the rest of each card's software space (its cabinet) stays its own.
            List<ScannerAddr> cards = new List<ScannerAddr> { new ScannerAddr(SelectedPort, SystemAddress.SENDER_BROADCAST_ADDRESS, SystemAddress.PORT_BROADCAST_ADDRESS, SystemAddress.SCANBOARD_BROADCAST_ADDRESS) };
            // Each offset is added to the software space's base address, so each write touches
            // only its own bytes.
            uint space = ThirdGenerationAddressMappingScanBoard.SoftWareSpaceAddr;
            // Bytes 334-341 lie between the two writes and are not written.
            ScannerSender.SendAllScannerData(_context.ServerProxy, cards, new WriteDataStruct(space + VoltageSupportOffset, new[] { _checkVoltage.Checked ? On : (byte)0 }, "SetModuleVoltage", 1000));
            // Worked example: thresholds on with 11.0 V, 13.5 V, -20, 80, -10 and 60 gives bytes
            // 5, 110, 135, 148, 80, 138, 60.
            ScannerSender.SendAllScannerData(_context.ServerProxy, cards, new WriteDataStruct(space + ThresholdOffset, thresholdData, "SetModuleThreshold", 1000));
        }
    }
}
