/*
 * Builds six 8-byte rows from the Red values of chip register groups 1 to 17 on the shared
 * receiver card, then passes them to GetBadPointHelper.OnButtonSetConfig. Each row holds each
 * group's low byte then high byte, three groups per row and two in the last, padded with zeros.
 * The high byte of group 5 additionally has bit 1 set.
 */
using Nova.DMLayer.Object;
using Nova.SelnoTor.Plugins.ChipCommon;
using Nova.SelnoTor.Plugins.ChipCommon.Helper;
using System.Collections.Generic;

namespace Chip_CFD656A_Pro.Utils
{
    public static class BadPointHelper
    {
        public static void RemoveBadPoint()
        {
            GetBadPointHelper helper = new GetBadPointHelper();
            List<byte[]> bitReg = new List<byte[]>()
            {

                new byte[] { RedLowBit(1), RedHightBit(1), RedLowBit(2), RedHightBit(2), RedLowBit(3), RedHightBit(3), 0x00,0x00 },
                new byte[] { RedLowBit(4), RedHightBit(4), RedLowBit(5), (byte)(RedHightBit(5) | 0x02), RedLowBit(6), RedHightBit(6), 0x00,0x00 },
                new byte[] { RedLowBit(7), RedHightBit(7), RedLowBit(8),RedHightBit(8) , RedLowBit(9), RedHightBit(9), 0x00, 0x00},
                new byte[] { RedLowBit(10), RedHightBit(10), RedLowBit(11), RedHightBit(11), RedLowBit(12), RedHightBit(12), 0x00, 0x00},
                new byte[] { RedLowBit(13), RedHightBit(13), RedLowBit(14), RedHightBit(14), RedLowBit(15), RedHightBit(15), 0x00, 0x00},
                new byte[] { RedLowBit(16), RedHightBit(16), RedLowBit(17), RedHightBit(17), 0x00, 0x00, 0x00, 0x00},
            };
            helper.OnButtonSetConfig(bitReg, null);
        }

        /// <summary>
        /// Takes bits 15 down to 8 of a group's Red value; groupIndex is 1-based.
        /// </summary>
        private static byte RedHightBit(int groupIndex)
        {
            var info = CommonConstValue.Instance.ReceiverCardInstance;
            return (byte)UIntOperation.GetBitsValue(info.ConstData.ChipRegisterGroups[groupIndex -1].Red, 15, 8);
        }

        /// <summary>
        /// Takes bits 7 down to 0 of a group's Red value; groupIndex is 1-based.
        /// </summary>
        private static byte RedLowBit(int groupIndex)
        {
            var info = CommonConstValue.Instance.ReceiverCardInstance;
            return (byte)UIntOperation.GetBitsValue(info.ConstData.ChipRegisterGroups[groupIndex - 1].Red, 7, 0);
        }

    }
}
