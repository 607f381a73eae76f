using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace SyveTra.GigabitSystem.Common.Extensions
{
    /// <summary>Copies of objects that share nothing with the original.</summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// A deep copy made by serializing the object graph ([Serializable] types); null stays
        /// null.
        /// </summary>
        public static T DeepClone<T>(this T source)
        {
            if (source == null)
            {
                return default(T);
            }
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, source);
                ms.Position = 0;
                return (T)formatter.Deserialize(ms);
            }
        }
    }
}
