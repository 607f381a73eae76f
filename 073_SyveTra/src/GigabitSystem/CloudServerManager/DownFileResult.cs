namespace SyveTra.GigabitSystem.CloudServerManager
{
    /// <summary>Outcome of a cloud file download.</summary>
    public enum DownFileResult
    {
        ok = 0,
        fail = 1
    }
}
