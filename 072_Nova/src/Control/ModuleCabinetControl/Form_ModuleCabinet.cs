using System;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.DataBase;

namespace Nova.Control.ModuleCabinetControl
{
    /// <summary>
    /// Module and cabinet library manager: shows the library file the main window opened and
    /// whether it is open.
    /// </summary>
    public class Form_ModuleCabinet : Form
    {
        private readonly Label _labelFile;

        public Form_ModuleCabinet()
        {
            Text = "Module and cabinet library";
            Size = new Size(520, 200);
            _labelFile = new Label { Name = "label_file", Dock = DockStyle.Top, Height = 40 };
            Controls.Add(_labelFile);
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>The open library.</summary>
        public ModuleCabinetDataBase ModuleCabinetDataBse { get; set; }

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

        private void OnLoadJob()
        {
            _labelFile.Text = ModuleCabinetDataBse == null
                ? "No library open"
                : ModuleCabinetDataBse.FileName + (ModuleCabinetDataBse.IsOpenDataBase ? "" : " (not open)");
        }
    }
}
