/*
 * Edits the iCare and backup server addresses, which are kept as child elements of the root of
 * config\CloudServerConfig.xml under the program folder. On Load the current values are read into
 * the two boxes. Save reloads the file and writes each trimmed box back only if it differs; it
 * saves and closes with OK only when at least one value changed. The static ChangeServerOK flag
 * then stays true for the rest of the process, so the main window can check it after the dialog
 * without holding the instance.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Nova.Resource.Language;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Private cloud (iCare) server: edits the server addresses of config\CloudServerConfig.xml
    /// (ICareHost, RcfgxHost). ChangeServerOK turns true once a changed address was saved; the
    /// main window then closes so that the program starts again with it.
    /// </summary>
    public class FrmPingBossServerCfg : Form
    {
        private readonly TextBox _textICareHost;
        private readonly TextBox _textRcfgxHost;
        private readonly Label _labelState;

        public FrmPingBossServerCfg()
        {
            Text = "Private cloud server";
            Size = new Size(460, 210);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;

            _textICareHost = new TextBox { Name = "textBox_icare", Location = new Point(120, 15), Width = 310 };
            _textRcfgxHost = new TextBox { Name = "textBox_rcfgx", Location = new Point(120, 45), Width = 310 };
            _labelState = new Label { Name = "label_state", Location = new Point(12, 80), Size = new Size(420, 24) };
            Button buttonSave = new Button { Name = "button_save", Text = "Save", Location = new Point(260, 120), Width = 80 };
            Button buttonCancel = new Button { Name = "button_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(350, 120), Width = 80 };
            buttonSave.Click += ButtonSave_Click;
            Controls.AddRange(new System.Windows.Forms.Control[]
            {
                new Label { Name = "label_icare", Text = "iCare server", Location = new Point(12, 18), AutoSize = true },
                new Label { Name = "label_rcfgx", Text = "Backup server", Location = new Point(12, 48), AutoSize = true },
                _textICareHost, _textRcfgxHost, _labelState, buttonSave, buttonCancel
            });
            CancelButton = buttonCancel;
            Load += (s, e) => ReadHosts();
        }

        /// <summary>True once a changed server address was saved.</summary>
        public static bool ChangeServerOK { get; private set; }

        private static string ConfigFile
        {
            get { return Path.Combine(Application.StartupPath, "config", "CloudServerConfig.xml"); }
        }

        public void UpdateLanguage(string langFile, string protocolLangFile)
        {
            if (!string.IsNullOrEmpty(langFile))
            {
                MultiLanguageUtils.UpdateLanguage(langFile, this);
            }
        }

        private XmlDocument LoadDocument()
        {
            // With no XmlResolver, external resources the file refers to are not fetched during
            // Load.
            XmlDocument document = new XmlDocument { XmlResolver = null };
            if (File.Exists(ConfigFile))
            {
                document.Load(ConfigFile);
            }
            // A missing file leaves the document empty, so a CloudServerConfig root is created in
            // memory and a save writes a new file.
            if (document.DocumentElement == null)
            {
                document.AppendChild(document.CreateElement("CloudServerConfig"));
            }
            return document;
        }

        private static string GetValue(XmlDocument document, string name)
        {
            XmlNode node = document.DocumentElement.SelectSingleNode(name);
            // A missing element reads as an empty string, so its box shows blank.
            return node == null ? string.Empty : node.InnerText;
        }

        private static bool SetValue(XmlDocument document, string name, string value)
        {
            XmlNode node = document.DocumentElement.SelectSingleNode(name);
            if (node == null)
            {
                // An empty value for an element that does not exist counts as no change, so no
                // empty element is added.
                if (value.Length == 0)
                {
                    return false;
                }
                node = document.DocumentElement.AppendChild(document.CreateElement(name));
            }
            // Returning false when the text already matches is what makes saving unchanged boxes
            // report Nothing changed.
            if (node.InnerText == value)
            {
                return false;
            }
            node.InnerText = value;
            return true;
        }

        private void ReadHosts()
        {
            XmlDocument document = LoadDocument();
            _textICareHost.Text = GetValue(document, "ICareHost");
            _textRcfgxHost.Text = GetValue(document, "RcfgxHost");
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            try
            {
                XmlDocument document = LoadDocument();
                bool changed = SetValue(document, "ICareHost", _textICareHost.Text.Trim());
                // The non-short-circuit |= makes both SetValue calls run; with || a changed
                // ICareHost would skip writing RcfgxHost.
                changed |= SetValue(document, "RcfgxHost", _textRcfgxHost.Text.Trim());
                if (!changed)
                {
                    _labelState.Text = "Nothing changed";
                    return;
                }
                // The config folder is created if absent, so Save can write even when it does not
                // exist yet.
                Directory.CreateDirectory(Path.GetDirectoryName(ConfigFile));
                document.Save(ConfigFile);
                // The flag is set only after the save succeeded; an exception above skips it.
                ChangeServerOK = true;
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // Load and save errors are shown in the state line, and the dialog stays open.
                _labelState.Text = ex.Message;
            }
        }
    }
}
