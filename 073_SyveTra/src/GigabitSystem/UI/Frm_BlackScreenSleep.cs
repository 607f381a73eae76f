using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Black screen sleep: lists the screens of every port that go dark (sleep) when their input is
    /// black.
    /// </summary>
    public class Frm_BlackScreenSleep : ScreenListForm
    {
        private readonly ILCTServerBaseProxy _proxy;

        public Frm_BlackScreenSleep(ILCTServerBaseProxy proxy)
            : base("Black screen sleep")
        {
            _proxy = proxy;
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>The screens of every port; set before each showing.</summary>
        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        public void UpdateLanguage(string langFile)
        {
            MultiLanguageUtils.UpdateLanguage(langFile, this);
        }

        private void OnLoadJob()
        {
            FillScreenList(AllCommPortLedDisplayDic);
        }
    }
}
