namespace Common.Public.Enums
{
    /// <summary>Kind of number a numeric field accepts: whole or decimal, with or without sign.</summary>
    public enum EnumNumberTypes
    {
        Int = 0,
        IntSign = 1,
        Decimal = 2,
        DecimalSign = 3
    }
}
