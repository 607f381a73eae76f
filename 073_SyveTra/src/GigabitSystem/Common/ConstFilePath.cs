namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Paths of data files that windows offer by default.</summary>
    public static class ConstFilePath
    {
        /// <summary>The EDID file the EDID writer offers first (config\EDID.bin beside the program).</summary>
        public static readonly string EDID_FILE_PATH = System.AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/') + "\\config\\EDID.bin";
    }
}
