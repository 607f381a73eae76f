namespace SyveTra.GigabitSystem.Common
{
    /// <summary>How often the scheduled point detection runs: Model1 daily, Model2 weekly, Model3 monthly.</summary>
    public enum TimePointDetectModel
    {
        Model1 = 0,
        Model2 = 1,
        Model3 = 2
    }
}
