using SyveTra.GigabitSystem.UI.LoadProgramsControl;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>A program update of a port begins or ends.</summary>
    public delegate void UpdateProgramChangeEventHandle(object sender, UpdateProgramArgs e);
}
