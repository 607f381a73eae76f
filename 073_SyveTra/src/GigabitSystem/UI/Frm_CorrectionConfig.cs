using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Assistant;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.CorrectionConfig;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Calibration: lists the screens of every port (or of the physical displays) and switches the
    /// selected screen's calibration at its switch byte 0x02000051, read, changed and written back
    /// with 028's bits (ReceiverCardOperate.Scanboard02Data): bit 0 on, bit 1 chroma rather than
    /// brightness, bit 3 edge correction off, bit 4 grey correction, bit 6 auto correction; the
    /// other bits stay as read. Once the screen took it, it reports the switches and the automatic
    /// upload to the main window through its two events (no bit of that byte gives the low-grey
    /// chroma, blue-and-white or hot upload settings: they go as off).
    /// </summary>
    public class Frm_CorrectionConfig : ScreenListForm
    {
        private const uint CORRECTION_SWITCH_ADDR = 0x02000051;

        private readonly CheckBox _checkEnable = new CheckBox { Name = "checkBox_enable", Text = "Calibration on", AutoSize = true };
        private readonly RadioButton _radioBrightness = new RadioButton { Name = "radioButton_brightness", Text = "Brightness", AutoSize = true, Checked = true };
        private readonly RadioButton _radioChroma = new RadioButton { Name = "radioButton_chroma", Text = "Chroma", AutoSize = true };
        private readonly CheckBox _checkEdge = new CheckBox { Name = "checkBox_edge", Text = "Edge correction", AutoSize = true };
        private readonly CheckBox _checkGray = new CheckBox { Name = "checkBox_gray", Text = "Grey correction", AutoSize = true };
        private readonly CheckBox _checkAuto = new CheckBox { Name = "checkBox_auto", Text = "Auto correction", AutoSize = true };
        private byte _switchByte;
        private readonly ILCTServerBaseProxy _proxy;
        private readonly List<ILEDDisplayInfo> _ledDisplayInfoList;
        private readonly NSCardType _hwCardType;
        private readonly string _selectedPortName;

        public Frm_CorrectionConfig(ILCTServerBaseProxy proxy, List<ILEDDisplayInfo> ledDisplayInfoList, NSCardType hwCardType, string selectedPortName)
            : base("Calibration")
        {
            _proxy = proxy;
            _ledDisplayInfoList = ledDisplayInfoList;
            _hwCardType = hwCardType;
            _selectedPortName = selectedPortName;
            ServerProxy = proxy;
            Button apply = new Button { Name = "button_apply", Text = "Apply" };
            apply.Click += (s, e) => Apply();
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 64 };
            panel.Controls.AddRange(new System.Windows.Forms.Control[] { _checkEnable, _radioBrightness, _radioChroma, _checkEdge, _checkGray, _checkAuto, apply });
            Controls.Add(panel);
            ListScreens.SelectedIndexChanged += (s, e) => ReadSwitch();
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>The driver chips' built-in properties.</summary>
        public static Dictionary<ChipType, ChipInfo> ChipBuildInAttributeDict { get; set; }

        /// <summary>The selected port's sending card.</summary>
        public static SenderProperty SenderProp { get; set; }

        /// <summary>Path of the product description file shown with the image-quality tools.</summary>
        public static string PRODUCT_INFOFILE { get; set; }

        public event EventHandler<CorrectionSwitchChangeEventArgs> CorrectionSwitchChangeEvent;

        public event EventHandler<AutoCorrectLightUploadEventArgs> CorrectionAutoCorrectLightUploadEvent;

        public ILCTServerBaseProxy ServerProxy { get; set; }

        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        public List<PhysicalDisplayInfo> PhyDisplayInfoList { get; set; }

        public bool IsDemoMode { get; set; }

        /// <summary>False until InitialForm ran.</summary>
        public bool IsInitialize { get; set; }

        /// <summary>Shows the screens: those of every port, else those of the physical displays, else the list handed to the constructor.</summary>
        public void InitialForm()
        {
            Dictionary<string, List<ILEDDisplayInfo>> displays = AllCommPortLedDisplayDic;
            if (displays == null || displays.Count == 0)
            {
                displays = ScreensOf(PhyDisplayInfoList);
            }
            if (displays.Count == 0 && _ledDisplayInfoList != null)
            {
                displays = new Dictionary<string, List<ILEDDisplayInfo>> { { _selectedPortName ?? string.Empty, _ledDisplayInfoList } };
            }
            FillScreenList(displays);
            if (ListScreens.Items.Count > 0)
            {
                ListScreens.Items[0].Selected = true;
            }
            IsInitialize = true;
        }

        private void ReadSwitch()
        {
            ReadSelectedScreen(ServerProxy, CORRECTION_SWITCH_ADDR, 1, "ReadCorrectionSwitch", data =>
            {
                _switchByte = data[0];
                _checkEnable.Checked = (_switchByte & 0x01) == 0x01;
                _radioChroma.Checked = (_switchByte & 0x03) == 0x03;
                _radioBrightness.Checked = !_radioChroma.Checked;
                _checkEdge.Checked = (_switchByte & 0x08) == 0;
                _checkGray.Checked = (_switchByte & 0x10) == 0x10;
                _checkAuto.Checked = (_switchByte & 0x40) == 0x40;
            });
        }

        private void Apply()
        {
            bool enable = _checkEnable.Checked;
            byte value = Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.SetBitsValue(_switchByte, 0, 0, (byte)(enable ? 1 : 0));
            value = Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.SetBitsValue(value, 1, 1, (byte)(enable && _radioChroma.Checked ? 1 : 0));
            value = Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.SetBitsValue(value, 3, 3, (byte)(_checkEdge.Checked ? 0 : 1));
            value = Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.SetBitsValue(value, 4, 4, (byte)(_checkGray.Checked ? 1 : 0));
            value = Nova.SampleFrameWork.Utilities.PrimitiveTypeOperation.ByteOperation.SetBitsValue(value, 6, 6, (byte)(_checkAuto.Checked ? 1 : 0));
            CorrectionSwitchChangeEventArgs switches = new CorrectionSwitchChangeEventArgs
            {
                IsEnable = enable,
                CorrectionMode = (byte)(value & 0x03),
                IsEnableBrightDarkLine = _checkEdge.Checked,
                IsEnableTotalGrayScale = _checkGray.Checked,
            };
            AutoCorrectLightUploadEventArgs upload = new AutoCorrectLightUploadEventArgs { AutoCorrectLightUpload = _checkAuto.Checked };
            ScannerSender.SendAllScannerData(ServerProxy, SelectedScreenScanners(null, false), new WriteDataStruct(CORRECTION_SWITCH_ADDR, new[] { value }, "SetCorrectionSwitch", 1000)).Then(res =>
            {
                if (res.Count > 0 && res.All(r => r) && IsHandleCreated && !IsDisposed)
                {
                    BeginInvoke(new Action(() =>
                    {
                        _switchByte = value;
                        CorrectionSwitchChangeEvent?.Invoke(this, switches);
                        CorrectionAutoCorrectLightUploadEvent?.Invoke(this, upload);
                    }));
                }
            });
        }

        private void OnLoadJob()
        {
            InitialForm();
        }
    }
}
