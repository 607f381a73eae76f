/*
 * Password-change dialog that checks three masked entries in order and reports the result through
 * Password. The constructor seeds Password with the old value, so a caller reading it after Cancel
 * gets the unchanged password. ButtonOK_Click first compares the old entry, then requires a
 * non-empty new entry equal to the confirmation. It writes an error text and stays open on the
 * first failing check. Only when both checks pass does Password take the new text and the dialog
 * close with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Changes the advanced user's password: the current password must match the one handed
    /// over, the new one must be entered twice alike and not be empty. On OK, Password holds the
    /// new password.
    /// </summary>
    public class Frm_UserPwdUpdate : Form
    {
        private readonly string _oldPassword;
        private readonly TextBox _textOld;
        private readonly TextBox _textNew;
        private readonly TextBox _textConfirm;
        private readonly Label _labelError;

        public Frm_UserPwdUpdate(string oldPassword)
        {
            // Null is treated as an empty old password, so the old field must then be left empty
            // to pass.
            _oldPassword = oldPassword ?? string.Empty;
            Password = _oldPassword;
            Text = "Change password";
            Size = new Size(360, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            // The boxes sit 30 pixels apart at tops 15, 45 and 75, each three pixels above its
            // label at 18, 48 and 78.
            _textOld = NewPasswordBox(15);
            _textNew = NewPasswordBox(45);
            _textConfirm = NewPasswordBox(75);
            // Starts without text; each failed check overwrites it with its own message.
            _labelError = new Label { Name = "label_error", ForeColor = Color.Red, Location = new Point(12, 110), AutoSize = true };
            Button buttonOK = new Button { Name = "button_ok", Text = "OK", Location = new Point(160, 140), Width = 80 };
            Button buttonCancel = new Button { Name = "button_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(250, 140), Width = 80 };
            buttonOK.Click += ButtonOK_Click;
            Controls.AddRange(new System.Windows.Forms.Control[]
            {
                new Label { Name = "label_old", Text = "Old password", Location = new Point(12, 18), AutoSize = true },
                new Label { Name = "label_new", Text = "New password", Location = new Point(12, 48), AutoSize = true },
                new Label { Name = "label_confirm", Text = "Confirm", Location = new Point(12, 78), AutoSize = true },
                _textOld, _textNew, _textConfirm, _labelError, buttonOK, buttonCancel
            });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        /// <summary>The new password once the dialog closed with OK (else the old one).</summary>
        public string Password { get; private set; }

        public void UpdateLanguage(string langFile, string protocolLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        private TextBox NewPasswordBox(int top)
        {
            // Masked input at a fixed left edge of 120; only the top varies between the three
            // boxes.
            return new TextBox { Location = new Point(120, top), Width = 210, UseSystemPasswordChar = true };
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            if (_textOld.Text != _oldPassword)
            {
                _labelError.Text = "Old password is wrong";
                return;
            }
            // Only length zero is rejected, so a single space is accepted as a new password if the
            // confirmation matches.
            if (_textNew.Text.Length == 0 || _textNew.Text != _textConfirm.Text)
            {
                _labelError.Text = "New passwords differ or are empty";
                return;
            }
            // Set before closing so it is in place when ShowDialog returns OK.
            Password = _textNew.Text;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
