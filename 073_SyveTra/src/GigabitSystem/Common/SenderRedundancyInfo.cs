using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// One redundancy (backup) link: the output port of a slave sending card that backs up a
    /// port of the master sending card. The main window keeps a list per communication port.
    /// </summary>
    [Serializable]
    public class SenderRedundancyInfo : ICloneable
    {
        public byte MasterSenderIndex { get; set; }

        public byte MasterPortIndex { get; set; }

        public byte SlaveSenderIndex { get; set; }

        public byte SlavePortIndex { get; set; }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
