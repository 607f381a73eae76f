using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Nova.Resource.Language;

namespace Nova.Control.ExternalProgram
{
    /// <summary>
    /// External programs: pages of program buttons read from the external-program configuration
    /// file (XML: ExternalPrograms/Page[@Name]/Program[@Name,@Path]). The user adds and removes
    /// programs; a program added goes to the page named DefaultPageName when IsUsedDefaultName,
    /// else to the page named after the program's folder. The main window saves with
    /// SaveAsConfigurationFile when the dialog closes with OK.
    /// </summary>
    public class Form_ExternalContaner : Form
    {
        private readonly TabControl _tabPages;

        public Form_ExternalContaner()
        {
            Text = "External programs";
            Size = new Size(640, 420);

            _tabPages = new TabControl { Name = "tabControl_pages", Dock = DockStyle.Fill };
            FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft };
            Button buttonCancel = new Button { Name = "button_cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 90 };
            Button buttonOK = new Button { Name = "button_ok", Text = "OK", DialogResult = DialogResult.OK, Width = 90 };
            Button buttonRemove = new Button { Name = "button_remove", Text = "Remove", Width = 90 };
            Button buttonAdd = new Button { Name = "button_add", Text = "Add...", Width = 90 };
            buttonAdd.Click += (s, e) => AddProgramByDialog();
            buttonRemove.Click += (s, e) => RemoveLastProgram();
            bottom.Controls.AddRange(new System.Windows.Forms.Control[] { buttonCancel, buttonOK, buttonRemove, buttonAdd });
            Controls.Add(_tabPages);
            Controls.Add(bottom);
            CancelButton = buttonCancel;
        }

        /// <summary>Raised after a program button was clicked, with whether it started.</summary>
        public event EventHandler<UC_ExternalProgram.RunExternalEventArgs> ClickRunExternalProgramEvent;

        /// <summary>Name of the page new programs go to when IsUsedDefaultName.</summary>
        public string DefaultPageName { get; set; }

        public bool IsUsedDefaultName { get; set; }

        /// <summary>Reads the pages and programs of the configuration file (none when it is missing).</summary>
        public void InitializeForm(string configFile)
        {
            _tabPages.TabPages.Clear();
            if (string.IsNullOrEmpty(configFile) || !File.Exists(configFile))
            {
                return;
            }
            XmlDocument document = new XmlDocument { XmlResolver = null };
            document.Load(configFile);
            foreach (XmlElement page in document.SelectNodes("/ExternalPrograms/Page"))
            {
                FlowLayoutPanel panel = GetPage(page.GetAttribute("Name"));
                foreach (XmlElement program in page.SelectNodes("Program"))
                {
                    AddProgram(panel, program.GetAttribute("Name"), program.GetAttribute("Path"));
                }
            }
        }

        /// <summary>Writes every page and program to the configuration file.</summary>
        public void SaveAsConfigurationFile(string configFile)
        {
            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("ExternalPrograms");
            document.AppendChild(root);
            foreach (TabPage tab in _tabPages.TabPages)
            {
                XmlElement page = document.CreateElement("Page");
                page.SetAttribute("Name", tab.Text);
                root.AppendChild(page);
                foreach (System.Windows.Forms.Control control in tab.Controls[0].Controls)
                {
                    UC_ExternalProgram program = control as UC_ExternalProgram;
                    if (program == null)
                    {
                        continue;
                    }
                    XmlElement item = document.CreateElement("Program");
                    item.SetAttribute("Name", program.ProgramName);
                    item.SetAttribute("Path", program.ProgramPath);
                    page.AppendChild(item);
                }
            }
            string folder = Path.GetDirectoryName(Path.GetFullPath(configFile));
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            document.Save(configFile);
        }

        public void UpdateLanguage(string langFile, string protocolLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        public void UpdateFont(Font font)
        {
            if (font != null)
            {
                Font = font;
            }
        }

        private FlowLayoutPanel GetPage(string name)
        {
            foreach (TabPage tab in _tabPages.TabPages)
            {
                if (tab.Text == name)
                {
                    return (FlowLayoutPanel)tab.Controls[0];
                }
            }
            TabPage newTab = new TabPage(name);
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            newTab.Controls.Add(panel);
            _tabPages.TabPages.Add(newTab);
            return panel;
        }

        private void AddProgram(FlowLayoutPanel panel, string name, string path)
        {
            UC_ExternalProgram program = new UC_ExternalProgram(name, path);
            program.RunExternalProgramEvent += (s, e) =>
            {
                EventHandler<UC_ExternalProgram.RunExternalEventArgs> handler = ClickRunExternalProgramEvent;
                if (handler != null)
                {
                    handler(this, e);
                }
            };
            panel.Controls.Add(program);
        }

        private void AddProgramByDialog()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Programs (*.exe)|*.exe|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                string pageName = IsUsedDefaultName && !string.IsNullOrEmpty(DefaultPageName)
                    ? DefaultPageName
                    : Path.GetFileName(Path.GetDirectoryName(dialog.FileName));
                FlowLayoutPanel panel = GetPage(pageName);
                AddProgram(panel, Path.GetFileNameWithoutExtension(dialog.FileName), dialog.FileName);
                _tabPages.SelectedIndex = _tabPages.TabPages.IndexOf((TabPage)panel.Parent);
            }
        }

        private void RemoveLastProgram()
        {
            TabPage tab = _tabPages.SelectedTab;
            if (tab == null)
            {
                return;
            }
            System.Windows.Forms.Control.ControlCollection programs = tab.Controls[0].Controls;
            if (programs.Count > 0)
            {
                programs.RemoveAt(programs.Count - 1);
            }
            if (programs.Count == 0)
            {
                _tabPages.TabPages.Remove(tab);
            }
        }
    }
}
