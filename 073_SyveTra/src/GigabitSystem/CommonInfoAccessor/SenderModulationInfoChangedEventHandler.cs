namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Handler of a change of a port's sending-card modulation settings.</summary>
    public delegate void SenderModulationInfoChangedEventHandler(object sender, SenderModulationInfoChangedEventArgs e);
}
