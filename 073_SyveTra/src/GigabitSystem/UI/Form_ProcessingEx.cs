using System.Drawing;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Modal "working…" box shown while a long device job runs: a message (ProcessText, may be
    /// changed while shown), a running progress bar and, when IsShowCancelButton, a Cancel button
    /// that closes it with DialogResult.Cancel. The owner closes it when the job ends.
    /// </summary>
    public class Form_ProcessingEx : Form
    {
        private readonly Label _labelText;
        private readonly Button _buttonCancel;

        public Form_ProcessingEx()
        {
            Size = new Size(420, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;

            _labelText = new Label { Location = new Point(12, 12), Size = new Size(380, 40), TextAlign = ContentAlignment.MiddleLeft };
            ProgressBar progress = new ProgressBar { Location = new Point(12, 58), Size = new Size(380, 18), Style = ProgressBarStyle.Marquee, MarqueeAnimationSpeed = 30 };
            _buttonCancel = new Button { Name = "button_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(312, 84), Width = 80, Visible = false };
            Controls.AddRange(new System.Windows.Forms.Control[] { _labelText, progress, _buttonCancel });
            CancelButton = _buttonCancel;
        }

        /// <summary>Whether the user may cancel (close) the box.</summary>
        public bool IsShowCancelButton
        {
            get { return _buttonCancel.Visible; }
            set { _buttonCancel.Visible = value; }
        }

        /// <summary>The message shown; may be set from any thread.</summary>
        public string ProcessText
        {
            get { return _labelText.Text; }
            set
            {
                if (InvokeRequired)
                {
                    BeginInvoke((MethodInvoker)delegate { _labelText.Text = value; });
                }
                else
                {
                    _labelText.Text = value;
                }
            }
        }
    }
}
