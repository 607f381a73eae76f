using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI.BitErrorRateDetection
{
    /// <summary>
    /// Bit error rate detection: lists the screens of every port whose links are checked; the
    /// language file handed over localises the window.
    /// </summary>
    public class Form_BitErrorRateMain : ScreenListForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;
        private readonly string _langFile;

        public Form_BitErrorRateMain(ILCTServerBaseProxy proxy, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic, string langFile)
            : base("Bit error rate")
        {
            _proxy = proxy;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            _langFile = langFile;
            Load += (s, e) => OnLoadJob();
        }

        private void OnLoadJob()
        {
            MultiLanguageUtils.UpdateLanguage(_langFile, this);
            FillScreenList(_allCommPortLedDisplayDic);
        }
    }
}
