namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Generation of the receiving-card hardware.</summary>
    public enum NSCardType
    {
        CARD_None = 0,
        CARD_G1 = 1,
    }
}
