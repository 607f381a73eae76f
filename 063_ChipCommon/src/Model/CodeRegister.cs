namespace ChipCommon.Model
{
    /// <summary>A decoder-chip register (IChipCommon.CodeRegister holds them group by group).</summary>
    public class CodeRegister
    {
    }
}
