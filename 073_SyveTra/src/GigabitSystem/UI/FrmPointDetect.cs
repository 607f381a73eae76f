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
    /// Point (LED) detection: lists the screens of every port whose receiving cards check their
    /// LEDs, with the chip data and detection settings the main window sets; it tells the main
    /// window when a detection begins and ends (monitoring pauses meanwhile).
    /// </summary>
    public class FrmPointDetect : ScreenListForm
    {
        public FrmPointDetect()
            : base("Point detection")
        {
            FormClosing += (s, e) => e.Cancel = !IsCloseWindow && !IsAllowCloseWin;
            Load += (s, e) => OnLoadJob();
        }

        /// <summary>The driver chips' built-in properties (which chips support point detection).</summary>
        public static Dictionary<ChipType, ChipInfo> ChipInherentDict { get; set; }

        /// <summary>The detection settings of the program configuration.</summary>
        public static Dictionary<string, PointDetectConfig> PointDetectConfigDict { get; set; }

        public event EventHandler BeginDetectEvent;

        public event EventHandler CompletedDetectEvent;

        public ILCTServerBaseProxy ServerProxy { get; set; }

        public Dictionary<string, List<ILEDDisplayInfo>> AllCommPortLedDisplayDic { get; set; }

        public bool IsDemoMode { get; set; }

        public bool IsNoHardWare { get; set; }

        /// <summary>True while no detection runs: the window may be closed.</summary>
        public bool IsAllowCloseWin
        {
            get { return !_isDetecting; }
        }

        /// <summary>Set by the main window when it closes: the window closes even during a detection.</summary>
        public bool IsCloseWindow { get; set; }

        private bool _isDetecting;

        private void OnLoadJob()
        {
            FillScreenList(AllCommPortLedDisplayDic);
        }
    }
}
