/*
 * Numbered from Doubledrive at 0. Doubledrive rounds an odd data-group count up, and SerialDrivers
 * selects the serial labels.
 */
namespace Nova.DMLayer.Common
{
    public enum ModuleScreenDriverType
    {
        Doubledrive = 0,
        One,
        ScanChip,
        SerialChip,
        SerialDrivers,
        SeriseDriver_DataScan,
        SixteenDriver,
        HUB16,
        Driver64,
        Direct800K,
        NormalChipType_32Data,
        CD13V510,
        CFD328HC_BDS,
        COBRA,
        DC05,
        DP3378S,
        FP7214_3
    }
}
