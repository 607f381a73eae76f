using System;
using System.IO;

namespace SyveTra.GigabitSystem.DataBase
{
    /// <summary>
    /// The module and cabinet library file chosen in Frm_SelectDataBase: FileMode.Create makes a
    /// new (empty) library file, FileMode.Open opens an existing one. The file stays open, and
    /// locked against other writers, until Close.
    /// </summary>
    public class ModuleCabinetDataBase
    {
        private FileStream _stream;

        public ModuleCabinetDataBase(string fileName, FileMode mode)
        {
            FileName = fileName;
            try
            {
                _stream = new FileStream(fileName, mode, FileAccess.ReadWrite, FileShare.Read);
            }
            catch (Exception)
            {
                // A missing, locked or read-only file leaves the library closed (IsOpenDataBase false).
                _stream = null;
            }
        }

        public string FileName { get; private set; }

        /// <summary>True while the library file is open.</summary>
        public bool IsOpenDataBase
        {
            get { return _stream != null; }
        }

        public void Close()
        {
            if (_stream != null)
            {
                _stream.Dispose();
                _stream = null;
            }
        }
    }
}
