/*
 * Password dialog that compares the typed text with the password given to the constructor and
 * closes with OK only on an exact match. A wrong entry keeps the dialog open, shows the red error
 * label and selects the text so it can be retyped. Cancel or Escape closes with Cancel. Callers
 * read the result from DialogResult only, since the typed text is not exposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Login dialog for a user role (advanced, debugger, demo): asks for the password and closes
    /// with OK only when it equals the role's password the main window hands over.
    /// </summary>
    public class Frm_UserLogin : Form
    {
        private readonly string _password;
        private readonly TextBox _textPassword;
        private readonly Label _labelError;

        public Frm_UserLogin(string password)
        {
            // A null password becomes empty, so an empty entry then matches.
            _password = password ?? string.Empty;
            Text = "Login";
            Size = new Size(340, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            Label labelPassword = new Label { Name = "label_password", Text = "Password", Location = new Point(12, 18), AutoSize = true };
            _textPassword = new TextBox { Location = new Point(100, 15), Width = 210, UseSystemPasswordChar = true };
            // Hidden until the first failed attempt. Nothing hides it again while the dialog stays
            // open.
            _labelError = new Label { Name = "label_error", Text = "Wrong password", ForeColor = Color.Red, Location = new Point(100, 45), AutoSize = true, Visible = false };
            Button buttonOK = new Button { Name = "button_ok", Text = "OK", Location = new Point(140, 85), Width = 80 };
            Button buttonCancel = new Button { Name = "button_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(230, 85), Width = 80 };
            buttonOK.Click += ButtonOK_Click;
            Controls.AddRange(new System.Windows.Forms.Control[] { labelPassword, _textPassword, _labelError, buttonOK, buttonCancel });
            // Enter runs the same check as clicking OK, and Escape cancels.
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        public void UpdateLanguage(string langFile, string protocolLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // Ordinal string equality, so case and surrounding spaces count: "Abc" does not match
            // "abc".
            if (_textPassword.Text == _password)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }
            _labelError.Visible = true;
            // Selecting all lets the next keystrokes replace the wrong entry.
            _textPassword.SelectAll();
            _textPassword.Focus();
        }
    }
}
