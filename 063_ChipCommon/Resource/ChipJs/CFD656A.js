// CFD656A driver chip script, run by ChipManager (Jint). getBaseProp gives the chip's base
// properties as ChipBaseProp reads them: 16 output channels, register groups of 8 bytes
// (two bytes for each of R, G, B and a reserved word), a PWM chip with neither CBB, P615 nor
// MG2.0 support; every property left out reads as 0 / false.
function getBaseProp() {
    return {
        ChannelCnt: 16,
        RegGroupCnt: 4,
        OneGroupRegisterBytes: 8,
        CfgRegNum: 4,
        SupportCbb: false,
        SupportP615: false,
        SupportMG2_0: false,
        SupportReset: false
    };
}
