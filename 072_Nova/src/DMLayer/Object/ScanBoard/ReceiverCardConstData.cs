using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.CapabilityParam;
using Nova.DMLayer.Object.RegValue;

namespace Nova.DMLayer.Object.ScanBoard
{
    public class ReceiverCardConstData
    {
        public CabinetConstructionInfo CabinetConstructionInfo { get; set; } = new CabinetConstructionInfo();
        public RegValueGroup[] ChipRegisterGroups { get; set; }

        /// <summary>Driver-chip timing capability of the card (clock, refresh, gray depth).</summary>
        public Nova.DMLayer.Object.CapabilityParam.CapabilityParam CapabilityParam { get; set; } = new Nova.DMLayer.Object.CapabilityParam.CapabilityParam();

        /// <summary>Row-decoder parameters.</summary>
        public DecodeParam DecodeParam { get; set; } = new DecodeParam();

        /// <summary>Row-decoder parameters of CBB (chip built-in) decoding.</summary>
        public DecodeParamCbb DecodeParamCBB { get; set; } = new DecodeParamCbb();
    }
}
