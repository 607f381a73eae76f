using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Notice of an unexpected error: shows the error text, lets the user copy it or mail it
    /// (to RecipientEmailList, copied to RecipientEmailListDeveloper) with the software name and
    /// version, and closes with OK to continue or Abort to end the program. Without bAlert the
    /// notice also says the program can keep running.
    /// </summary>
    public class Form_ErrorNotice : Form
    {
        private readonly Label _labelTitle;
        private readonly TextBox _textDetail;
        private readonly Button _buttonContinue;
        private readonly Button _buttonExit;
        private readonly Button _buttonCopy;
        private readonly Button _buttonMail;

        public Form_ErrorNotice()
        {
            Text = "Error";
            Size = new Size(560, 360);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            RecipientEmailList = new List<string>();
            RecipientEmailListDeveloper = new List<string>();

            _labelTitle = new Label { Name = "label_title", Dock = DockStyle.Top, Height = 40, Padding = new Padding(8, 8, 8, 0) };
            _textDetail = new TextBox { Name = "textBox_detail", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };
            FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            _buttonExit = new Button { Name = "button_exit", Text = "Exit", DialogResult = DialogResult.Abort, Width = 100 };
            _buttonContinue = new Button { Name = "button_continue", Text = "Continue", DialogResult = DialogResult.OK, Width = 100 };
            _buttonMail = new Button { Name = "button_mail", Text = "Send report", Width = 100 };
            _buttonCopy = new Button { Name = "button_copy", Text = "Copy", Width = 100 };
            _buttonCopy.Click += (s, e) => Clipboard.SetText(ReportText());
            _buttonMail.Click += ButtonMail_Click;
            bottom.Controls.AddRange(new System.Windows.Forms.Control[] { _buttonExit, _buttonContinue, _buttonMail, _buttonCopy });
            Controls.Add(_textDetail);
            Controls.Add(_labelTitle);
            Controls.Add(bottom);
            AcceptButton = _buttonContinue;
            Load += Form_ErrorNotice_Load;
        }

        /// <summary>True: a plain error alert; false: also says the program can keep running.</summary>
        public bool bAlert { get; set; }

        /// <summary>The error text shown and reported.</summary>
        public string ExceptionMsg { get; set; }

        public string SoftwareName { get; set; }

        public string SoftVersion { get; set; }

        /// <summary>Addresses the report is mailed to.</summary>
        public List<string> RecipientEmailList { get; private set; }

        /// <summary>Developer addresses the report is copied to.</summary>
        public List<string> RecipientEmailListDeveloper { get; private set; }

        /// <summary>Localised texts keyed by control name (title label, buttons, window caption under "Text").</summary>
        public void LoadLanguageResource(Hashtable langTable)
        {
            if (langTable == null)
            {
                return;
            }
            if (langTable.ContainsKey("Text") && langTable["Text"] != null)
            {
                Text = langTable["Text"].ToString();
            }
            foreach (System.Windows.Forms.Control control in new System.Windows.Forms.Control[] { _labelTitle, _buttonContinue, _buttonExit, _buttonCopy, _buttonMail })
            {
                if (langTable.ContainsKey(control.Name) && langTable[control.Name] != null)
                {
                    control.Text = langTable[control.Name].ToString();
                }
            }
        }

        private void Form_ErrorNotice_Load(object sender, EventArgs e)
        {
            if (_labelTitle.Text.Length == 0)
            {
                _labelTitle.Text = bAlert
                    ? "The program met an unexpected error."
                    : "The program met an unexpected error. It can keep running.";
            }
            _textDetail.Text = ExceptionMsg ?? string.Empty;
            _buttonMail.Enabled = RecipientEmailList.Count > 0;
        }

        private string ReportText()
        {
            return string.Format("{0} {1}\r\n{2}", SoftwareName, SoftVersion, ExceptionMsg);
        }

        private void ButtonMail_Click(object sender, EventArgs e)
        {
            string subject = Uri.EscapeDataString(string.Format("{0} {1} error", SoftwareName, SoftVersion));
            string body = Uri.EscapeDataString(ReportText());
            string mailto = "mailto:" + string.Join(";", RecipientEmailList) + "?subject=" + subject + "&body=" + body;
            if (RecipientEmailListDeveloper.Count > 0)
            {
                mailto += "&cc=" + string.Join(";", RecipientEmailListDeveloper);
            }
            try
            {
                Process.Start(mailto);
            }
            catch (Exception)
            {
                // No mail program: the user can still copy the text.
                Clipboard.SetText(ReportText());
            }
        }
    }
}
