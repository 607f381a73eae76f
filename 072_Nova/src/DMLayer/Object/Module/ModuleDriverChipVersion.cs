/*
 * ToString joins the three integers with dots, unpadded and unchecked: MainVer 2, SubVer 1,
 * Revision 0 gives "2.1.0".
 */
namespace Nova.DMLayer.Object.Module
{
    /// <summary>Driver-chip library version of a module: main.sub.revision.</summary>
    public class ModuleDriverChipVersion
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
