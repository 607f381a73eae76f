/*
 * Builds a fixed-size account and password dialog in code. Its Log in button only writes a red
 * message that the login service cannot be reached and sets no DialogResult, so the dialog never
 * closes with OK; it closes only through Cancel, Escape or the window's close box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Pin (PingDr) login: asks for the account and password of the remote diagnosis service. No
    /// such service is configured here, so the login is refused and the dialog never returns OK.
    /// </summary>
    public class Form_PingDrLogin : Form
    {
        private readonly TextBox _textUser;
        private readonly TextBox _textPassword;
        private readonly Label _labelState;

        public Form_PingDrLogin()
        {
            Text = "Login";
            Size = new Size(330, 185);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            _textUser = new TextBox { Name = "textBox_user", Location = new Point(100, 15), Width = 200 };
            // Masks the typed password with the system's password character.
            _textPassword = new TextBox { Name = "textBox_password", Location = new Point(100, 45), Width = 200, UseSystemPasswordChar = true };
            _labelState = new Label { Name = "label_state", Location = new Point(12, 78), Size = new Size(300, 24), ForeColor = Color.Red };
            Button buttonLogin = new Button { Name = "button_login", Text = "Log in", Location = new Point(130, 110), Width = 80 };
            Button buttonCancel = new Button { Name = "button_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(220, 110), Width = 80 };
            // Only changes the state label, so the dialog stays open after each Log in click.
            buttonLogin.Click += (s, e) => _labelState.Text = "The login service cannot be reached";
            Controls.AddRange(new System.Windows.Forms.Control[]
            {
                new Label { Name = "label_user", Text = "Account", Location = new Point(12, 18), AutoSize = true },
                new Label { Name = "label_password", Text = "Password", Location = new Point(12, 48), AutoSize = true },
                _textUser, _textPassword, _labelState, buttonLogin, buttonCancel
            });
            // Enter in either text box triggers Log in, so it only shows the refusal message.
            AcceptButton = buttonLogin;
            // Escape closes the dialog with DialogResult.Cancel through the Cancel button.
            CancelButton = buttonCancel;
        }

        public void UpdateLanguage(string langFile, string protocolLangFile)
        {
            // Only langFile is applied; the protocol language file is ignored.
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }
    }
}
