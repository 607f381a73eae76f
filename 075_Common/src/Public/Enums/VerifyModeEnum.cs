namespace Common.Public.Enums
{
    /// <summary>What a numeric field does with an out-of-range value: roll back to the last valid one, or hint and keep it.</summary>
    public enum VerifyModeEnum
    {
        None = 0,
        HintRollBack = 1,
        HintContinue = 2
    }
}
