using System;
using SyveTra.GigabitSystem.UI.LoadProgramsControl;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.UI
{
    /// <summary>
    /// Firmware upgrade: sends a program file chosen by the user to a receiving card (port,
    /// sending card, output port, card, hex address) through the device service, telling the main window when the update of a port
    /// begins and ends (it pauses monitoring then) and when the window opens and closes.
    /// </summary>
    public class LoadProgramsForm : Frm_LoadProgram
    {
        private readonly int _senderIndex;
        private readonly int _portIndex;
        private readonly string _programFile;

        public LoadProgramsForm(ILCTServerBaseProxy proxy, int senderIndex, int portIndex, string programFile)
            : base("Program upgrade", programFile)
        {
            LCTServerProxy = proxy;
            _senderIndex = senderIndex;
            _portIndex = portIndex;
            _programFile = programFile;
            FormClosed += (s, e) =>
            {
                FromChangeEventHandle handler = UpdateHardwareFromClosed;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            };
        }

        public event FromChangeEventHandle UpdateHardwareFromLoad;

        public event FromChangeEventHandle UpdateHardwareFromClosed;

        public event UpdateProgramChangeEventHandle BegainUpdateProgramEvent;

        public event UpdateProgramChangeEventHandle EndUpdateProgramEvent;

        public string DistributorLangFile { get; set; }

        public string Sender3DLangFile { get; set; }

        public string HWInfoLangFileName { get; set; }

        /// <summary>False: the sending cards are off; nothing is sent.</summary>
        public bool IsEnableSender { get; set; }

        protected override void OnUpdateProgram(string port, bool begins)
        {
            UpdateProgramChangeEventHandle handler = begins ? BegainUpdateProgramEvent : EndUpdateProgramEvent;
            if (handler != null)
            {
                handler(this, new UpdateProgramArgs(port));
            }
        }

        protected override void OnLoadJob()
        {
            FromChangeEventHandle handler = UpdateHardwareFromLoad;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            base.OnLoadJob();
        }
    }
}
