using SyveTra.GigabitSystem.Common.Extensions;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>Serialization helpers of the old stack.</summary>
    public static class SerializeHelper
    {
        /// <summary>A copy of source that shares nothing with it (binary serialization of [Serializable] graphs); null stays null.</summary>
        public static T DeepClone<T>(T source)
        {
            return source.DeepClone();
        }
    }
}
