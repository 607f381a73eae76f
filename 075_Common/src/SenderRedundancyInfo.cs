using System;

namespace Common
{
    /// <summary>
    /// One redundancy (backup) link of a sending card port. The main window keeps a list per port
    /// and copies them with Clone.
    /// </summary>
    [Serializable]
    public class SenderRedundancyInfo : ICloneable
    {
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
