using System.Collections.Generic;

namespace Nova.SelnoTor.Plugins.ChipCommon.Helper
{
    /// <summary>
    /// The plug-ins' hand-over to the bad-point (failure LED) detection: their views and package
    /// builders pass it the chip's bad-point register rows (8 bytes a row: Red, Green, Blue, VRed,
    /// low byte first) when elimination is switched on. The detection program that takes them is
    /// not in the repository, so the helper keeps what it was handed and sends nothing itself.
    /// </summary>
    public class GetBadPointHelper
    {
        /// <summary>The register rows of the last OnButtonSetConfig (null before the first).</summary>
        public List<byte[]> RegisterRows { get; private set; }

        /// <summary>The caller's owner argument of the last OnButtonSetConfig (the callers pass null).</summary>
        public object Owner { get; private set; }

        /// <summary>Takes the bad-point register rows for the detection.</summary>
        public void OnButtonSetConfig(List<byte[]> registerRows, object owner = null)
        {
            RegisterRows = registerRows;
            Owner = owner;
        }
    }
}
