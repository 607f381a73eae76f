using System.Collections.Generic;

namespace Nova.DMLayer.Object.ScanBoard
{
    /// <summary>
    /// Receiving-card data kept by the program beside the card's own parameters.
    /// </summary>
    public class ReceiverCardVarData
    {
        public List<HubMappingInfo> HubMappingInfos { get; set; } = new List<HubMappingInfo>();
    

        /// <summary>Cabinet size in pixels.</summary>
        public ushort Width { get; set; }
        public ushort Height { get; set; }

        /// <summary>Modules across and down.</summary>
        public ushort ModuleCols { get; set; }
        public ushort ModuleRows { get; set; }

        /// <summary>Data groups the card drives logically (some driver types double them).</summary>
        public int LogicalDataGroupCount { get; set; }
    }
}
