using System.Xml.Serialization;

namespace SyveTra.GigabitSystem.Common.HardwareInfo
{
    /// <summary>
    /// One device model of config\HardwareInfo.xml: its model ID, its card type, whether it is an
    /// asynchronous device, and the functions (menu entries) it supports.
    /// </summary>
    public class HardwareInfo
    {
        [XmlAttribute]
        public int ModelID { get; set; }

        [XmlAttribute]
        public string Name { get; set; }

        /// <summary>Name of the <see cref="NSCardType"/> member for this model.</summary>
        [XmlAttribute]
        public string CardType { get; set; }

        [XmlAttribute]
        public bool IsAsynchronous { get; set; }

        /// <summary>Function switches of the model.</summary>
        public HardwareDetailInfo HardwareDetailInfo { get; set; } = new HardwareDetailInfo();
    }
}
