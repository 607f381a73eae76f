/*
 * Shows the screens of one port in the inherited screen list. The port name and its screen list
 * come from the caller and are kept by reference. When the form loads, they are wrapped in a
 * one-entry dictionary and passed to FillScreenList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI.View
{
    /// <summary>
    /// Cabinet maintenance of one port: lists the screens of the port chosen in Frm_COMSelect
    /// (type, receiving cards, position).
    /// </summary>
    public class Frm_CabinetsMaintenance : ScreenListForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly List<ILEDDisplayInfo> _ledDisplayInfo;
        private readonly string _selectedPortName;

        public Frm_CabinetsMaintenance(ILCTServerBaseProxy proxy, List<ILEDDisplayInfo> ledDisplayInfo, string selectedPortName)
            : base("Cabinet maintenance")
        {
            _proxy = proxy;
            _ledDisplayInfo = ledDisplayInfo;
            _selectedPortName = selectedPortName;
            // The list is filled on Load, so it shows the screens the caller's list holds at that
            // moment.
            Load += (s, e) => OnLoadJob();
        }

        public void UpdateLanguage(string langFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        private void OnLoadJob()
        {
            Dictionary<string, List<ILEDDisplayInfo>> displays = new Dictionary<string, List<ILEDDisplayInfo>>();
            // A Dictionary key cannot be null, so a null port name is stored under the empty
            // string.
            displays[_selectedPortName ?? string.Empty] = _ledDisplayInfo;
            FillScreenList(displays);
        }
    }
}
