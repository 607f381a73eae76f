using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace SyveTra.GigabitSystem.Common.HardwareInfo
{
    /// <summary>
    /// The functions a device model supports, as listed in config\HardwareInfo.xml.
    /// </summary>
    public class HardwareDetailInfo
    {
        [XmlElement("Function")]
        public List<HardwareFunction> Functions { get; set; } = new List<HardwareFunction>();

        /// <summary>Function name to enabled; a later entry of the same name wins.</summary>
        [XmlIgnore]
        public Dictionary<string, bool> FunctionEnable
        {
            get
            {
                Dictionary<string, bool> dict = new Dictionary<string, bool>();
                foreach (HardwareFunction f in Functions.Where(f => !string.IsNullOrEmpty(f.Name)))
                {
                    dict[f.Name] = f.Enabled;
                }
                return dict;
            }
        }
    }
}
