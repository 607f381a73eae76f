using System;

namespace LCT.DataManager
{
    /// <summary>Sends a screen configuration (ScreenSendInfo) to the sending cards of a port.</summary>
    public class ScreenManager
    {
        private readonly ScreenSendInfo _info;

        public ScreenManager(ScreenSendInfo info)
        {
            _info = info;
        }

        /// <summary>
        /// Starts the send; Init means it runs and completed is called once when it ends. Any
        /// other state is returned at once and completed is not called. The byte layout in which
        /// a sending card keeps screen information appears nowhere in the code, so a reachable
        /// port with screens gets NotSupported until it is known.
        /// </summary>
        public ScreenState SendScreen(EventHandler<ScreenSendCompeleteEventArgs> completed)
        {
            if (_info == null || _info.ServerProxy == null || !_info.ServerProxy.IsRegisted || string.IsNullOrEmpty(_info.SelectedPortName)
                || _info.ServerProxy.EquipmentTable == null || !_info.ServerProxy.EquipmentTable.ContainsKey(_info.SelectedPortName))
            {
                return ScreenState.NoDevice;
            }
            if (_info.DisplayList == null || _info.DisplayList.Count == 0)
            {
                return ScreenState.NoScreen;
            }
            return ScreenState.NotSupported;
        }
    }
}
