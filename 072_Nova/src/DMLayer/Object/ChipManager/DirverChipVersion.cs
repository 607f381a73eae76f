/*
 * Holds a driver chip's three version numbers; ToString joins them with dots, so 1, 2 and 3 give
 * 1.2.3.
 */
namespace Nova.DMLayer.Object.ChipManager
{
    /// <summary>Version of a driver chip: main.sub.revision.</summary>
    public class DirverChipVersion
    {
        public int MainVer { get; set; }

        public int SubVer { get; set; }

        public int Revision { get; set; }

        public override string ToString()
        {
            return MainVer + "." + SubVer + "." + Revision;
        }
    }
}
