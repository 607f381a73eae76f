namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Handler of a change of a port's screens.</summary>
    public delegate void ScreenInfoChangedEventHandler(object sender, ScreenInfoChangedEventArgs e);
}
