namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// The version record of a screen configuration package (read from the package's XML); the
    /// configuration mode dialog records in it which package (zip) it came from.
    /// </summary>
    public class VersionConfig
    {
        /// <summary>File name of the configuration package the record belongs to.</summary>
        public string ZipFileName { get; set; }
    }
}
