/*
 * Builds its controls in code and lets the create and open radio buttons decide both the browse
 * dialog and the check made on OK. Browse opens a save dialog for creating and an open dialog for
 * opening, filtered by the CreateType given to the constructor. OK closes with DialogResult.OK
 * only when the check passes; Cancel closes through its own DialogResult.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Asks whether to create a new module/cabinet library file or open an existing one, and
    /// which file: on OK, IsCreateDataBase and FileName say what the main window creates or opens.
    /// </summary>
    public class Frm_SelectDataBase : Form
    {
        /// <summary>Kind of library file to create or open.</summary>
        public enum CreateType
        {
            /// <summary>An Access database file (.mdb).</summary>
            AccessDb
        }

        /// <summary>
        /// Fixed at construction; only FileFilter reads it.
        /// </summary>
        private readonly CreateType _createType;
        private readonly RadioButton _radioCreate;
        private readonly RadioButton _radioOpen;
        private readonly TextBox _textFile;

        public Frm_SelectDataBase(CreateType createType)
        {
            _createType = createType;
            Text = "Module and cabinet library";
            Size = new Size(460, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            _radioCreate = new RadioButton { Name = "radioButton_create", Text = "Create a new library", Location = new Point(12, 12), AutoSize = true };
            // Opening is the default choice.
            _radioOpen = new RadioButton { Name = "radioButton_open", Text = "Open a library", Location = new Point(220, 12), AutoSize = true, Checked = true };
            _textFile = new TextBox { Location = new Point(12, 50), Width = 330 };
            Button buttonBrowse = new Button { Name = "button_browse", Text = "...", Location = new Point(350, 48), Width = 80 };
            Button buttonOK = new Button { Name = "button_ok", Text = "OK", Location = new Point(260, 115), Width = 80 };
            // Setting DialogResult on this button closes the dialog without any handler.
            Button buttonCancel = new Button { Name = "button_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(350, 115), Width = 80 };
            buttonBrowse.Click += ButtonBrowse_Click;
            buttonOK.Click += ButtonOK_Click;
            Controls.AddRange(new System.Windows.Forms.Control[] { _radioCreate, _radioOpen, _textFile, buttonBrowse, buttonOK, buttonCancel });
            // The OK button has no DialogResult of its own, so Enter and clicks both pass through
            // ButtonOK_Click's check before the dialog closes.
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        /// <summary>True: create FileName; false: open it.</summary>
        public bool IsCreateDataBase
        {
            get { return _radioCreate.Checked; }
        }

        public string FileName
        {
            get { return _textFile.Text.Trim(); }
        }

        private string FileFilter
        {
            get { return _createType == CreateType.AccessDb ? "Access database (*.mdb)|*.mdb" : "All files (*.*)|*.*"; }
        }

        private void ButtonBrowse_Click(object sender, EventArgs e)
        {
            // The radio button checked at the moment of the click decides which dialog appears;
            // using disposes it afterwards.
            FileDialog dialog = IsCreateDataBase ? (FileDialog)new SaveFileDialog() : new OpenFileDialog();
            using (dialog)
            {
                dialog.Filter = FileFilter;
                // The dialog opens on the name already typed, if there is one.
                dialog.FileName = FileName;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _textFile.Text = dialog.FileName;
                }
            }
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            // Creating needs a name in an existing folder; opening needs an existing file.
            bool valid = FileName.Length > 0
                && (IsCreateDataBase
                    ? Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(FileName)))
                    : File.Exists(FileName));
            // Creating needs only the parent folder, so for a relative name such as libs\new.mdb,
            // resolved against the current directory, the libs folder must exist; opening needs
            // the file itself.
            if (!valid)
            {
                // The dialog stays open with the text box focused so the name can be corrected.
                _textFile.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
