namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Result of the scheduled point detection of one screen ("port-index"), for the mail.</summary>
    public class EmailPointDetectInfo
    {
        public string ScreenName { get; set; }

        /// <summary>Bad points of all three colours.</summary>
        public int AllErrPointCount { get; set; }

        /// <summary>Points of the screen (per colour).</summary>
        public int AllPointCount { get; set; }

        /// <summary>One entry per screen: equal when the screen name is.</summary>
        public override bool Equals(object obj) => obj is EmailPointDetectInfo other && other.ScreenName == ScreenName;

        public override int GetHashCode() => ScreenName == null ? 0 : ScreenName.GetHashCode();
    }
}
