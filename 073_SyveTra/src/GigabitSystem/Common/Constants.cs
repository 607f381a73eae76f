using System.Windows.Forms;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Constants of the LS chips' PM/DM data, as 063's ChipCommon.ConstValue gives them for the same data.</summary>
    public static class Constants
    {
        /// <summary>16-bit words of a PM buffer (4096 bytes, the LS chips' ReadPMDataLen).</summary>
        public const int DataLength = 2048;

        /// <summary>Folder of the PM/DM template files; ends with a separator.</summary>
        public static readonly string PMDataFolder = Application.StartupPath + "\\CommonData\\";
    }
}
