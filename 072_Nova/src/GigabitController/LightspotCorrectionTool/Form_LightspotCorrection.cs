using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Nova.Resource.Language;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.UI;
using SyveTra.Message.Client;

namespace Nova.GigabitController.LightspotCorrectionTool
{
    /// <summary>
    /// Light-spot correction: lists the screens of every port; Start and Close call the handlers of
    /// the main window (it saves and restores the brightness around the correction); the chosen
    /// screen's brightness is read and shown in per cent (as the main window's ReadBrightness), and
    /// Apply sets it for a screen of the selected port through setScreenLum.
    /// </summary>
    public class Form_LightspotCorrection : ScreenListForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;
        private readonly List<PhysicalDisplayInfo> _physicalDisplayInfoList;
        private readonly string _selectedPortName;
        private readonly NumericUpDown _numericLum;

        public Form_LightspotCorrection(ILCTServerBaseProxy proxy, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic, List<PhysicalDisplayInfo> physicalDisplayInfoList, string selectedPortName)
            : base("Light-spot correction")
        {
            _proxy = proxy;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            _physicalDisplayInfoList = physicalDisplayInfoList;
            _selectedPortName = selectedPortName;

            FlowLayoutPanel bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            _numericLum = new NumericUpDown { Name = "numericUpDown_lum", Maximum = 100, Value = 100, Width = 70 };
            Button buttonApply = new Button { Name = "button_apply", Text = "Apply brightness", Width = 120 };
            Button buttonStart = new Button { Name = "button_start", Text = "Start", Width = 80 };
            Button buttonClose = new Button { Name = "button_close", Text = "Close", Width = 80 };
            buttonApply.Click += (s, e) =>
            {
                // The main window addresses the selected port's screens by their place in its list;
                // a screen of another port is not its to set.
                if (setScreenLum != null && ListScreens.SelectedItems.Count > 0 && ListScreens.SelectedItems[0].Tag is KeyValuePair<string, ILEDDisplayInfo> screen && screen.Key == _selectedPortName)
                {
                    setScreenLum(_allCommPortLedDisplayDic[screen.Key].IndexOf(screen.Value), (int)_numericLum.Value);
                }
            };
            buttonStart.Click += (s, e) =>
            {
                Action handler = StartCorrectionhandle;
                if (handler != null)
                {
                    handler();
                }
            };
            buttonClose.Click += (s, e) => Close();
            FormClosed += (s, e) =>
            {
                Action handler = CloseCorrectionhandle;
                if (handler != null)
                {
                    handler();
                }
            };
            bottom.Controls.AddRange(new System.Windows.Forms.Control[] { _numericLum, buttonApply, buttonStart, buttonClose });
            Controls.Add(bottom);
            ListScreens.SelectedIndexChanged += (s, e) => ReadSelectedScreen(_proxy, Nova.Equipment.Protocol.TGProtocol.AddressMapping.GlobalBrightnessAddr, 1, "ReadGlobalBrightness",
                data => _numericLum.Value = (int)Math.Round(data[0] * 100 / 255.0));
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>Sets the brightness (per cent) of a screen (its index in the selected port's list).</summary>
        public Action<int, int> setScreenLum;

        /// <summary>Called when the correction starts.</summary>
        public event Action StartCorrectionhandle;

        /// <summary>Called when the window closes.</summary>
        public event Action CloseCorrectionhandle;

        private void OnLoadJob()
        {
            FillScreenList(_allCommPortLedDisplayDic);
        }
    }
}
