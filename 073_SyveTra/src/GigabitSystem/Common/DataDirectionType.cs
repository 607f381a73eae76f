namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Direction in which the data of a module runs.</summary>
    public enum DataDirectionType
    {
        DT_LeftToRight = 0,
        DataForward = DT_LeftToRight,
        ColFirst = 1,
        Transverse = 2,
    }
}
