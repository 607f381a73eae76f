using System.Xml.Serialization;

namespace SyveTra.GigabitSystem.SystemConfig
{
    /// <summary>
    /// The one XmlSerializer for SystemParameterConfig: building it is slow (it generates an
    /// assembly), so the start builds it once (FormMain) and the file loads reuse it.
    /// </summary>
    public static class SystemParameterConfigXmlSerializer
    {
        private static readonly object Sync = new object();
        private static XmlSerializer _serializer;

        public static XmlSerializer Get()
        {
            lock (Sync)
            {
                return _serializer ?? (_serializer = new XmlSerializer(typeof(SystemParameterConfig)));
            }
        }
    }
}
