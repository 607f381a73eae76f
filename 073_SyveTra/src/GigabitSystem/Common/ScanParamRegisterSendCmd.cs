using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>One register write of a chip's parameters: where, what, and the pause after it.</summary>
    [Serializable]
    public class ScanParamRegisterSendCmd
    {
        public RegisterAddress Address { get; set; }

        public byte[] ScanParamDataBytes { get; set; }

        public int DelayTimeMilllSecond { get; set; }
    }
}
