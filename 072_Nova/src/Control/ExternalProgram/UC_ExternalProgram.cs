using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Nova.Control.ExternalProgram
{
    /// <summary>
    /// One external program on a page of Form_ExternalContaner: a button with the program's name
    /// that starts it and reports the outcome through RunExternalProgramEvent.
    /// </summary>
    public class UC_ExternalProgram : UserControl
    {
        /// <summary>Outcome of starting an external program.</summary>
        public class RunExternalEventArgs : EventArgs
        {
            public RunExternalEventArgs(string programPath, bool isResult, Exception runException)
            {
                ProgramPath = programPath;
                IsResult = isResult;
                RunException = runException;
            }

            public string ProgramPath { get; private set; }

            /// <summary>True when the program started.</summary>
            public bool IsResult { get; private set; }

            /// <summary>Why it did not start (null when it did).</summary>
            public Exception RunException { get; private set; }
        }

        public UC_ExternalProgram(string programName, string programPath)
        {
            ProgramName = programName;
            ProgramPath = programPath;
            Size = new Size(140, 36);
            Button button = new Button { Dock = DockStyle.Fill, Text = programName };
            button.Click += (s, e) => Run();
            Controls.Add(button);
        }

        public event EventHandler<RunExternalEventArgs> RunExternalProgramEvent;

        public string ProgramName { get; private set; }

        public string ProgramPath { get; private set; }

        /// <summary>Starts the program in its own folder.</summary>
        public void Run()
        {
            Exception error = null;
            try
            {
                ProcessStartInfo info = new ProcessStartInfo(ProgramPath)
                {
                    WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(ProgramPath)),
                    UseShellExecute = true
                };
                Process.Start(info);
            }
            catch (Exception ex)
            {
                error = ex;
            }
            EventHandler<RunExternalEventArgs> handler = RunExternalProgramEvent;
            if (handler != null)
            {
                handler(this, new RunExternalEventArgs(ProgramPath, error == null, error));
            }
        }
    }
}
