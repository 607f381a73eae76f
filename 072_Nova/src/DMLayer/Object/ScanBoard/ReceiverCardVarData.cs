using System.Collections.Generic;

namespace Nova.DMLayer.Object.ScanBoard
{
    /// <summary>
    /// Receiving-card data kept by the program beside the card's own parameters.
    /// </summary>
    public class ReceiverCardVarData
    {
        public List<CabinetConstruction.HubMappingInfo> HubMappingInfos { get; set; } = new List<CabinetConstruction.HubMappingInfo>();


        /// <summary>Cabinet size in pixels.</summary>
        public uint Width { get; set; }
        public uint Height { get; set; }

        /// <summary>Modules across and down.</summary>
        public byte ModuleCols { get; set; }
        public byte ModuleRows { get; set; }

        /// <summary>Data groups the card drives logically (some driver types double them).</summary>
        public int LogicalDataGroupCount { get; set; }

        public DisplayParam.DisplayParam DisplayParam { get; set; } = new DisplayParam.DisplayParam();
        public ModuleCascadeDirection ModCascadeType { get; set; }
        public ushort PhysicalDataGroupCount { get; set; }
    }
}
