/*
 * Fills a screen list with the single display of the selected port and shows the frame rate once
 * the form loads. The constructor only stores what it is given and adds the bottom label. The Load
 * handler wraps the display info in a dictionary keyed by port name, passes it to the base
 * FillScreenList, and then writes the rate caption.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SyveTra.GigabitSystem.Common;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Screen configuration of a TV (complex) card: shows the one screen of the port handed over
    /// (type, receiving cards, position) and the frame rate it runs at.
    /// </summary>
    public class Frm_TVScreenConfig : ScreenListForm
    {
        private readonly string _selectedPortName;
        private readonly ILCTServerBaseProxy _proxy;
        private readonly ComplexLEDDisplayInfo _ledDisplayInfo;
        private readonly Dictionary<ChipType, ChipInfo> _chipInherentPropertyDict;
        private readonly int _fieldRate;
        private readonly Label _labelRate;

        public Frm_TVScreenConfig(string selectedPortName, ILCTServerBaseProxy proxy, ComplexLEDDisplayInfo ledDisplayInfo, Dictionary<ChipType, ChipInfo> chipInherentPropertyDict, int fieldRate)
            : base("TV screen configuration", 600, 260)
        {
            _selectedPortName = selectedPortName;
            _proxy = proxy;
            _ledDisplayInfo = ledDisplayInfo;
            _chipInherentPropertyDict = chipInherentPropertyDict;
            _fieldRate = fieldRate;

            _labelRate = new Label { Name = "label_rate", Dock = DockStyle.Bottom, Height = 24 };
            Controls.Add(_labelRate);
            // The list is filled on Load rather than in the constructor, so the work runs when the
            // form is first shown.
            Load += (s, e) => OnLoadJob();
        }

        private void OnLoadJob()
        {
            Dictionary<string, List<ILEDDisplayInfo>> displays = new Dictionary<string, List<ILEDDisplayInfo>>();
            // With no display info, the dictionary stays empty and FillScreenList gets no screens.
            // A null port name becomes an empty key because Dictionary keys cannot be null.
            if (_ledDisplayInfo != null)
            {
                displays.Add(_selectedPortName ?? string.Empty, new List<ILEDDisplayInfo> { _ledDisplayInfo });
            }
            FillScreenList(displays);
            // The rate is shown as given and is not checked: 60 gives "Frame rate: 60 Hz".
            _labelRate.Text = string.Format("Frame rate: {0} Hz", _fieldRate);
        }
    }
}
