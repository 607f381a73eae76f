using System;

namespace SyveTra.GigabitSystem.CorrectionConfig
{
    /// <summary>Whether calibration coefficients are uploaded automatically (and when hot).</summary>
    public class AutoCorrectLightUploadEventArgs : EventArgs
    {
        public bool AutoCorrectLightUpload { get; set; }

        public bool AutoHotCorrectLightUpload { get; set; }
    }
}
