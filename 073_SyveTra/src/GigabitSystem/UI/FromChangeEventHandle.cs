using System;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>A program-update window opened (load) or closed.</summary>
    public delegate void FromChangeEventHandle(object sender, EventArgs e);
}
