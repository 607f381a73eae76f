/*
 * Holds the ICND2200's configuration register bytes among a card's chip properties, and extends
 * the base CopyTo so each copy gets its own array.
 */
using System;
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>ICND2200: its 130 configuration registers (the start of 0x1B000000).</summary>
    [NeedReflect]
    [Serializable]
    public class Chip2200ExtendProperty : ChipBaseExtendPropey
    {
        public Chip2200ExtendProperty()
        {
            ChipType = ChipType.Chip_ICND2200;
        }

        public byte[] RegisterList { get; set; } = new byte[130];

        public override bool CopyTo(object des)
        {
            Chip2200ExtendProperty chip = des as Chip2200ExtendProperty;
            if (!base.CopyTo(des) || chip == null)
            {
                return false;
            }
            // Clone gives the target its own array, so editing one copy's registers cannot change
            // the other's.
            chip.RegisterList = (byte[])RegisterList.Clone();
            return true;
        }
    }
}
