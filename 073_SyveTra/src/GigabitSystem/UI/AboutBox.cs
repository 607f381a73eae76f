/*
 * Builds a fixed-size about dialog in code but fills it only when Load fires, so the caller must
 * set the texts, HsLangTable and picture paths between construction and showing. The four text
 * setters turn null into an empty string, which spares Load and the link handler any null checks.
 * Load shows a copy of the first picture file that exists, and Dispose releases that copy.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Help > about: product name (caption), version, copyright, company and web address that the
    /// main window hands over, with the about picture read from AboutPicturePath when the file is
    /// there. Labels are localised from HsLangTable (key = "AboutBox_" + label name).
    /// </summary>
    public class AboutBox : Form
    {
        private readonly PictureBox _picture;
        private readonly Label _labelVersion;
        private readonly Label _labelCopyRight;
        private readonly Label _labelCompany;
        private readonly LinkLabel _linkURL;
        private readonly Button _buttonOK;
        /// <summary>
        /// These start empty, and the setters below map null to empty, so Load and the link handler
        /// never meet null.
        /// </summary>
        private string _productVersion = string.Empty;
        private string _copyRight = string.Empty;
        private string _companyName = string.Empty;
        private string _companyURLAddress = string.Empty;

        public AboutBox()
        {
            Size = new Size(480, 330);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            _picture = new PictureBox { Location = new Point(12, 12), Size = new Size(440, 120), SizeMode = PictureBoxSizeMode.Zoom };
            _labelVersion = new Label { Location = new Point(12, 140), AutoSize = true };
            _labelCopyRight = new Label { Location = new Point(12, 165), AutoSize = true };
            _labelCompany = new Label { Location = new Point(12, 190), AutoSize = true };
            _linkURL = new LinkLabel { Location = new Point(12, 215), AutoSize = true };
            _linkURL.LinkClicked += LinkURL_LinkClicked;
            _buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(362, 250), Width = 90 };
            Controls.AddRange(new System.Windows.Forms.Control[] { _picture, _labelVersion, _labelCopyRight, _labelCompany, _linkURL, _buttonOK });
            AcceptButton = _buttonOK;
            // One button serves as both accept and cancel, so Enter and Esc both close the dialog
            // with DialogResult.OK.
            CancelButton = _buttonOK;
            Load += AboutBox_Load;
        }

        /// <summary>The main window's language table; localises the labels and the OK button.</summary>
        public Hashtable HsLangTable { get; set; }

        /// <summary>
        /// The new modifier hides Form.ProductVersion, which reports the assembly's version; only a
        /// reference typed as AboutBox reaches this setter.
        /// </summary>
        public new string ProductVersion
        {
            get { return _productVersion; }
            set { _productVersion = value ?? string.Empty; }
        }

        public string CopyRight
        {
            get { return _copyRight; }
            set { _copyRight = value ?? string.Empty; }
        }

        /// <summary>
        /// This hides Control.CompanyName in the same way, so the caller's text is shown rather
        /// than the assembly's.
        /// </summary>
        public new string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value ?? string.Empty; }
        }

        public string CompanyURLAddress
        {
            get { return _companyURLAddress; }
            set { _companyURLAddress = value ?? string.Empty; }
        }

        /// <summary>Picture shown at the top (Resource\AboutImage.png).</summary>
        public string AboutPicturePath { get; set; }

        /// <summary>Second picture (Resource\AboutMars.png), shown when the first is missing.</summary>
        public string AboutMarsPicturePath { get; set; }

        public void UpdateFont(Font font)
        {
            if (font != null)
            {
                Font = font;
            }
        }

        private void AboutBox_Load(object sender, EventArgs e)
        {
            // The key is AboutBox_Version. If the table maps it to "Versión" and ProductVersion is
            // "2.1", the label reads "Versión: 2.1"; without that entry it reads "Version: 2.1".
            _labelVersion.Text = GetLangText("Version", "Version") + ": " + _productVersion;
            _labelCopyRight.Text = _copyRight;
            _labelCompany.Text = _companyName;
            _linkURL.Text = _companyURLAddress;
            // When the table has no AboutBox_OK entry, the button keeps its current text "OK".
            _buttonOK.Text = GetLangText("OK", _buttonOK.Text);

            // The second path is used whenever the first is null, empty or names no file; that
            // path is then checked on the next line.
            string picture = File.Exists(AboutPicturePath ?? string.Empty) ? AboutPicturePath : AboutMarsPicturePath;
            if (!string.IsNullOrEmpty(picture) && File.Exists(picture))
            {
                // Read through a copy so the file is not kept locked while the box is open.
                using (Image image = Image.FromFile(picture))
                {
                    _picture.Image = new Bitmap(image);
                }
            }
        }

        private string GetLangText(string name, string defaultText)
        {
            string key = "AboutBox_" + name;
            // A missing key and a null value both return the default, so a partial table localises
            // only the entries it has.
            if (HsLangTable != null && HsLangTable.ContainsKey(key) && HsLangTable[key] != null)
            {
                return HsLangTable[key].ToString();
            }
            return defaultText;
        }

        private void LinkURL_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (string.IsNullOrEmpty(_companyURLAddress))
            {
                return;
            }
            try
            {
                // Opens the address through the shell's default handler for it.
                System.Diagnostics.Process.Start(_companyURLAddress);
            }
            catch (Exception)
            {
                // No browser registered: the address stays readable in the label.
            }
        }

        protected override void Dispose(bool disposing)
        {
            // This disposes the bitmap copy made in Load; the image read from the file was already
            // disposed by its using block.
            if (disposing && _picture.Image != null)
            {
                _picture.Image.Dispose();
                _picture.Image = null;
            }
            base.Dispose(disposing);
        }
    }
}
