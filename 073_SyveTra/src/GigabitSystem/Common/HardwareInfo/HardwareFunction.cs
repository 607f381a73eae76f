using System.Xml.Serialization;

namespace SyveTra.GigabitSystem.Common.HardwareInfo
{
    /// <summary>One function switch of a <see cref="HardwareInfo"/>.</summary>
    public class HardwareFunction
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public bool Enabled { get; set; }
    }
}
