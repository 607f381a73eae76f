using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SyveTra.GigabitSystem.Log;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Keeps the match between the function cards' serial ports and the sending cards: Initalize
    /// writes the SNs of the connected sending cards (one a line, from the device service's
    /// equipment table) to the SN list file that the function-card tool reads, then watches the
    /// match file that tool writes and raises CommPortMatchInfoIsChangedEvent when it changes.
    /// </summary>
    public class SerialPortMatch
    {
        private readonly string _matchFile;
        private readonly string _snListFile;
        private FileSystemWatcher _watcher;

        public SerialPortMatch(ILCTServerBaseProxy proxy, string matchConfigFile, string senderSnListFile)
        {
            ServerProxy = proxy;
            _matchFile = matchConfigFile == null ? null : matchConfigFile.Replace('\\', Path.DirectorySeparatorChar);
            _snListFile = senderSnListFile == null ? null : senderSnListFile.Replace('\\', Path.DirectorySeparatorChar);
        }

        public event EventHandler CommPortMatchInfoIsChangedEvent;

        public ILCTServerBaseProxy ServerProxy { get; }

        /// <summary>The sending-card SNs of the equipment table (empty entries left out, each once).</summary>
        public List<string> GetSenderSNList()
        {
            List<string> sns = new List<string>();
            Dictionary<string, EquipmentInfo> table = ServerProxy?.EquipmentTable;
            if (table != null)
            {
                foreach (EquipmentInfo info in table.Values.ToList())
                {
                    if (info != null && !string.IsNullOrEmpty(info.FirstSenderSN) && !sns.Contains(info.FirstSenderSN))
                    {
                        sns.Add(info.FirstSenderSN);
                    }
                }
            }
            return sns;
        }

        public void Initalize()
        {
            try
            {
                if (!string.IsNullOrEmpty(_snListFile))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_snListFile)));
                    File.WriteAllLines(_snListFile, GetSenderSNList());
                }
                if (!string.IsNullOrEmpty(_matchFile) && _watcher == null)
                {
                    string full = Path.GetFullPath(_matchFile);
                    Directory.CreateDirectory(Path.GetDirectoryName(full));
                    _watcher = new FileSystemWatcher(Path.GetDirectoryName(full), Path.GetFileName(full))
                    {
                        NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.Size
                    };
                    _watcher.Changed += OnMatchFileEvent;
                    _watcher.Created += OnMatchFileEvent;
                    _watcher.Deleted += OnMatchFileEvent;
                    _watcher.EnableRaisingEvents = true;
                }
            }
            catch (Exception ex)
            {
                SystemLogCtrl.Error("SerialPortMatch.Initalize: " + ex.Message);
            }
        }

        public void Terminate()
        {
            if (_watcher != null)
            {
                _watcher.EnableRaisingEvents = false;
                _watcher.Dispose();
                _watcher = null;
            }
        }

        private void OnMatchFileEvent(object sender, FileSystemEventArgs e)
        {
            CommPortMatchInfoIsChangedEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
