using System.Drawing;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Help > update notes: shows the release notes text (Resource\Readme\readme-*.txt) the main
    /// window reads and hands over in Description, with one OK button.
    /// </summary>
    public class Frm_UpdateInfo : Form
    {
        private readonly TextBox _textDescription;
        private readonly Button _buttonOK;

        public Frm_UpdateInfo()
        {
            Size = new Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            _textDescription = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = true,
                Dock = DockStyle.Fill
            };
            _buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 90 };
            FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft };
            bottom.Controls.Add(_buttonOK);

            Controls.Add(_textDescription);
            Controls.Add(bottom);
            AcceptButton = _buttonOK;
            CancelButton = _buttonOK;
        }

        /// <summary>The notes text shown in the dialog.</summary>
        public string Description
        {
            get { return _textDescription.Text; }
            set
            {
                // The readme files use "\n"; the TextBox needs "\r\n" to break lines.
                string text = value ?? string.Empty;
                _textDescription.Text = text.Replace("\r\n", "\n").Replace("\n", "\r\n");
                _textDescription.SelectionStart = 0;
                _textDescription.SelectionLength = 0;
            }
        }

        /// <summary>The localised caption of the OK button.</summary>
        public string ButtonOKText
        {
            get { return _buttonOK.Text; }
            set { _buttonOK.Text = value; }
        }

        public void UpdateFont(Font font)
        {
            if (font != null)
            {
                Font = font;
            }
        }
    }
}
