/*
 * Decoding chip of a module, numbered in declaration order from C at 0. The value is cast straight
 * from the decode-type byte read off a card. Its number, together with the decode sub-type, keys
 * the chip-catalogue lookup for a display name.
 */
namespace Nova.DMLayer.Common
{
    public enum ModuleDecodeType
    {
        C = 0,
        Chip_MBI5025,
        Chip_MBI5026,
        Chip_MBI5042,
        ModuleDecode_CCD,
        ModuleDecode_DExx04B,
        ModuleDecode_DExx04P,
        ModuleDecode_LSE1100,
        ModuleDecode_LSE1101,
        ModuleDecode_LSE1109,
        ModuleDecode_LSE1121,
        ModuleDecode_LSE1122,
        ModuleDecode_LSE1130,
        ModuleDecode_Laser,
        ModuleDecode_LinearImage,
        ModuleDecode_LinearImageCp,
        ModuleDecode_LinearLXcing,
        ModuleDecode_NR300,
        ModuleDecode_OD1004,
        ModuleDecode_OD1312,
        ModuleDecode_OD1313,
        ModuleDecode_OD1606,
        ModuleDecode_OD1608A,
        ModuleDecode_OD1688,
        ModuleDecode_OV3660,
        ModuleDecode_OV7648,
        ModuleDecode_OV7725,
        ModuleDecode_OV7740
    }
}
