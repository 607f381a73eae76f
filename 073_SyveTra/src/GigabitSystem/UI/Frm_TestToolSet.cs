/*
 * Dialog that loads the TestToolType setting into two radio buttons and writes the choice back on
 * OK. The constructor reloads the configuration before reading, so the buttons start from the
 * stored value. Cancel closes through its DialogResult alone, and no handler writes the setting on
 * that path. Callers learn the outcome from DialogResult after ShowDialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Nova.Lct.Framework.Common.Config;
using Nova.Resource.Language;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Chooses which test tool the test-tool button starts: the classic one or the new one (the
    /// TestToolType setting: 1 = new, else classic).
    /// </summary>
    public class Frm_TestToolSet : Form
    {
        private readonly RadioButton _radioClassic;
        private readonly RadioButton _radioNew;

        public Frm_TestToolSet()
        {
            Text = "Test tool";
            Size = new Size(320, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            _radioClassic = new RadioButton { Name = "radioButton_classic", Text = "Classic test tool", Location = new Point(15, 15), AutoSize = true };
            _radioNew = new RadioButton { Name = "radioButton_new", Text = "New test tool", Location = new Point(15, 45), AutoSize = true };
            Button buttonOK = new Button { Name = "button_ok", Text = "OK", Location = new Point(120, 90), Width = 80 };
            Button buttonCancel = new Button { Name = "button_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(210, 90), Width = 80 };
            buttonOK.Click += ButtonOK_Click;
            Controls.AddRange(new System.Windows.Forms.Control[] { _radioClassic, _radioNew, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;

            // Reloaded before the read below so the dialog starts from the stored choice.
            Config.RefreshConifgs();
            // Any value other than "1", including a missing setting, selects the classic tool.
            _radioNew.Checked = Config.GetSetting("TestToolType") == "1";
            // Setting both makes exactly one button checked, since both were created unchecked.
            _radioClassic.Checked = !_radioNew.Checked;
        }

        public void UpdateLanguage(string langFile, string protocolLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // Stored as "1" or "0", the same strings the constructor compares against.
            Config.SetSetting("TestToolType", _radioNew.Checked ? "1" : "0");
            // Setting DialogResult before Close lets a ShowDialog caller see OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
