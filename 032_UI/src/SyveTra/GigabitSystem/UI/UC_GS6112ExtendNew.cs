/*
 * Edits the GS6112 turning-point voltage settings for a scan board and sends them to the hardware.
 * One ChipGS6112RGBVExtendProperty object in _chip6112RGBVExtendPropey is the working copy.
 * UpdateDataParam and the ScanBdProp setter fill it from the scan board property, and two views
 * read and write it: a normal view with a red/green/blue gain control and an advanced view with
 * six two-digit hex boxes. The flag RedProperty.IsAdvanceModel decides which view is the source
 * whenever data is saved, sent or the mode is toggled. The working copy is copied back into the
 * base ScanBdProp's chip object after the device acknowledges a send, and also whenever the
 * ScanBdProp getter is read.
 */
using Nova.Control;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Nova.Message.Common;
using SyveTra.GigabitSystem.ChipDataClass.ExtendProperties;
using Nova.IO.Port;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI.NewChip;
using SyveTra.GigabitSystem.ChipDataClass;
using System.Collections.Generic;
using System;
using Nova.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    [Export(typeof(UC_ChipExtendBase))]
    public partial class UC_GS6112ExtendNew : UC_ChipExtendBase
    {
        /// <summary>
        /// The constructor creates this, and InitChip6112ExtendData never replaces an existing
        /// instance.
        /// </summary>
        private ChipGS6112RGBVExtendProperty _chip6112RGBVExtendPropey;
        /// <summary>
        /// Holds the scan board settings last given to the ScanBdProp setter; the getter copies
        /// four of its fields onto the base property.
        /// </summary>
        private ScanBoardProperty _scanBoardProperty = new ScanBoardProperty();

        public byte ChipLibVersion
        {
            get { return 0; }
        }

        public ChipGS6112RGBVExtendProperty Chip6112RGBVExtendPropey
        {
            get { return _chip6112RGBVExtendPropey; }
        }

        public override ScanBoardProperty ScanBdProp
        {
            get
            {
                // Pushes the working chip values into the base property's chip object before
                // returning it, so a reader sees the current edits even if they were never sent.
                _chip6112RGBVExtendPropey.CopyTo(base.ScanBdProp.ChipPropey as ChipGS6112RGBVExtendProperty);
                base.ScanBdProp.IsClearGhost = _scanBoardProperty.IsClearGhost;
                base.ScanBdProp.MBI515xDhT = _scanBoardProperty.MBI515xDhT;
                base.ScanBdProp.RowChangePoint = _scanBoardProperty.RowChangePoint;
                base.ScanBdProp.IsStarSwipPoint = _scanBoardProperty.IsStarSwipPoint;
                return base.ScanBdProp;
            }
            set
            {
                // Makes sure the working copy exists before the color sub-properties are copied
                // into it.
                if (_chip6112RGBVExtendPropey == null)
                {
                    InitChip6112ExtendData();
                }
                // When the incoming chip object is some other type, the working copy keeps its
                // current color values and only ScanType is refreshed below.
                if (value.ChipPropey is ChipGS6112RGBVExtendProperty)
                {
                    var tempProp = value.ChipPropey as ChipGS6112RGBVExtendProperty;
                    // Only the four color sub-properties are copied, so the field keeps referring
                    // to the same working-copy object.
                    tempProp.RedProperty.CopyTo(_chip6112RGBVExtendPropey.RedProperty);
                    tempProp.GreenProperty.CopyTo(_chip6112RGBVExtendPropey.GreenProperty);
                    tempProp.BlueProperty.CopyTo(_chip6112RGBVExtendPropey.BlueProperty);
                    tempProp.VRedProperty.CopyTo(_chip6112RGBVExtendPropey.VRedProperty);
                }
                _scanBoardProperty = value;
                // ScanType comes from the board's module settings, not from the incoming chip
                // object.
                _chip6112RGBVExtendPropey.ScanType = _scanBoardProperty.StandardLedModuleProp.ScanType;

                base.ScanBdProp = value;
            }
        }        

        public UC_GS6112ExtendNew()
        {
            InitializeComponent();
            ChipType = ChipType.CHIP_GS6112;
            InitChip6112ExtendData();
        }

        private void UC_GS6112ExtendNew_Load(object sender, EventArgs e)
        {
            // This does nothing when the constructor has already created the data.
            InitChip6112ExtendData();
            InitChip6112UI();
        }

        private void InitChip6112UI()
        {
            // Configures the gain control before UpdateNormalUI sets positions on it. Both views
            // are filled regardless of mode, so either one is ready when the mode is toggled.
            InitTurningPointGainControl();
            UpdateNormalUI();
            UpdataAdvanceModelUI();            
        }

        /// <summary>
        /// Reads the controls of whichever view is active into the working copy only; the base
        /// ScanBdProp is not written here.
        /// </summary>
        public override void SaveDataParam()
        {
            if (_chip6112RGBVExtendPropey == null)
            {
                InitChip6112ExtendData();
            }

            if (_chip6112RGBVExtendPropey.RedProperty.IsAdvanceModel)
            {
                GetAdvanceModelData();
            }
            else
            {
                GetDataFormNormalUI();
            }
        }

        public override void UpdateDataParam()
        {
            if (_chip6112RGBVExtendPropey == null)
            {
                InitChip6112ExtendData();
            }

            // Pulls the base property's chip values into the working copy when they are present;
            // otherwise the working copy keeps its previous values.
            var tempPropey = base.ScanBdProp != null ? base.ScanBdProp.ChipPropey as ChipGS6112RGBVExtendProperty : null;
            if (tempPropey != null)
            {
                tempPropey.CopyTo(this._chip6112RGBVExtendPropey);
            }

            InitTurningPointGainControl();
            UpdateNormalUI();
            // The hex boxes are refreshed only in advanced mode; in normal mode ParamTransfer
            // refills them from the working copy when the user switches views.
            if (_chip6112RGBVExtendPropey.RedProperty.IsAdvanceModel)
            {
                UpdataAdvanceModelUI();
            }
        }

        /// <summary>
        /// Red, green and blue come from the gain control's GetCurrentGain. VRed has no control of
        /// its own and takes red's value. The method always returns true.
        /// </summary>
        public bool GetDataFormNormalUI()
        {
            int redValue, greenValue, blueValue;
            uC_ChipTurningPointGain.GetCurrentGain(out redValue, out greenValue, out blueValue);
            _chip6112RGBVExtendPropey.RedProperty.TurningPointVoltage = redValue;
            _chip6112RGBVExtendPropey.GreenProperty.TurningPointVoltage = greenValue;
            _chip6112RGBVExtendPropey.BlueProperty.TurningPointVoltage = blueValue;
            _chip6112RGBVExtendPropey.VRedProperty.TurningPointVoltage = redValue;
            return true;
        }

        private void InitChip6112ExtendData()
        {
            if (_chip6112RGBVExtendPropey == null)
            {
                _chip6112RGBVExtendPropey = new ChipGS6112RGBVExtendProperty();
            }
        }

        /// <summary>
        /// A single instance is shared by every control and built once when the class is first
        /// used.
        /// </summary>
        private static readonly CurrentGainStepInfo TurningPointVoltageGainStepInfo =
                                              ChipGS6112RGBVExtendProperty.CreateTurningPointVoltageGainStepInfo();

        private void InitTurningPointGainControl()
        {
            uC_ChipTurningPointGain.LanguageTable = LanguageTable;
            uC_ChipTurningPointGain.LanguageFileName = this.LanguageFileName;
            uC_ChipTurningPointGain.ProxyLangName = this.ProxyLangName;
            uC_ChipTurningPointGain.FontAdjuster = this.FontAdjuster;
            uC_ChipTurningPointGain.GainStepInfo = TurningPointVoltageGainStepInfo;
            uC_ChipTurningPointGain.IsSupportGainSynchronous = true;
        }

        private void crystalButton_Send_Click(object sender, EventArgs e)
        {
            // With no server proxy or no selected port, nothing is sent, and the user gets the
            // same failure message as for a rejected send.
            if (ServerProxy == null || string.IsNullOrEmpty(SelectedPortName))
            {
                string tip;
                if(!CustomTransform.GetLanguageString("SendExtendDataFault", LanguageTable, out tip))
                {
                    tip = "发送失败！";
                }
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, tip, "", MessageBoxButtons.OK,
                                MessageBoxIconType.Warning);
                return;
            }
            
            // Refreshes the working copy from the visible view so the send carries what the user
            // currently sees.
            if(_chip6112RGBVExtendPropey.RedProperty.IsAdvanceModel)
            {
                GetAdvanceModelData();
            }
            else
            {
                GetDataFormNormalUI();
            }

            // The chip id sent is the numeric value of ChipType, which the constructor sets to
            // CHIP_GS6112.
            byte chipId = (byte)ChipType;
            ChipGS6112ExtendSendService extendService = new ChipGS6112ExtendSendService(ServerProxy);
            // A false return is reported as a failure at once; otherwise the result arrives later
            // through CompleteRequestSendExtendData.
            if (!extendService.SendExtendConfig(SelectedPortName, _chip6112RGBVExtendPropey, chipId,
                                           CompleteRequestSendExtendData))
            {
                string tip;
                if(!CustomTransform.GetLanguageString("SendExtendDataFault", LanguageTable, out tip))
                {
                    tip = "发送失败！";
                }
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, tip, "", MessageBoxButtons.OK,
                                MessageBoxIconType.Warning);
            }
        }

        /// <summary>
        /// Writes the working copy into the base property's chip object. It does nothing when there
        /// is no base property or when its chip object is not a GS6112 RGBV property.
        /// </summary>
        private void SyncExtendDataToScanBdProp()
        {
            var chipExtendSource = base.ScanBdProp != null ? base.ScanBdProp.ChipPropey as ChipGS6112RGBVExtendProperty : null;
            if (chipExtendSource == null)
            {
                return;
            }

            this._chip6112RGBVExtendPropey.CopyTo(chipExtendSource);
        }

        private void CompleteRequestSendExtendData(object sender, CompletePackageRequestEventArgs e)
        {
            // The callback can arrive after the control has closed. Returning here avoids touching
            // a disposed control and avoids calling BeginInvoke without a window handle.
            if (IsDisposed || Disposing || !IsHandleCreated)
            {
                return;
            }

            if (!InvokeRequired)
            {
                string tip = string.Empty;
                // Success needs all three conditions: a zero ack code, and both the communication
                // and package results equal to SUCCEED. Any other combination shows the failure
                // message.
                if (e.Request.AckCode == 0 && e.Request.CommResult == CommResults.SUCCEED
                                           && e.Request.PackResult == PackageResults.SUCCEED)
                {
                    // The base property is updated only after a confirmed success, so a failed
                    // send leaves it as it was.
                    SyncExtendDataToScanBdProp();
                    if(!CustomTransform.GetLanguageString("SendExtendDataSuccessd", LanguageTable, out tip))
                    {
                        tip = "发送成功！";
                    }
                    CustomMessageBox.ShowCustomMessageBox(this.ParentForm, tip, "", MessageBoxButtons.OK,
                            MessageBoxIconType.Warning);

                    return;
                }
                if(!CustomTransform.GetLanguageString("SendExtendDataFault", LanguageTable, out tip))
                {
                    tip = "发送失败！";
                }
                CustomMessageBox.ShowCustomMessageBox(this.ParentForm, tip, "", MessageBoxButtons.OK,
                            MessageBoxIconType.Warning);
                return;
            }

            // Off the UI thread, the same method is re-posted to the control's thread, where the
            // branch above handles it.
            CompletePackageRequestEventHandler handler = CompleteRequestSendExtendData;
            BeginInvoke(handler, new object[] { sender, e });
        }

        private byte[] GetFromUIData()
        {
            // Builds the register bytes from the working copy, not from the controls, so the
            // active view must be read first for on-screen edits to be included.
            return _chip6112RGBVExtendPropey.BuildConfigRegisterBytes((byte)ChipType);
        }

        /// <summary>
        /// isAdvanceModel is the mode being left: true switches to the normal view, and false
        /// switches to the advanced view.
        /// </summary>
        private void EnableUI(bool isAdvanceModel)
        {
            string tip;
            if (isAdvanceModel)
            {
                
                if(!CustomTransform.GetLanguageString("CommonsMode", LanguageTable, out tip))
                {
                    tip = "普通模式";
                }
                crystalButton_Advance.Text = tip;
                panel_Advance.Visible = false;
                uC_ChipTurningPointGain.Visible = true;
                _chip6112RGBVExtendPropey.RedProperty.IsAdvanceModel = false;
            }
            else
            {
                if(!CustomTransform.GetLanguageString("SeniorSMode", LanguageTable, out tip))
                {
                    tip = "高级模式";
                }
                crystalButton_Advance.Text = tip;

                panel_Advance.Visible = true;
                uC_ChipTurningPointGain.Visible = false;
                _chip6112RGBVExtendPropey.RedProperty.IsAdvanceModel = true;
            }

            // The flag is flipped above, but ParamTransfer uses the argument, so it still reads
            // the view being left.
            ParamTransfer(isAdvanceModel);
        }

        private void crystalButton_Advance_Click(object sender, EventArgs e)
        {
            // Passes the current mode, so each click toggles between the two views.
            EnableUI(_chip6112RGBVExtendPropey.RedProperty.IsAdvanceModel);
        }

        /// <summary>
        /// Carries values across views through the working copy: it reads the view being left, then
        /// refreshes the view being shown.
        /// </summary>
        private void ParamTransfer(bool isAdvanceModel)
        {
            if(isAdvanceModel)
            {
                GetAdvanceModelData();
                UpdateNormalUI();
            }
            else
            {
                GetDataFormNormalUI();
                UpdataAdvanceModelUI();
            }           
        }

        private void UpdateNormalUI()
        {
            if(_chip6112RGBVExtendPropey == null)
            {
                return;
            }

            // Register values are turned into gain-control positions with
            // RegisterValueToScrollIndex. VRed has no control and is not shown.
            int redIndex = ChipGS6112RGBVExtendProperty.RegisterValueToScrollIndex(_chip6112RGBVExtendPropey.RedProperty.TurningPointVoltage);
            int greenIndex = ChipGS6112RGBVExtendProperty.RegisterValueToScrollIndex(_chip6112RGBVExtendPropey.GreenProperty.TurningPointVoltage);
            int blueIndex = ChipGS6112RGBVExtendProperty.RegisterValueToScrollIndex(_chip6112RGBVExtendPropey.BlueProperty.TurningPointVoltage);
            uC_ChipTurningPointGain.SetCurrentGain(redIndex, greenIndex, blueIndex);
        }

        private void UpdataAdvanceModelUI()
        {
            if(_chip6112RGBVExtendPropey != null)
            {
                // Each byte is shown as two uppercase hex digits in the order RLow, RHigh, GLow,
                // GHigh, BLow, BHigh, which is the same order GetAdvanceModelData reads them back.
                byte[] btmp = _chip6112RGBVExtendPropey.GetFirstGroupBytes();
                textBox_RLow.Text = btmp[0].ToString("X2");
                textBox_RHigh.Text = btmp[1].ToString("X2");
                textBox_GLow.Text = btmp[2].ToString("X2");
                textBox_GHigh.Text = btmp[3].ToString("X2");
                textBox_BLow.Text = btmp[4].ToString("X2");
                textBox_BHigh.Text = btmp[5].ToString("X2");

            }
        }
        
        /// <summary>
        /// A box left empty or holding text that is not hex keeps the stored byte. Only the low
        /// byte of each parsed value is kept.
        /// </summary>
        private void GetAdvanceModelData()
        {
            byte[] btmp = _chip6112RGBVExtendPropey.GetFirstGroupBytes();
            TextBox[] boxes = { textBox_RLow, textBox_RHigh, textBox_GLow, textBox_GHigh, textBox_BLow, textBox_BHigh };
            for (int i = 0; i < boxes.Length; i++)
            {
                short value;
                if (short.TryParse(boxes[i].Text, System.Globalization.NumberStyles.HexNumber, null, out value))
                {
                    btmp[i] = (byte)value;
                }
            }

            // Each color's low and high boxes are joined into one 16-bit value, with the low box
            // in bits 0-7.
            ushort red2 = (ushort)(btmp[0] | (btmp[1] << 8));
            ushort green2 = (ushort)(btmp[2] | (btmp[3] << 8));
            ushort blue2 = (ushort)(btmp[4] | (btmp[5] << 8));
            // Each color keeps a different 4-bit field: red takes bits 8-11 (low digit of RHigh),
            // green takes bits 4-7 (high digit of GLow), and blue takes bits 0-3 (low digit of
            // BLow). For example, RHigh A7 gives 7, GLow 5C gives 5 and BLow 3B gives 11. RLow,
            // GHigh and BHigh do not affect these values.
            _chip6112RGBVExtendPropey.RedProperty.TurningPointVoltage = (red2 >> 8) & 0x000f;
            _chip6112RGBVExtendPropey.GreenProperty.TurningPointVoltage = (green2 >> 4) & 0x00f;
            _chip6112RGBVExtendPropey.BlueProperty.TurningPointVoltage = (blue2) & 0x000f;
            // VRed mirrors red here too, matching GetDataFormNormalUI.
            _chip6112RGBVExtendPropey.VRedProperty.TurningPointVoltage = _chip6112RGBVExtendPropey.RedProperty.TurningPointVoltage;
        }
    }
}
