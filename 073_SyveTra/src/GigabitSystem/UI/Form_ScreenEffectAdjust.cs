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
    /// Screen effect adjustment: lists the screens of the physical displays handed over by
    /// Initialize, each with its port; SetReLoadFileStr keeps the language files used when it
    /// reloads.
    /// </summary>
    public class Form_ScreenEffectAdjust : ScreenListForm
    {
        public Form_ScreenEffectAdjust()
            : base("Screen effect")
        {
        }

        private ILCTServerBaseProxy _proxy;
        private Dictionary<string, SenderProperty> _senderPropDict;
        private string _reloadLangFile;
        private string _reloadProtocolLangFile;
        private string _langFlag;

        /// <summary>Hands over the device service, the physical displays and each port's sending card, and shows the screens.</summary>
        public void Initialize(ILCTServerBaseProxy proxy, List<PhysicalDisplayInfo> physicalDisplayInfoList, Dictionary<string, SenderProperty> senderPropDict)
        {
            _proxy = proxy;
            _senderPropDict = senderPropDict;
            FillScreenList(ScreensOf(physicalDisplayInfoList));
        }

        /// <summary>The language files and language flag used when the window reloads its texts.</summary>
        public void SetReLoadFileStr(string langFile, string protocolLangFile, string langFlag)
        {
            _reloadLangFile = langFile;
            _reloadProtocolLangFile = protocolLangFile;
            _langFlag = langFlag;
        }
    }
}
