using System.IO;

namespace SelnoTor.LibManage
{
    /// <summary>
    /// The library's own configuration (<see cref="LibraryInfo"/>): read from and saved to
    /// <see cref="LibraryInfo.LibPath"/> as XML; the folders it names follow <see cref="LibCommon"/>.
    /// </summary>
    public class LibFileConfig
    {
        private static readonly object _lock = new object();
        private static LibFileConfig _instance;
        private LibraryInfo _fileConfig;

        public static LibFileConfig GetInstance()
        {
            lock (_lock)
            {
                if (_instance == null)
                {
                    _instance = new LibFileConfig();
                }
                return _instance;
            }
        }

        /// <summary>The configuration, read from LibPath on first use (a new one when that file is missing or unreadable).</summary>
        public LibraryInfo GetFileConfig()
        {
            if (_fileConfig == null)
            {
                var config = new LibraryInfo();
                if (!File.Exists(config.LibPath) || !XmlOperation.LoadConfigFile(config.LibPath, ref config))
                {
                    config = new LibraryInfo();
                }
                _fileConfig = config;
            }
            return _fileConfig;
        }

        /// <summary>Copies the given configuration into the held one.</summary>
        public void SetFileConfig(LibraryInfo libraryInfo)
        {
            if (libraryInfo == null)
            {
                return;
            }
            var current = GetFileConfig();
            if (!ReferenceEquals(current, libraryInfo))
            {
                libraryInfo.CopyTo(current);
            }
        }

        public bool SaveLibConfigFile()
        {
            var config = GetFileConfig();
            return XmlOperation.SaveConfigFile(config.LibPath, config);
        }
    }
}
