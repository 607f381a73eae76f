/*
 * Sorts driver chip types into families and packs a card's chip register groups into the byte
 * layout of the XM-style 1B register format. UsesXmStyle1bRegisterData widens the IsXMDriverChip
 * family by one type. GetXmStyle1bRegisterBytes does not check the chip type itself; it only reads
 * the register groups.
 */
using Nova.DMLayer.Common;
using Nova.DMLayer.Object.ScanBoard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Commom.Helper
{
    /// <summary>
    /// 驱动芯片助手类
    /// </summary>
    public static class ChipHelper
    {
        /// <summary>
        /// 新驱动系列
        /// </summary>
        /// <param name="moduleChipType"></param>
        /// <returns></returns>
        public static bool IsXMDriverChip(ModuleChipType moduleChipType)
        {
            // The set is rebuilt on every call and matched by exact enum value, so
            // Chip_LYD23221TTL counts here while plain Chip_LYD23221 is added only by
            // UsesXmStyle1bRegisterData.
            var dataHashSet = new HashSet<ModuleChipType>
            {
                ModuleChipType.Chip_XM10480G,
                ModuleChipType.Chip_XM10486G,
                ModuleChipType.Chip_XM11202G,
                ModuleChipType.Chip_XM11201G,
                ModuleChipType.Chip_XM11920G,
                ModuleChipType.Chip_XM11203G,
                ModuleChipType.Chip_XM11206G,
                ModuleChipType.Chip_XM10481G,
                ModuleChipType.Chip_XM11204G,
                ModuleChipType.Chip_LYD23221TTL,
            };

            return dataHashSet.Contains(moduleChipType);
        }

        /// <summary>
        /// 是否使用XM风格 1B数据格式写Reg寄存器
        /// 如已实现的如下：XM系列等
        /// 注意：8F--> 89--> 9C  之间不同驱动发送的寄存器数据格式不同
        /// </summary>
        /// <param name="moduleChipType"></param>
        /// <returns></returns>
        public static bool UsesXmStyle1bRegisterData(ModuleChipType moduleChipType)
        {
            return IsXMDriverChip(moduleChipType) || moduleChipType == ModuleChipType.Chip_LYD23221;
        }

        /// <summary>
        /// 获取XM风格 1B数据格式 写Reg寄存器的原始数据
        /// </summary>
        /// <param name="scanboard"></param>
        /// <returns></returns>
        public static byte[] GetXmStyle1bRegisterBytes(ReceiverCard scanboard)
        {
            // Null-conditional access turns a null card or ConstData into a null result instead of
            // an exception.
            var registerGroups = scanboard?.ConstData?.ChipRegisterGroups;
            if (registerGroups == null || registerGroups.Length == 0)
            {
                return null;
            }
            // 寄存器组个数
            int regGroupNum = registerGroups.Length;
            // 寄存器原始数据：每组6个byte
            var rawData = new byte[regGroupNum * 6];
            // 遍历每行：寄存器组
            for (var i = 0; i < regGroupNum; i++)
            {
                // R 16位分2个byte
                rawData[i * 6 + 0] = (byte)(registerGroups[i].Red & 255);
                // Each 16-bit channel is stored low byte first: Red 0x1234 gives 0x34 then 0x12,
                // and any bits above 16 are dropped by the masks.
                rawData[i * 6 + 1] = (byte)((registerGroups[i].Red & 65280) >> 8);
                // G 16位分2个byte
                rawData[i * 6 + 2] = (byte)(registerGroups[i].Green & 255);
                rawData[i * 6 + 3] = (byte)((registerGroups[i].Green & 65280) >> 8);
                // B 16位分2个byte
                rawData[i * 6 + 4] = (byte)(registerGroups[i].Blue & 255);
                // Group i fills bytes i*6 through i*6+5 in R, G, B order, so 3 groups yield an
                // 18-byte array.
                rawData[i * 6 + 5] = (byte)((registerGroups[i].Blue & 65280) >> 8);
            }
            return rawData;
        }

        /// <summary>
        /// 是否是不需要入库解压谋几类驱动芯片
        /// </summary>
        /// <param name="moduleChipType"></param>
        /// <returns></returns>
        public static bool IsNotNeedDecodeChipDriverChip(ModuleChipType moduleChipType)
        {
            // Exact match against three ND chip types; like IsXMDriverChip, the set is rebuilt per
            // call.
            var dataHashSet = new HashSet<ModuleChipType>
            {
                ModuleChipType.Chip_CFD304_ND,
                ModuleChipType.Chip_CFD301_ND,
                ModuleChipType.Chip_CFD302_ND,
            };

            return dataHashSet.Contains(moduleChipType);
        }
    }
   
}
