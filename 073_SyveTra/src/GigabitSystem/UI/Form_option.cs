/*
 * Builds an options window that lists the screens of every port and selects the rows of one chosen
 * port. The constructor only stores what it is handed. The Load handler applies the main language
 * file, fills the list and then sets the selection, so all of this happens when the window is
 * first shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using Nova.Resource.Language;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Options of the selected port's screens: lists the screens of every port and marks the
    /// selected port; localised from the main language file, in the main window's font.
    /// </summary>
    public class Form_option : ScreenListForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly string _selectedPortName;
        private readonly Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;
        private readonly Dictionary<string, List<SenderRedundancyInfo>> _senderRedundancyDic;
        private readonly string _mainLangFile;
        private readonly string _protocolLangFile;
        private readonly Font _softwareFont;

        public Form_option(ILCTServerBaseProxy proxy, string selectedPortName, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic, Dictionary<string, List<SenderRedundancyInfo>> senderRedundancyDic, string mainLangFile, string protocolLangFile, Font softwareFont)
            : base("Options")
        {
            _proxy = proxy;
            _selectedPortName = selectedPortName;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            _senderRedundancyDic = senderRedundancyDic;
            _mainLangFile = mainLangFile;
            _protocolLangFile = protocolLangFile;
            _softwareFont = softwareFont;
            // A null font leaves the inherited default font in place.
            if (softwareFont != null)
            {
                Font = softwareFont;
            }
            // Filling is deferred to Load, so the list and texts are built only when the window is
            // first shown.
            Load += (s, e) => OnLoadJob();
        }

        private void OnLoadJob()
        {
            // Applied before the list is filled.
            MultiLanguageUtils.UpdateLanguage(_mainLangFile, this);
            FillScreenList(_allCommPortLedDisplayDic);
            foreach (ListViewItem item in ListScreens.Items)
            {
                // Selects every row whose text equals the selected port name and clears all other
                // rows. If no row matches, nothing is selected.
                item.Selected = item.Text == _selectedPortName;
            }
        }
    }
}
