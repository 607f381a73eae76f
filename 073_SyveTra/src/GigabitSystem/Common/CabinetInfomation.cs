using System;

namespace SyveTra.GigabitSystem.Common
{
    /// <summary>
    /// Cabinet nameplate a receiving card holds (16 bytes at 0x16000000): weight, power,
    /// voltage and size with two decimals, and the pixel size.
    /// </summary>
    [Serializable]
    public class CabinetInfomation
    {
        public float Weight { get; set; }

        public float Power { get; set; }

        public float Voltage { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }

        public int PixelWidth { get; set; }

        public int PixelHeight { get; set; }
    }
}
