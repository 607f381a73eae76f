using System.Collections.Generic;

namespace Nova.Lct.Framework.Common
{
    /// <summary>
    /// Hardware monitoring settings of an asynchronous device. Register layout (ToBytes):
    /// MonitoringType, the number of parameters, then for each parameter ConfigType, ParamType,
    /// MonitoringEnable (1/0), GeneralParam and ExtendParam (two bytes each, low byte first), the
    /// number of per-card settings and for each ReceiveCardId and ParamContent (two bytes each).
    /// </summary>
    public class HWConfig
    {
        public string SN { get; set; }

        /// <summary>An EnumMonitoringType value.</summary>
        public byte MonitoringType { get; set; }

        public ParameterMonitoringConfig[] ConfigTable { get; set; }

        public byte[] ToBytes()
        {
            List<byte> bytes = new List<byte> { MonitoringType };
            ParameterMonitoringConfig[] table = ConfigTable ?? new ParameterMonitoringConfig[0];
            bytes.Add((byte)table.Length);
            foreach (ParameterMonitoringConfig config in table)
            {
                bytes.Add(config.ConfigType);
                bytes.Add(config.ParamType);
                bytes.Add(config.MonitoringEnable ? (byte)1 : (byte)0);
                AddUShort(bytes, config.GeneralParam);
                AddUShort(bytes, config.ExtendParam);
                ParameterExtendedConfig[] advanced = config.AdvParam ?? new ParameterExtendedConfig[0];
                bytes.Add((byte)advanced.Length);
                foreach (ParameterExtendedConfig adv in advanced)
                {
                    AddUShort(bytes, adv.ReceiveCardId);
                    AddUShort(bytes, adv.ParamContent);
                }
            }
            return bytes.ToArray();
        }

        private static void AddUShort(List<byte> bytes, int value)
        {
            bytes.Add((byte)value);
            bytes.Add((byte)(value >> 8));
        }

        /// <summary>How one parameter is monitored.</summary>
        public class ParameterMonitoringConfig
        {
            public byte ConfigType { get; set; }

            public byte ParamType { get; set; }

            public bool MonitoringEnable { get; set; }

            public int GeneralParam { get; set; }

            public int ExtendParam { get; set; }

            public ParameterExtendedConfig[] AdvParam { get; set; }
        }

        /// <summary>Setting of the parameter for one receiving card.</summary>
        public class ParameterExtendedConfig
        {
            public int ReceiveCardId { get; set; }

            public int ParamContent { get; set; }
        }
    }
}
