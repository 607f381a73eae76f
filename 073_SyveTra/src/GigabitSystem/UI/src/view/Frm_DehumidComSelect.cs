/*
 * Builds a details list of the screens in AllCommPortLedDisplayDic, one row per screen grouped by
 * port, and adds a column saying whether that port can dehumidify. The caller must set the
 * properties after construction and before the form loads, because OnLoadJob reads
 * AllCommPortLedDisplayDic and IsSupportDehumid only at that moment. Later changes show only when
 * the list is filled again. The constructor builds the six-column ListView, and the load handler
 * applies the language file, fills the first five columns and appends the sixth.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using Nova.Resource.Language;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI.src.view
{
    /// <summary>
    /// Cabinet dehumidification: lists the screens of every port with whether the port supports
    /// dehumidifying (IsSupportDehumid); the language files handed to the constructor localise it.
    /// </summary>
    public class Frm_DehumidComSelect : Form
    {
        private readonly string _langFile;
        private readonly string _protocolLangFile;
        private readonly ListView _listScreens;

        public Frm_DehumidComSelect(string langFile, string protocolLangFile)
        {
            _langFile = langFile;
            _protocolLangFile = protocolLangFile;
            Text = "Dehumidification";
            Size = new Size(640, 400);
            // Dock Fill makes the list cover the whole client area. Details view with
            // FullRowSelect shows each screen as one selectable row under the column headers.
            _listScreens = new ListView { Name = "listView_screens", Dock = DockStyle.Fill, View = System.Windows.Forms.View.Details, FullRowSelect = true, GridLines = true };
            foreach (string column in new[] { "Port", "Screen", "Type", "Receiving cards", "Position", "Dehumidify" })
            {
                _listScreens.Columns.Add(column, 100);
            }
            Controls.Add(_listScreens);
            // Filling is put off until the Load event, so the properties set between construction
            // and Show are in place when the rows are built.
            Load += (s, e) => OnLoadJob();
        }

        public ILCTServerBaseProxy ServerProxy { get; set; }

        public SenderProperty SenderProp { get; set; }

        public Dictionary<string, SenderProperty> SenderPropDict { get; set; }

        public ScanBoardProperty ScanBoardProp { get; set; }

        public List<ILEDDisplayInfo> LEDDisplayInfo { get; set; }

        public List<SenderRedundancyInfo> SenderReduInfoList { get; set; }

        public Dictionary<string, List<SenderRedundancyInfo>> SenderReduInfoDic { get; set; }

        public List<SenderModulationInfo> SenderModulationInfoList { get; set; }

        public Dictionary<string, List<SenderModulationInfo>> SenderModulationInfoDic { get; set; }

        /// <summary>Per port: whether its cabinets can dehumidify.</summary>
        public Dictionary<string, bool> IsSupportDehumid { get; set; }

        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        /// <summary>One row per screen of each port: port, screen number, type, receiving cards, position.</summary>
        private void FillScreenList(Dictionary<string, List<ILEDDisplayInfo>> displays)
        {
            // Clearing first means a repeated fill replaces the rows instead of adding to them.
            _listScreens.Items.Clear();
            if (displays == null)
            {
                return;
            }
            foreach (KeyValuePair<string, List<ILEDDisplayInfo>> port in displays)
            {
                if (port.Value == null)
                {
                    continue;
                }
                // The screen number is the 1-based index in the port's list, so a skipped null
                // entry still uses up a number: entries [a, null, b] show as screens 1 and 3.
                for (int i = 0; i < port.Value.Count; i++)
                {
                    ILEDDisplayInfo info = port.Value[i];
                    if (info == null)
                    {
                        continue;
                    }
                    Point position = info.GetScreenPosition();
                    _listScreens.Items.Add(new ListViewItem(new[] { port.Key, (i + 1).ToString(), info.Type.ToString(), info.ScannerCount.ToString(), position.X + ", " + position.Y }));
                }
            }
        }

        public void UpdateLanguage(string langFile, string protocolLangFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        private void OnLoadJob()
        {
            MultiLanguageUtils.UpdateLanguage(_langFile, this);
            FillScreenList(AllCommPortLedDisplayDic);
            foreach (ListViewItem item in _listScreens.Items)
            {
                bool support;
                // item.Text is the first column, the port key, so every row of a port gets that
                // port's flag. A port missing from IsSupportDehumid, or a null dictionary, shows
                // "No". The subitem is added after the five filled ones, so it appears under
                // "Dehumidify".
                item.SubItems.Add(IsSupportDehumid != null && IsSupportDehumid.TryGetValue(item.Text, out support) && support ? "Yes" : "No");
            }
        }
    }
}
