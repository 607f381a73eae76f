using System;
using System.Collections;
using System.Windows.Forms;
using Nova.IO.Port;
using Nova.Message.Common;
using Nova.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI.NewChip
{
    /// <summary>
    /// Extend panel of a driver chip: edits the chip part of a receiving card's parameters and
    /// writes its registers to the receiving cards of the selected sending card.
    /// </summary>
    public class UC_ChipExtendBase : UserControl
    {
        /// <summary>The card's parameters the panel edits.</summary>
        public virtual ScanBoardProperty ScanBdProp { get; set; }

        /// <summary>The driver chip the panel serves.</summary>
        public ChipType ChipType { get; set; }

        /// <summary>Device-service proxy the panel sends through.</summary>
        public ILCTServerBaseProxy ServerProxy { get; set; }

        /// <summary>Port (sending card) the panel sends to.</summary>
        public string SelectedPortName { get; set; } = string.Empty;

        /// <summary>Texts of the current language.</summary>
        public Hashtable LanguageTable { get; set; } = new Hashtable();

        /// <summary>Language file the panel's texts come from.</summary>
        public string LanguageFileName { get; set; }

        public string ProxyLangName { get; set; }

        /// <summary>Adjusts the fonts of the panel to the language.</summary>
        public Nova.Drawing.FontAdjuster FontAdjuster { get; set; }

        /// <summary>Result of every write the panel makes, once it is complete.</summary>
        public event CompletePackageRequestEventHandler SendCompleted;

        /// <summary>Version of the chip's register library the panel writes for.</summary>
        public virtual byte ChipLibVersion
        {
            get { return 0; }
        }

        /// <summary>Takes the values of the panel's controls into the chip part.</summary>
        public virtual void SaveDataParam()
        {
        }

        /// <summary>Shows the chip part's values on the panel; the base panel has none.</summary>
        public virtual void UpdateDataParam()
        {
        }

        /// <summary>The text of key in the language table, else defaultText.</summary>
        protected string GetLangControlText(Hashtable langTable, string key, string defaultText)
        {
            return CustomTransform.GetLanguageStringDefault(key, langTable, defaultText);
        }

        /// <summary>Gives every control whose name is a key of the language table its text.</summary>
        protected virtual void UpdateLanguage()
        {
            if (LanguageTable == null || LanguageTable.Count == 0)
            {
                return;
            }
            UpdateLanguage(Controls);
        }

        private void UpdateLanguage(System.Windows.Forms.Control.ControlCollection controls)
        {
            foreach (System.Windows.Forms.Control control in controls)
            {
                if (!string.IsNullOrEmpty(control.Name) && LanguageTable.ContainsKey(control.Name))
                {
                    control.Text = GetLangControlText(LanguageTable, control.Name, control.Text);
                }
                UpdateLanguage(control.Controls);
            }
        }

        private Form_ProcessingEx _processForm;

        /// <summary>Shows the modal progress box over the panel's form until CloseProcessForm.</summary>
        protected void ShowProcessForm(string msg, bool isShowCancelButton)
        {
            if (InvokeRequired)
            {
                Invoke((Action)(() => ShowProcessForm(msg, isShowCancelButton)));
                return;
            }
            if (_processForm == null || _processForm.IsDisposed)
            {
                _processForm = new Form_ProcessingEx();
            }
            _processForm.StartPosition = FormStartPosition.CenterParent;
            _processForm.IsShowCancelButton = isShowCancelButton;
            _processForm.ProcessText = msg;
            _processForm.ShowDialog(FindForm());
        }

        /// <summary>Closes the progress box.</summary>
        protected void CloseProcessForm()
        {
            if (InvokeRequired)
            {
                Invoke((Action)CloseProcessForm);
                return;
            }
            if (_processForm != null && !_processForm.IsDisposed)
            {
                _processForm.Close();
                _processForm.Dispose();
            }
        }

        /// <summary>Tells the result of a write (SendCompleted) and, on a form, shows it.</summary>
        protected virtual void CompleteRequestDealing(object sender, CompletePackageRequestEventArgs e)
        {
            SendCompleted?.Invoke(this, e);
            Form owner = ParentForm;
            if (owner == null || !IsHandleCreated)
            {
                return;
            }
            bool ok = e.Request.AckCode == 0 && e.Request.CommResult == CommResults.OK && e.Request.PackResult == PackageResults.OK;
            BeginInvoke((Action)(() =>
            {
                string text = ok ? GetLangControlText(LanguageTable, "SendExtendDataSuccessd", "Sent")
                                 : GetLangControlText(LanguageTable, "SendExtendDataFault", "Sending failed");
                CustomMessageBox.ShowCustomMessageBox(owner, text, "", MessageBoxButtons.OK, ok ? MessageBoxIconType.Information : MessageBoxIconType.Error);
            }));
        }
    
        /// <summary>Shows value in the box, kept within the box's range.</summary>
        protected void SetNumericUpDownControlValue(NumericUpDown control, decimal value)
        {
            control.Value = Math.Max(control.Minimum, Math.Min(control.Maximum, value));
        }
    
        /// <summary>
        /// Writes data at the register address to every receiving card of the selected sending card;
        /// the result comes to CompleteRequestDealing with the tag.
        /// </summary>
        protected bool SendRegDataToHW(uint dataAddr, byte[] data, string strTag)
        {
            if (ServerProxy == null || data == null)
            {
                return false;
            }
            PackageRequestWriteData request = new PackageRequestWriteData(SelectedPortName, 0xFE, 0xFF, 1, 0xFF, 0xFFFF,
                (ushort)(dataAddr >> 16), (ushort)dataAddr, 0, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, strTag, false,
                data, data.Length, null, CompleteRequestDealing);
            return ServerProxy.SendRequestWriteData(request);
        }

        /// <summary>Switches the receiving cards' bad-point removal on (0x55) or off (0x54) at 0x020001A9.</summary>
        protected bool SetBadPointEnToHW(bool enable)
        {
            return SendRegDataToHW(0x020001A9u, new byte[] { (byte)(enable ? 0x55 : 0x54) }, "SetBadPointEn");
        }
    }
}
