using System.Collections.Generic;

namespace ProgramInfo.Entity
{
    /// <summary>
    /// The firmware library catalogue (ScanFileConfig XML): every paired zip + ini package.
    /// </summary>
    public class ProgramFiles
    {
        public List<ProgramFile> LibList { get; set; } = new List<ProgramFile>();
    }
}
