using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// What the program knows of the sending card on a communication port: identity (company,
    /// model, serial number), field (frame) rate and the video settings read from it.
    /// </summary>
    [Serializable]
    public class SenderProperty
    {
        /// <summary>Field (frame) rate in Hz.</summary>
        public float FieldRate { get; set; } = 60.0f;

        /// <summary>Model ID of the sending card (an NSCardType value).</summary>
        public int ModalID { get; set; }

        public int CompanyID { get; set; }

        /// <summary>Serial number of the first sending card on the port.</summary>
        public string SN { get; set; } = string.Empty;

        /// <summary>Whether the card passes audio on (HDMI).</summary>
        public bool AudioControl { get; set; }

        /// <summary>Selected DVI input.</summary>
        public byte DviSelect { get; set; }

        /// <summary>HD (HDMI) input enable type.</summary>
        public byte HDEnable { get; set; }

        /// <summary>HDR mode of the video input.</summary>
        public byte HDRMode { get; set; }

        /// <summary>Whether the sending card outputs 3D (the LS chips' 3D parameter follows it).</summary>
        public bool Is3DEnable { get; set; }
    }
}
