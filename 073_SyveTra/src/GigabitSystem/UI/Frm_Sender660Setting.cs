using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Message.Common;
using Nova.Resource.Language;
using Nova.GigabitController;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Controller cabinet configuration file import: lists the sending cards the device service
    /// holds and lets the user pick the cabinet configuration file to import.
    /// </summary>
    public class Frm_Sender660Setting : SenderListForm
    {
        private readonly Label _labelFile;

        public Frm_Sender660Setting()
            : base("Cabinet configuration", null)
        {
            Button buttonOpen = new Button { Name = "button_open", Text = "Cabinet configuration file...", Dock = DockStyle.Bottom, Height = 30 };
            _labelFile = new Label { Name = "label_file", Dock = DockStyle.Bottom, Height = 22 };
            buttonOpen.Click += (s, e) =>
            {
                using (OpenFileDialog dialog = new OpenFileDialog())
                {
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        _labelFile.Text = dialog.FileName;
                    }
                }
            };
            Controls.Add(_labelFile);
            Controls.Add(buttonOpen);
        }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        /// <summary>No hardware: nothing is sent.</summary>
        public bool IsDemoMode { get; set; }

        protected override void OnLoadJob()
        {
            FillSenderList(ServerProxy);
        }
    }
}
