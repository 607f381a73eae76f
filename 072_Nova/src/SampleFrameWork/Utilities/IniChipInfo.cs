using System.Collections.Generic;

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>
    /// A chip of the support list: its hex code and, per frame-rate framework version ("V2.1"...),
    /// whether the card supports it.
    /// </summary>
    public class IniChipInfo
    {
        public string ChipCode { get; set; }
        public Dictionary<string, bool> FieldFreqAdaps { get; set; }
        /// <summary>0 for a driver chip entry.</summary>
        public int ChipType { get; set; }
    

        public string ChipName { get; set; }
    }
}
