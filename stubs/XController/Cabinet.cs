// Stand-in for an Ethernet LED controller: one receiving card (cabinet) it reports.
namespace XController
{
    /// <summary>
    /// A receiving card on the controller: its id, output (port), index on the output and the
    /// output card (sub-card) it hangs on.
    /// </summary>
    public class Cabinet
    {
        public ulong Id { get; set; }

        public int Output { get; set; }

        public int Index { get; set; }

        public int SubCard { get; set; }
    }
}
