using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;

namespace Nova.Windows.Forms
{
    /// <summary>
    /// The program's message box: a small dialog with a message, an icon and the standard
    /// buttons, whose button texts come from the language file set in <see cref="LangFileName"/>.
    /// </summary>
    public class CustomMessageBox : Form
    {
        /// <summary>Shows every box above all windows (set before the single-instance dialog).</summary>
        public static bool IsShowTopMost { get; set; }

        /// <summary>Language file whose "CustomMessageBox" table holds the button texts.</summary>
        public static string LangFileName { get; set; }

        /// <summary>Font of every box shown after it is set; null keeps the default.</summary>
        public static Font WindowFont { get; set; }

        /// <summary>The button the last closed box was closed with.</summary>
        public static DialogResult CloseDialogResult { get; private set; } = DialogResult.None;

        private readonly Label _label = new Label();
        private readonly PictureBox _icon = new PictureBox();
        private readonly FlowLayoutPanel _buttonPanel = new FlowLayoutPanel();

        public CustomMessageBox()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 140);
            _icon.SetBounds(12, 12, 32, 32);
            _icon.SizeMode = PictureBoxSizeMode.StretchImage;
            _label.SetBounds(56, 12, 292, 80);
            _label.AutoEllipsis = true;
            _buttonPanel.Dock = DockStyle.Bottom;
            _buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            _buttonPanel.Height = 40;
            Controls.Add(_icon);
            Controls.Add(_label);
            Controls.Add(_buttonPanel);
            Buttons = MessageBoxButtons.OK;
            MessageType = MessageBoxIconType.Information;
            if (WindowFont != null)
            {
                Font = WindowFont;
            }
        }

        /// <summary>The text shown.</summary>
        public string Message
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        private MessageBoxIconType _messageType;

        /// <summary>The icon shown.</summary>
        public MessageBoxIconType MessageType
        {
            get { return _messageType; }
            set
            {
                _messageType = value;
                switch (value)
                {
                    case MessageBoxIconType.Error: _icon.Image = SystemIcons.Error.ToBitmap(); break;
                    case MessageBoxIconType.Warning: _icon.Image = SystemIcons.Warning.ToBitmap(); break;
                    case MessageBoxIconType.Question: _icon.Image = SystemIcons.Question.ToBitmap(); break;
                    default: _icon.Image = SystemIcons.Information.ToBitmap(); break;
                }
            }
        }

        private MessageBoxButtons _buttons;

        /// <summary>The buttons offered; each closes the box with its own result.</summary>
        public MessageBoxButtons Buttons
        {
            get { return _buttons; }
            set
            {
                _buttons = value;
                _buttonPanel.Controls.Clear();
                DialogResult[] results;
                switch (value)
                {
                    case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
                    case MessageBoxButtons.AbortRetryIgnore: results = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore }; break;
                    case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
                    case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
                    case MessageBoxButtons.RetryCancel: results = new[] { DialogResult.Retry, DialogResult.Cancel }; break;
                    default: results = new[] { DialogResult.OK }; break;
                }
                Hashtable texts = null;
                if (!string.IsNullOrEmpty(LangFileName))
                {
                    MultiLanguageUtils.ReadLanguageResource(LangFileName, "CustomMessageBox", out texts);
                }
                // RightToLeft flow: add the last button first so they read in order.
                for (int i = results.Length - 1; i >= 0; i--)
                {
                    DialogResult result = results[i];
                    string text = texts != null && texts[result.ToString()] is string s && s.Length > 0 ? s : result.ToString();
                    Button button = new Button { Text = text, DialogResult = result, Width = 80 };
                    _buttonPanel.Controls.Add(button);
                    if (i == 0)
                    {
                        AcceptButton = button;
                    }
                }
            }
        }

        protected override void OnShown(EventArgs e)
        {
            TopMost = IsShowTopMost;
            base.OnShown(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            CloseDialogResult = DialogResult;
            base.OnFormClosed(e);
        }

        /// <summary>Shows a box over owner and returns the button it was closed with.</summary>
        public static DialogResult ShowCustomMessageBox(IWin32Window owner, string message, string caption,
            MessageBoxButtons buttons, MessageBoxIconType icon)
        {
            using (CustomMessageBox box = new CustomMessageBox())
            {
                box.Text = caption ?? string.Empty;
                box.Message = message;
                box.Buttons = buttons;
                box.MessageType = icon;
                if (owner == null)
                {
                    box.StartPosition = FormStartPosition.CenterScreen;
                }
                return box.ShowDialog(owner);
            }
        }

        /// <summary>An information box with an OK button.</summary>
        public static DialogResult ShowCustomMessageBox(IWin32Window owner, string message)
        {
            return ShowCustomMessageBox(owner, message, string.Empty, MessageBoxButtons.OK, MessageBoxIconType.Information);
        }
    }
}
