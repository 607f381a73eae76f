using System;

namespace SyveTra.GigabitSystem.ChipDataClass.ChipCommonData
{
    /// <summary>
    /// Bits of a chip's driver-function byte: which of the four register groups the receiving card
    /// writes (one bit a group, so all four give 0x0F, the value MW1882Info.DriverFunction states).
    /// </summary>
    [Flags]
    public enum GroupEffectiveFlag : byte
    {
        Group1EffectFlag = 0x01,
        Group2EffectFlag = 0x02,
        Group3EffectFlag = 0x04,
        Group4EffectFlag = 0x08,
    }
}
