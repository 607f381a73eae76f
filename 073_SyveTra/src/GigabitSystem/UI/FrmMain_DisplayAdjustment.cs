using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ChipManager;
using Nova.DMLayer.Object.DisplayParam;
using Nova.Equipment.Protocol.TGProtocol;
using Nova.Lct.Framework.Common;
using ScanBoardAccessor.Opration;
using SyveTra.GigabitSystem.Assistant;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Brightness and display adjustment of the selected screen of the physical displays the main
    /// window hands over: brightness in per cent as the main window's SendBrightness/ReadBrightness
    /// do it, the red, green and blue levels, the gamma value with its table, or a custom gamma
    /// table, as 028's ReceiverCardOperate and ProtocolLibV3Command write them. Closing it tells the
    /// main window (ColseDisplayAdjustFormEvent). The custom gamma setting is hidden for plain users.
    /// </summary>
    public class FrmMain_DisplayAdjustment : ScreenListForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly ScanBoardProperty _scanBoardProp;
        private readonly SenderProperty _senderProp;
        private readonly NSCardType _hwCardType;
        private readonly List<PhysicalDisplayInfo> _physicalDisplayInfoList;
        private readonly Dictionary<ChipType, ChipInfo> _chipInherentPropertyDict;
        private readonly Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic;
        private readonly Dictionary<string, SenderProperty> _senderPropDict;
        private readonly CheckBox _checkCustomGamma;
        private readonly NumericUpDown _numBrightness = new NumericUpDown { Name = "numericUpDown_brightness", Width = 60 };
        private readonly NumericUpDown _numRed = new NumericUpDown { Name = "numericUpDown_red", Width = 60, Value = 100 };
        private readonly NumericUpDown _numGreen = new NumericUpDown { Name = "numericUpDown_green", Width = 60, Value = 100 };
        private readonly NumericUpDown _numBlue = new NumericUpDown { Name = "numericUpDown_blue", Width = 60, Value = 100 };
        private readonly NumericUpDown _numGamma = new NumericUpDown { Name = "numericUpDown_gamma", Width = 60, Minimum = 1, Maximum = 4, Increment = 0.05m, DecimalPlaces = 2, Value = 2.8m };
        private readonly TextBox _textCustomGamma = new TextBox { Name = "textBox_customGamma", Width = 300 };

        public FrmMain_DisplayAdjustment(ILCTServerBaseProxy proxy, ScanBoardProperty scanBoardProp, SenderProperty senderProp, NSCardType hwCardType, List<PhysicalDisplayInfo> physicalDisplayInfoList, Dictionary<ChipType, ChipInfo> chipInherentPropertyDict, Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic, Dictionary<string, SenderProperty> senderPropDict)
            : base("Display adjustment")
        {
            _proxy = proxy;
            _scanBoardProp = scanBoardProp;
            _senderProp = senderProp;
            _hwCardType = hwCardType;
            _physicalDisplayInfoList = physicalDisplayInfoList;
            _chipInherentPropertyDict = chipInherentPropertyDict;
            _senderRedundancyDic = senderRedundancyDic;
            _senderPropDict = senderPropDict;

            _checkCustomGamma = new CheckBox { Name = "checkBox_customGamma", Text = "Custom gamma", Dock = DockStyle.Bottom, Height = 24 };
            Controls.Add(_checkCustomGamma);
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 64 };
            Button apply = new Button { Name = "button_apply", Text = "Apply" };
            apply.Click += (s, e) => Apply();
            panel.Controls.Add(new Label { Text = "Brightness %", AutoSize = true });
            panel.Controls.Add(_numBrightness);
            panel.Controls.Add(new Label { Text = "R %", AutoSize = true });
            panel.Controls.Add(_numRed);
            panel.Controls.Add(new Label { Text = "G %", AutoSize = true });
            panel.Controls.Add(_numGreen);
            panel.Controls.Add(new Label { Text = "B %", AutoSize = true });
            panel.Controls.Add(_numBlue);
            panel.Controls.Add(new Label { Text = "Gamma", AutoSize = true });
            panel.Controls.Add(_numGamma);
            panel.Controls.Add(new Label { Text = "Custom gamma table", AutoSize = true });
            panel.Controls.Add(_textCustomGamma);
            panel.Controls.Add(apply);
            Controls.Add(panel);
            ListScreens.SelectedIndexChanged += (s, e) => ReadValues();
            FormClosed += (s, e) =>
            {
                EventHandler handler = ColseDisplayAdjustFormEvent;
                if (handler != null)
                {
                    // The main window reads the sender as the closed state, a bool.
                    handler(true, EventArgs.Empty);
                }
            };
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>Raised when the window closed.</summary>
        public event EventHandler ColseDisplayAdjustFormEvent;

        public SystemType CurSystemType { get; set; }

        /// <summary>True when a user above the plain one is logged in.</summary>
        public bool IsLogin { get; set; }

        /// <summary>What the main window saves to the hardware afterwards.</summary>
        public SaveDataToHWInfo SaveDataToHW { get; set; }

        public bool IsDemoMode { get; set; }

        public bool IsEnableAutoAdjust { get; set; }

        /// <summary>Hides (true) or shows the custom gamma setting.</summary>
        public void HideCustomGamma(bool hide)
        {
            _checkCustomGamma.Visible = !hide;
            _textCustomGamma.Visible = !hide;
        }

        private void OnLoadJob()
        {
            FillScreenList(ScreensOf(_physicalDisplayInfoList));
            if (ListScreens.Items.Count > 0)
            {
                ListScreens.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Shows the selected screen's values: the brightness byte as ReadBrightness reads it, and
        /// from the 0x02000000 block the gamma (byte 0, 0xFE a custom table) and the 12-bit red,
        /// green and blue levels (bytes 2-4 and the high nibbles of 0x1E3-0x1E5), as 028's
        /// Address200DataToScanBoard decodes them.
        /// </summary>
        private void ReadValues()
        {
            ReadSelectedScreen(_proxy, AddressMapping.GlobalBrightnessAddr, 1, "ReadGlobalBrightness", data => _numBrightness.Value = (int)Math.Round(data[0] * 100 / 255.0));
            ReadSelectedScreen(_proxy, AddressMapping.ScannerCapabilityAddr, 0x1E6, "ReadDisplayAdjustment", data =>
            {
                _checkCustomGamma.Checked = data[0] == 0b1111_1110;
                float gamma = (data[0] & 0b0011_1111) / 10f + ((data[0] & 0b0100_0000) == 0b0100_0000 ? 0.05f : 0);
                _numGamma.Value = data[0] >= 0b1111_1110 || gamma < 1 || gamma > 4 ? 2.8m : (decimal)Math.Round(gamma, 2);
                NumericUpDown[] levels = { _numRed, _numGreen, _numBlue };
                for (int i = 0; i < levels.Length; i++)
                {
                    levels[i].Value = (int)Math.Round((data[2 + i] << 4 | data[0x1E3 + i] >> 4) * 100 / 4095.0);
                }
            });
        }

        private void Apply()
        {
            List<ScannerAddr> scanners = SelectedScreenScanners(_senderRedundancyDic, false);
            if (scanners == null)
            {
                return;
            }
            SendBrightness(scanners, (int)_numBrightness.Value);

            // ReceiverCardOperate.Scanboard02Data: each colour as a 12-bit level, bits 4-11 in
            // bytes 2-4 (byte 5 repeats red), the low four bits in the high nibble of 0x1E3-0x1E5
            // (as SendNomalBright places the brightness's in 0x1E6).
            int[] levels = new[] { _numRed.Value, _numGreen.Value, _numBlue.Value }.Select(v => (int)v * 4095 / 100).ToArray();
            Send(scanners, AddressMapping.ScannerCapabilityAddr + 2, new[] { (byte)(levels[0] >> 4), (byte)(levels[1] >> 4), (byte)(levels[2] >> 4), (byte)(levels[0] >> 4) });
            Send(scanners, AddressMapping.ScannerCapabilityAddr + 0x1E3, levels.Select(l => (byte)(l << 4 & 0xF0)).ToArray());

            GammaInfo table = new GammaInfo();
            byte gammaByte;
            if (_checkCustomGamma.Visible && _checkCustomGamma.Checked)
            {
                // 0xFE marks a custom table; its values go out two bytes each, low byte first (SendCustomGamma).
                gammaByte = 0b1111_1110;
                table.GammaTable = _textCustomGamma.Text.Split(new[] { ',', ' ', ';', '\r', '\n', '\t' }, StringSplitOptions.RemoveEmptyEntries).Select(uint.Parse).ToArray();
            }
            else
            {
                float gamma = (float)_numGamma.Value;
                gammaByte = (byte)(gamma * 10);
                if ((gamma * 10) - (byte)(gamma * 10) >= 0.05)
                {
                    gammaByte |= 0b0100_0000;
                }
                // The parameters 028's GammaOperate.GettGammaTable gives the card's 8-bit table.
                table.GammaTable = GammaOperate.GetGammaTable((ModuleChipType)(_scanBoardProp?.StandardLedModuleProp?.DriverChipType?.ChipCode ?? 0), new GammaParameter
                {
                    Gamma = gamma,
                    Bit = SourceBitDepth.RGB8,
                    RefNumPerVs = (uint)(_scanBoardProp?.RefNumPerVs ?? 0),
                    SubFields = (uint)(_scanBoardProp?.SubFields ?? 0),
                    GrayScale = _scanBoardProp?.GrayDepth ?? 0,
                    MaxGammaValue = (uint)(_scanBoardProp?.MaxGammaValue ?? 0),
                    CellScale = 16,
                    LowGraySet = 0.0625,
                    lumRatio = 1,
                });
            }
            Send(scanners, AddressMapping.ScannerCapabilityAddr, new[] { gammaByte });
            if (table.GammaTable != null && table.GammaTable.Length > 0)
            {
                Send(scanners, GAMMA_TABLE_ADDR, table.TwoToByte(2));
            }
        }

        /// <summary>The receiving card's gamma table (ProtocolLibV3Command.SendCustomGamma, SendGammaInfo).</summary>
        private const uint GAMMA_TABLE_ADDR = 0x05000000;

        private void Send(List<ScannerAddr> scanners, uint address, byte[] data)
        {
            ScannerSender.SendAllScannerData(_proxy, scanners, new WriteDataStruct(address, data, "DisplayAdjustment", 1000));
        }

        /// <summary>The main window's SendBrightness: the per cent as one byte 0-255; once every port took it, the main window saves the adjustment.</summary>
        private void SendBrightness(List<ScannerAddr> scanners, int brightValuePercent)
        {
            WriteDataStruct writeGlobalBrightness = new WriteDataStruct(AddressMapping.GlobalBrightnessAddr, new byte[] { (byte)Math.Round(brightValuePercent / 100.0f * 255.0f) }, "", 1000);
            ScannerSender.SendAllScannerData(_proxy, scanners, writeGlobalBrightness).Then(res =>
            {
                if (res != null && res.Count > 0 && res.All(r => r) && SaveDataToHW != null)
                {
                    SaveDataToHW.IsSaveBrightAdjustInfo = true;
                }
            });
        }
    }
}
