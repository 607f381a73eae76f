namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Kind of faulty LED a point detection looks for.</summary>
    public enum DetectPointType
    {
        /// <summary>Stuck on (always lit).</summary>
        Stuck = 0,

        /// <summary>Dark (never lit).</summary>
        Dark = 1,
    }
}
