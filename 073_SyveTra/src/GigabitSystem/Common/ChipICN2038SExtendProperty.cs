/*
 * Holds the ICN2038S red delay; the constructor tags each new instance with its chip type.
 */
using System;
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>ICN2038S: the red delay (byte 362 of 0x02000000).</summary>
    [NeedReflect]
    [Serializable]
    public class ChipICN2038SExtendProperty : ChipBaseExtendPropey
    {
        public ChipICN2038SExtendProperty()
        {
            ChipType = ChipType.Chip_ICN2038S;
        }

        /// <summary>
        /// Plain int with no range check.
        /// </summary>
        public int RDelayTime { get; set; }
    }
}
