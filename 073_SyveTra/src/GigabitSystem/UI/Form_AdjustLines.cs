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
    /// Bright and dark line adjustment: lists the screens of every port with the timing it works
    /// from (driver chip, scan type, GCLK cycle, sub-fields, refreshes per frame, frame rate)
    /// handed over by the main window.
    /// </summary>
    public class Form_AdjustLines : ScreenListForm
    {
        private readonly ILCTServerBaseProxy _proxy;
        private readonly Dictionary<string, List<ILEDDisplayInfo>> _allCommPortLedDisplayDic;
        private readonly Dictionary<string, SenderProperty> _senderPropDict;
        private readonly Label _labelTiming;

        public Form_AdjustLines(ILCTServerBaseProxy proxy, Dictionary<string, List<ILEDDisplayInfo>> allCommPortLedDisplayDic, Dictionary<string, SenderProperty> senderPropDict)
            : base("Bright and dark lines")
        {
            _proxy = proxy;
            _allCommPortLedDisplayDic = allCommPortLedDisplayDic;
            _senderPropDict = senderPropDict;

            _labelTiming = new Label { Name = "label_timing", Dock = DockStyle.Bottom, Height = 24 };
            Controls.Add(_labelTiming);
            Load += (s, e) => OnLoadJob();
        }

        public ChipType DriverChipType { get; set; }

        public ScanType ScanType { get; set; }

        public int gclkUnitCycle { get; set; }

        public int partNumPerRef { get; set; }

        public int refNumPerVs { get; set; }

        public int FieldRate { get; set; }

        private void OnLoadJob()
        {
            FillScreenList(_allCommPortLedDisplayDic);
            _labelTiming.Text = string.Format("Chip {0}, scan {1}, GCLK {2}, sub-fields {3}, refreshes {4}, {5} Hz", DriverChipType, ScanType, gclkUnitCycle, partNumPerRef, refNumPerVs, FieldRate);
        }
    }
}
