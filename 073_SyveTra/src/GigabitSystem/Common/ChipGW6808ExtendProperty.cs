/*
 * Stores GW6808 settings as plain bytes: thirty-two single register values and a raw block, with
 * no logic linking them. The constructor tags the instance with its chip type so the chip makers
 * can tell which chip the data belongs to.
 */
using System;
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>GW6808: its 32 configuration registers (the start of 0x0F000000) and the whole block.</summary>
    [NeedReflect]
    [Serializable]
    public class ChipGW6808ExtendProperty : ChipBaseExtendPropey
    {
        public ChipGW6808ExtendProperty()
        {
            // Set at construction so that an instance made through this parameterless constructor,
            // as reflection does, reports GW6808 before any value is filled in.
            ChipType = ChipType.Chip_GW6808;
        }

        /// <summary>
        /// Each ConfigValue is one byte, 0 to 255; changing one does not update ConfigArray.
        /// </summary>
        public byte ConfigValue1 { get; set; }

        public byte ConfigValue2 { get; set; }

        public byte ConfigValue3 { get; set; }

        public byte ConfigValue4 { get; set; }

        public byte ConfigValue5 { get; set; }

        public byte ConfigValue6 { get; set; }

        public byte ConfigValue7 { get; set; }

        public byte ConfigValue8 { get; set; }

        public byte ConfigValue9 { get; set; }

        public byte ConfigValue10 { get; set; }

        public byte ConfigValue11 { get; set; }

        public byte ConfigValue12 { get; set; }

        public byte ConfigValue13 { get; set; }

        public byte ConfigValue14 { get; set; }

        public byte ConfigValue15 { get; set; }

        public byte ConfigValue16 { get; set; }

        public byte ConfigValue17 { get; set; }

        public byte ConfigValue18 { get; set; }

        public byte ConfigValue19 { get; set; }

        public byte ConfigValue20 { get; set; }

        public byte ConfigValue21 { get; set; }

        public byte ConfigValue22 { get; set; }

        public byte ConfigValue23 { get; set; }

        public byte ConfigValue24 { get; set; }

        public byte ConfigValue25 { get; set; }

        public byte ConfigValue26 { get; set; }

        public byte ConfigValue27 { get; set; }

        public byte ConfigValue28 { get; set; }

        public byte ConfigValue29 { get; set; }

        public byte ConfigValue30 { get; set; }

        public byte ConfigValue31 { get; set; }

        public byte ConfigValue32 { get; set; }

        /// <summary>
        /// Empty, not null, so its Length can be read before a block is loaded.
        /// </summary>
        public byte[] ConfigArray { get; set; } = new byte[0];
    }
}
