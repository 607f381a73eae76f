using System;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Sets where the main window starts: the X and Y of its top-left corner, filled with the
    /// current place (StartX, StartY) and read back by the main window on OK.
    /// </summary>
    public class Frm_SetMainPosition : Form
    {
        private readonly NumericUpDown _numericX;
        private readonly NumericUpDown _numericY;

        public Frm_SetMainPosition()
        {
            Text = "Start position";
            Size = new Size(300, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;

            // Negative values are allowed: a window may start on a screen left of or above the main one.
            _numericX = new NumericUpDown { Name = "numericUpDown_x", Location = new Point(60, 15), Width = 100, Minimum = -32768, Maximum = 32767 };
            _numericY = new NumericUpDown { Name = "numericUpDown_y", Location = new Point(60, 45), Width = 100, Minimum = -32768, Maximum = 32767 };
            Button buttonOK = new Button { Name = "button_ok", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(100, 90), Width = 80 };
            Button buttonCancel = new Button { Name = "button_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(190, 90), Width = 80 };
            Controls.AddRange(new System.Windows.Forms.Control[]
            {
                new Label { Name = "label_x", Text = "X", Location = new Point(15, 18), AutoSize = true },
                new Label { Name = "label_y", Text = "Y", Location = new Point(15, 48), AutoSize = true },
                _numericX, _numericY, buttonOK, buttonCancel
            });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        public int StartX
        {
            get { return (int)_numericX.Value; }
            set { _numericX.Value = Math.Max(_numericX.Minimum, Math.Min(_numericX.Maximum, value)); }
        }

        public int StartY
        {
            get { return (int)_numericY.Value; }
            set { _numericY.Value = Math.Max(_numericY.Minimum, Math.Min(_numericY.Maximum, value)); }
        }

        public void UpdateLanguage(string langFile, string protocolLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }
    }
}
