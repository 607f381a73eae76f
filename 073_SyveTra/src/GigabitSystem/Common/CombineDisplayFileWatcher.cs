/*
 * Keeps one FileSystemWatcher for each of the two file paths that is set, and turns every change,
 * creation, deletion or rename of either file into one parameterless event. StartWatcher builds
 * the watchers and StopWatcher or Dispose releases them. The watcher array is the only state, and
 * IsWatching reads it.
 */
using System;
using System.IO;
using SyveTra.GigabitSystem.Log;
using SyveTra.Message.Client;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Watches the combined-display files (the super-display configuration and the sending-card
    /// SN match) that the combined-display manager and other programs write, and raises
    /// CombineDisplayFileIsChangedEvent when either is written, created, renamed or deleted, so the
    /// main window rebuilds its physical displays.
    /// </summary>
    public class CombineDisplayFileWatcher : IDisposable
    {
        private readonly string[] _files;
        /// <summary>
        /// An empty array rather than null lets IsWatching and StopWatcher work before any start.
        /// </summary>
        private FileSystemWatcher[] _watchers = new FileSystemWatcher[0];

        public CombineDisplayFileWatcher(ILCTServerBaseProxy proxy, string supperDisplayConfigFile, string senderSnMatchFile)
        {
            ServerProxy = proxy;
            _files = new[] { supperDisplayConfigFile, senderSnMatchFile };
        }

        public event EventHandler CombineDisplayFileIsChangedEvent;

        public ILCTServerBaseProxy ServerProxy { get; }

        /// <summary>
        /// Stays false when no file could be watched, so calling StartWatcher again retries.
        /// </summary>
        public bool IsWatching => _watchers.Length > 0;

        /// <summary>Starts watching (the folders are created when missing); a second call does nothing.</summary>
        public void StartWatcher()
        {
            if (IsWatching)
            {
                return;
            }
            System.Collections.Generic.List<FileSystemWatcher> list = new System.Collections.Generic.List<FileSystemWatcher>();
            foreach (string file in _files)
            {
                if (string.IsNullOrEmpty(file))
                {
                    continue;
                }
                try
                {
                    // Backslashes become the platform separator so Windows-style paths resolve
                    // elsewhere; the watcher then filters on the bare file name.
                    string full = Path.GetFullPath(file.Replace('\\', Path.DirectorySeparatorChar));
                    string dir = Path.GetDirectoryName(full);
                    // The watcher needs an existing folder; this call does nothing when the folder
                    // is already there.
                    Directory.CreateDirectory(dir);
                    FileSystemWatcher w = new FileSystemWatcher(dir, Path.GetFileName(full))
                    {
                        NotifyFilter = NotifyFilters.LastWrite | NotifyFilters.FileName | NotifyFilters.Size | NotifyFilters.CreationTime
                    };
                    w.Changed += OnFileEvent;
                    w.Created += OnFileEvent;
                    w.Deleted += OnFileEvent;
                    // Renamed uses a different handler type, so a lambda forwards it;
                    // RenamedEventArgs derives from FileSystemEventArgs.
                    w.Renamed += (s, e) => OnFileEvent(s, e);
                    w.EnableRaisingEvents = true;
                    list.Add(w);
                }
                catch (Exception ex)
                {
                    // A failing path is logged and skipped, and the other file is still watched.
                    SystemLogCtrl.Error("CombineDisplayFileWatcher " + file + ": " + ex.Message);
                }
            }
            _watchers = list.ToArray();
        }

        public void StopWatcher()
        {
            foreach (FileSystemWatcher w in _watchers)
            {
                w.EnableRaisingEvents = false;
                w.Dispose();
            }
            // Reset so IsWatching turns false and StartWatcher can start again.
            _watchers = new FileSystemWatcher[0];
        }

        private void OnFileEvent(object sender, FileSystemEventArgs e)
        {
            // The file and the kind of change are dropped, so subscribers must reread both files.
            CombineDisplayFileIsChangedEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose() => StopWatcher();
    }
}
