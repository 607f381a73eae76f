using System.Collections.Generic;

namespace SyveTra.GigabitSystem.HardwareUpdate
{
    /// <summary>
    /// Config.xml of a firmware package: the files it carries (root element DataPackage).
    /// </summary>
    public class DataPackage
    {
        public List<FileConfigInfo> FileConfigInfoList { get; set; } = new List<FileConfigInfo>();
    }
}
