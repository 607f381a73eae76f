namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Kind of faulty LED a point detection looks for.</summary>
    public enum DetectPointType
    {
        /// <summary>Stuck on (always lit).</summary>
        Stuck = 0,

        /// <summary>Dark (never lit).</summary>
        Dark = 1,

        /// <summary>Open and short circuits of the LEDs.</summary>
        OpenShort = 2,

        /// <summary>LEDs lit at low gray.</summary>
        GrayLight = 3,
    }
}
