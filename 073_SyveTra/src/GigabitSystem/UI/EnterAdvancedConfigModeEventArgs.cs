using System;
using SyveTra.GigabitSystem.Common;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Frm_SmartConfigScreen asks the main window to switch to the advanced screen configuration;
    /// when it loaded a configuration file it hands over the receiving-card data it read.
    /// (ScanBoardVersionInfo is in EnterAdvancedConfigModeEventArgs.Accessors.cs.)
    /// </summary>
    public partial class EnterAdvancedConfigModeEventArgs : EventArgs
    {
        public EnterAdvancedConfigModeEventArgs(bool isLoadConfigFileSuccess, ScanBoardProperty scanBoardProp)
        {
            IsLoadConfigFileSuccess = isLoadConfigFileSuccess;
            ScanBoardProp = scanBoardProp;
        }

        public bool IsLoadConfigFileSuccess { get; }

        public ScanBoardProperty ScanBoardProp { get; }
    }
}
