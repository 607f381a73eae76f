using System;

namespace SyveTra.GigabitSystem.UI.LoadProgramsControl
{
    /// <summary>The sending card port whose programs are being updated.</summary>
    public class UpdateProgramArgs : EventArgs
    {
        public UpdateProgramArgs(string comport)
        {
            Comport = comport;
        }

        public string Comport { get; private set; }
    }
}
