namespace ChipCommon.Helper
{
    /// <summary>
    /// Maps a chip's real name ("Chip_ICND2167", "ICND2167") to its logical name, the name of its
    /// plug-in folder Resource\ChipLib\&lt;logical&gt;_Dic and of its [ChipPlugin].
    /// </summary>
    public static class ChipNameHelper
    {
        private const string ChipPrefix = "Chip_";

        public static string ChipRealNameToLogicalName(string chipName)
        {
            if (string.IsNullOrWhiteSpace(chipName))
            {
                return chipName;
            }
            string name = chipName.Trim();
            if (name.StartsWith(ChipPrefix))
            {
                name = name.Substring(ChipPrefix.Length);
            }
            return name;
        }
    }
}
