namespace Common.Public.Enums
{
    /// <summary>
    /// Frame-frequency (VS) version of a chip plug-in. The plug-ins and their callers spell the
    /// same version many ways; every spelling of one version shares its value. Versions 1..5 run
    /// in the order V1.0, V2.0, V3.0, V2.1, V3.1 (the order ChipFactoryHelper.GetLastFrequencyVersion
    /// walks, and the One..Five / F67..F73 / raw auto-frequency bytes the scan-board code reads).
    /// </summary>
    public enum FreVerionEnum
    {
        /// <summary>No version: the factory takes the first plug-in found.</summary>
        None = 0,

        Ver_V1_0 = 1,
        FreV1_0 = Ver_V1_0,
        Version1 = Ver_V1_0,
        One = Ver_V1_0,
        F67 = Ver_V1_0,
        Simple_80K_8Bit = Ver_V1_0,

        Ver_V2_0 = 2,
        V2 = Ver_V2_0,
        _VsFreV2_0 = Ver_V2_0,
        V2_2 = Ver_V2_0,
        All_HaveChecked = Ver_V2_0,
        VDH_FrequencyWithoutVirtual_DP3378S = Ver_V2_0,
        Two = Ver_V2_0,
        F69 = Ver_V2_0,
        AutoFreVersion1 = Ver_V2_0,
        Simple_80K_16Bit = Ver_V2_0,

        Ver_V3_0 = 3,
        V3 = Ver_V3_0,
        Edition3 = Ver_V3_0,
        Three = Ver_V3_0,
        AutoFreVersion2 = Ver_V3_0,
        Vsync_1B = Ver_V3_0,

        Ver_V2_1 = 4,
        V2_1 = Ver_V2_1,
        V21 = Ver_V2_1,
        Ver2_1 = Ver_V2_1,
        Version2_1 = Ver_V2_1,
        FrequencyVersion_2_1 = Ver_V2_1,
        VERSION_TWENTY_ONE = Ver_V2_1,
        Normal = Ver_V2_1,
        FreVerion_3 = Ver_V2_1,
        Four = Ver_V2_1,
        F71 = Ver_V2_1,
        AutoFreVersion1Crypt1 = Ver_V2_1,
        Single_IC_Gamma = Ver_V2_1,

        Ver_V3_1 = 5,
        V3_1 = Ver_V3_1,
        V31 = Ver_V3_1,
        ChipOldVersion = Ver_V3_1,
        Five = Ver_V3_1,
        F73 = Ver_V3_1,
        AutoFreVersion1Crypt2 = Ver_V3_1,
        ScanCBB = Ver_V3_1,

        /// <summary>Plug-in without a frame-frequency version (ChipPlugin's default).</summary>
        OLD = 6,
        NoVs = OLD,

        /// <summary>Matches every version (ChipBPExtendHelper).</summary>
        all = 7,

        FlexVs = 8,
        SetVs = 9,

        /// <summary>Register addressing variants of the scan board (ChipRegisterHelper).</summary>
        HighVersion = 10,
        LowVersion = 11,
        THhirdVersion_V2 = 12,
        Ver12048 = 13,

        PartWaveRefresh = 14
    }
}
