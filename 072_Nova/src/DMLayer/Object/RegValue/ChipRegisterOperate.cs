using System.Collections.Generic;

namespace Nova.DMLayer.Object.RegValue
{
    /// <summary>Packing of chip register groups into register bytes.</summary>
    public static class ChipRegisterOperate
    {
        /// <summary>
        /// Each group as 8 bytes: Red, Green, Blue and VRed, 16-bit little endian (the layout
        /// 063's ReadScanBoardParamHelper reads back as R, G, B, V). Empty for none.
        /// </summary>
        public static byte[] ChipRegValuesToBytes(List<RegValueGroup> groups)
        {
            if (groups == null)
            {
                return new byte[0];
            }
            var data = new byte[groups.Count * 8];
            for (int i = 0; i < groups.Count; i++)
            {
                var group = groups[i] ?? new RegValueGroup();
                uint[] values = { group.Red, group.Green, group.Blue, group.VRed };
                for (int k = 0; k < 4; k++)
                {
                    data[i * 8 + k * 2] = (byte)(values[k] & 0xFF);
                    data[i * 8 + k * 2 + 1] = (byte)((values[k] >> 8) & 0xFF);
                }
            }
            return data;
        }
    }
}
