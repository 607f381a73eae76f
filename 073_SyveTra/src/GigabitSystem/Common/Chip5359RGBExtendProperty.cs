/*
 * Carries the MBI5359 register bytes, sized by ChipMBI5359RegistorConfig.RegisterLength, and
 * copies them along with the base class's shared chip fields.
 */
using System;
using SyveTra.GigabitSystem.Common.ChipCommon.Reflection;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>MBI5359: its register bytes (the start of 0x1B000000, see ChipMBI5359RegistorConfig).</summary>
    [NeedReflect]
    [Serializable]
    public class Chip5359RGBExtendProperty : ChipBaseExtendPropey
    {
        public Chip5359RGBExtendProperty()
        {
            ChipType = ChipType.Chip_MBI5359;
        }

        public byte[] RegisterList { get; set; } = new byte[ChipMBI5359RegistorConfig.RegisterLength];

        public override bool CopyTo(object des)
        {
            Chip5359RGBExtendProperty chip = des as Chip5359RGBExtendProperty;
            // The base copy runs first, so a target of another chip class still gets ChipType and
            // RegGoups set before false is returned.
            if (!base.CopyTo(des) || chip == null)
            {
                return false;
            }
            chip.RegisterList = (byte[])RegisterList.Clone();
            return true;
        }
    }
}
