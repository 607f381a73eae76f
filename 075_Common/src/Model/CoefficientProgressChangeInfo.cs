using System.Collections.Generic;

namespace Common.Model
{
    /// <summary>
    /// Progress of an asynchronous coefficient job (sensor correction, OTA) that X-Center pushes
    /// as a coefficientProgressChange event: the screen, the devices it concerns, the kind of
    /// operation, its status and how far it got, in percent.
    /// </summary>
    public class CoefficientProgressChangeInfo
    {
        public string ScreenId { get; set; }

        public int CompletedType { get; set; }

        public int OperationType { get; set; }

        public int Status { get; set; }

        public int Percent { get; set; }

        public List<string> DeviceKeyList { get; set; } = new List<string>();
    }
}
