using Nova.DMLayer.Object.CabinetConstruction;
using Nova.DMLayer.Object.CapabilityParam;
using Nova.DMLayer.Object.RegValue;

namespace Nova.DMLayer.Object.ScanBoard
{
    public class ReceiverCardConstData
    {
        [Newtonsoft.Json.JsonProperty("createCabinetInfo")]
        public CabinetConstructionInfo CabinetConstructionInfo { get; set; } = new CabinetConstructionInfo();
        public RegValueGroup[] ChipRegisterGroups { get; set; }

        /// <summary>Driver-chip timing capability of the card (clock, refresh, gray depth).</summary>
        public Nova.DMLayer.Object.CapabilityParam.CapabilityParam CapabilityParam { get; set; } = new Nova.DMLayer.Object.CapabilityParam.CapabilityParam();

        /// <summary>Row-decoder parameters.</summary>
        public DecodeParam DecodeParam { get; set; } = new DecodeParam();

        /// <summary>Row-decoder parameters of CBB (chip built-in) decoding.</summary>
        public DecodeParamCbb DecodeParamCBB { get; set; } = new DecodeParamCbb();

        /// <summary>Light-board flash topology (module flashes), read from and written to the card by 028.</summary>
        public ModuleFlash.ModuleFlashInfo ModuleFlashInfo { get; set; } = new ModuleFlash.ModuleFlashInfo();
    

        /// <summary>Who made the cabinet and the library folder it is sorted into.</summary>
        [Newtonsoft.Json.JsonProperty("factoryInfo")]
        public FactoryInfo FactoryInfo { get; set; } = new FactoryInfo();

        /// <summary>Version of the chip library the driver chip came from.</summary>
        public ChipManager.DirverChipVersion DriverChipVersion { get; set; }

        /// <summary>Chip registers written while bad points are detected (a plug-in fills them from ChipRegisterGroups).</summary>
        public RegValue.RegValueGroup[] ChipRegisterBadPoint { get; set; }
        /// <summary>Chip registers of the power-on (latch power) block.</summary>
        public RegValue.RegValueGroup[] ChipRegisterLatPower { get; set; }
        /// <summary>Chip registers of the point-detection block.</summary>
        public RegValue.RegValueGroup[] ChipRegisterPointDetect { get; set; }
        /// <summary>Latch RAM tables of the display, bad-point and power-on blocks.</summary>
        public byte[] LatRamDisplay { get; set; }
        public byte[] LatRamBadPoint { get; set; }
        public byte[] LatRamPowerOn { get; set; }

        public uint[] ICVLED { get; set; }
        public MG20Param MG20Param { get; set; } = new MG20Param();
        public P615Info P615Info { get; set; } = new P615Info();
    }
}
