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
        /// Starts the send; Init means it runs and completed is called once, off the caller's
        /// thread, when it ends. Any other state is returned at once and completed is not called.
        /// The screens go to the port's first sending card as the program's screen block
        /// (SoftWareSpaceAnalyser, written by ScreenInfoAccessor).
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
            System.Threading.ThreadPool.QueueUserWorkItem(_ =>
            {
                bool ok = new SyveTra.GigabitSystem.CommonInfoAccessor.ScreenInfoAccessor(_info.ServerProxy, _info.HwDeviceType, _info.SelectedPortName)
                    .SaveDviScreenInfoToHW(_info.GraphicsDviInf, 0, _info.DisplayList);
                completed?.Invoke(this, new ScreenSendCompeleteEventArgs(ok ? CompeleteResult.WriteCompete : CompeleteResult.WriteFailed));
            });
            return ScreenState.Init;
        }
    }
}
