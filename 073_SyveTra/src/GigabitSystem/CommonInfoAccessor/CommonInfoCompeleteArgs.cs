using System;

namespace SyveTra.GigabitSystem.CommonInfoAccessor
{
    /// <summary>Result of a common-information read: how it ended and, on success, the object read.</summary>
    public class CommonInfoCompeleteArgs : EventArgs
    {
        public CommonInfoCompeleteArgs(CommonInfoCompeleteResult result, object softwareSpaceObj)
        {
            Result = result;
            SoftwareSpaceObj = softwareSpaceObj;
        }

        public CommonInfoCompeleteResult Result { get; }

        /// <summary>ScreenDviInfoObj, RedundancyInfoObject or SenderModulationInfoObject; null on failure.</summary>
        public object SoftwareSpaceObj { get; }
    }
}
