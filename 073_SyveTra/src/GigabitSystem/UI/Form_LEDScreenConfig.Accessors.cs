using BaseDataManager.Mode.ScanBorad;
using SyveTra.GigabitSystem.Common;
using SyveTra.GigabitSystem.CommonInfoAccessor;

namespace SyveTra.GigabitSystem.UI
{
    // The members of Form_LEDScreenConfig that take the data-side types (ScanBoardCardVer, the
    // CommonInfoAccessor events), kept apart from the window itself.
    public partial class Form_LEDScreenConfig
    {
        /// <summary>Versions of the receiving cards read by FrmSysConfigMode.</summary>
        public ScanBoardCardVer ScanBoardInfo { get; set; }

        /// <summary>Raised when the screen connection was written to the software space of the sending card.</summary>
        public event ScreenInfoChangedEventHandler ScreenInfoChangedEvent;

        /// <summary>Raised when the sending-card modulation settings were written.</summary>
        public event SenderModulationInfoChangedEventHandler SenderModulationInfoChangedEvent;

        protected void RaiseScreenInfoChanged(ScreenInfoChangedEventArgs e) => ScreenInfoChangedEvent?.Invoke(this, e);

        protected void RaiseSenderModulationInfoChanged(SenderModulationInfoChangedEventArgs e) => SenderModulationInfoChangedEvent?.Invoke(this, e);
    }
}
