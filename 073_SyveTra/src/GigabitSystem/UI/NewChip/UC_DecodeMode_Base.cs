using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using Nova.IO.Port;
using Nova.Message.Common;
using Nova.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI.NewChip
{
    /// <summary>
    /// Panel of a decoder chip (exported with MEF, found by ChipUIMaker): shows the decoder part
    /// of a receiving card's parameters and writes its registers to every receiving card of the
    /// selected sending card through the device service.
    /// </summary>
    public class UC_DecodeMode_Base : UserControl
    {
        /// <summary>Tag of the writes of the decoder's parameters.</summary>
        protected string _strDecodeParamTag = "SendDecodeParam";

        /// <summary>The decode type the panel serves.</summary>
        public DecodeType DecodeType { get; set; }

        /// <summary>The card's parameters the panel edits; the decoder panels keep their chip's part.</summary>
        public virtual ScanBoardProperty ScanBdProp { get; set; }

        /// <summary>Device-service proxy the panel sends through.</summary>
        public ILCTServerBaseProxy ServerProxy { get; set; }

        /// <summary>Port (sending card) the panel sends to.</summary>
        public string SelectedPortName { get; set; } = string.Empty;

        /// <summary>Texts of the current language.</summary>
        public Hashtable LanguageTable { get; set; } = new Hashtable();

        /// <summary>Result of the panel's last write, once it is complete.</summary>
        public event CompletePackageRequestEventHandler SendCompleted;

        /// <summary>Takes the values of the panel's controls into its decoder part.</summary>
        public virtual void SaveDecodeParam()
        {
        }

        /// <summary>Writes the decoder's register commands (GetDecodeParamSendList) one after the other.</summary>
        protected void SendDecode2_0ParamData(DecodeChipParamBase decodeParam)
        {
            if (decodeParam == null)
            {
                return;
            }
            foreach (ScanParamRegisterSendCmd cmd in decodeParam.GetDecodeParamSendList())
            {
                SendData(cmd.ScanParamDataBytes, cmd.Address.Address, _strDecodeParamTag + "2_0", false);
                if (cmd.DelayTimeMilllSecond > 0)
                {
                    Thread.Sleep(cmd.DelayTimeMilllSecond);
                }
            }
        }

        /// <summary>Writes data at the register address to every receiving card of the selected sending card; tells the result.</summary>
        protected bool SendData(byte[] data, uint address, string tag)
        {
            return SendData(data, address, tag, true);
        }

        private bool SendData(byte[] data, uint address, string tag, bool tell)
        {
            if (ServerProxy == null || data == null)
            {
                return false;
            }
            PackageRequestWriteData request = new PackageRequestWriteData(SelectedPortName, 0xFE, 0xFF, 1, 0xFF, 0xFFFF,
                (ushort)(address >> 16), (ushort)address, 0, CommandTimeOut.SENDER_SIMPLYCOMMAND_TIMEOUT, tag, false,
                data, data.Length, null, tell ? CompleteRequest : (CompletePackageRequestEventHandler)null);
            return ServerProxy.SendRequestWriteData(request);
        }

        private void CompleteRequest(object sender, CompletePackageRequestEventArgs e)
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
                string text = ok ? CustomTransform.GetLanguageStringDefault("SendExtendDataSuccessd", LanguageTable, "Sent")
                                 : CustomTransform.GetLanguageStringDefault("SendExtendDataFault", LanguageTable, "Sending failed");
                CustomMessageBox.ShowCustomMessageBox(owner, text, "", MessageBoxButtons.OK, ok ? MessageBoxIconType.Information : MessageBoxIconType.Error);
            }));
        }
    
        /// <summary>Shows value in the box, kept within the box's range.</summary>
        protected void SetValidateControl(NumericUpDown control, decimal value)
        {
            control.Value = Math.Max(control.Minimum, Math.Min(control.Maximum, value));
        }
    }
}
